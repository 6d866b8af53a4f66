using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using FVIL;
using FVIL.Operation;

namespace DRAVELIN.Operation
{
    /// <summary>
    /// Provides the computation of the minimum of two images.
    /// </summary>
    [Serializable]
    public partial class CFviMinOperation : CFviOperation, ISerializable
    {
        /// <summary>
        /// The right number of source images.
        /// </summary>
        public const int SrcImageCount = 2;
        
        /// <summary>
        /// The right number of destination images.
        /// </summary>
        public const int DstImageCount = 1;
        
        // Parameter fields.
        internal FVIL.Data.CFviDataObject m_Mask;
        
        // _Construtor routine.
        internal void _Constructor()
        {
            // Set the source and destination image count.
            ResizeSrcImages(CFviMinOperation.SrcImageCount);
            // Every instance takes exactly two source images and one destination image, matching
            // CheckValidity.
            ResizeDstImages(CFviMinOperation.DstImageCount);
            
            // Initialize the "Mask" field.
            m_Mask = null;
            
        }
        
        /// <summary>
        /// Creates a CFviMinOperation instance.
        /// </summary>
        /// <param name="body">The body of an instance.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviMinOperation(IntPtr body) : base(body)
        {
            // If initialization throws, the caller never gets this object, so the native body is
            // disposed before the exception propagates.
            bool success = false;
            try
            {
                _Constructor();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// The routine that implements the ISerializable interface.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base state is written first and the mask is added under the key "Mask". The value
            // may be null.
            base.GetObjectData(info, context);

            // Save the "Mask" field.
            object value = Mask;
            info.AddValue("Mask", value);
        }

        private void Empty()
        {
        }
        
        /// <summary>
        /// Creates a true copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public override Object Clone()
        {
            // Copying goes through CopyFrom so the clone's native body also receives the mask.
            CFviMinOperation clone = new CFviMinOperation();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// Copies data from another instance of this class.
        /// </summary>
        /// <param name="object">A source object to copy data from.</param>
        /// <returns>This object.</returns>
        public override Object CopyFrom(Object @object)
        {
            // Copying from itself returns early and makes no native call.
            if (Object.ReferenceEquals(@object, this))
            {
                return this;
            }
            
            // The base copy runs before the cast. An argument of another type throws
            // InvalidCastException after the base state has already been copied.
            base.CopyFrom(@object);
            CFviMinOperation ope2 = (CFviMinOperation) @object;
            
            // Assigning through the property pushes the mask to the native body. Both instances
            // then share the same mask object.
            Mask = ope2.Mask;
            
            return this;
        }

        /// <summary>
        /// Tests whether this object is equal to a specified object.
        /// </summary>
        /// <returns>TRUE if this object is equal to the specified object. FALSE, otherwise.</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object @object)
        {
            // IsInstanceOfType returns false for null and for unrelated types, while derived types
            // pass.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            
            try
            {
                CFviMinOperation ope2 = (CFviMinOperation) @object;

                // Masks are compared before base state.
                if(Mask != ope2.Mask) return false;
                return base.Equals(@object);
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets hash code of this instance.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // A constant hash keeps equal instances hashing alike even though their state can
            // change. All instances share one bucket.
            return 0;
        }
        
        /// <summary>
        /// Tests if two objects are equal.
        /// </summary>
        /// <returns>TRUE if two objects are equal, FALSE otherwise.</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviMinOperation ope1, CFviMinOperation ope2)
        {
            // Two nulls are equal, and null never equals an instance.
            if (Object.ReferenceEquals(ope1, null))
            {
                return Object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        /// <summary>
        /// Tests if two objects are equal.
        /// </summary>
        /// <returns>TRUE if two objects are not equal, FALSE otherwise.</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviMinOperation ope1, CFviMinOperation ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// Saves this instance to the body.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }
        
        /// <summary>
        /// Loads this instance from the body.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        /// <summary>
        /// Executes the function represented by this instance.
        /// </summary>
        public override void Execute()
        {
            try
            {
                base.Execute();
            }
            catch(CFviException e)
            {
                // A new exception keeps the error code and names this class's Execute. The inner
                // exception and stack trace are not kept.
                throw new CFviException(e.ErrorCode, "DRAVELIN::Operation::CFviMinOperation::Execute");
            }
        }

        /// <summary>
        /// Checks if this instance is valid.
        /// </summary>
        /// <returns>TRUE if this instance is valid, FALSE otherwise.</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();            
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <param name="option">An option for the validation.</param>
        public override void Validate(Int32 option)
        {
            try
            {
                base.Validate(option);
            }
            catch(CFviException e)
            {
                // Failures keep their error code and are relabelled with this class's Validate.
                throw new CFviException(e.ErrorCode, "DRAVELIN::Operation::CFviMinOperation::Validate");
            }
        }

        /// <summary>
        /// Validates this instance with the default option.
        /// </summary>
        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch(CFviException e)
            {
                throw new CFviException(e.ErrorCode, "DRAVELIN::Operation::CFviMinOperation::Validate");
            }
        }

        /// <summary>
        /// Checks whether the two images are valid for this operation.
        /// </summary>
        /// <returns>Error code.</returns>
        public static unsafe int CheckValidity(FVIL.Data.CFviImage src1, FVIL.Data.CFviImage src2)
        {
            // This returns the native error code instead of throwing. A null image throws
            // NullReferenceException when _fvcl is called on it.
            return FVCL.Operation.CFvMinOperation.IsValidImage(src1._fvcl(), src2._fvcl());
        }

        /// <summary>
        /// Get/set a mask to a source image.
        /// </summary>
        /// <returns>Image data object.</returns>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Parameter")]
        [CFviDescription("P:DRAVELIN.Operation.CFviMinOperation.Mask")]
        public virtual unsafe FVIL.Data.CFviDataObject Mask
        {
            get
            {return m_Mask;}
            set
            {
                // The managed field is set before the native call, so it keeps the new value even
                // if that call throws.
                m_Mask = value;
                // A null mask is passed as a null native pointer, which clears the mask on the
                // body.
                if (Object.ReferenceEquals(value, null))
                {
                    FVCL.Operation.CFvMinOperation.SetMask(((FVCL.Operation.CFvMinOperation*)Body.ToPointer()), ((FVCL.CFvDataObject*)0));
                }
                else
                {
                    FVCL.Operation.CFvMinOperation.SetMask(((FVCL.Operation.CFvMinOperation*)Body.ToPointer()), value._fvcl());
                }
            }
        }
        
        /// <summary>
        /// Gets an FVCL object pointer corresponding to this instance.
        /// </summary>
        /// <returns>An FVCL object pointer.</returns>
        internal unsafe FVCL.Operation.CFvMinOperation* _fvcl()
        {
            // The pointer is valid only while the body exists.
            return (FVCL.Operation.CFvMinOperation*)Body.ToPointer();
        }

        /// <summary>
        /// Disposes the object represented by this instance.
        /// </summary>
        /// <param name="disposing">TRUE if the destructor is explicitly called.</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Cleanup runs in a finally block, which a thread abort cannot interrupt.
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
