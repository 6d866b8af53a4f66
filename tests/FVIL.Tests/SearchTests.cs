/*
 * Builds synthetic 8-bit scenes and then checks the readers, pattern searches, painting, point
 * fitting and image conversion against positions worked out from how each scene was made. Image
 * fills an image from a function of (x, y), clamping each value to 0..255. Code pastes a
 * ZXing-drawn symbol onto white, and Tex gives a repeatable smooth texture for each seed. Scene
 * and Outline place a known texture or edge outline, turned and scaled around a given point. Most
 * tests also confirm that a blank or flat input gives an empty result and that bad input throws a
 * CFviException with a specific ErrorCode.
 */
using System;
using System.Collections.Generic;
using braderio;
using FVIL.Data;
using Xunit;

namespace FVIL.Tests
{
    using Math = System.Math;

    public class SearchTests
    {
        /// <summary>
        /// Values from f are clamped to 0..255 before being stored, so callers may return any
        /// double, such as texture values that go past the byte range.
        /// </summary>
        static CFviImage Image(int w, int h, Func<int, int, double> f)
        {
            var im = new CFviImage(w, h, ImageType.UC8, 1);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    im.SetPixelD64(0, x, y, Math.Max(0, Math.Min(255, f(x, y))));
            return im;
        }

        // A code drawn by ZXing's writer on a white image at (ox, oy).
        static CFviImage Code(ZXing.BarcodeFormat format, string text, int w, int h, int W, int H, int ox, int oy)
        {
            // Margin 4 adds a quiet zone inside the requested width and height, and it is part of
            // the pasted block.
            var pd = new ZXing.BarcodeWriterPixelData { Format = format, Options = new ZXing.Common.EncodingOptions { Width = w, Height = h, Margin = 4 } }.Write(text);
            // The pixel data has 4 bytes per pixel, so the index is multiplied by 4 and only the
            // first byte is read as the grey level. Points outside the pasted block are 255.
            return Image(W, H, (x, y) => x >= ox && y >= oy && x < ox + pd.Width && y < oy + pd.Height ? pd.Pixels[((y - oy) * pd.Width + x - ox) * 4] : 255);
        }

        // Smooth texture: a sum of sine waves.
        static double Tex(double x, double y, int seed)
        {
            // A fresh Random with the same seed gives the same 12 frequencies and phases on every
            // call, so Tex(x, y, seed) is a fixed function of position. That lets the tests cut a
            // pattern from one place and paste the same texture elsewhere.
            var r = new Random(seed);
            double v = 0;
            for (int k = 0; k < 12; k++) v += Math.Sin(r.NextDouble() * 0.3 * x + r.NextDouble() * 0.3 * y + r.NextDouble() * 6);
            // Twelve unit sines sum to between -12 and 12, so raw values run from -232 to 488;
            // Image clamps them to 0..255.
            return 128 + 30 * v;
        }

        // Scene with the texture of seed 1 around (cx, cy), turned by deg and scaled by s; seed 2 elsewhere.
        static CFviImage Scene(double cx, double cy, double deg, double s, double px, double py, double radius)
        {
            // Degrees are turned into radians for Math.Cos and Math.Sin.
            double q = deg * Math.PI / 180;
            return Image(200, 160, (x, y) =>
            {
                double dx = x - cx, dy = y - cy;
                // Points farther than radius from (cx, cy) use seed 2, so seed 1 appears only
                // inside the disc.
                if (dx * dx + dy * dy > radius * radius) return Tex(x, y, 2);
                // This is the inverse transform: the scene offset is rotated by -deg and divided
                // by s. As a result the seed 1 texture appears turned by +deg and enlarged by s
                // around (cx, cy).
                double u = (Math.Cos(q) * dx + Math.Sin(q) * dy) / s, v = (-Math.Sin(q) * dx + Math.Cos(q) * dy) / s;
                // (px, py) is the texture point that lands on (cx, cy), so pattern coordinates
                // plus (px, py) pick out the same texture the pattern was cut from.
                return Tex(px + u, py + v, 1);
            });
        }

