/*
 * Wraps a native TIFF file object reached through Body and exposes three encoding settings:
 * CompressionMode, CompressionLevel and Quality. Each setting is read and written directly on the
 * native object, and a refused write becomes INVALID_PARAMETER. CheckInfo, Load and Save forward
 * to the base class, and a CFviException from them is rethrown with this class's location but the
 * same error code. Clone, CopyFrom, Equals and GetObjectData extend the base behaviour with the
 * three settings.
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
    public partial class CFviImageFileTiff : CFviImageFile
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviImageFileTiff(IntPtr body) :
            base(body)
        {
        }
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // After the base data, the three settings are stored boxed under their property names,
            // in the order mode, level, quality; each is read live from the native object.
            base.GetObjectData(info, context);
            {
                object _object_ = CompressionMode;
                info.AddValue("CompressionMode", _object_);
            }
            {
                object _object_ = CompressionLevel;
                info.AddValue("CompressionLevel", _object_);
            }
            {
                object _object_ = Quality;
                info.AddValue("Quality", _object_);
            }
        }
        public override object Clone()
        {
            // A new instance is filled through CopyFrom, so cloning and copying share one path and
            // the same validation by the native setters.
            var _clone = new CFviImageFileTiff();
            _clone.CopyFrom(this);
            return _clone;
        }
        public override object CopyFrom(object @object)
        {
            // Self-copy returns immediately, so no setting is read back after being overwritten.
            if (ReferenceEquals(@object, this))
                return this;
            base.CopyFrom(@object);
            // The cast throws InvalidCastException for a non-TIFF source, after the base settings
            // have already been copied.
            var src = (CFviImageFileTiff) @object;
            // Settings go through the validating setters one at a time. If the native side refuses
            // a later one, INVALID_PARAMETER is thrown and the settings assigned before it stay in
            // place.
            CompressionMode = src.CompressionMode;
            CompressionLevel = src.CompressionLevel;
            Quality = src.Quality;
            return this;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // Null fails this check. An object of this runtime type or a derived type passes.
            if (!GetType().IsInstanceOfType(@object))
                return false;
            try {
                var op2 = (CFviImageFileTiff) @object;
                // The three settings are compared before the base state; an exception from any
                // comparison falls to the catch and yields false.
                if (CompressionMode != op2.CompressionMode) return false;
                if (CompressionLevel != op2.CompressionLevel) return false;
                if (Quality != op2.Quality) return false;
                if (!base.Equals(@object)) return false;
                return true;
            }
            catch (Exception ) {
            }
            return false;
        }
        public override int GetHashCode()
        {
            // A constant hash keeps hashing consistent with Equals, which compares mutable native
            // settings.
            return 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator == (CFviImageFileTiff ope1, CFviImageFileTiff ope2)
        {
            // Both null gives true, left null alone gives false, and otherwise Equals decides,
            // which rejects a null right side.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviImageFileTiff ope1, CFviImageFileTiff ope2)
        {
            return !(ope1 == ope2);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override unsafe void SaveToBody()
        {
            // The settings live only on the native object, so there is no managed state here to
            // push or pull beyond the base transfer.
            base.SaveToBody();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override unsafe void LoadFromBody()
        {
            base.LoadFromBody();
        }
        public override unsafe ImageSize CheckInfo(string strFileName)
        {
            // Only CFviException is caught; its ErrorCode is kept and the location becomes this
            // method's name, while other exceptions propagate as thrown.
            ImageSize r; try { r = base.CheckInfo(strFileName); } catch (CFviException e) { throw new CFviException(e.ErrorCode, @"FVIL::File::CFviImageFileTiff::CheckInfo"); }
            return r;
        }
        public override unsafe void Load(string strFileName, FVIL.Data.CFviImage image)
        {
            try { base.Load(strFileName, image);} catch (CFviException e) { throw new CFviException(e.ErrorCode, @"FVIL::File::CFviImageFileTiff::Load"); }
        }
        public override unsafe void Save(string strFileName, FVIL.Data.CFviImage image)
        {
            try { base.Save(strFileName, image);} catch (CFviException e) { throw new CFviException(e.ErrorCode, @"FVIL::File::CFviImageFileTiff::Save"); }
        }
        [CFviDescription("P:FVIL.File.CFviImageFileTiff.CompressionMode")]
        [Category("Parameter")]
        public virtual unsafe TiffCompressionMode CompressionMode
        {
            get {
                // The native side returns a plain int, which is cast to TiffCompressionMode
                // without a range check.
                return (TiffCompressionMode) Module1.GetCompressionMode((FVCL.File.CFvImageFileTiff*) Body);
            }
            set {
                // The enum is passed as its int value; a false return from the native setter means
                // it was rejected.
                if (!Module1.SetCompressionMode((FVCL.File.CFvImageFileTiff*) Body, (int) value))
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::File::CFviImageFileTiff::CompressionMode::set");
            }
        }
        [Category("Parameter")]
        [CFviDescription("P:FVIL.File.CFviImageFileTiff.CompressionLevel")]
        public virtual unsafe int CompressionLevel
        {
            get {
                return Module1.GetCompressionLevel((FVCL.File.CFvImageFileTiff*) Body);
            }
            set {
                // Range checking is left to the native setter, and its refusal is turned into
                // INVALID_PARAMETER.
                if (!Module1.SetCompressionLevel((FVCL.File.CFvImageFileTiff*) Body, value))
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::File::CFviImageFileTiff::CompressionLevel::set");
            }
        }
        [Category("Parameter")]
        [CFviDescription("P:FVIL.File.CFviImageFileTiff.Quality")]
        public virtual unsafe int Quality
        {
            get {
                return Module1.GetQuality((FVCL.File.CFvImageFileTiff*) Body);
            }
            set {
                // As with CompressionLevel, the native setter decides what is acceptable, and a
                // false result throws.
                if (!Module1.SetQuality((FVCL.File.CFvImageFileTiff*) Body, value))
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::File::CFviImageFileTiff::Quality::set");
            }
        }
        internal unsafe FVCL.File.CFvImageFileTiff* _fvcl()
        {
            // This returns the same typed native pointer that the three property accessors cast
            // Body to.
            return (FVCL.File.CFvImageFileTiff*) Body;
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                base.Dispose(false);
                return;
            }
            // Base disposal sits in a finally block, so it still runs if the try block throws;
            // this class has no extra cleanup in the try.
            try {
            }
            finally {
                base.Dispose(true);
            }
        }
    }
}
