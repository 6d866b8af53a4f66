/*
 * Tests geometric and polar transforms, statistics, projection, histograms, 1-D and 2-D edge
 * finding, blob analysis and Hough detection. Every test draws a tiny synthetic image whose
 * expected results can be worked out by hand. The Image, At and Run helpers carry most tests:
 * Image fills pixels from a formula through a pixel scanner, Run attaches the source and an
 * optional destination to a parser and executes it, and At reads results back. Failure cases check
 * the ErrorCode carried by the thrown CFviException.
 */
using System;
using FVIL;
using FVIL.Blob;
using FVIL.Data;
using FVIL.Edge;
using FVIL.Hough;
using FVIL.GeoTrans;
using FVIL.Measure;
using FVIL.PolarTrans;
using SamplingMode = FVIL.GeoTrans.SamplingMode;
using FeatureType = FVIL.Blob.FeatureType;
using ObjectColor = FVIL.Blob.ObjectColor;
using Xunit;

namespace FVIL.Tests
{
    public class MeasureTests
    {
        /// <summary>
        /// Writing through SetPixelD64 lets one helper fill UC8 and D64 images alike from a
        /// double-valued formula.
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
        /// dst may be null for measurement tools, whose output is read from the returned parser's
        /// Result instead of an image. Returning T keeps the caller's concrete type for that
        /// access.
        /// </summary>
        static T Run<T>(T parser, CFviImage src, CFviImage dst) where T : CFviImageParser
        {
            parser.SrcImages[0] = src;
            if (dst != null) parser.DstImages[0] = dst;
            parser.Execute();
            return parser;
        }

        /// <summary>
        /// A 10 by 10 black image with one pixel of 200, so a transform's effect shows as where
        /// that pixel lands.
        /// </summary>
        static CFviImage Marked(int mx, int my) => Image(10, 10, ImageType.UC8, (x, y) => x == mx && y == my ? 200 : 0);

        // ---- geometric transforms ----

        [Fact]
        public void Rotate90MovesTheMarkedPixel()
        {
            var dst = new CFviImage(10, 10, ImageType.UC8, 1);
            // Relative to the axis (4.5, 4.5), (7, 2) sits at (2.5, -2.5). A 90 degree turn moves
            // it to (2.5, 2.5), which is pixel (7, 7).
            Run(new CFviRotate { Angle = new CFviAngle(90), Axis = new CFviPoint(4.5, 4.5) }, Marked(7, 2), dst);
            Assert.Equal(200, At(dst, 7, 7));
            Assert.Equal(0, At(dst, 7, 2));
        }

        [Fact]
        public void MirrorInXMovesTheMarkedPixel()
        {
            var dst = new CFviImage(10, 10, ImageType.UC8, 1);
            Run(new CFviMirror { Direction = MirrorDirection.XDirection }, Marked(7, 2), dst);
            // Mirroring in X across a width of 10 sends x to 9 - x, so 7 becomes 2.
            Assert.Equal(200, At(dst, 2, 2));
        }

        [Fact]
        public void NearestAndBilinearDifferOnAHalfPixelShift()
        {
            var src = Image(6, 1, ImageType.D64, (x, y) => x * 10);
            var nn = new CFviImage(6, 1, ImageType.D64, 1);
            var bl = new CFviImage(6, 1, ImageType.D64, 1);
            // Source pixel x holds 10x. Shifting by half a pixel makes destination x 2 sample
            // source x 1.5.
            Run(new CFviShift { ShiftX = 0.5, SamplingMode = SamplingMode.NearestNeighbor }, src, nn);
            Run(new CFviShift { ShiftX = 0.5, SamplingMode = SamplingMode.Bilinear }, src, bl);
            // Nearest neighbour takes source pixel 2 (value 20), while bilinear averages pixels 1
            // and 2, giving (10 + 20) / 2 = 15.
            Assert.Equal(20, At(nn, 2, 0));
            Assert.Equal(15, At(bl, 2, 0));
        }

