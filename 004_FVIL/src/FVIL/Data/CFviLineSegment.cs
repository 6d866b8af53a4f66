/*
 * Represents a line segment by a start point (SX, SY) and an end point (EX, EY), with St and Ed as
 * point-shaped views over the same four fields. It converts to and from the native SGMT_T and
 * DSGMT_T structures by converting each end point through CFviPoint, and to and from text through
 * its converter. Width and Height are signed differences of end minus start, so they turn negative
 * when the end coordinate is smaller than the start coordinate. The converter writes and reads the
 * order start X, start Y, end X, end Y in the invariant culture.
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
    internal class CFviLineSegmentConverter : ExpandableObjectConverter
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {

            byte result;
            // True for the segment type itself; string and other targets are decided by the base
            // converter.
            if (destinationType == typeof(CFviLineSegment))
            {
                result = 1;
                return result != 0;
            }
            result = (byte)(base.CanConvertTo(context, destinationType) ? 1 : 0);
            return result != 0;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Reads Ed before St but still writes the start first; for example St (1, 2) and
                // Ed (7, 5) gives "1, 2, 7, 5".
                if (value.GetType() == typeof(CFviLineSegment))
                {
                    CFviLineSegment cFviLineSegment = (CFviLineSegment)value;
                    CFviPoint ed = cFviLineSegment.Ed;
                    double y = ed.Y;
                    CFviPoint ed2 = cFviLineSegment.Ed;
                    double x = ed2.X;
                    CFviPoint st = cFviLineSegment.St;
                    double y2 = st.Y;
                    CFviPoint st2 = cFviLineSegment.St;
                    double x2 = st2.X;
                    return x2.ToString(CultureInfo.InvariantCulture) + ", " + y2.ToString(CultureInfo.InvariantCulture) + ", " + x.ToString(CultureInfo.InvariantCulture) + ", " + y.ToString(CultureInfo.InvariantCulture);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {

            byte result;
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
                // The split count of four keeps extra commas in the last field, and fewer than
                // four fields throws on indexing. The parsed values go to SX, SY, EX and EY, the
                // order ConvertTo writes them in.
                string[] array = value.ToString().Split(new char[1] { ',' }, 4);
                double sx = double.Parse(array[0], CultureInfo.InvariantCulture);
                double sy = double.Parse(array[1], CultureInfo.InvariantCulture);
                double ex = double.Parse(array[2], CultureInfo.InvariantCulture);
                double ey = double.Parse(array[3], CultureInfo.InvariantCulture);
                CFviLineSegment cFviLineSegment = default(CFviLineSegment);
                cFviLineSegment.SX = sx;
                cFviLineSegment.SY = sy;
                cFviLineSegment.EX = ex;
                cFviLineSegment.EY = ey;
                return RuntimeHelpers.GetObjectValue(cFviLineSegment);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    [Serializable]
    [TypeConverter(typeof(CFviLineSegmentConverter))]
    public struct CFviLineSegment : IFviDataObject
    {
        /// <summary>
        /// Number returned by GetDataID for this data kind.
        /// </summary>
        public const int DataID = 13;

        private double m_SX;

        private double m_SY;

        private double m_EX;

        private double m_EY;

        /// <summary>
        /// The this() call zeroes the four fields so the St and Ed setters may run inside the
        /// struct constructor; each native end point becomes a CFviPoint through CFviPoint's
        /// explicit conversion before being split into X and Y.
        /// </summary>
        public CFviLineSegment(braderio.DSGMT_T src)
            : this()
        {
            CFviPoint st = default(CFviPoint);
            st = (CFviPoint)src.st;
            St = st;
            CFviPoint ed = default(CFviPoint);
            ed = (CFviPoint)src.ed;
            Ed = ed;
        }

        /// <summary>
        /// Same steps for the SGMT_T form; how its end points are read is decided by CFviPoint's
        /// conversion.
        /// </summary>
        public CFviLineSegment(braderio.SGMT_T src)
            : this()
        {
            CFviPoint st = default(CFviPoint);
            st = (CFviPoint)src.st;
            St = st;
            CFviPoint ed = default(CFviPoint);
            ed = (CFviPoint)src.ed;
            Ed = ed;
        }

        /// <summary>
        /// Stores the coordinates as given; start and end may be equal, which gives a Width and
        /// Height of zero.
        /// </summary>
        public CFviLineSegment(double sx, double sy, double ex, double ey)
        {
            m_SX = sx;
            m_SY = sy;
            m_EX = ex;
            m_EY = ey;
        }

        public CFviLineSegment(CFviPoint st, CFviPoint ed)
            : this()
        {
            St = st;
            Ed = ed;
        }

        public int GetDataID()
        {
            return DataID;
        }

        /// <summary>
        /// Every segment hashes to the same value, so equal segments always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviLineSegment ope1, CFviLineSegment ope2)
        {
            // Boxes ope2 and uses the inherited value-type Equals, which compares the four
            // coordinates.
            return ope1.Equals(RuntimeHelpers.GetObjectValue(ope2));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviLineSegment ope1, CFviLineSegment ope2)
        {
            CFviLineSegment cFviLineSegment = ope1;

            return ((!cFviLineSegment.Equals(RuntimeHelpers.GetObjectValue(ope2))) ? 1 : 0) != 0;
        }

        /// <summary>
        /// The explicit operators only forward to the matching constructor or To method.
        /// </summary>
        public static explicit operator CFviLineSegment(braderio.DSGMT_T src)
        {
            return new CFviLineSegment(src);
        }

        public static explicit operator CFviLineSegment(braderio.SGMT_T src)
        {
            return new CFviLineSegment(src);
        }

        public static explicit operator braderio.SGMT_T(CFviLineSegment src)
        {
            return src.ToSGMT_T();
        }

        public static explicit operator braderio.DSGMT_T(CFviLineSegment src)
        {
            return src.ToDSGMT_T();
        }

        /// <summary>
        /// Each end is built as a fresh CFviPoint from the fields and converted with ToPNT_T, so
        /// any rounding or narrowing is decided by CFviPoint, not here.
        /// </summary>
        public braderio.SGMT_T ToSGMT_T()
        {
            braderio.SGMT_T result = default(braderio.SGMT_T);
            {
                CFviPoint st = St;
                braderio.PNT_T pNT_T = st.ToPNT_T();
                result.st = pNT_T;
                CFviPoint ed = Ed;
                braderio.PNT_T pNT_T2 = ed.ToPNT_T();
                result.ed = pNT_T2;
            }
            return result;
        }

        /// <summary>
        /// Double-precision counterpart of ToSGMT_T, using ToDPNT_T for each end.
        /// </summary>
        public braderio.DSGMT_T ToDSGMT_T()
        {
            braderio.DSGMT_T result = default(braderio.DSGMT_T);
            {
                CFviPoint st = St;
                braderio.DPNT_T dPNT_T = st.ToDPNT_T();
                result.st = dPNT_T;
                CFviPoint ed = Ed;
                braderio.DPNT_T dPNT_T2 = ed.ToDPNT_T();
                result.ed = dPNT_T2;
            }
            return result;
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.SX")]
        public double SX
        {
            get
            {
                return m_SX;
            }
            set
            {
                double num = value;
                m_SX = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.SY")]
        public double SY
        {
            get
            {
                return m_SY;
            }
            set
            {
                double num = value;
                m_SY = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.EX")]
        public double EX
        {
            get
            {
                return m_EX;
            }
            set
            {
                double num = value;
                m_EX = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.EY")]
        public double EY
        {
            get
            {
                return m_EY;
            }
            set
            {
                double num = value;
                m_EY = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.St")]
        public CFviPoint St
        {
            // Returns a new point on each read, so changing its X or Y does not write back; assign
            // St as a whole to move the start.
            get
            {
                return new CFviPoint(m_SX, m_SY);
            }
            set
            {
                m_SX = value.X;
                m_SY = value.Y;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.Ed")]
        public CFviPoint Ed
        {
            // Like St, a copy built from EX and EY; assign Ed to move the end.
            get
            {
                return new CFviPoint(m_EX, m_EY);
            }
            set
            {
                m_EX = value.X;
                m_EY = value.Y;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.Width")]
        public double Width
        {
            // End X minus start X; for example SX 10 and EX 4 give -6. There is no setter, so the
            // width changes only by moving an end.
            get
            {
                return m_EX - m_SX;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLineSegment.Height")]
        public double Height
        {
            get
            {
                // End Y minus start Y, signed the same way as Width; for example SY 2 and EY 9
                // give 7.
                return m_EY - m_SY;
            }
        }
    }
}
