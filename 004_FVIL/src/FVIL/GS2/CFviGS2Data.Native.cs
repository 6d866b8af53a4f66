/*
 * The parameterless constructor wraps a newly allocated native GS2 data record.
 */
namespace FVIL.GS2
{
	public partial class CFviGS2Data
	{
		public CFviGS2Data() : this(FVCL.Record.New<FVCL.GS2.CFvGS2Data>()) { }
	}
}
