/*
 * Binds each conversion and pattern-generator record to its engine call, its source check and,
 * where it differs from the source, its destination size. Each execute delegate casts the raw
 * record pointer back to its struct, takes the embedded parser and hands it to One, Generate,
 * Split or Combine. These check the images, run the engine and pass its status through Proc.Map
 * and Proc.Done. The registrations happen only in the static constructor, so it has to have run
 * before these records are executed or sized through Record or Proc. Create fills in the defaults
 * of a newly allocated record, and the Module1 part supplies the source checks and the coefficient
 * accessors.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Conversion
{
	// Records of the type, colour and layout conversions and the pattern generators. Each
	// starts with the processing root's layout.

	[StructLayout(LayoutKind.Sequential)] public struct CFvGrayScale { public CFvImageParser Parser; public double CoefficientRed, CoefficientGreen, CoefficientBlue; }
	/// <summary>
	/// Same field layout as CFvGrayScale after the parser, which Create relies on when it sets the
	/// coefficients of either record through a CFvGrayScale pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvTypeConvert { public CFvImageParser Parser; public double CoefficientRed, CoefficientGreen, CoefficientBlue; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvSplit { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvCombine { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvPack { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvUnpack { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvPseudoColor { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvTrueColor { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvColorConvert { public CFvImageParser Parser; }
	/// <summary>
	/// Magnification divides both sides of the source to give the destination size; Create sets it
	/// to 2.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvShrink { public CFvImageParser Parser; public int Magnification; }
	/// <summary>
	/// The destination grows by twice BorderLeft in width and twice BorderTop in height; BorderMode
	/// holds an f_border_mode value, continuous by default, and BorderValue is passed to the engine
	/// with it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvCopyBorder { public CFvImageParser Parser; public int BorderLeft, BorderTop, BorderMode; public double BorderValue; }
	/// <summary>
	/// All four values go to the engine unchanged; Create sets HueRange to 30 and SaturationH to
	/// 255.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvConvertHSVtoGray { public CFvImageParser Parser; public double HueBase, HueRange, SaturationL, SaturationH; }
	/// <summary>
	/// Steps and shifts go to the engine unchanged; Create sets both steps to 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvGenerateChessboard { public CFvImageParser Parser; public int StepX, StepY, ShiftX, ShiftY; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvGenerateJaehne { public CFvImageParser Parser; }

	/// <summary>Executes, destination sizes and defaults of the conversion records.</summary>
	internal static unsafe class Conversions
	{
		/// <summary>
		/// Each delegate receives the record's base pointer and reads its parameters through it
		/// only when it runs, so values set after registration are the ones used.
		/// </summary>
		static Conversions()
		{
			Record.Register<CFvGrayScale>(execute: b => { var r = (CFvGrayScale*)b; return One(&r->Parser, Module1.CheckGrayScaleSource, (s, d) => api.fnFIE_gray_scale(s, d, r->CoefficientRed, r->CoefficientGreen, r->CoefficientBlue)); });
			// Only TypeConvert passes sameSize, so its destination must already match the source's
			// width and height; it registers no destination size below.
			Record.Register<CFvTypeConvert>(execute: b => { var r = (CFvTypeConvert*)b; return One(&r->Parser, Module1.CheckTypeConvertSource, (s, d) => api.fnFIE_type_convert(s, d, r->CoefficientRed, r->CoefficientGreen, r->CoefficientBlue), true); });
			Record.Register<CFvPack>(execute: b => One(&((CFvPack*)b)->Parser, Module1.CheckPackSource, api.fnFIE_pack));
			Record.Register<CFvUnpack>(execute: b => One(&((CFvUnpack*)b)->Parser, Module1.CheckUnpackSource, api.fnFIE_unpack));
			Record.Register<CFvTrueColor>(execute: b => One(&((CFvTrueColor*)b)->Parser, Module1.CheckTrueColorSource, api.fnFIE_true_color));
			Record.Register<CFvPseudoColor>(execute: b => One(&((CFvPseudoColor*)b)->Parser, Module1.CheckPseudoColorSource, api.fnFIE_pseudo_color));
			Record.Register<CFvColorConvert>(execute: b => One(&((CFvColorConvert*)b)->Parser, Module1.CheckColorConvertSource, api.fnFIE_rgb_to_hsv));
			Record.Register<CFvConvertHSVtoGray>(execute: b => { var r = (CFvConvertHSVtoGray*)b; return One(&r->Parser, Module1.CheckConvertHSVtoGraySource, (s, d) => api.fnFIE_hsv_to_gray(s, d, r->HueBase, r->HueRange, r->SaturationL, r->SaturationH)); });
			Record.Register<CFvShrink>(execute: b => { var r = (CFvShrink*)b; return One(&r->Parser, Module1.CheckShrinkSource, (s, d) => api.fnFIE_shrink(s, d, r->Magnification)); });
			Record.Register<CFvCopyBorder>(execute: b => { var r = (CFvCopyBorder*)b; return One(&r->Parser, Module1.CheckCopyBorderSource, (s, d) => api.fnFIE_copy_border(s, d, r->BorderLeft, r->BorderTop, r->BorderMode, r->BorderValue)); });
			// Split and Combine use a variable number of images, so they do not go through One.
			Record.Register<CFvSplit>(execute: b => Split((CFvSplit*)b));
			Record.Register<CFvCombine>(execute: b => Combine((CFvCombine*)b));
			// Generators have no source: the check and the engine get only the destination, which
			// is checked through ChessboardFcn.
			Record.Register<CFvGenerateChessboard>(execute: b => { var r = (CFvGenerateChessboard*)b; return Generate(&r->Parser, ChessboardFcn.CheckValidity, d => api.fnFIE_chessboard(d, r->StepX, r->StepY, r->ShiftX, r->ShiftY)); });
			Record.Register<CFvGenerateJaehne>(execute: b => Generate(&((CFvGenerateJaehne*)b)->Parser, ChessboardFcn.Jaehne_CheckValidity, api.fnFIE_jaehne));

			// Destination sizes that differ from the first source's.
			Proc.RegisterValidSize<CFvGrayScale>((p, i) => Sized(p, FVIL.ImageType.UC8, 1));
			// Pseudo colour, true colour and pack give a one-channel RGB24 image of the source's
			// width and height, which Sized also tags as RGB.
			Proc.RegisterValidSize<CFvPseudoColor>((p, i) => Sized(p, FVIL.ImageType.RGB24, 1));
			Proc.RegisterValidSize<CFvTrueColor>((p, i) => Sized(p, FVIL.ImageType.RGB24, 1));
			Proc.RegisterValidSize<CFvPack>((p, i) => Sized(p, FVIL.ImageType.RGB24, 1));
			// Unpack and colour conversion give three UC8 channels; gray scale and HSV-to-gray
			// give one.
			Proc.RegisterValidSize<CFvUnpack>((p, i) => Sized(p, FVIL.ImageType.UC8, 3));
			Proc.RegisterValidSize<CFvColorConvert>((p, i) => Sized(p, FVIL.ImageType.UC8, 3));
			Proc.RegisterValidSize<CFvConvertHSVtoGray>((p, i) => Sized(p, FVIL.ImageType.UC8, 1));
			// An RGB24 or RGB32 source gives UC8 destinations; any other type keeps its own, with
			// one channel each.
			Proc.RegisterValidSize<CFvSplit>((p, i) =>
			{
				FVIL.ImageSize s = Proc.SourceSize(p);
				bool color = s.ImageType == FVIL.ImageType.RGB24 || s.ImageType == FVIL.ImageType.RGB32;
				return Sized(p, color ? FVIL.ImageType.UC8 : s.ImageType, 1);
			});
			// Counts the source slots that are set, so sources in slots 0 and 2 give a two-channel
			// destination of the first source's type, which matches how Combine skips empty slots.
			Proc.RegisterValidSize<CFvCombine>((p, i) =>
			{
				int n = 0;
				foreach (FVIL.Data.CFviImage image in p.SrcImages) if (!ReferenceEquals(image, null)) n++;
				return Sized(p, Proc.SourceSize(p).ImageType, n);
			});
			// Magnification is clamped to at least 1, and each side to at least 1 pixel. A 640 x
			// 480 source with Magnification 3 gives 213 x 160, and with 0 or a negative value it
			// stays 640 x 480. Integer division truncates, so 5 x 5 shrunk by 2 gives 2 x 2.
			Proc.RegisterValidSize<CFvShrink>((p, i) =>
			{
				FVIL.ImageSize s = Proc.SourceSize(p);
				int m = System.Math.Max(1, ((CFvShrink*)p.Body)->Magnification);
				s.HorzSize = System.Math.Max(1, s.HorzSize / m);
				s.VertSize = System.Math.Max(1, s.VertSize / m);
				return s;
			});
			// Borders are added on both sides: 100 x 50 with BorderLeft 4 and BorderTop 2 gives
			// 108 x 54.
			Proc.RegisterValidSize<CFvCopyBorder>((p, i) =>
			{
				FVIL.ImageSize s = Proc.SourceSize(p);
				var r = (CFvCopyBorder*)p.Body;
				s.HorzSize += 2 * r->BorderLeft;
				s.VertSize += 2 * r->BorderTop;
				return s;
			});
		}

		/// <summary>
		/// Keeps the first source's width and height and replaces the type and channel count; only
		/// RGB24 gets the RGB image info, while other types keep what the ImageSize constructor
		/// sets.
		/// </summary>
		static FVIL.ImageSize Sized(FVIL.CFviImageParser p, FVIL.ImageType type, int channel)
		{
			FVIL.ImageSize s = Proc.SourceSize(p);
			var o = new FVIL.ImageSize(s.HorzSize, s.VertSize, type, channel);
			if (type == FVIL.ImageType.RGB24) o.ImageInfo = FVIL.ImageInfo.RGB;
			return o;
		}

		/// <summary>
		/// Returns 0 when the image is accepted, otherwise an FVIL.ErrorCode that is reported
		/// instead of running the engine.
		/// </summary>
		internal delegate int ImageCheck(Data.CFvImage* image);

		/// <summary>
		/// One source checked by check and one destination (the engine checks its type and size;
		/// with sameSize a destination of another size than the source is NOMATCH_IMAGESIZE).
		/// </summary>
		static int One(CFvImageParser* p, ImageCheck check, Func<FHANDLE, FHANDLE, int> engine, bool sameSize = false)
		{
			// Only slot 0 of the sources and of the destinations is used.
			Data.CFvImage* src = Proc.Src(p, 0), dst = Proc.Dst(p, 0);
			// A missing image is reported before the check runs, so check is never called with
			// null here.
			int st = src == null || dst == null ? FVIL.ErrorCode.HAVE_NOT_IMAGE : check(src);
			// Width and height are read from the engine handles, and only after the source check
			// has passed.
			if (st == 0 && sameSize && (api.fnFIE_img_get_width(Proc.Fie(dst)) != api.fnFIE_img_get_width(Proc.Fie(src)) || api.fnFIE_img_get_height(Proc.Fie(dst)) != api.fnFIE_img_get_height(Proc.Fie(src))))
				st = FVIL.ErrorCode.NOMATCH_IMAGESIZE;
			// Any failure returns before the engine runs, so the destination is left as it was.
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(engine(Proc.Fie(src), Proc.Fie(dst))));
		}

		/// <summary>Generators: the destination is the image generated into.</summary>
		static int Generate(CFvImageParser* p, ImageCheck check, Func<FHANDLE, int> engine)
		{
			Data.CFvImage* dst = Proc.Dst(p, 0);
			// The destination has to be allocated beforehand, since it is the only image the
			// generator receives.
			int st = dst == null ? FVIL.ErrorCode.HAVE_NOT_IMAGE : check(dst);
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(engine(Proc.Fie(dst))));
		}

		/// <summary>Split: one source, one destination per channel (or per colour of an RGB image).</summary>
		static int Split(CFvSplit* r)
		{
			CFvImageParser* p = &r->Parser;
			Data.CFvImage* src = Proc.Src(p, 0);
			int st = src == null ? FVIL.ErrorCode.HAVE_NOT_IMAGE : Module1.CheckSplitSource(src);
			if (st != 0) return Proc.Done(p, st);
			FHANDLE s = Proc.Fie(src);
			int t = api.fnFIE_img_get_type(s);
			// An RGBTRIPLE source splits into 3 images and an RGBQUAD source into 4; any other
			// type splits into its channel count, so a 3-channel UC8 source gives 3.
			int n = t == (int)f_imgtype.F_IMG_RGBTRIPLE ? 3 : t == (int)f_imgtype.F_IMG_RGBQUAD ? 4 : api.fnFIE_img_get_channels(s);
			var d = new FHANDLE[n];
			for (int i = 0; i < n; i++)
			{
				// Every destination slot from 0 to n - 1 must be set; a count above
				// CFvImageParser.MaxImages fails the same way as a missing destination.
				if (i >= CFvImageParser.MaxImages || Proc.Dst(p, i) == null) return Proc.Done(p, FVIL.ErrorCode.HAVE_NOT_IMAGE);
				d[i] = Proc.Fie(Proc.Dst(p, i));
			}
			return Proc.Done(p, Proc.Map(api.fnFIE_split(s, d)));
		}

		/// <summary>Combine: the sources that are set, in order, into the channels of one destination.</summary>
		static int Combine(CFvCombine* r)
		{
			CFvImageParser* p = &r->Parser;
			var s = new System.Collections.Generic.List<FHANDLE>();
			// Scans every slot and skips the empty ones, so the channel order follows the slot
			// order of the sources that are set.
			for (int i = 0; i < CFvImageParser.MaxImages; i++)
			{
				Data.CFvImage* src = Proc.Src(p, i);
				if (src == null) continue;
				int st = Module1.CheckCombineSource(src);
				// The first rejected source stops the scan, and its error is returned.
				if (st != 0) return Proc.Done(p, st);
				s.Add(Proc.Fie(src));
			}
			Data.CFvImage* dst = Proc.Dst(p, 0);
			// Having no source set at all is reported as a missing image, as is a missing
			// destination.
			if (s.Count == 0 || dst == null) return Proc.Done(p, FVIL.ErrorCode.HAVE_NOT_IMAGE);
			return Proc.Done(p, Proc.Map(api.fnFIE_combine(s.ToArray(), Proc.Fie(dst))));
		}

		/// <summary>Allocates a record with its defaults.</summary>
		internal static IntPtr Create<T>() where T : unmanaged
		{
			// Only the fields set below get starting values here; every other field is left as
			// Record.New gives it.
			IntPtr b = Record.New<T>();
			if (typeof(T) == typeof(CFvGrayScale) || typeof(T) == typeof(CFvTypeConvert))
			{
				// Both records start with the same coefficient fields.
				var r = (CFvGrayScale*)b;
				// These weights sum to 1, so a pixel with all three colours at 255 weighs 255.
				r->CoefficientRed = 0.299; r->CoefficientGreen = 0.587; r->CoefficientBlue = 0.114;
			}
			// With 2, the registered size rule halves each side.
			if (typeof(T) == typeof(CFvShrink)) ((CFvShrink*)b)->Magnification = 2;
			if (typeof(T) == typeof(CFvCopyBorder)) ((CFvCopyBorder*)b)->BorderMode = (int)f_border_mode.F_BORDER_CONTINUOUS;
			if (typeof(T) == typeof(CFvConvertHSVtoGray)) { var r = (CFvConvertHSVtoGray*)b; r->HueRange = 30; r->SaturationH = 255; }
			if (typeof(T) == typeof(CFvGenerateChessboard)) { ((CFvGenerateChessboard*)b)->StepX = 8; ((CFvGenerateChessboard*)b)->StepY = 8; }
			return b;
		}
	}

	/// <summary>Checks of the pattern generators (the image generated into).</summary>
	internal static unsafe class ChessboardFcn
	{
		/// <summary>
		/// Both generators accept the same destinations and return Proc.CheckDstScalar's result as
		/// it is.
		/// </summary>
		internal static int CheckValidity(Data.CFvImage* dst) => Proc.CheckDstScalar(dst);
		internal static int Jaehne_CheckValidity(Data.CFvImage* dst) => Proc.CheckDstScalar(dst);
	}
}

internal unsafe partial class Module1
{
	/// <summary>
	/// Accepts only RGBTRIPLE and RGBQUAD sources and returns INVALID_SRC_IMAGETYPE for any other
	/// type.
	/// </summary>
	static int ConvColor(FVCL.Data.CFvImage* src)
	{
		if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
		int t = FVCL.Proc.Type(src);
		return t == (int)braderio.f_imgtype.F_IMG_RGBTRIPLE || t == (int)braderio.f_imgtype.F_IMG_RGBQUAD ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
	}

	/// <summary>
	/// Accepts any source whose type code from Proc.Type is positive.
	/// </summary>
	static int ConvAny(FVCL.Data.CFvImage* src)
	{
		if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
		return FVCL.Proc.Type(src) > 0 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
	}

	// Source checks.
	internal static int CheckGrayScaleSource(FVCL.Data.CFvImage* src) => ConvAny(src);
	internal static int CheckTypeConvertSource(FVCL.Data.CFvImage* src) => ConvAny(src);
	/// <summary>
	/// Pack, true colour, pseudo colour, shrink, copy border and combine take whatever
	/// Proc.CheckScalar accepts.
	/// </summary>
	internal static int CheckPackSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int CheckUnpackSource(FVCL.Data.CFvImage* src) => ConvColor(src);
	internal static int CheckTrueColorSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int CheckPseudoColorSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int CheckColorConvertSource(FVCL.Data.CFvImage* src) => ConvColor(src);
	internal static int CheckConvertHSVtoGraySource(FVCL.Data.CFvImage* src) => ConvColor(src);
	internal static int CheckShrinkSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int CheckCopyBorderSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int CheckSplitSource(FVCL.Data.CFvImage* src) => ConvAny(src);
	internal static int CheckCombineSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);

	// Colour coefficients: gray = R * red + G * green + B * blue.
	internal static double GetCoefficientRed(FVCL.Conversion.CFvGrayScale* p) => p->CoefficientRed;
	/// <summary>
	/// Negative values are rejected with false and leave the field unchanged; zero is accepted.
	/// </summary>
	internal static bool SetCoefficientRed(FVCL.Conversion.CFvGrayScale* p, double v) { if (v < 0) return false; p->CoefficientRed = v; return true; }
	internal static double GetCoefficientGreen(FVCL.Conversion.CFvGrayScale* p) => p->CoefficientGreen;
	internal static bool SetCoefficientGreen(FVCL.Conversion.CFvGrayScale* p, double v) { if (v < 0) return false; p->CoefficientGreen = v; return true; }
	internal static double GetCoefficientBlue(FVCL.Conversion.CFvGrayScale* p) => p->CoefficientBlue;
	internal static bool SetCoefficientBlue(FVCL.Conversion.CFvGrayScale* p, double v) { if (v < 0) return false; p->CoefficientBlue = v; return true; }
	/// <summary>
	/// The CFvTypeConvert overloads apply the same rule to that record's own coefficient fields.
	/// </summary>
	internal static double GetCoefficientRed(FVCL.Conversion.CFvTypeConvert* p) => p->CoefficientRed;
	internal static bool SetCoefficientRed(FVCL.Conversion.CFvTypeConvert* p, double v) { if (v < 0) return false; p->CoefficientRed = v; return true; }
	internal static double GetCoefficientGreen(FVCL.Conversion.CFvTypeConvert* p) => p->CoefficientGreen;
	internal static bool SetCoefficientGreen(FVCL.Conversion.CFvTypeConvert* p, double v) { if (v < 0) return false; p->CoefficientGreen = v; return true; }
	internal static double GetCoefficientBlue(FVCL.Conversion.CFvTypeConvert* p) => p->CoefficientBlue;
	internal static bool SetCoefficientBlue(FVCL.Conversion.CFvTypeConvert* p, double v) { if (v < 0) return false; p->CoefficientBlue = v; return true; }
}
