/*
 * Static helpers that fall into three groups. Typed wrappers cast the object returned by
 * SerializationInfo.GetValue or Module1.ReadXmlElement to a fixed type. Pointer readers build
 * CFviLine and CFviPoint values from doubles stored at fixed byte offsets of native structs. Copy
 * routines check whether an object enumerates one point type and, if it does, write each element
 * as a CFviPoint into consecutive indexes of a CFviPolyline.
 */
using System;
using System.Runtime.InteropServices;
using stdcall = System.Runtime.InteropServices.CallingConvention;
using cdecl = System.Runtime.InteropServices.CallingConvention;
using int8_t = System.SByte;
using uint8_t = System.Byte;
using int16_t = System.Int16;
using uint16_t = System.UInt16;
using int32_t = System.Int32;
using uint32_t = System.UInt32;
using int64_t = System.Int64;
using uint64_t = System.UInt64;
using size_t = System.UInt32;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using FVIL.GDI;
using FVIL.Data;
using FVIL.Edge;
using FVCL;
using FVCL.Data;
using braderio;
using Object = System.Object;
using System.Collections;
using System.Collections.Generic;

internal partial class Module1
{
/// <summary>
/// Unboxes what ReadXmlElement returns for typeof(int); if the boxed value has another type, the
/// cast throws InvalidCastException.
/// </summary>
internal static int ReadXmlInt32(XmlReader reader, string name)
{
return (int)Module1.ReadXmlElement(reader, name, typeof(int));
}
/// <summary>
/// Reads the value stored under name and casts it, so SerializationInfo.GetValue throws if name was
/// never added.
/// </summary>
internal static CFviGdiPen GetPen(SerializationInfo info, string name, CFviGdiPen src)
{
return (CFviGdiPen)info.GetValue(name, typeof(CFviGdiPen));
}
internal static string GetString(SerializationInfo info, string name, string src)
{
return (string)info.GetValue(name, typeof(string));
}
internal static int GetInt32(SerializationInfo info, string name, int src)
{
return (int)info.GetValue(name, typeof(int));
}
internal static Color GetColor(SerializationInfo info, string name, Color src)
{
return (Color)info.GetValue(name, typeof(Color));
}
internal static BkMode GetBkMode(SerializationInfo info, string name, BkMode src)
{
return (BkMode)info.GetValue(name, typeof(BkMode));
}
internal static CFviGdiPen ReadXmlPen(XmlReader reader, string name)
{
return (CFviGdiPen)Module1.ReadXmlElement(reader, name, typeof(CFviGdiPen));
}
internal static string ReadXmlString(XmlReader reader, string name)
{
return (string)Module1.ReadXmlElement(reader, name, typeof(string));
}
internal static Color ReadXmlColor(XmlReader reader, string name)
{
return (Color)ReadXmlElement(reader, name, typeof(Color));
}
internal static BkMode ReadXmlBkMode(XmlReader reader, string name)
{
return (BkMode)ReadXmlElement(reader, name, typeof(BkMode));
}
/// <summary>
/// Passes the doubles at byte offsets 16, 24 and 32 of the native line, in that order, to the
/// CFviLine constructor, so the code relies on that exact memory layout.
/// </summary>
internal static unsafe CFviLine FromNative(CFvLine* src)
{
return new CFviLine(*(double*)((uint8_t*)src + 16), *(double*)((uint8_t*)src + 24), *(double*)((uint8_t*)src + 32));
}
/// <summary>
/// Reads two doubles, at byte offsets 16 and 24, and passes them as the point's two coordinates.
/// </summary>
internal static unsafe CFviPoint eei(CFvPoint* src)
{
return new CFviPoint(*(double*)((uint8_t*)src + 16), *(double*)((uint8_t*)src + 24));
}
/// <summary>
/// The U1 marshalling makes the bool one byte wide when it crosses into native code.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetBoolean(SerializationInfo info, string name, [MarshalAs(UnmanagedType.U1)] bool src)
{
return (bool)info.GetValue(name, typeof(bool));
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool ReadXmlBoolean(XmlReader reader, string name)
{
return (bool)Module1.ReadXmlElement(reader, name, typeof(bool));
}
/// <summary>
/// Creates a new XmlSerializer on every call, and the reader must be positioned on a serialized
/// CFviPoint.
/// </summary>
internal static CFviPoint DeserializePoint(XmlReader reader)
{
return (CFviPoint)new XmlSerializer(typeof(CFviPoint)).Deserialize(reader);
}
/// <summary>
/// Returns false without touching dst when src is null or does not implement
/// IEnumerable&lt;CFviPoint&gt;; otherwise writes elements to dst[0], dst[1] and so on, so three
/// points fill indexes 0, 1 and 2.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool CopyFviPointToPolyline(Object src, CFviPolyline dst)
{
if (typeof(IEnumerable<CFviPoint>).IsInstanceOfType(src))
	{
	IEnumerable<CFviPoint> srcv = (IEnumerable<CFviPoint>)src;
	IEnumerator<CFviPoint> e;
	int32_t p = 0;
	e = srcv.GetEnumerator();
	try
		{
		while (e.MoveNext())
			{
			CFviPoint q = e.Current;
			// The index is taken before p is incremented, so the first element goes to 0.
			int32_t d = p;
			p = unchecked(p + 1);
			dst[d] = q;
			}
		}
	finally
		{
		// Runs even when the indexer throws, so the enumerator is always disposed.
		if (e != null)
			{
			e.Dispose();
			}
		}
	return true;
	}
return false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool CopyDPntToPolyline(Object src, CFviPolyline dst)
{
if (typeof(IEnumerable<DPNT_T>).IsInstanceOfType(src))
	{
	IEnumerable<DPNT_T> srcv = (IEnumerable<DPNT_T>)src;
	IEnumerator<DPNT_T> e;
	int32_t p = 0;
	e = srcv.GetEnumerator();
	try
		{
		while (e.MoveNext())
			{
			DPNT_T q = e.Current;
			int32_t d = p;
			CFviPoint t, s = default(CFviPoint);
			// The converted point is the value CopyFrom returns, called on a default CFviPoint.
			t = s.CopyFrom(q);
			p = unchecked(p + 1);
			dst[d] = t;
			}
		}
	finally
		{
		if (e != null)
			{
			e.Dispose();
			}
		}
	return true;
	}
return false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool CopyPntToPolyline(Object src, CFviPolyline dst)
{
if (typeof(IEnumerable<PNT_T>).IsInstanceOfType(src))
	{
	IEnumerable<PNT_T> srcv = (IEnumerable<PNT_T>)src;
	IEnumerator<PNT_T> e;
	int32_t p = 0;
	e = srcv.GetEnumerator();
	try
		{
		while (e.MoveNext())
			{
			PNT_T q = e.Current;
			int32_t d = p;
			CFviPoint t, s = default(CFviPoint);
			t = s.CopyFrom(q);
			p = unchecked(p + 1);
			dst[d] = t;
			}
		}
	finally
		{
		if (e != null)
			{
			e.Dispose();
			}
		}
	return true;
	}
return false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool CopyPointToPolyline(Object src, CFviPolyline dst)
{
if (typeof(IEnumerable<Point>).IsInstanceOfType(src))
	{
	IEnumerable<Point> srcv = (IEnumerable<Point>)src;
	IEnumerator<Point> e;
	int32_t p = 0;
	e = srcv.GetEnumerator();
	try
		{
		while (e.MoveNext())
			{
			Point q = e.Current;
			int32_t d = p;
			CFviPoint t, s = default(CFviPoint);
			t = s.CopyFrom(q);
			p = unchecked(p + 1);
			dst[d] = t;
			}
		}
	finally
		{
		if (e != null)
			{
			e.Dispose();
			}
		}
	return true;
	}
return false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool CopyPointFToPolyline(Object src, CFviPolyline dst)
{
if (typeof(IEnumerable<PointF>).IsInstanceOfType(src))
	{
	IEnumerable<PointF> srcv = (IEnumerable<PointF>)src;
	IEnumerator<PointF> e;
	int32_t p = 0;
	e = srcv.GetEnumerator();
	try
		{
		while (e.MoveNext())
			{
			PointF q = e.Current;
			int32_t d = p;
			CFviPoint t, s = default(CFviPoint);
			t = s.CopyFrom(q);
			p = unchecked(p + 1);
			dst[d] = t;
			}
		}
	finally
		{
		if (e != null)
			{
			e.Dispose();
			}
		}
	return true;
	}
return false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool CopyEdgeDataToPolyline(Object src, CFviPolyline dst)
{
if (typeof(IEnumerable<CFviEdgeData>).IsInstanceOfType(src))
	{
	IEnumerable<CFviEdgeData> srcv = (IEnumerable<CFviEdgeData>)src;
	IEnumerator<CFviEdgeData> e;
	int32_t p = 0;
	e = srcv.GetEnumerator();
	try
		{
		while (e.MoveNext())
			{
			CFviEdgeData q = e.Current;
			int32_t d = p;
			CFviPoint t, s = default(CFviPoint);
			t = s.CopyFrom(q);
			p = unchecked(p + 1);
			dst[d] = t;
			}
		}
	finally
		{
		if (e != null)
			{
			e.Dispose();
			}
		}
	return true;
	}
return false;
}
/// <summary>
/// Reads the same offsets, 16 and 24, as eei, so both give the same result for the same pointer.
/// </summary>
internal static unsafe CFviPoint eeu(CFvPoint* src)
{
return new CFviPoint(*(double*)((uint8_t*)src + 16), *(double*)((uint8_t*)src + 24));
}
}
