/*
 * Property-grid converters for two DS types: each turns its value into a comma-separated summary
 * and passes every other conversion to SortingConverter.
 */
using System;
using System.ComponentModel;

namespace FVIL.DS
{
	/// <summary>Shows a CFviGrabberParam as a one-line summary in a property grid.</summary>
	internal class CFviGrabberParamConverter : SortingConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Any other target type, or a value of another type or null, falls through to the base
			// converter.
			if (destinationType == typeof(string) && value is CFviGrabberParam)
			{
				CFviGrabberParam src = (CFviGrabberParam)value;
				return string.Format("{0}, {1}", src.FilterInfo, src.FilterFormatInfo);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>Shows a CFviPinInfo as "name, direction".</summary>
	internal class CFviPinInfoConverter : SortingConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is CFviPinInfo)
			{
				CFviPinInfo src = (CFviPinInfo)value;
				return string.Format("{0}, {1}", src.Name, src.Direction);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

namespace FVIL.DS
{
	/// <summary>Result codes the grabber's checks return.</summary>
	internal static class CFviError
	{
		/// <summary>
		/// Zero is the success code.
		/// </summary>
		public const int ERR_NONE = 0;
	}
}
