/*
 * Groups several figures so they can be moved together, keeping them in a managed list of shared
 * references beside a base position stored in the native body. Moving the cluster shifts each
 * member by the same offset as the base position. Copying, equality and serialization all work on
 * the list of references, not on the figures' contents. Resizing and editing requests from the
 * mouse are handled as a plain move. Disposing the cluster clears the list but leaves the member
 * figures to their owners.
 */
namespace FVIL.GDI {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using FVIL.Data;

    [Serializable()]
    public partial class CFviGdiCluster : CFviGdiFigure, IXmlSerializable {
        public const int DataID = 3;
        /// <summary>
        /// Holds references, not copies, so the same figure object can be shared between clusters
        /// and edits to it show in each of them. Entries may be null after ResizeFigures grows the
        /// list.
        /// </summary>
        protected List<CFviGdiFigure> m_Figures;

        internal new void _Constructor() {
            this.m_Figures = new List<CFviGdiFigure>();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGdiCluster(IntPtr body) : base(body) {
            // The flag becomes true only once the list exists. If creating the list throws, the
            // finally block still sees false and disposes the base part before the exception
            // propagates.
            bool error = false;
            try {
                this.m_Figures = new List<CFviGdiFigure>();
                error = true;
            }
            finally {
                if (!error) {
                    base.Dispose(true);
                }
            }
        }
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Stores the base position and the count, then one entry per figure, keyed by its
            // index. Two figures give "Figures.Count"=2, "Figures0" and "Figures1". Null entries
            // are stored as null.
            base.GetObjectData(info, context);
            CFviPoint base_position = this.BasePosition;
            info.AddValue("BasePosition", base_position);
            object myobj;
            Int32 i;
            String name;
            Object item2;
            item2 = this.Figures.Count;
            info.AddValue("Figures.Count", item2);
            i = 0;
            while (i < this.Figures.Count) {
                myobj = this.Figures[i];
                name = String.Format("Figures{0}", i);
                info.AddValue(name, myobj);
                i += 1;
            }
        }
        private void ReleaseFigures() {
            // Only the references are dropped; the figures themselves are not disposed here.
            // Clearing is skipped when the body has already been released.
            if ((this.Body != (System.IntPtr.Zero))) {
                this.Figures.Clear();
            }
        }
        public override Object Clone() {
            CFviGdiCluster retval = new CFviGdiCluster();
            retval.CopyFrom(this);
            return retval;
        }
        public override Object CopyFrom(Object @object) {
            if (Object.ReferenceEquals(@object, this)) {
                return this;
            }
            if ((@object == null)) {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::GDI::CFviGdiCluster::CopyFrom");
            }
            // Only another cluster brings its base position and figure list. CopyFigures shares
            // the source's figure objects instead of cloning them.
            if (typeof(CFviGdiCluster).IsInstanceOfType(@object)) {
                base.CopyFrom(@object);
                CFviGdiCluster item = ((CFviGdiCluster)(@object));
                CFviPoint base_position = item.BasePosition;
                this.BasePosition = base_position;
                this.CopyFigures(item);
            }
            else {
                base.CopyFrom(@object);
            }
            return this;
        }
        public static bool operator ==(CFviGdiCluster ope1, CFviGdiCluster ope2) {
            if (Object.ReferenceEquals(ope1, null)) {
                return Object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        public static bool operator !=(CFviGdiCluster ope1, CFviGdiCluster ope2) {
            return (!(ope1 == ope2));
        }
        /// <summary>
        /// Figures are compared by reference identity and by order. Two clusters holding distinct
        /// figures with equal values are therefore unequal. Exceptions while comparing yield false.
        /// </summary>
        public override bool Equals(object @object) {
            if ((this.GetType().IsInstanceOfType(@object) == false)) {
                return false;
            }
            CFviGdiCluster obj;
            try {
                obj = ((CFviGdiCluster)(@object));
                CFviPoint object_position = obj.BasePosition;
                if ((this.BasePosition != object_position)) {
                    return false;
                }
                if ((this.Figures.Count != obj.Figures.Count)) {
                    return false;
                }
                Int32 i = 0;
                while ((i < obj.Figures.Count)) {
                    if (Object.ReferenceEquals(this.Figures[i], obj.Figures[i]) == false) {
                        return false;
                    }
                    i += 1;
                }
                return base.Equals(@object);
            }
            catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// A constant hash stays consistent with Equals as the figure list changes, but puts every
        /// cluster in one hash bucket.
        /// </summary>
        public override Int32 GetHashCode() {
            return 0;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {
            base.LoadFromBody();
        }
        protected virtual void CopyFigures(CFviGdiCluster src) {
            // The list is resized to the source's length first, so index-wise assignment never
            // runs past the end.
            this.ResizeFigures(src.Figures.Count);
            Int32 i = 0;
            while ((i < this.Figures.Count)) {
                this.Figures[i] = src.Figures[i];
                i += 1;
            }
        }
        public override Int32 Play(System.IntPtr hdc, Double magnification) {
            Int32 retval;
            try {
                // Wraps the base drawing call and rethrows its CFviException with this class's
                // location, keeping the error code.
                retval = base.Play(hdc, magnification);
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiCluster::Play");
            }
            return retval;
        }
        public override Int32 Play(System.Drawing.Graphics graphics, Double magnification) {
            Int32 retval;
            try {
                retval = base.Play(graphics, magnification);
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiCluster::Play");
            }
            return retval;
        }
        public override CFviRectangle GetClipRect() {
            CFviRectangle retval;
            try {
                retval = base.GetClipRect();
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiCluster::GetClipRect");
            }
            return retval;
        }
        public override Int32 CheckFocusMarkPosition(CFviPoint mouse, Double margin) {
            Int32 retval;
            try {
                retval = base.CheckFocusMarkPosition(mouse, margin);
            }
            catch (CFviException runtime_exception) {
                throw new CFviException(runtime_exception.ErrorCode, "DRAVELIN::GDI::CFviGdiCluster::CheckFocusMarkPosition");
            }
            return retval;
        }
        public override void ChangeCursor(object sender, System.Windows.Forms.MouseEventArgs e, Int32 grip_position) {
            Control pic = ((Control)(sender));
            // Any non-zero grip shows the move cursor, because every grip only moves the cluster.
            // Zero leaves the cursor unchanged.
            if ((grip_position != 0)) {
                pic.Cursor = System.Windows.Forms.Cursors.SizeAll;
            }
        }
        public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info) {
            // A cluster has no resize handles of its own, so any modify drag becomes a move.
            return this.MoveFigure(current, mouse_info, key_info);
        }
        public override bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info) {
            return base.MoveFigure(current, mouse_info, key_info);
        }
        public override bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info) {
            return base.RotateFigure(current, mouse_info, key_info);
        }
        [Category("Base Parameters")]
        public override CFviPoint Position {
            set {
                Int32 i;
                CFviPoint dpos;
                CFviPoint position;
                CFviPoint ipoint;
                dpos = new CFviPoint();
                ipoint = this.BasePosition;
                // The offset is the new position minus the old base position. Moving the base from
                // (10,10) to (15,7) gives (5,-3), so a member at (20,20) goes to (25,17).
                dpos.X = (value.X - ipoint.X);
                ipoint = this.BasePosition;
                dpos.Y = (value.Y - ipoint.Y);
                i = 0;
                while ((i < this.Figures.Count)) {
                    // Null slots, such as those left by ResizeFigures, are skipped.
                    if ((Object.ReferenceEquals(this.Figures[i], null) == false)) {
                        position = new CFviPoint();
                        ipoint = this.Figures[i].Position;
                        position.X = (ipoint.X + dpos.X);
                        ipoint = this.Figures[i].Position;
                        position.Y = (ipoint.Y + dpos.Y);
                        // A CFviException from one figure's setter is ignored, so the remaining
                        // figures still move and the base position is still updated.
                        try {
                            this.Figures[i].Position = position;
                        }
                        catch (CFviException) {
                        }
                    }
                    i += 1;
                }
                // The base is updated last, because the offset above is computed from the old
                // base.
                this.BasePosition = value;
            }
        }
        [Category("Parameter")]
        public virtual unsafe CFviPoint BasePosition {
            get {
                FVCL.Data.CFvPoint* body;
                body = ((FVCL.Data.CFvPoint*)(((byte*)(Body.ToPointer())) + 208));
                // Byte 208 plus two doubles is byte 224, so the getter reads doubles 28 and 29 of
                // the body.
                return new CFviPoint((((double*)(body))[2]), (((double*)(body))[3]));
            }
            set {
                FVCL.Data.CFvPoint* body = ((FVCL.Data.CFvPoint*)(((byte*)(Body.ToPointer())) + 208));
                body->X = value.X;
                body->Y = value.Y;
            }
        }
        [Category("Parameter")]
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore()]
        public virtual List<CFviGdiFigure> Figures {
            // Returns the live list, so changes made through it act directly on the cluster.
            get {
                return this.m_Figures;
            }
            set {
                Int32 i;
                // Keeps the existing list object and copies the references into it, so callers
                // holding the old list see the new contents. A null value throws from value.Count.
                this.ResizeFigures(value.Count);
                i = 0;
                while ((i < value.Count)) {
                    this.m_Figures[i] = value[i];
                    i += 1;
                }
            }
        }
        public virtual void ResizeFigures(Int32 size) {
            // Shrinking removes entries from the tail and growing appends nulls. Going from 3 to 5
            // adds two nulls, and going from 5 to 2 removes indices 2 to 4.
            if ((size < 0)) {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::GDI::CFviGdiCluster::ResizeFigures");
            }
            Int32 last_count = this.Figures.Count;
            if ((size < last_count)) {
                this.Figures.RemoveRange(size, (last_count - size));
            }
            else if ((size > last_count)) {
                int j;
                Int32 i;
                i = (size - last_count);
                if ((0 < i)) {
                    j = i;
                    while (true) {
                        this.Figures.Add(null);
                        j -= 1;
                        if (j <= 0) {
                            break;
                        }
                    }
                }
            }
        }
        public virtual void RemoveFigure(CFviGdiFigure src) {
            // Only the first entry that is the same object is removed, and any later duplicates
            // stay. Returning at once avoids continuing the foreach over a list that has just
            // changed. If no match is found, nothing changes.
            Int32 i = 0;
            foreach (CFviGdiFigure figure in this.Figures) {
                if (Object.ReferenceEquals(figure, src)) {
                    this.Figures.RemoveAt(i);
                    return;
                }
                i += 1;
            }
        }
        public virtual bool FindFigure(CFviGdiFigure src) {
            // Matches by reference identity, not by Equals, so a figure with equal values but a
            // different object is not found.
            foreach (CFviGdiFigure figure in this.Figures) {
                if (Object.ReferenceEquals(figure, src)) {
                    return true;
                }
            }
            return false;
        }
        internal unsafe FVCL.GDI.CFvGdiClusterUnmanaged* _fvcl() {
            return ((FVCL.GDI.CFvGdiClusterUnmanaged*)(this.Body.ToPointer()));
        }
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // Clears the figure list before the base dispose, and the finally block ensures the
            // base runs even if clearing throws.
            if (A_0) {
                try {
                    this.ReleaseFigures();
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
