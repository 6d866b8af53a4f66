/*
 * Static helpers that move data between managed FVIL objects and native FVCL memory. The pointer
 * helpers read and write native array, list and iterator fields at fixed byte offsets. Other
 * helpers turn native points, rectangles, angles and image sizes into managed values, and typed
 * wrappers cast values read from SerializationInfo or through ReadXmlElement. CloneFigure
 * deep-copies figures, and the Copy* methods fill a CFviGdiPoints from sequences of point-like
 * records. There is no shared state: each helper works only on its arguments, and every pointer
 * passed in must address memory laid out as the offsets assume.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using FVIL.Data;
using FVIL.GDI;
using braderio;

internal partial class Module1
{
    #region 配列
    /// <summary>
    /// Dereferences the pointer stored at byte offset 16 of the owner, so a null or stale owner
    /// faults here rather than yielding null.
    /// </summary>
    internal static unsafe FVCL.cr* GetArrayBody(FVCL.cp* owner)
    {
        return *(FVCL.cr**)((byte*)owner + 16);
    }

    /// <summary>
    /// Reads the same offset-16 field as GetArrayBody; the two differ only in name.
    /// </summary>
    internal static unsafe FVCL.cr* GetArrayBodyConst(FVCL.cp* owner)
    {
        return *(FVCL.cr**)((byte*)owner + 16);
    }

    /// <summary>
    /// An iterator keeps its body pointer at the same offset 16 as an array owner, so both kinds of
    /// object resolve to a body the same way.
    /// </summary>
    internal static unsafe FVCL.cr* GetIteratorBody(FVCL.cq* iterator)
    {
        return *(FVCL.cr**)((byte*)iterator + 16);
    }

    /// <summary>
    /// The iterator keeps its body pointer at offset 16 and its current position at offset 20, so
    /// both readers depend on that layout.
    /// </summary>
    internal static unsafe uint GetIteratorPosition(FVCL.cq* iterator)
    {
        // Reads the position as an unsigned 32-bit value at byte offset 24 of the iterator.
        return *(uint*)((byte*)iterator + 24);
    }

    /// <summary>
    /// The element count is the uint at offset 16 of the body; the list helpers read a list body
    /// the same way.
    /// </summary>
    internal static unsafe uint GetArrayCount(FVCL.cr* body)
    {
        return *(uint*)((byte*)body + 16);
    }

    internal static unsafe uint GetArrayLastIndex(FVCL.cr* body)
    {
        // The count is read directly from the body rather than through GetArrayCount, so both
        // methods depend on the same offset.
        uint count = *(uint*)((byte*)body + 16);
        // An empty body reports 0, the same as a one-element body, so callers must check the count
        // to tell them apart; for example, a count of 5 gives 4.
        return count == 0u ? 0u : count - 1u;
    }

    /// <summary>
    /// Capacity sits at offset 20, after the count at 16; the increase value lives further on at
    /// 24.
    /// </summary>
    internal static unsafe uint GetArrayCapacity(FVCL.cr* body)
    {
        // The capacity is the uint at offset 20, directly after the count.
        return *(uint*)((byte*)body + 20);
    }

    /// <summary>
    /// Writes the increase at offset 28 and returns the value it was given, so a call can be used
    /// inside an expression.
    /// </summary>
    internal static unsafe uint SetArrayIncrease(FVCL.cr* body, uint uiIncrease)
    {
        *(uint*)((byte*)body + 28) = uiIncrease;
        return uiIncrease;
    }

    internal static unsafe uint GetArrayIncrease(FVCL.cr* body)
    {
        // Reads back the same offset-28 field that SetArrayIncrease writes.
        return *(uint*)((byte*)body + 28);
    }
    #endregion

    #region 画像サイズ
    internal static unsafe FVIL.ImageSize ToImageSize(FVCL.ImageSize* src)
    {
        // The native structure is read as a run of 32-bit ints, and the first one is skipped.
        int* values = (int*)src;
        // Ints 1 to 6 go to the constructor in order; the third and sixth are cast to the
        // ImageType and ImageInfo enums with no range check, so an undefined number becomes an
        // unnamed enum value.
        return new FVIL.ImageSize(values[1], values[2], (FVIL.ImageType)values[3], values[4], values[5], (FVIL.ImageInfo)values[6]);
    }

    /// <summary>
    /// Same layout and conversion as ToImageSize.
    /// </summary>
    internal static unsafe FVIL.ImageSize ToImageSize2(FVCL.ImageSize* src)
    {
        int* values = (int*)src;
        return new FVIL.ImageSize(values[1], values[2], (FVIL.ImageType)values[3], values[4], values[5], (FVIL.ImageInfo)values[6]);
    }
    #endregion

    #region 直列化データの読み込み
    /// <summary>
    /// Each getter in this region returns info.GetValue for the named entry cast to the target
    /// type; a missing name throws SerializationException, and a stored value of another type fails
    /// at the cast.
    /// </summary>
    internal static FVIL.PixelMode GetPixelMode(SerializationInfo info, string name, FVIL.PixelMode src)
    {
        return (FVIL.PixelMode)info.GetValue(name, typeof(FVIL.PixelMode));
    }

    internal static FVIL.File.TiffCompressionMode GetTiffCompressionMode(SerializationInfo info, string name, FVIL.File.TiffCompressionMode src)
    {
        return (FVIL.File.TiffCompressionMode)info.GetValue(name, typeof(FVIL.File.TiffCompressionMode));
    }

    internal static CFviImage GetImage(SerializationInfo info, string name, CFviImage src)
    {
        return (CFviImage)info.GetValue(name, typeof(CFviImage));
    }

    internal static System.Drawing.Size GetSize(SerializationInfo info, string name, System.Drawing.Size src)
    {
        return (System.Drawing.Size)info.GetValue(name, typeof(System.Drawing.Size));
    }

    internal static System.Drawing.Point GetDrawingPoint(SerializationInfo info, string name, System.Drawing.Point src)
    {
        return (System.Drawing.Point)info.GetValue(name, typeof(System.Drawing.Point));
    }

    internal static double GetDouble(SerializationInfo info, string name, double src)
    {
        return (double)info.GetValue(name, typeof(double));
    }

    internal static BackBufferMode GetBackBufferMode(SerializationInfo info, string name, BackBufferMode src)
    {
        return (BackBufferMode)info.GetValue(name, typeof(BackBufferMode));
    }

    internal static CFviGdiBrush GetBrush(SerializationInfo info, string name, CFviGdiBrush src)
    {
        return (CFviGdiBrush)info.GetValue(name, typeof(CFviGdiBrush));
    }

    internal static byte GetByte(SerializationInfo info, string name, byte src)
    {
        return (byte)info.GetValue(name, typeof(byte));
    }

    /// <summary>
    /// Unlike most getters here, this one and GetOverlay, GetFigure and GetPoint take no fallback
    /// argument.
    /// </summary>
    internal static int GetInt32(SerializationInfo info, string name)
    {
        return (int)info.GetValue(name, typeof(int));
    }

    internal static CFviOverlay GetOverlay(SerializationInfo info, string name)
    {
        return (CFviOverlay)info.GetValue(name, typeof(CFviOverlay));
    }

    internal static CFviDrawGrid GetDrawGrid(SerializationInfo info, string name, CFviDrawGrid src)
    {
        return (CFviDrawGrid)info.GetValue(name, typeof(CFviDrawGrid));
    }

    internal static CFviDrawProcarea GetDrawProcarea(SerializationInfo info, string name, CFviDrawProcarea src)
    {
        return (CFviDrawProcarea)info.GetValue(name, typeof(CFviDrawProcarea));
    }

    internal static CFviDrawAscope GetDrawAscope(SerializationInfo info, string name, CFviDrawAscope src)
    {
        return (CFviDrawAscope)info.GetValue(name, typeof(CFviDrawAscope));
    }

    internal static CFviDrawPatternRegist GetDrawPatternRegist(SerializationInfo info, string name, CFviDrawPatternRegist src)
    {
        return (CFviDrawPatternRegist)info.GetValue(name, typeof(CFviDrawPatternRegist));
    }

    internal static CFviDrawPatternModify GetDrawPatternModify(SerializationInfo info, string name, CFviDrawPatternModify src)
    {
        return (CFviDrawPatternModify)info.GetValue(name, typeof(CFviDrawPatternModify));
    }

    internal static CFviAngle GetAngle(SerializationInfo info, string name, CFviAngle src)
    {
        return (CFviAngle)info.GetValue(name, typeof(CFviAngle));
    }

    internal static CFviFocusMarkParam GetFocusMarkParam(SerializationInfo info, string name, CFviFocusMarkParam src)
    {
        return (CFviFocusMarkParam)info.GetValue(name, typeof(CFviFocusMarkParam));
    }

    internal static ScalingMode GetScalingMode(SerializationInfo info, string name, ScalingMode src)
    {
        return (ScalingMode)info.GetValue(name, typeof(ScalingMode));
    }

    /// <summary>
    /// Reference types such as this one come back as whatever object was stored, including null.
    /// </summary>
    internal static CFviGdiFigure GetFigure(SerializationInfo info, string name)
    {
        return (CFviGdiFigure)info.GetValue(name, typeof(CFviGdiFigure));
    }

    internal static FigureStyle GetFigureStyle(SerializationInfo info, string name, FigureStyle src)
    {
        return (FigureStyle)info.GetValue(name, typeof(FigureStyle));
    }

    internal static RasterOperation GetRasterOperation(SerializationInfo info, string name, RasterOperation src)
    {
        return (RasterOperation)info.GetValue(name, typeof(RasterOperation));
    }

    internal static CFviPoint GetPoint(SerializationInfo info, string name)
    {
        return (CFviPoint)info.GetValue(name, typeof(CFviPoint));
    }
    #endregion

    #region XMLデータの読み込み
    /// <summary>
    /// Every XML reader delegates to ReadXmlElement with the target type and casts the result, so a value of
    /// the wrong type fails at the cast with InvalidCastException.
    /// </summary>
    internal static byte ReadXmlByte(XmlReader reader, string name)
    {
        // The cast unboxes to byte, so an element read as any other numeric type throws even if
        // its value would fit.
        return (byte)ReadXmlElement(reader, name, typeof(byte));
    }

    /// <summary>
    /// The same pattern applies to each remaining reader in this region: only the element name and
    /// the requested type change.
    /// </summary>
    internal static CFviGdiBrush ReadXmlBrush(XmlReader reader, string name)
    {
        return (CFviGdiBrush)ReadXmlElement(reader, name, typeof(CFviGdiBrush));
    }

    internal static System.Drawing.Size ReadXmlSize(XmlReader reader, string name)
    {
        return (System.Drawing.Size)ReadXmlElement(reader, name, typeof(System.Drawing.Size));
    }

    internal static BackBufferMode ReadXmlBackBufferMode(XmlReader reader, string name)
    {
        return (BackBufferMode)ReadXmlElement(reader, name, typeof(BackBufferMode));
    }

    internal static FVIL.PixelMode ReadXmlPixelMode(XmlReader reader, string name)
    {
        return (FVIL.PixelMode)ReadXmlElement(reader, name, typeof(FVIL.PixelMode));
    }

    internal static CFviDrawPatternModify ReadXmlDrawPatternModify(XmlReader reader, string name)
    {
        return (CFviDrawPatternModify)ReadXmlElement(reader, name, typeof(CFviDrawPatternModify));
    }

    internal static CFviDrawPatternRegist ReadXmlDrawPatternRegist(XmlReader reader, string name)
    {
        return (CFviDrawPatternRegist)ReadXmlElement(reader, name, typeof(CFviDrawPatternRegist));
    }

    internal static CFviDrawAscope ReadXmlDrawAscope(XmlReader reader, string name)
    {
        return (CFviDrawAscope)ReadXmlElement(reader, name, typeof(CFviDrawAscope));
    }

    internal static CFviDrawProcarea ReadXmlDrawProcarea(XmlReader reader, string name)
    {
        return (CFviDrawProcarea)ReadXmlElement(reader, name, typeof(CFviDrawProcarea));
    }

    internal static CFviDrawGrid ReadXmlDrawGrid(XmlReader reader, string name)
    {
        return (CFviDrawGrid)ReadXmlElement(reader, name, typeof(CFviDrawGrid));
    }
    #endregion

    #region ネイティブデータからの変換
    internal static unsafe CFviPoint FromNativeA(FVCL.Data.CFvPoint* src)
    {
        // A native point holds its X and Y as doubles at offsets 16 and 24; every point overload
        // in this region reads these same two fields.
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    /// <summary>
    /// Reads the start corner, end corner, embedded angle and centre from fixed offsets and stores
    /// each in a new managed value.
    /// </summary>
    internal static unsafe CFviRectangle FromNativeA(FVCL.Data.CFvRectangle* src)
    {
        CFviRectangle rect = default(CFviRectangle);
        // The start point's doubles sit at 32 and 40, which is 16 bytes into an embedded point
        // that begins at offset 16.
        rect.St = new CFviPoint(*(double*)((byte*)src + 32), *(double*)((byte*)src + 40));
        // The end point follows the same pattern, with its coordinates at 64 and 72.
        rect.Ed = new CFviPoint(*(double*)((byte*)src + 64), *(double*)((byte*)src + 72));
        // The pointer handed to GetDegrees must address the embedded angle itself, which is
        // why the offset is added before the cast.
        rect.Angle = new CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)((byte*)src + 80)));
        // The centre is read as stored, not recomputed from the corners, so it keeps whatever
        // value the native side held.
        rect.Center = new CFviPoint(*(double*)((byte*)src + 120), *(double*)((byte*)src + 128));
        return rect;
    }

    /// <summary>
    /// Same conversion as FromNativeA for a point; the lettered overloads below repeat it.
    /// </summary>
    internal static unsafe CFviPoint FromNativeB(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    /// <summary>
    /// Same field layout as FromNativeA for a rectangle.
    /// </summary>
    internal static unsafe CFviRectangle FromNativeB(FVCL.Data.CFvRectangle* src)
    {
        CFviRectangle rect = default(CFviRectangle);
        rect.St = new CFviPoint(*(double*)((byte*)src + 32), *(double*)((byte*)src + 40));
        rect.Ed = new CFviPoint(*(double*)((byte*)src + 64), *(double*)((byte*)src + 72));
        rect.Angle = new CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)((byte*)src + 80)));
        rect.Center = new CFviPoint(*(double*)((byte*)src + 120), *(double*)((byte*)src + 128));
        return rect;
    }

    /// <summary>
    /// A third copy of the rectangle conversion, with identical offsets.
    /// </summary>
    internal static unsafe CFviRectangle FromNativeC(FVCL.Data.CFvRectangle* src)
    {
        CFviRectangle rect = default(CFviRectangle);
        rect.St = new CFviPoint(*(double*)((byte*)src + 32), *(double*)((byte*)src + 40));
        rect.Ed = new CFviPoint(*(double*)((byte*)src + 64), *(double*)((byte*)src + 72));
        rect.Angle = new CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)((byte*)src + 80)));
        rect.Center = new CFviPoint(*(double*)((byte*)src + 120), *(double*)((byte*)src + 128));
        return rect;
    }

    internal static unsafe CFviPoint FromNativeD(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    /// <summary>
    /// Angles are converted through the native degree getter, so the managed angle always receives
    /// degrees.
    /// </summary>
    internal static unsafe CFviAngle FromNativeE(FVCL.Data.CFvAngle* src)
    {
        // The native angle pointer goes straight to GetDegrees, whose result feeds the CFviAngle
        // constructor.
        return new CFviAngle(GetDegrees(src));
    }

    internal static unsafe CFviPoint FromNativeE(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    internal static unsafe CFviAngle FromNativeF(FVCL.Data.CFvAngle* src)
    {
        // Same angle conversion as FromNativeE.
        return new CFviAngle(GetDegrees(src));
    }

    internal static unsafe CFviPoint FromNativeF(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    internal static unsafe CFviPoint FromNativeG(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    internal static unsafe CFviAngle FromNativeH(FVCL.Data.CFvAngle* src)
    {
        // Same angle conversion again; the point overload beside it reads offsets 16 and 24.
        return new CFviAngle(GetDegrees(src));
    }

    internal static unsafe CFviPoint FromNativeH(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    internal static unsafe CFviPoint FromNativeI(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    internal static unsafe CFviPoint FromNativeJ(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    internal static unsafe CFviPoint FromNativeK(FVCL.Data.CFvPoint* src)
    {
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    internal static unsafe CFviPoint FromNativeL(FVCL.Data.CFvPoint* src)
    {
        // The last of the lettered point overloads; any change to the native point layout must be
        // repeated in every one of them.
        return new CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }
    #endregion

    #region 図形の複製
    /// <summary>
    /// 図形の複製（クラスタは構成図形も複製）
    /// </summary>
    internal static CFviGdiFigure CloneFigure(CFviGdiFigure src)
    {
        // A null figure yields null rather than throwing.
        if (src == null)
        {
            return null;
        }
        // Clone produces the top-level copy; for a cluster, its member list is then refreshed
        // entry by entry below.
        CFviGdiFigure copy = (CFviGdiFigure)src.Clone();
        // The exact type is compared, so an instance of a class derived from CFviGdiCluster is not
        // treated as a cluster here and keeps whatever Clone gave its members.
        if (copy.GetType() == typeof(CFviGdiCluster))
        {
            CFviGdiCluster srcCluster = (CFviGdiCluster)(object)src;
            CFviGdiCluster dstCluster = (CFviGdiCluster)(object)copy;
            // Writes into the copy by the same index as the source, so the copy's Figures must
            // hold at least as many entries as the source's.
            for (int index = 0; index < srcCluster.Figures.Count; index++)
            {
                CFviGdiFigure figure = srcCluster.Figures[index];
                // A nested cluster recurses so its own members are copied too; for example, a
                // cluster holding a line and a sub-cluster of two circles gets a cloned line and a
                // sub-cluster with two cloned circles.
                if (figure.GetType() == typeof(CFviGdiCluster))
                {
                    dstCluster.Figures[index] = CloneFigure(figure);
                }
                else
                {
                    // Other member figures are copied with a single Clone call.
                    dstCluster.Figures[index] = (CFviGdiFigure)figure.Clone();
                }
            }
        }
        return copy;
    }
    #endregion

    #region リスト
    /// <summary>
    /// A list owner keeps its body pointer at offset 16, like an array owner.
    /// </summary>
    internal static unsafe FVCL.my* GetListBody(FVCL.mw* owner)
    {
        return *(FVCL.my**)((byte*)owner + 16);
    }

    internal static unsafe FVCL.my* GetListBodyConst(FVCL.mw* owner)
    {
        return *(FVCL.my**)((byte*)owner + 16);
    }

    /// <summary>
    /// Returns the constant 10 for every list; QueryListInterface accepts only this same id.
    /// </summary>
    internal static unsafe int GetListTypeId(FVCL.mz* list)
    {
        return 10;
    }

    internal static unsafe bool QueryListInterface(FVCL.mz* list, int id, void** val)
    {
        // Any other id is rejected and the output slot is left untouched.
        if (10 != id)
        {
            return false;
        }
        *val = list;
        // On a match the list's own pointer is written to the output slot, so the caller gets back
        // the same object it passed in.
        return true;
    }


    /// <summary>
    /// A list body uses the same count, capacity and increase offsets (16, 20, 28) as an array
    /// body.
    /// </summary>
    internal static unsafe uint GetListCount(FVCL.my* body)
    {
        return *(uint*)((byte*)body + 16);
    }

    internal static unsafe uint GetListLastIndex(FVCL.my* body)
    {
        uint count = *(uint*)((byte*)body + 16);
        // As with arrays, an empty list and a one-element list both report 0.
        return count == 0u ? 0u : count - 1u;
    }

    internal static unsafe uint GetListCapacity(FVCL.my* body)
    {
        return *(uint*)((byte*)body + 20);
    }

    /// <summary>
    /// Returns the value it stored so the call can be used inside an expression.
    /// </summary>
    internal static unsafe uint SetListIncrease(FVCL.my* body, uint uiIncrease)
    {
        *(uint*)((byte*)body + 28) = uiIncrease;
        return uiIncrease;
    }

    internal static unsafe uint GetListIncrease(FVCL.my* body)
    {
        return *(uint*)((byte*)body + 28);
    }

    /// <summary>
    /// A list iterator stores its body pointer at offset 16 and its position at offset 24.
    /// </summary>
    internal static unsafe FVCL.my* GetListIteratorBody(FVCL.mx* iterator)
    {
        return *(FVCL.my**)((byte*)iterator + 16);
    }

    internal static unsafe uint GetListIteratorPosition(FVCL.mx* iterator)
    {
        return *(uint*)((byte*)iterator + 24);
    }

    /// <summary>
    /// Fails without moving when the flag at offset 32 is zero, or when the position is already 0,
    /// so the unsigned position never wraps below zero.
    /// </summary>
    internal static unsafe bool MovePrevious(FVCL.na* cursor)
    {
        // A null pointer at offset 32 makes the move fail before the position is even read.
        if (*(void**)((byte*)cursor + 32) == null)
        {
            return false;
        }
        // This object keeps its position at offset 16, not at 24 as the list iterators do.
        uint position = *(uint*)((byte*)cursor + 16);
        // Checking for zero first keeps the unsigned subtraction from wrapping; for example,
        // position 3 becomes 2 and returns true, but position 0 returns false.
        if (position == 0u)
        {
            return false;
        }
        *(uint*)((byte*)cursor + 16) = position - 1u;
        // True means the position was changed by exactly one.
        return true;
    }

    /// <summary>
    /// Copies only the body pointer and position fields, at offsets 16 and 24, so both iterators
    /// then walk the same list body.
    /// </summary>
    internal static unsafe FVCL.mx* AssignListIterator(FVCL.mx* iterator, FVCL.mx* ope)
    {
        *(void**)((byte*)iterator + 16) = *(void**)((byte*)ope + 16);
        *(int*)((byte*)iterator + 24) = *(int*)((byte*)ope + 24);
        // Returns the destination iterator so assignments can be chained.
        return iterator;
    }
    #endregion

    #region オブジェクト
    internal static unsafe FVCL.CFvObject* GetObjectBody(FVIL.CFviObject src)
    {
        // The managed object's Body handle gives the native address.
        IntPtr body = src.Body;
        // No null check is made, so a zero handle becomes a null pointer that faults on first use.
        return (FVCL.CFvObject*)body.ToPointer();
    }
    #endregion

    #region 点集合への複写
    internal static bool CopyPoints(object src, CFviGdiPoints dst)
    {
        // The 'as' cast makes both a null source and a source of another element type return false
        // instead of throwing.
        IEnumerable<CFviPoint> items = src as IEnumerable<CFviPoint>;
        if (items == null)
        {
            return false;
        }
        // Items are written from index 0 upward in enumeration order; whether dst must already
        // have room depends on its indexer.
        int index = 0;
        foreach (CFviPoint item in items)
        {
            dst[index++] = item;
        }
        // An empty sequence still returns true, leaving dst untouched.
        return true;
    }

    internal static bool CopyDoublePoints(object src, CFviGdiPoints dst)
    {
        // Each Copy* method below follows the same pattern, differing only in the element type it
        // accepts.
        IEnumerable<DPNT_T> items = src as IEnumerable<DPNT_T>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (DPNT_T item in items)
        {
            // Each item gets a fresh default point, and CopyFrom fills it from the record; its
            // return value is what gets stored.
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }

    internal static bool CopyIntegerPoints(object src, CFviGdiPoints dst)
    {
        IEnumerable<PNT_T> items = src as IEnumerable<PNT_T>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (PNT_T item in items)
        {
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }

    internal static bool CopyDoubleEdges(object src, CFviGdiPoints dst)
    {
        // Accepts F_DEDGE sequences only; other sequences return false even if their elements hold
        // compatible coordinates.
        IEnumerable<F_DEDGE> items = src as IEnumerable<F_DEDGE>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (F_DEDGE item in items)
        {
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }

    internal static bool CopyEdges(object src, CFviGdiPoints dst)
    {
        // Same as CopyDoubleEdges, but for F_EDGE records.
        IEnumerable<F_EDGE> items = src as IEnumerable<F_EDGE>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (F_EDGE item in items)
        {
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }

    internal static bool CopyDoubleEdgeData(object src, CFviGdiPoints dst)
    {
        // Same pattern for DEDGE_T records.
        IEnumerable<DEDGE_T> items = src as IEnumerable<DEDGE_T>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (DEDGE_T item in items)
        {
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }

    internal static bool CopySearchResults(object src, CFviGdiPoints dst)
    {
        // Converts search results to points with CopyFrom, in enumeration order.
        IEnumerable<F_SEARCH_RESULT> items = src as IEnumerable<F_SEARCH_RESULT>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (F_SEARCH_RESULT item in items)
        {
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }

    internal static bool CopyGsResults(object src, CFviGdiPoints dst)
    {
        // Same pattern for F_GS_RESULT records.
        IEnumerable<F_GS_RESULT> items = src as IEnumerable<F_GS_RESULT>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (F_GS_RESULT item in items)
        {
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }

    internal static bool CopyDrawingPoints(object src, CFviGdiPoints dst)
    {
        // Accepts System.Drawing.Point sequences, such as an array of Point, and converts each one
        // with CopyFrom.
        IEnumerable<System.Drawing.Point> items = src as IEnumerable<System.Drawing.Point>;
        if (items == null)
        {
            return false;
        }
        int index = 0;
        foreach (System.Drawing.Point item in items)
        {
            CFviPoint point = default(CFviPoint);
            dst[index++] = point.CopyFrom(item);
        }
        return true;
    }
    #endregion
}
