/*
 * Holds the unmanaged records of the gray-scale search and the code that runs it.
 * CFvGS2Pattern.Alloc turns an image and an optional mask into unmanaged float and 0/1 byte
 * buffers. CFvGS2.Execute, registered as the execute hook, reads source 0 as floats and can switch
 * both image and pattern to edge magnitudes or negate the image. It then searches and writes
 * positions and scores into the result record. Param, Result and a created Pattern must be set and
 * Opened must be non-zero before Execute can succeed. Helper classes add the image checks, a
 * result copy and result comparers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.GS2
{
	/// <summary>Parameters of the gray-scale search.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGS2Param
	{
		public CFvObject Header;
		public int Complexity;
		public int Count;
		public int EdgeDetect;
		public int FirstUnit;
		public int LastUnit;
		public int PitchX;
		public int PitchY;
		public int Precision;
		public int ReverseMode;
		public int Subpxl;
		public int ThresholdFinal;
		public int ThresholdMid;

		/// <summary>
		/// ThresholdFinal is on the 0..10000 scale that Execute divides by 10000, so the default
		/// 7000 asks the search for scores of at least 0.7.
		/// </summary>
		public static IntPtr New()
		{
			IntPtr body = Record.New<CFvGS2Param>();
			unsafe
			{
				CFvGS2Param* p = (CFvGS2Param*)body;
				p->Complexity = 5; p->Count = 1; p->FirstUnit = 0; p->LastUnit = 0;
				p->PitchX = 1; p->PitchY = 1; p->Precision = 1;
				p->ThresholdFinal = 7000; p->ThresholdMid = 5000;
			}
			return body;
		}
	}

	/// <summary>A registered pattern: its grey values and mask (non-zero: pixel takes part).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGS2Pattern
	{
		public CFvObject Header;
		public int Width;
		public int Height;
		public float* Pixels;
		public byte* Mask;

		/// <summary>
		/// Registers Free as the release hook so the pixel and mask buffers go with the record.
		/// </summary>
		static CFvGS2Pattern()
		{
			Record.Register<CFvGS2Pattern>(release: body => Free((CFvGS2Pattern*)body));
		}

		internal static IntPtr New()
		{
			return Record.New<CFvGS2Pattern>();
		}

		/// <summary>
		/// Nulling the pointers after freeing lets a second Free, or the Free inside a later Alloc,
		/// pass without freeing the same memory twice.
		/// </summary>
		internal static void Free(CFvGS2Pattern* p)
		{
			if (p->Pixels != null) Marshal.FreeHGlobal((IntPtr)p->Pixels);
			if (p->Mask != null) Marshal.FreeHGlobal((IntPtr)p->Mask);
			p->Pixels = null; p->Mask = null; p->Width = p->Height = 0;
		}

		/// <summary>Takes the pattern from an image record (and a mask record, may be null). Returns 0 or an FVIL error code.</summary>
		internal static int Alloc(CFvGS2Pattern* p, Data.CFvImage* image, Data.CFvImage* mask)
		{
			// All checks run before the old buffers are freed, so a failing call leaves the
			// previous pattern in place.
			int st = global::FVCLDLL.CheckValidityGS2Pattern(image);
			if (st != 0) return st;
			float[] buf; int w, h;
			int err = api.fnFIE_img_to_float(Proc.Fie(image), out buf, out w, out h);
			if (err != 0) return Proc.Map(err);
			// Both sides must be at least 4 pixels; a 3x10 image is refused.
			if (w < 4 || h < 4) return FVIL.ErrorCode.INVALID_IMAGESIZE;
			float[] m = null;
			if (mask != null)
			{
				st = global::FVCLDLL.CheckValidityMaskGS2Pattern(mask);
				if (st != 0) return st;
				int mw, mh;
				err = api.fnFIE_img_to_float(Proc.Fie(mask), out m, out mw, out mh);
				if (err != 0) return Proc.Map(err);
				// The mask must have exactly the pattern's size.
				if (mw != w || mh != h) return FVIL.ErrorCode.NOMATCH_IMAGESIZE;
			}
			Free(p);
			p->Pixels = (float*)Marshal.AllocHGlobal(w * h * sizeof(float));
			p->Mask = (byte*)Marshal.AllocHGlobal(w * h);
			for (int i = 0; i < w * h; i++)
			{
				p->Pixels[i] = buf[i];
				// Mask values are stored as 0 or 1, so a mask value of 255 becomes 1. Without a
				// mask, every pixel gets 1.
				p->Mask[i] = (byte)(m == null || m[i] != 0 ? 1 : 0);
			}
			p->Width = w; p->Height = h;
			return 0;
		}

		/// <summary>
		/// Copies the buffers into managed arrays for the search. When every mask entry is non-zero
		/// the mask comes back null, so a pattern made without a mask is searched unmasked.
		/// </summary>
		internal static void ToArrays(CFvGS2Pattern* p, out float[] pix, out byte[] mask)
		{
			int n = p->Width * p->Height;
			pix = new float[n]; mask = new byte[n];
			bool all = true;
			for (int i = 0; i < n; i++) { pix[i] = p->Pixels[i]; mask[i] = p->Mask[i]; all &= mask[i] != 0; }
			if (all) mask = null;
		}
	}

	/// <summary>Record of CFviGS2: parser slots, the search buffers and the parameter, pattern and result records.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGS2
	{
		public CFvImageParser Parser;
		public int FirstBuffSize;
		public int LastBuffSize;
		public int CachePowNum;
		public int Opened;
		public int ExecuteOption;
		public int ContinueOption;
		public CFvGS2Param* Param;
		public CFvGS2Pattern* Pattern;
		public CFvGS2Result* Result;

		static CFvGS2()
		{
			Record.Register<CFvGS2>(execute: body => Execute((CFvGS2*)body));
		}

		public static IntPtr New()
		{
			return Record.New<CFvGS2>();
		}

		/// <summary>Searches the pattern in source 0; results in pattern top-left positions (1/100 pixel) and scores 0..10000.</summary>
		static int Execute(CFvGS2* p)
		{
			// Every exit passes its status through Proc.Done. The checks run in this order: the
			// source image, then the Param and Result records, then Opened, then the pattern.
			Data.CFvImage* src = Proc.Src(&p->Parser, 0);
			int st = FVIL.NativeModule.CheckGS2Validity(src);
			if (st != 0) return Proc.Done(&p->Parser, st);
			if (p->Param == null || p->Result == null) return Proc.Done(&p->Parser, FVIL.ErrorCode.HAVE_NOT_RESULT);
			if (p->Opened == 0) return Proc.Done(&p->Parser, FVIL.ErrorCode.NOT_OPENED);
			if (p->Pattern == null || p->Pattern->Pixels == null) return Proc.Done(&p->Parser, FVIL.ErrorCode.NOT_CREATED);
			float[] img; int w, h;
			int err = api.fnFIE_img_to_float(Proc.Fie(src), out img, out w, out h);
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			CFvGS2Pattern* pat = p->Pattern;
			// A pattern wider or taller than the image cannot be placed anywhere and is refused.
			if (pat->Width > w || pat->Height > h) return Proc.Done(&p->Parser, FVIL.ErrorCode.INVALID_IMAGESIZE);
			float[] pix; byte[] mask;
			CFvGS2Pattern.ToArrays(pat, out pix, out mask);
			if (p->Param->EdgeDetect != 0)
			{
				// search on the edge magnitudes of both
				img = api.fnFIE_search_edge_mag(img, w, h);
				pix = api.fnFIE_search_edge_mag(pix, pat->Width, pat->Height);
			}
			// ReverseMode negates the searched image only, not the pattern.
			if (p->Param->ReverseMode != 0)
				for (int i = 0; i < img.Length; i++) img[i] = -img[i];
			var hits = new List<F_SEARCH_HIT>();
			// Top-left positions run from 0 to w - pat->Width; a 100-pixel-wide image with a
			// 20-pixel pattern is searched at x 0..80. Count caps the number of hits, and
			// ThresholdFinal 7000 becomes a threshold of 0.7.
			err = api.fnFIE_search_pattern(img, w, h, pix, mask, pat->Width, pat->Height, 0, 0,
				0, 0, w - pat->Width, h - pat->Height, 0, 0, 1, 1, p->Param->ThresholdFinal / 10000.0, p->Param->Count, hits);
			// A pattern or image without contrast is reported as NOT_CALCULABLE rather than
			// through the general error mapping.
			if (err == (int)f_err.F_ERR_GS_NO_CONTRAST) return Proc.Done(&p->Parser, FVIL.ErrorCode.NOT_CALCULABLE);
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			// Sizes the result to the hit count; zero hits frees its buffer.
			CFvGS2Result.Resize(p->Result, hits.Count);
			for (int i = 0; i < hits.Count; i++)
			{
				// Normal precision gives whole pixels; the finer modes keep the sub-pixel position.
				double x = p->Param->Precision <= 1 ? Math.Round(hits[i].x) : hits[i].x;
				double y = p->Param->Precision <= 1 ? Math.Round(hits[i].y) : hits[i].y;
				// Positions are stored in hundredths of a pixel: a hit at x 12.347 gives 1200 at
				// Precision 1 and 1235 above it. A score of 0.8123 is stored as 8123.
				p->Result->Items[i].x = (int)Math.Round(x * 100);
				p->Result->Items[i].y = (int)Math.Round(y * 100);
				p->Result->Items[i].score = (int)Math.Round(hits[i].score * 10000);
			}
			return Proc.Done(&p->Parser, 0);
		}
	}

}

namespace FVIL
{
/// <summary>Thunks of the gray-scale search.</summary>
internal static unsafe partial class NativeModule
{
	/// <summary>0 when the image can be searched (a scalar image), else an FVIL error code.</summary>
	internal static int CheckGS2Validity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }

	/// <summary>
	/// A null src gives null, and a null dst gives a clone of src. Otherwise src is copied into dst
	/// and the result of CopyFrom is returned.
	/// </summary>
	internal static FVIL.GS2.CFviGS2Result CopyGS2Result(FVIL.GS2.CFviGS2Result src, FVIL.GS2.CFviGS2Result dst)
	{
		if (src == null) return null;
		if (dst == null) return (FVIL.GS2.CFviGS2Result)src.Clone();
		return (FVIL.GS2.CFviGS2Result)dst.CopyFrom(src);
	}
}

}

/// <summary>Image checks of the pattern records.</summary>
internal static unsafe partial class FVCLDLL
{
	internal static int CheckValidityGS2Pattern(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }

	/// <summary>A mask is a UC8 or BIN image.</summary>
	internal static int CheckValidityMaskGS2Pattern(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckBinary(src); }
}

/// <summary>Comparers of the search results.</summary>
internal static unsafe partial class NativeMethods
{
	/// <summary>
	/// These are comparison functions on F_GS_RESULT; each descending form swaps the operands of
	/// the matching ascending one.
	/// </summary>
	internal static int CompareXAscending(F_GS_RESULT a, F_GS_RESULT b) { return a.x.CompareTo(b.x); }
	internal static int CompareXDescending(F_GS_RESULT a, F_GS_RESULT b) { return b.x.CompareTo(a.x); }
	internal static int CompareYAscending(F_GS_RESULT a, F_GS_RESULT b) { return a.y.CompareTo(b.y); }
	internal static int CompareYDescending(F_GS_RESULT a, F_GS_RESULT b) { return b.y.CompareTo(a.y); }
	internal static int CompareScoreAscending(F_GS_RESULT a, F_GS_RESULT b) { return a.score.CompareTo(b.score); }
	internal static int CompareScoreDescending(F_GS_RESULT a, F_GS_RESULT b) { return b.score.CompareTo(a.score); }
}
