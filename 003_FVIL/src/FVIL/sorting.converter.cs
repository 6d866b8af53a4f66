/*
 * Expandable converter that lists properties in the order Type.GetProperties returns them, instead
 * of the default alphabetical order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FVIL
{
    internal class SortingConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(
            ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var properties = base.GetProperties(context, value, attributes);

            var names = new List<string>();
            // The names come from the runtime type of value, so a null value throws here.
            foreach (var info in value.GetType().GetProperties())
            {
                names.Add(info.Name);
            }

            return properties.Sort(names.ToArray());
        }
    }
}
