/*
 * Wraps a native GDI figure held in Body as a managed figure that can be serialized, cloned and
 * dragged. Scalar settings such as Axis, Angle, Enable, Select, BkMode, BkColor and AxisVisible
 * are read and written straight on the native object through Module1 calls. The pen, brush and
 * focus mark are wrapped once at construction and kept in fields, and their setters copy into
 * those wrappers. Equals and CopyFrom work on one fixed list of settings, while binary and XML
 * serialization each build their own list. The mouse handlers move or rotate the figure from the
 * state that MouseInfo captured when the drag began.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using FVCL.GDI;
using FVIL.Data;

namespace FVIL.GDI
{
	[Serializable]
	public abstract partial class CFviGdiFigure : CFviObject, ICloneable, IFviCopyable, IXmlSerializable, IFviFigureHandling
	{
		/// <summary>
		/// Wrapper over the figure's own native pen, created in _Constructor; the Pen setter copies
		/// into it, so callers always get this same instance back.
		/// </summary>
		protected CFviGdiPen m_Pen;

		/// <summary>
		/// Wrapper over the figure's own native brush, created in _Constructor and reused for the
		/// object's lifetime in the same way as m_Pen.
		/// </summary>
		protected CFviGdiBrush m_Brush;

		/// <summary>
		/// Wrapper over the figure's native focus-mark parameters, created in _Constructor and
		/// reused in the same way as m_Pen.
		/// </summary>
		protected CFviFocusMarkParam m_FocusMarkParam;

		public abstract object Clone();

		[Category("Base Parameters")]
		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.Position")]
		public virtual CFviPoint Position
		{
			get { return FVCL.GDI.FigurePainter.GetPosition(this); }
			// Assigning moves the figure by the difference between the new and current position.
			// For example, current (10,5) and value (12,9) translate it by (2,4).
			set { FVCL.GDI.FigurePainter.Translate(this, value - Position); }
		}

		/// <summary>
		/// Builds the pen, brush and focus-mark wrappers from sub-objects of the native figure and
		/// flags each with DenyDisposeBody. It must run after Body is set, so the constructor calls
		/// it right after the base constructor.
		/// </summary>
		internal unsafe void _Constructor()
		{
			CFviFocusMarkParam focusMarkParam;
			CFviGdiBrush brush;
			CFviGdiPen pen;
			IntPtr focusMarkBody;
			FVCL.GDI.CFvGdiFigure* figure3;
			IntPtr brushBody;
			FVCL.GDI.CFvGdiFigure* figure2;
			IntPtr penBody;
			FVCL.GDI.CFvGdiFigure* figure1;
			IntPtr body1 = Body;
			figure1 = (FVCL.GDI.CFvGdiFigure*)((void*)body1);
			penBody = new IntPtr(Module1.GetPen(figure1));
			pen = new CFviGdiPen(penBody);
			m_Pen = pen;
			pen.DenyDisposeBody = true;
			IntPtr body2 = Body;
			figure2 = (FVCL.GDI.CFvGdiFigure*)((void*)body2);
			brushBody = new IntPtr(Module1.GetBrush(figure2));
			brush = new CFviGdiBrush(brushBody);
			m_Brush = brush;
			brush.DenyDisposeBody = true;
			IntPtr body3 = Body;
			figure3 = (FVCL.GDI.CFvGdiFigure*)((void*)body3);
			focusMarkBody = new IntPtr(Module1.GetFocusMark(figure3));
			focusMarkParam = new CFviFocusMarkParam(focusMarkBody);
			m_FocusMarkParam = focusMarkParam;
			focusMarkParam.DenyDisposeBody = true;
		}

		/// <summary>
		/// Can override it in derived classes to read derived classes' unique elements.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			return true;
		}

		/// <summary>
		/// Writes Axis, Angle, Enable, Select, BkMode, BkColor, Pen, Brush, FocusMarkParam and
		/// AxisVisible under their property names, after whatever the base class stores. BkColor is
		/// included here even though it is excluded from XML.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			object axisVisible;
			object focusMarkParam;
			object brush;
			object pen;
			Color bkColor;
			object bkMode;
			object select;
			object enable;
			CFviPoint axis = Axis;
			info.AddValue("Axis", axis);
			CFviAngle angle = Angle;
			info.AddValue("Angle", angle);
			enable = Enable;
			info.AddValue("Enable", enable);
			select = Select;
			info.AddValue("Select", select);
			bkMode = BkMode;
			info.AddValue("BkMode", bkMode);
			bkColor = BkColor;
			info.AddValue("BkColor", bkColor);
			pen = Pen;
			info.AddValue("Pen", pen);
			brush = Brush;
			info.AddValue("Brush", brush);
			focusMarkParam = FocusMarkParam;
			info.AddValue("FocusMarkParam", focusMarkParam);
			axisVisible = AxisVisible;
			info.AddValue("AxisVisible", axisVisible);
		}

		/// <summary>
		/// Makes one pass over the public instance properties in the order reflection returns them.
		/// A writable, non-XmlIgnore property is read only when the current element carries its
		/// name, so elements must come in the same order that WriteXml writes them. After the pass,
		/// _ReadElement lets a derived class consume its own elements, and its result is ignored.
		/// </summary>
		public virtual void ReadXml(XmlReader reader)
		{
			// Steps into the wrapper element; the matching ReadEndElement at the end leaves the
			// reader after the whole figure.
			reader.ReadStartElement();
			PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			for (int index = 0; index < properties.Length; index++)
			{
				PropertyInfo property = properties[index];
				if (!property.CanWrite)
				{
					continue;
				}
				if (property.GetCustomAttributes(typeof(XmlIgnoreAttribute), true).Length <= 0 && reader.Name == property.Name)
				{
					object value = Module1.ReadXmlElement(reader, property.Name, property.PropertyType);
					property.SetValue(this, value, null);
				}
			}
			_ReadElement(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes one element per writable, non-XmlIgnore public instance property, in reflection
		/// order. No wrapper element is written here, following the IXmlSerializable convention
		/// that the caller writes it. Static members such as DefaultPen are left out because only
		/// instance properties are listed.
		/// </summary>
		public virtual void WriteXml(XmlWriter writer)
		{
			PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			int first = 0;
			int last = properties.Length - 1;
			for (int index = first; index <= last; index = checked(index + 1))
			{
				PropertyInfo property = properties[index];
				if (!property.CanWrite)
				{
					continue;
				}
				if (property.GetCustomAttributes(typeof(XmlIgnoreAttribute), true).Length <= 0)
				{
					object value = property.GetValue(this, null);
					Module1.WriteXmlElement(writer, property.Name, value);
				}
			}
		}

		/// <summary>
		/// Returns null, as IXmlSerializable expects when no schema is provided.
		/// </summary>
		public virtual System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviGdiFigure(IntPtr body)
			: base(body)
		{
			// If wrapping the sub-objects fails, the base is disposed before the exception is
			// rethrown, so a half-built figure does not keep its body.
			try
			{
				_Constructor();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		private void _Destructor()
		{
		}

		/// <summary>
		/// Copying a figure onto itself returns at once, and null throws INVALID_PARAMETER. Any
		/// other value is cast to CFviGdiFigure, so a different type throws InvalidCastException.
		/// The settings copied are the ones Equals compares. Pen, Brush and FocusMarkParam copy
		/// values into this figure's existing wrappers and do not share the source's wrappers.
		/// </summary>
		public virtual object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			if (object.ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiFigure::CopyFrom");
			}
			CFviGdiFigure source = (CFviGdiFigure)@object;
			CFviPoint axis = source.Axis;
			Axis = axis;
			CFviAngle angle = source.Angle;
			Angle = angle;
			Enable = source.Enable;
			Select = source.Select;
			BkMode = source.BkMode;
			Color bkColor = source.BkColor;
			BkColor = bkColor;
			Pen = source.Pen;
			Brush = source.Brush;
			FocusMarkParam = source.FocusMarkParam;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGdiFigure ope1, CFviGdiFigure ope2)
		{
			// Two null operands are equal and a single null is not; otherwise the check goes to
			// Equals on the left operand.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGdiFigure ope1, CFviGdiFigure ope2)
		{
			return ope1 == ope2 ? false : true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// The argument must be this figure's runtime type or a type derived from it. A null
			// argument therefore returns false, and a base-type figure compared with a derived one
			// can give different answers depending on which side Equals is called on.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviGdiFigure other = (CFviGdiFigure)@object;
				CFviPoint otherAxis = other.Axis;
				if (Axis != otherAxis)
				{
					return false;
				}
				CFviAngle otherAngle = other.Angle;
				if (Angle != otherAngle)
				{
					return false;
				}
				if (Enable != other.Enable)
				{
					return false;
				}
				if (Select != other.Select)
				{
					return false;
				}
				if (BkMode != other.BkMode)
				{
					return false;
				}
				Color otherBkColor = other.BkColor;
				if (BkColor != otherBkColor)
				{
					return false;
				}
				if (Pen != other.Pen)
				{
					return false;
				}
				if (Brush != other.Brush)
				{
					return false;
				}
				if (FocusMarkParam != other.FocusMarkParam)
				{
					return false;
				}
				// The base comparison runs only after every figure setting matches.
				return base.Equals(@object);
			}
			catch (Exception)
			{
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Every figure returns the same hash, which keeps hashing consistent with Equals for
			// any values. Hash-based collections still work, but all figures fall into one bucket.
			return 0;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// Forwards to the pen, brush and focus-mark wrappers, in that order.
			Pen.SaveToBody();
			Brush.SaveToBody();
			FocusMarkParam.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			// Refreshes the three wrappers from their native sub-objects in the same order as
			// SaveToBody.
			Pen.LoadFromBody();
			Brush.LoadFromBody();
			FocusMarkParam.LoadFromBody();
		}

		public virtual int Play(System.Drawing.Graphics graphics, double magnification)
		{
			// A null Graphics draws nothing and returns 0.
			if (object.ReferenceEquals(graphics, null))
			{
				return 0;
			}
			// The handle-based Play overload draws through the device context. The context is
			// released after that call returns, and the Graphics object should not be used for
			// drawing until then.
			IntPtr hdc = graphics.GetHdc();
			int result = Play(hdc, magnification);
			graphics.ReleaseHdc(hdc);
			return result;
		}

		public virtual void ChangeCursor(object sender, System.Windows.Forms.MouseEventArgs e, int grip_position)
		{
			// The sender must be a Control, or the cast throws. Grip position 0 leaves the cursor
			// unchanged, and any other grip value shows the move cursor.
			System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
			if (grip_position != 0)
			{
				control.Cursor = System.Windows.Forms.Cursors.SizeAll;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			// By default every modification is treated as a move; derived figures can override
			// this to act on grips.
			return MoveFigure(current, mouse_info, key_info);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			// Rotates the current point about the drag-start pivot (start position plus axis) by
			// the negated drag-start angle. The offset from the drag origin is then added to the
			// start position, so the new position is measured from the state at drag start and not
			// from the previous move.
			CFviPoint center = mouse_info.Position + mouse_info.Axis;
			CFviAngle new_angle = mouse_info.Angle * -1.0;
			current = Math.Rotate(current, center, new_angle);
			CFviPoint offset = current - mouse_info.Origin;
			CFviPoint position = mouse_info.Position + offset;
			Position = position;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			// Grip 0 means no handle is held, so the figure is left unrotated and false is
			// returned.
			if (mouse_info.GripPosition == 0)
			{
				return false;
			}
			CFviPoint axis = Axis;
			CFviPoint center = Position + axis;
			CFviPoint originVector = mouse_info.Origin - center;
			CFviPoint currentVector = current - center;
			CFviAngle origin_angle = default(CFviAngle);
			// Atan2 gives the direction of each point from the pivot, and negative results are
			// shifted up by 360.0. A point exactly on the pivot has no direction, so its angle
			// keeps its default value.
			if (originVector.X != 0.0 || originVector.Y != 0.0)
			{
				origin_angle.Radian = global::System.Math.Atan2(originVector.Y, originVector.X);
				if (origin_angle.Degree < 0.0)
				{
					origin_angle += 360.0;
				}
			}
			CFviAngle and_angle = default(CFviAngle);
			if (currentVector.X != 0.0 || currentVector.Y != 0.0)
			{
				and_angle.Radian = global::System.Math.Atan2(currentVector.Y, currentVector.X);
				if (and_angle.Degree < 0.0)
				{
					and_angle += 360.0;
				}
			}
			// The new angle is the drag-start angle plus the sweep between the two directions. For
			// example, origin vector (1,0) gives 0, current vector (0,1) gives 90, and a start
			// angle of 10 becomes 100. The difference is not wrapped, so it can range from -360 to
			// 360.
			CFviAngle delta = and_angle - origin_angle;
			CFviAngle angle = mouse_info.Angle + delta;
			Angle = angle;
			return true;
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.Axis")]
		[Category("Base Parameters")]
		public virtual unsafe CFviPoint Axis
		{
			get
			{
				// The getter builds the point from the doubles at byte offsets 16 and 24 of the
				// native point, and the setter writes the X and Y members.
				FVCL.Data.CFvPoint* reference = Module1.GetAxis((FVCL.GDI.CFvGdiFigure*)((void*)Body));
				return new CFviPoint(*(double*)((byte*)reference + 16), *(double*)((byte*)reference + 24));
			}
			set
			{
				FVCL.Data.CFvPoint* reference = Module1.GetAxis((FVCL.GDI.CFvGdiFigure*)((void*)Body));
				reference->X = value.X;
				reference->Y = value.Y;
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.Angle")]
		[Category("Base Parameters")]
		public virtual unsafe CFviAngle Angle
		{
			get
			{
				return CFviAngle.FromDegree(Module1.GetAngle((FVCL.GDI.CFvGdiFigure*)((void*)Body)));
			}
			set
			{
				Module1.SetAngle((FVCL.GDI.CFvGdiFigure*)((void*)Body), value.Degree);
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.Enable")]
		[Category("Base Parameters")]
		public virtual unsafe bool Enable
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.GetEnable((FVCL.GDI.CFvGdiFigure*)((void*)Body));
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.SetEnable((FVCL.GDI.CFvGdiFigure*)((void*)Body), value);
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.Select")]
		[Category("Base Parameters")]
		public virtual unsafe bool Select
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.GetSelect((FVCL.GDI.CFvGdiFigure*)((void*)Body));
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.SetSelect((FVCL.GDI.CFvGdiFigure*)((void*)Body), value);
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.BkMode")]
		[Category("Visualization")]
		public virtual unsafe BkMode BkMode
		{
			get
			{
				return (BkMode)Module1.GetBkMode((FVCL.GDI.CFvGdiFigure*)((void*)Body));
			}
			set
			{
				// Values outside the BkMode enumeration throw INVALID_PARAMETER before anything
				// reaches the native figure.
				if (!Enum.IsDefined(typeof(BkMode), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiFigure::BkMode::set", string.Format("value({0}) is not defined.", value));
				}
				Module1.SetBkMode((FVCL.GDI.CFvGdiFigure*)((void*)Body), (int)value);
			}
		}

		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.BkColor")]
		[XmlIgnore]
		[Category("Visualization")]
		public virtual unsafe Color BkColor
		{
			get
			{
				// The native value packs red in the low byte, green in bits 8 to 15 and blue in
				// bits 16 to 23.
				uint color = Module1.GetBkColor((FVCL.GDI.CFvGdiFigure*)((void*)Body));
				return Color.FromArgb((byte)color, unchecked((byte)((ushort)color >> 8)), unchecked((byte)(color >> 16)));
			}
			set
			{
				uint blue = (uint)value.B << 8;
				// Builds R | G<<8 | B<<16, and the alpha value is dropped. For example, R=0x12,
				// G=0x34, B=0x56 gives 0x563412.
				Module1.SetBkColor((FVCL.GDI.CFvGdiFigure*)((void*)Body), value.R | (value.G | blue) << 8);
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.Pen")]
		public virtual CFviGdiPen Pen
		{
			get
			{
				return m_Pen;
			}
			set
			{
				m_Pen.CopyFrom(value);
			}
		}

		public unsafe static CFviGdiPen DefaultPen
		{
			get
			{
				CFviGdiPen pen;
				IntPtr body;
				// Each read wraps the module-wide default pen in a new wrapper flagged with
				// DenyDisposeBody. The setter passes the given pen's native pointer to
				// SetDefaultPen.
				IntPtr pointer = (IntPtr)((void*)Module1.GetDefaultPen());
				body = pointer;
				pen = new CFviGdiPen(body);
				pen.DenyDisposeBody = true;
				return pen;
			}
			set
			{
				Module1.SetDefaultPen(value._fvcl());
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.Brush")]
		public virtual CFviGdiBrush Brush
		{
			get
			{
				return m_Brush;
			}
			set
			{
				m_Brush.CopyFrom(value);
			}
		}

		public unsafe static CFviGdiBrush DefaultBrush
		{
			get
			{
				CFviGdiBrush brush;
				IntPtr body;
				// Works the same way as DefaultPen, using the module-wide default brush.
				IntPtr pointer = (IntPtr)((void*)Module1.GetDefaultBrush());
				body = pointer;
				brush = new CFviGdiBrush(body);
				brush.DenyDisposeBody = true;
				return brush;
			}
			set
			{
				Module1.SetDefaultBrush(value._fvcl());
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.FocusMarkParam")]
		public virtual CFviFocusMarkParam FocusMarkParam
		{
			get
			{
				return m_FocusMarkParam;
			}
			set
			{
				m_FocusMarkParam.CopyFrom(value);
			}
		}

		public unsafe static CFviFocusMarkParam DefaultFocusMarkParam
		{
			get
			{
				CFviFocusMarkParam focusMarkParam;
				IntPtr body;
				// Works the same way as DefaultPen, using the module-wide default focus mark.
				IntPtr pointer = (IntPtr)((void*)Module1.GetDefaultFocusMark());
				body = pointer;
				focusMarkParam = new CFviFocusMarkParam(body);
				focusMarkParam.DenyDisposeBody = true;
				return focusMarkParam;
			}
			set
			{
				Module1.SetDefaultFocusMark(value._fvcl());
			}
		}

		[Category("Visualization")]
		[CFviDescription("P:FVIL.GDI.CFviGdiFigure.AxisVisible")]
		public virtual unsafe bool AxisVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.GetAxisVisible((FVCL.GDI.CFvGdiFigure*)((void*)Body));
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.SetAxisVisible((FVCL.GDI.CFvGdiFigure*)((void*)Body), value);
			}
		}

		internal unsafe FVCL.GDI.CFvGdiFigure* _fvcl()
		{
			// Reinterprets Body as the native figure pointer, as every Module1 call in this class
			// does.
			return (FVCL.GDI.CFvGdiFigure*)((void*)Body);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// On the finalizer path only the base cleanup runs. On an explicit dispose,
			// _Destructor runs first, and the finally block ensures base.Dispose(true) runs even
			// if _Destructor throws.
			if (!disposing)
			{
				base.Dispose(false);
				return;
			}
			try
			{
				_Destructor();
			}
			finally
			{
				base.Dispose(true);
			}
		}
	}
}
