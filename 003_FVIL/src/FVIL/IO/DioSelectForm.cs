using System;
using System.Drawing;
using System.Windows.Forms;

namespace FVIL.IO
{
	/// <summary>Selects a DIO board: the DioInfo in a property grid, with OK and Cancel.</summary>
	public class DioSelectForm : Form
	{
		private readonly PropertyGrid m_grid = new PropertyGrid();
		private DioInfo m_DioInfo = new DioInfo();

		public DioSelectForm()
		{
			Text = "DIO";
			ClientSize = new Size(360, 320);
			StartPosition = FormStartPosition.CenterParent;
			m_grid.Dock = DockStyle.Fill;
			m_grid.SelectedObject = m_DioInfo;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.Add(ok);
			buttons.Controls.Add(cancel);
			Controls.Add(m_grid);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>The settings the dialog edits (the caller's instance itself).</summary>
		public DioInfo DioInfo
		{
			get { return m_DioInfo; }
			set { m_DioInfo = value; m_grid.SelectedObject = value; }
		}
	}
}
