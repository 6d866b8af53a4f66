/*
 * Copies sequences of numbers or point-like results into DOUBLE_ARRAY and DPNT_T_ARRAY
 * destinations, with one method per source element type. Each Copy method tests the source object
 * against IEnumerable of exactly one element type. On a mismatch it returns false without touching
 * dst; on a match it writes the items to dst in enumeration order, starting at index 0. The
 * numeric copiers rely on implicit widening to double. The point copiers, apart from the DPNT_T
 * one, send every item through a ToDpntT overload, which reads either x and y or one position
 * member of the source.
 */
using HANDLE = System.IntPtr;
using DWORD = System.UInt32;
using BOOL = System.Int32;
using LPSTR = System.IntPtr;
using LPWSTR = System.IntPtr;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;













using DPNT_T_LIST = System.Collections.Generic.List<braderio.DPNT_T>;
using DEDGE_T_LIST = System.Collections.Generic.List<braderio.DEDGE_T>;
using TP_RESULT_BASE_LIST = System.Collections.Generic.List<braderio.TP_RESULT_BASE>;
using F_GS_RESULT_LIST = System.Collections.Generic.List<braderio.F_GS_RESULT>;
using DOUBLE = System.Double;

// Part of the global Module1 (not FVIL.Module1, which would hide it from FVIL.* code).
using FVIL;
using FVIL.MACRO;
using FVIL.Data;
using braderio;

