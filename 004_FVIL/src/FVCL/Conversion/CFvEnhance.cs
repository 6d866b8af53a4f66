/*
 * Builds 256-entry grey lookup tables from a shape and two parameters and applies them to UC8
 * images. CFvGConvParam.Make recomputes the table whenever a Module1 setter changes the shape or a
 * parameter. CFvEnhance embeds one such parameter; at execution it copies the byte table into
 * doubles and passes it to the engine's lookup conversion. New on either type starts from the
 * identity table.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Conversion
{
	/// <summary>
	/// Grey conversion table of 256 entries, made from Shape, Aparam and Bparam (or set entry by
	/// entry with the Custom shape).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGConvParam
	{
		public CFvObject Header;
		public int Shape, Aparam, Bparam;
		/// <summary>
		/// The index is the input grey level and the entry is its output.
		/// </summary>
		public fixed byte Table[256];

		/// <summary>Fills the table from the shape (Custom keeps it).</summary>
		internal static void Make(CFvGConvParam* p)
		{
			int a = p->Aparam, b = p->Bparam;
			for (int v = 0; v < 256; v++)
			{
				double t;
				switch ((FVIL.Conversion.GConvShape)p->Shape)
				{
					// Linear maps a to 0 and b to 255 and clamps outside that range. With a = 50
					// and b = 100, input 75 gives 127.5, which rounds away from zero to 128; 30
					// gives 0 and 120 gives 255. With a == b it becomes a step at a.
					case FVIL.Conversion.GConvShape.Linear: t = b == a ? (v >= a ? 255 : 0) : 255.0 * (v - a) / (b - a); break;
					// Reverse is 255 minus the Linear value, so with a = 50 and b = 100, input 50
					// gives 255 and 100 gives 0.
					case FVIL.Conversion.GConvShape.Reverse: t = b == a ? (v >= a ? 0 : 255) : 255 - 255.0 * (v - a) / (b - a); break;
					case FVIL.Conversion.GConvShape.Binary: t = v >= a ? 255 : 0; break;
					// Band is 255 only for a <= v <= b, so an a above b gives an all-zero table.
					case FVIL.Conversion.GConvShape.Band: t = v >= a && v <= b ? 255 : 0; break;
					// Any other shape, Custom included, returns at the first entry, so the whole
					// table keeps its current contents.
					default: return;
				}
				// Rounding and then clamping keeps every entry within a byte.
				p->Table[v] = (byte)Math.Max(0, Math.Min(255, Math.Round(t, MidpointRounding.AwayFromZero)));
			}
		}

		/// <summary>The identity table (Linear from 0 to 255).</summary>
		internal static void Init(CFvGConvParam* p)
		{
			p->Shape = (int)FVIL.Conversion.GConvShape.Linear; p->Aparam = 0; p->Bparam = 255;
			Make(p);
		}

		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvGConvParam>();
			Init((CFvGConvParam*)b);
			return b;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvEnhance
	{
		public CFvImageParser Parser;
		public CFvGConvParam Param;

		static CFvEnhance()
		{
			Record.Register<CFvEnhance>(execute: b =>
			{
				var r = (CFvEnhance*)b;
				CFvImageParser* p = &r->Parser;
				// The source check is CheckEnhanceSource, which accepts only UC8; a failure
				// returns before the table is copied.
				int st = Proc.Check(p, 1, 1, s => Module1.CheckEnhanceSource((Data.CFvImage*)s));
				if (st != 0) return Proc.Done(p, st);
				var table = new double[256];
				// The engine takes the table as doubles, so each byte is widened into a new array
				// on every execution.
				for (int i = 0; i < 256; i++) table[i] = r->Param.Table[i];
				return Proc.Done(p, Proc.Map(api.fnFIE_lut_convert(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)), table)));
			});
		}

		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvEnhance>();
			CFvGConvParam* param = &((CFvEnhance*)b)->Param;
			// The embedded parameter is not created through CFvGConvParam.New, so its header gets
			// CFvGConvParam's class id here.
			param->Header.ClassId = Record.ClassId<CFvGConvParam>();
			CFvGConvParam.Init(param);
			return b;
		}
	}
}

internal unsafe partial class Module1
{
	internal static int CheckEnhanceSource(FVCL.Data.CFvImage* src)
	{
		if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
		return FVCL.Proc.Type(src) == (int)braderio.f_imgtype.F_IMG_UC8 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
	}
	/// <summary>
	/// Returns a pointer into the record, so the shape and parameter setters change the table this
	/// enhance record executes with.
	/// </summary>
	internal static void* GetParam(FVCL.Conversion.CFvEnhance* p) => &p->Param;
	internal static int GetShape(FVCL.Conversion.CFvGConvParam* p) => p->Shape;
	internal static bool SetShape(FVCL.Conversion.CFvGConvParam* p, int v)
	{
		// Values that are not GConvShape members are rejected; an accepted shape rebuilds the
		// table at once.
		if (!Enum.IsDefined(typeof(FVIL.Conversion.GConvShape), v)) return false;
		p->Shape = v; FVCL.Conversion.CFvGConvParam.Make(p); return true;
	}
	internal static int GetAparam(FVCL.Conversion.CFvGConvParam* p) => p->Aparam;
	internal static bool SetAparam(FVCL.Conversion.CFvGConvParam* p, int v)
	{
		// Both parameters must stay within 0 to 255, and each accepted change rebuilds the table,
		// which a Custom shape leaves untouched.
		if (v < 0 || v > 255) return false;
		p->Aparam = v; FVCL.Conversion.CFvGConvParam.Make(p); return true;
	}
	internal static int GetBparam(FVCL.Conversion.CFvGConvParam* p) => p->Bparam;
	internal static bool SetBparam(FVCL.Conversion.CFvGConvParam* p, int v)
	{
		if (v < 0 || v > 255) return false;
		p->Bparam = v; FVCL.Conversion.CFvGConvParam.Make(p); return true;
	}
}
