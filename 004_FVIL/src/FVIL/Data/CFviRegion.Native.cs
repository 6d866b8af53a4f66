using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using braderio;
using FVCL.Data;

namespace FVIL.Data
{
	// Constructors, runs and boundaries of the region.
	public partial class CFviRegion
	{
		/// <summary>An empty region.</summary>
		public CFviRegion() : base(ModuleFunctions.NewRegion())
		{
		}

		/// <summary>A region of the given runs.</summary>
		public CFviRegion(IEnumerable<CFviRunLength> runs) : this()
		{
			CopyFrom(runs);
		}

		protected CFviRegion(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			CopyFrom((CFviRunLength[])info.GetValue("Data", typeof(CFviRunLength[])));
		}

		/// <summary>Run at index.</summary>
		public virtual unsafe CFviRunLength this[int index]
		{
			get
			{
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviRegion::default::get");
				return ModuleFunctions.RegionGet(_fvcl(), index);
			}
		}

		public virtual CFviRunLength[] ToArray()
		{
			CFviRunLength[] runs = new CFviRunLength[Count];
			for (int i = 0; i < runs.Length; i++) runs[i] = this[i];
			return runs;
		}

		/// <summary>Takes the runs of another region or of a sequence of runs.</summary>
		public override unsafe object CopyFrom(object @object)
		{
			base.CopyFrom(@object);
			if (object.ReferenceEquals(@object, this)) return this;
			IEnumerable<CFviRunLength> runs = @object as IEnumerable<CFviRunLength>;
			if (runs == null) throw new CFviException(FVIL.ErrorCode.INVALID_DATATYPE, "FVIL::Data::CFviRegion::CopyFrom");
			ModuleFunctions.RegionSet(_fvcl(), new List<CFviRunLength>(runs));
			return this;
		}

		/// <summary>Equal when the runs are equal one by one.</summary>
		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			CFviRunLength[] a = ToArray(), b = ((CFviRegion)@object).ToArray();
			if (a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i].XS != b[i].XS || a[i].XE != b[i].XE || a[i].Y != b[i].Y) return false;
			return true;
		}

		/// <summary>True when pixel (x, y) lies in one of the runs.</summary>
		public virtual bool Contains(int x, int y)
		{
			for (int i = 0; i < Count; i++)
			{
				CFviRunLength run = this[i];
				if (run.Y == y && run.XS <= x && x <= run.XE) return true;
			}
			return false;
		}

		/// <summary>Frees the runs.</summary>
		public virtual unsafe void Destroy()
		{
			ModuleFunctions.RegionResize(_fvcl(), 0, true);
		}

		/// <summary>Boundary pixels (next to the outside, 8-way when connect8).</summary>
		public virtual unsafe PNT_T_ARRAY GetBoundary(bool connect8)
		{
			List<PNT_T> ext = new List<PNT_T>();
			ModuleFunctions.RegionBoundary(_fvcl(), connect8, ext, null);
			return new PNT_T_ARRAY(ext);
		}

		/// <summary>Boundary pixels next to the outside (points_ext) and next to holes (points_int).</summary>
		public virtual unsafe void GetBoundaryEx(PNT_T_ARRAY points_ext, PNT_T_ARRAY points_int, bool connect8)
		{
			if (points_ext == null || points_int == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviRegion::GetBoundaryEx");
			List<PNT_T> ext = new List<PNT_T>(), inner = new List<PNT_T>();
			ModuleFunctions.RegionBoundary(_fvcl(), connect8, ext, inner);
			points_ext.CopyFrom(ext);
			points_int.CopyFrom(inner);
		}

		/// <summary>Corners of the convex hull of the region.</summary>
		public virtual unsafe PNT_T_ARRAY GetConvex2d()
		{
			return new PNT_T_ARRAY(ModuleFunctions.RegionConvex(_fvcl()));
		}
	}
}
