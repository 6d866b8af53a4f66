/*
 * Wraps a native warp geometric transform object. It fixes two source and two destination image
 * slots. It exposes ClearBackMode and SamplingMode by reading and writing the native body on each
 * access, and carries those two settings through binary serialization, copying and equality on top
 * of the base transform's own state. Execute and Validate defer to the base and re-raise any
 * CFviException tagged with this class's location. CheckValidity and CheckValidityMap return a
 * native status code for an image without throwing.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace FVIL.GeoTrans
{
    [Serializable]
    public partial class CFviWarp : CFviGeoTrans
    {
        public const int SrcImageCount = 2;

        public const int DstImageCount = 2;

        /// <summary>
        /// Sizes both image lists to two, the counts given by SrcImageCount and DstImageCount.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(2);
            ResizeDstImages(2);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviWarp(IntPtr body) : base(body)
        {
            // The flag is set only after both resizes succeed; if either throws, the finally block
            // calls base.Dispose(true) before the exception leaves the constructor.
            var flag = false;
            try
            {
                ResizeSrcImages(2);
                ResizeDstImages(2);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base state is written first, then the two settings under the names ClearBackMode and
            // SamplingMode; any reader of this data must use the same names.
            base.GetObjectData(info, context);
            var value = ClearBackMode;
            info.AddValue("ClearBackMode", value);
            var value2 = SamplingMode;
            info.AddValue("SamplingMode", value2);
        }

        private void ReleaseBody()
        {
        }

        public override object Clone()
        {
            // Builds a fresh default instance and fills it through CopyFrom, so the clone receives
            // both the base state and the two warp settings.
            var clone = new CFviWarp();
            clone.CopyFrom(this);
            return clone;
        }

        public override object CopyFrom(object @object)
        {
            // Copying onto itself returns at once. Otherwise the base state is copied before the
            // cast, so an argument that is not a CFviWarp passes through the base copy and then
            // throws InvalidCastException.
            if (ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            var cFviWarp = (CFviWarp) @object;
            ClearBackMode = cFviWarp.ClearBackMode;
            SamplingMode = cFviWarp.SamplingMode;
            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // IsInstanceOfType is false for null and for any type that is neither this object's
            // type nor derived from it, so those return false before the cast; any exception
            // during the comparisons also yields false.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }

            try
            {
                var cFviWarp = (CFviWarp) @object;
                if (ClearBackMode != cFviWarp.ClearBackMode)
                {
                    return false;
                }
                if (SamplingMode != cFviWarp.SamplingMode)
                {
                    return false;
                }
                // The base comparison runs last, only after both warp settings already match.
                if (!base.Equals(@object))
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A constant hash keeps equal instances hashing alike even though ClearBackMode and
            // SamplingMode stay settable; all instances land in one hash bucket.
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviWarp ope1, CFviWarp ope2)
        {
            // Two nulls are equal and a null left operand with a non-null right is not; otherwise
            // Equals decides, which returns false for a null right operand.
            return ReferenceEquals(ope1, null) ? ReferenceEquals(ope2, null) : ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviWarp ope1, CFviWarp ope2)
        {
            return !(ope1 == ope2);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        public override void Execute()
        {
            try
            {
                base.Execute();
            }
            catch (CFviException ex)
            {
                // Re-raises with the same ErrorCode but this method's location; the caught
                // exception is not attached as an inner exception.
                throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviWarp::Execute");
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        public override void Validate(int option)
        {
            try
            {
                base.Validate(option);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviWarp::Validate");
            }
        }

        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviWarp::Validate");
            }
        }

        /// <summary>
        /// Returns the native status code for the image instead of throwing, so callers must test
        /// the value themselves.
        /// </summary>
        public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
        {
            return FVCL.GeoTrans.CFvWarp.CheckValidity(src._fvcl());
        }

        public static unsafe int CheckValidityMap(FVIL.Data.CFviImage map)
        {
            return FVCL.GeoTrans.CFvWarp.CheckValidityMap(map._fvcl());
        }

        [CFviDescription("P:FVIL.GeoTrans.CFviWarp.ClearBackMode")]
        [Category("Parameter")]
        public virtual unsafe bool ClearBackMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var body = Body;
                return FVCL.GeoTrans.CFvWarp.GetClearBackMode((FVCL.GeoTrans.CFvWarp*) (void*) body);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                var body = Body;
                // The native setter signals rejection by returning false, which is turned into
                // INVALID_PARAMETER.
                if (!FVCL.GeoTrans.CFvWarp.SetClearBackMode((FVCL.GeoTrans.CFvWarp*) (void*) body, value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviWarp::ClearBackMode::set");
                }
            }
        }

        [CFviDescription("P:FVIL.GeoTrans.CFviWarp.SamplingMode")]
        [Category("Parameter")]
        public virtual unsafe SamplingMode SamplingMode
        {
            get
            {
                var body = Body;
                // The native side holds the mode as an int. The getter casts it back to
                // SamplingMode and the setter passes (int) value, so the enum values have to line
                // up with the native codes.
                return (SamplingMode) FVCL.GeoTrans.CFvWarp.GetSamplingMode((FVCL.GeoTrans.CFvWarp*) (void*) body);
            }
            set
            {
                var body = Body;
                if (!FVCL.GeoTrans.CFvWarp.SetSamplingMode((FVCL.GeoTrans.CFvWarp*) (void*) body, (int) value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviWarp::SamplingMode::set");
                }
            }
        }

        internal unsafe FVCL.GeoTrans.CFvWarp* _fvcl()
        {
            var body = Body;
            return (FVCL.GeoTrans.CFvWarp*) (void*) body;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // A true argument runs ReleaseBody first, with base.Dispose(true) in the finally so it
            // runs even if that release throws; a false argument goes straight to
            // base.Dispose(false).
            if (A_0)
            {
                try
                {
                    ReleaseBody();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
}
