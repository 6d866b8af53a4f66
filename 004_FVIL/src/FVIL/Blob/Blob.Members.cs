/*
 * Exposes a native blob-analysis engine to .NET. The enums carry the engine's own codes. CFviBlob
 * holds parameters and a result, and CFviBlobResult holds an engine handle that is shared by
 * reference counting. CFviBlobData names one blob by handle and number and asks the engine for
 * each feature on every read; the circumscribed circle and rotated rectangle are computed here
 * from the blob's convex hull. Function filters and sorts arrays of blob numbers in place, reading
 * each blob's features through the same handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using braderio;
using FVIL.Data;

namespace FVIL.Blob
{
	/// <summary>Colour of the objects: black, white, or both in the lists.</summary>
	public enum ObjectColor
	{
		Black = 0,
		White = 1,
		BlackOrWhite = 2,
	}

	/// <summary>Connectivity of the objects (the background takes the other one).</summary>
	public enum Neighborhood : uint
	{
		Four = 4,
		Eight = 8,
	}

	public enum ContinueOption
	{
		None = 0,
		Continue = 1,
	}

	public enum SortDirect
	{
		Ascending = 0,
		Descending = 1,
	}

	/// <summary>Orders of the special sort (rows or columns, in the directions named).</summary>
	public enum SortOrder
	{
		UpToLeftRight = 0,
		UpToRightLeft = 1,
		DownToLeftRight = 2,
		DownToRightLeft = 3,
		LeftToUpDown = 4,
		LeftToDownUp = 5,
		RightToUpDown = 6,
		RightToDownUp = 7,
	}

	/// <summary>Blob features (the engine's feature numbers).</summary>
	public enum FeatureType
	{
		/// <summary>
		/// Values are passed unchanged to the engine's feature getters by F and Function.Value, so
		/// they must keep the engine's numbering; numbers between members have no member here.
		/// </summary>
		None = 0,
		Color = 1,
		XMin = 2,
		YMin = 3,
		XMax = 4,
		YMax = 5,
		XMinAtYMin = 6,
		XMaxAtYMax = 7,
		YMinAtXMax = 8,
		YMaxAtXMin = 9,
		XDiff = 10,
		YDiff = 11,
		SumX = 12,
		SumY = 13,
		SumX2 = 14,
		SumY2 = 15,
		SumXY = 16,
		Area = 17,
		CenterX = 18,
		CenterY = 19,
		Rect1Area = 20,
		MajorAxis = 28,
		MinorAxis = 29,
		AxisTheta = 30,
		AxisRatio = 31,
		DiameterEquidisk = 32,
		DiameterEquicircle = 33,
		Circularity1 = 34,
		ConvexArea = 37,
		Perimeter = 56,
		Holes = 59,
		HoleRatio = 60,
	}

	/// <summary>Features to compute in advance.</summary>
	[Flags]
	public enum FeatureFlag : ulong
	{
		None = 0,
		XYRange = 0x1,
		Area = 0x2,
		Perimeter = 0x4,
		Moment1 = 0x8,
		Moment2 = 0x10,
		CenterG = 0x20,
		XYDiff = 0x40,
		Rect1Area = 0x80,
		EquiEllipse = 0x4000,
		HoleNum = 0x10000,
		HoleArea = 0x20000,
		HoleRatio = 0x40000,
	}

	public partial class CFviBlob
	{
		public unsafe CFviBlob() : this(FVCL.Blob.CFvBlob.New()) { }

		/// <summary>A blob analysis of src into result.</summary>
		public CFviBlob(CFviImage src, CFviBlobResult result) : this()
		{
			// Only the first source slot is set; a null result leaves m_Result as it was after
			// this().
			SrcImages[0] = src;
			if (!ReferenceEquals(result, null)) m_Result = result;
		}

		internal unsafe void _Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
			// The parameter view points at the Param field inside this object's own native struct,
			// not at a separate allocation, and is flagged with DenyDisposeBody.
			m_Param = new CFviBlobParam(new IntPtr(&_fvcl()->Param));
			m_Param.DenyDisposeBody = true;
			m_Result = new CFviBlobResult();
		}

		void klc()
		{
		}

		[Category("Parameter")]
		public virtual unsafe Point Offset
		{
			get { return new Point(_fvcl()->OffsetX, _fvcl()->OffsetY); }
			set { _fvcl()->OffsetX = value.X; _fvcl()->OffsetY = value.Y; }
		}

		[Category("Parameter")]
		public virtual unsafe OriginMode OriginMode
		{
			get { return (OriginMode)_fvcl()->OriginMode; }
			set { _fvcl()->OriginMode = (int)value; }
		}

		[Category("Parameter")]
		public virtual unsafe ContinueOption ContinueOption
		{
			get { return (ContinueOption)_fvcl()->ContinueOption; }
			set
			{
				// Only the two named values are stored; a cast such as (ContinueOption)5 throws.
				if (value != ContinueOption.None && value != ContinueOption.Continue) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlob::ContinueOption::set");
				_fvcl()->ContinueOption = (int)value;
			}
		}
	}

	public partial class CFviBlobParam
	{
		public CFviBlobParam() : this(FVCL.Blob.CFvBlobParam.New()) { }
	}

	public partial class CFviBlobFilterRange
	{
		public CFviBlobFilterRange() : this(FVCL.Blob.CFvBlobFilterRange.New()) { }

		/// <summary>
		/// Refilter treats the range as inclusive: a value v passes when Min &lt;= v &lt;= Max.
		/// </summary>
		public CFviBlobFilterRange(FeatureType type, double min, double max) : this()
		{
			Type = type;
			Min = min;
			Max = max;
		}
	}

	public partial class CFviBlobResult
	{
		public CFviBlobResult() : this(FVCL.Blob.CFvBlobResult.New()) { }

		/// <summary>Number of blobs of the result (blob 0 is the background around the image).</summary>
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual unsafe uint Count
		{
			get
			{
				int n = api.fnFIE_measure_get_count(new FHANDLE(_fvcl()->Handle));
				// A negative engine count is reported as 0, so GetData then rejects every number.
				return n < 0 ? 0u : (uint)n;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public virtual unsafe FHANDLE Handle { get { return new FHANDLE(_fvcl()->Handle); } }

		/// <summary>Blob blobno of the result.</summary>
		public virtual CFviBlobData GetData(uint blobno)
		{
			if (blobno >= Count) throw new CFviException(ErrorCode_INVALID_PARAMETER, "FVIL::Blob::CFviBlobResult::GetData");
			// The data keeps only the handle and number and reads features live from the engine.
			return new CFviBlobData(Handle, blobno);
		}

		/// <summary>The blobs of the colour the analysis asked for that pass every filter.</summary>
		public virtual unsafe List<CFviBlobData> GetList(IEnumerable<CFviBlobFilterRange> filters)
		{
			var numbers = FVCL.Blob.Bl.Numbers(_fvcl());
			// A null filter list leaves the numbers unfiltered; otherwise a blob must pass every
			// filter, and the order is kept.
			if (filters != null) numbers = Function.Refilter(Handle, filters, numbers);
			var ret = new List<CFviBlobData>(numbers.Count);
			foreach (uint no in numbers) ret.Add(new CFviBlobData(Handle, no));
			return ret;
		}

		/// <summary>The blobs of the colour the analysis asked for, as a list of numbers.</summary>
		public virtual unsafe CFviBlobList GetBlobList()
		{
			// The numbers are copied into a UINT_ARRAY so the Function helpers can filter or
			// reorder it in place.
			var numbers = new UINT_ARRAY();
			numbers.AddRange(FVCL.Blob.Bl.Numbers(_fvcl()));
			return new CFviBlobList(Handle, numbers);
		}

		unsafe void ReleaseResult()
		{
			FVCL.Blob.Bl.ReleaseResult(_fvcl());
		}

		const int ErrorCode_INVALID_PARAMETER = FVIL.ErrorCode.INVALID_PARAMETER;

		/// <summary>Shares the other result's blobs (the engine result is counted).</summary>
		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			CFviBlobResult src = (CFviBlobResult)@object;
			// This result's current handle is released before the source's handle is taken.
			FVCL.Blob.Bl.ReleaseResult(_fvcl());
			// The source's count goes up before sharing, so each result can later release the
			// handle on its own; a zero handle is copied without add_ref.
			if (src._fvcl()->Handle != IntPtr.Zero) api.fnFIE_measure_add_ref(new FHANDLE(src._fvcl()->Handle));
			_fvcl()->Handle = src._fvcl()->Handle;
			_fvcl()->ColorMode = src._fvcl()->ColorMode;
			return this;
		}

		public override unsafe bool Equals(object @object)
		{
			// The other object must be an instance of this runtime type; equality then needs the
			// same engine handle and equal base state.
			if (!GetType().IsInstanceOfType(@object)) return false;
			return ((CFviBlobResult)@object)._fvcl()->Handle == _fvcl()->Handle && base.Equals(@object);
		}
	}

	internal partial class CFviBlobDataEnumerator
	{
		/// <summary>Every blob of a result.</summary>
		public unsafe CFviBlobDataEnumerator(FVCL.Blob.CFvBlobResult* result)
		{
			Handle = new FHANDLE(result->Handle);
			Numbers = new List<uint>();
			int n = api.fnFIE_measure_get_count(Handle);
			// Every number from 0 to n - 1 is listed, blob 0 included; a negative count gives an
			// empty list.
			for (int i = 0; i < n; i++) Numbers.Add((uint)i);
			// The enumerator starts before the first element.
			Index = -1;
		}
	}

	public partial class CFviBlobData
	{
		public CFviBlobData() : this(FVCL.Blob.CFvBlobData.New()) { }

		public CFviBlobData(FHANDLE handle, uint blobno) : this()
		{
			Handle = handle;
			BlobNo = blobno;
		}

		/// <summary>
		/// Each feature property queries the engine on every read; nothing is cached.
		/// </summary>
		unsafe double F(FeatureType f) { return FVCL.Blob.Bl.Feature(_fvcl(), (f_measure_feature_type)(int)f); }

		/// <summary>
		/// The int properties truncate the engine's double toward zero.
		/// </summary>
		[Category("Feature")] public virtual int Color { get { return (int)F(FeatureType.Color); } }
		[Category("Feature")] public virtual int XMin { get { return (int)F(FeatureType.XMin); } }
		[Category("Feature")] public virtual int YMin { get { return (int)F(FeatureType.YMin); } }
		[Category("Feature")] public virtual int XMax { get { return (int)F(FeatureType.XMax); } }
		[Category("Feature")] public virtual int YMax { get { return (int)F(FeatureType.YMax); } }
		[Category("Feature")] public virtual int XDiff { get { return (int)F(FeatureType.XDiff); } }
		[Category("Feature")] public virtual int YDiff { get { return (int)F(FeatureType.YDiff); } }
		[Category("Feature")] public virtual double Area { get { return F(FeatureType.Area); } }
		[Category("Feature")] public virtual double SumX { get { return F(FeatureType.SumX); } }
		[Category("Feature")] public virtual double SumY { get { return F(FeatureType.SumY); } }
		[Category("Feature")] public virtual double SumX2 { get { return F(FeatureType.SumX2); } }
		[Category("Feature")] public virtual double SumY2 { get { return F(FeatureType.SumY2); } }
		[Category("Feature")] public virtual double SumXY { get { return F(FeatureType.SumXY); } }
		[Category("Feature")] public virtual CFviPoint Center { get { return new CFviPoint(F(FeatureType.CenterX), F(FeatureType.CenterY)); } }
		[Category("Feature")] public virtual double Rect1Area { get { return F(FeatureType.Rect1Area); } }
		[Category("Feature")] public virtual double Perimeter { get { return F(FeatureType.Perimeter); } }
		[Category("Feature")] public virtual double Circularity { get { return F(FeatureType.Circularity1); } }
		[Category("Feature")] public virtual double ConvexArea { get { return F(FeatureType.ConvexArea); } }
		[Category("Feature")] public virtual int Holes { get { return (int)F(FeatureType.Holes); } }
		[Category("Feature")] public virtual double HoleRatio { get { return F(FeatureType.HoleRatio); } }

		/// <summary>Bounding box (inclusive pixel coordinates).</summary>
		[Category("Feature")]
		public virtual CFviRectangle Rect { get { return new CFviRectangle(BOX_T.init(XMin, YMin, XMax, YMax)); } }

		/// <summary>Circle of the same area.</summary>
		[Category("Feature")]
		public virtual CFviCircle EquivalentDisk { get { return new CFviCircle(Center, F(FeatureType.DiameterEquidisk) / 2); } }

		/// <summary>Circle of the same perimeter.</summary>
		[Category("Feature")]
		public virtual CFviCircle EquivalentCircle { get { return new CFviCircle(Center, F(FeatureType.DiameterEquicircle) / 2); } }

		/// <summary>Ellipse of the same second moments.</summary>
		[Category("Feature")]
		public virtual CFviEllipse EquivalentEllipse
		{
			// AxisTheta arrives in radians and is turned into degrees, for example pi/4 becomes
			// 45.
			get { return new CFviEllipse(Center, F(FeatureType.MajorAxis), F(FeatureType.MinorAxis), new CFviAngle(F(FeatureType.AxisTheta) * 180 / System.Math.PI)); }
		}

		/// <summary>Smallest circle holding the blob's pixel centres.</summary>
		[Category("Feature")]
		public virtual CFviCircle CircmCircle
		{
			get
			{
				// Every candidate circle is tested against all hull points, so any kept circle
				// holds them all; the smallest one found is the answer.
				List<PNT_T> hull = Hull();
				double bx = 0, by = 0, br = double.MaxValue;
				int n = hull.Count;
				// A single hull point gives a circle of radius 0 at that point.
				if (n == 1) return new CFviCircle(hull[0].x, hull[0].y, 0);
				// every circle through two or three hull points; the smallest holding all
				for (int i = 0; i < n; i++)
					for (int j = i + 1; j < n; j++)
					{
						// The midpoint of each pair is the centre of the circle having that pair
						// as diameter; this also covers collinear points.
						Try((hull[i].x + hull[j].x) / 2.0, (hull[i].y + hull[j].y) / 2.0, hull, ref bx, ref by, ref br);
						for (int k = j + 1; k < n; k++)
						{
							double ax = hull[i].x, ay = hull[i].y, cx = hull[j].x, cy = hull[j].y, ex = hull[k].x, ey = hull[k].y;
							// d is zero exactly when the three points are collinear, which have no
							// circumcircle, so that triple is skipped.
							double d = 2 * (ax * (cy - ey) + cx * (ey - ay) + ex * (ay - cy));
							if (d == 0) continue;
							// Circumcentre of the triple; for (0,0), (2,0), (0,2): d = 8, ux = 8/8
							// = 1, uy = 8/8 = 1, radius sqrt 2.
							double ux = ((ax * ax + ay * ay) * (cy - ey) + (cx * cx + cy * cy) * (ey - ay) + (ex * ex + ey * ey) * (ay - cy)) / d;
							double uy = ((ax * ax + ay * ay) * (ex - cx) + (cx * cx + cy * cy) * (ax - ex) + (ex * ex + ey * ey) * (cx - ax)) / d;
							Try(ux, uy, hull, ref bx, ref by, ref br);
						}
					}
				return new CFviCircle(bx, by, br);
			}
		}

		static void Try(double x, double y, List<PNT_T> pts, ref double bx, ref double by, ref double br)
		{
			double r = 0;
			// The candidate's radius is its distance to the farthest point.
			foreach (PNT_T p in pts) r = System.Math.Max(r, System.Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y)));
			// Only an improvement beyond 1e-9 replaces the best, so among ties the first candidate
			// found is kept.
			if (r < br - 1e-9) { bx = x; by = y; br = r; }
		}

		/// <summary>Corners of the smallest rotated rectangle holding the blob's pixel centres.</summary>
		[Category("Feature")]
		public virtual List<CFviPoint> Rect2Pos
		{
			get
			{
				// For each hull edge, the points are projected onto the edge direction u and its
				// normal v; the axis-aligned box in that frame is a candidate rectangle, and the
				// smallest area wins.
				List<PNT_T> hull = Hull();
				var ret = new List<CFviPoint>();
				double best = double.MaxValue;
				for (int i = 0; i < hull.Count; i++)
				{
					PNT_T a = hull[i], b = hull[(i + 1) % hull.Count];
					double ex = b.x - a.x, ey = b.y - a.y, len = System.Math.Sqrt(ex * ex + ey * ey);
					// A zero-length edge from repeated points is skipped; a lone point uses the x
					// axis, giving four equal corners; an empty hull returns an empty list.
					if (len == 0) { if (hull.Count > 1) continue; ex = 1; ey = 0; len = 1; }
					ex /= len; ey /= len;
					double u0 = double.MaxValue, u1 = double.MinValue, v0 = double.MaxValue, v1 = double.MinValue;
					foreach (PNT_T p in hull)
					{
						// Rotation into the edge frame; with direction (0,1), point (3,4) gives u
						// = 4, v = -3.
						double u = p.x * ex + p.y * ey, v = -p.x * ey + p.y * ex;
						u0 = System.Math.Min(u0, u); u1 = System.Math.Max(u1, u); v0 = System.Math.Min(v0, v); v1 = System.Math.Max(v1, v);
					}
					double area = (u1 - u0) * (v1 - v0);
					// Strict comparison keeps the first edge that reaches the minimum area.
					if (area < best)
					{
						best = area;
						ret.Clear();
						foreach (double[] uv in new[] { new[] { u0, v0 }, new[] { u1, v0 }, new[] { u1, v1 }, new[] { u0, v1 } })
							ret.Add(new CFviPoint(uv[0] * ex - uv[1] * ey, uv[0] * ey + uv[1] * ex));
					}
				}
				return ret;
			}
		}

		unsafe List<PNT_T> Hull()
		{
			var pts = new List<PNT_T>();
			// A nonzero status throws INVALID_OBJECT with the GetConvex2d tag, even when reached
			// through CircmCircle or Rect2Pos.
			if (api.fnFIE_measure_get_convex(Handle, (int)BlobNo, pts) != 0) throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT, "FVIL::Blob::CFviBlobData::GetConvex2d");
			return pts;
		}

		/// <summary>Convex hull of the blob, clockwise on screen.</summary>
		public virtual PNT_T_ARRAY GetConvex2d()
		{
			var ret = new PNT_T_ARRAY();
			ret.AddRange(Hull());
			return ret;
		}

		/// <summary>Outer boundary pixels, in tracing order.</summary>
		public virtual PNT_T_ARRAY GetBoundary()
		{
			var pts = new List<PNT_T>();
			// Connection 0 is passed, which the GetBoundaryEx summary gives as the blob's own
			// connectivity.
			if (api.fnFIE_measure_get_boundary(Handle, (int)BlobNo, 0, pts) != 0) throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT, "FVIL::Blob::CFviBlobData::GetBoundary");
			var ret = new PNT_T_ARRAY();
			ret.AddRange(pts);
			return ret;
		}

		/// <summary>
		/// Outer boundary into points_ext and the boundaries of the holes into points_int (either
		/// may be null), with connection 4 or 8 (0: the blob's own); clear empties them first.
		/// </summary>
		public virtual void GetBoundaryEx(int connection, PNT_T_ARRAY points_ext, PNT_T_ARRAY points_int, bool clear)
		{
			var pts = new List<PNT_T>();
			// Without clear, the points are appended after what the arrays already hold.
			if (clear)
			{
				if (points_ext != null) points_ext.Clear();
				if (points_int != null) points_int.Clear();
			}
			if (points_ext != null)
			{
				// A nonzero status here throws INVALID_PARAMETER, unlike GetBoundary's
				// INVALID_OBJECT.
				if (api.fnFIE_measure_get_boundary(Handle, (int)BlobNo, connection, pts) != 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobData::GetBoundaryEx");
				points_ext.AddRange(pts);
			}
			if (points_int != null)
			{
				int child;
				// The holes are walked as a chain: link kind 1 from the blob starts it and link
				// kind 2 from each hole steps on, ending on a nonzero status or a negative number.
				int st = api.fnFIE_measure_get_link(Handle, (int)BlobNo, 1, out child);
				while (st == 0 && child >= 0)
				{
					if (api.fnFIE_measure_get_boundary(Handle, child, connection, pts) != 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobData::GetBoundaryEx");
					// All hole boundaries are concatenated into one array, with no marker between
					// holes.
					points_int.AddRange(pts);
					st = api.fnFIE_measure_get_link(Handle, child, 2, out child);
				}
			}
		}
	}

	public abstract partial class Function
	{
		static unsafe double Value(FHANDLE handle, uint no, FeatureType f)
		{
			double v;
			int err = api.fnFIE_measure_get_feature(handle, (int)no, (int)f, out v);
			// An unsupported feature maps to NOT_SUPPORTED and any other engine error to
			// INVALID_PARAMETER, so one failing blob aborts the whole filter or sort.
			if (err != 0) throw new CFviException(err == (int)f_err.F_ERR_UNSUPPORTED ? FVIL.ErrorCode.NOT_SUPPORTED : FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::Function");
			return v;
		}

		/// <summary>
		/// Blobs are kept in input order when every range holds; with an Area filter of [10, 50],
		/// area 50 is kept and 50.5 dropped. An empty filter list keeps all.
		/// </summary>
		internal static List<uint> Refilter(FHANDLE handle, IEnumerable<CFviBlobFilterRange> filters, IEnumerable<uint> numbers)
		{
			var ret = new List<uint>();
			foreach (uint no in numbers)
			{
				bool ok = true;
				foreach (CFviBlobFilterRange f in filters)
				{
					double v = Value(handle, no, f.Type);
					if (v < f.Min || v > f.Max) { ok = false; break; }
				}
				if (ok) ret.Add(no);
			}
			return ret;
		}

		/// <summary>
		/// The caller's array is replaced in place, so results reach the caller through the same
		/// object.
		/// </summary>
		static void Put(UINT_ARRAY numbers, List<uint> list)
		{
			numbers.Clear();
			numbers.AddRange(list);
		}

		/// <summary>Keeps the numbers whose features lie in every filter's range.</summary>
		public static void GetRefilterList(FHANDLE handle, IEnumerable<CFviBlobFilterRange> filters, UINT_ARRAY numbers)
		{
			if (filters == null || numbers == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::Function::GetRefilterList");
			// ToList snapshots the numbers before Put clears the array.
			Put(numbers, Refilter(handle, filters, numbers.ToList()));
		}

		static void Sort(FHANDLE handle, UINT_ARRAY numbers, params KeyValuePair<FeatureType, SortDirect>[] keys)
		{
			if (numbers == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::Function::GetSortList");
			List<uint> list = numbers.ToList();
			// Each blob's key values are fetched once, before sorting, instead of on every
			// comparison; a repeated number shares one entry.
			var values = new Dictionary<uint, double[]>();
			foreach (uint no in list)
			{
				double[] v = new double[keys.Length];
				for (int i = 0; i < keys.Length; i++) v[i] = Value(handle, no, keys[i].Key);
				values[no] = v;
			}
			var order = new List<KeyValuePair<int, uint>>();
			for (int i = 0; i < list.Count; i++) order.Add(new KeyValuePair<int, uint>(i, list[i]));
			// List.Sort is not stable, so the original position breaks full ties and equal keys
			// keep their input order.
			order.Sort((a, b) =>
			{
				for (int i = 0; i < keys.Length; i++)
				{
					int c = values[a.Value][i].CompareTo(values[b.Value][i]);
					// Descending negates the comparison for that key only, and a later key decides
					// only when the earlier ones are equal.
					if (keys[i].Value == SortDirect.Descending) c = -c;
					if (c != 0) return c;
				}
				return a.Key.CompareTo(b.Key);
			});
			Put(numbers, order.ConvertAll(p => p.Value));
		}

		public static void GetSortList(FHANDLE handle, FeatureType key1st, SortDirect direct1st, UINT_ARRAY numbers)
		{
			Sort(handle, numbers, new KeyValuePair<FeatureType, SortDirect>(key1st, direct1st));
		}

		public static void GetSortList(FHANDLE handle, FeatureType key1st, SortDirect direct1st, FeatureType key2nd, SortDirect direct2nd, UINT_ARRAY numbers)
		{
			Sort(handle, numbers, new KeyValuePair<FeatureType, SortDirect>(key1st, direct1st), new KeyValuePair<FeatureType, SortDirect>(key2nd, direct2nd));
		}

		public static void GetSortList(FHANDLE handle, FeatureType key1st, SortDirect direct1st, FeatureType key2nd, SortDirect direct2nd, FeatureType key3rd, SortDirect direct3rd, UINT_ARRAY numbers)
		{
			Sort(handle, numbers, new KeyValuePair<FeatureType, SortDirect>(key1st, direct1st), new KeyValuePair<FeatureType, SortDirect>(key2nd, direct2nd),
				new KeyValuePair<FeatureType, SortDirect>(key3rd, direct3rd));
		}

		/// <summary>
		/// Orders the blobs by their centres in a frame turned by angle: by rows (Up/Down) or by
		/// columns (Left/Right) first, then along them in the directions the order names.
		/// </summary>
		public static void GetSpecialSortList(FHANDLE handle, SortOrder order, CFviAngle angle, UINT_ARRAY numbers)
		{
			// The range check also rejects integer casts outside the eight orders.
			if (numbers == null || order < SortOrder.UpToLeftRight || order > SortOrder.RightToDownUp) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::Function::GetSpecialSortList");
			// Centres are rotated by -angle; at 90 degrees c = 0 and s = -1, so centre (3,4)
			// becomes (4,-3).
			double c = System.Math.Cos(-angle.Radian), s = System.Math.Sin(-angle.Radian);
			List<uint> list = numbers.ToList();
			var key = new Dictionary<uint, double[]>();
			foreach (uint no in list)
			{
				double x = Value(handle, no, FeatureType.CenterX), y = Value(handle, no, FeatureType.CenterY);
				key[no] = new[] { x * c - y * s, x * s + y * c };
			}
			int o = (int)order;
			// Orders 0 to 3 sort by the rotated y first (rows), orders 4 to 7 by the rotated x
			// first (columns).
			bool rows = o < 4;
			// The primary key ascends for orders 0, 1, 4, 5 and descends for 2, 3, 6, 7.
			int sign1 = rows ? (o < 2 ? 1 : -1) : (o < 6 ? 1 : -1);
			// The secondary key ascends for even orders and descends for odd; DownToRightLeft (3)
			// puts larger y first, then larger x.
			int sign2 = (o % 2 == 0) ? 1 : -1;
			var idx = new List<KeyValuePair<int, uint>>();
			for (int i = 0; i < list.Count; i++) idx.Add(new KeyValuePair<int, uint>(i, list[i]));
			idx.Sort((a, b) =>
			{
				double[] ka = key[a.Value], kb = key[b.Value];
				int primary = rows ? 1 : 0, secondary = rows ? 0 : 1;
				int r = sign1 * ka[primary].CompareTo(kb[primary]);
				// The secondary key decides only when the primary values are exactly equal.
				if (r == 0) r = sign2 * ka[secondary].CompareTo(kb[secondary]);
				return r != 0 ? r : a.Key.CompareTo(b.Key);
			});
			Put(numbers, idx.ConvertAll(p => p.Value));
		}
	}
}
