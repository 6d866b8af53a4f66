using System;
using System.ComponentModel;

namespace FVIL.Ports
{
    /// <summary>
    /// TypeConverter to provide a list of possible standard data bits amounts for the PropertyGrid.
    /// </summary>
    internal class SerialDataBitsConverter : Int32Converter
    {
        #region Methods

        /// <summary>
        /// Overridden to return true.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Always returns <c>true</c>.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the PropertyGrid show a drop-down list of data-bit counts.
            return true;
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Always returns <c>false</c>.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Not exclusive, so any integer can still be typed in; the range 5 to 8 is offered,
            // not enforced here.
            return false;
        }

        /// <summary>
        /// Overridden to supply the array of standard data bits amounts.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Array of standard data bits amounts.</returns>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // Data bits per character, 5 to 8 inclusive.
                return new StandardValuesCollection(new int[] { 5, 6, 7, 8 });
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
