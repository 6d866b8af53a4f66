/*
 * Managed wrappers over native FPM records: the enum properties read and write int fields of the
 * native body from _fvcl(), and each setter checks its value. The Sobel and correlation-edge
 * matchers share _OpenPattern and _ClosePattern. _OpenPattern registers a pattern's area and
 * centre mark, together with the CenterMarkAutoFlag setting, with the native matcher. Before
 * registering, _LinkResult points the native result field at m_Result's body, so the native
 * matcher writes its results there. Result items are copied in and out while each record keeps its
 * own header.
 */
using System;
using System.Collections.Generic;
using FVIL.Data;

namespace FVIL.FPM
{
	/// <summary>Whether Execute searches.</summary>
	public enum ExecuteFlag { Disable = 0, Enable = 1 }

	/// <summary>Whether the area score is computed.</summary>
	public enum ExecuteAreaScoreFlag { Disable = 0, Enable = 1 }

	/// <summary>Matching mode.</summary>
	public enum MatchMode { Normal = 0, Fast = 1 }

	/// <summary>Whether the centre mark is the centre of the registered area.</summary>
	public enum CenterMarkAutoFlag { Disable = 0, Enable = 1 }

	public abstract partial class CFviFPM
	{
		/// <summary>
		/// The getter casts the stored int straight back to the enum with no check. Only the setter
		/// restricts values: it accepts just Disable or Enable and throws INVALID_PARAMETER for
		/// anything else, such as (ExecuteFlag)2.
		/// </summary>
		public virtual unsafe ExecuteFlag ExecuteFlag
		{
			get { return (ExecuteFlag)_fvcl()->ExecuteFlag; }
			set { Check(value == ExecuteFlag.Disable || value == ExecuteFlag.Enable, "ExecuteFlag"); _fvcl()->ExecuteFlag = (int)value; }
		}

		public virtual unsafe ExecuteAreaScoreFlag ExecuteAreaScoreFlag
		{
			get { return (ExecuteAreaScoreFlag)_fvcl()->ExecuteAreaScoreFlag; }
			set { Check(value == ExecuteAreaScoreFlag.Disable || value == ExecuteAreaScoreFlag.Enable, "ExecuteAreaScoreFlag"); _fvcl()->ExecuteAreaScoreFlag = (int)value; }
		}

		public virtual unsafe MatchMode MatchMode
		{
			get { return (MatchMode)_fvcl()->MatchMode; }
			set { Check(value == MatchMode.Normal || value == MatchMode.Fast, "MatchMode"); _fvcl()->MatchMode = (int)value; }
		}

		public virtual unsafe CenterMarkAutoFlag CenterMarkAutoFlag
		{
			get { return (CenterMarkAutoFlag)_fvcl()->CenterMarkAutoFlag; }
			set { Check(value == CenterMarkAutoFlag.Disable || value == CenterMarkAutoFlag.Enable, "CenterMarkAutoFlag"); _fvcl()->CenterMarkAutoFlag = (int)value; }
		}

		/// <summary>
		/// Shared setter check; the error text names the property, e.g.
		/// FVIL::FPM::CFviFPM::MatchMode::set.
		/// </summary>
		static void Check(bool ok, string name) { if (!ok) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPM::" + name + "::set"); }

		/// <summary>Links the result record to the body (the result object is made in _Constructor).</summary>
		internal unsafe void _LinkResult() { _fvcl()->Result = (FVCL.FPM.CFvFPMResult*)m_Result.Body.ToPointer(); }

		/// <summary>Registers the pattern: its registered area, mask and centre mark.</summary>
		internal unsafe void _OpenPattern(CFviPattern pattern, string where)
		{
			if (ReferenceEquals(pattern, null)) throw new CFviException(FVIL.ErrorCode.HAVE_NOT_IMAGE, where);
			// Relinked on every open, so the native matcher writes into m_Result's body.
			_LinkResult();
			CFviRectangle r = pattern.RegistRect;
			// The corners of the registered rectangle are rounded before the call, but the centre
			// mark is passed as it is. Math.Round rounds halves to even, so a start of (10.5, 3.2)
			// becomes (10, 3).
			int st = FVCL.FPM.CFvFPM.OpenPattern(_fvcl(), pattern._fvcl(), Math.Round(r.St.X), Math.Round(r.St.Y), Math.Round(r.Ed.X), Math.Round(r.Ed.Y),
				pattern.CenterMark.X, pattern.CenterMark.Y, CenterMarkAutoFlag == CenterMarkAutoFlag.Enable);
			// A non-zero native status becomes the exception code, with the caller's name.
			if (st != 0) throw new CFviException(st, where);
		}

		internal unsafe void _ClosePattern() { FVCL.FPM.CFvFPM.ClosePattern(_fvcl()); }
	}

