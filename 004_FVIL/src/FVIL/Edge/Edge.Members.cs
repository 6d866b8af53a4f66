/*
 * Gives each edge class a parameterless constructor that creates a fresh native record, and adds
 * copy and conversion members to the edge result and edge data. Result items are native
 * CFvEdgeData structs. GetData and CopyFrom copy whole structs but keep the destination's header
 * ClassId. Edge data converts to QEDGE_T, DEDGE_T, F_EDGE and F_DEDGE, rounding away from zero
 * wherever a struct takes ints. CFviEdge2D range-checks two modes before writing them to the
 * native record, and EdgeXml reads back one serialized edge.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using braderio;
using FVCL.Edge;
using FVIL.Data;

namespace FVIL.Edge
{
	public partial class CFviEdgeResult
	{
		public CFviEdgeResult() : this(FVCL.Edge.CFvEdgeResult.New()) { }

		internal static unsafe int _fvcl_get_Count(CFvEdgeResult* r) { return r->Count; }

		/// <summary>Edge index (a copy).</summary>
		public virtual unsafe CFviEdgeData GetData(int index)
		{
			if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResult::GetData");
			var d = new CFviEdgeData();
			CFvEdgeData* dst = (CFvEdgeData*)d.Body.ToPointer();
			// The struct assignment below also overwrites the header. The new object's ClassId is
			// therefore saved and restored afterwards, so it keeps its own value rather than the
			// stored item's.
			int id = dst->Header.ClassId;
			*dst = _fvcl()->Items[index];
			dst->Header.ClassId = id;
			return d;
		}

		public virtual CFviEdgeData this[int index] { get { return GetData(index); } }

		public virtual unsafe void Clear() { CFvEdgeResult.Resize(_fvcl(), 0); }

		/// <summary>Takes the edges of the list.</summary>
		public virtual unsafe void CopyFrom(IList<CFviEdgeData> list)
		{
			// Sizing first makes every index the loop writes valid. An empty list leaves the
			// result with no edges.
			CFvEdgeResult.Resize(_fvcl(), list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				CFvEdgeData* dst = &_fvcl()->Items[i];
				int id = dst->Header.ClassId;
				*dst = *(CFvEdgeData*)list[i].Body.ToPointer();
				dst->Header.ClassId = id;
			}
		}

		public override object CopyFrom(object @object)
		{
			// Self-copy returns before anything is rewritten.
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			// ToList takes the source's edges, which the list overload then copies in.
			CopyFrom(((CFviEdgeResult)@object).ToList());
			return this;
		}

		/// <summary>Copies this result into dst (a new one when dst is null) and returns it.</summary>
		public virtual CFviEdgeResult Clone(CFviEdgeResult dst)
		{
			// A null dst gets a new result from Clone() instead of being written.
			if (ReferenceEquals(dst, null)) return (CFviEdgeResult)Clone();
			dst.CopyFrom(this);
			return dst;
		}
	}

	public partial class CFviEdgeData
	{
		public CFviEdgeData() : this(FVCL.Edge.CFvEdgeData.New()) { }

		/// <summary>An edge at (x, y).</summary>
		public CFviEdgeData(double x, double y) : this()
		{
			Position = new CFviPoint(x, y);
		}

		public virtual QEDGE_T ToQEDGE_T()
		{
			QEDGE_T r;
			// Away-from-zero rounding turns 2.5 into 3 and -2.5 into -3, where default rounding
			// would give 2 and -2.
			r.x = (int)System.Math.Round(Position.X, MidpointRounding.AwayFromZero);
			r.y = (int)System.Math.Round(Position.Y, MidpointRounding.AwayFromZero);
			return r;
		}

		public virtual DEDGE_T ToDEDGE_T() { return DEDGE_T.init(Position.X, Position.Y, Angle.Radian); }

		public virtual F_EDGE ToF_EDGE()
		{
			// Value is stored as its magnitude in units of 1/16384 with default rounding, so a
			// Value of -0.5 gives 8192.
			return F_EDGE.init((int)System.Math.Round(Position.X, MidpointRounding.AwayFromZero), (int)System.Math.Round(Position.Y, MidpointRounding.AwayFromZero),
				(int)System.Math.Round(Angle.Degree, MidpointRounding.AwayFromZero), (int)System.Math.Round(System.Math.Abs(Value) * 16384));
		}

		public virtual F_DEDGE ToF_DEDGE() { return F_DEDGE.init(Position.X, Position.Y, Angle.Radian, System.Math.Abs(Value)); }
	}

	public partial class CFviEdgeFilter
	{
		public CFviEdgeFilter() : this(FVCL.Edge.CFvEdgeFilter.New()) { }
	}

	public partial class CFviLineEdge
	{
		public CFviLineEdge() : this(FVCL.Edge.CFvLineEdge.New()) { }
	}

	public partial class CFviBoxEdge
	{
		public CFviBoxEdge() : this(FVCL.Edge.CFvBoxEdge.New()) { }
	}

	public partial class CFviArcEdge
	{
		public CFviArcEdge() : this(FVCL.Edge.CFvArcEdge.New()) { }

		/// <summary>
		/// The centre is set through EdgeFcn, while the angles below are stored as radians.
		/// </summary>
		unsafe void SetCenter(CFviPoint value) { EdgeFcn.Arc_SetCenter(_fvcl(), value.X, value.Y); }
		unsafe void SetAngleSt(CFviAngle value) { _fvcl()->AngleSt.Radian = value.Radian; }
		unsafe void SetAngleEd(CFviAngle value) { _fvcl()->AngleEd.Radian = value.Radian; }
	}
	public partial class CFviPairEdge
	{
		public CFviPairEdge() : this(FVCL.Edge.CFvPairEdge.New()) { }
	}

	public partial class CFviRadialEdge
	{
		public CFviRadialEdge() : this(FVCL.Edge.CFvRadialEdge.New()) { }
	}

	public partial class CFviEdge2DSobel
	{
		public CFviEdge2DSobel() : this(FVCL.Edge.CFvEdge2DSobel.New()) { }
	}

	public partial class CFviEdge2DCorrelation
	{
		public CFviEdge2DCorrelation() : this(FVCL.Edge.CFvEdge2DCorrelation.New()) { }
	}

	public partial class CFviEdge2D
	{
		public CFviEdge2D() : this(FVCL.Record.New<FVCL.Edge.CFvEdge2D>()) { }

		[System.ComponentModel.Category("Parameter")]
		public virtual unsafe SaveMode SaveMode
		{
			get { return (SaveMode)_fvcl()->SaveMode; }
			// The uint cast turns negative values into huge ones, so only 0 and 1 pass.
			set { if ((uint)value > 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2D::SaveMode::set"); _fvcl()->SaveMode = (uint)value; }
		}

		[System.ComponentModel.Category("Parameter")]
		public virtual unsafe MagMode MagMode
		{
			get { return (MagMode)_fvcl()->MagMode; }
			// The same uint check as SaveMode applies: only 0 and 1 reach the native record.
			set { if ((uint)value > 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2D::MagMode::set"); _fvcl()->MagMode = (uint)value; }
		}

		[System.ComponentModel.Category("Parameter")]
		public virtual unsafe FVIL.Filter.BorderMode BorderMode
		{
			get { return (FVIL.Filter.BorderMode)_fvcl()->BorderMode; }
			set { _fvcl()->BorderMode = (int)value; }
		}
	}
}


namespace FVIL
{
	internal static class EdgeXml
	{
		/// <summary>Reads one edge element (the form WriteXml of CFviEdgeResult writes).</summary>
		internal static Edge.CFviEdgeData ReadEdgeDataElement(this XmlReader reader)
		{
			// A new serializer for CFviEdgeData deserializes the element at the reader's current
			// position.
			return (Edge.CFviEdgeData)new XmlSerializer(typeof(Edge.CFviEdgeData)).Deserialize(reader);
		}
	}
}
