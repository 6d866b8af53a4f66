/*
 * Checks filters, conversions, arithmetic operations and morphology on small synthetic images
 * whose expected output can be worked out by hand. Image fills a one-channel image from a function
 * of x and y, and At reads a pixel back as a double. Run puts one source and one destination into
 * slot 0 of a parser, executes it, and returns it so that results such as Thresholds can be read.
 * The error tests check the CFviException code raised by a missing destination, a refused image
 * type, an out-of-range property or a mis-sized destination.
 */
using System;
using FVIL;
using FVIL.Data;
using FVIL.Filter;
using Xunit;

namespace FVIL.Tests
{
    public class ProcessingTests
    {
        /// <summary>
        /// Writes every pixel of channel 0 through SetPixelD64, so one helper fills UC8, F32 and
        /// D64 images alike.
        /// </summary>
        static CFviImage Image(int w, int h, ImageType type, Func<int, int, double> value)
        {
            var image = new CFviImage(w, h, type, 1);
            var scan = image.GetPixelScanner();
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    scan.SetPixelD64(x, y, value(x, y));
            return image;
        }

        static double At(CFviImage image, int x, int y) => image.GetPixelScanner().GetPixelD64(x, y);

        /// <summary>
        /// Only slot 0 is set here; tests that need a second source, such as add and divide, fill
        /// SrcImages[1] before calling.
        /// </summary>
        static T Run<T>(T filter, CFviImage src, CFviImage dst) where T : CFviImageParser
        {
            filter.SrcImages[0] = src;
            filter.DstImages[0] = dst;
            filter.Execute();
            return filter;
        }

        [Fact]
        public void ExecuteWithoutDestinationThrowsHaveNotImage()
        {
            var sobel = new CFviSobelFilter();
            sobel.SrcImages[0] = Image(4, 4, ImageType.UC8, (x, y) => 0);
            // SrcImages[0] is set but DstImages[0] is not, so Execute must fail before any
            // processing.
            var e = Assert.Throws<CFviException>(() => sobel.Execute());
            Assert.Equal((int)ErrorCode.HAVE_NOT_IMAGE, e.ErrorCode);
        }

        [Fact]
        public void ExecuteOnImageTypeTheFilterRefusesThrows()
        {
            var dt = new CFviDistanceTransform();
            var e = Assert.Throws<CFviException>(() => Run(dt, new CFviImage(4, 4, ImageType.F32, 1), new CFviImage(4, 4, ImageType.F32, 1)));
            Assert.Equal((int)ErrorCode.INVALID_SRC_IMAGETYPE, e.ErrorCode);
        }

        [Fact]
        public void ParameterOutOfRangeThrowsInvalidParameter()
        {
            // The property setter itself throws before any Execute, and its raw code 11 is
            // checked.
            var e = Assert.Throws<CFviException>(() => new CFviGaussianFilter().Sigma = -1);
            Assert.Equal(11, e.ErrorCode);
        }

        /// <summary>
        /// Worked with the Sobel X kernel [-1 0 1; -2 0 2; -1 0 1]: at x = 3 the left column (x =
        /// 2) is 0 and the right (x = 4) is 100, giving (1+2+1)·100 = 400, and x = 4 gives the
        /// same. At x = 1 and x = 6 both sides are equal, giving 0. The S16 destination holds
        /// signed results.
        /// </summary>
        [Fact]
        public void SobelXOnStepEdge()
        {
            var src = Image(8, 8, ImageType.UC8, (x, y) => x >= 4 ? 100 : 0);
            var dst = new CFviImage(8, 8, ImageType.S16, 1);
            var sobel = new CFviSobelFilter { CalcMode = SobelCalcMode.X };
            Run(sobel, src, dst);
            Assert.Equal(0, At(dst, 1, 4));
            Assert.Equal(400, At(dst, 3, 4));
            Assert.Equal(400, At(dst, 4, 4));
            Assert.Equal(0, At(dst, 6, 4));
        }

        /// <summary>
        /// The expected values assume a separable kernel of radius 3, normalised over its seven
        /// taps. The 2-D response to a unit impulse is then a product of two 1-D weights: g0² at
        /// the centre, g0·g1 for a horizontal neighbour and g1² for a diagonal one, compared to 12
        /// decimal places.
        /// </summary>
        [Fact]
        public void GaussianOnImpulseGivesTheKernel()
        {
            var src = Image(9, 9, ImageType.D64, (x, y) => x == 4 && y == 4 ? 1 : 0);
            var dst = new CFviImage(9, 9, ImageType.D64, 1);
            Run(new CFviGaussianFilter { Sigma = 1 }, src, dst);
            double sum = 0;
            for (int i = -3; i <= 3; i++) sum += System.Math.Exp(-i * i / 2.0);
            double g0 = 1 / sum, g1 = System.Math.Exp(-0.5) / sum;
            Assert.Equal(g0 * g0, At(dst, 4, 4), 12);
            Assert.Equal(g0 * g1, At(dst, 5, 4), 12);
            Assert.Equal(g1 * g1, At(dst, 3, 3), 12);
        }

