/*
 * Bridges the managed FVIL wrapper types and native FVCL objects for filter, geometric transform,
 * Hough, morphology and measurement code. The Copy*ToEdgeResultI32 helpers check the runtime type
 * of an object, convert each element with ToFEdge and write it into successive destination slots.
 * The Get* helpers read one typed value from SerializationInfo by name, and the Copy*Result
 * helpers clone into, or copy onto, a result object. The *ToFvi* converters read doubles at fixed
 * byte offsets of native structures. Reallocate, Release and DecrementCount share one native
 * buffer layout: a data pointer at offset 32 and int counters at offsets 16, 20 and 24.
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
using braderio;
using FVIL;
using FVIL.Data;
using FVIL.Edge;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns false and leaves dst untouched when src is not a sequence of DEDGE_T, which includes
    /// a null src because `is` is false for null. On a match, element n goes to dst[n]. Three edges
    /// fill dst[0], dst[1] and dst[2]. dst is not resized here, so its indexer must already accept
    /// every index the sequence reaches.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyDEdgeToEdgeResultI32(object src,
                             CFviEdgeResultI32      dst)
    {
        if (src is IEnumerable<DEDGE_T>)
        {
            int i = 0;
            foreach (DEDGE_T e in (IEnumerable<DEDGE_T>)src)
                dst[i++] = ToFEdge(e);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works like CopyDEdgeToEdgeResultI32, but for sequences of DPNT_T.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyDPntToEdgeResultI32(object src,
                             CFviEdgeResultI32      dst)
    {
        if (src is IEnumerable<DPNT_T>)
        {
            int i = 0;
            foreach (DPNT_T e in (IEnumerable<DPNT_T>)src)
                dst[i++] = ToFEdge(e);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works the same way for sequences of PNT_T; any other runtime type returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyPntToEdgeResultI32(object src,
                             CFviEdgeResultI32      dst)
    {
        if (src is IEnumerable<PNT_T>)
        {
            int i = 0;
            foreach (PNT_T e in (IEnumerable<PNT_T>)src)
                dst[i++] = ToFEdge(e);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works the same way for System.Drawing.Point sequences; a List&lt;Point&gt; or a Point[] both
    /// match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyPointToEdgeResultI32(object src,
                             CFviEdgeResultI32      dst)
    {
        if (src is IEnumerable<Point>)
        {
            int i = 0;
            foreach (Point e in (IEnumerable<Point>)src)
                dst[i++] = ToFEdge(e);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works the same way for PointF sequences. ToFEdge receives the float coordinates and performs
    /// any conversion itself.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyPointFToEdgeResultI32(object src,
                             CFviEdgeResultI32      dst)
    {
        if (src is IEnumerable<PointF>)
        {
            int i = 0;
            foreach (PointF e in (IEnumerable<PointF>)src)
                dst[i++] = ToFEdge(e);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works the same way for sequences of CFviPoint.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyFviPointToEdgeResultI32(object src,
                             CFviEdgeResultI32      dst)
    {
        if (src is IEnumerable<CFviPoint>)
        {
            int i = 0;
            foreach (CFviPoint e in (IEnumerable<CFviPoint>)src)
                dst[i++] = ToFEdge(e);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works the same way for sequences of CFviEdgeData.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CopyEdgeDataToEdgeResultI32(object src,
                             CFviEdgeResultI32      dst)
    {
        if (src is IEnumerable<CFviEdgeData>)
        {
            int i = 0;
            foreach (CFviEdgeData e in (IEnumerable<CFviEdgeData>)src)
                dst[i++] = ToFEdge(e);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each Get* helper like this one ignores its src argument and returns the value stored under
    /// name, cast to the parameter type. SerializationInfo.GetValue throws when no entry has that
    /// name, so a missing field fails the whole deserialization.
    /// </summary>
    internal static FVIL.Filter.CFviFilterKernel GetFilterKernel(SerializationInfo info, string name, FVIL.Filter.CFviFilterKernel src)
    { return (FVIL.Filter.CFviFilterKernel)info.GetValue(name, typeof(FVIL.Filter.CFviFilterKernel)); }

    internal static FVIL.Filter.BFilterColor GetBFilterColor(SerializationInfo info, string name, FVIL.Filter.BFilterColor src)
    { return (FVIL.Filter.BFilterColor)info.GetValue(name, typeof(FVIL.Filter.BFilterColor)); }

    internal static FVIL.Filter.BFilterDirect GetBFilterDirect(SerializationInfo info, string name, FVIL.Filter.BFilterDirect src)
    { return (FVIL.Filter.BFilterDirect)info.GetValue(name, typeof(FVIL.Filter.BFilterDirect)); }

    internal static FVIL.Filter.CannyEdgeThresholdMode GetCannyEdgeThresholdMode(SerializationInfo info, string name, FVIL.Filter.CannyEdgeThresholdMode src)
    { return (FVIL.Filter.CannyEdgeThresholdMode)info.GetValue(name, typeof(FVIL.Filter.CannyEdgeThresholdMode)); }

    internal static FVIL.Filter.DistanceTransformMode GetDistanceTransformMode(SerializationInfo info, string name, FVIL.Filter.DistanceTransformMode src)
    { return (FVIL.Filter.DistanceTransformMode)info.GetValue(name, typeof(FVIL.Filter.DistanceTransformMode)); }

    /// <summary>
    /// The method name differs from the type name only to say it reads FVIL.Filter.ProcMode.
    /// </summary>
    internal static FVIL.Filter.ProcMode GetFilterProcMode(SerializationInfo info, string name, FVIL.Filter.ProcMode src)
    { return (FVIL.Filter.ProcMode)info.GetValue(name, typeof(FVIL.Filter.ProcMode)); }

    internal static FVIL.Filter.DerivativeDirection GetDerivativeDirection(SerializationInfo info, string name, FVIL.Filter.DerivativeDirection src)
    { return (FVIL.Filter.DerivativeDirection)info.GetValue(name, typeof(FVIL.Filter.DerivativeDirection)); }

    internal static FVIL.Filter.KirschCalcMode GetKirschCalcMode(SerializationInfo info, string name, FVIL.Filter.KirschCalcMode src)
    { return (FVIL.Filter.KirschCalcMode)info.GetValue(name, typeof(FVIL.Filter.KirschCalcMode)); }

    internal static FVIL.Filter.MatrixType GetMatrixType(SerializationInfo info, string name, FVIL.Filter.MatrixType src)
    { return (FVIL.Filter.MatrixType)info.GetValue(name, typeof(FVIL.Filter.MatrixType)); }

    internal static FVIL.Filter.MedianMxNBorderMode GetMedianMxNBorderMode(SerializationInfo info, string name, FVIL.Filter.MedianMxNBorderMode src)
    { return (FVIL.Filter.MedianMxNBorderMode)info.GetValue(name, typeof(FVIL.Filter.MedianMxNBorderMode)); }

    internal static FVIL.Filter.PrewittCalcMode GetPrewittCalcMode(SerializationInfo info, string name, FVIL.Filter.PrewittCalcMode src)
    { return (FVIL.Filter.PrewittCalcMode)info.GetValue(name, typeof(FVIL.Filter.PrewittCalcMode)); }

    internal static FVIL.Filter.RobinsonCalcMode GetRobinsonCalcMode(SerializationInfo info, string name, FVIL.Filter.RobinsonCalcMode src)
    { return (FVIL.Filter.RobinsonCalcMode)info.GetValue(name, typeof(FVIL.Filter.RobinsonCalcMode)); }

    internal static FVIL.Filter.SobelCalcMode GetSobelCalcMode(SerializationInfo info, string name, FVIL.Filter.SobelCalcMode src)
    { return (FVIL.Filter.SobelCalcMode)info.GetValue(name, typeof(FVIL.Filter.SobelCalcMode)); }

    /// <summary>
    /// Reads the FVIL.Filter ObjectColor. The DRAVELIN.Hough ObjectColor is read separately by
    /// GetHoughObjectColor.
    /// </summary>
    internal static FVIL.Filter.ObjectColor GetFilterObjectColor(SerializationInfo info, string name, FVIL.Filter.ObjectColor src)
    { return (FVIL.Filter.ObjectColor)info.GetValue(name, typeof(FVIL.Filter.ObjectColor)); }

    internal static FVIL.Filter.LineMode GetLineMode(SerializationInfo info, string name, FVIL.Filter.LineMode src)
    { return (FVIL.Filter.LineMode)info.GetValue(name, typeof(FVIL.Filter.LineMode)); }

    internal static FVIL.Filter.ThinningMode GetThinningMode(SerializationInfo info, string name, FVIL.Filter.ThinningMode src)
    { return (FVIL.Filter.ThinningMode)info.GetValue(name, typeof(FVIL.Filter.ThinningMode)); }

    /// <summary>
    /// Reads the named Point through ReadXmlElement and casts the result.
    /// </summary>
    internal static Point ReadPoint(XmlReader reader, string name)
    { return (Point)ReadXmlElement(reader, name, typeof(Point)); }

    /// <summary>
    /// Reads a FVIL.GeoTrans sampling mode through the same name-based lookup.
    /// </summary>
    internal static FVIL.GeoTrans.SamplingMode GetGeoTransSamplingMode(SerializationInfo info, string name, FVIL.GeoTrans.SamplingMode src)
    { return (FVIL.GeoTrans.SamplingMode)info.GetValue(name, typeof(FVIL.GeoTrans.SamplingMode)); }

    internal static FVIL.GeoTrans.MirrorDirection GetMirrorDirection(SerializationInfo info, string name, FVIL.GeoTrans.MirrorDirection src)
    { return (FVIL.GeoTrans.MirrorDirection)info.GetValue(name, typeof(FVIL.GeoTrans.MirrorDirection)); }

    /// <summary>
    /// X is read from byte 16 and Y from byte 24 past src. src must point to a live native point,
    /// because nothing here checks for null.
    /// </summary>
    internal static CFviPoint GeoTransToFviPoint(FVCL.Data.CFvPoint* src)
    {
        // The two coordinates are read as doubles at byte offsets 24 and 28 of the native point,
        // so this depends on that exact native layout.
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    /// <summary>
    /// The native angle is converted to degrees by GetDegrees and then wrapped in a new CFviAngle.
    /// </summary>
    internal static CFviAngle GeoTransToFviAngle(FVCL.Data.CFvAngle* src)
    {
        return new CFviAngle(GetDegrees(src));
    }

    /// <summary>
    /// Uses the same layout as GeoTransToFviPoint: X at byte 16, Y at byte 24.
    /// </summary>
    internal static CFviPoint MatrixToFviPoint(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    /// <summary>
    /// The doubles at bytes 16, 24 and 32 are passed to the CFviLine constructor in that order.
    /// </summary>
    internal static CFviLine MatrixToFviLine(FVCL.Data.CFvLine* src)
    {
        // The three line values are read as doubles at offsets 20, 28 and 40, in the order the
        // constructor takes them.
        return new CFviLine(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24), *(double*)((byte*)src + 32));
    }

    /// <summary>
    /// St gets X and Y from bytes 32 and 40. Ed gets them from bytes 64 and 72.
    /// </summary>
    internal static CFviLineSegment MatrixToFviLineSegment(FVCL.Data.CFvLineSegment* src)
    {
        CFviLineSegment ret = default(CFviLineSegment);
        // Start and end points lie at offsets 40/40 and 64/72 of the native segment; the bytes
        // between them are not read.
        ret.St = new CFviPoint(*(double*)((byte*)src + 32), *(double*)((byte*)src + 40));
        ret.Ed = new CFviPoint(*(double*)((byte*)src + 64), *(double*)((byte*)src + 72));
        return ret;
    }

    /// <summary>
    /// The returned pointer refers to the same native memory as src.Body; nothing is copied. A null
    /// src throws before Body is read.
    /// </summary>
    internal static FVCL.Data.CFvMatrix* MatrixBody(CFviObject src)
    {
        IntPtr   _src = src.Body;
        return (FVCL.Data.CFvMatrix*)_src.ToPointer();
    }

    /// <summary>
    /// Reinterprets Body as a native line Hough parameter block, in the same way as MatrixBody.
    /// </summary>
    internal static FVCL.Hough.CFvLineHoughParam* LineHoughParamBody(CFviObject src)
    {
        IntPtr   _src = src.Body;
        return (FVCL.Hough.CFvLineHoughParam*)_src.ToPointer();
    }

    /// <summary>
    /// Reinterprets Body as a native circle Hough parameter block.
    /// </summary>
    internal static FVCL.Hough.CFvCircleHoughParam* CircleHoughParamBody(CFviObject src)
    {
        IntPtr   _src = src.Body;
        return (FVCL.Hough.CFvCircleHoughParam*)_src.ToPointer();
    }

    internal static FVIL.Hough.CFviLineHoughParam GetLineHoughParam(SerializationInfo info, string name, FVIL.Hough.CFviLineHoughParam src)
    { return (FVIL.Hough.CFviLineHoughParam)info.GetValue(name, typeof(FVIL.Hough.CFviLineHoughParam)); }

    internal static DRAVELIN.Hough.RefineFlag GetRefineFlag(SerializationInfo info, string name, DRAVELIN.Hough.RefineFlag src)
    { return (DRAVELIN.Hough.RefineFlag)info.GetValue(name, typeof(DRAVELIN.Hough.RefineFlag)); }

    /// <summary>
    /// A null src returns null and leaves dst untouched. A null dst returns a new object made by
    /// cloning src. Otherwise dst is overwritten through CopyFrom, and CopyFrom's return value is
    /// returned. Callers should therefore use the returned reference rather than assume dst was
    /// filled.
    /// </summary>
    internal static FVIL.Hough.CFviLineHoughResult CopyLineHoughResult(FVIL.Hough.CFviLineHoughResult src, FVIL.Hough.CFviLineHoughResult dst)
    {
        if (src == null)
            return null;
        if (dst == null)
            return (FVIL.Hough.CFviLineHoughResult)((ICloneable)src).Clone();
        return (FVIL.Hough.CFviLineHoughResult)((IFviCopyable)dst).CopyFrom(src);
    }

    /// <summary>
    /// Reads the Hough continue option stored under name; the src argument is not used.
    /// </summary>
    internal static DRAVELIN.Hough.ContinueOption GetHoughContinueOption(SerializationInfo info, string name, DRAVELIN.Hough.ContinueOption src)
    { return (DRAVELIN.Hough.ContinueOption)info.GetValue(name, typeof(DRAVELIN.Hough.ContinueOption)); }

    /// <summary>
    /// Converts the angle in the same way as GeoTransToFviAngle.
    /// </summary>
    internal static CFviAngle LineHoughToFviAngle(FVCL.Data.CFvAngle* src)
    {
        return new CFviAngle(GetDegrees(src));
    }

    /// <summary>
    /// St comes from bytes 32 and 40, Ed from bytes 64 and 72, and the angle object from byte 80.
    /// Center comes from bytes 120 and 128, which lie past the embedded angle.
    /// </summary>
    internal static CFviRectangle LineHoughToFviRectangle(FVCL.Data.CFvRectangle* src)
    {
        CFviRectangle ret = default(CFviRectangle);
        ret.St = new CFviPoint(*(double*)((byte*)src + 32), *(double*)((byte*)src + 40));
        ret.Ed = new CFviPoint(*(double*)((byte*)src + 64), *(double*)((byte*)src + 72));
        // The angle is an embedded native angle object at offset 80, so it is read through GetDegrees
        // instead of as a raw double.
        ret.Angle = new CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)((byte*)src + 80)));
        ret.Center = new CFviPoint(*(double*)((byte*)src + 120), *(double*)((byte*)src + 128));
        return ret;
    }

    /// <summary>
    /// Reads a whole CFviLineHoughData array under one name; there is no src argument to ignore.
    /// </summary>
    internal static FVIL.Hough.CFviLineHoughData[] GetLineHoughDataArray(SerializationInfo info, string name)
    { return (FVIL.Hough.CFviLineHoughData[])info.GetValue(name, typeof(FVIL.Hough.CFviLineHoughData[])); }

    /// <summary>
    /// A new XmlSerializer is built on every call. The reader must be positioned on the element for
    /// one CFviLineHoughData, and malformed XML makes Deserialize throw InvalidOperationException.
    /// </summary>
    internal static FVIL.Hough.CFviLineHoughData DeserializeLineHoughData(XmlReader reader)
    { return (FVIL.Hough.CFviLineHoughData)new XmlSerializer(typeof(FVIL.Hough.CFviLineHoughData)).Deserialize(reader);}

    internal static FVIL.Hough.CFviCircleHoughParam GetCircleHoughParam(SerializationInfo info, string name, FVIL.Hough.CFviCircleHoughParam src)
    { return (FVIL.Hough.CFviCircleHoughParam)info.GetValue(name, typeof(FVIL.Hough.CFviCircleHoughParam)); }

    /// <summary>
    /// Uses the same null rules as CopyLineHoughResult: a null src gives null, a null dst gives a
    /// clone, and otherwise the result is dst.CopyFrom(src).
    /// </summary>
    internal static FVIL.Hough.CFviCircleHoughResult CopyCircleHoughResult(FVIL.Hough.CFviCircleHoughResult src, FVIL.Hough.CFviCircleHoughResult dst)
    {
        if (src == null)
            return null;
        if (dst == null)
            return (FVIL.Hough.CFviCircleHoughResult)((ICloneable)src).Clone();
        return (FVIL.Hough.CFviCircleHoughResult)((IFviCopyable)dst).CopyFrom(src);
    }

    internal static DRAVELIN.Hough.ObjectColor GetHoughObjectColor(SerializationInfo info, string name, DRAVELIN.Hough.ObjectColor src)
    { return (DRAVELIN.Hough.ObjectColor)info.GetValue(name, typeof(DRAVELIN.Hough.ObjectColor)); }

    /// <summary>
    /// Reads the circle Hough data array stored under name.
    /// </summary>
    internal static FVIL.Hough.CFviCircleHoughData[] GetCircleHoughDataArray(SerializationInfo info, string name)
    { return (FVIL.Hough.CFviCircleHoughData[])info.GetValue(name, typeof(FVIL.Hough.CFviCircleHoughData[])); }

    /// <summary>
    /// Deserializes one CFviCircleHoughData from the reader's current element, using a fresh
    /// serializer each time.
    /// </summary>
    internal static FVIL.Hough.CFviCircleHoughData DeserializeCircleHoughData(XmlReader reader)
    { return (FVIL.Hough.CFviCircleHoughData)new XmlSerializer(typeof(FVIL.Hough.CFviCircleHoughData)).Deserialize(reader);}

    /// <summary>
    /// Uses the same byte layout as MatrixToFviLine: 16, 24 and 32.
    /// </summary>
    internal static CFviLine CircleHoughToFviLine(FVCL.Data.CFvLine* src)
    {
        return new CFviLine(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24), *(double*)((byte*)src + 32));
    }

    /// <summary>
    /// X is read from byte 32, Y from byte 40 and Radius from byte 48.
    /// </summary>
    internal static CFviCircle CircleHoughToFviCircle(FVCL.Data.CFvCircle* src)
    {
        CFviCircle ret = default(CFviCircle);
        // Center and radius are doubles at offsets 40, 40 and 48 of the native circle.
        ret.X = *(double*)((byte*)src + 32);
        ret.Y = *(double*)((byte*)src + 40);
        ret.Radius = *(double*)((byte*)src + 48);
        return ret;
    }

    /// <summary>
    /// X, Y, AxisX and AxisY are read from bytes 32, 40, 48 and 56. The angle is an embedded native
    /// angle at byte 64, converted through GetDegrees.
    /// </summary>
    internal static CFviEllipse CircleHoughToFviEllipse(FVCL.Data.CFvEllipse* src)
    {
        CFviEllipse ret = default(CFviEllipse);
        ret.X = *(double*)((byte*)src + 32);
        ret.Y = *(double*)((byte*)src + 40);
        ret.AxisX = *(double*)((byte*)src + 48);
        ret.AxisY = *(double*)((byte*)src + 56);
        ret.Angle = new CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)((byte*)src + 64)));
        return ret;
    }

    /// <summary>
    /// Negative sizes throw CFviException with INVALID_PARAMETER. A smaller size drops the tail,
    /// and a larger size appends value until Count equals size. For example, Count 2 with size 5
    /// appends value three times, while Count 2 with size 1 removes one item starting at index 1.
    /// Every appended slot holds the same value, so for a reference they all share one object.
    /// </summary>
    internal static void ResizeList(List<FVIL.Morphology.CFviStructureElement> target, int size, FVIL.Morphology.CFviStructureElement value)
    {
        if (size  < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::_list_tool<class FVIL::Morphology::CFviStructureElement ^>::resize");
        // diff holds the current Count, not a difference.
        int diff  = target.Count;
        if (size  < diff) target.RemoveRange(size, diff - size);
        else if (size  > diff)
        {
            for (int rest = size - diff; 0 < rest; --rest)
                target.Add(value);
        }
    }

    /// <summary>
    /// Both sequences are copied into lists first, so each is enumerated only once; a null argument
    /// makes the List constructor throw. Items are compared position by position, so order matters:
    /// [a, b] against [b, a] fails unless the type's != treats them as equal. The same reference,
    /// or null in both slots, counts as equal, while null in only one slot returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ItemsEqual(IEnumerable<FVIL.Morphology.CFviStructureElement> _ope1, IEnumerable<FVIL.Morphology.CFviStructureElement> _ope2)
    {
        List<FVIL.Morphology.CFviStructureElement> _mine = new List<FVIL.Morphology.CFviStructureElement>(_ope1);
        List<FVIL.Morphology.CFviStructureElement> _mele = new List<FVIL.Morphology.CFviStructureElement>(_ope2);
        if (_mine.Count != _mele.Count) return false;
        for (int i = 0; i < _mine.Count; ++i)
        {
            if (object.ReferenceEquals(_mine[i], _mele[i])) continue;
            if (object.ReferenceEquals(_mine[i], null) || object.ReferenceEquals(_mele[i], null)) return false;
            // Only pairs that are both non-null and distinct reach the type's own != operator.
            if (_mine[i] != _mele[i]) return false;
        }
        return true;
    }

    /// <summary>
    /// Reads a whole structure element list under one name; the src argument is not used.
    /// </summary>
    internal static List<FVIL.Morphology.CFviStructureElement> GetStructureElementList(SerializationInfo info, string name, List<FVIL.Morphology.CFviStructureElement> src)
    { return (List<FVIL.Morphology.CFviStructureElement>)info.GetValue(name, typeof(List<FVIL.Morphology.CFviStructureElement>)); }

    /// <summary>
    /// Reads the morphology mode stored under name.
    /// </summary>
    internal static DRAVELIN.Morphology.Mode GetMorphologyMode(SerializationInfo info, string name, DRAVELIN.Morphology.Mode src)
    { return (DRAVELIN.Morphology.Mode)info.GetValue(name, typeof(DRAVELIN.Morphology.Mode)); }

    /// <summary>
    /// Returns the image's native pointer without copying; a null src throws before Body is read.
    /// </summary>
    internal static FVCL.Data.CFvImage* MorphologyImageBody(CFviImage src)
    {
        IntPtr _src = src.Body;
        return (FVCL.Data.CFvImage*)_src.ToPointer();
    }

    /// <summary>
    /// Reinterprets the structure element's Body as its native counterpart.
    /// </summary>
    internal static FVCL.Morphology.CFvStructureElement* StructureElementBody(FVIL.Morphology.CFviStructureElement src)
    {
        IntPtr _src = src.Body;
        return (FVCL.Morphology.CFvStructureElement*)_src.ToPointer();
    }

    /// <summary>
    /// Reads the paired structure element setting stored under name.
    /// </summary>
    internal static DRAVELIN.Morphology.PairedSE GetPairedSE(SerializationInfo info, string name, DRAVELIN.Morphology.PairedSE src)
    { return (DRAVELIN.Morphology.PairedSE)info.GetValue(name, typeof(DRAVELIN.Morphology.PairedSE)); }

    /// <summary>
    /// Uses the same point layout as the other converters: bytes 16 and 24.
    /// </summary>
    internal static CFviPoint MorphologyToFviPoint(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    /// <summary>
    /// Reads the line from bytes 16, 24 and 32, in the same way as the Matrix and CircleHough
    /// versions.
    /// </summary>
    internal static CFviLine MorphologyToFviLine(FVCL.Data.CFvLine* src)
    {
        return new CFviLine(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24), *(double*)((byte*)src + 32));
    }

    /// <summary>
    /// Uses the same circle layout as CircleHoughToFviCircle: bytes 32, 40 and 48.
    /// </summary>
    internal static CFviCircle MorphologyToFviCircle(FVCL.Data.CFvCircle* src)
    {
        CFviCircle ret = default(CFviCircle);
        ret.X = *(double*)((byte*)src + 32);
        ret.Y = *(double*)((byte*)src + 40);
        ret.Radius = *(double*)((byte*)src + 48);
        return ret;
    }

    /// <summary>
    /// Uses the same ellipse layout as CircleHoughToFviEllipse, with the angle object at byte 64.
    /// </summary>
    internal static CFviEllipse MorphologyToFviEllipse(FVCL.Data.CFvEllipse* src)
    {
        CFviEllipse ret = default(CFviEllipse);
        ret.X = *(double*)((byte*)src + 32);
        ret.Y = *(double*)((byte*)src + 40);
        ret.AxisX = *(double*)((byte*)src + 48);
        ret.AxisY = *(double*)((byte*)src + 56);
        ret.Angle = new CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)((byte*)src + 64)));
        return ret;
    }

    /// <summary>
    /// Each element takes 8 bytes, so a count of 5 at offset 24 allocates 40 bytes and, on success,
    /// sets offset 20 to 5. When allocation fails, offset 32 is left null and false is returned
    /// before offset 20 is updated. When no earlier block existed, Release is skipped, so offsets
    /// 16 and 20 keep their old values.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Reallocate(FVCL.nz* buffer)
    {
        // A nonzero word at offset 32 means a block is already held; it is released first so
        // reallocating never leaks the old block.
        if (*(void**)((byte*)buffer + 32) != null)
            Release(buffer);
        // The word at offset 24 is the requested count; when it is zero no block is allocated and
        // offset 32 stays zero from the release above.
        uint count = (uint)*(int*)((byte*)buffer + 24);
        if (count != 0u)
        {
            // 536870911 is the largest count whose value shifted left by 3 still fits in a uint.
            // The next count, 536870912, would wrap to 0, so any larger count asks Malloc for
            // uint.MaxValue bytes instead.
            uint bytes = (count <= 536870911u) ? count << 3 : uint.MaxValue;
            void* data = Malloc(bytes);
            *(void**)((byte*)buffer + 32) = data;
            if (data == null)
                return false;
        }
        *(int*)((byte*)buffer + 20) = *(int*)((byte*)buffer + 24);
        // Only after a successful allocation, or a zero count, is offset 20 set equal to the count
        // at offset 24.
        return true;
    }

    /// <summary>
    /// Offset 24 is left alone, so a following Reallocate asks for the same count again.
    /// </summary>
    internal static void Release(FVCL.nz* buffer)
    {
        // The pointer at offset 32 is freed only when nonzero, so calling this on a buffer that
        // holds nothing just clears the two counters.
        void* data = *(void**)((byte*)buffer + 32);
        if (data != null)
        {
            Free(data);
            *(void**)((byte*)buffer + 32) = null;
        }
        *(int*)((byte*)buffer + 16) = 0;
        *(int*)((byte*)buffer + 20) = 0;
    }

    /// <summary>
    /// Only offset 16 changes. The block at offset 32 and the counter at offset 20 stay as they
    /// were.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DecrementCount(FVCL.nz* buffer)
    {
        // Fails when no block is held at offset 32, and also when the count at offset 16 is
        // already zero, so that counter never goes below zero.
        if (*(void**)((byte*)buffer + 32) == null)
            return false;
        // On success the count at offset 16 drops by exactly one.
        uint used = (uint)*(int*)((byte*)buffer + 16);
        if (used == 0u)
            return false;
        *(int*)((byte*)buffer + 16) = (int)used - 1;
        return true;
    }

    /// <summary>
    /// obj is never read, so any pointer, including null, gives the same result.
    /// </summary>
    internal static int GetTypeId(FVCL.co* obj)
    {
        // Always reports id 10, the only id TryGetObject accepts.
        return 10;
    }

    /// <summary>
    /// On success val receives the same address as obj, unconverted. Nothing about obj itself is
    /// checked, so val must point to writable storage.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryGetObject(FVCL.co* obj, int id, void** val)
    {
        // Only id 10, the value that GetTypeId reports, is accepted; any other id leaves val unwritten
        // and returns false.
        if (10 != id)
            return false;
        *val = obj;
        return true;
    }


    /// <summary>
    /// Reads the histogram result stored under name; the src argument is not used.
    /// </summary>
    internal static FVIL.Measure.CFviHistogramResult GetHistogramResult(SerializationInfo info, string name, FVIL.Measure.CFviHistogramResult src)
    { return (FVIL.Measure.CFviHistogramResult)info.GetValue(name, typeof(FVIL.Measure.CFviHistogramResult)); }

    /// <summary>
    /// Follows the same null and copy rules as the Hough result copies: a null src gives null, a
    /// null dst gives a clone of src, and otherwise the value CopyFrom returns is passed back.
    /// </summary>
    internal static FVIL.Measure.CFviHistogramResult CopyHistogramResult(FVIL.Measure.CFviHistogramResult src, FVIL.Measure.CFviHistogramResult dst)
    {
        if (src == null)
            return null;
        if (dst == null)
            return (FVIL.Measure.CFviHistogramResult)((ICloneable)src).Clone();
        return (FVIL.Measure.CFviHistogramResult)((IFviCopyable)dst).CopyFrom(src);
    }

    /// <summary>
    /// Reads a whole uint array under one name.
    /// </summary>
    internal static uint[] GetUInt32Array(SerializationInfo info, string name)
    { return (uint[])info.GetValue(name, typeof(uint[])); }


    /// <summary>
    /// Reads the FVIL.Measure direction stored under name.
    /// </summary>
    internal static FVIL.Measure.Direction GetMeasureDirection(SerializationInfo info, string name, FVIL.Measure.Direction src)
    { return (FVIL.Measure.Direction)info.GetValue(name, typeof(FVIL.Measure.Direction)); }

    /// <summary>
    /// Reads the projection result stored under name.
    /// </summary>
    internal static FVIL.Measure.CFviProjectionResult GetProjectionResult(SerializationInfo info, string name, FVIL.Measure.CFviProjectionResult src)
    { return (FVIL.Measure.CFviProjectionResult)info.GetValue(name, typeof(FVIL.Measure.CFviProjectionResult)); }

    /// <summary>
    /// Uses the same rules again: a null src gives null, a null dst gives a clone, and otherwise
    /// the result of dst.CopyFrom(src) is returned.
    /// </summary>
    internal static FVIL.Measure.CFviProjectionResult CopyProjectionResult(FVIL.Measure.CFviProjectionResult src, FVIL.Measure.CFviProjectionResult dst)
    {
        if (src == null)
            return null;
        if (dst == null)
            return (FVIL.Measure.CFviProjectionResult)((ICloneable)src).Clone();
        return (FVIL.Measure.CFviProjectionResult)((IFviCopyable)dst).CopyFrom(src);
    }

    /// <summary>
    /// Uses the same rectangle layout as LineHoughToFviRectangle: St at 32/40, Ed at 64/72, the
    /// angle at 80 and Center at 120/128.
    /// </summary>
    internal static CFviRectangle MeasureToFviRectangle(FVCL.Data.CFvRectangle* src)
    {
        CFviRectangle ret = default(CFviRectangle);
        ret.St = new CFviPoint(*(double*)((byte*)src + 32), *(double*)((byte*)src + 40));
        ret.Ed = new CFviPoint(*(double*)((byte*)src + 64), *(double*)((byte*)src + 72));
        ret.Angle = new CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)((byte*)src + 80)));
        ret.Center = new CFviPoint(*(double*)((byte*)src + 120), *(double*)((byte*)src + 128));
        return ret;
    }
}
