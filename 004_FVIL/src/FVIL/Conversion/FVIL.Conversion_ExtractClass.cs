/*
 * Wraps a native extraction object, reached through the Body pointer, as a one-source,
 * one-destination conversion. Two 16-element arrays of low and high thresholds are kept on the
 * managed side: SaveToBody pushes them into the native object and LoadFromBody pulls them back, so
 * they are only in sync after one of those calls. ClearBackMode has no managed copy and reads and
 * writes the native object directly. Serialization, CopyFrom and Equals all act on the same three
 * values: ThresholdL, ThresholdH and ClearBackMode.
 */
namespace FVIL.Conversion
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using FVCL;
    using FVCL.Conversion;
    using FVIL.Data;

    /// <summary>
    /// Extract Class
    /// </summary>
    [Serializable]
    public unsafe partial class CFviExtract : CFviConversion
    {
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;
        /// <summary>
        /// Both arrays are created once with 16 elements in _Constructor, and their length never
        /// changes afterwards; the property setters write into these arrays rather than replacing
        /// them.
        /// </summary>
        protected double[] m_ThresholdL;
        protected double[] m_ThresholdH;
        /// <summary>
        /// Initialize
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(1);
            ResizeDstImages(1);
            this.m_ThresholdL = new double[16];
            this.m_ThresholdH = new double[16];
        }
        /// <summary>
        /// Constructor
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviExtract(IntPtr body)
            : base(body)
        {
            // The flag is set only after _Constructor returns, so if it throws, the finally block
            // disposes the native body before the exception leaves the constructor.
            bool flag = false;
            try
            {
                this._Constructor();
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
        /// Implements ISerializable
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The threshold arrays are stored as whole objects under their property names, while
            // ClearBackMode is read from the native object at the moment of serialization.
            base.GetObjectData(info, context);
            object value = this.ThresholdL;
            info.AddValue("ThresholdL", value);
            value = this.ThresholdH;
            info.AddValue("ThresholdH", value);
            value = this.ClearBackMode;
            info.AddValue("ClearBackMode", value);
        }
        /// <summary>
        /// Duplicates the specified object.
        /// </summary>
        public override object Clone()
        {
            // CopyFrom writes through the property setters, so the clone gets its own threshold
            // arrays holding copies of the values rather than references to this object's arrays.
            CFviExtract conversion1 = new CFviExtract();
            conversion1.CopyFrom(this);
            return conversion1;
        }
        /// <summary>
        /// Copies properties of the specified object.
        /// </summary>
        public override object CopyFrom(object @object)
        {
            if (ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            // If the argument is not a CFviExtract, this cast throws InvalidCastException; the
            // threshold setters then copy the values element by element.
            CFviExtract conversion1 = (CFviExtract)@object;
            this.ThresholdL = conversion1.ThresholdL;
            this.ThresholdH = conversion1.ThresholdH;
            this.ClearBackMode = conversion1.ClearBackMode;
            return this;
        }
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // IsInstanceOfType accepts this type or any subclass and rejects null, so a null
            // argument returns false here.
            if (!base.GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            try
            {
                CFviExtract conversion1 = (CFviExtract)@object;
                double[] numArray1 = conversion1.ThresholdL;
                // SequenceEqual compares the values in order, so two objects with different arrays
                // but identical contents are equal.
                if (!System.Linq.Enumerable.SequenceEqual(this.ThresholdL, numArray1))
                {
                    return false;
                }
                numArray1 = conversion1.ThresholdH;
                if (!System.Linq.Enumerable.SequenceEqual(this.ThresholdH, numArray1))
                {
                    return false;
                }
                if (this.ClearBackMode != conversion1.ClearBackMode)
                {
                    return false;
                }
                return base.Equals(@object);
            }
            catch (Exception)
            {
                // Any exception during the comparison, such as a failed cast or a failing native
                // read of ClearBackMode, is reported as "not equal" instead of being thrown.
                return false;
            }
        }
        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // A constant hash keeps objects that Equals treats as equal on the same hash code, at
            // the cost of every instance landing in one hash bucket.
            return 0;
        }
        /// <summary>
        /// Provides the comparing operator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviExtract ope1, CFviExtract ope2)
        {
            // Two nulls compare equal; a null on only the left returns false unless the right is
            // also null, and a null on the right is handled by Equals.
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
        public static bool operator !=(CFviExtract ope1, CFviExtract ope2)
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
            // Base settings are written first, then each threshold is sent with its index as an
            // unsigned channel number, for example indices 0 through 15 for the 16-element arrays.
            int num1 = 0;
            // The guard before the do-while skips the loop for an empty array, so the loop behaves
            // like a plain for loop.
            if (0 < this.ThresholdL.Length)
            {
                do
                {
                    Module1.SetThresholdL(this._fvcl(), (uint)num1, this.ThresholdL[num1]);
                    num1++;
                }
                while (num1 < this.ThresholdL.Length);
            }
            int num2 = 0;
            if (0 < this.ThresholdH.Length)
            {
                do
                {
                    Module1.SetThresholdH(this._fvcl(), (uint)num2, this.ThresholdH[num2]);
                    num2++;
                }
                while (num2 < this.ThresholdH.Length);
            }
        }
        /// <summary>
        /// Load the specified object from the native side.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // This mirrors SaveToBody, overwriting each managed threshold in place with the value
            // the native object reports for that index.
            base.LoadFromBody();
            int num1 = 0;
            if (0 < this.ThresholdL.Length)
            {
                do
                {
                    CFvExtract* rextractPtr2 = this._fvcl();
                    this.ThresholdL[num1] = Module1.GetThresholdL(rextractPtr2, (uint)num1);
                    num1++;
                }
                while (num1 < this.ThresholdL.Length);
            }
            int num2 = 0;
            if (0 < this.ThresholdH.Length)
            {
                do
                {
                    CFvExtract* rextractPtr3 = this._fvcl();
                    this.ThresholdH[num2] = Module1.GetThresholdH(rextractPtr3, (uint)num2);
                    num2++;
                }
                while (num2 < this.ThresholdH.Length);
            }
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
                // The native error code is kept, while the message is replaced with this method's
                // name, so callers can see which wrapper failed.
                throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviExtract::Execute");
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
                throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviExtract::Validate");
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
                throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviExtract::Validate");
            }
        }
        /// <summary>
        /// Checks the validation of the specified source image for this conversion.
        /// </summary>
        public static int CheckValidity(CFviImage src)
        {
            // The source image's native pointer is handed to the native check, and its integer
            // result is returned unchanged without throwing.
            return Module1.CheckExtractSource(src._fvcl());
        }

        /// <summary>
        /// Gets or sets the thresholds.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Conversion.CFviExtract.ThresholdL")]
        public virtual double[] ThresholdL
        {
            get
            {
                // The internal array itself is returned, so changing its elements changes this
                // object's thresholds directly, and SaveToBody is still needed before they reach
                // the native side.
                return this.m_ThresholdL;
            }
            set
            {
                if (ReferenceEquals(value, null))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviExtract::ThresholdL::set");
                }
                // Only the overlapping prefix is copied. For example, a 3-element value replaces
                // indices 0 to 2 and leaves indices 3 to 15 unchanged, while a 20-element value
                // has its last 4 elements ignored.
                int num1 = Math.Min(this.m_ThresholdL.Length, value.Length);
                int num2 = 0;
                if (0 < num1)
                {
                    double[] numArray1 = this.m_ThresholdL;
                    do
                    {
                        numArray1[num2] = value[num2];
                        num2++;
                    }
                    while (num2 < num1);
                }
            }
        }
        /// <summary>
        /// Gets or sets the thresholds.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Conversion.CFviExtract.ThresholdH")]
        public virtual double[] ThresholdH
        {
            get
            {
                return this.m_ThresholdH;
            }
            set
            {
                if (ReferenceEquals(value, null))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviExtract::ThresholdH::set");
                }
                // This works like the ThresholdL setter: at most 16 values are copied into the
                // existing array, and null throws INVALID_PARAMETER.
                int num1 = Math.Min(this.m_ThresholdH.Length, value.Length);
                int num2 = 0;
                if (0 < num1)
                {
                    double[] numArray1 = this.m_ThresholdH;
                    do
                    {
                        numArray1[num2] = value[num2];
                        num2++;
                    }
                    while (num2 < num1);
                }
            }
        }
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        [CFviDescription("P:FVIL.Conversion.CFviExtract.ClearBackMode")]
        [Category("Parameter")]
        public virtual bool ClearBackMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Unlike the thresholds, this value is read directly from the native object every
                // time, so it needs no SaveToBody or LoadFromBody.
                return Module1.GetClearBackMode(this._fvcl());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The native setter reports whether it accepted the value, and a false result is
                // turned into an INVALID_PARAMETER exception.
                if (!Module1.SetClearBackMode(this._fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviExtract::ClearBackMode::set");
                }
            }
        }
        /// <summary>
        /// This reinterprets the base class's Body handle as the native extraction type; the
        /// pointer is only valid while the body has not been disposed.
        /// </summary>
        internal CFvExtract* _fvcl()
        {
            return (CFvExtract*)this.Body.ToPointer();
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // A false argument means a finalizer call, so only the base cleanup runs; the explicit
            // path puts the same call in a finally block.
            if (!A_0)
            {
                base.Dispose(false);
                return;
            }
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
