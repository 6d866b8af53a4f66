using System.Drawing;
using System.Windows.Forms;
using FVIL.Data;

namespace FVIL.GDI
{
	public sealed partial class CFviDrawPatternModify
	{
		/// <summary>
		/// While gripped, the mask cursor writes (or erases) the MaskBit bits of the pattern's mask
		/// under it; the view is redrawn so the cursor follows the mouse.
		/// </summary>
		void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!Active) return;
			if (m_DownStatus.bGrip && Image is CFviPattern)
			{
				CFviPattern pattern = (CFviPattern)Image;
				Rectangle scope = Validate(CalcScopeRect(DPtoIP(e.Location, ScalingMode.TopLeft)));
				CFviPixelScanner mask = pattern.GetMaskPixelScanner();
				int bits = (int)MaskBit;
				for (int y = scope.Top; y < scope.Bottom; y++)
					for (int x = scope.Left; x < scope.Right; x++)
					{
						int v = mask.GetPixelI32(x, y);
						mask.SetPixelI32(x, y, MaskCursorMode == MaskCursorMode.Erase ? v & ~bits : v | bits);
					}
			}
			if (!object.ReferenceEquals(sender, null))
				((Control)sender).Refresh();
		}
	}
}