        [Fact]
        public void AffineMatrixEstimatedFromThreePointPairsAndApplied()
        {
            // x' = x + 2, y' = y + 1
            var from = new DPNT_T_ARRAY(new[] { braderio.DPNT_T.init(0, 0), braderio.DPNT_T.init(4, 0), braderio.DPNT_T.init(0, 4) });
            var to = new DPNT_T_ARRAY(new[] { braderio.DPNT_T.init(2, 1), braderio.DPNT_T.init(6, 1), braderio.DPNT_T.init(2, 5) });
            CFviMatrix m = FVIL.GeoTrans.Function.EstimateMatrixAffine(from, to);
            // For a pure translation, the estimated matrix carries the x offset 2 in its last
            // column and keeps scale 1 on the diagonal.
            Assert.Equal(2, m[0, 2], 9);
            Assert.Equal(1, m[1, 1], 9);
            var dst = new CFviImage(10, 10, ImageType.UC8, 1);
            Run(new CFviAffine { Matrix = m }, Marked(3, 3), dst);
            // Applying the estimate moves the mark from (3, 3) to (3 + 2, 3 + 1).
            Assert.Equal(200, At(dst, 5, 4));
        }

        [Fact]
        public void AffineEstimateFromTwoPointsThrows()
        {
            var two = new DPNT_T_ARRAY(new[] { braderio.DPNT_T.init(0, 0), braderio.DPNT_T.init(1, 0) });
            // Two point pairs are too few to fix an affine matrix, so estimation is rejected as an
            // invalid parameter.
            var e = Assert.Throws<CFviException>(() => FVIL.GeoTrans.Function.EstimateMatrixAffine(two, two));
            Assert.Equal((int)ErrorCode.INVALID_PARAMETER, e.ErrorCode);
        }

        [Fact]
        public void PerspectiveWarpOfASquare()
        {
            var persp = new CFviPerspective();
            var m = new CFviMatrix(3, 3);
            // x' = x / (1 + 0.1 x), y' = y / (1 + 0.1 x)
            m[0, 0] = 1; m[1, 1] = 1; m[2, 0] = 0.1; m[2, 2] = 1;
            persp.Matrix = m;
            var src = Image(12, 12, ImageType.UC8, (x, y) => x >= 2 && x <= 6 && y >= 2 && y <= 6 ? 100 : 0);
            var dst = new CFviImage(12, 12, ImageType.UC8, 1);
            Run(persp, src, dst);
            // Corner (6,6) maps to (3.75,3.75); (2,2) to (1.67,1.67).
            Assert.Equal(100, At(dst, 3, 3));
            // (5, 5) lies beyond the warped far corner at 3.75, so it stays 0, while (3, 3) and
            // (2, 2) fall inside the warped square.
            Assert.Equal(0, At(dst, 5, 5));
            Assert.Equal(100, At(dst, 2, 2));
        }

        [Fact]
        public void InvalidSamplingModeThrows()
        {
            // The setter itself validates the enum, so the exception comes before any Execute.
            var e = Assert.Throws<CFviException>(() => new CFviAffine().SamplingMode = (SamplingMode)3);
            Assert.Equal(11, e.ErrorCode);
        }

        [Fact]
        public void MirrorOfMismatchedImageTypesThrows()
        {
            // An 8-bit source into a 16-bit destination is rejected because mirroring needs both
            // image types to match.
            var e = Assert.Throws<CFviException>(() => Run(new CFviMirror(), Marked(1, 1), new CFviImage(10, 10, ImageType.US16, 1)));
            Assert.Equal((int)ErrorCode.NOMATCH_IMAGETYPE, e.ErrorCode);
        }

        // ---- polar transform ----

