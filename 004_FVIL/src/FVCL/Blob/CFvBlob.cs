/*
 * Blob analysis over unmanaged records. A CFvBlob record starts with the image-parser layout,
 * embeds its own parameter block and points to a separately allocated result record. Executing it
 * through the hook registered with Record checks the first source, frees the previous engine
 * result, runs the engine labeling with the parameters, and stores the new handle and colour mode
 * in the result. Blob-data records copy that handle plus a blob number, so navigation, feature
 * reads and region extraction all query one engine result. That result is owned by the result
 * record and freed when it is re-executed or freed. The Module1 and ModuleFunctions thunks get and
 * set fields, and some setters range-check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Blob
{
	/// <summary>Blob analysis parameters.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvBlobParam
	{
		public CFvObject Header;
		public uint MaxRuns;
		public uint MaxBlobs;
		public int MaxRows;
		public int ColorMode;
		public uint Neighborhood;
		public ulong PrecalcFeatures;
		public int KeepResultsAfterOverflow;

		/// <summary>
		/// Registers no hooks, which only reserves the class id; Record.New runs this constructor
		/// before allocating.
		/// </summary>
		static CFvBlobParam() { Record.Register<CFvBlobParam>(); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvBlobParam>();
			// Record.New zero-fills the record, so every field that Init does not set starts at 0,
			// including MaxRuns, MaxBlobs and MaxRows.
			unsafe { Init((CFvBlobParam*)b); }
			return b;
		}

		/// <summary>
		/// Used for standalone parameter records and for the block embedded in CFvBlob, so the
		/// embedded Header also carries this type's class id; ColorMode 1 and Neighborhood 8 are
		/// the defaults, and SetNeighborhood accepts only 4 or 8.
		/// </summary>
		internal static unsafe void Init(CFvBlobParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvBlobParam>();
			p->ColorMode = 1;
			p->Neighborhood = 8;
		}
	}

	/// <summary>Blob analysis result: the engine result it holds (freed with the record).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvBlobResult
	{
		public CFvObject Header;
		public IntPtr Handle;
		public int ColorMode;

		/// <summary>
		/// The release hook runs from Record.Free, so freeing the result record also frees the
		/// engine result it holds.
		/// </summary>
		static CFvBlobResult() { Record.Register<CFvBlobResult>(release: b => { unsafe { Bl.ReleaseResult((CFvBlobResult*)b); } }); }
		public static IntPtr New() { return Record.New<CFvBlobResult>(); }
	}

	/// <summary>One blob: the engine result it belongs to and its number there.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvBlobData
	{
		public CFvObject Header;
		public IntPtr Handle;
		public uint BlobNo;

		static CFvBlobData() { Record.Register<CFvBlobData>(); }
		public static IntPtr New() { return Record.New<CFvBlobData>(); }
	}

	/// <summary>A filter: feature type and its accepted range.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvBlobFilterRange
	{
		public CFvObject Header;
		public int Type;
		public double Min;
		public double Max;

		static CFvBlobFilterRange() { Record.Register<CFvBlobFilterRange>(); }
		public static IntPtr New() { return Record.New<CFvBlobFilterRange>(); }
	}

	/// <summary>Blob analysis: parameters and result held in the record.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBlob
	{
		public CFvImageParser Parser;
		public CFvBlobParam Param;
		/// <summary>
		/// A separate record that New leaves null; Exec reports HAVE_NOT_RESULT until it is set,
		/// and freeing CFvBlob does not free it because no release hook is registered here.
		/// </summary>
		public CFvBlobResult* Result;
		public int OffsetX;
		public int OffsetY;
		public int OriginMode;
		public int ContinueOption;

		static CFvBlob()
		{
			// Only an execute hook; Record.Execute dispatches to Bl.Exec by this record's class
			// id.
			Record.Register<CFvBlob>(execute: b => Bl.Exec(b));
		}
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvBlob>();
			unsafe
			{
				CFvBlob* p = (CFvBlob*)b;
				// Gives the embedded parameters the same defaults as a standalone CFvBlobParam;
				// the outer header was already set by Record.New.
				CFvBlobParam.Init(&p->Param);
			}
			return b;
		}
	}

	internal static unsafe class Bl
	{
		internal static void ReleaseResult(CFvBlobResult* r)
		{
			if (r->Handle != IntPtr.Zero) api.fnFIE_measure_free_result(new FHANDLE(r->Handle));
			// Zeroing the handle lets a later Exec or Free call this again without freeing the
			// same engine result twice.
			r->Handle = IntPtr.Zero;
		}

		/// <summary>Source check: a BIN or UC8 image.</summary>
		internal static int CheckSrc(Data.CFvImage* src)
		{
			if (src == null || NativeMethods.GetFIE(src) == IntPtr.Zero) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = api.fnFIE_img_get_type(Proc.Fie(src));
			return t == (int)f_imgtype.F_IMG_BIN || t == (int)f_imgtype.F_IMG_UC8 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>
		/// Labels the source; the objects are of the colour ColorMode names (white for
		/// BlackOrWhite, whose list then takes both colours). Overflow: the status of the engine,
		/// with the result kept as KeepResultsAfterOverflow says.
		/// </summary>
		internal static int Exec(IntPtr body)
		{
			// Both casts of one pointer are valid because CFvImageParser is CFvBlob's first field.
			CFvImageParser* p = (CFvImageParser*)body;
			CFvBlob* b = (CFvBlob*)body;
			int st = CheckSrc(Proc.Src(p, 0));
			// The source check runs first, so a bad image is reported ahead of a missing result
			// record.
			if (st == 0 && b->Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			// Freed before the new run, so each result holds at most one engine result.
			ReleaseResult(b->Result);
			FHANDLE res;
			// Modes 1 and 2 both label colour 1; for example ColorMode 2 passes 1 here, and
			// Numbers then lists blobs of both colours.
			int color = b->Param.ColorMode == 0 ? 0 : 1;
			int err = api.fnFIE_measure_blob(Proc.Fie(Proc.Src(p, 0)), 0, color, (int)b->Param.Neighborhood, (int)b->Param.MaxRuns, (int)b->Param.MaxBlobs,
				b->Param.MaxRows, b->Param.KeepResultsAfterOverflow, out res);
			// Stored even when err is nonzero, so a result kept after overflow stays readable
			// while the status reports NOT_ENOUGH.
			b->Result->Handle = res;
			// Copied so that Numbers filters by the mode used at execution, not by later parameter
			// changes.
			b->Result->ColorMode = b->Param.ColorMode;
			return Proc.Done(p, Map(err));
		}

		/// <summary>
		/// The three overflow codes become NOT_ENOUGH; any other code goes through the common
		/// Proc.Map.
		/// </summary>
		internal static int Map(int err)
		{
			switch ((f_err)err)
			{
				case f_err.F_ERR_MEASURE_RUN_OVERFLOW:
				case f_err.F_ERR_MEASURE_BLOB_OVERFLOW:
				case f_err.F_ERR_MEASURE_ROW_OVERFLOW:
					return FVIL.ErrorCode.NOT_ENOUGH;
			}
			return Proc.Map(err);
		}

		/// <summary>Blob numbers of the result whose colour the list takes (blob 0, the frame, never).</summary>
		internal static List<uint> Numbers(CFvBlobResult* r)
		{
			var list = new List<uint>();
			FHANDLE h = new FHANDLE(r->Handle);
			// n counts blob 0 as well; with n of 1 or less the loop does not run and the list is
			// empty.
			int n = api.fnFIE_measure_get_count(h);
			for (int i = 1; i < n; i++)
			{
				double color;
				// The status of this call is not checked, and the colour comes back as a double
				// that the next line truncates to int.
				api.fnFIE_measure_get_feature(h, i, (int)f_measure_feature_type.F_FEATURE_COLOR, out color);
				// ColorMode 0 keeps colour 0, ColorMode 1 keeps colour 1 and ColorMode 2 keeps
				// every blob; for example, with n = 4 and colours 1, 0, 1 for blobs 1 to 3, mode 1
				// yields [1, 3].
				if (r->ColorMode == 2 || (int)color == (r->ColorMode == 0 ? 0 : 1)) list.Add((uint)i);
			}
			return list;
		}

		/// <summary>
		/// which is 0 for parent, 1 for child, 2 for next sibling and 3 for back sibling, as the
		/// Module1 callers pass; on failure the error goes into the result's header and dst is left
		/// unchanged.
		/// </summary>
		internal static bool Link(CFvBlobResult* r, uint no, int which, CFvBlobData* dst)
		{
			int link;
			int err = api.fnFIE_measure_get_link(new FHANDLE(r->Handle), (int)no, which, out link);
			if (err != 0 || link < 0)
			{
				// F_ERR_NODATA means no such neighbour (NOT_FOUND); any other engine error or a
				// negative link counts as an invalid parameter.
				r->Header.ErrorCode = err == (int)f_err.F_ERR_NODATA ? FVIL.ErrorCode.NOT_FOUND : FVIL.ErrorCode.INVALID_PARAMETER;
				return false;
			}
			// dst shares the result's handle rather than owning a copy, so it is only usable while
			// that engine result lives.
			dst->Handle = r->Handle;
			dst->BlobNo = (uint)link;
			return true;
		}

		internal static double Feature(CFvBlobData* d, f_measure_feature_type f)
		{
			double v;
			int err = api.fnFIE_measure_get_feature(new FHANDLE(d->Handle), (int)d->BlobNo, (int)f, out v);
			// Unlike the other helpers, this one throws instead of storing a status; an
			// unsupported feature maps to NOT_SUPPORTED and any other error to INVALID_OBJECT.
			if (err != 0) throw new FVIL.CFviException(err == (int)f_err.F_ERR_UNSUPPORTED ? FVIL.ErrorCode.NOT_SUPPORTED : FVIL.ErrorCode.INVALID_OBJECT, "FVIL::Blob::CFviBlobData::Feature");
			return v;
		}
	}
}

/// <summary>Thunks of CFviBlob, CFviBlobParam, CFviBlobResult and CFviBlobFilterRange.</summary>
internal unsafe partial class Module1
{
	internal static int CheckBlobSource(FVCL.Data.CFvImage* src) { return FVCL.Blob.Bl.CheckSrc(src); }

	internal static uint GetMaxRuns(FVCL.Blob.CFvBlobParam* p) { return p->MaxRuns; }
	/// <summary>
	/// These setters accept any value and always return true; only the ones below with checks can
	/// refuse.
	/// </summary>
	internal static bool SetMaxRuns(FVCL.Blob.CFvBlobParam* p, uint value) { p->MaxRuns = value; return true; }
	internal static uint GetMaxBlobs(FVCL.Blob.CFvBlobParam* p) { return p->MaxBlobs; }
	internal static bool SetMaxBlobs(FVCL.Blob.CFvBlobParam* p, uint value) { p->MaxBlobs = value; return true; }
	internal static int GetMaxRows(FVCL.Blob.CFvBlobParam* p) { return p->MaxRows; }
	internal static bool SetMaxRows(FVCL.Blob.CFvBlobParam* p, int value)
	{
		// Negative values are refused, and the old value stays.
		if (value < 0) return false;
		p->MaxRows = value;
		return true;
	}
	internal static int GetColorMode(FVCL.Blob.CFvBlobParam* p) { return p->ColorMode; }
	internal static bool SetColorMode(FVCL.Blob.CFvBlobParam* p, int value)
	{
		// Accepts 0, 1 and 2, the three modes that Exec and Numbers handle.
		if (value < 0 || value > 2) return false;
		p->ColorMode = value;
		return true;
	}
	internal static uint GetNeighborhood(FVCL.Blob.CFvBlobParam* p) { return p->Neighborhood; }
	internal static bool SetNeighborhood(FVCL.Blob.CFvBlobParam* p, uint value)
	{
		if (value != 4 && value != 8) return false;
		p->Neighborhood = value;
		return true;
	}
	internal static ulong GetPrecalcFeatures(FVCL.Blob.CFvBlobParam* p) { return p->PrecalcFeatures; }
	internal static bool SetPrecalcFeatures(FVCL.Blob.CFvBlobParam* p, ulong value) { p->PrecalcFeatures = value; return true; }
	internal static bool GetKeepResultsAfterOverflow(FVCL.Blob.CFvBlobParam* p) { return p->KeepResultsAfterOverflow != 0; }
	/// <summary>
	/// Stored as the int 0 or 1 that Exec passes to the engine.
	/// </summary>
	internal static bool SetKeepResultsAfterOverflow(FVCL.Blob.CFvBlobParam* p, bool value) { p->KeepResultsAfterOverflow = value ? 1 : 0; return true; }

	internal static int GetFeatureType(FVCL.Blob.CFvBlobFilterRange* p) { return p->Type; }
	internal static bool SetFeatureType(FVCL.Blob.CFvBlobFilterRange* p, int value)
	{
		// Only negative feature types are refused; no check ties Min to Max.
		if (value < 0) return false;
		p->Type = value;
		return true;
	}
	internal static double GetMin(FVCL.Blob.CFvBlobFilterRange* p) { return p->Min; }
	internal static bool SetMin(FVCL.Blob.CFvBlobFilterRange* p, double value) { p->Min = value; return true; }
	internal static double GetMax(FVCL.Blob.CFvBlobFilterRange* p) { return p->Max; }
	internal static bool SetMax(FVCL.Blob.CFvBlobFilterRange* p, double value) { p->Max = value; return true; }

	/// <summary>Tree navigation: back sibling, next sibling, child, parent of blob blobno.</summary>
	internal static bool GetBackSiblingData(FVCL.Blob.CFvBlobResult* r, uint blobno, FVCL.Blob.CFvBlobData* dst) { return FVCL.Blob.Bl.Link(r, blobno, 3, dst); }
	internal static bool GetNextSiblingData(FVCL.Blob.CFvBlobResult* r, uint blobno, FVCL.Blob.CFvBlobData* dst) { return FVCL.Blob.Bl.Link(r, blobno, 2, dst); }
	internal static bool GetChildData(FVCL.Blob.CFvBlobResult* r, uint blobno, FVCL.Blob.CFvBlobData* dst) { return FVCL.Blob.Bl.Link(r, blobno, 1, dst); }
	/// <summary>
	/// The parent link (which = 0); the other three pass 3, 2 and 1 in the same order as the
	/// summary.
	/// </summary>
	internal static bool GetParentData(FVCL.Blob.CFvBlobResult* r, uint blobno, FVCL.Blob.CFvBlobData* dst) { return FVCL.Blob.Bl.Link(r, blobno, 0, dst); }
}

/// <summary>Thunks of CFviBlobData.</summary>
internal static unsafe partial class ModuleFunctions
{
	internal static IntPtr BlobDataGetHandle(FVCL.Blob.CFvBlobData* d) { return d->Handle; }
	/// <summary>
	/// Lets a data record point at any engine result; nothing links it to a result record.
	/// </summary>
	internal static void BlobDataSetHandle(FVCL.Blob.CFvBlobData* d, void* handle) { d->Handle = (IntPtr)handle; }
	internal static uint BlobDataGetBlobNo(FVCL.Blob.CFvBlobData* d) { return d->BlobNo; }
	internal static void BlobDataSetBlobNo(FVCL.Blob.CFvBlobData* d, uint no) { d->BlobNo = no; }
	/// <summary>The blob's pixels as a region (its runs).</summary>
	internal static bool BlobDataGetRegion(FVCL.Blob.CFvBlobData* d, FVCL.Data.CFvRegion* region)
	{
		var runs = new System.Collections.Generic.List<F_RUNLENGTH>();
		// The engine call fills runs with the blob's run-lengths.
		int err = api.fnFIE_measure_get_runs(new FHANDLE(d->Handle), (int)d->BlobNo, runs);
		// The failure is recorded in the data record's own header.
		if (err != 0) { d->Header.ErrorCode = FVIL.ErrorCode.INVALID_OBJECT; return false; }
		// If RegionResize refuses, this returns false without setting an error code here.
		if (!RegionResize(region, runs.Count)) return false;
		// Copies field by field from the engine run type into the region's run type.
		for (int i = 0; i < runs.Count; i++) { region->Runs[i].xs = runs[i].xs; region->Runs[i].xe = runs[i].xe; region->Runs[i].y = runs[i].y; }
		return true;
	}

	internal static bool BlobDataIsValid(FVCL.Blob.CFvBlobData* d)
	{
		int n = api.fnFIE_measure_get_count(new FHANDLE(d->Handle));
		// Blob 0 counts as valid, and the comparison is done in long, so a BlobNo above int range
		// is not wrapped.
		return n > 0 && d->BlobNo < n;
	}
}
