using System;
using System.Collections.Generic;
using System.Drawing;
using braderio;

namespace FVIL.Data
{
	public partial class CFviRegion
	{
		/// <summary>Sets the pixels of the region moved by offset to density in every channel.</summary>
		public virtual void Draw(CFviImage image, double density, Point offset)
		{
			Draw(image, new[] { density, density, density }, offset, true);
		}

		/// <summary>
		/// Sets the pixels of the region moved by offset: channel c takes color[c]; RGB images
		/// take color 0, 1, 2 as red, green, blue.
		/// </summary>
		public virtual void Draw(CFviImage image, double[] color, Point offset)
		{
			Draw(image, color, offset, false);
		}

		unsafe void Draw(CFviImage image, double[] color, Point offset, bool same)
		{
			const string where = "FVIL::Data::CFviRegion::Draw";
			if (ReferenceEquals(image, null) || color == null || color.Length == 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, where);
			int st = ModuleFunctions.RegionCheckValidity(image._fvcl());
			if (st != 0) throw new CFviException(st, where);
			int w = image.HorzSize, h = image.VertSize;
			bool rgb = image.ImageType == ImageType.RGB24 || image.ImageType == ImageType.RGB32;
			Func<int, double> C = i => color[System.Math.Min(i, color.Length - 1)];
			Func<double, int> B = v => (int)System.Math.Max(0, System.Math.Min(255, System.Math.Round(v)));
			Color rgbColor = Color.FromArgb(B(C(0)), B(C(1)), B(C(2)));
			FVCL.Data.CFvRegion* r = _fvcl();
			for (int c = 0; c < (rgb ? 1 : image.Channel); c++)
			{
				CFviPixelScanner s = image.GetPixelScanner(c);
				for (int i = 0; i < r->Count; i++)
				{
					int y = r->Runs[i].y + offset.Y;
					if (y < 0 || y >= h) continue;
					for (int x = System.Math.Max(0, r->Runs[i].xs + offset.X); x <= System.Math.Min(w - 1, r->Runs[i].xe + offset.X); x++)
					{
						if (rgb) s.SetPixelRGB(x, y, rgbColor);
						else s.SetPixelD64(x, y, same ? C(0) : C(c));
					}
				}
			}
		}
	}
}

namespace FVIL.Blob
{
	public partial class CFviBlobResult
	{
		/// <summary>Number of the blob that holds the pixel (x, y).</summary>
		public virtual uint GetBlobNoOnXY(int x, int y)
		{
			var runs = new List<F_RUNLENGTH>();
			for (uint no = 0; no < Count; no++)
			{
				runs.Clear();
				if (api.fnFIE_measure_get_runs(Handle, (int)no, runs) != 0) continue;
				foreach (F_RUNLENGTH r in runs)
					if (r.y == y && r.xs <= x && x <= r.xe) return no;
			}
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobResult::GetBlobNoOnXY");
		}
	}
}

namespace FVIL.Conversion
{
	public partial class CFviExtract
	{
		/// <summary>An extraction of src into dst.</summary>
		public CFviExtract(FVIL.Data.CFviImage src, FVIL.Data.CFviImage dst) : this()
		{
			SrcImages[0] = src;
			DstImages[0] = dst;
		}
	}
}