        [Fact]
        public void PolarUnwrapOfARingGivesAStraightBand()
        {
            // Ring of radius 10..12 around (20,20) drawn bright.
            var src = Image(41, 41, ImageType.UC8, (x, y) =>
            {
                double r = System.Math.Sqrt((x - 20) * (x - 20) + (y - 20) * (y - 20));
                // The band from 9.5 to 12.5 gives a little margin on each side of the radii the
                // checks sample.
                return r >= 9.5 && r <= 12.5 ? 255 : 0;
            });
            // Radius 6 and Height 10 give ten output rows; the checks below read rows 1, 5 and 9
            // as radii 7, 11 and 15. Width 72 is the number of columns around the circle.
            var param = new CFviPolarTransParam { OriginIn = new CFviPoint(20, 20), Radius = 6, Width = 72, Height = 10, CoordinateMode = CoordinateMode.Upper };
            var band = FVIL.PolarTrans.Function.Transform(src, param, false);
            Assert.Equal(72, band.HorzSize);
            Assert.Equal(10, band.VertSize);
            // Eight evenly spaced columns (0, 9, …, 63) are checked, so the band must be straight
            // at every angle tested, not just one.
            for (int u = 0; u < 72; u += 9)
            {
                Assert.Equal(0, At(band, u, 1));    // radius 7
                Assert.Equal(255, At(band, u, 5));  // radius 11
                Assert.Equal(0, At(band, u, 9));    // radius 15
            }
        }

        [Fact]
        public void PolarTransformOfNoImageThrows()
        {
            // A null source image is rejected at once rather than producing an empty band.
            var e = Assert.Throws<CFviException>(() => FVIL.PolarTrans.Function.Transform(null, new CFviPolarTransParam(), false));
            Assert.Equal(11, e.ErrorCode);
        }

        // ---- statistics, projection, histogram ----

        [Fact]
        public void StatisticsOfAKnownImage()
        {
            // values 0..3 each on a quarter of the pixels
            var stat = Run(new CFviStatistics(), Image(4, 4, ImageType.UC8, (x, y) => x), null);
            // The values 0, 1, 2 and 3 give mean 1.5 and variance (2.25 + 0.25 + 0.25 + 2.25) / 4
            // = 1.25, a divide by the count and not the count minus one. They are symmetric, so
            // skewness is 0. The fourth moment is 2.5625, and 2.5625 / 1.25² = 1.64, reported as
            // excess kurtosis 1.64 - 3.
            Assert.Equal(1.5, stat.Average, 12);
            Assert.Equal(1.25, stat.Sigma2, 12);
            Assert.Equal(System.Math.Sqrt(1.25), stat.StdDev, 12);
            Assert.Equal(0, stat.Skewness, 12);
            Assert.Equal(1.64 - 3, stat.Kurtosis, 12);
        }

        [Fact]
        public void StatisticsOfAMissingChannelThrows()
        {
            // Channel 2 does not exist on a one-channel image.
            var e = Assert.Throws<CFviException>(() => Run(new CFviStatisticsEx { Channel = 2 }, Image(4, 4, ImageType.UC8, (x, y) => x), null));
            Assert.Equal((int)ErrorCode.INVALID_CHANNEL, e.ErrorCode);
        }

        [Fact]
        public void ProjectionOfABar()
        {
            var proj = Run(new CFviProjection { Direction = FVIL.Measure.Direction.X }, Image(6, 4, ImageType.UC8, (x, y) => x >= 2 && x <= 3 ? 50 : 0), null);
            // Projecting in X yields one item per column, 6 in all. Column 2 sums four rows of 50
            // to give 200, with mean 50 over a count of 4.
            Assert.Equal(6, proj.Result.Count);
            Assert.Equal(0, proj.Result[1].Sum);
            Assert.Equal(200, proj.Result[2].Sum);
            Assert.Equal(50, proj.Result[3].Mean);
            Assert.Equal(4, proj.Result[3].Count);
        }

