/*
 * Wraps a native line-segment figure held behind the Body pointer, exposing its start and end
 * coordinates as doubles read and written at fixed byte offsets in that memory. Copying, equality,
 * binary serialization and conversion to and from CFviLineSegment all work through the four
 * coordinates SX, SY, EX and EY. Drawing, clipping and focus-mark hit testing are passed to the
 * base class, and any CFviException it throws is rethrown under this class's name. Mouse editing
 * uses grip positions: 1 drags the start point, 2 drags the end point, and negative values move
 * the whole figure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using FVIL.Data;
using braderio;
using FVCL;
using FVCL.Data;
using FVCL.GDI;
using Math = FVIL.Math;
using static System.ComponentModel.EditorBrowsableState;

namespace FVIL
{
	namespace GDI
	{
		[Serializable]
		public partial class CFviGdiLineSegment : CFviGdiFigure, IXmlSerializable
		{
			public const int DataID = 13;

			internal void _Constructor()
			{
			}

			[EditorBrowsable(Advanced)]
			public CFviGdiLineSegment(IntPtr body) : base(body)
			{
			}

			[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// Base entries are written first; the four coordinates follow as boxed doubles
				// under their property names.
				base.GetObjectData(info, context);
				object value;
				value = SX;
				info.AddValue("SX", value);
				value = SY;
				info.AddValue("SY", value);
				value = EX;
				info.AddValue("EX", value);
				value = EY;
				info.AddValue("EY", value);
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
			{
				// When disposing, the local cleanup runs before the base class releases its state.
				if (A_0)
				{
					try
					{
						_Finalize();
					}
					finally
					{
						// Running this in finally means the base dispose still happens if
						// _Finalize throws.
						base.Dispose(true);
					}
				}
				else
				{
					base.Dispose(false);
				}
			}

			private void _Finalize()
			{
			}

			public override object Clone()
			{
				// The clone's type accepts this instance, so CopyFrom takes the same-type branch
				// and copies base state as well as the coordinates.
				var clone = new CFviGdiLineSegment();
				clone.CopyFrom(this);
				return clone;
			}

			/// <summary>
			/// Copies only the four coordinates; base figure state such as colour or axis is left
			/// untouched. src is dereferenced without a null check.
			/// </summary>
			public virtual CFviGdiLineSegment CopyFrom(CFviLineSegment src)
			{
				SX = src.SX;
				SY = src.SY;
				EX = src.EX;
				EY = src.EY;
				return this;
			}

			public override object CopyFrom(object @object)
			{
				// Copying from itself is a no-op.
				if (ReferenceEquals(@object, this)) return this;
				if (ReferenceEquals(@object, null))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiLineSegment::CopyFrom");
				}
				// Only same-type sources (or subclasses) also copy base figure state; the
				// conversion branches below copy coordinates alone.
				if (GetType().IsInstanceOfType(@object))
				{
					base.CopyFrom(@object);
					var value = (CFviGdiLineSegment)@object;
					SX = value.SX;
					SY = value.SY;
					EX = value.EX;
					EY = value.EY;
				}
				else if (typeof(CFviLineSegment).IsInstanceOfType(@object))
				{
					CopyFrom((CFviLineSegment)@object);
				}
				else if (typeof(DSGMT_T).IsInstanceOfType(@object))
				{
					// DSGMT_T and SGMT_T are first cast to CFviLineSegment and then copied through
					// the coordinate-only overload.
					var value = (CFviLineSegment)(DSGMT_T)@object;
					CopyFrom(value);
				}
				else if (typeof(SGMT_T).IsInstanceOfType(@object))
				{
					var value = (CFviLineSegment)(SGMT_T)@object;
					CopyFrom(value);
				}
				else
				{
					// Any other type is left to the base class to accept or reject.
					base.CopyFrom(@object);
				}
				return this;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public static bool operator ==(CFviGdiLineSegment ope1, CFviGdiLineSegment ope2)
			{
				// Two null references compare equal; a null left operand with a non-null right
				// operand compares unequal without calling Equals.
				if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
				return ope1.Equals(ope2);
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public static bool operator !=(CFviGdiLineSegment ope1, CFviGdiLineSegment ope2)
			{
				// Defined as the exact negation of ==, so null handling is the same.
				return ope1 == ope2 ? false : true;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public override bool Equals(object @object)
			{
				// Rejects null and objects whose type is not this runtime type or a subclass of
				// it.
				if (!GetType().IsInstanceOfType(@object)) return false;
				bool r;
				try
				{
					var _object = (CFviGdiLineSegment)@object;
					if (SX != _object.SX) return false;
					if (SY != _object.SY) return false;
					if (EX != _object.EX) return false;
					if (EY != _object.EY) return false;
					// Coordinates are compared first as exact double equality; base state is
					// compared only when all four match.
					r = base.Equals(@object);
					return r;
				}
				catch (Exception)
				{
				}
				// Any exception during the comparison is swallowed and reported as not equal.
				return false;
			}

			public override int GetHashCode()
			{
				// A constant hash keeps hash codes consistent with Equals whatever the coordinates
				// are.
				return 0;
			}

			[EditorBrowsable(Advanced)]
			public override void SaveToBody()
			{
				base.SaveToBody();
			}

			[EditorBrowsable(Advanced)]
			public override void LoadFromBody()
			{
				base.LoadFromBody();
			}

			public override int Play(IntPtr hdc, double magnification)
			{
				int r;
				try
				{
					r = base.Play(hdc, magnification);
				}
				catch (CFviException ex)
				{
					// Only the error code is carried over; the location string is replaced with
					// this class's method name.
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiLineSegment::Play");
				}
				return r;
			}

			public override int Play(Graphics graphics, double magnification)
			{
				int r;
				try
				{
					r = base.Play(graphics, magnification);
				}
				catch (CFviException ex)
				{
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiLineSegment::Play");
				}
				return r;
			}

			public override CFviRectangle GetClipRect()
			{
				CFviRectangle r;
				try
				{
					r = base.GetClipRect();
				}
				catch (CFviException ex)
				{
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiLineSegment::GetClipRect");
				}
				return r;
			}

			public override int CheckFocusMarkPosition(CFviPoint mouse, double margin)
			{
				int r;
				try
				{
					r = base.CheckFocusMarkPosition(mouse, margin);
				}
				catch (CFviException ex)
				{
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiLineSegment::CheckFocusMarkPosition");
				}
				return r;
			}

			public override void ChangeCursor(object sender, MouseEventArgs e, int grip_position)
			{
				var control = (Control)sender;
				// Grip position 0 means the pointer is not on a grip, and the cursor is left
				// unchanged.
				if (grip_position != 0)
				{
					control.Cursor = Cursors.SizeAll;
				}
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
			{
				// Grip 0 changes nothing and returns false; a negative grip moves the whole figure
				// instead of editing an endpoint.
				int value = mouse_info.GripPosition;
				if (value == 0) return false;
				else if (value < 0)
				{
					return MoveFigure(current, mouse_info, key_info);
				}
				else
				{
					CFviPoint tmp_0;
					// The rotation center is the absolute point Position + Axis.
					var center = mouse_info.Position + mouse_info.Axis;
					// Rotating the pointer by the negated figure angle maps it back into the
					// figure's unrotated frame before it is stored as an endpoint.
					var da = mouse_info.Angle * (-1);
					value = mouse_info.GripPosition;
					if (value == 1)
					{
						tmp_0 = Math.Rotate(current, center, da);
						St = tmp_0;
					}
					else if (value == 2)
					{
						tmp_0 = Math.Rotate(current, center, da);
						Ed = tmp_0;
					}
					// Because Position is St, moving the start point would shift the rotation
					// center; recomputing Axis keeps it fixed. Example: center (10,10) with St now
					// at (4,2) gives Axis (6,8).
					if (da.Degree != 0)
					{
						var pos = Position;
						var new_axis = center - pos;
						Axis = new_axis;
					}
					// Grips other than 1 and 2 still return true although no endpoint is changed.
					return true;
				}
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

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(Position))]
			[Category("Base Parameters")]
			public override CFviPoint Position
			{
				get
				{
					// The figure's position is its start point, so editing St also moves Position.
					return St;
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(SX))]
			[Category("Parameters 2")]
			public unsafe virtual double SX
			{
				get
				{
					unsafe
					{
						var body = Body;
						// SX is the double at byte offset 224 of the native body; SY, EX and EY
						// sit at 232, 256 and 264.
						return *(double*)((byte*)body.ToPointer() + 224);
					}
				}
				set
				{
					unsafe
					{
						var body = Body;
						*(double*)((byte*)body.ToPointer() + 224) = value;
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(SY))]
			[Category("Parameters 2")]
			public unsafe virtual double SY
			{
				get
				{
					unsafe
					{
						var body = Body;
						return *(double*)((byte*)body.ToPointer() + 232);
					}
				}
				set
				{
					unsafe
					{
						var body = Body;
						*(double*)((byte*)body.ToPointer() + 232) = value;
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(EX))]
			[Category("Parameters 2")]
			public unsafe virtual double EX
			{
				get
				{
					unsafe
					{
						var body = Body;
						return *(double*)((byte*)body.ToPointer() + 256);
					}
				}
				set
				{
					unsafe
					{
						var body = Body;
						*(double*)((byte*)body.ToPointer() + 256) = value;
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(EY))]
			[Category("Parameters 2")]
			public unsafe virtual double EY
			{
				get
				{
					unsafe
					{
						var body = Body;
						return *(double*)((byte*)body.ToPointer() + 264);
					}
				}
				set
				{
					unsafe
					{
						var body = Body;
						*(double*)((byte*)body.ToPointer() + 264) = value;
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(St))]
			[Category("Parameters 1")]
			public unsafe virtual CFviPoint St
			{
				get
				{
					unsafe
					{
						var body = Body;
						// The start point's X and Y are at offsets 16 and 24 of the point located
						// at 208, which is bytes 224 and 232, the same memory as SX and SY.
						var fvcl = (CFvPoint*)((byte*)body.ToPointer() + 208);
						return new CFviPoint(*(double*)((byte*)fvcl + 16), *(double*)((byte*)fvcl + 24));
					}
				}
				set
				{
					unsafe
					{
						// The setter writes the same offsets as SX and SY, so St and SX/SY are two
						// views of one value.
						var body = Body;
						*(double*)((byte*)body.ToPointer() + 224) = value.X;
						body = Body;
						*(double*)((byte*)body.ToPointer() + 232) = value.Y;
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(Ed))]
			[Category("Parameters 1")]
			public unsafe virtual CFviPoint Ed
			{
				get
				{
					unsafe
					{
						var body = Body;
						// 240 + 16 = 256 and 240 + 24 = 264, matching EX and EY.
						var fvcl = (CFvPoint*)((byte*)body.ToPointer() + 240);
						return new CFviPoint(*(double*)((byte*)fvcl + 16), *(double*)((byte*)fvcl + 24));
					}
				}
				set
				{
					unsafe
					{
						var body = Body;
						*(double*)((byte*)body.ToPointer() + 256) = value.X;
						body = Body;
						*(double*)((byte*)body.ToPointer() + 264) = value.Y;
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(Width))]
			[Category("Parameters 3")]
			public unsafe virtual double Width
			{
				get
				{
					unsafe
					{
						var body = Body;
						// Width and Height are computed on the native side and have no setters.
						return Module1.GetWidth((CFvGdiLineSegment*)body.ToPointer());
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiLineSegment) + "." + nameof(Height))]
			[Category("Parameters 3")]
			public unsafe virtual double Height
			{
				get
				{
					unsafe
					{
						var body = Body;
						return Module1.GetHeight((CFvGdiLineSegment*)body.ToPointer());
					}
				}
			}

			/// <summary>
			/// Conversion from CFviLineSegment goes through a constructor taking that type.
			/// </summary>
			public static explicit operator CFviGdiLineSegment(CFviLineSegment src) => new CFviGdiLineSegment(src);
			public static explicit operator CFviLineSegment(CFviGdiLineSegment src) => src.ToCFviLineSegment();

			public virtual CFviLineSegment ToCFviLineSegment()
			{
				// Only the endpoints are carried over; figure state such as axis or colour is not.
				return new CFviLineSegment(St, Ed);
			}

			internal unsafe CFvGdiLineSegment* _fvcl()
			{
				unsafe
				{
					var body = Body;
					// Returns the raw native pointer, valid only while Body is.
					return (CFvGdiLineSegment*)body.ToPointer();
				}
			}
		}
	}
}
