using System;
using System.ComponentModel;

// Parameterless constructors of the conversions (each allocates its record with the defaults)
// and the parameters the files use but do not declare, kept in their records.

namespace FVIL.Conversion
{
	public partial class CFviBinarize
	{
		/// <summary>A new object with its own record (Threshold 128).</summary>
		public CFviBinarize() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarize>()) { }
	}

	public partial class CFviBinarizeBandThreshold
	{
		/// <summary>A new object with its own record (ThresholdL 64, ThresholdH 192).</summary>
		public CFviBinarizeBandThreshold() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeBandThreshold>()) { }
	}

	public partial class CFviBinarizeDiscrimination
	{
		/// <summary>A new object with its own record.</summary>
		public CFviBinarizeDiscrimination() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeDiscrimination>()) { }
	}

	public partial class CFviBinarizeKittler
	{
		/// <summary>A new object with its own record.</summary>
		public CFviBinarizeKittler() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeKittler>()) { }
	}

	public partial class CFviBinarizeGradient
	{
		/// <summary>A new object with its own record (EdgeFactor 10).</summary>
		public CFviBinarizeGradient() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeGradient>()) { }
	}

	public partial class CFviBinarizeLaplacian
	{
		/// <summary>A new object with its own record (EdgeFactor 10).</summary>
		public CFviBinarizeLaplacian() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeLaplacian>()) { }
	}

	public partial class CFviBinarizeShiftAverage
	{
		/// <summary>A new object with its own record (15 x 15 area, offset 0, border Continuous).</summary>
		public CFviBinarizeShiftAverage() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeShiftAverage>()) { }
	}

	public partial class CFviBackgroundRemove
	{
		/// <summary>A new object with its own record (15 x 15 window).</summary>
		public CFviBackgroundRemove() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBackgroundRemove>()) { }

		/// <summary>Width of the window of the background (grey opening).</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviBackgroundRemove.HorzSize")]
		public virtual unsafe int HorzSize
		{
			get { return _fvcl()->HorzSize; }
			set
			{
				if (value < 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBackgroundRemove::HorzSize::set");
				_fvcl()->HorzSize = value;
			}
		}

		/// <summary>Height of the window of the background (grey opening).</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviBackgroundRemove.VertSize")]
		public virtual unsafe int VertSize
		{
			get { return _fvcl()->VertSize; }
			set
			{
				if (value < 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBackgroundRemove::VertSize::set");
				_fvcl()->VertSize = value;
			}
		}
	}

	public partial class CFviHysteresisRLE
	{
		/// <summary>A new object with its own record (High 192, Low 64).</summary>
		public CFviHysteresisRLE() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvHysteresisRLE>()) { }

		internal unsafe FVCL.Conversion.CFvHysteresisRLE* _record() => (FVCL.Conversion.CFvHysteresisRLE*)Body.ToPointer();

		/// <summary>Level at or above which a pixel starts an object.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviHysteresisRLE.High")]
		public virtual unsafe double High { get { return _record()->High; } set { _record()->High = value; } }

		/// <summary>Level at or above which a pixel connected to an object belongs to it.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviHysteresisRLE.Low")]
		public virtual unsafe double Low { get { return _record()->Low; } set { _record()->Low = value; } }

		/// <summary>Objects of fewer pixels than this are dropped as noise.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviHysteresisRLE.NoiseEdge")]
		public virtual unsafe int NoiseEdge
		{
			get { return _record()->NoiseEdge; }
			set
			{
				if (value < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviHysteresisRLE::NoiseEdge::set");
				_record()->NoiseEdge = value;
			}
		}
	}

	public partial class CFviHysteresisStackUS16
	{
		/// <summary>A new object with its own record (High 49152, Low 16384).</summary>
		public CFviHysteresisStackUS16() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvHysteresisStackUS16>()) { }

		internal unsafe FVCL.Conversion.CFvHysteresisStackUS16* _record() => (FVCL.Conversion.CFvHysteresisStackUS16*)Body.ToPointer();

		/// <summary>Level at or above which a pixel starts an object.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviHysteresisStackUS16.High")]
		public virtual unsafe double High { get { return _record()->High; } set { _record()->High = value; } }

		/// <summary>Level at or above which a pixel connected to an object belongs to it.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Conversion.CFviHysteresisStackUS16.Low")]
		public virtual unsafe double Low { get { return _record()->Low; } set { _record()->Low = value; } }
	}
}

namespace DRAVELIN.Conversion
{
	public partial class CFviBinarizeNiblack
	{
		/// <summary>A new object with its own record (15 x 15 area, k -0.2, border Continuous).</summary>
		public CFviBinarizeNiblack() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeNiblack>()) { }
	}

	public partial class CFviBinarizeSauvola
	{
		/// <summary>A new object with its own record (15 x 15 area, k 0.5, r 128, border Continuous).</summary>
		public CFviBinarizeSauvola() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizeSauvola>()) { }
	}

	public partial class CFviBinarizePTile
	{
		/// <summary>A new object with its own record (Rate 50).</summary>
		public CFviBinarizePTile() : this(FVCL.Conversion.Binarizations.Create<FVCL.Conversion.CFvBinarizePTile>()) { }
	}
}

namespace FVIL.Conversion
{
	internal static class ListExtensions
	{
		/// <summary>Cuts the list to size items or pads it with value.</summary>
		internal static void Resize<T>(this System.Collections.Generic.List<T> list, int size, T value)
		{
			if (size < list.Count) list.RemoveRange(size, list.Count - size);
			while (list.Count < size) list.Add(value);
		}
	}
}
