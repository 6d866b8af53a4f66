/*
 * Describes a double-precision rectangle by two corners, (Left, Top) and (Right, Bottom), plus a
 * rotation angle and a centre point that are stored beside the corners but never applied to them.
 * St and Ed expose the corners as CFviPoint values over the same four fields, and Width and Height
 * are plain differences of those fields. Constructors and explicit operators bring in BOX_T,
 * DBOX_T, Rectangle and RectangleF, and the To methods convert back. CFviRectangleConverter writes
 * all seven numbers as comma-separated text and parses them back in the same order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using braderio;

namespace FVIL.Data
{
    //*********************************************************************************************
    //	Define
    //*********************************************************************************************
	#region "CFviRectangle"
	class CFviRectangleConverter : ExpandableObjectConverter
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(CFviRectangle))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if ((destinationType == typeof(string)) && (value.GetType() == typeof(CFviRectangle)))
			{
				// The order is St.X, St.Y, Ed.X, Ed.Y, angle in degrees, Center.X, Center.Y, e.g.
				// "0, 0, 10, 5, 90, 5, 2.5". This matches the seven-argument constructor that
				// ConvertFrom calls.
				CFviRectangle obj = (CFviRectangle)value;
				// Numbers are formatted with the invariant culture, so a decimal comma never meets
				// the comma separator and ConvertFrom can parse them back.
				var inv = global::System.Globalization.CultureInfo.InvariantCulture;
				return obj.St.X.ToString(inv) + ", " + obj.St.Y.ToString(inv) + ", " + obj.Ed.X.ToString(inv) + ", " + obj.Ed.Y.ToString(inv) + ", " + obj.Angle.Degree.ToString(inv) + ", " + obj.Center.X.ToString(inv) + ", " + obj.Center.Y.ToString(inv);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// String is accepted as a source so that text for the rectangle can be parsed by
			// ConvertFrom.
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
		{
			if (value.GetType() == typeof(string))
			{
				// At most seven parts are split off, so any extra commas stay inside the last
				// part. Fewer than seven parts throw when values[6] is read. double.Parse accepts
				// the space left after each comma. The angle goes through FromDegree to mirror the
				// Degree value that ConvertTo writes.
				string[] values = value.ToString().Split(new Char[] { ',' }, 7);
				var inv = global::System.Globalization.CultureInfo.InvariantCulture;
				return new CFviRectangle(double.Parse(values[0], inv), double.Parse(values[1], inv), double.Parse(values[2], inv), double.Parse(values[3], inv), double.Parse(values[4], inv), double.Parse(values[5], inv), double.Parse(values[6], inv));
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
	[Serializable]
	[TypeConverterAttribute(typeof(CFviRectangleConverter))]
	public struct CFviRectangle : IFviDataObject
	{
		//*****************************************************************************************
		//
		//		定数宣言
		//
		//*****************************************************************************************
		public const int DataID = 14;

		//*****************************************************************************************
		//
		//		private変数
		//
		//*****************************************************************************************
		private double m_Left;
		private double m_Top;
		private double m_Right;
		private double m_Bottom;
		private CFviAngle m_Angle;
		private CFviPoint m_Center;

		//*****************************************************************************************
		//
		//		構築関数
		//
		//*****************************************************************************************
		public CFviRectangle(DBOX_T src)
			: this()
		{
			// Box and Rectangle sources carry no angle or centre, so both stay at the defaults set
			// by this().
			this.m_Left = src.st.x;
			this.m_Top = src.st.y;
			this.m_Right = src.ed.x;
			this.m_Bottom = src.ed.y;
		}
		public CFviRectangle(BOX_T src)
			: this()
		{
			this.m_Left = src.st.x;
			this.m_Top = src.st.y;
			this.m_Right = src.ed.x;
			this.m_Bottom = src.ed.y;
		}
		public CFviRectangle(RectangleF src)
			: this()
		{
			this.m_Left = src.Left;
			this.m_Top = src.Top;
			this.m_Right = src.Right;
			this.m_Bottom = src.Bottom;
		}
		public CFviRectangle(Rectangle src)
			: this()
		{
			// Right and Bottom come from Rectangle's exclusive edges, so Rectangle(0, 0, 10, 5)
			// gives Right 10 and Bottom 5, and Width is 10 again.
			this.m_Left = src.Left;
			this.m_Top = src.Top;
			this.m_Right = src.Right;
			this.m_Bottom = src.Bottom;
		}
		public CFviRectangle(double sx, double sy, double ex, double ey, double degree, double center_x, double center_y)
			: this()
		{
			// The corners are stored through St and Ed into the four edge fields, and the angle
			// argument is read as degrees.
			this.St = new CFviPoint(sx, sy);
			this.Ed = new CFviPoint(ex, ey);
			this.m_Angle = CFviAngle.FromDegree(degree);
			this.m_Center = new CFviPoint(center_x, center_y);
		}
		public CFviRectangle(double sx, double sy, double ex, double ey)
			: this()
		{
			this.St = new CFviPoint(sx, sy);
			this.Ed = new CFviPoint(ex, ey);
			this.m_Angle = new CFviAngle(0d);
			this.m_Center = new CFviPoint(0d, 0d);
		}
		public CFviRectangle(CFviPoint st, CFviPoint ed, CFviAngle angle, CFviPoint center)
			: this()
		{
			this.St = st;
			this.Ed = ed;
			this.m_Angle = angle;
			this.m_Center = center;
		}
		public CFviRectangle(CFviPoint st, CFviPoint ed)
			: this()
		{
			this.St = st;
			this.Ed = ed;
			this.m_Angle = new CFviAngle(0d);
			this.m_Center = new CFviPoint(0d, 0d);
		}

		//*****************************************************************************************
		//
		//		他のメソッド
		//
		//*****************************************************************************************
		public int GetDataID()
		{
			return DataID;
		}
		public override int GetHashCode()
		{
			// All rectangles share one hash code, so equal values always hash alike.
			return 0;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviRectangle ope1, CFviRectangle ope2)
		{
			// Equals is not overridden, so this compares all six fields by value, Angle and Center
			// included: two rectangles with the same corners but different angles are unequal.
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviRectangle ope1, CFviRectangle ope2)
		{
			return !ope1.Equals(ope2);
		}

		//*****************************************************************************************
		//
		//		プロパティ
		//
		//*****************************************************************************************
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Left")]
		public double Left
		{
			get { return this.m_Left; }
			set { this.m_Left = value; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Top")]
		public double Top
		{
			get { return this.m_Top; }
			set { this.m_Top = value; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Right")]
		public double Right
		{
			get { return this.m_Right; }
			set { this.m_Right = value; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Bottom")]
		public double Bottom
		{
			get { return this.m_Bottom; }
			set { this.m_Bottom = value; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.St")]
		public CFviPoint St
		{
			// A new point is built on each read, so changing the returned point leaves the
			// rectangle untouched; assign St to move the corner.
			get
			{
				return new CFviPoint(this.m_Left, this.m_Top);
			}
			set
			{
				this.m_Left = value.X;
				this.m_Top = value.Y;
			}
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Ed")]
		public CFviPoint Ed
		{
			get
			{
				return new CFviPoint(this.m_Right, this.m_Bottom);
			}
			set
			{
				this.m_Right = value.X;
				this.m_Bottom = value.Y;
			}
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Angle")]
		public CFviAngle Angle
		{
			get { return this.m_Angle; }
			set { this.m_Angle = value; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Center")]
		public CFviPoint Center
		{
			get { return this.m_Center; }
			set { this.m_Center = value; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.X")]
		public double X
		{
			get { return this.m_Left; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Y")]
		public double Y
		{
			get { return this.m_Top; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Width")]
		public double Width
		{
			// No corner order is enforced, so Width and Height go negative when Ed lies left of or
			// above St: St (10, 20) with Ed (4, 30) gives Width -6 and Height 10.
			get { return this.m_Right - this.m_Left; }
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviRectangle.Height")]
		public double Height
		{
			get { return this.m_Bottom - this.m_Top; }
		}

		//*****************************************************************************************
		//
		//		演算子
		//
		//*****************************************************************************************
		public static explicit operator CFviRectangle(DBOX_T src)
		{
			return new CFviRectangle(src);
		}
		public static explicit operator CFviRectangle(BOX_T src)
		{
			return new CFviRectangle(src);
		}
		public static explicit operator CFviRectangle(RectangleF src)
		{
			return new CFviRectangle(src);
		}
		public static explicit operator CFviRectangle(Rectangle src)
		{
			return new CFviRectangle(src);
		}

		/// <summary>
		/// Every conversion out drops Angle and Center, so converting to a box and back resets both
		/// to their defaults.
		/// </summary>
		public static explicit operator Rectangle(CFviRectangle src)
		{
			return src.ToRectangle();
		}
		public static explicit operator RectangleF(CFviRectangle src)
		{
			return src.ToRectangleF();
		}
		public static explicit operator BOX_T(CFviRectangle src)
		{
			return src.ToBOX_T();
		}
		public static explicit operator DBOX_T(CFviRectangle src)
		{
			return src.ToDBOX_T();
		}

		/// <summary>
		/// Width and height are taken as differences of the doubles before DoubleToInt, so the
		/// width is DoubleToInt(Right - Left), not the difference of the converted edges.
		/// </summary>
		public Rectangle ToRectangle()
		{
			double y1 = m_Top;
			double x1 = m_Left;
			double x2 = m_Right;
			double y2 = m_Bottom;

			return new Rectangle(
				 NativeMethods.DoubleToInt(x1),
				 NativeMethods.DoubleToInt(y1),
				 NativeMethods.DoubleToInt(x2 - x1),
				 NativeMethods.DoubleToInt(y2 - y1));
		}
		public RectangleF ToRectangleF()
		{
			double y = this.m_Top;
			double x = this.m_Left;

			// Casting to float keeps about seven significant digits, so larger or finer
			// coordinates lose precision.
			return new RectangleF((float)x, (float)y, (float)(this.m_Right - x), (float)(this.m_Bottom - y));
		}
		public BOX_T ToBOX_T()
		{
			// Each corner coordinate goes through DoubleToInt on its own, and St and Ed rebuild
			// their points from the fields on every access.
			return BOX_T.init(NativeMethods.DoubleToInt(this.St.X), NativeMethods.DoubleToInt(St.Y), NativeMethods.DoubleToInt(this.Ed.X), NativeMethods.DoubleToInt(this.Ed.Y));
		}
		public DBOX_T ToDBOX_T()
		{
			return DBOX_T.init(this.St.X, St.Y, this.Ed.X, this.Ed.Y);
		}
	}
	#endregion
}
