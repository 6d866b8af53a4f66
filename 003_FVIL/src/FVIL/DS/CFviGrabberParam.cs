/*
 * Holds the settings that pick a capture device and renderer for a DirectShow filter graph: the
 * category and renderer CLSID strings, plus filter, pin, capture-format and sample-format
 * descriptions. Values reach an instance through the constructors, the property setters, CopyFrom,
 * or Load. Load reads an XML file into a temporary object and copies it over this one. Clone and
 * CopyFrom share one property-by-property assignment, and Equals compares the same six properties,
 * so any new property has to be added to CopyFrom and Equals together.
 */
using System;
using System.Xml.Serialization;

namespace FVIL.DS
{
	/// <summary>
	/// Parameters for filter graph
	/// </summary>
	[Serializable()]
	[System.ComponentModel.TypeConverter(typeof(CFviGrabberParamConverter))]
	public class CFviGrabberParam :
		System.ICloneable,
		IFviCopyable,
		IFviFileAccess
	{
		// Constructors

		public CFviGrabberParam() : base()
		{
		}

		/// <summary>
		/// Stores the three objects as given; FilterCategory, SampleFormatInfo and RenderID keep
		/// their field defaults.
		/// </summary>
		public CFviGrabberParam(CFviFilterInfo filter_info, CFviPinInfo pin_info, CFviFormatInfo format_info)
		{
			FilterInfo = filter_info;
			FilterPinInfo = pin_info;
			FilterFormatInfo = format_info;
		}

		/// <summary>
		/// Starts from the field defaults, then overwrites every property with the values read from
		/// the file.
		/// </summary>
		public CFviGrabberParam(string filename)
		{
			Load(filename);
		}


		private string m_FilterCategory = "{860BB310-5D01-11d0-BD3B-00A0C911CE86}";	// CLSID_VideoInputDeviceCategory
		private CFviFilterInfo m_FilterInfo = new CFviFilterInfo();
		private CFviPinInfo m_PinInfo = new CFviPinInfo();
		private CFviFormatInfo m_FormatInfo = new CFviFormatInfo();
		private CFviFormatInfo m_SampleFormatInfo
			= new CFviFormatInfo(
				"{73646976-0000-0010-8000-00AA00389B71}",
				"{E436EB7D-524F-11CE-9F53-0020AF0BA770}",
				"{05589F80-C356-11CE-BF01-00AA0055595A}");
		private string m_RenderID = "{C1F400A4-3F08-11D3-9F0B-006008039E37}";	// CLSID_VideoRenderer


		/// <summary>
		/// Category GUID <br/>
		/// default : {860BB310-5D01-11d0-BD3B-00A0C911CE86}	// CLSID_VideoInputDeviceCategory
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberParam.FilterCategory")]
		public virtual string FilterCategory
		{
			get { return m_FilterCategory;  }
			set { m_FilterCategory = value; }
		}

		/// <summary>
		/// Filter parameters
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberParam.FilterInfo")]
		public virtual CFviFilterInfo FilterInfo
		{
			get { return m_FilterInfo;  }
			set { m_FilterInfo = value; }
		}

		/// <summary>
		/// Pin parameters
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberParam.FilterPinInfo")]
		public virtual CFviPinInfo FilterPinInfo
		{
			get { return m_PinInfo;  }
			set { m_PinInfo = value; }
		}

		/// <summary>
		/// Format parameters
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberParam.FilterFormatInfo")]
		public virtual CFviFormatInfo FilterFormatInfo
		{
			get { return m_FormatInfo;  }
			set { m_FormatInfo = value; }
		}

		/// <summary>
		/// Sample Format parameters
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberParam.SampleFormatInfo")]
		public virtual CFviFormatInfo SampleFormatInfo
		{
			get { return m_SampleFormatInfo; }
			set { m_SampleFormatInfo = value; }
		}

		/// <summary>
		/// Default is : CLSID_VideoRenderer<br/>
		/// {C1F400A4-3F08-11D3-9F0B-006008039E37}
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberParam.RenderID")]
		public virtual string RenderID
		{
			get { return m_RenderID;  }
			set { m_RenderID = value; }
		}


		// Load & Save

		public virtual void Load(string filename)
		{
			var src = FVIL.File.Function.LoadXml<CFviGrabberParam>(filename);
			// Copying into this instance rather than replacing it is what lets the string
			// constructor and existing references to this object pick up the loaded values.
			CopyFrom(src);
		}

		public virtual void Save(string filename)
		{
			FVIL.File.Function.SaveXml(filename, this);
		}


		// Clone

		public virtual object Clone()
		{
			var result = new CFviGrabberParam();
			result.CopyFrom(this);
			return result;
		}

		public virtual object CopyFrom(object src)
		{
			// Copying onto itself returns at once; a source of another type makes the cast below
			// throw InvalidCastException, which is not caught here.
			if (System.Object.ReferenceEquals(this, src)) return this;

			var s = (CFviGrabberParam)src;

			this.FilterCategory = s.FilterCategory;
			this.FilterInfo = s.FilterInfo;
			this.FilterPinInfo = s.FilterPinInfo;
			this.FilterFormatInfo = s.FilterFormatInfo;
			this.SampleFormatInfo = s.SampleFormatInfo;
			this.RenderID = s.RenderID;

			return this;
		}

		public override bool Equals(object src)
		{
			try
			{
				// A source of another type makes this cast throw, and the catch turns that into
				// false; a null source casts without error and is rejected on the next line.
				var s = (CFviGrabberParam)src;

				if (System.Object.ReferenceEquals(s, null)) return false;
				if (this.FilterCategory != s.FilterCategory) return false;
				if (this.FilterInfo != s.FilterInfo) return false;
				if (this.FilterPinInfo != s.FilterPinInfo) return false;
				if (this.FilterFormatInfo != s.FilterFormatInfo) return false;
				if (this.SampleFormatInfo != s.SampleFormatInfo) return false;
				if (this.RenderID != s.RenderID) return false;

				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant hash stays consistent with Equals whatever the property values, since objects
		/// that compare equal always get equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}
	}
}
