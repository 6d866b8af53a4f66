/*
 * Defines an ellipse value made of a center (X, Y), two axis lengths and a rotation angle, and a
 * type converter that turns it into and out of a comma-separated text form for property grids.
 * ConvertTo writes five numbers in the order X, Y, AxisX, AxisY, degrees using the invariant
 * culture, and ConvertFrom parses the same order back, so text produced by one is read by the
 * other. The Center property is a second view over the X and Y fields, so setting either changes
 * both.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
namespace FVIL.Data
{
    /// <summary>
    /// Lets property grids show the ellipse as expandable fields and also edit it as one line of
    /// text.
    /// </summary>
    internal class CFviEllipseConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Reports true for the ellipse type itself; every other target, string included, is
        /// answered by the base converter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {

            byte result;
            if (destinationType == typeof(CFviEllipse))
            {
                result = 1;
                return result != 0;
            }
            result = (byte)(base.CanConvertTo(context, destinationType) ? 1 : 0);
            return result != 0;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a string target for a boxed CFviEllipse is formatted here; any other value or
            // target goes to the base converter, and a null value throws when GetType is called on
            // it.
            if (destinationType == typeof(string))
            {
                if (value.GetType() == typeof(CFviEllipse))
                {
                    CFviEllipse cFviEllipse = (CFviEllipse)value;
                    CFviAngle angle = cFviEllipse.Angle;
                    double degree = angle.Degree;
                    double axisY = cFviEllipse.AxisY;
                    double axisX = cFviEllipse.AxisX;
                    double y = cFviEllipse.Y;
                    double x = cFviEllipse.X;
                    // Uses the invariant culture, e.g. X=10, Y=20, AxisX=5, AxisY=3, 30 degrees
                    // gives "10, 20, 5, 3, 30".
                    return x.ToString(CultureInfo.InvariantCulture) + ", " + y.ToString(CultureInfo.InvariantCulture) + ", " + axisX.ToString(CultureInfo.InvariantCulture) + ", " + axisY.ToString(CultureInfo.InvariantCulture) + ", " + degree.ToString(CultureInfo.InvariantCulture);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {

            byte result;
            // Claiming strings is what lets text typed into a property grid reach ConvertFrom.
            if (sourceType == typeof(string))
            {
                result = 1;
                return result != 0;
            }
            result = (byte)(base.CanConvertFrom(context, sourceType) ? 1 : 0);
            return result != 0;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                // The split count of five keeps any further commas inside the degree field, and
                // fewer than five fields makes the indexing below throw. For example "10, 20, 5,
                // 3, 30" gives center (10, 20), axes 5 and 3 and 30 degrees, since double.Parse
                // accepts the leading space.
                string[] array = value.ToString().Split(new char[1] { ',' }, 5);
                double center_x = double.Parse(array[0], CultureInfo.InvariantCulture);
                double center_y = double.Parse(array[1], CultureInfo.InvariantCulture);
                double axis_x = double.Parse(array[2], CultureInfo.InvariantCulture);
                double axis_y = double.Parse(array[3], CultureInfo.InvariantCulture);
                double degree = double.Parse(array[4], CultureInfo.InvariantCulture);
                CFviEllipse cFviEllipse = default(CFviEllipse);
                cFviEllipse.X = center_x;
                cFviEllipse.Y = center_y;
                cFviEllipse.AxisX = axis_x;
                cFviEllipse.AxisY = axis_y;
                CFviAngle angle = CFviAngle.FromDegree(degree);
                cFviEllipse.Angle = angle;
                return RuntimeHelpers.GetObjectValue(cFviEllipse);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    [Serializable]
    [TypeConverter(typeof(CFviEllipseConverter))]
    public struct CFviEllipse : IFviDataObject
    {
        /// <summary>
        /// Stores the values without checks, so zero or negative axes are kept as given; the degree
        /// value is turned into an angle through CFviAngle.FromDegree.
        /// </summary>
        public CFviEllipse(double center_x, double center_y, double axis_x, double axis_y, double degree)
        {
            m_CenterX = center_x;
            m_CenterY = center_y;
            m_AxisX = axis_x;
            m_AxisY = axis_y;
            CFviAngle angle = CFviAngle.FromDegree(degree);
            m_Angle = angle;
        }

        /// <summary>
        /// The this() call zeroes every field first, which a struct constructor needs before it may
        /// call the Center setter.
        /// </summary>
        public CFviEllipse(CFviPoint center, double axis_x, double axis_y, CFviAngle angle)
            : this()
        {
            CFviPoint center2 = center;
            Center = center2;
            m_AxisX = axis_x;
            m_AxisY = axis_y;
            CFviAngle angle2 = angle;
            m_Angle = angle2;
        }

        public int GetDataID()
        {
            return DataID;
        }

        /// <summary>
        /// Every ellipse hashes to the same value, so equal ellipses always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviEllipse ope1, CFviEllipse ope2)
        {
            return ope1.Equals(RuntimeHelpers.GetObjectValue(ope2));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviEllipse ope1, CFviEllipse ope2)
        {
            CFviEllipse cFviEllipse = ope1;

            return ((!cFviEllipse.Equals(RuntimeHelpers.GetObjectValue(ope2))) ? 1 : 0) != 0;
        }

        /// <summary>
        /// Number returned by GetDataID to tell this data kind apart; the line and segment types
        /// here use 12 and 13.
        /// </summary>
        public const int DataID = 16;

        private double m_CenterX;

        private double m_CenterY;

        private double m_AxisX;

        private double m_AxisY;

        private CFviAngle m_Angle;

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviEllipse.X")]
        public double X
        {
            get
            {
                return m_CenterX;
            }
            set
            {
                double num = value;
                m_CenterX = num;
            }
        }

        [CFviDescription("P:FVIL.Data.CFviEllipse.Y")]
        [Category("Parameter")]
        public double Y
        {
            get
            {
                return m_CenterY;
            }
            set
            {
                double num = value;
                m_CenterY = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviEllipse.Center")]
        public CFviPoint Center
        {
            get
            {
                return new CFviPoint(m_CenterX, m_CenterY);
            }
            set
            {
                m_CenterX = value.X;
                m_CenterY = value.Y;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviEllipse.AxisX")]
        public double AxisX
        {
            get
            {
                return m_AxisX;
            }
            set
            {
                double num = value;
                m_AxisX = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviEllipse.AxisY")]
        public double AxisY
        {
            get
            {
                return m_AxisY;
            }
            set
            {
                double num = value;
                m_AxisY = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviEllipse.Angle")]
        public CFviAngle Angle
        {
            get
            {
                return m_Angle;
            }
            set
            {
                m_Angle = value;
            }
        }
    }
}