        /// <summary>
        /// The Code 128 symbol is 240 pixels wide and pasted at x 30, so its bars lie between about
        /// x 30 and 270. The end ranges leave room for the margin and quiet zone.
        /// </summary>
        [Fact]
        public void BarcodeReadsCode128AndEan13WithTypeAndEnds()
        {
            var bc = new FVIL.Barcode.CFviBarcode();
            bc.SrcImages[0] = Code(ZXing.BarcodeFormat.CODE_128, "FV-12345", 240, 60, 320, 120, 30, 30);
            bc.Execute();
            Assert.Equal(1, bc.Result.Count);
            var d = bc.Result[0];
            Assert.Equal(FVIL.Barcode.BarcodeType.CODE128, d.Type);
            Assert.Equal("FV-12345", d.Text);
            Assert.InRange(d.StartPos.X, 30, 70);
            Assert.InRange(d.StopPos.X, 230, 270);
            Assert.InRange(d.StartPos.Y, 30, 90);

            // The writer is given 12 digits and adds the check digit, so the reader is expected to
            // return 13 digits.
            bc.SrcImages[0] = Code(ZXing.BarcodeFormat.EAN_13, "490123456789", 240, 80, 320, 120, 30, 20);
            bc.Execute();
            Assert.Equal(FVIL.Barcode.BarcodeType.EAN13, bc.Result[0].Type);
            Assert.Equal("4901234567894", bc.Result[0].Text);
        }

        /// <summary>
        /// Restricting Types to EAN13 hides a readable Code 128 symbol. A uniform image of 200 then
        /// gives an empty result without throwing.
        /// </summary>
        [Fact]
        public void BarcodeTypesLimitTheReaderAndBlankGivesNothing()
        {
            var bc = new FVIL.Barcode.CFviBarcode();
            bc.Types = FVIL.Barcode.BarcodeType.EAN13;
            bc.SrcImages[0] = Code(ZXing.BarcodeFormat.CODE_128, "FV-12345", 240, 60, 320, 120, 30, 30);
            bc.Execute();
            Assert.Equal(0, bc.Result.Count);
            bc.SrcImages[0] = Image(100, 100, (x, y) => 200);
            bc.Execute();
            Assert.Equal(0, bc.Result.Count);
        }

        [Fact]
        public void Gs2FindsThePastedPatternBestFirst()
        {
            // The pattern is the seed 1 texture starting at texture point (60, 50).
            var pattern = Image(40, 32, (x, y) => Tex(x + 60, y + 50, 1));
            var gp = new FVIL.GS2.CFviGS2Pattern();
            gp.Alloc(pattern);
            var gs2 = new FVIL.GS2.CFviGS2();
            gs2.Pattern = gp;
            gs2.Open();
            gs2.Param.Count = 3;
            // Inside x 110..149, y 70..101 the scene samples Tex(x - 50, y - 20), so x 110 maps to
            // 60 and y 70 maps to 50. The pattern therefore sits with its top-left at (110, 70) in
            // a seed 2 surround.
            gs2.SrcImages[0] = Image(200, 160, (x, y) => x >= 110 && x < 150 && y >= 70 && y < 102 ? Tex(x - 50, y - 20, 1) : Tex(x, y, 2));
            gs2.Execute();
            Assert.True(gs2.Result.Count >= 1);
            // 11000 and 7000 are the pasted top-left (110, 70) times 100.
            Assert.Equal(11000, gs2.Result[0].x);
            Assert.Equal(7000, gs2.Result[0].y);
            // The best score must exceed 9900, and every later result must score no higher than
            // the first.
            Assert.True(gs2.Result[0].score > 9900);
            for (int i = 1; i < gs2.Result.Count; i++) Assert.True(gs2.Result[i].score <= gs2.Result[0].score);

            // A flat image of 90 has no texture to match, so the same opened searcher returns no
            // results rather than throwing.
            gs2.SrcImages[0] = Image(200, 160, (x, y) => 90);
            gs2.Execute();
            Assert.Equal(0, gs2.Result.Count);
        }

        [Fact]
        public void Gs2ErrorPaths()
        {
            var gp = new FVIL.GS2.CFviGS2Pattern();
            // A 3 × 3 image is refused as a GS2 pattern with INVALID_IMAGESIZE.
            var e = Assert.Throws<CFviException>(() => gp.Alloc(Image(3, 3, (x, y) => x * 50)));
            Assert.Equal(ErrorCode.INVALID_IMAGESIZE, e.ErrorCode);
            var gs2 = new FVIL.GS2.CFviGS2();
            gs2.SrcImages[0] = Image(50, 50, (x, y) => x);
            // Execute before Open fails with NOT_OPENED.
            e = Assert.Throws<CFviException>(() => gs2.Execute());
            Assert.Equal(ErrorCode.NOT_OPENED, e.ErrorCode);
            gs2.SrcImages[0] = new CFviImage(50, 50, ImageType.RGB24, 1);
            // The searcher is still not opened here, yet an RGB24 source reports
            // INVALID_SRC_IMAGETYPE, so the source type is checked before the opened state.
            e = Assert.Throws<CFviException>(() => gs2.Execute());
            Assert.Equal(ErrorCode.INVALID_SRC_IMAGETYPE, e.ErrorCode);
        }

