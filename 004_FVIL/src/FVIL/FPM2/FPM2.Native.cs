/*
 * Wraps native FPM2 records. A feature holds the edges of an image to search in, and a template
 * holds a pattern's edges plus a reference offset. Both Create methods hand their edge arrays to
 * the same native feature builder; the template goes through its body read as a feature record.
 * Execute needs both a target and a template, runs the native matcher with m_Param and copies the
 * hits into m_Result. m_Result stores them as a resizable array of F_SEARCH_RESULT. Parameter
 * objects are built in _Constructor and can be reloaded from XML by _ReadElement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using braderio;
using FVIL.Data;
using FVIL.Edge;

namespace FVIL.FPM2
{
	/// <summary>What the edges are matched by.</summary>
	public enum MatchMode { Direction = 0, Magnitude = 1 }

	/// <summary>Edge polarity handling.</summary>
	public enum Polarity { Same = 0, Any = 1 }
}

namespace FVIL.FPM2
{
	/// <summary>Status codes of the FPM2 parameter setters.</summary>
	internal static class CFvStatus
	{
		/// <summary>
		/// Alias so FPM2 reports bad arguments with the common INVALID_PARAMETER code.
		/// </summary>
		public const int E_InvalidParam = FVIL.ErrorCode.INVALID_PARAMETER;
	}

	public partial class CFviFPM2Param
	{
		public CFviFPM2Param() : this(FVCL.FPM2.CFvFPM2Param.New()) { }
	}

	public partial class CFviFPM2ParamAreaScore
	{
		public CFviFPM2ParamAreaScore() : this(FVCL.Record.New<FVCL.FPM2.CFvFPM2ParamAreaScore>()) { }
	}

	public partial class CFviFPM2ParamEssential
	{
		public CFviFPM2ParamEssential() : this(FVCL.Record.New<FVCL.FPM2.CFvFPM2ParamEssential>()) { }
	}

	public partial class CFviFPM2Data
	{
		public CFviFPM2Data() : this(FVCL.Record.New<FVCL.FPM2.CFvFPM2Data>()) { }

		/// <summary>
		/// Builds an empty data record first, then copies the search result into it.
		/// </summary>
		public CFviFPM2Data(F_SEARCH_RESULT src) : this() { CopyFrom(src); }
	}

	public partial class CFviFPM2Feature
	{
		public CFviFPM2Feature() : this(FVCL.FPM2.CFvFPM2Feature.New()) { }

		public CFviFPM2Feature(CFviEdgeResultD64 edges, MatchMode match_mode, int width, int height) : this() { Create(edges, match_mode, width, height); }

		/// <summary>Takes the edges of an image of width x height as the feature to search in.</summary>
		public virtual unsafe void Create(CFviEdgeResultD64 edges, MatchMode match_mode, int width, int height)
		{
			if (ReferenceEquals(edges, null)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Feature::Create");
			// A feature has no reference point, so offsets 0, 0 are passed; a non-zero native
			// status becomes the exception code.
			int st = FVCL.FPM2.CFvFPM2Feature.Create(_fvcl(), (F_DEDGE*)edges.Address.ToPointer(), edges.Count, (int)match_mode, width, height, 0, 0);
			if (st != 0) throw new CFviException(st, "FVIL::FPM2::CFviFPM2Feature::Create");
		}

		public virtual unsafe void Free() { FVCL.FPM2.CFvFPM2Feature.Free(_fvcl()); }

		/// <summary>
		/// True only when the native feature reports at least one edge.
		/// </summary>
		public virtual unsafe bool IsCreated { get { return _fvcl()->Count > 0; } }

		public virtual unsafe int GetFeatureEdgesCount() { return _fvcl()->Count; }

		/// <summary>A copy of the feature's edges.</summary>
		public virtual unsafe CFviEdgeResultD64 GetFeatureEdgesD64()
		{
			return new CFviEdgeResultD64(new F_DEDGE_PTR(_fvcl()->Edges), _fvcl()->Count, false);
		}

		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			// After the base state is copied, anything that is not a CFviFPM2Feature fails this
			// cast with an InvalidCastException.
			FVCL.FPM2.CFvFPM2Feature.Copy(_fvcl(), ((CFviFPM2Feature)@object)._fvcl());
			return this;
		}
	}

	public partial class CFviFPM2Template
	{
		public CFviFPM2Template() : this(FVCL.FPM2.CFvFPM2Template.New()) { }

		public CFviFPM2Template(CFviEdgeResultD64 edges, MatchMode match_mode, CFviPoint offset, CFviImage src) : this() { Create(edges, match_mode, offset, src); }

		/// <summary>
		/// Reads the template's body as a feature record, so the feature calls (Create, Count,
		/// Edges, offsets) work on the leading part of the template.
		/// </summary>
		unsafe FVCL.FPM2.CFvFPM2Feature* _feature() { return (FVCL.FPM2.CFvFPM2Feature*)Body.ToPointer(); }

		/// <summary>
		/// Takes the edges of a pattern image (src) as the template; offset is its reference
		/// point, which the matches locate.
		/// </summary>
		public virtual unsafe void Create(CFviEdgeResultD64 edges, MatchMode match_mode, CFviPoint offset, CFviImage src)
		{
			if (ReferenceEquals(edges, null) || ReferenceEquals(src, null)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Template::Create");
			// At least four edges are needed; with 0 to 3 the call throws NOT_ENOUGH before
			// anything held is freed.
			if (edges.Count < 4) throw new CFviException(FVIL.ErrorCode.NOT_ENOUGH, "FVIL::FPM2::CFviFPM2Template::Create");
			// Frees the previous contents before rebuilding. Width and height come from src, and
			// offset becomes the reference point that Offset reads back.
			FVCL.FPM2.CFvFPM2Template.Free(_fvcl());
			int st = FVCL.FPM2.CFvFPM2Feature.Create(_feature(), (F_DEDGE*)edges.Address.ToPointer(), edges.Count, (int)match_mode, src.HorzSize, src.VertSize, offset.X, offset.Y);
			if (st != 0) throw new CFviException(st, "FVIL::FPM2::CFviFPM2Template::Create");
		}

		public virtual unsafe void Free() { FVCL.FPM2.CFvFPM2Template.Free(_fvcl()); }

		public virtual unsafe int GetFeatureEdgesCount() { return _feature()->Count; }

		public virtual unsafe CFviEdgeResultD64 GetFeatureEdgesD64() { return new CFviEdgeResultD64(new F_DEDGE_PTR(_feature()->Edges), _feature()->Count, false); }

		/// <summary>The template edges the last matching used (one per cell of its compression level).</summary>
		public virtual unsafe CFviEdgeResultD64 GetMatchingEdgesD64()
		{
			var r = new CFviEdgeResultD64();
			// Takes the matching edge subset for the template's stored CompressionLevel and copies
			// it into a new array.
			ArrayBody.CopyFrom(r.Body, FVCL.FPM2.Edges.Matching(_feature(), _fvcl()->CompressionLevel));
			return r;
		}

		/// <summary>
		/// Recomputes the same subset as GetMatchingEdgesD64 just to read its count.
		/// </summary>
		public virtual unsafe int GetMatchingEdgesCount() { return FVCL.FPM2.Edges.Matching(_feature(), _fvcl()->CompressionLevel).Count; }

		/// <summary>The template's edges placed by result no of the last matching, within err_wide of a target edge.</summary>
		public virtual unsafe CFviEdgeResultD64 GetRelativeEdgesD64(int no, int err_wide)
		{
			var list = new List<F_DEDGE>();
			// A non-zero native status throws with this method's name; on success the collected
			// edges are copied into a new array.
			int st = FVCL.FPM2.Edges.Relative(_fvcl(), no, err_wide, list);
			if (st != 0) throw new CFviException(st, "FVIL::FPM2::CFviFPM2Template::GetRelativeEdgesD64");
			var r = new CFviEdgeResultD64();
			ArrayBody.CopyFrom(r.Body, list);
			return r;
		}

		/// <summary>Reference point of the template.</summary>
		public virtual unsafe CFviPoint Offset { get { return new CFviPoint(_feature()->OffsetX, _feature()->OffsetY); } }

		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			// Copies the native template after the base state; a source of another type fails the
			// cast.
			FVCL.FPM2.CFvFPM2Template.Copy(_fvcl(), ((CFviFPM2Template)@object)._fvcl());
			return this;
		}
	}

	public partial class CFviFPM2Result
	{
		public CFviFPM2Result() : base(ArrayBody.New<FVCL.FPM2.CFvFPM2Result>()) { }

		public CFviFPM2Result(IEnumerable<F_SEARCH_RESULT> items) : this() { ArrayBody.CopyFrom(Body, items); }

		public unsafe CFviFPM2Result(F_SEARCH_RESULT_PTR adrs, int count, bool attach) : this()
		{
			// The element size lets ArrayBody treat the memory at adrs as count F_SEARCH_RESULT
			// items; attach is passed through unchanged.
			ArrayBody.Attach(Body, (IntPtr)adrs.ToPointer(), count, sizeof(F_SEARCH_RESULT), attach);
		}

		public virtual int Count { get { return ArrayBody.Count(Body); } }

		public virtual F_SEARCH_RESULT_PTR Address { get { return new F_SEARCH_RESULT_PTR(ArrayBody.Address(Body)); } }

		public virtual unsafe void Resize(int count)
		{
			// A resize that ArrayBody rejects becomes E_InvalidParam.
			if (!ArrayBody.Resize(Body, count, sizeof(F_SEARCH_RESULT))) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::Resize");
		}

		public virtual void Clear() { ArrayBody.Clear(Body); }

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			// Base state comes only from another result. Any source must be a sequence of
			// F_SEARCH_RESULT, which is gathered into a list and then copied into the body.
			if (@object is CFviFPM2Result) base.CopyFrom(@object);
			ArrayBody.CopyFrom(Body, new List<F_SEARCH_RESULT>((IEnumerable<F_SEARCH_RESULT>)@object));
			return this;
		}

		public override bool Equals(object @object)
		{
			var o = @object as CFviFPM2Result;
			if (ReferenceEquals(o, null) || o.Count != Count) return false;
			for (int i = 0; i < Count; i++)
			{
				F_SEARCH_RESULT a = Address[i], b = o.Address[i];
				// Results are equal when the counts match and every pair agrees on x, y, q, s and
				// score.
				if (a.x != b.x || a.y != b.y || a.q != b.q || a.s != b.s || a.score != b.score) return false;
			}
			return true;
		}

		/// <summary>Copies src into dst (a clone when dst is null).</summary>
		public static CFviFPM2Result Copy(CFviFPM2Result src, CFviFPM2Result dst)
		{
			// A null src gives null whatever dst is; a null dst gives a clone of src; otherwise
			// dst is overwritten and returned.
			if (src == null) return null;
			if (dst == null) return (CFviFPM2Result)src.Clone();
			return (CFviFPM2Result)dst.CopyFrom(src);
		}
	}

	public partial class CFviFPM2Matching
	{
		public CFviFPM2Matching() : this(FVCL.Record.New<FVCL.FPM2.CFvFPM2Matching>()) { }

		internal void _Constructor()
		{
			// Creates the result and the three parameter objects that _ReadElement and Execute
			// use.
			m_Result = new CFviFPM2Result();
			m_Param = new CFviFPM2Param();
			m_ParamAreaScore = new CFviFPM2ParamAreaScore();
			m_ParamEssential = new CFviFPM2ParamEssential();
		}

		/// <summary>Whether the area score is computed after the search.</summary>
		public virtual bool EnableAreaScore { get; set; }

		/// <summary>Whether the essential score is computed after the search.</summary>
		public virtual bool EnableEssential { get; set; }

		/// <summary>Reads the elements WriteXml writes, in its order.</summary>
		protected virtual bool _ReadElement(System.Xml.XmlReader reader)
		{
			// Reads one named element as the given type. The calls below follow the writer's
			// element order, so reordering them breaks reading.
			Func<string, Type, object> rd = (n, t) => Module1.ReadXmlElement(reader, n, t);
			AllocateOption = (int)rd("AllocateOption", typeof(int));
			EnableEssential = (bool)rd("EnableEssential", typeof(bool));
			EnableAreaScore = (bool)rd("EnableAreaScore", typeof(bool));
			// Each parameter group is a wrapping element, entered with ReadStartElement and left
			// with ReadEndElement around its fields.
			reader.ReadStartElement("ParamEssential");
			ParamEssential.AllocateOption = (int)rd("AllocateOption", typeof(int));
			ParamEssential.ScoreThreshold = (int)rd("ScoreThreshold", typeof(int));
			ParamEssential.ErrorRange = (int)rd("ErrorRange", typeof(int));
			reader.ReadEndElement();
			reader.ReadStartElement("ParamAreaScore");
			ParamAreaScore.AllocateOption = (int)rd("AllocateOption", typeof(int));
			ParamAreaScore.ScoreThreshold = (int)rd("ScoreThreshold", typeof(int));
			ParamAreaScore.NoiseWeight = (double)rd("NoiseWeight", typeof(double));
			ParamAreaScore.ErrorRange = (int)rd("ErrorRange", typeof(int));
			ParamAreaScore.ErrorRangeTs = (double)rd("ErrorRangeTs", typeof(double));
			ParamAreaScore.ErrorRangeTq = (double)rd("ErrorRangeTq", typeof(double));
			ParamAreaScore.ErrorRangeTy = (double)rd("ErrorRangeTy", typeof(double));
			ParamAreaScore.ErrorRangeTx = (double)rd("ErrorRangeTx", typeof(double));
			reader.ReadEndElement();
			reader.ReadStartElement("Param");
			Param.AllocateOption = (int)rd("AllocateOption", typeof(int));
			Param.Polarity = (Polarity)rd("Polarity", typeof(Polarity));
			Param.RefineScoreThreshold = (int)rd("RefineScoreThreshold", typeof(int));
			Param.RefineErrorRange = (int)rd("RefineErrorRange", typeof(int));
			Param.RefineEnable = (bool)rd("RefineEnable", typeof(bool));
			Param.ScoreThresholdH = (int)rd("ScoreThresholdH", typeof(int));
			Param.ScoreThresholdL = (int)rd("ScoreThresholdL", typeof(int));
			Param.ErrorRange = (int)rd("ErrorRange", typeof(int));
			Param.CompressionLevel = (int)rd("CompressionLevel", typeof(int));
			Param.ScaleMax = (int)rd("ScaleMax", typeof(int));
			Param.ScaleMin = (int)rd("ScaleMin", typeof(int));
			// Angles are stored as both Radian and Degree. Only Radian is used; the Degree element
			// is read just to move past it.
			reader.ReadStartElement("AngleMax");
			Param.AngleMax = CFviAngle.FromRadian((double)rd("Radian", typeof(double)));
			rd("Degree", typeof(double));
			reader.ReadEndElement();
			reader.ReadStartElement("AngleMin");
			Param.AngleMin = CFviAngle.FromRadian((double)rd("Radian", typeof(double)));
			rd("Degree", typeof(double));
			reader.ReadEndElement();
			// Count is the last field of Param, followed by its closing element.
			Param.Count = (int)rd("Count", typeof(int));
			reader.ReadEndElement();
			return true;
		}

		/// <summary>Searches the template in the target feature; the results are best first.</summary>
		public virtual unsafe void Execute()
		{
			const string where = "FVIL::FPM2::CFviFPM2Matching::Execute";
			// Both the target feature and the template must be set, else NOT_CREATED is thrown.
			if (ReferenceEquals(m_Target, null) || ReferenceEquals(m_Template, null)) throw new CFviException(FVIL.ErrorCode.NOT_CREATED, where);
			var list = new List<F_SEARCH_RESULT>();
			int st = FVCL.FPM2.Matcher.Execute(m_Target._fvcl(), m_Template._fvcl(),
				(FVCL.FPM2.CFvFPM2Param*)m_Param.Body.ToPointer(), list);
			if (st != 0) throw new CFviException(st, where);
			// Hits are copied in only after a zero status, so a failed search leaves m_Result as
			// it was.
			m_Result.CopyFrom(list);
		}
	}
}

