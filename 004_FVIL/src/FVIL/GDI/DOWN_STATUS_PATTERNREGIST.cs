/*
 * Groups a grip flag, grip position, mouse point, rectangle and mark as fields.
 */
namespace FVIL.GDI
{
	internal class DOWN_STATUS_PATTERNREGIST
	{
		public bool bGrip;
		public RectPosition iGripPosition;
		public FVIL.Data.CFviPoint mouse;
		public FVIL.Data.CFviRectangle rect;
		public FVIL.Data.CFviPoint mark;
	}
}
