using System.Collections.Generic;

namespace FVIL.Data
{
	public partial class CFviImage
	{
		/// <summary>
		/// An image over src: attach shares src's pixels (all channels, its window and depth);
		/// otherwise a copy of src.
		/// </summary>
		public CFviImage(CFviImage src, bool attach) : this()
		{
			if (!attach)
			{
				CopyFrom(src);
				return;
			}
			List<CFviPixelScanner> scans = new List<CFviPixelScanner>();
			for (int c = 0; c < src.Channel; c++) scans.Add(src.GetPixelScanner(c));
			Attach(scans);
			Window = src.Window;
			Depth = src.Depth;
		}
	}
}
