/*
 * Builds a small L-shaped region and a two-level image by hand, then checks the region's convex
 * hull corners and what the histogram overlay reports and paints on a bitmap.
 */
using System.Drawing;
using System.Linq;
using FVIL.Data;
using FVIL.GDI;
using FVIL.Measure;
using Xunit;

namespace FVIL.Tests
{
    public class RegionTests
    {
        [Fact]
        public void Convex2dOfAnLShapeIsItsThreeCorners()
        {
            // The expected corners fit reading each run as start x, end x and row: row 0 spans 0
            // to 4, and rows 1 to 3 hold only column 0.
            var region = new CFviRegion(new[] { new CFviRunLength(0, 4, 0), new CFviRunLength(0, 0, 1), new CFviRunLength(0, 0, 2), new CFviRunLength(0, 0, 3) });
#pragma warning disable 618
            // Warning 618 reports use of a member marked obsolete, so it is switched off only
            // around this call.
            var hull = FVIL.Region.Function.GetConvex2d(region);
#pragma warning restore 618
            // Sorting the (x, y) pairs makes the check independent of where the hull starts and
            // which way it winds.
            var corners = Enumerable.Range(0, hull.Count).Select(i => (hull[i].x, hull[i].y)).OrderBy(p => p).ToArray();
            Assert.Equal(new[] { (0, 0), (0, 3), (4, 0) }, corners);
        }

        [Fact]
        public void HistogramOverlayDrawsABarAtEachLevel()
        {
            // 160 columns over 256 bins: column 40 shows level 64, column 120 level 192.
            var image = new CFviImage(16, 8, ImageType.UC8, 1);
            for (int y = 0; y < 8; y++)
                for (int x = 0; x < 16; x++)
                    image.SetPixelI32(0, x, y, y < 6 ? 64 : 192);
            var display = new CFviDisplay();
            display.Image = image;
            var overlay = new CFviDrawHistogram { Active = true, Scaling = false };
            display.Overlays.Add(overlay);
            using (var bmp = new Bitmap(200, 160))
            {
                display.DisplayRect = new Rectangle(0, 0, 200, 160);
                using (var g = Graphics.FromImage(bmp))
                    display.Draw(g);
                // Rows 0 to 5 hold 64, so 6 × 16 = 96 pixels; rows 6 and 7 hold 192, so 2 × 16 =
                // 32 pixels.
                Assert.Equal("   64:        96", overlay.HistogramData.MaxFrequency[0].Text);
                bool Red(int x, int y) { Color c = bmp.GetPixel(x, y); return c.R > c.G + 40; }
                // A pixel counts as bar colour when red exceeds green by more than 40; x is 16
                // plus the histogram column.
                Assert.True(Red(16 + 40, 130) && Red(16 + 40, 30));  // level 64: 96 pixels, full height
                // 32 of 96 pixels gives a bar a third as tall as the tallest, so it reaches y 130
                // but not y 60.
                Assert.True(Red(16 + 120, 130) && !Red(16 + 120, 60)); // level 192: 32 pixels, a third
                // Column 80 stands for level 128, which no pixel has, so nothing is drawn there.
                Assert.False(Red(16 + 80, 130));
            }
        }
    }
}
