using FVIL.Data;

namespace FVIL.Imaging
{
	/// <summary>Measurements the focusing graphs show.</summary>
	internal static class Measure
	{
		/// <summary>Mean pixel value of the image over the region's runs (all channels).</summary>
		public static double MeanPixel(CFviImage image, CFviRegion region)
		{
			double sum = 0;
			long count = 0;
			foreach (CFviRunLength run in region) {
				for (int c = 0; c < image.Channel; c++) {
					for (int x = run.XS; x <= run.XE; x++) {
						sum += image.GetPixelD64(c, x, run.Y);
						count++;
					}
				}
			}
			if (count == 0) throw new CFviException(FVIL.ErrorCode.NOT_CALCULABLE, "FVIL::Imaging::Measure::MeanPixel");
			return sum / count;
		}
	}
}