        // A projection result written to XML reads back whole: window, direction and items.
        [Fact]
        public void ProjectionResultRoundTripsThroughXml()
        {
            var proj = Run(new CFviProjection { Direction = FVIL.Measure.Direction.Y }, Image(6, 4, ImageType.UC8, (x, y) => 10 * y), null);
            var xs = new System.Xml.Serialization.XmlSerializer(typeof(CFviProjectionResult));
            var sw = new System.IO.StringWriter();
            xs.Serialize(sw, proj.Result);
            var back = (CFviProjectionResult)xs.Deserialize(new System.IO.StringReader(sw.ToString()));
            Assert.Equal(FVIL.Measure.Direction.Y, back.Direction);
            // Equality compares the full result, so the read-back copy must match the window and
            // every item, not only the direction.
            Assert.True(back.Equals(proj.Result));
        }

        [Fact]
        public void HistogramOfATwoLevelImage()
        {
            var hist = Run(new CFviHistogram(), Image(5, 4, ImageType.UC8, (x, y) => y < 1 ? 10 : 200), null);
            // A UC8 image gets 256 bins. Row 0 gives 5 pixels at 10, rows 1 to 3 give 15 pixels at
            // 200, and every other bin stays 0.
            Assert.Equal(256, hist.Result.Count);
            Assert.Equal(5u, hist.Result[10]);
            Assert.Equal(15u, hist.Result[200]);
            Assert.Equal(0u, hist.Result[0]);
        }

        [Fact]
        public void HistogramGraphFollowsAWiderSize()
        {
            var hist = Run(new CFviHistogram(), Image(5, 4, ImageType.UC8, (x, y) => y < 1 ? 10 : 200), null);
            var data = new CFvGdiHistogramData();
            data.CopyFrom(hist.Result);
            data.Size = new System.Drawing.Size(162, 120); // two columns wider than the default 160
            // CopyFrom runs again after Size changes, and the graph is expected to follow the new
            // width: 164 points, two more than the width 162.
            data.CopyFrom(hist.Result);
            Assert.Equal(164, data.Graphs[0].Count);
        }

        [Fact]
        public void HistogramOfAFloatImageThrows()
        {
            // Float pixels have no fixed bin range, and the histogram rejects them as a source
            // type.
            var e = Assert.Throws<CFviException>(() => Run(new CFviHistogram(), new CFviImage(4, 4, ImageType.F32, 1), null));
            Assert.Equal((int)ErrorCode.INVALID_SRC_IMAGETYPE, e.ErrorCode);
        }

        [Fact]
        public void ManagedStatisticsOfValues()
        {
            // For 1, 2, 3 and 6 the sum is 12 and the mean 3. The squared deviations 4, 1, 0 and 9
            // sum to 14, and 14 / 4 = 3.5, a population variance.
            var s = new Statistics(new double[] { 1, 2, 3, 6 });
            Assert.Equal(4, s.Count);
            Assert.Equal(12, s.Sum);
            Assert.Equal(3, s.Mean);
            Assert.Equal(1, s.Min);
            Assert.Equal(6, s.Max);
            Assert.Equal(3.5, s.Variance, 12);
        }

        // ---- 1-D edges ----

        [Fact]
        public void LineEdgeFindsAStepToSubPixelWithItsDirection()
        {
            // step between x = 9 and x = 10, dark to bright
            var edge = new CFviLineEdge { ScanLine = new CFviLineSegment(new CFviPoint(2, 5), new CFviPoint(17, 5)), Threshold = 50 };
            // Scanning left to right along y 5 meets one step. It is placed at 9.5, midway between
            // the last dark and first bright pixel, is dark to bright, and has angle 0 along the
            // scan.
            Run(edge, Image(20, 10, ImageType.UC8, (x, y) => x >= 10 ? 200 : 0), null);
            Assert.Equal(1, edge.Result.Count);
            Assert.Equal(9.5, edge.Result[0].Position.X, 9);
            Assert.Equal(5.0, edge.Result[0].Position.Y, 9);
            Assert.Equal(FVIL.Edge.Direction.DarkToBright, edge.Result[0].Direction);
            Assert.Equal(0.0, edge.Result[0].Angle.Degree, 9);
        }

