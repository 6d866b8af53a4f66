/*
 * Tests the display control and its GDI figures. Some tests draw small gray images into bitmaps
 * and read pixels back; others call coordinate conversion, hit testing and figure editing
 * directly. The GrayImage and Paint helpers are shared: GrayImage fills a one-channel 8-bit image
 * from a function of position, and Paint sizes the display to a bitmap and draws into it. Each
 * test builds its own display and figures, so no state passes between tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FVIL;
using FVIL.Data;
using FVIL.GDI;
using Xunit;

namespace FVIL.Tests
{
    public class DisplayTests
    {
        /// <summary>
        /// Writes every pixel of channel 0 through value(x, y), so a test states its picture as a
        /// formula and can work out any expected pixel by hand.
        /// </summary>
        static CFviImage GrayImage(int w, int h, Func<int, int, int> value)
        {
            var image = new CFviImage(w, h, ImageType.UC8, 1);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    image.SetPixelI32(0, x, y, value(x, y));
            return image;
        }

        /// <summary>
        /// DisplayRect is set to the full bitmap before drawing so the display lays itself out for
        /// exactly w by h device pixels. The Graphics is disposed before returning, and the caller
        /// owns the bitmap and must dispose it.
        /// </summary>
        static Bitmap Paint(CFviDisplay display, int w, int h)
        {
            var bmp = new Bitmap(w, h);
            display.DisplayRect = new Rectangle(0, 0, w, h);
            using (var g = Graphics.FromImage(bmp))
                display.Draw(g);
            return bmp;
        }

        [Fact]
        public void ViewDrawsTheImagePixelsOnTheBackground()
        {
            var display = new CFviDisplay();
            display.Background.Style = BrushStyle.Solid;
            display.Background.Color = Color.FromArgb(0, 0, 128);
            // Pixel (x, y) holds x * 30 + y, so (3, 3) holds 93, and the image covers only the
            // top-left 8 by 6 of the 20 by 10 bitmap.
            display.Image = GrayImage(8, 6, (x, y) => x * 30 + y);
            using (var bmp = Paint(display, 20, 10))
            {
                // (3, 3) lies inside the image and shows gray 93 on all three color channels. (15,
                // 8) lies outside it, so the navy background must show there.
                Assert.Equal(Color.FromArgb(93, 93, 93).ToArgb(), bmp.GetPixel(3, 3).ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 128).ToArgb(), bmp.GetPixel(15, 8).ToArgb());
            }
        }

        [Fact]
        public void AscopeRowGraphPeaksAtTheBrightStripe()
        {
            var display = new CFviDisplay();
            // Every pixel is 20 except a three-column stripe at x 40 to 42, which is 250. The row
            // graph should therefore rise only over the stripe.
            display.Image = GrayImage(64, 48, (x, y) => x >= 40 && x < 43 ? 250 : 20);
            display.OverlayAscope.Active = true;
            display.CursorPosition = new Point(10, 20);
            using (var bmp = Paint(display, 64, 48))
            {
                // graph 1 (the gray image's) is green; the column graph is the green column
                int[] count = new int[64];
                for (int x = 0; x < 64; x++)
                    for (int y = 0; y < 48; y++)
                        if (bmp.GetPixel(x, y).ToArgb() == Color.Green.ToArgb()) count[x]++;
                // The column holding the most green pixels is taken to be the vertical graph. That
                // column and its two neighbours are skipped so that only the horizontal graph is
                // searched for its peak.
                int column = 0;
                for (int x = 1; x < 64; x++) if (count[x] > count[column]) column = x;
                // top only shrinks: each column is scanned down to the highest green pixel found
                // so far, so peak ends at the column of the topmost green pixel. On a tie the
                // leftmost column is kept, and peak stays -1 if no green pixel is found.
                int top = 48, peak = -1;
                for (int x = 0; x < 64; x++)
                {
                    if (System.Math.Abs(x - column) <= 1) continue;
                    for (int y = 0; y < top; y++)
                        if (bmp.GetPixel(x, y).ToArgb() == Color.Green.ToArgb()) { top = y; peak = x; break; }
                }
                // The range 39 to 43 allows the stripe's 40 to 42 plus one column of antialiasing
                // or rounding on each side.
                Assert.InRange(peak, 39, 43);
            }
        }

        [Fact]
        public void FocusingGraphShowsThePercentAtTheBestFocus()
        {
            var graph = new FVIL.Imaging.FocusingGraph();
            graph.ConvertFrom(GrayImage(64, 1, (x, y) => 20), 0, 63, 0);                // no contrast: hidden
            graph.ConvertFrom(GrayImage(64, 1, (x, y) => x < 32 ? 20 : 220), 0, 63, 0); // new best
            // After a flat line and then a stepped line, the expected percent label is enabled.
            Assert.True(graph.MaxDiffPercent.Enable);
        }

        [Fact]
        public void DPtoIPFollowsMagnificationAndScroll()
        {
            var display = new CFviDisplay();
            display.Image = GrayImage(100, 100, (x, y) => 0);
            display.DisplayRect = new Rectangle(0, 0, 50, 50);
            display.Magnification = 2;
            // At 2x with no scroll, device 10 maps to 10 / 2 = 5 with TopLeft. With Center it maps
            // to (10 + 0.5) / 2 - 0.5 = 4.75, measured from pixel centres.
            Assert.Equal(5.0, display.DPtoIP(new Point(10, 10), ScalingMode.TopLeft).X, 6);
            Assert.Equal(4.75, display.DPtoIP(new Point(10, 10), ScalingMode.Center).X, 6);
            // control point (60, 60) centred: scroll 120 - 25 = 95 device pixels
            display.ControlPoint = new CFviPoint(60, 60);
            // Device 25 plus the 95-pixel scroll is 120, and 120 / 2 = 60. IPtoDP must then return
            // the same device point.
            CFviPoint p = display.DPtoIP(new Point(25, 25), ScalingMode.TopLeft);
            Assert.Equal(60.0, p.X, 6);
            Assert.Equal(new Point(25, 25), display.IPtoDP(p, ScalingMode.TopLeft));
        }

        [Fact]
        public void RectangleHitTestGivesEdgesBodyAndNothing()
        {
            var rect = new CFviGdiRectangle(new CFviRectangle(10, 10, 50, 40));
            // The expectations treat the rectangle as spanning x 10 to 50 and y 10 to 40. A point
            // well inside gives ALL, a point 1 pixel right of the left edge gives Left, a point on
            // the right edge and 1 below the bottom gives both flags ORed, and a point far outside
            // gives 0.
            Assert.Equal((int)RectPosition.ALL, rect.CheckFocusMarkPosition(new CFviPoint(30, 25), 2));
            Assert.Equal((int)RectPosition.Left, rect.CheckFocusMarkPosition(new CFviPoint(11, 25), 2));
            Assert.Equal((int)(RectPosition.Right | RectPosition.Bottom), rect.CheckFocusMarkPosition(new CFviPoint(50, 41), 2));
            Assert.Equal(0, rect.CheckFocusMarkPosition(new CFviPoint(70, 25), 2));
        }

        [Fact]
        public void UnscaledStringIsHitWhereItIsDrawn()
        {
            var text = new CFviGdiString("Label") { Position = new CFviPoint(20, 20), Scaling = false };
            text.Font.Height = 20;
            // The width is measured at 1x before the string joins a display.
            double width = text.GetClipRect().Width;
            // at 2x the text covers half as many image pixels; the rectangle starts just past it
            var rect = new CFviGdiRectangle(new CFviRectangle(20 + width * 0.75, 20, 150, 60));
            var overlay = new CFviDrawFigure(true, true, true, ScalingMode.TopLeft);
            overlay.Figures.Add(rect);
            overlay.Figures.Add(text);
            var display = new CFviDisplay();
            display.Image = GrayImage(200, 100, (x, y) => 0);
            display.Magnification = 2;
            display.Overlays.Add(overlay);
            // The bitmap is only needed for its side effect: drawing at magnification 2 is what
            // the following width check observes.
            Paint(display, 400, 200).Dispose();
            Assert.InRange(text.GetClipRect().Width, width / 2 - 1, width / 2 + 1);
            // The rectangle must win the hit test at its own start point, which would fall on the
            // text if the text still covered its 1x width.
            Assert.Same(rect, overlay.GetFigure(display.IPtoDP(rect.St, ScalingMode.TopLeft)));
        }

        [Fact]
        public void DraggingTheRightEdgeKeepsTheLeftEdge()
        {
            // An ellipse, an arc and a circle share centre (50, 50) and right edge x 70, so one
            // press and drag is checked against all three.
            var figures = new CFviGdiFigure[] { new CFviGdiEllipse(new CFviEllipse(50, 50, 20, 10, 0)), new CFviGdiArc(new CFviEllipse(50, 50, 20, 10, 0)), new CFviGdiCircle(new CFviCircle(50, 50, 20)) };
            foreach (CFviGdiFigure f in figures)
            {
                // MouseInfo records the grip and the figure's position, axis and angle at press
                // time, and ModifyFigure works from these saved values.
                var press = new MouseInfo { GripPosition = f.CheckFocusMarkPosition(new CFviPoint(70, 50), 2), Origin = new CFviPoint(70, 50), Position = f.Position, Axis = f.Axis, Angle = f.Angle };
                Assert.True(f.ModifyFigure(new CFviPoint(80, 50), press, new KeyboardInfo()));
                CFviRectangle r = f.GetClipRect();
                // Dragging the right edge from 70 to 80 must leave the left edge at 30, so each
                // figure widens to 50 instead of growing about its centre.
                Assert.Equal(30.0, r.Left, 6);
                Assert.Equal(80.0, r.Right, 6);
            }
        }

        [Fact]
        public void BottomAlignedTextEndsAtItsPosition()
        {
            var text = new CFviGdiString("Label") { Position = new CFviPoint(20, 30) };
            text.VAlign = VTextAlign.Bottom;
            CFviRectangle r = text.GetClipRect();
            Assert.Equal(20.0, r.Left, 3);
            // With bottom alignment the text box hangs above Position: its left stays at x 20 and
            // its bottom sits at y 30.
            Assert.Equal(30.0, r.Bottom, 3);
        }

        [Fact]
        public void SerializedDisplayDrawsTheSame()
        {
            var display = new CFviDisplay();
            display.Background.Style = BrushStyle.Hatch;
            display.Background.Hatch = FVIL.GDI.HatchStyle.Cross;
            display.Background.Color = Color.Yellow;
            display.OverlayGrid.Active = true;
            var stream = new MemoryStream();
            // BinaryFormatter writes the whole display graph, including the background brush and
            // the grid overlay, into the memory stream.
            new BinaryFormatter().Serialize(stream, display);
            stream.Position = 0;
            var copy = (CFviDisplay)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(BrushStyle.Hatch, copy.Background.Style);
            Assert.True(copy.OverlayGrid.Active);
            // Both displays are drawn at 30 by 30 with no image, so only the background hatch and
            // the grid decide the pixels, and every pixel must match.
            using (Bitmap a = Paint(display, 30, 30), b = Paint(copy, 30, 30))
                for (int y = 0; y < 30; y++)
                    for (int x = 0; x < 30; x++)
                        Assert.Equal(a.GetPixel(x, y), b.GetPixel(x, y));
        }
    }
}
