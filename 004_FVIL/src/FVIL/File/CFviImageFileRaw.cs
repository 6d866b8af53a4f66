/*
 * Wraps a native raw-image file object reached through Body and adds one setting, TopDownScan,
 * which is read and written directly through native accessors rather than kept in a managed field.
 * Load, Save and CheckInfo forward to the base class and rewrap any CFviException with this
 * class's location, keeping the error code. Clone, CopyFrom, Equals and GetObjectData each handle
 * TopDownScan before or after delegating to the base behaviour.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace FVIL.File
{
    [Serializable]
    public partial class CFviImageFileRaw : CFviImageFile
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviImageFileRaw(IntPtr body) :
            base(body)
        {
        }
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first; TopDownScan is then stored boxed under the key
            // "TopDownScan", read live from the native object at the time of the call.
            base.GetObjectData(info, context);
            {
                object _object_ = TopDownScan;
                info.AddValue("TopDownScan", _object_);
            }
        }
        public override object Clone()
        {
            // Clone builds a new instance and fills it through CopyFrom, so base settings and
            // TopDownScan are copied by the same path as an explicit copy.
            var _clone = new CFviImageFileRaw();
            _clone.CopyFrom(this);
            return _clone;
        }
        public override object CopyFrom(object @object)
        {
            // Copying onto itself returns at once, so the base copy never reads from an object it
            // is writing to.
            if (ReferenceEquals(@object, this))
                return this;
            base.CopyFrom(@object);
            // A source that is not a CFviImageFileRaw throws InvalidCastException here, after the
            // base settings have already been copied.
            var src = (CFviImageFileRaw) @object;
            TopDownScan = src.TopDownScan;
            return this;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // A null argument fails this check. An object whose type is this instance's runtime
            // type or derives from it passes.
            if (!GetType().IsInstanceOfType(@object))
                return false;
            try {
                var op2 = (CFviImageFileRaw) @object;
                // TopDownScan is compared first and base state second; any exception raised during
                // either comparison is caught and reported as not equal.
                if (TopDownScan != op2.TopDownScan) return false;
                if (!base.Equals(@object)) return false;
                return true;
            }
            catch (Exception ) {
            }
            return false;
        }
        public override int GetHashCode()
        {
            // Every instance returns the same hash, which is consistent with the value-based
            // Equals whatever settings change.
            return 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator == (CFviImageFileRaw ope1, CFviImageFileRaw ope2)
        {
            // Two nulls compare equal. A null on the left against a non-null on the right is
            // unequal. A non-null left goes to Equals, which returns false for a null right side.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviImageFileRaw ope1, CFviImageFileRaw ope2)
        {
            return !(ope1 == ope2);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override unsafe void SaveToBody()
        {
            // TopDownScan has no managed copy to transfer, because its accessors go straight to
            // the native object, so only the base transfer runs.
            base.SaveToBody();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override unsafe void LoadFromBody()
        {
            base.LoadFromBody();
        }
        public override unsafe ImageSize CheckInfo(string strFileName)
        {
            // Only CFviException is rewrapped, keeping its ErrorCode and replacing the location
            // with this method's name; other exception types pass through unchanged.
            ImageSize r; try { r = base.CheckInfo(strFileName); } catch (CFviException e) { throw new CFviException(e.ErrorCode, @"FVIL::File::CFviImageFileRaw::CheckInfo"); }
            return r;
        }
        public override unsafe void Load(string strFileName, FVIL.Data.CFviImage image)
        {
            try { base.Load(strFileName, image);} catch (CFviException e) { throw new CFviException(e.ErrorCode, @"FVIL::File::CFviImageFileRaw::Load"); }
        }
        public override unsafe void Save(string strFileName, FVIL.Data.CFviImage image)
        {
            try { base.Save(strFileName, image);} catch (CFviException e) { throw new CFviException(e.ErrorCode, @"FVIL::File::CFviImageFileRaw::Save"); }
        }
        [CFviDescription("P:FVIL.File.CFviImageFileRaw.TopDownScan")]
        [Category("Parameter")]
        public virtual unsafe bool TopDownScan
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                // Body is reinterpreted as a pointer to the native raw-file object on every
                // access, so the value always reflects the native side.
                return Module1.GetTopDownScan((FVCL.File.CFvImageFileRaw*) Body);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                // A false return from the native setter means the value was refused, and it is
                // reported as INVALID_PARAMETER.
                if (!Module1.SetTopDownScan((FVCL.File.CFvImageFileRaw*) Body, value))
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::File::CFviImageFileRaw::TopDownScan::set");
            }
        }
        internal unsafe FVCL.File.CFvImageFileRaw* _fvcl()
        {
            // This gives internal callers the same typed pointer that the TopDownScan accessors
            // use.
            return (FVCL.File.CFvImageFileRaw*) Body;
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                base.Dispose(false);
                return;
            }
            // With disposing true, base.Dispose(true) sits in a finally block, so it runs even if
            // the try block throws; this class adds no statements of its own there.
            try {
            }
            finally {
                base.Dispose(true);
            }
        }
    }
}