        [Fact]
        public void BoxEdgeFindsBothSidesOfABar()
        {
            // The box covers x 1 to 18. The bar at x 6 to 12 gives a rising edge at 5.5 and a
            // falling one at 12.5, reported in scan order, 7 apart.
            var box = new CFviBoxEdge { Box = new CFviRectangle(new System.Drawing.Rectangle(1, 2, 18, 5)), Number = 5, Threshold = 50 };
            Run(box, Image(20, 10, ImageType.UC8, (x, y) => x >= 6 && x <= 12 ? 255 : 0), null);
            Assert.Equal(2, box.Result.Count);
            Assert.Equal(5.5, box.Result[0].Position.X, 9);
            Assert.Equal(FVIL.Edge.Direction.BrightToDark, box.Result[1].Direction);
            Assert.Equal(7.0, box.Result[1].Position.X - box.Result[0].Position.X, 9);
        }

        [Fact]
        public void ArcEdgeFindsWhereTheArcCrossesAStep()
        {
            // bright for x >= 20; the arc from 0 to 180 degrees around (20,20) leaves it at the bottom
            var arc = new CFviArcEdge { Center = new CFviPoint(20, 20), Radius = 10, AngleSt = new CFviAngle(0), AngleEd = new CFviAngle(180), MinThreshold = 50 };
            // Around (20, 20) at radius 10 the arc starts at (30, 20) in the bright half. It
            // crosses into the dark half at about (19.5, 30), a bright-to-dark edge, and both
            // coordinates are checked to one decimal.
            Run(arc, Image(41, 41, ImageType.UC8, (x, y) => x >= 20 ? 200 : 0), null);
            Assert.Equal(1, arc.Result.Count);
            Assert.Equal(FVIL.Edge.Direction.BrightToDark, arc.Result[0].Direction);
            Assert.Equal(19.5, arc.Result[0].Position.X, 1);
            Assert.Equal(30.0, arc.Result[0].Position.Y, 1);
        }

        [Fact]
        public void PairEdgeGivesTheWidthOfABar()
        {
            // With White as the object color the pair brackets the bright bar at 7 to 12, giving
            // edges at 6.5 and 12.5, 6 apart, which is the bar's width in pixels.
            var pair = new CFviPairEdge { Position = new CFviPoint(10, 5), Angle = new CFviAngle(0), Width = 16, Threshold = 50, Color = FVIL.Edge.ObjectColor.White };
            Run(pair, Image(20, 10, ImageType.UC8, (x, y) => x >= 7 && x <= 12 ? 255 : 0), null);
            Assert.Equal(2, pair.Result.Count);
            Assert.Equal(6.0, pair.Result[1].Position.X - pair.Result[0].Position.X, 9);
        }

        [Fact]
        public void RadialEdgesOnADisk()
        {
            var radial = new CFviRadialEdge { Radial = new CFviCircle(20, 20, 15), Number = 8, Threshold = 50 };
            // The disk has radius 8 (64 = 8²), inside the scan circle of 15. Each of the 8 edges
            // must lie near radius 8 and be bright to dark, so each scan crosses the disk first
            // and the background after.
            Run(radial, Image(41, 41, ImageType.UC8, (x, y) => (x - 20) * (x - 20) + (y - 20) * (y - 20) <= 64 ? 255 : 0), null);
            Assert.Equal(8, radial.Result.Count);
            foreach (CFviEdgeData e in radial.Result)
            {
                double r = System.Math.Sqrt((e.Position.X - 20) * (e.Position.X - 20) + (e.Position.Y - 20) * (e.Position.Y - 20));
                Assert.InRange(r, 7.9, 9.0);
                Assert.Equal(FVIL.Edge.Direction.BrightToDark, e.Direction);
            }
        }

