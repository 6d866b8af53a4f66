/*
 * Defines value types for an angle, a 2-D point and a circle, and a static math helper. Two
 * property-grid converters show and parse points and circles as comma-separated invariant-culture
 * text. The angle stores only degrees and passes radians in and out through the helper's DegToRad
 * and RadToDeg, which forward to NativeMath. Points and circles hold doubles and convert to and
 * from the braderio point, edge and circle records and the System.Drawing types; every integer
 * target goes through the helper's Round. Each arithmetic operator on angles and points builds a
 * new value and leaves its operands unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using FVIL;


namespace FVIL.Data
{
	/// <summary>
	/// The TypeConverter attribute lets designers and the property grid find CFviAngleConverter for
	/// this struct. Serializable lets formatters copy the single degree field.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(CFviAngleConverter))]
	public struct CFviAngle : IFviDataObject
	{
		/// <summary>
		/// GetDataID returns this constant, so every angle reports 10 through IFviDataObject.
		/// </summary>
		public const int DataID = 10;

		/// <summary>
		/// Always holds degrees; the Radian property and FromRadian convert at the boundary, so no
		/// radian value is ever stored.
		/// </summary>
		private double m_Angle;

		public CFviAngle(double degree)
		{
			this.m_Angle = degree;
		}

		public int GetDataID()
		{
			return CFviAngle.DataID;
		}

		/// <summary>
		/// Both equality operators go through the struct's Equals, which compares the stored degree
		/// value; the U1 attribute marshals the result as a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviAngle ope1, CFviAngle ope2)
		{
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviAngle ope1, CFviAngle ope2)
		{
			return !ope1.Equals(ope2);
		}

		/// <summary>
		/// Each addition and subtraction works on degree values only; for example, angle 30 plus
		/// 15.0 gives 45 degrees, and 90.0 minus angle 30 gives 60 degrees.
		/// </summary>
		public static CFviAngle operator +(double degree, CFviAngle angle)
		{
			CFviAngle result;
			result.m_Angle = angle.m_Angle + degree;
			return result;
		}

		public static CFviAngle operator +(CFviAngle angle, double degree)
		{
			CFviAngle result;
			result.m_Angle = angle.m_Angle + degree;
			return result;
		}

		public static CFviAngle operator +(CFviAngle ope1, CFviAngle ope2)
		{
			CFviAngle result;
			result.m_Angle = ope1.m_Angle + ope2.m_Angle;
			return result;
		}

		/// <summary>
		/// The operand order matters here: the double comes first, so 10.0 - angle(30) yields -20
		/// degrees, not 20.
		/// </summary>
		public static CFviAngle operator -(double degree, CFviAngle angle)
		{
			CFviAngle result;
			result.m_Angle = degree - angle.m_Angle;
			return result;
		}

		public static CFviAngle operator -(CFviAngle angle, double degree)
		{
			CFviAngle result;
			result.m_Angle = angle.m_Angle - degree;
			return result;
		}

		public static CFviAngle operator -(CFviAngle ope1, CFviAngle ope2)
		{
			CFviAngle result;
			result.m_Angle = ope1.m_Angle - ope2.m_Angle;
			return result;
		}

		/// <summary>
		/// Scaling by a double multiplies the degree value, so 2.0 * angle(45) gives 90 degrees in
		/// either operand order.
		/// </summary>
		public static CFviAngle operator *(double degree, CFviAngle angle)
		{
			CFviAngle result;
			result.m_Angle = angle.m_Angle * degree;
			return result;
		}

		public static CFviAngle operator *(CFviAngle angle, double degree)
		{
			CFviAngle result;
			result.m_Angle = angle.m_Angle * degree;
			return result;
		}

		/// <summary>
		/// Multiplying two angles multiplies their raw degree values, so angle(2) * angle(3) gives
		/// angle(6).
		/// </summary>
		public static CFviAngle operator *(CFviAngle ope1, CFviAngle ope2)
		{
			CFviAngle result;
			result.m_Angle = ope1.m_Angle * ope2.m_Angle;
			return result;
		}

		/// <summary>
		/// Divides the double by the degree value, so 90.0 / angle(45) gives angle(2). Division by
		/// zero degrees follows double rules and yields infinity or NaN, not an exception.
		/// </summary>
		public static CFviAngle operator /(double degree, CFviAngle angle)
		{
			CFviAngle result;
			result.m_Angle = degree / angle.m_Angle;
			return result;
		}

		public static CFviAngle operator /(CFviAngle angle, double degree)
		{
			CFviAngle result;
			result.m_Angle = angle.m_Angle / degree;
			return result;
		}

		public static CFviAngle operator /(CFviAngle ope1, CFviAngle ope2)
		{
			CFviAngle result;
			result.m_Angle = ope1.m_Angle / ope2.m_Angle;
			return result;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// CFviDescription supplies a description key and Category groups the property under
		/// "Parameter" in a property grid.
		/// </summary>
		[CFviDescription("P:FVIL.Data.CFviAngle.Degree"), Category("Parameter")]
		public double Degree
		{
			get
			{
				return this.m_Angle;
			}
			set
			{
				this.m_Angle = value;
			}
		}

		/// <summary>
		/// Reading converts the stored degrees with DegToRad; writing converts with RadToDeg, so
		/// Radian and Degree always describe the same stored value.
		/// </summary>
		[CFviDescription("P:FVIL.Data.CFviAngle.Radian"), Category("Parameter")]
		public double Radian
		{
			get
			{
				return Math.DegToRad(this.m_Angle);
			}
			set
			{
				this.m_Angle = Math.RadToDeg(value);
			}
		}

		/// <summary>
		/// Equivalent to the constructor: starts from the zeroed default and sets the degree field.
		/// </summary>
		public static CFviAngle FromDegree(double degree)
		{
			CFviAngle result = default(CFviAngle);
            result.m_Angle = degree;
			return result;
		}

		/// <summary>
		/// Converts once with RadToDeg and stores degrees; reading Radian afterwards converts back
		/// through DegToRad.
		/// </summary>
		public static CFviAngle FromRadian(double radian)
		{
			CFviAngle result = default(CFviAngle);
            result.m_Angle = Math.RadToDeg(radian);
			return result;
		}
	}
	
    /// <summary>
    /// Lets the property grid expand a point into X and Y and edit it as text such as "1.5, -2".
    /// </summary>
    class CFviPointConverter: ExpandableObjectConverter
    {
	    [return: MarshalAs(UnmanagedType.U1)]
	    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	    {
		    bool result;
		    if (destinationType == typeof(CFviPoint))
		    {
			    result = true;
		    }
		    else
		    {
			    result = base.CanConvertTo(context, destinationType);
		    }
		    return result;
        }
	
	    /// <summary>
	    /// Only a CFviPoint going to string is handled here; any other request falls through to
	    /// ExpandableObjectConverter.
	    /// </summary>
	    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	    {
		    if (destinationType == typeof(string) && value.GetType() == typeof(CFviPoint))
		    {
			    double x;
			    double y;
			    CFviPoint point = (CFviPoint) value;
			    y = point.Y;
			    x = point.X;
			    // Example: X 1.5 and Y -2 produce "1.5, -2". Invariant culture keeps '.' as the
			    // decimal mark, so the comma stays a safe separator.
			    return x.ToString(CultureInfo.InvariantCulture) + ", " + y.ToString(CultureInfo.InvariantCulture);
		    }
		    return base.ConvertTo(context, culture, value, destinationType);
	    }
	
	    [return: MarshalAs(UnmanagedType.U1)]
	    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	    {
		    bool result;
		    if (sourceType == typeof(string))
		    {
			    result = true;
		    }
		    else
		    {
			    result = base.CanConvertFrom(context, sourceType);
		    }
		    return result;
        }
	
	    /// <summary>
	    /// Strings are parsed here; any other source type is handed to the base converter.
	    /// </summary>
	    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	    {
		    if (value.GetType() == typeof(string))
		    {
			    char[] separator;
                string[] texts;
			    CFviPoint result = default(CFviPoint);
                separator = new char[1];
                separator[0] = ',';
                // Splitting into at most two parts puts everything after the first comma into the
                // Y text. "1.5, -2" gives "1.5" and " -2", and the leading space is accepted by
                // double.Parse. A text with no comma leaves one part, so reading texts[1] throws
                // IndexOutOfRangeException.
                texts = ((string) value).Split(separator, 2);
			    double y;
			    // double.Parse here uses the invariant culture, not the culture argument,
			    // matching the invariant ToString used when writing the text.
			    double x = double.Parse(texts[0], CultureInfo.InvariantCulture);
			    y = double.Parse(texts[1], CultureInfo.InvariantCulture);
			    result.X = x;
			    result.Y = y;
			    return result;
		    }
		    return base.ConvertFrom(context, culture, value);
	    }
    }
    
	/// <summary>
	/// The attribute ties points to CFviPointConverter, so property grids show them as expandable
	/// "X, Y" text.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(CFviPointConverter))]
	public struct CFviPoint : IFviDataObject
	{
		/// <summary>
		/// GetDataID returns this constant, so every point reports 11 through IFviDataObject.
		/// </summary>
		public const int DataID = 11;

        /// <summary>
        /// Both coordinates are doubles, whichever integer or float source they came from.
        /// </summary>
        private double m_X;

        private double m_Y;

		/// <summary>
		/// The five braderio constructors read only the x and y fields of the record; any extra
		/// fields an edge record holds are dropped.
		/// </summary>
		public CFviPoint(braderio.DEDGE_T src)
		{
            m_X = src.x;
            m_Y = src.y;
		}

		public CFviPoint(braderio.F_DEDGE src)
		{
            m_X = src.x;
            m_Y = src.y;
		}

		public CFviPoint(braderio.F_EDGE src)
		{
            m_X = src.x;
            m_Y = src.y;
		}

		public CFviPoint(braderio.DPNT_T src)
		{
            m_X = src.x;
            m_Y = src.y;
		}

		public CFviPoint(braderio.PNT_T src)
		{
            m_X = src.x;
            m_Y = src.y;
		}

		/// <summary>
		/// Width becomes X and Height becomes Y.
		/// </summary>
		public CFviPoint(Size src)
		{
            m_X = src.Width;
            m_Y = src.Height;
		}

		public CFviPoint(PointF src)
		{
            m_X = src.X;
            m_Y = src.Y;
		}

		public CFviPoint(System.Drawing.Point src)
		{
            m_X = src.X;
            m_Y = src.Y;
		}

		public CFviPoint(double x, double y)
		{
			m_X = x;
			m_Y = y;
		}

		public int GetDataID()
		{
			return CFviPoint.DataID;
		}

		/// <summary>Takes the coordinates of a point, edge, size or another CFviPoint; returns the result.</summary>
		public CFviPoint CopyFrom(object src)
		{
			// Type patterns are tried in order and never match null, so a null or unsupported
			// source reaches the default branch and throws CFviException with INVALID_PARAMETER.
			// Assigning this replaces the whole struct value.
			switch (src)
			{
				case CFviPoint p: this = p; break;
				case braderio.DPNT_T p: this = new CFviPoint(p); break;
				case braderio.PNT_T p: this = new CFviPoint(p); break;
				case braderio.DEDGE_T p: this = new CFviPoint(p); break;
				case braderio.F_DEDGE p: this = new CFviPoint(p); break;
				case braderio.F_EDGE p: this = new CFviPoint(p); break;
				case PointF p: this = new CFviPoint(p); break;
				case System.Drawing.Point p: this = new CFviPoint(p); break;
				case Size p: this = new CFviPoint(p); break;
				default: throw new CFviException(ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviPoint::CopyFrom");
			}
			// Returns the new value as well, because a call made on a temporary copy, such as a
			// property result, changes only that copy.
			return this;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviPoint ope1, CFviPoint ope2)
		{
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviPoint ope1, CFviPoint ope2)
		{
			return !ope1.Equals(ope2);
		}

		/// <summary>
		/// Each operator with a braderio record uses only the record's x and y, working per axis:
		/// point (1, 2) plus an edge at (3, 4) gives (4, 6).
		/// </summary>
		public static CFviPoint operator +(CFviPoint ope1, braderio.DEDGE_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X + ope2.x;
			result.m_Y = ope1.m_Y + ope2.y;
			return result;
		}

		public static CFviPoint operator +(CFviPoint ope1, braderio.F_DEDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X + ope2.x;
			result.m_Y = ope1.m_Y + ope2.y;
			return result;
		}

		public static CFviPoint operator +(CFviPoint ope1, braderio.F_EDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope2.x + ope1.m_X;
			result.m_Y = ope2.y + ope1.m_Y;
			return result;
		}

		public static CFviPoint operator +(CFviPoint ope1, braderio.DPNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X + ope2.x;
			result.m_Y = ope1.m_Y + ope2.y;
			return result;
		}

		public static CFviPoint operator +(CFviPoint ope1, braderio.PNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope2.x + ope1.m_X;
			result.m_Y = ope2.y + ope1.m_Y;
			return result;
		}

		/// <summary>
		/// Size adds Width to X and Height to Y; the int values widen to double before the sum.
		/// </summary>
		public static CFviPoint operator +(CFviPoint ope1, Size ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = ope2.Width + x;
			y = ope1.m_Y;
			result.m_Y = ope2.Height + y;
			return result;
		}

		/// <summary>
		/// The float coordinates are widened to double before adding, so the result keeps double
		/// precision from then on.
		/// </summary>
		public static CFviPoint operator +(CFviPoint ope1, PointF ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = (double)ope2.X + x;
			y = ope1.m_Y;
			result.m_Y = (double)ope2.Y + y;
			return result;
		}

		public static CFviPoint operator +(CFviPoint ope1, System.Drawing.Point ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = ope2.X + x;
			y = ope1.m_Y;
			result.m_Y = ope2.Y + y;
			return result;
		}

		/// <summary>
		/// A scalar applies to both axes: (2, 3) + 1.0 gives (3, 4) in either operand order.
		/// </summary>
		public static CFviPoint operator +(double scalar, CFviPoint point)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = point.m_X + scalar;
			result.m_Y = point.m_Y + scalar;
			return result;
		}

		public static CFviPoint operator +(CFviPoint point, double scalar)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = point.m_X + scalar;
			result.m_Y = point.m_Y + scalar;
			return result;
		}

		public static CFviPoint operator +(CFviPoint ope1, CFviPoint ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X + ope2.m_X;
			result.m_Y = ope1.m_Y + ope2.m_Y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, braderio.DEDGE_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X - ope2.x;
			result.m_Y = ope1.m_Y - ope2.y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, braderio.F_DEDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X - ope2.x;
			result.m_Y = ope1.m_Y - ope2.y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, braderio.F_EDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X - ope2.x;
			result.m_Y = ope1.m_Y - ope2.y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, braderio.DPNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X - ope2.x;
			result.m_Y = ope1.m_Y - ope2.y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, braderio.PNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X - ope2.x;
			result.m_Y = ope1.m_Y - ope2.y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, Size ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = x - ope2.Width;
			y = ope1.m_Y;
			result.m_Y = y - ope2.Height;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, PointF ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = x - (double)ope2.X;
			y = ope1.m_Y;
			result.m_Y = y - (double)ope2.Y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, System.Drawing.Point ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = x - ope2.X;
			y = ope1.m_Y;
			result.m_Y = y - ope2.Y;
			return result;
		}

		/// <summary>
		/// Scalar first subtracts each coordinate from the scalar: 10.0 - (2, 3) gives (8, 7).
		/// </summary>
		public static CFviPoint operator -(double scalar, CFviPoint point)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = scalar - point.m_X;
			result.m_Y = scalar - point.m_Y;
			return result;
		}

		public static CFviPoint operator -(CFviPoint point, double scalar)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = point.m_X - scalar;
			result.m_Y = point.m_Y - scalar;
			return result;
		}

		public static CFviPoint operator -(CFviPoint ope1, CFviPoint ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X - ope2.m_X;
			result.m_Y = ope1.m_Y - ope2.m_Y;
			return result;
		}

		/// <summary>
		/// Multiplication is per axis, not a dot or cross product: (2, 3) * (4, 5) gives (8, 15).
		/// </summary>
		public static CFviPoint operator *(CFviPoint ope1, braderio.DEDGE_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X * ope2.x;
			result.m_Y = ope1.m_Y * ope2.y;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, braderio.F_DEDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X * ope2.x;
			result.m_Y = ope1.m_Y * ope2.y;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, braderio.F_EDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope2.x * ope1.m_X;
			result.m_Y = ope2.y * ope1.m_Y;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, braderio.DPNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X * ope2.x;
			result.m_Y = ope1.m_Y * ope2.y;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, braderio.PNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope2.x * ope1.m_X;
			result.m_Y = ope2.y * ope1.m_Y;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, Size ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = ope2.Width * x;
			y = ope1.m_Y;
			result.m_Y = ope2.Height * y;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, PointF ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = (double)ope2.X * x;
			y = ope1.m_Y;
			result.m_Y = (double)ope2.Y * y;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, System.Drawing.Point ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = ope2.X * x;
			y = ope1.m_Y;
			result.m_Y = ope2.Y * y;
			return result;
		}

		public static CFviPoint operator *(double scalar, CFviPoint point)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = point.m_X * scalar;
			result.m_Y = point.m_Y * scalar;
			return result;
		}

		public static CFviPoint operator *(CFviPoint point, double scalar)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = point.m_X * scalar;
			result.m_Y = point.m_Y * scalar;
			return result;
		}

		public static CFviPoint operator *(CFviPoint ope1, CFviPoint ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X * ope2.m_X;
			result.m_Y = ope1.m_Y * ope2.m_Y;
			return result;
		}

		/// <summary>
		/// Division is per axis; a zero x or y in the divisor follows double rules and yields
		/// infinity or NaN rather than throwing.
		/// </summary>
		public static CFviPoint operator /(CFviPoint ope1, braderio.DEDGE_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X / ope2.x;
			result.m_Y = ope1.m_Y / ope2.y;
			return result;
		}

		public static CFviPoint operator /(CFviPoint ope1, braderio.F_DEDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X / ope2.x;
			result.m_Y = ope1.m_Y / ope2.y;
			return result;
		}

		public static CFviPoint operator /(CFviPoint ope1, braderio.F_EDGE ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X / ope2.x;
			result.m_Y = ope1.m_Y / ope2.y;
			return result;
		}

		public static CFviPoint operator /(CFviPoint ope1, braderio.DPNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X / ope2.x;
			result.m_Y = ope1.m_Y / ope2.y;
			return result;
		}

		public static CFviPoint operator /(CFviPoint ope1, braderio.PNT_T ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X / ope2.x;
			result.m_Y = ope1.m_Y / ope2.y;
			return result;
		}

		/// <summary>
		/// Width divides X and Height divides Y, so (10, 20) / Size(2, 5) gives (5, 4).
		/// </summary>
		public static CFviPoint operator /(CFviPoint ope1, Size ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = x / ope2.Width;
			y = ope1.m_Y;
			result.m_Y = y / ope2.Height;
			return result;
		}

		public static CFviPoint operator /(CFviPoint ope1, PointF ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = x / (double)ope2.X;
			y = ope1.m_Y;
			result.m_Y = y / (double)ope2.Y;
			return result;
		}

		public static CFviPoint operator /(CFviPoint ope1, System.Drawing.Point ope2)
		{
            double y;
            double x;
			CFviPoint result = default(CFviPoint);
            x = ope1.m_X;
			result.m_X = x / ope2.X;
			y = ope1.m_Y;
			result.m_Y = y / ope2.Y;
			return result;
		}

		/// <summary>
		/// Scalar first divides the scalar by each coordinate: 12.0 / (3, 4) gives (4, 3).
		/// </summary>
		public static CFviPoint operator /(double scalar, CFviPoint point)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = scalar / point.m_X;
			result.m_Y = scalar / point.m_Y;
			return result;
		}

		public static CFviPoint operator /(CFviPoint point, double scalar)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = point.m_X / scalar;
			result.m_Y = point.m_Y / scalar;
			return result;
		}

		public static CFviPoint operator /(CFviPoint ope1, CFviPoint ope2)
		{
			CFviPoint result = default(CFviPoint);
			result.m_X = ope1.m_X / ope2.m_X;
			result.m_Y = ope1.m_Y / ope2.m_Y;
			return result;
		}

		/// <summary>
		/// All incoming casts are explicit and just call the matching constructor, so the same
		/// field rules apply.
		/// </summary>
		public static explicit operator CFviPoint(braderio.DEDGE_T src)
		{
			return new CFviPoint(src);
		}

		public static explicit operator CFviPoint(braderio.F_DEDGE src)
		{
			return new CFviPoint(src);
		}

		public static explicit operator CFviPoint(braderio.F_EDGE src)
		{
			return new CFviPoint(src);
		}

		public static explicit operator CFviPoint(braderio.DPNT_T src)
		{
			return new CFviPoint(src);
		}

		public static explicit operator CFviPoint(braderio.PNT_T src)
		{
			return new CFviPoint(src);
		}

		public static explicit operator CFviPoint(Size src)
		{
			return new CFviPoint(src);
		}

		public static explicit operator CFviPoint(PointF src)
		{
			return new CFviPoint(src);
		}

		public static explicit operator CFviPoint(System.Drawing.Point src)
		{
			return new CFviPoint(src);
		}

		/// <summary>
		/// Outgoing casts use the parameterless To methods. Integer targets are rounded, and the
		/// edge targets get zero for their extra fields.
		/// </summary>
		public static explicit operator System.Drawing.Point(CFviPoint src)
		{
			return src.ToPoint();
		}

		public static explicit operator PointF(CFviPoint src)
		{
			return src.ToPointF();
		}

		public static explicit operator Size(CFviPoint src)
		{
			return src.ToSize();
		}

		public static explicit operator braderio.PNT_T(CFviPoint src)
		{
			return src.ToPNT_T();
		}

		public static explicit operator braderio.DPNT_T(CFviPoint src)
		{
			return src.ToDPNT_T();
		}

		public static explicit operator braderio.F_EDGE(CFviPoint src)
		{
			return src.ToF_EDGE();
		}

		public static explicit operator braderio.F_DEDGE(CFviPoint src)
		{
			return src.ToF_DEDGE();
		}

		public static explicit operator braderio.DEDGE_T(CFviPoint src)
		{
			return src.ToDEDGE_T();
		}

		/// <summary>
		/// Math here is FVIL.Math, not System.Math, because the code sits inside namespace FVIL.
		/// Its Round returns int, which the Point constructor needs.
		/// </summary>
		public System.Drawing.Point ToPoint()
		{
            double x;
            double y = this.m_Y;
            x = this.m_X;
            return new System.Drawing.Point(Math.Round(x), Math.Round(y));
		}

		public PointF ToPointF()
		{
			return new PointF((float)this.m_X, (float)this.m_Y);
		}

		/// <summary>
		/// Width comes from X and Height from Y, both rounded to int by FVIL.Math.Round.
		/// </summary>
		public Size ToSize()
		{
            double x;
            double y = this.m_Y;
            x = this.m_X;
            return new Size(Math.Round(x), Math.Round(y));
		}

		public braderio.PNT_T ToPNT_T()
		{
            double x;
            double y = this.m_Y;
            x = this.m_X;
			return braderio.PNT_T.init(Math.Round(x), Math.Round(y));
		}

		/// <summary>
		/// Keeps both doubles unrounded, unlike ToPNT_T.
		/// </summary>
		public braderio.DPNT_T ToDPNT_T()
		{
			return braderio.DPNT_T.init(this.m_X, this.m_Y);
		}

		/// <summary>
		/// Rounds x and y to int, and passes q and mag through unchanged.
		/// </summary>
		public braderio.F_EDGE ToF_EDGE(int q, int mag)
		{
            double x;
            double y = this.m_Y;
            x = this.m_X;
			return braderio.F_EDGE.init(Math.Round(x), Math.Round(y), q, mag);
		}

		/// <summary>
		/// Same rounding as the overload above, with q and mag set to zero.
		/// </summary>
		public braderio.F_EDGE ToF_EDGE()
		{
            double x;
            double y = this.m_Y;
            x = this.m_X;
			return braderio.F_EDGE.init(Math.Round(x), Math.Round(y), 0, 0);
		}

		/// <summary>
		/// Keeps double coordinates; the parameterless overload below passes 0.0 for q and mag.
		/// </summary>
		public braderio.F_DEDGE ToF_DEDGE(double q, double mag)
		{
			return braderio.F_DEDGE.init(this.m_X, this.m_Y, q, mag);
		}

		public braderio.F_DEDGE ToF_DEDGE()
		{
			return braderio.F_DEDGE.init(this.m_X, this.m_Y, 0.0, 0.0);
		}

		/// <summary>
		/// The parameterless overload passes 0.0 for q; coordinates stay unrounded.
		/// </summary>
		public braderio.DEDGE_T ToDEDGE_T(int q)
		{
			return braderio.DEDGE_T.init(this.m_X, this.m_Y, q);
		}

		public braderio.DEDGE_T ToDEDGE_T()
		{
            return braderio.DEDGE_T.init(this.m_X, this.m_Y, 0.0);
		}

		/// <summary>
		/// A property grid shows this and Y under the "Parameter" category, edited through
		/// CFviPointConverter.
		/// </summary>
		[CFviDescription("P:FVIL.Data.CFviPoint.X"), Category("Parameter")]
		public double X
		{
			get
			{
                return this.m_X;
			}
			set
			{
                this.m_X = value;
			}
		}

		[CFviDescription("P:FVIL.Data.CFviPoint.Y"), Category("Parameter")]
		public double Y
		{
			get
			{
                return this.m_Y;
			}
			set
			{
                this.m_Y = value;
			}
		}
	}
    /// <summary>
    /// Shows a circle as "X, Y, Radius" text and parses it back, mirroring CFviPointConverter with
    /// a third field.
    /// </summary>
    class CFviCircleConverter: ExpandableObjectConverter
    {
	    [return: MarshalAs(UnmanagedType.U1)]
	    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	    {
		    bool result;
		    if (destinationType == typeof(CFviCircle))
		    {
			    result = true;
		    }
		    else
		    {
			    result = base.CanConvertTo(context, destinationType);
		    }
		    return result;
        }
	
	    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	    {
		    // Example: center (10, 20) with radius 5 produces "10, 20, 5", formatted with the
		    // invariant culture like the point text.
		    if (destinationType == typeof(string) && value.GetType() == typeof(CFviCircle))
		    {
			    double x;
			    double y;
			    double radius;
			    CFviCircle circle = (CFviCircle) value;
			    radius = circle.Radius;
			    y = circle.Y;
			    x = circle.X;
			    return x.ToString(CultureInfo.InvariantCulture) + ", " + y.ToString(CultureInfo.InvariantCulture) + ", " + radius.ToString(CultureInfo.InvariantCulture);
		    }
		    return base.ConvertTo(context, culture, value, destinationType);
	    }
	
	    [return: MarshalAs(UnmanagedType.U1)]
	    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	    {
		    bool result;
		    if (sourceType == typeof(string))
		    {
			    result = true;
		    }
		    else
		    {
			    result = base.CanConvertFrom(context, sourceType);
		    }
		    return result;
        }
	
	    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	    {
		    if (value.GetType() == typeof(string))
		    {
			    char[] separator;
                string[] texts;
			    CFviCircle result = default(CFviCircle);
                separator = new char[1];
                separator[0] = ',';
                // Split into at most three parts; fewer than two commas makes one of the texts
                // reads throw IndexOutOfRangeException.
                texts = ((string) value).Split(separator, 3);
			    double radius;
			    double y;
			    double x = double.Parse(texts[0], CultureInfo.InvariantCulture);
			    y = double.Parse(texts[1], CultureInfo.InvariantCulture);
			    radius = double.Parse(texts[2], CultureInfo.InvariantCulture);
			    result.X = x;
			    result.Y = y;
			    result.Radius = radius;
			    return result;
		    }
		    return base.ConvertFrom(context, culture, value);
	    }
    }
    /// <summary>
    /// GetDataID returns 15 for every circle; X, Y and Radius are stored separately, and Center is
    /// built from X and Y on demand.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(CFviCircleConverter))]
    public struct CFviCircle : IFviDataObject
    {
	    public const int DataID = 15;

        private double m_X;

        private double m_Y;

        private double m_Radius;

	    /// <summary>
	    /// Reads only xc, yc and r, so the record's score field is not kept; a round trip through
	    /// ToHCD_CIRCLE_T returns score 0.
	    /// </summary>
	    public CFviCircle(braderio.HCD_CIRCLE_T src)
	    {
            m_X = src.xc;
            m_Y = src.yc;
            m_Radius = src.r;
	    }

	    /// <summary>
	    /// Reads the center from the nested ct point and the radius from the radius field.
	    /// </summary>
	    public CFviCircle(braderio.CIRCLE_T src)
	    {
            m_X = src.ct.x;
            m_Y = src.ct.y;
            m_Radius = src.radius;
	    }

	    public CFviCircle(double center_x, double center_y, double radius)
	    {
		    m_X = center_x;
		    m_Y = center_y;
            m_Radius = radius;
	    }

	    /// <summary>
	    /// The call to this() zeroes all fields first, because a struct constructor may not use the
	    /// Center setter until every field is assigned.
	    /// </summary>
	    public CFviCircle(CFviPoint center, double radius) : this()
	    {
		    Center = center;
            m_Radius = radius;
	    }

	    public int GetDataID()
	    {
            return CFviCircle.DataID;
	    }

	    public override int GetHashCode()
	    {
		    return 0;
	    }

	    [return: MarshalAs(UnmanagedType.U1)]
	    public static bool operator ==(CFviCircle ope1, CFviCircle ope2)
	    {
		    return ope1.Equals(ope2);
	    }

	    [return: MarshalAs(UnmanagedType.U1)]
	    public static bool operator !=(CFviCircle ope1, CFviCircle ope2)
	    {
		    return !ope1.Equals(ope2);
	    }

	    public static explicit operator CFviCircle(braderio.HCD_CIRCLE_T src)
	    {
		    return new CFviCircle(src);
	    }

	    public static explicit operator CFviCircle(braderio.CIRCLE_T src)
	    {
		    return new CFviCircle(src);
	    }

	    public static explicit operator braderio.CIRCLE_T(CFviCircle src)
	    {
		    return src.ToCIRCLE_T();
	    }

	    public static explicit operator braderio.HCD_CIRCLE_T(CFviCircle src)
	    {
		    return src.ToHCD_CIRCLE_T();
	    }

	    /// <summary>
	    /// The center goes through CFviPoint.ToPNT_T and the radius through FVIL.Math.Round, so all
	    /// three values are rounded to integers.
	    /// </summary>
	    public braderio.CIRCLE_T ToCIRCLE_T()
	    {
            double radius;
            braderio.PNT_T pnt;
            braderio.CIRCLE_T result = default(braderio.CIRCLE_T);
            CFviPoint center = Center;
			pnt = center.ToPNT_T();
			result.ct = pnt;
			radius = m_Radius;
			result.radius = Math.Round(radius);
		    return result;
	    }

	    /// <summary>
	    /// Copies the center and radius as doubles without rounding; the Center getter builds a
	    /// fresh point on each of its two reads.
	    /// </summary>
	    public braderio.HCD_CIRCLE_T ToHCD_CIRCLE_T()
	    {
		    braderio.HCD_CIRCLE_T result = default(braderio.HCD_CIRCLE_T);
		    CFviPoint centerY;
		    CFviPoint centerX = Center;
			result.xc = centerX.X;
			centerY = Center;
			result.yc = centerY.Y;
			result.r = m_Radius;
			// Score is always reset to zero, since the circle struct holds no score.
			result.score = 0;
		    return result;
	    }

	    [CFviDescription("P:FVIL.Data.CFviCircle.X"), Category("Parameter")]
	    public double X
	    {
		    get
		    {
			    return m_X;
		    }
		    set
		    {
                m_X = value;
		    }
	    }

	    [CFviDescription("P:FVIL.Data.CFviCircle.Y"), Category("Parameter")]
	    public double Y
	    {
		    get
		    {
			    return m_Y;
		    }
		    set
		    {
                m_Y = value;
		    }
	    }

	    /// <summary>
	    /// The getter returns a new point each time, so changing that point's X or Y leaves the
	    /// circle unchanged; assign Center to move it.
	    /// </summary>
	    [CFviDescription("P:FVIL.Data.CFviCircle.Center"), Category("Parameter")]
	    public CFviPoint Center
	    {
		    get
		    {
			    return new CFviPoint(m_X, m_Y);
		    }
		    set
		    {
                m_X = value.X;
                m_Y = value.Y;
		    }
	    }

	    [CFviDescription("P:FVIL.Data.CFviCircle.Radius"), Category("Parameter")]
	    public double Radius
	    {
		    get
		    {
                return m_Radius;
		    }
		    set
		    {
                m_Radius = value;
		    }
	    }
    }
}

namespace FVIL
{
	public abstract partial class Math
	{
		public static readonly double Pi = System.Math.PI;
		public static readonly double EPSd = 1.0000000000000001E-09;
		public static readonly float EPSf = 0.00001f;

		/// <summary>
		/// Returns int, and every rounding conversion in this document goes through this method, so
		/// NativeMath.Round sets the rounding rule for all of them.
		/// </summary>
		public static int Round(double @in)
		{
            return NativeMath.Round(@in);
		}

		/// <summary>
		/// CFviAngle.Radian and FromRadian depend on this pair, so both directions must stay
		/// inverses for angles to round-trip.
		/// </summary>
		public static double DegToRad(double degree)
		{
			return NativeMath.DegToRad(degree);
		}

		public static double RadToDeg(double radian)
		{
            return NativeMath.RadToDeg(radian);
		}

		/// <summary>
		/// Both overloads pass the comparison to NativeMath; the U1 attribute marshals the result
		/// as a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsEqual(float a, float b)
		{
            return NativeMath.IsEqual(a, b);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsEqual(double a, double b)
		{
            return NativeMath.IsEqual(a, b);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool GetBit(uint src, int bit)
		{
			// The << binds tighter than &, so this tests (1 << bit) against src. Example: src 10
			// (binary 1010) with bit 3 gives 8 & 10 = 8, which is true. C# masks the shift count
			// to its low five bits, so bit 32 reads bit 0.
			return (1 << bit & (int)src) != 0;
		}

		public static uint SetBit(uint src, int bit, [MarshalAs(UnmanagedType.U1)] bool value)
		{
			uint result;
			if (value)
			{
				// Setting ORs in the mask: src 5 (binary 0101) with bit 1 gives 7 (0111).
				result = 1u << bit | src;
			}
			else
			{
				// Clearing ANDs with the inverted mask: src 5 (0101) with bit 0 gives 4 (0100).
				// Clearing a bit that is already zero leaves src unchanged.
				result = ~(1u << bit) & src;
			}
			return result;
		}
	}
}
