using FVIL.Data;

namespace FVIL.Measure
{
	// Members the histogram overlay (CFviDrawHistogram, CFvGdiHistogramData) uses.
	public partial class CFviHistogram
	{
		/// <summary>A histogram of one channel of image into result.</summary>
		public CFviHistogram(CFviImage image, CFviHistogramResult result, int channel) : this()
		{
			SrcImages[0] = image;
			Result = result;
			Channel = (uint)channel;
		}
	}

	public partial class CFviHistogramResult
	{
		/// <summary>The highest pixel count of any bin (0 when there are no bins).</summary>
		public virtual uint MaxFrequency { get { return Count == 0 ? 0 : this[MaxFrequencyLevel]; } }

		/// <summary>The first bin with the highest count.</summary>
		public virtual int MaxFrequencyLevel
		{
			get
			{
				int level = 0;
				for (int i = 1; i < Count; i++) if (this[i] > this[level]) level = i;
				return level;
			}
		}

		/// <summary>The lowest pixel count of any bin (0 when there are no bins).</summary>
		public virtual uint MinFrequency { get { return Count == 0 ? 0 : this[MinFrequencyLevel]; } }

		/// <summary>The first bin with the lowest count.</summary>
		public virtual int MinFrequencyLevel
		{
			get
			{
				int level = 0;
				for (int i = 1; i < Count; i++) if (this[i] < this[level]) level = i;
				return level;
			}
		}
	}
}
