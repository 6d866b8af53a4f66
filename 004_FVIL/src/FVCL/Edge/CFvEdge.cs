/*
 * Edge tool records share one layout: a parser header, a pointer to a result record, then each
 * tool's settings. Each New fills in defaults, and each registered execute runs one Ed method on
 * the record. Each execute checks for a scalar source and a result record, samples a 1-D profile
 * of channel 0 along a line, box, arc or rays, and finds peaks in it with api.fnFIE_edge1d_detect.
 * It then resizes the result and writes position, value, polarity, angle and scan distance for
 * each kept edge. The sign of the filter value sets both polarity and angle in every tool, and the
 * thunk classes reject out-of-range settings by returning false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Edge
{
	/// <summary>One edge: position, filter value, direction of the edge normal, polarity, feature.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvEdgeData
	{
		public CFvObject Header;
		public Data.CFvPoint Position;
		public double Value;
		public Data.CFvAngle Angle;
		/// <summary>
		/// 0 when the filter value is positive, 1 when it is zero or negative, as every Ed method
		/// writes it.
		/// </summary>
		public int Direction;
		/// <summary>
		/// Distance from the start of the scan in pixels (arc length for the arc tool).
		/// </summary>
		public double Feature;

		static CFvEdgeData() { Record.Register<CFvEdgeData>(); }
		public static IntPtr New() { return Record.New<CFvEdgeData>(); }
	}

	/// <summary>Edges found by an edge tool.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvEdgeResult
	{
		public CFvObject Header;
		public CFvEdgeData* Items;
		public int Count;

		/// <summary>
		/// Resizing to 0 on release frees the items buffer.
		/// </summary>
		static CFvEdgeResult() { Record.Register<CFvEdgeResult>(release: b => Resize((CFvEdgeResult*)b, 0)); }
		public static IntPtr New() { return Record.New<CFvEdgeResult>(); }

		/// <summary>
		/// Old items are always discarded, never kept; n at or below 0 leaves an empty result.
		/// </summary>
		internal static void Resize(CFvEdgeResult* r, int n)
		{
			if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
			r->Items = null; r->Count = 0;
			if (n <= 0) return;
			r->Items = (CFvEdgeData*)Marshal.AllocHGlobal(n * sizeof(CFvEdgeData));
			// Items are zeroed and stamped with the edge data class id, so each one reads as a
			// valid edge record.
			for (int i = 0; i < n; i++) { r->Items[i] = default(CFvEdgeData); r->Items[i].Header.ClassId = Record.ClassId<CFvEdgeData>(); }
			r->Count = n;
		}
	}

	/// <summary>Common part of the edge tools: the result they fill.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvEdge
	{
		public CFvImageParser Parser;
		public CFvEdgeResult* Result;
	}

	/// <summary>Difference filter of the 1-D edge tools (fields where CFviEdgeFilter reads them).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 32)]
	public struct CFvEdgeFilter
	{
		[FieldOffset(0)] public CFvObject Header;
		[FieldOffset(12)] public int MinusFoot;
		[FieldOffset(16)] public int MinusLen;
		[FieldOffset(20)] public int PlusFoot;
		[FieldOffset(24)] public int PlusLen;

		static CFvEdgeFilter() { Record.Register<CFvEdgeFilter>(); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvEdgeFilter>();
			unsafe { Init((CFvEdgeFilter*)b); }
			return b;
		}

		internal static unsafe void Init(CFvEdgeFilter* f)
		{
			f->Header.ClassId = Record.ClassId<CFvEdgeFilter>();
			// Lengths default to 1 with feet 0, which gives a plain one-sample difference.
			f->MinusLen = 1; f->PlusLen = 1;
		}
	}

	/// <summary>Edges along a scan line.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLineEdge
	{
		public CFvEdge Edge;
		public Data.CFvLineSegment ScanLine;
		public int Threshold;
		public int LineWidth;
		public CFvEdgeFilter Filter;
		public int Around;
		public int Step;

		static CFvLineEdge() { Record.Register<CFvLineEdge>(execute: b => Ed.ExecLine(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvLineEdge>();
			CFvLineEdge* p = (CFvLineEdge*)b;
			// Only the class id of the scan line is set; its points stay zero until a caller sets
			// them.
			p->ScanLine.Header.ClassId = Record.ClassId<Data.CFvLineSegment>();
			CFvEdgeFilter.Init(&p->Filter);
			// Threshold 10, single-line width, and one sample a pixel.
			p->Threshold = 10; p->LineWidth = 1; p->Around = 1; p->Step = 1;
			return b;
		}
	}

	/// <summary>Edges across a box: the box projected across the scan direction (caliper).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBoxEdge
	{
		public CFvEdge Edge;
		public Data.CFvRectangle Box;
		public int Number;
		public int ScanDirection;
		public int Threshold;
		public int MaxThreshold;
		public int LineWidth;
		public int EdgeDirection;
		public int Len;
		public int Foot;
		public int Around;

		static CFvBoxEdge() { Record.Register<CFvBoxEdge>(execute: b => Ed.ExecBox(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvBoxEdge>();
			CFvBoxEdge* p = (CFvBoxEdge*)b;
			Vals.Init(&p->Box);
			// EdgeDirection 2 means both polarities; ScanDirection stays 0 (right).
			p->Number = 1; p->Threshold = 10; p->LineWidth = 1; p->EdgeDirection = 2; p->Len = 1; p->Around = 1;
			return b;
		}
	}

	/// <summary>Edges along an arc from AngleSt to AngleEd.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvArcEdge
	{
		public CFvEdge Edge;
		public Data.CFvPoint Center;
		public double Radius;
		public Data.CFvAngle AngleSt;
		public Data.CFvAngle AngleEd;
		public int MinThreshold;
		public int DetectMode;

		static CFvArcEdge() { Record.Register<CFvArcEdge>(execute: b => Ed.ExecArc(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvArcEdge>();
			CFvArcEdge* p = (CFvArcEdge*)b;
			Vals.Init(&p->Center); Vals.Init(&p->AngleSt); Vals.Init(&p->AngleEd);
			// AngleEd is set to 360 degrees, so a new tool scans a full turn of radius 10.
			p->Radius = 10; Vals.SetDegree(&p->AngleEd, 360); p->MinThreshold = 10;
			return b;
		}
	}

	/// <summary>A pair of edges (both sides of a bar) across a scan centred on Position.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPairEdge
	{
		public CFvEdge Edge;
		public Data.CFvPoint Position;
		public Data.CFvAngle Angle;
		public int Width;
		public int Threshold;
		public int Color;

		static CFvPairEdge() { Record.Register<CFvPairEdge>(execute: b => Ed.ExecPair(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvPairEdge>();
			CFvPairEdge* p = (CFvPairEdge*)b;
			Vals.Init(&p->Position); Vals.Init(&p->Angle);
			// Color 1 measures a white bar.
			p->Width = 20; p->Threshold = 10; p->Color = 1;
			return b;
		}
	}

	/// <summary>Edges on Number radial scan lines over the circle Radial.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvRadialEdge
	{
		public CFvEdge Edge;
		public HCD_CIRCLE_T Radial;
		public int Number;
		public int ScanDirection;
		public int Threshold;

		static CFvRadialEdge() { Record.Register<CFvRadialEdge>(execute: b => Ed.ExecRadial(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvRadialEdge>();
			CFvRadialEdge* p = (CFvRadialEdge*)b;
			// The default is 8 outward rays 45 degrees apart on a circle of radius 10.
			p->Radial.r = 10; p->Number = 8; p->Threshold = 10;
			return b;
		}
	}

	internal static unsafe class Ed
	{
		/// <summary>Source check of the 1-D tools: a scalar image.</summary>
		internal static int CheckSrc(Data.CFvImage* src)
		{
			// A missing image or handle gives HAVE_NOT_IMAGE; any non-scalar type gives
			// INVALID_SRC_IMAGETYPE.
			if (src == null || NativeMethods.GetFIE(src) == IntPtr.Zero) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			return Proc.IsScalar(Proc.Type(src)) ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>
		/// Edges along the scan line of channel 0 (window coordinates): the profile sampled every
		/// Step pixels over LineWidth, the filter, peaks at least Threshold. Each edge: position,
		/// signed filter value, angle of the dark-to-bright normal, polarity and its distance
		/// from the start of the line (Feature).
		/// </summary>
		/// <summary>
		/// Edges across the box (St..Ed, upright) of channel 0: the scan runs along the box in
		/// ScanDirection, each sample the mean over the box's extent across the scan, or over
		/// LineWidth lines at its middle when that is smaller; filter Len/Foot on both sides;
		/// edges between Threshold and MaxThreshold (0: no upper limit) of the polarity
		/// EdgeDirection, the first Number of them along the scan.
		/// </summary>
		internal static int ExecBox(IntPtr body)
		{
			// Edge, and with it Parser, is the tool's first field, so both pointers name the same
			// start of body.
			CFvImageParser* p = (CFvImageParser*)body;
			CFvBoxEdge* r = (CFvBoxEdge*)body;
			int st = CheckSrc(Proc.Src(p, 0));
			if (st == 0 && r->Edge.Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			// The corners are ordered, so it does not matter which of St and Ed is larger; the box
			// angle is not read.
			double bx0 = Math.Min(r->Box.St.X, r->Box.Ed.X), bx1 = Math.Max(r->Box.St.X, r->Box.Ed.X);
			double by0 = Math.Min(r->Box.St.Y, r->Box.Ed.Y), by1 = Math.Max(r->Box.St.Y, r->Box.Ed.Y);
			// ScanDirection 0 and 1 scan along x (right, left), 2 and 3 along y (down, up); the
			// scan runs along the box's centre line.
			bool horz = r->ScanDirection <= 1;
			double x0, y0, x1, y1, across;
			// across counts pixels inclusively, so a box spanning y 10..19 gives across 10.
			if (horz) { double cy = (by0 + by1) / 2; across = by1 - by0 + 1; x0 = r->ScanDirection == 0 ? bx0 : bx1; x1 = r->ScanDirection == 0 ? bx1 : bx0; y0 = y1 = cy; }
			else { double cx = (bx0 + bx1) / 2; across = bx1 - bx0 + 1; y0 = r->ScanDirection == 2 ? by0 : by1; y1 = r->ScanDirection == 2 ? by1 : by0; x0 = x1 = cx; }
			double len = Math.Abs(horz ? x1 - x0 : y1 - y0);
			if (len < 1) return Proc.Done(p, FVIL.ErrorCode.INVALID_PARAMETER);
			// LineWidth above 1 is used, clipped to across; otherwise the full extent is averaged.
			// With across 10, LineWidth 4 gives 4 and LineWidth 1 gives 10.
			int width = Math.Max(1, Math.Min((int)across, r->LineWidth > 1 ? r->LineWidth : (int)across));
			double[] prof = new double[(int)len + 2];
			int n;
			st = api.fnFIE_edge1d_profile(Proc.Fie(Proc.Src(p, 0)), 0, x0, y0, x1, y1, width, 1, prof, out n);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			var pos = new List<double>();
			var val = new List<double>();
			// EdgeDirection 0, 1 and 2 go to the detector as polarity 1, 2 and 0.
			int polarity = r->EdgeDirection == 0 ? 1 : r->EdgeDirection == 1 ? 2 : 0;
			// Foot and Len are used for both sides of the filter.
			st = api.fnFIE_edge1d_detect(prof, n, r->Foot, r->Len, r->Foot, r->Len, r->Threshold, polarity, r->Around, pos, val);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			var keep = new List<int>();
			// This keeps the first Number edges, in detector order, whose magnitude is within
			// MaxThreshold. Example: Number 2, values 30, 80, 40 and MaxThreshold 50 keep 30 and
			// 40.
			for (int i = 0; i < pos.Count && keep.Count < r->Number; i++)
				if (r->MaxThreshold <= 0 || Math.Abs(val[i]) <= r->MaxThreshold) keep.Add(i);
			// The scan steps one unit along one axis, and q is its angle: scanning left gives ux
			// -1 and q π, scanning down gives q π/2.
			double ux = horz ? Math.Sign(x1 - x0) : 0, uy = horz ? 0 : Math.Sign(y1 - y0), q = Math.Atan2(uy, ux);
			CFvEdgeResult.Resize(r->Edge.Result, keep.Count);
			for (int k = 0; k < keep.Count; k++)
			{
				int i = keep[k];
				CFvEdgeData* e = &r->Edge.Result->Items[k];
				// pos counts profile samples from the start, one per pixel here.
				e->Position.X = x0 + ux * pos[i]; e->Position.Y = y0 + uy * pos[i];
				e->Value = val[i];
				e->Direction = val[i] > 0 ? 0 : 1;
				// A positive value keeps the scan angle and a negative one turns it by π, so the
				// angle always points dark to bright.
				e->Angle.Radian = val[i] > 0 ? q : q + Math.PI;
				e->Feature = pos[i];
			}
			return Proc.Done(p, 0);
		}

		/// <summary>
		/// Edges along the arc of channel 0 (one sample per pixel of arc length), the simple
		/// difference filter, peaks at least MinThreshold: all of them, the first, or the
		/// strongest (DetectMode). Angle: the tangent of the arc, turned to dark-to-bright.
		/// </summary>
		internal static int ExecArc(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvArcEdge* r = (CFvArcEdge*)body;
			int st = CheckSrc(Proc.Src(p, 0));
			if (st == 0 && r->Edge.Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			double q0 = r->AngleSt.Radian, q1 = r->AngleEd.Radian;
			// The buffer holds the arc length plus 2: a full turn at radius 10 holds 64 samples.
			double[] prof = new double[(int)(Math.Abs(q1 - q0) * r->Radius) + 2];
			int n;
			st = api.fnFIE_edge1d_profile_arc(Proc.Fie(Proc.Src(p, 0)), 0, r->Center.X, r->Center.Y, r->Radius, q0, q1, prof, out n);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			var pos = new List<double>();
			var val = new List<double>();
			// The filter is fixed with feet 0, lengths 1, polarity 0 (both) and around 1.
			st = api.fnFIE_edge1d_detect(prof, n, 0, 1, 0, 1, r->MinThreshold, 0, 1, pos, val);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			var keep = new List<int>();
			for (int i = 0; i < pos.Count; i++) keep.Add(i);
			// Mode 1 keeps only the first edge in arc order.
			if (r->DetectMode == 1 && keep.Count > 1) keep.RemoveRange(1, keep.Count - 1);
			if (r->DetectMode == 2 && keep.Count > 1)
			{
				int best = 0;
				// The strict comparison keeps the earliest edge when magnitudes tie.
				for (int i = 1; i < pos.Count; i++) if (Math.Abs(val[i]) > Math.Abs(val[best])) best = i;
				keep.Clear(); keep.Add(best);
			}
			// dir follows the sweep sign, so positions run from AngleSt toward AngleEd either way
			// round.
			double dir = q1 >= q0 ? 1 : -1;
			CFvEdgeResult.Resize(r->Edge.Result, keep.Count);
			for (int k = 0; k < keep.Count; k++)
			{
				int i = keep[k];
				CFvEdgeData* e = &r->Edge.Result->Items[k];
				// Dividing by Radius turns arc length into angle: q0 0, radius 10 and pos 5 give q
				// 0.5 radians.
				double q = q0 + dir * pos[i] / r->Radius, tangent = q + dir * Math.PI / 2;
				e->Position.X = r->Center.X + r->Radius * Math.Cos(q); e->Position.Y = r->Center.Y + r->Radius * Math.Sin(q);
				e->Value = val[i];
				e->Direction = val[i] > 0 ? 0 : 1;
				e->Angle.Radian = val[i] > 0 ? tangent : tangent + Math.PI;
				e->Feature = pos[i];
			}
			return Proc.Done(p, 0);
		}

		/// <summary>
		/// Scan of length Width centred on Position along Angle (channel 0, simple difference
		/// filter, peaks at least Threshold); the pair is the first rising edge followed by a
		/// falling one for a white bar (Color 1), the reverse for a black bar (0). The result
		/// holds the two edges; none when no pair is found.
		/// </summary>
		internal static int ExecPair(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvPairEdge* r = (CFvPairEdge*)body;
			int st = CheckSrc(Proc.Src(p, 0));
			if (st == 0 && r->Edge.Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			// The scan is centred on Position: Width 20 at angle 0 about (50,30) runs from (40,30)
			// to (60,30).
			double ux = Math.Cos(r->Angle.Radian), uy = Math.Sin(r->Angle.Radian), h = r->Width / 2.0;
			double x0 = r->Position.X - ux * h, y0 = r->Position.Y - uy * h, x1 = r->Position.X + ux * h, y1 = r->Position.Y + uy * h;
			double[] prof = new double[r->Width + 2];
			int n;
			st = api.fnFIE_edge1d_profile(Proc.Fie(Proc.Src(p, 0)), 0, x0, y0, x1, y1, 1, 1, prof, out n);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			var pos = new List<double>();
			var val = new List<double>();
			st = api.fnFIE_edge1d_detect(prof, n, 0, 1, 0, 1, r->Threshold, 0, 1, pos, val);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			int first = -1, second = -1;
			// first is the first edge whose rising state matches Color (rising for white). second
			// is the next edge of the other polarity, and same-polarity edges between them are
			// passed over.
			for (int i = 0; i < pos.Count && second < 0; i++)
			{
				bool rising = val[i] > 0;
				if (first < 0) { if (rising == (r->Color != 0)) first = i; }
				else if (rising != (r->Color != 0)) second = i;
			}
			// Without a complete pair the result is emptied.
			int count = second < 0 ? 0 : 2;
			CFvEdgeResult.Resize(r->Edge.Result, count);
			for (int k = 0; k < count; k++)
			{
				int i = k == 0 ? first : second;
				CFvEdgeData* e = &r->Edge.Result->Items[k];
				e->Position.X = x0 + ux * pos[i]; e->Position.Y = y0 + uy * pos[i];
				e->Value = val[i];
				e->Direction = val[i] > 0 ? 0 : 1;
				e->Angle.Radian = val[i] > 0 ? r->Angle.Radian : r->Angle.Radian + Math.PI;
				e->Feature = pos[i];
			}
			return Proc.Done(p, 0);
		}

		/// <summary>
		/// Number scan lines from the centre of Radial to its radius (outward, ScanDirection 0)
		/// or back (inward, 1), evenly over the full turn; on each, the first edge at least
		/// Threshold.
		/// </summary>
		internal static int ExecRadial(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvRadialEdge* r = (CFvRadialEdge*)body;
			int st = CheckSrc(Proc.Src(p, 0));
			if (st == 0 && r->Edge.Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			// ScanDirection must be 0 or 1, Number at least 1, and radius at least 1; the negated
			// test also rejects a NaN radius.
			if (st == 0 && (r->ScanDirection < 0 || r->ScanDirection > 1 || r->Number < 1 || !(r->Radial.r >= 1))) st = FVIL.ErrorCode.INVALID_PARAMETER;
			if (st != 0) return Proc.Done(p, st);
			var found = new List<double[]>();
			// One buffer, sized for the radius, is reused for every ray.
			double[] prof = new double[(int)r->Radial.r + 2];
			for (int k = 0; k < r->Number; k++)
			{
				// Ray k points at 2πk/Number: Number 8 gives a ray every 45 degrees.
				double q = 2 * Math.PI * k / r->Number, ux = Math.Cos(q), uy = Math.Sin(q);
				double xa = r->Radial.xc, ya = r->Radial.yc, xb = xa + ux * r->Radial.r, yb = ya + uy * r->Radial.r;
				// Inward scans swap the ends and flip the unit vector, so positions still count
				// from the ray's start.
				if (r->ScanDirection == 1) { double tx = xa, ty = ya; xa = xb; ya = yb; xb = tx; yb = ty; ux = -ux; uy = -uy; }
				int n;
				st = api.fnFIE_edge1d_profile(Proc.Fie(Proc.Src(p, 0)), 0, xa, ya, xb, yb, 1, 1, prof, out n);
				if (st != 0) return Proc.Done(p, Proc.Map(st));
				var pos = new List<double>();
				var val = new List<double>();
				st = api.fnFIE_edge1d_detect(prof, n, 0, 1, 0, 1, r->Threshold, 0, 1, pos, val);
				if (st != 0) return Proc.Done(p, Proc.Map(st));
				// Only the first edge on each ray is stored, as x, y, value, angle and distance.
				// Rays without an edge add nothing, so the count can fall below Number.
				if (pos.Count > 0) found.Add(new[] { xa + ux * pos[0], ya + uy * pos[0], val[0], Math.Atan2(uy, ux), pos[0] });
			}
			CFvEdgeResult.Resize(r->Edge.Result, found.Count);
			for (int k = 0; k < found.Count; k++)
			{
				double[] f = found[k];
				CFvEdgeData* e = &r->Edge.Result->Items[k];
				e->Position.X = f[0]; e->Position.Y = f[1];
				e->Value = f[2];
				e->Direction = f[2] > 0 ? 0 : 1;
				e->Angle.Radian = f[2] > 0 ? f[3] : f[3] + Math.PI;
				e->Feature = f[4];
			}
			return Proc.Done(p, 0);
		}

		internal static int ExecLine(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvLineEdge* r = (CFvLineEdge*)body;
			int st = CheckSrc(Proc.Src(p, 0));
			if (st == 0 && r->Edge.Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			// The scan line may lie at any angle, from St to Ed.
			double x0 = r->ScanLine.St.X, y0 = r->ScanLine.St.Y, x1 = r->ScanLine.Ed.X, y1 = r->ScanLine.Ed.Y;
			double len = Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0));
			if (len < 1) return Proc.Done(p, FVIL.ErrorCode.INVALID_PARAMETER);
			// One sample every Step pixels: length 100 and Step 4 need 25 + 2 slots.
			double[] prof = new double[(int)(len / r->Step) + 2];
			int n;
			FHANDLE h = Proc.Fie(Proc.Src(p, 0));
			st = api.fnFIE_edge1d_profile(h, 0, x0, y0, x1, y1, r->LineWidth, r->Step, prof, out n);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			var pos = new List<double>();
			var val = new List<double>();
			// Feet and lengths come from the Filter record, with polarity 0 (both).
			st = api.fnFIE_edge1d_detect(prof, n, r->Filter.MinusFoot, r->Filter.MinusLen, r->Filter.PlusFoot, r->Filter.PlusLen, r->Threshold, 0, r->Around, pos, val);
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			double ux = (x1 - x0) / len, uy = (y1 - y0) / len, q = Math.Atan2(uy, ux);
			CFvEdgeResult.Resize(r->Edge.Result, pos.Count);
			for (int i = 0; i < pos.Count; i++)
			{
				CFvEdgeData* e = &r->Edge.Result->Items[i];
				// Positions are in samples, so scaling by Step gives pixels: pos 3.5 with Step 4
				// lies 14 pixels along the line.
				double t = pos[i] * r->Step;
				e->Position.X = x0 + ux * t; e->Position.Y = y0 + uy * t;
				e->Value = val[i];
				e->Direction = val[i] > 0 ? 0 : 1;
				e->Angle.Radian = val[i] > 0 ? q : q + Math.PI;
				e->Feature = t;
			}
			return Proc.Done(p, 0);
		}
	}
}

namespace FVIL.Edge
{
	/// <summary>Polarity of an edge along the scan.</summary>
	public enum Direction
	{
		/// <summary>
		/// The numbers match EdgeDirection of the box tool; an edge's own Direction uses only 0 and
		/// 1.
		/// </summary>
		DarkToBright = 0,
		BrightToDark = 1,
		Both = 2,
	}

	/// <summary>Which edges the arc edge tool keeps: all, the first along the arc, the strongest.</summary>
	public enum DetectMode
	{
		/// <summary>
		/// Arc_SetDetectMode accepts 0..2, and ExecArc acts on 1 and 2.
		/// </summary>
		All = 0,
		First = 1,
		Max = 2,
	}

	/// <summary>What the 2-D edge tools save: the edges, or also the magnitude image.</summary>
	public enum SaveMode : uint
	{
		Edge = 0,
		EdgeAndMagnitude = 1,
	}

	/// <summary>Gradient magnitude of the 2-D edge tools: Euclidean norm or sum of absolute parts.</summary>
	public enum MagMode : uint
	{
		Norm = 0,
		AbsSum = 1,
	}

	/// <summary>Colour of the bar a pair edge measures.</summary>
	public enum ObjectColor
	{
		/// <summary>
		/// ExecPair treats any nonzero Color as white.
		/// </summary>
		Black = 0,
		White = 1,
	}

	/// <summary>Scan direction of the box edge tool.</summary>
	public enum ScanDirection
	{
		/// <summary>
		/// ExecBox treats values up to 1 as horizontal and 2 or 3 as vertical, each pair in
		/// opposite directions.
		/// </summary>
		Right = 0,
		Left = 1,
		Down = 2,
		Up = 3,
	}
}

/// <summary>Thunks of CFviLineEdge.</summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// Each CheckValidity thunk for the edge tools calls Ed.CheckSrc.
	/// </summary>
	internal static int CheckLineEdgeSource(FVCL.Data.CFvImage* src) { return FVCL.Edge.Ed.CheckSrc(src); }
	internal static bool SetLineWidth(FVCL.Edge.CFvLineEdge* p, int value)
	{
		if (value < 1) return false;
		p->LineWidth = value;
		return true;
	}
	internal static int GetLineWidth(FVCL.Edge.CFvLineEdge* p) { return p->LineWidth; }
	internal static bool SetThreshold(FVCL.Edge.CFvLineEdge* p, int value)
	{
		if (value < 0) return false;
		p->Threshold = value;
		return true;
	}
	internal static int GetThreshold(FVCL.Edge.CFvLineEdge* p) { return p->Threshold; }
	internal static bool SetAround(FVCL.Edge.CFvLineEdge* p, int value)
	{
		if (value < 1) return false;
		p->Around = value;
		return true;
	}
	internal static int GetAround(FVCL.Edge.CFvLineEdge* p) { return p->Around; }
	internal static bool SetStep(FVCL.Edge.CFvLineEdge* p, int value)
	{
		if (value < 1) return false;
		p->Step = value;
		return true;
	}
	internal static int GetStep(FVCL.Edge.CFvLineEdge* p) { return p->Step; }
	internal static FVCL.Data.CFvLineSegment* GetScanLine(FVCL.Edge.CFvLineEdge* p) { return &p->ScanLine; }
	internal static FVCL.Edge.CFvEdgeFilter* GetFilter(FVCL.Edge.CFvLineEdge* p) { return &p->Filter; }

	internal static int CheckBoxEdgeSource(FVCL.Data.CFvImage* src) { return FVCL.Edge.Ed.CheckSrc(src); }
	/// <summary>Revision of the edge tools.</summary>
	internal static int GetBoxEdgeRevision() { return 1; }
	internal static FVCL.Data.CFvRectangle* GetBox(FVCL.Edge.CFvBoxEdge* p) { return &p->Box; }
	internal static int GetNumber(FVCL.Edge.CFvBoxEdge* p) { return p->Number; }
	internal static bool SetNumber(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 1) return false; p->Number = value; return true; }
	internal static int GetScanDirection(FVCL.Edge.CFvBoxEdge* p) { return p->ScanDirection; }
	/// <summary>
	/// Only the four ScanDirection values are accepted.
	/// </summary>
	internal static bool SetScanDirection(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 0 || value > 3) return false; p->ScanDirection = value; return true; }
	internal static int GetThreshold(FVCL.Edge.CFvBoxEdge* p) { return p->Threshold; }
	internal static bool SetThreshold(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 0) return false; p->Threshold = value; return true; }
	internal static int GetLineWidth(FVCL.Edge.CFvBoxEdge* p) { return p->LineWidth; }
	internal static bool SetLineWidth(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 1) return false; p->LineWidth = value; return true; }
	internal static int GetEdgeDirection(FVCL.Edge.CFvBoxEdge* p) { return p->EdgeDirection; }
	internal static bool SetEdgeDirection(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 0 || value > 2) return false; p->EdgeDirection = value; return true; }
	internal static int GetLen(FVCL.Edge.CFvBoxEdge* p) { return p->Len; }
	internal static bool SetLen(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 1) return false; p->Len = value; return true; }
	internal static int GetFoot(FVCL.Edge.CFvBoxEdge* p) { return p->Foot; }
	/// <summary>
	/// A foot of 0 is allowed, unlike Len, which must be at least 1.
	/// </summary>
	internal static bool SetFoot(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 0) return false; p->Foot = value; return true; }
	internal static int GetAround(FVCL.Edge.CFvBoxEdge* p) { return p->Around; }
	internal static bool SetAround(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 1) return false; p->Around = value; return true; }
	internal static int GetMaxThreshold(FVCL.Edge.CFvBoxEdge* p) { return p->MaxThreshold; }
	/// <summary>
	/// 0 is accepted and means no upper limit in ExecBox.
	/// </summary>
	internal static bool SetMaxThreshold(FVCL.Edge.CFvBoxEdge* p, int value) { if (value < 0) return false; p->MaxThreshold = value; return true; }
}

/// <summary>Thunks of CFviEdgeData.</summary>
internal static unsafe partial class NativeMethods
{
	internal static FVCL.Data.CFvPoint* EdgeDataGetPosition(FVCL.Edge.CFvEdgeData* d) { return &d->Position; }
	internal static double EdgeDataGetValue(FVCL.Edge.CFvEdgeData* d) { return d->Value; }
	internal static bool EdgeDataSetValue(FVCL.Edge.CFvEdgeData* d, double value) { d->Value = value; return true; }
	internal static FVCL.Data.CFvAngle* EdgeDataGetAngle(FVCL.Edge.CFvEdgeData* d) { return &d->Angle; }
	/// <summary>The angle in degrees.</summary>
	internal static double AngleGetValue(FVCL.Data.CFvAngle* a) { return a->Radian * 180.0 / Math.PI; }
	internal static int EdgeDataGetDirection(FVCL.Edge.CFvEdgeData* d) { return d->Direction; }
	internal static bool EdgeDataSetDirection(FVCL.Edge.CFvEdgeData* d, int value)
	{
		// Both (2) is rejected because a single edge has one polarity.
		if (value < 0 || value > 1) return false;
		d->Direction = value;
		return true;
	}
	internal static double EdgeDataGetFeature(FVCL.Edge.CFvEdgeData* d) { return d->Feature; }
	internal static bool EdgeDataSetFeature(FVCL.Edge.CFvEdgeData* d, double value) { d->Feature = value; return true; }
}

/// <summary>Thunks of CFviPairEdge and CFviRadialEdge (namespace functions of the native side).</summary>
internal unsafe partial class Module1
{
	internal static int CFvPairEdge_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Edge.Ed.CheckSrc(src); }
	internal static FVCL.Data.CFvPoint* CFvPairEdge_GetPosition(FVCL.Edge.CFvPairEdge* p) { return &p->Position; }
	internal static bool CFvPairEdge_SetPosition(FVCL.Edge.CFvPairEdge* p, double x, double y) { p->Position.X = x; p->Position.Y = y; return true; }
	internal static FVCL.Data.CFvAngle* CFvPairEdge_GetAngle(FVCL.Edge.CFvPairEdge* p) { return &p->Angle; }
	internal static bool CFvPairEdge_SetAngle(FVCL.Edge.CFvPairEdge* p, double radian) { p->Angle.Radian = radian; return true; }
	internal static int CFvPairEdge_GetWidth(FVCL.Edge.CFvPairEdge* p) { return p->Width; }
	/// <summary>
	/// The width must be at least 2 pixels, so the scan has two ends apart.
	/// </summary>
	internal static bool CFvPairEdge_SetWidth(FVCL.Edge.CFvPairEdge* p, int value) { if (value < 2) return false; p->Width = value; return true; }
	internal static int CFvPairEdge_GetThreshold(FVCL.Edge.CFvPairEdge* p) { return p->Threshold; }
	internal static bool CFvPairEdge_SetThreshold(FVCL.Edge.CFvPairEdge* p, int value) { if (value < 0) return false; p->Threshold = value; return true; }
	internal static int CFvPairEdge_GetColor(FVCL.Edge.CFvPairEdge* p) { return p->Color; }
	internal static bool CFvPairEdge_SetColor(FVCL.Edge.CFvPairEdge* p, int value) { if (value < 0 || value > 1) return false; p->Color = value; return true; }

	internal static int CFvRadialEdge_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Edge.Ed.CheckSrc(src); }
	internal static braderio.HCD_CIRCLE_T CFvRadialEdge_GetRadial(FVCL.Edge.CFvRadialEdge* p) { return p->Radial; }
	/// <summary>
	/// The same radius rule as ExecRadial, so NaN and radii below 1 are refused.
	/// </summary>
	internal static bool CFvRadialEdge_SetRadial(FVCL.Edge.CFvRadialEdge* p, double x, double y, double r) { if (!(r >= 1)) return false; p->Radial.xc = x; p->Radial.yc = y; p->Radial.r = r; return true; }
	internal static int CFvRadialEdge_GetNumber(FVCL.Edge.CFvRadialEdge* p) { return p->Number; }
	internal static bool CFvRadialEdge_SetNumber(FVCL.Edge.CFvRadialEdge* p, int value) { if (value < 1) return false; p->Number = value; return true; }
	internal static int CFvRadialEdge_GetScanDirection(FVCL.Edge.CFvRadialEdge* p) { return p->ScanDirection; }
	internal static bool CFvRadialEdge_SetScanDirection(FVCL.Edge.CFvRadialEdge* p, int value) { if (value < 0 || value > 1) return false; p->ScanDirection = value; return true; }
	internal static int CFvRadialEdge_GetThreshold(FVCL.Edge.CFvRadialEdge* p) { return p->Threshold; }
	internal static bool CFvRadialEdge_SetThreshold(FVCL.Edge.CFvRadialEdge* p, int value) { if (value < 0) return false; p->Threshold = value; return true; }
}

/// <summary>Thunks of CFviArcEdge.</summary>
internal static unsafe class EdgeFcn
{
	internal static int CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Edge.Ed.CheckSrc(src); }
	internal static FVCL.Data.CFvPoint* Arc_GetCenter(FVCL.Edge.CFvArcEdge* p) { return &p->Center; }
	internal static bool Arc_SetCenter(FVCL.Edge.CFvArcEdge* p, double x, double y) { p->Center.X = x; p->Center.Y = y; return true; }
	internal static double Arc_GetRadius(FVCL.Edge.CFvArcEdge* p) { return p->Radius; }
	internal static bool Arc_SetRadius(FVCL.Edge.CFvArcEdge* p, double value)
	{
		// The negated test rejects zero, negative and NaN radii.
		if (!(value > 0)) return false;
		p->Radius = value;
		return true;
	}
	internal static FVCL.Data.CFvAngle* Arc_GetStartAngle(FVCL.Edge.CFvArcEdge* p) { return &p->AngleSt; }
	internal static FVCL.Data.CFvAngle* Arc_GetEndAngle(FVCL.Edge.CFvArcEdge* p) { return &p->AngleEd; }
	internal static int Arc_GetMinThreshold(FVCL.Edge.CFvArcEdge* p) { return p->MinThreshold; }
	internal static bool Arc_SetMinThreshold(FVCL.Edge.CFvArcEdge* p, int value)
	{
		if (value < 0) return false;
		p->MinThreshold = value;
		return true;
	}
	internal static int Arc_GetDetectMode(FVCL.Edge.CFvArcEdge* p) { return p->DetectMode; }
	internal static bool Arc_SetDetectMode(FVCL.Edge.CFvArcEdge* p, int value)
	{
		// Only the three DetectMode values are accepted.
		if (value < 0 || value > 2) return false;
		p->DetectMode = value;
		return true;
	}
}
