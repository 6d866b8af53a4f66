/*
 * Holds one lighting control setting: a value, a low and high bound, and a unit factor. It can be
 * cloned, copied and compared field by field. The attached converter shows it as a
 * "Value,RangeL,RangeH,Unit" string in property grids. The bounds are stored but never enforced on
 * Value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.Xml.Serialization;
using FVIL;
using FVIL.Data;

namespace FVIL.Imaging
{
    #region LightInfo

    /// <summary>
    /// 照明の制御単位の規定用クラス
    /// </summary>
    [Serializable, TypeConverter(typeof(LightInfoConverter))]
    internal class LightInfo : ICloneable, IFviCopyable
    {
        #region Constructors

        public LightInfo()
        {
        }

        /// <summary>
        /// Stored as given; nothing checks RangeL &lt;= val &lt;= RangeH or that unit is non-zero.
        /// </summary>
        public LightInfo(int val, int rangeL, int rangeH, double unit)
        {
            Value = val;
            RangeL = rangeL;
            RangeH = rangeH;
            Unit = unit;
        }

        #endregion

        #region Fields

        private int m_Value;
        private int m_RangeL;
        private int m_RangeH;
        /// <summary>
        /// The parameterless constructor leaves Unit at 1.0 and the three ints at 0.
        /// </summary>
        private double m_Unit = 1.0;

        #endregion

        #region Properties

        [Category("Parameter"), CFviDescription("P:FVIL.Imaging.LightInfo.Value")]
        public virtual int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        [Category("Parameter"), CFviDescription("P:FVIL.Imaging.LightInfo.RangeL")]
        public virtual int RangeL
        {
            get { return m_RangeL; }
            set { m_RangeL = value; }
        }

        [Category("Parameter"), CFviDescription("P:FVIL.Imaging.LightInfo.RangeH")]
        public virtual int RangeH
        {
            get { return m_RangeH; }
            set { m_RangeH = value; }
        }

        [Category("Parameter"), CFviDescription("P:FVIL.Imaging.LightInfo.Unit")]
        public virtual double Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// All four fields are value types, so the clone shares no state with the original.
        /// </summary>
        public virtual object Clone()
        {
            LightInfo ret = new LightInfo();
            ret.CopyFrom(this);
            return ret;
        }

        public virtual object CopyFrom(object src)
        {
            // Copying from itself returns at once. Any other non-LightInfo source makes the cast
            // throw InvalidCastException.
            if (Object.ReferenceEquals(this, src)) { return this; }
            LightInfo srcck = (LightInfo)src;
            this.Value = srcck.Value;
            this.RangeL = srcck.RangeL;
            this.RangeH = srcck.RangeH;
            this.Unit = srcck.Unit;
            return this;
        }

        public override bool Equals(object src)
        {
            // 参照の比較による判定
            if (Object.ReferenceEquals(src, this)) { return true; }

            // 型、または強制流し込み失敗判定
            if (Object.ReferenceEquals(src, null)) { return false; }
            // Also true for subclass instances, so they are compared by these four fields alone.
            if ((src is LightInfo) == false) { return false; }
            try
            {
                // メンバーの比較による判定
                LightInfo lht = (LightInfo)src;
                if (this.Value != lht.Value) { return false; }
                if (this.RangeL != lht.RangeL) { return false; }
                if (this.RangeH != lht.RangeH) { return false; }
                // Unit is compared exactly: 0.1 + 0.2 and 0.3 count as different.
                if (this.Unit != lht.Unit) { return false; }
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Every instance returns 0. This matches Equals even after fields change, but hashed
            // collections put all instances in one bucket.
            return 0;
        }

        #endregion
    }
    internal class LightInfoConverter:SortingConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            // This class's ConvertTo turns a LightInfo only into a string; every other destination
            // goes to the base converter.
            if (destinationType == typeof(LightInfo)) { return true; }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value is LightInfo))
            {
                LightInfo lin = (LightInfo)value;
                // Example: 50, 0, 255, 0.5 gives "50,0,255,0.5". No format provider is passed, so
                // the current culture's decimal separator is used for Unit.
                return string.Format("{0},{1},{2},{3}", lin.Value, lin.RangeL, lin.RangeH, lin.Unit);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // No parsing of the comma form is added here; reading back is left entirely to the
            // base converter.
            return base.ConvertFrom(context, culture, value);
        }

    }
    #endregion
}
