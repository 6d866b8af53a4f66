/*
 * Holds the managed state of a drawing layer placed over a displayed image: on/off flags, scaling
 * choices, view geometry, and an ordered figure list that may contain null slots. All of that
 * state sits in managed fields, so SaveToBody and LoadFromBody do nothing, and only the figure
 * list is cleared on dispose. CopyFrom accepts either another overlay, copying settings and figure
 * references, or a CFviDisplay, copying view geometry only. CopyOverlay builds on CopyFrom and
 * decides whether the destination keeps its own figures, gets deep copies, or shares the source's.
 * Binary serialization and equality cover the four flags and modes plus the figures, and leave the
 * view geometry out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using System.Windows.Forms;
using FVIL.Data;

namespace FVIL.GDI
{
    [Serializable]
    public partial class CFviOverlay : CFviObject, ICloneable, IFviCopyable
    {
        /// <summary>
        /// GetOverlayID returns this value unless a derived class overrides that method.
        /// </summary>
        public const int OverlayID = 0;
        bool m_Active;
        bool m_Enable;
        bool m_Scaling;
        ScalingMode m_ScalingMode;
        /// <summary>
        /// The Image setter refreshes m_ImageSize from the assigned image, which keeps the two in
        /// step.
        /// </summary>
        protected FVIL.Data.CFviImage m_Image;
        FVIL.Data.CFviImage m_AttachedImage;
        Rectangle m_Display;
        protected Size m_ImageSize;
        FVIL.Data.CFviPoint m_ControlPoint;
        Point m_CursorPosition;
        protected double m_Magnification;
        PixelMode m_PixelMode;
        int m_DisplayChannel;
        /// <summary>
        /// Entries may be null; ResizeFigures pads with nulls when growing.
        /// </summary>
        protected List<CFviGdiFigure> m_Figures;
        /// <summary>
        /// This flag is set in the constructor but is not copied, compared or serialized here.
        /// </summary>
        internal bool m_SubpixelMode;
        internal void _Constructor()
        {
            // The list is created first, because every later step and Dispose reach figures
            // through it.
            m_Figures = new List<CFviGdiFigure>();
            // Image is set to null before ImageSize. A null image leaves m_ImageSize alone, so the
            // 640x480 default set below is kept.
            Image = null;
            AttachedImage = null;
            DisplayRect = new Rectangle(0, 0, 1, 1);
            ControlPoint = new FVIL.Data.CFviPoint(0.0, 0.0);
            CursorPosition = new Point(0, 0);
            ImageSize = new Size(640, 480);
            // 1 passes the Magnification setter's check that the value is greater than zero.
            Magnification = 1;
            PixelMode = PixelMode.Packing;
            DisplayChannel = 0;
            Active = false;
            Enable = true;
            Scaling = true;
            ScalingMode = ScalingMode.Center;
            m_SubpixelMode = true;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviOverlay(IntPtr body) :
            base(body)
        {
            // If _Constructor throws, the finally block below releases the base object before the
            // exception leaves, so a half-built overlay holds nothing.
            var __fvil_constructor_completed__ = false;
            try {
                // The defaults are assigned through virtual property setters, so overrides in
                // derived classes run during construction.
                _Constructor();
                __fvil_constructor_completed__ = true;
            }
            finally {
                if (!__fvil_constructor_completed__)
                    base.Dispose(true);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            // This hook is called by ReadXml after the property loop and before the end element is
            // consumed, so an override can read extra child elements; here it reads nothing.
            return true;
        }
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            {
                object _object_ = Active;
                info.AddValue("Active", _object_);
            }
            {
                object _object_ = Enable;
                info.AddValue("Enable", _object_);
            }
            {
                object _object_ = Scaling;
                info.AddValue("Scaling", _object_);
            }
            {
                object _object_ = ScalingMode;
                info.AddValue("ScalingMode", _object_);
            }
            {
                // The figure count is stored first so that the per-figure entries can be found by
                // index. For example, two figures give "Figures.Count" = 2, "Figures0" and
                // "Figures1".
                var _object_ = (object) Figures.Count;
                info.AddValue("Figures.Count", _object_);
            }
            {
                int i;
                for (i = 0; i < Figures.Count; i++) {
                    object _object_ = Figures[i];
                    var _name_ = string.Format("Figures{0}", i);
                    info.AddValue(_name_, _object_);
                }
            }
        }
        public virtual void ReadXml(XmlReader reader)
        {
            // ReadStartElement consumes the wrapper element, so the reader starts on the first
            // property element.
            reader.ReadStartElement();
            {
                int i;
                // Public instance properties of the runtime type are walked, so a derived class's
                // writable properties are read as well.
                System.Reflection.PropertyInfo[] __prop_list__ = GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                for (i = 0; i < __prop_list__.Length; i++) {
                    var __prop_info__ = __prop_list__[i];
                    if (__prop_info__.CanWrite)
                    {
                        var __attr_ignore__ = __prop_info__.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);
                        // Properties marked XmlIgnore, including Figures, Image and the view
                        // geometry here, are skipped, which leaves Active, Enable, Scaling and
                        // ScalingMode for this class.
                        if (0 >= __attr_ignore__.Length)
                        {
                            // The list is walked only once, so an element is read only if the
                            // reader is sitting on it when its property comes up. This matches the
                            // order WriteXml produces from the same list.
                            if (reader.Name == __prop_info__.Name)
                            {
                                var __prop_value__ = Module1.ReadXmlElement(reader, __prop_info__.Name, __prop_info__.PropertyType);
                                // The value is set through the property, so setter rules such as
                                // the Magnification check still apply.
                                __prop_info__.SetValue(this, __prop_value__, null);
                            }
                        }
                    }
                }
            }
            // The end element is consumed only after the hook, so any extra elements a derived
            // class reads must come after the properties.
            _ReadElement(reader);
            reader.ReadEndElement();
        }
        public virtual void WriteXml(XmlWriter writer)
        {
            {
                int i;
                // The same filter as ReadXml (public, instance, writable, not XmlIgnore) keeps
                // written and read elements in step. No wrapper element is written here.
                System.Reflection.PropertyInfo[] __prop_list__ = GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                for (i = 0; i < __prop_list__.Length; i++) {
                    var __prop_info__ = __prop_list__[i];
                    if (__prop_info__.CanWrite)
                    {
                        var __attr_ignore__ = __prop_info__.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);
                        if (0 >= __attr_ignore__.Length)
                        {
                            var __prop_value__ = __prop_info__.GetValue(this, null);
                            Module1.WriteXmlElement(writer, __prop_info__.Name, __prop_value__);
                        }
                    }
                }
            }
        }
        public virtual XmlSchema GetSchema()
        {
            // No schema is provided.
            return null;
        }
        void ClearFigures()
        {
            // Figures are cleared only while Body is not IntPtr.Zero.
            if (!Body.Equals(IntPtr.Zero))
                Figures.Clear();
        }
        public virtual object Clone()
        {
            // A plain CFviOverlay is created, so a derived instance that does not override Clone
            // produces a base overlay filled from its settings.
            var _clone = new CFviOverlay();
            _clone.CopyFrom(this);
            return _clone;
        }
        public virtual object CopyFrom(object @object)
        {
            if (ReferenceEquals(@object, this))
                return this;
            if (ReferenceEquals(@object, null))
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::GDI::CFviOverlay::CopyFrom");
            // A display source supplies view geometry only. This overlay's flags, scaling choices
            // and figures stay untouched.
            if (typeof(CFviDisplay).IsInstanceOfType(@object)) {
                var src = (CFviDisplay) @object;
                // Image is set before ImageSize because the Image setter overwrites m_ImageSize
                // with the image's own size. The explicit ImageSize assignment afterwards makes
                // the source's ImageSize win.
                Image = src.Image;
                AttachedImage = src.AttachedImage;
                DisplayRect = src.DisplayRect;
                ControlPoint = src.ControlPoint;
                ImageSize = src.ImageSize;
                Magnification = src.Magnification;
                PixelMode = src.PixelMode;
                DisplayChannel = src.DisplayChannel;
                // The cursor position follows the display only while this overlay is Active.
                if (Active) CursorPosition = src.CursorPosition;
            }
            else {
                // Any source that is neither a display nor an overlay throws InvalidCastException
                // here.
                var src = (CFviOverlay) @object;
                Active = src.Active;
                Enable = src.Enable;
                Scaling = src.Scaling;
                ScalingMode = src.ScalingMode;
                // Same ordering as above: an 800x600 source image with src.ImageSize 640x480 first
                // sets 800x600 through Image, then ImageSize brings it back to 640x480.
                Image = src.Image;
                AttachedImage = src.AttachedImage;
                ImageSize = src.ImageSize;
                DisplayRect = src.DisplayRect;
                ControlPoint = src.ControlPoint;
                CursorPosition = src.CursorPosition;
                Magnification = src.Magnification;
                PixelMode = src.PixelMode;
                DisplayChannel = src.DisplayChannel;
                // Figures are shared by reference, not duplicated; CopyOverlay with CopyMode.Deep
                // replaces them with copies.
                CopyFigures(src);
            }
            return this;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator == (CFviOverlay ope1, CFviOverlay ope2)
        {
            // Both null gives true, left null alone gives false, and otherwise Equals decides,
            // which rejects a null right side.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviOverlay ope1, CFviOverlay ope2)
        {
            return !(ope1 == ope2);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // Null fails here; an object of this runtime type or a derived type passes.
            if (!GetType().IsInstanceOfType(@object))
                return false;
            try {
                var op2 = (CFviOverlay) @object;
                // Only the four settings, the figure list and base state are compared. Image,
                // geometry, magnification and cursor position do not affect equality.
                if (Active != op2.Active) return false;
                if (Enable != op2.Enable) return false;
                if (Scaling != op2.Scaling) return false;
                if (ScalingMode != op2.ScalingMode) return false;
                if (Figures.Count != op2.Figures.Count) return false;
                {
                    int i;
                    for (i = 0; i < op2.Figures.Count; i++) {
                        // Null slots must line up: both null moves on, and one null against a
                        // non-null is unequal.
                        if (ReferenceEquals(Figures[i], null)) {
                            if (!ReferenceEquals(op2.Figures[i], null)) {
                                return false;
                            }
                            continue;
                        }
                        if (ReferenceEquals(op2.Figures[i], null))
                            return false;
                        // Both slots are non-null at this point, so figures are compared with
                        // their own Equals in list order.
                        if (!ReferenceEquals(Figures[i], null)) {
                            if (!ReferenceEquals(op2.Figures[i], null)) {
                                if (!Figures[i].Equals(op2.Figures[i]))
                                    return false;
                            }
                        }
                    }
                }
                if (!base.Equals(@object)) return false;
                return true;
            }
            catch (Exception ) {
            }
            return false;
        }
        public override int GetHashCode()
        {
            // A constant hash stays consistent with Equals, which depends on mutable settings and
            // figures.
            return 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }
        protected virtual void CopyFigures(CFviOverlay src)
        {
            // After resizing to the source count, every slot is overwritten with the source's
            // reference, so both lists have the same length and share figure objects.
            ResizeFigures(src.Figures.Count);
            {
                int i;
                for (i = 0; i < Figures.Count; i++)
                    Figures[i] = src.Figures[i];
            }
        }
        public static CFviOverlay CopyOverlay(CFviOverlay src, CFviOverlay dst, CopyMode mode)
        {
            // The overloaded == is true here only when src is null; in that case dst comes back
            // untouched, possibly null.
            if (src == null)
            {
                return dst;
            }

            // The destination's figures are copied before CopyFrom, because CopyFrom replaces them
            // with the source's references.
            var keepFigures = new List<CFviGdiFigure>();
            if (!ReferenceEquals(dst, null))
                foreach (var figure in dst.Figures)
                    keepFigures.Add(figure);

            if (ReferenceEquals(dst, null))
                dst = (CFviOverlay) src.Clone();
            else
                dst.CopyFrom(src);

            switch (mode)
            {
                // Shallow copies only the settings and restores the destination's previous
                // figures. For a new destination that means an empty list.
                case CopyMode.Shallow:
                    dst.Figures.Clear();
                    foreach (var figure in keepFigures)
                        dst.Figures.Add(figure);
                    break;

                // Deep replaces the shared references with per-figure copies made by
                // Module1.CopyFigure, in source order.
                case CopyMode.Deep:
                    dst.Figures.Clear();
                    foreach (var figure in src.Figures)
                        dst.Figures.Add(Module1.CopyFigure(figure));
                    break;
            }
            // For any other mode, the figures stay as CopyFrom left them, sharing the source's
            // figure objects.
            return dst;
        }

        public virtual int GetOverlayID()
        {
            return OverlayID;
        }
        /// <summary>
        /// At this level the mouse hooks do nothing and leave the ref flags unchanged; derived
        /// classes can override them.
        /// </summary>
        public virtual void AddMouseEventHandler(Control control)
        {
        }
        public virtual void DelMouseEventHandler(Control control)
        {
        }
        public virtual void CanMouseGrip(object sender, MouseEventArgs e, ref bool AllowGrip)
        {
        }
        public virtual void CanChangeCursor(object sender, MouseEventArgs e, ref bool AllowChange)
        {
        }
        public virtual int Play(Graphics graphics, Rectangle region)
        {
            // A null Graphics draws nothing and returns 0 without taking a device context.
            if (ReferenceEquals(graphics, null))
                return 0;
            // The handle-based Play overload does the drawing. The HDC is released right after it
            // returns, because the Graphics object should not be used while its HDC is held.
            var hDC = graphics.GetHdc();
            var r = Play(hDC, region);
            graphics.ReleaseHdc(hDC);
            return r;
        }
        [XmlIgnore]
        [Browsable(false)]
        [ReadOnly(true)]
        public virtual List<CFviGdiFigure> Figures
        {
            get {
                // The live list is returned, so changes made by callers act directly on this
                // overlay's figures.
                return m_Figures;
            }
            set {
                // The setter keeps the existing list instance and copies references into it. For
                // example, three current figures and a one-item value trim the list to one slot,
                // which then holds value[0].
                ResizeFigures(value.Count);
                {
                    int i;
                    for (i = 0; i < value.Count; i++)
                        m_Figures[i] = value[i];
                }
            }
        }
        public virtual void ResizeFigures(int size)
        {
            // A negative size is rejected before anything changes.
            if (size < 0)
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::GDI::CFviOverlay::ResizeFigures");
            {
                var currCount = Figures.Count;
                // Shrinking drops entries from the end; growing appends null slots. For example,
                // going from 2 to 5 adds three nulls.
                if (size < currCount)
                    Figures.RemoveRange(size, currCount - size);
                else
                    if (size > currCount)
                        for (var n = size - currCount; 0 < n; --(n))
                            Figures.Add(null);
            }
        }
        public virtual void RemoveFigure(CFviGdiFigure src)
        {
            var i = 0;
            foreach (var fig in Figures) {
                // Matching is by reference, and only the first occurrence is removed.
                if (ReferenceEquals(fig, src)) {
                    Figures.RemoveAt(i);
                    // Breaking right after RemoveAt keeps the foreach enumerator from advancing
                    // over a list that has just changed.
                    break;
                }
                ++(i);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool FindFigure(CFviGdiFigure src)
        {
            foreach (var fig in Figures)
                if (ReferenceEquals(fig, src))
                    return true;
            return false;
        }
        [CFviDescription("P:FVIL.GDI.CFviOverlay.Active")]
        [Category("Base Parameters")]
        public virtual bool Active
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return m_Active;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_Active = value;
            }
        }
        [Category("Base Parameters")]
        [CFviDescription("P:FVIL.GDI.CFviOverlay.Enable")]
        public virtual bool Enable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return m_Enable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_Enable = value;
            }
        }
        [Category("Base Parameters")]
        [CFviDescription("P:FVIL.GDI.CFviOverlay.Scaling")]
        public virtual bool Scaling
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return m_Scaling;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_Scaling = value;
            }
        }
        [CFviDescription("P:FVIL.GDI.CFviOverlay.ScalingMode")]
        [Category("Base Parameters")]
        public virtual ScalingMode ScalingMode
        {
            get {
                return m_ScalingMode;
            }
            set {
                m_ScalingMode = value;
            }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual FVIL.Data.CFviImage Image
        {
            get {
                return m_Image;
            }
            set {
                m_Image = value;
                // A null image clears the reference but keeps the last image size.
                if (!ReferenceEquals(value, null)) {
                    var imageSize = value.Size;
                    // The field is written directly, so an override of the ImageSize setter is not
                    // invoked here.
                    m_ImageSize = imageSize;
                }
            }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual FVIL.Data.CFviImage AttachedImage
        {
            get {
                return m_AttachedImage;
            }
            set {
                m_AttachedImage = value;
            }
        }
        [ReadOnly(true)]
        [XmlIgnore]
        [Browsable(false)]
        public virtual Rectangle DisplayRect
        {
            get {
                return m_Display;
            }
            set {
                m_Display = value;
            }
        }
        [ReadOnly(true)]
        [Browsable(false)]
        [XmlIgnore]
        public virtual FVIL.Data.CFviPoint ControlPoint
        {
            get {
                return m_ControlPoint;
            }
            set {
                m_ControlPoint = value;
            }
        }
        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(false)]
        public virtual Point CursorPosition
        {
            get {
                return m_CursorPosition;
            }
            set {
                m_CursorPosition = value;
            }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual Size ImageSize
        {
            get {
                return m_ImageSize;
            }
            set {
                m_ImageSize = value;
            }
        }
        [XmlIgnore]
        [Browsable(false)]
        [ReadOnly(true)]
        public virtual double Magnification
        {
            get {
                return m_Magnification;
            }
            set {
                // The negated test also rejects NaN, since any comparison with NaN is false. For
                // example, 0 is reported with "mag=0 (0<mag)".
                if (!(0.0 < value))
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::GDI::CFviOverlay::Magnification::set", @"mag=" + value + @" (0<mag)");
                m_Magnification = value;
            }
        }
        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(false)]
        public virtual PixelMode PixelMode
        {
            get {
                return m_PixelMode;
            }
            set {
                m_PixelMode = value;
            }
        }
        [ReadOnly(true)]
        [XmlIgnore]
        [Browsable(false)]
        public virtual int DisplayChannel
        {
            get {
                return m_DisplayChannel;
            }
            set {
                m_DisplayChannel = value;
            }
        }
        internal unsafe FVCL.GDI.CFvOverlay* _fvcl()
        {
            // Body is reinterpreted as a pointer to the native overlay object for internal
            // callers.
            return (FVCL.GDI.CFvOverlay*) Body;
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finalizer path skips the figure list and only releases base resources.
            if (!disposing) {
                base.Dispose(false);
                return;
            }
            try {
                // Clearing sits in the try so that base.Dispose(true) in the finally block still
                // runs if clearing throws.
                ClearFigures();
            }
            finally {
                base.Dispose(true);
            }
        }
    }

}
