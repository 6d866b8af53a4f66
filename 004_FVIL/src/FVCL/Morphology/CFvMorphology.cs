/*
 * Runs morphology between engine images from unmanaged records. A structure element holds a
 * row-major byte mask and an anchor, and after Create an engine image; operations reject elements
 * without that image. Morphologies registers one executor per record type: Se applies one element,
 * Pair a hit and a miss element, Square a fixed 3 x 3 cross or square, and Golay generated rotated
 * 3 x 3 pairs. Each executor checks source and destination, calls the engine, and reports through
 * Proc.Done; the trailing classes hold check thunks and list and element helpers.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Morphology
{
	/// <summary>
	/// A structure element: a Horz x Vert mask (non-zero cells belong to it) with an anchor.
	/// Create() builds its engine image (UC8, 1 on the element), which Handle gives.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvStructureElement
	{
		public CFvObject Header;
		/// <summary>
		/// SetAnchor keeps the anchor within 0..Horz-1 and 0..Vert-1.
		/// </summary>
		public int Horz, Vert, AnchorX, AnchorY;
		/// <summary>
		/// Unmanaged Horz * Vert bytes, row-major at index y * Horz + x; any non-zero byte belongs
		/// to the element.
		/// </summary>
		public byte* Mask;
		/// <summary>
		/// Engine image built by Create; it is zero until then and again after SetSize or Release,
		/// and operations refuse the element while it is zero.
		/// </summary>
		public IntPtr Handle;

		public static IntPtr GetHandle(CFvStructureElement* p) => p->Handle;
		/// <summary>
		/// Row stride of the engine image in bytes, or 0 before Create.
		/// </summary>
		public static int GetStep(CFvStructureElement* p) => p->Handle == IntPtr.Zero ? 0 : (int)api.fnFIE_img_get_step(new FHANDLE(p->Handle));
		/// <summary>
		/// An out-of-range anchor sets INVALID_PARAMETER on the header and keeps the old anchor; on
		/// a 3 x 3 element, (2, 2) is accepted and (3, 0) is refused.
		/// </summary>
		public static bool SetAnchor(CFvStructureElement* p, int x, int y)
		{
			if (x < 0 || y < 0 || x >= p->Horz || y >= p->Vert)
			{
				p->Header.ErrorCode = FVIL.ErrorCode.INVALID_PARAMETER;
				return false;
			}
			p->AnchorX = x; p->AnchorY = y;
			return true;
		}

		/// <summary>Sets the size: a cleared mask, the anchor at the centre, no engine image.</summary>
		internal static bool SetSize(CFvStructureElement* p, int horz, int vert)
		{
			if (horz < 1 || vert < 1) { p->Header.ErrorCode = FVIL.ErrorCode.INVALID_PARAMETER; return false; }
			// Release frees both the old mask and the engine image, so every resize needs a new
			// Create before the element can be used.
			Release((IntPtr)p);
			p->Mask = (byte*)Marshal.AllocHGlobal(horz * vert);
			for (int i = 0; i < horz * vert; i++) p->Mask[i] = 0;
			// Integer halves put the anchor at the centre: 5 x 4 gives anchor (2, 2).
			p->Horz = horz; p->Vert = vert; p->AnchorX = horz / 2; p->AnchorY = vert / 2;
			return true;
		}

		/// <summary>Builds the engine image of the mask; false for an empty element.</summary>
		internal static bool Create(CFvStructureElement* p)
		{
			if (p->Mask == null) { p->Header.ErrorCode = FVIL.ErrorCode.NOT_ALLOCATED; return false; }
			bool any = false;
			// Scans every cell; an element with no set cell is refused with INVALID_PARAMETER
			// before the old image is touched.
			for (int i = 0; i < p->Horz * p->Vert; i++) any |= p->Mask[i] != 0;
			if (!any) { p->Header.ErrorCode = FVIL.ErrorCode.INVALID_PARAMETER; return false; }
			// The previous engine image is freed before a new one replaces it.
			if (p->Handle != IntPtr.Zero) api.fnFIE_free_object(new FHANDLE(p->Handle));
			FHANDLE h = api.fnFIE_img_root_alloc((int)f_imgtype.F_IMG_UC8, 1, p->Horz, p->Vert);
			var row = new byte[p->Horz];
			for (int y = 0; y < p->Vert; y++)
			{
				// Rows are addressed through the image step, which may exceed Horz, so each row is
				// written separately.
				byte* dst = (byte*)api.fnFIE_img_get_ch_adrs(h, 0) + y * (long)api.fnFIE_img_get_step(h);
				// Writes 1 for any non-zero mask byte.
				for (int x = 0; x < p->Horz; x++) dst[x] = (byte)(p->Mask[y * p->Horz + x] != 0 ? 1 : 0);
			}
			p->Handle = h;
			return true;
		}

		/// <summary>The element's cells (row-major, 1 on the element), or null without a mask.</summary>
		internal static byte[] Cells(CFvStructureElement* p)
		{
			// Needs only the mask, not the engine image.
			if (p == null || p->Mask == null) return null;
			var cells = new byte[p->Horz * p->Vert];
			for (int i = 0; i < cells.Length; i++) cells[i] = (byte)(p->Mask[i] != 0 ? 1 : 0);
			return cells;
		}

		/// <summary>Frees the mask and the engine image.</summary>
		internal static void Release(IntPtr body)
		{
			var p = (CFvStructureElement*)body;
			// Also runs as the release hook and from SetSize, so it handles a record whose mask
			// and image are already gone.
			if (p->Mask != null) Marshal.FreeHGlobal((IntPtr)p->Mask);
			if (p->Handle != IntPtr.Zero) api.fnFIE_free_object(new FHANDLE(p->Handle));
			p->Mask = null; p->Handle = IntPtr.Zero; p->Horz = p->Vert = 0;
		}

		/// <summary>A new empty element (3 x 3, cleared) with its release hook registered.</summary>
		public static IntPtr New()
		{
			// Registration happens on every call to New, before the record is allocated.
			Record.Register<CFvStructureElement>(release: Release);
			IntPtr b = Record.New<CFvStructureElement>();
			// Defaults to a cleared 3 x 3 mask with anchor (1, 1); the mask must be filled and
			// passed to Create before use.
			SetSize((CFvStructureElement*)b, 3, 3);
			return b;
		}
	}

	/// <summary>Records of the operations with structure elements (up to two: hit and miss).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvMorphology
	{
		public CFvImageParser Parser;
		/// <summary>
		/// Create&lt;T&gt; sets Count; Pair passes Constrain to fnFIE_hit_or_miss.
		/// </summary>
		public int Count, Constrain;
		/// <summary>
		/// Pointers to CFvStructureElement records: Se uses Element0, and Pair uses Element0 as hit
		/// and Element1 as miss.
		/// </summary>
		public IntPtr Element0, Element1;
	}

	/// <summary>
	/// Each wrapper has the shared record as its only field, so its body can be cast to
	/// CFvMorphology.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvErosion { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvDilation { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvOpening { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvClosing { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvTopHat { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvBottomHat { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvHitOrMiss { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvThinning { public CFvMorphology Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvThickening { public CFvMorphology Base; }

	/// <summary>Records of the 3 x 3 operations: Mode (0 eight, 1 four neighbours) and repetitions.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvMorphology3x3 { public CFvImageParser Parser; public int Mode, FilterNum; }
	/// <summary>
	/// Cast to CFvMorphology3x3 by Square.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvErosion3x3 { public CFvMorphology3x3 Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvDilation3x3 { public CFvMorphology3x3 Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvOpening3x3 { public CFvMorphology3x3 Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvClosing3x3 { public CFvMorphology3x3 Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvTopHat3x3 { public CFvMorphology3x3 Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvBottomHat3x3 { public CFvMorphology3x3 Base; }

	/// <summary>Records of the Golay-element thinning and thickening: the pair and the repetitions (0: until stable).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvMorphologyPre { public CFvImageParser Parser; public int PairedSE, FilterNum; }
	/// <summary>
	/// Cast to CFvMorphologyPre by Golay.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvThinningPre { public CFvMorphologyPre Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvThickeningPre { public CFvMorphologyPre Base; }

	/// <summary>Executes and defaults of the morphology records.</summary>
	internal static unsafe class Morphologies
	{
		// Engine operation codes (braderio.api.fnFIE_morphology / fnFIE_hit_or_miss).
		const int ERODE = 0, DILATE = 1, OPEN = 2, CLOSE = 3, TOPHAT = 4, BOTHAT = 5, HMT = 0, THIN = 1, THICK = 2;

		/// <summary>
		/// Binds each record type to its executor, operation code and source check; hit-or-miss,
		/// thinning and thickening share Pair and differ only in the code.
		/// </summary>
		static Morphologies()
		{
			Record.Register<CFvErosion>(execute: b => Se(b, ERODE, Module1.CheckErosionSource));
			Record.Register<CFvDilation>(execute: b => Se(b, DILATE, Module1.CheckDilationSource));
			Record.Register<CFvOpening>(execute: b => Se(b, OPEN, Module1.CheckOpeningSource));
			Record.Register<CFvClosing>(execute: b => Se(b, CLOSE, Module1.CheckClosingSource));
			Record.Register<CFvTopHat>(execute: b => Se(b, TOPHAT, Module1.CheckTopHatSource));
			Record.Register<CFvBottomHat>(execute: b => Se(b, BOTHAT, Module1.CheckBottomHatSource));
			Record.Register<CFvHitOrMiss>(execute: b => Pair(b, HMT, Module1.CheckHitOrMissSource));
			Record.Register<CFvThinning>(execute: b => Pair(b, THIN, Module1.CheckThinningSource));
			Record.Register<CFvThickening>(execute: b => Pair(b, THICK, Module1.CheckThickeningSource));
			Record.Register<CFvErosion3x3>(execute: b => Square(b, ERODE, Module1.CheckErosion3x3Source));
			Record.Register<CFvDilation3x3>(execute: b => Square(b, DILATE, i => NativeMethods.Dilation3x3CheckValidity((IntPtr)i)));
			Record.Register<CFvOpening3x3>(execute: b => Square(b, OPEN, Module1.CheckOpening3x3Source));
			Record.Register<CFvClosing3x3>(execute: b => Square(b, CLOSE, i => NativeMethods.Closing3x3CheckValidity((IntPtr)i)));
			Record.Register<CFvTopHat3x3>(execute: b => Square(b, TOPHAT, Module1.CheckTopHat3x3Source));
			Record.Register<CFvBottomHat3x3>(execute: b => Square(b, BOTHAT, i => NativeMethods.BottomHat3x3CheckValidity((IntPtr)i)));
			Record.Register<CFvThinningPre>(execute: b => Golay(b, THIN, Module1.CheckThinningPreSource));
			Record.Register<CFvThickeningPre>(execute: b => Golay(b, THICK, Module1.CheckThickeningPreSource));
		}

		/// <summary>
		/// Per-operation source check that Images applies to the source.
		/// </summary>
		internal delegate int ImageCheck(Data.CFvImage* image);

		/// <summary>Sources and destinations: UC8, US16, S16 or BIN images (grey levels; binary images are 0 and non-zero).</summary>
		internal static int Check(Data.CFvImage* src)
		{
			// Accepts only the BIN, UC8, US16 and S16 types; a null image gives HAVE_NOT_IMAGE.
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			switch ((f_imgtype)Proc.Type(src))
			{
				case f_imgtype.F_IMG_BIN: case f_imgtype.F_IMG_UC8: case f_imgtype.F_IMG_US16: case f_imgtype.F_IMG_S16:
					return 0;
			}
			return FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		static int Images(CFvImageParser* p, ImageCheck check, out FHANDLE s, out FHANDLE d)
		{
			s = d = default(FHANDLE);
			// The source goes through the operation's own check and the destination through Check.
			int st = Proc.Check(p, 1, 1, i => check((Data.CFvImage*)i), o => Check((Data.CFvImage*)o));
			if (st != 0) return st;
			// Engine handles are read only after the checks pass; on failure both stay default.
			s = Proc.Fie(Proc.Src(p, 0)); d = Proc.Fie(Proc.Dst(p, 0));
			return 0;
		}

		/// <summary>The cells of an element record, or an error when it is missing or not created.</summary>
		static int Element(IntPtr body, out CFvStructureElement* e)
		{
			e = (CFvStructureElement*)body;
			// A zero record pointer, or an element lacking its engine image or mask, gives
			// INVALID_ELEMENT, so Create must have succeeded.
			if (body == IntPtr.Zero) return ErrorCode.INVALID_ELEMENT;
			if (e->Handle == IntPtr.Zero || e->Mask == null) return ErrorCode.INVALID_ELEMENT;
			return 0;
		}

		static int Se(IntPtr b, int op, ImageCheck check)
		{
			var r = (CFvMorphology*)b;
			int st = Images(&r->Parser, check, out FHANDLE s, out FHANDLE d);
			CFvStructureElement* e = null;
			if (st == 0) st = Element(r->Element0, out e);
			if (st != 0) return Proc.Done(&r->Parser, st);
			// Cells turns the mask into 0/1 bytes, and the final argument requests one pass.
			return Proc.Done(&r->Parser, Proc.Map(api.fnFIE_morphology(s, d, op, CFvStructureElement.Cells(e), e->Horz, e->Vert, e->AnchorX, e->AnchorY, 1)));
		}

		static int Pair(IntPtr b, int op, ImageCheck check)
		{
			var r = (CFvMorphology*)b;
			int st = Images(&r->Parser, check, out FHANDLE s, out FHANDLE d);
			CFvStructureElement* hit = null, miss = null;
			if (st == 0) st = Element(r->Element0, out hit);
			if (st == 0) st = Element(r->Element1, out miss);
			// Hit and miss must share size and anchor, because only the hit's dimensions and
			// anchor go to the engine.
			if (st == 0 && (hit->Horz != miss->Horz || hit->Vert != miss->Vert || hit->AnchorX != miss->AnchorX || hit->AnchorY != miss->AnchorY))
				st = ErrorCode.INVALID_ELEMENT;
			if (st != 0) return Proc.Done(&r->Parser, st);
			return Proc.Done(&r->Parser, Proc.Map(api.fnFIE_hit_or_miss(s, d, op, new[] { CFvStructureElement.Cells(hit) }, new[] { CFvStructureElement.Cells(miss) },
				hit->Horz, hit->Vert, hit->AnchorX, hit->AnchorY, r->Constrain, 1)));
		}

		static int Square(IntPtr b, int op, ImageCheck check)
		{
			var r = (CFvMorphology3x3*)b;
			int st = Images(&r->Parser, check, out FHANDLE s, out FHANDLE d);
			if (st != 0) return Proc.Done(&r->Parser, st);
			// Mode 1 uses the four-neighbour cross and any other value the full 3 x 3 square; the
			// anchor is the centre (1, 1).
			byte[] cells = r->Mode == 1 ? new byte[] { 0, 1, 0, 1, 1, 1, 0, 1, 0 } : new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
			// FilterNum is passed to the engine as the repetition count.
			return Proc.Done(&r->Parser, Proc.Map(api.fnFIE_morphology(s, d, op, cells, 3, 3, 1, 1, r->FilterNum)));
		}

		static int Golay(IntPtr b, int op, ImageCheck check)
		{
			var r = (CFvMorphologyPre*)b;
			int st = Images(&r->Parser, check, out FHANDLE s, out FHANDLE d);
			if (st != 0) return Proc.Done(&r->Parser, st);
			// The masks are generated from PairedSE instead of being read from element records.
			GolayPairs(r->PairedSE, out byte[][] hits, out byte[][] misses);
			// Constrain is fixed at 0 here, and FilterNum goes as the repetition count, where 0
			// means until stable per the record's summary.
			return Proc.Done(&r->Parser, Proc.Map(api.fnFIE_hit_or_miss(s, d, op, hits, misses, 3, 3, 1, 1, 0, r->FilterNum)));
		}

		/// <summary>
		/// The rotations of a Golay element (L, E or I; 4: by 90 degrees, 8: by 45 degrees) as
		/// hit and miss cells of 3 x 3 masks.
		/// </summary>
		internal static void GolayPairs(int pairedSE, out byte[][] hits, out byte[][] misses)
		{
			// Cells of the 3 x 3 ring clockwise from the top-left, and the centre (4).
			int[] ring = { 0, 1, 2, 5, 8, 7, 6, 3 };
			// Even PairedSE values rotate by 90 degrees and odd ones by 45: 0 and 1 give L, 2 and
			// 3 give E, and 4 and above give I.
			int kind = pairedSE / 2;
			bool eight = pairedSE % 2 == 1;
			int[] hit, miss;
			switch (kind)
			{
				case 0: hit = new[] { 4, 6, 7, 8 }; miss = new[] { 0, 1, 2 }; break;       // L: an edge pixel
				case 1: hit = new[] { 4, 7 }; miss = new[] { 0, 1, 2, 3, 5 }; break;       // E: an end point
				default: hit = new[] { 4 }; miss = new[] { 0, 1, 2, 3, 5, 6, 7, 8 }; break; // I: an isolated point
			}
			int n = kind == 2 ? 1 : eight ? 8 : 4, step = eight ? 1 : 2;
			hits = new byte[n][]; misses = new byte[n][];
			for (int k = 0; k < n; k++)
			{
				hits[k] = new byte[9]; misses[k] = new byte[9];
				// Each cell of the base pattern is moved k * step places round the ring.
				foreach (int c in hit) hits[k][Rotate(c, k * step, ring)] = 1;
				foreach (int c in miss) misses[k][Rotate(c, k * step, ring)] = 1;
			}
		}

		static int Rotate(int cell, int steps, int[] ring)
		{
			// The centre stays fixed under rotation.
			if (cell == 4) return 4;
			int i = Array.IndexOf(ring, cell);
			// Example: cell 7 (bottom middle) sits at ring index 5; two steps give ring[7] = 3,
			// the left middle, which is a 90-degree clockwise turn.
			return ring[(i + steps) % 8];
		}

		/// <summary>Allocates a record with its defaults (elements per kind, one repetition).</summary>
		internal static IntPtr Create<T>() where T : unmanaged
		{
			IntPtr b = Record.New<T>();
			// Two-element records default Count to 2; 3x3 records, matched by their type-name
			// suffix, get one repetition; Golay records get FilterNum 0; the remaining element
			// records get Count 1.
			if (typeof(T) == typeof(CFvHitOrMiss) || typeof(T) == typeof(CFvThinning) || typeof(T) == typeof(CFvThickening))
				((CFvMorphology*)b)->Count = 2;
			else if (typeof(T).Name.EndsWith("3x3")) ((CFvMorphology3x3*)b)->FilterNum = 1;
			else if (typeof(T) == typeof(CFvThinningPre) || typeof(T) == typeof(CFvThickeningPre)) ((CFvMorphologyPre*)b)->FilterNum = 0;
			else ((CFvMorphology*)b)->Count = 1;
			return b;
		}
	}

	/// <summary>Error codes of the morphology (the DRAVELIN.Morphology ones).</summary>
	internal abstract class ErrorCode
	{
		internal const int INVALID_ELEMENT = DRAVELIN.Morphology.ErrorCode.INVALID_ELEMENT;
	}
}

/// <summary>Thunks of the morphology records.</summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// Each per-operation check in this class forwards to the same type check.
	/// </summary>
	internal static int CheckErosionSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckDilationSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckOpeningSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckClosingSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckTopHatSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckBottomHatSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckHitOrMissSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckThinningSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckThickeningSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckErosion3x3Source(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckOpening3x3Source(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckTopHat3x3Source(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckThinningPreSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
	internal static int CheckThickeningPreSource(FVCL.Data.CFvImage* src) => FVCL.Morphology.Morphologies.Check(src);
}

internal static unsafe partial class NativeMethods
{
	/// <summary>
	/// Same forwarding as the Module1 thunks, but taking a raw pointer.
	/// </summary>
	internal static int Dilation3x3CheckValidity(IntPtr src) => FVCL.Morphology.Morphologies.Check((FVCL.Data.CFvImage*)src);
	internal static int Closing3x3CheckValidity(IntPtr src) => FVCL.Morphology.Morphologies.Check((FVCL.Data.CFvImage*)src);
	internal static int BottomHat3x3CheckValidity(IntPtr src) => FVCL.Morphology.Morphologies.Check((FVCL.Data.CFvImage*)src);

	/// <summary>Number of structure elements of a morphology record.</summary>
	internal static int GetStructureElementCount(IntPtr body) => ((FVCL.Morphology.CFvMorphology*)body)->Count;

	/// <summary>Sets element index of a morphology record (the element's record, or zero).</summary>
	internal static void SetStructureElement(IntPtr body, int index, IntPtr element)
	{
		// Indexes other than 0 and 1 change nothing.
		var p = (FVCL.Morphology.CFvMorphology*)body;
		if (index == 0) p->Element0 = element;
		else if (index == 1) p->Element1 = element;
	}

	/// <summary>Cuts a list to count items or pads it with value.</summary>
	internal static void ResizeList<T>(System.Collections.Generic.List<T> list, int count, T value)
	{
		// Cuts from the end, then pads with copies of value; a count of 0 empties the list.
		if (count < list.Count) list.RemoveRange(count, list.Count - count);
		while (list.Count < count) list.Add(value);
	}

	/// <summary>True when both lists have equal items in the same order.</summary>
	internal static bool ListEquals<T>(System.Collections.Generic.List<T> a, System.Collections.Generic.List<T> b)
	{
		// Different lengths fail at once; items are compared with object.Equals, so two nulls
		// count as equal.
		if (a.Count != b.Count) return false;
		for (int i = 0; i < a.Count; i++) if (!Equals(a[i], b[i])) return false;
		return true;
	}

	/// <summary>Copies a structure element into an image as a UC8 mask of its size (1 on the element).</summary>
	internal static void CopyStructureElement(IntPtr element, IntPtr image)
	{
		var e = (FVCL.Morphology.CFvStructureElement*)element;
		var img = (FVCL.Data.CFvImage*)image;
		byte[] cells = FVCL.Morphology.CFvStructureElement.Cells(e);
		// An element without a mask raises NOT_CREATED; an engine image is not required.
		if (cells == null) throw new FVIL.CFviException(FVIL.ErrorCode.NOT_CREATED, "FVIL::Morphology::Function::Copy");
		// The image is resized to one UC8 channel of the element's size; a failed resize is raised
		// with the image's error code.
		if (!NativeMethods.SetSize(img, e->Horz, e->Vert, (uint)FVIL.ImageType.UC8, 1, 0))
			throw new FVIL.CFviException(NativeMethods.GetErrorCode((FVCL.CFvObject*)image), "FVIL::Morphology::Function::Copy");
		FHANDLE h = FVCL.Proc.Fie(img);
		for (int y = 0; y < e->Vert; y++)
		{
			// Each row is reached through the image step, as in Create.
			byte* row = (byte*)api.fnFIE_img_get_ch_adrs(h, 0) + y * (long)api.fnFIE_img_get_step(h);
			for (int x = 0; x < e->Horz; x++) row[x] = cells[y * e->Horz + x];
		}
	}
}
