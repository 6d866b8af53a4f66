using System;
using System.ComponentModel;
using System.IO.Ports;

namespace FVIL.Ports
{
    /// <summary>
    /// TypeConverter to provide a list of possible serial port names for the PropertyGrid.
    /// </summary>
    internal class SerialPortNameConverter : StringConverter
    {
        #region Methods

        /// <summary>
        /// Overridden to return true.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Always returns <c>true</c>.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the PropertyGrid show a drop-down list for this string
            // property.
            return true;
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Always returns <c>false</c>.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // False keeps the field editable, so a port name that is not in the list can still be
            // typed in.
            return false;
        }

        /// <summary>
        /// Overridden to supply the array of all serial port names on the current computer.
        /// </summary>
        /// <param name="context">Not applicable.</param>
        /// <returns>Array of serial port names on the current computer.</returns>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // Ports are read again each time the list opens, so ports added since start-up
                // appear; with no ports the list is empty.
                return new StandardValuesCollection(SerialPort.GetPortNames());
            }
            catch (Exception)
            {
                // Any exception from enumerating ports becomes a null collection instead of
                // reaching the grid.
                return null;
            }
        }

        #endregion // Methods
    } //class
} //namespace
