using System;
using System.ComponentModel;

// Parameterless constructors of the enhancements (each allocates its record with the
// defaults) and the parameters the files use but do not declare, kept in their records.

namespace FVIL.Enhance
{
	public partial class CFviGammaConvert
	{
		/// <summary>A new object with its own record (Gamma 1).</summary>
		public CFviGammaConvert() : this(FVCL.Enhance.Enhancements.Create<FVCL.Enhance.CFvGammaConvert>()) { }

		/// <summary>Gamma: out = M (in / M)^(1 / Gamma), M the largest value of the image type.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Enhance.CFviGammaConvert.Gamma")]
		public virtual unsafe double Gamma
		{
			get { return _fvcl()->Gamma; }
			set
			{
				if (!(value > 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Enhance::CFviGammaConvert::Gamma::set");
				_fvcl()->Gamma = value;
			}
		}
	}

	public partial class CFviHistogramEqualization
	{
		/// <summary>A new object with its own record.</summary>
		public CFviHistogramEqualization() : this(FVCL.Enhance.Enhancements.Create<FVCL.Enhance.CFvHistogramEqualization>()) { }
	}

	public partial class CFviHistogramNormalization
	{
		/// <summary>A new object with its own record (Threshold 0, Min 0, Max 255).</summary>
		public CFviHistogramNormalization() : this(FVCL.Enhance.Enhancements.Create<FVCL.Enhance.CFvHistogramNormalization>()) { }

		/// <summary>Fraction (0 to 0.5) of the pixels at each end of the histogram left out of the range.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Enhance.CFviHistogramNormalization.Threshold")]
		public virtual unsafe double Threshold
		{
			get { return _fvcl()->Threshold; }
			set
			{
				if (!(value >= 0 && value < 0.5)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Enhance::CFviHistogramNormalization::Threshold::set");
				_fvcl()->Threshold = value;
			}
		}

		/// <summary>Output value of the low end of the range.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Enhance.CFviHistogramNormalization.Min")]
		public virtual unsafe double Min
		{
			get { return _fvcl()->Min; }
			set { _fvcl()->Min = value; }
		}

		/// <summary>Output value of the high end of the range.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Enhance.CFviHistogramNormalization.Max")]
		public virtual unsafe double Max
		{
			get { return _fvcl()->Max; }
			set { _fvcl()->Max = value; }
		}
	}
}
