using System;
using FVIL.Data;

namespace FVIL.Caliper
{
	public partial class CFviAlignParam
	{
		public CFviAlignParam() : this(FVCL.Record.New<FVCL.Caliper.CFvAlignParam>()) { SaveToBody(); ResetParam(); }

		/// <summary>Writes the parameters and the matrix records to the body.</summary>
		public override unsafe void SaveToBody()
		{
			FVCL.Caliper.CFvAlignParam* p = _fvcl();
			p->ReverseY = m_ReverseY ? 1 : 0;
			p->Angle = m_Angle.Radian;
			p->MoveX = m_MoveX; p->MoveY = m_MoveY;
			p->ScaleX = m_ScaleX; p->ScaleY = m_ScaleY;
			p->Forward = (FVCL.Data.CFvMatrix*)m_Forward.Body.ToPointer();
			p->Backward = (FVCL.Data.CFvMatrix*)m_Backward.Body.ToPointer();
		}

		/// <summary>Reads the parameters back from the body (the matrices are the records themselves).</summary>
		public override unsafe void LoadFromBody()
		{
			FVCL.Caliper.CFvAlignParam* p = _fvcl();
			m_ReverseY = p->ReverseY != 0;
			m_Angle = CFviAngle.FromRadian(p->Angle);
			m_MoveX = p->MoveX; m_MoveY = p->MoveY;
			m_ScaleX = p->ScaleX; m_ScaleY = p->ScaleY;
		}
	}
}