        [Fact]
        public void SobelEdgesAlongASquareWithTheirAngles()
        {
            var sobel = new CFviEdge2DSobel();
            sobel.Param.EdgeThreshold = 20;
            // The square covers x and y 5 to 14, so its borders lie at half-pixel positions 4.5
            // and 14.5. At least 32 edges, eight per side, are expected.
            Run(sobel, Image(20, 20, ImageType.UC8, (x, y) => x >= 5 && x <= 14 && y >= 5 && y <= 14 ? 200 : 0), null);
            Assert.True(sobel.Result.Count >= 32);
            foreach (CFviEdgeData e in sobel.Result)
            {
                // on the border of the square, pointing into it (dark to bright)
                if (System.Math.Abs(e.Position.X - 4.5) < 0.01 && e.Position.Y > 6 && e.Position.Y < 13) Assert.Equal(0, e.Angle.Degree, 6);
                if (System.Math.Abs(e.Position.X - 14.5) < 0.01 && e.Position.Y > 6 && e.Position.Y < 13) Assert.Equal(180, System.Math.Abs(e.Angle.Degree), 6);
                if (System.Math.Abs(e.Position.Y - 4.5) < 0.01 && e.Position.X > 6 && e.Position.X < 13) Assert.Equal(90, e.Angle.Degree, 6);
                // Every edge, checked or not above, must lie within 1 pixel of one of the four
                // border lines, so no edge may come from the interior or the background.
                Assert.True(System.Math.Abs(e.Position.X - 4.5) < 1 || System.Math.Abs(e.Position.X - 14.5) < 1 || System.Math.Abs(e.Position.Y - 4.5) < 1 || System.Math.Abs(e.Position.Y - 14.5) < 1);
            }
        }

        [Fact]
        public void LineEdgeOfAColourImageThrows()
        {
            var edge = new CFviLineEdge { ScanLine = new CFviLineSegment(new CFviPoint(0, 0), new CFviPoint(3, 0)) };
            // A colour RGB24 source is rejected by the line edge tool as a source type.
            var e = Assert.Throws<CFviException>(() => Run(edge, new CFviImage(4, 4, ImageType.RGB24, 1), null));
            Assert.Equal((int)ErrorCode.INVALID_SRC_IMAGETYPE, e.ErrorCode);
        }

        // ---- blobs ----

        // 3x3 square at (1,1), 2x4 bar at (6,1), 5x5 ring with a one-pixel hole at (3,8)
        static CFviImage ThreeBlobs() => Image(12, 12, ImageType.UC8, (x, y) =>
            (x >= 1 && x <= 3 && y >= 1 && y <= 3) || (x >= 6 && x <= 7 && y >= 1 && y <= 4) ||
            (x >= 1 && x <= 5 && y >= 6 && y <= 10 && !(x == 3 && y == 8)) ? 255 : 0);

        /// <summary>
        /// The blob tool writes into the result object passed to its constructor, so the returned
        /// result holds the blobs found by Execute. White pixels are the objects.
        /// </summary>
        static CFviBlobResult Blobs(CFviImage src, Neighborhood n)
        {
            var result = new CFviBlobResult();
            var blob = new CFviBlob(src, result);
            blob.Param.ColorMode = ObjectColor.White;
            blob.Param.Neighborhood = n;
            blob.Execute();
            return result;
        }

        [Fact]
        public void ThreeBlobsWithAreasAndCentroids()
        {
            // The square has area 9 and centre x 2. The 2 by 4 bar covers x 6 to 7 and y 1 to 4,
            // so its centre is (6.5, 2.5). The ring's 25 pixels less its hole give 24, and its
            // symmetry puts its centre at y 8.
            var list = Blobs(ThreeBlobs(), Neighborhood.Eight).GetList();
            Assert.Equal(3, list.Count);
            Assert.Equal(9, list[0].Area);
            Assert.Equal(2.0, list[0].Center.X, 12);
            Assert.Equal(8, list[1].Area);
            Assert.Equal(6.5, list[1].Center.X, 12);
            Assert.Equal(2.5, list[1].Center.Y, 12);
            Assert.Equal(24, list[2].Area);
            Assert.Equal(8.0, list[2].Center.Y, 12);
        }

