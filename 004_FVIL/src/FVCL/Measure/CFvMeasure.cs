/*
 * Measures one channel of a source image and stores the outcome in unmanaged records: scalar
 * statistics, per-row or per-column projections, and histograms. Each operation record starts with
 * its CFvImageParser, so the same body pointer is read both as parser and as record. The static
 * constructor of each operation type registers an execute delegate that runs a Meas method. Those
 * methods validate the source type and channel, call the engine, copy numbers into the record or
 * into a separate result record, and report status through Proc.Done. Result records own unmanaged
 * arrays that Resize replaces and their release hook frees.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Measure
{
	/// <summary>Statistics of a source image: average, variance, standard deviation, skewness, kurtosis.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvStatistics
	{
		/// <summary>
		/// Must stay the first field, because the execute methods cast the record's body pointer
		/// straight to CFvImageParser*.
		/// </summary>
		public CFvImageParser Parser;
		public int Channel;
		public double Average;
		public double Sigma2;
		public double StdDev;
		public double Skewness;
		public double Kurtosis;

		/// <summary>
		/// A static constructor runs before the first static member is used, so the execute hook is
		/// registered before New allocates any record.
		/// </summary>
		static CFvStatistics() { Record.Register<CFvStatistics>(execute: b => Meas.ExecStatistics(b)); }
		public static IntPtr New() { return Record.New<CFvStatistics>(); }
		public static int CheckValidity(Data.CFvImage* src) { return Meas.CheckScalar(src); }
	}

	/// <summary>Statistics (count, sum, mean, min, max, sigma, variance) of one channel.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvStatisticsEx
	{
		public CFvImageParser Parser;
		public int Channel;
		/// <summary>
		/// Filled from slots 0 to 6 of the same nine-value engine array that CFvStatistics reads.
		/// </summary>
		public FVCL.Statistics Result;

		static CFvStatisticsEx() { Record.Register<CFvStatisticsEx>(execute: b => Meas.ExecStatisticsEx(b)); }
		public static IntPtr New() { return Record.New<CFvStatisticsEx>(); }
		public static int CheckValidity(Data.CFvImage* src) { return Meas.CheckScalar(src); }
	}

	/// <summary>Projection of one channel in X (per column) or Y (per row).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvProjection
	{
		public CFvImageParser Parser;
		public int Channel;
		/// <summary>
		/// 0 gives one statistic per column (width items) and 1 gives one per row (height items);
		/// any other value is rejected with INVALID_PARAMETER.
		/// </summary>
		public int Direction;
		/// <summary>
		/// Result record supplied by the caller; execution fails with HAVE_NOT_RESULT when it is
		/// null, and otherwise overwrites its items.
		/// </summary>
		public CFvProjectionResult* Result;

		static CFvProjection() { Record.Register<CFvProjection>(execute: b => Meas.ExecProjection(b)); }
		public static IntPtr New() { return Record.New<CFvProjection>(); }
		public static int CheckValidity(Data.CFvImage* src) { return Meas.CheckScalar(src); }
	}

	/// <summary>Projection result: the window it was taken over, direction, one statistics per line.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvProjectionResult
	{
		public CFvObject Header;
		public Data.CFvRectangle Window;
		public int Direction;
		/// <summary>
		/// Unmanaged array of Count items, owned by this record and replaced by Resize.
		/// </summary>
		public FVCL.Statistics* Items;
		public int Count;

		/// <summary>
		/// The release hook frees the items array by resizing to zero.
		/// </summary>
		static CFvProjectionResult() { Record.Register<CFvProjectionResult>(release: b => Resize((CFvProjectionResult*)b, 0)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvProjectionResult>();
			// Window is given its initial values right after allocation, before any projection
			// fills it.
			Vals.Init(&((CFvProjectionResult*)b)->Window);
			return b;
		}

		/// <summary>
		/// Frees any existing array before allocating n zeroed items; n of zero or less leaves the
		/// record empty with a null pointer. It always returns true.
		/// </summary>
		internal static bool Resize(CFvProjectionResult* r, int n)
		{
			if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
			r->Items = null; r->Count = 0;
			if (n <= 0) return true;
			r->Items = (FVCL.Statistics*)Marshal.AllocHGlobal(n * sizeof(FVCL.Statistics));
			for (int i = 0; i < n; i++) r->Items[i] = default(FVCL.Statistics);
			r->Count = n;
			return true;
		}
	}

	/// <summary>Histogram of one channel.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvHistogram
	{
		public CFvImageParser Parser;
		/// <summary>
		/// Unsigned, unlike the other records' channels; it is widened to long for the range check
		/// and narrowed to int for the engine.
		/// </summary>
		public uint Channel;
		public CFvHistogramResult* Result;

		static CFvHistogram() { Record.Register<CFvHistogram>(execute: b => Meas.ExecHistogram(b)); }
		public static IntPtr New() { return Record.New<CFvHistogram>(); }
	}

	/// <summary>Histogram bins: one count per pixel value from 0 (S16: from -32768).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvHistogramResult
	{
		public CFvObject Header;
		public uint* Items;
		public int Count;

		static CFvHistogramResult() { Record.Register<CFvHistogramResult>(release: b => Resize((CFvHistogramResult*)b, 0)); }
		public static IntPtr New() { return Record.New<CFvHistogramResult>(); }

		/// <summary>
		/// Same replace-and-zero scheme as the projection result: the old bins are freed and n
		/// zeroed counters are allocated, and n of zero or less leaves the record empty.
		/// </summary>
		internal static bool Resize(CFvHistogramResult* r, int n)
		{
			if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
			r->Items = null; r->Count = 0;
			if (n <= 0) return true;
			r->Items = (uint*)Marshal.AllocHGlobal(n * sizeof(uint));
			for (int i = 0; i < n; i++) r->Items[i] = 0;
			r->Count = n;
			return true;
		}
	}

	internal static unsafe class Meas
	{
		/// <summary>
		/// Copies the corners, angle and centre one field at a time from an FVIL rectangle into the
		/// result's window.
		/// </summary>
		internal static void SetWindow(CFvProjectionResult* r, FVIL.Data.CFviRectangle w)
		{
			Data.CFvRectangle* d = &r->Window;
			d->St.X = w.St.X; d->St.Y = w.St.Y; d->Ed.X = w.Ed.X; d->Ed.Y = w.Ed.Y;
			d->Angle.Radian = w.Angle.Radian; d->Center.X = w.Center.X; d->Center.Y = w.Center.Y;
		}

		/// <summary>Source check: an image with one value per pixel and channel.</summary>
		internal static int CheckScalar(Data.CFvImage* src)
		{
			// A null record and a record without an engine image both give HAVE_NOT_IMAGE;
			// otherwise the type code decides.
			if (src == null || NativeMethods.GetFIE(src) == IntPtr.Zero) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = api.fnFIE_img_get_type(Proc.Fie(src));
			// Accepts engine type codes 1 through 11 except 6 and 10; every other code gives
			// INVALID_SRC_IMAGETYPE.
			return t >= 1 && t <= 11 && t != 6 && t != 10 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		static int CheckChannel(Data.CFvImage* src, long ch)
		{
			// The channel must lie in [0, channel count): with three channels, 2 passes, while 3
			// and -1 fail with INVALID_CHANNEL.
			return ch >= 0 && ch < api.fnFIE_img_get_channels(Proc.Fie(src)) ? 0 : FVIL.ErrorCode.INVALID_CHANNEL;
		}

		internal static int ExecStatistics(IntPtr body)
		{
			// Both casts point at the same body, which works because Parser is the record's first
			// field.
			CFvImageParser* p = (CFvImageParser*)body;
			CFvStatistics* r = (CFvStatistics*)body;
			int st = CheckScalar(Proc.Src(p, 0));
			// The channel is checked only after the source passes, because CheckChannel queries
			// the engine image.
			if (st == 0) st = CheckChannel(Proc.Src(p, 0), r->Channel);
			if (st != 0) return Proc.Done(p, st);
			// The engine fills nine doubles; this record keeps slots 2 and 5 to 8, while
			// StatisticsEx keeps slots 0 to 6.
			double[] res = new double[9];
			st = api.fnFIE_statistics(Proc.Fie(Proc.Src(p, 0)), r->Channel, res);
			// The engine status is translated by Proc.Map; on failure the record's numbers keep
			// their previous values.
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			r->Average = res[2]; r->Sigma2 = res[5]; r->StdDev = res[6]; r->Skewness = res[7]; r->Kurtosis = res[8];
			return Proc.Done(p, 0);
		}

		internal static int ExecStatisticsEx(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvStatisticsEx* r = (CFvStatisticsEx*)body;
			int st = CheckScalar(Proc.Src(p, 0));
			if (st == 0) st = CheckChannel(Proc.Src(p, 0), r->Channel);
			if (st != 0) return Proc.Done(p, st);
			double[] res = new double[9];
			st = api.fnFIE_statistics(Proc.Fie(Proc.Src(p, 0)), r->Channel, res);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			// Slot 0 holds the count as a double and is truncated to int.
			r->Result.Count = (int)res[0]; r->Result.Sum = res[1]; r->Result.Mean = res[2]; r->Result.Min = res[3];
			r->Result.Max = res[4]; r->Result.Variance = res[5]; r->Result.Sigma = res[6];
			return Proc.Done(p, 0);
		}

		internal static int ExecProjection(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvProjection* r = (CFvProjection*)body;
			Data.CFvImage* src = Proc.Src(p, 0);
			int st = CheckScalar(src);
			if (st == 0) st = CheckChannel(src, r->Channel);
			// Direction is validated before width or height is read, so n is computed only for 0
			// or 1.
			if (st == 0 && (r->Direction != 0 && r->Direction != 1)) st = FVIL.ErrorCode.INVALID_PARAMETER;
			if (st == 0 && r->Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			FHANDLE h = Proc.Fie(src);
			// Example: a 640 x 480 image gives 640 items for direction 0 and 480 for direction 1.
			int n = r->Direction == 0 ? api.fnFIE_img_get_width(h) : api.fnFIE_img_get_height(h);
			// For each line, the engine writes count, sum, sum of squares, minimum and maximum
			// into these five parallel arrays.
			double[] cnt = new double[n], sum = new double[n], sq = new double[n], min = new double[n], max = new double[n];
			st = api.fnFIE_projection(h, r->Channel, r->Direction, cnt, sum, sq, min, max);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			CFvProjectionResult* res = r->Result;
			// Resizing only after the engine succeeds leaves the previous result intact when the
			// call fails.
			CFvProjectionResult.Resize(res, n);
			// Statistics.Set turns the sums into a mean and a population variance for each line.
			for (int i = 0; i < n; i++) res->Items[i].Set(cnt[i], sum[i], sq[i], min[i], max[i]);
			res->Direction = r->Direction;
			System.Drawing.Rectangle win = NativeMethods.GetWindow(src);
			// Stored with inclusive ends: a window at (10, 20) of size 100 x 50 gives right 109
			// and bottom 69.
			Vals.Set(&res->Window, win.X, win.Y, win.X + win.Width - 1, win.Y + win.Height - 1);
			return Proc.Done(p, 0);
		}

		internal static int ExecHistogram(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvHistogram* r = (CFvHistogram*)body;
			Data.CFvImage* src = Proc.Src(p, 0);
			// Uses the narrower histogram type check instead of CheckScalar.
			int st = Module1.CheckHistogramSource(src);
			if (st == 0) st = CheckChannel(src, r->Channel);
			if (st == 0 && r->Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			int t = api.fnFIE_img_get_type(Proc.Fie(src));
			// The bin count follows the pixel range: 2 for BIN, 256 for UC8 and 65536 for the
			// 16-bit types.
			int n = t == (int)f_imgtype.F_IMG_BIN ? 2 : t == (int)f_imgtype.F_IMG_UC8 ? 256 : 65536;
			// Only S16 gets an offset, so its first bin stands for -32768, as the result's summary
			// states.
			long offset = t == (int)f_imgtype.F_IMG_S16 ? -32768 : 0;
			uint[] bins = new uint[n];
			st = api.fnFIE_histogram(Proc.Fie(src), (int)r->Channel, bins, offset);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			// Bins are copied into the result only after the engine succeeds.
			CFvHistogramResult.Resize(r->Result, n);
			for (int i = 0; i < n; i++) r->Result->Items[i] = bins[i];
			return Proc.Done(p, 0);
		}
	}
}

/// <summary>Thunks of CFviHistogram.</summary>
internal unsafe partial class Module1
{
	/// <summary>Histogram sources: BIN, UC8, S16 or US16.</summary>
	internal static int CheckHistogramSource(FVCL.Data.CFvImage* src)
	{
		if (src == null || NativeMethods.GetFIE(src) == IntPtr.Zero) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
		int t = braderio.api.fnFIE_img_get_type(FVCL.Proc.Fie(src));
		// Accepts engine type codes 1 through 4 only.
		return t >= 1 && t <= 4 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
	}
	internal static uint GetChannel(FVCL.Measure.CFvHistogram* p) { return p->Channel; }
	internal static bool SetChannel(FVCL.Measure.CFvHistogram* p, uint value) { p->Channel = value; return true; }
	/// <summary>
	/// Stores the pointer without checking it; a null result is caught at execution as
	/// HAVE_NOT_RESULT.
	/// </summary>
	internal static void SetResult(FVCL.Measure.CFvHistogram* p, FVCL.Measure.CFvHistogramResult* result) { p->Result = result; }
}
