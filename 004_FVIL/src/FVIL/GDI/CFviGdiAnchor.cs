/*
 * Wraps a native anchor figure, a start point and an end point drawn with a style and marker size,
 * whose values live in unmanaged memory reached through the Body pointer. The coordinate
 * properties read and write doubles at fixed byte offsets in that memory, while Style and Size go
 * through native getter and setter functions. CopyFrom, Equals and GetObjectData all handle the
 * same six values, SX, SY, EX, EY, Style and Size, together with the base figure's own values.
 * Mouse editing enters through ModifyFigure, which either moves the whole figure or drags one
 * endpoint in the figure's unrotated frame.
 */
using System;
using System.Runtime.InteropServices;
using FVCL.Data;
using FVCL.GDI;
using FVIL.Data;
using System.Windows.Forms;

namespace FVIL.GDI
{
	[Serializable()]
	public unsafe partial class CFviGdiAnchor : CFviGdiFigure, System.Xml.Serialization.IXmlSerializable
	{

		public const Int32 DataID = 1;

		internal void _Constructor()
		{
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviGdiAnchor(IntPtr body)
			: base(body)
		{
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The base figure's values are added first, then the anchor's six values under the
			// names shown.
			base.GetObjectData(info, context);
			info.AddValue("SX", SX);
			info.AddValue("SY", SY);
			info.AddValue("EX", EX);
			info.AddValue("EY", EY);
			info.AddValue("Style", Style);
			info.AddValue("Size", Size);
		}

		private void _Destructor()
		{
		}

		public override object Clone()
		{
			// Clone goes through CopyFrom, so any value that CopyFrom handles is cloned as well.
			var retVal = new CFviGdiAnchor();
			retVal.CopyFrom(this);
			return retVal;
		}

		public override object CopyFrom(object @object)
		{
			// Copying onto itself returns at once, skipping a pointless read and write of the same
			// native memory.
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			if (ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiAnchor::CopyFrom");
			}
			// The base values are copied before the cast, so a source that is not an anchor throws
			// InvalidCastException after the base part has already been overwritten.
			base.CopyFrom(@object);
			var ope = (CFviGdiAnchor)@object;
			SX = ope.SX;
			SY = ope.SY;
			EX = ope.EX;
			EY = ope.EY;
			Style = ope.Style;
			var size = ope.Size;
			Size = size;
			return this;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(CFviGdiAnchor ope1, CFviGdiAnchor ope2)
		{
			// Two nulls are equal, and a null left operand against a non-null right one is
			// unequal. A non-null left operand defers to Equals, which returns false for null.
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);

		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(CFviGdiAnchor ope1, CFviGdiAnchor ope2)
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
			// Any exception raised while reading native values becomes a false result instead of
			// escaping.
			try
			{
				var target = (CFviGdiAnchor)@object;
				if (SX != target.SX)
				{
					return false;
				}
				if (SY != target.SY)
				{
					return false;
				}
				if (EX != target.EX)
				{
					return false;
				}
				if (EY != target.EY)
				{
					return false;
				}
				if (Style != target.Style)
				{
					return false;
				}
				var size = target.Size;
				if (Size != size)
				{
					return false;
				}
				// The base figure's values are compared only after every anchor value matches.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Every anchor returns 0, which keeps the hash consistent with Equals even while the
			// native values change. Hash-based collections then rely on Equals for every lookup.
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
			int retVal;
			// A CFviException from the base is rethrown with the same error code and this class's
			// location text, keeping only the code. Other exception types pass through unchanged.
			try
			{
				retVal = base.Play(hdc, magnification);
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiAnchor::Play");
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
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiAnchor::Play");
			}
			return retVal;
		}

		public override CFviRectangle GetClipRect()
		{
			CFviRectangle retVal;
			try
			{
				retVal = base.GetClipRect();
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiAnchor::GetClipRect");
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
				throw new CFviException(e.ErrorCode, "FVIL::GDI::CFviGdiAnchor::CheckFocusMarkPosition");
			}
			return retVal;
		}

		public override void ChangeCursor(object sender, System.Windows.Forms.MouseEventArgs e, int grip_position)
		{
			var parent = (System.Windows.Forms.Control)sender;
			// Any non-zero grip shows the four-way move cursor. Grip 0 leaves the cursor as it is.
			if (grip_position != 0)
			{
				parent.Cursor = System.Windows.Forms.Cursors.SizeAll;
			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			var i = mouse_info.GripPosition;
			// Grip 0 means nothing was grabbed, so no change is made. A negative grip moves the
			// figure as a whole.
			if (i == 0)
			{
				return false;
			}
			if (i < 0)
			{
				return MoveFigure(current, mouse_info, key_info);
			}
			// The pointer is rotated back by the figure's angle around the rotation centre,
			// Position plus Axis, so the endpoint is written in the unrotated frame.
			var origin = mouse_info.Position + mouse_info.Axis;
			var angle = mouse_info.Angle * (-1);
			var current2 = Math.Rotate(current, origin, angle);
			i = mouse_info.GripPosition;
			// Grip 1 drags the start point and grip 2 the end point. Any other positive grip
			// changes no point but still returns true.
			switch (i)
			{
				case 1:
					St = current2;
					break;
				case 2:
					Ed = current2;
					break;
			}
			// Position is the start point, so moving St shifts it. Recomputing Axis as origin
			// minus the new Position keeps the rotation centre at the same absolute point. For
			// example, origin (50, 50) with a new start of (10, 20) gives an Axis of (40, 30).
			if (angle.Degree != 0)
			{
				var position = Position;
				var axis = origin - position;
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

		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.Position")]
		[System.ComponentModel.Category("Base Parameters")]
		public override CFviPoint Position
		{
			get
			{
				// The anchor's position is its start point, and it has no setter here.
				return St;
			}
		}

		[System.ComponentModel.Category("Parameters 2")]
		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.SX")]
		public virtual Double SX
		{
			get
			{
				// SX is a double at byte 224 of the native body, the same storage that St uses.
				return *(Double*) (Body + 224);
			}
			set
			{
				*(Double*) (Body + 224) = value;
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.SY")]
		[System.ComponentModel.Category("Parameters 2")]
		public virtual Double SY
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

		[System.ComponentModel.Category("Parameters 2")]
		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.EX")]
		public virtual Double EX
		{
			get
			{
				return *(Double*) (Body + 256);
			}
			set
			{
				*(Double*) (Body + 256) = value;
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.EY")]
		[System.ComponentModel.Category("Parameters 2")]
		public virtual Double EY
		{
			get
			{
				return *(Double*) (Body + 264);
			}
			set
			{
				*(Double*) (Body + 264) = value;
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.St")]
		[System.ComponentModel.Category("Parameters 1")]
		public virtual CFviPoint St
		{
			get
			{
				// This reads a point at offset 208 whose X and Y sit 16 and 24 bytes in, at bytes
				// 224 and 232. These are the bytes of SX and SY, which the setter writes directly.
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
		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.Ed")]
		public virtual CFviPoint Ed
		{
			get
			{
				// Likewise 240 + 16 = 256 and 240 + 24 = 264, which are the bytes of EX and EY.
				var point = (CFvPoint*) (Body + 240);
				return new CFviPoint(*(Double*) ((byte*) point + 16), *(Double*) ((byte*) point + 24));
			}
			set
			{
				*(Double*) (Body + 256) = value.X;
				*(Double*) (Body + 264) = value.Y;
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.Style")]
		[System.ComponentModel.Category("Visualization")]
		public virtual FigureStyle Style
		{
			get
			{
				return (FigureStyle)CFvGdiAnchor_GetStyle((CFvGdiAnchor*)Body);
			}
			set
			{
				// The native setter reports rejection by returning false, and that becomes an
				// INVALID_PARAMETER exception.
				if (CFvGdiAnchor_SetStyle((CFvGdiAnchor*)Body, (int)value) == false)
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiAnchor::Style::set");
				}
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiAnchor.Size")]
		[System.ComponentModel.Category("Visualization")]
		public virtual System.Drawing.Size Size
		{
			get
			{
				return CFvGdiAnchor_GetSize((CFvGdiAnchor*)Body);
			}
			set
			{
				// Width and height are passed separately, and a false return becomes an
				// INVALID_PARAMETER exception.
				if (CFvGdiAnchor_SetSize((CFvGdiAnchor*)Body, value.Width, value.Height) == false)
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiAnchor::Size::set");
				}
			}
		}

		internal CFvGdiAnchor* _fvcl()
		{
			// Reinterprets Body as the native anchor type for internal callers of native
			// functions.
			return (CFvGdiAnchor*)Body;
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The finally block runs the base release even if _Destructor throws. The return
			// inside the try keeps base.Dispose from running a second time at the end.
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