        [Fact]
        public void FourAndEightNeighborhoodTellDiagonalBlobsApart()
        {
            var src = Image(6, 6, ImageType.UC8, (x, y) => (x == 1 && y == 1) || (x == 2 && y == 2) ? 255 : 0);
            // The two pixels touch only at a corner, so four-neighbourhood sees two blobs and
            // eight-neighbourhood sees one.
            Assert.Equal(2, Blobs(src, Neighborhood.Four).GetList().Count);
            Assert.Equal(1, Blobs(src, Neighborhood.Eight).GetList().Count);
        }

        [Fact]
        public void HoleIsAChildOfItsBlob()
        {
            var result = Blobs(ThreeBlobs(), Neighborhood.Eight);
            CFviBlobData ring = result.GetList()[2];
            CFviBlobData hole = result.GetChildData(ring.BlobNo);
            // The hole is the single black pixel inside the ring, so its area is 1 and its color
            // 0, and its parent must lead back to the ring.
            Assert.Equal(1, hole.Area);
            Assert.Equal(0, hole.Color);
            Assert.Equal(ring.BlobNo, result.GetParentData(hole.BlobNo).BlobNo);
        }

        [Fact]
        public void ListSortedAndFilteredByArea()
        {
            // The list views the result's blobs, so the result must outlive it.
            CFviBlobResult result = Blobs(ThreeBlobs(), Neighborhood.Eight);
            CFviBlobList list = result.GetBlobList();
            // Sorting by area, descending, puts the 24-pixel ring first. CopyFrom takes a
            // standalone copy of the entry to read.
            list.SortList(FeatureType.Area, SortDirect.Descending);
            var data = new CFviBlobData();
            data.CopyFrom(list[0]);
            Assert.Equal(24, data.Area);
            // Only the square (9) and the bar (8) fall in the range 5 to 10, and the remaining
            // entries keep the descending order, so the square comes first.
            list.RefilterList(new[] { new CFviBlobFilterRange(FeatureType.Area, 5, 10) });
            Assert.Equal(2, list.Count);
            data.CopyFrom(list[0]);
            Assert.Equal(9, data.Area);
            GC.KeepAlive(result);
        }

        [Fact]
        public void BlobOverflowKeepsTheResultsWhenAsked()
        {
            var result = new CFviBlobResult();
            var blob = new CFviBlob(ThreeBlobs(), result);
            blob.Param.MaxBlobs = 2;
            blob.Param.KeepResultsAfterOverflow = true;
            // Three blobs exceed the limit of 2, so Execute throws. With KeepResultsAfterOverflow
            // set, the two blobs found before the overflow stay in the result.
            Assert.Throws<CFviException>(() => blob.Execute());
            Assert.Equal(2, result.GetList().Count);
            blob.Param.KeepResultsAfterOverflow = false;
            // With the flag cleared, the same overflow leaves the result empty.
            Assert.Throws<CFviException>(() => blob.Execute());
            Assert.Empty(result.GetList());
        }

        [Fact]
        public void BlobOfAFloatImageThrows()
        {
            // Blob analysis accepts no float source.
            var e = Assert.Throws<CFviException>(() => new CFviBlob(new CFviImage(4, 4, ImageType.F32, 1), new CFviBlobResult()).Execute());
            Assert.Equal((int)ErrorCode.INVALID_SRC_IMAGETYPE, e.ErrorCode);
        }

        // ---- Hough ----

