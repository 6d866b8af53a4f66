/*
 * Helpers that connect the edge-detection wrappers to native structures and convert between
 * edge-point formats. Native objects are read by raw byte offsets from their pointers and turned
 * into managed points, angles, rectangles, line segments and circles. A group of helpers manages a
 * buffer whose ownership depends on an attach flag. The SerializationInfo and XmlReader helpers
 * only cast what they read. The conversion and copy routines move points between the F_DEDGE form
 * (radians, magnitude divided by 16384) and the rounded F_EDGE form (degrees, magnitude multiplied
 * by 16384).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using FVCL;
using FVCL.Data;
using FVIL;
using FVIL.Data;
using FVIL.Conversion;
using FVIL.Edge;
using braderio;



internal partial class Module1
{
    /// <summary>
    /// Succeeds only for id 30, and then hands back the pointer a itself, not a field inside it;
    /// any other id leaves *val untouched and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryGetObject(du* a, int id, void** val)
    {
        if (30 != id)
        {
            return false;
        }
        *val = a;
        return true;
    }
    /// <summary>
    /// Reads the buffer pointer at offset 32 and frees it only when it is non-null and the byte at
    /// 40 is zero. It then clears the pointer, both counts at 16 and 20, and the flag. A second
    /// call therefore finds a null pointer and frees nothing.
    /// </summary>
    internal static unsafe void Release(CFvRGBQUAD_ARRAY* a)
    {
        // Offset 28 holds the palette pointer, 12 the entry count and 16 a second count; the byte
        // at 40 marks the buffer as attached, meaning it is not owned here.
        void* num = *(void**)((long)a + 32L);
        if (num != null && *(byte*)((long)a + 40L) == 0)
        {
            Free(num);
        }
        *(void**)((long)a + 32L) = null;
        *(int*)((long)a + 16L) = 0;
        *(int*)((long)a + 20L) = 0;
        *(sbyte*)((long)a + 40L) = 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetBuffer(CFvRGBQUAD_ARRAY* a, braderio.RGBQUAD* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
    {
        // A null address with a zero count is accepted and leaves the array empty after Release.
        if (adrs == null && count != 0U)
        {
            return false;
        }
        // Release must come first: it frees a previously owned buffer before its pointer is
        // overwritten, and it zeroes the count at 20, which this method does not set itself.
        Release(a);
        *(void**)((long)a + 32L) = adrs;
        *(int*)((long)a + 16L) = unchecked((int)count);
        *(bool*)((long)a + 40L) = is_attach;
        return true;
    }
    /// <summary>
    /// Reports the same flag byte at offset 40 that Release tests before freeing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAttach(CFvRGBQUAD_ARRAY* a)
    {
        return *(byte*)((long)a + 40L) != 0;
    }
    /// <summary>
    /// Changing this flag changes what Release does: clearing it on a borrowed buffer makes the
    /// next Release or SetBuffer free memory this object did not allocate.
    /// </summary>
    internal static unsafe void SetAttach(CFvRGBQUAD_ARRAY* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((long)a + 40L) = value;
    }
    /// <summary>
    /// GetArray and GetArrayConst for dv read the same pointer at offset 16; they differ only in
    /// name.
    /// </summary>
    internal static unsafe dz* GetArray(dv* a)
    {
        return *(dz**)((long)a + 16L);
    }
    internal static unsafe dz* GetArrayConst(dv* a)
    {
        return *(dz**)((long)a + 16L);
    }
    internal static unsafe dz* GetArray(dw* a)
    {
        return *(dz**)((long)a + 16L);
    }
    /// <summary>
    /// The size is a separate int at offset 24 and is read back as unsigned.
    /// </summary>
    internal static unsafe uint GetArraySize(dw* a)
    {
        return (uint)(*(int*)((long)a + 24L));
    }
    /// <summary>
    /// Returns the raw int at offset 16, which GetValidCount reduces by one.
    /// </summary>
    internal static unsafe uint GetSpecifiedCount(dz* a)
    {
        return (uint)(*(int*)((long)a + 16L));
    }
    /// <summary>
    /// One less than the specified count, held at zero for an empty array; a count of 5 gives 4 and
    /// a count of 0 gives 0 rather than wrapping to uint.MaxValue.
    /// </summary>
    internal static unsafe uint GetValidCount(dz* a)
    {
        uint num = (uint)(*(int*)((long)a + 16L));
        int result;
        if (num == 0U)
        {
            result = 0;
        }
        else
        {
            result = unchecked((int)(num - 1U));
        }
        return (uint)result;
    }
    /// <summary>
    /// The array size sits at offset 20, next to the specified count at 16.
    /// </summary>
    internal static unsafe uint GetArraySize(dz* a)
    {
        return (uint)(*(int*)((long)a + 20L));
    }
    /// <summary>
    /// Stores the increment at offset 28 and returns the value passed in, not the earlier one.
    /// </summary>
    internal static unsafe uint SetIncrease(dz* a, uint uiIncrease)
    {
        *(int*)((long)a + 28L) = unchecked((int)uiIncrease);
        return uiIncrease;
    }
    internal static unsafe uint GetIncrease(dz* a)
    {
        return (uint)(*(int*)((long)a + 28L));
    }
    /// <summary>
    /// Whatever ReadXmlElement returns for the element is cast to GConvShape, so a value of another
    /// type throws InvalidCastException.
    /// </summary>
    internal static GConvShape ReadGConvShape(XmlReader reader, string name)
    {
        return (GConvShape)ReadXmlElement(reader, name, typeof(GConvShape));
    }
    /// <summary>
    /// X is taken from the double at offset 16 and Y from the double at offset 24, the same layout
    /// that EdgeFilterToFviPoint and EdgeResultToFviPoint read.
    /// </summary>
    internal static unsafe CFviPoint GConvToFviPoint(CFvPoint* src)
    {
        // The point's X and Y are read as doubles at offsets 24 and 28 of the native point.
        return new CFviPoint(*(double*)((long)src + 16L), *(double*)((long)src + 24L));
    }
    /// <summary>
    /// The angle goes through GetDegrees, so the managed angle is built from degrees whatever unit
    /// the native object stores.
    /// </summary>
    internal static unsafe CFviAngle GConvToFviAngle(CFvAngle* src)
    {
        return new CFviAngle(GetDegrees(src));
    }
    /// <summary>
    /// SerializationInfo.GetValue throws SerializationException when name is missing, so the stored
    /// value must exist; the boxed result is unboxed to DetectMode.
    /// </summary>
    internal static DetectMode GetDetectMode(SerializationInfo info, string name, DetectMode src)
    {
        return (DetectMode)info.GetValue(name, typeof(DetectMode));
    }
    /// <summary>
    /// Start and end points are pairs of doubles at 32/40 and 64/72, and the centre is at 120/128.
    /// </summary>
    internal static unsafe CFviRectangle EdgeToFviRectangle(CFvRectangle* src)
    {
        CFviRectangle result = default(CFviRectangle);
        result.St = new CFviPoint(*(double*)((long)src + 32), *(double*)((long)src + 40));
        result.Ed = new CFviPoint(*(double*)((long)src + 64), *(double*)((long)src + 72));
        // The angle is a nested native object at offset 80; its address, not a double, is passed
        // to GetDegrees.
        result.Angle = new CFviAngle(GetDegrees((CFvAngle*)((long)src + 80)));
        result.Center = new CFviPoint(*(double*)((long)src + 120), *(double*)((long)src + 128));
        return result;
    }
    internal static Direction GetEdgeDirection(SerializationInfo info, string name, Direction src)
    {
        return (Direction)info.GetValue(name, typeof(Direction));
    }
    /// <summary>
    /// Uses the same start and end offsets as EdgeToFviRectangle, so both native shapes share that
    /// leading layout.
    /// </summary>
    internal static unsafe CFviLineSegment EdgeToFviLineSegment(CFvLineSegment* src)
    {
        CFviLineSegment result = default(CFviLineSegment);
        result.St = new CFviPoint(*(double*)((long)src + 32), *(double*)((long)src + 40));
        result.Ed = new CFviPoint(*(double*)((long)src + 64), *(double*)((long)src + 72));
        return result;
    }
    internal static CFviLineSegment GetLineSegment(SerializationInfo info, string name, CFviLineSegment src)
    {
        return (CFviLineSegment)info.GetValue(name, typeof(CFviLineSegment));
    }
    internal static CFviEdgeFilter GetEdgeFilter(SerializationInfo info, string name, CFviEdgeFilter src)
    {
        return (CFviEdgeFilter)info.GetValue(name, typeof(CFviEdgeFilter));
    }
    internal static unsafe CFviPoint EdgeFilterToFviPoint(CFvPoint* src)
    {
        return new CFviPoint(*(double*)((long)src + 16L), *(double*)((long)src + 24L));
    }
    internal static unsafe CFviAngle EdgeFilterToFviAngle(CFvAngle* src)
    {
        return new CFviAngle(GetDegrees(src));
    }
    internal static ObjectColor GetEdgeObjectColor(SerializationInfo info, string name, ObjectColor src)
    {
        return (ObjectColor)info.GetValue(name, typeof(ObjectColor));
    }
    /// <summary>
    /// Centre X, Y and radius are read from consecutive doubles starting at offset 40.
    /// </summary>
    internal static unsafe CFviCircle EdgeToFviCircle(CFvCircle* src)
    {
        CFviCircle result = default(CFviCircle);
        // X, Y and Radius come from the three adjacent doubles at offsets 32, 40 and 48.
        result.X = *(double*)((long)src + 32);
        result.Y = *(double*)((long)src + 40);
        result.Radius = *(double*)((long)src + 48);
        return result;
    }
    internal static CFviCircle GetCircle(SerializationInfo info, string name, CFviCircle src)
    {
        return (CFviCircle)info.GetValue(name, typeof(CFviCircle));
    }
    internal static FVIL.Edge.ScanDirection GetScanDirection(SerializationInfo info, string name, FVIL.Edge.ScanDirection src)
    {
        return (FVIL.Edge.ScanDirection)info.GetValue(name, typeof(FVIL.Edge.ScanDirection));
    }
    internal static SaveMode GetSaveMode(SerializationInfo info, string name, SaveMode src)
    {
        return (SaveMode)info.GetValue(name, typeof(SaveMode));
    }
    internal static MagMode GetMagMode(SerializationInfo info, string name, MagMode src)
    {
        return (MagMode)info.GetValue(name, typeof(MagMode));
    }
    internal static CFviDataObject GetDataObject(SerializationInfo info, string name, CFviDataObject src)
    {
        return (CFviDataObject)info.GetValue(name, typeof(CFviDataObject));
    }
    /// <summary>
    /// Body is reinterpreted as an image pointer with no type check; the caller must pass an object
    /// whose native body really is an image.
    /// </summary>
    internal static unsafe CFvImage* EdgeImageBody(CFviObject src)
    {
        IntPtr body = src.Body;
        return (CFvImage*)((void*)body);
    }
    internal static unsafe CFvDataObject* DataObjectBody(CFviObject src)
    {
        IntPtr body = src.Body;
        return (CFvDataObject*)((void*)body);
    }
    internal static DRAVELIN.Edge.CFviEdge2DCorrelationParam GetEdge2DCorrelationParam(SerializationInfo info, string name, DRAVELIN.Edge.CFviEdge2DCorrelationParam src)
    {
        return (DRAVELIN.Edge.CFviEdge2DCorrelationParam)info.GetValue(name, typeof(DRAVELIN.Edge.CFviEdge2DCorrelationParam));
    }
    internal static DRAVELIN.Edge.CFviEdge2DSobelParam GetEdge2DSobelParam(SerializationInfo info, string name, DRAVELIN.Edge.CFviEdge2DSobelParam src)
    {
        return (DRAVELIN.Edge.CFviEdge2DSobelParam)info.GetValue(name, typeof(DRAVELIN.Edge.CFviEdge2DSobelParam));
    }
    /// <summary>
    /// A null source gives null. With no destination, a new clone is made; otherwise the source is
    /// copied into dst and whatever CopyFrom returns is passed back.
    /// </summary>
    internal static CFviEdgeResult CopyEdgeResult(CFviEdgeResult src, CFviEdgeResult dst)
    {
        if (src == null)
        {
            return null;
        }
        if (dst == null)
        {
            return (CFviEdgeResult)((ICloneable)src).Clone();
        }
        return (CFviEdgeResult)((IFviCopyable)dst).CopyFrom(src);
    }
    internal static unsafe CFviAngle EdgeResultToFviAngle(CFvAngle* src)
    {
        return new CFviAngle(GetDegrees(src));
    }
    internal static unsafe CFviPoint EdgeResultToFviPoint(CFvPoint* src)
    {
        return new CFviPoint(*(double*)((long)src + 16L), *(double*)((long)src + 24L));
    }
    internal static CFviEdgeData[] GetEdgeDataArray(SerializationInfo info, string name)
    {
        return (CFviEdgeData[])info.GetValue(name, typeof(CFviEdgeData[]));
    }
    internal static CFviEdgeData DeserializeEdgeData(XmlReader reader)
    {
        return (CFviEdgeData)new XmlSerializer(typeof(CFviEdgeData)).Deserialize(reader);
    }
    /// <summary>
    /// The angle is turned from degrees into radians and the magnitude is divided by 16384, the
    /// inverse of ToFEdge; for example q 90 and mag 8192 become about 1.5708 and 0.5.
    /// </summary>
    internal static F_DEDGE ToFDedge(F_EDGE src)
    {
        return F_DEDGE.init(src.x, src.y, src.q * System.Math.PI / 180.0, src.mag * 0.00006103515625);
    }
    /// <summary>
    /// q is passed through unchanged, since ToFEdge(DEDGE_T) treats this field as radians; the
    /// magnitude is set to zero.
    /// </summary>
    internal static F_DEDGE ToFDedge(DEDGE_T src)
    {
        return F_DEDGE.init(src.x, src.y, src.q, 0.0);
    }
    /// <summary>
    /// Point-only sources have no direction or strength, so angle and magnitude are both zero in
    /// every overload below.
    /// </summary>
    internal static F_DEDGE ToFDedge(DPNT_T src)
    {
        return F_DEDGE.init(src.x, src.y, 0.0, 0.0);
    }
    internal static F_DEDGE ToFDedge(PNT_T src)
    {
        return F_DEDGE.init(src.x, src.y, 0.0, 0.0);
    }
    internal static F_DEDGE ToFDedge(Point src)
    {
        return F_DEDGE.init(src.X, src.Y, 0.0, 0.0);
    }
    internal static F_DEDGE ToFDedge(PointF src)
    {
        return F_DEDGE.init((double)src.X, (double)src.Y, 0.0, 0.0);
    }
    internal static F_DEDGE ToFDedge(CFviPoint src)
    {
        return F_DEDGE.init(src.X, src.Y, 0.0, 0.0);
    }
    internal static F_DEDGE ToFDedge(CFviEdgeData src)
    {
        return src.ToF_DEDGE();
    }
    /// <summary>
    /// Copies the pointer at 16 and the int at 24, so afterwards a and ope refer to the same memory
    /// rather than separate copies; returns a so calls can be chained.
    /// </summary>
    internal static unsafe nq* Assign(nq* a, nq* ope)
    {
        *(void**)((long)a + 16L) = *(void**)((long)ope + 16L);
        *(int*)((long)a + 24L) = *(int*)((long)ope + 24L);
        return a;
    }
    /// <summary>
    /// A new XmlSerializer is built on each call, and the reader must be positioned on an F_DEDGE
    /// element.
    /// </summary>
    internal static F_DEDGE DeserializeFDEdge(XmlReader reader)
    {
        return (F_DEDGE)new XmlSerializer(typeof(F_DEDGE)).Deserialize(reader);
    }
    /// <summary>
    /// Reinterprets Body as a native object pointer without checking it.
    /// </summary>
    internal static unsafe CFvObject* EdgeD64NativeObjectBody(CFviObject src)
    {
        IntPtr body = src.Body;
        return (CFvObject*)((void*)body);
    }
    /// <summary>
    /// Returns false and writes nothing unless src enumerates F_DEDGE. On a match, elements are
    /// stored in dst at indices 0, 1, 2 in enumeration order; an empty sequence still returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyFDEdgeToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<F_DEDGE>)
        {
            int num = 0;
            foreach (F_DEDGE f_DEDGE in (IEnumerable<F_DEDGE>)src)
            {
                // Post-increment in two steps: the current index is used for the store and the
                // counter moves on for the next element.
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyFEdgeToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<F_EDGE>)
        {
            int num = 0;
            foreach (F_EDGE f_EDGE in (IEnumerable<F_EDGE>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(f_EDGE);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// DEDGE_T elements keep their angle and get zero magnitude.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyDEdgeToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<DEDGE_T>)
        {
            int num = 0;
            foreach (DEDGE_T dedge_T in (IEnumerable<DEDGE_T>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(dedge_T);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// These point-type copies give entries with coordinates only and with zero angle and zero
    /// magnitude.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyDPntToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<DPNT_T>)
        {
            int num = 0;
            foreach (DPNT_T dpnt_T in (IEnumerable<DPNT_T>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(dpnt_T);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyPntToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<PNT_T>)
        {
            int num = 0;
            foreach (PNT_T pnt_T in (IEnumerable<PNT_T>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(pnt_T);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// The type test is exact per element type, so a sequence of PointF is not accepted here and
    /// needs the next method.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyPointToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<Point>)
        {
            int num = 0;
            foreach (Point value in (IEnumerable<Point>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(value);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyPointFToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<PointF>)
        {
            int num = 0;
            foreach (PointF value in (IEnumerable<PointF>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(value);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyFviPointToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<CFviPoint>)
        {
            int num = 0;
            foreach (CFviPoint cfviPoint in (IEnumerable<CFviPoint>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(cfviPoint);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Each element converts itself through ToF_DEDGE, so the result depends on that type's own
    /// conversion.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyEdgeDataToEdgeResultD64(object src, CFviEdgeResultD64 dst)
    {
        if (src is IEnumerable<CFviEdgeData>)
        {
            int num = 0;
            foreach (CFviEdgeData src2 in (IEnumerable<CFviEdgeData>)src)
            {
                F_DEDGE f_DEDGE = Module1.ToFDedge(src2);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_DEDGE;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Every field is rounded, the angle after conversion from radians to degrees and the magnitude
    /// after multiplying by 16384; q π/4 and mag 0.25 become 45 and 4096.
    /// </summary>
    internal static F_EDGE ToFEdge(F_DEDGE src)
    {
        return F_EDGE.init(FVIL.Math.Round(src.x), FVIL.Math.Round(src.y), FVIL.Math.Round(FVIL.Math.RadToDeg(src.q)), FVIL.Math.Round(src.mag * 16384.0));
    }
    /// <summary>
    /// The angle is treated as radians and turned into whole degrees, and the magnitude is zero.
    /// </summary>
    internal static F_EDGE ToFEdge(DEDGE_T src)
    {
        return F_EDGE.init(FVIL.Math.Round(src.x), FVIL.Math.Round(src.y), FVIL.Math.Round(FVIL.Math.RadToDeg(src.q)), 0);
    }
    internal static F_EDGE ToFEdge(DPNT_T src)
    {
        return F_EDGE.init(FVIL.Math.Round(src.x), FVIL.Math.Round(src.y), 0, 0);
    }
    /// <summary>
    /// PNT_T and Point coordinates are passed without rounding, unlike the fractional sources.
    /// </summary>
    internal static F_EDGE ToFEdge(PNT_T src)
    {
        return F_EDGE.init(src.x, src.y, 0, 0);
    }
    internal static F_EDGE ToFEdge(Point src)
    {
        return F_EDGE.init(src.X, src.Y, 0, 0);
    }
    internal static F_EDGE ToFEdge(PointF src)
    {
        // PointF and CFviPoint coordinates are rounded to whole values before they are stored.
        return F_EDGE.init(FVIL.Math.Round(src.X), FVIL.Math.Round(src.Y), 0, 0);
    }
    internal static F_EDGE ToFEdge(CFviPoint src)
    {
        return F_EDGE.init(FVIL.Math.Round(src.X), FVIL.Math.Round(src.Y), 0, 0);
    }
    internal static F_EDGE ToFEdge(CFviEdgeData src)
    {
        return src.ToF_EDGE();
    }
    /// <summary>
    /// The reader must be on an F_EDGE element; the serializer is built again on each call.
    /// </summary>
    internal static F_EDGE DeserializeFEdge(XmlReader reader)
    {
        return (F_EDGE)new XmlSerializer(typeof(F_EDGE)).Deserialize(reader);
    }
    /// <summary>
    /// Reinterprets Body as a native object pointer, the same as the D64 helper.
    /// </summary>
    internal static unsafe CFvObject* EdgeI32NativeObjectBody(CFviObject src)
    {
        IntPtr body = src.Body;
        return (CFvObject*)((void*)body);
    }
    /// <summary>
    /// F_EDGE values are stored without conversion at sequential indices; false means src was not
    /// an F_EDGE sequence and dst was left unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyFEdgeToEdgeResultI32(object src, CFviEdgeResultI32 dst)
    {
        if (src is IEnumerable<F_EDGE>)
        {
            int num = 0;
            foreach (F_EDGE f_EDGE in (IEnumerable<F_EDGE>)src)
            {
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_EDGE;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Mirrors CopyFEdgeToEdgeResultD64 the other way: an entry with magnitude 0.5 is stored as
    /// 8192.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyFDEdgeToEdgeResultI32(object src, CFviEdgeResultI32 dst)
    {
        if (src is IEnumerable<F_DEDGE>)
        {
            int num = 0;
            foreach (F_DEDGE src2 in (IEnumerable<F_DEDGE>)src)
            {
                // Each F_DEDGE is rounded and rescaled through ToFEdge, so fractional coordinates and
                // angles are lost in the I32 result.
                F_EDGE f_EDGE = Module1.ToFEdge(src2);
                int num2 = num;
                num = num2 + 1;
                dst[num2] = f_EDGE;
            }
            return true;
        }
        return false;
    }
}