        [Fact]
        public void MedianRemovesSaltAndPepper()
        {
            // One 255 pixel and one 0 pixel sit in a field of 50. Any nine-pixel window holds at
            // most these two outliers, so its median is 50 everywhere.
            var src = Image(5, 5, ImageType.UC8, (x, y) => x == 2 && y == 2 ? 255 : x == 1 && y == 3 ? 0 : 50);
            var dst = new CFviImage(5, 5, ImageType.UC8, 1);
            Run(new CFviMedianFilter(), src, dst);
            for (int y = 0; y < 5; y++)
                for (int x = 0; x < 5; x++)
                    Assert.Equal(50, At(dst, x, y));
        }

        /// <summary>
        /// With CityBlock, each pixel of the 5×5 square gets its step count to the nearest
        /// background pixel: edge (2,2) is 1, (3,4) is 2, and the centre (4,4) is 3. Background
        /// stays 0.
        /// </summary>
        [Fact]
        public void DistanceTransformOfASquare()
        {
            var src = Image(9, 9, ImageType.UC8, (x, y) => x >= 2 && x <= 6 && y >= 2 && y <= 6 ? 255 : 0);
            var dst = new CFviImage(9, 9, ImageType.UC8, 1);
            Run(new CFviDistanceTransform { Mode = DistanceTransformMode.CityBlock }, src, dst);
            Assert.Equal(0, At(dst, 1, 1));
            Assert.Equal(1, At(dst, 2, 2));
            Assert.Equal(2, At(dst, 3, 4));
            Assert.Equal(3, At(dst, 4, 4));
        }

        [Fact]
        public void ThinningABarLeavesALine()
        {
            // The bar spans x 2–9, y 2–4. Only columns 4–7 are checked, leaving the bar's ends
            // free, and each of them must keep exactly one pixel, on the middle row 3.
            var src = Image(12, 7, ImageType.UC8, (x, y) => x >= 2 && x <= 9 && y >= 2 && y <= 4 ? 255 : 0);
            var dst = new CFviImage(12, 7, ImageType.UC8, 1);
            Run(new DRAVELIN.Filter.CFviThinningFilter(), src, dst);
            for (int x = 4; x <= 7; x++)
            {
                int count = 0;
                for (int y = 0; y < 7; y++) if (At(dst, x, y) != 0) count++;
                Assert.Equal(1, count);
                Assert.Equal(255, At(dst, x, 3));
            }
        }

        [Fact]
        public void GammaConvertOfUC8()
        {
            var src = Image(3, 1, ImageType.UC8, (x, y) => new[] { 0, 64, 255 }[x]);
            var dst = new CFviImage(3, 1, ImageType.UC8, 1);
            Run(new FVIL.Enhance.CFviGammaConvert { Gamma = 2 }, src, dst);
            Assert.Equal(0, At(dst, 0, 0));
            // Worked: 255·(64/255)^(1/2) ≈ 127.7 rounds to 128, which matches an exponent of
            // 1/Gamma; 0 and 255 map to themselves.
            Assert.Equal(128, At(dst, 1, 0));
            Assert.Equal(255, At(dst, 2, 0));
        }

        [Fact]
        public void DiscriminationSplitsABimodalImage()
        {
            // The left half holds 20–22 and the right half 200–202, so any threshold from 23 to
            // 200 separates them.
            var src = Image(8, 8, ImageType.UC8, (x, y) => (x < 4 ? 20 : 200) + (x + y) % 3);
            var dst = new CFviImage(8, 8, ImageType.UC8, 1);
            var bin = Run(new FVIL.Conversion.CFviBinarizeDiscrimination(), src, dst);
            Assert.InRange(bin.Thresholds[0], 23, 200);
            Assert.Equal(0, At(dst, 3, 5));
            Assert.Equal(255, At(dst, 4, 5));
        }

        [Fact]
        public void PTilePutsTheThresholdAtItsRate()
        {
            // Values run 0–99, one per pixel. With Rate 25 the threshold is 25, so pixel (4,2) =
            // 24 goes to 0 and (5,2) = 25 goes to 255.
            var src = Image(10, 10, ImageType.UC8, (x, y) => y * 10 + x);
            var dst = new CFviImage(10, 10, ImageType.UC8, 1);
            var bin = Run(new DRAVELIN.Conversion.CFviBinarizePTile { Rate = 25 }, src, dst);
            Assert.Equal(25, bin.Thresholds[0]);
            Assert.Equal(0, At(dst, 4, 2));
            Assert.Equal(255, At(dst, 5, 2));
        }

