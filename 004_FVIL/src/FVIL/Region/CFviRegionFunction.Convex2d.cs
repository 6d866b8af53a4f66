/*
 * Obsolete static wrappers that forward to the CFviRegion instance methods of the same names.
 */
using System;

namespace FVIL.Region
{
	public abstract class Function
	{
		[Obsolete("Please use CFviRegion.GetConvex2d")]
		public static PNT_T_ARRAY GetConvex2d(Data.CFviRegion region)
		{
			// A null region throws NullReferenceException here.
			return region.GetConvex2d();
		}

		[Obsolete("Please use CFviRegion.GetBoundary")]
		public static PNT_T_ARRAY GetBoundary(Data.CFviRegion region)
		{
			return region.GetBoundary();
		}

		[Obsolete("Please use CFviRegion.GetBoundaryEx")]
		public static void GetBoundaryEx(Data.CFviRegion region, PNT_T_ARRAY points_ext, PNT_T_ARRAY points_int)
		{
			region.GetBoundaryEx(points_ext, points_int);
		}
	}
}
