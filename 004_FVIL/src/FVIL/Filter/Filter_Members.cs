/*
 * Gives each filter wrapper a parameterless constructor, which passes a freshly created engine
 * record to the constructor that takes a record. Record fields are exposed as properties that cast
 * Body to the record's struct pointer and read or write the field in place, so each value lives
 * only in unmanaged memory. A setter that checks its value throws CFviException with
 * INVALID_PARAMETER before writing, leaving the old value; an unchecked setter stores anything.
 * CFviFilterKernel adds a bounds-checked, row-major coefficient indexer and a full CopyFrom, and
 * SerializationHelper reads stored values with a fallback for absent names.
 */
using System;
using System.ComponentModel;
using FVIL;
using FVIL.Filter;

// Parameterless constructors of the filters (each allocates its record with the defaults) and
// the parameters the files use but do not declare, kept in their records.

namespace FVIL.Filter
{
	public partial class CFviAddNoiseUniform
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviAddNoiseUniform() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvAddNoiseUniform>()) { }

		/// <summary>
		/// Low and High are written as given with no check, so Low above High, NaN or infinities
		/// reach the record unchanged.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseUniform.Low")]
		public virtual unsafe double Low
		{
			// The getter returns the record's current value, so a change made to the record
			// elsewhere shows up at the next read.
			get { return ((FVCL.Filter.CFvAddNoiseUniform*)Body.ToPointer())->Low; }
			set
			{
				((FVCL.Filter.CFvAddNoiseUniform*)Body.ToPointer())->Low = value;
			}
		}

		/// <summary>
		/// High is not compared with Low; whichever order the two are set in, both writes succeed.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseUniform.High")]
		public virtual unsafe double High
		{
			get { return ((FVCL.Filter.CFvAddNoiseUniform*)Body.ToPointer())->High; }
			set
			{
				((FVCL.Filter.CFvAddNoiseUniform*)Body.ToPointer())->High = value;
			}
		}

		/// <summary>
		/// Seed is stored as given; any int, negative ones included, is accepted.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseUniform.Seed")]
		public virtual unsafe int Seed
		{
			get { return ((FVCL.Filter.CFvAddNoiseUniform*)Body.ToPointer())->Seed; }
			set
			{
				((FVCL.Filter.CFvAddNoiseUniform*)Body.ToPointer())->Seed = value;
			}
		}
	}

	public partial class CFviAddNoiseGauss
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviAddNoiseGauss() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvAddNoiseGauss>()) { }

		/// <summary>
		/// Ave has no check: any double, NaN too, is written to the record.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseGauss.Ave")]
		public virtual unsafe double Ave
		{
			get { return ((FVCL.Filter.CFvAddNoiseGauss*)Body.ToPointer())->Ave; }
			set
			{
				((FVCL.Filter.CFvAddNoiseGauss*)Body.ToPointer())->Ave = value;
			}
		}

		/// <summary>
		/// Var must be zero or positive; -0.5 throws and the record keeps its old variance.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseGauss.Var")]
		public virtual unsafe double Var
		{
			get { return ((FVCL.Filter.CFvAddNoiseGauss*)Body.ToPointer())->Var; }
			set
			{
				// The test is written as !(value >= 0), so NaN is refused as well: NaN >= 0 is
				// false, the negation is true, and the setter throws; 0 itself passes.
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAddNoiseGauss::Var::set");
				((FVCL.Filter.CFvAddNoiseGauss*)Body.ToPointer())->Var = value;
			}
		}

		/// <summary>
		/// Seed, like the other seeds in this file, is stored without a check.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseGauss.Seed")]
		public virtual unsafe int Seed
		{
			get { return ((FVCL.Filter.CFvAddNoiseGauss*)Body.ToPointer())->Seed; }
			set
			{
				((FVCL.Filter.CFvAddNoiseGauss*)Body.ToPointer())->Seed = value;
			}
		}
	}

	public partial class CFviAddNoiseSaltAndPepper
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviAddNoiseSaltAndPepper() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvAddNoiseSaltAndPepper>()) { }

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseSaltAndPepper.SaltRate")]
		public virtual unsafe double SaltRate
		{
			get { return ((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->SaltRate; }
			set
			{
				// The rate must lie in [0, 1] inclusive; 1.5 makes the condition false and throws,
				// and NaN fails both comparisons and throws too.
				if (!(value >= 0 && value <= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAddNoiseSaltAndPepper::SaltRate::set");
				((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->SaltRate = value;
			}
		}

		/// <summary>
		/// SaltVal and PepperVal take any double; no range is enforced here.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseSaltAndPepper.SaltVal")]
		public virtual unsafe double SaltVal
		{
			get { return ((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->SaltVal; }
			set
			{
				((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->SaltVal = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseSaltAndPepper.PepperRate")]
		public virtual unsafe double PepperRate
		{
			get { return ((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->PepperRate; }
			set
			{
				// Same [0, 1] test as SaltRate; the two rates are checked separately, so their sum
				// is not limited here.
				if (!(value >= 0 && value <= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAddNoiseSaltAndPepper::PepperRate::set");
				((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->PepperRate = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseSaltAndPepper.PepperVal")]
		public virtual unsafe double PepperVal
		{
			get { return ((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->PepperVal; }
			set
			{
				((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->PepperVal = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAddNoiseSaltAndPepper.Seed")]
		public virtual unsafe int Seed
		{
			get { return ((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->Seed; }
			set
			{
				((FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body.ToPointer())->Seed = value;
			}
		}
	}

	public partial class CFviAnyCross
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviAnyCross() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvAnyCross>()) { }

		/// <summary>
		/// Neib takes exactly 4 or 8; any other count, such as 6, throws and the record keeps its
		/// previous value.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAnyCross.Neib")]
		public virtual unsafe int Neib
		{
			// The getter returns whatever the record holds; only the setter enforces 4 or 8.
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib; }
			set
			{
				if (!(value == 4 || value == 8)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAnyCross::Neib::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib = value;
			}
		}

		/// <summary>
		/// Bias is passed through unchecked.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAnyCross.Bias")]
		public virtual unsafe double Bias
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Bias; }
			set
			{
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Bias = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAnyCross.Color")]
		public virtual unsafe int Color
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color; }
			set
			{
				// Color accepts 0, 1 or 2, the same codes as ObjectColor, but it is typed int, so
				// callers pass the number rather than the enum.
				if (!(value >= 0 && value <= 2)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAnyCross::Color::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color = value;
			}
		}
	}

	public partial class CFviAnyCrossThreshold
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviAnyCrossThreshold() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvAnyCrossThreshold>()) { }

		/// <summary>
		/// The Threshold variant reads and writes through the CFvAnyCross layout rather than its
		/// own record type, so its Neib, Bias, Color and Threshold fields are taken at the offsets
		/// that struct defines within the record Filters.Create allocated.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAnyCrossThreshold.Neib")]
		public virtual unsafe int Neib
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib; }
			set
			{
				// Same 4-or-8 rule as CFviAnyCross.Neib, applied to the record seen through
				// CFvAnyCross.
				if (!(value == 4 || value == 8)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAnyCrossThreshold::Neib::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAnyCrossThreshold.Bias")]
		public virtual unsafe double Bias
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Bias; }
			set
			{
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Bias = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAnyCrossThreshold.Color")]
		public virtual unsafe int Color
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color; }
			set
			{
				// Colour codes 0 to 2 as in CFviAnyCross; 3 throws.
				if (!(value >= 0 && value <= 2)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAnyCrossThreshold::Color::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color = value;
			}
		}

		/// <summary>
		/// Threshold appears only on this variant; CFviAnyCross here has Neib, Bias and Color.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAnyCrossThreshold.Threshold")]
		public virtual unsafe double Threshold
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Threshold; }
			set
			{
				// Threshold refuses negatives and NaN by the same negated test; 0 is allowed.
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAnyCrossThreshold::Threshold::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Threshold = value;
			}
		}
	}

	public partial class CFviGaussianFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviGaussianFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvGaussianFilter>()) { }
	}

	public partial class CFviGaussian1DFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviGaussian1DFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvGaussian1DFilter>()) { }
	}

	public partial class CFviGaussian2DFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviGaussian2DFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvGaussian2DFilter>()) { }
	}

	public partial class CFviHarrisFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviHarrisFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvHarrisFilter>()) { }
	}

	public partial class CFviKirsch
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviKirsch() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvKirsch>()) { }

		/// <summary>
		/// Denom refuses only an exact 0; negatives and NaN pass, since NaN != 0 evaluates to true.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviKirsch.Denom")]
		public virtual unsafe double Denom
		{
			// Reads the divisor straight from the CFvKirsch record; the record's own value is
			// returned.
			get { return ((FVCL.Filter.CFvKirsch*)Body.ToPointer())->Denom; }
			set
			{
				if (!(value != 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviKirsch::Denom::set");
				((FVCL.Filter.CFvKirsch*)Body.ToPointer())->Denom = value;
			}
		}

		/// <summary>
		/// CalcMode is held in the record as an int and converted to and from KirschCalcMode at
		/// each access.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviKirsch.CalcMode")]
		public virtual unsafe KirschCalcMode CalcMode
		{
			// The getter casts the stored int to the enum without a check, so a record value other
			// than 0 or 1 comes back as an undefined KirschCalcMode.
			get { return (KirschCalcMode)((FVCL.Filter.CFvKirsch*)Body.ToPointer())->CalcMode; }
			set
			{
				// Range test on the enum's underlying int: (KirschCalcMode)5 is above AbsMax and
				// throws. The setter stores (int)value, which matches how the getter reads it
				// back.
				if (!(value >= KirschCalcMode.Max && value <= KirschCalcMode.AbsMax)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviKirsch::CalcMode::set");
				((FVCL.Filter.CFvKirsch*)Body.ToPointer())->CalcMode = (int)value;
			}
		}
	}

	public partial class CFviLaplacianFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviLaplacianFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvLaplacianFilter>()) { }
	}

	public partial class CFviLoGFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviLoGFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvLoGFilter>()) { }
	}

	public partial class CFviMedianApproxFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviMedianApproxFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvMedianApproxFilter>()) { }
	}

	public partial class CFviMedianFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviMedianFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvMedianFilter>()) { }
	}

	public partial class CFviMedianMxN
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviMedianMxN() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvMedianMxN>()) { }

		/// <summary>
		/// Horz and Vert must each be at least 1; 0 or a negative size throws, while even sizes
		/// such as 4 are accepted here.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviMedianMxN.Horz")]
		public virtual unsafe int Horz
		{
			get { return ((FVCL.Filter.CFvMedianMxN*)Body.ToPointer())->Horz; }
			set
			{
				// A failed check throws before the pointer write, so the record is left untouched.
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviMedianMxN::Horz::set");
				((FVCL.Filter.CFvMedianMxN*)Body.ToPointer())->Horz = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviMedianMxN.Vert")]
		public virtual unsafe int Vert
		{
			get { return ((FVCL.Filter.CFvMedianMxN*)Body.ToPointer())->Vert; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviMedianMxN::Vert::set");
				((FVCL.Filter.CFvMedianMxN*)Body.ToPointer())->Vert = value;
			}
		}

		/// <summary>
		/// The getter casts the stored int back without IsDefined, so it can return code 2 or any
		/// other int the record holds.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviMedianMxN.BorderMode")]
		public virtual unsafe MedianMxNBorderMode BorderMode
		{
			get { return (MedianMxNBorderMode)((FVCL.Filter.CFvMedianMxN*)Body.ToPointer())->BorderMode; }
			set
			{
				// Enum.IsDefined is used instead of a range test because code 2 is missing from
				// MedianMxNBorderMode: (MedianMxNBorderMode)2 lies between Zero and Continuous yet
				// is rejected.
				if (!(Enum.IsDefined(typeof(MedianMxNBorderMode), value))) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviMedianMxN::BorderMode::set");
				((FVCL.Filter.CFvMedianMxN*)Body.ToPointer())->BorderMode = (int)value;
			}
		}
	}

	public partial class CFviNms
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviNms() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvNms>()) { }

		/// <summary>
		/// Threshold must be non-negative; NaN fails the negated test and throws.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviNms.Threshold")]
		public virtual unsafe double Threshold
		{
			get { return ((FVCL.Filter.CFvNms*)Body.ToPointer())->Threshold; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviNms::Threshold::set");
				((FVCL.Filter.CFvNms*)Body.ToPointer())->Threshold = value;
			}
		}
	}

	public partial class CFviNmsDir
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviNmsDir() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvNmsDir>()) { }

		/// <summary>
		/// CFviNmsDir applies the same non-negative threshold rule as CFviNms.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviNmsDir.Threshold")]
		public virtual unsafe double Threshold
		{
			get { return ((FVCL.Filter.CFvNmsDir*)Body.ToPointer())->Threshold; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviNmsDir::Threshold::set");
				((FVCL.Filter.CFvNmsDir*)Body.ToPointer())->Threshold = value;
			}
		}
	}

	public partial class CFviNmsCanny
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviNmsCanny() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvNmsCanny>()) { }

		/// <summary>
		/// ThresholdL and ThresholdH are each checked only for being non-negative; nothing here
		/// requires ThresholdL to be at most ThresholdH.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviNmsCanny.ThresholdL")]
		public virtual unsafe double ThresholdL
		{
			// ThresholdL is returned straight from the record, with Body read as a pointer to a
			// CFvNmsCanny record.
			get { return ((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ThresholdL; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviNmsCanny::ThresholdL::set");
				((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ThresholdL = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviNmsCanny.ThresholdH")]
		public virtual unsafe double ThresholdH
		{
			get { return ((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ThresholdH; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviNmsCanny::ThresholdH::set");
				((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ThresholdH = value;
			}
		}

		/// <summary>
		/// ResultL and ResultH can be set with no check, like the other unvalidated fields.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviNmsCanny.ResultL")]
		public virtual unsafe double ResultL
		{
			get { return ((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ResultL; }
			set
			{
				((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ResultL = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviNmsCanny.ResultH")]
		public virtual unsafe double ResultH
		{
			get { return ((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ResultH; }
			set
			{
				((FVCL.Filter.CFvNmsCanny*)Body.ToPointer())->ResultH = value;
			}
		}
	}

	public partial class CFviNmsSimple
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviNmsSimple() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvNmsSimple>()) { }
	}

	public partial class CFviPrewitt
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviPrewitt() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvPrewitt>()) { }

		/// <summary>
		/// Stored as an int in the CFvPrewitt record and cast back to PrewittCalcMode when read.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviPrewitt.CalcMode")]
		public virtual unsafe PrewittCalcMode CalcMode
		{
			get { return (PrewittCalcMode)((FVCL.Filter.CFvPrewitt*)Body.ToPointer())->CalcMode; }
			set
			{
				// Accepts the four PrewittCalcMode codes 0 to 3 by an ordered range test.
				if (!(value >= PrewittCalcMode.X && value <= PrewittCalcMode.Sqrt)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviPrewitt::CalcMode::set");
				((FVCL.Filter.CFvPrewitt*)Body.ToPointer())->CalcMode = (int)value;
			}
		}
	}

	public partial class CFviRankFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviRankFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvRankFilter>()) { }
	}

	public partial class CFviRobertsFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviRobertsFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvRobertsFilter>()) { }
	}

	public partial class CFviRobinson
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviRobinson() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvRobinson>()) { }

		/// <summary>
		/// Same rule as CFviKirsch.Denom: only an exact 0 throws.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviRobinson.Denom")]
		public virtual unsafe double Denom
		{
			get { return ((FVCL.Filter.CFvRobinson*)Body.ToPointer())->Denom; }
			set
			{
				if (!(value != 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviRobinson::Denom::set");
				((FVCL.Filter.CFvRobinson*)Body.ToPointer())->Denom = value;
			}
		}

		/// <summary>
		/// CalcMode uses the same int storage and cast as CFviKirsch.CalcMode.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviRobinson.CalcMode")]
		public virtual unsafe RobinsonCalcMode CalcMode
		{
			get { return (RobinsonCalcMode)((FVCL.Filter.CFvRobinson*)Body.ToPointer())->CalcMode; }
			set
			{
				// Range test over Max and AbsMax, codes 0 and 1; 2 throws.
				if (!(value >= RobinsonCalcMode.Max && value <= RobinsonCalcMode.AbsMax)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviRobinson::CalcMode::set");
				((FVCL.Filter.CFvRobinson*)Body.ToPointer())->CalcMode = (int)value;
			}
		}
	}

	public partial class CFviSharp
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviSharp() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvSharp>()) { }
	}

	public partial class CFviSobelDir
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviSobelDir() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvSobelDir>()) { }
	}

	public partial class CFviSobelFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviSobelFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvSobelFilter>()) { }
	}

	public partial class CFviSolodelFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviSolodelFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvSolodelFilter>()) { }
	}

	public partial class CFviArbitraryKernelFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviArbitraryKernelFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvArbitraryKernelFilter>()) { }
	}

	public partial class CFviAverageFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviAverageFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvAverageFilter>()) { }
	}

	public partial class CFviAverageMxN
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviAverageMxN() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvAverageMxN>()) { }

		/// <summary>
		/// Same minimum of 1 per side as CFviMedianMxN; a 1 x 1 size is accepted.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAverageMxN.Horz")]
		public virtual unsafe int Horz
		{
			get { return ((FVCL.Filter.CFvAverageMxN*)Body.ToPointer())->Horz; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAverageMxN::Horz::set");
				((FVCL.Filter.CFvAverageMxN*)Body.ToPointer())->Horz = value;
			}
		}

		/// <summary>
		/// Vert is checked independently of Horz, so Horz = 7 with Vert = 1 is accepted.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviAverageMxN.Vert")]
		public virtual unsafe int Vert
		{
			get { return ((FVCL.Filter.CFvAverageMxN*)Body.ToPointer())->Vert; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviAverageMxN::Vert::set");
				((FVCL.Filter.CFvAverageMxN*)Body.ToPointer())->Vert = value;
			}
		}
	}

	public partial class CFviBFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviBFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvBFilter>()) { }

		/// <summary>
		/// Color is a BFilterColor held as an int; that enum has only Black and White.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviBFilter.Color")]
		public virtual unsafe BFilterColor Color
		{
			get { return (BFilterColor)((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Color; }
			set
			{
				// Compares against both named members instead of a range; the effect is the same,
				// since only 0 and 1 pass.
				if (!(value == BFilterColor.Black || value == BFilterColor.White)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviBFilter::Color::set");
				((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Color = (int)value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviBFilter.Xdot")]
		public virtual unsafe int Xdot
		{
			get { return ((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Xdot; }
			set
			{
				// Xdot and Ydot may be 0 but not negative.
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviBFilter::Xdot::set");
				((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Xdot = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviBFilter.Ydot")]
		public virtual unsafe int Ydot
		{
			get { return ((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Ydot; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviBFilter::Ydot::set");
				((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Ydot = value;
			}
		}

		/// <summary>
		/// An undefined value such as (BFilterDirect)3 lies above Both and throws.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviBFilter.Direct")]
		public virtual unsafe BFilterDirect Direct
		{
			get { return (BFilterDirect)((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Direct; }
			set
			{
				// Direct accepts Horz, Vert and Both, codes 0 to 2.
				if (!(value >= BFilterDirect.Horz && value <= BFilterDirect.Both)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviBFilter::Direct::set");
				((FVCL.Filter.CFvBFilter*)Body.ToPointer())->Direct = (int)value;
			}
		}
	}

	public partial class CFviCannyEdge
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviCannyEdge() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvCannyEdge>()) { }
	}

	public partial class CFviDistanceTransform
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviDistanceTransform() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvDistanceTransform>()) { }
	}

	public partial class CFviDoGFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviDoGFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvDoGFilter>()) { }
	}

	public partial class CFviFilterKernel
	{
		/// <summary>A new 3x3 kernel (all 0, denominator 1, anchor at the centre).</summary>
		public CFviFilterKernel() : this(FVCL.Filter.CFvFilterKernel.New()) { }

		/// <summary>Coefficient at a row and column.</summary>
		public virtual unsafe double this[int row, int column]
		{
			get
			{
				// The bounds come from Rows and Columns as they stand at the call, so after Resize
				// the valid range moves with them; an index equal to Rows throws.
				if (row < 0 || row >= Rows || column < 0 || column >= Columns) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviFilterKernel::Item::get");
				// Coefficients are doubles laid out row by row from GetAddress; in a 3 x 3 kernel,
				// row 1, column 2 is element 1 * 3 + 2 = 5.
				return ((double*)GetAddress())[row * Columns + column];
			}
			set
			{
				// The setter repeats the getter's bounds check, so an out-of-range index throws
				// before any write.
				if (row < 0 || row >= Rows || column < 0 || column >= Columns) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviFilterKernel::Item::set");
				((double*)GetAddress())[row * Columns + column] = value;
			}
		}

		/// <summary>Copies the size, coefficients, denominator and anchor of another kernel.</summary>
		public override object CopyFrom(object @object)
		{
			// Copying onto itself returns at once, without resizing or rewriting any coefficient.
			if (ReferenceEquals(@object, this)) return this;
			// The cast throws InvalidCastException for anything that is not a CFviFilterKernel,
			// before this kernel is changed.
			CFviFilterKernel src = (CFviFilterKernel)@object;
			// Resize must come first because the indexer checks against this kernel's own Rows and
			// Columns; copying a 5 x 5 source into a 3 x 3 kernel would otherwise throw at row 3.
			Resize(src.Rows, src.Columns);
			// Each source coefficient is read through its indexer, so the bounds checks of both
			// kernels run on every element.
			for (int y = 0; y < Rows; y++)
				for (int x = 0; x < Columns; x++)
					this[y, x] = src[y, x];
			Denom = src.Denom;
			Anchor = src.Anchor;
			// Returns this kernel, not the source.
			return this;
		}
	}
}

namespace DRAVELIN.Filter
{
	public partial class CFviStegerFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviStegerFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvStegerFilter>()) { }
	}

	public partial class CFviThinningFilter
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviThinningFilter() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvThinningFilter>()) { }
	}

	public partial class CFviVarianceMxN
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviVarianceMxN() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvVarianceMxN>()) { }

		/// <summary>
		/// CFviVarianceMxN enforces the same minimum of 1 on each side as the other M x N filters;
		/// its CFviDescription keys and error locations use the DRAVELIN namespace.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Filter.CFviVarianceMxN.Horz")]
		public virtual unsafe int Horz
		{
			// Reads Horz from the CFvVarianceMxN record.
			get { return ((FVCL.Filter.CFvVarianceMxN*)Body.ToPointer())->Horz; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviVarianceMxN::Horz::set");
				((FVCL.Filter.CFvVarianceMxN*)Body.ToPointer())->Horz = value;
			}
		}

		/// <summary>
		/// Vert is checked independently; 0 throws with the DRAVELIN error location.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Filter.CFviVarianceMxN.Vert")]
		public virtual unsafe int Vert
		{
			get { return ((FVCL.Filter.CFvVarianceMxN*)Body.ToPointer())->Vert; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviVarianceMxN::Vert::set");
				((FVCL.Filter.CFvVarianceMxN*)Body.ToPointer())->Vert = value;
			}
		}
	}

	public partial class CFviZeroCross
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviZeroCross() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvZeroCross>()) { }

		/// <summary>
		/// CFviZeroCross reads its fields through the CFvAnyCross layout, with the same 4-or-8
		/// neighbourhood rule and 0-to-2 colour rule as CFviAnyCross.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Filter.CFviZeroCross.Neib")]
		public virtual unsafe int Neib
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib; }
			set
			{
				if (!(value == 4 || value == 8)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviZeroCross::Neib::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib = value;
			}
		}

		/// <summary>
		/// Color accepts 0, 1 or 2; -1 or 3 throws.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Filter.CFviZeroCross.Color")]
		public virtual unsafe int Color
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color; }
			set
			{
				if (!(value >= 0 && value <= 2)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviZeroCross::Color::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color = value;
			}
		}
	}

	public partial class CFviZeroCrossThreshold
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviZeroCrossThreshold() : this(FVCL.Filter.Filters.Create<FVCL.Filter.CFvZeroCrossThreshold>()) { }

		/// <summary>
		/// CFviZeroCrossThreshold also goes through the CFvAnyCross layout, adding Threshold to the
		/// Neib and Color of CFviZeroCross.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Filter.CFviZeroCrossThreshold.Neib")]
		public virtual unsafe int Neib
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib; }
			set
			{
				if (!(value == 4 || value == 8)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviZeroCrossThreshold::Neib::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Neib = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Filter.CFviZeroCrossThreshold.Color")]
		public virtual unsafe int Color
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color; }
			set
			{
				if (!(value >= 0 && value <= 2)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviZeroCrossThreshold::Color::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Color = value;
			}
		}

		/// <summary>
		/// Threshold here follows the non-negative rule of CFviAnyCrossThreshold.Threshold.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Filter.CFviZeroCrossThreshold.Threshold")]
		public virtual unsafe double Threshold
		{
			get { return ((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Threshold; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviZeroCrossThreshold::Threshold::set");
				((FVCL.Filter.CFvAnyCross*)Body.ToPointer())->Threshold = value;
			}
		}
	}
}

namespace FVIL.Filter
{
	/// <summary>Reads values that GetObjectData stored.</summary>
	internal static class SerializationHelper
	{
		/// <summary>The value stored under name, or current when there is none.</summary>
		internal static T GetValue<T>(System.Runtime.Serialization.SerializationInfo info, string name, T current)
		{
			// The entries are scanned first because SerializationInfo.GetValue throws a
			// SerializationException for a missing name; scanning lets data stored without this
			// name still load, keeping current.
			foreach (System.Runtime.Serialization.SerializationEntry entry in info)
			{
				// The first entry with a matching name wins; info.GetValue converts the stored
				// value to T, and the cast then unboxes it.
				if (entry.Name == name) return (T)info.GetValue(name, typeof(T));
			}
			// Reached when no entry matches, which includes an empty info.
			return current;
		}

		/// <summary>
		/// Unlike GetValue there is no fallback here: a missing name throws, and a stored value
		/// that is not a double[] fails the cast.
		/// </summary>
		internal static double[] GetDoubleArray(System.Runtime.Serialization.SerializationInfo info, string name)
		{
			return (double[])info.GetValue(name, typeof(double[]));
		}
	}
}
