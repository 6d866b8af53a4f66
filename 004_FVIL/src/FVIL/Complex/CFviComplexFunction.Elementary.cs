using FVIL.Data;

namespace FVIL.Complex
{
	/// <summary>
	/// 複合数専用の拡張関数群
	/// </summary>
	public abstract partial class Function
	{
		/// <summary>
		/// 実部,虚部から複素数構造体を作成する。
		/// </summary>
		/// <param name="r">複素数の実部</param>
		/// <param name="i">複素数の虚部</param>
		/// <returns>複素数構造体</returns>
		public static braderio.FCOMPLEX fcomplex( double r, double i )
		{
			// Builds the value through FV, then converts it with fvil_cast.
			return fvil_cast( FV.FcomplexFromCDouble( r, i ) );
		}

	}
}
