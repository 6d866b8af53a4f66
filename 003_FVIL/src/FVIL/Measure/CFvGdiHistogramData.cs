/*
 * Draws one to three histograms as filled, colour-coded polylines over a dotted grid on a
 * half-transparent black panel, with text rows listing each histogram's most and least frequent
 * level. SetupFigures creates and styles the child figures and registers them in the cluster's
 * Figures list. UpdateFigures lays out the panel and grid from BasePosition and Size and hides
 * every graph and label. CopyFrom, given histogram results, runs UpdateFigures and then fills and
 * re-enables only the graphs and labels it has data for. Size is the only state this class writes
 * during serialization; the figures are rebuilt on load.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using FVIL.GDI;
using FVIL.Data;
using System.Windows.Forms;

namespace FVIL.Measure
{
    [Serializable()]

    public class CFvGdiHistogramData : CFviGdiCluster
    {
        /// <summary>
        /// Plot area in pixels, excluding the 16-pixel margin that UpdateFigures adds on every side
        /// of the background.
        /// </summary>
        Size m_Size = new Size(160, 120);
        CFviGdiRectangle m_Background = new CFviGdiRectangle();
        /// <summary>
        /// Five dotted rows and five dotted columns; UpdateFigures spaces them by Size divided by
        /// the array length.
        /// </summary>
        CFviGdiLineSegment[] m_GridLinesH = new CFviGdiLineSegment[5];
        CFviGdiLineSegment[] m_GridLinesV = new CFviGdiLineSegment[5];
        /// <summary>
        /// One polyline per histogram, coloured by the matching Colors entry, so at most three
        /// histograms are drawn.
        /// </summary>
        CFviGdiPolyline[] m_Graphs = new CFviGdiPolyline[3];
        Color[] m_Colors = { Color.Red, Color.Green, Color.Blue };
        /// <summary>
        /// One label per histogram for its most frequent level and one for its least frequent
        /// level.
        /// </summary>
        CFviGdiString[] m_MaxFrequency = new CFviGdiString[3];
        CFviGdiString[] m_MinFrequency = new CFviGdiString[3];

        /// <summary>
        /// Builds the panel with default figures and every graph and label hidden.
        /// </summary>
        public CFvGdiHistogramData()
        {
            // Setup figures.
            SetupFigures();
        }

        public CFvGdiHistogramData(CFviHistogramResult results)
        {
            // Setup figures.
            SetupFigures();

            // Figures must exist before CopyFrom, because it moves and enables them.
            CopyFrom(results);
        }

        public CFvGdiHistogramData(CFviHistogramResult[] results)
        {
            // Setup figures.
            SetupFigures();

            CopyFrom(results);
        }

        /// <summary>
        /// Only the "Size" entry is read back, through reflection on the runtime type's property;
        /// SetupFigures then rebuilds the figures from defaults and the restored Size.
        /// </summary>
        protected CFvGdiHistogramData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            foreach (System.Runtime.Serialization.SerializationEntry e in info)
            {
                switch (e.Name)
                {
                    case "Size":
                        {
                            System.Reflection.PropertyInfo prop = GetType().GetProperty(e.Name);
                            if (prop != null)
                            {
                                Type t = prop.PropertyType;
                                var value = info.GetValue(e.Name, t);
                                prop.SetValue(this, value, null);
                            }
                        }
                        break;
                }
            }

            // Setup figures.
            SetupFigures();
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // 基本クラスの GetObjectData を呼び出します。
            base.GetObjectData(info, context);
            // Size is the one value added here, matching the one entry the deserializing
            // constructor reads.
            info.AddValue("Size", Size);
        }

        public override object Clone()
        {
            // The new instance already has its figures from SetupFigures before CopyFrom runs.
            CFvGdiHistogramData o = new CFvGdiHistogramData();
            o.CopyFrom(this);

            return o;
        }

        /// <summary>
        /// A single result or an array of results redraws the histograms; any other source is
        /// passed to the base class. On every path the method returns this.
        /// </summary>
        public override object CopyFrom(object src)
        {
            if (ReferenceEquals(this, src))
            {
                return this;
            }

            // A single result is wrapped in a one-element array so the rest of the method handles
            // both cases the same way.
            if (src is CFviHistogramResult[] || src is CFviHistogramResult)
            {
                CFviHistogramResult[] results = null;
                if (src is CFviHistogramResult[])
                {
                    results = (CFviHistogramResult[])src;
                }
                else if (src is CFviHistogramResult)
                {
                    results = new CFviHistogramResult[1];
                    results[0] = (CFviHistogramResult)src;
                }

                // Resets the layout and hides every graph and label, so histograms and labels from
                // an earlier call do not stay visible.
                UpdateFigures();

                // With a zero width or height there is nothing to draw, so everything stays
                // hidden.
                if (Size.Width == 0 || Size.Height == 0)
                {
                    return this;
                }

                // Size copy
                if (src is CFvGdiHistogramData)
                {
                    CFvGdiHistogramData o = (CFvGdiHistogramData)src;
                    Size = o.Size;
                }

                int w = Size.Width;
                int gw = Size.Width;
                if (w <= 0)
                {
                    return this;
                }
                int h = Size.Height;

                // (x, y) is the bottom-left corner of the plot: y is the baseline, and bars grow
                // upward from it.
                double x = BasePosition.X + 16;
                double y = BasePosition.Y + 16 + Size.Height;

                // Max level
                double maxFrequency = 0.0;
                // All histograms share one vertical scale, the largest MaxFrequency among them, so
                // their heights can be compared directly.
                for (int i = 0; i < results.Length; i++)
                {
                    if (maxFrequency < results[i].MaxFrequency)
                    {
                        maxFrequency = results[i].MaxFrequency;
                    }
                }
                // Returns before any graph or label is enabled, so an all-zero input leaves the
                // panel empty.
                if (maxFrequency == 0)
                {
                    return this;
                }

                // Graph
                for (int i = 0; i < System.Math.Min(results.Length, Graphs.Length); i++)
                {
                    CFviHistogramResult result = results[i];
                    // A histogram with zero MaxFrequency keeps its graph hidden but still gets its
                    // labels below.
                    if (result.MaxFrequency == 0)
                    {
                        continue;
                    }

                    CFviGdiPolyline graph = Graphs[i];
                    graph.Enable = true;
                    // The polyline holds one point per pixel column plus two baseline points that
                    // close the filled shape.
                    if (graph.Count != w + 2)
                    {
                        graph.Resize(w + 2);
                    }
                    // Maps pixel column j to histogram bin (int)(j * Count / width). For example,
                    // 256 bins over 160 pixels gives deltaP 1.6, so column 10 reads bin 16; with
                    // fewer bins than pixels, neighbouring columns repeat a bin.
                    double deltaP = (double)result.Count / (double)gw;

                    for (int j = 0; j < w; j++)
                    {
                        double p = j * deltaP;
                        double v = result[(int)p];
                        // d is in 0..1, so the highest bin across all histograms reaches h pixels
                        // above the baseline, for example y - 120 with the default size.
                        double d = v / maxFrequency;
                        graph[j + 1] = new CFviPoint((x + j), (y - h * d));
                    }
                    // The first and last points sit on the baseline at the two ends of the plot,
                    // so the closed, filled polygon rests on the x axis.
                    graph[0] = new CFviPoint(x, y);
                    graph[gw + 1] = new CFviPoint(x + gw, y);
                }

                // Strings
                {
                    // Labels start 7 pixels inside the background's top-left corner and stack
                    // downward by each label's measured height. All max labels come first, then
                    // all min labels.
                    CFviPoint sp = Background.St;
                    double sx = sp.X + 7;
                    double sy = Background.St.Y + 7.0;
                    for (int i = 0; i < System.Math.Min(results.Length, MaxFrequency.Length); i++)
                    {
                        CFviGdiString str = MaxFrequency[i];
                        str.Enable = true;
                        // Fixed-width fields, level right-aligned in 5 columns and frequency in 9,
                        // both with no decimals, line up across rows because the font is
                        // fixed-pitch.
                        str.Text = string.Format("{0,5:0}: {1,9:0}", results[i].MaxFrequencyLevel, results[i].MaxFrequency);
                        str.Position = new CFviPoint(sx, sy);
                        CFviRectangle r = str.GetClipRect();
                        sy += r.Height;
                    }

                    for (int i = 0; i < System.Math.Min(results.Length, MinFrequency.Length); i++)
                    {
                        CFviGdiString str = MinFrequency[i];
                        str.Enable = true;
                        str.Text = string.Format("{0,5:0}: {1,9:0}", results[i].MinFrequencyLevel, results[i].MinFrequency); ;
                        str.Position = new CFviPoint(sx, sy);
                        CFviRectangle r = str.GetClipRect();
                        sy += r.Height;
                    }
                }
            }
            else
            {
                // Base class set value.
                base.CopyFrom(src);
            }

            return this;
        }

        /// <summary>
        /// The cast result is not used, so this override copies no figures.
        /// </summary>
        protected override void CopyFigures(CFviGdiCluster src)
        {
            if (src is CFvGdiHistogramData)
            {
                CFvGdiHistogramData clu = (CFvGdiHistogramData)src;
            }
        }

        /// <summary>
        /// Uses the base hash only; Size is left out.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A source of another type makes the cast throw, and that is caught and reported as not
        /// equal. Equal objects need the same Size and must also pass the base comparison.
        /// </summary>
        public override bool Equals(object src)
        {
            if (src == null)
            {
                return false;
            }

            try
            {
                CFvGdiHistogramData o = (CFvGdiHistogramData)src;

                if (this.Size != o.Size)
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

        public static bool operator ==(
            CFvGdiHistogramData ope1,
            CFvGdiHistogramData ope2)
        {
            // Casting to object avoids calling this operator again; two nulls are equal, and null
            // never equals an instance.
            if (((object)ope1) == null)
            {
                return (((object)ope2) == null);
            }

            return ope1.Equals(ope2);
        }

        public static bool operator !=(
            CFvGdiHistogramData ope1,
            CFvGdiHistogramData ope2)
        {
            return (ope1 == ope2) == false;
        }

        /// <summary>
        /// Rotates the mouse point by the negative cluster angle about Position + Axis, bringing it
        /// into the figures' unrotated frame. It then returns the 1-based index in Figures of the
        /// first figure that reports a hit, or 0 when none does.
        /// </summary>
        public override int CheckFocusMarkPosition(CFviPoint mouse, double margin)
        {
            CFviPoint org = Position + Axis;
            CFviAngle angle = new CFviAngle(-Angle.Degree);
            CFviPoint point = FVIL.Math.Rotate(mouse, org, angle);

            int enabled = 0;
            // Figures are tested in list order, so the background at index 0 is checked first.
            for (int i = 0; i < Figures.Count; i++)
            {
                CFviGdiFigure figure = Figures[i];
                if (figure.CheckFocusMarkPosition(point, margin) != 0)
                {
                    enabled = i + 1;
                    break;
                }
            }
            return enabled;
        }

        public override int Play(IntPtr hdc, double magnification)
        {
            return base.Play(hdc, magnification);
        }

        /// <summary>
        /// Creates any missing array elements and sets their fixed styles; colours, positions and
        /// visibility are left to UpdateFigures. It clears and rebuilds Figures, so calling it
        /// again does not add duplicates. Arrays replaced through the properties only reach Figures
        /// when this runs again.
        /// </summary>
        public virtual void SetupFigures()
        {
            // Background
            Background.FillAlpha = 128;
            Background.FillEnable = true;
            Background.FillColor = Color.Black;

            // Grids
            for (int i = 0; i < GridLinesH.Length; i++)
            {
                // Elements already present are reused and restyled rather than replaced.
                if (ReferenceEquals(GridLinesH[i], null))
                {
                    GridLinesH[i] = new CFviGdiLineSegment();
                }
                CFviGdiLineSegment l = GridLinesH[i];
                l.Pen.Color = Color.Yellow;
                l.Pen.Style = PenStyle.Dot;
            }

            for (int i = 0; i < GridLinesV.Length; i++)
            {
                if (ReferenceEquals(GridLinesV[i], null))
                {
                    GridLinesV[i] = new CFviGdiLineSegment();
                }
                CFviGdiLineSegment l = GridLinesV[i];
                l.Pen.Color = Color.Yellow;
                l.Pen.Style = PenStyle.Dot;
            }

            // Graphs
            for (int i = 0; i < System.Math.Min(Graphs.Length, Colors.Length); i++)
            {
                if (ReferenceEquals(Graphs[i], null))
                {
                    Graphs[i] = new CFviGdiPolyline();
                }
                CFviGdiPolyline f = Graphs[i];
                // Fill alpha 64, lower than the background's 128, lets overlapping histograms show
                // through each other.
                f.FillAlpha = 64;
                f.FillEnable = true;
                f.Close = true;
                f.Enable = false;
            }
            
            for (int i = 0; i < System.Math.Min(MaxFrequency.Length, Colors.Length); i++)
            {
                if (ReferenceEquals(MaxFrequency[i], null))
                {
                    MaxFrequency[i] = new CFviGdiString();
                }
                CFviGdiString f = MaxFrequency[i];
                // A fixed-pitch font keeps the padded columns of the label text aligned.
                f.Font.PitchAndFamily = FontPitch.Fixed;
            }

            for (int i = 0; i < System.Math.Min(MinFrequency.Length, Colors.Length); i++)
            {
                if (ReferenceEquals(MinFrequency[i], null))
                {
                    MinFrequency[i] = new CFviGdiString();
                }
                CFviGdiString f = MinFrequency[i];
                f.Font.PitchAndFamily = FontPitch.Fixed;
            }

            // Update
            UpdateFigures();

            // Figures
            Figures.Clear();
            // With the default arrays, Figures holds 20 entries in this order: background, 5 rows,
            // 5 columns, 3 graphs, 3 max labels, 3 min labels.
            Figures.Add(Background);
            foreach (CFviGdiLineSegment l in GridLinesH)
            {
                Figures.Add(l);
            }
            foreach (CFviGdiLineSegment l in GridLinesV)
            {
                Figures.Add(l);
            }
            foreach (CFviGdiPolyline g in Graphs)
            {
                Figures.Add(g);
            }
            foreach (CFviGdiString s in MaxFrequency)
            {
                Figures.Add(s);
            }
            foreach (CFviGdiString s in MinFrequency)
            {
                Figures.Add(s);
            }
        }

        /// <summary>
        /// Positions are derived only from BasePosition and Size. Every graph and label is disabled
        /// here, so only CopyFrom makes them visible again.
        /// </summary>
        public virtual void UpdateFigures()
        {
            // Calculate
            double x = BasePosition.X + 16;
            double y = BasePosition.Y + 16;
            // w and h hold the right and bottom coordinates of the plot, not its width and height.
            double w = BasePosition.X + 16 + Size.Width;
            double h = BasePosition.Y + 16 + Size.Height;

            // Background
            Background.St = new CFviPoint(x - 16, y - 16);
            Background.Ed = new CFviPoint(w + 16, h + 16);

            // Grids
            {
                double deltaH = Size.Height / (double)GridLinesH.Length;
                for (int i = 0; i < GridLinesH.Length; i++)
                {
                    CFviGdiLineSegment l = GridLinesH[i];
                    l.SX = x;
                    l.EX = w;
                    // Rows run upward from the bottom: with the defaults, deltaH is 24, so i = 0
                    // lies at y 136 and i = 4 at y 40; no row is drawn on the top edge.
                    l.SY = y + deltaH * (GridLinesH.Length - i);
                    l.EY = l.SY;
                }

                double deltaV = Size.Width / (double)GridLinesV.Length;
                for (int i = 0; i < GridLinesV.Length; i++)
                {
                    CFviGdiLineSegment l = GridLinesV[i];
                    // Columns start at the left edge: with the defaults, deltaV is 32, giving x
                    // 16, 48, 80, 112 and 144; no column is drawn on the right edge.
                    l.SX = x + deltaV * i;
                    l.EX = l.SX;
                    l.SY = y;
                    l.EY = h;
                }

                for (int i = 0; i < System.Math.Min(Graphs.Length, Colors.Length); i++)
                {
                    CFviGdiPolyline f = Graphs[i];
                    // Outline and fill share the channel colour; the fill is made translucent by
                    // the alpha set in SetupFigures.
                    f.Pen.Color = Colors[i];
                    f.FillColor = Colors[i];
                    f.Enable = false;
                }

                for (int i = 0; i < System.Math.Min(MaxFrequency.Length, Colors.Length); i++)
                {
                    CFviGdiString f = MaxFrequency[i];
                    // Each label takes the same colour as its graph, so text rows match their
                    // curves.
                    f.Color = Colors[i];
                    f.Enable = false;
                }

                for (int i = 0; i < System.Math.Min(MinFrequency.Length, Colors.Length); i++)
                {
                    CFviGdiString f = MinFrequency[i];
                    f.Color = Colors[i];
                    f.Enable = false;
                }
            }
        }

        /// <summary>
        /// Changing Size moves nothing until UpdateFigures or CopyFrom runs.
        /// </summary>
        [Category("Parameter"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.Size")]
        public Size Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
        [Category("Graph"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.Background")]
        [System.Xml.Serialization.XmlIgnore]
        public CFviGdiRectangle Background
        {
            get { return m_Background; }
            // Copies into the existing rectangle instead of replacing it, so the instance held in
            // Figures stays the one that is drawn.
            set { m_Background.CopyFrom(value); }
        }
        [Category("Graph"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.GridLinesH")]
        [System.Xml.Serialization.XmlIgnore]
        public CFviGdiLineSegment[] GridLinesH
        {
            get { return m_GridLinesH; }
            // Replaces the array reference; the old segments stay in Figures until SetupFigures
            // runs again.
            set { m_GridLinesH = value; }
        }
        [Category("Graph"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.GridLinesV")]
        [System.Xml.Serialization.XmlIgnore]
        public CFviGdiLineSegment[] GridLinesV
        {
            get { return m_GridLinesV; }
            set { m_GridLinesV = value; }
        }
        [Category("Graph"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.Graphs")]
        [System.Xml.Serialization.XmlIgnore]
        public virtual CFviGdiPolyline[] Graphs
        {
            get { return m_Graphs; }
            // Replacing this array without calling SetupFigures leaves the old polylines in
            // Figures, while CopyFrom fills the new ones.
            set { m_Graphs = value; }
        }
        [Category("Graph"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.Colors")]
        [System.Xml.Serialization.XmlIgnore]
        public virtual Color[] Colors
        {
            get { return m_Colors; }
            // Colors also limits how many graphs and labels are set up and coloured, because those
            // loops stop at the shorter of the two lengths.
            set { m_Colors = value; }
        }
        [Category("Graph"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.MaxFrequency")]
        [System.Xml.Serialization.XmlIgnore]
        [ReadOnly(false)]
        public virtual CFviGdiString[] MaxFrequency
        {
            get { return m_MaxFrequency; }
            // Labels are filled by index alongside Graphs, so entry i describes histogram i.
            set { m_MaxFrequency = value; }
        }
        [Category("Graph"), FVIL.CFviDescriptionAttribute("P:FVIL.Measure.CFvGdiHistogramData.MinFrequency")]
        [System.Xml.Serialization.XmlIgnore]
        [ReadOnly(false)]
        public virtual CFviGdiString[] MinFrequency
        {
            get { return m_MinFrequency; }
            // These are stacked below all the MaxFrequency labels, in histogram order.
            set { m_MinFrequency = value; }
        }
    }
}
