using System;
using System.Drawing;
using System.Windows.Forms;

namespace FVIL.Forms
{
	/// <summary>
	/// The plain dialog behind the select and property dialogs of the device settings:
	/// a PropertyGrid on the object, with OK and Cancel when EnableResultButton is set.
	/// </summary>
	public class PropertyEditForm : Form
	{
		private readonly PropertyGrid m_Grid = new PropertyGrid();
		private readonly FlowLayoutPanel m_Buttons = new FlowLayoutPanel();

		public PropertyEditForm()
		{
			this.Text = "Property";
			this.ClientSize = new Size(360, 420);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			m_Buttons.FlowDirection = FlowDirection.RightToLeft;
			m_Buttons.Dock = DockStyle.Bottom;
			m_Buttons.Height = 34;
			m_Buttons.Controls.Add(cancel);
			m_Buttons.Controls.Add(ok);
			m_Grid.Dock = DockStyle.Fill;
			this.Controls.Add(m_Grid);
			this.Controls.Add(m_Buttons);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.EnableResultButton = false;
		}

		public PropertyEditForm(object target, string title) : this()
		{
			this.Target = target;
			if (title != null) this.Text = title;
		}

		/// <summary>
		/// The object shown in the grid.
		/// </summary>
		public virtual object Target
		{
			get { return m_Grid.SelectedObject; }
			set { m_Grid.SelectedObject = value; }
		}

		/// <summary>
		/// Shows OK and Cancel (select dialogs); property dialogs edit in place without them.
		/// </summary>
		public virtual bool EnableResultButton
		{
			get { return m_Buttons.Visible; }
			set { m_Buttons.Visible = value; }
		}
	}
}
