using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Enhance
{
	/// <summary>Record of CFviLUT: an array record of int items.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct CFvLUT { [FieldOffset(0)] public CFvArray Array; }

	/// <summary>Record of CFviLUTConvert: the processing root and the table (a CFvLUT record).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLUTConvert
	{
		public CFvImageParser Parser;
		public CFvLUT* LUT;
	}

	/// <summary>Record of CFviLUTConvertCH: the processing root and one table per channel.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLUTConvertCH
	{
		public const int MaxChannels = 16;
		public CFvImageParser Parser;
		public fixed long LUT[MaxChannels];
	}

	/// <summary>Executes of the LUT conversions.</summary>
	internal static unsafe class LutRecords
	{
		static LutRecords()
		{
			Record.Register<CFvLUTConvert>(execute: b =>
			{
				var r = (CFvLUTConvert*)b;
				return Run(&r->Parser, (s, d) =>
				{
					double[] table = Table(r->LUT);
					return table == null ? (int)f_err.F_ERR_INVALID_PARAM : api.fnFIE_lut_convert(s, d, table);
				});
			});
			Record.Register<CFvLUTConvertCH>(execute: b =>
			{
				var r = (CFvLUTConvertCH*)b;
				return Run(&r->Parser, (s, d) =>
				{
					var tables = new double[CFvLUTConvertCH.MaxChannels][];
					for (int c = 0; c < tables.Length; c++) tables[c] = Table((CFvLUT*)r->LUT[c]);
					return api.fnFIE_lut_convert_ch(s, d, tables);
				});
			});
		}

		/// <summary>The items of a table record, or null without one.</summary>
		static double[] Table(CFvLUT* lut)
		{
			if (lut == null || lut->Array.Adrs == null) return null;
			var t = new double[lut->Array.Count];
			int* p = (int*)lut->Array.Adrs;
			for (int i = 0; i < t.Length; i++) t[i] = p[i];
			return t;
		}

		/// <summary>One UC8 or US16 source, one scalar destination of its size and channels.</summary>
		static int Run(CFvImageParser* p, Func<FHANDLE, FHANDLE, int> engine)
		{
			int st = Proc.Check(p, 1, 1, s => global::FVCLDLL.CheckLut((Data.CFvImage*)s));
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(engine(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)))));
		}

		/// <summary>Allocates a record (its execute registered first).</summary>
		internal static IntPtr Create<T>() where T : unmanaged
		{
			return Record.New<T>();
		}
	}
}

/// <summary>Source checks of the LUT conversions.</summary>
internal static unsafe partial class FVCLDLL
{
	internal static int CheckValidityLUTConvert(FVCL.Data.CFvImage* src) => CheckLut(src);
	internal static int CheckValidityLUTConvertCH(FVCL.Data.CFvImage* src) => CheckLut(src);

	/// <summary>Sources a table can index: UC8 and US16.</summary>
	internal static int CheckLut(FVCL.Data.CFvImage* src)
	{
		if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
		int t = FVCL.Proc.Type(src);
		return t == (int)f_imgtype.F_IMG_UC8 || t == (int)f_imgtype.F_IMG_US16 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
	}
}
