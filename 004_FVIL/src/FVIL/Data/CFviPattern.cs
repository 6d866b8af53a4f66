/*
 * Wraps a native pattern object, an image that also carries a mask buffer, and exposes its
 * settings, mask copying and mask pixel access. Option and the mask values are read and written on
 * the native object through Body at each access, while Caption and FilePath live only in managed
 * fields. XML output writes the base image elements and then RegistRect, CenterMark, Option,
 * Caption and FilePath, and _ReadElement expects them back in that order. When a native call
 * reports failure, it becomes a CFviException carrying the error code read from the native object
 * and the calling method's name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVCL.Data;
namespace FVIL.Data;

[Serializable]
public partial class CFviPattern : CFviImage
{
	public const int DataID = 101;

	/// <summary>
	/// This field is not null after _Constructor, and the Caption setter turns null into an empty
	/// string; m_FilePath follows the same rule.
	/// </summary>
	protected string m_Caption;

	protected string m_FilePath;

	internal unsafe CFvPattern* _fvcl()
	{
		return (CFvPattern*)base.Body.ToPointer();
	}

	/// <summary>
	/// Starts both managed strings empty, so the null checks in WriteXml pass and both elements get
	/// written.
	/// </summary>
	internal new void _Constructor()
	{
		m_Caption = "";
		m_FilePath = "";
	}

	public static int MakePatternRevision()
	{
		return CFvPattern.MakePatternRevision();
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviPattern(IntPtr body)
		: base(body)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	protected override bool _ReadElement(XmlReader reader)
	{
		// Each optional element is read only if the reader stands on it after the previous one. A
		// missing element is therefore skipped, but one placed out of WriteXml's order is not read
		// here.
		base._ReadElement(reader);
		if (reader.Name == "RegistRect")
		{
			RegistRect = reader.ReadRectangleElement(reader.Name);
		}
		if (reader.Name == "CenterMark")
		{
			CenterMark = reader.ReadPointElement(reader.Name);
		}
		if (reader.Name == "Option")
		{
			Option = (int)reader.ReadElement(reader.Name, typeof(int));
		}
		if (reader.Name == "Caption")
		{
			Caption = reader.ReadElement(reader.Name);
		}
		if (reader.Name == "FilePath")
		{
			FilePath = reader.ReadElement(reader.Name);
		}
		return true;
	}

	public override void ReadXml(XmlReader reader)
	{
		base.ReadXml(reader);
	}

	public override void WriteXml(XmlWriter writer)
	{
		base.WriteXml(writer);
		// The write order here matches the order in which _ReadElement checks for the elements.
		CFviRectangle registRect = RegistRect;
		writer.WriteElement("RegistRect", registRect);
		CFviPoint centerMark = CenterMark;
		writer.WriteElement("CenterMark", centerMark);
		writer.WriteElement("Option", Option);
		if (Caption != null)
		{
			writer.WriteElement("Caption", Caption);
		}
		if (FilePath != null)
		{
			writer.WriteElement("FilePath", FilePath);
		}
	}

	public override XmlSchema GetSchema()
	{
		return null;
	}

	public override int GetDataID()
	{
		return DataID;
	}

	public override object Clone()
	{
		CFviPattern cFviPattern = new CFviPattern();
		cFviPattern.CopyFrom(this);
		return cFviPattern;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviPattern ope1, CFviPattern ope2)
	{
		// Two null references are equal, and a null left side against a non-null right side is
		// unequal; otherwise Equals decides.
		if (object.ReferenceEquals(ope1, null))
		{
			return object.ReferenceEquals(ope2, null);
		}
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviPattern ope1, CFviPattern ope2)
	{
		if (!(ope1 == ope2))
		{
			return true;
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Returns the same value for every instance, which stays consistent with equality that
		// compares contents.
		return 0;
	}

	/// <summary>
	/// Overrides the base with no action, so no body syncing runs for patterns.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void SaveToBody()
	{
	}

	/// <summary>
	/// Likewise does nothing, so the base loading step is not run.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void LoadFromBody()
	{
	}

	public override void SetSize(ImageSize image_size)
	{
		try
		{
			// Sizes the image through the four-argument overload, then copies Depth and ImageInfo.
			// A failure anywhere is rethrown with the same error code under this method's name.
			SetSize(image_size.HorzSize, image_size.VertSize, image_size.ImageType, image_size.Channel);
			Depth = image_size.Depth;
			ImageInfo = image_size.ImageInfo;
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Data::CFviPattern::SetSize");
		}
	}

	public override void SetSize(Size size, ImageType type, int ch)
	{
		try
		{
			// Delegates to the five-argument SetSize with 0 as its last argument, and errors keep
			// their code but are reported under this method's name.
			SetSize(size.Width, size.Height, type, ch, 0);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Data::CFviPattern::SetSize");
		}
	}

	public override void SetSize(int horz, int vert, ImageType type, int ch)
	{
		try
		{
			// Behaves the same as the Size overload, taking width and height as separate values.
			SetSize(horz, vert, type, ch, 0);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Data::CFviPattern::SetSize");
		}
	}

	[CFviDescription("P:FVIL.Data.CFviPattern.Option")]
	[Category("Parameter")]
	public virtual unsafe int Option
	{
		get
		{
			return CFviPattern._fvcl_get_Option((CFvPattern*)base.Body.ToPointer());
		}
		set
		{
			CFviPattern._fvcl_set_Option((CFvPattern*)base.Body.ToPointer(), value);
		}
	}

	[CFviDescription("P:FVIL.Data.CFviPattern.Caption")]
	[Category("Parameter")]
	public virtual string Caption
	{
		get
		{
			return m_Caption;
		}
		set
		{
			// Null is stored as an empty string, so the getter never returns null once this setter
			// has run.
			if (value == null)
			{
				m_Caption = "";
			}
			else
			{
				m_Caption = value;
			}
		}
	}

	[CFviDescription("P:FVIL.Data.CFviPattern.FilePath")]
	[Category("Parameter")]
	public virtual string FilePath
	{
		get
		{
			return m_FilePath;
		}
		set
		{
			if (value == null)
			{
				m_FilePath = "";
			}
			else
			{
				m_FilePath = value;
			}
		}
	}

	public virtual unsafe void MaskCopyFrom(CFviImage image, FVIL.Data.Pattern.MaskBit maskbit)
	{
		IntPtr body;
		// The native call returns false on failure, and the error code is then read from this
		// pattern's native object, not from image.
		if (!CFviPattern._fvcl_MaskCopyFrom((CFvPattern*)Body.ToPointer(), image._fvcl(), (int)maskbit))
		{
			body = Body;
			throw new CFviException(CFviPattern.ErrorCode((FVCL.CFvObject*)body.ToPointer()), "FVIL::Data::CFviPattern::MaskCopyFrom");
		}
	}

	public virtual unsafe void MaskCopyFrom(CFviImage image)
	{
		IntPtr body;
		// Does the same as the overload above but passes no mask bit argument.
		if (!CFviPattern._fvcl_MaskCopyFrom((CFvPattern*)Body.ToPointer(), image._fvcl()))
		{
			body = Body;
			throw new CFviException(CFviPattern.ErrorCode((FVCL.CFvObject*)body.ToPointer()), "FVIL::Data::CFviPattern::MaskCopyFrom");
		}
	}

	public virtual unsafe void MaskCopyTo(CFviImage image, FVIL.Data.Pattern.MaskBit maskbit)
	{
		IntPtr body;
		// Copies the other way, from this pattern's mask into image, with the same error handling.
		if (!CFviPattern._fvcl_MaskCopyTo((CFvPattern*)Body.ToPointer(), image._fvcl(), (int)maskbit))
		{
			body = Body;
			throw new CFviException(CFviPattern.ErrorCode((FVCL.CFvObject*)body.ToPointer()), "FVIL::Data::CFviPattern::MaskCopyTo");
		}
	}

	public virtual unsafe void MaskCopyTo(CFviImage image)
	{
		IntPtr body;
		if (!CFviPattern._fvcl_MaskCopyTo((CFvPattern*)Body.ToPointer(), image._fvcl()))
		{
			body = Body;
			throw new CFviException(CFviPattern.ErrorCode((FVCL.CFvObject*)body.ToPointer()), "FVIL::Data::CFviPattern::MaskCopyTo");
		}
	}

	/// <summary>
	/// Each call builds a new scanner over the mask buffer; GetMaskPixel does the same.
	/// </summary>
	public virtual void SetMaskPixel(int x, int y, CFviPixel pixel)
	{
		GetMaskPixelScanner().SetPixel(x, y, pixel);
	}

	public virtual CFviPixel GetMaskPixel(int x, int y)
	{
		return GetMaskPixelScanner().GetPixel(x, y);
	}

	public virtual unsafe CFviPixelScanner GetMaskPixelScanner()
	{
		// The scanner starts at the mask's (0,0) address and uses the image's width and height but
		// the mask's own type and row stride. Its handle is zero, so Converter.ConvertTo on it
		// takes the LockBits path instead of FromHbitmap.
		void* address = CFviPattern._fvcl_GetMaskImageAdrs((CFvPattern*)Body.ToPointer(), 0u, 0u);
		return new CFviPixelScanner(new IntPtr(address), HorzSize, VertSize, MaskImageType, MaskHorzByte, new IntPtr(0));
	}

	[XmlIgnore]
	[Browsable(false)]
	[ReadOnly(true)]
	public virtual unsafe uint MaskMemSize
	{
		// Gives the mask memory size as a 32-bit value, and MaskMemSize64 reports the same figure
		// as a 64-bit value.
		get
		{
			return CFviPattern._fvcl_get_MaskMemSize((CFvPattern*)base.Body.ToPointer());
		}
	}

	[XmlIgnore]
	[Browsable(false)]
	[ReadOnly(true)]
	public virtual unsafe ulong MaskMemSize64
	{
		get
		{
			return CFviPattern._fvcl_get_MaskMemSize64((CFvPattern*)base.Body.ToPointer());
		}
	}

	[XmlIgnore]
	[Browsable(false)]
	[ReadOnly(true)]
	public virtual unsafe uint MaskHorzByte
	{
		get
		{
			return CFviPattern._fvcl_get_MaskHorzByte((CFvPattern*)base.Body.ToPointer());
		}
	}

	[XmlIgnore]
	[Browsable(false)]
	[ReadOnly(true)]
	public virtual unsafe ImageType MaskImageType
	{
		get
		{
			return (ImageType)CFviPattern._fvcl_get_MaskImageType((CFvPattern*)base.Body.ToPointer());
		}
	}

	/// <summary>
	/// On explicit disposal, OnDispose runs first and base.Dispose(true) still runs if it throws.
	/// The finalizer path skips OnDispose and only calls the base.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				OnDispose();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}
