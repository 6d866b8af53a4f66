using System;
using System.Drawing;
using System.Windows.Forms;

namespace FVIL.DS
{
	/// <summary>Chooses the camera settings: a copy of the parameters in a property grid, with OK and Cancel.</summary>
	public class SelectCameraForm : Form
	{
		private readonly PropertyGrid m_grid = new PropertyGrid();
		private readonly CFviGrabberParam m_param;

		public SelectCameraForm(CFviGrabberParam param)
		{
			m_param = (CFviGrabberParam)param.Clone();
			Text = "Camera";
			ClientSize = new Size(400, 360);
			StartPosition = FormStartPosition.CenterParent;
			m_grid.Dock = DockStyle.Fill;
			m_grid.SelectedObject = m_param;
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

		/// <summary>Copies the chosen settings into param.</summary>
		public void GetParam(CFviGrabberParam param)
		{
			param.CopyFrom(m_param);
		}
	}
}
