using System;
using System.ComponentModel;

namespace FVIL.Ports
{
    /// <summary>
    /// TypeConverter to provide a list of possible standard baud rates for the PropertyGrid.
    /// </summary>
    internal class SerialBaudRateConverter : Int32Converter
    {
        #region Methods

        /// <summary>
        /// Overridden to return true.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Always returns <c>true</c>.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the PropertyGrid show a drop-down list of rates.
            return true;
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Always returns <c>false</c>.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Not exclusive, so a rate outside the list, for example 250000, can still be typed in
            // and is parsed as an Int32.
            return false;
        }

        /// <summary>
        /// Overridden to supply the array of baud rates.
        /// </summary>
        /// <param name="context">Not applicable.</param> 
        /// <returns>Array of standard baud rates.</returns>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // Ascending list where each entry is twice or 1.5 times the previous one: 9600,
                // 19200, 38400, then 57600, then 115200.
                return new StandardValuesCollection(new int[] { 9600, 19200, 38400, 57600, 115200 });
            }
            catch (Exception)
            {
                // A null collection means the grid offers no suggestions.
                return null;
            }
        }

        #endregion // Methods
    } //class
} //namespace
