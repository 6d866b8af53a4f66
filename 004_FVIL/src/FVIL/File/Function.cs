using System;

namespace FVIL.File
{
	// The form that loads into a given image; the forms that return a new image are in
	// Function.LoadSave.cs.
	public abstract partial class Function
	{
		/// <summary>Loads an image file into image in the given pixel mode.</summary>
		public static void LoadImageFile(string strFileName, FVIL.Data.CFviImage image, PixelMode pixelmode)
		{
			image.Load(strFileName, pixelmode);
		}

		/// <summary>Reads size, type and channels of an image file as it would load in the pixel mode.</summary>
		public static ImageSize CheckImageFileInfo(string strFileName, PixelMode pixelmode)
		{
			using (CFviImageFile file = CFviImageFile.ForFile(strFileName))
			{
				file.PixelMode = pixelmode;
				return file.CheckInfo(strFileName);
			}
		}

		/// <summary>Saves an image; the format follows the file name's extension.</summary>
		public static void SaveImageFile(string strFileName, FVIL.Data.CFviImage image)
		{
			image.Save(strFileName);
		}
	}
}
