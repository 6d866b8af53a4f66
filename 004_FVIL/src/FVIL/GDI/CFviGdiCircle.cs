/*
 * Wraps a native circle figure whose centre, radius, fill settings and start and end arc angles
 * live in unmanaged memory reached through Body. Centre and radius are doubles at fixed byte
 * offsets, while fill and arc values go through native functions, and colours are packed to and
 * from an integer with red in the low byte. CopyFrom accepts another circle figure, a plain
 * CFviCircle or a braderio.HCD_CIRCLE_T, and the explicit operators convert to and from
 * CFviCircle, keeping only centre and radius. Mouse editing enters through ModifyFigure, which
 * resizes the circle's bounding box in the unrotated frame, using the same grip bit layout that
 * ChangeCursor maps to cursors.
 */
using System;
using System.Runtime.InteropServices;
using FVCL.Data;
using FVCL.GDI;
using FVIL.Data;

namespace FVIL.GDI
{
	[Serializable()]
	public unsafe partial class CFviGdiCircle : CFviGdiFigure, System.Xml.Serialization.IXmlSerializable
	{

		public const Int32 DataID = 15;

		internal void _Constructor()
		{
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviGdiCircle(IntPtr body)
			: base(body)
		{
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The base figure's values go first, then the eight circle values under the names
			// shown.
			base.GetObjectData(info, context);
			info.AddValue("X", X);
			info.AddValue("Y", Y);
			info.AddValue("Radius", Radius);
			info.AddValue("FillColor", FillColor);
			info.AddValue("FillEnable", FillEnable);
			info.AddValue("FillAlpha", FillAlpha);
			info.AddValue("ArcStAngle", ArcStAngle);
			info.AddValue("ArcEdAngle", ArcEdAngle);
		}

		private void _Destructor()
		{
		}

		public override object Clone()
		{
			// Clone goes through CopyFrom, so the clone receives every value that the same-type
			// branch copies.
			var retVal = new CFviGdiCircle();
			retVal.CopyFrom(this);
			return retVal;
		}

		/// <summary>
		/// Only the centre and radius are taken. Fill, arc angles and base figure values keep their
		/// current values.
		/// </summary>
		public virtual CFviGdiCircle CopyFrom(CFviCircle src)
		{
			X = src.X;
			Y = src.Y;
			Radius = src.Radius;
			return this;
		}

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			if (ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiCircle::CopyFrom");
			}
			CFviGdiCircle ope;
			CFviCircle circle;
			// A circle figure copies everything, including base values. A CFviCircle copies only
			// the centre and radius through the overload above. A braderio.HCD_CIRCLE_T is first
			// converted to CFviCircle and then copied the same way. Any other object goes to the
			// base figure's CopyFrom alone.
			if (GetType().IsInstanceOfType(@object))
			{
				base.CopyFrom(@object);
				ope = (CFviGdiCircle)@object;
				X = ope.X;
				Y = ope.Y;
				Radius = ope.Radius;
				var fillColor = ope.FillColor;
				FillColor = fillColor;
				FillEnable = ope.FillEnable;
				FillAlpha = ope.FillAlpha;
				var arcStAngle = ope.ArcStAngle;
				ArcStAngle = arcStAngle;
				var arcEdAngle = ope.ArcEdAngle;
				ArcEdAngle = arcEdAngle;
			}
			else
			{
				if (typeof(CFviCircle).IsInstanceOfType(@object))
				{
					CopyFrom((CFviCircle)@object);
				}
				else if (typeof(braderio.HCD_CIRCLE_T).IsInstanceOfType(@object))
				{
					circle = (CFviCircle)(braderio.HCD_CIRCLE_T)@object;
					CopyFrom(circle);
				}
				else
				{
					base.CopyFrom(@object);
				}
			}
			return this;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(CFviGdiCircle ope1, CFviGdiCircle ope2)
		{
			// Two nulls are equal. A non-null left operand defers to Equals, which returns false
			// for null.
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(CFviGdiCircle ope1, CFviGdiCircle ope2)
		{
			return !(ope1 == ope2);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// IsInstanceOfType is false for null, so null never matches. The argument must be this
			// object's type or derived from it.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				// Any exception raised while reading native values becomes a false result.
				var target = (CFviGdiCircle)@object;
				if (X != target.X)
				{
					return false;
				}
				if (Y != target.Y)
				{
					return false;
				}
				if (Radius != target.Radius)
				{
					return false;
				}
				var fillColor = target.FillColor;
				if (FillColor != fillColor)
				{
					return false;
				}
				if (FillEnable != target.FillEnable)
				{
					return false;
				}
				if (FillAlpha != target.FillAlpha)
				{
					return false;
				}
				var arcStAngle = target.ArcStAngle;
				if (ArcStAngle != arcStAngle)
				{
					return false;
				}
				var arcEdAngle = target.ArcEdAngle;
				if (ArcEdAngle != arcEdAngle)
				{
					return false;
				}
				// The base figure's values are compared only after every circle value matches.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Every circle returns 0, which keeps the hash consistent with Equals even while the
			// native values change. Hash-based collections then rely on Equals.
			return 0;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();

		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		public override int Play(IntPtr hdc, Double magnification)
		{
			// A CFviException from the base is rethrown with the same error code and this class's
			// location text. Other exception types pass through unchanged.
			int retVal;
			try
			{
				retVal = base.Play(hdc, magnification);
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiCircle::Play");
			}
			return retVal;
		}

		public override int Play(System.Drawing.Graphics graphics, Double magnification)
		{
			int retVal;
			try
			{
				retVal = base.Play(graphics, magnification);
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiCircle::Play");
			}
			return retVal;
		}

		public override CFviRectangle GetClipRect()
		{
			// The same rethrow pattern applies here and in CheckFocusMarkPosition below.
			CFviRectangle retVal;
			try
			{
				retVal = base.GetClipRect();
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiCircle::GetClipRect");
			}
			return retVal;
		}

		public override int CheckFocusMarkPosition(CFviPoint mouse, Double margin)
		{
			int retVal;
			try
			{
				retVal = base.CheckFocusMarkPosition(mouse, margin);
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiCircle::CheckFocusMarkPosition");
			}
			return retVal;
		}

		public override void ChangeCursor(object sender, System.Windows.Forms.MouseEventArgs e, int grip_position)
		{
			var parent = (System.Windows.Forms.Control)sender;
			// Masking with -49 clears the bits of value 16 and 32, and subtracting one maps the
			// remaining grip bits onto the case labels. The bits are left 1, top 2, right 4 and
			// bottom 8. For example, grip 6 (top plus right) becomes case 5 and gets the NESW
			// cursor. Grip 15 (all four) becomes case 14 and gets the move cursor.
			switch ((grip_position & -49) - 1)
			{
				case 0:
				case 3:
					parent.Cursor = System.Windows.Forms.Cursors.SizeWE;
					break;
				case 1:
				case 7:
					parent.Cursor = System.Windows.Forms.Cursors.SizeNS;
					break;
				case 2:
				case 11:
					parent.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
					break;
				// Combinations that are neither a single side, a corner nor all four sides, such
				// as left with right, keep the current cursor.
				case 4:
					break;
				case 5:
				case 8:
					parent.Cursor = System.Windows.Forms.Cursors.SizeNESW;
					break;
				case 6:
					break;
				case 9:
					break;
				case 10:
					break;
				case 12:
					break;
				case 13:
					break;
				case 14:
					parent.Cursor = System.Windows.Forms.Cursors.SizeAll;
					break;
			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			var i = mouse_info.GripPosition;
			// Grip 0 grabs nothing. A grip containing every bit of RectPosition.ALL moves the
			// whole circle instead of resizing it.
			if (i == 0)
			{
				return false;
			}
			RectPosition rectPosition = (RectPosition)i;
			if ((rectPosition & RectPosition.ALL) == RectPosition.ALL)
			{
				return MoveFigure(current, mouse_info, key_info);
			}
			// Both the pointer and the drag's start point are rotated back around the rotation
			// centre, Position plus Axis, so delta measures the drag along the unrotated box
			// edges.
			var origin = mouse_info.Position + mouse_info.Axis;
			var angle = mouse_info.Angle * (-1);
			var current2 = Math.Rotate(current, origin, angle);
			var position = Math.Rotate(mouse_info.Origin, origin, angle);
			var delta = current2 - position;
			// The edited box starts from GetClipRect's rectangle.
			var rect = GetClipRect();
			// Grip bits are decoded as left 1, top 2, right 4 and bottom 8, the same layout
			// ChangeCursor maps.
			var isLeft = ((int)rectPosition & 1) != 0;
			var isRight = (((int)rectPosition >> 2) & 1) != 0;
			var isTop = (((int)rectPosition >> 1) & 1) != 0;
			var isBottom = (((int)rectPosition >> 3) & 1) != 0;
			// Corner grips set both moved edges from the horizontal drag, delta.X, alone.
			if (isLeft && isTop)
			{
				rect.Left = delta.X + position.X;
				rect.Top = delta.X + position.Y;
			}
			else if (isLeft && isBottom)
			{
				rect.Left = delta.X + position.X;
				rect.Bottom = position.Y - delta.X;
			}
			else if (isRight && isTop)
			{
				rect.Right = delta.X + position.X;
				rect.Top = position.Y - delta.X;
			}
			else if (isRight && isBottom)
			{
				rect.Right = delta.X + position.X;
				rect.Bottom = delta.X + position.Y;
			}
			else if (isLeft)
			{
				// A side grip moves that edge and pulls the two perpendicular edges in by half the
				// same amount each. For example, a 0-to-100 box dragged from its left edge at x 0
				// to x 20 gets Left 20, Top 10 and Bottom 90. That gives a width of 80, a radius
				// of 40 and a centre of (60, 50).
				rect.Left = delta.X + position.X;
				var half = delta.X * 0.5;
				rect.Top += half;
				rect.Bottom = rect.Bottom - delta.X * 0.5;
			}
			else if (isRight)
			{
				rect.Right = delta.X + position.X;
				rect.Top -= delta.X * 0.5;
				var half = delta.X * 0.5;
				rect.Bottom += half;
			}
			else if (isTop)
			{
				// Top and bottom grips mirror this with delta.Y, moving Left and Right by half the
				// vertical drag.
				rect.Top = delta.Y + position.Y;
				var half = delta.Y * 0.5;
				rect.Left += half;
				rect.Right = rect.Right - delta.Y * 0.5;
			}
			else if (isBottom)
			{
				rect.Bottom = delta.Y + position.Y;
				rect.Left -= delta.Y * 0.5;
				var half = delta.Y * 0.5;
				rect.Right += half;
			}
			// A top or bottom grip sizes the radius from the height, and every grip involving left
			// or right sizes it from the width. The centre moves to the middle of the resized box.
			if (!isLeft && !isRight)
			{
				Radius = rect.Height * 0.5;
			}
			else
			{
				Radius = rect.Width * 0.5;
			}
			Center = new CFviPoint((rect.Left + rect.Right) * 0.5, (rect.Top + rect.Bottom) * 0.5);
			// Position is the centre, so resizing moves it. Axis is recomputed as origin minus the
			// new centre to keep the rotation centre fixed in absolute terms.
			if (angle.Degree != 0)
			{
				var position2 = Position;
				var axis = origin - position2;
				Axis = axis;
			}
			return true;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			return base.MoveFigure(current, mouse_info, key_info);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			return base.RotateFigure(current, mouse_info, key_info);
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.Position")]
		[System.ComponentModel.Category("Base Parameters")]
		public override CFviPoint Position
		{
			get
			{
				// The circle's position is its centre, so setting Position writes X and Y.
				return Center;
			}
			set
			{
				Center = value;
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.X")]
		[System.ComponentModel.Category("Parameters 1")]
		public virtual Double X
		{
			get
			{
				// X and Y are doubles at bytes 224 and 232 of the native body, and Radius follows
				// at 240.
				return *(Double*) (Body + 224);
			}
			set
			{
				*(Double*) (Body + 224) = value;
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.Y")]
		[System.ComponentModel.Category("Parameters 1")]
		public virtual Double Y
		{
			get
			{
				return *(Double*) (Body + 232);
			}
			set
			{
				*(Double*) (Body + 232) = value;
			}
		}

		[System.ComponentModel.Category("Parameters 1")]
		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.Center")]
		public virtual CFviPoint Center
		{
			get
			{
				// This reads a point at offset 208 whose coordinates, 16 and 24 bytes in, land on
				// bytes 224 and 232, the same storage X and Y use.
				var point = (CFvPoint*) (Body + 208);
				return new CFviPoint(*(Double*) ((byte*) point + 16), *(Double*) ((byte*) point + 24));
			}
			set
			{
				*(Double*) (Body + 224) = value.X;
				*(Double*) (Body + 232) = value.Y;
			}
		}

		[System.ComponentModel.Category("Parameters 1")]
		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.Radius")]
		public virtual Double Radius
		{
			get
			{
				return *(Double*) (Body + 240);
			}
			set
			{
				*(Double*) (Body + 240) = value;
			}
		}

		[System.ComponentModel.Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.FillEnable")]
		public virtual Boolean FillEnable
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return CFvGdiCircle_GetFillEnable((CFvGdiCircle*)Body);
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				CFvGdiCircle_SetFillEnable((CFvGdiCircle*)Body, value);
			}
		}

		[System.ComponentModel.Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.FillColor")]
		public virtual System.Drawing.Color FillColor
		{
			get
			{
				// The native colour holds red in the low byte, then green, then blue. Alpha is not
				// stored here and always reads as 255, while transparency is kept separately in
				// FillAlpha.
				uint fillColor = CFvGdiCircle_GetFillColor((CFvGdiCircle*)Body);
				return System.Drawing.Color.FromArgb(255, (byte)fillColor, (byte)(fillColor >> 8), (byte)(fillColor >> 16));
			}
			set
			{
				// Packs blue shifted by 16, green shifted by 8 and red in the low byte, dropping
				// alpha. For example, R 0x10, G 0x20 and B 0x30 become 0x302010.
				uint num = ((uint)value.B << 8 | value.G) << 8 | value.R;
				CFvGdiCircle_SetFillColor((CFvGdiCircle*)Body, num);
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.FillAlpha")]
		[System.ComponentModel.Category("Visualization")]
		public virtual Byte FillAlpha
		{
			get
			{
				return CFvGdiCircle_GetFillAlpha((CFvGdiCircle*)Body);
			}
			set
			{
				CFvGdiCircle_SetFillAlpha((CFvGdiCircle*)Body, value);
			}
		}

		[System.ComponentModel.Category("Parameters 2")]
		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.ArcStAngle")]
		public virtual CFviAngle ArcStAngle
		{
			get
			{
				// The native getter returns an angle whose degree value is read out, and the
				// setter passes degrees directly.
				var input = CFvGdiCircle_GetArcStAngle((CFvGdiCircle*)Body);
				return new CFviAngle(CFvAngle_GetDegree(input));
			}
			set
			{
				CFvGdiCircle_SetArcStAngle((CFvGdiCircle*)Body, value.Degree);
			}
		}

		[System.ComponentModel.Category("Parameters 2")]
		[CFviDescription("P:FVIL.GDI.CFviGdiCircle.ArcEdAngle")]
		public virtual CFviAngle ArcEdAngle
		{
			get
			{
				var input = CFvGdiCircle_GetArcEdAngle((CFvGdiCircle*)Body);
				return new CFviAngle(CFvAngle_GetDegree(input));
			}
			set
			{
				CFvGdiCircle_SetArcEdAngle((CFvGdiCircle*)Body, value.Degree);
			}
		}

		public static explicit operator CFviGdiCircle(CFviCircle src)
		{
			return new CFviGdiCircle(src);
		}

		public static explicit operator CFviCircle(CFviGdiCircle src)
		{
			// Only the centre and radius survive the conversion. Fill, arc and base figure values
			// are dropped.
			return src.ToCFviCircle();
		}

		public virtual CFviCircle ToCFviCircle()
		{
			CFviCircle retVal;
			var center = Center;
			retVal = new CFviCircle(center, Radius);
			return retVal;
		}

		internal CFvGdiCircle* _fvcl()
		{
			// Reinterprets Body as the native circle type for internal callers of native
			// functions.
			return (CFvGdiCircle*)Body;
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The finally block runs the base release even if _Destructor throws. The return
			// inside the try keeps base.Dispose from running a second time.
			if (disposing)
			{
				try
				{
					_Destructor();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}

	}
}
