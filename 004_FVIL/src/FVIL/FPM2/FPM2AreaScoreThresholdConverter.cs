/*
 * Supplies a property-grid drop-down of the eleven values 0 to 100 in steps of ten for an integer
 * property. Because the list is not exclusive, the grid still accepts typed values outside it.
 */
using System;
using System.Security.Permissions;
using System.ComponentModel;


namespace FVIL.FPM2
{
    internal class FPM2AreaScoreThresholdConverter : Int32Converter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                return new TypeConverter.StandardValuesCollection((new Int32[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }


}
