/*
 * Draws an A-scope overlay on an image view: a crosshair cursor, two sets of three ruler lines,
 * and density profiles of the image along the cursor's row and column, plus two text labels with
 * the cursor position and the pixel value under it. The constructor builds a fixed set of figures,
 * registers them in the inherited Figures collection and styles them from one static parameter
 * object that all instances share. Each Play call restyles the figures, derives the ruler spacing
 * from EffectiveRect, then runs DrawCursor, DrawRuler, DrawDensity and DrawDensityString in that
 * order before the base class plays the figures. DrawDensity sends the image to a gray, signed or
 * color parser by image type, and every geometry step reads the spacing fields that Play sets
 * first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Xml.Serialization;

using FVIL.Data;

namespace FVIL.GDI
{
    /// <summary>
    /// FVIL A-scope drawing class.
    /// </summary>
    [Serializable]
    public sealed class CFviDrawAscope : CFviOverlay
    {
        /// <summary>
        /// Identifier returned by GetOverlayID for this overlay kind.
        /// </summary>
        public const int OverlayID = 1;

        /// <summary>
        /// Style source shared by every instance; created lazily by StaticConstructor and read by
        /// _UpdateParam on every Play, so a change made through DefaultParam shows on all A-scopes
        /// at their next redraw.
        /// </summary>
        [NonSerialized]
        static private CFviDrawAscopeParam m_DrawAscopeParam;

        /// <summary>
        /// Set once the shared parameter exists, so StaticConstructor creates it only on its first
        /// call.
        /// </summary>
        static private bool m_IsStaticInitialized;

        /// <summary>
        /// Cursor in image coordinates. Play refreshes it from the mouse while Active, and it
        /// drives drawing when UseAbsoluteCursor is set.
        /// </summary>
        private CFviPoint m_AbsoluteCursorPosition;

        /// <summary>
        /// Selects between the image-space cursor, which is drawn over the visible image area, and
        /// the display-space cursor, which is clamped to EffectiveRect.
        /// </summary>
        private bool m_UseAbsoluteCursor;

        /// <summary>
        /// Vertical crosshair line; DrawCursor sets its end points on every Play.
        /// </summary>
        [XmlIgnore]
        internal CFviGdiLineSegment m_pvCursorV;

        // cursor horizon
        [XmlIgnore]
        internal CFviGdiLineSegment m_pvCursorH;

        // ruler vertical
        [XmlIgnore]
        internal List<CFviGdiLineSegment> m_pvRulerV;

        // ruler horizon
        [XmlIgnore]
        internal List<CFviGdiLineSegment> m_pvRulerH;

        // graph vertical
        [XmlIgnore]
        internal List<CFviGdiPolyline> m_pvGraphV;

        // graph horizon
        [XmlIgnore]
        internal List<CFviGdiPolyline> m_pvGraphH;

        // text density position
        [XmlIgnore]
        internal CFviGdiString m_pvTextPosition;

        // text density
        [XmlIgnore]
        internal CFviGdiString m_pvTextDensity;

        /// <summary>
        /// Width of one quarter of the width of EffectiveRect (ruler count 3 times 4 gives 12, see
        /// Play); the graphs scale pixel values against it.
        /// </summary>
        [XmlIgnore]
        internal int m_iLengW;

        /// <summary>
        /// Height of one quarter of the height of EffectiveRect; the vertical counterpart of
        /// m_iLengW.
        /// </summary>
        [XmlIgnore]
        internal int m_iLengH;

        /// <summary>
        /// X of the first vertical ruler, one m_iLengW right of the effective left edge; vertical
        /// graphs grow rightward from it.
        /// </summary>
        [XmlIgnore]
        internal int m_iBaseW;

        /// <summary>
        /// Y of the first horizontal ruler, one m_iLengH above the effective bottom; horizontal
        /// graphs grow upward from it.
        /// </summary>
        [XmlIgnore]
        internal int m_iBaseH;

        /// <summary>
        /// DrawAscope object.
        /// </summary>
        public CFviDrawAscope()
        {
            // If building the figures throws, the base resources are released before the exception
            // is rethrown, so no half-built object stays alive holding them.
            try
            {
                _Constructor();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// [ContinueSerialization Accessor Method]
        /// Constructor for deserialization. 
        /// </summary>
        /// <param name="info">The place to store serialized data.</param>
        /// <param name="context">Destination of serialized stream.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected CFviDrawAscope(SerializationInfo info, StreamingContext context)
        {
            // Builds the default figures first so that _Deserialize has objects to fill. Any
            // exception here is only written to debug output and not rethrown, so the caller gets
            // an object with whatever state was reached.
            try
            {
                _Constructor();

                _Deserialize(info,context);
            }
            catch (Exception ex)
            {
                // Debug output only; construction completes even when restoring fails.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// [ContinueSerialization Accessor Method]
        ///  serialization. 
        /// </summary>
        /// <param name="info">The object store serialized data.</param>
        /// <param name="context">Destination of serialized stream.</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public sealed override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base state goes first, then every figure and both cursor settings are stored
            // under their own key names.
            base.GetObjectData(info, context);

            info.AddValue("m_pvCursorV", m_pvCursorV);

            info.AddValue("m_pvCursorH", m_pvCursorH);

            info.AddValue("m_pvRulerV", m_pvRulerV);

            info.AddValue("m_pvRulerH", m_pvRulerH);

            info.AddValue("m_pvGraphV", m_pvGraphV);

            info.AddValue("m_pvGraphH", m_pvGraphH);

            info.AddValue("m_pvTextPosition", m_pvTextPosition);

            info.AddValue("m_pvTextDensity", m_pvTextDensity);

            // Stored through the properties, so the keys hold the image-space cursor and the mode
            // flag as they are at this moment.
            info.AddValue("AbsoluteCursorPosition", AbsoluteCursorPosition);

            info.AddValue("UseAbsoluteCursor", UseAbsoluteCursor);
        }

        /// <summary>
        /// Called from Dispose(true) before the base disposal; it has no body.
        /// </summary>
        void DisposeManaged()
        {

        }

        /// <summary>
        /// Copy this object into the new created object.
        /// </summary>
        /// <returns>Copied object.</returns>
        public sealed override object Clone()
        {
            // A fresh instance gets its own figures from _Constructor, and CopyFrom then copies
            // state into them, so the clone shares no figure objects with this one.
            CFviDrawAscope rectangle = new CFviDrawAscope();

            rectangle.CopyFrom(this);

            return rectangle;
        }

        /// <summary>
        /// Copy from object.
        /// </summary>
        /// <param name="object">copy source.</param>
        /// <returns>reference this object.</returns>
        public sealed override object CopyFrom(object @object)
        {
            // Copying onto itself is a no-op, and null is rejected with INVALID_PARAMETER.
            if (ReferenceEquals(@object, this)) return this;

            if (ReferenceEquals(@object, null))
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDrawAscope::CopyFrom");

            // Copying is left to the base CopyFrom, which is expected to reach the CopyFigures
            // override below for the A-scope figures.
            base.CopyFrom(@object);

            return this;
        }

        /// <summary>
        /// Equality comparison operator.
        /// </summary>
        /// <param name="ope1">the left operand.</param>
        /// <param name="ope2">the right operand.</param>
        /// <returns>result of operator.</returns>
        static public bool operator ==(CFviDrawAscope ope1, CFviDrawAscope ope2)
        {
            // Two nulls are equal and one null is not; otherwise the work goes to Equals.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        /// <summary>
        /// Inequality comparison operator.
        /// </summary>
        /// <param name="ope1">the left operand.</param>
        /// <param name="ope2">the right operand.</param>
        /// <returns>result of operator.</returns>
        static public bool operator !=(CFviDrawAscope ope1, CFviDrawAscope ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// Is specified object is same with this object.
        /// </summary>
        /// <param name="object">specified object.</param>
        /// <returns>Is specified object is same with this object.</returns>
        public sealed override bool Equals(object @object)
        {
            // A type test on the argument; null or any other type gives false before the cast.
            if (!GetType().IsInstanceOfType(@object))
                return false;

            try
            {
                CFviDrawAscope rectangle = (CFviDrawAscope)@object;

                // Figures are compared with their own != operators in a fixed order, and the first
                // difference returns false.
                if (m_pvCursorV != rectangle.m_pvCursorV)
                    return false;

                if (m_pvCursorH != rectangle.m_pvCursorH)
                    return false;

                // Counts are checked before the index loops, so the loops never index past the
                // shorter list.
                if (m_pvRulerV.Count != rectangle.m_pvRulerV.Count)
                    return false;

                for (int i = 0; i < rectangle.m_pvRulerV.Count; i++)
                    if (m_pvRulerV[i] != rectangle.m_pvRulerV[i])
                        return false;

                if (m_pvRulerH.Count != rectangle.m_pvRulerH.Count)
                    return false;

                for (int i = 0; i < rectangle.m_pvRulerH.Count; i++)
                    if (m_pvRulerH[i] != rectangle.m_pvRulerH[i])
                        return false;

                if (m_pvGraphV.Count != rectangle.m_pvGraphV.Count)
                    return false;

                for (int i = 0; i < rectangle.m_pvGraphV.Count; i++)
                    if (m_pvGraphV[i] != rectangle.m_pvGraphV[i])
                        return false;

                if (m_pvGraphH.Count != rectangle.m_pvGraphH.Count)
                    return false;

                for (int i = 0; i < rectangle.m_pvGraphH.Count; i++)
                    if (m_pvGraphH[i] != rectangle.m_pvGraphH[i])
                        return false;

                if (m_pvTextPosition != rectangle.m_pvTextPosition)
                    return false;

                if (m_pvTextDensity != rectangle.m_pvTextDensity)
                    return false;

                // Only when all figures match is the base state compared as well.
                return base.Equals(@object);
            }
            catch (Exception) { }

            // Reached when the comparison throws, for example on a null figure list, and the
            // objects are then treated as unequal.
            return false;
        }

        /// <summary>
        /// Hash code creating function.
        /// </summary>
        /// <returns>Hash code.</returns>
        public sealed override int GetHashCode()
        {
            // A constant hash keeps equal objects on equal hash codes whatever their figures hold,
            // at the price of every instance falling into the same hash bucket.
            return 0;
        }

        /// <summary>
        /// Overlay id getting function.
        /// </summary>
        /// <returns>Overlay id.</returns>
        public sealed override int GetOverlayID()
        {
            return OverlayID;
        }

        /// <summary>
        /// Add mouse event handler to Forms.
        /// </summary>
        /// <param name="forms">Forms to add event handler.</param>
        public sealed override void AddMouseEventHandler(Control forms)
        {
            // Subscribes the four handlers. Calling this twice subscribes them twice, and
            // DelMouseEventHandler removes one subscription per call.
            forms.MouseDown += OnMouseDown;

            forms.MouseMove += OnMouseMove;

            forms.MouseLeave += OnMouseLeave;

            forms.MouseUp += OnMouseUp;
        }

        /// <summary>
        /// Delete mouse event handler from Forms.
        /// </summary>
        /// <param name="forms">Forms to delete event handler.</param>
        public sealed override void DelMouseEventHandler(Control forms)
        {
            // Removes the same method-group delegates that AddMouseEventHandler attached.
            forms.MouseDown -= OnMouseDown;
            forms.MouseMove -= OnMouseMove;
            forms.MouseLeave -= OnMouseLeave;
            forms.MouseUp -= OnMouseUp;
        }

        /// <summary>
        /// Check initiate to grip the figure.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Mouse event arguments.</param>
        /// <param name="AllowGrip">Is allowed to grip.</param>
        public sealed override void CanMouseGrip(Object sender, MouseEventArgs e, ref bool AllowGrip)
        {
        }

        /// <summary>
        /// Check that cursor form will be changed at grip point.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Mouse event arguments.</param>
        /// <param name="AllowChange">Is allowed to change cursor form.</param>
        public sealed override void CanChangeCursor(Object sender, MouseEventArgs e, ref bool AllowChange)
        {
        }

        /// <summary>
        /// Drawing overlay function.
        /// </summary>
        /// <param name="hdc">Device context handle.</param>
        /// <param name="region">Area to drawing.</param>
        /// <returns>Error code. (eFVI_NORMAL_TERMINATION is normal.)</returns>
        public sealed override int Play(IntPtr hdc, Rectangle region)
        {
            // Draws when either flag is set, and returns 0 without touching the figures when both
            // are clear.
            if (!Enable && !Active)
                return 0;

            // Styles are reapplied on every draw, so DefaultParam changes take effect without
            // rebuilding the overlay.
            _UpdateParam();

            CFviRectangle effecrect = EffectiveRect;
            // With three rulers the divisor is 12. For example, an effective width of 600 gives
            // m_iLengW = 50 and m_iBaseW = Left + 50, so the rulers land at Left + 50, + 100 and +
            // 150.
            int size = m_pvRulerV.Count * 4;

            m_iLengW = (int)(effecrect.Width / size);
            m_iBaseW = (int)(effecrect.Left + m_iLengW);

            // Same for height. For example, a height of 480 gives m_iLengH = 40, and the
            // horizontal rulers land at Bottom - 40, - 80 and - 120.
            size = m_pvRulerH.Count * 4;
            m_iLengH = (int)(effecrect.Height / size);
            m_iBaseH = (int)(effecrect.Bottom - m_iLengH);

            // While Active, the clamped mouse position is converted to image coordinates and
            // stored, so switching to UseAbsoluteCursor later keeps the last position the mouse
            // pointed at.
            if (Active)
            {
                Point point = EffectiveCursorPosition;
                var posit = DPtoIP(point, ScalingMode.TopLeft);

                AbsoluteCursorPosition = posit;
            }

            // Must follow the spacing computation above, because DrawRuler and the density parsers
            // read m_iLengW, m_iLengH, m_iBaseW and m_iBaseH.
            DrawCursor();

            DrawRuler();

            DrawDensity();

            DrawDensityString();

            // The base class finishes the call with the figures as they were updated here.
            return base.Play(hdc, region);
        }

        /// <summary>
        /// Position of effective cursor.
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviDrawAscope.EffectiveCursorPosition")]
        [Category("Parameter")]
        public Point EffectiveCursorPosition
        {
            get
            {
                // Clamps the inherited CursorPosition into EffectiveRect: X into [Left, Right - 1]
                // and Y into [Top, Bottom - 1]. For example, with Left 0 and Right 640, X = 700
                // becomes 639 and X = -5 becomes 0.
                Point point;
                CFviRectangle rect = EffectiveRect;

                point = CursorPosition;

                int iRbound = (int)(rect.Right - 1);

                if (point.X > iRbound)
                    point.X = (int)(rect.Right - 1);

                int iLbound = (int)(rect.Left);

                if (point.X < iLbound)
                    point.X = (int)(rect.Left);

                int iBbound = (int)(rect.Bottom - 1);

                if (point.Y > iBbound)
                    point.Y = (int)(rect.Bottom - 1);

                int iTbound = (int)(rect.Top);

                if (point.Y < iTbound)
                    point.Y = (int)(rect.Top);

                return point;
            }
        }

        /// <summary>
        /// Position of absolute cursor.
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviDrawAscope.EffectiveCursorPosition")]
        [Category("Parameter")]
        public CFviPoint AbsoluteCursorPosition
        {
            // Image-space cursor; a plain stored value with no clamping, which the draw methods
            // apply themselves.
            get { return m_AbsoluteCursorPosition; }
            set { m_AbsoluteCursorPosition = value; }
        }

        /// <summary>
        /// Using absolute coordinates of cursor.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GDI.CFviDrawAscope.UseAbsoluteCursor")]
        public bool UseAbsoluteCursor
        {
            get { return m_UseAbsoluteCursor; }
            set { m_UseAbsoluteCursor = value; }
        }

        /// <summary>
        /// Copies the graphics figures.
        /// </summary>
        /// <param name="object">source object.</param>
        protected sealed override void CopyFigures(CFviOverlay @object)
        {
            // Copies only from another A-scope. Each loop runs over this object's list and indexes
            // the source list at the same positions, which relies on both lists having been built
            // by _Constructor with the same sizes.
            if (GetType().IsInstanceOfType(@object))
            {
                CFviDrawAscope drawAscope = (CFviDrawAscope)@object;

                m_pvCursorV.CopyFrom(drawAscope.m_pvCursorV);
                m_pvCursorH.CopyFrom(drawAscope.m_pvCursorH);

                for (int i = 0; i < m_pvRulerV.Count; i++)
                    m_pvRulerV[i].CopyFrom(drawAscope.m_pvRulerV[i]);

                for (int i = 0; i < m_pvRulerH.Count; i++)
                    m_pvRulerH[i].CopyFrom(drawAscope.m_pvRulerH[i]);

                for (int i = 0; i < m_pvGraphV.Count; i++)
                    m_pvGraphV[i].CopyFrom(drawAscope.m_pvGraphV[i]);

                for (int i = 0; i < m_pvGraphH.Count; i++)
                    m_pvGraphH[i].CopyFrom(drawAscope.m_pvGraphH[i]);

                m_pvTextPosition.CopyFrom(drawAscope.m_pvTextPosition);
                m_pvTextDensity.CopyFrom(drawAscope.m_pvTextDensity);

                // The cursor settings are copied too, so a copy draws at the same place in the
                // same mode.
                AbsoluteCursorPosition = drawAscope.AbsoluteCursorPosition;
                UseAbsoluteCursor = drawAscope.UseAbsoluteCursor;
            }
        }

        /// <summary>
        /// Handling of mouse down event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">mouse event arguments.</param>
        protected void OnMouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handling of mouse move event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">mouse event arguments.</param>
        protected void OnMouseMove(object sender, MouseEventArgs e)
        {
            // While Active, each mouse move repaints the sender, and that repaint runs Play again
            // with the new cursor.
            if (Active && !ReferenceEquals(sender, null))
                ((Control)sender).Refresh();
        }

        /// <summary>
        /// Handling of mouse up event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">mouse event arguments.</param>
        protected void OnMouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handling of mouse leave event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event arguments.</param>
        protected void OnMouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates the shared default parameter once.
        /// </summary>
        static private void StaticConstructor()
        {
            // Lazy creation of the shared parameter; every later call leaves the existing instance
            // in place.
            if (!m_IsStaticInitialized)
            {
                m_IsStaticInitialized = true;
                m_DrawAscopeParam = new CFviDrawAscopeParam();
            }
        }

        /// <summary>
        /// The common constructor function.
        /// </summary>
        internal void _Constructor()
        {
            // Must run before _UpdateParam at the end of this method, which reads the shared
            // parameter.
            StaticConstructor();

            Active = false;

            Enable = false;

            Scaling = false;

            // A fresh overlay is neither enabled nor active, so Play draws nothing until one of
            // the two flags is set.
            ScalingMode = ScalingMode.Center;

            m_pvCursorV = new CFviGdiLineSegment();

            m_pvCursorH = new CFviGdiLineSegment();

            m_pvRulerV = new List<CFviGdiLineSegment>();
            // Three vertical rulers; Play's divisor of Count * 4 depends on this count.
            for (uint i = 3; i > 0; --i)
                m_pvRulerV.Add(new CFviGdiLineSegment());

            m_pvRulerH = new List<CFviGdiLineSegment>();
            for (uint i = 3; i > 0; --i)
                m_pvRulerH.Add(new CFviGdiLineSegment());

            m_pvGraphV = new List<CFviGdiPolyline>();
            // Seven graphs per direction, one per color in _UpdateParam. The gray merge path uses
            // indices 0 to 2, the single-channel gray and signed paths use index 1, and the color
            // path uses 0 to 2.
            for (uint i = 7; i > 0; --i)
                m_pvGraphV.Add(new CFviGdiPolyline());

            m_pvGraphH = new List<CFviGdiPolyline>();
            for (uint i = 7; i > 0; --i)
                m_pvGraphH.Add(new CFviGdiPolyline());

            m_pvTextPosition = new CFviGdiString();

            m_pvTextDensity = new CFviGdiString();

            // Registers the figures in the inherited collection only once, because the same
            // objects are updated in place on every Play.
            _ArrangeFigures();

            // Applies the shared styles right away, so even a figure that has not been played yet
            // carries the current pens and fonts.
            _UpdateParam();
        }

        /// <summary>
        /// figures are arranged to collection.
        /// </summary>
        internal void _ArrangeFigures()
        {
            Figures.Add(m_pvCursorV);

            Figures.Add(m_pvCursorH);

            for (int i = 0; i < m_pvRulerV.Count; i++)
                Figures.Add(m_pvRulerV[i]);

            for (int i = 0; i < m_pvRulerH.Count; i++)
                Figures.Add(m_pvRulerH[i]);

            for (int i = 0; i < m_pvGraphV.Count; i++)
                Figures.Add(m_pvGraphV[i]);

            for (int i = 0; i < m_pvGraphH.Count; i++)
                Figures.Add(m_pvGraphH[i]);

            Figures.Add(m_pvTextPosition);
            Figures.Add(m_pvTextDensity);
        }

        /// <summary>
        /// load the paramater.
        /// </summary>
        internal void _UpdateParam()
        {
            // Both cursor lines share one pen setting, and all rulers share another.
            m_pvCursorV.Pen = m_DrawAscopeParam.CursorPen;

            m_pvCursorH.Pen = m_DrawAscopeParam.CursorPen;

            for (int i = 0; i < m_pvRulerV.Count; i++)
                m_pvRulerV[i].Pen = m_DrawAscopeParam.RulerPen;

            for (int i = 0; i < m_pvRulerH.Count; i++)
                m_pvRulerH[i].Pen = m_DrawAscopeParam.RulerPen;

            // The graph at index i gets color i modulo 7, so the seven graphs come out red, green,
            // blue, cyan, magenta, yellow and gray, in that order. A three-channel merge therefore
            // plots in red, green and blue, and the single-channel paths at index 1 plot in green.
            Color[] color = new Color[] { Color.Red, Color.Green, Color.Blue
                , Color.Cyan, Color.Magenta, Color.Yellow, Color.Gray };

            // The color is set after the graph pen is assigned, which overrides the color from
            // GraphPen on each graph.
            for (int i = 0; i < m_pvGraphV.Count; i++)
            {
                m_pvGraphV[i].Pen = m_DrawAscopeParam.GraphPen;
                m_pvGraphV[i].Pen.Color = color[i % color.Length];
            }

            for (int i = 0; i < m_pvGraphH.Count; i++)
            {
                m_pvGraphH[i].Pen = m_DrawAscopeParam.GraphPen;
                m_pvGraphH[i].Pen.Color = color[i % color.Length];
            }

            // Both labels take the same color, background, background mode, font face and height
            // from the shared parameter.
            m_pvTextPosition.Color = m_DrawAscopeParam.TextColor;
            m_pvTextPosition.BkColor = m_DrawAscopeParam.TextBkColor;
            m_pvTextPosition.BkMode = m_DrawAscopeParam.TextBkMode;

            m_pvTextPosition.Font.FaceName = m_DrawAscopeParam.TextFontName;
            m_pvTextPosition.Font.Height = m_DrawAscopeParam.TextFontSize;

            m_pvTextDensity.Color = m_DrawAscopeParam.TextColor;
            m_pvTextDensity.BkColor = m_DrawAscopeParam.TextBkColor;
            m_pvTextDensity.BkMode = m_DrawAscopeParam.TextBkMode;

            m_pvTextDensity.Font.FaceName = m_DrawAscopeParam.TextFontName;
            m_pvTextDensity.Font.Height = m_DrawAscopeParam.TextFontSize;

        }

        #region draw
        
        /// <summary>
        /// cursor drawing.
        /// </summary>
        internal void DrawCursor()
        {
            // In absolute mode the image-space cursor and the corners of VisibleRect are mapped to
            // display coordinates with TopLeft scaling, so the crosshair spans only the visible
            // image area.
            if (UseAbsoluteCursor)
            {
                CFviRectangle rect = VisibleRect;
                var st = rect.St;
                var dpSt = IPtoDP(st, ScalingMode.TopLeft);

                var ed = rect.Ed;
                var dpEd = IPtoDP(ed, ScalingMode.TopLeft);

                var cursor = AbsoluteCursorPosition;
                var dpCursor = IPtoDP(cursor, ScalingMode.TopLeft);

                // The vertical line takes the cursor's X from the top edge to the bottom edge, and
                // the horizontal line below takes the cursor's Y from the left edge to the right
                // edge.
                var point = new CFviPoint(dpCursor.X, dpSt.Y);
                m_pvCursorV.St = point;

                point = new CFviPoint(dpCursor.X, dpEd.Y);
                m_pvCursorV.Ed = point;

                point = new CFviPoint(dpSt.X, dpCursor.Y);
                m_pvCursorH.St = point;

                point = new CFviPoint(dpEd.X, dpCursor.Y);
                m_pvCursorH.Ed = point;
            }
            else
            {
                // In display mode the crosshair runs from edge to edge of EffectiveRect through
                // the clamped mouse position.
                CFviRectangle rect = EffectiveRect;
                CFviPoint point;
                var cursor = EffectiveCursorPosition;

                point = new CFviPoint(cursor.X, rect.Top);
                m_pvCursorV.St = point;

                point = new CFviPoint(cursor.X, rect.Bottom);
                m_pvCursorV.Ed = point;

                point = new CFviPoint(rect.Left, cursor.Y);
                m_pvCursorH.St = point;

                point = new CFviPoint(rect.Right, cursor.Y);
                m_pvCursorH.Ed = point;
            }
        }

        /// <summary>
        /// ruler drawing.
        /// </summary>
        internal void DrawRuler()
        {
            // Vertical rulers step right from m_iBaseW by m_iLengW, and horizontal rulers step up
            // from m_iBaseH by m_iLengH, each spanning the full effective rectangle.
            CFviRectangle rect = EffectiveRect;

            for (int i = 0; i < m_pvRulerV.Count; i++)
            {
                var st = new CFviPoint(((m_iLengW * i) + m_iBaseW), rect.Top);
                m_pvRulerV[i].St = st;

                var ed = new CFviPoint(((m_iLengW * i) + m_iBaseW), rect.Bottom);
                m_pvRulerV[i].Ed = ed;
            }

            for (int i = 0; i < m_pvRulerH.Count; i++)
            {
                var st = new CFviPoint(rect.Left, (m_iBaseH - (m_iLengH * i)));
                m_pvRulerH[i].St = st;

                var ed = new CFviPoint(rect.Right, (m_iBaseH - (m_iLengH * i)));
                m_pvRulerH[i].Ed = ed;
            }
        }

        /// <summary>
        /// graph drawing.
        /// </summary>
        internal void DrawDensity()
        {
            int size_w, size_h;

            // The point count per graph follows the mode. In absolute mode there is one point per
            // image row or column; for example, a 640x480 image gives vertical graphs 480 points
            // and horizontal graphs 640 points. In display mode there is one point per display row
            // or column of EffectiveRect.
            if (UseAbsoluteCursor)
            {
                size_w = Math.Abs(ImageSize.Height);
                size_h = Math.Abs(ImageSize.Width);
            }
            else
            {
                CFviRectangle rect = EffectiveRect;
                size_w = Math.Abs((int)rect.Height);
                size_h = Math.Abs((int)rect.Width);
            }

            // Every graph is resized and hidden first, and the parsers enable only the ones they
            // fill, so stale profiles from an earlier image type never show.
            for (int i = 0; i < m_pvGraphV.Count; i++)
            {
                m_pvGraphV[i].Resize(size_w);
                m_pvGraphV[i].Enable = false;
            }

            for (int i = 0; i < m_pvGraphH.Count; i++)
            {
                m_pvGraphH[i].Resize(size_h);
                m_pvGraphH[i].Enable = false;
            }

            // With no image, the graphs stay hidden and only the cursor and rulers are drawn.
            if (!ReferenceEquals(Image, null))
            {
                switch (Image.ImageType)
                {
                    case ImageType.Gray:
                        {
                            // A single channel is plotted in graph 1, and only when DisplayChannel
                            // is a valid channel index.
                            if (DisplayChannel < Image.Channel)
                                _ParseDensityForGray((uint)DisplayChannel, 1);
                            break;
                        }
                    case ImageType.GrayU8:
                    case ImageType.GrayU16:
                    case ImageType.GrayU32:
                        {
                            // An unsigned three-channel image in Merge mode plots each channel i
                            // in graph i (red, green, blue). In any other case only the displayed
                            // channel is plotted, in graph 1.
                            if (PixelMode == PixelMode.Merge && Image.Channel == 3)
                                for (int i = 0; i < Image.Channel; i++)
                                    _ParseDensityForGray((uint)i, i);

                            else if (DisplayChannel < Image.Channel)
                                _ParseDensityForGray((uint)DisplayChannel, 1);

                            break;
                        }
                    case ImageType.GrayS16:
                    case ImageType.GrayS32:
                    case ImageType.GrayF32:
                    case ImageType.GrayF64:
                    // Signed and floating-point types are plotted centered on the middle ruler by
                    // _ParseDensityForSigned. Image types not listed here leave all graphs hidden.
                    case ImageType.GrayS64: _ParseDensityForSigned(); break;

                    // Color images plot R, G and B of the displayed channel in graphs 0 to 2.
                    case ImageType.RGB:
                    case ImageType.RGBA:
                        {
                            _ParseDensityForColor();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// density drawing.
        /// </summary>
        internal void DrawDensityString()
        {
            // The labels are left untouched when there is no image.
            if (ReferenceEquals(Image, null)) return;

            Point point;
            CFviPoint cursor, position;

            if (UseAbsoluteCursor)
            {
                cursor = AbsoluteCursorPosition;

                // The image-space cursor is clamped into [0, Width - 1] x [0, Height - 1] so that
                // the pixel reads below stay inside the image. The clamp works on a local copy,
                // and the stored AbsoluteCursorPosition is left unchanged.
                if (cursor.X < 0) cursor.X = 0;

                if (cursor.Y < 0) cursor.Y = 0;

                if (cursor.X > ImageSize.Width - 1)
                    cursor.X = ImageSize.Width - 1;

                if (cursor.Y > ImageSize.Height - 1)
                    cursor.Y = ImageSize.Height - 1;

                // In absolute mode the label shows the clamped image position, and the text is
                // anchored at its display mapping.
                position = new CFviPoint(cursor.X, cursor.Y);
                point = IPtoDP(cursor, ScalingMode.TopLeft);
            }
            else
            {
                point = EffectiveCursorPosition;
                cursor = DPtoIP(point, ScalingMode.TopLeft);

                // The sampled pixel always comes from the TopLeft mapping. At magnifications above
                // 1, the displayed position uses the overlay's own ScalingMode (Center by default)
                // instead, so the shown coordinates can differ from the sampled pixel by a
                // fraction.
                if(Magnification <= 1)
                    position = DPtoIP(point, ScalingMode.TopLeft);
                else
                    position = DPtoIP(point, this.ScalingMode);
            }

            // X and Y are shown in fixed-point format with the culture's default decimals, next to
            // the displayed channel.
            m_pvTextPosition.Text = string.Format("X:{0:F} Y:{1:F} CH:{2}"
                , position.X, position.Y, DisplayChannel);

            // The type name alone is the fallback text, kept when the channel index is out of
            // range or the type has no case below.
            m_pvTextDensity.Text = Image.ImageType.ToString();

            switch (Image.ImageType)
            {
                case ImageType.Gray:
                    {
                        if (DisplayChannel < Image.Channel)
                            m_pvTextDensity.Text = string.Format("{0}: {1}"
                                , Image.ImageType.ToString()
                                , Image.GetPixelI64(DisplayChannel, (int)cursor.X, (int)cursor.Y));

                        break;
                    }
                case ImageType.GrayU8:
                case ImageType.GrayU16:
                case ImageType.GrayU32:
                    {
                        // Merged three-channel unsigned images show all three channel values as R,
                        // G and B, whatever DisplayChannel is.
                        if (PixelMode == PixelMode.Merge && Image.Channel == 3)
                        {
                            uint r = (uint)Image.GetPixelI64(0, (int)cursor.X, (int)cursor.Y);
                            uint g = (uint)Image.GetPixelI64(1, (int)cursor.X, (int)cursor.Y);
                            uint b = (uint)Image.GetPixelI64(2, (int)cursor.X, (int)cursor.Y);

                            m_pvTextDensity.Text = string.Format("{0}x3: R:{1} G:{2} B:{3}"
                                , Image.ImageType.ToString(), r, g, b);
                        }
                        else if (DisplayChannel < Image.Channel)
                            m_pvTextDensity.Text = string.Format("{0}: {1}"
                                , Image.ImageType.ToString()
                                , Image.GetPixelI64(DisplayChannel, (int)cursor.X, (int)cursor.Y));

                        break;
                    }
                case ImageType.GrayS16:
                case ImageType.GrayS32:
                case ImageType.GrayS64:
                    {
                        if (DisplayChannel < Image.Channel)
                            m_pvTextDensity.Text = string.Format("{0}: {1}"
                                , Image.ImageType.ToString()
                                , Image.GetPixelI64(DisplayChannel, (int)cursor.X, (int)cursor.Y));

                        break;
                    }

                case ImageType.GrayF32:
                case ImageType.GrayF64:
                    {
                        if (DisplayChannel < Image.Channel)
                        {
                            // Floating-point values use "#.000000", so 0.5 shows as ".500000" and
                            // 0 as ".000000", since the optional digit drops a leading zero.
                            var f64 = Image.GetPixelD64(DisplayChannel, (int)cursor.X, (int)cursor.Y);

                            m_pvTextDensity.Text = string.Format("{0}: {1}"
                                , Image.ImageType.ToString(), f64.ToString("#.000000"));
                        }

                        break;
                    }

                case ImageType.RGB:
                    {
                        if (DisplayChannel < Image.Channel)
                        {
                            // RGB and RGBA differ only in the alpha value that is added to the
                            // RGBA text.
                            var color = Image.GetPixelRGB(DisplayChannel, (int)cursor.X, (int)cursor.Y);

                            m_pvTextDensity.Text = string.Format("{0} R:{1} G:{2} B:{3}"
                                , Image.ImageType.ToString()
                                , color.R, color.G, color.B);
                        }

                        break;
                    }
                case ImageType.RGBA:
                    {
                        if (DisplayChannel < Image.Channel)
                        {
                            var color = Image.GetPixelRGB(DisplayChannel, (int)cursor.X, (int)cursor.Y);

                            m_pvTextDensity.Text = string.Format("{0} R:{1} G:{2} B:{3} A:{4}"
                                , Image.ImageType.ToString()
                                , color.R, color.G, color.B, color.A);
                        }

                        break;
                    }
            }

            // place the texts beside the cursor, flipping them at the display edges
            CFviGdiString textPosition = m_pvTextPosition;
            CFviGdiString textDensity = m_pvTextDensity;

            // The clip rectangles are read after both texts have been set above, so their sizes
            // match the strings that will be drawn.
            CFviRectangle display = new CFviRectangle(DisplayRect);
            CFviRectangle positionClip = textPosition.GetClipRect();
            CFviRectangle densityClip = textDensity.GetClipRect();

            // The block is as wide as the wider label and as tall as both labels stacked.
            double textWidth = System.Math.Max(positionClip.Width, densityClip.Width);
            double textHeight = densityClip.Height + positionClip.Height;

            // The default placement is 16 px right of and below the cursor, with the density label
            // directly under the position label.
            textPosition.Position = new CFviPoint(point.X + 16, point.Y + 16);
            double textTop = point.Y + 16;
            textDensity.Position = new CFviPoint(point.X + 16, positionClip.Height + textTop);

            TextAlign align = TextAlign.NoUpdateCP;

            double textRight = point.X + 16 + textWidth;
            // If the block would reach within 16 px of the display's right edge, both labels move
            // 16 px left of the cursor and are right-aligned. For example, with the cursor at X
            // 500, a text width of 120 and Ed.X 600, the right edge 636 is not below 584, so the
            // labels flip.
            if (!(textRight < display.Ed.X - 16))
            {
                align = TextAlign.Right;
                textPosition.Position = new CFviPoint(point.X - 16, textPosition.Position.Y);
                textDensity.Position = new CFviPoint(point.X - 16, textDensity.Position.Y);
            }

            double textBottom = point.Y + 16 + textHeight;
            // If the block would reach within 16 px of the bottom, the labels go above the cursor
            // with bottom alignment: the density label's bottom sits at Y - 16, and the position
            // label is placed one density-label height above it.
            if (!(textBottom < display.Ed.Y - 16))
            {
                align = align | TextAlign.Bottom;
                textDensity.Position = new CFviPoint(textDensity.Position.X, point.Y - 16);
                double textBase = point.Y - 16;
                textPosition.Position = new CFviPoint(textPosition.Position.X, textBase - densityClip.Height);
            }

            // Both labels share one alignment, so a flip applies to the pair together.
            textPosition.Align = align;
            textDensity.Align = align;
        }

        /// <summary>
        /// Drawing graph under the greyscale.
        /// </summary>
        /// <param name="channel">display channel.</param>
        internal void _ParseDensityForGray(uint channel, int index)
        {
            // Plots one channel of an unsigned gray image into graph[index] of each direction,
            // scaling values against the type's full range. Other types return without drawing.
            if (ReferenceEquals(Image, null)) return;

            double maxValue;

            switch (Image.ImageType)
            {
                // Values are clamped to maxValue, which is 1 for this type and 256 for GrayU8.
                case ImageType.Gray: maxValue = 1; break;
                case ImageType.GrayU8: maxValue = 256; break;
                case ImageType.GrayU16:
                // The range comes from the bit depth; for example, Depth 12 gives 1 << 12 = 4096.
                case ImageType.GrayU32: maxValue = (1L << Image.Depth); break;
                default: return;
            }

            // One scanner over the requested channel serves both the vertical and the horizontal
            // profile.
            CFviRectangle rect = EffectiveRect;
            var scanner = Image.GetPixelScanner((int)channel);

            // In absolute mode image rows and columns are read directly at the clamped image
            // cursor and spread proportionally across EffectiveRect.
            if (UseAbsoluteCursor)
            {
                var cursor = AbsoluteCursorPosition;

                if (cursor.X < 0) cursor.X = 0;

                if (cursor.Y < 0) cursor.Y = 0;

                if (cursor.X > ImageSize.Width - 1)
                    cursor.X = ImageSize.Width - 1;

                if (cursor.Y > ImageSize.Height - 1)
                    cursor.Y = ImageSize.Height - 1;

                // A negative index or one past the list size skips that direction instead of
                // failing.
                if (0 <= index)
                {
                    if (index < m_pvGraphV.Count)
                    {
                        CFviGdiPolyline pvGraphV = m_pvGraphV[index];
                        pvGraphV.Enable = true;

                        for (int y = 0; y < pvGraphV.Count; y++)
                        {
                            double lum = scanner.GetPixelD64((int)cursor.X, y);

                            if (lum > maxValue) lum = maxValue;

                            // The value is scaled to two ruler spacings from m_iBaseW. For
                            // example, with m_iLengW = 50, maxValue = 256 and lum = 128, n = 100 *
                            // 0.5 = 50, which lands on the second ruler.
                            int n = (int)(((m_iLengW << 1) * (lum / maxValue)));

                            // Image row y maps proportionally into the rectangle; for example,
                            // with a rect height of 240 and an image height of 480, row 100 lands
                            // 50 px below rect.Y.
                            var num = (rect.Height * y) / ImageSize.Height;

                            var pt = new CFviPoint((m_iBaseW + n), (rect.Y + num));

                            pvGraphV[y] = pt;
                        }
                    }

                    if (index < m_pvGraphH.Count)
                    {
                        CFviGdiPolyline pvGraphH = m_pvGraphH[index];
                        pvGraphH.Enable = true;

                        for (int x = 0; x < pvGraphH.Count; x++)
                        {
                            // The horizontal profile reads along the cursor's row and plots upward
                            // from m_iBaseH by up to 2 * m_iLengH.
                            double lum = scanner.GetPixelD64(x, (int)cursor.Y);

                            if (lum > maxValue) lum = maxValue;

                            int n = (int)(((m_iLengH << 1) * (lum / maxValue)));

                            var num = (rect.Width * x) / ImageSize.Width;

                            var pt = new CFviPoint((rect.X + num), (m_iBaseH - n));

                            pvGraphH[x] = pt;
                        }
                    }
                }
            }
            else
            {
                // In display mode each display row or column of EffectiveRect is mapped back to an
                // image pixel, so the profile follows the current zoom and pan.
                var point = EffectiveCursorPosition;

                if (0 <= index)
                {
                    if (index < m_pvGraphV.Count)
                    {
                        CFviGdiPolyline pvGraphV = m_pvGraphV[index];
                        pvGraphV.Enable = true;

                        for (int y = 0; y < pvGraphV.Count; y++)
                        {
                            // One sample per display row at the cursor's X, mapped with TopLeft
                            // scaling to match the cursor and label mapping.
                            var pos = new Point(point.X, (int)rect.Top + y);
                            var now = DPtoIP(pos, ScalingMode.TopLeft);

                            double lum = scanner.GetPixelD64((int)now.X, (int)now.Y);

                            if (lum > maxValue) lum = maxValue;

                            // Same scaling as in absolute mode; only the sample positions differ.
                            int n = (int)(((m_iLengW << 1) * (lum / maxValue)));

                            var pt = new CFviPoint((m_iBaseW + n), (rect.Y + y));

                            pvGraphV[y] = pt;
                        }
                    }

                    if (index < m_pvGraphH.Count)
                    {
                        CFviGdiPolyline pvGraphH = m_pvGraphH[index];
                        pvGraphH.Enable = true;

                        for (int x = 0; x < pvGraphH.Count; x++)
                        {
                            var pos = new Point((int)rect.Left + x, point.Y);
                            var now = DPtoIP(pos, ScalingMode.TopLeft);

                            double lum = scanner.GetPixelD64((int)now.X, (int)now.Y);

                            if (lum > maxValue) lum = maxValue;

                            int n = (int)(((m_iLengH << 1) * (lum / maxValue)));

                            var pt = new CFviPoint((rect.X + x), (m_iBaseH - n));

                            pvGraphH[x] = pt;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draw the graph at the color image.
        /// </summary>
        internal void _ParseDensityForColor()
        {
            // Plots R, G and B of the displayed channel into graphs 0 to 2 of each direction.
            // Non-color types and an out-of-range channel return before anything is enabled.
            if (ReferenceEquals(Image, null)) return;

            switch (Image.ImageType)
            {
                case ImageType.RGB:
                case ImageType.RGBA: break;
                default: return;
            }

            int channel = DisplayChannel;

            if (channel >= Image.Channel) return;

            CFviRectangle rect = EffectiveRect;
            var scanner = Image.GetPixelScanner(channel);

            if (UseAbsoluteCursor)
            {
                var cursor = AbsoluteCursorPosition;

                if (cursor.X < 0) cursor.X = 0;

                if (cursor.Y < 0) cursor.Y = 0;

                if (cursor.X > ImageSize.Width - 1)
                    cursor.X = ImageSize.Width - 1;

                if (cursor.Y > ImageSize.Height - 1)
                    cursor.Y = ImageSize.Height - 1;

                // Indices 0 to 2 exist because _Constructor always builds seven graphs per
                // direction.
                CFviGdiPolyline pvRGraphV = m_pvGraphV[0];
                CFviGdiPolyline pvGGraphV = m_pvGraphV[1];
                CFviGdiPolyline pvBGraphV = m_pvGraphV[2];

                pvRGraphV.Enable = true;
                pvGGraphV.Enable = true;
                pvBGraphV.Enable = true;

                for (int y = 0; y < pvRGraphV.Count; y++)
                {
                    Color lum = scanner.GetPixelRGB((int)cursor.X, y);

                    // Multiplication binds tighter than the shift, so this is (R * m_iLengW) * 2 /
                    // 255. For example, R = 255 with m_iLengW = 50 gives 100, the second ruler,
                    // and R = 0 stays on m_iBaseW.
                    int r = (lum.R * m_iLengW << 1) / 255;
                    int g = (lum.G * m_iLengW << 1) / 255;
                    int b = (lum.B * m_iLengW << 1) / 255;
                    // The three graphs share the same row position and differ only in their value
                    // offset.
                    var num = (rect.Height * y) / ImageSize.Height;

                    var pos = rect.Y + num;

                    var pt = new CFviPoint((m_iBaseW + r), pos);
                    pvRGraphV[y] = pt;

                    pt = new CFviPoint((m_iBaseW + g), pos);
                    pvGGraphV[y] = pt;

                    pt = new CFviPoint((m_iBaseW + b), pos);
                    pvBGraphV[y] = pt;
                }

                CFviGdiPolyline pvRGraphH = m_pvGraphH[0];
                CFviGdiPolyline pvGGraphH = m_pvGraphH[1];
                CFviGdiPolyline pvBGraphH = m_pvGraphH[2];

                pvRGraphH.Enable = true;
                pvGGraphH.Enable = true;
                pvBGraphH.Enable = true;

                for (int x = 0; x < pvRGraphH.Count; x++)
                {
                    Color lum = scanner.GetPixelRGB(x, (int)cursor.Y);

                    int r = (lum.R * m_iLengH << 1) / 255;
                    int g = (lum.G * m_iLengH << 1) / 255;
                    int b = (lum.B * m_iLengH << 1) / 255;
                    var num = (rect.Width * x) / ImageSize.Width;

                    var pos = rect.X + num;

                    var pt = new CFviPoint(pos, (m_iBaseH - r));
                    pvRGraphH[x] = pt;

                    pt = new CFviPoint(pos, (m_iBaseH - g));
                    pvGGraphH[x] = pt;

                    pt = new CFviPoint(pos, (m_iBaseH - b));
                    pvBGraphH[x] = pt;
                }
            }
            else
            {
                // Display-mode sampling works as in the gray parser, one display row or column per
                // point, mapped with TopLeft.
                var point = EffectiveCursorPosition;

                CFviGdiPolyline pvRGraphV = m_pvGraphV[0];
                CFviGdiPolyline pvGGraphV = m_pvGraphV[1];
                CFviGdiPolyline pvBGraphV = m_pvGraphV[2];

                pvRGraphV.Enable = true;
                pvGGraphV.Enable = true;
                pvBGraphV.Enable = true;

                for (int y = 0; y < pvRGraphV.Count; y++)
                {
                    // The pixel under this display row is sampled at the cursor's X, and the graph
                    // point sits at the same display row.
                    var pos = new Point(point.X, (int)rect.Top + y);
                    var now = DPtoIP(pos, ScalingMode.TopLeft);
                    Color lum = scanner.GetPixelRGB((int)now.X, (int)now.Y);

                    int r = (lum.R * m_iLengW << 1) / 255;
                    int g = (lum.G * m_iLengW << 1) / 255;
                    int b = (lum.B * m_iLengW << 1) / 255;
                    double endY = y;

                    var pt = new CFviPoint((m_iBaseW + r), (rect.Y + endY));
                    pvRGraphV[y] = pt;

                    pt = new CFviPoint((m_iBaseW + g), (rect.Y + endY));
                    pvGGraphV[y] = pt;

                    pt = new CFviPoint((m_iBaseW + b), (rect.Y + endY));
                    pvBGraphV[y] = pt;
                }

                CFviGdiPolyline pvRGraphH = m_pvGraphH[0];
                CFviGdiPolyline pvGGraphH = m_pvGraphH[1];
                CFviGdiPolyline pvBGraphH = m_pvGraphH[2];

                pvRGraphH.Enable = true;
                pvGGraphH.Enable = true;
                pvBGraphH.Enable = true;

                for (int x = 0; x < pvRGraphH.Count; x++)
                {
                    var pos = new Point((int)rect.Left + x, point.Y);
                    var now = DPtoIP(pos, ScalingMode.TopLeft);
                    Color lum = scanner.GetPixelRGB((int)now.X, (int)now.Y);

                    int r = (lum.R * m_iLengH << 1) / 255;
                    int g = (lum.G * m_iLengH << 1) / 255;
                    int b = (lum.B * m_iLengH << 1) / 255;
                    double endX = x;

                    var pt = new CFviPoint((rect.X + endX), (m_iBaseH - r));
                    pvRGraphH[x] = pt;

                    pt = new CFviPoint((rect.X + endX), (m_iBaseH - g));
                    pvGGraphH[x] = pt;

                    pt = new CFviPoint((rect.X + endX), (m_iBaseH - b));
                    pvBGraphH[x] = pt;
                }
            }
        }

        /// <summary>
        /// Drawing graph under the signed.
        /// </summary>
        internal void _ParseDensityForSigned()
        {
            // Plots signed and floating-point images in graph 1, centered on the middle ruler so
            // that negative values extend left or down.
            if (ReferenceEquals(Image, null)) return;

            switch (Image.ImageType)
            {
                case ImageType.GrayS16:
                case ImageType.GrayS32:
                case ImageType.GrayF32:
                case ImageType.GrayF64:
                case ImageType.GrayS64: break;
                default: return;
            }

            // In Merge mode, with an image that CFviGdiImage.CheckCopyable accepts, channel 0 is
            // plotted; otherwise the displayed channel is, when it is in range.
            int channel = 0;

            if (PixelMode != PixelMode.Merge || !CFviGdiImage.CheckCopyable(Image))
            {
                channel = DisplayChannel;
                if (channel >= Image.Channel) return;
            }

            // The range is derived from the bit depth: long.MaxValue shifted right by 63 - Depth.
            // For example, Depth 16 gives a shift of 47 and maxValue = 65535; depths above 63 are
            // capped at 63.
            double maxValue;
            {
                var depthBit = Image.Depth;

                if (depthBit > 63) depthBit = 63;
                var deltaBit = (63 - depthBit);

                if (deltaBit > 0)
                    maxValue = (long.MaxValue >> deltaBit);
                else if (deltaBit < 0)
                    maxValue = (long.MaxValue << -deltaBit);
                else
                    maxValue = long.MaxValue;
            }

            CFviRectangle rect = EffectiveRect;
            var scanner = Image.GetPixelScanner(channel);

            if (UseAbsoluteCursor)
            {
                var cursor = AbsoluteCursorPosition;

                if (cursor.X < 0) cursor.X = 0;

                if (cursor.Y < 0) cursor.Y = 0;

                if (cursor.X > ImageSize.Width - 1)
                    cursor.X = ImageSize.Width - 1;

                if (cursor.Y > ImageSize.Height - 1)
                    cursor.Y = ImageSize.Height - 1;

                // The value is clamped to [-maxValue, maxValue] and scaled to at most one ruler
                // spacing either side of the middle ruler.
                if (1 < m_pvGraphV.Count)
                {
                    CFviGdiPolyline pvGraph = m_pvGraphV[1];
                    pvGraph.Enable = true;

                    for (int y = 0; y < pvGraph.Count; y++)
                    {
                        var lum = scanner.GetPixelD64((int)cursor.X, y);
                        var minValue = -maxValue;

                        if (lum > maxValue) lum = maxValue;
                        if (lum < minValue) lum = minValue;

                        // For example, with m_iLengW = 50, maxValue = 65535 and lum = -32768, n is
                        // about -25, so the point sits at m_iBaseW + 25, halfway between the first
                        // and second rulers.
                        int n = (int)(m_iLengW * (lum / maxValue));
                        var num = (rect.Height * y) / ImageSize.Height;

                        // m_iBaseW + m_iLengW is the middle ruler, the zero line of this graph.
                        var pt = new CFviPoint((m_iBaseW + m_iLengW + n), (rect.Y + num));
                        pvGraph[y] = pt;
                    }
                }

                if (1 < m_pvGraphH.Count)
                {
                    CFviGdiPolyline pvGraph = m_pvGraphH[1];
                    pvGraph.Enable = true;

                    for (int x = 0; x < pvGraph.Count; x++)
                    {
                        var lum = scanner.GetPixelD64(x, (int)cursor.Y);
                        var minValue = -maxValue;

                        if (lum > maxValue) lum = maxValue;
                        if (lum < minValue) lum = minValue;

                        int n = (int)(m_iLengH * (lum / maxValue));
                        var num = (rect.Width * x) / ImageSize.Width;

                        // The horizontal zero line is m_iBaseH - m_iLengH, and positive values
                        // plot upward from it.
                        var pt = new CFviPoint((rect.X + num), (m_iBaseH - n - m_iLengH));
                        pvGraph[x] = pt;
                    }
                }
            }
            else
            {
                // In display mode samples are taken per display row or column, as in the other
                // parsers.
                var point = EffectiveCursorPosition;

                if (1 < m_pvGraphV.Count)
                {
                    CFviGdiPolyline pvGraph = m_pvGraphV[1];
                    pvGraph.Enable = true;

                    for (int y = 0; y < pvGraph.Count; y++)
                    {
                        var pos = new Point(point.X, (int)rect.Top + y);
                        var now = DPtoIP(pos, ScalingMode.TopLeft);

                        var lum = scanner.GetPixelD64((int)now.X, (int)now.Y);
                        var minValue = -maxValue;

                        if (lum > maxValue) lum = maxValue;
                        if (lum < minValue) lum = minValue;

                        int n = (int)(m_iLengW * (lum / maxValue));

                        var pt = new CFviPoint((m_iBaseW + m_iLengW + n), (rect.Y + y));
                        pvGraph[y] = pt;
                    }
                }

                if (1 < m_pvGraphH.Count)
                {
                    CFviGdiPolyline pvGraph = m_pvGraphH[1];
                    pvGraph.Enable = true;

                    for (int x = 0; x < pvGraph.Count; x++)
                    {
                        var pos = new Point((int)rect.Left + x, point.Y);
                        var now = DPtoIP(pos, ScalingMode.TopLeft);

                        var lum = scanner.GetPixelD64((int)now.X, (int)now.Y);
                        var minValue = -maxValue;

                        // half is the offset from the base ruler to the zero line; the sign of
                        // bais places the point above or below it.
                        int half = m_iLengH;

                        if (lum > maxValue) lum = maxValue;
                        if (lum < minValue) lum = minValue;

                        int bais = (int)((lum / maxValue) * half);

                        var pt = new CFviPoint((rect.X + x), (m_iBaseH - half - bais));
                        pvGraph[x] = pt;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Shared default style for all A-scope overlays. Both accessors create the instance on
        /// first use.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [ReadOnly(true)]
        public static CFviDrawAscopeParam DefaultParam
        {
            get
            {
                StaticConstructor();

                return m_DrawAscopeParam;
            }

            set
            {
                StaticConstructor();

                // The setter copies values into the existing shared object rather than replacing
                // it, so every instance sees the new style at its next Play.
                m_DrawAscopeParam.CopyFrom(value);
            }
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        [HandleProcessCorruptedStateExceptions]
        protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // With disposing set, the managed step runs first, and the base disposal runs in
            // finally even if that step throws.
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: only the base class releases its resources.
                base.Dispose(false);
            }
        }
    }
}
