/*
 * Small helpers that the typed arrays share. Every item count (Count, Length, CountItems, Esize)
 * goes through EnumerableHelper.Count. The comparers sort points or lines by one field, ascending
 * or descending. The XML item readers deserialize one element with a new XmlSerializer of the item
 * type, and the writers pass on to Module1. UCharArrayEnumerator walks the bytes of a UCHAR_PTR up
 * to a given length.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using braderio;

namespace FVIL
{
	/// <summary>Error codes the typed arrays throw (the library's ErrorCode values).</summary>
	internal static class FviError
	{
		internal const int Failed = ErrorCode.INVALID_PARAMETER;
	}

	/// <summary>Error codes of F_LH_LINE_ARRAY.</summary>
	internal static class F_ERRCL
	{
		internal const int CtErr11 = ErrorCode.INVALID_PARAMETER;
		internal const int CtErr21 = ErrorCode.NOT_SUPPORTED;
	}

	/// <summary>Sequence helpers of the typed arrays.</summary>
	internal static class EnumerableHelper
	{
		/// <summary>Number of items of a sequence.</summary>
		internal static int Count<T>(IEnumerable<T> src)
		{
			// A null sequence throws a library error code instead of counting as 0, so callers
			// never get an empty count for a missing source.
			if (src == null) throw new CFviException(ErrorCode.INVALID_PARAMETER, "FVIL::EnumerableHelper::Count");
			// Collections and arrays give their Count straight away. Any other sequence is walked
			// once to count it, so a one-shot or lazy source is used up by counting it.
			ICollection<T> c = src as ICollection<T>;
			if (c != null) return c.Count;
			int n = 0;
			foreach (T item in src) n++;
			return n;
		}
	}

	/// <summary>Comparers of points by x or y.</summary>
	internal static class PointComparison
	{
		internal static int CompareXAscending(DPNT_T a, DPNT_T b) => a.x.CompareTo(b.x);
		/// <summary>
		/// Descending comparers swap the operands instead of negating the result. Each pair can be
		/// handed to List.Sort as a Comparison.
		/// </summary>
		internal static int CompareXDescending(DPNT_T a, DPNT_T b) => b.x.CompareTo(a.x);
		internal static int CompareYAscending(DPNT_T a, DPNT_T b) => a.y.CompareTo(b.y);
		internal static int CompareYDescending(DPNT_T a, DPNT_T b) => b.y.CompareTo(a.y);
	}

	// Item readers matching WriteElement(writer, item, null, null) (an XmlSerializer element).
	internal static partial class XmlSerializerHelper
	{
		/// <summary>Reads one point written by WriteElement(writer, item, null, null).</summary>
		public static DPNT_T ReadElement(XmlReader reader)
		{
			// The reader must sit on the item's element, and the element name must match the one
			// XmlSerializer uses for DPNT_T, or Deserialize throws InvalidOperationException. A
			// new serializer is built on each call.
			return (DPNT_T)new XmlSerializer(typeof(DPNT_T)).Deserialize(reader);
		}
	}
}

namespace FVCL
{
	/// <summary>One FCOMPLEX item as FCOMPLEX_ARRAY walks it (real, imaginary).</summary>
	public struct fvcomplex
	{
		public double real;
		public double image;
	}
}

namespace FVIL
{
	// Sequence counts the arrays call as extension methods.
	internal static partial class EnumerableSequence
	{
		/// <summary>
		/// Both names forward to EnumerableHelper.Count, so they share its null exception and its
		/// single pass.
		/// </summary>
		internal static int Length<T>(this IEnumerable<T> src) => EnumerableHelper.Count(src);
		internal static int CountItems<T>(this IEnumerable<T> src) => EnumerableHelper.Count(src);
	}

	// Item readers and writers of the arrays' XML (each item is an XmlSerializer element).
	internal static partial class XmlSerializerHelper
	{
		public static PNT_T ReadPNT_T(this XmlReader reader) => (PNT_T)new XmlSerializer(typeof(PNT_T)).Deserialize(reader);
		public static ushort ReadUInt16Item(this XmlReader reader) => (ushort)new XmlSerializer(typeof(ushort)).Deserialize(reader);
		/// <summary>
		/// The name-and-value overload writes through Module1.WriteXmlElement. The serializer
		/// overload writes through Module1.Serialize, which produces the per-item elements that the
		/// readers in this class read back.
		/// </summary>
		public static void WriteElementObject(this XmlWriter writer, string name, object value) => Module1.WriteXmlElement(writer, name, value);
		public static void WriteElementObject(this XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns) => Module1.Serialize(writer, value, xs, ns);
	}

	/// <summary>XML helpers of FLOAT_ARRAY.</summary>
	internal static class CFvUtility
	{
		/// <summary>
		/// Returns the element's value as an object, which the caller casts to type.
		/// </summary>
		internal static object GetVersion(XmlReader reader, string name, Type type) => Module1.ReadXmlElement(reader, name, type);
		internal static object DeserializeSimple(XmlReader reader, Type type) => new XmlSerializer(type).Deserialize(reader);
		internal static void SerializeSimple(XmlWriter writer, string name, object value) => Module1.WriteXmlElement(writer, name, value);
		internal static void SerializeSimple(XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns) => Module1.Serialize(writer, value, xs, ns);
	}

	/// <summary>Helpers of F_LH_LINE_ARRAY: XML items, counting and the comparers of each field.</summary>
	internal static class FviGlobals
	{
		internal static object rd_Element(XmlReader reader, string name, Type type) => Module1.ReadXmlElement(reader, name, type);
		internal static F_LH_LINE _rd_F_LH_LINE(XmlReader reader) => (F_LH_LINE)new XmlSerializer(typeof(F_LH_LINE)).Deserialize(reader);
		internal static void wr_Element(XmlWriter writer, string name, object value) => Module1.WriteXmlElement(writer, name, value);
		internal static void wr_Element(XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns) => Module1.Serialize(writer, value, xs, ns);
		/// <summary>
		/// Esize is the same count under the name F_LH_LINE_ARRAY uses.
		/// </summary>
		internal static int Esize<T>(IEnumerable<T> src) => EnumerableHelper.Count(src);
		/// <summary>
		/// One pair for each field of F_LH_LINE (a, b, c, q, score): _up sorts ascending and _dn
		/// sorts descending.
		/// </summary>
		internal static int _comp_a_up(F_LH_LINE l, F_LH_LINE r) => l.a.CompareTo(r.a);
		internal static int _comp_a_dn(F_LH_LINE l, F_LH_LINE r) => r.a.CompareTo(l.a);
		internal static int _comp_b_up(F_LH_LINE l, F_LH_LINE r) => l.b.CompareTo(r.b);
		internal static int _comp_b_dn(F_LH_LINE l, F_LH_LINE r) => r.b.CompareTo(l.b);
		internal static int _comp_c_up(F_LH_LINE l, F_LH_LINE r) => l.c.CompareTo(r.c);
		internal static int _comp_c_dn(F_LH_LINE l, F_LH_LINE r) => r.c.CompareTo(l.c);
		internal static int _comp_q_up(F_LH_LINE l, F_LH_LINE r) => l.q.CompareTo(r.q);
		internal static int _comp_q_dn(F_LH_LINE l, F_LH_LINE r) => r.q.CompareTo(l.q);
		internal static int _comp_score_up(F_LH_LINE l, F_LH_LINE r) => l.score.CompareTo(r.score);
		internal static int _comp_score_dn(F_LH_LINE l, F_LH_LINE r) => r.score.CompareTo(l.score);
	}

	/// <summary>Enumerator of UCHAR_ARRAY.</summary>
	internal class UCharArrayEnumerator : IEnumerator<byte>
	{
		UCHAR_PTR m_Body;
		int m_Length;
		/// <summary>
		/// Starting at -1 makes the first MoveNext land on item 0. Reset returns to this state.
		/// </summary>
		int m_Index = -1;

		public UCharArrayEnumerator(UCHAR_PTR body, int length)
		{
			m_Body = body;
			m_Length = length;
		}

		/// <summary>
		/// With length 2 the calls give index 0 true, 1 true, then 2 false. Later calls keep
		/// incrementing and keep returning false.
		/// </summary>
		public bool MoveNext() => ++m_Index < m_Length;
		public void Reset() => m_Index = -1;
		/// <summary>
		/// Indexes m_Body directly, so Current only holds an item after MoveNext has returned true.
		/// </summary>
		public byte Current => m_Body[m_Index];
		object System.Collections.IEnumerator.Current => Current;
		/// <summary>
		/// Nothing to release, because the enumerator holds the body and does not free it.
		/// </summary>
		public void Dispose() { }
	}
}

// Item readers of the arrays' XML.
internal partial class Module1
{
	/// <summary>
	/// Each reader builds its own XmlSerializer for the item type and casts the result. The reader
	/// must be positioned on that item's element.
	/// </summary>
	internal static DEDGE_T DeserializeDedgeT(XmlReader reader) => (DEDGE_T)new XmlSerializer(typeof(DEDGE_T)).Deserialize(reader);
	internal static HCD_CIRCLE_T DeserializeHcdCircleT(XmlReader reader) => (HCD_CIRCLE_T)new XmlSerializer(typeof(HCD_CIRCLE_T)).Deserialize(reader);
}
