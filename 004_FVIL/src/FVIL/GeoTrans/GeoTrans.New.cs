using System;

namespace FVIL.GeoTrans
{
	// Parameterless constructors: each allocates its own native record.
	public partial class CFviAffine { public CFviAffine() : this(FVCL.GeoTrans.CFvAffine.New()) { } }
	public partial class CFviRotate { public CFviRotate() : this(FVCL.GeoTrans.CFvRotate.New()) { } }
	public partial class CFviScale { public CFviScale() : this(FVCL.GeoTrans.CFvScale.New()) { } }
	public partial class CFviShift { public CFviShift() : this(FVCL.GeoTrans.CFvShift.New()) { } }
	public partial class CFviMirror { public CFviMirror() : this(FVCL.GeoTrans.CFvMirror.New()) { } }
	public partial class CFviTranspose { public CFviTranspose() : this(FVCL.GeoTrans.CFvTranspose.New()) { } }
	public partial class CFviWarp { public CFviWarp() : this(FVCL.GeoTrans.CFvWarp.New()) { } }
	public partial class CFviPerspective { public CFviPerspective() : this(FVCL.GeoTrans.CFvPerspective.New()) { } }
}
