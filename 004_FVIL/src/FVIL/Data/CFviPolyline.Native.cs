/*
 * Wraps a native polyline body. The constructors create it empty first, then Resize or
 * _Deserialize fill it. Points are read and written through a bounds-checked indexer over the
 * native point storage.
 */
using System;
using System.Runtime.Serialization;

namespace FVIL.Data
{
	// Constructors and point access of the polyline.
	public partial class CFviPolyline
	{
		/// <summary>An empty, open polyline.</summary>
		public CFviPolyline() : base(Module1.NewPolyline())
		{
		}

		/// <summary>A polyline of count points at (0,0).</summary>
		public CFviPolyline(int count) : this()
		{
			Resize(count);
		}

		protected CFviPolyline(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			CFviPoint[] points = (CFviPoint[])info.GetValue("Data", typeof(CFviPoint[]));
			// Resizing to the stored point count before the loop lets each index pass the
			// indexer's check. Close is restored after the points.
			Resize(points.Length);
			for (int i = 0; i < points.Length; i++) this[i] = points[i];
			Close = info.GetBoolean("Close");
		}

		/// <summary>Point at index.</summary>
		public virtual unsafe CFviPoint this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1, so a polyline with 0 points rejects every
				// index.
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviPolyline::default::get");
				return *Module1.PolylinePoint((FVCL.Data.CFvPolyline*)Body.ToPointer(), index);
			}
			set
			{
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviPolyline::default::set");
				*Module1.PolylinePoint((FVCL.Data.CFvPolyline*)Body.ToPointer(), index) = value;
			}
		}
	}
}
