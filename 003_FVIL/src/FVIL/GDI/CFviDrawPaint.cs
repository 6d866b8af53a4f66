/*
 * Lets a user paint into an image with the mouse, as an overlay. AddMouseEventHandler wires in the
 * control's events, and each mouse move places a brush preview figure. After a left-button grip
 * recorded by CanMouseGrip, each move also writes pixels into the image. OnMouseMove calls
 * SetupBrush to place the preview and shape the painter, then calls Execute to paint. Execute
 * either paints the brush shape or, in Drop mode, fills the connected area around the clicked
 * pixel whose values lie within ErrorRange. Mouse up or leave ends the stroke, and Notify
 * subscribers get Down, Move and Up events. The three preview figures sit in the base Figures
 * list, so Play draws them.
 */
#define AUTOMATIC_DOWNSERIALIZE
#define AUTOMATIC_DOWNCAST
#define PROPERTIES_CHANGED
#define METHODS_CHANGED
#define VALIDATE_CHANGED

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Xml.Serialization;
using FVIL;
using FVIL.GDI;
using FVIL.Data;
using FVIL.Paint;
using FVIL.Blob;
using FVIL.Conversion;

namespace FVIL.GDI
{
	/// <summary>
	/// Invisible/visible object to draw using ErrorRange, Neighborhood, PaintMode, PaintBrushStyle and Color.
	/// </summary>
	[Serializable()]
	public class CFviDrawPaint : CFviOverlay
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public CFviDrawPaint()
		{
			// Scaling is on, so mouse positions are converted into image coordinates. ScalingMode
			// None makes SetupBrush show the previews in their half-pixel figure form rather than
			// the inclusive screen form.
			_Constructor();
			Scaling = true;
			ScalingMode = ScalingMode.None;
			SetupFigures();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="active"></param>
		/// <param name="enable"></param>
		/// <param name="scaling"></param>
		/// <param name="scaling_mode"></param>
		public CFviDrawPaint(bool active, bool enable, bool scaling, ScalingMode scaling_mode)
			: base(active, enable, scaling, scaling_mode)
		{
			_Constructor();
			SetupFigures();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CFviDrawPaint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only the eight paint settings written by GetObjectData are restored; the default
			// branch skips every other entry. Each value goes through its public property, so the
			// BrushSize check also applies to stored data.
			foreach (SerializationEntry item in info)
			{
				switch (item.Name)
				{
					case "PaintMode": break;
					case "Color": break;
					case "ColorNegative": break;
					case "BrushStyle": break;
					case "BrushSize": break;
					case "FillMode": break;
					case "ErrorRange": break;
					case "Neighborhood": break;
					default: continue;
				}
				// The property is looked up on the runtime type, so an override in a derived class
				// receives the value. An entry with no matching public property is ignored.
				PropertyInfo prop = GetType().GetProperty(item.Name);
				if (prop != null)
				{
					Type type = prop.PropertyType;
					object obj = info.GetValue(item.Name, type);
					prop.SetValue(this, obj, null);
				}
			}
			// Preview figures are not serialized, so they are configured and registered afresh
			// after the settings are read.
			_Constructor();
			SetupFigures();
		}

		/// <summary></summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// These keys must match the case labels in the deserializing constructor. Color is
			// written through its getter, so the stored color is always opaque.
			base.GetObjectData(info, context);
			info.AddValue("PaintMode", PaintMode);
			info.AddValue("Color", Color);
			info.AddValue("ColorNegative", ColorNegative);
			info.AddValue("BrushStyle", BrushStyle);
			info.AddValue("BrushSize", BrushSize);
			info.AddValue("FillMode", FillMode);
			info.AddValue("ErrorRange", ErrorRange);
			info.AddValue("Neighborhood", Neighborhood);
		}

		/// <summary>
		/// Every preview starts hidden and has no outline pen. The rectangle and ellipse are filled
		/// at alpha 127, so the image under the brush stays visible.
		/// </summary>
		private void _Constructor()
		{
			m_BrushFigureRectangle.Enable = false;
			m_BrushFigureRectangle.Pen.Style = PenStyle.None;
			m_BrushFigureRectangle.FillAlpha = 127;
			m_BrushFigureRectangle.FillEnable = true;
			m_BrushFigureEllipse.Enable = false;
			m_BrushFigureEllipse.Pen.Style = PenStyle.None;
			m_BrushFigureEllipse.FillAlpha = 127;
			m_BrushFigureEllipse.FillEnable = true;
			m_BrushFigureLine.Enable = false;
			m_BrushFigureLine.Pen.Style = PenStyle.None;

		}