        [Fact]
        public void GrayScaleUsesTheCoefficients()
        {
            var src = new CFviImage(2, 1, ImageType.RGB24, 1);
            src.GetPixelScanner().SetPixelRGB(0, 0, System.Drawing.Color.FromArgb(100, 50, 10));
            src.GetPixelScanner().SetPixelRGB(1, 0, System.Drawing.Color.FromArgb(0, 200, 0));
            // The coefficients need not sum to 1. Pixel 0 gives 0.5·100 + 0.25·50 + 1·10 = 72.5,
            // which reads back as 73, and pixel 1 gives 0.25·200 = 50.
            var gray = new FVIL.Conversion.CFviGrayScale { CoefficientRed = 0.5, CoefficientGreen = 0.25, CoefficientBlue = 1 };
            gray.SrcImages[0] = src;
            // The destination starts as an empty image, with Validate called before Execute;
            // afterwards its type is checked to be UC8.
            gray.DstImages[0] = new CFviImage();
            gray.Validate();
            gray.Execute();
            Assert.Equal(ImageType.UC8, gray.DstImages[0].ImageType);
            Assert.Equal(72.5 + 0.5, At(gray.DstImages[0], 0, 0));
            Assert.Equal(50, At(gray.DstImages[0], 1, 0));
        }

        [Fact]
        public void SplitAndCombineRoundTrip()
        {
            var src = new CFviImage(3, 2, ImageType.US16, 3);
            for (int c = 0; c < 3; c++)
            {
                var scan = src.GetPixelScanner(c);
                // Each value encodes channel, row and column as 1000·c + 10·y + x, so channel 2 at
                // (1,1) is 2011 and channel 1 at (2,1) is 1012.
                for (int y = 0; y < 2; y++) for (int x = 0; x < 3; x++) scan.SetPixelD64(x, y, 1000 * c + 10 * y + x);
            }
            var split = new FVIL.Conversion.CFviSplit();
            split.SrcImages[0] = src;
            for (int c = 0; c < 3; c++) split.DstImages[c] = new CFviImage(3, 2, ImageType.US16, 1);
            split.Execute();
            Assert.Equal(2011, At(split.DstImages[2], 1, 1));
            var combine = new FVIL.Conversion.CFviCombine();
            for (int c = 0; c < 3; c++) combine.SrcImages[c] = split.DstImages[c];
            combine.DstImages[0] = new CFviImage();
            combine.Validate();
            combine.Execute();
            CFviImage dst = combine.DstImages[0];
            Assert.Equal(3, dst.Channel);
            Assert.Equal(1012, dst.GetPixelScanner(1).GetPixelD64(2, 1));
        }

        [Fact]
        public void ChessboardHasTheAskedCellSize()
        {
            // The expected pixels fit cell index (x/3 + y/2) with the first cell black: (2,1) lies
            // in cell 0,0 → 0, (3,1) in 1,0 → 255, (2,2) in 0,1 → 255, and (5,3) in 1,1 → 0.
            var board = new FVIL.Conversion.CFviGenerateChessboard { StepX = 3, StepY = 2, Image = new CFviImage(9, 4, ImageType.UC8, 1) };
            board.Execute();
            Assert.Equal(0, At(board.Image, 2, 1));
            Assert.Equal(255, At(board.Image, 3, 1));
            Assert.Equal(255, At(board.Image, 2, 2));
            Assert.Equal(0, At(board.Image, 5, 3));
        }

        [Fact]
        public void AddOfUC8Saturates()
        {
            var dst = new CFviImage(2, 1, ImageType.UC8, 1);
            var add = new FVIL.Operation.CFviAddOperation();
            add.SrcImages[1] = Image(2, 1, ImageType.UC8, (x, y) => 100);
            // 20 + 100 = 120 stays in range, while 200 + 100 = 300 is clipped to 255 in UC8.
            Run(add, Image(2, 1, ImageType.UC8, (x, y) => x == 0 ? 20 : 200), dst);
            Assert.Equal(120, At(dst, 0, 0));
            Assert.Equal(255, At(dst, 1, 0));
        }

