using System;
using System.Drawing;
using System.Runtime.Serialization;
using FVCL.Data;

namespace FVIL.Data.Pattern
{
	/// <summary>Bits of a pattern's mask pixels.</summary>
	[Flags]
	public enum MaskBit
	{
		Mask = 1,
		MASK = Mask,
		Essential = 2,
		ESSENTIAL = Essential,
		All = Mask | Essential,
	}
}

namespace FVIL.Data
{
	// Constructors, registration data and the mask plane of the pattern.
	public partial class CFviPattern
	{
		CFviRectangle m_RegistRect;
		CFviPoint m_CenterMark;

		/// <summary>An empty pattern.</summary>
		public CFviPattern() : base(CFvPattern.New())
		{
			_Constructor();
		}

		/// <summary>A pattern of the given size.</summary>
		public CFviPattern(ImageSize image_size) : this()
		{
			SetSize(image_size);
		}

		/// <summary>A pattern loaded from an image file.</summary>
		public CFviPattern(string filename) : this()
		{
			Load(filename);
		}

		protected CFviPattern(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		/// <summary>Image size changes clear the mask to the new size.</summary>
		public override unsafe void SetSize(int horz, int vert, ImageType type, int ch, int option)
		{
			base.SetSize(horz, vert, type, ch, option);
			CFvPattern.ResizeMask(_fvcl(), horz, vert);
		}

		/// <summary>Registered area of the pattern.</summary>
		public virtual CFviRectangle RegistRect
		{
			get { return m_RegistRect; }
			set { m_RegistRect = value; }
		}

		/// <summary>Centre mark of the pattern.</summary>
		public virtual CFviPoint CenterMark
		{
			get { return m_CenterMark; }
			set { m_CenterMark = value; }
		}

		/// <summary>Takes the pixels, mask, option and registration of another pattern, or an image's pixels.</summary>
		public override unsafe object CopyFrom(object @object)
		{
			base.CopyFrom(@object);
			CFviPattern src = @object as CFviPattern;
			if (src == null || object.ReferenceEquals(src, this)) return this;
			CFvPattern* s = src._fvcl(), d = _fvcl();
			CFvPattern.ResizeMask(d, s->MaskWidth, s->MaskHeight);
			long n = (long)s->MaskWidth * s->MaskHeight;
			for (long i = 0; i < n; i++) d->Mask[i] = s->Mask[i];
			d->Option = s->Option;
			m_RegistRect = src.m_RegistRect;
			m_CenterMark = src.m_CenterMark;
			Caption = src.Caption;
			FilePath = src.FilePath;
			return this;
		}

		void OnDispose()
		{
		}

		internal static unsafe int _fvcl_get_Option(CFvPattern* p) => p->Option;
		internal static unsafe void _fvcl_set_Option(CFvPattern* p, int value) => p->Option = value;
		internal static unsafe int ErrorCode(FVCL.CFvObject* p) => p->ErrorCode;

		static unsafe bool MaskFail(CFvPattern* p, int code)
		{
			p->Image.Header.ErrorCode = code;
			return false;
		}

		/// <summary>Sets (image pixel not 0) or clears the given bits of the mask from a UC8 image of the pattern's size.</summary>
		internal static unsafe bool _fvcl_MaskCopyFrom(CFvPattern* p, CFvImage* image, int maskbit)
		{
			if ((maskbit & ~(int)FVIL.Data.Pattern.MaskBit.All) != 0 || maskbit == 0) return MaskFail(p, FVIL.ErrorCode.INVALID_PARAMETER);
			return MaskCopy(p, image, (m, v) => (byte)(v != 0 ? m | maskbit : m & ~maskbit));
		}

		/// <summary>Takes the mask bytes from a UC8 image of the pattern's size.</summary>
		internal static unsafe bool _fvcl_MaskCopyFrom(CFvPattern* p, CFvImage* image)
		{
			return MaskCopy(p, image, (m, v) => (byte)(v & (int)FVIL.Data.Pattern.MaskBit.All));
		}

		static unsafe bool MaskCopy(CFvPattern* p, CFvImage* image, Func<int, int, byte> op)
		{
			if (image->Root == IntPtr.Zero) return MaskFail(p, FVIL.ErrorCode.HAVE_NOT_IMAGE);
			if (NativeMethods.GetImageType(image) != (uint)ImageType.UC8) return MaskFail(p, FVIL.ErrorCode.INVALID_IMAGETYPE);
			if (NativeMethods.GetHorzSize(image) != p->MaskWidth || NativeMethods.GetVertSize(image) != p->MaskHeight) return MaskFail(p, FVIL.ErrorCode.NOMATCH_IMAGESIZE);
			CFviPixelScanner s = NativeMethods.GetPixelScanner(image, 0, new Rectangle());
			for (int y = 0; y < p->MaskHeight; y++)
			{
				byte* line = (byte*)s.GetImageAdrs(0, y);
				for (int x = 0; x < p->MaskWidth; x++)
				{
					byte* m = p->Mask + (long)y * p->MaskWidth + x;
					*m = op(*m, line[x]);
				}
			}
			return true;
		}

		/// <summary>Writes 255 where the mask has the given bits and 0 elsewhere into a UC8 image (sized to the mask).</summary>
		internal static unsafe bool _fvcl_MaskCopyTo(CFvPattern* p, CFvImage* image, int maskbit)
		{
			if ((maskbit & ~(int)FVIL.Data.Pattern.MaskBit.All) != 0 || maskbit == 0) return MaskFail(p, FVIL.ErrorCode.INVALID_PARAMETER);
			return MaskWrite(p, image, m => (m & maskbit) != 0 ? (byte)255 : (byte)0);
		}

		/// <summary>Writes the mask bytes into a UC8 image (sized to the mask).</summary>
		internal static unsafe bool _fvcl_MaskCopyTo(CFvPattern* p, CFvImage* image)
		{
			return MaskWrite(p, image, m => m);
		}

		static unsafe bool MaskWrite(CFvPattern* p, CFvImage* image, Func<byte, byte> op)
		{
			if (p->Mask == null) return MaskFail(p, FVIL.ErrorCode.HAVE_NOT_IMAGE);
			if (!NativeMethods.SetSize(image, p->MaskWidth, p->MaskHeight, (uint)ImageType.UC8, 1, 0)) return MaskFail(p, image->Header.ErrorCode);
			CFviPixelScanner s = NativeMethods.GetPixelScanner(image, 0, new Rectangle());
			for (int y = 0; y < p->MaskHeight; y++)
			{
				byte* line = (byte*)s.GetImageAdrs(0, y);
				for (int x = 0; x < p->MaskWidth; x++) line[x] = op(p->Mask[(long)y * p->MaskWidth + x]);
			}
			return true;
		}

		internal static unsafe void* _fvcl_GetMaskImageAdrs(CFvPattern* p, uint x, uint y)
		{
			if (p->Mask == null) return null;
			return p->Mask + y * p->MaskWidth + x;
		}

		internal static unsafe uint _fvcl_get_MaskHorzByte(CFvPattern* p) => (uint)p->MaskWidth;
		internal static unsafe uint _fvcl_get_MaskMemSize(CFvPattern* p) => (uint)((long)p->MaskWidth * p->MaskHeight);
		internal static unsafe ulong _fvcl_get_MaskMemSize64(CFvPattern* p) => (ulong)((long)p->MaskWidth * p->MaskHeight);
		internal static unsafe int _fvcl_get_MaskImageType(CFvPattern* p) => (int)ImageType.UC8;
	}
}

namespace FVIL
{
	// Rectangle and point readers of the pattern's XML (the formats WriteElement writes).
	internal static partial class XmlSerializerHelper
	{
		public static FVIL.Data.CFviRectangle ReadRectangleElement(this System.Xml.XmlReader reader, string name) => (FVIL.Data.CFviRectangle)Module1.ReadXmlElement(reader, name, typeof(FVIL.Data.CFviRectangle));
		public static FVIL.Data.CFviPoint ReadPointElement(this System.Xml.XmlReader reader, string name) => (FVIL.Data.CFviPoint)Module1.ReadXmlElement(reader, name, typeof(FVIL.Data.CFviPoint));
	}
}
