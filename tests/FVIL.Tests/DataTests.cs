/*
 * Checks image data and files: loading and saving each format with PixelMode choices, pixel access
 * for every image type, cloning, comparison and serialization of images and point arrays,
 * conversion to and from Bitmap, pattern masks, copying through a rectangle, the matrix solver,
 * and rectangle text under another culture. The helpers GrayBitmap, Filled and MaxDiff build pixel
 * values derived from coordinates and measure how far two images differ, so each round trip can be
 * checked against known numbers. Every test that writes a file uses a unique temporary name and
 * deletes it in a finally block.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FVIL;
using FVIL.Data;
using FVIL.File;
using Xunit;

namespace FVIL.Tests
{
    public class DataTests
    {
        /// <summary>
        /// A GUID in the name, formatted without hyphens, keeps parallel tests and reruns from
        /// sharing a file.
        /// </summary>
        static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), "fvil_data_" + Guid.NewGuid().ToString("N") + ext);

        static unsafe Bitmap GrayBitmap(int w, int h, Func<int, int, int> value)
        {
            // An 8-bit indexed bitmap gets a gray ramp palette so that index i stands for gray
            // level i when the file is saved.
            var bmp = new Bitmap(w, h, PixelFormat.Format8bppIndexed);
            ColorPalette pal = bmp.Palette;
            for (int i = 0; i < 256; i++) pal.Entries[i] = Color.FromArgb(255, i, i, i);
            bmp.Palette = pal;
            // Rows are Stride bytes apart, which can be more than w because of row padding, so the
            // byte for (x, y) sits at y * Stride + x.
            BitmapData d = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    ((byte*)d.Scan0)[y * d.Stride + x] = (byte)value(x, y);
            bmp.UnlockBits(d);
            return bmp;
        }

        // The program's load handler path (LoadImageFile of a PNG into a new CFviImage).
        [Fact]
        public void LoadImageFileReadsPngIntoImage()
        {
            string path = TempFile(".png");
            try
            {
                using (Bitmap bmp = GrayBitmap(5, 4, (x, y) => x * 40 + y))
                    bmp.Save(path, ImageFormat.Png);
                var image = new CFviImage();
                // UCHAR loads the gray PNG as one 8-bit channel, giving 5 by 4, UC8, one channel.
                FVIL.File.Function.LoadImageFile(path, image, FVIL.PixelMode.UCHAR);
                Assert.Equal(new ImageSize(5, 4, ImageType.UC8, 1), image.ImageSize);
                var scan = image.GetPixelScanner();
                Assert.Equal(0, scan.GetPixelI32(0, 0));
                // The pixel at (4, 3) was written as 4 * 40 + 3 = 163, so a match shows that x and
                // y were not swapped.
                Assert.Equal(163, scan.GetPixelI32(4, 3));
                // After loading, GetFIERoot returns a non-zero pointer.
                Assert.NotEqual(IntPtr.Zero, (IntPtr)image.GetFIERoot());
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        // A 3x3 system through CFviMatrix.solve; a singular matrix cannot be solved.
        [Fact]
        public void MatrixSolvesThreeByThreeAndRejectsSingular()
        {
            var a = new CFviMatrix(3, 3);
            double[,] v = { { 2, 1, -1 }, { -3, -1, 2 }, { -2, 1, 2 } };
            // The system 2x + y - z = 8, -3x - y + 2z = -11, -2x + y + 2z = -3 has the solution
            // (2, 3, -1), and results are compared to 9 decimal places.
            for (int r = 0; r < 3; r++) for (int c = 0; c < 3; c++) a[r, c] = v[r, c];
            double[] x = a.solve(new CFviVector(8, -11, -3)).ToArray();
            Assert.Equal(2, x[0], 9); Assert.Equal(3, x[1], 9); Assert.Equal(-1, x[2], 9);
            // Multiplying by the inverse must give the identity to the same precision.
            CFviMatrix id = a * a.Inverse();
            for (int r = 0; r < 3; r++) for (int c = 0; c < 3; c++) Assert.Equal(r == c ? 1.0 : 0.0, id[r, c], 9);
            var s = new CFviMatrix(3, 3);
            // A matrix of all ones is singular, so solve throws NOT_CALCULABLE.
            s.ones();
            var ex = Assert.Throws<CFviException>(() => s.solve(new CFviVector(1, 2, 3)));
            Assert.Equal(FVIL.ErrorCode.NOT_CALCULABLE, ex.ErrorCode);
        }

        // Every image type keeps a pixel written through CFviPixel; copies and clones
        // compare equal until a pixel differs.
        [Fact]
        public void ImagesOfEachTypeHoldPixelsAndCompare()
        {
            foreach (ImageType type in new[] { ImageType.BIN, ImageType.UC8, ImageType.S16, ImageType.US16, ImageType.I32,
                ImageType.UI32, ImageType.I64, ImageType.F32, ImageType.D64, ImageType.RGB24, ImageType.RGB32 })
            {
                var image = new CFviImage(7, 5, type, 1);
                bool color = type == ImageType.RGB24 || type == ImageType.RGB32;
                // Colour types take a Color, and the others take 1, a value every type can hold,
                // BIN included.
                CFviPixel pixel = color ? new CFviPixel(Color.FromArgb(255, 10, 20, 30), type) : new CFviPixel(1L, type);
                // (6, 4) is the last pixel of the 7 by 5 image; its neighbour (5, 4) must still
                // read 0, which shows that a new image starts zeroed and that the write does not
                // spill over.
                image.SetPixel(6, 4, pixel);
                Assert.Equal(pixel.ToInt64(), image.GetPixel(6, 4).ToInt64());
                Assert.Equal(0, image.GetPixelScanner().GetPixelI32(5, 4));
                // The clone compares equal through ==, so the operator compares pixels; one
                // changed pixel at (0, 0) then makes them differ.
                var clone = (CFviImage)image.Clone();
                Assert.True(clone == image, type.ToString());
                clone.SetPixel(0, 0, pixel);
                Assert.False(clone == image);
            }
        }

        // An image survives binary serialization with its pixels; XML keeps its size.
        [Fact]
        public void ImageSerializesWithPixels()
        {
            var image = new CFviImage(4, 3, ImageType.US16, 2);
            // Arguments are channel, x, y and value, so 40000 goes to channel 1 at (3, 2); it lies
            // above the signed 16-bit range, which exercises the unsigned type.
            image.SetPixelI32(1, 3, 2, 40000);
            var f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var ms = new MemoryStream();
            f.Serialize(ms, image);
            ms.Position = 0;
            // BinaryFormatter restores both size and pixels, so the copy equals the source.
            var back = (CFviImage)f.Deserialize(ms);
            Assert.Equal(image.ImageSize, back.ImageSize);
            Assert.Equal(40000, back.GetPixelI32(1, 3, 2));
            Assert.True(back == image);
            var xs = new System.Xml.Serialization.XmlSerializer(typeof(CFviImage));
            var sw = new StringWriter();
            xs.Serialize(sw, image);
            // XML serialization is checked for size only.
            var fromXml = (CFviImage)xs.Deserialize(new StringReader(sw.ToString()));
            Assert.Equal(image.ImageSize, fromXml.ImageSize);
        }

        /// <summary>
        /// Fills each channel with values derived from x, y and the channel, so every pixel is
        /// known. For UC8, an 8 by 6 image reaches at most 7 * 30 + 5 * 7 = 245, inside a byte.
        /// US16 uses x * 9000 + y, up to 63005 at x = 7, which needs the full 16 bits. RGB24 sets
        /// red x * 30, green y * 40 and blue (x + y) * 10.
        /// </summary>
        static CFviImage Filled(int w, int h, ImageType type, int ch)
        {
            var image = new CFviImage(w, h, type, ch);
            for (int c = 0; c < ch; c++)
            {
                var s = image.GetPixelScanner(c);
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        if (type == ImageType.RGB24) s.SetPixelRGB(x, y, Color.FromArgb(x * 30, y * 40, (x + y) * 10));
                        else s.SetPixelI32(x, y, type == ImageType.US16 ? x * 9000 + y : x * 30 + y * 7 + c);
                    }
            }
            return image;
        }

        /// <summary>
        /// Returns the largest absolute difference over every channel and pixel of a. It compares
        /// red, green and blue separately for RGB24 and D64 values otherwise. Only a's size is
        /// walked, so b must be at least as large.
        /// </summary>
        static double MaxDiff(CFviImage a, CFviImage b)
        {
            double d = 0;
            for (int c = 0; c < a.Channel; c++)
                for (int y = 0; y < a.VertSize; y++)
                    for (int x = 0; x < a.HorzSize; x++)
                    {
                        if (a.ImageType == ImageType.RGB24)
                        {
                            Color p = a.GetPixelRGB(c, x, y), q = b.GetPixelRGB(c, x, y);
                            d = System.Math.Max(d, System.Math.Max(System.Math.Abs(p.R - q.R), System.Math.Max(System.Math.Abs(p.G - q.G), System.Math.Abs(p.B - q.B))));
                        }
                        else d = System.Math.Max(d, System.Math.Abs(a.GetPixelD64(c, x, y) - b.GetPixelD64(c, x, y)));
                    }
            return d;
        }

        // Gray 8-bit and RGB images go through every format and back (JPEG close), and
        // CheckInfo reads what Load gives; 16-bit goes through PNG and RAW.
        [Fact]
        public void ImagesRoundTripThroughEachFormat()
        {
            // BMP, TIFF and JPEG are tried with gray and RGB images only; PNG and RAW also take
            // US16.
            var cases = new[] { ImageType.UC8, ImageType.RGB24 };
            foreach (string ext in new[] { ".bmp", ".png", ".tif", ".jpg", ".raw" })
                foreach (ImageType type in ext == ".raw" || ext == ".png" ? new[] { ImageType.UC8, ImageType.RGB24, ImageType.US16 } : cases)
                {
                    string path = TempFile(ext);
                    try
                    {
                        CFviImage src = Filled(8, 6, type, 1);
                        FVIL.File.Function.SaveImageFile(path, src);
                        // CheckImageFileInfo reads the size from the file without loading pixels,
                        // and it must agree with what LoadImageFile produces.
                        ImageSize info = FVIL.File.Function.CheckImageFileInfo(path, FVIL.PixelMode.Auto);
                        var back = new CFviImage();
                        FVIL.File.Function.LoadImageFile(path, back, FVIL.PixelMode.Auto);
                        Assert.Equal(src.ImageSize, back.ImageSize);
                        Assert.Equal(back.ImageSize, info);
                        // JPEG is lossy, so its pixels may differ by up to 40; every other format
                        // must be exact.
                        Assert.True(MaxDiff(src, back) <= (ext == ".jpg" ? 40 : 0), ext + " " + type);
                    }
                    finally
                    {
                        System.IO.File.Delete(path);
                    }
                }
        }

        // UCHAR loads a colour file as three 8-bit channels.
        [Fact]
        public void UcharModeSplitsColourIntoChannels()
        {
            string path = TempFile(".png");
            try
            {
                // The RGB24 source has red x * 30 and green y * 40, as set in Filled.
                FVIL.File.Function.SaveImageFile(path, Filled(3, 2, ImageType.RGB24, 1));
                var image = new CFviImage();
                FVIL.File.Function.LoadImageFile(path, image, FVIL.PixelMode.UCHAR);
                Assert.Equal(new ImageSize(3, 2, ImageType.UC8, 3), image.ImageSize);
                // Channel 0 holds red, so (2, 1) reads 2 * 30 = 60; channel 1 holds green, so (1,
                // 1) reads 1 * 40 = 40.
                Assert.Equal(60, image.GetPixelI32(0, 2, 1));
                Assert.Equal(40, image.GetPixelI32(1, 1, 1));
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        // The BMP top-down option reverses the lines; RAW keeps any type.
        [Fact]
        public void BmpTopDownScanReversesLines()
        {
            string path = TempFile(".bmp");
            try
            {
                var top = new CFviImageFileBmp { TopDownScan = true };
                // Filled gives (x, y) the value x * 30 + y * 7, so column 0 holds 0, 7 and 14 down
                // the three rows.
                top.Save(path, Filled(4, 3, ImageType.UC8, 1));
                var image = new CFviImage();
                new CFviImageFileBmp().Load(path, image);
                // A loader with default options reads the rows back in reverse, so (0, 0) holds
                // the source's last row: 2 * 7 = 14 rather than 0.
                Assert.Equal(2 * 7, image.GetPixelI32(0, 0, 0));
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        // Invalid options, unsupported types, missing and unreadable files throw their codes.
        [Fact]
        public void FileErrorsThrowTheirCodes()
        {
            // Range checks run in the property setters, so the object initialiser itself throws
            // INVALID_PARAMETER.
            Assert.Equal(FVIL.ErrorCode.INVALID_PARAMETER, Assert.Throws<CFviException>(() => new CFviImageFileJpg { Quality = 101 }).ErrorCode);
            Assert.Equal(FVIL.ErrorCode.INVALID_PARAMETER, Assert.Throws<CFviException>(() => new CFviImageFilePng { CompressionLevel = 10 }).ErrorCode);
            Assert.Equal(FVIL.ErrorCode.INVALID_PARAMETER, Assert.Throws<CFviException>(() => new CFviImageFileTiff { CompressionMode = (TiffCompressionMode)9 }).ErrorCode);
            string path = TempFile(".bmp");
            try
            {
                var image = new CFviImage();
                // BMP cannot hold US16, so saving throws INVALID_IMAGETYPE.
                Assert.Equal(FVIL.ErrorCode.INVALID_IMAGETYPE, Assert.Throws<CFviException>(() => FVIL.File.Function.SaveImageFile(path, Filled(2, 2, ImageType.US16, 1))).ErrorCode);
                // With no image file at the path the load reports FAILED_TO_OPEN, while a file
                // that exists but is not an image reports FAILED_TO_READ below.
                Assert.Equal(FVIL.ErrorCode.FAILED_TO_OPEN, Assert.Throws<CFviException>(() => FVIL.File.Function.LoadImageFile(path, image, FVIL.PixelMode.UCHAR)).ErrorCode);
                System.IO.File.WriteAllText(path, "not an image");
                Assert.Equal(FVIL.ErrorCode.FAILED_TO_READ, Assert.Throws<CFviException>(() => new CFviImageFileBmp().Load(path, image)).ErrorCode);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        // An image converts to a Bitmap and back with its pixels.
        [Fact]
        public void ImageConvertsToAndFromBitmap()
        {
            foreach (ImageType type in new[] { ImageType.UC8, ImageType.RGB24 })
            {
                CFviImage src = Filled(5, 4, type, 1);
                // The explicit conversions map UC8 to an 8-bit indexed bitmap and RGB24 to 24-bit
                // RGB, and converting back must give the same pixels exactly.
                using (Bitmap bmp = (Bitmap)src)
                {
                    Assert.Equal(type == ImageType.UC8 ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb, bmp.PixelFormat);
                    CFviImage back = (CFviImage)bmp;
                    Assert.Equal(src.ImageSize, back.ImageSize);
                    Assert.Equal(0, MaxDiff(src, back));
                }
            }
        }

        // A pattern's mask takes and gives bits per pixel; a .pat file loads as a pattern.
        [Fact]
        public void PatternMaskBitsAndPatFiles()
        {
            var pattern = new CFviPattern(new ImageSize(3, 2, ImageType.UC8, 1));
            var src = new CFviImage(3, 2, ImageType.UC8, 1);
            // A nonzero pixel (9) at channel 0, (2, 1) sets the Essential bit for that pixel.
            src.SetPixelI32(0, 2, 1, 9);
            pattern.MaskCopyFrom(src, FVIL.Data.Pattern.MaskBit.Essential);
            var dst = new CFviImage();
            // MaskCopyTo writes 255 where the chosen bit is set and 0 where it is not; only
            // Essential was set, so the Mask bit reads 0.
            pattern.MaskCopyTo(dst, FVIL.Data.Pattern.MaskBit.Essential);
            Assert.Equal(255, dst.GetPixelI32(0, 2, 1));
            pattern.MaskCopyTo(dst, FVIL.Data.Pattern.MaskBit.Mask);
            Assert.Equal(0, dst.GetPixelI32(0, 2, 1));
            // A source whose size differs from the pattern's 3 by 2 is refused.
            Assert.Throws<CFviException>(() => pattern.MaskCopyFrom(new CFviImage(4, 2, ImageType.UC8, 1), FVIL.Data.Pattern.MaskBit.Mask));
            string path = TempFile(".pat");
            try
            {
                FVIL.File.Function.SaveImageFile(path, Filled(3, 2, ImageType.UC8, 1));
                // Saving with the .pat extension writes a pattern, and the one-argument
                // LoadImageFile returns it as a CFviPattern.
                Assert.IsType<CFviPattern>(FVIL.File.Function.LoadImageFile(path));
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        // Copy through a rectangle (St to Ed included) takes the pixels inside it, placed at
        // (0,0) or kept at their image coordinates.
        [Fact]
        public void CopyThroughRectangleTakesThePixelsInside()
        {
            var src = new CFviImage(6, 5, ImageType.UC8, 1);
            for (int y = 0; y < 5; y++) for (int x = 0; x < 6; x++) src.SetPixelI32(0, x, y, 10 * y + x);
            var part = new CFviImage();
            // The rectangle from (1, 2) to (3, 3) includes both ends, so it spans x 1 to 3 and y 2
            // to 3: 3 by 2 pixels. With NotNeeded the part starts at (0, 0), so part (0, 0) is
            // source (1, 2) = 21 and part (2, 1) is source (3, 3) = 33.
            part.Copy(src, new CFviRectangle(1, 2, 3, 3), OriginMode.NotNeeded);
            Assert.Equal(new ImageSize(3, 2, ImageType.UC8, 1), part.ImageSize);
            Assert.Equal(21, part.GetPixelI32(0, 0, 0));
            Assert.Equal(33, part.GetPixelI32(0, 2, 1));
            var kept = new CFviImage();
            // With OriginMode.Image the result keeps the full 6 by 5 size and the pixels stay at
            // their own coordinates; (4, 3) and (1, 1) lie outside the rectangle and read 0.
            kept.Copy(src, new CFviRectangle(1, 2, 3, 3), OriginMode.Image);
            Assert.Equal(new ImageSize(6, 5, ImageType.UC8, 1), kept.ImageSize);
            Assert.Equal(21, kept.GetPixelI32(0, 1, 2));
            Assert.Equal(33, kept.GetPixelI32(0, 3, 3));
            Assert.Equal(0, kept.GetPixelI32(0, 4, 3));
            Assert.Equal(0, kept.GetPixelI32(0, 1, 1));
        }

        // DPNT_T_ARRAY sorts by x either way and survives XML and binary serialization.
        [Fact]
        public void RectangleTextRoundTripsUnderACommaDecimalCulture()
        {
            // CurrentCulture is restored in the finally so later tests on this thread are not
            // affected.
            var saved = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // German culture uses a comma as the decimal separator, so this checks that the
                // converter still writes and parses the same text.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(CFviRectangle));
                string text = converter.ConvertToString(new CFviRectangle(1.5, 2.5, 10, 20, 30, 5.75, 11.25));
                // The seven numbers come out with periods for decimals and a comma and space
                // between them.
                Assert.Equal("1.5, 2.5, 10, 20, 30, 5.75, 11.25", text);
                var back = (CFviRectangle)converter.ConvertFromString(text);
                Assert.Equal(2.5, back.St.Y, 6);
                Assert.Equal(5.75, back.Center.X, 6);
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = saved; }
        }

        [Fact]
        public void PointArraySortsAndSerializes()
        {
            var points = new FVIL.DPNT_T_ARRAY(new[] { new braderio.DPNT_T { x = 3, y = 0 }, new braderio.DPNT_T { x = -1, y = 5 }, new braderio.DPNT_T { x = 2, y = 1 } });
            // Sort takes a field name and a direction: true gives ascending x, and false gives
            // descending x.
            Assert.Equal(new[] { -1.0, 2, 3 }, System.Linq.Enumerable.Select(points.Sort("x", true).ToArray(), p => p.x));
            Assert.Equal(new[] { 3.0, 2, -1 }, System.Linq.Enumerable.Select(points.Sort("x", false).ToArray(), p => p.x));
            var xs = new System.Xml.Serialization.XmlSerializer(typeof(FVIL.DPNT_T_ARRAY));
            var sw = new StringWriter();
            xs.Serialize(sw, points);
            var fromXml = (FVIL.DPNT_T_ARRAY)xs.Deserialize(new StringReader(sw.ToString()));
            // == compares the arrays point by point, so both the XML copy and the binary copy must
            // equal the source.
            Assert.True(fromXml == points);
            var f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var ms = new MemoryStream();
            f.Serialize(ms, points);
            ms.Position = 0;
            Assert.True((FVIL.DPNT_T_ARRAY)f.Deserialize(ms) == points);
        }
    }
}