        [Fact]
        public void CodeReaderRefusesABinaryImage()
        {
            // A binary source is refused with INVALID_SRC_IMAGETYPE before any reading is
            // attempted.
            var qr = new FVIL.QR.CFviQR();
            qr.SrcImages[0] = new CFviImage(50, 50, ImageType.BIN, 1);
            var e = Assert.Throws<CFviException>(() => qr.Execute());
            Assert.Equal(ErrorCode.INVALID_SRC_IMAGETYPE, e.ErrorCode);
        }

        [Fact]
        public void QrAndDataMatrixTextsThroughHandleAndIndex()
        {
            var qr = new FVIL.QR.CFviQR();
            // A 120-pixel symbol pasted at (40, 40) in a 200 × 200 image has its centre at (100,
            // 100).
            qr.SrcImages[0] = Code(ZXing.BarcodeFormat.QR_CODE, "Hello QR 123", 120, 120, 200, 200, 40, 40);
            qr.Execute();
            Assert.Equal(1, qr.Result.Count);
            // Each result is a pair of a native handle and an index. The text is fetched through
            // the api call on that pair, and 0 means success.
            ValuePair<FHANDLE, int> pr = qr.Result[0];
            string text;
            Assert.Equal(0, api.fnFIE_code_result_text(pr.Value1, pr.Value2, out text));
            Assert.Equal("Hello QR 123", text);
            var data = new FVIL.QR.CFviQRData();
            // CopyFrom fills the managed data object from the same handle and index pair.
            // Precision 0 compares the centre rounded to whole pixels.
            data.CopyFrom(pr);
            Assert.Equal(100, data.Center.X, 0);
            Assert.Equal(100, data.Center.Y, 0);

            var dm = new FVIL.DM.CFviDM();
            dm.SrcImages[0] = Code(ZXing.BarcodeFormat.DATA_MATRIX, "DM-TEXT-42", 100, 100, 200, 200, 50, 50);
            dm.Execute();
            Assert.Equal(1, dm.Result.Count);
            pr = dm.Result[0];
            api.fnFIE_code_result_text(pr.Value1, pr.Value2, out text);
            Assert.Equal("DM-TEXT-42", text);
        }

        [Fact]
        public void DataMatrixLightOnDarkIsReadWithItsColorType()
        {
            var dark = Code(ZXing.BarcodeFormat.DATA_MATRIX, "DM-TEXT-42", 100, 100, 200, 200, 50, 50);
            // Inverting the dark-on-light symbol gives light modules on a dark field.
            var light = Image(200, 200, (x, y) => 255 - dark.GetPixelD64(0, x, y));
            var dm = new FVIL.DM.CFviDM();
            dm.SrcImages[0] = light;
            // With the default colour type the inverted symbol is not found. Once ColorType is set
            // to light on dark, the same image gives one result.
            dm.Execute();
            Assert.Equal(0, dm.Result.Count);
            dm.Param.ColorType = f_dm_color_type.F_DM_LIGHT_ON_DARK;
            dm.Execute();
            Assert.Equal(1, dm.Result.Count);
        }

        [Fact]
        public void GSearchFindsThePatternAndNeedsOne()
        {
            var g = new FVIL.GSearch.CFviGSearch();
            // In x 30..69, y 90..121 the scene samples Tex(x + 30, y - 40), so (30, 90) maps to
            // texture point (60, 50), the pattern's top-left.
            g.SrcImages[0] = Image(200, 160, (x, y) => x >= 30 && x < 70 && y >= 90 && y < 122 ? Tex(x + 30, y - 40, 1) : Tex(x, y, 2));
            // Execute without a pattern fails with INVALID_PATTERN_DATA.
            var e = Assert.Throws<CFviException>(() => g.Execute());
            Assert.Equal(FVIL.GSearch.ErrorCode.INVALID_PATTERN_DATA, e.ErrorCode);
            g.Pattern = Image(40, 32, (x, y) => Tex(x + 60, y + 50, 1));
            g.Execute();
            Assert.Equal(1, g.Result.Count);
            // Precision 1 allows the reported top-left to differ from (30, 90) by less than a
            // twentieth of a pixel after rounding.
            Assert.Equal(30, g.Result[0].Position.X, 1);
            Assert.Equal(90, g.Result[0].Position.Y, 1);
        }

        static CFviPattern Pattern()
        {
            // The pattern is 48 × 40, cut from the seed 1 texture at (60, 50), so its centre is at
            // (23.5, 19.5).
            var pat = new CFviPattern();
            pat.SetSize(48, 40, ImageType.UC8, 1);
            for (int y = 0; y < 40; y++)
                for (int x = 0; x < 48; x++)
                    pat.SetPixelD64(0, x, y, Tex(x + 60, y + 50, 1));
            return pat;
        }

