/*
 * Defines parameter records for image operations and runs them through a native imaging engine:
 * two-image arithmetic and logic, image-with-constant operations, and single-image operations.
 * Each record is a sequential-layout struct that begins with a CFvImageParser. The static
 * constructor of Operations registers one execute delegate per record type, which casts the record
 * body and passes its fields to Two, Const or One along with an Op code. Those three helpers
 * validate the sources (Check1/Check2), the destination (Dst) and the mask (MaskOf), stopping at
 * the first non-zero status, then call the engine and pass its mapped result to Proc.Done. Create
 * allocates a record and sets its non-zero defaults, and the Module1 and NativeMethods thunks
 * expose the checks and the parameter getters and setters.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Operation
{
	// Records of the image arithmetic and logic. Each starts with the processing root's layout;
	// Mask holds the record of the mask object (an image: only its non-zero pixels are
	// processed), or null.

	[StructLayout(LayoutKind.Sequential)] public struct CFvOperation { public CFvImageParser Parser; }
	/// <summary>
	/// ClearBackMode exists in every two-image record, but the registered execute delegates pass a
	/// literal 0 for it; only CFvMaskOperation forwards its own field to the engine.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvAddOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvDiffOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvDivOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvOrOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvXorOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvMaskOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; }
	/// <summary>
	/// And and Nand validate with bitwise set to true, so each source must be an integer scalar
	/// type or BIN, and float images are rejected.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvAndOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; public static int IsValidImage(Data.CFvImage* src1, Data.CFvImage* src2) => Operations.Check2(src1, src2, true); }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvNandOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; public static int IsValidImage(Data.CFvImage* src1, Data.CFvImage* src2) => Operations.Check2(src1, src2, true); }
	/// <summary>
	/// Max, Min, Mul and Sub validate non-bitwise, which also accepts float images. SetMask stores
	/// the object's address without checking it; MaskOf checks the kind only at execution and
	/// returns NOT_SUPPORTED if it is not an image record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvMaxOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; public static int IsValidImage(Data.CFvImage* src1, Data.CFvImage* src2) => Operations.Check2(src1, src2, false); public static void SetMask(CFvMaxOperation* p, CFvDataObject* mask) { p->Mask = (IntPtr)mask; } }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvMinOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; public static int IsValidImage(Data.CFvImage* src1, Data.CFvImage* src2) => Operations.Check2(src1, src2, false); public static void SetMask(CFvMinOperation* p, CFvDataObject* mask) { p->Mask = (IntPtr)mask; } }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvMulOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; public static int IsValidImage(Data.CFvImage* src1, Data.CFvImage* src2) => Operations.Check2(src1, src2, false); public static void SetMask(CFvMulOperation* p, CFvDataObject* mask) { p->Mask = (IntPtr)mask; } }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvSubOperation { public CFvImageParser Parser; public IntPtr Mask; public int ClearBackMode; public static int IsValidImage(Data.CFvImage* src1, Data.CFvImage* src2) => Operations.Check2(src1, src2, false); public static void SetMask(CFvSubOperation* p, CFvDataObject* mask) { p->Mask = (IntPtr)mask; } }
	/// <summary>
	/// In the constant records, Mask comes after Value and SwapOrder. This order differs from the
	/// two-image records, so the two kinds of record are not interchangeable in memory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvAddScalar { public CFvImageParser Parser; public double Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvDiffScalar { public CFvImageParser Parser; public double Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvDivScalar { public CFvImageParser Parser; public double Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvMaxScalar { public CFvImageParser Parser; public double Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvMinScalar { public CFvImageParser Parser; public double Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvMulScalar { public CFvImageParser Parser; public double Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvSubScalar { public CFvImageParser Parser; public double Value; public int SwapOrder; public IntPtr Mask; }
	/// <summary>
	/// The bitwise constant records hold Value as a uint. Const takes a double, so the value is
	/// widened when passed, and every uint converts to double exactly.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvAndScalar { public CFvImageParser Parser; public uint Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvNandScalar { public CFvImageParser Parser; public uint Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvOrScalar { public CFvImageParser Parser; public uint Value; public int SwapOrder; public IntPtr Mask; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvXorScalar { public CFvImageParser Parser; public uint Value; public int SwapOrder; public IntPtr Mask; }
	/// <summary>
	/// The single-image records carry no parameters of their own; Abs, Invert and Not each reach
	/// One with an amount of 0.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvAbsOperation { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvInvertOperation { public CFvImageParser Parser; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvNotOperation { public CFvImageParser Parser; }
	/// <summary>
	/// ShiftAmount is the only parameter of a single-image record, and it goes to the engine as the
	/// amount. The NativeMethods setter limits it to -63..63.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvShiftOperation { public CFvImageParser Parser; public int ShiftAmount; }

	/// <summary>Operations of the engine (braderio.api.fnFIE_img_arith*).</summary>
	internal enum Op { ADD = 0, SUB = 1, DIFF = 2, MUL = 3, DIV = 4, MAX = 5, MIN = 6, AND = 7, OR = 8, XOR = 9, NAND = 10, MASK = 11, ABS = 20, INVERT = 21, NOT = 22, SHIFT = 23 }

	/// <summary>Executes, checks and defaults of the operation records.</summary>
	internal static unsafe class Operations
	{
		/// <summary>
		/// A static constructor runs once, before the first access to any member of Operations (for
		/// example Create or a Check thunk). The execute delegates are therefore registered only
		/// after that first access.
		/// </summary>
		static Operations()
		{
			// Each delegate receives the record body as a raw pointer and casts it back to its own
			// struct type. The cast is only correct when the body really belongs to the type it
			// was registered under.
			Record.Register<CFvAddOperation>(execute: b => { var r = (CFvAddOperation*)b; return Two(&r->Parser, Op.ADD, r->Mask, 0); });
			Record.Register<CFvDiffOperation>(execute: b => { var r = (CFvDiffOperation*)b; return Two(&r->Parser, Op.DIFF, r->Mask, 0); });
			Record.Register<CFvDivOperation>(execute: b => { var r = (CFvDivOperation*)b; return Two(&r->Parser, Op.DIV, r->Mask, 0); });
			Record.Register<CFvOrOperation>(execute: b => { var r = (CFvOrOperation*)b; return Two(&r->Parser, Op.OR, r->Mask, 0); });
			Record.Register<CFvXorOperation>(execute: b => { var r = (CFvXorOperation*)b; return Two(&r->Parser, Op.XOR, r->Mask, 0); });
			// This is the only two-image registration that forwards ClearBackMode; its default of
			// 1 is set in Create.
			Record.Register<CFvMaskOperation>(execute: b => { var r = (CFvMaskOperation*)b; return Two(&r->Parser, Op.MASK, r->Mask, r->ClearBackMode); });
			Record.Register<CFvAndOperation>(execute: b => { var r = (CFvAndOperation*)b; return Two(&r->Parser, Op.AND, r->Mask, 0); });
			Record.Register<CFvNandOperation>(execute: b => { var r = (CFvNandOperation*)b; return Two(&r->Parser, Op.NAND, r->Mask, 0); });
			Record.Register<CFvMaxOperation>(execute: b => { var r = (CFvMaxOperation*)b; return Two(&r->Parser, Op.MAX, r->Mask, 0); });
			Record.Register<CFvMinOperation>(execute: b => { var r = (CFvMinOperation*)b; return Two(&r->Parser, Op.MIN, r->Mask, 0); });
			Record.Register<CFvMulOperation>(execute: b => { var r = (CFvMulOperation*)b; return Two(&r->Parser, Op.MUL, r->Mask, 0); });
			Record.Register<CFvSubOperation>(execute: b => { var r = (CFvSubOperation*)b; return Two(&r->Parser, Op.SUB, r->Mask, 0); });
			// The constant delegates pass Value, SwapOrder and Mask unchanged. SwapOrder is
			// forwarded as an int, and any non-zero value reaches the engine as stored.
			Record.Register<CFvAddScalar>(execute: b => { var r = (CFvAddScalar*)b; return Const(&r->Parser, Op.ADD, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvDiffScalar>(execute: b => { var r = (CFvDiffScalar*)b; return Const(&r->Parser, Op.DIFF, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvDivScalar>(execute: b => { var r = (CFvDivScalar*)b; return Const(&r->Parser, Op.DIV, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvMaxScalar>(execute: b => { var r = (CFvMaxScalar*)b; return Const(&r->Parser, Op.MAX, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvMinScalar>(execute: b => { var r = (CFvMinScalar*)b; return Const(&r->Parser, Op.MIN, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvMulScalar>(execute: b => { var r = (CFvMulScalar*)b; return Const(&r->Parser, Op.MUL, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvSubScalar>(execute: b => { var r = (CFvSubScalar*)b; return Const(&r->Parser, Op.SUB, r->Value, r->SwapOrder, r->Mask); });
			// r->Value is a uint here and converts implicitly to the double parameter of Const;
			// for example, 0xFF becomes 255.0.
			Record.Register<CFvAndScalar>(execute: b => { var r = (CFvAndScalar*)b; return Const(&r->Parser, Op.AND, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvNandScalar>(execute: b => { var r = (CFvNandScalar*)b; return Const(&r->Parser, Op.NAND, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvOrScalar>(execute: b => { var r = (CFvOrScalar*)b; return Const(&r->Parser, Op.OR, r->Value, r->SwapOrder, r->Mask); });
			Record.Register<CFvXorScalar>(execute: b => { var r = (CFvXorScalar*)b; return Const(&r->Parser, Op.XOR, r->Value, r->SwapOrder, r->Mask); });
			// One receives an amount of 0 for every unary operation except SHIFT, which passes
			// ShiftAmount.
			Record.Register<CFvAbsOperation>(execute: b => { var r = (CFvAbsOperation*)b; return One(&r->Parser, Op.ABS, 0); });
			Record.Register<CFvInvertOperation>(execute: b => { var r = (CFvInvertOperation*)b; return One(&r->Parser, Op.INVERT, 0); });
			Record.Register<CFvNotOperation>(execute: b => { var r = (CFvNotOperation*)b; return One(&r->Parser, Op.NOT, 0); });
			Record.Register<CFvShiftOperation>(execute: b => { var r = (CFvShiftOperation*)b; return One(&r->Parser, Op.SHIFT, r->ShiftAmount); });
		}

		/// <summary>Integer types for the bitwise operations (and BIN).</summary>
		static bool IsBitwise(int type)
		{
			// && binds tighter than ||, so the test reads (scalar and not float) or BIN. A BIN
			// image therefore passes whatever Proc.IsScalar says about it.
			return Proc.IsScalar(type) && !Proc.IsFloat(type) || type == (int)f_imgtype.F_IMG_BIN;
		}

		/// <summary>Source check of one image: a scalar image (an integer one for bitwise operations).</summary>
		internal static int Check1(Data.CFvImage* src, bool bitwise)
		{
			// A null source is reported before its type is read, so Proc.Type never sees null
			// here.
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = Proc.Type(src);
			// The non-bitwise rule accepts any scalar type, floats included, plus BIN; the bitwise
			// rule narrows this to integer types.
			bool ok = bitwise ? IsBitwise(t) : Proc.IsScalar(t) || t == (int)f_imgtype.F_IMG_BIN;
			return ok ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>Source check of two images: each valid, of one size and channel count.</summary>
		internal static int Check2(Data.CFvImage* src1, Data.CFvImage* src2, bool bitwise)
		{
			// The second source is checked only if the first passed, so the reported error always
			// belongs to the first failing source.
			int st = Check1(src1, bitwise);
			if (st == 0) st = Check1(src2, bitwise);
			if (st != 0) return st;
			FHANDLE a = Proc.Fie(src1), b = Proc.Fie(src2);
			// Width and height are read from the engine handles. The pixel types of the two
			// sources are not compared, so two valid images of different scalar types but the same
			// size pass.
			if (api.fnFIE_img_get_width(a) != api.fnFIE_img_get_width(b) || api.fnFIE_img_get_height(a) != api.fnFIE_img_get_height(b))
				return FVIL.ErrorCode.NOMATCH_IMAGESIZE;
			// Channels are compared only after the sizes match, so images that differ in both size
			// and channel count report NOMATCH_IMAGESIZE.
			if (api.fnFIE_img_get_channels(a) != api.fnFIE_img_get_channels(b)) return FVIL.ErrorCode.NOMATCH_CHANNEL;
			return 0;
		}

		/// <summary>Engine image of a mask record (an image record), default without a mask.</summary>
		static int MaskOf(IntPtr mask, out FHANDLE handle)
		{
			// The out handle is set before any return, so callers get a default handle on every
			// path, including errors.
			handle = default(FHANDLE);
			// A zero pointer means no mask: the status is 0 and the default handle is what the
			// engine receives.
			if (mask == IntPtr.Zero) return 0;
			// A mask set to any record other than an image is refused here, at execution time, not
			// when it was stored.
			if (!Record.Is<Data.CFvImage>(mask)) return FVIL.ErrorCode.NOT_SUPPORTED;
			handle = Proc.Fie((Data.CFvImage*)mask);
			return 0;
		}

		/// <summary>Destination check: a scalar (or BIN) image of the first source's size.</summary>
		static int Dst(CFvImageParser* p, out FHANDLE dst)
		{
			dst = default(FHANDLE);
			// The destination is slot 0 of the parser; if it is missing, the status is
			// HAVE_NOT_IMAGE.
			Data.CFvImage* d = Proc.Dst(p, 0);
			if (d == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int st = Proc.CheckDstScalar(d);
			// A failure from CheckDstScalar is ignored when the destination is BIN, so a BIN
			// destination passes whatever that check returns.
			if (st != 0 && Proc.Type(d) != (int)f_imgtype.F_IMG_BIN) return st;
			dst = Proc.Fie(d);
			// The destination is compared only with source 0. For two-image operations, Check2 has
			// already matched source 1 to source 0, so the destination matches both; channel count
			// is not compared here.
			FHANDLE s = Proc.Fie(Proc.Src(p, 0));
			if (api.fnFIE_img_get_width(dst) != api.fnFIE_img_get_width(s) || api.fnFIE_img_get_height(dst) != api.fnFIE_img_get_height(s))
				return FVIL.ErrorCode.NOMATCH_IMAGESIZE;
			return 0;
		}

		/// <summary>
		/// Checks run in a fixed order: sources, then destination, then mask. Each later step runs
		/// only while st is still 0, so the first failure is the one returned.
		/// </summary>
		static int Two(CFvImageParser* p, Op op, IntPtr mask, int clearBack)
		{
			// The range AND..NAND covers the codes 7 to 10 (AND, OR, XOR, NAND). MASK is 11 and
			// falls outside it, so a MASK operation accepts float sources while AND does not.
			bool bitwise = op >= Op.AND && op <= Op.NAND;
			int st = Check2(Proc.Src(p, 0), Proc.Src(p, 1), bitwise);
			// Both handles need values before they are used, because the assignments below run
			// only on the success path.
			FHANDLE d = default(FHANDLE), m = default(FHANDLE);
			if (st == 0) st = Dst(p, out d);
			if (st == 0) st = MaskOf(mask, out m);
			// On any check failure the engine is not called, and Proc.Done receives the check
			// status directly.
			if (st != 0) return Proc.Done(p, st);
			// The engine's return code passes through Proc.Map before Proc.Done, so Done gets a
			// mapped status, not the raw engine code.
			return Proc.Done(p, Proc.Map(api.fnFIE_img_arith(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Src(p, 1)), d, (int)op, m, clearBack)));
		}

		/// <summary>
		/// The order matches Two, but with one source: Check1, then destination, then mask. The
		/// bitwise range again selects the AND..NAND constant records.
		/// </summary>
		static int Const(CFvImageParser* p, Op op, double value, int swap, IntPtr mask)
		{
			bool bitwise = op >= Op.AND && op <= Op.NAND;
			int st = Check1(Proc.Src(p, 0), bitwise);
			FHANDLE d = default(FHANDLE), m = default(FHANDLE);
			if (st == 0) st = Dst(p, out d);
			if (st == 0) st = MaskOf(mask, out m);
			if (st != 0) return Proc.Done(p, st);
			// The engine receives the constant, the swap flag and the mask handle, which stays
			// default when no mask is set.
			return Proc.Done(p, Proc.Map(api.fnFIE_img_arith_const(Proc.Fie(Proc.Src(p, 0)), value, d, (int)op, swap, m)));
		}

		/// <summary>
		/// Unary operations take no mask: only the source and destination are checked before the
		/// engine call.
		/// </summary>
		static int One(CFvImageParser* p, Op op, int amount)
		{
			// Only NOT and SHIFT require an integer or BIN source; ABS and INVERT also accept
			// float images.
			int st = Check1(Proc.Src(p, 0), op == Op.NOT || op == Op.SHIFT);
			FHANDLE d = default(FHANDLE);
			if (st == 0) st = Dst(p, out d);
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(api.fnFIE_img_unary(Proc.Fie(Proc.Src(p, 0)), d, (int)op, amount)));
		}

		/// <summary>Allocates a record (the parameters start at 0, divisions at 1).</summary>
		internal static IntPtr Create<T>() where T : unmanaged
		{
			// Only the three record types tested below receive non-zero defaults here; every other
			// field keeps what Record.New leaves.
			IntPtr b = Record.New<T>();
			// Each typeof test matches one record type; for example, CFvDivOperation is not
			// CFvDivScalar and gets nothing. A divisor of 1 also satisfies the Div setter's rule,
			// which rejects 0.
			if (typeof(T) == typeof(CFvDivScalar)) ((CFvDivScalar*)b)->Value = 1;
			if (typeof(T) == typeof(CFvMulScalar)) ((CFvMulScalar*)b)->Value = 1;
			// With ClearBackMode at 1, GetClearBackMode reports true for a new Mask record.
			if (typeof(T) == typeof(CFvMaskOperation)) ((CFvMaskOperation*)b)->ClearBackMode = 1;
			return b;
		}
	}
}

/// <summary>Thunks of the operation records.</summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// All four Check*Sources thunks here use the non-bitwise two-image check, so they accept float
	/// sources.
	/// </summary>
	internal static int CheckAddOperationSources(FVCL.Data.CFvImage* src1, FVCL.Data.CFvImage* src2) => FVCL.Operation.Operations.Check2(src1, src2, false);
	/// <summary>
	/// The mask is stored as an address; passing null stores IntPtr.Zero, which MaskOf treats as no
	/// mask.
	/// </summary>
	internal static void SetMask(FVCL.Operation.CFvAddOperation* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckDiffOperationSources(FVCL.Data.CFvImage* src1, FVCL.Data.CFvImage* src2) => FVCL.Operation.Operations.Check2(src1, src2, false);
	internal static void SetMask(FVCL.Operation.CFvDiffOperation* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckDivOperationSources(FVCL.Data.CFvImage* src1, FVCL.Data.CFvImage* src2) => FVCL.Operation.Operations.Check2(src1, src2, false);
	internal static void SetMask(FVCL.Operation.CFvDivOperation* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckMaskOperationSources(FVCL.Data.CFvImage* src1, FVCL.Data.CFvImage* src2) => FVCL.Operation.Operations.Check2(src1, src2, false);
	/// <summary>
	/// Any non-zero stored value reads as true. The setter writes only 1 or 0 and always returns
	/// true.
	/// </summary>
	internal static bool GetClearBackMode(FVCL.Operation.CFvMaskOperation* p) => p->ClearBackMode != 0;
	internal static bool SetClearBackMode(FVCL.Operation.CFvMaskOperation* p, bool v) { p->ClearBackMode = v ? 1 : 0; return true; }
	internal static int CheckAddScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static double GetValue(FVCL.Operation.CFvAddScalar* p) => p->Value;
	/// <summary>
	/// The guard is !(true), which is always false, so every double is stored and true is returned,
	/// including NaN and infinities.
	/// </summary>
	internal static bool SetValue(FVCL.Operation.CFvAddScalar* p, double v) { if (!(true)) return false; p->Value = v; return true; }
	internal static void SetMask(FVCL.Operation.CFvAddScalar* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckDiffScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static double GetValue(FVCL.Operation.CFvDiffScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvDiffScalar* p, double v) { if (!(true)) return false; p->Value = v; return true; }
	internal static void SetMask(FVCL.Operation.CFvDiffScalar* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckDivScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static double GetValue(FVCL.Operation.CFvDivScalar* p) => p->Value;
	/// <summary>
	/// Zero is the only rejected divisor. For example, SetValue(p, 0) returns false and leaves the
	/// old value, and -0.0 is rejected as well because it compares equal to 0. NaN compares unequal
	/// to 0, so it is stored.
	/// </summary>
	internal static bool SetValue(FVCL.Operation.CFvDivScalar* p, double v) { if (!(v != 0)) return false; p->Value = v; return true; }
	internal static void SetMask(FVCL.Operation.CFvDivScalar* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	/// <summary>
	/// The swap flag is stored as 1 or 0 and read back as non-zero.
	/// </summary>
	internal static bool GetSwapOrder(FVCL.Operation.CFvDivScalar* p) => p->SwapOrder != 0;
	internal static bool SetSwapOrder(FVCL.Operation.CFvDivScalar* p, bool v) { p->SwapOrder = v ? 1 : 0; return true; }
	internal static int CheckMaxScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static double GetValue(FVCL.Operation.CFvMaxScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvMaxScalar* p, double v) { if (!(true)) return false; p->Value = v; return true; }
	internal static void SetMask(FVCL.Operation.CFvMaxScalar* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckMinScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static double GetValue(FVCL.Operation.CFvMinScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvMinScalar* p, double v) { if (!(true)) return false; p->Value = v; return true; }
	internal static void SetMask(FVCL.Operation.CFvMinScalar* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckMulScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static double GetValue(FVCL.Operation.CFvMulScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvMulScalar* p, double v) { if (!(true)) return false; p->Value = v; return true; }
	internal static void SetMask(FVCL.Operation.CFvMulScalar* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static int CheckSubScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static double GetValue(FVCL.Operation.CFvSubScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvSubScalar* p, double v) { if (!(true)) return false; p->Value = v; return true; }
	internal static void SetMask(FVCL.Operation.CFvSubScalar* p, FVCL.CFvDataObject* mask) { p->Mask = (IntPtr)mask; }
	internal static bool GetSwapOrder(FVCL.Operation.CFvSubScalar* p) => p->SwapOrder != 0;
	internal static bool SetSwapOrder(FVCL.Operation.CFvSubScalar* p, bool v) { p->SwapOrder = v ? 1 : 0; return true; }
	/// <summary>
	/// The checks for the bitwise constants pass bitwise set to true, matching the AND..NAND range
	/// that Const applies at execution.
	/// </summary>
	internal static int CheckAndScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, true);
	internal static uint GetValue(FVCL.Operation.CFvAndScalar* p) => p->Value;
	/// <summary>
	/// As with the double setters, the guard never rejects, so every uint from 0 to 0xFFFFFFFF is
	/// stored.
	/// </summary>
	internal static bool SetValue(FVCL.Operation.CFvAndScalar* p, uint v) { if (!(true)) return false; p->Value = v; return true; }
	internal static int CheckNandScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, true);
	internal static uint GetValue(FVCL.Operation.CFvNandScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvNandScalar* p, uint v) { if (!(true)) return false; p->Value = v; return true; }
	internal static int CheckOrScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, true);
	internal static uint GetValue(FVCL.Operation.CFvOrScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvOrScalar* p, uint v) { if (!(true)) return false; p->Value = v; return true; }
	internal static int CheckXorScalarSource(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, true);
	internal static uint GetValue(FVCL.Operation.CFvXorScalar* p) => p->Value;
	internal static bool SetValue(FVCL.Operation.CFvXorScalar* p, uint v) { if (!(true)) return false; p->Value = v; return true; }
}

internal static unsafe partial class NativeMethods
{
	/// <summary>
	/// Or and Xor are checked as bitwise, consistent with their codes falling inside the AND..NAND
	/// range in Two.
	/// </summary>
	internal static int CheckOrValidity(FVCL.Data.CFvImage* src1, FVCL.Data.CFvImage* src2) => FVCL.Operation.Operations.Check2(src1, src2, true);
	internal static int CheckXorValidity(FVCL.Data.CFvImage* src1, FVCL.Data.CFvImage* src2) => FVCL.Operation.Operations.Check2(src1, src2, true);
	/// <summary>
	/// Abs and Invert use the non-bitwise check, matching One, which requires integer sources only
	/// for NOT and SHIFT.
	/// </summary>
	internal static int CheckAbsValidity(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	internal static int CheckInvertValidity(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, false);
	/// <summary>
	/// Not and Shift use the bitwise check, the same rule One applies at execution.
	/// </summary>
	internal static int CheckNotValidity(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, true);
	internal static int CheckShiftValidity(FVCL.Data.CFvImage* src) => FVCL.Operation.Operations.Check1(src, true);
	internal static int GetShiftAmount(FVCL.Operation.CFvShiftOperation* p) => p->ShiftAmount;
	/// <summary>
	/// Amounts outside -63..63 return false and leave the field unchanged; for example, 64 is
	/// refused, while -63 and 63 are stored.
	/// </summary>
	internal static bool SetShiftAmount(FVCL.Operation.CFvShiftOperation* p, int v) { if (v < -63 || v > 63) return false; p->ShiftAmount = v; return true; }
}
