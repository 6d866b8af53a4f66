using System;
using System.Collections.Generic;
using braderio;
using ZXing;
using ZXing.Common;

namespace FVCL.Barcode
{
	/// <summary>
	/// Reads codes from an engine image through ZXing.Net: 1-D barcodes (the f_barcode_type set),
	/// QR codes and DataMatrix codes. The image's channels are averaged to grey.
	/// </summary>
	internal static class CodeReader
	{
		/// <summary>ZXing formats of an f_barcode_type mask.</summary>
		internal static List<BarcodeFormat> Formats(int types)
		{
			var list = new List<BarcodeFormat>();
			if ((types & (int)f_barcode_type.F_BARCODE_EAN13) != 0) list.Add(BarcodeFormat.EAN_13);
			if ((types & (int)f_barcode_type.F_BARCODE_CODE39) != 0) list.Add(BarcodeFormat.CODE_39);
			if ((types & (int)f_barcode_type.F_BARCODE_CODE128) != 0) list.Add(BarcodeFormat.CODE_128);
			if ((types & (int)f_barcode_type.F_BARCODE_ITF) != 0) list.Add(BarcodeFormat.ITF);
			if ((types & (int)f_barcode_type.F_BARCODE_NW7) != 0) list.Add(BarcodeFormat.CODABAR);
			if ((types & (int)f_barcode_type.F_BARCODE_EAN8) != 0) list.Add(BarcodeFormat.EAN_8);
			return list;
		}

		/// <summary>f_barcode_type of a ZXing format (0 for others).</summary>
		internal static int TypeOf(BarcodeFormat f)
		{
			switch (f)
			{
				case BarcodeFormat.EAN_13: return (int)f_barcode_type.F_BARCODE_EAN13;
				case BarcodeFormat.CODE_39: return (int)f_barcode_type.F_BARCODE_CODE39;
				case BarcodeFormat.CODE_128: return (int)f_barcode_type.F_BARCODE_CODE128;
				case BarcodeFormat.ITF: return (int)f_barcode_type.F_BARCODE_ITF;
				case BarcodeFormat.CODABAR: return (int)f_barcode_type.F_BARCODE_NW7;
				case BarcodeFormat.EAN_8: return (int)f_barcode_type.F_BARCODE_EAN8;
			}
			return 0;
		}

		/// <summary>
		/// Decodes up to maxCount codes of the given formats. checkDigit asks the check digit of
		/// CODE39/ITF/NW7 to be verified; duplicate keeps codes of equal text at other places.
		/// Returns an f_err code (F_ERR_TIMEOUT when timeoutMs > 0 ran out).
		/// </summary>
		internal static int Read(FHANDLE img, List<BarcodeFormat> formats, int maxCount, bool checkDigit, bool duplicate,
			int timeoutMs, List<Result> results)
		{
			LuminanceSource source;
			return Read(img, formats, maxCount, checkDigit, duplicate, timeoutMs, results, out source);
		}

		/// <param name="fixThreshold">When 0..255, grey levels are first split at this threshold.</param>
		/// <param name="globalFirst">Try the global histogram binarizer before the local one.</param>
		/// <param name="invert">Light codes on a dark ground: grey levels are inverted first.</param>
		internal static int Read(FHANDLE img, List<BarcodeFormat> formats, int maxCount, bool checkDigit, bool duplicate,
			int timeoutMs, List<Result> results, out LuminanceSource source, int fixThreshold = -1, bool globalFirst = false, bool invert = false)
		{
			results.Clear();
			source = null;
			float[] buf; int w, h;
			int err = api.fnFIE_img_to_float(img, out buf, out w, out h);
			if (err != 0) return err;
			var lum = new byte[w * h];
			for (int i = 0; i < lum.Length; i++)
			{
				int v = Math.Max(0, Math.Min(255, (int)(buf[i] + 0.5f)));
				if (invert) v = 255 - v;
				if (fixThreshold >= 0 && fixThreshold <= 255) v = v < fixThreshold ? 0 : 255;
				lum[i] = (byte)v;
			}
			var hints = new Dictionary<DecodeHintType, object>
			{
				{ DecodeHintType.POSSIBLE_FORMATS, formats },
				{ DecodeHintType.TRY_HARDER, true },
			};
			if (checkDigit) hints[DecodeHintType.ASSUME_CODE_39_CHECK_DIGIT] = true;
			var start = DateTime.UtcNow;
			source = new RGBLuminanceSource(lum, w, h, RGBLuminanceSource.BitmapFormat.Gray8);
			Binarizer local = new HybridBinarizer(source), global = new GlobalHistogramBinarizer(source);
			foreach (Binarizer bin in globalFirst ? new[] { global, local } : new[] { local, global })
			{
				var reader = new ZXing.Multi.GenericMultipleBarcodeReader(new MultiFormatReader());
				Result[] found = reader.decodeMultiple(new BinaryBitmap(bin), hints);
				if (found != null)
				{
					foreach (var r in found)
					{
						if (results.Count >= maxCount) break;
						if (!duplicate && results.Exists(k => k.Text == r.Text && k.BarcodeFormat == r.BarcodeFormat)) continue;
						if (results.Exists(k => k.Text == r.Text && k.BarcodeFormat == r.BarcodeFormat && Near(k, r))) continue;
						results.Add(r);
					}
				}
				if (timeoutMs > 0 && (DateTime.UtcNow - start).TotalMilliseconds > timeoutMs)
					return results.Count > 0 ? 0 : (int)f_err.F_ERR_TIMEOUT;
				if (results.Count > 0) break;
			}
			// Best first: top to bottom, left to right.
			results.Sort((a, b) => Center(a).y != Center(b).y ? Center(a).y.CompareTo(Center(b).y) : Center(a).x.CompareTo(Center(b).x));
			return 0;
		}

