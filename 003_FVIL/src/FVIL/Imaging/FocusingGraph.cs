/*
 * Plots one image row as up to three line graphs and scores how much detail that row holds.
 * SetupFigures styles the child figures and fills the inherited Figures list, and UpdateFigures
 * lays them out in the Size rectangle at BasePosition. ConvertFrom then samples the pixels,
 * rebuilds the polylines and decides which markers and labels are shown. The score is the largest
 * max-minus-min spread found in a sliding window of Pitch samples. MaxDiff keeps the highest score
 * seen across calls, so each later call is compared against that stored peak until SetupFigures or
 * the MaxDiff setter resets it.
 */
using FVIL.Data;
using FVIL.GDI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace FVIL.Imaging
{
    /// <summary>
    /// A cluster whose children are a black backdrop, dotted cyan grid lines, one polyline per
    /// channel, the peak marker and peak lines, and three text labels. Every child lives in a field
    /// of this class, and Figures only holds references to those objects. A child replaced through
    /// a setter therefore isn't part of Figures until SetupFigures runs again.
    /// </summary>
    [Serializable()]
    internal class FocusingGraph : CFviGdiCluster
    {
        /// <summary>
        /// Starts from the field defaults (160 by 120, pitch 32) and runs SetupFigures at once. A
        /// new instance therefore already has every grid line and polyline allocated, styled and
        /// listed in Figures.
        /// </summary>
        public FocusingGraph()
        {
            SetupFigures();
        }
        /// <summary>
        /// Adds nothing beyond the base and doesn't call SetupFigures. Unless the base restores
        /// them, GridLinesH, GridLinesV and Graphs start with null entries. Call SetupFigures
        /// before UpdateFigures or ConvertFrom, because both index into those arrays.
        /// </summary>
        protected FocusingGraph(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        /// <summary>
        /// Writes no fields of its own. Size, Pitch, ErrorRange, the child figures and the MaxDiff
        /// data are left to whatever the base serializes.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Builds the copy through the public constructor, so it already has allocated, styled
        /// children and a filled Figures list before CopyFrom lays this object's state over it.
        /// </summary>
        override public object Clone()
        {
            FocusingGraph figure = new FocusingGraph();
            figure.CopyFrom(this);
            return figure;
        }
        /// <summary>
        /// Copying onto itself does nothing and returns this. Any other source goes to the base
        /// CopyFrom, and this is returned so calls can be chained.
        /// </summary>
        override public object CopyFrom(object src)
        {
            if (object.ReferenceEquals(this, src))
            {
                return this;
            }
            base.CopyFrom(src);
            return this;
        }
        /// <summary>
        /// Copy hook for the cluster. When the source is also a FocusingGraph, only its Size is
        /// taken; any other source leaves Size as it is. Pitch, ErrorRange, MaxDiffMarkEnable and
        /// the MaxDiff values aren't read here.
        /// </summary>
        override protected void CopyFigures(CFviGdiCluster src)
        {
            if (src is FocusingGraph)
            {
                FocusingGraph f = (FocusingGraph)src;
                Size = f.Size;
            }
        }
        /// <summary>
        /// Equals only narrows base equality with a Size check, so objects that are equal here are
        /// also equal for the base and share its hash.
        /// </summary>
        override public int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// A null or non-FocusingGraph argument gives false: for other types the cast throws, and
        /// the catch turns that into false. Size is compared first, so differing sizes return
        /// before the base comparison runs. The catch also turns any exception from the base
        /// comparison into false.
        /// </summary>
        override public bool Equals(object src)
        {
            if (object.ReferenceEquals(src, null))
            {
                return false;
            }
            try
            {
                FocusingGraph f = (FocusingGraph)src;
                if (Size != f.Size)
                {
                    return false;
                }
                return base.Equals(src);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Two nulls are equal, and a null left side differs from any object. Otherwise the
        /// overridden Equals decides, and its null check makes a null right side unequal.
        /// </summary>
        public static bool operator ==(FocusingGraph ope1, FocusingGraph ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        /// <summary>
        /// Defined through ==, so the two operators can't disagree.
        /// </summary>
        public static bool operator !=(FocusingGraph ope1, FocusingGraph ope2)
        {
            return !(ope1 == ope2);
        }
        /// <summary>
        /// Returns the 1-based index in Figures of the first child that reports a hit, or 0 when
        /// none does. Math.Rotate gets the mouse point, the pivot Position + Axis and the negated
        /// angle, and the children test its result rather than the raw mouse point. With the
        /// default array lengths, the order set by SetupFigures makes 1 the background, 2 to 5 the
        /// horizontal grid lines, 6 to 9 the vertical ones, 10 to 12 the mark and peak lines, 13 to
        /// 15 the polylines and 16 to 18 the labels.
        /// </summary>
        override public int CheckFocusMarkPosition(CFviPoint mouse, double margin)
        {
            CFviPoint rotation = Position + Axis;
            CFviAngle original = new CFviAngle(-(Angle.Degree));
            CFviPoint local = Math.Rotate(mouse, rotation, original);
            int result = 0;
            for (int i = 0; i < Figures.Count; i++)
            {
                CFviGdiFigure fig = Figures[i];
                if (fig.CheckFocusMarkPosition(local, margin) != 0)
                {
                    // Adding 1 keeps 0 free to mean no hit. The loop stops at the first hit, so an
                    // earlier child in Figures wins over a later one at the same point.
                    result = i + 1;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Drawing is left to the base cluster, and the magnification is passed through unchanged.
        /// </summary>
        override public int Play(IntPtr hdc, double magnification)
        {
            return base.Play(hdc, magnification);
        }
        /// <summary>
        /// Must run before UpdateFigures or ConvertFrom. It allocates any missing grid lines and
        /// polylines, applies their fixed pen colors and styles, fill settings and label fonts, and
        /// zeroes MaxDiff, MaxDiffH and MaxDiffL. It then calls UpdateFigures for the geometry and
        /// rebuilds Figures from scratch. Calling it again is also how a child replaced through a
        /// setter gets into Figures.
        /// </summary>
        virtual public void SetupFigures()
        {
            // x and y are the top-left corner, while w and h are the right and bottom coordinates,
            // not a width and height. For example, BasePosition (10, 20) with the default size
            // gives w 170 and h 140.
            double x, y, w, h;
            x = BasePosition.X;
            y = BasePosition.Y;
            w = BasePosition.X + Size.Width;
            h = BasePosition.Y + Size.Height;
            this.Background.St = new CFviPoint(x, y);
            this.Background.Ed = new CFviPoint(w, h);
            this.Background.FillAlpha = 128;
            this.Background.FillEnable = true;
            this.Background.FillColor = Color.Black;
            for (int i = 0; i < this.GridLinesH.Length; i++)
            {
                // Only empty slots get a new segment, so an array assigned through the setter
                // keeps its own objects. Their pen color and style are still overwritten here.
                if (object.ReferenceEquals(GridLinesH[i], null))
                {
                    GridLinesH[i] = new CFviGdiLineSegment();
                }
                CFviGdiLineSegment line = GridLinesH[i];
                line.Pen.Color = Color.Cyan;
                line.Pen.Style = PenStyle.Dot;
            }
            for (int i = 0; i < this.GridLinesV.Length; i++)
            {
                if (object.ReferenceEquals(GridLinesV[i], null))
                {
                    GridLinesV[i] = new CFviGdiLineSegment();
                }
                CFviGdiLineSegment line = GridLinesV[i];
                line.Pen.Color = Color.Cyan;
                line.Pen.Style = PenStyle.Dot;
            }
            // The bound is the shorter of Graphs and Colors, so with the defaults (3 and 3) every
            // polyline is prepared. The colors themselves are applied in UpdateFigures.
            for (int i = 0; i < System.Math.Min(Graphs.Length, Colors.Length); i++)
            {
                if (object.ReferenceEquals(Graphs[i], null))
                {
                    Graphs[i] = new CFviGdiPolyline();
                }
                CFviGdiPolyline graph = Graphs[i];
                graph.FillAlpha = 64;
                graph.FillEnable = false;
                graph.Close = false;
            }
            // The three labels get identical settings: the same face, a font Size of (0, 14),
            // white text and an opaque black background.
            this.GraphMag.Font.FaceName = "Terminal";
            this.GraphMag.Font.Size = new Size(0, 14);
            this.GraphMag.Color = Color.White;
            this.GraphMag.BkColor = Color.Black;
            this.GraphMag.BkMode = BkMode.Opaque;
            this.MaxDiffMark.Pen.Color = Color.Yellow;
            // Resetting the stored peak restarts the comparison. After this, the next ConvertFrom
            // whose best spread reaches the threshold becomes the new reference and ends in state
            // 2.
            this.MaxDiff = 0.0;
            this.MaxDiffH = 0.0;
            this.MaxDiffL = 0.0;
            this.MaxDiffLineH.Pen.Color = Color.Orange;
            this.MaxDiffLineL.Pen.Color = Color.Orange;
            this.MaxDiffPercent.Font.FaceName = "Terminal";
            this.MaxDiffPercent.Font.Size = new Size(0, 14);
            this.MaxDiffPercent.Color = Color.White;
            this.MaxDiffPercent.BkColor = Color.Black;
            this.MaxDiffPercent.BkMode = BkMode.Opaque;
            this.MeanValueLabel.Font.FaceName = "Terminal";
            this.MeanValueLabel.Font.Size = new Size(0, 14);
            this.MeanValueLabel.Color = Color.White;
            this.MeanValueLabel.BkColor = Color.Black;
            this.MeanValueLabel.BkMode = BkMode.Opaque;
            // UpdateFigures runs before the list is rebuilt, so every child already has its
            // position and colors when it joins Figures.
            UpdateFigures();
            // Clearing first lets SetupFigures run repeatedly without duplicating entries. The add
            // order below is the order Figures stores and the order CheckFocusMarkPosition
            // searches, so the background comes first and the labels last.
            Figures.Clear();
            Figures.Add(Background);
            foreach (CFviGdiLineSegment l in GridLinesH)
            {
                Figures.Add(l);
            }
            foreach (CFviGdiLineSegment l in GridLinesV)
            {
                Figures.Add(l);
            }
            Figures.Add(MaxDiffMark);
            Figures.Add(MaxDiffLineH);
            Figures.Add(MaxDiffLineL);
            foreach (CFviGdiPolyline g in Graphs)
            {
                Figures.Add(g);
            }
            Figures.Add(MaxDiffPercent);
            Figures.Add(GraphMag);
            Figures.Add(MeanValueLabel);
        }
        /// <summary>
        /// Recomputes the layout from BasePosition and Size. It hides the polylines, the
        /// magnification label, the mark and both peak lines, leaving an empty grid until
        /// ConvertFrom refills and re-enables what it has data for. MaxDiffPercent.Enable,
        /// MeanValueLabel.Enable and the stored MaxDiff values are left untouched, so they survive
        /// a relayout.
        /// </summary>
        virtual public void UpdateFigures()
        {
            double x, y, w, h;
            x = BasePosition.X;
            y = BasePosition.Y;
            w = BasePosition.X + Size.Width;
            h = BasePosition.Y + Size.Height;
            this.Background.St = new CFviPoint(x, y);
            this.Background.Ed = new CFviPoint(w, h);
            // Dividing by a double keeps fractional spacing. With the default height 120 and 4
            // lines, dy is 30, and the values assigned for i = 0 to 3 are y + 120, y + 90, y + 60
            // and y + 30. They start at h and stop one step short of y.
            double dy = Size.Height / (double)GridLinesH.Length;
            for (int i = 0; i < GridLinesH.Length; i++)
            {
                CFviGdiLineSegment line = GridLinesH[i];
                line.SX = x ;
                line.EX = w ;
                line.SY = y + (dy * (GridLinesH.Length - i));
                line.EY = line.SY;
            }
            // With the default width 160 and 4 lines, dx is 40, and the values for i = 0 to 3 are
            // x, x + 40, x + 80 and x + 120. They start at x and stop one step short of w.
            double dx = Size.Width / (double)GridLinesV.Length;
            for (int i = 0; i < GridLinesV.Length; i++)
            {
                CFviGdiLineSegment line = GridLinesV[i];
                line.SX = x + (dx * i);
                line.EX = line.SX;
                line.SY = y;
                line.EY = h;
            }
            // Each polyline takes its pen and fill color from the Colors entry with the same
            // index. It stays hidden until ConvertFrom enables the channels the image has.
            for (int i = 0; i < System.Math.Min(Graphs.Length, Colors.Length); i++)
            {
                CFviGdiPolyline graph = Graphs[i];
                graph.Pen.Color = Colors[i];
                graph.FillColor = Colors[i];
                graph.Enable = false;
            }
            // Both labels are anchored 4 units inside the right edge: the magnification at the top
            // and the mean value at the bottom.
            GraphMag.Position = new CFviPoint(w - 4, y + 4);
            GraphMag.Align = TextAlign.TopRight;
            GraphMag.Enable = false;
            MaxDiffMark.Enable = false;
            MaxDiffLineH.Enable = false;
            MaxDiffLineL.Enable = false;
            MeanValueLabel.Position = new CFviPoint(w - 4, h - 4);
            MeanValueLabel.Align = TextAlign.BottomRight;
        }
        /// <summary>
        /// Plots row y of image from column xs to xe, updates the focus state and returns this. One
        /// value per column is read, each channel's samples are spread evenly over the graph width,
        /// and a window of the last Pitch values is scanned for its largest max-minus-min spread.
        /// That spread is compared against the stored MaxDiff to choose the marker style and the
        /// percentage. The stored peak is raised when the new spread reaches it. A null image only
        /// gets the relayout.
        /// </summary>
        virtual public object ConvertFrom(CFviImage image, int xs, int xe, int y)
        {
            // Runs first so that polylines and markers from an earlier call are hidden even when
            // the method returns early for a null image.
            UpdateFigures();
            if (image == null)
            {
                return this;
            }
            double ex = BasePosition.X;
            double ey = BasePosition.Y;
            double ew = BasePosition.X + Size.Width;
            double eh = BasePosition.Y + Size.Height;
            // dx and dy are whole drawing units. quot is half the height and remn a quarter, each
            // kept at least 1 so the scaling and the mark size never collapse to zero. Defaults
            // give dx 160, quot 60 and remn 30; a height of 3 gives quot 1 and remn 0, which is
            // raised to 1.
            int dx = Size.Width;
            int dy = Size.Height;
            int quot = dy / 2;
            int remn = dy / 4;
            if (dx < 1)
            {
                dx = 1;
            }
            if (quot < 1)
            {
                quot = 1;
            }
            if (remn < 1)
            {
                remn = 1;
            }
            //グラフ出力先 原点
            double x = BasePosition.X;
            // There are two baselines. y1, three quarters down, is the zero line for unsigned data
            // scaled by quot. y0, halfway down, is the center line for signed and binary data
            // scaled by remn. With BasePosition.Y 20 and the default height, y1 is 110 and y0 is
            // 80, so unsigned values from 0 to 1 and signed values from -1 to 1 both span 110 up
            // to 50.
            double y1 = BasePosition.Y + (remn * 3);
            double y0 = BasePosition.Y + (remn * 2);
            // At most three channels are plotted, one per default polyline; a one-channel image
            // enables only Graphs[0].
            int channel = System.Math.Min(3, image.Channel);
            {
                // Clamping keeps every read inside the image: xs and xe end up in 0 to HorzSize -
                // 1, and y in 0 to VertSize - 1. For example, xs -5 and xe 1000 on a 640-wide
                // image become 0 and 639.
                if (xs < 0) { xs = 0; }
                if (xe < 0) { xe = 0; }
                if (xs > image.HorzSize - 1) { xs = image.HorzSize - 1; }
                if (xe > image.HorzSize - 1) { xe = image.HorzSize - 1; }
                if (y < 0) { y = 0; }
                if (y > image.VertSize - 1) { y = image.VertSize - 1; }
                // If xe ends up left of xs, the count is forced to 1. A reversed range such as xs
                // 50, xe 10 then plots the single column 50.
                int length = xe - xs + 1;
                if (length < 1) { length = 1; }
                for (int c = 0; c < Graphs.Length; c++)
                {
                    // Every polyline is resized to the sample count even if it stays hidden, and
                    // only indexes below channel are enabled. The RGB cases enable all three
                    // afterwards.
                    Graphs[c].Resize(length);
                    Graphs[c].Enable = (c < channel);
                }
                // A Pitch below 1 is treated as 1, which makes each window hold one value with a
                // spread of 0.
                int pitch = Pitch;
                if (pitch < 1) { pitch = 1; }
                // values is the sliding window: each sample is appended, and the oldest is dropped
                // once the list holds more than pitch. state, mark and percent carry the outcome
                // to the marker code after the switch. For BIN data and for types the switch
                // doesn't list, state stays 0 and the mark stays hidden.
                List<double> values = new List<double>();
                int state = 0;
                CFviPoint mark = new CFviPoint();
                double percent = 0.0;
                switch (image.ImageType)
                {
                    case ImageType.BIN:
                        //画素値(1bit)
                        for (int c = 0; c < channel; c++)
                        {
                            for (int m = 0; m < length; m++)
                            {
                                // Binary samples aren't windowed. A pixel equal to 1 plots remn
                                // above y0 and any other value remn below it; with remn 30 and y0
                                // 80, that is 50 or 110.
                                int diff = (image.GetPixelI32(c, m + xs, y) != 1) ? (-1) : (1);
                                // Sample m lands at x + m * dx / length, so the samples fill the
                                // width whatever the row length. 640 samples on a 160-wide graph
                                // are 0.25 apart, and 80 samples are 2 apart.
                                double ax = x + (m * (double)dx / length);
                                double ay = y0 - (diff * (double)remn);
                                Graphs[c][m] = new CFviPoint(ax, ay);
                            }
                        }
                        break;
                    case ImageType.UC8:
                        //輝度(8bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // Unsigned values are multiplied by 1 / 2^Depth, so an 8-bit 128
                            // becomes 0.5 and plots quot * 0.5 above y1. All spreads and
                            // thresholds below use this 0-to-1 scale.
                            double unit = 1.0 / System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange;
                            for (int c = 0; c < channel; c++)
                            {
                                // The row pointer is fetched once per channel at column 0 and
                                // indexed by m + xs, so the clamped range maps straight to element
                                // offsets in the row.
                                braderio.UCHAR_PTR src = image.GetImageAdrs(c, 0, y);
                                for (int m = 0; m < length; m++)
                                {
                                    double n = src[m + xs] * unit;
                                    double ax = x + (m * (double)dx / length);
                                    double ay = y1 - (n * quot);
                                    Graphs[c][m] = new CFviPoint(ax, ay);
                                    values.Add(n);
                                    if (values.Count > pitch)
                                    {
                                        values.RemoveAt(0);
                                    }
                                    // Statistics over the current window supplies its maximum and
                                    // minimum, and the spread is their absolute difference. Only a
                                    // strictly larger spread replaces the best, so the first
                                    // window that reaches the top value keeps it. For example,
                                    // window values 0.20, 0.75 and 0.40 give a spread of 0.55 with
                                    // high 0.75 and low 0.20.
                                    Statistics stat = new Statistics(values);
                                    double diffH = System.Math.Abs(stat.Max - stat.Min);
                                    if (maxDiff < diffH)
                                    {
                                        maxDiff = diffH;
                                        maxDiffH = stat.Max;
                                        maxDiffL = stat.Min;
                                        // The mark goes half a window left of the current sample,
                                        // on the y0 line. With pitch 32, 640 samples and a
                                        // 160-wide graph, m 100 gives x + (100 - 16) * 0.25 = x +
                                        // 21. Early samples can place it left of x.
                                        ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                        mark = new CFviPoint(ax, y0);
                                    }
                                }
                            }
                            #region フォーカス状態の判定
                            // State 0 when the best spread is under 0.05; state 1 when it is more
                            // than errorRange below the stored peak; otherwise state 2. With a
                            // stored MaxDiff of 0.50 and ErrorRange 0.05: a spread of 0.40 gives
                            // state 1 at 80.00 %, 0.47 gives state 2 at 94.00 %, and 0.60 gives
                            // state 2 at 120.00 %.
                            if (maxDiff < 0.05)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            // The peak is raised only after the percentage is computed, so the
                            // percentage compares against the best from earlier calls. A tie also
                            // refreshes MaxDiffH and MaxDiffL.
                            if (MaxDiff <= maxDiff)
                            {
                                this.MaxDiff = maxDiff;
                                this.MaxDiffH = maxDiffH;
                                this.MaxDiffL = maxDiffL;
                            }
                            // The peak lines sit at the stored peak's high and low levels, mapped
                            // the same way as the graphs. For example, MaxDiffH 0.75 with y1 110
                            // and quot 60 gives 65. They stay hidden, as UpdateFigures left them,
                            // while the stored peak is below 0.05.
                            if (this.MaxDiff >= 0.05)
                            {
                                double diffH = y1 - (MaxDiffH * quot);
                                this.MaxDiffLineH.St = new CFviPoint(x, diffH);
                                this.MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                this.MaxDiffLineH.Enable = true;
                                double diffL = y1 - (MaxDiffL * quot);
                                this.MaxDiffLineL.St = new CFviPoint(x, diffL);
                                this.MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                this.MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.S16:
                        //輝度(16bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // Signed data is divided by 2^Depth and plotted around y0 with scale
                            // remn. With Depth 15, -16384 becomes -0.5 and plots 15 below y0 when
                            // remn is 30.
                            double unit = System.Math.Pow(2.0, image.Depth);
                            // The tolerance is doubled to go with the 0.1 threshold below. With
                            // the default ErrorRange, a spread within 0.10 of the stored peak
                            // counts as state 2.
                            double errorRange = ErrorRange * 2.0;
                            for (int c = 0; c < channel; c++)
                            {
                                {
                                    braderio.SHORT_PTR src = image.GetImageAdrs(c, 0, y);
                                    for (int m = 0; m < length; m++)
                                    {
                                        double n = src[m + xs] / unit;
                                        double ax = x + (m * (double)dx / length);
                                        double ay = y0 - (n * remn);
                                        Graphs[c][m] = new CFviPoint(ax, ay);
                                        values.Add(n);
                                        if (values.Count > pitch)
                                        {
                                            values.RemoveAt(0);
                                        }
                                        Statistics stat = new Statistics(values);
                                        double diffH = System.Math.Abs(stat.Max - stat.Min);
                                        if (maxDiff < diffH)
                                        {
                                            maxDiff = diffH;
                                            maxDiffH = stat.Max;
                                            maxDiffL = stat.Min;
                                            ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                            mark = new CFviPoint(ax, y0);
                                        }
                                    }
                                }
                            }
                            #region フォーカス状態の判定
                            // Same three-way decision as the unsigned cases, with 0.1 as the lower
                            // bound.
                            if (maxDiff < 0.1)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.1)
                            {
                                // Peak lines use the signed mapping y0 - value * remn; MaxDiffH
                                // 0.5 with y0 80 and remn 30 gives 65.
                                double diffH = y0 - (MaxDiffH * remn);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y0 - (MaxDiffL * remn);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.US16:
                        //輝度(16bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // US16 follows the UC8 path: a fraction of 2^Depth plotted up from y1,
                            // threshold 0.05 and the plain ErrorRange.
                            double unit = 1.0 / System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange;
                            for (int c = 0; c < channel; c++)
                            {
                                {
                                    braderio.USHORT_PTR src = image.GetImageAdrs(c, 0, y);
                                    for (int m = 0; m < length; m++)
                                    {
                                        double n = src[m + xs] * unit;
                                        double ax = x + (m * (double)dx / length);
                                        double ay = y1 - (n * quot);
                                        Graphs[c][m] = new CFviPoint(ax, ay);
                                        values.Add(n);
                                        if (values.Count > pitch)
                                        {
                                            values.RemoveAt(0);
                                        }
                                        Statistics stat = new Statistics(values);
                                        double diffH = System.Math.Abs(stat.Max - stat.Min);
                                        if (maxDiff < diffH)
                                        {
                                            maxDiff = diffH;
                                            maxDiffH = stat.Max;
                                            maxDiffL = stat.Min;
                                            ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                            mark = new CFviPoint(ax, y0);
                                        }
                                    }
                                }
                            }
                            #region フォーカス状態の判定
                            if (maxDiff < 0.05)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.05)
                            {
                                double diffH = y1 - (MaxDiffH * quot);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y1 - (MaxDiffL * quot);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.I32:
                        //輝度(32bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // I32 follows the S16 path: division by 2^Depth, center line y0,
                            // threshold 0.1 and doubled tolerance.
                            double unit = System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange * 2.0;
                            for (int c = 0; c < channel; c++)
                            {
                                {
                                    braderio.INT_PTR src = image.GetImageAdrs(c, 0, y);
                                    for (int m = 0; m < length; m++)
                                    {
                                        double n = src[m + xs] / unit;
                                        double ax = x + (m * (double)dx / length);
                                        double ay = y0 - (n * remn);
                                        Graphs[c][m] = new CFviPoint(ax, ay);
                                        values.Add(n);
                                        if (values.Count > pitch)
                                        {
                                            values.RemoveAt(0);
                                        }
                                        Statistics stat = new Statistics(values);
                                        double diffH = System.Math.Abs(stat.Max - stat.Min);
                                        if (maxDiff < diffH)
                                        {
                                            maxDiff = diffH;
                                            maxDiffH = stat.Max;
                                            maxDiffL = stat.Min;
                                            ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                            mark = new CFviPoint(ax, y0);
                                        }
                                    }
                                }
                            }
                            #region フォーカス状態の判定
                            if (maxDiff < 0.1)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.1)
                            {
                                double diffH = y0 - (MaxDiffH * remn);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y0 - (MaxDiffL * remn);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.UI32:
                        //輝度(32bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // UI32 follows the UC8 path, reading the row through an unsigned
                            // 32-bit pointer.
                            double unit = 1.0 / System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange;
                            for (int c = 0; c < channel; c++)
                            {
                                {
                                    braderio.UINT_PTR src = image.GetImageAdrs(c, 0, y);
                                    for (int m = 0; m < length; m++)
                                    {
                                        double n = src[m + xs] * unit;
                                        double ax = x + (m * (double)dx / length);
                                        double ay = y1 - (n * quot);
                                        Graphs[c][m] = new CFviPoint(ax, ay);
                                        values.Add(n);
                                        if (values.Count > pitch)
                                        {
                                            values.RemoveAt(0);
                                        }
                                        Statistics stat = new Statistics(values);
                                        double diffH = System.Math.Abs(stat.Max - stat.Min);
                                        if (maxDiff < diffH)
                                        {
                                            maxDiff = diffH;
                                            maxDiffH = stat.Max;
                                            maxDiffL = stat.Min;
                                            ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                            mark = new CFviPoint(ax, y0);
                                        }
                                    }
                                }
                            }
                            #region フォーカス状態の判定
                            if (maxDiff < 0.05)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.05)
                            {
                                double diffH = y1 - (MaxDiffH * quot);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y1 - (MaxDiffL * quot);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.F32:
                        //輝度(32bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // Floating samples are also divided by 2^Depth, so a sample equal to
                            // 2^Depth plots remn above y0.
                            double unit = System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange * 2.0;
                            for (int c = 0; c < channel; c++)
                            {
                                {
                                    braderio.FLOAT_PTR src = image.GetImageAdrs(c, 0, y);
                                    for (int m = 0; m < length; m++)
                                    {
                                        double n = src[m + xs] / unit;
                                        double ax = x + (m * (double)dx / length);
                                        double ay = y0 - (n * remn);
                                        Graphs[c][m] = new CFviPoint(ax, ay);
                                        values.Add(n);
                                        if (values.Count > pitch)
                                        {
                                            values.RemoveAt(0);
                                        }
                                        Statistics stat = new Statistics(values);
                                        double diffH = System.Math.Abs(stat.Max - stat.Min);
                                        if (maxDiff < diffH)
                                        {
                                            maxDiff = diffH;
                                            maxDiffH = stat.Max;
                                            maxDiffL = stat.Min;
                                            ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                            mark = new CFviPoint(ax, y0);
                                        }
                                    }
                                }
                            }
                            #region フォーカス状態の判定
                            if (maxDiff < 0.1)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.1)
                            {
                                double diffH = y0 - (MaxDiffH * remn);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y0 - (MaxDiffL * remn);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.D64:
                        //輝度(64bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // D64 repeats the F32 path with double samples, including the 0.1
                            // threshold and the doubled tolerance.
                            double unit = System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange * 2.0;
                            for (int c = 0; c < channel; c++)
                            {
                                {
                                    braderio.DOUBLE_PTR src = image.GetImageAdrs(c, 0, y);
                                    for (int m = 0; m < length; m++)
                                    {
                                        double n = src[m + xs] / unit;
                                        double ax = x + (m * (double)dx / length);
                                        double ay = y0 - (n * remn);
                                        Graphs[c][m] = new CFviPoint(ax, ay);
                                        values.Add(n);
                                        if (values.Count > pitch)
                                        {
                                            values.RemoveAt(0);
                                        }
                                        Statistics stat = new Statistics(values);
                                        double diffH = System.Math.Abs(stat.Max - stat.Min);
                                        if (maxDiff < diffH)
                                        {
                                            maxDiff = diffH;
                                            maxDiffH = stat.Max;
                                            maxDiffL = stat.Min;
                                            ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                            mark = new CFviPoint(ax, y0);
                                        }
                                    }
                                }
                            }
                            #region フォーカス状態の判定
                            if (maxDiff < 0.1)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.1)
                            {
                                double diffH = y0 - (MaxDiffH * remn);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y0 - (MaxDiffL * remn);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.RGB:
                        //輝度(24bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            // Packed color rows are read from plane 0 as one struct per pixel. R,
                            // G and B each get their own polyline in the unsigned mapping, while
                            // the window and the score use a weighted sum of the three, scaled the
                            // same way.
                            double unit = 1.0 / System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange;
                            {
                                braderio.RGB24_PTR src = image.GetImageAdrs(0, 0, y);
                                for (int m = 0; m < length; m++)
                                {
                                    braderio.RGB24 rgb = src[m + xs];
                                    // For example, R 200, G 100 and B 50 at Depth 8 give (59.8 +
                                    // 58.7 + 5.7) / 256 = 124.2 / 256, about 0.485.
                                    double yComp = ((rgb.R * 0.299) + (rgb.G * 0.587) + (rgb.B * 0.114)) * unit;
                                    double rComp = rgb.R * unit;
                                    double gComp = rgb.G * unit;
                                    double bComp = rgb.B * unit;
                                    double ax = x + (m * (double)dx / length);
                                    double rQuot = y1 - (rComp * quot);
                                    double gQuot = y1 - (gComp * quot);
                                    double bQuot = y1 - (bComp * quot);
                                    Graphs[0][m] = new CFviPoint(ax, rQuot);
                                    Graphs[1][m] = new CFviPoint(ax, gQuot);
                                    Graphs[2][m] = new CFviPoint(ax, bQuot);
                                    values.Add(yComp);
                                    if (values.Count > pitch)
                                    {
                                        values.RemoveAt(0);
                                    }
                                    Statistics stat = new Statistics(values);
                                    double diffH = System.Math.Abs(stat.Max - stat.Min);
                                    if (maxDiff < diffH)
                                    {
                                        maxDiff = diffH;
                                        maxDiffH = stat.Max;
                                        maxDiffL = stat.Min;
                                        ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                        mark = new CFviPoint(ax, y0);
                                    }
                                }
                            }
                            // All three color polylines are enabled regardless of channel, since
                            // all three were just filled from the one packed plane.
                            Graphs[0].Enable = true;
                            Graphs[1].Enable = true;
                            Graphs[2].Enable = true;
                            #region フォーカス状態の判定
                            if (maxDiff < 0.05)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.05)
                            {
                                double diffH = y1 - (MaxDiffH * quot);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y1 - (MaxDiffL * quot);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                    case ImageType.RGB32:
                        //輝度(32bit)
                        {
                            double maxDiff = 0.0;
                            double maxDiffH = 0.0;
                            double maxDiffL = 0.0;
                            double unit = 1.0 / System.Math.Pow(2.0, image.Depth);
                            double errorRange = ErrorRange;
                            {
                                // RGB32 repeats the RGB path with 32-bit pixel structs read from
                                // plane 0.
                                braderio.RGB32_PTR src = image.GetImageAdrs(0, 0, y);
                                for (int m = 0; m < length; m++)
                                {
                                    braderio.RGB32 rgb = src[m + xs];
                                    double yComp = ((rgb.R * 0.299) + (rgb.G * 0.587) + (rgb.B * 0.114)) * unit;
                                    double rComp = rgb.R * unit;
                                    double gComp = rgb.G * unit;
                                    double bComp = rgb.B * unit;
                                    double ax = x + (m * (double)dx / length);
                                    double rQuot = y1 - (rComp * quot);
                                    double gQuot = y1 - (gComp * quot);
                                    double bQuot = y1 - (bComp * quot);
                                    Graphs[0][m] = new CFviPoint(ax, rQuot);
                                    Graphs[1][m] = new CFviPoint(ax, gQuot);
                                    Graphs[2][m] = new CFviPoint(ax, bQuot);
                                    values.Add(yComp);
                                    if (values.Count > pitch)
                                    {
                                        values.RemoveAt(0);
                                    }
                                    Statistics stat = new Statistics(values);
                                    double diffH = System.Math.Abs(stat.Max - stat.Min);
                                    if (maxDiff < diffH)
                                    {
                                        maxDiff = diffH;
                                        maxDiffH = stat.Max;
                                        maxDiffL = stat.Min;
                                        ax = x + ((m - (pitch / 2)) * (double)dx / length);
                                        mark = new CFviPoint(ax, y0);
                                    }
                                }
                            }
                            Graphs[0].Enable = true;
                            Graphs[1].Enable = true;
                            Graphs[2].Enable = true;
                            #region フォーカス状態の判定
                            if (maxDiff < 0.05)
                            {
                                state = 0;
                            }
                            else if (maxDiff < MaxDiff - errorRange)
                            {
                                state = 1;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            else
                            {
                                state = 2;
                                percent = maxDiff / MaxDiff * 100.0;
                            }
                            if (MaxDiff <= maxDiff)
                            {
                                MaxDiff = maxDiff;
                                MaxDiffH = maxDiffH;
                                MaxDiffL = maxDiffL;
                            }
                            if (MaxDiff >= 0.05)
                            {
                                double diffH = y1 - (MaxDiffH * quot);
                                MaxDiffLineH.St = new CFviPoint(x, diffH);
                                MaxDiffLineH.Ed = new CFviPoint(x + dx, diffH);
                                MaxDiffLineH.Enable = true;
                                double diffL = y1 - (MaxDiffL * quot);
                                MaxDiffLineL.St = new CFviPoint(x, diffL);
                                MaxDiffLineL.Ed = new CFviPoint(x + dx, diffL);
                                MaxDiffLineL.Enable = true;
                            }
                            else
                            {
                            }
                            #endregion
                            break;
                        }
                }
                #region index-26
                // With MaxDiffMarkEnable false, the mark and the percentage are hidden whatever
                // the state. Otherwise state 0 or any unexpected value hides them, and states 1
                // and 2 show both.
                if (MaxDiffMarkEnable == false)
                {
                    MaxDiffMark.Enable = false;
                    MaxDiffPercent.Enable = false;
                }
                else
                {
                    switch (state)
                    {
                        case 0:
                        default:
                            MaxDiffMark.Enable = false;
                            MaxDiffPercent.Enable = false;
                            break;
                        case 1:
                            MaxDiffMark.Enable = true;
                            MaxDiffMark.Position = mark;
                            // The mark width is the window's on-screen span, computed in integers
                            // with pitch * dx first, and its height is remn. Pitch 32, dx 160 and
                            // 640 samples give 8; 1000 samples give 5, because 5120 / 1000
                            // truncates.
                            MaxDiffMark.Size = new Size((pitch * dx / length), remn);
                            MaxDiffMark.Style = FigureStyle.Ellipse;
                            // State 1 draws a thin dotted ellipse, unlike the solid pen of width 3
                            // used in state 2.
                            MaxDiffMark.Pen.Style = PenStyle.Dot;
                            MaxDiffMark.Pen.Width = 0;
                            MaxDiffPercent.Enable = true;
                            // The percentage sits 4 units inside the right edge just below y1, at
                            // 114 when y1 is 110. The format pads the number to six characters, so
                            // 80 reads " 80.00 %".
                            MaxDiffPercent.Position = new CFviPoint(ew - 4, y1 + 4);
                            MaxDiffPercent.Align = TextAlign.TopRight;
                            MaxDiffPercent.Text = String.Format("{0,6:0.00} %", percent);
                            break;
                        case 2:
                            MaxDiffMark.Enable = true;
                            MaxDiffMark.Position = mark;
                            MaxDiffMark.Size = new Size((pitch * dx / length), remn);
                            MaxDiffMark.Style = FigureStyle.Ellipse;
                            MaxDiffMark.Pen.Style = PenStyle.Solid;
                            MaxDiffMark.Pen.Width = 3;
                            MaxDiffPercent.Enable = true;
                            MaxDiffPercent.Position = new CFviPoint(ew - 4, y1 + 4);
                            MaxDiffPercent.Align = TextAlign.TopRight;
                            MaxDiffPercent.Text = String.Format("{0,6:0.00} %", percent);
                            break;
                    }
                }
                #endregion
                #region index-30
                // Shows drawing units per sample with one decimal: 160 / 320 gives x0.5 and 160 /
                // 80 gives x2.0. It is shown for every non-null image, including types the switch
                // doesn't handle.
                this.GraphMag.Text = String.Format("x{0:0.0}", (double)dx / (double)length);
                this.GraphMag.Enable = true;
                #endregion
            }
            #region 平均輝度の更新
            // The mean is only computed for single-channel UC8, S16, US16 and D64 images. Every
            // other case sets MeanValue to 0 and hides its label.
            bool enableMean = false;
            if (image.Channel == 1)
            {
                switch (image.ImageType)
                {
                    case ImageType.UC8:
                    case ImageType.S16:
                    case ImageType.US16:
                    case ImageType.D64:
                        enableMean = true;
                        break;
                }
            }
            if (enableMean == false)
            {
                MeanValue = 0.0;
                MeanValueLabel.Enable = false;
            }
            else
            {
                // The region is built from the clamped xs, xe and y, including a reversed pair,
                // which is passed as it is. The using block disposes the region when the
                // measurement finishes.
                using (CFviRegion region = new CFviRegion(new CFviRunLength[] { new CFviRunLength(xs, xe, y) }))
                {
                    // Any failure in the measurement is absorbed: MeanValue goes back to 0 and the
                    // label is hidden, so ConvertFrom doesn't throw from this step.
                    try
                    {
                        MeanValue = Measure.MeanPixel(image, region);
                        MeanValueLabel.Enable = true;
                        // Two decimals, so 127.456 shows as 127.46.
                        MeanValueLabel.Text = String.Format("{0:0.00}", MeanValue);
                    }
                    catch (Exception)
                    {
                        MeanValue = 0.0;
                        MeanValueLabel.Enable = false;
                    }
                }
            }
            #endregion
            return this;
        }
        #region 見た目
        /// <summary>
        /// グラフサイズ
        /// </summary>
        [Category("Parameter")]
        virtual public Size Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
        /// <summary>
        /// Graph extent, 160 by 120 by default. ConvertFrom splits the height into halves (quot)
        /// and quarters (remn), so heights under 4 fall back to a quarter of 1. A change takes
        /// effect on the next UpdateFigures or ConvertFrom.
        /// </summary>
        private Size m_Size = new Size(160, 120);
        /// <summary>
        /// ピッチ
        /// </summary>
        [Category("Parameter")]
        virtual public int Pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }
        /// <summary>
        /// Window length in samples for the spread measurement and the mark width; ConvertFrom
        /// treats values below 1 as 1.
        /// </summary>
        private int m_Pitch = 32;
        /// <summary>
        /// Tolerance below the stored peak within which a spread still counts as state 2.
        /// ConvertFrom doubles it for S16, I32, F32 and D64 data.
        /// </summary>
        [Category("Parameter")]
        virtual public double ErrorRange
        {
            get { return m_ErrorRange; }
            set { m_ErrorRange = value; }
        }
        private double m_ErrorRange = 0.05;
        /// <summary>
        /// False hides the mark and the percentage entirely, but ConvertFrom still computes the
        /// state and raises the stored peak.
        /// </summary>
        [Category("Parameter")]
        virtual public bool MaxDiffMarkEnable
        {
            get { return m_MaxDiffMarkEnable; }
            set { m_MaxDiffMarkEnable = value; }
        }
        private bool m_MaxDiffMarkEnable = true;
        /// <summary>
        /// グラフ背景の画像
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiRectangle Background
        {
            get { return m_Background; }
            // Unlike the other figure setters, this one calls CopyFrom on the existing rectangle
            // instead of swapping the reference. The object held in Figures stays the same one.
            set { m_Background.CopyFrom(value); }
        }
        private CFviGdiRectangle m_Background = new CFviGdiRectangle();
        /// <summary>
        /// 横方向グリッド線
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiLineSegment[] GridLinesH
        {
            get { return m_GridLinesH; }
            // Assigning an array only swaps the reference. SetupFigures fills its null slots and
            // must run to put the new segments into Figures, and UpdateFigures spaces them by the
            // new length.
            set { m_GridLinesH = value; }
        }
        private CFviGdiLineSegment[] m_GridLinesH = new CFviGdiLineSegment[4];
        /// <summary>
        /// 縦方向グリッド線
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiLineSegment[] GridLinesV
        {
            get { return m_GridLinesV; }
            // Same rules as GridLinesH; the spacing here is Size.Width divided by this array's
            // length.
            set { m_GridLinesV = value; }
        }
        private CFviGdiLineSegment[] m_GridLinesV = new CFviGdiLineSegment[4];
        /// <summary>
        /// グラフの線
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiPolyline[] Graphs
        {
            get { return m_Graphs; }
            set { m_Graphs = value; }
        }
        /// <summary>
        /// One polyline per plotted channel. ConvertFrom indexes up to Graphs[2] in the RGB cases
        /// and up to channel - 1 otherwise.
        /// </summary>
        private CFviGdiPolyline[] m_Graphs = new CFviGdiPolyline[3];
        /// <summary>
        /// グラフの色
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public Color[] Colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }
        /// <summary>
        /// Colors applied by index in UpdateFigures; only the first min(Graphs.Length,
        /// Colors.Length) polylines receive one.
        /// </summary>
        private Color[] m_Colors = new Color[] { Color.Red, Color.Green, Color.Blue };
        /// <summary>
        /// グラフの倍率
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiString GraphMag
        {
            get { return m_GraphMag; }
            set { m_GraphMag = value; }
        }
        /// <summary>
        /// Label with drawing units per sample. UpdateFigures hides it, and ConvertFrom shows it
        /// again for any non-null image.
        /// </summary>
        private CFviGdiString m_GraphMag = new CFviGdiString();
        /// <summary>
        /// 最大差分の位置
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiPoint MaxDiffMark
        {
            get { return m_MaxDiffMark; }
            set { m_MaxDiffMark = value; }
        }
        /// <summary>
        /// Ellipse around the window with the best spread. Its position, size and pen are set only
        /// in states 1 and 2.
        /// </summary>
        private CFviGdiPoint m_MaxDiffMark = new CFviGdiPoint();
        /// <summary>
        /// 最大差分上限ライン
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiLineSegment MaxDiffLineH
        {
            get { return m_MaxDiffLineH; }
            set { m_MaxDiffLineH = value; }
        }
        /// <summary>
        /// Line across the full graph width at the stored peak's window maximum.
        /// </summary>
        private CFviGdiLineSegment m_MaxDiffLineH = new CFviGdiLineSegment();
        /// <summary>
        /// 最大差分下限ライン
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiLineSegment MaxDiffLineL
        {
            get { return m_MaxDiffLineL; }
            set { m_MaxDiffLineL = value; }
        }
        /// <summary>
        /// Line across the full graph width at the stored peak's window minimum.
        /// </summary>
        private CFviGdiLineSegment m_MaxDiffLineL = new CFviGdiLineSegment();
        /// <summary>
        /// 最大差分 割合文字
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiString MaxDiffPercent
        {
            get { return m_MaxDiffPercent; }
            set { m_MaxDiffPercent = value; }
        }
        /// <summary>
        /// Text with the current best spread as a percentage of the stored peak as it stood before
        /// this call.
        /// </summary>
        private CFviGdiString m_MaxDiffPercent = new CFviGdiString();
        /// <summary>
        /// 平均輝度 数値
        /// </summary>
        [Category("Graph")]
        [XmlIgnore()]
        virtual public CFviGdiString MeanValueLabel
        {
            get { return m_MeanValueLabel; }
            set { m_MeanValueLabel = value; }
        }
        /// <summary>
        /// Mean pixel label for the sampled row. UpdateFigures leaves its Enable alone, so after a
        /// null-image call it keeps the previous call's visibility.
        /// </summary>
        private CFviGdiString m_MeanValueLabel = new CFviGdiString();
        #endregion
        #region データ
        /// <summary>
        /// Highest best spread across ConvertFrom calls. ConvertFrom only raises it, and
        /// SetupFigures resets it to 0; XmlIgnore keeps it out of XmlSerializer output.
        /// </summary>
        [Category("Data")]
        [XmlIgnore()]
        virtual public double MaxDiff
        {
            get { return m_MaxDiff; }
            set { m_MaxDiff = value; }
        }
        private double m_MaxDiff;
        /// <summary>
        /// Window maximum that belongs to the stored peak, in the same scale as the samples;
        /// ConvertFrom positions MaxDiffLineH from it.
        /// </summary>
        [Category("Data")]
        [XmlIgnore()]
        virtual public double MaxDiffH
        {
            get { return m_MaxDiffH; }
            set { m_MaxDiffH = value; }
        }
        private double m_MaxDiffH;
        /// <summary>
        /// Window minimum that belongs to the stored peak; ConvertFrom positions MaxDiffLineL from
        /// it.
        /// </summary>
        [Category("Data")]
        [XmlIgnore()]
        virtual public double MaxDiffL
        {
            get { return m_MaxDiffL; }
            set { m_MaxDiffL = value; }
        }
        private double m_MaxDiffL;
        /// <summary>
        /// Result of Measure.MeanPixel over the sampled row, or 0 when the image type isn't handled
        /// or the measurement throws.
        /// </summary>
        [Category("Data")]
        [XmlIgnore()]
        virtual public double MeanValue
        {
            get { return m_MeanValue; }
            set { m_MeanValue = value; }
        }
        private double m_MeanValue;
        #endregion
    }
}
