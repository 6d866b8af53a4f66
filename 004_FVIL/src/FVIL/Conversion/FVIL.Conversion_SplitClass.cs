namespace FVIL.Conversion
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using FVCL.Conversion;
    using FVIL.Data;

    /// <summary>
    /// Split Class
    /// </summary>
    [Serializable]
    public unsafe partial class CFviSplit : CFviConversion
    {
        /// <summary>
        /// One source image is split into a fixed set of sixteen destination slots.
        /// </summary>
        public const int SrcImageCount = 1;
        public const int DstImageCount = 16;
        /// <summary>
        /// Initialize
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(1);
            // All sixteen destination slots are reserved up front, whatever the number of channels
            // in the source.
            ResizeDstImages(DstImageCount);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviSplit(IntPtr body)
            : base(body)
        {
            // The flag stays false if resizing throws, so the finally block releases the native
            // body.
            bool flag = false;
            try
            {
                ResizeSrcImages(1);
                ResizeDstImages(DstImageCount);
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
        /// <summary>
        /// Deserialize the specified object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            base._Deserialize(info, context);
        }
        /// <summary>
        /// Implements ISerializable
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Duplicates the specified object.
        /// </summary>
        public override object Clone()
        {
            CFviSplit conversion1 = new CFviSplit();
            conversion1.CopyFrom(this);
            return conversion1;
        }
        /// <summary>
        /// Copies properties of the specified object.
        /// </summary>
        public override object CopyFrom(object @object) {
            // Copying from itself returns early; otherwise only base state is copied, since split
            // adds no settings of its own.
            if (ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            // The cast throws for a source of another type, after the base copy has already run.
            CFviSplit conversion1 = (CFviSplit)@object;
            return this;
        }
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // Null and unrelated types are rejected before any cast is attempted.
            if (!base.GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            // A failed cast or comparison is reported as not equal rather than thrown.
            try
            {
                CFviSplit conversion1 = (CFviSplit)@object;
                return base.Equals(@object);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // All instances share one hash value, keeping it consistent with Equals while the
            // settings stay mutable.
            return 0;
        }
        /// <summary>
        /// Provides the comparing operator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviSplit ope1, CFviSplit ope2)
        {
            // A null left operand equals only a null right operand.
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        /// <summary>
        /// Provides the comparing operator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviSplit ope1, CFviSplit ope2)
        {
            return !(ope1 == ope2);
        }
        /// <summary>
        /// Save the specified object to the native side.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }
        /// <summary>
        /// Load the specified object from the native side.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }
        /// <summary>
        /// Executes this conversion.
        /// </summary>
        public override void Execute()
        {
            try
            {
                base.Execute();
            }
            catch (CFviException e)
            {
                // The native error code is kept while the message is replaced with this method's
                // name.
                throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviSplit::Execute");
            }
        }
        /// <summary>
        /// Determines the settings of this object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }
        /// <summary>
        /// Checks the settings of this object.
        /// </summary>
        public override void Validate(int option)
        {
            try
            {
                base.Validate(option);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviSplit::Validate");
            }
        }
        /// <summary>
        /// Checks the settings of this object.
        /// </summary>
        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviSplit::Validate");
            }
        }
        /// <summary>
        /// Checks the validation of the specified source image for this conversion.
        /// </summary>
        public static int CheckValidity(CFviImage src)
        {
            // The native result code for the source image is returned unchanged.
            return Module1.CheckSplitSource(src._fvcl());
        }
        
        internal CFvSplit* _fvcl()
        {
            // The native body pointer is reinterpreted as the split type and is only valid while
            // Body is alive.
            return (CFvSplit*)this.Body.ToPointer();
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // On the finalizer path only the base release runs.
            if (!A_0)
            {
                base.Dispose(false);
                return;
            }
            // The base release sits in a finally block so an asynchronous abort cannot skip it.
            try
            {
            }
            finally
            {
                base.Dispose(true);
            }
        }
    }
}