        [Fact]
        public void FpmFindsTheTurnedAndScaledPattern()
        {
            // pattern centre (23.5, 19.5) placed at (120, 85), turned by 20 degrees and scaled by 1.1
            var scene = Scene(120, 85, 20, 1.1, 60 + 23.5, 50 + 19.5, 40);
            // The Sobel and correlation-edge variants run through the same base type with the same
            // parameters and must give the same answer.
            foreach (FVIL.FPM.CFviFPM fpm in new FVIL.FPM.CFviFPM[] { new FVIL.FPM.CFviFPMSobel(), new FVIL.FPM.CFviFPMCorrelationEdge() })
            {
                fpm.Param.AngleMin = new CFviAngle(-30);
                fpm.Param.AngleMax = new CFviAngle(30);
                // ScaleMin and ScaleMax are given as percentages, 90 and 120, while the result's
                // Scale is a ratio, 1.1 here.
                fpm.Param.ScaleMin = 90;
                fpm.Param.ScaleMax = 120;
                // Each variant gets its own pattern object before its source image is set and
                // Execute is called.
                fpm.OpenPattern(Pattern());
                fpm.SrcImages[0] = scene;
                fpm.Execute();
                Assert.Equal(1, fpm.Result.Count);
                var d = fpm.Result[0];
                Assert.Equal(120, d.Position.X, 0);
                Assert.Equal(85, d.Position.Y, 0);
                Assert.InRange(d.Angle.Degree, 19, 21);
                Assert.InRange(d.Scale, 1.08, 1.12);
                Assert.True(d.Score >= 90);
            }
        }

        [Fact]
        public void FpmBlankImageGivesNothingAndUnopenedPatternThrows()
        {
            var fpm = new FVIL.FPM.CFviFPMSobel();
            fpm.SrcImages[0] = Image(100, 80, (x, y) => 90);
            // Execute before OpenPattern fails with the pattern's INVALID_REGIST_RECT code, not an
            // FPM code.
            var e = Assert.Throws<CFviException>(() => fpm.Execute());
            Assert.Equal(FVIL.Data.Pattern.ErrorCode.INVALID_REGIST_RECT, e.ErrorCode);
            fpm.OpenPattern(Pattern());
            fpm.Execute();
            // Once a pattern is open, a flat image of 90 gives no results.
            Assert.Equal(0, fpm.Result.Count);
            var tiny = new CFviPattern();
            tiny.SetSize(5, 5, ImageType.UC8, 1);
            // A 5 × 5 pattern is refused when opened.
            Assert.Throws<CFviException>(() => fpm.OpenPattern(tiny));
        }

        static double Px(CFviImage im, int x, int y) { return im.GetPixelD64(0, x, y); }