        // A destination of another size than the source: 99, as the filters give.
        [Fact]
        public void OperationAndTypeConvertRefuseAMisSizedDestination()
        {
            var add = new FVIL.Operation.CFviAddOperation();
            add.SrcImages[1] = Image(4, 3, ImageType.UC8, (x, y) => 1);
            // The addition's destination is one column wider than its sources; the type
            // conversion's destination below is one row shorter.
            var e = Assert.Throws<CFviException>(() => Run(add, Image(4, 3, ImageType.UC8, (x, y) => 2), new CFviImage(5, 3, ImageType.UC8, 1)));
            Assert.Equal((int)ErrorCode.NOMATCH_IMAGESIZE, e.ErrorCode);
            e = Assert.Throws<CFviException>(() => Run(new FVIL.Conversion.CFviTypeConvert(), Image(4, 3, ImageType.UC8, (x, y) => 2), new CFviImage(4, 2, ImageType.S16, 1)));
            Assert.Equal((int)ErrorCode.NOMATCH_IMAGESIZE, e.ErrorCode);
        }

        [Fact]
        public void DivisionByZero()
        {
            var e = Assert.Throws<CFviException>(() => new FVIL.Operation.CFviDivScalar().Value = 0);
            Assert.Equal(11, e.ErrorCode);
            var div = new FVIL.Operation.CFviDivOperation();
            div.SrcImages[1] = Image(2, 1, ImageType.F32, (x, y) => x);
            // Dividing 5 by the second source's 0 gives 0 in the F32 destination rather than an
            // exception, and 5 / 1 gives 5.
            var dst = Run(div, Image(2, 1, ImageType.F32, (x, y) => 5), new CFviImage(2, 1, ImageType.F32, 1)).DstImages[0];
            Assert.Equal(0, At(dst, 0, 0));
            Assert.Equal(5, At(dst, 1, 0));
        }

        [Fact]
        public void ErosionAndOpeningWithA3x3Element()
        {
            // The image is a 5×5 square (x 2–6, y 1–5) plus a lone pixel at (8,0). Eroding with
            // the full 3×3 element keeps only pixels whose whole neighbourhood is set: (3,2)
            // stays, while edge pixel (2,2) and the lone pixel go. Opening dilates back
            // afterwards, restoring the square's corner (2,1) but not the lone pixel.
            var src = Image(9, 7, ImageType.UC8, (x, y) => x >= 2 && x <= 6 && y >= 1 && y <= 5 || x == 8 && y == 0 ? 255 : 0);
            var se = new FVIL.Morphology.CFviStructureElement();
            for (int y = 0; y < 3; y++) for (int x = 0; x < 3; x++) se.SetMask(x, y, 1);
            // Create is called after all nine mask cells are set.
            se.Create();
            var eroded = Run(new FVIL.Morphology.CFviErosion { StructureElement = se }, src, new CFviImage(9, 7, ImageType.UC8, 1)).DstImages[0];
            Assert.Equal(255, At(eroded, 3, 2));
            Assert.Equal(0, At(eroded, 2, 2));
            Assert.Equal(0, At(eroded, 8, 0));
            var opened = Run(new FVIL.Morphology.CFviOpening { StructureElement = se }, src, new CFviImage(9, 7, ImageType.UC8, 1)).DstImages[0];
            Assert.Equal(255, At(opened, 2, 1));
            Assert.Equal(0, At(opened, 8, 0));
        }

        [Fact]
        public void MissingStructureElementThrowsInvalidElement()
        {
            var e = Assert.Throws<CFviException>(() => Run(new FVIL.Morphology.CFviHitOrMiss(), new CFviImage(4, 4, ImageType.UC8, 1), new CFviImage(4, 4, ImageType.UC8, 1)));
            // The expected code comes from the DRAVELIN.Morphology ErrorCode, not the FVIL one
            // used by the other tests.
            Assert.Equal(DRAVELIN.Morphology.ErrorCode.INVALID_ELEMENT, e.ErrorCode);
        }

        [Fact]
        public void GolayThinningOfABarLeavesItsMiddleRow()
        {
            // The bar (x 1–7, y 2–4) is thinned with the L8 paired element. Only x 2–6 are
            // checked, where row 3 must stay and rows 2 and 4 must be cleared.
            var src = Image(9, 7, ImageType.UC8, (x, y) => x >= 1 && x <= 7 && y >= 2 && y <= 4 ? 255 : 0);
            var dst = Run(new FVIL.Morphology.CFviThinningPre { PairedSE = DRAVELIN.Morphology.PairedSE.L8 }, src, new CFviImage(9, 7, ImageType.UC8, 1)).DstImages[0];
            for (int x = 2; x <= 6; x++)
            {
                Assert.Equal(255, At(dst, x, 3));
                Assert.Equal(0, At(dst, x, 2));
                Assert.Equal(0, At(dst, x, 4));
            }
        }
    }
}
