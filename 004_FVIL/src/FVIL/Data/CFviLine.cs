/*
 * Represents a straight line by three coefficients a, b and c and converts it to and from three
 * native line structures and a text form. F_LH_LINE and DLINE_T carry the coefficients as doubles
 * and are copied unchanged. braderio.LINE holds integers with a and b scaled by 65536 and c by 16,
 * so converting to it multiplies and truncates and converting from it multiplies by the
 * reciprocals. The converter writes "a, b, c" in the invariant culture and ConvertFrom reads the
 * same three fields back.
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
    internal class CFviLineConverter : ExpandableObjectConverter
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {

            byte result;
            // True for CFviLine itself; string and other targets are decided by the base
            // converter.
            if (destinationType == typeof(CFviLine))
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
                // Formats only a boxed CFviLine; for example a = 1, b = -0.5, c = 12 gives "1,
                // -0.5, 12".
                if (value.GetType() == typeof(CFviLine))
                {
                    CFviLine cFviLine = (CFviLine)value;
                    double c = cFviLine.c;
                    double b = cFviLine.b;
                    double a = cFviLine.a;
                    return a.ToString(CultureInfo.InvariantCulture) + ", " + b.ToString(CultureInfo.InvariantCulture) + ", " + c.ToString(CultureInfo.InvariantCulture);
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
                // The split count of three keeps extra commas inside the c field; fewer than three
                // fields throws on indexing, and a field that is not a number makes double.Parse
                // throw.
                string[] array = value.ToString().Split(new char[1] { ',' }, 3);
                double x = double.Parse(array[0], CultureInfo.InvariantCulture);
                double y = double.Parse(array[1], CultureInfo.InvariantCulture);
                double l = double.Parse(array[2], CultureInfo.InvariantCulture);
                CFviLine cFviLine = default(CFviLine);
                cFviLine.a = x;
                cFviLine.b = y;
                cFviLine.c = l;
                return RuntimeHelpers.GetObjectValue(cFviLine);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    [Serializable]
    [TypeConverter(typeof(CFviLineConverter))]
    public struct CFviLine : IFviDataObject
    {
        /// <summary>
        /// Number returned by GetDataID for this data kind.
        /// </summary>
        public const int DataID = 12;

        private double m_A;

        private double m_B;

        private double m_C;

        public CFviLine(braderio.F_LH_LINE src)
        {
            m_A = src.a;
            m_B = src.b;
            m_C = src.c;
        }

        public CFviLine(braderio.DLINE_T src)
        {
            m_A = src.a;
            m_B = src.b;
            m_C = src.c;
        }

        /// <summary>
        /// 1.52587890625E-05 is 1/65536 and 0.0625 is 1/16, undoing the scaling in ToLINE; for
        /// example a stored as 32768 becomes 0.5 and c stored as 40 becomes 2.5.
        /// </summary>
        public CFviLine(braderio.LINE src)
        {
            m_A = src.a * 1.52587890625E-05;
            m_B = src.b * 1.52587890625E-05;
            m_C = src.c * 0.0625;
        }

        public CFviLine(double a, double b, double c)
        {
            m_A = a;
            m_B = b;
            m_C = c;
        }

        public int GetDataID()
        {
            return DataID;
        }

        /// <summary>
        /// Every line hashes to the same value, so equal lines always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviLine ope1, CFviLine ope2)
        {
            // Boxes ope2 and uses the inherited value-type Equals, which compares a, b and c.
            return ope1.Equals(RuntimeHelpers.GetObjectValue(ope2));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviLine ope1, CFviLine ope2)
        {
            CFviLine cFviLine = ope1;

            return ((!cFviLine.Equals(RuntimeHelpers.GetObjectValue(ope2))) ? 1 : 0) != 0;
        }

        /// <summary>
        /// The explicit operators only forward to the matching constructor or To method, so they
        /// follow the same scaling rules.
        /// </summary>
        public static explicit operator CFviLine(braderio.F_LH_LINE src)
        {
            return new CFviLine(src);
        }

        public static explicit operator CFviLine(braderio.DLINE_T src)
        {
            return new CFviLine(src);
        }

        public static explicit operator CFviLine(braderio.LINE src)
        {
            return new CFviLine(src);
        }

        public static explicit operator braderio.LINE(CFviLine src)
        {
            return src.ToLINE();
        }

        public static explicit operator braderio.DLINE_T(CFviLine src)
        {
            return src.ToDLINE_T();
        }

        public static explicit operator braderio.F_LH_LINE(CFviLine src)
        {
            return src.ToF_LH_LINE();
        }

        /// <summary>
        /// The casts truncate toward zero, so detail finer than 1/65536 for a and b and 1/16 for c
        /// is lost; for example c = 2.3 gives 36.8, stored as 36, which reads back as 2.25. Scaled
        /// values outside the int range give an unspecified result, as C# defines for unchecked
        /// double-to-int casts.
        /// </summary>
        public braderio.LINE ToLINE()
        {
            braderio.LINE result = default(braderio.LINE);
            result.a = (int)(m_A * 65536.0);
            result.b = (int)(m_B * 65536.0);
            result.c = (int)(m_C * 16.0);
            return result;
        }

        /// <summary>
        /// Copies the doubles unchanged, as ToF_LH_LINE does, so neither of these two loses
        /// precision.
        /// </summary>
        public braderio.DLINE_T ToDLINE_T()
        {
            braderio.DLINE_T result = default(braderio.DLINE_T);
            result.a = m_A;
            result.b = m_B;
            result.c = m_C;
            return result;
        }

        public braderio.F_LH_LINE ToF_LH_LINE()
        {
            braderio.F_LH_LINE result = default(braderio.F_LH_LINE);
            result.a = m_A;
            result.b = m_B;
            result.c = m_C;
            return result;
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLine.a")]
        public double a
        {
            get
            {
                return m_A;
            }
            set
            {
                double num = value;
                m_A = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLine.b")]
        public double b
        {
            get
            {
                return m_B;
            }
            set
            {
                double num = value;
                m_B = num;
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviLine.c")]
        public double c
        {
            get
            {
                return m_C;
            }
            set
            {
                double num = value;
                m_C = num;
            }
        }
    }
}
