using System.ComponentModel;
using System.Xml.Serialization;
using FVIL.Data;

namespace FVIL.Measure
{
	// The histogram members the histogram overlay (CFviDrawHistogram, CFvGdiHistogramData) uses.
	public partial class CFviHistogram
	{
		/// <summary>A histogram of channel ch of src into result.</summary>
		public CFviHistogram(CFviImage src, CFviHistogramResult result, int ch) : this()
		{
			SrcImages[0] = src;
			if (!ReferenceEquals(result, null)) Result = result;
			Channel = (uint)ch;
		}
	}

	public partial class CFviHistogramResult
	{
		/// <summary>Lowest level with the largest count (-1 when there are no bins).</summary>
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual int MaxFrequencyLevel { get { return FindLevel(true); } }

		/// <summary>Largest count of a bin.</summary>
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual uint MaxFrequency { get { int i = FindLevel(true); return i < 0 ? 0 : this[i]; } }

		/// <summary>Lowest level with the smallest count (-1 when there are no bins).</summary>
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual int MinFrequencyLevel { get { return FindLevel(false); } }

		/// <summary>Smallest count of a bin.</summary>
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual uint MinFrequency { get { int i = FindLevel(false); return i < 0 ? 0 : this[i]; } }

		int FindLevel(bool max)
		{
			int found = -1;
			for (int i = 0; i < Count; i++)
				if (found < 0 || (max ? this[i] > this[found] : this[i] < this[found])) found = i;
			return found;
		}
	}
}
