/*
 * Wraps a native rectangle figure reached through the Body pointer and exposes it as a managed
 * drawing object. Edges live at fixed byte offsets in that memory, while width, height, fill and
 * rounding go through Module1 helpers, so the properties defined here hold no managed copies.
 * CopyFrom overloads and explicit operators convert to and from CFviRectangle, Rectangle,
 * RectangleF and the BOX_T/DBOX_T structures. Mouse editing runs through ModifyFigure, which
 * resizes from a gripped edge or hands off to MoveFigure, and ChangeCursor, which picks a resize
 * cursor for a grip code. Drawing, clipping and hit testing delegate to the base class and only
 * relabel the location of any CFviException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using FVIL.Data;
using fvalg = braderio;
using fvcli = FVCL.GDI;
namespace FVIL.GDI
{
    /// <include file='FVIL/def.xml' path='//ClassDef[@name="CFviGdiRectangle"]/descr/node()'/>
    /// <include file='FVIL/def.xml' path='//notes_ref[@name="safe_critical"]/node()|//section[@name="description"]/node()'/>
    [Serializable()]
    unsafe public partial class CFviGdiRectangle : CFviGdiFigure, ISerializable, IXmlSerializable
    {
        /// <summary>
        /// データID
        /// </summary>
        public const int DataID = 14;

        /// <summary>
        /// Hides the base _Constructor with a no-op. Calls made through a CFviGdiRectangle
        /// reference do nothing here, while calls through a base reference still reach the base
        /// version.
        /// </summary>
        internal new void _Constructor() { }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.CFviGdiRectangle"]/*'/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGdiRectangle(IntPtr body)
            : base(body)
        { }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.GetObjectData"]/*'/>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base entries are written first, then this class's six entries. St and Ed store the
            // rectangle as two corner points rather than four separate edges.
            base.GetObjectData(info, context);
            info.AddValue("St", this.St);
            info.AddValue("Ed", this.Ed);
            // FillColor comes from the getter, which always reports alpha 0xff. Fill transparency
            // is stored separately under FillAlpha.
            info.AddValue("FillColor", this.FillColor);
            info.AddValue("FillEnable", (object)(this.FillEnable));
            info.AddValue("FillAlpha", (object)(this.FillAlpha));
            info.AddValue("RoundSize", this.RoundSize);
        }

        // FVIL_14_PARTITION_CLASS_PUBLIC
        //-----------------------------------------------------------------------------
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.Clone"]/*'/>
        override public Object Clone()
        {
            // The new instance is filled by CopyFrom(Object). Because the source has the same
            // runtime type, that call takes the same-type branch and copies base state, edges,
            // fill and rounding.
            CFviGdiRectangle ret = new CFviGdiRectangle();
            ret.CopyFrom(this);
            return ret;
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.CopyFrom(RectangleF)"]/*'/>
        virtual public CFviGdiRectangle CopyFrom(RectangleF src)
        {
            // Right and Bottom are the far edges, not the size. For example, RectangleF(1.5, 2.5,
            // 10, 4) gives Left 1.5, Top 2.5, Right 11.5 and Bottom 6.5. Angle and Axis are left
            // as they were.
            Left = src.Left;
            Top = src.Top;
            Right = src.Right;
            Bottom = src.Bottom;
            return this;
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.CopyFrom(Rectangle)"]/*'/>
        virtual public CFviGdiRectangle CopyFrom(Rectangle src)
        {
            // Same mapping as the RectangleF overload with integer input. For example,
            // Rectangle(10, 20, 30, 40) gives Left 10, Top 20, Right 40 and Bottom 60.
            Left = src.Left;
            Top = src.Top;
            Right = src.Right;
            Bottom = src.Bottom;
            return this;
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.CopyFrom(CFviRectangle)"]/*'/>
        public virtual CFviGdiRectangle CopyFrom(CFviRectangle src)
        {
            // Corners are copied before the angle and axis. The rotation axis is then set to the
            // source's Center, not to any axis value the source holds.
            CFviPoint pt1 = src.St;
            St = pt1;
            CFviPoint pt2 = src.Ed;
            Ed = pt2;
            CFviAngle ango = src.Angle;
            Angle = ango;
            CFviPoint center = src.Center;
            Axis = center;
            return this;
        }

        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.CopyFrom(Object)"]/*'/>
        override public Object CopyFrom(Object @object)
        {
            // Copying onto itself returns at once, so the same-type branch never reads and writes
            // the same native body in one pass.
            if (object.ReferenceEquals(@object, this))
                return this;
            // A null source raises INVALID_PARAMETER instead of falling through to base.CopyFrom.
            if (object.ReferenceEquals(@object, null))
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiRectangle::CopyFrom");

            // The test uses this instance's runtime type, so the source must be that type or
            // derived from it to take the full field-by-field copy.
            if (this.GetType().IsInstanceOfType(@object))
            {
                // Base state is copied before this class's fields so the edges and fill values set
                // below are what remain afterwards.
                base.CopyFrom(@object);
                CFviGdiRectangle o = (CFviGdiRectangle)@object;
                CFviPoint pt1 = o.St;
                St = pt1;
                CFviPoint pt2 = o.Ed;
                Ed = pt2;
                Color fill_color = o.FillColor;
                FillColor = fill_color;
                FillEnable = o.FillEnable;
                FillAlpha = o.FillAlpha;
                Size round_size = o.RoundSize;
                RoundSize = round_size;
                return this;
            }
            // The checks below run in a fixed order: CFviRectangle, then Rectangle, then
            // RectangleF, then BOX_T, then DBOX_T. The first match decides which overload handles
            // the source.
            if ((typeof(CFviRectangle).IsInstanceOfType(@object)))
                return CopyFrom((CFviRectangle)@object);
            // Rectangle and RectangleF arrive boxed inside the Object parameter, so these casts
            // unbox them before calling the typed overloads.
            if ((typeof(Rectangle).IsInstanceOfType(@object)))
                return CopyFrom((Rectangle)@object);
            if ((typeof(RectangleF).IsInstanceOfType(@object)))
                return CopyFrom((RectangleF)@object);
            if (typeof(fvalg.BOX_T).IsInstanceOfType(@object))
            {
                // BOX_T is first converted to CFviRectangle through its explicit conversion, and
                // then copied like any other CFviRectangle.
                var rect = (CFviRectangle)(fvalg.BOX_T)@object;
                return this.CopyFrom(rect);
            }
            if (typeof(fvalg.DBOX_T).IsInstanceOfType(@object))
            {
                var rect = (CFviRectangle)(fvalg.DBOX_T)@object;
                return this.CopyFrom(rect);
            }
            // Any other source type is left to the base class alone. The edges and fill defined
            // here stay untouched in that case.
            base.CopyFrom(@object);
            return this;
        }

        // FVIL_14_PARTITION_BINARY_OPERATOR
        //-----------------------------------------------------------------------------
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opEquality(CFviGdiRectangle, CFviGdiRectangle)"]/*'/>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        static public bool operator ==(CFviGdiRectangle ope1, CFviGdiRectangle ope2)
        {
            // When both operands are null the result is true, and when only ope1 is null it is
            // false. A null ope2 fails inside Equals because the type test rejects null.
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opInequality(CFviGdiRectangle, CFviGdiRectangle)"]/*'/>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        static public bool operator !=(CFviGdiRectangle ope1, CFviGdiRectangle ope2)
        {
            // Inequality is the exact negation of the == result, including its null handling.
            return (ope1 == ope2) ? false : true;
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.Equals:ac70e5"]/*'/>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(Object @object)
        {
            // Null, or an object of an unrelated type, returns false before any native memory is
            // read.
            if (!this.GetType().IsInstanceOfType(@object))
                return false;
            // Any exception thrown while reading properties or while running base.Equals is
            // swallowed, and the comparison then reports false.
            try
            {
                CFviGdiRectangle ope = (CFviGdiRectangle)@object;
                CFviPoint pt1 = ope.St;
                // Fields are compared in order and the first difference returns false. Base state
                // is checked only after all fields here match.
                if (this.St != pt1)
                    return false;
                CFviPoint pt2 = ope.Ed;
                if (this.Ed != pt2)
                    return false;
                Color fill_color = ope.FillColor;
                if (this.FillColor != fill_color)
                    return false;
                if (this.FillEnable != ope.FillEnable)
                    return false;
                if (this.FillAlpha != ope.FillAlpha)
                    return false;
                Size round_size = ope.RoundSize;
                if (this.RoundSize != round_size)
                    return false;
                return base.Equals(@object);
            }
            catch (Exception) { }
            return false;
        }

        // FVIL_14_PARTITION_BINARY_OPERATOR_END
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.GetHashCode:7a3331"]/*'/>
        public override int GetHashCode()
        {
            // Every instance returns the same hash. That stays consistent with Equals whatever
            // fields it compares, but every instance falls into one bucket in hash-based
            // collections.
            return 0;
        }
        // FVIL_14_PARTITION_CLASS_PUBLIC_END
        // FVIL_14_PARTITION_CLASS_INTERNAL
        // -------------------------------------------------------
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.SaveToBody"]/*'/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        override public void SaveToBody()
        {
            // Adds no steps of its own. The edges and fill properties defined here already read
            // and write Body directly.
            base.SaveToBody();
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.LoadFromBody"]/*'/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        override public void LoadFromBody()
        {
            base.LoadFromBody();
        }
        // FVIL_14_PARTITION_CLASS_INTERNAL_END
// FVIL_14_PARTITION_INSTANCE_PUBLIC
        // -------------------------------------------------------
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.Play:6d8f5c"]/*'/>
        override public int Play(IntPtr hdc, double magnification)
        {
            // The catch keeps the error code but replaces the location text with this class's
            // Play. The original exception object is not passed on.
            try
            {
                return base.Play(hdc, magnification);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiRectangle::Play");
            }
        }
        // -------------------------------------------------------
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.Play:1717d4"]/*'/>
        override public int Play(Graphics graphics, double magnification)
        {
            try
            {
                return base.Play(graphics, magnification);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiRectangle::Play");
            }
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.GetClipRect"]/*'/>
        override public CFviRectangle GetClipRect()
        {
            // Same rethrow pattern as Play: the error code is preserved and the location names
            // GetClipRect.
            try
            {
                return base.GetClipRect();
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiRectangle::GetClipRect");
            }
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.CheckFocusMarkPosition"]/*'/>
        override public int CheckFocusMarkPosition(CFviPoint mouse, double margin)
        {
            // Same rethrow pattern, with CheckFocusMarkPosition named as the location.
            try
            {
                return base.CheckFocusMarkPosition(mouse, margin);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiRectangle::CheckFocusMarkPosition");
            }
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.ChangeCursor"]/*'/>
        override public void ChangeCursor(Object sender, MouseEventArgs e, int grip_position)
        {
            // sender must be a Control. Any other type makes this cast throw before the cursor is
            // changed.
            Control ctrl = (Control)sender;
            // Group bits are cleared first, and then 1 is subtracted. The remaining grip code sits
            // one above the matching FviGrippedPosition member, so this lines them up for the
            // switch.
            switch ((grip_position & ~(int)FviGrippedPosition.GroupMask) - 1)
            {
                // Left and right edge grips move horizontally only, so they get the west-east
                // cursor.
                case (int)FviGrippedPosition.MiddleLeft:
                case (int)FviGrippedPosition.MiddleRight:
                    ctrl.Cursor = Cursors.SizeWE;
                    break;
                case (int)FviGrippedPosition.TopCenter:
                case (int)FviGrippedPosition.BottomCenter:
                    ctrl.Cursor = Cursors.SizeNS;
                    break;
                // Opposite corners share a diagonal cursor. Top-left and bottom-right use the
                // NW-SE arrow, while top-right and bottom-left use the NE-SW arrow.
                case (int)FviGrippedPosition.TopLeft:
                case (int)FviGrippedPosition.BottomRight:
                    ctrl.Cursor = Cursors.SizeNWSE;
                    break;
                case (int)FviGrippedPosition.TopRight:
                case (int)FviGrippedPosition.BottomLeft:
                    ctrl.Cursor = Cursors.SizeNESW;
                    break;
                // The center grip moves the whole figure. Values that match no case leave the
                // control's cursor unchanged.
                case (int)FviGrippedPosition.Center:
                    ctrl.Cursor = Cursors.SizeAll;
                    break;
            }
        }

        //@@@@@@@@@@ FVIL_14_FUNCTION @@@@@@@@@@

        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.ModifyFigure"]/*'/>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        override public bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            // The grip code recorded in mouse_info at drag start decides which edges follow the
            // pointer. NONE means nothing was gripped, so the method reports no change.
            var group_position = mouse_info.GripPosition;
            if (group_position == (int)FviGrippedPosition.NONE)
                return false;
            // The same integer is read here as RectPosition flags, so a grip can name one edge or
            // two adjacent edges together.
            RectPosition position = (RectPosition)group_position;

            // When every bit of ALL is set, the grip is a whole-figure drag, and the work is
            // handed to MoveFigure instead of resizing.
            if ((position & RectPosition.ALL) == RectPosition.ALL)
                return MoveFigure(current, mouse_info, key_info);
            
            // origin is the rotation center at drag start. current is rotated about it by the
            // negated drag-start angle, which brings the pointer into the rectangle's own
            // unrotated coordinates.
            CFviPoint origin = mouse_info.Position + mouse_info.Axis;
            CFviAngle angle = mouse_info.Angle * -1.0;
            CFviPoint pt = Math.Rotate(current, origin, angle);
            
            // The base clip rectangle is the starting point, and only the gripped edges are
            // replaced. Right wins over Left and Bottom wins over Top if both flags are set.
            CFviRectangle rc = GetClipRect();
            if ((position & RectPosition.Right) != 0)
                rc.Right = pt.X;
            else if ((position & RectPosition.Left) != 0)
                rc.Left = pt.X;
            if ((position & RectPosition.Bottom) != 0)
                rc.Bottom = pt.Y;
            else if ((position & RectPosition.Top) != 0)
                rc.Top = pt.Y;
            
            // All four edges are written back, including the ones that did not change. No
            // reordering is done, so dragging past the opposite edge leaves Left greater than
            // Right, or Top greater than Bottom.
            Left = rc.Left;
            Right = rc.Right;
            Top = rc.Top;
            Bottom = rc.Bottom;
            
            // For a rotated figure, Axis is recomputed relative to the new Position (St). This
            // keeps the rotation center at the same absolute point as before the resize, so the
            // figure does not jump.
            if (angle.Degree != 0.0)
            {
                CFviPoint position2 = Position;
                CFviPoint sa = origin - position2;
                Axis = sa;
            }
            // Any resize grip reports true, even if the new edge equals the old one.
            return true;
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.MoveFigure"]/*'/>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        override public bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            // Dragging the whole figure is handled entirely by the base implementation.
            return base.MoveFigure(current, mouse_info, key_info);
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.RotateFigure"]/*'/>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        override public bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
			// Rotation is handled entirely by the base implementation.
			return base.RotateFigure(current, mouse_info, key_info);
		}
        // FVIL_14_PARTITION_INSTANCE_PUBLIC_END
// FVIL_14_PARTITION_PROPERTY_PUBLIC
        // ---------------------------------------------------
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Position"]/*'/>
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Position")]
        [Category("Base Parameters")]
        public override CFviPoint Position => St;
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Left"]/*'/>
        [Category("Parameters 2")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Left")]
        virtual public double Left
        {
            get
            {
                // Left is the double at byte offset 224 of the native body. X reads the same slot.
                byte* body = (byte*)Body.ToPointer() + 224;
                return *(double*)body;
            }
            set
            {
                // The setter writes straight into native memory, with no check against Right and
                // no range check.
                byte* body = (byte*)Body.ToPointer() + 224;
                *(double*)body = value;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Top"]/*'/>
        [Category("Parameters 2")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Top")]
        virtual public double Top
        {
            get
            {
                // Top is the double at byte offset 232 and is shared with Y. Right is stored at
                // 256, not directly after Top.
                byte* body = (byte*)Body.ToPointer() + 232;
                return *(double*)body;
            }
            set
            {
                byte* body = (byte*)Body.ToPointer() + 232;
                *(double*)body = value;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Right"]/*'/>
        [Category("Parameters 2")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Right")]
        virtual public double Right
        {
            get
            {
                // Right is the double at byte offset 256. Ed.X and CopyFrom write to this same
                // slot.
                byte* body = (byte*)Body.ToPointer() + 256;
                return *(double*)body;
            }
            set
            {
                byte* body = (byte*)Body.ToPointer() + 256;
                *(double*)body = value;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Bottom"]/*'/>
        [Category("Parameters 2")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Bottom")]
        virtual public double Bottom
        {
            get
            {
                // Bottom is the double at byte offset 264 and is the Y of Ed.
                byte* body = (byte*)Body.ToPointer() + 264;
                return *(double*)body;
            }
            set
            {
                byte* body = (byte*)Body.ToPointer() + 264;
                *(double*)body = value;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.St"]/*'/>
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.St")]
        [Category("Parameters 1")]
        virtual public CFviPoint St
        {
            get
            {
                // Each read builds a new CFviPoint from Left and Top, so changing the returned
                // point does not change the rectangle.
                return new CFviPoint(Left, Top);
            }
            set
            {
                // Writes two separate native slots, Left first and then Top. Right and Bottom are
                // not adjusted.
                Left = value.X;
                Top = value.Y;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Ed"]/*'/>
        [Category("Parameters 1")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Ed")]
        virtual public CFviPoint Ed
        {
            get
            {
                // Built from Right and Bottom on every read, like St.
                return new CFviPoint(Right, Bottom);
            }
            set
            {
                // Writes Right first and then Bottom. Left and Top stay as they were.
                Right = value.X;
                Bottom = value.Y;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.X"]/*'/>
        [Category("Parameters 3")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.X")]
        virtual public double X
        {
            get
            {
                // Read-only view of the Left slot at offset 224, used as the origin in ToRectangle
                // and ToRectangleF.
                byte* body = (byte*)Body.ToPointer() + 224;
                return *(double*)body;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Y"]/*'/>
        [Category("Parameters 3")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Y")]
        virtual public double Y
        {
            get
            {
                // Read-only view of the Top slot at offset 232.
                byte* body = (byte*)Body.ToPointer() + 232;
                return *(double*)body;
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Width"]/*'/>
        [Category("Parameters 3")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Width")]
        virtual public double Width => Module1.GetWidth((fvcli.CFvGdiRectangle*)Body.ToPointer());
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.Height"]/*'/>
        [Category("Parameters 3")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.Height")]
        virtual public double Height => Module1.GetHeight((fvcli.CFvGdiRectangle*)Body.ToPointer());
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.FillEnable"]/*'/>
        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.FillEnable")]
        virtual public bool FillEnable
        {
            // The flag crosses to native code as a single byte, and so does the value passed to
            // the setter below.
            [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get => Module1.GetFillEnable((fvcli.CFvGdiRectangle*)Body.ToPointer());
            [param: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set => Module1.SetFillEnable((fvcli.CFvGdiRectangle*)Body.ToPointer(), value);
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.FillColor"]/*'/>
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.FillColor")]
        [Category("Visualization")]
        virtual public Color FillColor
        {
            get
            {
                // Native color packs red in the low byte, green in the next and blue in the third.
                // For example, 0x302010 gives R 0x10, G 0x20 and B 0x30, and alpha is always
                // reported as 0xff.
                uint color = Module1.GetFillColor((fvcli.CFvGdiRectangle*)Body.ToPointer());
                return Color.FromArgb(/* alpha */0xff,
                                      /*   red */ (byte)(color),
                                      /* green */ (byte)(color >> 8), /* blue  */ (byte)(color >> 16));
            }
            set
            {
                void* body = Body.ToPointer();
                // Builds the same layout in reverse: blue shifted up twice, green once, red in the
                // low byte. R 0x10, G 0x20, B 0x30 packs to 0x302010. The alpha of the value
                // passed in is dropped, and FillAlpha holds transparency separately.
                uint red_00 = ((uint)(value.B)) << 8;
                uint blue_red = (value.G | red_00) << 8;
                uint color = (value.R | blue_red);
                Module1.SetFillColor((fvcli.CFvGdiRectangle*)body, color);
            }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.FillAlpha"]/*'/>
        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.FillAlpha")]
        virtual public byte FillAlpha
        {
            // Both directions go through Module1, so no value is cached on the managed side.
            get { return Module1.GetFillAlpha((fvcli.CFvGdiRectangle*)Body.ToPointer()); }
            set { Module1.SetFillAlpha((fvcli.CFvGdiRectangle*)Body.ToPointer(), value); }
        }
        /// <include file='FVIL/def.xml' path='//API/property[@name="CFviGdiRectangle.RoundSize"]/*'/>
        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiRectangle.RoundSize")]
        virtual public Size RoundSize
        {
            get
            {
                // The getter reads RoundW and RoundH straight from the native structure, while the
                // setter goes through Module1.
                fvcli.CFvGdiRectangle* p = (fvcli.CFvGdiRectangle*)Body.ToPointer();
                return new Size(p->RoundW, p->RoundH);
            }
            set
            {
                // SetRoundSize returning false becomes INVALID_PARAMETER, and whatever the native
                // side holds is then read back by the getter.
                if (!Module1.SetRoundSize((fvcli.CFvGdiRectangle*)Body.ToPointer(), value.Width, value.Height))
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiRectangle::RoundSize::set");
            }
        }

        // FVIL_14_PARTITION_PROPERTY_PUBLIC_END
        // FVIL_14_PARTITION_OPERATOR_PUBLIC
        // -----------------------------------------------
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opExplicit(RectangleF)_CFviGdiRectangle"]/*'/>
        public static explicit operator CFviGdiRectangle(RectangleF src)
        {
            // Each operator builds a new wrapper through the matching constructor. The result does
            // not share a body with any existing figure.
            return new CFviGdiRectangle(src);
        }
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opExplicit(Rectangle)_CFviGdiRectangle"]/*'/>
        public static explicit operator CFviGdiRectangle(Rectangle src)
        {
            return new CFviGdiRectangle(src);
        }
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opExplicit(CFviRectangle)_CFviGdiRectangle"]/*'/>
        public static explicit operator CFviGdiRectangle(CFviRectangle src)
        {
            return new CFviGdiRectangle(src);
        }
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opExplicit(CFviGdiRectangle)_CFviRectangle"]/*'/>
        public static explicit operator CFviRectangle(CFviGdiRectangle src)
        {
            // Conversions out of this type call the virtual To* methods, so subclasses that
            // override them change the result of the cast too.
            return src.ToCFviRectangle();
        }
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opExplicit(CFviGdiRectangle)_Rectangle"]/*'/>
        public static explicit operator Rectangle(CFviGdiRectangle src)
        {
            return src.ToRectangle();
        }
        /// <include file='FVIL/def.xml' path='//API/operator[@name="CFviGdiRectangle.opExplicit(CFviGdiRectangle)_RectangleF"]/*'/>
        public static explicit operator RectangleF(CFviGdiRectangle src)
        {
            return src.ToRectangleF();
        }

        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.ToCFviRectangle"]/*'/>
        virtual public CFviRectangle ToCFviRectangle()
        {
            // Carries the rotation as well as the corners, unlike ToRectangle and ToRectangleF,
            // which keep only X, Y, Width and Height.
            CFviPoint axis = Axis;
            CFviAngle angle = Angle;
            CFviPoint pt_ed = Ed;
            CFviPoint pt_st = St;

            return new CFviRectangle(pt_st, pt_ed, angle, axis);
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.ToRectangle"]/*'/>
        virtual public Rectangle ToRectangle()
        {
            // Each double is converted to an integer by RoundToInt before the Rectangle is built; the
            // float version keeps fractions but loses precision past float range.
            Rectangle ret =new Rectangle(
                Module1.RoundToInt(X), Module1.RoundToInt(Y), Module1.RoundToInt(Width), Module1.RoundToInt(Height));

            return ret;
        }
        /// <include file='FVIL/def.xml' path='//API/overload[@name="CFviGdiRectangle.ToRectangleF"]/*'/>
        virtual public RectangleF ToRectangleF()
        {
            // Each double is narrowed to float, so values beyond float precision are rounded. The
            // angle and axis are not included.
            return new RectangleF((float)X, (float)Y, (float)Width, (float)Height);
        }
        /// <summary>FVCL::GDI::CFvGdiRectangle構造体を参照します</summary>
        /// <returns>FVCL::GDI::CFvGdiRectangle構造体のポインタを返します</returns>
        internal fvcli.CFvGdiRectangle* _fvcl() => (fvcli.CFvGdiRectangle*)Body.ToPointer();
        // FVIL_14_PARTITION_OPERATOR_PUBLIC_END
        /// <param name="A_0"/>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] Boolean A_0)
        {
            // Disposing and finalizing paths both end in the base Dispose, passing on the same
            // flag. This class adds no cleanup of its own.
            if (A_0)
            {
                try
                {
                }
                finally
                {
                    // Base cleanup runs in the finally block, so it still runs even when the empty
                    // try body is left abnormally.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        // -------------------------------------------------------
    }
}