	public partial class CFviFPMSobel
	{
		public CFviFPMSobel() : this(FVCL.FPM.CFvFPMSobel.New()) { _LinkResult(); }

		public override void OpenPattern(CFviPattern pattern) { _OpenPattern(pattern, "FVIL::FPM::CFviFPMSobel::OpenPattern"); }

		public override void ClosePattern() { _ClosePattern(); }
	}

	public partial class CFviFPMCorrelationEdge
	{
		public CFviFPMCorrelationEdge() : this(FVCL.FPM.CFvFPMCorrelationEdge.New()) { _LinkResult(); }

		public override void OpenPattern(CFviPattern pattern) { _OpenPattern(pattern, "FVIL::FPM::CFviFPMCorrelationEdge::OpenPattern"); }

		public override void ClosePattern() { _ClosePattern(); }
	}

	public partial class CFviFPMResult
	{
		public CFviFPMResult() : base(FVCL.FPM.CFvFPMResult.New()) { }

		/// <summary>A copy of the match at index.</summary>
		public virtual unsafe CFviFPMData GetData(int index)
		{
			// Valid indices run from 0 to Count-1; on an empty result every index throws.
			if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_INDEX, "FVIL::FPM::CFviFPMResult::GetData");
			var d = new CFviFPMData();
			// The new record's CFvObject header is saved and written back after the whole native
			// item is copied over it. The copy therefore holds the match values but keeps its own
			// header.
			FVCL.CFvObject h = *(FVCL.CFvObject*)d.Body.ToPointer();
			*(FVCL.FPM.CFvFPMData*)d.Body.ToPointer() = _fvcl()->Items[index];
			*(FVCL.CFvObject*)d.Body.ToPointer() = h;
			return d;
		}

		public virtual CFviFPMData this[int index] { get { return GetData(index); } }

		public virtual unsafe void Clear() { FVCL.FPM.CFvFPMResult.Resize(_fvcl(), 0); }

		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			// Base state is copied only from another result, but any source must be a sequence of
			// CFviFPMData, or the cast below throws.
			if (@object is CFviFPMResult) base.CopyFrom(@object);
			var items = new List<CFviFPMData>((IEnumerable<CFviFPMData>)@object);
			// The native array is sized to the gathered count, then each item is copied in with
			// its destination header kept.
			FVCL.FPM.CFvFPMResult.Resize(_fvcl(), items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				FVCL.CFvObject h = _fvcl()->Items[i].Header;
				_fvcl()->Items[i] = *(FVCL.FPM.CFvFPMData*)items[i].Body.ToPointer();
				_fvcl()->Items[i].Header = h;
			}
			return this;
		}

		public override bool Equals(object @object)
		{
			var o = @object as CFviFPMResult;
			if (ReferenceEquals(o, null) || o.Count != Count) return false;
			// Items are compared pairwise as GetData copies, using CFviFPMData's != operator, once
			// the counts match.
			for (int i = 0; i < Count; i++) if (GetData(i) != o.GetData(i)) return false;
			return true;
		}
	}

	public partial class CFviFPMData
	{
		public CFviFPMData() : this(FVCL.Record.New<FVCL.FPM.CFvFPMData>()) { }
	}
}

namespace FVIL.FPM
{
	public partial class CFviFPMParam
	{
		public CFviFPMParam() : this(NewBody()) { }

		static unsafe IntPtr NewBody()
		{
			IntPtr body = FVCL.Record.New<FVCL.FPM.CFvFPMParam>();
			// Unlike the other parameter records here, this one is passed through the native Init
			// before use.
			FVCL.FPM.CFvFPMParam.Init((FVCL.FPM.CFvFPMParam*)body);
			return body;
		}
	}

	public partial class CFviFPMParamRefine
	{
		public CFviFPMParamRefine() : this(FVCL.Record.New<FVCL.FPM.CFvFPMParamRefine>()) { }
	}

	public partial class CFviFPMParamAreaScore
	{
		public CFviFPMParamAreaScore() : this(FVCL.Record.New<FVCL.FPM.CFvFPMParamAreaScore>()) { }
	}

	public partial class CFviFPMParamSobel
	{
		public CFviFPMParamSobel() : this(FVCL.Record.New<FVCL.FPM.CFvFPMParamSobel>()) { }
	}

	public partial class CFviFPMParamCorrelationEdge
	{
		public CFviFPMParamCorrelationEdge() : this(FVCL.Record.New<FVCL.FPM.CFvFPMParamCorrelationEdge>()) { }
	}
}
