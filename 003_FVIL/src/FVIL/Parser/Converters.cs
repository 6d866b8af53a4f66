/*
 * Gives property displays a one-line text for objects. SummaryConverter uses the value's
 * ToString() text, or its short type name when that text is only the full type name, and passes
 * other conversions to SortingConverter. The parser and data converters use it unchanged, while
 * the serial-port converter writes the port settings instead.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace FVIL
{
	/// <summary>
	/// A SortingConverter whose one-line text is the value's ToString() (or its type name).
	/// </summary>
	internal class SummaryConverter : SortingConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null)
			{
				string text = value.ToString();
				// Without a ToString override the text equals the full type name, so only the name
				// without its namespace is shown.
				return (text == value.GetType().ToString()) ? value.GetType().Name : text;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

namespace FVIL.Parser
{
	internal class ParserInfoConverter : SummaryConverter { }
	internal class ParserThreadConverter : SummaryConverter { }
	internal class ParserNodeConverter : SummaryConverter { }
	internal class DataInfoConverter : SummaryConverter { }
	internal class DataObjectConverter : SummaryConverter { }
}

namespace FVIL.Ports
{
	internal class SerialPortInfoConverter : SummaryConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			SerialPortInfo src = value as SerialPortInfo;
			// The settings are joined with commas in this fixed order.
			if (destinationType == typeof(string) && src != null)
				return string.Format("{0},{1},{2},{3},{4}", src.PortName, src.BaudRate, src.Parity, src.DataBits, src.StopBits);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
