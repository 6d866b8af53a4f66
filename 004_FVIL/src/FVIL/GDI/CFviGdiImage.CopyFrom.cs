using System.Drawing;

namespace FVIL.GDI
{
	// CopyFrom of an image or a Bitmap (what Converter and the explicit casts call).
	public partial class CFviGdiImage
	{
		/// <summary>Takes the pixels of a CFviImage (BIN, UC8, RGB24, RGB32) or a Bitmap; other figures as a figure.</summary>
		public override object CopyFrom(object @object)
		{
			FVIL.Data.CFviImage image = @object as FVIL.Data.CFviImage;
			if (image != null)
			{
				int bpp = image.ImageType == ImageType.BIN ? 1 : image.ImageType == ImageType.RGB24 ? 24 : image.ImageType == ImageType.RGB32 ? 32 : 8;
				if (HorzSize != image.HorzSize || VertSize != image.VertSize || Bpp != bpp)
				{
					SetSize(image.HorzSize, image.VertSize, bpp);
				}
				Copy(image, 0);
				return this;
			}
			Bitmap bitmap = @object as Bitmap;
			if (bitmap != null)
			{
				Converter.ConvertFrom(this, bitmap);
				return this;
			}
			return base.CopyFrom(@object);
		}
	}
}