		/// <summary>
		/// Runtime-only input state, not serialized. The same instances are passed into every
		/// FigureEventArgs, so handlers see live values.
		/// </summary>
		[NonSerialized] private KeyboardInfo m_KeyboardInfo = new KeyboardInfo();
		[NonSerialized] private MouseInfo m_MouseInfo = new MouseInfo();
		private PaintMode m_PaintMode;
		private Color m_Color = Color.White;
		private bool m_ColorNegative = false;
		private PaintBrushStyle m_BrushStyle;
		/// <summary>
		/// The default brush is 11 by 11 pixels; SetupBrush centres it on the cursor.
		/// </summary>
		private Size m_BrushSize = new Size(11, 11);
		private FillMode m_FillMode = FillMode.FillIn;
		/// <summary>
		/// ErrorRange is on a 0 to 255 scale and is rescaled to the image depth in Execute. At
		/// depth 8 the default 32 stays 32; at depth 16 it becomes 8192.
		/// </summary>
		private byte m_ErrorRange = 32;
		private Neighborhood m_Neighborhood = Neighborhood.Four;
		/// <summary>
		/// The painters hold the shape written into the image, and SetupBrush sets their Figure.
		/// The m_BrushFigure objects are only the on-screen preview.
		/// </summary>
		private CFviPaintRectangle m_PainterRectangle = new CFviPaintRectangle();
		private CFviPaintEllipse m_PainterEllipse = new CFviPaintEllipse();
		private CFviPaintLineSegment m_PainterLine = new CFviPaintLineSegment();
		private CFviGdiRectangle m_BrushFigureRectangle = new CFviGdiRectangle();
		private CFviGdiEllipse m_BrushFigureEllipse = new CFviGdiEllipse();
		private CFviGdiLineSegment m_BrushFigureLine = new CFviGdiLineSegment();

		/// <summary>
		/// The property to get/set keyboard information.
		/// </summary>
		[XmlIgnore()]
		[Browsable(false)]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.KeyboardInfo")]
		public virtual KeyboardInfo KeyboardInfo
		{
			get
			{
				return m_KeyboardInfo;
			}
			set
			{
				m_KeyboardInfo = value;
			}
		}

		/// <summary>
		/// The property to get/set mouse information.
		/// </summary>
		[XmlIgnore()]
		[Browsable(false)]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.MouseInfo")]
		public virtual MouseInfo MouseInfo
		{
			get
			{
				return m_MouseInfo;
			}
			set
			{
				m_MouseInfo = value;
			}
		}

		/// <summary>
		/// The property to get/set type of paint mode.
		/// </summary>
		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.PaintMode")]
		public virtual PaintMode PaintMode
		{
			get
			{
				return m_PaintMode;
			}
			set
			{
				m_PaintMode = value;
			}
		}

		/// <summary>
		/// The property to get/set brush color.
		/// </summary>
		[Category("Visualization")]
		[XmlIgnore()]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.Color")]
		public virtual Color Color
		{
			get
			{
				// The three-argument FromArgb makes the result fully opaque, so any alpha given to
				// the setter is dropped on read, in Equals, in CopyFrom and in serialization.
				return Color.FromArgb(m_Color.R, m_Color.G, m_Color.B);
			}
			set
			{
				m_Color = value;
			}
		}

		/// <summary>
		/// The property to get/set brush color is negative.
		/// </summary>
		[Category("Visualization")]
		[XmlIgnore()]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.ColorNegative")]
		public virtual bool ColorNegative
		{
			get
			{
				return m_ColorNegative;
			}
			set
			{
				m_ColorNegative = value;
			}
		}

		/// <summary>
		/// The property to get/set type of paint brush style.
		/// </summary>
		[Category("Visualization.2")]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.BrushStyle")]
		public virtual PaintBrushStyle BrushStyle
		{
			get
			{
				return m_BrushStyle;
			}
			set
			{
				m_BrushStyle = value;
			}
		}