        [Fact]
        public void PaintFiguresCoverTheirPixels()
        {
            var im = new CFviImage(40, 40, ImageType.UC8, 1);
            var circle = new FVIL.Paint.CFviPaintCircle { Figure = new CFviCircle(20, 20, 5), Densities = new double[] { 200 } };
            circle.FillMode = FVIL.Paint.FillMode.FillIn;
            // With FillIn and radius 5, (25, 20) is exactly 5 from the centre and painted, while
            // (26, 20) is 6 away and untouched.
            circle.Draw(im);
            Assert.Equal(200, Px(im, 20, 20));
            Assert.Equal(200, Px(im, 25, 20));
            Assert.Equal(0, Px(im, 26, 20));

            im = new CFviImage(40, 40, ImageType.UC8, 1);
            // Line mode paints only the outline, so the centre stays 0 and the rim point at (25,
            // 20) gets the density.
            circle.FillMode = FVIL.Paint.FillMode.Line;
            circle.Draw(im);
            Assert.Equal(0, Px(im, 20, 20));
            Assert.Equal(200, Px(im, 25, 20));

            im = new CFviImage(40, 40, ImageType.UC8, 1);
            var rect = new FVIL.Paint.CFviPaintRectangle { Figure = new CFviRectangle(5, 5, 14, 9), Densities = new double[] { 9 } };
            rect.FillMode = FVIL.Paint.FillMode.FillOut;
            // FillOut paints outside the figure. (10, 7) is inside and stays 0, while (15, 7) lies
            // just right of x 14 and gets 9.
            rect.Draw(im);
            Assert.Equal(0, Px(im, 10, 7));
            Assert.Equal(9, Px(im, 15, 7));

            im = new CFviImage(40, 40, ImageType.UC8, 1);
            new FVIL.Paint.CFviPaintLineSegment { Figure = new CFviLineSegment(2, 3, 12, 3), Densities = new double[] { 7 } }.Draw(im);
            new FVIL.Paint.CFviPaintPoint { Figure = new CFviPoint(30, 30), Densities = new double[] { 5 } }.Draw(im);
            // The line is 1·x + 0·y − 35 = 0, the column x = 35, so (35, 17) is painted and (34,
            // 17) is not.
            new FVIL.Paint.CFviPaintLine { Figure = new CFviLine(1, 0, -35), Densities = new double[] { 3 } }.Draw(im);
            Assert.Equal(7, Px(im, 7, 3));
            Assert.Equal(0, Px(im, 7, 4));
            Assert.Equal(5, Px(im, 30, 30));
            Assert.Equal(3, Px(im, 35, 17));
            Assert.Equal(0, Px(im, 34, 17));

            im = new CFviImage(40, 40, ImageType.UC8, 1);
            var poly = new FVIL.Paint.CFviPaintPolyline { Densities = new double[] { 1 } };
            // The polyline's point list is sized first and then filled by index. Close joins the
            // last point back to the first, forming a triangle.
            poly.Figure.Resize(3);
            poly.Figure[0] = new CFviPoint(5, 5);
            poly.Figure[1] = new CFviPoint(30, 5);
            poly.Figure[2] = new CFviPoint(5, 30);
            poly.Figure.Close = true;
            poly.FillMode = FVIL.Paint.FillMode.FillIn;
            poly.Draw(im);
            Assert.Equal(1, Px(im, 10, 10));
            // (10, 10) is inside the triangle. (25, 25) has x + y = 50, past the hypotenuse at x +
            // y = 35, so it stays 0.
            Assert.Equal(0, Px(im, 25, 25));

            // Painting into a binary image fails with INVALID_IMAGETYPE.
            var e = Assert.Throws<CFviException>(() => circle.Draw(new CFviImage(10, 10, ImageType.BIN, 1)));
            Assert.Equal(ErrorCode.INVALID_IMAGETYPE, e.ErrorCode);
        }

