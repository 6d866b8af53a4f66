/*
 * Gives a CameraParam the property-grid summary Type[Index],IsAuto,commands, with the commands
 * joined by semicolons.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace FVIL.Imaging
{
	internal class CameraParamConverter : SummaryConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			CameraParam src = value as CameraParam;
			// The as-cast gives null for anything that is not a CameraParam, so such values go to
			// the base converter.
			if (destinationType == typeof(string) && src != null)
				return string.Format("{0}[{1}],{2},{3}", src.Type, src.Index, src.IsAuto, string.Join(";", src.Commands));
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
