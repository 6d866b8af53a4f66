/*
 * Type converter attached to CFviFilterInfo. In a property grid it shows the object as its
 * ToString text and expands it into its properties. Ordering of those properties comes from
 * SortingConverter; conversion from other types is left entirely to the base class.
 */
using System;

namespace FVIL.DS
{
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Globalization;
    using System.Xml.Serialization;

    internal class CFviFilterInfoConverter : SortingConverter
    {
        public override bool CanConvertTo(
            ITypeDescriptorContext context, Type destinationType)
        {
            // Reports true for the CFviFilterInfo type itself, although ConvertTo below handles
            // only string; every other target is passed to the base class.
            if (destinationType == typeof(CFviFilterInfo))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only a CFviFilterInfo going to string is handled here, using its "Name, Index" form.
            if (destinationType == typeof(string) && value is CFviFilterInfo)
            {
                CFviFilterInfo tc = (CFviFilterInfo)value;
                return tc.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context, Type sourceType)
        {
            /* 基底クラスに処理を任せます。*/
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            /* 基底クラスに処理を任せます。 */
            return base.ConvertFrom(context, culture, value);
        }
    }
}