        // Edge points along an irregular outline, turned by deg, scaled by s and moved to (cx, cy).
        static FVIL.Edge.CFviEdgeResultD64 Outline(double cx, double cy, double deg, double s)
        {
            // These are six corners of a notched outline, centred near the origin, so rotation and
            // scaling act about (cx, cy).
            double[,] v = { { -20, -15 }, { 18, -15 }, { 18, -2 }, { 4, 6 }, { 10, 16 }, { -20, 16 } };
            double q = deg * Math.PI / 180;
            var pts = new List<F_DEDGE>();
            for (int i = 0; i < 6; i++)
            {
                double x0 = v[i, 0], y0 = v[i, 1], x1 = v[(i + 1) % 6, 0], y1 = v[(i + 1) % 6, 1];
                // Each side gets ceil(length) samples, about one per pixel. For example, (18, -2)
                // to (4, 6) has length √260 ≈ 16.1, giving 17 samples.
                int n = (int)Math.Ceiling(Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0)));
                // k stops before n, so each corner is emitted once, as the start of its side. The
                // six sides give 38 + 13 + 17 + 12 + 30 + 31 = 141 points.
                for (int k = 0; k < n; k++)
                {
                    double x = (x0 + (x1 - x0) * k / n) * s, y = (y0 + (y1 - y0) * k / n) * s;
                    // Each sample is scaled by s, turned by q and then moved to (cx, cy).
                    pts.Add(F_DEDGE.init(cx + Math.Cos(q) * x - Math.Sin(q) * y, cy + Math.Sin(q) * x + Math.Cos(q) * y, 0, 100));
                }
            }
            var r = new FVIL.Edge.CFviEdgeResultD64();
            // The result is resized to the point count before its native buffer is written through
            // Address.
            r.Resize(pts.Count);
            F_DEDGE_PTR a = r.Address;
            for (int i = 0; i < pts.Count; i++) a[i] = pts[i];
            return r;
        }

        [Fact]
        public void Fpm2FindsTheTurnedAndScaledTemplate()
        {
            // The template is the unturned outline at (30, 30), with (30, 30) as its reference
            // point, inside a 60 × 60 image.
            var templ = new FVIL.FPM2.CFviFPM2Template(Outline(30, 30, 0, 1), FVIL.FPM2.MatchMode.Direction, new CFviPoint(30, 30), new CFviImage(60, 60, ImageType.UC8, 1));
            var m = new FVIL.FPM2.CFviFPM2Matching();
            m.Template = templ;
            m.Param.AngleMin = new CFviAngle(-30);
            m.Param.AngleMax = new CFviAngle(30);
            m.Param.ScaleMin = 90;
            m.Param.ScaleMax = 120;
            // The target is the same outline at (120, 85), turned by 20 degrees and scaled by 1.1,
            // in a 200 × 160 feature space. The ranges allow a little more slack than the FPM
            // test.
            m.Target = new FVIL.FPM2.CFviFPM2Feature(Outline(120, 85, 20, 1.1), FVIL.FPM2.MatchMode.Direction, 200, 160);
            m.Execute();
            Assert.Equal(1, m.ResultSize);
            var d = m[0];
            Assert.Equal(120, d.Position.X, 0);
            Assert.Equal(85, d.Position.Y, 0);
            Assert.InRange(d.Angle.Degree, 18.5, 21.5);
            Assert.InRange(d.Scale, 1.07, 1.13);

            // A target built from an empty edge result makes Execute throw.
            m.Target = new FVIL.FPM2.CFviFPM2Feature(new FVIL.Edge.CFviEdgeResultD64(), FVIL.FPM2.MatchMode.Direction, 200, 160);
            Assert.Throws<CFviException>(() => m.Execute());
        }

        [Fact]
        public void Fpm2CompressedMatchingRelativeEdgesAndEdgelessMask()
        {
            var templ = new FVIL.FPM2.CFviFPM2Template(Outline(30, 30, 0, 1), FVIL.FPM2.MatchMode.Direction, new CFviPoint(30, 30), new CFviImage(60, 60, ImageType.UC8, 1));
            var m = new FVIL.FPM2.CFviFPM2Matching();
            m.Template = templ;
            // Compression level 1 still finds the unturned, unscaled target within one pixel of
            // (120, 85).
            m.Param.CompressionLevel = 1;
            m.Target = new FVIL.FPM2.CFviFPM2Feature(Outline(120, 85, 0, 1), FVIL.FPM2.MatchMode.Direction, 200, 160);
            m.Execute();
            Assert.InRange(m[0].Position.X, 119, 121);
            Assert.InRange(m[0].Position.Y, 84, 86);

            // At level 1 the matcher uses one edge per 2x2 cell, at half the coordinates.
            int used = templ.GetMatchingEdgesCount();
            // Compression must use at least 4 edges but fewer than all the feature edges.
            Assert.InRange(used, 4, templ.GetFeatureEdgesCount() - 1);
            var ce = new FVIL.Edge.CFviEdgeResultD64();
            FVIL.FPM2.Function.GetCompressedMatchingEdges(templ, ce);
            // The compressed edges match the matching-edge count, and entry 3 has half the x of
            // the uncompressed matching edge.
            Assert.Equal(used, ce.Count);
            Assert.Equal(templ.GetMatchingEdgesD64().Address[3].x / 2, ce.Address[3].x);
            // Relative edges at (0, 2) return one per feature edge, while (1, 2) throws.
            Assert.Equal(templ.GetFeatureEdgesCount(), templ.GetRelativeEdgesD64(0, 2).Count);
            Assert.Throws<CFviException>(() => templ.GetRelativeEdgesD64(1, 2));

            // Left half edgeless: its template edges stop counting, target edges there are noise.
            var mask = new CFviImage(60, 60, ImageType.BIN, 1);
            // Setting 1 in columns 0 to 29 marks the left half of the 60 × 60 template.
            var sc = mask.GetPixelScanner(0);
            for (int y = 0; y < 60; y++)
                for (int x = 0; x < 30; x++) sc.SetPixelI32(x, y, 1);
            FVIL.FPM2.Function.SetTemplateEdgelessMask(templ, mask);
            var r = new FVIL.FPM2.CFviFPM2Result();
            // With the fourth argument 0, the recalculated score is 100. Raising it to 0.5 pulls
            // the score into 1..99, and raising the fifth argument to 100 as well leaves no
            // result.
            FVIL.FPM2.Function.MatchingRecalcWithEdgelessMask(templ, m.Target, 2, 0, 0, 1, r);
            Assert.Equal(100, r.Address[0].score);
            FVIL.FPM2.Function.MatchingRecalcWithEdgelessMask(templ, m.Target, 2, 0.5, 0, 1, r);
            Assert.InRange(r.Address[0].score, 1, 99);
            FVIL.FPM2.Function.MatchingRecalcWithEdgelessMask(templ, m.Target, 2, 0.5, 100, 1, r);
            Assert.Equal(0, r.Count);
        }

        [Fact]
        public void VectorizeNoisySquareToFourCorners()
        {
            var pts = new List<PNT_T>();
            int[] noise = { 0, 1, 0, -1, 1, 0 };
            // Each side has 40 points with a repeating noise of at most 1 pixel across the side.
            for (int i = 0; i < 40; i++) pts.Add(PNT_T.init(10 + i, 10 + noise[i % 6]));
            for (int i = 0; i < 40; i++) pts.Add(PNT_T.init(50 + noise[i % 6], 10 + i));
            for (int i = 0; i < 40; i++) pts.Add(PNT_T.init(50 - i, 50 + noise[i % 6]));
            for (int i = 0; i < 40; i++) pts.Add(PNT_T.init(10 + noise[i % 6], 50 - i));
            var v = new FVIL.CG.CFviVectorize2dDP();
            // The tolerance of 2.5 is above the 1-pixel noise, and the outline is treated as
            // closed, so only the four corners should remain.
            v.Execute(new PNT_T_ARRAY(pts), 2.5, true);
            Assert.Equal(4, v.Points.Count);
            var corners = new HashSet<string>();
            // Each vertex is snapped to the nearest of 10 or 50. For example, x 51 gives round(41
            // / 40) = 1, so 1 × 40 + 10 = 50. Comparing as a set ignores order and start point.
            foreach (PNT_T p in v.Points) corners.Add((Math.Round((p.x - 10) / 40.0) * 40 + 10) + "," + (Math.Round((p.y - 10) / 40.0) * 40 + 10));
            Assert.Equal(new HashSet<string> { "10,10", "50,10", "50,50", "10,50" }, corners);
        }

        [Fact]
        public void PfitRecoversAngleAndScale()
        {
            var model = new List<DPNT_T>();
            var measured = new List<DPNT_T>();
            double q = 25 * Math.PI / 180, s = 1.5;
            for (int i = 0; i < 8; i++)
            {
                // These are eight irregular model points, so rotation and scale are fully
                // determined.
                double x = Math.Cos(i) * 20 + i, y = Math.Sin(i * 1.3) * 15;
                model.Add(DPNT_T.init(x, y));
                // Measured points are the model turned by 25 degrees, scaled by 1.5 and moved by
                // (100, 50), with no noise.
                measured.Add(DPNT_T.init(100 + s * (Math.Cos(q) * x - Math.Sin(q) * y), 50 + s * (Math.Sin(q) * x + Math.Cos(q) * y)));
            }
            var param = new FVIL.CG.CFviPfitParam();
            var fitted = new FVIL.CG.CFviPfitPoints();
            FVIL.CG.Function.Pfit(new DPNT_T_ARRAY(model), new DPNT_T_ARRAY(measured), param, fitted);
            // Theta is compared in radians and Scale as a ratio, each to 6 decimal places. Because
            // the data is exact, every point error is below 1e-6.
            Assert.Equal(q, param.Theta, 6);
            Assert.Equal(s, param.Scale, 6);
            foreach (double err in fitted.Errors) Assert.True(err < 1e-6);
            // Three measured points against eight model points throws.
            Assert.Throws<CFviException>(() => FVIL.CG.Function.Pfit(new DPNT_T_ARRAY(model), new DPNT_T_ARRAY(measured.GetRange(0, 3)), param, fitted));
        }

        [Fact]
        public void AlignParamMatrixCarriesAPoint()
        {
            var a = new FVIL.Caliper.CFviAlignParam();
            // An angle of 90 degrees, a shift of (10, 20) and a factor of 2 are set here.
            a.SetParam(false, new CFviAngle(90), 10, 20, 2, 2);
            FVIL.Data.CFviMatrix f = a.Forward;
            // (1, 0) turned by 90 degrees, doubled, moved: (10, 22).
            Assert.Equal(10, f[0, 0] * 1 + f[0, 2], 9);
            // The y row gives 2 · sin 90° · 1 + 20 = 22.
            Assert.Equal(22, f[1, 0] * 1 + f[1, 2], 9);
            FVIL.Data.CFviMatrix b = a.Backward;
            // Backward maps (10, 22) back to x = 1.
            Assert.Equal(1, b[0, 0] * 10 + b[0, 1] * 22 + b[0, 2], 9);
            // A 0 in the fifth argument throws.
            Assert.Throws<CFviException>(() => a.SetParam(false, new CFviAngle(0), 0, 0, 0, 1));
        }

        [Fact]
        public void IplImageRoundTripLeavesTheImageUnchanged()
        {
            var src = Image(13, 7, (x, y) => x * 17 + y * 3);
            var conv = FVIL.Ipl.IplImageConverter.FromImage(src);
            Assert.Equal(13, conv.Width);
            // A step of 16 for a width of 13 one-byte pixels shows that rows are padded past the
            // width. The round trip must still give back every pixel unchanged.
            Assert.Equal(16, conv.Step);
            var back = new CFviImage();
            // ToImage is called before Release, since it reads from the converter.
            conv.ToImage(back);
            conv.Release();
            for (int y = 0; y < 7; y++)
                for (int x = 0; x < 13; x++)
                    Assert.Equal(src.GetPixelD64(0, x, y), back.GetPixelD64(0, x, y));
        }

        [Fact]
        public void IplImageRoundTripKeepsTheColoursOfAThreeChannelImage()
        {
            var src = new CFviImage(1, 1, ImageType.UC8, 3);
            for (int k = 0; k < 3; k++) src.SetPixelD64(k, 0, 0, 200 - 80 * k);
            var conv = FVIL.Ipl.IplImageConverter.FromImage(src);
            var back = new CFviImage(1, 1, ImageType.RGB24, 1);
            conv.ToImage(back);
            conv.Release();
            // Channel values 200, 120 and 40 come back as red 200, green 120 and blue 40 in an
            // RGB24 image.
            Assert.Equal(System.Drawing.Color.FromArgb(200, 120, 40).ToArgb(), back.GetPixelRGB(0, 0, 0).ToArgb());
        }

        [Fact]
        public void TimeCounterMeasuresAnInterval()
        {
            var t = new FVIL.CFviTimeCounter();
            t.Start();
            System.Threading.Thread.Sleep(50);
            double ms = t.Stop();
            // The lower bound of 45 allows for timer granularity below the 50 ms sleep. The upper
            // bound of 1000 allows for a slow scheduler.
            Assert.InRange(ms, 45, 1000);
        }
    

        [Fact]
        public void LineHoughEdgePointsArePaintedInsideItsInputRegion()
        {
            var hough = new FVIL.Hough.CFviLineHoughSobelEdge();
            hough.ParamEdge.EdgeThreshold = 20;
            // The Area rectangle limits edge detection to columns 0 to 19.
            hough.Param.Area = new CFviRectangle(0, 0, 19, 39);
            // The step edge follows y = 0.5x + 3.
            hough.SrcImages[0] = Image(40, 40, (x, y) => y > 0.5 * x + 3 ? 200 : 0);
            hough.Execute();
            var canvas = new CFviImage(40, 40, ImageType.UC8, 1);
            // DrawPoints paints the edge points the Hough pass used, at 255.
            FVIL.Paint.Function.DrawPoints(canvas, hough, 255.0);
            var l = hough.Result[0];
            int n = 0;
            for (int y = 0; y < 40; y++)
                for (int x = 0; x < 40; x++)
                    if (canvas.GetPixelD64(0, x, y) == 255)
                    {
                        n++;
                        // Each painted pixel must lie within the area and within 2 pixels of the
                        // fitted line ax + by + c = 0, measured as |ax + by + c| / √(a² + b²).
                        Assert.True(x <= 19 && Math.Abs(l.a * x + l.b * y + l.c) / Math.Sqrt(l.a * l.a + l.b * l.b) < 2);
                    }
            Assert.InRange(n, 10, 60);
        }
    

        /// <summary>
        /// The subclass lets the test run a click at one point: first the grip check, then mouse
        /// down, then mouse up, on a throwaway Panel.
        /// </summary>
        class PaintOverlay : FVIL.GDI.CFviDrawPaint
        {
            public void Click(int x, int y)
            {
                var c = new System.Windows.Forms.Panel();
                var e = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, x, y, 0);
                bool allow = true;
                CanMouseGrip(c, e, ref allow);
                OnMouseDown(c, e);
                OnMouseUp(c, e);
            }
        }

        [Fact]
        public void DrawPaintDropFillsTheClickedAreaOnly()
        {
            // A 10 × 8 block of 50 sits in a field of 200. The click at (12, 12) lands inside the
            // block.
            var im = Image(30, 30, (x, y) => x >= 10 && x < 20 && y >= 8 && y < 16 ? 50 : 200);
            var ov = new PaintOverlay { Active = true, Scaling = false, Image = im, PaintMode = FVIL.GDI.PaintMode.Drop, Color = System.Drawing.Color.White };
            var events = new List<FVIL.GDI.FigureEventType>();
            ov.Notify += (s, a) => events.Add(a.Type);
            ov.Click(12, 12);
            for (int y = 0; y < 30; y++)
                for (int x = 0; x < 30; x++)
                    Assert.Equal(x >= 10 && x < 20 && y >= 8 && y < 16 ? 255 : 200, im.GetPixelD64(0, x, y));
            // A single click raises Down, Move and Up in that order.
            Assert.Equal(new List<FVIL.GDI.FigureEventType> { FVIL.GDI.FigureEventType.Down, FVIL.GDI.FigureEventType.Move, FVIL.GDI.FigureEventType.Up }, events);
        }
    }
}
