using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL
{
	/// <summary>
	/// Native half of CFviImageParser: the common header and the source and destination image
	/// slots (CFvImage pointers). Every processing record starts with this layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvImageParser
	{
		public const int MaxImages = 16;
		public CFvObject Header;
		public fixed long Src[MaxImages];
		public fixed long Dst[MaxImages];
	}

	/// <summary>
	/// Helpers the record executes share: image slots, engine handles, image checks and the
	/// mapping of engine (f_err) codes to FVIL error codes.
	/// </summary>
	internal static unsafe class Proc
	{
		internal static Data.CFvImage* Src(CFvImageParser* p, int i) { return (Data.CFvImage*)p->Src[i]; }
		internal static Data.CFvImage* Dst(CFvImageParser* p, int i) { return (Data.CFvImage*)p->Dst[i]; }

		/// <summary>Engine image of an image record (its window).</summary>
		internal static FHANDLE Fie(Data.CFvImage* img)
		{
			return new FHANDLE(global::NativeMethods.GetFIE(img));
		}

		/// <summary>f_imgtype of an image record, or 0 without one.</summary>
		internal static int Type(Data.CFvImage* img)
		{
			if (img == null) return 0;
			return api.fnFIE_img_get_type(Fie(img));
		}

		/// <summary>True for the scalar (one value per channel) pixel types.</summary>
		internal static bool IsScalar(int type)
		{
			switch ((f_imgtype)type)
			{
				case f_imgtype.F_IMG_UC8:
				case f_imgtype.F_IMG_S16:
				case f_imgtype.F_IMG_US16:
				case f_imgtype.F_IMG_I32:
				case f_imgtype.F_IMG_UI32:
				case f_imgtype.F_IMG_I64:
				case f_imgtype.F_IMG_FLOAT:
				case f_imgtype.F_IMG_DOUBLE:
					return true;
			}
			return false;
		}

		internal static bool IsFloat(int type)
		{
			return type == (int)f_imgtype.F_IMG_FLOAT || type == (int)f_imgtype.F_IMG_DOUBLE;
		}

		/// <summary>Source check of the scalar filters: 0 or INVALID_SRC_IMAGETYPE.</summary>
		internal static int CheckScalar(Data.CFvImage* src)
		{
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			return IsScalar(Type(src)) ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>Source check of the integer-only filters (ranks, medians).</summary>
		internal static int CheckInteger(Data.CFvImage* src)
		{
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = Type(src);
			return IsScalar(t) && !IsFloat(t) ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>Source check of the binary-object filters (UC8 or BIN).</summary>
		internal static int CheckBinary(Data.CFvImage* src)
		{
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = Type(src);
			return t == (int)f_imgtype.F_IMG_UC8 || t == (int)f_imgtype.F_IMG_BIN ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>Destination check: a scalar image.</summary>
		internal static int CheckDstScalar(Data.CFvImage* dst)
		{
			if (dst == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			return IsScalar(Type(dst)) ? 0 : FVIL.ErrorCode.INVALID_DST_IMAGETYPE;
		}

		/// <summary>Destination check of the marking filters: UC8 or BIN.</summary>
		internal static int CheckDstBinary(Data.CFvImage* dst)
		{
			if (dst == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = Type(dst);
			return t == (int)f_imgtype.F_IMG_UC8 || t == (int)f_imgtype.F_IMG_BIN ? 0 : FVIL.ErrorCode.INVALID_DST_IMAGETYPE;
		}

		/// <summary>
		/// Checks the images of a record with nsrc sources and ndst destinations: all present,
		/// sources accepted by check, destinations accepted by dstCheck, all of the size and
		/// channel count of the first source. Returns 0 or an FVIL error code.
		/// </summary>
		internal static int Check(CFvImageParser* p, int nsrc, int ndst, Func<IntPtr, int> check, Func<IntPtr, int> dstCheck)
		{
			for (int i = 0; i < nsrc; i++)
			{
				if (Src(p, i) == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
				int st = check((IntPtr)Src(p, i));
				if (st != 0) return st;
			}
			for (int i = 0; i < ndst; i++)
			{
				if (Dst(p, i) == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
				int st = dstCheck((IntPtr)Dst(p, i));
				if (st != 0) return st;
			}
			FHANDLE s0 = Fie(Src(p, 0));
			int w = api.fnFIE_img_get_width(s0), h = api.fnFIE_img_get_height(s0), ch = api.fnFIE_img_get_channels(s0);
			for (int i = 1; i < nsrc; i++)
			{
				FHANDLE s = Fie(Src(p, i));
				if (api.fnFIE_img_get_width(s) != w || api.fnFIE_img_get_height(s) != h) return FVIL.ErrorCode.NOMATCH_IMAGESIZE;
				if (api.fnFIE_img_get_channels(s) != ch) return FVIL.ErrorCode.NOMATCH_CHANNEL;
			}
			for (int i = 0; i < ndst; i++)
			{
				FHANDLE d = Fie(Dst(p, i));
				if (api.fnFIE_img_get_width(d) != w || api.fnFIE_img_get_height(d) != h) return FVIL.ErrorCode.NOMATCH_IMAGESIZE;
				if (api.fnFIE_img_get_channels(d) != ch) return FVIL.ErrorCode.NOMATCH_CHANNEL;
			}
			return 0;
		}

		internal static int Check(CFvImageParser* p, int nsrc, int ndst, Func<IntPtr, int> check)
		{
			return Check(p, nsrc, ndst, check, d => CheckDstScalar((Data.CFvImage*)d));
		}

		/// <summary>Maps an engine f_err code to an FVIL error code (0 stays 0).</summary>
		internal static int Map(int err)
		{
			switch ((f_err)err)
			{
				case f_err.F_ERR_NONE: return 0;
				case f_err.F_ERR_INVALID_PARAM: return FVIL.ErrorCode.INVALID_PARAMETER;
				case f_err.F_ERR_INVALID_IMAGE: return FVIL.ErrorCode.INVALID_IMAGETYPE;
				case f_err.F_ERR_NOMEMORY: return FVIL.ErrorCode.FAILED_TO_ALLOCATE;
				case f_err.F_ERR_CALC_IMPOSSIBLE: return FVIL.ErrorCode.NOT_CALCULABLE;
				case f_err.F_ERR_NO_LICENCE: return FVIL.ErrorCode.LICENSE_ERROR;
				case f_err.F_ERR_UNSUPPORTED: return FVIL.ErrorCode.NOT_SUPPORTED;
			}
			return FVIL.ErrorCode.FAILED_TO_EXECUTE;
		}

		static readonly System.Collections.Generic.Dictionary<int, Func<FVIL.CFviImageParser, int, FVIL.ImageSize>> s_validSize
			= new System.Collections.Generic.Dictionary<int, Func<FVIL.CFviImageParser, int, FVIL.ImageSize>>();

		/// <summary>Registers the valid destination size of a record type whose differs from the first source's.</summary>
		internal static void RegisterValidSize<T>(Func<FVIL.CFviImageParser, int, FVIL.ImageSize> size) where T : unmanaged
		{
			lock (s_validSize) s_validSize[Record.ClassId<T>()] = size;
		}

		/// <summary>The valid size function of the record at body, or null.</summary>
		internal static Func<FVIL.CFviImageParser, int, FVIL.ImageSize> ValidSizeOf(IntPtr body)
		{
			lock (s_validSize) return s_validSize.TryGetValue(((CFvObject*)body)->ClassId, out var f) ? f : null;
		}

		/// <summary>Window size, type, channels and info of the first source image.</summary>
		internal static FVIL.ImageSize SourceSize(FVIL.CFviImageParser parser)
		{
			if (parser.SrcImages.Count == 0 || ReferenceEquals(parser.SrcImages[0], null))
				throw new FVIL.CFviException(FVIL.ErrorCode.HAVE_NOT_IMAGE, "FVIL::CFviImageParser::GetValidSize");
			FVIL.Data.CFviImage src = parser.SrcImages[0];
			var size = new FVIL.ImageSize(src.Window.Width, src.Window.Height, src.ImageType, src.Channel);
			size.ImageInfo = src.ImageInfo;
			return size;
		}

		/// <summary>Stores a status in the record header and returns it.</summary>
		internal static int Done(CFvImageParser* p, int status)
		{
			p->Header.ErrorCode = status;
			return status;
		}
	}
}

/// <summary>Thunks of the processing root.</summary>
internal unsafe partial class Module1
{
	internal static int CFvImageParser_GetSrcImageNum(void* body) { return FVCL.CFvImageParser.MaxImages; }
	internal static int CFvImageParser_GetDstImageNum(void* body) { return FVCL.CFvImageParser.MaxImages; }
	internal static void CFvImageParser_SetSrcImage(void* body, int index, FVCL.Data.CFvImage* image)
	{
		((FVCL.CFvImageParser*)body)->Src[index] = (long)image;
	}
	internal static void CFvImageParser_SetDstImage(void* body, int index, FVCL.Data.CFvImage* image)
	{
		((FVCL.CFvImageParser*)body)->Dst[index] = (long)image;
	}
}
