/*
 * Holds the native records of the barcode reader and runs it. New fills a CFvBarcode with
 * defaults, and the Execute registered with Record reads source image 0 through CodeReader into
 * the attached CFvBarcodeResult. That result keeps a growable unmanaged array of CFvBarcodeData,
 * each holding a type, start and stop points, and text and raw bytes in fixed buffers. The Module1
 * and ModuleFunctions thunks get and set these fields, and the setters check ranges. A Result must
 * be attached before Execute, and each run clears it first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Barcode
{
	/// <summary>Record of CFviBarcode: the parser slots, the reading parameters and the result record.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBarcode
	{
		public CFvImageParser Parser;
		/// <summary>
		/// Largest number of codes kept, and the Count thunk refuses values below 1.
		/// </summary>
		public int Count;
		public int Types;
		public int CheckDigit;
		public int Duplicate;
		/// <summary>
		/// Given in seconds and passed to CodeReader in milliseconds, so 0.5 gives 500, and 0 sets
		/// no limit.
		/// </summary>
		public double Timeout;
		/// <summary>
		/// Percent of the width and height that is read, centred, so 100 reads the whole image.
		/// </summary>
		public int WindowSize;
		public CFvBarcodeResult* Result;

		static CFvBarcode()
		{
			Record.Register<CFvBarcode>(execute: body => Execute((CFvBarcode*)body));
		}

		internal static IntPtr New()
		{
			IntPtr body = Record.New<CFvBarcode>();
			CFvBarcode* p = (CFvBarcode*)body;
			p->Count = 1;
			p->Types = (int)f_barcode_type.F_BARCODE_ALL;
			p->Timeout = 0;
			p->WindowSize = 100;
			return body;
		}

		/// <summary>Reads the codes of source 0 into the result record.</summary>
		static int Execute(CFvBarcode* p)
		{
			Data.CFvImage* src = Proc.Src(&p->Parser, 0);
			int st = global::Module1.CheckCodeImage(src);
			if (st != 0) return Proc.Done(&p->Parser, st);
			if (p->Result == null) return Proc.Done(&p->Parser, FVIL.ErrorCode.HAVE_NOT_RESULT);
			// Codes of an earlier run are discarded before reading.
			CFvBarcodeResult.Clear(p->Result);
			FHANDLE img = Proc.Fie(src);
			// The window size (percent of the image) bounds the central area that is read.
			if (p->WindowSize < 100)
			{
				int w = api.fnFIE_img_get_width(img), h = api.fnFIE_img_get_height(img);
				// For example, 640x480 at 50 gives a 320x240 child at (160,120), and Max keeps at
				// least one pixel at tiny sizes.
				int ww = Math.Max(1, w * p->WindowSize / 100), wh = Math.Max(1, h * p->WindowSize / 100);
				img = api.fnFIE_img_child_alloc(img, (w - ww) / 2, (h - wh) / 2, ww, wh);
			}
			var found = new List<ZXing.Result>();
			int err = CodeReader.Read(img, CodeReader.Formats(p->Types), p->Count, p->CheckDigit != 0, p->Duplicate != 0,
				(int)(p->Timeout * 1000), found);
			double ox = 0, oy = 0;
			if (p->WindowSize < 100)
			{
				FHANDLE whole = Proc.Fie(src);
				// Read returns points in child coordinates, and the same integer halving as the
				// child origin moves them back to the whole image, 160 and 120 in the example
				// above.
				ox = (api.fnFIE_img_get_width(whole) - api.fnFIE_img_get_width(img)) / 2;
				oy = (api.fnFIE_img_get_height(whole) - api.fnFIE_img_get_height(img)) / 2;
				// The child, when one was made, is freed before the error returns below.
				api.fnFIE_free_object(img);
			}
			// A timeout with no code found becomes the FVIL TIMEOUT code, and other engine errors
			// go through Proc.Map.
			if (err == (int)f_err.F_ERR_TIMEOUT) return Proc.Done(&p->Parser, FVIL.ErrorCode.TIMEOUT);
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			foreach (var r in found)
			{
				var pts = r.ResultPoints;
				// Results with fewer than two points have no start and stop, so they are skipped.
				if (pts == null || pts.Length < 2) continue;
				// 1-D readers give the ends of the scanned bars: start is the leftmost.
				var a = pts[0]; var b = pts[pts.Length - 1];
				if (b.X < a.X) { var t = a; a = b; b = t; }
				CFvBarcodeData* d = CFvBarcodeResult.Add(p->Result, CodeReader.TypeOf(r.BarcodeFormat), a.X + ox, a.Y + oy, b.X + ox, b.Y + oy);
				CFvBarcodeData.SetText(d, r.Text);
				// Raw bytes fall back to the ASCII bytes of the text when ZXing gives none, and
				// either is stored only if it fits MaxText.
				CFvBarcodeData.SetRaw(d, r.RawBytes ?? System.Text.Encoding.ASCII.GetBytes(r.Text));
			}
			return Proc.Done(&p->Parser, 0);
		}
	}

	/// <summary>One read code: its type and the start and stop points of its bars.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBarcodeData
	{
		public const int MaxText = 256;
		public CFvObject Header;
		public int Type;
		public int TextLength;
		public Data.CFvPoint StartPos;
		public Data.CFvPoint StopPos;
		public int RawLength;
		/// <summary>
		/// Fixed buffers keep the record one plain block that can be copied when the result array
		/// grows.
		/// </summary>
		public fixed char Text[MaxText];
		public fixed byte Raw[MaxText];

		internal static string GetText(CFvBarcodeData* d) { return new string(d->Text, 0, d->TextLength); }
		internal static bool SetText(CFvBarcodeData* d, string v)
		{
			v = v ?? "";
			// Longer text is refused, and the record keeps its previous text and length.
			if (v.Length > MaxText) return false;
			for (int i = 0; i < v.Length; i++) d->Text[i] = v[i];
			d->TextLength = v.Length;
			return true;
		}
		internal static byte[] GetRaw(CFvBarcodeData* d)
		{
			var r = new byte[d->RawLength];
			for (int i = 0; i < r.Length; i++) r[i] = d->Raw[i];
			return r;
		}
		internal static bool SetRaw(CFvBarcodeData* d, byte[] v)
		{
			v = v ?? new byte[0];
			if (v.Length > MaxText) return false;
			for (int i = 0; i < v.Length; i++) d->Raw[i] = v[i];
			d->RawLength = v.Length;
			return true;
		}
	}

	/// <summary>Record of CFviBarcodeResult: an unmanaged array of CFvBarcodeData.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBarcodeResult
	{
		public CFvObject Header;
		public int Count;
		public int Capacity;
		public CFvBarcodeData* Items;

		static CFvBarcodeResult()
		{
			Record.Register<CFvBarcodeResult>(release: body => Clear((CFvBarcodeResult*)body));
		}

		internal static IntPtr New()
		{
			return Record.New<CFvBarcodeResult>();
		}

		internal static void Clear(CFvBarcodeResult* r)
		{
			if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
			r->Items = null; r->Count = r->Capacity = 0;
		}

		internal static CFvBarcodeData* Add(CFvBarcodeResult* r, int type, double x0, double y0, double x1, double y1)
		{
			if (r->Count == r->Capacity)
			{
				// Capacity doubles from 4 (4, 8, 16, and so on), and the items move to a new block
				// while the old one is freed, so pointers from earlier Add calls become invalid.
				int cap = Math.Max(4, r->Capacity * 2);
				IntPtr n = Marshal.AllocHGlobal(cap * sizeof(CFvBarcodeData));
				for (int i = 0; i < r->Count; i++) ((CFvBarcodeData*)n)[i] = r->Items[i];
				if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
				r->Items = (CFvBarcodeData*)n; r->Capacity = cap;
			}
			CFvBarcodeData* d = r->Items + r->Count++;
			*d = default(CFvBarcodeData);
			d->Header.ClassId = Record.ClassId<CFvBarcodeData>();
			d->Type = type;
			d->StartPos.X = x0; d->StartPos.Y = y0;
			d->StopPos.X = x1; d->StopPos.Y = y1;
			return d;
		}
	}
}

/// <summary>Thunks of CFviBarcode (parameters).</summary>
internal unsafe partial class Module1
{
	internal static int GetCount(FVCL.Barcode.CFvBarcode* p) { return p->Count; }
	internal static bool SetCount(FVCL.Barcode.CFvBarcode* p, int v) { if (v < 1) return false; p->Count = v; return true; }
	internal static int GetTypes(FVCL.Barcode.CFvBarcode* p) { return p->Types; }
	internal static bool SetTypes(FVCL.Barcode.CFvBarcode* p, int v)
	{
		// A mask must select at least one type and no bits outside F_BARCODE_ALL.
		if (v == 0 || (v & ~(int)f_barcode_type.F_BARCODE_ALL) != 0) return false;
		p->Types = v; return true;
	}
	internal static bool GetCheckDigit(FVCL.Barcode.CFvBarcode* p) { return p->CheckDigit != 0; }
	internal static bool SetCheckDigit(FVCL.Barcode.CFvBarcode* p, bool v) { p->CheckDigit = v ? 1 : 0; return true; }
	internal static bool GetDuplicate(FVCL.Barcode.CFvBarcode* p) { return p->Duplicate != 0; }
	internal static bool SetDuplicate(FVCL.Barcode.CFvBarcode* p, bool v) { p->Duplicate = v ? 1 : 0; return true; }
	internal static double GetTimeout(FVCL.Barcode.CFvBarcode* p) { return p->Timeout; }
	internal static bool SetTimeout(FVCL.Barcode.CFvBarcode* p, double v) { if (v < 0) return false; p->Timeout = v; return true; }
	internal static int GetWindowSize(FVCL.Barcode.CFvBarcode* p) { return p->WindowSize; }
	internal static bool SetWindowSize(FVCL.Barcode.CFvBarcode* p, int v) { if (v < 1 || v > 100) return false; p->WindowSize = v; return true; }
}

/// <summary>Thunks of CFviBarcodeData.</summary>
internal static unsafe partial class ModuleFunctions
{
	internal static int BarcodeDataGetType(FVCL.Barcode.CFvBarcodeData* p) { return p->Type; }
	internal static bool BarcodeDataSetType(FVCL.Barcode.CFvBarcodeData* p, int v)
	{
		// Unlike the parameter mask, 0 is allowed here, since TypeOf returns it for formats
		// outside the 1-D set.
		if (v != 0 && (v & ~(int)f_barcode_type.F_BARCODE_ALL) != 0) return false;
		p->Type = v; return true;
	}
	/// <summary>
	/// Returns an address inside the record, so writes through it change the stored point.
	/// </summary>
	internal static FVCL.Data.CFvPoint* BarcodeDataGetStartPos(FVCL.Barcode.CFvBarcodeData* p) { return &p->StartPos; }
	internal static FVCL.Data.CFvPoint* BarcodeDataGetStopPos(FVCL.Barcode.CFvBarcodeData* p) { return &p->StopPos; }
}
