/*
 * Gives designers a type converter for BorderMode that offers four modes as standard choices but
 * does not restrict entry to them.
 */
using System;

using System.Runtime.InteropServices;
using System.ComponentModel;
using FVIL.Filter;

namespace FVIL.Conversion
{
    class NiblackBorderModeConverter : EnumConverter
    {
        public NiblackBorderModeConverter() : base(typeof(BorderMode)) {
        }

        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }

        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            // Returning false allows values outside the standard list, such as other BorderMode
            // members, to be accepted.
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            try {
                // The order of the array is the order in which the choices are listed.
                var values = new BorderMode[4];
                {
                    values[0] = BorderMode.None;
                    values[1] = BorderMode.Continuous;
                    values[2] = BorderMode.Mirror1;
                    values[3] = BorderMode.Mirror2;
                }
                return new StandardValuesCollection(values);
            } catch (Exception ex) {
                return null;
            }
        }
    }
}
