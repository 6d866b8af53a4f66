/*
 * Sets up the parameter and transform records for a polar transform and runs it. The transform
 * unwraps a ring around a centre into a rectangular band, or maps a band back into a ring when
 * inverted. Both records are allocated through Record and then given defaults by Init and New.
 * When a CFvPolarTrans record is executed, Geo2.Exec passes the parser's first source and
 * destination images and the embedded parameters to Geo2.Transform, and hands its status to
 * Proc.Done. Transform checks its inputs, decides the destination size, reallocates the
 * destination only when its size, type or channels differ, and then calls fnFIE_polar_trans.
 * Module1's setters range-check each value before storing it and return false without changing
 * anything when the check fails.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.PolarTrans
{
	/// <summary>
	/// Parameters of the polar transform: centre in the ring image (OriginIn), origin of the band
	/// in the band image (OriginOut), band size (Width x Height), inner radius, start and range
	/// angle, and on which side of the band the inner radius lies.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPolarTransParam
	{
		/// <summary>
		/// Init writes the registered class id into this header.
		/// </summary>
		public CFvObject Header;
		/// <summary>
		/// In inverse mode with no destination image yet, this centre is added to the outer radius
		/// to size the canvas.
		/// </summary>
		public Data.CFvPoint OriginIn;
		public Data.CFvPoint OriginOut;
		/// <summary>
		/// Kept as a double; BandWidth rounds it for sizing, and SetWidth refuses values below 1.
		/// </summary>
		public double Width;
		public double Height;
		/// <summary>
		/// In inverse mode, the inner radius plus the radial band extent gives the outer radius of
		/// the canvas. SetRadius refuses negative values.
		/// </summary>
		public double Radius;
		public Data.CFvAngle StartAngle;
		public Data.CFvAngle RangeAngle;
		/// <summary>
		/// Must be 1 to 4, which both SetCoordinateMode and Transform check. Modes 1 and 2 take
		/// BandHeight as the radial extent, and modes 3 and 4 take BandWidth.
		/// </summary>
		public int CoordinateMode;

		/// <summary>
		/// The static constructor registers the type before any member is used, so Record can
		/// allocate it and supply its class id.
		/// </summary>
		static CFvPolarTransParam() { Record.Register<CFvPolarTransParam>(); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvPolarTransParam>();
			// Init fills in the class id and the defaults right after allocation, before the
			// pointer is returned.
			Init((CFvPolarTransParam*)b);
			return b;
		}

		internal static void Init(CFvPolarTransParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvPolarTransParam>();
			Vals.Init(&p->OriginIn);
			Vals.Init(&p->OriginOut);
			Vals.Init(&p->StartAngle);
			Vals.Init(&p->RangeAngle);
			p->Width = 360;
			p->Height = 1;
			// SetDegree runs after Vals.Init of the same field, so the 360-degree range is the
			// value that remains.
			Vals.SetDegree(&p->RangeAngle, 360);
			p->CoordinateMode = 1;
		}

		/// <summary>Band size in pixels (Width x Height, at least 1 x 1).</summary>
		internal int BandWidth { get { return Math.Max(1, (int)Math.Round(Width)); } }
		/// <summary>
		/// Math.Round rounds halves to even, so a Height of 2.5 gives 2; 0.4 gives 0, which the Max
		/// raises to 1.
		/// </summary>
		internal int BandHeight { get { return Math.Max(1, (int)Math.Round(Height)); } }
	}

	/// <summary>Polar transform: embedded parameters, sampling, clear back, invert.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPolarTrans
	{
		/// <summary>
		/// Must stay the first field: Exec casts the same body pointer to both CFvImageParser* and
		/// CFvPolarTrans*.
		/// </summary>
		public CFvImageParser Parser;
		/// <summary>
		/// Embedded by value, so GetParam hands out a pointer into this record, and that pointer
		/// lives only as long as the record.
		/// </summary>
		public CFvPolarTransParam Param;
		/// <summary>
		/// Checked by SamplingOk both in SetSamplingMode and again in Transform.
		/// </summary>
		public int SamplingMode;
		public int ClearBackMode;
		public int Invert;

		/// <summary>
		/// The execute callback lets the generic record machinery run the transform on this body.
		/// </summary>
		static CFvPolarTrans() { Record.Register<CFvPolarTrans>(execute: b => Geo2.Exec(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvPolarTrans>();
			CFvPolarTrans* p = (CFvPolarTrans*)b;
			CFvPolarTransParam.Init(&p->Param);
			// New starts with nearest-neighbour sampling and clear-back turned on.
			p->SamplingMode = (int)f_sampling_mode.F_SAMPLING_NN;
			p->ClearBackMode = 1;
			return b;
		}
	}

	internal static unsafe class Geo2
	{
		internal static int Exec(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvPolarTrans* r = (CFvPolarTrans*)body;
			// Only the first source and destination slots are used; Transform's status is passed
			// through Proc.Done.
			return Proc.Done(p, Transform(Proc.Src(p, 0), Proc.Dst(p, 0), &r->Param, r->Invert != 0, r->ClearBackMode != 0, r->SamplingMode));
		}

		/// <summary>
		/// Unwraps src into dst (sized to the band), or with invert maps the band src back into
		/// dst (sized to hold the ring when it has no image yet).
		/// </summary>
		internal static int Transform(Data.CFvImage* src, Data.CFvImage* dst, CFvPolarTransParam* prm, bool invert, bool clear, int sampling)
		{
			int st = FVCL.GeoTrans.Geo.CheckSrc(src);
			if (st != 0) return st;
			if (dst == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			// prm is checked for null before it is dereferenced; the mode range is the same 1 to 4
			// that SetCoordinateMode enforces.
			if (prm == null || prm->CoordinateMode < 1 || prm->CoordinateMode > 4) return FVIL.ErrorCode.INVALID_PARAMETER;
			if (!FVCL.GeoTrans.Geo.SamplingOk(sampling)) return FVIL.ErrorCode.INVALID_PARAMETER;
			FHANDLE s = Proc.Fie(src);
			// The source's type and channel count decide the destination format on every path
			// below.
			int type = api.fnFIE_img_get_type(s), ch = api.fnFIE_img_get_channels(s);
			int w, h;
			if (!invert)
			{
				// Forward mode: the destination takes the band size, and any existing size is
				// ignored.
				w = prm->BandWidth; h = prm->BandHeight;
			}
			else if (NativeMethods.GetFIE(dst) != IntPtr.Zero)
			{
				FHANDLE d0 = Proc.Fie(dst);
				// Inverse mode with an existing destination: its current size is kept.
				w = api.fnFIE_img_get_width(d0); h = api.fnFIE_img_get_height(d0);
			}
			else
			{
				// Inverse mode with no destination: build a canvas big enough for the ring, whose
				// radial extent is BandHeight in modes 1 and 2 and BandWidth in modes 3 and 4.
				bool horz = prm->CoordinateMode <= 2;
				double outer = prm->Radius + (horz ? prm->BandHeight : prm->BandWidth);
				// Worked example: OriginIn (100, 80), Radius 50 and BandHeight 20 in mode 1 give
				// outer 70, w = 171 and h = 151.
				w = (int)Math.Ceiling(prm->OriginIn.X + outer) + 1;
				h = (int)Math.Ceiling(prm->OriginIn.Y + outer) + 1;
			}
			IntPtr dh = NativeMethods.GetFIE(dst);
			// Reallocation happens only when the handle is missing or the width, height, type or
			// channels differ, so a matching destination is reused as it is.
			if (dh == IntPtr.Zero || api.fnFIE_img_get_width(new FHANDLE(dh)) != w || api.fnFIE_img_get_height(new FHANDLE(dh)) != h
				|| api.fnFIE_img_get_type(new FHANDLE(dh)) != type || api.fnFIE_img_get_channels(new FHANDLE(dh)) != ch)
			{
				// w or h can fall below 1 only on the computed inverse path, for example
				// OriginIn.X = -100 with outer 50 gives w = -49.
				if (w < 1 || h < 1 || !NativeMethods.SetSize(dst, w, h, (uint)type, ch, 0)) return FVIL.ErrorCode.INVALID_PARAMETER;
			}
			// The angles are passed in radians, and invert and clear are passed as 0 or 1;
			// Proc.Map converts the engine status into an FVIL error code.
			return Proc.Map(api.fnFIE_polar_trans(s, Proc.Fie(dst), prm->OriginIn.X, prm->OriginIn.Y, prm->OriginOut.X, prm->OriginOut.Y,
				prm->Radius, prm->StartAngle.Radian, prm->RangeAngle.Radian, prm->CoordinateMode, invert ? 1 : 0, sampling, clear ? 1 : 0));
		}
	}
}

/// <summary>Thunks of CFviPolarTrans, CFviPolarTransParam and PolarTrans.Function.</summary>
internal unsafe partial class Module1
{
	internal static int CheckPolarTransSource(FVCL.Data.CFvImage* src) { return FVCL.GeoTrans.Geo.CheckSrc(src); }
	internal static bool SetSamplingMode(FVCL.PolarTrans.CFvPolarTrans* p, int value)
	{
		if (!FVCL.GeoTrans.Geo.SamplingOk(value)) return false;
		p->SamplingMode = value;
		return true;
	}
	internal static int GetSamplingMode(FVCL.PolarTrans.CFvPolarTrans* p) { return p->SamplingMode; }
	internal static bool SetClearBackMode(FVCL.PolarTrans.CFvPolarTrans* p, bool value) { p->ClearBackMode = value ? 1 : 0; return true; }
	internal static bool GetClearBackMode(FVCL.PolarTrans.CFvPolarTrans* p) { return p->ClearBackMode != 0; }
	internal static bool SetInvert(FVCL.PolarTrans.CFvPolarTrans* p, bool value) { p->Invert = value ? 1 : 0; return true; }
	internal static bool GetInvert(FVCL.PolarTrans.CFvPolarTrans* p) { return p->Invert != 0; }
	/// <summary>
	/// Returns a pointer into the embedded Param, so changes made through it affect the next Exec.
	/// </summary>
	internal static FVCL.PolarTrans.CFvPolarTransParam* GetParam(FVCL.PolarTrans.CFvPolarTrans* p) { return &p->Param; }
	internal static int PolarTransform(FVCL.Data.CFvImage* src, FVCL.Data.CFvImage* dst, FVCL.PolarTrans.CFvPolarTransParam* param, bool invert, bool clearback, int sampling)
	{
		// Follows the same path as Exec, but with the arguments given explicitly rather than read
		// from a record.
		return FVCL.PolarTrans.Geo2.Transform(src, dst, param, invert, clearback, sampling);
	}

	internal static bool SetCoordinateMode(FVCL.PolarTrans.CFvPolarTransParam* p, int value)
	{
		// Same 1 to 4 range that Transform checks, so a value accepted here passes there.
		if (value < 1 || value > 4) return false;
		p->CoordinateMode = value;
		return true;
	}
	internal static int GetCoordinateMode(FVCL.PolarTrans.CFvPolarTransParam* p) { return p->CoordinateMode; }
	internal static bool SetRadius(FVCL.PolarTrans.CFvPolarTransParam* p, double value)
	{
		// A radius of 0 is allowed, which lets the band start at the centre.
		if (value < 0) return false;
		p->Radius = value;
		return true;
	}
	internal static double GetRadius(FVCL.PolarTrans.CFvPolarTransParam* p) { return p->Radius; }
	internal static bool SetHeight(FVCL.PolarTrans.CFvPolarTransParam* p, double value)
	{
		// The negated form rejects NaN as well as values below 1.
		if (!(value >= 1)) return false;
		p->Height = value;
		return true;
	}
	internal static double GetHeight(FVCL.PolarTrans.CFvPolarTransParam* p) { return p->Height; }
	internal static bool SetWidth(FVCL.PolarTrans.CFvPolarTransParam* p, double value)
	{
		if (!(value >= 1)) return false;
		p->Width = value;
		return true;
	}
	internal static double GetWidth(FVCL.PolarTrans.CFvPolarTransParam* p) { return p->Width; }
	internal static FVCL.Data.CFvAngle* GetRangeAngle(FVCL.PolarTrans.CFvPolarTransParam* p) { return &p->RangeAngle; }
	internal static bool SetRangeAngle(FVCL.PolarTrans.CFvPolarTransParam* p, double degree)
	{
		// The range must be nonzero and no more than a full turn either way; -90 is accepted.
		if (degree == 0 || Math.Abs(degree) > 360) return false;
		FVCL.Vals.SetDegree(&p->RangeAngle, degree);
		return true;
	}
	internal static FVCL.Data.CFvAngle* GetStartAngle(FVCL.PolarTrans.CFvPolarTransParam* p) { return &p->StartAngle; }
	/// <summary>
	/// The start angle takes any degree value, without range checks.
	/// </summary>
	internal static bool SetStartAngle(FVCL.PolarTrans.CFvPolarTransParam* p, double degree) { FVCL.Vals.SetDegree(&p->StartAngle, degree); return true; }
	internal static FVCL.Data.CFvPoint* GetOriginOut(FVCL.PolarTrans.CFvPolarTransParam* p) { return &p->OriginOut; }
	internal static bool SetOriginOut(FVCL.PolarTrans.CFvPolarTransParam* p, double x, double y) { p->OriginOut.X = x; p->OriginOut.Y = y; return true; }
	internal static FVCL.Data.CFvPoint* GetOriginIn(FVCL.PolarTrans.CFvPolarTransParam* p) { return &p->OriginIn; }
	internal static bool SetOriginIn(FVCL.PolarTrans.CFvPolarTransParam* p, double x, double y) { p->OriginIn.X = x; p->OriginIn.Y = y; return true; }
}
