/*
 * Converts between managed wrapper objects and native records through raw pointer reads at fixed
 * byte offsets, and restores managed values through SerializationInfo and XmlSerializer. The
 * figure, paint, blob and search helpers read doubles from native point, circle, ellipse, line,
 * segment and rectangle records, and pass each embedded angle record to GetDegrees to build a
 * CFviAngle. The Body accessors cast a wrapper's Body handle straight to a typed native pointer,
 * with no check of what lies behind it. Each Copy helper chooses between returning null, cloning
 * and copying into an existing destination. A small buffer record is handled by Reallocate,
 * Release and DecrementCount, which share the pointer at offset 32 and the ints at 16, 20 and 24.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;

internal partial class Module1
{
	
	/// <summary>
	/// Copies only the array pointer and the index at offsets 24 and 24. Every other byte of self stays as it was, and
	/// self is returned so assignments can chain.
	/// </summary>
	internal static unsafe FVCL.od* Assign(FVCL.od* self, FVCL.od* ope)
	{
		*(void**)((byte*)self + 16) = *(void**)((byte*)ope + 16);
		*(int*)((byte*)self + 24) = *(int*)((byte*)ope + 24);
		// The pointer-sized slot at offset 16 is copied as an address, so self and ope then point
		// at the same memory, and nothing behind that address is duplicated.
		return self;
		
	}
	
	/// <summary>
	/// Same two-field copy as the od Assign, for og.
	/// </summary>
	internal static unsafe FVCL.og* Assign(FVCL.og* self, FVCL.og* ope)
	{
		*(void**)((byte*)self + 16) = *(void**)((byte*)ope + 16);
		*(int*)((byte*)self + 24) = *(int*)((byte*)ope + 24);
		// As in the od overload, both records share the address at 16 after the copy, and the int
		// at 24 is copied as a plain value.
		return self;
		
	}
	
	/// <summary>
	/// Same two-field copy as the od Assign, for oj.
	/// </summary>
	internal static unsafe FVCL.oj* Assign(FVCL.oj* self, FVCL.oj* ope)
	{
		*(void**)((byte*)self + 16) = *(void**)((byte*)ope + 16);
		*(int*)((byte*)self + 24) = *(int*)((byte*)ope + 24);
		// After this copy the two oj records hold the same address at 16 and the same int at 24.
		return self;
		
	}
	
	internal static FVIL.Data.CFviRectangle GetRectangle(System.Runtime.Serialization.SerializationInfo info, string name)
	{
		// GetValue throws SerializationException if info has no entry called name, and the cast
		// throws InvalidCastException if the stored object is of another type.
		return (FVIL.Data.CFviRectangle)info.GetValue(name, typeof(FVIL.Data.CFviRectangle));
	}

	internal static FVIL.Measure.Direction GetMeasureDirection(System.Runtime.Serialization.SerializationInfo info, string name)
	{
		// The stored entry must hold exactly a Direction for this cast to succeed.
		return (FVIL.Measure.Direction)info.GetValue(name, typeof(FVIL.Measure.Direction));
	}

	internal static FVIL.Statistics[] GetStatisticsArray(System.Runtime.Serialization.SerializationInfo info, string name)
	{
		// If the entry was stored as null, the result is null and callers must allow for that.
		return (FVIL.Statistics[])info.GetValue(name, typeof(FVIL.Statistics[]));
	}

	internal static FVIL.Data.CFviRectangle DeserializeRectangle(XmlReader reader)
	{
		// A new XmlSerializer is built on every call, and Deserialize throws
		// InvalidOperationException if the reader is not on an element this type's serializer can
		// read.
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(FVIL.Data.CFviRectangle));
		object obj = xmlSerializer.Deserialize(reader);
		return (FVIL.Data.CFviRectangle)obj;
	}

	internal static FVIL.Measure.Direction DeserializeMeasureDirection(XmlReader reader)
	{
		// The same per-call serializer pattern as DeserializeRectangle, here for a Direction
		// element.
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(FVIL.Measure.Direction));
		return (FVIL.Measure.Direction)xmlSerializer.Deserialize(reader);
	}

	internal static FVIL.Statistics DeserializeStatistics(XmlReader reader)
	{
		// The reader moves past the consumed element, so repeated calls read successive Statistics
		// elements from one stream.
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(FVIL.Statistics));
		return (FVIL.Statistics)xmlSerializer.Deserialize(reader);
	}

	internal static FVIL.Statistics GetStatistics(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Statistics src)
	{
		// The src argument is never read, so the result depends only on info and name, and this
		// holds for every getter below that takes src.
		return (FVIL.Statistics)info.GetValue(name, typeof(FVIL.Statistics));
	}
	
	internal static FVIL.Statistics CopyStatistics(FVIL.Statistics src, FVIL.Statistics dst)
	{
		// A null source gives null whatever dst is, and dst is then left untouched.
		if (src == null)
		{
			return null;
		}
		if (dst == null)
		{
			// When there is no destination, a new object comes from ICloneable.Clone, so src must
			// implement ICloneable or the cast throws InvalidCastException.
			return (FVIL.Statistics)((System.ICloneable)src).Clone();
		}
		// When a destination exists, src is copied into it through IFviCopyable.CopyFrom, and
		// whatever CopyFrom returns is cast back to Statistics and handed to the caller.
		return (FVIL.Statistics)((FVIL.IFviCopyable)dst).CopyFrom(src);
	}

	internal static unsafe FVIL.Data.CFviCircle FigureToFviCircle(FVCL.Data.CFvCircle* src)
	{
		FVIL.Data.CFviCircle result;
		// Starting from default leaves any member that is not set below at its zero value.
		result = default(FVIL.Data.CFviCircle);
		// The centre is the pair of doubles at offsets 32 and 40 and the radius is the double at
		// 48, and nothing before offset 32 is read.
		result.X = *(double*)((byte*)src + 32L);
		result.Y = *(double*)((byte*)src + 40L);
		result.Radius = *(double*)((byte*)src + 48L);
		return result;
		
	}
	
	internal static unsafe FVIL.Data.CFviEllipse FigureToFviEllipse(FVCL.Data.CFvEllipse* src)
	{
		FVIL.Data.CFviEllipse result;
		result = default(FVIL.Data.CFviEllipse);
		// The centre comes from offsets 32 and 40, and AxisX and AxisY come from 48 and 56.
		result.X = *(double*)((byte*)src + 32L);
		result.Y = *(double*)((byte*)src + 40L);
		result.AxisX = *(double*)((byte*)src + 48L);
		result.AxisY = *(double*)((byte*)src + 56L);
		// The angle is a native record embedded at offset 64; its address, not a copy, is passed
		// to GetDegrees, and the value returned becomes the CFviAngle.
		result.Angle = new FVIL.Data.CFviAngle(GetDegrees((FVCL.Data.CFvAngle*) ((byte*)src + 64L)));
		return result;
		
	}

	internal static FVIL.Data.CFviEllipse GetEllipse(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Data.CFviEllipse src)
	{
		// As in GetStatistics, src is ignored.
		return (FVIL.Data.CFviEllipse)info.GetValue(name, typeof(FVIL.Data.CFviEllipse));
	}

	/// <summary>
	/// The three doubles at offsets 20, 28 and 40 go to the constructor in that order.
	/// </summary>
	internal static unsafe FVIL.Data.CFviLine FigureToFviLine(FVCL.Data.CFvLine* src)
	{
		// The doubles at offsets 16, 24 and 32 go to the CFviLine constructor as its first, second
		// and third arguments.
		return new FVIL.Data.CFviLine(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L), *(double*)((byte*)src + 32L));
	}

	internal static FVIL.Data.CFviLine GetLine(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Data.CFviLine src)
	{
		return (FVIL.Data.CFviLine)info.GetValue(name, typeof(FVIL.Data.CFviLine));
	}

	/// <summary>
	/// The start point is read from offsets 40 and 40 and the end point from 64 and 72. The bytes
	/// between them are skipped.
	/// </summary>
	internal static unsafe FVIL.Data.CFviLineSegment FigureToFviLineSegment(FVCL.Data.CFvLineSegment* src)
	{
		FVIL.Data.CFviLineSegment result;
		result = default(FVIL.Data.CFviLineSegment);
		// St takes the doubles at offsets 32 and 40.
		result.St = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 32L), *(double*)((byte*)src + 40L));
		// Ed takes the doubles at 64 and 72, so the 16 bytes from offset 48 up to 63 are not read.
		result.Ed = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 64L), *(double*)((byte*)src + 72L));
		return result;
		
	}

	/// <summary>
	/// The point's X and Y are read as doubles at offsets 24 and 28. Several helpers below repeat
	/// this same read.
	/// </summary>
	internal static unsafe FVIL.Data.CFviPoint FigureToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// X is read from offset 16 and Y from offset 24, and each later helper that turns a
		// CFvPoint into a CFviPoint reads the same two slots.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	internal static unsafe FVIL.Data.CFviPoint PolylineToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// Gives the same result as FigureToFviPoint for the same pointer.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	internal static FVIL.Data.CFviPolyline GetPolyline(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Data.CFviPolyline src)
	{
		return (FVIL.Data.CFviPolyline)info.GetValue(name, typeof(FVIL.Data.CFviPolyline));
	}

	internal static FVIL.Paint.CurveMode GetCurveMode(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Paint.CurveMode src)
	{
		// The stored entry must be a CurveMode, and src has no effect on the result.
		return (FVIL.Paint.CurveMode)info.GetValue(name, typeof(FVIL.Paint.CurveMode));
	}

	/// <summary>
	/// The start point is at 40 and 40, the end point at 64 and 72, the angle at 80 (converted to
	/// radians natively) and the centre at 120 and 128.
	/// </summary>
	internal static unsafe FVIL.Data.CFviRectangle PaintToFviRectangle(FVCL.Data.CFvRectangle* src)
	{
		FVIL.Data.CFviRectangle result;
		result = default(FVIL.Data.CFviRectangle);
		// St is the pair of doubles at offsets 32 and 40, read in the same way as the segment
		// start.
		result.St = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 32L), *(double*)((byte*)src + 40L));
		result.Ed = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 64L), *(double*)((byte*)src + 72L));
		// The embedded angle record at offset 80 is passed by address to GetDegrees.
		result.Angle = new FVIL.Data.CFviAngle(GetDegrees((FVCL.Data.CFvAngle*) ((byte*)src + 80L)));
		// Center is taken as stored from offsets 120 and 128; it is not worked out from St and Ed.
		result.Center = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 120L), *(double*)((byte*)src + 128L));
		return result;
		
	}

	internal static FVIL.Paint.FillMode GetFillMode(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Paint.FillMode src)
	{
		return (FVIL.Paint.FillMode)info.GetValue(name, typeof(FVIL.Paint.FillMode));
	}

	internal static unsafe FVIL.Data.CFviPoint PaintToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// Reads the same offsets, 16 and 24, as the other point helpers.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	internal static unsafe FVCL.Edge.CFvEdgeData* FeatureEdgeDataBody(FVIL.Edge.CFviEdgeData src)
	{
		// A zero Body handle becomes a null pointer, so callers must test the result before they
		// dereference it.
		System.IntPtr body = src.Body;
		return (FVCL.Edge.CFvEdgeData*)body.ToPointer();
	}

	/// <summary>
	/// Same unchecked cast of the body pointer as FeatureEdgeDataBody. The caller must know which native type the
	/// object wraps.
	/// </summary>
	internal static unsafe FVCL.Edge.CFvEdgeData* FeatureEdgeDataObjectBody(FVIL.CFviObject src)
	{
		// Takes the general CFviObject base type, so a wrapper of any kind is accepted and
		// reinterpreted as edge data.
		System.IntPtr body = src.Body;
		return (FVCL.Edge.CFvEdgeData*)body.ToPointer();
	}

	internal static unsafe FVCL.Data.CFvImage* FeatureImageBody(FVIL.CFviObject src)
	{
		// The same unchecked conversion, this time to an image record.
		System.IntPtr body = src.Body;
		return (FVCL.Data.CFvImage*)body.ToPointer();
	}

	internal static unsafe FVCL.Edge.CFvEdgeResult* FeatureEdgeResultBody(FVIL.CFviObject src)
	{
		// Edge results have three accessors (plain, D64 and I32), and the caller picks the one
		// matching the object it holds.
		System.IntPtr body = src.Body;
		return (FVCL.Edge.CFvEdgeResult*)body.ToPointer();
	}

	internal static unsafe FVCL.Edge.CFvEdgeResultD64* FeatureEdgeResultD64Body(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Edge.CFvEdgeResultD64*)body.ToPointer();
	}

	internal static unsafe FVCL.Edge.CFvEdgeResultI32* FeatureEdgeResultI32Body(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Edge.CFvEdgeResultI32*)body.ToPointer();
	}

	internal static unsafe FVCL.FPM2.CFvFPM2Feature* FeatureFpm2FeatureBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		// The FPM2 feature and template accessors differ only in the pointer type they return from
		// the same Body handle.
		return (FVCL.FPM2.CFvFPM2Feature*)body.ToPointer();
	}

	internal static unsafe FVCL.FPM2.CFvFPM2Template* FeatureFpm2TemplateBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.FPM2.CFvFPM2Template*)body.ToPointer();
	}

	internal static unsafe FVCL.Hough.CFvLineHoughCorrelationEdge* FeatureLineHoughCorrelationEdgeBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		// The Hough accessors come in line and circle variants, each with a correlation-edge and a
		// Sobel-edge form, and all four use the same cast.
		return (FVCL.Hough.CFvLineHoughCorrelationEdge*)body.ToPointer();
	}

	internal static unsafe FVCL.Hough.CFvLineHoughSobelEdge* FeatureLineHoughSobelEdgeBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Hough.CFvLineHoughSobelEdge*)body.ToPointer();
	}

	internal static unsafe FVCL.Hough.CFvCircleHoughCorrelationEdge* FeatureCircleHoughCorrelationEdgeBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Hough.CFvCircleHoughCorrelationEdge*)body.ToPointer();
	}

	internal static unsafe FVCL.Hough.CFvCircleHoughSobelEdge* FeatureCircleHoughSobelEdgeBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Hough.CFvCircleHoughSobelEdge*)body.ToPointer();
	}

	internal static FVIL.PolarTrans.CFviPolarTransParam GetPolarTransParam(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.PolarTrans.CFviPolarTransParam src)
	{
		// The src parameter is unused, as in every getter of this kind.
		return (FVIL.PolarTrans.CFviPolarTransParam)info.GetValue(name, typeof(FVIL.PolarTrans.CFviPolarTransParam));
	}

	internal static FVIL.PolarTrans.SamplingMode GetPolarTransSamplingMode(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.PolarTrans.SamplingMode src)
	{
		// The stored entry must be exactly a SamplingMode.
		return (FVIL.PolarTrans.SamplingMode)info.GetValue(name, typeof(FVIL.PolarTrans.SamplingMode));
	}

	internal static unsafe FVIL.Data.CFviPoint PolarTransToFviPoint(FVCL.Data.CFvPoint* src)
	{
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	internal static unsafe FVIL.Data.CFviAngle PolarTransToFviAngle(FVCL.Data.CFvAngle* src)
	{
		// The angle is converted through GetDegrees, just as in the ellipse and rectangle readers.
		return new FVIL.Data.CFviAngle(GetDegrees(src));
	}

	internal static FVIL.PolarTrans.CoordinateMode GetCoordinateMode(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.PolarTrans.CoordinateMode src)
	{
		return (FVIL.PolarTrans.CoordinateMode)info.GetValue(name, typeof(FVIL.PolarTrans.CoordinateMode));
	}

	internal static FVIL.Barcode.BarcodeType GetBarcodeType(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Barcode.BarcodeType src)
	{
		// The stored entry must be exactly a BarcodeType, and src is ignored.
		return (FVIL.Barcode.BarcodeType)info.GetValue(name, typeof(FVIL.Barcode.BarcodeType));
	}

	/// <summary>
	/// Same null, clone or copy-into rules as CopyStatistics, for barcode results.
	/// </summary>
	internal static FVIL.Barcode.CFviBarcodeResult CopyBarcodeResult(FVIL.Barcode.CFviBarcodeResult src, FVIL.Barcode.CFviBarcodeResult dst)
	{
		if (src == null)
		{
			return null;
		}
		if (dst == null)
		{
			// CFviBarcodeResult must support ICloneable on this path and IFviCopyable on the one
			// below.
			return (FVIL.Barcode.CFviBarcodeResult)((System.ICloneable)src).Clone();
		}
		return (FVIL.Barcode.CFviBarcodeResult)((FVIL.IFviCopyable)dst).CopyFrom(src);
	}

	internal static unsafe FVIL.Data.CFviPoint BarcodeToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// Point slots are read at offsets 16 and 24.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Reallocate(FVCL.om* self)
	{
		// An existing buffer is freed first, and Release also zeroes the ints at 16 and 20; if the
		// slot is already null, Release is skipped and those ints keep their old values until the
		// store that comes before return true.
		if (*(void**)((byte*)self + 32L) != null)
		{
			Release(self);
		}
		void* ptr;
		// The element count is read from offset 24 and each element takes 4 bytes, so the byte
		// size is count * 4, e.g. 5 elements ask for 20 bytes.
		System.UInt32 num = (uint)(*(int*)((byte*)self + 24L));
		// With a zero count nothing is allocated and the slot at 32 stays zero, yet the call still
		// reports success.
		if (num != 0u)
		{
			System.UInt32 num2 = num;
			uint num3;
			// Counts up to 1073741823 fit in count * 4 within 32 bits. Larger counts make the
			// request saturate at 4294967295 rather than wrap, so 1073741824 elements ask for that
			// maximum instead of 0 bytes.
			if (num2 <= 1073741823u)
			{
				num3 = num2 << 2;
			}
			else
			{
				num3 = 4294967295u;
			}
			// Malloc's result goes straight into the slot at 32, so the freed address is never
			// left there even when the allocation fails.
			ptr = Malloc(num3);
			*(void**)((byte*)self + 32L) = ptr;
			// On a failed allocation the slot at 32 already holds null and the count at 20 is left
			// at the zero set by the release step.
			if (ptr == null)
			{
				return false;
			}
		}
		*(int*)((byte*)self + 20L) = *(int*)((byte*)self + 24L);
		// On success, the int at 20 has been set to the count from 24, even when that count is
		// zero, and the int at 16 is not changed here.
		return true;
	}

	internal static unsafe void Release(FVCL.om* self)
	{
		// The count at offset 24 is never touched here, so a later Reallocate can size a new
		// buffer from it.
		void* num = *(void**)((byte*)self + 32L);
		// Free runs only for a non-null buffer, and the slot is nulled right after it so that a
		// second Release or a later Reallocate does not free it again; the ints at 16 and 20 are
		// zeroed either way.
		if (num != null)
		{
			Free(num);
			*(void**)((byte*)self + 32L) = null;
		}
		*(int*)((byte*)self + 16L) = 0;
		*(int*)((byte*)self + 20L) = 0;
	}
	
	/// <summary>
	/// Steps the counter at offset 16 down by one. It returns false without changing anything when
	/// there is no buffer or the counter is already zero, so the counter never wraps below zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DecrementCount(FVCL.om* self)
	{
		// With no buffer at offset 32 there is nothing to count down, so the call fails.
		if (*(void**)((byte*)self + 32L) == null)
		{
			return false;
		}
		// The counter is read as unsigned, so zero is its only stopping value.
		System.UInt32 num = (uint)(*(int*)((byte*)self + 16L));
		if (num == 0u)
		{
			return false;
		}
		*(int*)((byte*)self + 16L) = (int)(num - 1U);
		return true;
	}

	internal static int[] GetIntArray(System.Runtime.Serialization.SerializationInfo info, string name, int[] src)
	{
		// The array is returned as stored in info, and src does not take part.
		return (int[])info.GetValue(name, typeof(int[]));
	}

	internal static unsafe int GetTypeId(FVCL.dq* self)
	{
		// The constant 10 is returned without reading self, and TryGetObject accepts only this
		// same id.
		return 10;
	}

	/// <summary>
	/// Only id 10 is answered, the same value GetTypeId reports. Any other id returns false and leaves
	/// val untouched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryGetObject(FVCL.dq* self, int id, void** val)
	{
		// Any id other than 10 fails at once.
		if (10 != id)
		{
			return false;
		}
		*val = self;
		// On a match, val receives self itself, so the object found is the very record that was
		// queried.
		return true;
	}


	/// <summary>
	/// The int at offset 16 is read back as a pointer, so it only holds pointers that fit in 32
	/// bits.
	/// </summary>
	internal static unsafe FVCL.dt* GetArray(FVCL.dr* self)
	{
		// The full pointer-sized slot at offset 16 is cast to the dt type with no null or type
		// check.
		return (FVCL.dt*)(*(void**)((byte*)self + 16L));
	}

	internal static unsafe FVCL.dt* GetArrayConst(FVCL.dr* self)
	{
		// Reads the same slot as GetArray for dr and returns the same pointer; nothing here stops
		// a caller from writing through it.
		return (FVCL.dt*)(*(void**)((byte*)self + 16L));
	}

	internal static unsafe FVCL.dt* GetArray(FVCL.ds* self)
	{
		// The ds record keeps its dt pointer at offset 16, just as dr does.
		return (FVCL.dt*)(*(void**)((byte*)self + 16L));
	}

	internal static unsafe uint GetArraySize(FVCL.ds* self)
	{
		// The int at 24 is reinterpreted as unsigned, so a negative stored value would come back
		// as a large size.
		return (uint)(*(int*)((byte*)self + 24L));
	}
	
	/// <summary>
	/// Returns the counter at offset 16 minus one, with zero kept at zero instead of wrapping: 3
	/// gives 2, 1 gives 0, 0 gives 0.
	/// </summary>
	internal static unsafe uint GetValidCount(FVCL.dt* self)
	{
		// The counter at 16 is the same field that GetSpecifiedCount returns, so this result is
		// always that count minus one, except at zero.
		uint num = (uint)(*(int*)((byte*)self + 16L));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (int)(num - 1U);
		}
		return (uint)result;
	}
	internal static unsafe uint GetArraySize(FVCL.dt* self)
	{
		// The size is held at offset 20, apart from the counter at 16 and the increase at 28.
		return (uint)(*(int*)((byte*)self + 20L));
	}
	/// <summary>
	/// Stores the value at offset 28 and hands it back unchanged, so the caller can chain it.
	/// </summary>
	internal static unsafe uint SetIncrease(FVCL.dt* self, uint uiIncrease)
	{
		*(int*)((byte*)self + 28L) = (int)uiIncrease;
		return uiIncrease;
	}
	internal static unsafe uint GetIncrease(FVCL.dt* self)
	{
		// Returns, as unsigned, the value SetIncrease last wrote at 28.
		return (uint)(*(int*)((byte*)self + 28L));
	}
	internal static unsafe uint GetSpecifiedCount(FVCL.dt* self)
	{
		// The raw counter at 16 is returned without the minus one that GetValidCount applies.
		return (uint)(*(int*)((byte*)self + 16L));
	}

	internal static FVIL.Barcode.CFviBarcodeData[] GetBarcodeDataArray(System.Runtime.Serialization.SerializationInfo info, string name)
	{
		// If the entry was stored as null, the array is null.
		return (FVIL.Barcode.CFviBarcodeData[])info.GetValue(name, typeof(FVIL.Barcode.CFviBarcodeData[]));
	}

	internal static FVIL.Barcode.CFviBarcodeData DeserializeBarcodeData(XmlReader reader)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(FVIL.Barcode.CFviBarcodeData));
		// A new serializer is built on every call, and the reader must sit on a CFviBarcodeData
		// element.
		return (FVIL.Barcode.CFviBarcodeData)xmlSerializer.Deserialize(reader);
	}

	internal static FVIL.Blob.CFviBlobParam GetBlobParam(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Blob.CFviBlobParam src)
	{
		// The src argument is ignored; only info and name decide the result.
		return (FVIL.Blob.CFviBlobParam)info.GetValue(name, typeof(FVIL.Blob.CFviBlobParam));
	}

	internal static FVIL.OriginMode GetOriginMode(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.OriginMode src)
	{
		return (FVIL.OriginMode)info.GetValue(name, typeof(FVIL.OriginMode));
	}

	internal static FVIL.Blob.ContinueOption GetBlobContinueOption(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Blob.ContinueOption src)
	{
		// The stored entry must be exactly a Blob ContinueOption, not the GSearch one further
		// down.
		return (FVIL.Blob.ContinueOption)info.GetValue(name, typeof(FVIL.Blob.ContinueOption));
	}

	/// <summary>
	/// Same null, clone or copy-into rules as CopyStatistics, for blob results.
	/// </summary>
	internal static FVIL.Blob.CFviBlobResult CopyBlobResult(FVIL.Blob.CFviBlobResult src, FVIL.Blob.CFviBlobResult dst)
	{
		if (src == null)
		{
			return null;
		}
		if (dst == null)
		{
			// The same ICloneable and IFviCopyable needs apply here as for the other Copy helpers.
			return (FVIL.Blob.CFviBlobResult)((System.ICloneable)src).Clone();
		}
		return (FVIL.Blob.CFviBlobResult)((FVIL.IFviCopyable)dst).CopyFrom(src);
	}

	internal static unsafe FVIL.Data.CFviPoint BlobToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// Point slots are read at offsets 16 and 24, as in the other point readers.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	/// <summary>
	/// Same layout as FigureToFviEllipse.
	/// </summary>
	internal static unsafe FVIL.Data.CFviEllipse BlobToFviEllipse(FVCL.Data.CFvEllipse* src)
	{
		FVIL.Data.CFviEllipse result;
		result = default(FVIL.Data.CFviEllipse);
		result.X = *(double*)((byte*)src + 32L);
		result.Y = *(double*)((byte*)src + 40L);
		result.AxisX = *(double*)((byte*)src + 48L);
		result.AxisY = *(double*)((byte*)src + 56L);
		// The angle record at offset 64 is passed by address to GetDegrees, as in
		// FigureToFviEllipse.
		result.Angle = new FVIL.Data.CFviAngle(GetDegrees((FVCL.Data.CFvAngle*) ((byte*)src + 64L)));
		return result;
		
	}

	/// <summary>
	/// Same layout as FigureToFviCircle.
	/// </summary>
	internal static unsafe FVIL.Data.CFviCircle BlobToFviCircle(FVCL.Data.CFvCircle* src)
	{
		FVIL.Data.CFviCircle result;
		result = default(FVIL.Data.CFviCircle);
		result.X = *(double*)((byte*)src + 32L);
		result.Y = *(double*)((byte*)src + 40L);
		// The radius is at offset 48, right after the centre pair at 32 and 40.
		result.Radius = *(double*)((byte*)src + 48L);
		return result;
		
	}

	/// <summary>
	/// Same layout as PaintToFviRectangle: the start point is at 40 and 40, the end point at 64 and 72, the angle
	/// at 80 and the centre at 120 and 128.
	/// </summary>
	internal static unsafe FVIL.Data.CFviRectangle BlobToFviRectangle(FVCL.Data.CFvRectangle* src)
	{
		FVIL.Data.CFviRectangle result;
		result = default(FVIL.Data.CFviRectangle);
		result.St = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 32L), *(double*)((byte*)src + 40L));
		result.Ed = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 64L), *(double*)((byte*)src + 72L));
		// The angle record at offset 80 is handed to GetDegrees without being copied first.
		result.Angle = new FVIL.Data.CFviAngle(GetDegrees((FVCL.Data.CFvAngle*) ((byte*)src + 80L)));
		result.Center = new FVIL.Data.CFviPoint(*(double*)((byte*)src + 120L), *(double*)((byte*)src + 128L));
		return result;
		
	}

	internal static unsafe FVCL.Blob.CFvBlobData* BlobDataBody(FVIL.Blob.CFviBlobData src)
	{
		System.IntPtr body = src.Body;
		// Gives the same pointer as NativeBlobBody and NativeBlobDataBody for the same wrapper.
		return (FVCL.Blob.CFvBlobData*)body.ToPointer();
	}

	internal static unsafe FVCL.Blob.CFvBlobData* BlobDataObjectBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		// Accepts any CFviObject and assumes it wraps blob data.
		return (FVCL.Blob.CFvBlobData*)body.ToPointer();
	}

	internal static FVIL.Blob.FeatureType GetFeatureType(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Blob.FeatureType src)
	{
		return (FVIL.Blob.FeatureType)info.GetValue(name, typeof(FVIL.Blob.FeatureType));
	}

	internal static unsafe FVCL.Blob.CFvBlobFilterRange* BlobFilterRangeBody(FVIL.Blob.CFviBlobFilterRange src)
	{
		System.IntPtr body = src.Body;
		// Gives the same pointer as the NativeBlobBody overload that takes a filter range.
		return (FVCL.Blob.CFvBlobFilterRange*)body.ToPointer();
	}

	internal static unsafe FVCL.Blob.CFvBlobFilterRange* BlobFilterRangeObjectBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Blob.CFvBlobFilterRange*)body.ToPointer();
	}

	internal static FVIL.Blob.ObjectColor GetBlobObjectColor(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Blob.ObjectColor src)
	{
		// The stored entry must be exactly an ObjectColor, and src is unused.
		return (FVIL.Blob.ObjectColor)info.GetValue(name, typeof(FVIL.Blob.ObjectColor));
	}
	
	internal static FVIL.Blob.Neighborhood GetNeighborhood(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Blob.Neighborhood src)
	{
		return (FVIL.Blob.Neighborhood)info.GetValue(name, typeof(FVIL.Blob.Neighborhood));
	}
	
	internal static FVIL.Blob.FeatureFlag GetFeatureFlag(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.Blob.FeatureFlag src)
	{
		return (FVIL.Blob.FeatureFlag)info.GetValue(name, typeof(FVIL.Blob.FeatureFlag));
	}
	
	internal static unsafe FVCL.Blob.CFvBlobData* NativeBlobBody(FVIL.Blob.CFviBlobData src)
	{
		// The overload is chosen by the argument's static type: a CFviBlobData gives a CFvBlobData
		// pointer, while a CFviBlobFilterRange gives a filter-range pointer.
		System.IntPtr body = src.Body;
		return (FVCL.Blob.CFvBlobData*)body.ToPointer();
	}

	internal static unsafe FVCL.Blob.CFvBlobFilterRange* NativeBlobBody(FVIL.Blob.CFviBlobFilterRange src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Blob.CFvBlobFilterRange*)body.ToPointer();
	}

	internal static unsafe FVCL.Blob.CFvBlobData* NativeBlobDataBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		return (FVCL.Blob.CFvBlobData*)body.ToPointer();
	}

	internal static unsafe FVCL.Blob.CFvBlobFilterRange* NativeBlobFilterRangeBody(FVIL.CFviObject src)
	{
		System.IntPtr body = src.Body;
		// Through the base type, the cast to a filter-range pointer is applied to any wrapper
		// handed in.
		return (FVCL.Blob.CFvBlobFilterRange*)body.ToPointer();
	}

	internal static unsafe FVIL.Data.CFviPoint FpmToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// Offsets 16 and 24 hold X and Y here as well.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	internal static FVIL.FPM.CFviFPMParam GetFpmParam(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.CFviFPMParam src)
	{
		// As with every getter of this kind, src is not read.
		return (FVIL.FPM.CFviFPMParam)info.GetValue(name, typeof(FVIL.FPM.CFviFPMParam));
	}

	internal static FVIL.FPM.CFviFPMParamRefine GetFpmParamRefine(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.CFviFPMParamRefine src)
	{
		return (FVIL.FPM.CFviFPMParamRefine)info.GetValue(name, typeof(FVIL.FPM.CFviFPMParamRefine));
	}

	internal static FVIL.FPM.CFviFPMParamAreaScore GetFpmParamAreaScore(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.CFviFPMParamAreaScore src)
	{
		return (FVIL.FPM.CFviFPMParamAreaScore)info.GetValue(name, typeof(FVIL.FPM.CFviFPMParamAreaScore));
	}

	internal static FVIL.FPM.ExecuteFlag GetFpmExecuteFlag(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.ExecuteFlag src)
	{
		return (FVIL.FPM.ExecuteFlag)info.GetValue(name, typeof(FVIL.FPM.ExecuteFlag));
	}

	internal static FVIL.FPM.ExecuteAreaScoreFlag GetFpmExecuteAreaScoreFlag(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.ExecuteAreaScoreFlag src)
	{
		return (FVIL.FPM.ExecuteAreaScoreFlag)info.GetValue(name, typeof(FVIL.FPM.ExecuteAreaScoreFlag));
	}

	internal static FVIL.FPM.MatchMode GetFpmMatchMode(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.MatchMode src)
	{
		return (FVIL.FPM.MatchMode)info.GetValue(name, typeof(FVIL.FPM.MatchMode));
	}

	internal static FVIL.FPM.CenterMarkAutoFlag GetFpmCenterMarkAutoFlag(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.CenterMarkAutoFlag src)
	{
		// The stored entry must be exactly a CenterMarkAutoFlag.
		return (FVIL.FPM.CenterMarkAutoFlag)info.GetValue(name, typeof(FVIL.FPM.CenterMarkAutoFlag));
	}

	/// <summary>
	/// Same null, clone or copy-into rules as CopyStatistics, for pattern search results.
	/// </summary>
	internal static FVIL.FPM.CFviFPMResult CopyFpmResult(FVIL.FPM.CFviFPMResult src, FVIL.FPM.CFviFPMResult dst)
	{
		if (src == null)
		{
			return null;
		}
		if (dst == null)
		{
			// A missing destination is answered with a clone, and an existing one with CopyFrom,
			// just as in CopyStatistics.
			return (FVIL.FPM.CFviFPMResult)((System.ICloneable)src).Clone();
		}
		return (FVIL.FPM.CFviFPMResult)((FVIL.IFviCopyable)dst).CopyFrom(src);
	}

	internal static FVIL.FPM.CFviFPMParamCorrelationEdge GetFpmParamCorrelationEdge(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.CFviFPMParamCorrelationEdge src)
	{
		return (FVIL.FPM.CFviFPMParamCorrelationEdge)info.GetValue(name, typeof(FVIL.FPM.CFviFPMParamCorrelationEdge));
	}

	internal static FVIL.FPM.CFviFPMParamSobel GetFpmParamSobel(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.FPM.CFviFPMParamSobel src)
	{
		// The stored entry must be exactly a CFviFPMParamSobel, and src is ignored.
		return (FVIL.FPM.CFviFPMParamSobel)info.GetValue(name, typeof(FVIL.FPM.CFviFPMParamSobel));
	}

	internal static unsafe FVIL.Data.CFviAngle FpmToFviAngle(FVCL.Data.CFvAngle* src)
	{
		// The degrees value from GetDegrees is wrapped in a new CFviAngle.
		return new FVIL.Data.CFviAngle(GetDegrees(src));
	}

	internal static unsafe FVIL.Data.CFviPoint FpmDataToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// Same reading as FpmToFviPoint, offsets 16 and 24.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	internal static unsafe FVIL.Data.CFviAngle FpmDataToFviAngle(FVCL.Data.CFvAngle* src)
	{
		return new FVIL.Data.CFviAngle(GetDegrees(src));
	}

	internal static FVIL.FPM.CFviFPMData[] GetFpmDataArray(System.Runtime.Serialization.SerializationInfo info, string name)
	{
		// A null stored array comes back as null.
		return (FVIL.FPM.CFviFPMData[])info.GetValue(name, typeof(FVIL.FPM.CFviFPMData[]));
	}

	internal static FVIL.FPM.CFviFPMData DeserializeFpmData(XmlReader reader)
	{
		// A serializer is built on every call, and the reader must be on a CFviFPMData element.
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(FVIL.FPM.CFviFPMData));
		return (FVIL.FPM.CFviFPMData)xmlSerializer.Deserialize(reader);
	}

	internal static FVIL.GSearch.CFviGSearchParam GetGSearchParam(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.GSearch.CFviGSearchParam src)
	{
		// The src argument is ignored; info and name decide the result.
		return (FVIL.GSearch.CFviGSearchParam)info.GetValue(name, typeof(FVIL.GSearch.CFviGSearchParam));
	}

	internal static FVIL.GSearch.ContinueOption GetGSearchContinueOption(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.GSearch.ContinueOption src)
	{
		return (FVIL.GSearch.ContinueOption)info.GetValue(name, typeof(FVIL.GSearch.ContinueOption));
	}

	/// <summary>
	/// Same null, clone or copy-into rules as CopyStatistics, for search results.
	/// </summary>
	internal static FVIL.GSearch.CFviGSearchResult CopyGSearchResult(FVIL.GSearch.CFviGSearchResult src, FVIL.GSearch.CFviGSearchResult dst)
	{
		if (src == null)
		{
			return null;
		}
		if (dst == null)
		{
			return (FVIL.GSearch.CFviGSearchResult)((System.ICloneable)src).Clone();
		}
		// CopyFrom's return value is what the caller gets, after the cast to CFviGSearchResult.
		return (FVIL.GSearch.CFviGSearchResult)((FVIL.IFviCopyable)dst).CopyFrom(src);
	}

	internal static unsafe FVIL.Data.CFviPoint GSearchResultToFviPoint(FVCL.Data.CFvPoint* src)
	{
		// X and Y are read from offsets 16 and 24.
		return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16L), *(double*)((byte*)src + 24L));
	}

	internal static unsafe FVIL.Data.CFviAngle GSearchResultToFviAngle(FVCL.Data.CFvAngle* src)
	{
		// The angle is converted through GetDegrees, like the FPM angle helpers.
		return new FVIL.Data.CFviAngle(GetDegrees(src));
	}

	internal static FVIL.GSearch.Precision GetGSearchPrecision(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.GSearch.Precision src)
	{
		return (FVIL.GSearch.Precision)info.GetValue(name, typeof(FVIL.GSearch.Precision));
	}

	internal static FVIL.GSearch.Filter GetGSearchFilter(System.Runtime.Serialization.SerializationInfo info, string name, FVIL.GSearch.Filter src)
	{
		// The stored entry must be exactly a GSearch Filter.
		return (FVIL.GSearch.Filter)info.GetValue(name, typeof(FVIL.GSearch.Filter));
	}

	internal static FVIL.GSearch.CFviGSearchData[] GetGSearchDataArray(System.Runtime.Serialization.SerializationInfo info, string name)
	{
		// A null stored entry yields a null array.
		return (FVIL.GSearch.CFviGSearchData[])info.GetValue(name, typeof(FVIL.GSearch.CFviGSearchData[]));
	}

	internal static FVIL.GSearch.CFviGSearchData DeserializeGSearchData(XmlReader reader)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(FVIL.GSearch.CFviGSearchData));
		// The reader moves past the element it reads, so successive calls walk a sequence of
		// CFviGSearchData elements.
		return (FVIL.GSearch.CFviGSearchData)xmlSerializer.Deserialize(reader);
	}

}
