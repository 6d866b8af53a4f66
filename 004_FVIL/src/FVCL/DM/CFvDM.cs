/*
 * Reads DataMatrix codes by reusing the QR reader and its result layout. CFvDMParam.New allocates
 * a parameter record and fills in its defaults. CFvDMResult registers a release callback that
 * clears the QR result it wraps. The execute callback registered by CFvDM takes parser source 0,
 * checks it, and requires both the parameter and result records. It then passes the DataMatrix
 * object id, the shared DefaultTimeout and the colour flag to the QR reader, and hands the status
 * to Proc.Done. The FV thunks set and read that timeout.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.DM
{
	/// <summary>Parameters of the DataMatrix reader.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvDMParam
	{
		public CFvObject Header;
		public int SlantAllowance;
		public int SizeMin, SizeMax;
		public int CellWidthMin, CellWidthMax;
		public int MinVar;
		public int ColorType;
		public int SymbolType;

		/// <summary>
		/// Static, so it is outside the sequential record layout and one value serves every reader;
		/// SetDMTimeout is the only shown writer.
		/// </summary>
		internal static double DefaultTimeout;

		public static IntPtr New()
		{
			IntPtr body = Record.New<CFvDMParam>();
			unsafe
			{
				CFvDMParam* p = (CFvDMParam*)body;
				p->SlantAllowance = 10; p->SizeMin = 10; p->SizeMax = 144; p->CellWidthMin = 2; p->CellWidthMax = 64;
				p->MinVar = 10; p->ColorType = (int)f_dm_color_type.F_DM_DARK_ON_LIGHT; p->SymbolType = (int)f_dm_symbol_type.F_DM_SYMBOL_ALL;
			}
			return body;
		}
	}

	/// <summary>Result of the DataMatrix reader (the layout of the QR result).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvDMResult
	{
		public QR.CFvQRResult Base;

		static CFvDMResult()
		{
			// Release empties the QR result held in Base; the cast works because Base is the first
			// field.
			unsafe { Record.Register<CFvDMResult>(release: body => QR.CFvQRResult.Clear((QR.CFvQRResult*)body)); }
		}

		internal static IntPtr New()
		{
			return Record.New<CFvDMResult>();
		}
	}

	/// <summary>One DataMatrix code (the layout of the QR data record).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvDMData
	{
		public QR.CFvQRData Base;
	}

	/// <summary>Record of CFviDM: the parser slots and the parameter and result records.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvDM
	{
		public CFvImageParser Parser;
		public CFvDMParam* Param;
		public CFvDMResult* Result;

		static CFvDM()
		{
			Record.Register<CFvDM>(execute: body =>
			{
				CFvDM* p = (CFvDM*)body;
				Data.CFvImage* src = Proc.Src(&p->Parser, 0);
				int st = CheckValidity(src);
				// A missing parameter or result record turns an otherwise valid call into
				// HAVE_NOT_RESULT, and the read is skipped.
				if (st == 0 && (p->Result == null || p->Param == null)) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
				// The final argument is true only for F_DM_LIGHT_ON_DARK; any other ColorType
				// reads dark codes on a light background.
				if (st == 0) st = QR.CFvQRResult.Read(src, (QR.CFvQRResult*)p->Result, (int)f_objtag.F_OBJID_DATAMATRIX, 0, CFvDMParam.DefaultTimeout,
					(int)f_qr_binarize_mode.F_QR_BIN_SHIFT_AVERAGE, 0, p->Param->ColorType == (int)f_dm_color_type.F_DM_LIGHT_ON_DARK);
				return Proc.Done(&p->Parser, st);
			});
		}

		public static IntPtr New()
		{
			return Record.New<CFvDM>();
		}

		public static int CheckValidity(Data.CFvImage* src) { return global::Module1.CheckCodeImage(src); }
	}
}

/// <summary>Thunks of the DataMatrix reader.</summary>
internal static partial class FV
{
	/// <summary>
	/// A negative timeout is rejected and leaves the old value in place; zero is accepted.
	/// </summary>
	internal static bool SetDMTimeout(double v) { if (v < 0) return false; FVCL.DM.CFvDMParam.DefaultTimeout = v; return true; }
	internal static double GetDefaultDMTimeout() { return FVCL.DM.CFvDMParam.DefaultTimeout; }
}
