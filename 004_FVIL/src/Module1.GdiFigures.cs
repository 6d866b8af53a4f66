/*
 * Helpers for the GDI figure code. One group copies a sequence of points or detection results into
 * an indexed point or polyline container. Another casts named entries of a SerializationInfo to
 * one fixed type each. A third reads coordinates and angles out of native point, line and angle
 * objects. The rest compare sequences, resize an int list, shift bits, and update the count and
 * buffer fields at byte offsets 16, 20, 24 and 32 of a native array header, which DecrementCount
 * and Reallocate share. The Copy methods test the runtime element type of an untyped source and
 * report through their bool whether it matched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using braderio;
using FVCL;
using FVCL.Data;
using FVIL;
using FVIL.Barcode;
using FVIL.Blob;
using FVIL.Conversion;
using FVIL.Data;
using FVIL.Data.Pattern;
using FVIL.DM;
using FVIL.Edge;
using FVIL.FPM;
using FVIL.FPM2;
using FVIL.GDI;
using FVIL.GS2;
using FVIL.GSearch;
using FVIL.QR;

internal partial class Module1
{
	/// <summary>
	/// Writes each PointF of src into dst at indexes 0, 1, 2 and so on, in enumeration order. For
	/// three points it sets dst[0], dst[1] and dst[2] and returns true. It never clears or resizes
	/// dst and writes no index past the last item.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyPointFToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<PointF> enumerable)
		{
			// Running write index into dst. It equals the number of items copied so far.
			int num = 0;
			foreach (PointF item in enumerable)
			{
				// Each element is turned into a new CFviPoint through CopyFrom before it is
				// stored, so dst receives CFviPoint values rather than the source elements.
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		// Reached when src is null or does not enumerate the expected element type. dst is left
		// untouched in that case.
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyBarcodeDataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviBarcodeData> enumerable)
		{
			int num = 0;
			foreach (CFviBarcodeData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same index-by-index copy as CopyPointFToGdiPoints, but it matches only sequences of
	/// CFviEdgeData. A List&lt;CFviBlobData&gt; passed here returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyEdgeDataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviEdgeData> enumerable)
		{
			int num = 0;
			foreach (CFviEdgeData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyBlobDataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviBlobData> enumerable)
		{
			int num = 0;
			foreach (CFviBlobData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyQrDataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviQRData> enumerable)
		{
			int num = 0;
			foreach (CFviQRData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyDmDataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviDMData> enumerable)
		{
			int num = 0;
			foreach (CFviDMData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyFpmDataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviFPMData> enumerable)
		{
			int num = 0;
			foreach (CFviFPMData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyFpm2DataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviFPM2Data> enumerable)
		{
			int num = 0;
			foreach (CFviFPM2Data item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyGSearchDataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviGSearchData> enumerable)
		{
			int num = 0;
			foreach (CFviGSearchData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The last converter of this set. Each one matches a single element type, so a source accepted
	/// by one of them returns false from the others unless its type implements more than one of
	/// these IEnumerable&lt;T&gt; interfaces.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyGs2DataToGdiPoints(object src, CFviGdiPoints dst)
	{
		if (src is IEnumerable<CFviGS2Data> enumerable)
		{
			int num = 0;
			foreach (CFviGS2Data item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds a point from the two doubles at offsets 24 and 28 of the native point, taken as x and
	/// y. GdiPolylineToFviPoint and GdiToFviPoint hold the same layout and must change with it.
	/// </summary>
	internal unsafe static CFviPoint GdiPointsToFviPoint(CFvPoint* src)
	{
		CFviPoint result = default(CFviPoint);
		ref CFviPoint reference = ref result;
		// x is the double at byte offset 16 of the native point and y the double right after it at
		// 24.
		double x = *(double*)((byte*)src + 16);
		double y = *(double*)((byte*)src + 24);
		reference = new CFviPoint(x, y);
		return result;
	}

	/// <summary>
	/// Unlike the other polyline copies, elements already are CFviPoint and are stored as they are,
	/// without a CopyFrom step.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyFviPointToGdiPolyline(object src, CFviGdiPolyline dst)
	{
		if (src is IEnumerable<CFviPoint> enumerable)
		{
			int num = 0;
			foreach (CFviPoint item in enumerable)
			{
				dst[num] = item;
				num++;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Polyline counterpart of the point copies. DPNT_T elements go through CopyFrom into dst
	/// starting at index 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyDPntToGdiPolyline(object src, CFviGdiPolyline dst)
	{
		if (src is IEnumerable<DPNT_T> enumerable)
		{
			int num = 0;
			foreach (DPNT_T item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accepts only IEnumerable&lt;PNT_T&gt;. An IEnumerable&lt;DPNT_T&gt; is handled by
	/// CopyDPntToGdiPolyline instead.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyPntToGdiPolyline(object src, CFviGdiPolyline dst)
	{
		if (src is IEnumerable<PNT_T> enumerable)
		{
			int num = 0;
			foreach (PNT_T item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyPointToGdiPolyline(object src, CFviGdiPolyline dst)
	{
		if (src is IEnumerable<Point> enumerable)
		{
			int num = 0;
			foreach (Point item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyPointFToGdiPolyline(object src, CFviGdiPolyline dst)
	{
		if (src is IEnumerable<PointF> enumerable)
		{
			int num = 0;
			foreach (PointF item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyEdgeDataToGdiPolyline(object src, CFviGdiPolyline dst)
	{
		if (src is IEnumerable<CFviEdgeData> enumerable)
		{
			int num = 0;
			foreach (CFviEdgeData item in enumerable)
			{
				dst[num] = new CFviPoint().CopyFrom(item);
				num++;
			}
			return true;
		}
		return false;
	}

	internal unsafe static CFviPoint GdiPolylineToFviPoint(CFvPoint* src)
	{
		CFviPoint result = default(CFviPoint);
		ref CFviPoint reference = ref result;
		// Reads the same two doubles, at 16 and 24, as GdiPointsToFviPoint and GdiToFviPoint. A
		// layout change has to be made in all three.
		double x = *(double*)((byte*)src + 16);
		double y = *(double*)((byte*)src + 24);
		reference = new CFviPoint(x, y);
		return result;
	}

	/// <summary>
	/// Returns the entry stored under name, cast to TextAlign. The GetX methods below all follow
	/// this pattern for their own type. SerializationInfo.GetValue throws SerializationException
	/// when name is absent.
	/// </summary>
	internal static TextAlign GetTextAlign(SerializationInfo info, string name, TextAlign src)
	{
		return (TextAlign)info.GetValue(name, typeof(TextAlign));
	}

	internal static CFviGdiFont GetGdiFont(SerializationInfo info, string name, CFviGdiFont src)
	{
		return (CFviGdiFont)info.GetValue(name, typeof(CFviGdiFont));
	}

	internal static BrushStyle GetBrushStyle(SerializationInfo info, string name, BrushStyle src)
	{
		return (BrushStyle)info.GetValue(name, typeof(BrushStyle));
	}

	internal static HatchStyle GetHatchStyle(SerializationInfo info, string name, HatchStyle src)
	{
		return (HatchStyle)info.GetValue(name, typeof(HatchStyle));
	}

	/// <summary>
	/// The boxed value returned for typeof(int) is unboxed by the cast.
	/// </summary>
	internal static int GetGdiInt32(SerializationInfo info, string name, int src)
	{
		return (int)info.GetValue(name, typeof(int));
	}

	internal static FontWeight GetFontWeight(SerializationInfo info, string name, FontWeight src)
	{
		return (FontWeight)info.GetValue(name, typeof(FontWeight));
	}

	internal static Charset GetCharset(SerializationInfo info, string name, Charset src)
	{
		return (Charset)info.GetValue(name, typeof(Charset));
	}

	internal static OutPrecision GetOutPrecision(SerializationInfo info, string name, OutPrecision src)
	{
		return (OutPrecision)info.GetValue(name, typeof(OutPrecision));
	}

	internal static ClipPrecision GetClipPrecision(SerializationInfo info, string name, ClipPrecision src)
	{
		return (ClipPrecision)info.GetValue(name, typeof(ClipPrecision));
	}

	internal static FontQuality GetFontQuality(SerializationInfo info, string name, FontQuality src)
	{
		return (FontQuality)info.GetValue(name, typeof(FontQuality));
	}

	internal static FontPitch GetFontPitch(SerializationInfo info, string name, FontPitch src)
	{
		return (FontPitch)info.GetValue(name, typeof(FontPitch));
	}

	internal static PenStyle GetPenStyle(SerializationInfo info, string name, PenStyle src)
	{
		return (PenStyle)info.GetValue(name, typeof(PenStyle));
	}

	internal static uint GetUInt32(SerializationInfo info, string name, uint src)
	{
		return (uint)info.GetValue(name, typeof(uint));
	}

	internal static CFviGdiLineSegment GetGdiLineSegment(SerializationInfo info, string name, CFviGdiLineSegment src)
	{
		return (CFviGdiLineSegment)info.GetValue(name, typeof(CFviGdiLineSegment));
	}

	/// <summary>
	/// The stored list object is returned itself. It is not rebuilt element by element here.
	/// </summary>
	internal static List<CFviGdiLineSegment> GetGdiLineSegmentList(SerializationInfo info, string name, List<CFviGdiLineSegment> src)
	{
		return (List<CFviGdiLineSegment>)info.GetValue(name, typeof(List<CFviGdiLineSegment>));
	}

	internal static List<CFviGdiPolyline> GetGdiPolylineList(SerializationInfo info, string name, List<CFviGdiPolyline> src)
	{
		return (List<CFviGdiPolyline>)info.GetValue(name, typeof(List<CFviGdiPolyline>));
	}

	internal static CFviGdiString GetGdiString(SerializationInfo info, string name, CFviGdiString src)
	{
		return (CFviGdiString)info.GetValue(name, typeof(CFviGdiString));
	}

	/// <summary>
	/// Stores src shifted by shift into *dst. A positive shift moves bits right and a negative one
	/// moves them left. For src 8, shift 2 gives 2 and shift -2 gives 32.
	/// </summary>
	internal unsafe static void ShiftBits(long* dst, long src, int shift)
	{
		// The right shift on long is arithmetic, so -8 with shift 1 gives -4. C# masks a long
		// shift count to its low six bits, so a shift of 64 leaves src unchanged.
		if (shift > 0)
		{
			*dst = src >> shift;
		}
		else if (shift < 0)
		{
			*dst = src << -shift;
		}
		else
		{
			*dst = src;
		}
	}

	internal static MaskBit GetMaskBit(SerializationInfo info, string name, MaskBit src)
	{
		return (MaskBit)info.GetValue(name, typeof(MaskBit));
	}

	internal static MaskCursorMode GetMaskCursorMode(SerializationInfo info, string name, MaskCursorMode src)
	{
		return (MaskCursorMode)info.GetValue(name, typeof(MaskCursorMode));
	}

	internal static CFviGdiRectangle GetGdiRectangle(SerializationInfo info, string name, CFviGdiRectangle src)
	{
		return (CFviGdiRectangle)info.GetValue(name, typeof(CFviGdiRectangle));
	}

	internal static CFviGdiPoint GetGdiPoint(SerializationInfo info, string name, CFviGdiPoint src)
	{
		return (CFviGdiPoint)info.GetValue(name, typeof(CFviGdiPoint));
	}

	internal static CenterMarkPosition GetCenterMarkPosition(SerializationInfo info, string name, CenterMarkPosition src)
	{
		return (CenterMarkPosition)info.GetValue(name, typeof(CenterMarkPosition));
	}

	internal static CFviGdiImage GetGdiImage(SerializationInfo info, string name, CFviGdiImage src)
	{
		return (CFviGdiImage)info.GetValue(name, typeof(CFviGdiImage));
	}

	/// <summary>
	/// The angle value comes from the native call GetDegrees, not from a direct memory read.
	/// </summary>
	internal unsafe static CFviAngle GdiToFviAngle(CFvAngle* src)
	{
		CFviAngle result = default(CFviAngle);
		ref CFviAngle reference = ref result;
		// The value passed to the CFviAngle constructor is whatever GetDegrees returns for this
		// native object.
		double angle = GetDegrees(src);
		reference = new CFviAngle(angle);
		return result;
	}

	internal unsafe static CFviPoint GdiToFviPoint(CFvPoint* src)
	{
		CFviPoint result = default(CFviPoint);
		ref CFviPoint reference = ref result;
		// Third copy of the x-at-16, y-at-24 read, used for single GDI points.
		double x = *(double*)((byte*)src + 16);
		double y = *(double*)((byte*)src + 24);
		reference = new CFviPoint(x, y);
		return result;
	}

	/// <summary>
	/// The three doubles at offsets 20, 28 and 40 are passed to the line constructor in that order.
	/// </summary>
	internal unsafe static CFviLine GdiToFviLine(CFvLine* src)
	{
		CFviLine result = default(CFviLine);
		ref CFviLine reference = ref result;
		// The three line values sit back to back, 8 bytes apart, at offsets 16, 24 and 32.
		double first = *(double*)((byte*)src + 16);
		double second = *(double*)((byte*)src + 24);
		double third = *(double*)((byte*)src + 32);
		reference = new CFviLine(first, second, third);
		return result;
	}

	internal static CFviMatrix GetMatrix(SerializationInfo info, string name, CFviMatrix src)
	{
		return (CFviMatrix)info.GetValue(name, typeof(CFviMatrix));
	}

	/// <summary>
	/// Makes target hold exactly size items, trimming from the end or appending copies of value.
	/// With 5 items, size 3 removes the last 2. Size 7 appends 2 copies of value. Size 5 changes
	/// nothing.
	/// </summary>
	internal static void ResizeList(List<int> target, int size, int value)
	{
		if (size < 0)
		{
			// A negative size is rejected before the list is touched.
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::_list_tool<int>::resize");
		}
		int count = target.Count;
		if (size < count)
		{
			target.RemoveRange(size, count - size);
			return;
		}
		if (size > count)
		{
			// size is greater than count and both are non-negative here, so the subtraction stays
			// in range.
			int num = checked(size - count);
			if (0 < num)
			{
				int num2 = num;
				do
				{
					target.Add(value);
					num2 += -1;
				}
				while (num2 > 0);
			}
		}
	}

	/// <summary>
	/// Copies both sequences into lists, so each is enumerated once, then compares lengths and then
	/// elements position by position. The result is false at the first difference and true for two
	/// empty sequences.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ItemsEqual(IEnumerable<int> _ope1, IEnumerable<int> _ope2)
	{
		List<int> list = new List<int>(_ope1);
		List<int> list2 = new List<int>(_ope2);
		// Sequences of different length are unequal, so [1,2] against [1,2,3] is false.
		if (list.Count != list2.Count)
		{
			return false;
		}
		int num = 0;
		while (num < list.Count)
		{
			if (!object.ReferenceEquals(list[num], list2[num]))
			{
				if (object.ReferenceEquals(list[num], null))
				{
					return false;
				}
				if (object.ReferenceEquals(list2[num], null))
				{
					return false;
				}
				// The value comparison decides the result. [1,2,3] against [1,5,3] is false at
				// index 1.
				if (list[num] != list2[num])
				{
					return false;
				}
			}
			num++;
		}
		return true;
	}

	internal static FVIL.Filter.BorderMode GetBorderMode(SerializationInfo info, string name, FVIL.Filter.BorderMode src)
	{
		return (FVIL.Filter.BorderMode)info.GetValue(name, typeof(FVIL.Filter.BorderMode));
	}

	internal static ushort GetUInt16(SerializationInfo info, string name, ushort src)
	{
		return (ushort)info.GetValue(name, typeof(ushort));
	}

	/// <summary>
	/// The arrays are passed on as sequences. A null array makes the List constructor in the
	/// overload below throw ArgumentNullException.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ItemsEqual(double[] _ope1, double[] _ope2)
	{
		return ItemsEqual((IEnumerable<double>)_ope1, (IEnumerable<double>)_ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ItemsEqual(IEnumerable<double> _ope1, IEnumerable<double> _ope2)
	{
		List<double> list = new List<double>(_ope1);
		List<double> list2 = new List<double>(_ope2);
		if (list.Count != list2.Count)
		{
			return false;
		}
		int num = 0;
		while (num < list.Count)
		{
			if (!object.ReferenceEquals(list[num], list2[num]))
			{
				if (object.ReferenceEquals(list[num], null))
				{
					return false;
				}
				if (object.ReferenceEquals(list2[num], null))
				{
					return false;
				}
				// Uses the double != operator. A NaN at the same position in both sequences counts
				// as a difference, while 0.0 and -0.0 count as equal.
				if (list[num] != list2[num])
				{
					return false;
				}
			}
			num++;
		}
		return true;
	}

	internal static double[] GetDoubleArray(SerializationInfo info, string name, double[] src)
	{
		return (double[])info.GetValue(name, typeof(double[]));
	}

	internal static CFviGConvParam GetGConvParam(SerializationInfo info, string name, CFviGConvParam src)
	{
		return (CFviGConvParam)info.GetValue(name, typeof(CFviGConvParam));
	}

	/// <summary>
	/// Returns false when the word at offset 32 is zero or the count at offset 16 is already zero,
	/// so the count never wraps below zero; otherwise it takes one off that count and returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DecrementCount(CFvRGBQUAD_ARRAY* state)
	{
		if (*(void**)((byte*)state + 32) == null)
		{
			return false;
		}
		// The count is read as unsigned, so only a stored 0 stops the decrement. A stored -1 reads
		// as 4294967295 and becomes -2.
		uint num = (uint)(*(int*)((byte*)state + 16));
		if (num == 0)
		{
			return false;
		}
		*(int*)((byte*)state + 16) = (int)num - 1;
		return true;
	}

	/// <summary>
	/// Frees any buffer held at offset 32, then requests a new one sized by the count at offset 24
	/// in 4-byte elements. On success it copies that count to offset 20. A count of 10 asks Calloc
	/// for 10 elements of 4 bytes and then stores 10 at offset 20.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Reallocate(CFvRGBQUAD_ARRAY* state)
	{
		// The old buffer is released before the new request, so its contents are not carried over.
		if (*(void**)((byte*)state + 32) != null)
		{
			Release(state);
		}
		// A count of zero at offset 24 skips the request, leaves offset 32 as Release left it, and
		// still reports success.
		uint num = (uint)(*(int*)((byte*)state + 24));
		if (num != 0)
		{
			void* buffer = Calloc(num, 4u);
			*(void**)((byte*)state + 32) = buffer;
			// On a failed request the null pointer is already stored and offset 20 keeps its old
			// value.
			if (buffer == null)
			{
				return false;
			}
		}
		*(int*)((byte*)state + 20) = *(int*)((byte*)state + 24);
		return true;
	}

	/// <summary>
	/// Every call returns 30.
	/// </summary>
	internal unsafe static int GetTypeId(du* data)
	{
		return 30;
	}
}
