/*
 * Two property-grid converters turn a DioInfo or BitInfo into a comma-joined one-line string. Any
 * other value or target type goes to the SortingConverter base.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace FVIL.IO
{
	/// <summary>Shows a DioInfo as a one-line summary in a property grid.</summary>
	class DioInfoConverter : SortingConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is DioInfo)
			{
				DioInfo src = (DioInfo)value;
				// The plugin assembly appears as its file name only, so a full path ending in
				// dio.dll shows as dio.dll. A blank or whitespace-only path gives an empty field
				// between the commas.
				return string.Format("{0},{1},{2},{3},{4}",
					src.Kind,
					src.DeviceID,
					src.PluginAssembly.Trim() == "" ? "" : Path.GetFileName(src.PluginAssembly),
					src.PluginClassName,
					src.SimulatorOption);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>Shows a BitInfo as "bit,name".</summary>
	class BitInfoConverter : SortingConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is BitInfo)
			{
				BitInfo src = (BitInfo)value;
				// For example, bit 3 named Ready shows as 3,Ready.
				return string.Format("{0},{1}", src.Bit, src.Name);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
