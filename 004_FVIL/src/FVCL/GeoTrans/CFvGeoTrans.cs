/*
 * Defines the unmanaged records of the geometric image transforms and the shared code that runs
 * them. Each record begins with a CFvImageParser, directly or through an embedded CFvAffine. Each
 * transform record registers an execute hook in its static constructor, and those holding a matrix
 * also register a release hook that frees it. CFvRotate and CFvScale embed CFvAffine first, so
 * Geo.ExecAffine can handle them as affine records while building their matrix from their own
 * fields. CFvAffine and CFvPerspective read their stored matrix instead. Every execute first
 * checks source 0 and destination 0 with CheckPair, then calls the image library and passes the
 * status through Proc.Done.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL
{
	/// <summary>Set-up and access of the value records the measure records embed.</summary>
	internal static unsafe class Vals
	{
		/// <summary>
		/// Embedded value records are not allocated by Record.New, so their class id is set here.
		/// </summary>
		internal static void Init(Data.CFvPoint* p) { p->Header.ClassId = Record.ClassId<Data.CFvPoint>(); }
		internal static void Init(Data.CFvAngle* p) { p->Header.ClassId = Record.ClassId<Data.CFvAngle>(); }
		internal static void Init(Data.CFvRectangle* p)
		{
			p->Header.ClassId = Record.ClassId<Data.CFvRectangle>();
			// A rectangle's four embedded value records need their own ids as well.
			Init(&p->St); Init(&p->Ed); Init(&p->Angle); Init(&p->Center);
		}
		/// <summary>
		/// Angles are stored in radians; π/2 reads back as 90.
		/// </summary>
		internal static double Degree(Data.CFvAngle* a) { return a->Radian * 180.0 / Math.PI; }
		internal static void SetDegree(Data.CFvAngle* a, double degree) { a->Radian = degree * Math.PI / 180.0; }

		/// <summary>An upright rectangle from its start and end points.</summary>
		internal static void Set(Data.CFvRectangle* p, double x1, double y1, double x2, double y2)
		{
			// The angle is reset to zero and the centre is the midpoint, so (0,0) to (10,4) gives
			// centre (5,2).
			p->St.X = x1; p->St.Y = y1; p->Ed.X = x2; p->Ed.Y = y2; p->Angle.Radian = 0;
			p->Center.X = (x1 + x2) / 2; p->Center.Y = (y1 + y2) / 2;
		}
	}
}

namespace FVCL.GeoTrans
{
	/// <summary>Native half of CFviGeoTrans: the processing part only.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGeoTrans
	{
		public CFvImageParser Parser;
	}

	/// <summary>Affine transform: matrix (source to destination), sampling, clear back.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvAffine
	{
		public CFvImageParser Parser;
		public Data.CFvMatrix Matrix;
		public int SamplingMode;
		public int ClearBackMode;

		/// <summary>
		/// The release hook frees the matrix buffer. The execute hook keeps only the first two
		/// matrix rows and uses 0 0 1 as the last.
		/// </summary>
		static CFvAffine() { Record.Register<CFvAffine>(release: b => Geo.ReleaseMatrix(&((CFvAffine*)b)->Matrix), execute: b => Geo.ExecAffine(b, false)); }
		public static IntPtr New() { return Geo.NewAffine<CFvAffine>(); }

		public static int CheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
		/// <summary>
		/// Stored as an int, 1 for true and 0 for false.
		/// </summary>
		public static bool get_ClearBackMode(CFvAffine* p) { return p->ClearBackMode != 0; }
		public static bool set_ClearBackMode(CFvAffine* p, bool value) { p->ClearBackMode = value ? 1 : 0; return true; }
		public static int get_SamplingMode(CFvAffine* p) { return p->SamplingMode; }
		public static bool set_SamplingMode(CFvAffine* p, int value)
		{
			// Values outside the six accepted modes are refused and the old mode kept.
			if (!Geo.SamplingOk(value)) return false;
			p->SamplingMode = value;
			return true;
		}
	}

	/// <summary>Rotation about Axis by Angle, then Shift; an affine record with its own fields.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvRotate
	{
		/// <summary>
		/// Affine comes first so casts of the record to CFvAffine* or CFvImageParser* land on the
		/// right fields. ExecAffine builds the rotation matrix from Angle, Axis and Shift instead
		/// of reading Affine.Matrix.
		/// </summary>
		public CFvAffine Affine;
		public Data.CFvAngle Angle;
		public Data.CFvPoint Axis;
		public Data.CFvPoint Shift;

		static CFvRotate() { Record.Register<CFvRotate>(release: b => Geo.ReleaseMatrix(&((CFvAffine*)b)->Matrix), execute: b => Geo.ExecAffine(b, false)); }
		public static IntPtr New()
		{
			IntPtr b = Geo.NewAffine<CFvRotate>();
			CFvRotate* p = (CFvRotate*)b;
			// The embedded angle and points need their class ids set after allocation.
			Vals.Init(&p->Angle);
			Vals.Init(&p->Axis);
			Vals.Init(&p->Shift);
			return b;
		}

		/// <summary>Forward matrix: rotate about the axis, then shift.</summary>
		internal void ToMatrix(double* m)
		{
			// The translation term is the axis minus the rotated axis, plus Shift, so the axis
			// point stays fixed before the shift. With 90° and axis (10,0): m[2] = 10 and m[5] =
			// -10, and (10,0) maps to (10,0).
			double q = Angle.Radian, c = Math.Cos(q), s = Math.Sin(q);
			m[0] = c; m[1] = -s; m[2] = Axis.X - c * Axis.X + s * Axis.Y + Shift.X;
			m[3] = s; m[4] = c; m[5] = Axis.Y - s * Axis.X - c * Axis.Y + Shift.Y;
			m[6] = 0; m[7] = 0; m[8] = 1;
		}
	}

	/// <summary>Scaling about the origin by the horizontal and vertical magnifications.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvScale
	{
		public CFvAffine Affine;
		public double MagnificationOfHorz;
		public double MagnificationOfVert;

		/// <summary>
		/// Scale keeps its matrix only for release; ExecAffine builds a diagonal matrix from the
		/// two magnifications.
		/// </summary>
		static CFvScale() { Record.Register<CFvScale>(release: b => Geo.ReleaseMatrix(&((CFvAffine*)b)->Matrix), execute: b => Geo.ExecAffine(b, false)); }
		public static IntPtr New()
		{
			// Both magnifications start at 1, which is the identity.
			IntPtr b = Geo.NewAffine<CFvScale>();
			((CFvScale*)b)->MagnificationOfHorz = 1;
			((CFvScale*)b)->MagnificationOfVert = 1;
			return b;
		}
	}

	/// <summary>Translation by ShiftX, ShiftY.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvShift
	{
		/// <summary>
		/// Shift does not embed CFvAffine and has no matrix, so it registers no release hook.
		/// </summary>
		public CFvImageParser Parser;
		public double ShiftX;
		public double ShiftY;
		public int SamplingMode;
		public int ClearBackMode;

		static CFvShift() { Record.Register<CFvShift>(execute: b => Geo.ExecShift(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvShift>();
			((CFvShift*)b)->SamplingMode = (int)f_sampling_mode.F_SAMPLING_NN;
			((CFvShift*)b)->ClearBackMode = 1;
			return b;
		}
	}

	/// <summary>Projective transform by a 3x3 matrix.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPerspective
	{
		public CFvImageParser Parser;
		/// <summary>
		/// The first four fields have the same layout as CFvAffine, so
		/// NewAffine&lt;CFvPerspective&gt; and ExecAffine's CFvAffine* cast reach the right fields.
		/// </summary>
		public Data.CFvMatrix Matrix;
		public int SamplingMode;
		public int ClearBackMode;

		/// <summary>
		/// Passing true keeps all three stored rows, so the last row takes part in the projection.
		/// </summary>
		static CFvPerspective() { Record.Register<CFvPerspective>(release: b => Geo.ReleaseMatrix(&((CFvPerspective*)b)->Matrix), execute: b => Geo.ExecAffine(b, true)); }
		public static IntPtr New() { return Geo.NewAffine<CFvPerspective>(); }

		public static int CheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
		public static bool get_ClearBackMode(CFvPerspective* p) { return p->ClearBackMode != 0; }
		public static bool set_ClearBackMode(CFvPerspective* p, bool value) { p->ClearBackMode = value ? 1 : 0; return true; }
		public static int get_SamplingMode(CFvPerspective* p) { return p->SamplingMode; }
		public static bool set_SamplingMode(CFvPerspective* p, int value)
		{
			if (!Geo.SamplingOk(value)) return false;
			p->SamplingMode = value;
			return true;
		}
	}

	/// <summary>Mirror in X, Y or both.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvMirror
	{
		public CFvImageParser Parser;
		public int Direction;

		static CFvMirror() { Record.Register<CFvMirror>(execute: b => Geo.ExecMirror(b)); }
		public static IntPtr New() { return Record.New<CFvMirror>(); }

		public static int CheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
		public static int get_Direction(CFvMirror* p) { return p->Direction; }
		public static bool set_Direction(CFvMirror* p, int value)
		{
			// Only 0, 1 and 2 are stored; the value goes straight to fnFIE_mirror.
			if (value < 0 || value > 2) return false;
			p->Direction = value;
			return true;
		}
	}

	/// <summary>
	/// Writes source 0 with rows and columns swapped into destination 0 through fnFIE_transpose;
	/// the record holds only the parser.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvTranspose
	{
		public CFvImageParser Parser;

		static CFvTranspose() { Record.Register<CFvTranspose>(execute: b => Geo.ExecTranspose(b)); }
		public static IntPtr New() { return Record.New<CFvTranspose>(); }
	}

	/// <summary>Warp by a map image (source 1: 2 channels, x and y of the source point).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvWarp
	{
		public CFvImageParser Parser;
		public int SamplingMode;
		public int ClearBackMode;

		/// <summary>
		/// Source 1 is the map, checked only after the source and destination pass CheckPair.
		/// </summary>
		static CFvWarp() { Record.Register<CFvWarp>(execute: b => Geo.ExecWarp(b)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvWarp>();
			((CFvWarp*)b)->SamplingMode = (int)f_sampling_mode.F_SAMPLING_NN;
			((CFvWarp*)b)->ClearBackMode = 1;
			return b;
		}

		public static int CheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
		/// <summary>
		/// A null map gives HAVE_NOT_IMAGE. Any non-zero result from the library's map check
		/// becomes INVALID_SRC_IMAGETYPE, whatever code the library gave.
		/// </summary>
		public static int CheckValidityMap(Data.CFvImage* map)
		{
			if (map == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			return api.fnFIE_geotrans_warp_check_map(Proc.Fie(map)) == 0 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}
		public static bool GetClearBackMode(CFvWarp* p) { return p->ClearBackMode != 0; }
		public static bool SetClearBackMode(CFvWarp* p, bool value) { p->ClearBackMode = value ? 1 : 0; return true; }
		public static int GetSamplingMode(CFvWarp* p) { return p->SamplingMode; }
		public static bool SetSamplingMode(CFvWarp* p, int value)
		{
			if (!Geo.SamplingOk(value)) return false;
			p->SamplingMode = value;
			return true;
		}
	}

	/// <summary>Thunks of CFviRotate, CFviScale, CFviShift and CFviTranspose.</summary>
	internal static unsafe class FvclNative
	{
		internal static int RotateCheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
		internal static Data.CFvAngle* RotateGetAngle(CFvRotate* p) { return &p->Angle; }
		internal static Data.CFvPoint* RotateGetAxis(CFvRotate* p) { return &p->Axis; }
		internal static Data.CFvPoint* RotateGetShift(CFvRotate* p) { return &p->Shift; }
		internal static double AngleToDouble(Data.CFvAngle* a) { return Vals.Degree(a); }
		/// <summary>
		/// Takes degrees and stores radians, so 90 becomes π/2.
		/// </summary>
		internal static bool RotateSetAngle(CFvRotate* p, double degree) { Vals.SetDegree(&p->Angle, degree); return true; }
		internal static bool RotateSetAxis(CFvRotate* p, double x, double y) { p->Axis.X = x; p->Axis.Y = y; return true; }
		internal static bool RotateSetShift(CFvRotate* p, double x, double y) { p->Shift.X = x; p->Shift.Y = y; return true; }

		internal static int ScaleCheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
		internal static double ScaleGetMagnificationOfHorz(CFvScale* p) { return p->MagnificationOfHorz; }
		internal static double ScaleGetMagnificationOfVert(CFvScale* p) { return p->MagnificationOfVert; }
		internal static bool ScaleSetMagnificationOfHorz(CFvScale* p, double value)
		{
			// The negated comparison also refuses NaN, not just zero and negatives.
			if (!(value > 0)) return false;
			p->MagnificationOfHorz = value;
			return true;
		}
		internal static bool ScaleSetMagnificationOfVert(CFvScale* p, double value)
		{
			if (!(value > 0)) return false;
			p->MagnificationOfVert = value;
			return true;
		}

		internal static int ShiftCheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
		internal static double ShiftGetShiftX(CFvShift* p) { return p->ShiftX; }
		internal static double ShiftGetShiftY(CFvShift* p) { return p->ShiftY; }
		/// <summary>
		/// Any shift value is accepted, negative or fractional.
		/// </summary>
		internal static bool ShiftSetShiftX(CFvShift* p, double value) { p->ShiftX = value; return true; }
		internal static bool ShiftSetShiftY(CFvShift* p, double value) { p->ShiftY = value; return true; }
		internal static bool ShiftGetClearBackMode(CFvShift* p) { return p->ClearBackMode != 0; }
		internal static bool ShiftSetClearBackMode(CFvShift* p, bool value) { p->ClearBackMode = value ? 1 : 0; return true; }
		internal static int ShiftGetSamplingMode(CFvShift* p) { return p->SamplingMode; }
		internal static bool ShiftSetSamplingMode(CFvShift* p, int value)
		{
			if (!Geo.SamplingOk(value)) return false;
			p->SamplingMode = value;
			return true;
		}

		internal static int TransposeCheckValidity(Data.CFvImage* src) { return Geo.CheckSrc(src); }
	}

	/// <summary>Shared checks and executes of the geometric transform records.</summary>
	internal static unsafe partial class Geo
	{
		/// <summary>A record that starts with CFvAffine (or its layout): matrix set to identity.</summary>
		internal static IntPtr NewAffine<T>() where T : unmanaged
		{
			// T must start with the same layout as CFvAffine, because the record is written
			// through a CFvAffine*. It begins with the identity matrix, nearest-neighbour sampling
			// and ClearBackMode 1.
			IntPtr b = Record.New<T>();
			CFvAffine* p = (CFvAffine*)b;
			p->Matrix.Header.ClassId = Record.ClassId<Data.CFvMatrix>();
			WriteMatrix(&p->Matrix, new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 });
			p->SamplingMode = (int)f_sampling_mode.F_SAMPLING_NN;
			p->ClearBackMode = 1;
			return b;
		}

		/// <summary>
		/// Resizing to 0x0 frees the matrix buffer.
		/// </summary>
		internal static void ReleaseMatrix(Data.CFvMatrix* m) { F.Resize(m, 0, 0); }

		internal static bool SamplingOk(int mode)
		{
			// Exactly six mode values pass; a value such as 3 is refused.
			return mode == 1 || mode == 2 || mode == 4 || mode == 8 || mode == 16 || mode == 32;
		}

		/// <summary>Source check: an image of a type the transforms sample.</summary>
		internal static int CheckSrc(Data.CFvImage* src)
		{
			// A null record or a missing library handle both give HAVE_NOT_IMAGE. Type codes 1
			// through 12 pass except 10, so 10 or 13 give INVALID_SRC_IMAGETYPE.
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			IntPtr h = NativeMethods.GetFIE(src);
			if (h == IntPtr.Zero) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = api.fnFIE_img_get_type(new FHANDLE(h));
			return t > 0 && t != 10 && t <= 12 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>Checks source 0 and destination 0: present, same type and channels.</summary>
		internal static int CheckPair(CFvImageParser* p)
		{
			// The destination is only checked for presence, not with CheckSrc. It must then match
			// the source in type and channel count; sizes are not compared here.
			int st = CheckSrc(Proc.Src(p, 0));
			if (st != 0) return st;
			Data.CFvImage* dst = Proc.Dst(p, 0);
			if (dst == null || NativeMethods.GetFIE(dst) == IntPtr.Zero) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			FHANDLE s = Proc.Fie(Proc.Src(p, 0)), d = Proc.Fie(dst);
			if (api.fnFIE_img_get_type(s) != api.fnFIE_img_get_type(d)) return FVIL.ErrorCode.NOMATCH_IMAGETYPE;
			if (api.fnFIE_img_get_channels(s) != api.fnFIE_img_get_channels(d)) return FVIL.ErrorCode.NOMATCH_CHANNEL;
			return 0;
		}

		/// <summary>Affine and perspective records (also rotate and scale, which build their matrix).</summary>
		internal static int ExecAffine(IntPtr body, bool perspective)
		{
			// The same body is read as both parser and affine record, which holds for every record
			// registered with this hook.
			CFvImageParser* p = (CFvImageParser*)body;
			CFvAffine* a = (CFvAffine*)body;
			int st = CheckPair(p);
			if (st != 0) return Proc.Done(p, st);
			double[] m = new double[9];
			// Rotate and Scale are told apart by Record.Is and build their own matrix. Any other
			// record uses its stored matrix, and a matrix of the wrong shape gives
			// INVALID_PARAMETER.
			if (Record.Is<CFvRotate>(body))
			{
				fixed (double* pm = m) ((CFvRotate*)body)->ToMatrix(pm);
			}
			else if (Record.Is<CFvScale>(body))
			{
				// m starts as all zeros, so only the diagonal is set; magnifications 2 and 0.5
				// give [2,0,0, 0,0.5,0, 0,0,1].
				m[0] = ((CFvScale*)body)->MagnificationOfHorz; m[4] = ((CFvScale*)body)->MagnificationOfVert; m[8] = 1;
			}
			else if (!ReadMatrix(&a->Matrix, m, perspective)) return Proc.Done(p, FVIL.ErrorCode.INVALID_PARAMETER);
			FHANDLE s = Proc.Fie(Proc.Src(p, 0)), d = Proc.Fie(Proc.Dst(p, 0));
			// Every case goes through the perspective call; a last row of 0 0 1 makes it affine.
			return Proc.Done(p, Proc.Map(api.fnFIE_geotrans_perspective(s, d, m, a->SamplingMode, a->ClearBackMode)));
		}

		internal static int ExecShift(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvShift* r = (CFvShift*)body;
			int st = CheckPair(p);
			if (st != 0) return Proc.Done(p, st);
			// A shift of 3.5 and -2 gives [1,0,3.5, 0,1,-2, 0,0,1].
			double[] m = { 1, 0, r->ShiftX, 0, 1, r->ShiftY, 0, 0, 1 };
			return Proc.Done(p, Proc.Map(api.fnFIE_geotrans_perspective(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)), m, r->SamplingMode, r->ClearBackMode)));
		}

		internal static int ExecMirror(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			int st = CheckPair(p);
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(api.fnFIE_mirror(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)), ((CFvMirror*)body)->Direction)));
		}

		internal static int ExecTranspose(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			int st = CheckPair(p);
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(api.fnFIE_transpose(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)))));
		}

		internal static int ExecWarp(IntPtr body)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			CFvWarp* w = (CFvWarp*)body;
			int st = CheckPair(p);
			// The map in source 1 is checked only when the source and destination pair has passed.
			if (st == 0) st = CFvWarp.CheckValidityMap(Proc.Src(p, 1));
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(api.fnFIE_geotrans_warp(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Src(p, 1)), Proc.Fie(Proc.Dst(p, 0)), w->SamplingMode, w->ClearBackMode)));
		}

		/// <summary>
		/// Reads a 2x3 or 3x3 matrix into m (row major, 3x3); a 2x3 gets the row 0 0 1. An affine
		/// use takes the last row as 0 0 1 whatever it holds.
		/// </summary>
		internal static bool ReadMatrix(Data.CFvMatrix* mat, double[] m, bool perspective)
		{
			// Needs 3 columns and 2 or 3 rows; a 2x3 [a b c; d e f] becomes [a,b,c, d,e,f, 0,0,1].
			int rows = mat->Rows, cols = mat->Cols;
			if (cols != 3 || (rows != 2 && rows != 3)) return false;
			for (int r = 0; r < 3; r++)
				for (int c = 0; c < 3; c++)
					m[r * 3 + c] = r < rows ? *F.At(mat, r, c) : (c == 2 ? 1 : 0);
			if (!perspective) { m[6] = 0; m[7] = 0; m[8] = 1; }
			return true;
		}

		internal static bool WriteMatrix(Data.CFvMatrix* mat, double[] m)
		{
			// Resizes to 3x3 first and returns false if that fails, leaving the values unwritten.
			if (!F.Resize(mat, 3, 3)) return false;
			for (int r = 0; r < 3; r++)
				for (int c = 0; c < 3; c++)
					*F.At(mat, r, c) = m[r * 3 + c];
			return true;
		}
	}
}
