using System.Windows.Forms;

namespace FVIL.GDI
{
	public sealed partial class CFviDrawPatternModify
	{
		/// <summary>The mask cursor follows the mouse: the view is redrawn while active.</summary>
		void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (Active && !object.ReferenceEquals(sender, null))
				((Control)sender).Refresh();
		}
	}
}
