using System;

namespace FVIL.PolarTrans
{
	// Parameterless constructors: each allocates its own native record.
	public partial class CFviPolarTrans { public CFviPolarTrans() : this(FVCL.PolarTrans.CFvPolarTrans.New()) { } }
	public partial class CFviPolarTransParam { public CFviPolarTransParam() : this(FVCL.PolarTrans.CFvPolarTransParam.New()) { } }
}
