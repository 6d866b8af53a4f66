/*
 * Wraps a native arc record reached through the Body pointer, and exposes its centre, two
 * half-axes and start and end angles as properties that read and write that memory directly.
 * Copying, equality and serialization are all built on those properties plus the base figure's own
 * state. Drawing, clip-rectangle and hit-test calls are passed to the base figure, and any
 * CFviException is rethrown under this class's location. Mouse editing works in three steps:
 * ChangeCursor maps a grip code to a resize cursor, and ModifyFigure turns a drag into a new
 * bounding box and from that into a new centre and axes.
 */
namespace FVIL.GDI {
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using FVIL.Data;

    [Serializable()]
    public partial class CFviGdiArc : CFviGdiFigure, IXmlSerializable {
        /// <summary>
        /// Identifier constant for this figure kind; the cluster type uses 3.
        /// </summary>
        public const int DataID = 23;

        internal new void _Constructor() {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGdiArc(IntPtr body) : base(body) {
        }
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The base state is written first, then this arc's six values under fixed keys. A
            // reader must use the same key names.
            base.GetObjectData(info, context);
            CFviAngle l_angle;
            CFviAngle r_angle;
            Object item2;
            Object item3;
            Object item4;
            Object item0 = this.X;
            info.AddValue("X", item0);
            item4 = this.Y;
            info.AddValue("Y", item4);
            item3 = this.AxisX;
            info.AddValue("AxisX", item3);
            item2 = this.AxisY;
            info.AddValue("AxisY", item2);
            r_angle = this.ArcStAngle;
            info.AddValue("ArcStAngle", r_angle);
            l_angle = this.ArcEdAngle;
            info.AddValue("ArcEdAngle", l_angle);
        }
        /// <summary>
        /// Copying goes through CopyFrom(Object), so the clone gets the base state plus X, Y, the
        /// axes and both arc angles.
        /// </summary>
        public override Object Clone() {
            CFviGdiArc retval = new CFviGdiArc();
            retval.CopyFrom(this);
            return retval;
        }
        /// <summary>
        /// Takes the centre, axes and rotation angle from the ellipse. The arc's start and end
        /// angles and all other base state are left as they were.
        /// </summary>
        public virtual CFviGdiArc CopyFrom(CFviEllipse src) {
            CFviAngle angle;
            CFviPoint point = src.Center;
            this.Center = point;
            this.AxisX = src.AxisX;
            this.AxisY = src.AxisY;
            angle = src.Angle;
            this.Angle = angle;
            return this;
        }
        public override Object CopyFrom(Object @object) {
            // Copying onto itself is a no-op, so the fields are never read back through
            // half-written memory.
            if (Object.ReferenceEquals(@object, this)) {
                return this;
            }
            if ((@object == null)) {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::GDI::CFviGdiArc::CopyFrom");
            }
            // Tests against the runtime type of this instance. If this is a subclass of the arc
            // and the source is a plain arc, the source falls through to the ellipse or base
            // branch instead.
            if (this.GetType().IsInstanceOfType(@object)) {
                base.CopyFrom(@object);
                CFviGdiArc item = ((CFviGdiArc)(@object));
                this.X = item.X;
                this.Y = item.Y;
                this.AxisX = item.AxisX;
                this.AxisY = item.AxisY;
                CFviAngle edangle;
                CFviAngle stangle = item.ArcStAngle;
                this.ArcStAngle = stangle;
                edangle = item.ArcEdAngle;
                this.ArcEdAngle = edangle;
            }
            else if (typeof(CFviEllipse).IsInstanceOfType(@object)) {
                this.CopyFrom(((CFviEllipse)(@object)));
            }
            else {
                // Any other object only receives the base figure's state.
                base.CopyFrom(@object);
            }
            return this;
        }
        public static bool operator ==(CFviGdiArc ope1, CFviGdiArc ope2) {
            // A null left operand equals only a null right operand. Otherwise the comparison goes
            // to Equals, which rejects a null right operand through its type check.
            if (Object.ReferenceEquals(ope1, null)) {
                return Object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        public static bool operator !=(CFviGdiArc ope1, CFviGdiArc ope2) {
            return (!(ope1 == ope2));
        }
        public override bool Equals(object @object) {
            if ((this.GetType().IsInstanceOfType(@object) == false)) {
                return false;
            }
            CFviGdiArc obj;
            // Each field is compared in turn and the method returns false at the first difference.
            // Any exception raised while reading the native values also yields false instead of
            // propagating.
            try {
                obj = ((CFviGdiArc)(@object));
                if ((this.X != obj.X)) {
                    return false;
                }
                if ((this.Y != obj.Y)) {
                    return false;
                }
                if ((this.AxisX != obj.AxisX)) {
                    return false;
                }
                if ((this.AxisY != obj.AxisY)) {
                    return false;
                }
                CFviAngle obj_ed_angle;
                CFviAngle obj_st_angle = obj.ArcStAngle;
                if ((this.ArcStAngle != obj_st_angle)) {
                    return false;
                }
                obj_ed_angle = obj.ArcEdAngle;
                if ((this.ArcEdAngle != obj_ed_angle)) {
                    return false;
                }
                return base.Equals(@object);
            }
            catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// A constant hash stays consistent with Equals whatever values the native fields hold, but
        /// every instance lands in the same bucket of a hashed collection.
        /// </summary>
        public override Int32 GetHashCode() {
            return 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {
            base.SaveToBody();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {
            base.LoadFromBody();
        }
        public override Int32 Play(System.IntPtr hdc, Double magnification) {
            Int32 retval;
            try {
                // The base class does the drawing. Only the location string of a CFviException is
                // replaced; its error code is kept.
                retval = base.Play(hdc, magnification);
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiArc::Play");
            }
            return retval;
        }
        public override Int32 Play(System.Drawing.Graphics graphics, Double magnification) {
            Int32 retval;
            try {
                retval = base.Play(graphics, magnification);
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiArc::Play");
            }
            return retval;
        }
        public override CFviRectangle GetClipRect() {
            CFviRectangle retval;
            try {
                retval = base.GetClipRect();
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiArc::GetClipRect");
            }
            return retval;
        }
        public override Int32 CheckFocusMarkPosition(CFviPoint mouse, Double margin) {
            Int32 retval;
            try {
                retval = base.CheckFocusMarkPosition(mouse, margin);
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiArc::CheckFocusMarkPosition");
            }
            return retval;
        }
        public override void ChangeCursor(object sender, System.Windows.Forms.MouseEventArgs e, Int32 grip_position) {
            Control pic = ((Control)(sender));
            // Bits 16 and 32 are cleared and 1 is subtracted, so each case label is a grip code
            // minus one. Codes 1 and 4 give SizeWE, 2 and 8 give SizeNS, 3 and 12 give SizeNWSE, 6
            // and 9 give SizeNESW, and 15 gives SizeAll. Any other code leaves the cursor
            // unchanged. The sender must be a Control, or the cast throws.
            switch (((grip_position & ~48) - 1)) {
                case 0:
                case 3:
                    pic.Cursor = System.Windows.Forms.Cursors.SizeWE;
                    break;

                case 1:
                case 7:
                    pic.Cursor = System.Windows.Forms.Cursors.SizeNS;
                    break;

                case 2:
                case 11:
                    pic.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                    break;

                case 5:
                case 8:
                    pic.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                    break;

                case 14:
                    pic.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    break;
            }
        }
        public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info) {
            RectPosition grip_position;
            CFviAngle angle = new CFviAngle();
            CFviPoint center_pos;
            Int32 m_grip = mouse_info.GripPosition;
            // A zero grip means no handle is held, so nothing changes and false tells the caller
            // so.
            if ((m_grip == 0)) {
                return false;
            }
            grip_position = ((RectPosition)(m_grip));
            // When every RectPosition.ALL bit is set, the drag is a whole-figure move, not a
            // resize.
            if (((grip_position & RectPosition.ALL) == RectPosition.ALL)) {
                return this.MoveFigure(current, mouse_info, key_info);
            }
            // The rotation pivot is the figure position plus its axis offset. Rotating the mouse
            // point by the negated angle maps it into the figure's unrotated frame, where the clip
            // rectangle's edges are axis-aligned.
            center_pos = (mouse_info.Position + mouse_info.Axis);
            angle = (mouse_info.Angle * -1.0);
            CFviRectangle rect;
            CFviPoint rotate_current = FVIL.Math.Rotate(current, center_pos, angle);
            rect = this.GetClipRect();
            // Right takes precedence over Left, and Bottom over Top, so only one horizontal edge
            // and one vertical edge move per drag.
            if (((grip_position & RectPosition.Right) != 0)) {
                rect.Right = (rotate_current.X);
            }
            else if (((grip_position & RectPosition.Left) != 0)) {
                rect.Left = (rotate_current.X);
            }
            if (((grip_position & RectPosition.Bottom) != 0)) {
                rect.Bottom = (rotate_current.Y);
            }
            else if (((grip_position & RectPosition.Top) != 0)) {
                rect.Top = (rotate_current.Y);
            }
            // For example, a rectangle from x=0 to x=100 whose right grip is dragged to x=140
            // becomes 140 wide, so AxisX is 70 and the centre x is 70.
            Double width = (rect.Width * 0.5);
            Double height = (rect.Height * 0.5);
            CFviAngle prev_margle = angle;
            CFviPoint pos;
            CFviPoint j;
            this.AxisX = width;
            this.AxisY = height;
            this.Center = new CFviPoint(((rect.Left + rect.Right) * 0.5), ((rect.Top + rect.Bottom) * 0.5));
            // With a non-zero rotation, the axis offset is reset so that Position plus Axis still
            // equals the old pivot. The figure then keeps rotating about the same absolute point.
            if (prev_margle.Degree != 0) {
                pos = this.Position;
                j = (center_pos - pos);
                this.Axis = j;
            }
            return true;
        }
        public override bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info) {
            return base.MoveFigure(current, mouse_info, key_info);
        }
        public override bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info) {
            return base.RotateFigure(current, mouse_info, key_info);
        }
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.Position")]
        [Category("Base Parameters")]
        public override CFviPoint Position {
            // An arc's position is its centre, so moving the figure moves the centre.
            get {
                return this.Center;
            }
            set {
                this.Center = value;
            }
        }
        [Category("Parameters 1")]
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.X")]
        public virtual unsafe Double X {
            get {
                // Doubles 28 and 29 of the body, at byte offsets 224 and 232, hold the centre x
                // and y.
                return ((Double*)(this.Body.ToPointer()))[28];
            }
            set {
                ((double*)(this.Body.ToPointer()))[28] = value;
            }
        }
        [Category("Parameters 1")]
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.Y")]
        public virtual unsafe Double Y {
            get {
                return ((Double*)(this.Body.ToPointer()))[29];
            }
            set {
                ((double*)(this.Body.ToPointer()))[29] = value;
            }
        }
        [Category("Parameters 1")]
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.Center")]
        public virtual unsafe CFviPoint Center {
            get {
                FVCL.Data.CFvPoint* body;
                // Byte 208 plus two doubles is byte 224, so this getter reads doubles 28 and 29,
                // the same slots as X and Y. The setter writes those slots too.
                body = ((FVCL.Data.CFvPoint*)(((byte*)(this.Body.ToPointer())) + 208));
                return new CFviPoint((((double*)(body))[2]), (((double*)(body))[3]));
            }
            set {
                ((double*)(this.Body.ToPointer()))[28] = value.X;
                ((double*)(this.Body.ToPointer()))[29] = value.Y;
            }
        }
        [Category("Parameters 1")]
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.AxisX")]
        public virtual unsafe Double AxisX {
            get {
                // Doubles 30 and 31, at byte offsets 240 and 248, hold the two half-axis lengths
                // used by ModifyFigure and ToCFviEllipse.
                return ((Double*)(this.Body.ToPointer()))[30];
            }
            set {
                ((double*)(this.Body.ToPointer()))[30] = value;
            }
        }
        [Category("Parameters 1")]
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.AxisY")]
        public virtual unsafe Double AxisY {
            get {
                return ((Double*)(this.Body.ToPointer()))[31];
            }
            set {
                ((double*)(this.Body.ToPointer()))[31] = value;
            }
        }
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.ArcStAngle")]
        [Category("Parameters 2")]
        public virtual unsafe CFviAngle ArcStAngle {
            set {
                // Only the Radian field of the native start angle is written, in place.
                Module1.GetArcStAngle(((FVCL.GDI.CFvGdiArc*)(this.Body.ToPointer())))->Radian = value.Radian;
            }
            get {
                FVCL.Data.CFvAngle* angle;
                angle = Module1.GetArcStAngle(((FVCL.GDI.CFvGdiArc*)(this.Body.ToPointer())));
                // Each read builds a new CFviAngle from the value Module1.GetDegrees returns, so
                // changing the returned object does not touch the native angle.
                return new CFviAngle(Module1.GetDegrees(angle));
            }
        }
        [CFviDescription("P:DRAVELIN.GDI.CFviGdiArc.ArcEdAngle")]
        [Category("Parameters 2")]
        public virtual unsafe CFviAngle ArcEdAngle {
            set {
                // Writes the native end angle's Radian field in place, like the start angle
                // setter.
                Module1.GetArcEdAngle(((FVCL.GDI.CFvGdiArc*)(this.Body.ToPointer())))->Radian = value.Radian;
            }
            get {
                FVCL.Data.CFvAngle* angle;
                angle = Module1.GetArcEdAngle(((FVCL.GDI.CFvGdiArc*)(this.Body.ToPointer())));
                return new CFviAngle(Module1.GetDegrees(angle));
            }
        }
        public static explicit operator CFviGdiArc (CFviEllipse src) {
            return new CFviGdiArc(src);
        }
        public static explicit operator CFviEllipse (CFviGdiArc src) {
            return src.ToCFviEllipse();
        }
        /// <summary>
        /// Builds an ellipse from the centre, axes and inherited rotation angle. The arc's start
        /// and end angles are dropped.
        /// </summary>
        public virtual CFviEllipse ToCFviEllipse() {
            CFviPoint center;
            CFviAngle angle = this.Angle;
            center = this.Center;
            return new CFviEllipse(center, this.AxisX, this.AxisY, angle);
        }
        /// <summary>
        /// Gives a typed view of the native body, usable only while the body is alive.
        /// </summary>
        internal unsafe FVCL.GDI.CFvGdiArc* _fvcl() {
            return ((FVCL.GDI.CFvGdiArc*)(this.Body.ToPointer()));
        }
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // The base dispose runs in a finally block, so it runs on the disposing path even if
            // cleanup placed before it throws.
            if (A_0) {
                try {
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                base.Dispose(false);
            }
        }
    }
}
