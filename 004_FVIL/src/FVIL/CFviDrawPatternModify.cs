/*
 * Draws a rectangular cursor over an image overlay, centred on the mouse position, whose colour
 * and pen style come from the mask settings. Construction runs _Constructor, which sets defaults
 * and registers the single figure m_Scope in Figures. On each Play, CursorPosition goes to
 * _DrawArea, which converts it to image coordinates, sizes the rectangle with CalcScopeRect and
 * sets the pen before the base class draws. Grip state in m_DownStatus is set by CanMouseGrip,
 * cleared by OnMouseUp and read by CanChangeCursor. Serialization, copying and equality cover the
 * five mask attributes, while CopyFigures copies m_Scope itself.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using FVIL.Data;
using FVIL.Data.Pattern;
using FVIL.GDI;
namespace FVIL
{
	namespace GDI
	{
		
		[Serializable()]
		public sealed partial class CFviDrawPatternModify : CFviOverlay
		{
			// Instance Member


			// Overlay ID
			public const int OverlayID = 5;


			// Attribute
			internal CFviGdiRectangle m_Scope;
			/// <summary>
			/// Flags read in _DrawArea: MASK contributes ColorMask, and ESSENTIAL ORs
			/// ColorEssential into that colour.
			/// </summary>
			internal MaskBit m_MaskBit;
			/// <summary>
			/// In _DrawArea, Erase gives a dotted pen and every other mode a solid one.
			/// </summary>
			internal MaskCursorMode m_MaskCursorMode;
			/// <summary>
			/// Half-extent of the cursor in image pixels; CalcScopeRect treats values below 1 as 1.
			/// </summary>
			internal Size m_MaskCursorSize;
			internal Color m_ColorMask;
			internal Color m_ColorEssential;


			/// <summary>
			/// Grip state is per-session, so it is kept out of XML; the reference is fixed but its
			/// fields change.
			/// </summary>
			[XmlIgnore()]
			readonly internal DOWN_STATUS_PATTERNMODIFY m_DownStatus;


			// Constructor
			public CFviDrawPatternModify() : base()
			{
				// Assigned before _Constructor because a readonly field can only be set in a
				// constructor.
				m_DownStatus = new DOWN_STATUS_PATTERNMODIFY();

				try
				{
					_Constructor();
				}
				catch
				{
					// Releases base resources so a half-built instance holds nothing before the
					// exception propagates.
					base.Dispose(true);
					throw;
				}

				return;
			}

			[EditorBrowsable(EditorBrowsableState.Advanced)]
			protected CFviDrawPatternModify(SerializationInfo info, StreamingContext context) : base()
			{
				m_DownStatus = new DOWN_STATUS_PATTERNMODIFY();

				try
				{
					_Constructor();
					// Defaults from _Constructor are set first, so any value that fails to
					// deserialize keeps its default.
					_Deserialize(info, context);
				}
				catch (Exception ex)
				{
					// Failures are only written to debug output; the object is still returned with
					// whatever state was reached.
					Debug.WriteLine(ex.Message);
				}

				return;
			}

			// シリアライズ
			[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
			public sealed override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				base.GetObjectData(info, context);

				// m_Scope is not written, because deserialization rebuilds it through
				// _Constructor.
				info.AddValue("MaskBit", MaskBit);
				info.AddValue("MaskCursorMode", MaskCursorMode);
				info.AddValue("MaskCursorSize", MaskCursorSize);
				info.AddValue("ColorMask", ColorMask);
				info.AddValue("ColorEssential", ColorEssential);

				return;
			}

			// この図形と同じ図形のコピーを作成する
			public sealed override object Clone()
			{
				CFviDrawPatternModify result = new CFviDrawPatternModify();

				// Starts from a fully defaulted instance, so the scope figure already exists
				// before the attributes are copied over it.
				result.CopyFrom(this);

				return result;
			}

			// 指定図形と同じ情報を持つ図形になる
			public sealed override object CopyFrom(object @object)
			{
				if (object.ReferenceEquals(@object, this))
				{
					return this;
				}

				if (object.ReferenceEquals(@object, null))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDrawPatternModify::CopyFrom");
				}

				// The base state is copied for any overlay, but the mask attributes only when the
				// source has this same type.
				base.CopyFrom(@object);

				if (this.GetType().IsInstanceOfType(@object))
				{
					CFviDrawPatternModify objectInstance = (CFviDrawPatternModify)@object;
					MaskBit = objectInstance.MaskBit;
					MaskCursorMode = objectInstance.MaskCursorMode;
					MaskCursorSize = objectInstance.MaskCursorSize;
					ColorMask = objectInstance.ColorMask;
					ColorEssential = objectInstance.ColorEssential;
				}

				return this;
			}

			// 同じかどうか
			[return: MarshalAs(UnmanagedType.U1)]
			public static bool operator ==(CFviDrawPatternModify ope1, CFviDrawPatternModify ope2)
			{
				// Two nulls are equal, and a null left side is never equal to an instance.
				if (object.ReferenceEquals(ope1, null))
				{
					return object.ReferenceEquals(ope2, null);
				}

				return ope1.Equals(ope2);
			}

			// 違うかどうか
			[return: MarshalAs(UnmanagedType.U1)]
			public static bool operator !=(CFviDrawPatternModify ope1, CFviDrawPatternModify ope2)
			{
				return !(ope1 == ope2);
			}

			// 同じかどうか
			[return: MarshalAs(UnmanagedType.U1)]
			public sealed override bool Equals(object @object)
			{
				// A null argument fails this test, so Equals(null) returns false.
				if (!(this.GetType().IsInstanceOfType(@object)))
				{
					return false;
				}

				try
				{
					CFviDrawPatternModify objectInstance = (CFviDrawPatternModify)@object;

					if (MaskBit != objectInstance.MaskBit)
					{
						return false;
					}

					if (MaskCursorMode != objectInstance.MaskCursorMode)
					{
						return false;
					}

					if (MaskCursorSize != objectInstance.MaskCursorSize)
					{
						return false;
					}

					if (ColorMask != objectInstance.ColorMask)
					{
						return false;
					}

					if (ColorEssential != objectInstance.ColorEssential)
					{
						return false;
					}

					// The base comparison runs last, only after all five attributes have matched.
					return base.Equals(@object);
				}
				catch
				{
					return false;
				}
			}

			// ハッシュ用ユニークID
			public sealed override int GetHashCode()
			{
				// Every instance hashes to 0, so equal objects always share a hash even though the
				// attributes are mutable.
				return 0;
			}

			// オーバレイID取得
			public sealed override int GetOverlayID()
			{
				return OverlayID;
			}

			// マウスイベント追加
			public sealed override void AddMouseEventHandler(System.Windows.Forms.Control forms)
			{
				// DelMouseEventHandler must receive the same control to undo these subscriptions.
				forms.MouseDown += OnMouseDown;
				forms.MouseMove += OnMouseMove;
				forms.MouseLeave += OnMouseLeave;
				forms.MouseUp += OnMouseUp;

				return;
			}

			// マウスイベント削除
			public sealed override void DelMouseEventHandler(System.Windows.Forms.Control forms)
			{
				forms.MouseDown -= OnMouseDown;
				forms.MouseMove -= OnMouseMove;
				forms.MouseLeave -= OnMouseLeave;
				forms.MouseUp -= OnMouseUp;

				return;
			}

			// 図形つかんでOKか？
			public sealed override void CanMouseGrip(object sender, MouseEventArgs e, ref bool AllowGrip)
			{
				// The grip is claimed only when the overlay is active and no earlier handler has
				// taken it. The position is stored in image coordinates, and AllowGrip is cleared
				// so later overlays see the grip as taken.
				if (Active)
				{
					if (AllowGrip)
					{
						m_DownStatus.bGrip = true;
						m_DownStatus.mouse = DPtoIP(e.Location, ScalingMode.TopLeft);
						AllowGrip = false;
					}
				}

				return;
			}

			// カーソル変えてOKか？
			public sealed override void CanChangeCursor(object sender, MouseEventArgs e, ref bool AllowChange)
			{
				// Because notFound is true, the check below refuses a cursor change while a grip
				// is held.
				var notFound = true;

				if (Active)
				{
					try
					{
						var cur = Cursors.Default;

						if (object.ReferenceEquals(sender, null))
						{
							return;
						}

						if (object.ReferenceEquals(e, null))
						{
							return;
						}

						// An invalid cast here is absorbed by the empty catch and leaves
						// AllowChange untouched.
						var ctrl = (Control)sender;
						var p = e.Location;

						if (ctrl.Cursor != Cursors.Default)
						{
							// A control that already shows a non-default cursor keeps it.
							AllowChange = false;
						}

						if (m_DownStatus.bGrip == notFound)
						{
							AllowChange = false;
						}
					}
					catch
					{
					}
				}

				return;
			}

			// プレイ
			public sealed override int Play(IntPtr hdc, Rectangle region)
			{
				// Drawing is skipped only when both Enable and Active are false.
				if ((Enable == false) && (Active == false))
				{
					return 0;
				}

				// The position is in display coordinates; _DrawArea converts it.
				var position = CursorPosition;

				_DrawArea(position);

				return base.Play(hdc, region);
			}


			// Attribute
			[Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviDrawPatternModify.MaskBit")]
			public MaskBit MaskBit
			{
				get
				{
					return m_MaskBit;
				}

				set
				{
					m_MaskBit = value;
				}
			}

			[Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviDrawPatternModify.MaskCursorMode")]
			public MaskCursorMode MaskCursorMode
			{
				get
				{
					return m_MaskCursorMode;
				}

				set
				{
					m_MaskCursorMode = value;
				}
			}

			[Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviDrawPatternModify.MaskCursorSize")]
			public Size MaskCursorSize
			{
				get
				{
					return m_MaskCursorSize;
				}

				set
				{
					m_MaskCursorSize = value;
				}
			}

			[Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviDrawPatternModify.ColorMask")]
			[XmlIgnore()]
			public Color ColorMask
			{
				get
				{
					return m_ColorMask;
				}
				set
				{
					m_ColorMask = value;
				}
			}

			[Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviDrawPatternModify.ColorEssential")]
			[XmlIgnore()]
			public Color ColorEssential
			{
				get
				{
					return m_ColorEssential;
				}
				set
				{
					m_ColorEssential = value;
				}
			}


			// Method
			protected sealed override void CopyFigures(CFviOverlay @object)
			{
				if (this.GetType().IsInstanceOfType(@object))
				{
					CFviDrawPatternModify refObject;
					refObject = (CFviDrawPatternModify)@object;

					// Copies the rectangle figure itself, which CopyFrom and Equals do not touch.
					m_Scope.CopyFrom(refObject.m_Scope);
				}

				return;
			}


			protected void OnMouseDown(object sender, MouseEventArgs e)
			{
				// A press redraws exactly like a move.
				OnMouseMove(sender, e);
				return;
			}

			protected void OnMouseUp(object sender, MouseEventArgs e)
			{
				// Releases the grip taken in CanMouseGrip.
				m_DownStatus.bGrip = false;
				return;
			}

			protected void OnMouseLeave(object sender, EventArgs e)
			{
				return;
			}

			internal void _Constructor()
			{
				Color color;
				Size size;

				// Property
				Active = false;
				// Starts inactive and disabled, so Play draws nothing until one of them is turned
				// on.
				Enable = false;

				Scaling = true;
				ScalingMode = ScalingMode.TopLeft;

				// Attribute
				m_MaskBit = MaskBit.MASK;
				m_MaskCursorMode = MaskCursorMode.Write;
				size = new Size(1, 1);
				m_MaskCursorSize = size;
				color = Color.FromArgb(255, 0, 0);
				m_ColorMask = color;
				color = Color.FromArgb(0, 255, 0);
				m_ColorEssential = color;

				// This red pen only lasts until the first _DrawArea call recolours it.
				m_Scope = new CFviGdiRectangle();
				color = Color.FromArgb(255, 0, 0);
				m_Scope.Pen.Color = color;

				_ArrangeFigures();
				return;
			}

			internal void _ArrangeFigures()
			{
				// Called once from _Constructor, so Figures holds m_Scope exactly once.
				Figures.Add(m_Scope);
				return;
			}

			internal void _DrawArea(Point mouse)
			{
				// Without an image the rectangle keeps its previous geometry and pen.
				if (object.ReferenceEquals(Image, null) == true)
				{
					return;
				}

				var position = DPtoIP(mouse, ScalingMode.TopLeft);
				var scope = CalcScopeRect(position);

				m_Scope.CopyFrom(scope);

				byte r = 0, g = 0, b = 0;

				// With the defaults, MASK alone gives (255,0,0), and MASK plus ESSENTIAL gives
				// 255|0, 0|255, 0|0 = (255,255,0).
				if ((MaskBit & (MaskBit.MASK)) != 0)
				{
					r = m_ColorMask.R;
					g = m_ColorMask.G;
					b = m_ColorMask.B;
				}

				if ((MaskBit & MaskBit.ESSENTIAL) != 0)
				{
					r |= m_ColorEssential.R;
					g |= m_ColorEssential.G;
					b |= m_ColorEssential.B;
				}

				var color = Color.FromArgb(r, g, b);

				var rgb = color;
				var black = Color.FromArgb(0, 0, 0);
				// When neither bit is set, or both colours are black, the pen is white instead of
				// black.
				if (color == black)
				{
					rgb = Color.FromArgb(255, 255, 255);
				}

				m_Scope.Pen.Color = rgb;

				if (MaskCursorMode != MaskCursorMode.Erase)
				{
					m_Scope.Pen.Style = PenStyle.Solid;
				}
				else
				{
					m_Scope.Pen.Style = PenStyle.Dot;
				}

				return;
			}

			internal Rectangle CalcScopeRect(Data.CFviPoint position)
			{
				// スコープの範囲を計算する(画像に非依存)
				int top, left, bottom, right;

				// A local copy, so the clamping below leaves MaskCursorSize unchanged.
				Size size = MaskCursorSize;

				if (size.Width < 1)
				{
					size.Width = 1;
				}

				if (size.Height < 1)
				{
					size.Height = 1;
				}

				int baseX = (int)position.X;
				int baseY = (int)position.Y;

				// For position (10,20) and size (2,3): left 9, top 18, right 12, bottom 23, giving
				// width 3 and height 5. Each side is 2·size−1, centred on the pixel, and size 1
				// gives a single pixel.
				left = baseX - (size.Width) + 1;
				top = baseY - (size.Height) + 1;

				right = size.Width + baseX;
				bottom = size.Height + baseY;

				return Rectangle.FromLTRB(left, top, right, bottom);
			}

			internal Rectangle Validate(Rectangle scope)
			{
				// スコープの範囲を画像に合わせる
				Rectangle workRect;
				Rectangle imageRect;

				workRect = Rectangle.FromLTRB(0, 0, 0, 0);    // 規定はゼロ座標
				// Clamps a scope to the image; with no image it returns an empty rectangle at the
				// origin.
				if (object.ReferenceEquals(Image, null) == true)
				{
					// ピクチャが無い場合は、何も無いのと一緒
					return workRect;
				}

				// Right and Bottom equal HorzSize and VertSize, so clamping allows an edge at the
				// image's far border.
				imageRect = new Rectangle(0, 0, Image.HorzSize, Image.VertSize);

				int left = 0;
				int top = 0;
				int right = 0;
				int bottom = 0;

				left = scope.Left;
				top = scope.Top;

				if (left < 0)
				{
					left = 0;
				}

				if (top < 0)
				{
					top = 0;
				}

				if (left > imageRect.Right)
				{
					left = imageRect.Right;
				}

				if (top > imageRect.Bottom)
				{
					top = imageRect.Bottom;
				}

				right = scope.Right;
				bottom = scope.Bottom;

				if (right < 0)
				{
					right = 0;
				}

				if (bottom < 0)
				{
					bottom = 0;
				}

				if (right > imageRect.Right)
				{
					right = imageRect.Right;
				}

				if (bottom > imageRect.Bottom)
				{
					bottom = imageRect.Bottom;
				}

				workRect.X = left;
				workRect.Y = top;

				// When clamping makes right ≤ left, width stays 0; for example, a scope from −5 to
				// −1 clamps to 0..0.
				if (left < right)
				{
					workRect.Width = right - left;
				}

				if (top < bottom)
				{
					workRect.Height = bottom - top;
				}

				return workRect;
			}

			[HandleProcessCorruptedStateExceptions()]
			protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				// There is nothing of its own to free, and the finally block guarantees the base
				// disposal runs.
				if (disposing)
				{
					try
					{
					}
					finally
					{
						base.Dispose(true);
					}
				}
				else
				{
					base.Dispose(false);
				}

				return;
			}
		}
	}
}
