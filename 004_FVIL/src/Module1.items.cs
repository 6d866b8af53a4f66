// Module1 helpers the data classes call (item readers, counting, bit access) that need nothing
// outside the core.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using braderio;
using int32_t = System.Int32;
using DOUBLE = System.Double;
using Object = System.Object;

internal unsafe partial class Module1
{
	// (from Module1.Polyline.cs)
/// <summary>
/// Counts items by walking the whole sequence, so a one-shot enumerable is used up; the enumerator
/// is disposed even if iteration throws, and the count wraps past int.MaxValue instead of throwing.
/// </summary>
internal static unsafe int32_t CountItems(IEnumerable src)
{
IEnumerator e;
int32_t c = 0;
e = src.GetEnumerator();
try
	{
	while (e.MoveNext())
		{
		Object r = e.Current;
		c = unchecked(c + 1);
		}
	}
finally
	{
	IDisposable d = e as IDisposable;
	if (d != null)
		{
		d.Dispose();
		}
	}
return c;
}
	// (from Module1.DataRecords.cs)
	/// <summary>
	/// Reads one bit, most significant bit first within each byte. For example, pos = 10 reads byte
	/// 1 with mask 0x20. pos must be non-negative.
	/// </summary>
	internal static byte GetBit(byte* adrs, int pos)
	{
		return (byte)((0 == ((1 << (7 - (pos & 7))) & *(adrs + ((uint)pos >> 3)))) ? 0 : 1);
	}
	/// <summary>
	/// Writes one bit in the same MSB-first byte layout that GetBit reads. Only the addressed bit
	/// changes.
	/// </summary>
	internal static void SetBit(byte* adrs, int pos, byte value)
	{
		byte mp;
		mp = (byte)(1u << (7 - (pos & 7)));
		adrs = adrs + ((uint)pos >> 3);
		if (0 != value)
		{
			*adrs |= mp;
		}
		else
		{
			*adrs &= (byte)(~mp);
		}
	}
	internal static System.Double ReadXmlDouble(System.Xml.XmlReader reader, System.String name)
	{
		return (System.Double)(ReadXmlElement(reader, name, typeof(System.Double)));
	}
	// (from Module1.DpntDoubleArrays.cs)
  /// <summary>
  /// Reads one DOUBLE from the reader's current element. A new XmlSerializer is built on every
  /// call, and malformed content surfaces as the serializer's exception.
  /// </summary>
  internal static DOUBLE DeserializeDouble(XmlReader reader) {
    { System.Xml.Serialization.XmlSerializer u_literal = new System.Xml.Serialization.XmlSerializer(typeof(DOUBLE)); return (DOUBLE)u_literal.Deserialize(reader); }
  }
	// (from Module1.UCharShortArrays.cs)
	internal static short DeserializeShort(XmlReader reader)
	{
		// Reads one element as a short through a serializer built for that type on every call.
		return (short)new XmlSerializer(typeof(short)).Deserialize(reader);
	}
	// (from Module1.Edge.cs)
    internal static byte DeserializeByte(XmlReader reader)
    {
        return (byte)new XmlSerializer(typeof(byte)).Deserialize(reader);
    }
	// (from Module1.DpntFloatArrays.cs)
    // XMLからクラスを読み込む
    internal static braderio.FCOMPLEX DeserializeComplex(System.Xml.XmlReader reader) {
        var xs = new System.Xml.Serialization.XmlSerializer(typeof(braderio.FCOMPLEX));
        return (braderio.FCOMPLEX)xs.Deserialize(reader);
    }
	// (from Module1.FilterHoughMorphology.cs)
    internal static uint DeserializeUInt(XmlReader reader)
    { return (uint)new XmlSerializer(typeof(uint)).Deserialize(reader);}
}
