using System;
using System.ComponentModel;

// Parameterless constructors of the type, colour and layout conversions and generators, and the
// parameters their files use but do not declare, kept in their records.

namespace FVIL.Conversion
{
	public partial class CFviGrayScale
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviGrayScale() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvGrayScale>()) { }
	}

	public partial class CFviTypeConvert
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviTypeConvert() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvTypeConvert>()) { }
	}

	public partial class CFviSplit
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviSplit() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvSplit>()) { }
	}

	public partial class CFviCombine
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviCombine() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvCombine>()) { }
	}

	public partial class CFviPack
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviPack() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvPack>()) { }
	}

	public partial class CFviUnpack
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviUnpack() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvUnpack>()) { }
	}

	public partial class CFviPseudoColor
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviPseudoColor() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvPseudoColor>()) { }
	}

	public partial class CFviTrueColor
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviTrueColor() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvTrueColor>()) { }
	}

	public partial class CFviColorConvert
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviColorConvert() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvColorConvert>()) { }
	}

	public partial class CFviConvertHSVtoGray
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviConvertHSVtoGray() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvConvertHSVtoGray>()) { }

		/// <summary>Hue at the centre of the range kept, in degrees.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviConvertHSVtoGray.HueBase")]
		public virtual unsafe double HueBase
		{
			get { return ((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->HueBase; }
			set
			{
				((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->HueBase = value;
			}
		}

		/// <summary>Largest distance in degrees from HueBase of a hue kept.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviConvertHSVtoGray.HueRange")]
		public virtual unsafe double HueRange
		{
			get { return ((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->HueRange; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviConvertHSVtoGray::HueRange::set");
				((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->HueRange = value;
			}
		}

		/// <summary>Lowest saturation (0 to 255) kept.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviConvertHSVtoGray.SaturationL")]
		public virtual unsafe double SaturationL
		{
			get { return ((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->SaturationL; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviConvertHSVtoGray::SaturationL::set");
				((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->SaturationL = value;
			}
		}

		/// <summary>Highest saturation (0 to 255) kept.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviConvertHSVtoGray.SaturationH")]
		public virtual unsafe double SaturationH
		{
			get { return ((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->SaturationH; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviConvertHSVtoGray::SaturationH::set");
				((FVCL.Conversion.CFvConvertHSVtoGray*)Body.ToPointer())->SaturationH = value;
			}
		}
	}

	public partial class CFviShrink
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviShrink() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvShrink>()) { }

		/// <summary>Shrink factor: each destination pixel is the mean of a Magnification x Magnification block.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviShrink.Magnification")]
		public virtual unsafe int Magnification
		{
			get { return ((FVCL.Conversion.CFvShrink*)Body.ToPointer())->Magnification; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviShrink::Magnification::set");
				((FVCL.Conversion.CFvShrink*)Body.ToPointer())->Magnification = value;
			}
		}
	}

	public partial class CFviCopyBorder
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviCopyBorder() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvCopyBorder>()) { }

		/// <summary>Column of the destination where the source starts.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviCopyBorder.BorderLeft")]
		public virtual unsafe int BorderLeft
		{
			get { return ((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderLeft; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviCopyBorder::BorderLeft::set");
				((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderLeft = value;
			}
		}

		/// <summary>Row of the destination where the source starts.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviCopyBorder.BorderTop")]
		public virtual unsafe int BorderTop
		{
			get { return ((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderTop; }
			set
			{
				if (!(value >= 0)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviCopyBorder::BorderTop::set");
				((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderTop = value;
			}
		}

		/// <summary>How the pixels around the source are filled.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviCopyBorder.BorderMode")]
		public virtual unsafe FVIL.Filter.BorderMode BorderMode
		{
			get { return (FVIL.Filter.BorderMode)((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderMode; }
			set
			{
				if (!(value > FVIL.Filter.BorderMode.None && value <= FVIL.Filter.BorderMode.Mirror2)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviCopyBorder::BorderMode::set");
				((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderMode = (int)value;
			}
		}

		/// <summary>Value of the border with BorderMode.Value.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviCopyBorder.BorderValue")]
		public virtual unsafe double BorderValue
		{
			get { return ((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderValue; }
			set
			{
				((FVCL.Conversion.CFvCopyBorder*)Body.ToPointer())->BorderValue = value;
			}
		}
	}

	public partial class CFviGenerateChessboard
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviGenerateChessboard() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvGenerateChessboard>()) { }

		/// <summary>Width of a cell.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviGenerateChessboard.StepX")]
		public virtual unsafe int StepX
		{
			get { return ((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->StepX; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGenerateChessboard::StepX::set");
				((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->StepX = value;
			}
		}

		/// <summary>Height of a cell.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviGenerateChessboard.StepY")]
		public virtual unsafe int StepY
		{
			get { return ((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->StepY; }
			set
			{
				if (!(value >= 1)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGenerateChessboard::StepY::set");
				((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->StepY = value;
			}
		}

		/// <summary>Horizontal shift of the pattern.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviGenerateChessboard.ShiftX")]
		public virtual unsafe int ShiftX
		{
			get { return ((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->ShiftX; }
			set
			{
				((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->ShiftX = value;
			}
		}

		/// <summary>Vertical shift of the pattern.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviGenerateChessboard.ShiftY")]
		public virtual unsafe int ShiftY
		{
			get { return ((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->ShiftY; }
			set
			{
				((FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer())->ShiftY = value;
			}
		}
	}

	public partial class CFviGenerateJaehne
	{
		/// <summary>A new object with its own record and the default parameters.</summary>
		public CFviGenerateJaehne() : this(FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvGenerateJaehne>()) { }
	}
}

namespace FVIL.Conversion
{
	/// <summary>Shapes of the grey conversion table (A = Aparam, B = Bparam, 0 to 255).</summary>
	public enum GConvShape
	{
		/// <summary>A line from (A, 0) to (B, 255), clamped.</summary>
		Linear = 0,
		/// <summary>A line from (A, 255) to (B, 0), clamped.</summary>
		Reverse = 1,
		/// <summary>0 below A, 255 from A.</summary>
		Binary = 2,
		/// <summary>255 from A to B, 0 elsewhere.</summary>
		Band = 3,
		/// <summary>The entries as set one by one.</summary>
		Custom = 4,
	}

	public partial class CFviEnhance
	{
		/// <summary>A new object with its own record (the identity table).</summary>
		public CFviEnhance() : this(FVCL.Conversion.CFvEnhance.New()) { }
	}

	public partial class CFviGConvParam
	{
		/// <summary>A new table (the identity: Linear from 0 to 255).</summary>
		public CFviGConvParam() : this(FVCL.Conversion.CFvGConvParam.New()) { }

		/// <summary>Entry of the table; setting one makes the shape Custom.</summary>
		public virtual unsafe byte this[int index]
		{
			get
			{
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGConvParam::Item::get");
				return _fvcl()->Table[index];
			}
			set
			{
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGConvParam::Item::set");
				_fvcl()->Shape = (int)GConvShape.Custom;
				_fvcl()->Table[index] = value;
			}
		}

		/// <summary>Copies another table (shape, parameters and entries) or a sequence of entries.</summary>
		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			if (@object is CFviGConvParam src)
			{
				FVCL.Conversion.CFvGConvParam* s = src._fvcl(), d = _fvcl();
				d->Shape = s->Shape; d->Aparam = s->Aparam; d->Bparam = s->Bparam;
				for (int i = 0; i < Count; i++) d->Table[i] = s->Table[i];
				return this;
			}
			int index = 0;
			foreach (byte b in (System.Collections.Generic.IEnumerable<byte>)@object)
			{
				if (index >= Count) break;
				this[index++] = b;
			}
			return this;
		}
	}
}

namespace FVIL.Conversion
{
	public partial class CFviExtract
	{
		/// <summary>A new object with its own record (ranges [0, 0], background cleared).</summary>
		public CFviExtract() : this(FVCL.Conversion.CFvExtract.New()) { }
	}
}
