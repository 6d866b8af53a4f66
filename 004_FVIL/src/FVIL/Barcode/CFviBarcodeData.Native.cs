/*
 * Gives barcode data text and raw-byte access through native getters and setters, turning a
 * setter's false return into an INVALID_PARAMETER exception, and supplies the XML reading helpers
 * for the barcode result and data classes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace FVIL.Barcode
{
	public partial class CFviBarcodeData
	{
		public CFviBarcodeData() : this(FVCL.Record.New<FVCL.Barcode.CFvBarcodeData>()) { }

		/// <summary>The text the code carries.</summary>
		public virtual unsafe string Text
		{
			get { return FVCL.Barcode.CFvBarcodeData.GetText(_fvcl()); }
			set { if (!FVCL.Barcode.CFvBarcodeData.SetText(_fvcl(), value)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcodeData::Text::set"); }
		}

		/// <summary>The data bytes of the code.</summary>
		public virtual unsafe byte[] RawData
		{
			get { return FVCL.Barcode.CFvBarcodeData.GetRaw(_fvcl()); }
			set { if (!FVCL.Barcode.CFvBarcodeData.SetRaw(_fvcl(), value)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcodeData::RawData::set"); }
		}
	}

	public partial class CFviBarcodeResult
	{
		/// <summary>
		/// Reading an element is delegated to Module1.ReadXmlElement with the expected element name
		/// and type.
		/// </summary>
		static object _ReadValue(XmlReader reader, string name, Type type) { return Module1.ReadXmlElement(reader, name, type); }
	}
}

namespace FVIL
{
	/// <summary>XML reading of the barcode results.</summary>
	internal static class BarcodeXml
	{
		internal static FVIL.Barcode.CFviBarcodeData _ReadCFviBarcodeData(this XmlReader reader)
		{
			// A new XmlSerializer for the data type is built on every call and reads one element
			// starting at the reader's current position.
			return (FVIL.Barcode.CFviBarcodeData)new XmlSerializer(typeof(FVIL.Barcode.CFviBarcodeData)).Deserialize(reader);
		}
	}
}
