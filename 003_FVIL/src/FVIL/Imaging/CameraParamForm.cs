using FVIL.Forms;

namespace FVIL.Imaging
{
	/// <summary>
	/// Dialog that edits a CameraParam; result_button shows OK and Cancel.
	/// </summary>
	public class CameraParamForm : PropertyEditForm
	{
		public CameraParamForm(CameraParam param, bool result_button) : base(param, "Camera")
		{
			this.EnableResultButton = result_button;
		}
	}
}
