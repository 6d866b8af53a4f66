// Stand-in for the fvalg native library (fvalgmt.dll): the result objects of the code readers
// (1-D barcode, QR, DataMatrix). The reader fills one object per run; callers query each code
// by its index (text, raw bytes, corners, cell grid).
using System;
using System.Collections.Generic;

namespace braderio
{
	public static partial class api
	{
		sealed class CodeEntry
		{
			public string text; public byte[] raw; public DPNT_T[] corners; public int cols, rows, ones;
		}

		sealed class CodeSet
		{
			public int objtag; public List<CodeEntry> items = new List<CodeEntry>();
		}

		static readonly Dictionary<IntPtr, CodeSet> s_codes = new Dictionary<IntPtr, CodeSet>();
		static long s_codeNext = 0x4000;

		static CodeSet Codes(FHANDLE h)
		{
			lock (s_codes) return s_codes.TryGetValue((IntPtr)h, out var c) ? c : null;
		}

		/// <summary>New empty result object of a code reader (objtag F_OBJID_BARCODE1D, F_OBJID_QR2D or F_OBJID_DATAMATRIX).</summary>
		public static FHANDLE fnFIE_code_result_alloc(int objtag)
		{
			if (objtag != (int)f_objtag.F_OBJID_BARCODE1D && objtag != (int)f_objtag.F_OBJID_QR2D && objtag != (int)f_objtag.F_OBJID_DATAMATRIX)
				return new FHANDLE(IntPtr.Zero);
			lock (s_codes)
			{
				var h = new IntPtr(s_codeNext += 16);
				s_codes.Add(h, new CodeSet { objtag = objtag });
				return new FHANDLE(h);
			}
		}

		public static int fnFIE_code_result_free(FHANDLE h)
		{
			lock (s_codes) return s_codes.Remove((IntPtr)h) ? (int)f_err.F_ERR_NONE : (int)f_err.F_ERR_INVALID_OBJECT;
		}

		/// <summary>Object tag of a result object, or F_ERR_INVALID_OBJECT.</summary>
		public static int fnFIE_code_result_objtag(FHANDLE h)
		{
			var c = Codes(h);
			return c == null ? (int)f_err.F_ERR_INVALID_OBJECT : c.objtag;
		}

		/// <summary>Adds a decoded code: its text, raw bytes, four corners, cell grid and dark cell count.</summary>
		public static int fnFIE_code_result_add(FHANDLE h, string text, byte[] raw, DPNT_T[] corners, int cols, int rows, int ones)
		{
			var c = Codes(h);
			if (c == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (text == null || corners == null) return (int)f_err.F_ERR_INVALID_PARAM;
			lock (c) c.items.Add(new CodeEntry { text = text, raw = raw ?? new byte[0], corners = (DPNT_T[])corners.Clone(), cols = cols, rows = rows, ones = ones });
			return (int)f_err.F_ERR_NONE;
		}

		public static int fnFIE_code_result_clear(FHANDLE h)
		{
			var c = Codes(h);
			if (c == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			lock (c) c.items.Clear();
			return (int)f_err.F_ERR_NONE;
		}

		/// <summary>Number of codes, or F_ERR_INVALID_OBJECT.</summary>
		public static int fnFIE_code_result_count(FHANDLE h)
		{
			var c = Codes(h);
			if (c == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			lock (c) return c.items.Count;
		}

		static CodeEntry Entry(FHANDLE h, int index)
		{
			var c = Codes(h);
			if (c == null) return null;
			lock (c) return index >= 0 && index < c.items.Count ? c.items[index] : null;
		}

		/// <summary>Decoded text of the code at index.</summary>
		public static int fnFIE_code_result_text(FHANDLE h, int index, out string text)
		{
			var e = Entry(h, index);
			text = e?.text;
			return e == null ? (int)f_err.F_ERR_INVALID_PARAM : (int)f_err.F_ERR_NONE;
		}

		/// <summary>Raw data bytes of the code at index.</summary>
		public static int fnFIE_code_result_data(FHANDLE h, int index, out byte[] data)
		{
			var e = Entry(h, index);
			data = e == null ? null : (byte[])e.raw.Clone();
			return e == null ? (int)f_err.F_ERR_INVALID_PARAM : (int)f_err.F_ERR_NONE;
		}

		/// <summary>Corners of the code at index (as many as were found), its cell grid and dark cell count.</summary>
		public static int fnFIE_code_result_geometry(FHANDLE h, int index, out DPNT_T[] corners, out int cols, out int rows, out int ones)
		{
			var e = Entry(h, index);
			corners = e == null ? null : (DPNT_T[])e.corners.Clone();
			cols = e?.cols ?? 0; rows = e?.rows ?? 0; ones = e?.ones ?? 0;
			return e == null ? (int)f_err.F_ERR_INVALID_PARAM : (int)f_err.F_ERR_NONE;
		}
	}
}