		/// <summary>
		/// Module grid of a 2-D code: detects the code again in the area of its result points and
		/// counts the modules along x and y and the dark ones. False when it cannot be sampled.
		/// </summary>
		internal static bool Grid(LuminanceSource source, Result r, out int cols, out int rows, out int ones)
		{
			cols = rows = ones = 0;
			if (source == null || r.ResultPoints == null || r.ResultPoints.Length == 0) return false;
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (var p in r.ResultPoints) { if (p == null) continue; x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y); x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y); }
			float m = Math.Max(x1 - x0, y1 - y0) * 0.3f + 8;
			int cx = Math.Max(0, (int)(x0 - m)), cy = Math.Max(0, (int)(y0 - m));
			int cw = Math.Min(source.Width, (int)(x1 + m)) - cx, ch = Math.Min(source.Height, (int)(y1 + m)) - cy;
			try
			{
				BitMatrix bits = new HybridBinarizer(source.crop(cx, cy, cw, ch)).BlackMatrix;
				DetectorResult d = r.BarcodeFormat == BarcodeFormat.QR_CODE
					? new ZXing.QrCode.Internal.Detector(bits).detect()
					: new ZXing.Datamatrix.Internal.Detector(bits).detect();
				if (d == null || d.Bits == null) return false;
				cols = d.Bits.Width; rows = d.Bits.Height;
				for (int y = 0; y < rows; y++) for (int x = 0; x < cols; x++) if (d.Bits[x, y]) ones++;
				return true;
			}
			catch (ReaderException) { return false; }
		}

		static bool Near(Result a, Result b)
		{
			var ca = Center(a); var cb = Center(b);
			return Math.Abs(ca.x - cb.x) < 8 && Math.Abs(ca.y - cb.y) < 8;
		}

		internal static DPNT_T Center(Result r)
		{
			double x = 0, y = 0; int n = 0;
			if (r.ResultPoints != null)
				foreach (var p in r.ResultPoints) { if (p == null) continue; x += p.X; y += p.Y; n++; }
			return DPNT_T.init(n == 0 ? 0 : x / n, n == 0 ? 0 : y / n);
		}
	}
}

/// <summary>Image check of the code readers.</summary>
internal unsafe partial class Module1
{
	/// <summary>0 when the image can be read (a scalar or RGB image), else an FVIL error code.</summary>
	internal static int CheckCodeImage(FVCL.Data.CFvImage* src)
	{
		if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
		int t = FVCL.Proc.Type(src);
		return FVCL.Proc.IsScalar(t) || t == (int)f_imgtype.F_IMG_RGBQUAD || t == (int)f_imgtype.F_IMG_RGBTRIPLE
			? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
	}
}

namespace FVIL
{
	/// <summary>XML writing of the code reader results.</summary>
	internal static class CodeXml
	{
		internal static void _WriteValue(this System.Xml.XmlWriter writer, string name, object value) { Module1.WriteXmlElement(writer, name, value); }
		internal static void _WriteValue(this System.Xml.XmlWriter writer, object value, System.Xml.Serialization.XmlSerializer xs, System.Xml.Serialization.XmlSerializerNamespaces ns) { Module1.Serialize(writer, value, xs, ns); }
	}
}
