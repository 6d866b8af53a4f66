using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.QR
{
	/// <summary>Parameters of the QR reader.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvQRParam
	{
		public CFvObject Header;
		public int WindowSize;
		public int MinVar;
		public int EffortLevel;
		public int BinMethod;
		public int BinThreshold;

		internal static double DefaultTimeout;

		public static IntPtr New()
		{
			IntPtr body = Record.New<CFvQRParam>();
			unsafe
			{
				CFvQRParam* p = (CFvQRParam*)body;
				p->WindowSize = 31; p->MinVar = 10; p->EffortLevel = (int)f_qr_mode.F_QR_NORMAL_EFFORT;
				p->BinMethod = (int)f_qr_binarize_mode.F_QR_BIN_SHIFT_AVERAGE; p->BinThreshold = 128;
			}
			return body;
		}
	}

	/// <summary>
	/// Result of a code reader (QR or DataMatrix): the engine's result object and the indexes of
	/// the decoded codes in it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvQRResult
	{
		public CFvObject Header;
		public IntPtr Handle;
		public int Count;

		static CFvQRResult()
		{
			Record.Register<CFvQRResult>(release: body => Clear((CFvQRResult*)body));
		}

		internal static IntPtr New()
		{
			return Record.New<CFvQRResult>();
		}

		internal static void Clear(CFvQRResult* r)
		{
			if (r->Handle != IntPtr.Zero) api.fnFIE_code_result_free(new FHANDLE(r->Handle));
			r->Handle = IntPtr.Zero; r->Count = 0;
		}

		/// <summary>Gives dst its own engine copy of src's codes (objtag QR2D or DATAMATRIX).</summary>
		internal static void CopyFrom(CFvQRResult* dst, CFvQRResult* src, int objtag)
		{
			Clear(dst);
			FHANDLE h = new FHANDLE(src->Handle);
			if (h == IntPtr.Zero) return;
			FHANDLE copy = api.fnFIE_code_result_alloc(objtag);
			for (int i = 0; i < src->Count; i++)
			{
				string text; byte[] raw; int cols, rows, ones;
				api.fnFIE_code_result_text(h, i, out text);
				api.fnFIE_code_result_data(h, i, out raw);
				var c = FVIL.CodeGeometry.Corners(h, i, out cols, out rows, out ones);
				api.fnFIE_code_result_add(copy, text, raw, c, cols, rows, ones);
			}
			dst->Handle = (IntPtr)copy;
			dst->Count = src->Count;
		}

		/// <summary>True when both results hold the same texts in the same order.</summary>
		internal static bool SameTexts(CFvQRResult* a, CFvQRResult* b)
		{
			if (a->Count != b->Count) return false;
			for (int i = 0; i < a->Count; i++)
			{
				string ta, tb;
				api.fnFIE_code_result_text(new FHANDLE(a->Handle), i, out ta);
				api.fnFIE_code_result_text(new FHANDLE(b->Handle), i, out tb);
				if (ta != tb) return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the 2-D codes of an image record into r (objtag QR2D or DATAMATRIX). binMethod is an
		/// f_qr_binarize_mode (FIX splits at binThreshold; DISCRIMINATION and KITTLER binarize
		/// globally first, the shift averages locally); invert reads light codes on a dark ground.
		/// </summary>
		internal static int Read(Data.CFvImage* src, CFvQRResult* r, int objtag, int effort, double timeout, int binMethod, int binThreshold, bool invert)
		{
			Clear(r);
			var formats = new List<ZXing.BarcodeFormat> { objtag == (int)f_objtag.F_OBJID_QR2D ? ZXing.BarcodeFormat.QR_CODE : ZXing.BarcodeFormat.DATA_MATRIX };
			var found = new List<ZXing.Result>();
			ZXing.LuminanceSource source;
			bool global = binMethod == (int)f_qr_binarize_mode.F_QR_BIN_DISCRIMINATION || binMethod == (int)f_qr_binarize_mode.F_QR_BIN_KITTLER;
			int fix = binMethod == (int)f_qr_binarize_mode.F_QR_BIN_FIX ? binThreshold : -1;
			int err = Barcode.CodeReader.Read(Proc.Fie(src), formats, effort == (int)f_qr_mode.F_QR_MAXIMUM_EFFORT ? 64 : 16, false, true, (int)(timeout * 1000), found, out source, fix, global, invert);
			if (err == (int)f_err.F_ERR_TIMEOUT) return FVIL.ErrorCode.TIMEOUT;
			if (err != 0) return Proc.Map(err);
			FHANDLE h = api.fnFIE_code_result_alloc(objtag);
			r->Handle = (IntPtr)h;
			foreach (var f in found)
			{
				var corners = new List<DPNT_T>();
				if (f.ResultPoints != null) foreach (var pt in f.ResultPoints) if (pt != null) corners.Add(DPNT_T.init(pt.X, pt.Y));
				byte[] raw = f.RawBytes;
				int cols, rows, ones;
				Barcode.CodeReader.Grid(source, f, out cols, out rows, out ones);
				api.fnFIE_code_result_add(h, f.Text, raw, corners.ToArray(), cols, rows, ones);
				r->Count++;
			}
			return 0;
		}
	}

	/// <summary>Record of CFviQR: the parser slots and the parameter and result records.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvQR
	{
		public CFvImageParser Parser;
		public CFvQRParam* Param;
		public CFvQRResult* Result;

		static CFvQR()
		{
			Record.Register<CFvQR>(execute: body =>
			{
				CFvQR* p = (CFvQR*)body;
				Data.CFvImage* src = Proc.Src(&p->Parser, 0);
				int st = FVIL.NativeModule.CheckQRValidity(src);
				if (st == 0 && (p->Result == null || p->Param == null)) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
				if (st == 0) st = CFvQRResult.Read(src, p->Result, (int)f_objtag.F_OBJID_QR2D, p->Param->EffortLevel, CFvQRParam.DefaultTimeout, p->Param->BinMethod, p->Param->BinThreshold, false);
				return Proc.Done(&p->Parser, st);
			});
		}

		public static IntPtr New()
		{
			return Record.New<CFvQR>();
		}
	}

	/// <summary>One code of a result: the engine object and index, and the text code page and flags.</summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct CFvQRData
	{
		[FieldOffset(0)] public CFvObject Header;
		// The wrappers read the code page at 12 and the flags at 16.
		[FieldOffset(12)] public int TextCodePage;
		[FieldOffset(16)] public int TextFlags;
		[FieldOffset(24)] public IntPtr Handle;
		[FieldOffset(32)] public int Index;
	}
}

namespace FVIL
{
/// <summary>Thunks of the QR reader.</summary>
internal static unsafe partial class NativeModule
{
	internal static int CheckQRValidity(FVCL.Data.CFvImage* src) { return global::Module1.CheckCodeImage(src); }
	internal static double GetQRDefaultTimeout() { return FVCL.QR.CFvQRParam.DefaultTimeout; }
	internal static bool SetQRDefaultTimeout(double v) { if (v < 0) return false; FVCL.QR.CFvQRParam.DefaultTimeout = v; return true; }
	internal static FVIL.QR.CFviQRResult CopyQRResult(FVIL.QR.CFviQRResult src, FVIL.QR.CFviQRResult dst)
	{
		if (src == null) return null;
		if (dst == null) return (FVIL.QR.CFviQRResult)src.Clone();
		return (FVIL.QR.CFviQRResult)dst.CopyFrom(src);
	}
}
}
