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
			if (src == null) throw new CFviException(ErrorCode.INVALID_PARAMETER, "FVIL::EnumerableHelper::Count");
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
			return (DPNT_T)new XmlSerializer(typeof(DPNT_T)).Deserialize(reader);
		}
	}
}
