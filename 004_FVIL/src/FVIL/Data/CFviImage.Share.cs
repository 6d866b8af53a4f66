namespace FVIL.Data
{
	// The constructor from another image, as the pattern registration form and the video
	// simulators' image buffer call it.
	public partial class CFviImage
	{
		/// <summary>
		/// With attach, an image that shares every channel of image's pixels and has a window of its
		/// own (set to image's window); without, a copy of image.
		/// </summary>
		public CFviImage(CFviImage image, bool attach) : this()
		{
			if (object.ReferenceEquals(image, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::CFviImage");
			}
			if (!attach)
			{
				CopyFrom(image);
				return;
			}
			var scans = new System.Collections.Generic.List<CFviPixelScanner>();
			for (int c = 0; c < image.Channel; c++)
			{
				scans.Add(image.GetPixelScanner(c));
			}
			Attach(scans);
			Window = image.Window;
			Depth = image.Depth;
		}
	}
}
