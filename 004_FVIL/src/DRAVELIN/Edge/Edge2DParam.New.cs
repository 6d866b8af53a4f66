namespace DRAVELIN.Edge
{
	// Parameterless constructors: each allocates its own native record.
	public partial class CFviEdge2DSobelParam { public CFviEdge2DSobelParam() : this(FVCL.Edge.CFvEdge2DSobelParam.New()) { } }
	public partial class CFviEdge2DCorrelationParam { public CFviEdge2DCorrelationParam() : this(FVCL.Edge.CFvEdge2DCorrelationParam.New()) { } }
}
