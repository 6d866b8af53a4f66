/*
 * Wraps the grey-search records. The search keeps the pattern image both as a managed reference
 * and as a record pointer inside its native record. The result's record is read through the GS2
 * result layout. Its items are F_GS_RESULT values, turned into CFviGSearchData on access and made
 * from them again through ToF_GS_RESULT. That conversion stores positions in hundredths of a
 * pixel. The parameter record is allocated and initialised before its wrapper is built.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using braderio;
using FVIL.Data;

namespace FVIL.GSearch
{
	public partial class CFviGSearch
	{
		/// <summary>
		/// Holds the managed image whose record pointer is stored in the native search record,
		/// keeping that image reachable while the pointer is in use.
		/// </summary>
		protected CFviImage m_Pattern;

		public CFviGSearch() : this(FVCL.GSearch.CFvGSearch.New()) { }

		/// <summary>The pattern image searched for (its window); its top-left is what the results locate.</summary>
		public virtual unsafe CFviImage Pattern
		{
			get { return m_Pattern; }
			set
			{
				m_Pattern = value;
				// Assigning null clears both the reference and the record pointer.
				_fvcl()->Pattern = ReferenceEquals(value, null) ? null : value._fvcl();
			}
		}

		/// <summary>
		/// Clears the Pattern and Result pointers, but only while a body exists, so the search
		/// record stops referring to records that other wrappers own.
		/// </summary>
		unsafe void _Destructor()
		{
			if (Body != IntPtr.Zero)
			{
				_fvcl()->Pattern = null;
				_fvcl()->Result = null;
			}
		}

	}

	public partial class CFviGSearchResult
	{
		public CFviGSearchResult() : base(FVCL.GSearch.CFvGSearchResult.New()) { }

		/// <summary>
		/// Reinterprets this result's record as a GS2 result record; every item access in this
		/// class goes through that layout.
		/// </summary>
		unsafe FVCL.GS2.CFvGS2Result* _items() { return (FVCL.GS2.CFvGS2Result*)_fvcl(); }

		/// <summary>The result at index as a data object.</summary>
		public virtual unsafe CFviGSearchData GetData(int index)
		{
			// Indices outside 0 to Count-1 throw INVALID_INDEX. The returned object is a copy, so
			// changing it does not change the result.
			if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_INDEX, "FVIL::GSearch::CFviGSearchResult::GetData");
			var data = new CFviGSearchData();
			data.CopyFrom(_items()->Items[index]);
			return data;
		}

		public virtual unsafe void Clear() { FVCL.GS2.CFvGS2Result.Resize(_items(), 0); }

		public virtual CFviGSearchData this[int index] { get { return GetData(index); } }

		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			var items = new List<F_GS_RESULT>();
			if (@object is CFviGSearchResult)
			{
				base.CopyFrom(@object);
				var src = (CFviGSearchResult)@object;
				for (int i = 0; i < src.Count; i++) items.Add(src._items()->Items[i]);
			}
			else
			{
				// Other sources must be sequences of CFviGSearchData; each is converted with
				// ToF_GS_RESULT, and no base copy is done for them.
				foreach (CFviGSearchData d in (IEnumerable<CFviGSearchData>)@object) items.Add(d.ToF_GS_RESULT());
			}
			// Resizes once to the collected count before writing the items.
			FVCL.GS2.CFvGS2Result.Resize(_items(), items.Count);
			for (int i = 0; i < items.Count; i++) _items()->Items[i] = items[i];
			return this;
		}

		public override unsafe bool Equals(object @object)
		{
			var o = @object as CFviGSearchResult;
			if (ReferenceEquals(o, null) || o.Count != Count) return false;
			for (int i = 0; i < Count; i++)
			{
				F_GS_RESULT a = _items()->Items[i], b = o._items()->Items[i];
				if (a.x != b.x || a.y != b.y || a.score != b.score) return false;
			}
			return true;
		}
	}

	public partial class CFviGSearchParam
	{
		public CFviGSearchParam() : this(NewBody()) { }

		/// <summary>
		/// Init runs on the new record before the wrapper constructor receives it.
		/// </summary>
		static unsafe IntPtr NewBody()
		{
			IntPtr body = FVCL.Record.New<FVCL.GSearch.CFvGSearchParam>();
			FVCL.GSearch.CFvGSearchParam.Init((FVCL.GSearch.CFvGSearchParam*)body);
			return body;
		}

		/// <summary>Angle by which the pattern is turned before it is searched.</summary>
		public virtual unsafe CFviAngle RotationAngle
		{
			get { return CFviAngle.FromDegree(_fvcl()->RotationAngle); }
			set
			{
				// NaN or infinite degrees are rejected; the angle is stored in degrees.
				if (double.IsNaN(value.Degree) || double.IsInfinity(value.Degree)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::RotationAngle::set");
				_fvcl()->RotationAngle = value.Degree;
			}
		}
	}

	public partial class CFviGSearchData
	{
		public CFviGSearchData() : this(FVCL.Record.New<FVCL.GSearch.CFvGSearchData>()) { }

		/// <summary>The result as F_GS_RESULT (position in 1/100 pixel).</summary>
		public virtual F_GS_RESULT ToF_GS_RESULT()
		{
			// Positions are scaled by 100 and rounded. For example X = 3.456 gives 346 and Y = 2.5
			// gives 250. Score is copied unchanged.
			F_GS_RESULT r;
			r.x = (int)System.Math.Round(Position.X * 100.0);
			r.y = (int)System.Math.Round(Position.Y * 100.0);
			r.score = Score;
			return r;
		}
	}

	/// <summary>XML helpers of the grey search results.</summary>
	internal static class FviXmlHelper
	{
		internal static object ReadElement(XmlReader reader, string name, Type type) { return Module1.ReadXmlElement(reader, name, type); }
		internal static CFviGSearchData ReadGSearchData(XmlReader reader) { return (CFviGSearchData)new XmlSerializer(typeof(CFviGSearchData)).Deserialize(reader); }
		internal static void WriteElement(XmlWriter writer, string name, object value) { Module1.WriteXmlElement(writer, name, value); }
		internal static void WriteElement(XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns) { Module1.Serialize(writer, value, xs, ns); }
	}
}
