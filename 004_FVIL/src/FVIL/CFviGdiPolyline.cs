/*
 * Wraps a native polyline figure behind the Body pointer; its point count, closed flag and fill
 * settings are all read and written through Module1 calls on that pointer. Points are filled in by
 * Resize followed by indexed writes, whether the source is another polyline, a CFviPolyline,
 * points read from XML, or an enumerable that one of several Module1 converters accepts. The same
 * fields drive equality, binary serialization with one Points entry per vertex, and XML output as
 * an Item element holding each point. Mouse editing maps grip positions to vertex indices, with
 * opposite sign conventions for closed and open polylines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using FVIL.Data;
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
		public partial class CFviGdiPolyline : CFviGdiFigure, ISerializable, IXmlSerializable, IEnumerable<CFviPoint>
		{
			public const int DataID = 17;

			/// <summary>
			/// Returns the raw native pointer, valid only while Body is.
			/// </summary>
			internal unsafe CFvGdiPolyline* _fvcl()
			{
				unsafe
				{
					var body = Body;
					return (CFvGdiPolyline*)body.ToPointer();
				}
			}

			internal void _Constructor()
			{
			}

			[EditorBrowsable(Advanced)]
			public CFviGdiPolyline(IntPtr body) : base(body)
			{
			}

			[return: MarshalAs(UnmanagedType.U1)]
			protected override bool _ReadElement(XmlReader reader)
			{
				// Base elements are read first; this override handles only an Item element at the
				// reader's current position and returns true in every case.
				base._ReadElement(reader);
				if (reader.Name == "Item")
				{
					// An empty Item element is consumed and the points are cleared.
					if (reader.IsEmptyElement)
					{
						// An empty element is written by WriteXml for a polyline with no points.
						reader.ReadStartElement(reader.Name);
						Clear();
					}
					else
					{
						reader.ReadStartElement(reader.Name);
						var buffer = new List<CFviPoint>();
						if (reader.NodeType != XmlNodeType.EndElement)
						{
							// Each DeserializePoint call is expected to advance the reader; the
							// loop stops at the closing Item tag.
							do
							{
								CFviPoint it = Module1.DeserializePoint(reader);
								buffer.Add(it);
							} while (reader.NodeType != XmlNodeType.EndElement);
						}
						// A List<CFviPoint> is not a CFviGdiPolyline, so this goes through the
						// IEnumerable branch of CopyFrom(object), which resizes to the list's
						// length before copying.
						CopyFrom(buffer);
						buffer.Clear();
						// Consumes the closing Item tag so the next element starts cleanly.
						reader.ReadEndElement();
					}
				}
				return true;
			}

			[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// After the base entries come Close, FillColor, FillEnable, FillAlpha and Count,
				// then one entry per vertex.
				base.GetObjectData(info, context);
				object value;
				string name;
				value = Close;
				info.AddValue("Close", value);
				Color fillColor;
				fillColor = FillColor;
				info.AddValue("FillColor", fillColor);
				value = FillEnable;
				info.AddValue("FillEnable", value);
				value = FillAlpha;
				info.AddValue("FillAlpha", value);
				value = Count;
				info.AddValue("Count", value);
				int ee = 0;
				if (ee < Count)
				{
					do
					{
						value = this[ee];
						// Vertex names are indexed from zero: a three-point polyline writes
						// Points0, Points1 and Points2.
						name = $"Points{ee}";
						info.AddValue(name, value);
						ee += 1;
					} while (ee < Count);
				}
			}

			public override void WriteXml(XmlWriter writer)
			{
				base.WriteXml(writer);
				// With no points, no content is written, so XmlWriter closes this as an empty
				// element, which is the case _ReadElement handles by clearing.
				writer.WriteStartElement("Item");
				IEnumerator<CFviPoint> aa = ((IEnumerable<CFviPoint>)this).GetEnumerator();
				try
				{
					while (aa.MoveNext())
					{
						var it = aa.Current;
						CFviPoint value = it;
						Module1.Serialize(writer, value, null, null);
					}
				}
				finally
				{
					// The enumerator is disposed even if serializing a point throws.
					if (aa != null) aa.Dispose();
				}
				writer.WriteEndElement();
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
			{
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
				// Points are cleared only while a native body exists; Clear dereferences Body.
				if (Body != IntPtr.Zero)
				{
					Clear();
				}
			}

			public override object Clone()
			{
				// The clone's type accepts this instance, so CopyFrom takes the same-type branch
				// and copies points, Close, fill settings and base state.
				var clone = new CFviGdiPolyline();
				clone.CopyFrom(this);
				return clone;
			}

			public virtual CFviGdiPolyline CopyFrom(CFviPolyline src)
			{
				// A null source is rejected with INVALID_PARAMETER before anything is resized.
				if (ReferenceEquals(src, null))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPolyline::CopyFrom");
				}
				// Resize throws FAILED_TO_ALLOCATE if the native side cannot grow; nothing has
				// been copied yet at that point.
				Resize(src.Count);
				int ee = 0;
				if (ee < Count)
				{
					do
					{
						var fvcl = src[ee];
						this[ee] = fvcl;
						ee += 1;
					} while (ee < Count);
				}
				// Only the points and Close are copied; fill settings and base figure state keep
				// their current values.
				Close = src.Close;
				return this;
			}

			public override object CopyFrom(object @object)
			{
				bool tr;
				tr = true;
				if (ReferenceEquals(@object, this)) return this;
				if (ReferenceEquals(@object, null))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPolyline::CopyFrom");
				}
				CFviGdiPolyline _object;
				int cc;
				// Same-type sources also carry fill colour, enable flag and alpha, which the other
				// branches do not set.
				if (GetType().IsInstanceOfType(@object) == tr)
				{
					base.CopyFrom(@object);
					_object = (CFviGdiPolyline)@object;
					Resize(_object.Count);
					Color ee;
					int ff = 0;
					if (ff < Count)
					{
						do
						{
							var temp = _object[ff];
							this[ff] = temp;
							ff += 1;
						} while (ff < Count);
					}
					Close = _object.Close;
					ee = _object.FillColor;
					FillColor = ee;
					FillEnable = _object.FillEnable;
					FillAlpha = _object.FillAlpha;
				}
				else if (typeof(IEnumerable).IsInstanceOfType(@object))
				{
					// Items are counted and the polyline is resized before any converter runs, so
					// the new size stays even if no converter matches.
					cc = Module1.CountItems((IEnumerable)@object);
					Resize(cc);
					// Converters are tried in order and the first that returns true wins; when
					// none accepts the element type, the base class decides.
					if (!(Module1.CopyFviPointToGdiPolyline(@object, this) ||
					      Module1.CopyDPntToGdiPolyline(@object, this) ||
					      Module1.CopyPntToGdiPolyline(@object, this) ||
					      Module1.CopyPointToGdiPolyline(@object, this) ||
					      Module1.CopyPointFToGdiPolyline(@object, this) ||
					      Module1.CopyEdgeDataToGdiPolyline(@object, this)))
					{
						base.CopyFrom(@object);
					}
				}
				else
				{
					base.CopyFrom(@object);
				}
				return this;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public static bool operator ==(CFviGdiPolyline ope1, CFviGdiPolyline ope2)
			{
				// Two null references compare equal; a null left operand with a non-null right
				// operand compares unequal without calling Equals.
				if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
				return ope1.Equals(ope2);
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public static bool operator !=(CFviGdiPolyline ope1, CFviGdiPolyline ope2)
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
				byte r;
				try
				{
					var _object = (CFviGdiPolyline)@object;
					// A count mismatch is checked first so the point loop never indexes past the
					// shorter polyline.
					if (Count != _object.Count)
					{
						r = 0x00;
						return r != 0x00;
					}
					var cc = 0;
					while (cc < _object.Count)
					{
						var dd = _object[cc];
						if (this[cc] != dd)
						{
							r = 0x00;
							return r != 0x00;
						}
						cc += 1;
					}
					// After the points, Close and the three fill settings must match before base
					// state is compared.
					if (Close != _object.Close)
					{
						r = 0x00;
						return r != 0x00;
					}
					var ee = _object.FillColor;
					if (FillColor != ee)
					{
						r = 0x00;
						return r != 0x00;
					}
					if (FillEnable != _object.FillEnable)
					{
						r = 0x00;
						return r != 0x00;
					}
					if (FillAlpha != _object.FillAlpha)
					{
						r = 0x00;
						return r != 0x00;
					}
					r = (byte)(base.Equals(@object) ? 0x01 : 0x00);
					return r != 0x00;
				}
				catch (Exception)
				{
				}
				return false;
			}

			public override int GetHashCode()
			{
				// A constant hash keeps hash codes consistent with Equals whatever the points are.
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
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiPolyline::Play");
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
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiPolyline::Play");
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
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiPolyline::GetClipRect");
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
					throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiPolyline::CheckFocusMarkPosition");
				}
				return r;
			}

			public override void ChangeCursor(object sender, MouseEventArgs e, int grip_position)
			{
				var control = (Control)sender;
				// Unlike the line segment, the cursor becomes SizeAll for every grip position,
				// including 0.
				control.Cursor = Cursors.SizeAll;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
			{
				// Grip 0 changes nothing and returns false.
				if (mouse_info.GripPosition == 0) return false;
				int value;
				// The pointer is rotated back by the figure angle around Position + Axis, giving
				// the vertex position in the figure's unrotated frame.
				var center = mouse_info.Position + mouse_info.Axis;
				var da = mouse_info.Angle * (-1);
				CFviPoint tmp_0 = Math.Rotate(current, center, da);
				if (Close)
				{
					value = mouse_info.GripPosition;
					// For a closed polyline, positive grips move the whole figure and negative
					// grips select vertices.
					if (value > 0)
					{
						return MoveFigure(current, mouse_info, key_info);
					}
					else if (0 >= -value ||
					         -value > Count)
					{
					}
					else
					{
						// Grip -k edits vertex k-1; for example, grip -3 writes index 2. Grips
						// below -Count fall through and return false.
						this[-1 - value] = tmp_0;
						// Recomputing Axis keeps the absolute rotation center fixed when editing
						// shifts Position.
						if (da.Degree != 0)
						{
							var pos = Position;
							var new_axis = center - pos;
							Axis = new_axis;
						}
						return true;
					}
				}
				else
				{
					value = mouse_info.GripPosition;
					// For an open polyline the convention is reversed: negative grips move the
					// figure and grip k edits vertex k-1.
					if (value < 0)
					{
						return MoveFigure(current, mouse_info, key_info);
					}
					else if (0 < value &&
					         value <= Count)
					{
						this[value - 1] = tmp_0;
						if (da.Degree != 0)
						{
							var pos = Position;
							var new_axis = center - pos;
							Axis = new_axis;
						}
						return true;
					}
				}
				// Reached for out-of-range vertex grips, which edit nothing.
				return false;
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

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiPolyline) + "." + nameof(Count))]
			[XmlIgnore]
			[Category("Parameter")]
			public unsafe virtual int Count
			{
				get
				{
					unsafe
					{
						var body = Body;
						// Count is kept on the native side; Resize is the only way to change it.
						return Module1.GetCount((CFvGdiPolyline*)body.ToPointer());
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiPolyline) + "." + nameof(Close))]
			[Category("Parameter")]
			public unsafe virtual bool Close
			{
				[return: MarshalAs(UnmanagedType.U1)]
				get
				{
					unsafe
					{
						var body = Body;
						return Module1.GetClose((CFvGdiPolyline*)body.ToPointer());
					}
				}
				[param: MarshalAs(UnmanagedType.U1)]
				set
				{
					unsafe
					{
						var body = Body;
						Module1.SetClose((CFvGdiPolyline*)body.ToPointer(), value);
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiPolyline) + "." + nameof(FillEnable))]
			[Category("Visualization")]
			public unsafe virtual bool FillEnable
			{
				[return: MarshalAs(UnmanagedType.U1)]
				get
				{
					unsafe
					{
						var body = Body;
						return Module1.GetFillEnable((CFvGdiPolyline*)body.ToPointer());
					}
				}
				[param: MarshalAs(UnmanagedType.U1)]
				set
				{
					unsafe
					{
						var body = Body;
						Module1.SetFillEnable((CFvGdiPolyline*)body.ToPointer(), value);
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiPolyline) + "." + nameof(FillColor))]
			[Category("Visualization")]
			public unsafe virtual Color FillColor
			{
				get
				{
					unsafe
					{
						var body = Body;
						uint gg = Module1.GetFillColor((CFvGdiPolyline*)body.ToPointer());
						// The native colour holds red in the low byte, then green, then blue; the
						// returned Color always has alpha 255, since transparency is held
						// separately in FillAlpha.
						return Color.FromArgb(255, (byte)gg, (byte)(gg >> 8), (byte)(gg >> 16));
					}
				}
				set
				{
					unsafe
					{
						var body = Body;
						// Packs as 0x00BBGGRR; for example, R=0x12, G=0x34, B=0x56 gives 0x5600,
						// then 0x563400, then 0x563412. The alpha of value is discarded.
						var ll = ((uint)value.B << 8);
						var kk = (value.G | ll) << 8;
						Module1.SetFillColor((CFvGdiPolyline*)body.ToPointer(), value.R | kk);
					}
				}
			}

			[CFviDescription("P:" + nameof(FVIL) + "." + nameof(GDI) + "." + nameof(CFviGdiPolyline) + "." + nameof(FillAlpha))]
			[Category("Visualization")]
			public unsafe virtual byte FillAlpha
			{
				get
				{
					unsafe
					{
						var body = Body;
						return Module1.GetFillAlpha((CFvGdiPolyline*)body.ToPointer());
					}
				}
				set
				{
					unsafe
					{
						var body = Body;
						Module1.SetFillAlpha((CFvGdiPolyline*)body.ToPointer(), value);
					}
				}
			}

			public virtual void Resize(int size)
			{
				unsafe
				{
					var body = Body;
					// The native resize reports failure as false, which is surfaced as
					// FAILED_TO_ALLOCATE.
					if (!Module1.ResizePolyline((CFvGdiPolyline*)body.ToPointer(), size))
					{
						throw new CFviException(FVIL.ErrorCode.FAILED_TO_ALLOCATE, "FVIL::GDI::CFviGdiPolyline::Resize");
					}
				}
			}

			public virtual void Clear()
			{
				unsafe
				{
					var body = Body;
					// Unlike Resize, a failed shrink to zero is not reported.
					Module1.ResizePolyline((CFvGdiPolyline*)body.ToPointer(), 0);
				}
			}

			public virtual IEnumerator GetEnumerator()
			{
				// The enumerator is given the count at creation time.
				return new CFviGdiPolylineEnumerator(this, Count);
			}

			public virtual IEnumerator<CFviPoint> GetEnumeratorExplicit()
			{
				return new CFviGdiPolylineEnumerator(this, Count);
			}

			/// <summary>
			/// The generic interface is implemented explicitly so the public GetEnumerator can
			/// return the non-generic IEnumerator.
			/// </summary>
			IEnumerator<CFviPoint> IEnumerable<CFviPoint>.GetEnumerator() => GetEnumeratorExplicit();

			public virtual CFviPoint[] ToArray()
			{
				// The array is sized from Count before copying; an empty polyline yields an empty
				// array.
				var r = new CFviPoint[Count];
				int cnt = 0;
				if (cnt < Count)
				{
					do
					{
						var fvcl = this[cnt];
						ref var it = ref r[cnt];
						it = fvcl;
						cnt += 1;
					} while (cnt < Count);
				}
				return r;
			}

			public virtual List<CFviPoint> ToList()
			{
				// The list is preallocated to Count, so no resizing happens while points are
				// added.
				var r = new List<CFviPoint>(Count);
				int cnt = 0;
				if (cnt < Count)
				{
					do
					{
						var fvcl = this[cnt];
						r.Add(fvcl);
						cnt += 1;
					} while (cnt < Count);
				}
				return r;
			}

			public static explicit operator CFviGdiPolyline(CFviPolyline src) => new CFviGdiPolyline(src);
			public static explicit operator CFviPolyline(CFviGdiPolyline src) => src.ToCFviPolyline();

			/// <summary>
			/// Copies points and Close only; fill settings and figure state have no counterpart in
			/// the result.
			/// </summary>
			public virtual CFviPolyline ToCFviPolyline()
			{
				var r = new CFviPolyline();
				r.Resize(Count);
				int cnt = 0;
				if (cnt < Count)
				{
					do
					{
						var fvcl = this[cnt];
						r[cnt] = fvcl;
						cnt += 1;
					} while (cnt < Count);
				}
				r.Close = Close;
				return r;
			}
		}
	}
}
