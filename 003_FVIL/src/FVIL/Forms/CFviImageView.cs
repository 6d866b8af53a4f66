/*
 * A Windows Forms control that shows an image through a CFviDisplay, which holds the
 * magnification, the overlays and ControlPoint, the image point that the scroll math places at the
 * center of the visible area. UpdateScrollBar turns ControlPoint into scroll bar values, and the
 * ValueChanged handlers turn bar values back into ControlPoint and repaint, so the two stay in
 * step. Mouse presses and cursor changes go first to the overlays, which can claim them. An
 * unclaimed left drag pans the view. The wheel scrolls or zooms depending on the modifier keys
 * that the key handlers recorded. Each paint updates the scroll bars and then draws the display
 * while holding a lock on the display object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using FVIL.Data;
using FVIL.GDI;

namespace FVIL.Forms {
	/// <summary>FILの画像を表示するコントロール</summary>
	/// <remarks>
	/// <para>FILにロードされた画像を表示するコントロールです。ペイント機能はCFviDisplayクラスのほかCDisplayオーバーレイクラスを使用しています。</para>
	/// </remarks>
	[Serializable]
	[global::System.ComponentModel.ToolboxItem(true)]
	[global::System.Drawing.ToolboxBitmap(typeof(CFviImageView))]
	[CFviDescription("T:FVIL.Forms.CFviImageView")]
	public partial class CFviImageView : System.Windows.Forms.UserControl {
		// Fields
		/// <summary>表示の管理を行うクラスです。</summary>
		private CFviDisplay m_Display = new CFviDisplay();

		/// <summary>スクロールバー（縦）</summary>
		[NonSerialized]
		private global::System.Windows.Forms.VScrollBar m_ScrollBarV;

		/// <summary>スクロールバー（横）</summary>
		[NonSerialized]
		private global::System.Windows.Forms.HScrollBar m_ScrollBarH;

		/// <summary>スクロールバーの表示の可否</summary>
		private bool m_EnableScrollBar = true;

		/// <summary>マウスドラッグでスクロールを可能にすかどうか</summary>
		private bool m_EnableMouseGrip;

		/// <summary>マウスホイールでのスクロールを可能にするかどうか</summary>
		private bool m_EnableMouseWheel = true;

		/// <summary>フォーカスを取得するタイミングを表します。</summary>
		private FocusMode m_FocusMode;

		/// <summary>マウスの情報</summary>
		[NonSerialized]
		private _MouseInfo m_MouseInfo;

		/// <summary>キーボードの情報</summary>
		[NonSerialized]
		private KeyboardInfo m_KeyboardInfo;

		// Constructors

		/// <summary>コンストラクタです。</summary>
		public CFviImageView() {
			// The field initializer already creates the display; this check makes sure one exists
			// before InitializeComponent attaches handlers that read it.
			if (m_Display == null) {
				m_Display = new CFviDisplay();
			}
			this.InitializeComponent();

			// _Constructor registers the four interactive overlays for this control's mouse events
			// and builds the scroll bars.
			this._Constructor();
		}

		/// <summary>コンストラクタの処理です。</summary>
		private void _Constructor() {
			(m_Display.OverlayProcarea).AddMouseEventHandler(this);
			(m_Display.OverlayAscope).AddMouseEventHandler(this);
			(m_Display.OverlayPatternRegist).AddMouseEventHandler(this);
			(m_Display.OverlayPatternModify).AddMouseEventHandler(this);

			// Both scroll bars start hidden, and UpdateScrollBar decides their visibility from the
			// scaled image size. Docking overrides the initial location, so the size here mainly
			// fixes the 17-pixel thickness.
			this.m_ScrollBarV = new global::System.Windows.Forms.VScrollBar();
			this.m_ScrollBarV.Parent = this;
			this.m_ScrollBarV.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_ScrollBarV.Location = new System.Drawing.Point(this.Width - 17, 0);
			this.m_ScrollBarV.Size = new System.Drawing.Size(17, this.Height);
			this.m_ScrollBarV.Visible = false;
			// Scroll goes to an empty method shared by both bars; redraws come from ValueChanged,
			// which also fires when code assigns Value.
			this.m_ScrollBarV.Scroll += new ScrollEventHandler(this.OnScrollBar_Scroll);
			this.m_ScrollBarV.ValueChanged += new EventHandler(this.OnScrollBarV_ValueChanged);

			this.m_ScrollBarH = new global::System.Windows.Forms.HScrollBar();
			this.m_ScrollBarH.Parent = this;
			this.m_ScrollBarH.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_ScrollBarH.Location = new System.Drawing.Point(0, this.Height - 17);
			this.m_ScrollBarH.Size = new System.Drawing.Size(this.Width, 17);
			this.m_ScrollBarH.Visible = false;
			this.m_ScrollBarH.Scroll += new ScrollEventHandler(this.OnScrollBar_Scroll);
			this.m_ScrollBarH.ValueChanged += new EventHandler(this.OnScrollBarH_ValueChanged);

			// Wheel handling is attached here because the designer part does not wire MouseWheel.
			this.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
		}
		// Properties

		/// <summary>表示する画像を取得または設定します。</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.Image")]
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		[DefaultValue(null)]
		public CFviImage Image {
			// Reads through the display; with no display the view reports no image, and a set is
			// silently dropped.
			get {
				if (m_Display == null) return null;
				return this.m_Display.Image;
			}
			set {
				if (m_Display != null) {
					m_Display.Image = value;
				}
			}
		}

		/// <summary>指定されたプロパティの情報です</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.Display")]
		[global::System.ComponentModel.Browsable(true)]
		[global::System.ComponentModel.Category("Behavior")]
		public CFviDisplay Display {
			get { return m_Display; }
			// Assigning copies the given settings into the existing display instead of replacing
			// the reference, so m_Display stays the object whose overlays were registered in
			// _Constructor and which OnPaint locks on.
			set { this.m_Display.CopyFrom(value); }
		}

		/// <summary>実際の表示領域を返します。</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.DisplayRectangleReal")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Drawing.Rectangle DisplayRectangleReal {
			get {
				// Starts from the full client area; with no image or with scroll bars disabled, no
				// space is reserved.
				global::System.Drawing.Rectangle returnvalue = base.DisplayRectangle;
				if (object.ReferenceEquals(this.Image, null)) {
					return returnvalue;
				}
				if (!this.EnableScrollBar) {
					return returnvalue;
				}
				#region コントロールが拡大表示された際に出るスクロールバーを除外
				// Scaled image size, rounded to the nearest pixel: a 500x290 image at
				// magnification 1 gives cx 500 and cy 290.
				int cy = (int)(this.Image.VertSize * this.Display.Magnification + 0.5);
				int cx = (int)(this.Image.HorzSize * this.Display.Magnification + 0.5);
				// A bar that appears shrinks the other dimension, which can force the second bar
				// too. In a 400x300 client with that image, the height fits but the width does
				// not, so the height drops by the bar height (17 gives 283). Since 283 < 290, the
				// vertical bar's width is then removed as well.
				if (returnvalue.Height < cy) {
					returnvalue.Width -= this.m_ScrollBarV.Width;
					if (returnvalue.Width < cx) {
						returnvalue.Height -= this.m_ScrollBarH.Height;
					}
				} else if (returnvalue.Width < cx) {
					returnvalue.Height -= this.m_ScrollBarH.Height;
					if (returnvalue.Height < cy) {
						returnvalue.Width -= this.m_ScrollBarV.Width;
					}
				}
				#endregion
				return returnvalue;
			}
		}

		/// <summary>縦方向のスクロールバーを取得します。</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.ScrollBarV")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.Xml.Serialization.XmlIgnore]
		public global::System.Windows.Forms.VScrollBar ScrollBarV { get { return this.m_ScrollBarV; } }
		/// <summary>横方向のスクロールバーを取得します。</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.ScrollBarH")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.Xml.Serialization.XmlIgnore]
		public global::System.Windows.Forms.HScrollBar ScrollBarH { get { return this.m_ScrollBarH; } }

		/// <summary>EnableScrollBarを取得または設定します。スクロールバーの表示を可能にする場合はtrue、スクロールバーの非表示の場合はfalseを設定します。</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.EnableScrollBar")]
		[global::System.ComponentModel.Category("Behavior")]
		[global::System.ComponentModel.Browsable(true)]
		[global::System.ComponentModel.DefaultValue(true)]
		public bool EnableScrollBar {
			get {
				return this.m_EnableScrollBar;
			}
			set {
				this.m_EnableScrollBar = value;
			}
		}

		/// <summary>EnableMouseGripを取得または設定します。マウスドラッグによるスクロールを可能にする場合はtrue、マウスドラッグによるスクロールを許可しない場合はfalseを設定します。</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.EnableMouseGrip")]
		[global::System.ComponentModel.Category("Behavior")]
		[global::System.ComponentModel.Browsable(true)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool EnableMouseGrip {
			get { return m_EnableMouseGrip; }
			set { m_EnableMouseGrip = value; }
		}

		/// <summary>EnableMouseWheelを取得または設定します。マウスホイールによるスクロールを可能する場合はtrue、マウスホイールによるスクロールを許可しない場合はfalseを設定します。</summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.EnableMouseWheel")]
		[global::System.ComponentModel.Category("Behavior")]
		[global::System.ComponentModel.Browsable(true)]
		[global::System.ComponentModel.DefaultValue(true)]
		public bool EnableMouseWheel {
			get { return m_EnableMouseWheel; }
			set { m_EnableMouseWheel = value; }
		}

		/// <summary>
		/// FocusModeを取得または設定します。表示コントロールでフォーカスを取得するタイミングを指定します。
		/// </summary>
		[CFviDescription("P:FVIL.Forms.CFviImageView.FocusMode")]
		[global::System.ComponentModel.Category("Behavior")]
		[global::System.ComponentModel.Browsable(true)]
		[global::System.ComponentModel.DefaultValue(FocusMode.Default)]
		public FocusMode FocusMode { get { return this.m_FocusMode; } set { this.m_FocusMode = value; } }

		// Methods
		// OnPaint,OnMouseDown,OnMouseUp,OnMouseMove,OnMouseLeave,OnMouseEnter

		/// <summary>バックグラウンドを再塗りつぶししません。</summary>
		/// <remarks>OnPaintメソッドにて行いますので、ちらつきを抑制します。</remarks>
		/// <param name="pevent"></param>
		protected override void OnPaintBackground(PaintEventArgs pevent) {
		}

		/// <summary>子オーバーレイのカーソルを変更します。</summary>
		private void _OnChangeCursor(object sender, MouseEventArgs e) {
			Cursor retv = Cursors.Default;
			bool changeCursor = true;

			try {
				// Overlays in the list are asked from last to first, then the five built-in
				// overlays; any of them can clear changeCursor to keep a cursor it set itself.
				for (int z = this.Display.Overlays.Count - 1; 0 <= z; --z) {
					CFviOverlay overlay = this.Display.Overlays[z];
					if (!object.ReferenceEquals(overlay, null)) {
						overlay.CanChangeCursor(sender, e, ref changeCursor);
					} else {
						// A null entry is only traced, and the loop goes on to the rest.
						FVIL.FilDebug.TraceLine("なんでやろ");
					}
				}
				this.Display.OverlayPatternRegist.CanChangeCursor(sender, e, ref changeCursor);
				this.Display.OverlayProcarea.CanChangeCursor(sender, e, ref changeCursor);
				this.Display.OverlayPatternModify.CanChangeCursor(sender, e, ref changeCursor);
				this.Display.OverlayAscope.CanChangeCursor(sender, e, ref changeCursor);
				this.Display.OverlayGrid.CanChangeCursor(sender, e, ref changeCursor);
			} catch (Exception) {
			}

			// When no overlay claimed the cursor, the hand is shown only during a press that
			// OnMouseDown accepted with gripping enabled. If an exception occurred above, the flag
			// keeps whatever value it had reached.
			if (changeCursor) {
				if (this.EnableMouseGrip && m_MouseInfo.IsDown) {
					this.Cursor = Cursors.Hand;
					return;
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>スクロールバーのステータスを更新します。</summary>
		public virtual void UpdateScrollBar() {
			if (this.Display == null) return;
			// Image reads from this same display, so this writes the current image back to it.
			this.Display.Image = this.Image;

			// ControlPoint is saved because assigning bar values below fires the ValueChanged
			// handlers, which rewrite it from the clamped value; it is restored at the end.
			CFviPoint point = this.Display.ControlPoint;
			Rectangle rectangle = this.DisplayRectangleReal;
			// The display draws into the client area minus any space the scroll bars will take.
			this.Display.DisplayRect = rectangle;

			int cy = (int)(this.Display.ImageSize.Height * this.Display.Magnification + 0.5);
			int cx = (int)(this.Display.ImageSize.Width * this.Display.Magnification + 0.5);

			#region 縦スクロールバーを更新
			try {
				this.ScrollBarV.Minimum = 0;
				this.ScrollBarV.Maximum = cy;
				// Maximum is the scaled image height and LargeChange is the visible height, so the
				// thumb spans the visible part. SmallChange is half a view, which also sets the
				// wheel step in OnMouseWheel.
				this.ScrollBarV.LargeChange = rectangle.Height;
				this.ScrollBarV.SmallChange = rectangle.Height / 2;
				if (this.EnableScrollBar) {
					this.ScrollBarV.Visible = cy > rectangle.Height;
				} else {
					this.ScrollBarV.Visible = false;
				}
				// The bar value is the scaled offset of the view's top edge when ControlPoint is
				// at the center: Y 400 at magnification 1 in a 300-pixel view gives 400 - 150 =
				// 250. Values below 0 or above Maximum are clamped.
				double n0 = (point.Y) * this.Display.Magnification;
				double n1 = rectangle.Height / 2.0;
				double n2 = n0 - n1;
				if (n2 < this.ScrollBarV.Minimum) this.ScrollBarV.Value = this.ScrollBarV.Minimum;
				else if (n2 > this.ScrollBarV.Maximum) this.ScrollBarV.Value = this.ScrollBarV.Maximum;
				else this.ScrollBarV.Value = (int)System.Math.Round(n2);
			} catch (Exception) {
			}
			#endregion

			#region 横スクロールバーを更新
			// The horizontal bar takes the same steps using widths and ControlPoint.X. Each bar
			// has its own try, so an exception on one does not stop the other.
			try {
				this.ScrollBarH.Minimum = 0;
				this.ScrollBarH.Maximum = cx;
				this.ScrollBarH.LargeChange = rectangle.Width;
				this.ScrollBarH.SmallChange = rectangle.Width / 2;
				if (this.EnableScrollBar) {
					this.ScrollBarH.Visible = rectangle.Width < cx;
				} else {
					this.ScrollBarH.Visible = false;
				}
				double n0 = (point.X) * this.Display.Magnification;
				double n1 = rectangle.Width / 2.0;
				double n2 = n0 - n1;
				if (n2 < this.ScrollBarH.Minimum) this.ScrollBarH.Value = this.ScrollBarH.Minimum;
				else if (n2 > this.ScrollBarH.Maximum) this.ScrollBarH.Value = this.ScrollBarH.Maximum;
				else this.ScrollBarH.Value = (int)System.Math.Round(n2);
			} catch (Exception) {
			}
			#endregion

			// Puts back the point saved at the start, so clamping a bar value does not move the
			// view's center. For example, Y 10 in a 300-pixel view clamps the bar to 0, the
			// handler then sets Y to 150, and this restores 10.
			if (this.Display.ControlPoint != point) {
				this.Display.ControlPoint = point;
			}
		}

		/// <summary>指定したＩＤのオーバーレイの表示の可否を設定します。</summary>
		/// <param name="id">オーバーレイのＩＤ</param>
		/// <param name="active"></param>
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public virtual void SetOverlayActive( int id, bool active ) {
			if ( this.Display == null ) return;
			try {
				// Activation is exclusive: the list overlay whose ID matches gets the requested
				// state and every other list overlay is switched off. An id of 0 matches none, so
				// all are switched off.
				foreach ( CFviOverlay ol in this.Display.Overlays ) {
					if ( !object.ReferenceEquals( ol, null ) ) {
						if ( id != 0 && id == ol.GetOverlayID() ) {
							ol.Active = active;
						} else {
							if ( ol.Active ) {
								ol.Active = false;
							}
						}
					}
				}
				// The built-in overlays use fixed IDs (1 Ascope, 2 Grid, 3 Procarea, 4
				// PatternRegist, 5 PatternModify) and follow the same rule, so any other id
				// deactivates all five.
				this.m_Display.OverlayGrid.Active = ( id == 2 ) ? active : false;
				this.m_Display.OverlayProcarea.Active = ( id == 3 ) ? active : false;
				this.m_Display.OverlayAscope.Active = ( id == 1 ) ? active : false;
				this.m_Display.OverlayPatternRegist.Active = ( id == 4 ) ? active : false;
				this.m_Display.OverlayPatternModify.Active = ( id == 5 ) ? active : false;
			} catch ( Exception ) {
			}
		}

		/// <summary>指定したＩＤのオーバーレイの表示可否を取得します。</summary>
		/// <param name="id">オーバーレイのＩＤ</param>
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public virtual bool GetOverlayActive( int id ) {
			if ( this.Display == null ) return false;
			try {
				// The first list overlay with a matching ID decides. Only if none matches are the
				// fixed built-in IDs checked; an unknown id or an exception yields false.
				foreach ( CFviOverlay ol in this.Display.Overlays ) {
					if ( !object.ReferenceEquals( ol, null ) ) {
						if ( id == ol.GetOverlayID() ) {
							return ol.Active;
						}
					}
				}
				if ( id == 2 ) return this.m_Display.OverlayGrid.Active;
				else if ( id == 3 ) return this.m_Display.OverlayProcarea.Active;
				else if ( id == 1 ) return this.m_Display.OverlayAscope.Active;
				else if ( id == 4 ) return this.m_Display.OverlayPatternRegist.Active;
				else if ( id == 5 ) return this.m_Display.OverlayPatternModify.Active;
			} catch ( Exception ) {
			}
			return false;
		}

		/// <summary>指定したＩＤのオーバーレイの機能の有効と無効を設定します。</summary>
		/// <param name="id">オーバーレイのＩＤ</param>
		/// <param name="enable"></param>
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public virtual void SetOverlayEnable( int id, bool enable ) {
			if ( this.Display == null ) return;
			try {
				// Unlike SetOverlayActive, this leaves non-matching overlays alone and updates
				// every list entry with the ID, not just the first.
				foreach ( CFviOverlay ol in this.Display.Overlays ) {
					if ( !object.ReferenceEquals( ol, null ) ) {
						if ( id == ol.GetOverlayID() ) {
							ol.Enable = enable;
						}
					}
				}
				if ( id == 2 ) this.m_Display.OverlayGrid.Enable = enable;
				if ( id == 3 ) this.m_Display.OverlayProcarea.Enable = enable;
				if ( id == 1 ) this.m_Display.OverlayAscope.Enable = enable;
				if ( id == 4 ) this.m_Display.OverlayPatternRegist.Enable = enable;
				if ( id == 5 ) this.m_Display.OverlayPatternModify.Enable = enable;
			} catch ( Exception ) {
			}
		}

		/// <summary>指定したＩＤのオーバーレイの機能の有効と無効を得ます。</summary>
		/// <param name="id">オーバーレイのＩＤ</param>
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public virtual bool GetOverlayEnable( int id ) {
			if ( this.Display == null ) return false;
			try {
				// Lookup order matches GetOverlayActive: the first list match, then the built-in
				// IDs, else false.
				foreach ( CFviOverlay ol in this.Display.Overlays ) {
					if ( !object.ReferenceEquals( ol, null ) ) {
						if ( id == ol.GetOverlayID() ) {
							return ol.Enable;
						}
					}
				}
				if ( id == 2 ) return this.m_Display.OverlayGrid.Enable;
				if ( id == 3 ) return this.m_Display.OverlayProcarea.Enable;
				if ( id == 1 ) return this.m_Display.OverlayAscope.Enable;
				if ( id == 4 ) return this.m_Display.OverlayPatternRegist.Enable;
				if ( id == 5 ) return this.m_Display.OverlayPatternModify.Enable;
			} catch ( Exception ) {
			}
			return false;
		}

		/// <summary>表示する画像サイズをコントロールに合わせて調整します。</summary>
		public virtual void FitImageSize() {
			if ( object.ReferenceEquals( this.Image, null ) ) return;
			Rectangle rect = this.DisplayRectangle;
			double icx = this.Image.HorzSize;
			double icy = this.Image.VertSize;
			double rx = rect.Width;
			double ry = rect.Height;
			double ret = 1.0;

			//サイズ調整
			ret = System.Math.Min( rx / icx, ry / icy );
			// The smaller ratio makes the whole image fit: an 800x400 image in a 400x300 area
			// gives min(0.5, 0.75) = 0.5.
			this.Display.Magnification = ret;
			return;
		}

		/// <summary>表示する画像サイズ幅をコントロールに合わせて調整します。</summary>
		public virtual void FitImageWidth() {
			if ( object.ReferenceEquals( this.Image, null ) ) return;
			Rectangle rect = this.DisplayRectangle;
			double icx = this.Image.HorzSize;
			double icy = this.Image.VertSize;
			double rx = rect.Width;
			double ry = rect.Height;
			double ret = 1.0;

			//サイズ調整
			ret = rx / icx;
			// If the width-fitted image is taller than the area, a vertical bar will appear, so
			// its width is taken off first. A 200x400 image in a 400x300 area gives 2.0 and a
			// height of 800 > 300, so with a 17-pixel bar the scale becomes 383 / 200 = 1.915.
			double cy = ret * icy;
			if ( this.EnableScrollBar && ry < cy ) {
				int sbw = this.ScrollBarV.Width;
				ret = ( rx - sbw ) / icx;
			}
			this.Display.Magnification = ret;
			return;
		}

		/// <summary>表示する画像サイズ高さをコントロールに合わせて調整します。</summary>
		public virtual void FitImageHeight() {
			if ( object.ReferenceEquals( this.Image, null ) ) return;
			Rectangle rect = this.DisplayRectangle;
			double icx = this.Image.HorzSize;
			double icy = this.Image.VertSize;
			double rx = rect.Width;
			double ry = rect.Height;
			double ret = 1.0;

			//サイズ調整
			ret = ry / icy;
			// Mirror of FitImageWidth: when the height-fitted image is wider than the area, the
			// horizontal bar height is subtracted before dividing by the image height.
			double cx = ret * icx;
			if ( this.EnableScrollBar && rx < cx ) {
				int sbh = this.ScrollBarH.Height;
				ret = ( ry - sbh ) / icy;
			}
			this.Display.Magnification = ret;
		}

		/// <summary>表示する画像を拡大します。</summary>
		public virtual void DoExpand( bool bReDraw ) {
			if ( this.Display == null ) return;
			double value = this.Display.Magnification;
			int icnt;

			//小数点第３位に設定
			if ( value < 0.01 ) {
				icnt = (int)( value * 1000 );
			} else {
				icnt = (int)( value * 100 ) * 10;
			}

			int i = 1;
			//ステップ設定
			if ( icnt < 10 ) {
				i = 1;
			} else if ( icnt < 100 ) {
				i = 10;
			} else if ( icnt < 500 ) {
				i = 50;
			} else if ( icnt < 1000 ) {
				i = 100;
			} else if ( icnt < 4000 ) {
				i = 500;
			} else {
				i = 1000;
			}

			// An off-grid level is raised only to the next multiple of the step: 1250 with step
			// 500 gains 250 to reach 1500 (1.5), while an on-grid 1000 gains a full 500.
			if ( ( icnt % i ) != 0 ) {
				i -= ( icnt % i );
			}
			icnt += i;
			value = icnt / 1000.0;

			// The result is held between 0.001 and 32.
			if ( 32 < value ) {
				value = 32;
			} else if ( value < 0.001 ) {
				value = 0.001;
			}
			this.Display.Magnification = value;

			// With bReDraw false the new magnification is stored, but nothing repaints until the
			// next paint.
			if ( bReDraw ) this.Refresh();
		}

		/// <summary>表示する画像を縮小します。</summary>
		public virtual void DoReduce( bool bReDraw ) {
			if ( this.Display == null ) return;
			double value = this.Display.Magnification;
			int icnt;

			//小数点第３位に設定
			if ( value < 0.01 ) {
				icnt = (int)( value * 1000 );
			} else {
				icnt = (int)( value * 100 ) * 10;
			}

			int i = 1;
			//ステップ設定
			if ( icnt <= 10 ) {
				i = 1;
			} else if ( icnt <= 100 ) {
				i = 10;
			} else if ( icnt <= 500 ) {
				i = 50;
			} else if ( icnt <= 1000 ) {
				i = 100;
			} else if ( icnt <= 4000 ) {
				i = 500;
			} else {
				i = 1000;
			}

			// An off-grid level drops to the multiple below it: 1250 with step 500 loses 250 and
			// becomes 1000 (1.0).
			if ( ( icnt % i ) != 0 ) {
				i = icnt % i;
			}
			icnt -= i;
			value = icnt / 1000.0;

			// A level reduced to 0 or below is raised back to 0.001.
			if ( 32 < value ) {
				value = 32;
			} else if ( value < 0.001 ) {
				value = 0.001;
			}
			this.Display.Magnification = value;

			if ( bReDraw ) this.Refresh();
		}
		// Events

		// etc events

		#region OnPaint OnMouseDown OnMouseUp OnMouseMove OnMouseLeave OnMouseEnter
		/// <summary>表示を描画します。</summary>
		private void OnPaint( object sender, PaintEventArgs e ) {
			if ( this.Display == null ) return;
			//コントロールに表示するオーバーレイを含めた画像を描画する
			if ( this.DesignMode ) {
				//デザインタイム時には、背景色は白、コントロール名を黒のフォントにて表示します。
				try {
					// At design time the view draws as it does at run time, then writes the
					// control's text and version over the image.
					this.UpdateScrollBar();
					this.Display.CursorPosition = this.PointToClient( Cursor.Position );
					this.Display.Draw( e.Graphics );

					// The text color is the bitwise inverse of the solid background color or of
					// the horizontal brush color; other brush styles keep white.
					byte fr = 255, fg = 255, fb = 255;
					if ( this.Display.Background.Style == BrushStyle.Solid ) {
						fr = (byte)( ~this.Display.BkColor.R );
						fg = (byte)( ~this.Display.BkColor.G );
						fb = (byte)( ~this.Display.BkColor.B );
					} else if ( this.Display.Background.Style == BrushStyle.Horizontal ) {
						fr = (byte)( ~this.Display.Background.Color.R );
						fg = (byte)( ~this.Display.Background.Color.G );
						fb = (byte)( ~this.Display.Background.Color.B );
					}
					Pen drpen = new Pen( Color.FromArgb( fr, fg, fb ) );
					Font drfont = new Font( "Terminal", 8 );
					e.Graphics.DrawString( this.ToString(), drfont, drpen.Brush, 0, 0 );
					e.Graphics.DrawString( "v" + this.ProductVersion.ToString(), drfont, drpen.Brush, 0, 12 );
				} catch ( CFviException ) {
				} catch ( Exception ) {
				}

			} else {
				//Displayの描画処理
				bool lockTaken = false;
				// The display object is locked while the scroll bars update and the frame is
				// drawn, so code that locks the same object cannot change it mid-paint. dummy
				// keeps the object actually entered, so Exit releases that same one.
				CFviDisplay dummy = null;
				try {
					Monitor.Enter( dummy = this.Display, ref lockTaken );
					//ランタイム時には表示画像を表示します。
					try {
						// Scroll bars and DisplayRect are brought up to date before drawing, and
						// the cursor is passed in client coordinates. Only CFviException is
						// swallowed; other exceptions propagate after the lock is released.
						this.UpdateScrollBar();
						this.Display.CursorPosition = this.PointToClient( Cursor.Position );
						this.Display.Draw( e.Graphics );
					} catch ( CFviException ) {
					}
				} finally {
					if ( lockTaken ) Monitor.Exit( dummy );
				}
			}
		}

		/// <summary>コントロールのサイズが変更された場合に、画像の表示を更新します。</summary>
		private void OnResize( object sender, EventArgs e ) {
			// A size change alters DisplayRectangleReal and the bar ranges, so both are recomputed
			// before the repaint.
			this.UpdateScrollBar();
			this.Refresh();
		}

		/// <summary>マウスボタンが押された</summary>
		private void OnMouseDown( object sender, MouseEventArgs e ) {
			if ( this.Display == null ) return;

			// Each overlay, list entries from last to first and then the built-ins, may clear
			// changeCursor through CanMouseGrip to claim the press for itself.
			bool changeCursor = true;
			try {
				for ( int z = this.Display.Overlays.Count - 1; 0 <= z; --z ) {
					CFviOverlay overlay = this.Display.Overlays[ z ];
					if ( !object.ReferenceEquals( overlay, null ) ) {
						overlay.CanMouseGrip( sender, e, ref changeCursor );
					} else {
						FVIL.FilDebug.TraceLine( "なんでやろ" );
					}
				}
				this.Display.OverlayPatternRegist.CanMouseGrip( sender, e, ref changeCursor );
				this.Display.OverlayProcarea.CanMouseGrip( sender, e, ref changeCursor );
				this.Display.OverlayPatternModify.CanMouseGrip( sender, e, ref changeCursor );
				this.Display.OverlayAscope.CanMouseGrip( sender, e, ref changeCursor );
				this.Display.OverlayGrid.CanMouseGrip( sender, e, ref changeCursor );
			} catch ( Exception ) {
			}

			if ( changeCursor ) {
				// An unclaimed press starts a possible drag: the button, the client point and the
				// matching image point are kept for OnMouseMove, which pans against that image
				// point.
				m_MouseInfo.IsDown = true;
				m_MouseInfo.Button = e.Button;
				m_MouseInfo.Location = e.Location;
				m_MouseInfo.LocationOnImage = this.Display.DPtoIP( e.Location, ScalingMode.DoShiftControl );
			}

			// Focus is taken here only for the matching FocusMode; Enter mode is handled in
			// OnMouseEnter.
			if ( ( e.Button == MouseButtons.Left && this.FocusMode == FocusMode.LeftDown ) && !this.Focused )
				this.Focus();
			if ( ( e.Button == MouseButtons.Right && this.FocusMode == FocusMode.RightDown ) && !this.Focused )
				this.Focus();
			// The cursor is updated after IsDown is set, so a grip-enabled drag shows the hand
			// right away.
			this._OnChangeCursor( sender, e );
		}

		/// <summary>マウスボタンが離された</summary>
		private void OnMouseUp( object sender, MouseEventArgs e ) {
			if ( this.Display == null ) return;

			// After a drag the cursor goes straight back to the default; otherwise the overlays
			// get to choose it.
			if ( m_MouseInfo.IsDown ) {
				this.Cursor = Cursors.Default;
			} else {
				this._OnChangeCursor( sender, e );
			}
			m_MouseInfo.IsDown = false;
		}

		/// <summary>マウスが移動した</summary>
		private void OnMouseMove( object sender, MouseEventArgs e ) {
			if ( this.Display == null ) return;
			this._OnChangeCursor( sender, e );

			// Panning needs gripping enabled, an accepted press and the left button.
			if ( this.EnableMouseGrip && m_MouseInfo.IsDown && m_MouseInfo.Button == MouseButtons.Left ) {
				CFviPoint point = this.Display.DPtoIP( e.Location, ScalingMode.DoShiftControl );
				// The shift is the image point recorded at press time minus the point now under
				// the cursor. The recorded point is not updated, and each move is measured with
				// the current ControlPoint: if the recorded point is X 100 and the cursor now maps
				// to X 110, ControlPoint.X drops by 10.
				double x = m_MouseInfo.LocationOnImage.X - point.X;
				double y = m_MouseInfo.LocationOnImage.Y - point.Y;
				CFviPoint cpr = this.Display.ControlPoint;
				cpr.X += x;
				cpr.Y += y;
				// ControlPoint is kept inside the image, from 0 up to its width and height.
				if ( cpr.X < 0.0 ) cpr.X = 0;
				if ( cpr.Y < 0.0 ) cpr.Y = 0;
				if ( cpr.X > this.Display.ImageSize.Width ) cpr.X = this.Display.ImageSize.Width;
				if ( cpr.Y > this.Display.ImageSize.Height ) cpr.Y = this.Display.ImageSize.Height;
				this.Display.ControlPoint = cpr;
				this.UpdateScrollBar();
				// A refresh is requested here only when the bars are disabled; otherwise the
				// repaint is left to the ValueChanged handlers that UpdateScrollBar can trigger.
				if ( !EnableScrollBar ) this.Refresh();
			}
		}

		/// <summary>マウスがコントロールから出た</summary>
		private void OnMouseLeave( object sender, EventArgs e ) {
			// Leaving the control ends any drag, so a release outside the control does not leave
			// IsDown set.
			m_MouseInfo.IsDown = false;
		}

		/// <summary>マウスがコントロールに入った</summary>
		private void OnMouseEnter( object sender, EventArgs e ) {
			if ( this.FocusMode == FocusMode.Enter && !this.Focused )
				this.Focus();
		}

		/// <summary>マウスホイールの回転にあわせて拡大・縮小を行います。</summary>
		private void OnMouseWheel( object sender, MouseEventArgs e ) {
			if ( this.Display == null ) return;
			if ( !this.EnableMouseWheel ) return;

			this._OnChangeCursor( sender, e );

			// One notch forward (Delta 120 with the usual 120 step) gives delta -1, and one notch
			// back gives +1.
			int delta = -e.Delta / SystemInformation.MouseWheelScrollDelta;
			int lines = SystemInformation.MouseWheelScrollLines;
			// The modifiers come from the last OnKeyDown and count only while IsDown is set. Ctrl
			// alone zooms, Shift alone scrolls horizontally, and anything else scrolls vertically.
			if ( m_KeyboardInfo.IsDown && !m_KeyboardInfo.Alt && m_KeyboardInfo.Control && !m_KeyboardInfo.Shift ) {
				if ( e.Delta < 0 ) {
					// Zoom direction follows the sign of e.Delta, and the view repaints at once.
					this.DoReduce( true );
				} else {
					this.DoExpand( true );
				}
			} else if ( m_KeyboardInfo.IsDown && !m_KeyboardInfo.Alt && !m_KeyboardInfo.Control && m_KeyboardInfo.Shift ) {
				//hori.
				HScrollBar hsb = ScrollBarH;
				// The scroll step is a tenth of SmallChange, so a 300-pixel-wide view gives
				// SmallChange 150 and 15 pixels per notch, clamped to the bar range.
				int n = hsb.Value + ( hsb.SmallChange / 10 ) * delta;
				if ( n < hsb.Minimum ) n = hsb.Minimum;
				if ( n > hsb.Maximum ) n = hsb.Maximum;
				// Value is assigned only when it changes; the assignment fires ValueChanged, which
				// moves ControlPoint and repaints.
				if ( hsb.Value != n ) {
					hsb.Value = n;
				}
			} else {
				VScrollBar vsb = ScrollBarV;
				int n = vsb.Value + ( vsb.SmallChange / 10 ) * delta;
				if ( n < vsb.Minimum ) n = vsb.Minimum;
				if ( n > vsb.Maximum ) n = vsb.Maximum;
				if ( vsb.Value != n ) {
					vsb.Value = n;
				}
			}
		}

		/// <summary>スクロールバーがスクロールした場合に、画像の表示を更新します。</summary>
		private void OnScrollBar_Scroll( object sender, ScrollEventArgs se ) {
		}

		/// <summary>スクロールバーがスクロールした場合に、画像の表示を更新します。</summary>
		private void OnScrollBarV_ValueChanged( object sender, EventArgs e ) {
			if ( this.Display == null ) return;
			try {
				Size sz = this.Display.ImageSize;
				CFviPoint point = this.Display.ControlPoint;
				Rectangle rect = this.DisplayRectangleReal;
				// This reverses the UpdateScrollBar mapping: the bar value plus half the visible
				// height is the scaled center, and dividing by magnification gives ControlPoint.Y.
				// For example, value 100 in a 300-pixel view at magnification 2 gives (100 + 150)
				// / 2 = 125.
				double n0 = ( point.Y ) * this.Display.Magnification;
				double n1 = rect.Height / 2.0;
				double n2 = m_ScrollBarV.Value + n1;

				if ( n0 != n2 ) {
					point.Y = n2 / this.Display.Magnification;
					this.Display.ControlPoint = point;
				}
			} catch ( Exception ) {
			}
			// The view repaints even when the point was unchanged or the conversion failed.
			this.Refresh();
		}

		/// <summary>スクロールバーがスクロールした場合に、画像の表示を更新します。</summary>
		private void OnScrollBarH_ValueChanged( object sender, EventArgs e ) {
			if ( this.Display == null ) return;
			try {
				Size sz = this.Display.ImageSize;
				CFviPoint point = this.Display.ControlPoint;
				Rectangle rect = this.DisplayRectangleReal;
				// Same conversion for the horizontal bar: value plus half the visible width,
				// divided by magnification, gives ControlPoint.X.
				double n0 = ( point.X ) * this.Display.Magnification;
				double n1 = rect.Width / 2.0;
				double n2 = m_ScrollBarH.Value + n1;

				if ( n0 != n2 ) {
					point.X = n2 / this.Display.Magnification;
					this.Display.ControlPoint = point;
				}
			} catch ( Exception ) {
			}
			this.Refresh();
		}

		/// <summary>キーの押下された場合に、処理を行います。</summary>
		private void OnKeyDown( object sender, KeyEventArgs e ) {
			// Key state is recorded for OnMouseWheel, which reads the modifier flags to choose
			// between zooming and horizontal scrolling.
			m_KeyboardInfo.IsDown = true;
			m_KeyboardInfo.Alt = e.Alt;
			m_KeyboardInfo.Control = e.Control;
			m_KeyboardInfo.Shift = e.Shift;
			m_KeyboardInfo.KeyCode = e.KeyCode;
			m_KeyboardInfo.KeyData = e.KeyData;
			m_KeyboardInfo.KeyValue = e.KeyValue;
		}
		private void OnKeyUp( object sender, KeyEventArgs e ) {
			// Any key release clears IsDown, so if two keys are held and one is released,
			// modifier-based wheel behavior turns off.
			m_KeyboardInfo.IsDown = false;
		}
		#endregion
	}
}
