/*
 * Handles matrices and vectors stored as unmanaged buffers of row-major doubles. Because CFvVector
 * has the same layout as CFvMatrix, the vector thunks cast vectors to matrices. Resize frees the
 * old buffer and allocates a zeroed one. Most operations read their sources into managed arrays
 * with Values, compute there, and then write the result with Copy, which resizes the destination.
 * Because the sources are read before the destination is written, the destination can be the same
 * record as a source. Each thunk returns OK or a code from FVIL.ErrorCode, and releasing a record
 * resizes it to 0 x 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using Math = System.Math;

namespace FVCL.Data
{
	/// <summary>Native half of CFviMatrix: rows x cols doubles, row-major.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvMatrix
	{
		public CFvObject Header;
		/// <summary>
		/// Null whenever Rows*Cols is 0.
		/// </summary>
		public double* Data;
		public int Rows;
		public int Cols;

		static CFvMatrix()
		{
			Record.Register<CFvMatrix>(release: body => F.Resize((CFvMatrix*)body, 0, 0));
		}
	}

	/// <summary>Native half of CFviVector: a column of doubles (same layout as a n x 1 matrix).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvVector
	{
		public CFvObject Header;
		public double* Data;
		public int Rows;
		public int Cols;

		static CFvVector()
		{
			// The cast is valid because the vector's fields are in the same order as the matrix's.
			Record.Register<CFvVector>(release: body => F.Resize((CFvMatrix*)body, 0, 0));
		}
	}
}

/// <summary>Thunks of the matrix records: sizes, arithmetic, linear algebra and element functions.</summary>
internal static unsafe class F
{
	const int OK = 0;
	const int ERR_PARAM = FVIL.ErrorCode.INVALID_PARAMETER;
	const int ERR_SIZE = FVIL.ErrorCode.NOMATCH_IMAGESIZE;
	const int ERR_CALC = FVIL.ErrorCode.NOT_CALCULABLE;

	internal static IntPtr NewMatrix()
	{
		return FVCL.Record.New<FVCL.Data.CFvMatrix>();
	}

	internal static IntPtr NewVector()
	{
		return FVCL.Record.New<FVCL.Data.CFvVector>();
	}

	/// <summary>Sets the size; the elements become zero. 0 x 0 frees them.</summary>
	internal static bool Resize(FVCL.Data.CFvMatrix* m, int rows, int cols)
	{
		if (rows < 0 || cols < 0) return false;
		// Existing elements are discarded, not kept: every resize starts from zeros.
		if (m->Data != null) Marshal.FreeHGlobal((IntPtr)m->Data);
		m->Data = null;
		m->Rows = rows; m->Cols = cols;
		// The count is computed in long, so a large rows*cols does not wrap before it is tested.
		long n = (long)rows * cols;
		if (n > 0)
		{
			m->Data = (double*)Marshal.AllocHGlobal((IntPtr)(n * sizeof(double)));
			for (long i = 0; i < n; i++) m->Data[i] = 0;
		}
		return true;
	}

	/// <summary>
	/// Row-major offset: in a 3 x 4 matrix, element (1,2) is Data[6].
	/// </summary>
	internal static double* At(FVCL.Data.CFvMatrix* m, int r, int c) => m->Data + (long)r * m->Cols + c;

	internal static int FVGetMatrixRows(FVCL.Data.CFvMatrix* m) => m->Rows;
	internal static int FVGetMatrixCols(FVCL.Data.CFvMatrix* m) => m->Cols;

	/// <summary>
	/// Resize zeroes and reallocates the destination, so callers pass values that were read out
	/// beforehand.
	/// </summary>
	static void Copy(FVCL.Data.CFvMatrix* dst, double[] values, int rows, int cols)
	{
		Resize(dst, rows, cols);
		for (int i = 0; i < values.Length; i++) dst->Data[i] = values[i];
	}

	static double[] Values(FVCL.Data.CFvMatrix* m)
	{
		double[] v = new double[m->Rows * m->Cols];
		for (int i = 0; i < v.Length; i++) v[i] = m->Data[i];
		return v;
	}

	static int Map(FVCL.Data.CFvMatrix* src, FVCL.Data.CFvMatrix* dst, Func<double, double> f)
	{
		double[] v = Values(src);
		for (int i = 0; i < v.Length; i++) v[i] = f(v[i]);
		Copy(dst, v, src->Rows, src->Cols);
		return OK;
	}

	static int Zip(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst, Func<double, double, double> f)
	{
		// Element-wise operations need identical shapes; otherwise nothing is written and ERR_SIZE
		// is returned.
		if (a->Rows != b->Rows || a->Cols != b->Cols) return ERR_SIZE;
		double[] va = Values(a), vb = Values(b);
		for (int i = 0; i < va.Length; i++) va[i] = f(va[i], vb[i]);
		Copy(dst, va, a->Rows, a->Cols);
		return OK;
	}

	internal static int FVAddMatrix(FVCL.Data.CFvMatrix* m, double s, FVCL.Data.CFvMatrix* dst) => Map(m, dst, x => x + s);
	internal static int FVAddMatrix(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst) => Zip(a, b, dst, (x, y) => x + y);
	internal static int FVSubMatrix(FVCL.Data.CFvMatrix* m, double s, FVCL.Data.CFvMatrix* dst) => Map(m, dst, x => x - s);
	internal static int FVSubMatrix(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst) => Zip(a, b, dst, (x, y) => x - y);
	internal static int FVMulMatrixScalar(FVCL.Data.CFvMatrix* m, double s, FVCL.Data.CFvMatrix* dst) => Map(m, dst, x => x * s);
	/// <summary>
	/// A zero divisor returns ERR_CALC and leaves dst unchanged.
	/// </summary>
	internal static int FVDivMatrixByScalar(FVCL.Data.CFvMatrix* m, double s, FVCL.Data.CFvMatrix* dst) => s == 0 ? ERR_CALC : Map(m, dst, x => x / s);
	internal static int FVDivScalarByMatrix(double s, FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, x => s / x);
	internal static int FVMul(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst) => Zip(a, b, dst, (x, y) => x * y);
	internal static int FVDiv(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst) => Zip(a, b, dst, (x, y) => x / y);

	internal static int FVMulMatrixMatrix(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst)
	{
		// The inner dimensions must match: 2x3 times 3x4 gives 2x4. The result is built in v
		// first, so dst may be a or b.
		if (a->Cols != b->Rows) return ERR_SIZE;
		int n = a->Rows, m = b->Cols, k = a->Cols;
		double[] v = new double[n * m];
		for (int r = 0; r < n; r++)
			for (int c = 0; c < m; c++)
			{
				double s = 0;
				for (int i = 0; i < k; i++) s += *At(a, r, i) * *At(b, i, c);
				v[r * m + c] = s;
			}
		Copy(dst, v, n, m);
		return OK;
	}

	internal static int FVMulMatVec(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvVector* v, FVCL.Data.CFvVector* dst)
	{
		// The vector must have one column, or be empty.
		if (v->Cols != 1 && v->Rows * v->Cols != 0) return ERR_SIZE;
		return FVMulMatrixMatrix(a, (FVCL.Data.CFvMatrix*)v, (FVCL.Data.CFvMatrix*)dst);
	}

	internal static int FVSetEye(FVCL.Data.CFvMatrix* m)
	{
		// Works in place at the current size; a non-square matrix gets ones wherever r == c.
		for (int r = 0; r < m->Rows; r++)
			for (int c = 0; c < m->Cols; c++) *At(m, r, c) = r == c ? 1 : 0;
		return OK;
	}

	/// <summary>
	/// Mapping a record onto itself keeps its size.
	/// </summary>
	internal static int FVSetOnes(FVCL.Data.CFvMatrix* m) => Map(m, m, x => 1);
	internal static int FVSetZeros(FVCL.Data.CFvMatrix* m) => Map(m, m, x => 0);

	/// <summary>Upper triangle from diagonal k up (k&gt;0 above the main diagonal); the rest zero.</summary>
	internal static int FVGetTriU(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst, int k) => Tri(m, dst, (r, c) => c - r >= k);
	/// <summary>Lower triangle from diagonal k down; the rest zero.</summary>
	internal static int FVGetTriL(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst, int k) => Tri(m, dst, (r, c) => c - r <= k);

	/// <summary>
	/// keep decides which elements survive. With k = 0, TriU keeps c &gt;= r (the diagonal and
	/// above); with k = 1 it drops the diagonal; with k = -1, TriL keeps the diagonal and one
	/// below.
	/// </summary>
	static int Tri(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst, Func<int, int, bool> keep)
	{
		int rows = m->Rows, cols = m->Cols;
		double[] v = Values(m);
		for (int r = 0; r < rows; r++)
			for (int c = 0; c < cols; c++)
				if (!keep(r, c)) v[r * cols + c] = 0;
		Copy(dst, v, rows, cols);
		return OK;
	}

	/// <summary>Elements shifted circularly by sx columns and sy rows.</summary>
	internal static int FVGetCircShift(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst, int sx, int sy)
	{
		int rows = m->Rows, cols = m->Cols;
		double[] s = Values(m), v = new double[s.Length];
		for (int r = 0; r < rows; r++)
			for (int c = 0; c < cols; c++)
				v[(((r + sy) % rows + rows) % rows) * cols + ((c + sx) % cols + cols) % cols] = s[r * cols + c];
		Copy(dst, v, rows, cols);
		return OK;
	}

	internal static int FVCatHorz(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst)
	{
		if (a->Rows != b->Rows) return ERR_SIZE;
		int rows = a->Rows, cols = a->Cols + b->Cols;
		double[] v = new double[rows * cols];
		for (int r = 0; r < rows; r++)
		{
			for (int c = 0; c < a->Cols; c++) v[r * cols + c] = *At(a, r, c);
			for (int c = 0; c < b->Cols; c++) v[r * cols + a->Cols + c] = *At(b, r, c);
		}
		Copy(dst, v, rows, cols);
		return OK;
	}

	internal static int FVCatVert(FVCL.Data.CFvMatrix* a, FVCL.Data.CFvMatrix* b, FVCL.Data.CFvMatrix* dst)
	{
		if (a->Cols != b->Cols) return ERR_SIZE;
		// With row-major storage, stacking rows is appending one buffer to the other.
		double[] va = Values(a), vb = Values(b), v = new double[va.Length + vb.Length];
		va.CopyTo(v, 0); vb.CopyTo(v, va.Length);
		Copy(dst, v, a->Rows + b->Rows, a->Cols);
		return OK;
	}

	/// <summary>Reverses the columns (FC_HORZ) or the rows (FC_VERT).</summary>
	internal static int FVFlipDim(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst, int orient)
	{
		if (orient != (int)FVIL.FCdimOrient.FC_HORZ && orient != (int)FVIL.FCdimOrient.FC_VERT) return ERR_PARAM;
		int rows = m->Rows, cols = m->Cols;
		double[] s = Values(m), v = new double[s.Length];
		for (int r = 0; r < rows; r++)
			for (int c = 0; c < cols; c++)
				v[r * cols + c] = orient == (int)FVIL.FCdimOrient.FC_HORZ ? s[r * cols + cols - 1 - c] : s[(rows - 1 - r) * cols + c];
		Copy(dst, v, rows, cols);
		return OK;
	}

	internal static int FVTrans(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst)
	{
		int rows = m->Rows, cols = m->Cols;
		double[] s = Values(m), v = new double[s.Length];
		for (int r = 0; r < rows; r++)
			for (int c = 0; c < cols; c++) v[c * rows + r] = s[r * cols + c];
		Copy(dst, v, cols, rows);
		return OK;
	}

	/// <summary>Gauss-Jordan elimination with partial pivoting on [a | b]; a must be square and regular.</summary>
	static int GaussJordan(double[] a, int n, double[] b, int bcols)
	{
		// Both arrays are changed in place. At the end a is the identity and b holds the solution.
		for (int col = 0; col < n; col++)
		{
			int piv = col;
			for (int r = col + 1; r < n; r++)
				if (Math.Abs(a[r * n + col]) > Math.Abs(a[piv * n + col])) piv = r;
			// A pivot below 1e-12 is treated as singular and returns ERR_CALC, leaving the
			// destination untouched.
			if (Math.Abs(a[piv * n + col]) < 1e-12) return ERR_CALC;
			if (piv != col)
			{
				for (int c = 0; c < n; c++) { double t = a[col * n + c]; a[col * n + c] = a[piv * n + c]; a[piv * n + c] = t; }
				for (int c = 0; c < bcols; c++) { double t = b[col * bcols + c]; b[col * bcols + c] = b[piv * bcols + c]; b[piv * bcols + c] = t; }
			}
			double d = a[col * n + col];
			for (int c = 0; c < n; c++) a[col * n + c] /= d;
			for (int c = 0; c < bcols; c++) b[col * bcols + c] /= d;
			for (int r = 0; r < n; r++)
			{
				if (r == col) continue;
				double f = a[r * n + col];
				// Rows with a zero factor are skipped.
				if (f == 0) continue;
				for (int c = 0; c < n; c++) a[r * n + c] -= f * a[col * n + c];
				for (int c = 0; c < bcols; c++) b[r * bcols + c] -= f * b[col * bcols + c];
			}
		}
		return OK;
	}

	/// <summary>Solves m x = v for x.</summary>
	internal static int FVSolve(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvVector* v, FVCL.Data.CFvVector* dst)
	{
		int n = m->Rows;
		// m must be square and v must be n x 1. With n = 0 elimination does nothing, and dst
		// becomes 0 x 1.
		if (n != m->Cols || v->Rows != n || v->Cols != 1) return ERR_SIZE;
		double[] a = Values(m), b = Values((FVCL.Data.CFvMatrix*)v);
		int st = GaussJordan(a, n, b, 1);
		if (st != OK) return st;
		Copy((FVCL.Data.CFvMatrix*)dst, b, n, 1);
		return OK;
	}

	/// <summary>Inverse of a square regular matrix (method: FCinverseMethod).</summary>
	internal static int FVInverse(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst, int method)
	{
		// Only FCinverseMethod.General is accepted.
		if (method != (int)FVIL.FCinverseMethod.General) return ERR_PARAM;
		int n = m->Rows;
		if (n != m->Cols || n == 0) return ERR_SIZE;
		double[] a = Values(m), b = new double[n * n];
		// Eliminating against the identity turns b into the inverse.
		for (int i = 0; i < n; i++) b[i * n + i] = 1;
		int st = GaussJordan(a, n, b, n);
		if (st != OK) return st;
		Copy(dst, b, n, n);
		return OK;
	}

	internal static int FVAsin(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Asin);
	internal static int FVAcos(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Acos);
	internal static int FVAtan(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Atan);
	internal static int FVAtan2(FVCL.Data.CFvMatrix* y, FVCL.Data.CFvMatrix* x, FVCL.Data.CFvMatrix* dst) => Zip(y, x, dst, Math.Atan2);
	internal static int FVCos(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Cos);
	internal static int FVSin(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Sin);
	internal static int FVTan(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Tan);
	internal static int FVExp(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Exp);
	internal static int FVLog(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Log);
	internal static int FVSqrt(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Sqrt);
	internal static int FVAbs(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Abs);
	internal static int FVCeil(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Ceiling);
	internal static int FVFloor(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dst) => Map(m, dst, Math.Floor);

	/// <summary>Integer parts (toward zero) into dsti, fractional parts into dstf; either may be null.</summary>
	internal static int FVModf(FVCL.Data.CFvMatrix* m, FVCL.Data.CFvMatrix* dsti, FVCL.Data.CFvMatrix* dstf)
	{
		// At least one destination is needed.
		if (dsti == null && dstf == null) return ERR_PARAM;
		double[] v = Values(m);
		if (dstf != null)
		{
			double[] f = new double[v.Length];
			// The fractional part keeps the sign: -2.75 splits into -2 and -0.75.
			for (int i = 0; i < v.Length; i++) f[i] = v[i] - Math.Truncate(v[i]);
			Copy(dstf, f, m->Rows, m->Cols);
		}
		if (dsti != null) Map(m, dsti, Math.Truncate);
		return OK;
	}

	/// <summary>
	/// These helpers pass serialization and XML element handling through to SerializationInfo and
	/// FVIL.XmlSerializerHelper.
	/// </summary>
	internal static double[] GetDoubleArray(SerializationInfo info, string name) => (double[])info.GetValue(name, typeof(double[]));
	internal static object ReadXmlElement(XmlReader reader, string name, Type type) => FVIL.XmlSerializerHelper.ReadElementValue(reader, name, type);
	internal static void WriteXmlElement(XmlWriter writer, string name, object value) => FVIL.XmlSerializerHelper.WriteElementValue(writer, name, value);
}
