using System;
using System.Drawing;
using System.Windows.Forms;

namespace FVIL.IO
{
	/// <summary>Properties of a DIO thread's board in a property grid.</summary>
	public class DioPropertyForm : Form
	{
		private readonly PropertyGrid m_grid = new PropertyGrid();

		public DioPropertyForm(DioThread thread)
		{
			Thread = thread;
			Text = "DIO";
			ClientSize = new Size(360, 400);
			m_grid.Dock = DockStyle.Fill;
			m_grid.SelectedObject = thread.Controller;
			Controls.Add(m_grid);
		}

		/// <summary>The thread whose board is shown.</summary>
		public DioThread Thread { get; private set; }
	}
}