partial class Module1{
  /// <summary>
  /// Copies DOUBLE values unchanged into dst from index 0. Returns false for any other element
  /// type, so an IEnumerable of float must go through CopySingleToDoubleArray, since the type test
  /// matches the exact element type only.
  /// </summary>
  internal static bool CopyDoubleToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // A null src fails the is test, so null returns false just as a wrong element type does, and
    // dst is left alone.
    if (src is System.Collections.Generic.IEnumerable<DOUBLE>) {
      System.Collections.Generic.IEnumerable<DOUBLE> srcv = (System.Collections.Generic.IEnumerable<DOUBLE>)src;
      // dstp is the next write position and counts items seen, so dst must already have room for
      // as many items as the sequence yields; nothing here checks dst's length.
      int dstp = 0;
      {
        // The enumerator comes through the IEnumerable<DOUBLE> interface, so it is always a
        // reference, even for sources such as List whose own enumerator is a struct.
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            DOUBLE val = it.Current;
            {
              // The index is read before dstp is advanced, so the first item goes to dst[0] and
              // the nth to dst[n-1].
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              dst[dst_idx] = val;
            }
          }
        } finally {
          // If GetEnumerator returned null, MoveNext has already thrown; skipping Dispose lets
          // that exception leave unchanged instead of being replaced by a second one from the
          // finally block.
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      // true only reports that the type matched: an empty sequence also returns true, with no
      // element of dst written.
      return true;
    }
    return false;
  }
  internal static bool CopySingleToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // A float widens to double exactly but keeps its binary value, so 0.1f arrives as
    // 0.100000001490116..., not as 0.1.
    if (src is System.Collections.Generic.IEnumerable<System.Single>) {
      System.Collections.Generic.IEnumerable<System.Single> srcv = (System.Collections.Generic.IEnumerable<System.Single>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.Single y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // The implicit float-to-double conversion here never rounds, so no precision is lost
              // on the way into dst.
              dst[dst_idx] = y;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyUInt16ToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // Matches only IEnumerable<UInt16>; a ushort[] or List<ushort> qualifies, but a sequence of
    // int holding the same values does not.
    if (src is System.Collections.Generic.IEnumerable<System.UInt16>) {
      System.Collections.Generic.IEnumerable<System.UInt16> srcv = (System.Collections.Generic.IEnumerable<System.UInt16>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.UInt16 y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Every UInt16 from 0 to 65535 converts to the same double exactly, for example
              // 65535 becomes 65535.0.
              dst[dst_idx] = y;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyInt16ToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // Same loop as the unsigned 16-bit copier, with signed values.
    if (src is System.Collections.Generic.IEnumerable<System.Int16>) {
      System.Collections.Generic.IEnumerable<System.Int16> srcv = (System.Collections.Generic.IEnumerable<System.Int16>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.Int16 y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Negative values keep their sign, so -32768 becomes -32768.0.
              dst[dst_idx] = y;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyUInt32ToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // Matches only IEnumerable<UInt32>; an int sequence goes to CopyInt32ToDoubleArray instead.
    if (src is System.Collections.Generic.IEnumerable<System.UInt32>) {
      System.Collections.Generic.IEnumerable<System.UInt32> srcv = (System.Collections.Generic.IEnumerable<System.UInt32>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.UInt32 y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Every UInt32 fits in a double's 53-bit mantissa, so 4294967295 is stored exactly
              // as 4294967295.0.
              dst[dst_idx] = y;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyInt32ToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // Matches only IEnumerable<Int32>, so an int[] taken as object qualifies.
    if (src is System.Collections.Generic.IEnumerable<System.Int32>) {
      System.Collections.Generic.IEnumerable<System.Int32> srcv = (System.Collections.Generic.IEnumerable<System.Int32>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.Int32 y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Every Int32 is exact in a double, for example -2147483648 becomes -2147483648.0.
              dst[dst_idx] = y;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyByteToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // A byte[] or List<byte> matches, so raw buffers can be copied value by value.
    if (src is System.Collections.Generic.IEnumerable<System.Byte>) {
      System.Collections.Generic.IEnumerable<System.Byte> srcv = (System.Collections.Generic.IEnumerable<System.Byte>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.Byte y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Each byte widens to a value from 0.0 to 255.0; nothing is scaled or normalised.
              dst[dst_idx] = y;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopySByteToDoubleArray(object src, DOUBLE_ARRAY dst) {
    // SByte is tested separately from Byte because IEnumerable<byte> and IEnumerable<sbyte> never
    // match each other.
    if (src is System.Collections.Generic.IEnumerable<System.SByte>) {
      System.Collections.Generic.IEnumerable<System.SByte> srcv = (System.Collections.Generic.IEnumerable<System.SByte>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.SByte y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Signed bytes keep their sign, so -128 becomes -128.0.
              dst[dst_idx] = y;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  /// <summary>
  /// Each ToDpntT overload reduces one result type to a plain DPNT_T point, so the array copiers below
  /// can share one shape.
  /// </summary>
  internal static DPNT_T ToDpntT(PNT_T src) {
    // Only x and y are read from src; DPNT_T.init builds the double point from them with no
    // scaling.
    return DPNT_T.init(src.x, src.y);
  }
  internal static DPNT_T ToDpntT(DEDGE_T src) {
    // Only x and y are read, so whatever else a DEDGE_T holds does not reach the point.
    return DPNT_T.init(src.x, src.y);
  }
  internal static DPNT_T ToDpntT(F_DEDGE src) {
    // Same unscaled copy of x and y as the DEDGE_T overload.
    return DPNT_T.init(src.x, src.y);
  }
  internal static DPNT_T ToDpntT(F_EDGE src) {
    // Same unscaled copy of x and y as the other edge overloads.
    return DPNT_T.init(src.x, src.y);
  }
  internal static DPNT_T ToDpntT(F_SEARCH_RESULT src) {
    // Only the x and y of a search result are kept in the point.
    return DPNT_T.init(src.x, src.y);
  }
  /// <summary>
  /// A negative stored value scales the same way, so x = -250 gives -2.5. Multiplying by 0.01 can
  /// differ from dividing by 100 in the last bit of the double.
  /// </summary>
  internal static DPNT_T ToDpntT(F_GS_RESULT src) {
    // F_GS_RESULT stores x and y scaled by 100, so multiplying by 0.01 gives pixel units; a stored
    // x of 12345 becomes 123.45. Every other ToDpntT overload copies coordinates unscaled.
    return DPNT_T.init(src.x * 0.01, src.y * 0.01);
  }
  internal static DPNT_T ToDpntT(System.Drawing.Point src) {
    // Integer X and Y become exact doubles, so Point(3, 4) gives (3.0, 4.0).
    return DPNT_T.init(src.X, src.Y);
  }
  internal static DPNT_T ToDpntT(PointF src) {
    // The float X and Y widen to double exactly, carrying the float's binary value.
    return DPNT_T.init(src.X, src.Y);
  }
  internal static DPNT_T ToDpntT(CFviPoint src) {
    // The conversion is left to CFviPoint.ToDPNT_T, so the result is whatever that method
    // produces.
    return src.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.Barcode.CFviBarcodeData src) {
    // A barcode is reduced to its StartPos, while blob, QR and DM data use Center.
    return src.StartPos.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.Blob.CFviBlobData src) {
    // A blob is reduced to its Center point.
    return src.Center.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.QR.CFviQRData src) {
    // QR data is reduced to its Center point.
    return src.Center.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.DM.CFviDMData src) {
    // DM data is reduced to its Center point.
    return src.Center.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.Edge.CFviEdgeData src) {
    // Edge, FPM, FPM2, GSearch and GS2 data are all reduced to their Position member.
    return src.Position.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.FPM.CFviFPMData src) {
    return src.Position.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.FPM2.CFviFPM2Data src) {
    return src.Position.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.GSearch.CFviGSearchData src) {
    return src.Position.ToDPNT_T();
  }
  internal static DPNT_T ToDpntT(FVIL.GS2.CFviGS2Data src) {
    return src.Position.ToDPNT_T();
  }
  /// <summary>
  /// Reads one DPNT_T from XML, building a new serializer per call like DeserializeDouble.
  /// </summary>
  internal static DPNT_T DeserializeDpnt(XmlReader reader) {
    { System.Xml.Serialization.XmlSerializer u_literal = new System.Xml.Serialization.XmlSerializer(typeof(DPNT_T)); return (DPNT_T)u_literal.Deserialize(reader); }
  }
  internal static bool CopyDPntToDPntArray(object src, DPNT_T_ARRAY dst) {
    // DPNT_T items need no conversion, so this is the only point copier that skips ToDpntT.
    if (src is System.Collections.Generic.IEnumerable<DPNT_T>) {
      System.Collections.Generic.IEnumerable<DPNT_T> srcv = (System.Collections.Generic.IEnumerable<DPNT_T>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            DPNT_T ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // The item is stored as read, with no scaling or rounding.
              DPNT_T conv = ope;
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  /// <summary>
  /// This and the copiers after it convert each item with the matching ToDpntT overload, so a point
  /// keeps the coordinates that overload picks, scaled or not.
  /// </summary>
  internal static bool CopyPntToDPntArray(object src, DPNT_T_ARRAY dst) {
    // Overload resolution on ToDpntT(ope) below picks the PNT_T version, because ope is declared
    // with the element type.
    if (src is System.Collections.Generic.IEnumerable<PNT_T>) {
      System.Collections.Generic.IEnumerable<PNT_T> srcv = (System.Collections.Generic.IEnumerable<PNT_T>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            PNT_T ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyFDEdgeToDPntArray(object src, DPNT_T_ARRAY dst) {
    // Only a sequence whose static element type is exactly F_DEDGE matches; a DEDGE_T sequence
    // goes to CopyDEdgeToDPntArray.
    if (src is System.Collections.Generic.IEnumerable<F_DEDGE>) {
      System.Collections.Generic.IEnumerable<F_DEDGE> srcv = (System.Collections.Generic.IEnumerable<F_DEDGE>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            F_DEDGE ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyFEdgeToDPntArray(object src, DPNT_T_ARRAY dst) {
    // F_EDGE is tested separately from F_DEDGE; a sequence of one never matches the other.
    if (src is System.Collections.Generic.IEnumerable<F_EDGE>) {
      System.Collections.Generic.IEnumerable<F_EDGE> srcv = (System.Collections.Generic.IEnumerable<F_EDGE>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            F_EDGE ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyDEdgeToDPntArray(object src, DPNT_T_ARRAY dst) {
    // DEDGE_T points keep their x and y, with any other edge fields left out of dst.
    if (src is System.Collections.Generic.IEnumerable<DEDGE_T>) {
      System.Collections.Generic.IEnumerable<DEDGE_T> srcv = (System.Collections.Generic.IEnumerable<DEDGE_T>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            DEDGE_T ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopySearchResultToDPntArray(object src, DPNT_T_ARRAY dst) {
    // Search results contribute only their x and y, unscaled.
    if (src is System.Collections.Generic.IEnumerable<F_SEARCH_RESULT>) {
      System.Collections.Generic.IEnumerable<F_SEARCH_RESULT> srcv = (System.Collections.Generic.IEnumerable<F_SEARCH_RESULT>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            F_SEARCH_RESULT ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyGsResultToDPntArray(object src, DPNT_T_ARRAY dst) {
    // Points come through ToDpntT(F_GS_RESULT), so each coordinate is divided by 100 on the way into
    // dst, unlike the other point copiers.
    if (src is System.Collections.Generic.IEnumerable<F_GS_RESULT>) {
      System.Collections.Generic.IEnumerable<F_GS_RESULT> srcv = (System.Collections.Generic.IEnumerable<F_GS_RESULT>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            F_GS_RESULT ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Example: a stored point (12345, -250) lands in dst as (123.45, -2.5).
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyDrawingPointToDPntArray(object src, DPNT_T_ARRAY dst) {
    // Drawing.Point is named in full so that the System.Drawing type is the one tested.
    if (src is System.Collections.Generic.IEnumerable<System.Drawing.Point>) {
      System.Collections.Generic.IEnumerable<System.Drawing.Point> srcv = (System.Collections.Generic.IEnumerable<System.Drawing.Point>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.Drawing.Point ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyPointFToDPntArray(object src, DPNT_T_ARRAY dst) {
    // A PointF sequence is tested apart from Drawing.Point; neither matches the other.
    if (src is System.Collections.Generic.IEnumerable<PointF>) {
      System.Collections.Generic.IEnumerable<PointF> srcv = (System.Collections.Generic.IEnumerable<PointF>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            PointF ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyFviPointToDPntArray(object src, DPNT_T_ARRAY dst) {
    // Each CFviPoint is handed to ToDpntT, which leaves the conversion to CFviPoint.ToDPNT_T.
    if (src is System.Collections.Generic.IEnumerable<CFviPoint>) {
      System.Collections.Generic.IEnumerable<CFviPoint> srcv = (System.Collections.Generic.IEnumerable<CFviPoint>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            CFviPoint ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DPNT_T conv = ToDpntT(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyBarcodeDataToDPntArray(object src, DPNT_T_ARRAY dst) {
    // The point written for each barcode is its StartPos.
    if (src is System.Collections.Generic.IEnumerable<FVIL.Barcode.CFviBarcodeData>) {
      System.Collections.Generic.IEnumerable<FVIL.Barcode.CFviBarcodeData> srcv = (System.Collections.Generic.IEnumerable<FVIL.Barcode.CFviBarcodeData>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            FVIL.Barcode.CFviBarcodeData y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // The converted point goes straight into dst without a local, unlike the earlier
              // point copiers, but it is stored in the same order.
              dst[dst_idx] = ToDpntT(y);
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyEdgeDataToDPntArray(object src, DPNT_T_ARRAY dst) {
    // The point written for each edge datum is its Position.
    if (src is System.Collections.Generic.IEnumerable<FVIL.Edge.CFviEdgeData>) {
      System.Collections.Generic.IEnumerable<FVIL.Edge.CFviEdgeData> srcv = (System.Collections.Generic.IEnumerable<FVIL.Edge.CFviEdgeData>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            FVIL.Edge.CFviEdgeData y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              dst[dst_idx] = ToDpntT(y);
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool CopyBlobDataToDPntArray(object src, DPNT_T_ARRAY dst) {
    // The point written for each blob is its Center.
    if (src is System.Collections.Generic.IEnumerable<FVIL.Blob.CFviBlobData>) {
      System.Collections.Generic.IEnumerable<FVIL.Blob.CFviBlobData> srcv = (System.Collections.Generic.IEnumerable<FVIL.Blob.CFviBlobData>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            FVIL.Blob.CFviBlobData y = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              // Blobs land in dst in the order the source enumerates them, so dst[i] is the centre
              // of the i-th blob.
              dst[dst_idx] = ToDpntT(y);
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
};

