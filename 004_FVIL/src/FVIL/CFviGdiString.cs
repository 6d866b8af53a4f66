/*
 * Three types live here: an enumerator over a polyline's points, a text figure backed by a native
 * string object, and a grid overlay that builds line segments to draw. The enumerator walks
 * indices 0 to Length-1 of a CFviGdiPolyline through its indexer. CFviGdiString reads and writes
 * almost every property straight through the native body pointer, keeping only a font wrapper as
 * managed state, and handles mouse-driven moving and resizing. CFviDrawGrid keeps two lists of
 * line segments, sized from the visible image rectangle and the magnification, and rebuilds and
 * places them each time it is played.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using FVCL.Data;
using FVCL.GDI;
using FVIL.Data;
using FVIL.GDI;

namespace FVIL
{
	/// <summary>
	/// Forward-only cursor over a polyline. Length is fixed when the enumerator is created, so
	/// points added to or removed from the body later are not reflected.
	/// </summary>
	internal class CFviGdiPolylineEnumerator : IEnumerator<CFviPoint>
	{
		public CFviGdiPolylineEnumerator(CFviGdiPolyline body, int length)
		{
			this.Body = body;
			this.Length = length;
			this.Index = -1;
		}

		/// <summary>
		/// Both Current properties pass the current Index straight to the polyline indexer. Before
		/// the first MoveNext, and after Reset, that index is -1.
		/// </summary>
		[XmlIgnore]
		[ReadOnly(true)]
		CFviPoint IEnumerator<CFviPoint>.Current
		{
			get
			{
				CFviGdiPolyline body = this.Body;
				int index = this.Index;
				return body[index];
			}
		}

		[ReadOnly(true)]
		[XmlIgnore]
		public virtual object Current
		{
			get
			{
				CFviGdiPolyline body = this.Body;
				int index = this.Index;
				return body[index];
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			// The increment is unchecked, so at int.MaxValue Index wraps to a negative value and
			// the range test below returns false instead of overflowing.
			this.Index = unchecked(this.Index + 1);
			return this.Index >= 0 && this.Index < this.Length;
		}

		public virtual void Reset()
		{
			this.Index = -1;
		}

		/// <summary>
		/// The protected Dispose does nothing, so disposing only suppresses finalization; the
		/// polyline is not released.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public CFviGdiPolyline Body;

		public int Length;

		public int Index;
	}
}

namespace FVIL.GDI
{
	[Serializable]
	public partial class CFviGdiString : CFviGdiFigure, IXmlSerializable
	{
		/// <summary>
		/// Shared setup for the constructors. The font wrapper is built over the font pointer taken
		/// from this string's own native body and flagged with DenyDisposeBody. The Font setter
		/// copies into this same wrapper instead of replacing it, so m_Font keeps pointing at the
		/// string's own native font.
		/// </summary>
		internal unsafe void _Constructor()
		{
			this.Text = "";
			CFviGdiFont cfviGdiFont = new CFviGdiFont(new IntPtr(Module1.GetFont(this._fvcl())));
			this.m_Font = cfviGdiFont;
			cfviGdiFont.DenyDisposeBody = true;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviGdiString(IntPtr body) : base(body)
		{
			bool flag = false;
			// If _Constructor throws, flag stays false and the finally block disposes the base
			// object before the exception propagates.
			try
			{
				this._Constructor();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Values are saved under fixed names after the base figure data. Position is not added
			// here.
			base.GetObjectData(info, context);
			object value = this.Text;
			info.AddValue("Text", value);
			Color color = this.Color;
			info.AddValue("Color", color);
			object value2 = this.Align;
			info.AddValue("Align", value2);
			object font = this.Font;
			info.AddValue("Font", font);
			object value3 = this.Scaling;
			info.AddValue("Scaling", value3);
		}

		/// <summary>
		/// The copy is a new instance that receives all its state through CopyFrom.
		/// </summary>
		public override object Clone()
		{
			CFviGdiString cfviGdiString = new CFviGdiString();
			cfviGdiString.CopyFrom(this);
			return cfviGdiString;
		}

		/// <summary>
		/// Copying from the object itself is a no-op, and null throws INVALID_PARAMETER. An
		/// instance of this runtime type copies the base state and then every string property. A
		/// plain string replaces only Text. Any other object is passed to the base CopyFrom.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			if (ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiString::CopyFrom");
			}
			if (GetType().IsInstanceOfType(@object))
			{
				base.CopyFrom(@object);
				CFviGdiString cfviGdiString = (CFviGdiString)@object;
				this.Position = cfviGdiString.Position;
				this.Text = cfviGdiString.Text;
				this.Color = cfviGdiString.Color;
				this.Align = cfviGdiString.Align;
				// Goes through the Font setter, which copies into the existing m_Font instead of
				// sharing the source's font object.
				this.Font = cfviGdiString.Font;
				this.Scaling = cfviGdiString.Scaling;
			}
			else if (@object is string)
			{
				this.Text = (string)@object;
			}
			else
			{
				base.CopyFrom(@object);
			}
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGdiString ope1, CFviGdiString ope2)
		{
			// A null left operand is equal only to a null right operand; otherwise the comparison
			// is delegated to Equals.
			return ReferenceEquals(ope1, null) ? ReferenceEquals(ope2, null) : ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGdiString ope1, CFviGdiString ope2)
		{
			return !(ope1 == ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// The argument must be an instance of this object's runtime type. A base-class
			// instance is therefore never equal to a derived one, even though the reverse
			// comparison may pass.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			bool result;
			try
			{
				CFviGdiString cfviGdiString = (CFviGdiString)@object;
				// String-specific properties are compared first; the base comparison runs only
				// when all of them match. Any exception while reading them makes the result false.
				if (this.Position != cfviGdiString.Position ||
					this.Text != cfviGdiString.Text ||
					this.Color != cfviGdiString.Color ||
					this.Align != cfviGdiString.Align ||
					this.Font != cfviGdiString.Font ||
					this.Scaling != cfviGdiString.Scaling)
				{
					result = false;
				}
				else
				{
					result = base.Equals(@object);
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public override int GetHashCode()
		{
			// Every instance returns the same hash, so hash-based collections always fall back to
			// Equals to tell instances apart.
			return 0;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override unsafe void LoadFromBody()
		{
			// After the base refresh, Text is read again from native memory and the font wrapper
			// reloads its own state.
			base.LoadFromBody();
			this.Text = new string(Module1.GetText(this._fvcl()));
			this.Font.LoadFromBody();
		}

		public override int Play(IntPtr hdc, double magnification)
		{
			int result;
			try
			{
				// These overrides catch a CFviException, keep its error code and rethrow it with
				// this class's location string. The original exception's message and stack trace
				// are not carried over.
				result = base.Play(hdc, magnification);
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiString::Play");
			}
			return result;
		}

		public override int Play(Graphics graphics, double magnification)
		{
			int result;
			try
			{
				result = base.Play(graphics, magnification);
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiString::Play");
			}
			return result;
		}

		public override CFviRectangle GetClipRect()
		{
			CFviRectangle result;
			try
			{
				result = base.GetClipRect();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiString::GetClipRect");
			}
			return result;
		}

		public override int CheckFocusMarkPosition(CFviPoint mouse, double margin)
		{
			int result;
			try
			{
				result = base.CheckFocusMarkPosition(mouse, margin);
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiString::CheckFocusMarkPosition");
			}
			return result;
		}

		public override void ChangeCursor(object sender, MouseEventArgs e, int grip_position)
		{
			Control control = (Control)sender;
			// -49 is ~48, so this clears bits 16 and 32 and keeps the others. For example, grip 19
			// becomes 3, which selects the diagonal NWSE cursor. Values 1 or 4 give SizeWE, 2 or 8
			// give SizeNS, 3 or 12 give SizeNWSE, 6 or 9 give SizeNESW, and 15 gives SizeAll. Any
			// other value leaves the cursor as it was.
			int num = grip_position & -49;
			switch (unchecked(num - 1))
			{
				case 0:
				case 3:
					control.Cursor = Cursors.SizeWE;
					break;
				case 1:
				case 7:
					control.Cursor = Cursors.SizeNS;
					break;
				case 2:
				case 11:
					control.Cursor = Cursors.SizeNWSE;
					break;
				case 5:
				case 8:
					control.Cursor = Cursors.SizeNESW;
					break;
				case 14:
					control.Cursor = Cursors.SizeAll;
					break;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			int gripPosition = mouse_info.GripPosition;
			// A grip position of 0 means no handle is held, so nothing changes.
			if (gripPosition == 0)
			{
				return false;
			}
			RectPosition rectPosition = (RectPosition)gripPosition;
			// When every bit of ALL is set, the whole figure is dragged rather than resized.
			bool flag = (rectPosition & RectPosition.ALL) == RectPosition.ALL;
			bool result;
			if (flag)
			{
				result = this.MoveFigure(current, mouse_info, key_info);
			}
			else
			{
				bool flag2 = (rectPosition & RectPosition.TOP) != 0;
				bool flag3 = (rectPosition & RectPosition.BOTTOM) != 0;
				bool flag4 = (rectPosition & RectPosition.LEFT) != 0;
				// Tests bit value 4 directly. A grip with no TOP or BOTTOM bit but with LEFT or
				// this bit also just moves the text, because only vertical drags resize it.
				bool flag5 = ((uint)rectPosition >> 2 & 1U) > 0U;
				bool flag6 = !flag2 && !flag3 && (flag4 || flag5);
				if (flag6)
				{
					result = this.MoveFigure(current, mouse_info, key_info);
				}
				else
				{
					CFviPoint mouse = mouse_info.Position + mouse_info.Axis;
					CFviAngle angle = mouse_info.Angle * -1.0;
					// The mouse point is rotated by the negated figure angle about Position+Axis.
					// This brings it into the figure's unrotated frame so its Y can be compared
					// with the clip rectangle edges.
					CFviPoint rotatedPoint = Math.Rotate(current, mouse, angle);
					CFviRectangle clipRect = this.GetClipRect();
					TextAlign textAlign = TextAlign.NoUpdateCP;
					// Only the Bottom flag of Align is kept. A result of NoUpdateCP means the
					// Bottom flag is not set.
					TextAlign textAlign2 = ((this.Align & TextAlign.Bottom) > TextAlign.NoUpdateCP) ? TextAlign.Bottom : TextAlign.NoUpdateCP;
					textAlign = textAlign2;
					bool flag7 = flag2;
					if (flag7)
					{
						// With the Bottom flag clear, the top edge is treated as fixed, so
						// dragging the top moves the figure instead. Likewise, a bottom drag with
						// the Bottom flag set moves it.
						bool flag8 = textAlign == TextAlign.NoUpdateCP;
						if (flag8)
						{
							return this.MoveFigure(current, mouse_info, key_info);
						}
						clipRect.Top = rotatedPoint.Y;
					}
					bool flag9 = flag3;
					if (flag9)
					{
						bool flag10 = textAlign == TextAlign.Bottom;
						if (flag10)
						{
							return this.MoveFigure(current, mouse_info, key_info);
						}
						clipRect.Bottom = rotatedPoint.Y;
					}
					// After an edge is dragged past the opposite one, the edges are swapped back
					// into order. For example, with Top=100 and Bottom=130, dragging the bottom to
					// 95 gives Top=95, Bottom=100, Height=5.
					bool flag11 = !(clipRect.Left <= clipRect.Right);
					if (flag11)
					{
						double left = clipRect.Left;
						clipRect.Left = clipRect.Right;
						clipRect.Right = left;
					}
					bool flag12 = !(clipRect.Top <= clipRect.Bottom);
					if (flag12)
					{
						double top = clipRect.Top;
						clipRect.Top = clipRect.Bottom;
						clipRect.Bottom = top;
					}
					int num = Math.Round(clipRect.Height);
					// The new font height is the rounded rectangle height but never below 9, so
					// the height 5 above becomes 9. The width is set to 0.
					int num2 = (num > 9) ? num : 9;
					int height = num2;
					Size size = new Size(0, height);
					this.Font.Size = size;
					// For rotated text, the axis is reset so it stays at the same rotation centre
					// (mouse = Position + Axis) relative to the current Position.
					bool flag13 = angle.Degree != 0.0;
					if (flag13)
					{
						CFviPoint position = this.Position;
						CFviPoint cfviPoint = mouse - position;
						this.Axis = cfviPoint;
					}
					result = true;
				}
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			return base.MoveFigure(current, mouse_info, key_info);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			return base.RotateFigure(current, mouse_info, key_info);
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiString.Position")]
		[Category("Base Parameters")]
		public override unsafe CFviPoint Position
		{
			get
			{
				// The getter and setter use the same two doubles in the native body, X followed by
				// Y.
				CFvPoint* ptr = (CFvPoint*)((byte*)this.Body.ToPointer() + 208);
				return new CFviPoint(*(double*)((byte*)ptr + 16), *(double*)((byte*)ptr + 24));
			}
			set
			{
				*(double*)((byte*)this.Body.ToPointer() + 224) = value.X;
				*(double*)((byte*)this.Body.ToPointer() + 232) = value.Y;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.GDI.CFviGdiString.Text")]
		public virtual unsafe string Text
		{
			get
			{
				return new string(Module1.GetText((CFvGdiStringW*)this.Body.ToPointer()));
			}
			set
			{
				Module1.GdiStringSetText((CFvGdiStringW*)this.Body.ToPointer(), value);
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiString.Color")]
		public virtual unsafe Color Color
		{
			get
			{
				// The native colour keeps red in the low byte, green in the next and blue in the
				// third. For example, R=1, G=2, B=3 is stored as 0x030201. Alpha is not stored,
				// and the getter always returns an opaque colour.
				uint num = Module1.GetColor((CFvGdiStringW*)this.Body.ToPointer());
				return Color.FromArgb((byte)num, (byte)(num >> 8), (byte)(num >> 16));
			}
			set
			{
				Module1.SetColor((CFvGdiStringW*)this.Body.ToPointer(), value.R + (value.G + ((uint)value.B << 8) << 8));
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiString.Align")]
		public virtual unsafe TextAlign Align
		{
			get
			{
				return (TextAlign)Module1.GetAlign((CFvGdiStringW*)this.Body.ToPointer());
			}
			set
			{
				Module1.SetAlign((CFvGdiStringW*)this.Body.ToPointer(), (uint)value);
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiString.VAlign")]
		[Category("Visualization")]
		public virtual unsafe VTextAlign VAlign
		{
			get
			{
				// Reads the same native alignment value as Align, only cast to VTextAlign, so
				// setting either property overwrites the other.
				return (VTextAlign)Module1.GetAlign((CFvGdiStringW*)this.Body.ToPointer());
			}
			set
			{
				Module1.SetAlign((CFvGdiStringW*)this.Body.ToPointer(), (uint)value);
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiString.Font")]
		public virtual CFviGdiFont Font
		{
			get
			{
				return this.m_Font;
			}
			set
			{
				this.m_Font.CopyFrom(value);
			}
		}

		public static unsafe CFviGdiFont DefaultFont
		{
			get
			{
				// Each read wraps the native default font in a new object flagged with
				// DenyDisposeBody. The setter passes the given font's native pointer to the native
				// side.
				CFviGdiFont cfviGdiFont = new CFviGdiFont(new IntPtr(Module1.GetDefaultFont()));
				cfviGdiFont.DenyDisposeBody = true;
				return cfviGdiFont;
			}
			set
			{
				Module1.SetDefaultFont(value._fvcl());
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiString.Scaling")]
		public virtual unsafe bool Scaling
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.GetScaling((CFvGdiStringW*)this.Body.ToPointer());
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.SetScaling((CFvGdiStringW*)this.Body.ToPointer(), value);
			}
		}

		public static explicit operator CFviGdiString(string src)
		{
			return new CFviGdiString(src);
		}

		public static explicit operator string(CFviGdiString src)
		{
			// A null source throws NullReferenceException, because Text is read directly.
			return src.Text;
		}

		internal unsafe CFvGdiStringW* _fvcl()
		{
			return (CFvGdiStringW*)this.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				base.Dispose(true);
			}
			else
			{
				base.Dispose(false);
			}
		}

		public const int DataID = 19;

		protected CFviGdiFont m_Font;
	}
}

namespace FVIL.GDI
{
	[Serializable]
	public sealed partial class CFviDrawGrid : CFviOverlay
	{
		/// <summary>
		/// As in CFviGdiString, if setup fails the partly built overlay is disposed before the
		/// exception propagates.
		/// </summary>
		public CFviDrawGrid()
		{
			bool flag = false;
			try
			{
				this._Constructor();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected CFviDrawGrid(SerializationInfo info, StreamingContext context)
		{
			bool flag = false;
			try
			{
				this._Constructor();
				this._Deserialize(info, context);
				flag = true;
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public sealed override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_pvGridX", this.m_pvGridX);
			info.AddValue("m_pvGridY", this.m_pvGridY);
			// After the grid lists are written, the overlay's figure collection is cleared.
			this.Figures.Clear();
			this._ArrangeFigures();
		}

		public sealed override object Clone()
		{
			CFviDrawGrid cfviDrawGrid = new CFviDrawGrid();
			cfviDrawGrid.CopyFrom(this);
			return cfviDrawGrid;
		}

		public sealed override object CopyFrom(object @object)
		{
			bool flag = ReferenceEquals(@object, this);
			object result;
			if (flag)
			{
				result = this;
			}
			else
			{
				bool flag2 = ReferenceEquals(@object, null);
				if (flag2)
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDrawGrid::CopyFrom");
				}
				// There is no type check here. Self-copy returns early, null throws
				// INVALID_PARAMETER, and everything else goes to the base copy.
				base.CopyFrom(@object);
				result = this;
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviDrawGrid ope1, CFviDrawGrid ope2)
		{
			return ReferenceEquals(ope1, null) ? ReferenceEquals(ope2, null) : ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviDrawGrid ope1, CFviDrawGrid ope2)
		{
			return !(ope1 == ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public sealed override bool Equals(object @object)
		{
			bool result;
			if (!GetType().IsInstanceOfType(@object))
			{
				result = false;
			}
			else
			{
				try
				{
					CFviDrawGrid cfviDrawGrid = (CFviDrawGrid)@object;
					// Two grids are equal only if their X lists and Y lists match in length and
					// element by element, and the base overlay compares equal too. Any exception
					// gives false.
					bool flag = this.m_pvGridX.Count != cfviDrawGrid.m_pvGridX.Count;
					if (flag)
					{
						result = false;
					}
					else
					{
						int num = 0;
						while (unchecked(num) < cfviDrawGrid.m_pvGridX.Count)
						{
							bool flag2 = this.m_pvGridX[num] != cfviDrawGrid.m_pvGridX[num];
							if (flag2)
							{
								result = false;
								return result;
							}
							num = checked(num + 1);
						}
						bool flag3 = this.m_pvGridY.Count != cfviDrawGrid.m_pvGridY.Count;
						if (flag3)
						{
							result = false;
						}
						else
						{
							int num2 = 0;
							while (unchecked(num2) < cfviDrawGrid.m_pvGridY.Count)
							{
								bool flag4 = this.m_pvGridY[num2] != cfviDrawGrid.m_pvGridY[num2];
								if (flag4)
								{
									result = false;
									return result;
								}
								num2 = checked(num2 + 1);
							}
							result = base.Equals(@object);
						}
					}
				}
				catch (Exception)
				{
					result = false;
				}
			}
			return result;
		}

		public sealed override int GetHashCode()
		{
			return 0;
		}

		public sealed override int GetOverlayID()
		{
			return 2;
		}

		public sealed override int Play(IntPtr hdc, Rectangle region)
		{
			// Drawing is skipped, returning 0, only when the overlay is neither enabled nor
			// active. Otherwise the grid segments are laid out again before the base overlay draws
			// them.
			bool flag = !this.Enable && !this.Active;
			int result;
			if (flag)
			{
				result = 0;
			}
			else
			{
				this.DrawGrid();
				result = base.Play(hdc, region);
			}
			return result;
		}

		protected sealed override void CopyFigures(CFviOverlay @object)
		{
			bool flag = base.GetType().IsInstanceOfType(@object);
			if (flag)
			{
				CFviDrawGrid cfviDrawGrid = (CFviDrawGrid)@object;
				int num = 0;
				// Copies segments index by index over this grid's own counts. If the source list
				// is shorter, the List indexer throws.
				int num2 = unchecked(this.m_pvGridX.Count - 1);
				if (num <= num2)
				{
					do
					{
						this.m_pvGridX[num].CopyFrom(cfviDrawGrid.m_pvGridX[num]);
						num = checked(num + 1);
					}
					while (unchecked(num) <= num2);
				}
				int num3 = 0;
				int num4 = unchecked(this.m_pvGridY.Count - 1);
				if (num3 <= num4)
				{
					do
					{
						this.m_pvGridY[num3].CopyFrom(cfviDrawGrid.m_pvGridY[num3]);
						num3 = checked(num3 + 1);
					}
					while (unchecked(num3) <= num4);
				}
			}
		}

		internal void _Constructor()
		{
			// A new grid starts inactive and disabled, without scaling, anchored TopLeft, and with
			// empty segment lists.
			this.Active = false;
			this.Enable = false;
			this.Scaling = false;
			this.ScalingMode = ScalingMode.TopLeft;
			this.m_pvGridX = new List<CFviGdiLineSegment>();
			this.m_pvGridY = new List<CFviGdiLineSegment>();
		}

		internal void _ArrangeFigures()
		{
		}

		internal void DrawGrid()
		{
			CFviRectangle effectiveRect = this.EffectiveRect;
			CFviRectangle visibleRect = this.VisibleRect;
			double magnification = this.Magnification;
			// Grid spacing in image pixels depends on magnification: below 0.5 it is 16, below 1
			// it is 8, below 4 it is 4, and otherwise 1. This keeps lines from crowding together
			// when zoomed out.
			int num = 1;
			bool flag = magnification < 0.5;
			if (flag)
			{
				num = 16;
			}
			else
			{
				bool flag2 = magnification < 1.0;
				if (flag2)
				{
					num = 8;
				}
				else
				{
					bool flag3 = magnification < 4.0;
					if (flag3)
					{
						num = 4;
					}
				}
			}
			CFviPoint cfviPoint = default(CFviPoint);
			cfviPoint.X = (int)visibleRect.St.X;
			cfviPoint.Y = (int)visibleRect.St.Y;
			CFviPoint cfviPoint2 = default(CFviPoint);
			// The start is truncated and the end is raised by 0.9 before truncating, so a
			// fractional end past .1 reaches the next pixel. For example, St.X=10.3, Ed.X=50.2 and
			// spacing 4 give 10 and 51, then (51-10)/4+1 = 11 lines at x = 10, 14, …, 50.
			cfviPoint2.X = (int)(visibleRect.Ed.X + 0.9);
			cfviPoint2.Y = (int)(visibleRect.Ed.Y + 0.9);
			double num2 = num;
			int num3 = (int)((cfviPoint2.X - cfviPoint.X) / num2) + 1;
			int num4 = (int)((cfviPoint2.Y - cfviPoint.Y) / num2) + 1;
			// Segments are rebuilt only when a line count changes. The overlay figures are resized
			// to 0, both lists are cleared, and the new grey solid segments are added to Figures,
			// X lines first and then Y lines.
			bool flag4 = this.m_pvGridX.Count != num3 || this.m_pvGridY.Count != num4;
			if (flag4)
			{
				this.ResizeFigures(0);
				this.m_pvGridX.Clear();
				this.m_pvGridY.Clear();
				int num5 = 0;
				int num6 = checked(num3 - 1);
				if (num5 <= num6)
				{
					do
					{
						this.m_pvGridX.Add(new CFviGdiLineSegment());
						Color color = Color.FromArgb(63, 63, 63);
						this.m_pvGridX[num5].Pen.Color = color;
						this.m_pvGridX[num5].Pen.Style = PenStyle.Solid;
						this.Figures.Add(this.m_pvGridX[num5]);
						num5 = checked(num5 + 1);
					}
					while (unchecked(num5) <= num6);
				}
				int num7 = 0;
				int num8 = checked(num4 - 1);
				if (num7 <= num8)
				{
					do
					{
						this.m_pvGridY.Add(new CFviGdiLineSegment());
						Color color2 = Color.FromArgb(63, 63, 63);
						this.m_pvGridY[num7].Pen.Color = color2;
						this.m_pvGridY[num7].Pen.Style = PenStyle.Solid;
						this.Figures.Add(this.m_pvGridY[num7]);
						num7 = checked(num7 + 1);
					}
					while (unchecked(num7) <= num8);
				}
			}
			int num9 = 0;
			bool flag5 = checked(this.m_pvGridX.Count - 1) >= 0;
			if (flag5)
			{
				int num11 = 0;
				while (true)
				{
					CFviPoint cfviPoint3 = new CFviPoint(0.0, 0.0);
					// Each vertical line sits at the image x of the visible start plus k times the
					// spacing, converted to display coordinates with TopLeft. It spans
					// EffectiveRect from its start Y to its end Y. The horizontal loop below does
					// the same along Y.
					cfviPoint3.X = (int)(visibleRect.St.X + num11);
					Point point = this.IPtoDP(cfviPoint3, ScalingMode.TopLeft);
					CFviPoint cfviPoint4 = new CFviPoint(point.X, effectiveRect.St.Y);
					this.m_pvGridX[num9].St = cfviPoint4;
					CFviPoint cfviPoint5 = new CFviPoint(point.X, effectiveRect.Ed.Y);
					this.m_pvGridX[num9].Ed = cfviPoint5;
					num9 = checked(num9 + 1);
					num11 = unchecked(num + num11);
					bool flag6 = num9 >= this.m_pvGridX.Count;
					if (flag6)
					{
						break;
					}
				}
			}
			int num12 = 0;
			bool flag7 = checked(this.m_pvGridY.Count - 1) >= 0;
			if (flag7)
			{
				int num14 = 0;
				while (true)
				{
					CFviPoint cfviPoint6 = new CFviPoint(0.0, 0.0);
					cfviPoint6.Y = (int)(visibleRect.St.Y + num14);
					Point point2 = this.IPtoDP(cfviPoint6, ScalingMode.TopLeft);
					CFviPoint cfviPoint7 = new CFviPoint(effectiveRect.St.X, point2.Y);
					this.m_pvGridY[num12].St = cfviPoint7;
					CFviPoint cfviPoint8 = new CFviPoint(effectiveRect.Ed.X, point2.Y);
					this.m_pvGridY[num12].Ed = cfviPoint8;
					num12 = checked(num12 + 1);
					num14 = unchecked(num + num14);
					bool flag8 = num12 >= this.m_pvGridY.Count;
					if (flag8)
					{
						break;
					}
				}
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				base.Dispose(true);
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Matches the value returned by GetOverlayID.
		/// </summary>
		public const int OverlayID = 2;

		[XmlIgnore]
		internal List<CFviGdiLineSegment> m_pvGridX;

		[XmlIgnore]
		internal List<CFviGdiLineSegment> m_pvGridY;
	}
}