		/// <summary>
		/// The property to get/set the size of promised brush.
		/// </summary>
		[Category("Visualization.2")]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.BrushSize")]
		public virtual Size BrushSize
		{
			get
			{
				return m_BrushSize;
			}
			set
			{
				// A width or height below 1 throws and leaves the previous size unchanged, so
				// SetupBrush never sees an empty brush.
				if (value.Width < 1 || value.Height < 1)
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, MethodBase.GetCurrentMethod().Name);
				}
				m_BrushSize = value;
			}
		}

		/// <summary>
		/// The property to get/set type of fill mode.
		/// </summary>
		[Category("Visualization.2")]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.FillMode")]
		public virtual FillMode FillMode
		{
			get
			{
				return m_FillMode;
			}
			set
			{
				m_FillMode = value;
			}
		}

		/// <summary>
		/// The property to get/set error range.
		/// </summary>
		[Category("Visualization.3")]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.ErrorRange")]
		public virtual byte ErrorRange
		{
			get
			{
				return m_ErrorRange;
			}
			set
			{
				// The full byte range is accepted. With 0, the lower and upper Drop thresholds
				// both equal the clicked pixel's value.
				m_ErrorRange = value;
			}
		}

		/// <summary>
		/// The property to get/set type of neighbotood.
		/// </summary>
		[Category("Visualization.3")]
		[CFviDescription("P:FVIL.GDI.CFviDrawPaint.Neighborhood")]
		public virtual Neighborhood Neighborhood
		{
			get
			{
				return m_Neighborhood;
			}
			set
			{
				m_Neighborhood = value;
			}
		}

		/// <summary>
		/// Indicitates value of drawing position during mouse down.
		/// </summary>
		public virtual event FigureEventHandler Notify
		{
			add
			{
				m_Notify += value;
			}
			remove
			{
				m_Notify -= value;
			}
		}
		/// <summary>
		/// This is the private backing event; each raise first checks it for null.
		/// </summary>
		private event FigureEventHandler m_Notify;

		/// <summary>
		/// Clone interface.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// A default instance is built and then filled by CopyFrom, so the settings and preview
			// figures are copied. The painter objects of the clone are its own.
			CFviDrawPaint obj = new CFviDrawPaint();
			obj.CopyFrom(this);
			return obj;
		}

		/// <summary>
		/// CopyFrom interface.
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public override object CopyFrom(object src)
		{
			// Copying onto itself returns at once, before base.CopyFrom could touch shared state.
			if (ReferenceEquals(this, src))
			{
				return this;
			}
			base.CopyFrom(src);
			// A source of another overlay type contributes only its base state.
			if (src is CFviDrawPaint)
			{
				CFviDrawPaint from = (CFviDrawPaint)src;
				PaintMode = from.PaintMode;
				Color = from.Color;
				ColorNegative = from.ColorNegative;
				BrushStyle = from.BrushStyle;
				BrushSize = from.BrushSize;
				FillMode = from.FillMode;
				ErrorRange = from.ErrorRange;
				Neighborhood = from.Neighborhood;
				// Preview figures are copied by value into this instance's own figures, which stay
				// registered in Figures.
				m_BrushFigureRectangle.CopyFrom(from.m_BrushFigureRectangle);
				m_BrushFigureEllipse.CopyFrom(from.m_BrushFigureEllipse);
				m_BrushFigureLine.CopyFrom(from.m_BrushFigureLine);
			}
			return this;
		}

		/// <summary>
		/// Copy internal figures.
		/// </summary>
		/// <param name="src"></param>
		protected override void CopyFigures(CFviOverlay src)
		{
			if (src is CFviDrawPaint)
			{
				CFviDrawPaint from = (CFviDrawPaint)src;
			}
		}

		/// <summary></summary>
		public override int GetHashCode()
		{
			// The paint settings do not contribute to the hash; only the base state does.
			return base.GetHashCode();
		}

		/// <summary></summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public override bool Equals(object src)
		{
			// A null argument is unequal. A non-CFviDrawPaint argument makes the cast throw, and
			// the catch below returns false.
			if (ReferenceEquals(src, null))
			{
				return false;
			}
			try
			{
				// Perform the actual test here.
				CFviDrawPaint obj = (CFviDrawPaint)src;
				// The eight paint settings are compared first, then the base state. Preview
				// figures and painters are not compared.
				if (PaintMode != obj.PaintMode)
				{
					return false;
				}
				if (Color != obj.Color)
				{
					return false;
				}
				if (ColorNegative != obj.ColorNegative)
				{
					return false;
				}
				if (BrushStyle != obj.BrushStyle)
				{
					return false;
				}
				if (BrushSize != obj.BrushSize)
				{
					return false;
				}
				if (FillMode != obj.FillMode)
				{
					return false;
				}
				if (ErrorRange != obj.ErrorRange)
				{
					return false;
				}
				if (Neighborhood != obj.Neighborhood)
				{
					return false;
				}

				// It also needs to call the Equals method of the base class.
				return base.Equals(src);
			}
			catch (Exception)
			{
				// If anything goes wrong return false.
				return false;
			}
		}

		/// <summary></summary>
		/// <param name="ope1"></param>
		/// <param name="ope2"></param>
		public static bool operator ==(CFviDrawPaint ope1, CFviDrawPaint ope2)
		{
			// Two nulls are equal, and null against an instance is unequal. Otherwise the
			// comparison uses Equals.
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		/// <summary></summary>
		/// <param name="ope1"></param>
		/// <param name="ope2"></param>
		public static bool operator !=(CFviDrawPaint ope1, CFviDrawPaint ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Draws the overlay.
		/// </summary>
		/// <param name="hdc"></param>
		/// <param name="region"></param>
		/// <returns></returns>
		public override int Play(IntPtr hdc, Rectangle region)
		{
			// When inactive, the previews are hidden so a stale brush outline is not drawn.
			if (!Active)
			{
				m_BrushFigureRectangle.Enable = false;
				m_BrushFigureEllipse.Enable = false;
				m_BrushFigureLine.Enable = false;
			}
			// The base draws the overlay if it is either enabled or active. It returns 0 only when
			// it is both disabled and inactive.
			if (!Enable && !Active)
			{
				return 0;
			}
			return base.Play(hdc, region);
		}

		/// <summary></summary>
		/// <param name="control"></param>
		public override void AddMouseEventHandler(Control control)
		{
			// Key events feed KeyboardInfo, and mouse events drive preview and painting.
			// DelMouseEventHandler removes the same set.
			control.KeyDown += new KeyEventHandler(OnKeyDown);
			control.KeyUp += new KeyEventHandler(OnKeyUp);
			control.PreviewKeyDown += new PreviewKeyDownEventHandler(OnPreviewKeyDown);
			control.MouseDown += new MouseEventHandler(OnMouseDown);
			control.MouseMove += new MouseEventHandler(OnMouseMove);
			control.MouseUp += new MouseEventHandler(OnMouseUp);
			control.MouseLeave += new EventHandler(OnMouseLeave);
		}

		/// <summary></summary>
		/// <param name="control"></param>
		public override void DelMouseEventHandler(Control control)
		{
			// A new delegate for the same method and target compares equal to the one added, so
			// these removals detach the handlers from AddMouseEventHandler.
			control.KeyDown -= new KeyEventHandler(OnKeyDown);
			control.KeyUp -= new KeyEventHandler(OnKeyUp);
			control.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnPreviewKeyDown);
			control.MouseDown -= new MouseEventHandler(OnMouseDown);
			control.MouseMove -= new MouseEventHandler(OnMouseMove);
			control.MouseUp -= new MouseEventHandler(OnMouseUp);
			control.MouseLeave -= new EventHandler(OnMouseLeave);
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="AllowGrip"></param>
		public override void CanMouseGrip(Object sender, MouseEventArgs e, ref Boolean AllowGrip)
		{
			// Overlays take turns through the ref flag. A false AllowGrip means another overlay
			// already claimed the press, so this one does nothing.
			if (!Active)
			{
				return;
			}
			if (!AllowGrip)
			{
				return;
			}
			if (ReferenceEquals(sender, null))
			{
				return;
			}
			if (ReferenceEquals(e, null))
			{
				return;
			}
			try
			{
				// Only the left button starts a stroke. Claiming it sets AllowGrip to false, and
				// painting starts on the next OnMouseMove, which OnMouseDown also triggers.
				if (e.Button == MouseButtons.Left)
				{
					// Origin and Position are in image coordinates when Scaling is on. Current
					// keeps device coordinates for OnMouseLeave.
					CFviPoint position = (Scaling) ? DPtoIP(e.Location, ScalingMode) : new CFviPoint(e.Location);
					m_MouseInfo.IsGrippedBody = true;
					m_MouseInfo.IsGrippedAxis = false;
					m_MouseInfo.GripPosition = (int)RectPosition.ALL;
					m_MouseInfo.Current = e.Location;
					m_MouseInfo.Origin = position;
					m_MouseInfo.Figure = null;
					m_MouseInfo.Position = position;
					m_MouseInfo.Axis = new CFviPoint();
					m_MouseInfo.Angle = new CFviAngle();
					// The clip rectangle starts as a single point at the press.
					m_MouseInfo.ClipRect = new CFviRectangle(position, position);
					AllowGrip = false;
					if (!ReferenceEquals(m_Notify, null))
					{
						m_Notify(this, new FigureEventArgs(FigureEventType.Down, position, MouseInfo, KeyboardInfo));
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="AllowChange"></param>
		public override void CanChangeCursor(object sender, MouseEventArgs e, ref bool AllowChange)
		{
			// When active, the cursor becomes a cross and the change is claimed so later overlays
			// leave it alone. A sender that is not a Control makes the cast throw, and the
			// exception is swallowed.
			if (!Active)
			{
				return;
			}
			if (!AllowChange)
			{
				return;
			}
			if (ReferenceEquals(sender, null))
			{
				return;
			}
			if (ReferenceEquals(e, null))
			{
				return;
			}
			try
			{
				Control control = (Control)sender;
				control.Cursor = Cursors.Cross;
				AllowChange = false;
			}
			catch (Exception)
			{
			}
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnKeyDown(object sender, KeyEventArgs e)
		{
			// The modifiers and key of the latest press are recorded for Notify handlers.
			m_KeyboardInfo.IsDown = true;
			m_KeyboardInfo.Alt = e.Alt;
			m_KeyboardInfo.Control = e.Control;
			m_KeyboardInfo.Shift = e.Shift;
			m_KeyboardInfo.KeyCode = e.KeyCode;
			m_KeyboardInfo.KeyData = e.KeyData;
			m_KeyboardInfo.KeyValue = e.KeyValue;
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnKeyUp(object sender, KeyEventArgs e)
		{
			// Only IsDown is cleared; the last key and modifier values remain.
			m_KeyboardInfo.IsDown = false;
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMouseDown(Object sender, MouseEventArgs e)
		{
			// A press is handled as a move, so the preview follows the press point and a gripped
			// stroke paints there at once.
			OnMouseMove(sender, e);
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMouseUp(Object sender, MouseEventArgs e)
		{
			// Up is raised only when a stroke was in progress. The grip flags are cleared in every
			// case, even when inactive.
			if (m_MouseInfo.IsGrippedBody || m_MouseInfo.IsGrippedAxis)
			{
				CFviPoint position = (Scaling) ? DPtoIP(e.Location, ScalingMode) : new CFviPoint(e.Location);
				if (!ReferenceEquals(m_Notify, null))
				{
					m_Notify(this, new FigureEventArgs(FigureEventType.Up, position, MouseInfo, KeyboardInfo));
				}
			}
			m_MouseInfo.IsGrippedBody = false;
			m_MouseInfo.IsGrippedAxis = false;
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMouseLeave(Object sender, EventArgs e)
		{
			if (m_MouseInfo.IsGrippedBody || m_MouseInfo.IsGrippedAxis)
			{
				// EventArgs carries no location, so the last device position saved by OnMouseMove
				// is converted instead.
				CFviPoint position = (Scaling) ? DPtoIP(m_MouseInfo.Current, ScalingMode) : new CFviPoint(m_MouseInfo.Current);
				if (!ReferenceEquals(m_Notify, null))
				{
					m_Notify(this, new FigureEventArgs(FigureEventType.Up, position, MouseInfo, KeyboardInfo));
				}
			}
			m_MouseInfo.IsGrippedBody = false;
			m_MouseInfo.IsGrippedAxis = false;
		}

		/// <summary></summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMouseMove(Object sender, MouseEventArgs e)
		{
			// Null arguments or an inactive overlay skip the whole update, including the refresh.
			if (ReferenceEquals(sender, null))
			{
				return;
			}
			if (ReferenceEquals(e, null))
			{
				return;
			}
			if (!Active)
			{
				return;
			}

			// The device position is kept for OnMouseLeave, while painting uses the converted
			// image position.
			m_MouseInfo.Current = e.Location;
			CFviPoint location = (Scaling) ? DPtoIP(e.Location, ScalingMode) : new CFviPoint(e.Location);
			// The preview is updated on every move, with or without a grip, so the brush follows
			// the cursor.
			SetupBrush(location);

			if (m_MouseInfo.IsGrippedBody || m_MouseInfo.IsGrippedAxis)
			{
				try
				{
					// If Execute throws, the Move notification is skipped and the exception is
					// swallowed.
					Execute(location);
					if (!ReferenceEquals(m_Notify, null))
					{
						m_Notify(this, new FigureEventArgs(FigureEventType.Move, location, MouseInfo, KeyboardInfo));
					}
				}
				catch (Exception)
				{
				}
			}

			((Control)sender).Refresh();
		}

		/// <summary></summary>
		/// <param name="location"></param>
		protected virtual void Execute(CFviPoint location)
		{
			// Nothing is painted without an Image. The target becomes AttachedImage in PassBack
			// mode or when CFviGdiImage.CheckCopyable rejects Image.
			if (!ReferenceEquals(Image, null))
			{
				CFviImage image = Image;
				bool isColor = true;
				if (PixelMode == PixelMode.PassBack)
				{
					image = AttachedImage;
				}
				else if (!CFviGdiImage.CheckCopyable(image))
				{
					image = AttachedImage;
				}
				// RGB32 and I32 are treated as color. US16, S16 and UC8 count as color only with 3
				// channels, and every other type is monochrome.
				switch (image.ImageType)
				{
					case ImageType.RGB32:
					case ImageType.I32:
						isColor = true;
						break;
					case ImageType.US16:
					case ImageType.S16:
					case ImageType.UC8:
						isColor = image.Channel == 3 ? true : false;
						break;
					default:
						isColor = false;
						break;
				}

				if (PaintMode == PaintMode.Drop)
				{
					// The image position is truncated to a pixel. A pixel outside the half-open
					// Image.Window paints nothing; with window left 0 and right 640, x = 640 is
					// rejected.
					Point position = new Point((int)location.X, (int)location.Y);
					Rectangle window = Image.Window;
					if (!(window.Left <= position.X && position.X < window.Right))
					{
						return;
					}
					if (!(window.Top <= position.Y && position.Y < window.Bottom))
					{
						return;
					}
					CFviRegion region = null;
					CFviImage monoImage = null;
					// A nonzero result means the image cannot be used for a region, so the drop is
					// abandoned.
					if (CFviRegion.CheckValidity(image) != 0)
					{
						return;
					}
					// A binary image already serves as the mask. Any other type is thresholded
					// into a new BIN mask of the same size and window.
					if (image.ImageType == ImageType.BIN)
					{
						monoImage = image;
					}
					else
					{
						if (CFviExtract.CheckValidity(image) != 0)
						{
							return;
						}
						monoImage = new CFviImage(image.HorzSize, image.VertSize, ImageType.BIN, 1);
						monoImage.Window = image.Window;
						CFviExtract ope = new CFviExtract(image, monoImage);
						// The tolerance is scaled to Image.Depth. With ErrorRange 32 at depth 8,
						// err is 32, and a clicked gray value of 100 selects pixels from 68 to
						// 132.
						double err = ErrorRange / 256.0 * System.Math.Pow(2, Image.Depth);
						if (image.ImageType == ImageType.RGB32)
						{
							// For RGB32 the three bounds come from the clicked pixel's R, G and B.
							// Other types use each channel's value at that pixel.
							Color color = image.GetPixelRGB(0, position.X, position.Y);
							ope.ThresholdL[0] = color.R - err;
							ope.ThresholdL[1] = color.G - err;
							ope.ThresholdL[2] = color.B - err;
							ope.ThresholdH[0] = color.R + err;
							ope.ThresholdH[1] = color.G + err;
							ope.ThresholdH[2] = color.B + err;
						}
						else
						{
							for (int i = 0; i < image.Channel; ++i)
							{
								Double density = image.GetPixelD64(i, position.X, position.Y);
								ope.ThresholdL[i] = density - err;
								ope.ThresholdH[i] = density + err;
							}
						}
						ope.Execute();
					}
					// White-object labelling with the chosen neighborhood yields the blob under
					// the click. Its region is taken before the blob is disposed.
					CFviBlob blob = new CFviBlob(monoImage, null);
					blob.Param.ColorMode = ObjectColor.White;
					blob.Param.Neighborhood = Neighborhood;
					blob.Execute();
					uint blobNo = blob.Result.GetBlobNoOnXY(position.X, position.Y);
					region = blob.Result[blobNo].GetRegion();
					blob.Dispose();
					{
						// Draw
						double denofvalue = System.Math.Pow(2, image.Depth) / 256.0;
						double[] color = new double[3] {
						Color.R * denofvalue,
						Color.G * denofvalue,
						Color.B * denofvalue
					};
						Point offset = new Point(0, 0);
						// Color images get the three scaled components. Others get one luminance
						// of 0.299R + 0.587G + 0.114B, so white at depth 8 gives 255.
						// ColorNegative negates the values passed to Draw.
						if (isColor)
						{
							for (int i = 0; i < color.Length; ++i)
							{
								color[i] = ColorNegative ? -color[i] : color[i];
							}
							region.Draw(image, color, offset);
						}
						else
						{
							{ double lum = color[0] * 0.299 + color[1] * 0.587 + color[2] * 0.114; double densityp = ColorNegative ? -lum : lum; region.Draw(image, densityp, offset); }
						}
					}
					// The mask is disposed only when it was created here, not when it is the
					// target image or AttachedImage.
					if ((!ReferenceEquals(monoImage, image)) && (!ReferenceEquals(monoImage, AttachedImage)))
					{
						monoImage.Dispose();
					}
					region.Dispose();
					return;
				}
				else
				{
					// The painter is chosen by BrushStyle; unknown values fall back to the
					// rectangle. The four line styles share one line painter whose shape
					// SetupBrush set for this location.
					CFviPaintFigure figure = null;
					switch (BrushStyle)
					{
						default:
						case PaintBrushStyle.Rectangle:
							figure = m_PainterRectangle;
							break;
						case PaintBrushStyle.Ellipse:
							figure = m_PainterEllipse;
							break;
						case PaintBrushStyle.SlashL:
						case PaintBrushStyle.SlashR:
						case PaintBrushStyle.LineH:
						case PaintBrushStyle.LineV:
							figure = m_PainterLine;
							break;
					}
					// Densities are Color / 256 × 2^depth, so G = 128 at depth 8 gives 128.
					// Monochrome targets receive the luminance mix in Densities[0]. FillMode is
					// copied into the painter before it draws.
					if (isColor)
					{
						{ double denofdensity = System.Math.Pow(2, image.Depth); figure.Densities[0] = Color.R / 256.0 * denofdensity * (ColorNegative ? -1 : 1); figure.Densities[1] = Color.G / 256.0 * denofdensity * (ColorNegative ? -1 : 1); figure.Densities[2] = Color.B / 256.0 * denofdensity * (ColorNegative ? -1 : 1); figure.FillMode = FillMode; figure.Draw(image); }
					}
					else
					{
						{ double denofdensity = System.Math.Pow(2, image.Depth); { double r = (Color.R / 256.0 * denofdensity); double g = (Color.G / 256.0 * denofdensity); double b = (Color.B / 256.0 * denofdensity); double lum = r * 0.299 + g * 0.587 + b * 0.114; figure.Densities[0] = ColorNegative ? -lum : lum; figure.FillMode = FillMode; figure.Draw(image); } }
					}
					return;
				}
			}
		}

		/// <summary></summary>
		/// <param name="location"></param>
		protected virtual void SetupBrush(CFviPoint location)
		{
			// All previews are hidden first, so only the current style's preview is visible; an
			// inactive overlay leaves them all hidden.
			m_BrushFigureRectangle.Enable = false;
			m_BrushFigureEllipse.Enable = false;
			m_BrushFigureLine.Enable = false;
			if (!Active)
			{
				return;
			}
			CFviPoint org = location;
			if (PaintMode == PaintMode.Drop)
			{
				// Drop mode shows a small filled ellipse marker in image units. With Scaling on
				// and Magnification below 4, the radius is 3 / Magnification, so magnification 2
				// gives 1.5 image pixels; otherwise it is 1.
				double extent = 1.0;
				if (Scaling)
				{
					if (Magnification < 4.0)
					{
						extent = 3.0 / Magnification;
					}
					else if (Magnification < 1.0)
					{
						extent = 1.0 / Magnification;
					}
				}
				m_BrushFigureEllipse.Pen.Color = Color;
				m_BrushFigureEllipse.FillColor = Color;
				m_BrushFigureEllipse.FillEnable = true;
				m_BrushFigureEllipse.X = (int)org.X;
				m_BrushFigureEllipse.Y = (int)org.Y;
				m_BrushFigureEllipse.AxisX = extent;
				m_BrushFigureEllipse.AxisY = extent;
				m_BrushFigureEllipse.Enable = true;
				return;
			}
			switch (BrushStyle)
			{
				case PaintBrushStyle.Rectangle:
					{
						// The brush is centred with integer halves. Width 11 at x = 100 gives left
						// 95 and an exclusive right of 106, and the screen form ends at 105
						// inclusive.
						int left = (int)(org.X - BrushSize.Width / 2);
						int top = (int)(org.Y - BrushSize.Height / 2);
						int right = left + BrushSize.Width;
						int bottom = top + BrushSize.Height;
						CFviRectangle figure = new CFviRectangle(left, top, right, bottom);
						CFviRectangle screen = new CFviRectangle(left, top, right - 1, bottom - 1);
						m_BrushFigureRectangle.Pen.Color = Color;
						m_BrushFigureRectangle.FillColor = Color;
						// With FillMode.Line the preview is not filled.
						m_BrushFigureRectangle.FillEnable = (FillMode == FillMode.Line) ? false : true;
						m_BrushFigureRectangle.Enable = true;
						// ScalingMode None shows the exclusive figure form and other modes show
						// the inclusive screen form. The painter always receives the screen form.
						if (ScalingMode == ScalingMode.None)
						{
							m_BrushFigureRectangle.CopyFrom(figure);
						}
						else
						{
							m_BrushFigureRectangle.CopyFrom(screen);
						}

						m_PainterRectangle.Figure = screen;
					}
					break;
				case PaintBrushStyle.Ellipse:
					{
						int left = (int)(org.X - BrushSize.Width / 2);
						int top = (int)(org.Y - BrushSize.Height / 2);
						int right = left + BrushSize.Width;
						int bottom = top + BrushSize.Height;
						CFviEllipse figure = new CFviEllipse();
						CFviEllipse screen = new CFviEllipse();
						// Width 11 at x = 100 gives figure centre 100.5 with semi-axis 5.5, and
						// screen centre 100 with semi-axis 5.
						figure.X = (left + right) * 0.5;
						figure.Y = (top + bottom) * 0.5;
						figure.AxisX = BrushSize.Width * 0.5;
						figure.AxisY = BrushSize.Height * 0.5;
						screen.X = (left + (right - 1)) * 0.5;
						screen.Y = (top + (bottom - 1)) * 0.5;
						screen.AxisX = (BrushSize.Width - 1) * 0.5;
						screen.AxisY = (BrushSize.Height - 1) * 0.5;
						m_BrushFigureEllipse.Pen.Color = Color;
						m_BrushFigureEllipse.FillColor = Color;
						m_BrushFigureEllipse.FillEnable = (FillMode == FillMode.Line) ? false : true;
						m_BrushFigureEllipse.Enable = true;
						if (ScalingMode == ScalingMode.None)
						{
							m_BrushFigureEllipse.CopyFrom(figure);
						}
						else
						{
							m_BrushFigureEllipse.CopyFrom(screen);
						}

						m_PainterEllipse.Figure = screen;
					}
					break;
				case PaintBrushStyle.SlashL:
					{
						// The line runs from the top-left to the bottom-right pixel, both
						// inclusive; width 11 at x = 100 spans 95 to 105. The figure form adds 0.5
						// to land on pixel centres.
						int left = (int)(org.X - BrushSize.Width / 2);
						int top = (int)(org.Y - BrushSize.Height / 2);
						int right = left + BrushSize.Width - 1;
						int bottom = top + BrushSize.Height - 1;
						CFviLineSegment figure = new CFviLineSegment(left + 0.5, top + 0.5, right + 0.5, bottom + 0.5);
						CFviLineSegment screen = new CFviLineSegment(left * 1.0, top * 1.0, right * 1.0, bottom * 1.0);
						m_BrushFigureLine.Pen.Color = Color;
						m_BrushFigureLine.Enable = true;
						if (ScalingMode == ScalingMode.None)
						{
							m_BrushFigureLine.CopyFrom(figure);
						}
						else
						{
							m_BrushFigureLine.CopyFrom(screen);
						}

						m_PainterLine.Figure = screen;
					}
					break;
				case PaintBrushStyle.SlashR:
					{
						// The line runs from lower-left to upper-right. Height 11 at y = 50 starts
						// at row 55 and ends at row 45.
						int left = (int)(org.X - BrushSize.Width / 2);
						int top = (int)(org.Y + BrushSize.Height / 2);
						int right = left + BrushSize.Width - 1;
						int bottom = top - BrushSize.Height + 1;
						CFviLineSegment figure = new CFviLineSegment(left + 0.5, top + 0.5, right + 0.5, bottom + 0.5);
						CFviLineSegment screen = new CFviLineSegment(left * 1.0, top * 1.0, right * 1.0, bottom * 1.0);
						m_BrushFigureLine.Pen.Color = Color;
						m_BrushFigureLine.Enable = true;
						if (ScalingMode == ScalingMode.None)
						{
							m_BrushFigureLine.CopyFrom(figure);
						}
						else
						{
							m_BrushFigureLine.CopyFrom(screen);
						}

						m_PainterLine.Figure = screen;
					}
					break;
				case PaintBrushStyle.LineH:
					{
						// A horizontal line of BrushSize.Width pixels on the cursor's row; the
						// height is ignored.
						int left = (int)(org.X - BrushSize.Width / 2);
						int top = (int)(org.Y + 0);
						int right = left + BrushSize.Width - 1;
						int bottom = top + 0;
						CFviLineSegment figure = new CFviLineSegment(left + 0.5, top + 0.5, right + 0.5, bottom + 0.5);
						CFviLineSegment screen = new CFviLineSegment(left * 1.0, top * 1.0, right * 1.0, bottom * 1.0);
						m_BrushFigureLine.Pen.Color = Color;
						m_BrushFigureLine.Enable = true;
						if (ScalingMode == ScalingMode.None)
						{
							m_BrushFigureLine.CopyFrom(figure);
						}
						else
						{
							m_BrushFigureLine.CopyFrom(screen);
						}

						m_PainterLine.Figure = screen;
					}
					break;
				case PaintBrushStyle.LineV:
					{
						// A vertical line of BrushSize.Height pixels in the cursor's column; the
						// width is ignored.
						int left = (int)(org.X + 0);
						int top = (int)(org.Y - BrushSize.Height / 2);
						int right = left + 0;
						int bottom = top + BrushSize.Height - 1;
						CFviLineSegment figure = new CFviLineSegment(left + 0.5, top + 0.5, right + 0.5, bottom + 0.5);
						CFviLineSegment screen = new CFviLineSegment(left * 1.0, top * 1.0, right * 1.0, bottom * 1.0);
						m_BrushFigureLine.Pen.Color = Color;
						m_BrushFigureLine.Enable = true;
						if (ScalingMode == ScalingMode.None)
						{
							m_BrushFigureLine.CopyFrom(figure);
						}
						else
						{
							m_BrushFigureLine.CopyFrom(screen);
						}

						m_PainterLine.Figure = screen;
					}
					break;
			}
		}

		/// <summary></summary>
		protected virtual void SetupFigures()
		{
			// Every constructor calls this after _Constructor. It registers the three previews in
			// the base Figures list so that Play draws them.
			Figures.Clear();
			Figures.Add(m_BrushFigureRectangle);
			Figures.Add(m_BrushFigureEllipse);
			Figures.Add(m_BrushFigureLine);
		}
	}
}