        [Fact]
        public void LineHoughFindsADrawnLine()
        {
            // edges of the line y = 0.5 x + 3, found by the 2-D Sobel edges of a drawn half-plane
            var sobel = new CFviEdge2DSobel();
            sobel.Param.EdgeThreshold = 20;
            // The boundary of the bright half-plane y > 0.5x + 3 is the line to be found. Its
            // Sobel edges feed the Hough vote.
            Run(sobel, Image(40, 40, ImageType.UC8, (x, y) => y > 0.5 * x + 3 ? 200 : 0), null);
            var edges = new CFviEdgeResultD64();
            // The edge result is sized first and then filled by index with each Sobel edge
            // converted.
            edges.Resize(sobel.Result.Count);
            for (int i = 0; i < sobel.Result.Count; i++) edges[i] = sobel.Result[i].ToF_DEDGE();
            var lines = FVIL.Hough.FunctionEx.LineHough(edges, new CFviLineHoughParam { VoteWidth = 2 });
            Assert.Equal(1, lines.Count);
            braderio.F_LH_LINE l = lines[0];
            // The expected ratios 0.5 and 3 match the drawn line's slope and offset. The second is
            // checked only to the nearest whole number.
            Assert.Equal(0.5, -l.a / l.b, 1);
            Assert.Equal(3.0, -l.c / l.b, 0);
        }

        [Fact]
        public void CircleHoughFindsADrawnCircle()
        {
            var sobel = new CFviEdge2DSobel();
            sobel.Param.EdgeThreshold = 20;
            Run(sobel, Image(60, 60, ImageType.UC8, (x, y) => (x - 30) * (x - 30) + (y - 25) * (y - 25) <= 100 ? 200 : 0), null);
            var edges = new DEDGE_T_ARRAY();
            var list = new System.Collections.Generic.List<braderio.DEDGE_T>();
            foreach (CFviEdgeData e in sobel.Result) list.Add(e.ToDEDGE_T());
            edges.AddRange(list);
            // The search range 6 to 14 brackets the drawn radius 10 (100 = 10²), and White matches
            // the bright disk.
            var param = new CFviCircleHoughParam { RadiusMin = 6, RadiusMax = 14, ObjectColor = DRAVELIN.Hough.ObjectColor.White };
            var circles = FVIL.Hough.FunctionEx.CircleHough(edges, param, true);
            Assert.True(circles.Count >= 1);
            // The first circle is expected to match the drawn disk's centre (30, 25) and radius
            // 10, each to the nearest whole number.
            Assert.Equal(30, circles[0].xc, 0);
            Assert.Equal(25, circles[0].yc, 0);
            Assert.Equal(10, circles[0].r, 0);
        }

        [Fact]
        public void LineHoughSobelEdgeToolFindsADrawnLine()
        {
            var hough = new CFviLineHoughSobelEdge();
            // One tool runs both stages: ParamEdge tunes the Sobel step and Param tunes the Hough
            // vote.
            hough.ParamEdge.EdgeThreshold = 20;
            hough.Param.VoteWidth = 2;
            Run(hough, Image(40, 40, ImageType.UC8, (x, y) => y > 0.5 * x + 3 ? 200 : 0), null);
            Assert.Equal(1, hough.Result.Count);
            Assert.Equal(0.5, -hough.Result[0].a / hough.Result[0].b, 1);
        }

        [Fact]
        public void CircleHoughSobelEdgeToolFindsADrawnCircle()
        {
            var hough = new CFviCircleHoughSobelEdge();
            hough.ParamEdge.EdgeThreshold = 20;
            hough.Param.RadiusMin = 20; hough.Param.RadiusMax = 40;
            // The disk is centred at (40, 37) with radius 30 (900 = 30²), which lies inside the
            // search range 20 to 40.
            Run(hough, Image(90, 80, ImageType.UC8, (x, y) => (x - 40) * (x - 40) + (y - 37) * (y - 37) <= 900 ? 200 : 0), null);
            Assert.True(hough.Result.Count >= 1);
            Assert.Equal(40, hough.Result[0].Center.X, 0);
            Assert.Equal(30, hough.Result[0].Radius, 0);
        }

        [Fact]
        public void LineHoughOfNoEdgesThrows()
        {
            // An empty edge result gives the Hough-specific NOT_ENOUGH_EDGES error.
            var e = Assert.Throws<CFviException>(() => FVIL.Hough.FunctionEx.LineHough(new CFviEdgeResultD64(), new CFviLineHoughParam()));
            Assert.Equal(FVIL.Hough.ErrorCode.NOT_ENOUGH_EDGES, e.ErrorCode);
        }
    }
}
