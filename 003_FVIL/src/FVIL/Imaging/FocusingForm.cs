/*
 * Implements a focusing window. A large main view shows the current image, and three fixed side
 * views below it each show that same image at their own magnification and control point, with a
 * graph drawn from it. The image comes either from a constructor or from frames that a grabber's
 * FrameValid event hands to OnFrameValid, which only parks them in a field. A UI timer picks up
 * the parked frame, assigns it to the main view and refreshes it. Each main-view repaint then
 * re-copies the image into all side views and rebuilds their graphs. The required order is: create
 * the views, build the designer controls, configure and place the views, then in Load add the
 * overlays and graphs, subscribe to the grabber and start the timer. FormClosing stops the timer
 * and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using FVIL.Data;
using FVIL.Forms;
using FVIL.GDI;
using FVIL.Measure;
using FVIL.Imaging;

namespace FVIL.Imaging
{
	/// <summary>
	/// Window with one scrollable main view in the upper split panel and three side views in a
	/// one-row, three-column table in the lower, fixed-size panel.
	/// </summary>
	internal class FocusingForm : Form
	{
		/// <summary>
		/// Main view. Its Image is the single source that VisibleView_Update copies into every side
		/// view.
		/// </summary>
		private CFviImageView					ImageView;
		/// <summary>
		/// The three side views. They are created in _Constructor and stored at index 0, 1 and 2 of
		/// VisibleViews in that order.
		/// </summary>
		private CFviImageView					VisibleViewR;
		private CFviImageView					VisibleViewG;
		private CFviImageView					VisibleViewB;

		/// <summary>
		/// Added to the main view in Load with Active and Enable both false. The Histogram toolbar
		/// button toggles only Active.
		/// </summary>
		private CFviDrawHistogram				m_HistogramOverlay = new CFviDrawHistogram();
		private CFviDrawFigure					m_FigureOverlay = new CFviDrawFigure(false, true, true, ScalingMode.EnlargeProportional, true, false, false);

		/// <summary>
		/// These four arrays run in parallel: element i of the views, rectangles, colors and graphs
		/// belongs to the same side view. Loops bound themselves by VisibleViews.Length or
		/// FocusingGraphs.Length interchangeably, so all four must keep the same length.
		/// </summary>
		private CFviImageView[]					m_VisibleViews = new CFviImageView[3];
		private FocusingOverlay[]				m_VisibleRects = new FocusingOverlay[3];
		/// <summary>
		/// The order red, green, blue follows the views R, G, B. It tints both the rectangle
		/// overlays and the graph line colors.
		/// </summary>
		private Color[]							m_VisibleRectColors = new Color[] { Color.Red, Color.Green, Color.Blue };
		private FocusingGraph[]					m_FocusingGraphs = new FocusingGraph[3];

		/// <summary>
		/// Stays null when a constructor without a grabber is used. Every use checks for null
		/// first.
		/// </summary>
		private GrabberThread					m_GrabberThread;
		/// <summary>
		/// Latest valid frame event. OnFrameValid writes it and the timer tick reads and clears it,
		/// so a newer event overwrites an unread one and only the most recent frame is shown.
		/// </summary>
		private GrabberEventArgs				GrabberEventArgs;

		#region 開発ツールで生成されたコード

		private System.ComponentModel.IContainer components;

		// フォームは dispose の場所に追加フィールドをオーバーライドします
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here. The image views are children of the
			// form's controls, and base.Dispose disposes those.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// 開発者ツールで必要です。 
		// 変更には、開発者ツールを使用してください。テキスト エディタを使用して 
		// 変更しないでください。
		private System.Windows.Forms.ToolStrip toolbar;
		private System.Windows.Forms.StatusStrip statusbar;
		private System.Windows.Forms.ToolStripStatusLabel statusbarImageInfo;
		private System.Windows.Forms.ToolStripStatusLabel statusbarMouseInfo;
		private System.Windows.Forms.TableLayoutPanel tableVisibleView;
		/// <summary>
		/// Polls with a 1 ms interval. Its Tick is the only place where a grabbed frame reaches
		/// ImageView, and where the video buttons' state is updated.
		/// </summary>
		private System.Windows.Forms.Timer timerUpdateUI;
		/// <summary>
		/// Panel2 stays fixed in size and holds the side-view table. Panel1 is empty until
		/// InitializeForm adds ImageView.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitter;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0010;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0025;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0050;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0075;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0100;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0150;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0200;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0300;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0400;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_0800;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_1600;
		private System.Windows.Forms.ToolStripMenuItem toolViewMag_3200;
		private System.Windows.Forms.ToolStripButton toolOverlayAscope;
		private System.Windows.Forms.ToolStripSplitButton toolViewMag;
		private System.Windows.Forms.ToolStripButton toolViewReduce;
		private System.Windows.Forms.ToolStripButton toolViewExpand;
		private System.Windows.Forms.ToolStripButton toolOverlayGrid;
		private System.Windows.Forms.ToolStripButton toolOverlayHistogram;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolOverlayAlignV;
		private System.Windows.Forms.ToolStripButton toolViewFitWidth;
		private System.Windows.Forms.ToolStripButton toolViewFitHeight;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolViewFitSize;
		private System.Windows.Forms.ToolStripButton toolOverlayAlignH;
		/// <summary>
		/// The button part toggles all graphs. Its drop-down items Mark and Grid start checked and
		/// Fill starts unchecked, which matches Background.Enable being set false in Load.
		/// </summary>
		private System.Windows.Forms.ToolStripSplitButton toolFocusingGlaph;
		private System.Windows.Forms.ToolStripStatusLabel toolFocusingGlaphReset;
		private System.Windows.Forms.ToolStripMenuItem toolFocusingGlaphFill;
		private System.Windows.Forms.ToolStripMenuItem toolFocusingGlaphGrid;
		/// <summary>
		/// Sets one magnification for all three side views together. DropDownOpened re-checks the
		/// matching item.
		/// </summary>
		private System.Windows.Forms.ToolStripSplitButton toolVisibleViewMag;
		private System.Windows.Forms.ToolStripStatusLabel toolVisibleViewReduce;
		private System.Windows.Forms.ToolStripStatusLabel toolVisibleViewExpand;
		private System.Windows.Forms.ToolStripMenuItem toolVisibleViewMag400;
		private System.Windows.Forms.ToolStripMenuItem toolVisibleViewMag200;
		private System.Windows.Forms.ToolStripMenuItem toolVisibleViewMag100;
		private System.Windows.Forms.ToolStripMenuItem toolVisibleViewMag075;
		private System.Windows.Forms.ToolStripMenuItem toolVisibleViewMag050;
		private System.Windows.Forms.ToolStripMenuItem toolVisibleViewMag025;
		private System.Windows.Forms.ToolStripMenuItem toolFocusingGlaphMark;
		/// <summary>
		/// Oneshot and Run buttons. Both are enabled only while a grabber is set, and Oneshot
		/// additionally only while that grabber is idle.
		/// </summary>
		private System.Windows.Forms.ToolStripButton toolVideoGrab;
		private System.Windows.Forms.ToolStripButton toolVideoRun;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;

		// メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		// デザイナを使用して変更できます。
		// コード エディタを使用して変更しないでください。
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FocusingForm));
			this.toolbar = new System.Windows.Forms.ToolStrip();
			this.toolVideoGrab = new System.Windows.Forms.ToolStripButton();
			this.toolVideoRun = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolViewFitSize = new System.Windows.Forms.ToolStripButton();
			this.toolViewFitWidth = new System.Windows.Forms.ToolStripButton();
			this.toolViewFitHeight = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolViewMag = new System.Windows.Forms.ToolStripSplitButton();
			this.toolViewMag_0010 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0025 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0050 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0075 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0100 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0150 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0200 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0300 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0400 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_0800 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_1600 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewMag_3200 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolViewReduce = new System.Windows.Forms.ToolStripButton();
			this.toolViewExpand = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolOverlayAscope = new System.Windows.Forms.ToolStripButton();
			this.toolOverlayHistogram = new System.Windows.Forms.ToolStripButton();
			this.toolOverlayGrid = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolOverlayAlignV = new System.Windows.Forms.ToolStripButton();
			this.toolOverlayAlignH = new System.Windows.Forms.ToolStripButton();
			this.statusbar = new System.Windows.Forms.StatusStrip();
			this.toolVisibleViewMag = new System.Windows.Forms.ToolStripSplitButton();
			this.toolVisibleViewMag400 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolVisibleViewMag200 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolVisibleViewMag100 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolVisibleViewMag075 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolVisibleViewMag050 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolVisibleViewMag025 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolVisibleViewReduce = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolVisibleViewExpand = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolFocusingGlaph = new System.Windows.Forms.ToolStripSplitButton();
			this.toolFocusingGlaphMark = new System.Windows.Forms.ToolStripMenuItem();
			this.toolFocusingGlaphGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.toolFocusingGlaphFill = new System.Windows.Forms.ToolStripMenuItem();
			this.toolFocusingGlaphReset = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusbarImageInfo = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusbarMouseInfo = new System.Windows.Forms.ToolStripStatusLabel();
			this.tableVisibleView = new System.Windows.Forms.TableLayoutPanel();
			this.timerUpdateUI = new System.Windows.Forms.Timer(this.components);
			this.splitter = new System.Windows.Forms.SplitContainer();
			this.toolbar.SuspendLayout();
			this.statusbar.SuspendLayout();
			this.tableVisibleView.SuspendLayout();
			this.splitter.Panel1.SuspendLayout();
			this.splitter.Panel2.SuspendLayout();
			this.splitter.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolbar
			// 
			this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolVideoGrab,
            this.toolVideoRun,
            this.toolStripSeparator4,
            this.toolViewFitSize,
            this.toolViewFitWidth,
            this.toolViewFitHeight,
            this.toolStripSeparator3,
            this.toolViewMag,
            this.toolViewReduce,
            this.toolViewExpand,
            this.toolStripSeparator1,
            this.toolOverlayAscope,
            this.toolOverlayHistogram,
            this.toolOverlayGrid,
            this.toolStripSeparator2,
            this.toolOverlayAlignV,
            this.toolOverlayAlignH});
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.Size = new System.Drawing.Size(1008, 51);
			this.toolbar.TabIndex = 1;
			this.toolbar.Text = "toolStrip1";
			// 
			// toolVideoGrab
			// 
			this.toolVideoGrab.AutoSize = false;
			this.toolVideoGrab.Image = ((System.Drawing.Image)(resources.GetObject("toolVideoGrab.Image")));
			this.toolVideoGrab.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolVideoGrab.Name = "toolVideoGrab";
			this.toolVideoGrab.Size = new System.Drawing.Size(72, 48);
			this.toolVideoGrab.Text = "Oneshot";
			this.toolVideoGrab.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolVideoGrab.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolVideoGrab.Click += new System.EventHandler(this.toolVideoGrab_Click);
			// 
			// toolVideoRun
			// 
			this.toolVideoRun.AutoSize = false;
			this.toolVideoRun.Image = ((System.Drawing.Image)(resources.GetObject("toolVideoRun.Image")));
			this.toolVideoRun.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolVideoRun.Name = "toolVideoRun";
			this.toolVideoRun.Size = new System.Drawing.Size(72, 48);
			this.toolVideoRun.Text = "Run";
			this.toolVideoRun.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolVideoRun.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolVideoRun.Click += new System.EventHandler(this.toolVideoRun_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 51);
			// 
			// toolViewFitSize
			// 
			this.toolViewFitSize.AutoSize = false;
			this.toolViewFitSize.Image = ((System.Drawing.Image)(resources.GetObject("toolViewFitSize.Image")));
			this.toolViewFitSize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewFitSize.Name = "toolViewFitSize";
			this.toolViewFitSize.Size = new System.Drawing.Size(72, 48);
			this.toolViewFitSize.Text = "Fit";
			this.toolViewFitSize.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolViewFitSize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolViewFitSize.Click += new System.EventHandler(this.toolViewFitImageSize_Click);
			// 
			// toolViewFitWidth
			// 
			this.toolViewFitWidth.AutoSize = false;
			this.toolViewFitWidth.Image = ((System.Drawing.Image)(resources.GetObject("toolViewFitWidth.Image")));
			this.toolViewFitWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewFitWidth.Name = "toolViewFitWidth";
			this.toolViewFitWidth.Size = new System.Drawing.Size(72, 48);
			this.toolViewFitWidth.Text = "Width";
			this.toolViewFitWidth.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolViewFitWidth.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolViewFitWidth.Click += new System.EventHandler(this.toolViewFitImageWidth_Click);
			// 
			// toolViewFitHeight
			// 
			this.toolViewFitHeight.AutoSize = false;
			this.toolViewFitHeight.Image = ((System.Drawing.Image)(resources.GetObject("toolViewFitHeight.Image")));
			this.toolViewFitHeight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewFitHeight.Name = "toolViewFitHeight";
			this.toolViewFitHeight.Size = new System.Drawing.Size(72, 48);
			this.toolViewFitHeight.Text = "Height";
			this.toolViewFitHeight.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolViewFitHeight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolViewFitHeight.Click += new System.EventHandler(this.toolViewFitImageHeight_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 51);
			// 
			// toolViewMag
			// 
			this.toolViewMag.AutoSize = false;
			this.toolViewMag.DropDownButtonWidth = 16;
			this.toolViewMag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolViewMag_0010,
            this.toolViewMag_0025,
            this.toolViewMag_0050,
            this.toolViewMag_0075,
            this.toolViewMag_0100,
            this.toolViewMag_0150,
            this.toolViewMag_0200,
            this.toolViewMag_0300,
            this.toolViewMag_0400,
            this.toolViewMag_0800,
            this.toolViewMag_1600,
            this.toolViewMag_3200});
			this.toolViewMag.Image = ((System.Drawing.Image)(resources.GetObject("toolViewMag.Image")));
			this.toolViewMag.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewMag.Name = "toolViewMag";
			this.toolViewMag.Size = new System.Drawing.Size(72, 48);
			this.toolViewMag.Text = "Actual";
			this.toolViewMag.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolViewMag.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolViewMag.Paint += new System.Windows.Forms.PaintEventHandler(this.toolViewMag_Paint);
			this.toolViewMag.ButtonClick += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0010
			// 
			this.toolViewMag_0010.Name = "toolViewMag_0010";
			this.toolViewMag_0010.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0010.Text = "10%";
			this.toolViewMag_0010.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0025
			// 
			this.toolViewMag_0025.Name = "toolViewMag_0025";
			this.toolViewMag_0025.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0025.Text = "25%";
			this.toolViewMag_0025.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0050
			// 
			this.toolViewMag_0050.Name = "toolViewMag_0050";
			this.toolViewMag_0050.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0050.Text = "50%";
			this.toolViewMag_0050.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0075
			// 
			this.toolViewMag_0075.Name = "toolViewMag_0075";
			this.toolViewMag_0075.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0075.Text = "75%";
			this.toolViewMag_0075.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0100
			// 
			this.toolViewMag_0100.Name = "toolViewMag_0100";
			this.toolViewMag_0100.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0100.Text = "100%";
			this.toolViewMag_0100.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0150
			// 
			this.toolViewMag_0150.Name = "toolViewMag_0150";
			this.toolViewMag_0150.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0150.Text = "150%";
			this.toolViewMag_0150.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0200
			// 
			this.toolViewMag_0200.Name = "toolViewMag_0200";
			this.toolViewMag_0200.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0200.Text = "200%";
			this.toolViewMag_0200.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0300
			// 
			this.toolViewMag_0300.Name = "toolViewMag_0300";
			this.toolViewMag_0300.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0300.Text = "300%";
			this.toolViewMag_0300.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0400
			// 
			this.toolViewMag_0400.Name = "toolViewMag_0400";
			this.toolViewMag_0400.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0400.Text = "400%";
			this.toolViewMag_0400.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_0800
			// 
			this.toolViewMag_0800.Name = "toolViewMag_0800";
			this.toolViewMag_0800.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_0800.Text = "800%";
			this.toolViewMag_0800.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_1600
			// 
			this.toolViewMag_1600.Name = "toolViewMag_1600";
			this.toolViewMag_1600.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_1600.Text = "1600%";
			this.toolViewMag_1600.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewMag_3200
			// 
			this.toolViewMag_3200.Name = "toolViewMag_3200";
			this.toolViewMag_3200.Size = new System.Drawing.Size(152, 22);
			this.toolViewMag_3200.Text = "3200%";
			this.toolViewMag_3200.Click += new System.EventHandler(this.toolViewMag_Click);
			// 
			// toolViewReduce
			// 
			this.toolViewReduce.AutoSize = false;
			this.toolViewReduce.Image = ((System.Drawing.Image)(resources.GetObject("toolViewReduce.Image")));
			this.toolViewReduce.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewReduce.Name = "toolViewReduce";
			this.toolViewReduce.Size = new System.Drawing.Size(72, 48);
			this.toolViewReduce.Text = "Reduce";
			this.toolViewReduce.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolViewReduce.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolViewReduce.Click += new System.EventHandler(this.toolViewReduce_Click);
			// 
			// toolViewExpand
			// 
			this.toolViewExpand.AutoSize = false;
			this.toolViewExpand.Image = ((System.Drawing.Image)(resources.GetObject("toolViewExpand.Image")));
			this.toolViewExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewExpand.Name = "toolViewExpand";
			this.toolViewExpand.Size = new System.Drawing.Size(72, 48);
			this.toolViewExpand.Text = "Expand";
			this.toolViewExpand.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolViewExpand.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolViewExpand.Click += new System.EventHandler(this.toolViewExpand_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 51);
			// 
			// toolOverlayAscope
			// 
			this.toolOverlayAscope.AutoSize = false;
			this.toolOverlayAscope.Image = ((System.Drawing.Image)(resources.GetObject("toolOverlayAscope.Image")));
			this.toolOverlayAscope.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOverlayAscope.Name = "toolOverlayAscope";
			this.toolOverlayAscope.Size = new System.Drawing.Size(72, 48);
			this.toolOverlayAscope.Text = "Ascope";
			this.toolOverlayAscope.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolOverlayAscope.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolOverlayAscope.Click += new System.EventHandler(this.toolOverlayAscope_Click);
			// 
			// toolOverlayHistogram
			// 
			this.toolOverlayHistogram.AutoSize = false;
			this.toolOverlayHistogram.Image = ((System.Drawing.Image)(resources.GetObject("toolOverlayHistogram.Image")));
			this.toolOverlayHistogram.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOverlayHistogram.Name = "toolOverlayHistogram";
			this.toolOverlayHistogram.Size = new System.Drawing.Size(72, 48);
			this.toolOverlayHistogram.Text = "Histogram";
			this.toolOverlayHistogram.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolOverlayHistogram.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolOverlayHistogram.Click += new System.EventHandler(this.toolOverlayHistogram_Click);
			// 
			// toolOverlayGrid
			// 
			this.toolOverlayGrid.AutoSize = false;
			this.toolOverlayGrid.Image = ((System.Drawing.Image)(resources.GetObject("toolOverlayGrid.Image")));
			this.toolOverlayGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOverlayGrid.Name = "toolOverlayGrid";
			this.toolOverlayGrid.Size = new System.Drawing.Size(72, 48);
			this.toolOverlayGrid.Text = "Grid";
			this.toolOverlayGrid.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolOverlayGrid.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolOverlayGrid.Click += new System.EventHandler(this.toolOverlayGrid_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 51);
			// 
			// toolOverlayAlignV
			// 
			this.toolOverlayAlignV.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolOverlayAlignV.AutoSize = false;
			this.toolOverlayAlignV.Image = ((System.Drawing.Image)(resources.GetObject("toolOverlayAlignV.Image")));
			this.toolOverlayAlignV.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOverlayAlignV.Name = "toolOverlayAlignV";
			this.toolOverlayAlignV.Size = new System.Drawing.Size(72, 48);
			this.toolOverlayAlignV.Text = "AlignV";
			this.toolOverlayAlignV.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolOverlayAlignV.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolOverlayAlignV.Click += new System.EventHandler(this.toolOverlayAlign_Click);
			// 
			// toolOverlayAlignH
			// 
			this.toolOverlayAlignH.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolOverlayAlignH.AutoSize = false;
			this.toolOverlayAlignH.Image = ((System.Drawing.Image)(resources.GetObject("toolOverlayAlignH.Image")));
			this.toolOverlayAlignH.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOverlayAlignH.Name = "toolOverlayAlignH";
			this.toolOverlayAlignH.Size = new System.Drawing.Size(72, 48);
			this.toolOverlayAlignH.Text = "AlignH";
			this.toolOverlayAlignH.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolOverlayAlignH.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolOverlayAlignH.Click += new System.EventHandler(this.toolOverlayAlign_Click);
			// 
			// statusbar
			// 
			this.statusbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolVisibleViewMag,
            this.toolVisibleViewReduce,
            this.toolVisibleViewExpand,
            this.toolFocusingGlaph,
            this.toolFocusingGlaphReset,
            this.statusbarImageInfo,
            this.statusbarMouseInfo});
			this.statusbar.Location = new System.Drawing.Point(0, 650);
			this.statusbar.Name = "statusbar";
			this.statusbar.Size = new System.Drawing.Size(1008, 32);
			this.statusbar.TabIndex = 2;
			this.statusbar.Text = "statusStrip1";
			// 
			// toolVisibleViewMag
			// 
			this.toolVisibleViewMag.AutoSize = false;
			this.toolVisibleViewMag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolVisibleViewMag.DropDownButtonWidth = 20;
			this.toolVisibleViewMag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolVisibleViewMag400,
            this.toolVisibleViewMag200,
            this.toolVisibleViewMag100,
            this.toolVisibleViewMag075,
            this.toolVisibleViewMag050,
            this.toolVisibleViewMag025});
			this.toolVisibleViewMag.Image = ((System.Drawing.Image)(resources.GetObject("toolVisibleViewMag.Image")));
			this.toolVisibleViewMag.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolVisibleViewMag.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolVisibleViewMag.Name = "toolVisibleViewMag";
			this.toolVisibleViewMag.Size = new System.Drawing.Size(72, 30);
			this.toolVisibleViewMag.Text = "Mag";
			this.toolVisibleViewMag.DropDownOpened += new System.EventHandler(this.toolVisibleViewMag_DropDownOpened);
			this.toolVisibleViewMag.ButtonClick += new System.EventHandler(this.toolVisibleViewMag_ButtonClick);
			// 
			// toolVisibleViewMag400
			// 
			this.toolVisibleViewMag400.Name = "toolVisibleViewMag400";
			this.toolVisibleViewMag400.Size = new System.Drawing.Size(101, 22);
			this.toolVisibleViewMag400.Text = "4.0";
			this.toolVisibleViewMag400.Click += new System.EventHandler(this.toolVisibleViewMag_ButtonClick);
			// 
			// toolVisibleViewMag200
			// 
			this.toolVisibleViewMag200.Name = "toolVisibleViewMag200";
			this.toolVisibleViewMag200.Size = new System.Drawing.Size(101, 22);
			this.toolVisibleViewMag200.Text = "2.0";
			this.toolVisibleViewMag200.Click += new System.EventHandler(this.toolVisibleViewMag_ButtonClick);
			// 
			// toolVisibleViewMag100
			// 
			this.toolVisibleViewMag100.Name = "toolVisibleViewMag100";
			this.toolVisibleViewMag100.Size = new System.Drawing.Size(101, 22);
			this.toolVisibleViewMag100.Text = "1.0";
			this.toolVisibleViewMag100.Click += new System.EventHandler(this.toolVisibleViewMag_ButtonClick);
			// 
			// toolVisibleViewMag075
			// 
			this.toolVisibleViewMag075.Name = "toolVisibleViewMag075";
			this.toolVisibleViewMag075.Size = new System.Drawing.Size(101, 22);
			this.toolVisibleViewMag075.Text = "0.75";
			this.toolVisibleViewMag075.Click += new System.EventHandler(this.toolVisibleViewMag_ButtonClick);
			// 
			// toolVisibleViewMag050
			// 
			this.toolVisibleViewMag050.Name = "toolVisibleViewMag050";
			this.toolVisibleViewMag050.Size = new System.Drawing.Size(101, 22);
			this.toolVisibleViewMag050.Text = "0.5";
			this.toolVisibleViewMag050.Click += new System.EventHandler(this.toolVisibleViewMag_ButtonClick);
			// 
			// toolVisibleViewMag025
			// 
			this.toolVisibleViewMag025.Name = "toolVisibleViewMag025";
			this.toolVisibleViewMag025.Size = new System.Drawing.Size(101, 22);
			this.toolVisibleViewMag025.Text = "0.25";
			this.toolVisibleViewMag025.Click += new System.EventHandler(this.toolVisibleViewMag_ButtonClick);
			// 
			// toolVisibleViewReduce
			// 
			this.toolVisibleViewReduce.AutoSize = false;
			this.toolVisibleViewReduce.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolVisibleViewReduce.Image = ((System.Drawing.Image)(resources.GetObject("toolVisibleViewReduce.Image")));
			this.toolVisibleViewReduce.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolVisibleViewReduce.Name = "toolVisibleViewReduce";
			this.toolVisibleViewReduce.Size = new System.Drawing.Size(48, 27);
			this.toolVisibleViewReduce.Text = "Reduce";
			this.toolVisibleViewReduce.Click += new System.EventHandler(this.toolVisibleViewReduce_Click);
			// 
			// toolVisibleViewExpand
			// 
			this.toolVisibleViewExpand.AutoSize = false;
			this.toolVisibleViewExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolVisibleViewExpand.Image = ((System.Drawing.Image)(resources.GetObject("toolVisibleViewExpand.Image")));
			this.toolVisibleViewExpand.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolVisibleViewExpand.Name = "toolVisibleViewExpand";
			this.toolVisibleViewExpand.Size = new System.Drawing.Size(48, 27);
			this.toolVisibleViewExpand.Text = "Expand";
			this.toolVisibleViewExpand.Click += new System.EventHandler(this.toolVisibleViewExpand_Click);
			// 
			// toolFocusingGlaph
			// 
			this.toolFocusingGlaph.AutoSize = false;
			this.toolFocusingGlaph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolFocusingGlaph.DropDownButtonWidth = 20;
			this.toolFocusingGlaph.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolFocusingGlaphMark,
            this.toolFocusingGlaphGrid,
            this.toolFocusingGlaphFill});
			this.toolFocusingGlaph.Image = ((System.Drawing.Image)(resources.GetObject("toolFocusingGlaph.Image")));
			this.toolFocusingGlaph.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolFocusingGlaph.Name = "toolFocusingGlaph";
			this.toolFocusingGlaph.Size = new System.Drawing.Size(72, 30);
			this.toolFocusingGlaph.Text = "Graph";
			this.toolFocusingGlaph.ButtonClick += new System.EventHandler(this.toolFocusingGlaph_ButtonClick);
			// 
			// toolFocusingGlaphMark
			// 
			this.toolFocusingGlaphMark.Checked = true;
			this.toolFocusingGlaphMark.CheckOnClick = true;
			this.toolFocusingGlaphMark.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolFocusingGlaphMark.Name = "toolFocusingGlaphMark";
			this.toolFocusingGlaphMark.Size = new System.Drawing.Size(163, 22);
			this.toolFocusingGlaphMark.Text = "Mark";
			this.toolFocusingGlaphMark.Click += new System.EventHandler(this.toolFocusingGlaphMark_Click);
			// 
			// toolFocusingGlaphGrid
			// 
			this.toolFocusingGlaphGrid.AutoSize = false;
			this.toolFocusingGlaphGrid.Checked = true;
			this.toolFocusingGlaphGrid.CheckOnClick = true;
			this.toolFocusingGlaphGrid.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolFocusingGlaphGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolFocusingGlaphGrid.Name = "toolFocusingGlaphGrid";
			this.toolFocusingGlaphGrid.Size = new System.Drawing.Size(163, 24);
			this.toolFocusingGlaphGrid.Text = "Grid";
			this.toolFocusingGlaphGrid.Click += new System.EventHandler(this.toolFocusingGlaphGrid_Click);
			// 
			// toolFocusingGlaphFill
			// 
			this.toolFocusingGlaphFill.AutoSize = false;
			this.toolFocusingGlaphFill.CheckOnClick = true;
			this.toolFocusingGlaphFill.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolFocusingGlaphFill.Name = "toolFocusingGlaphFill";
			this.toolFocusingGlaphFill.Size = new System.Drawing.Size(163, 24);
			this.toolFocusingGlaphFill.Text = "Fill background";
			this.toolFocusingGlaphFill.Click += new System.EventHandler(this.toolFocusingGlaphFill_Click);
			// 
			// toolFocusingGlaphReset
			// 
			this.toolFocusingGlaphReset.AutoSize = false;
			this.toolFocusingGlaphReset.Image = ((System.Drawing.Image)(resources.GetObject("toolFocusingGlaphReset.Image")));
			this.toolFocusingGlaphReset.Name = "toolFocusingGlaphReset";
			this.toolFocusingGlaphReset.Size = new System.Drawing.Size(72, 27);
			this.toolFocusingGlaphReset.Text = "Reset";
			this.toolFocusingGlaphReset.Click += new System.EventHandler(this.toolFocusingGlaphReset_Click);
			// 
			// statusbarImageInfo
			// 
			this.statusbarImageInfo.Font = new System.Drawing.Font("メイリオ", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.statusbarImageInfo.Name = "statusbarImageInfo";
			this.statusbarImageInfo.Size = new System.Drawing.Size(431, 27);
			this.statusbarImageInfo.Spring = true;
			this.statusbarImageInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// statusbarMouseInfo
			// 
			this.statusbarMouseInfo.AutoSize = false;
			this.statusbarMouseInfo.Font = new System.Drawing.Font("メイリオ", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.statusbarMouseInfo.Name = "statusbarMouseInfo";
			this.statusbarMouseInfo.Size = new System.Drawing.Size(250, 27);
			// 
			// tableVisibleView
			// 
			this.tableVisibleView.BackColor = System.Drawing.Color.Black;
			this.tableVisibleView.ColumnCount = 3;
			this.tableVisibleView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33111F));
			this.tableVisibleView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33778F));
			this.tableVisibleView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33112F));
			this.tableVisibleView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableVisibleView.Location = new System.Drawing.Point(0, 0);
			this.tableVisibleView.Margin = new System.Windows.Forms.Padding(1);
			this.tableVisibleView.Name = "tableVisibleView";
			this.tableVisibleView.RowCount = 1;
			this.tableVisibleView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableVisibleView.Size = new System.Drawing.Size(1008, 248);
			this.tableVisibleView.TabIndex = 3;
			// 
			// timerUpdateUI
			// 
			this.timerUpdateUI.Interval = 1;
			this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitter.Location = new System.Drawing.Point(0, 51);
			this.splitter.Name = "splitter";
			this.splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitter.Panel2
			// 
			this.splitter.Panel2.Controls.Add(this.tableVisibleView);
			this.splitter.Size = new System.Drawing.Size(1008, 599);
			this.splitter.SplitterDistance = 347;
			this.splitter.TabIndex = 4;
			// 
			// FocusingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1008, 682);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.statusbar);
			this.Controls.Add(this.toolbar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FocusingForm";
			this.Text = "Focusing";
			this.Load += new System.EventHandler(this.FocusingForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FocusingForm_FormClosing);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.statusbar.ResumeLayout(false);
			this.statusbar.PerformLayout();
			this.tableVisibleView.ResumeLayout(false);
			this.splitter.Panel1.ResumeLayout(false);
			this.splitter.Panel2.ResumeLayout(false);
			this.splitter.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// All four constructors run the same steps in the same order. InitializeForm needs both
		/// the views from _Constructor and the designer controls from InitializeComponent, so it
		/// must come last.
		/// </summary>
		public FocusingForm()
		{
			_Constructor();

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			InitializeForm();
		}

		public FocusingForm(GrabberThread grabber)
		{
			_Constructor();

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			InitializeForm();

			// Must be set before the form loads, because FocusingForm_Load subscribes to
			// FrameValid only when the grabber is already non-null.
			this.GrabberThread = grabber;
		}

		public FocusingForm(GrabberThread grabber, CFviImage image)
		{
			_Constructor();

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			InitializeForm();

			this.GrabberThread = grabber;
			// Assigned after InitializeForm because that method sets ImageView.Image to null,
			// which would overwrite an earlier assignment.
			ImageView.Image = image;
		}

		public FocusingForm(CFviImage image)
		{
			_Constructor();

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			InitializeForm();

			ImageView.Image = image;
		}

		/// <summary>
		/// Only creates the four views. All their settings and event wiring are done in
		/// InitializeForm.
		/// </summary>
		private void _Constructor()
		{
			ImageView = new CFviImageView();
			VisibleViewR = new CFviImageView();
			VisibleViewG = new CFviImageView();
			VisibleViewB = new CFviImageView();
		}

		/// <summary>
		/// Configures the views, wires their events, places them in the layout and fills
		/// VisibleViews. The side views have mouse grip, wheel and scroll bars turned off, so their
		/// position and zoom change only through this form's handlers.
		/// </summary>
		private void InitializeForm()
		{
			#region ImageView
			{
				ImageView.Dock = DockStyle.Fill;
				ImageView.EnableMouseGrip = true;
				ImageView.EnableScrollBar = true;
				ImageView.FocusMode = FocusMode.Enter;
				ImageView.Image = null;
				ImageView.Location = new System.Drawing.Point(0, 0);
				ImageView.Name = "ImageView";
				ImageView.Size = new System.Drawing.Size(1008, 347);
				ImageView.TabIndex = 0;

				ImageView.Paint += new PaintEventHandler(ImageView_Paint);
				ImageView.MouseMove += new MouseEventHandler(ImageView_MouseMove);
				ImageView.MouseDoubleClick += new MouseEventHandler(ImageView_MouseDoubleClick);

				#region Display
				{
					ImageView.Display.BackBufferMode	= BackBufferMode.DoubleBuffer;
					// A zero back buffer for now. Load resizes it to the primary screen bounds.
					ImageView.Display.BackBufferSize	= new Size(0, 0);
					ImageView.Display.Background.Color	= Color.FromArgb(128, 128, 128);
					ImageView.Display.Background.Hatch	= HatchStyle.DiagCross;
					ImageView.Display.Background.Style	= BrushStyle.Hatch;
					ImageView.Display.BkColor			= Color.FromArgb(64, 64, 64);
					ImageView.Display.BkMode			= BkMode.Opaque;
				}
				#endregion
			}
			#endregion

			#region VisibleView
			{
				#region ImageView
				{
					VisibleViewR.Dock = DockStyle.Fill;
					VisibleViewR.EnableMouseGrip = false;
					VisibleViewR.EnableMouseWheel = false;
					VisibleViewR.EnableScrollBar = false;
					VisibleViewR.FocusMode = FocusMode.Default;
					VisibleViewR.Image = null;
					VisibleViewR.Location = new System.Drawing.Point(1, 1);
					VisibleViewR.Margin = new System.Windows.Forms.Padding(1);
					VisibleViewR.Name = "VisibleViewR";
					VisibleViewR.Size = new System.Drawing.Size(333, 246);
					VisibleViewR.TabIndex = 0;

					VisibleViewR.Paint += new PaintEventHandler(VisibleView_Paint);
					VisibleViewR.MouseDoubleClick += new MouseEventHandler(VisibleView_MouseDoubleClick);
					// A side-view resize refreshes the main view. That repaint runs
					// VisibleView_Update, which resizes the graphs to the new view size.
					VisibleViewR.Resize += new EventHandler(VisibleView_Resize);

					#region Display
					{
						VisibleViewR.Display.BackBufferMode			= BackBufferMode.DoubleBuffer;
						VisibleViewR.Display.BackBufferSize			= new Size(0, 0);
						VisibleViewR.Display.Background.Color		= Color.FromArgb(128, 128, 128);
						VisibleViewR.Display.Background.Hatch		= HatchStyle.DiagCross;
						VisibleViewR.Display.Background.Style		= BrushStyle.Hatch;
						VisibleViewR.Display.BkColor				= Color.FromArgb(64, 64, 64);
						VisibleViewR.Display.BkMode					= BkMode.Opaque;
					}
					#endregion
				}
				#endregion
				#region ImageView
				{
					VisibleViewG.Dock = DockStyle.Fill;
					VisibleViewG.EnableMouseGrip = false;
					VisibleViewG.EnableMouseWheel = false;
					VisibleViewG.EnableScrollBar = false;
					VisibleViewG.FocusMode = FocusMode.Default;
					VisibleViewG.Image = null;
					VisibleViewG.Location = new System.Drawing.Point(336, 1);
					VisibleViewG.Margin = new System.Windows.Forms.Padding(1);
					VisibleViewG.Name = "VisibleViewG";
					VisibleViewG.Size = new System.Drawing.Size(334, 246);
					VisibleViewG.TabIndex = 1;

					VisibleViewG.Paint += new PaintEventHandler(VisibleView_Paint);
					VisibleViewG.MouseDoubleClick += new MouseEventHandler(VisibleView_MouseDoubleClick);
					VisibleViewG.Resize += new EventHandler(VisibleView_Resize);

					#region Display
					{
						VisibleViewG.Display.BackBufferMode			= BackBufferMode.DoubleBuffer;
						VisibleViewG.Display.BackBufferSize			= new Size(0, 0);
						VisibleViewG.Display.Background.Color		= Color.FromArgb(128, 128, 128);
						VisibleViewG.Display.Background.Hatch		= HatchStyle.DiagCross;
						VisibleViewG.Display.Background.Style		= BrushStyle.Hatch;
						VisibleViewG.Display.BkColor				= Color.FromArgb(64, 64, 64);
						VisibleViewG.Display.BkMode					= BkMode.Opaque;
					}
					#endregion
				}
				#endregion
				#region ImageView
				{
					VisibleViewB.Dock = DockStyle.Fill;
					VisibleViewB.EnableMouseGrip = false;
					VisibleViewB.EnableMouseWheel = false;
					VisibleViewB.EnableScrollBar = false;
					VisibleViewB.FocusMode = FocusMode.Default;
					VisibleViewB.Image = null;
					VisibleViewB.Location = new System.Drawing.Point(672, 1);
					VisibleViewB.Margin = new System.Windows.Forms.Padding(1);
					VisibleViewB.Name = "VisibleViewB";
					VisibleViewB.Size = new System.Drawing.Size(335, 246);
					VisibleViewB.TabIndex = 2;

					VisibleViewB.Paint += new PaintEventHandler(VisibleView_Paint);
					VisibleViewB.MouseDoubleClick += new MouseEventHandler(VisibleView_MouseDoubleClick);
					VisibleViewB.Resize += new EventHandler(VisibleView_Resize);

					#region Display
					{
						VisibleViewB.Display.BackBufferMode			= BackBufferMode.DoubleBuffer;
						VisibleViewB.Display.BackBufferSize			= new Size(0, 0);
						VisibleViewB.Display.Background.Color		= Color.FromArgb(128, 128, 128);
						VisibleViewB.Display.Background.Hatch		= HatchStyle.DiagCross;
						VisibleViewB.Display.Background.Style		= BrushStyle.Hatch;
						VisibleViewB.Display.BkColor				= Color.FromArgb(64, 64, 64);
						VisibleViewB.Display.BkMode					= BkMode.Opaque;
					}
					#endregion
				}
				#endregion

				// The main view fills Panel1. Side view R, G and B go into table columns 0, 1 and
				// 2.
				this.splitter.Panel1.Controls.Add(ImageView);
				this.tableVisibleView.Controls.Add(VisibleViewR, 0, 0);			// (0,0)
				this.tableVisibleView.Controls.Add(VisibleViewG, 1, 0);			// (1,0)
				this.tableVisibleView.Controls.Add(VisibleViewB, 2, 0);			// (2,0)
			}
			#endregion

			#region ImageViews
			{
				// This order fixes index i, which pairs each view with its rectangle, color and
				// graph everywhere else.
				VisibleViews[0] = VisibleViewR;
				VisibleViews[1] = VisibleViewG;
				VisibleViews[2] = VisibleViewB;
			}
			#endregion
		}

		/// <summary>
		/// Runs once the designer controls and views exist. It attaches every overlay, builds the
		/// graphs and only then starts the frame flow.
		/// </summary>
		protected virtual void FocusingForm_Load(object sender, System.EventArgs e)
		{
			// The back buffer is sized to the whole primary screen rather than to the control.
			ImageView.Display.BackBufferSize = Screen.PrimaryScreen.Bounds.Size;

			#region Init HistogramOverlay
			{
				HistogramOverlay.Active = false; // とりあえず消しておく
				HistogramOverlay.Enable = false; // とりあえず消しておく
				HistogramOverlay.Scaling = false; // 拡大縮小で座標が変わっちゃまずいでしょう
				HistogramOverlay.ScalingMode = ScalingMode.NearestNeighbor;
				// The histogram is drawn in a 320x240 area. With Scaling off, that size is not
				// changed by magnification.
				HistogramOverlay.HistogramData.Size = new Size(320, 240);

				HistogramOverlay.AddMouseEventHandler(ImageView);
				ImageView.Display.Overlays.Add(HistogramOverlay);
			}
			#endregion

			#region Init FigureOverlay
			{
				FigureOverlay.Active = true;
				FigureOverlay.Enable = true;
				FigureOverlay.Scaling = true;
				FigureOverlay.ScalingMode = ScalingMode.NearestNeighbor;

				FigureOverlay.AddMouseEventHandler(ImageView);
				ImageView.Display.Overlays.Add(FigureOverlay);
			}
			#endregion

			#region Init VisibleRects
			{
				for (int i=0; i<VisibleRects.Length; ++i) {
					// Each rectangle overlay receives its own side view and color, and gets mouse
					// events from the main view.
					FocusingOverlay overlay = new FocusingOverlay(VisibleViews[i], VisibleRectColors[i]);

					overlay.Active = true;
					overlay.Enable = true;
					overlay.Scaling = true;
					overlay.ScalingMode = ScalingMode.NearestNeighbor;

					// Initial rectangles are 32x32 squares at Y = 240, spaced 96 apart along X.
					// For example, i = 1 gives St = (216, 240) and Ed = (248, 272).
					CFviPoint St =  new CFviPoint(96*i+120, 240),
					          Ed =  new CFviPoint(St.X+32, St.Y+32);
					overlay.Selector.St = St;
					overlay.Selector.Ed = Ed;

					overlay.AddMouseEventHandler(ImageView);
					VisibleRects[i] = overlay;
					ImageView.Display.Overlays.Add(overlay);
				}
			}
			#endregion

			#region Init VisibleViews
			{
				// Each graph gets shades of its view's color. Color index 1 adds 32 and index 2
				// adds 64 to the two channels that are zero. For red, that gives (255,0,0),
				// (255,32,32) and (255,64,64). An index above 2 keeps the base color.
				for (int i=0; i<FocusingGraphs.Length; ++i) {
					FocusingGraph graph = new FocusingGraph();
					FocusingGraphs[i] = graph;

					for (int j=0; j<graph.Colors.Length; ++j) {
						int r = VisibleRectColors[i].R,
						    g = VisibleRectColors[i].G,
						    b = VisibleRectColors[i].B;
						switch (i) {
							case 0:
								if (j==1) { g+=32; b+=32; }
								if (j==2) { g+=64; b+=64; }
								break;
							case 1:
								if (j==1) { r+=32; b+=32; }
								if (j==2) { r+=64; b+=64; }
								break;
							case 2:
								if (j==1) { r+=32; g+=32; }
								if (j==2) { r+=64; g+=64; }
								break;
						}
						graph.Colors[j] = Color.FromArgb(r, g, b);
					}

					graph.Enable = true;
					graph.Background.Enable = false;

					// Each graph is placed in its own overlay on its side view. Scaling is off, so
					// the graph is not resized by that view's magnification.
					CFviOverlay overlay = new CFviOverlay();
					overlay.Enable = true;
					overlay.Active = false;
					overlay.Scaling = false;
					overlay.ScalingMode = ScalingMode.NearestNeighbor;

					overlay.Figures.Add(graph);
					VisibleViews[i].Display.Overlays.Add(overlay);
				}
			}
			#endregion

			#region End Of Methods
			{
				// This is the only place that subscribes to frames. A grabber assigned after Load
				// is never subscribed.
				if (this.GrabberThread!=null) {
					this.GrabberThread.FrameValid += OnFrameValid;
				}
				for (int i=0; i<VisibleViews.Length; ++i) {
					VisibleViews[i].Display.BackBufferSize = Screen.PrimaryScreen.Bounds.Size;
				}
				// An index of -1 means all views. Refresh is false because the form is not shown
				// yet.
				VisibleView_Update(-1, false);
				// Started last, after the overlays, graphs and subscription all exist.
				timerUpdateUI.Enabled = true;
			}
			#endregion
		}

		protected virtual void FocusingForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The timer is stopped before unsubscribing, so no stored frame is applied to the
			// closing form.
			timerUpdateUI.Enabled = false;
			if (this.GrabberThread!=null) {
				this.GrabberThread.FrameValid -= OnFrameValid;
			}
		}

		// --------------------------------------------------------------------

		protected virtual void timerUpdateUI_Tick(object sender, System.EventArgs e)
		{
			// Run stays enabled whenever a grabber exists and shows as checked while it is busy.
			// Oneshot is enabled only while the grabber is idle.
			toolVideoGrab.Enabled = (GrabberThread!=null);
			toolVideoRun.Enabled  = (GrabberThread!=null);
			if (GrabberThread!=null) {
				toolVideoGrab.Enabled = !GrabberThread.IsBusy;
				toolVideoRun.Checked = GrabberThread.IsBusy;
			}
			if (GrabberEventArgs!=null) {
				// Only the first image of the event is shown. Refresh raises ImageView_Paint,
				// which passes the new image on to the side views and graphs.
				ImageView.Image = GrabberEventArgs.Images[0];
				ImageView.Refresh();
				// Cleared after use so the same frame is not assigned again on the next tick.
				GrabberEventArgs = null;
			}
		}

		public virtual GrabberThread GrabberThread {
			get { return this.m_GrabberThread; }
			set { this.m_GrabberThread = value; }
		}

		/// <summary>
		/// Does no UI work and only stores the event for timer pickup. Events that carry an
		/// exception or a null first image are dropped, so they never replace the last good frame.
		/// </summary>
		public virtual void OnFrameValid(object sender, GrabberEventArgs e)
		{
			if (e.Exception != null) { return; }
			if (e.Images[0] == null) { return; }
			GrabberEventArgs = e;
		}

		public virtual CFviDrawHistogram HistogramOverlay {
			get { return this.m_HistogramOverlay; }
			protected set { this.m_HistogramOverlay = value; }
		}

		public virtual CFviDrawFigure FigureOverlay {
			get { return this.m_FigureOverlay; }
			protected set { this.m_FigureOverlay = value; }
		}

		/// <summary>
		/// Switches between two A-scope states: Active goes to Enable, and Enable goes to Active.
		/// If both are false, for example after the Ascope toolbar button turned it off, a
		/// double-click changes nothing.
		/// </summary>
		protected virtual void ImageView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.ImageView.Display.OverlayAscope.Active) {
				this.ImageView.Display.OverlayAscope.Active = false;
				this.ImageView.Display.OverlayAscope.Enable = true;
			}
			else if (this.ImageView.Display.OverlayAscope.Enable) {
				this.ImageView.Display.OverlayAscope.Active = true;
				this.ImageView.Display.OverlayAscope.Enable = false;
			}
			this.ImageView.Refresh();
		}

		protected virtual void ImageView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.statusbarMouseInfo_Update(e.Location);
		}

		/// <summary>
		/// Every main-view repaint, whether from a new frame, scrolling, zooming or a resize,
		/// refreshes the status text. It also re-copies the image into all three side views,
		/// recomputes their graphs and refreshes them.
		/// </summary>
		protected virtual void ImageView_Paint(object sender, PaintEventArgs e)
		{
			this.statusbarImageInfo_Update();
			this.VisibleView_Update(-1, true);
		}

		public virtual CFviImageView[] VisibleViews {
			get { return this.m_VisibleViews; }
			protected set { this.m_VisibleViews = value; }
		}

		public virtual FocusingOverlay[] VisibleRects {
			get { return this.m_VisibleRects; }
			protected set { this.m_VisibleRects = value; }
		}

		public virtual Color[] VisibleRectColors {
			get { return this.m_VisibleRectColors; }
			protected set { this.m_VisibleRectColors = value; }
		}

		public virtual FocusingGraph[] FocusingGraphs {
			get { return this.m_FocusingGraphs; }
			protected set { this.m_FocusingGraphs = value; }
		}

		/// <summary>
		/// An index of -1 updates every view, and 0 to 2 updates just that one. Each view is given
		/// the main view's image. Its graph is sized to the view, then built from the image over
		/// the view's visible X range (truncated to int) at the Y of its control point. Any
		/// exception there is swallowed and the graph keeps its previous contents.
		/// </summary>
		protected virtual void VisibleView_Update(int index, bool refresh)
		{
			for (int i=0; i<VisibleViews.Length; ++i) {
				if (index==-1 || index==i) {
					CFviImageView view = VisibleViews[i];
					view.Image = ImageView.Image;
					#region Update Graph
					{
						try {
							FocusingGraphs[i].Size = view.Size;
							FocusingGraphs[i].ConvertFrom(view.Image,
								(int)view.Display.VisibleRect.St.X,
								(int)view.Display.VisibleRect.Ed.X,
								(int)view.Display.ControlPoint.Y
							);
						}
						catch (Exception ) {}
					}
					#endregion
					if (refresh) {
						view.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Finds which side view was double-clicked by reference and moves the main view's control
		/// point to that view's control point.
		/// </summary>
		protected virtual void VisibleView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			for (int i=0; i<VisibleViews.Length; ++i) {
				if (ReferenceEquals(sender, VisibleViews[i])) {
					ImageView.Display.ControlPoint = VisibleViews[i].Display.ControlPoint;
					ImageView.Refresh();
					return;
				}
			}
		}

		private void VisibleView_Resize(object sender, EventArgs e)
		{
			this.ImageView.Refresh();
		}

		private void VisibleView_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Flips each graph's Enable on its own. The graphs stay in step only because all of them
		/// start enabled.
		/// </summary>
		private void toolFocusingGlaph_ButtonClick(object sender, EventArgs e)
		{
			for (int i=0; i<FocusingGraphs.Length; ++i) {
				FocusingGraphs[i].Enable = !FocusingGraphs[i].Enable;
				VisibleViews[i].Refresh();
			}
		}

		/// <summary>
		/// Reads Checked after CheckOnClick has already toggled it, so the fill follows the menu
		/// check mark.
		/// </summary>
		private void toolFocusingGlaphFill_Click(object sender, EventArgs e)
		{
			for (int i=0; i<FocusingGraphs.Length; ++i) {
				FocusingGraphs[i].Background.Enable = this.toolFocusingGlaphFill.Checked;
				VisibleViews[i].Refresh();
			}
		}

		/// <summary>
		/// Turns every horizontal and vertical grid line of every graph on or off together,
		/// following the menu check.
		/// </summary>
		private void toolFocusingGlaphGrid_Click(object sender, EventArgs e)
		{
			for (int i=0; i<FocusingGraphs.Length; ++i) {
				for (int j=0; j<FocusingGraphs[i].GridLinesH.Length; ++j) {
					FocusingGraphs[i].GridLinesH[j].Enable = this.toolFocusingGlaphGrid.Checked;
				}
				for (int j=0; j<FocusingGraphs[i].GridLinesV.Length; ++j) {
					FocusingGraphs[i].GridLinesV[j].Enable = this.toolFocusingGlaphGrid.Checked;
				}
				VisibleViews[i].Refresh();
			}
		}

		private void toolFocusingGlaphMark_Click(object sender, EventArgs e)
		{
			for (int i=0; i<FocusingGraphs.Length; ++i) {
				FocusingGraphs[i].MaxDiffMarkEnable = this.toolFocusingGlaphMark.Checked;
			}
			this.VisibleView_Update(-1, true);
		}

		/// <summary>
		/// Sets each graph's MaxDiff back to 0, then rebuilds all graphs from the current image and
		/// repaints them.
		/// </summary>
		private void toolFocusingGlaphReset_Click(object sender, EventArgs e)
		{
			for (int i=0; i<FocusingGraphs.Length; ++i) {
				FocusingGraphs[i].MaxDiff = 0;
			}
			this.VisibleView_Update(-1, true);
		}

		/// <summary>
		/// Value starts at 1.0, so the button part of the split button restores 1.0. Each menu item
		/// sets its own value. The side views are refreshed here, and the final main-view refresh
		/// rebuilds their graphs through ImageView_Paint.
		/// </summary>
		private void toolVisibleViewMag_ButtonClick(object sender, EventArgs e)
		{
			double Value = 1.0;
			if (ReferenceEquals(sender, toolVisibleViewMag))    { Value = 1.0;  }
			if (ReferenceEquals(sender, toolVisibleViewMag025)) { Value = 0.25; }
			if (ReferenceEquals(sender, toolVisibleViewMag050)) { Value = 0.50; }
			if (ReferenceEquals(sender, toolVisibleViewMag075)) { Value = 0.75; }
			if (ReferenceEquals(sender, toolVisibleViewMag100)) { Value = 1.00; }
			if (ReferenceEquals(sender, toolVisibleViewMag200)) { Value = 2.00; }
			if (ReferenceEquals(sender, toolVisibleViewMag400)) { Value = 4.00; }
			for (int i=0; i<VisibleViews.Length; ++i) {
				VisibleViews[i].Display.Magnification = Value;
				VisibleViews[i].Refresh();
			}
			VisibleView_Update(-1, false);
			this.ImageView.Refresh();
		}

		/// <summary>
		/// Reads only view 0, because all three share one magnification. The exact comparisons
		/// match only the listed values, so after Reduce or Expand possibly no item is checked.
		/// </summary>
		private void toolVisibleViewMag_DropDownOpened(object sender, EventArgs e)
		{
			double Value = 1.0;
			Value = VisibleViews[0].Display.Magnification;
			toolVisibleViewMag025.Checked = (Value==0.250);
			toolVisibleViewMag050.Checked = (Value==0.500);
			toolVisibleViewMag075.Checked = (Value==0.750);
			toolVisibleViewMag100.Checked = (Value==1.000);
			toolVisibleViewMag200.Checked = (Value==2.000);
			toolVisibleViewMag400.Checked = (Value==4.000);
		}

		/// <summary>
		/// Steps every side view's zoom down, then refreshes the main view so that its paint
		/// rebuilds the graphs for the new visible ranges.
		/// </summary>
		private void toolVisibleViewReduce_Click(object sender, EventArgs e)
		{
			for (int i=0; i<VisibleViews.Length; i++) {
				VisibleViews[i].DoReduce(false);
				VisibleViews[i].Refresh();
			}
			VisibleView_Update(-1, false);
			this.ImageView.Refresh();
		}

		private void toolVisibleViewExpand_Click(object sender, EventArgs e)
		{
			for (int i=0; i<VisibleViews.Length; i++) {
				VisibleViews[i].DoExpand(false);
				VisibleViews[i].Refresh();
			}
			VisibleView_Update(-1, false);
			this.ImageView.Refresh();
		}

		/// <summary>
		/// Ignored when no grabber is set or one is already running.
		/// </summary>
		private void toolVideoGrab_Click(object sender, EventArgs e)
		{
			if (this.GrabberThread == null) { return; } // do nothing
			if (this.GrabberThread.IsBusy ) { return; } // do nothing
			this.GrabberThread.Start(1);
		}

		/// <summary>
		/// Toggles the grabber: it stops a running grabber or starts an idle one.
		/// </summary>
		private void toolVideoRun_Click(object sender, EventArgs e)
		{
			if (this.GrabberThread == null) { return; } // do nothing
			if (this.GrabberThread.IsBusy ) {
				this.GrabberThread.Stop();
			}
			else {
				this.GrabberThread.Start(0);
			}
		}

		// --------------------------------------------------------------------

		protected virtual void toolViewFitImageSize_Click(object sender, EventArgs e)
		{
			this.ImageView.FitImageSize();
			this.ImageView.Refresh();
		}

		protected virtual void toolViewFitImageWidth_Click(object sender, EventArgs e)
		{
			this.ImageView.FitImageWidth();
			this.ImageView.Refresh();
		}

		protected virtual void toolViewFitImageHeight_Click(object sender, EventArgs e)
		{
			this.ImageView.FitImageHeight();
			this.ImageView.Refresh();
		}

		/// <summary>
		/// The button part of the split button resets the zoom to 100%. Each drop-down item sets
		/// its own percentage.
		/// </summary>
		protected virtual void toolViewMag_Click(object sender, EventArgs e)
		{
			if (ReferenceEquals(sender, toolViewMag))       { this.ImageView.Display.Magnification = 1.00; }
			else if (ReferenceEquals(sender, toolViewMag_0010)) { this.ImageView.Display.Magnification = 0.10; }
			else if (ReferenceEquals(sender, toolViewMag_0025)) { this.ImageView.Display.Magnification = 0.25; }
			else if (ReferenceEquals(sender, toolViewMag_0050)) { this.ImageView.Display.Magnification = 0.50; }
			else if (ReferenceEquals(sender, toolViewMag_0075)) { this.ImageView.Display.Magnification = 0.75; }
			else if (ReferenceEquals(sender, toolViewMag_0100)) { this.ImageView.Display.Magnification = 1.00; }
			else if (ReferenceEquals(sender, toolViewMag_0150)) { this.ImageView.Display.Magnification = 1.50; }
			else if (ReferenceEquals(sender, toolViewMag_0200)) { this.ImageView.Display.Magnification = 2.00; }
			else if (ReferenceEquals(sender, toolViewMag_0300)) { this.ImageView.Display.Magnification = 3.00; }
			else if (ReferenceEquals(sender, toolViewMag_0400)) { this.ImageView.Display.Magnification = 4.00; }
			else if (ReferenceEquals(sender, toolViewMag_0800)) { this.ImageView.Display.Magnification = 8.00; }
			else if (ReferenceEquals(sender, toolViewMag_1600)) { this.ImageView.Display.Magnification = 16.0; }
			else if (ReferenceEquals(sender, toolViewMag_3200)) { this.ImageView.Display.Magnification = 32.0; }

			this.ImageView.Refresh();
		}

		/// <summary>
		/// Re-checks the drop-down on every paint. Percent is the magnification times 100,
		/// truncated: 1.5 gives 150 and checks 150%, while 0.333 gives 33 and checks nothing.
		/// </summary>
		protected virtual void toolViewMag_Paint(object sender, PaintEventArgs e)
		{
			Dictionary<int, ToolStripMenuItem> items = new Dictionary<int, ToolStripMenuItem>() {
				{ 10, this.toolViewMag_0010 },
				{ 25, this.toolViewMag_0025 },
				{ 50, this.toolViewMag_0050 },
				{ 75, this.toolViewMag_0075 },
				{ 100, this.toolViewMag_0100 },
				{ 150, this.toolViewMag_0150 },
				{ 200, this.toolViewMag_0200 },
				{ 300, this.toolViewMag_0300 },
				{ 400, this.toolViewMag_0400 },
				{ 800, this.toolViewMag_0800 },
				{ 1600, this.toolViewMag_1600 },
				{ 3200, this.toolViewMag_3200 },
			};
			foreach (KeyValuePair<int, ToolStripMenuItem> item in items) {
				int		percent = (int)(this.ImageView.Display.Magnification * 100);
				item.Value.Checked = (item.Key == percent);
			}
		}

		protected virtual void toolViewExpand_Click(object sender, EventArgs e)
		{
			this.ImageView.DoExpand(false);
			this.ImageView.Refresh();
		}

		protected virtual void toolViewReduce_Click(object sender, EventArgs e)
		{
			this.ImageView.DoReduce(false);
			this.ImageView.Refresh();
		}

		/// <summary>
		/// Flips Active and always clears Enable. From the all-off state, only this button can turn
		/// the A-scope back on.
		/// </summary>
		protected virtual void toolOverlayAscope_Click(object sender, EventArgs e)
		{
			this.ImageView.Display.OverlayAscope.Active = !this.ImageView.Display.OverlayAscope.Active;
			this.ImageView.Display.OverlayAscope.Enable = false;
			this.ImageView.Refresh();
		}

		protected virtual void toolOverlayHistogram_Click(object sender, EventArgs e)
		{
			// Only Active is toggled. Enable was set false in Load and is not changed here.
			this.HistogramOverlay.Active = !this.HistogramOverlay.Active;
			this.ImageView.Refresh();
		}

		protected virtual void toolOverlayGrid_Click(object sender, EventArgs e)
		{
			this.ImageView.Display.OverlayGrid.Enable = !this.ImageView.Display.OverlayGrid.Enable;
			this.ImageView.Refresh();
		}

		/// <summary>
		/// Places the three side-view control points evenly inside the main view's visible
		/// rectangle. AlignH stacks them down the middle column, and AlignV spreads them across the
		/// middle row.
		/// </summary>
		private void toolOverlayAlign_Click(object sender, EventArgs e)
		{
			bool horizontal = ReferenceEquals(sender, toolOverlayAlignH);
			bool   verticle = ReferenceEquals(sender, toolOverlayAlignV);

			#region Align-H
			if (horizontal) {
				CFviRectangle Rect = this.ImageView.Display.VisibleRect;

				// For example, a visible rectangle with Y = 0 and height 300 gives H = 100. The
				// three points then fall at Y = 50, 150 and 250, all at the horizontal center.
				double H = Rect.Height/VisibleViews.Length;
				for (int i=0; i<VisibleViews.Length; ++i) {
					double X = (Rect.St.X+Rect.Ed.X)/2;
					double Y = Rect.Y + H*i + (H/2);
					VisibleViews[i].Display.ControlPoint = new CFviPoint(X, Y);
					VisibleViews[i].Refresh();
				}
				this.ImageView.Refresh();
			}
			#endregion

			#region Align-V
			if (verticle) {
				CFviRectangle Rect = this.ImageView.Display.VisibleRect;

				// For example, X = 0 and width 600 give W = 200. The three points then fall at X =
				// 100, 300 and 500, all at the vertical center.
				double W = Rect.Width/VisibleViews.Length;
				for (int i=0; i<VisibleViews.Length; ++i) {
					double X = Rect.X + W*i + (W/2);
					double Y = (Rect.St.Y+Rect.Ed.Y)/2;
					VisibleViews[i].Display.ControlPoint = new CFviPoint(X, Y);
					VisibleViews[i].Refresh();
				}
				this.ImageView.Refresh();
			}
			#endregion
		}

		/// <summary>
		/// Shows size, type, channel count, depth, info, magnification with two decimals, and
		/// MemSize64 times Channel as bytes with group separators. The text is empty when no image
		/// is set.
		/// </summary>
		protected virtual void statusbarImageInfo_Update()
		{
			CFviImage	Image = this.ImageView.Image;
			string		text = "";
			if (!ReferenceEquals(Image, null)) {
				text = string.Format("{0}x{1} {2} {3}ch {4}bit ({5}) [{6:f}] [{7:#,#} bytes]",
					Image.HorzSize,           Image.VertSize,           Image.ImageType.ToString(),                   Image.Channel,
					Image.Depth,              Image.ImageInfo.ToString(),
					this.ImageView.Display.Magnification,
					Image.MemSize64 * (ulong)Image.Channel
				);
			}
			this.statusbarImageInfo.Text = text;
		}

		/// <summary>
		/// Converts the mouse position in the control to image coordinates with EnlargeProportional
		/// and shows both pairs, the image one to two decimals. The text is empty when no image is
		/// set.
		/// </summary>
		protected virtual void statusbarMouseInfo_Update(Point location)
		{
			CFviImage Image = this.ImageView.Image;
			string text = "";
			if (!ReferenceEquals(Image, null)) {
				Point		DP   = location;
				CFviPoint	IP   = this.ImageView.Display.DPtoIP(DP, ScalingMode.EnlargeProportional);
				text = string.Format("dp={0}x{1} ip={2:f}x{3:f}", DP.X,DP.Y, IP.X,IP.Y);
			}
			this.statusbarMouseInfo.Text = text;
		}
	}
}
