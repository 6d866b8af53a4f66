/*
 * Wraps a native 3x3 morphology filter object stored behind Body, configured for one source image
 * and one destination image. Construction calls _Constructor after CFviMorphology3x3 is set up and
 * releases the body and base if sizing fails. Execute delegates and relabels a CFviException with
 * the same error code, while both Validate overloads convert any CFviException into NOT_SUPPORTED.
 * Copying, serialization and Body transfer pass to the base after self or type checks, equality
 * uses a runtime type check, and hashing returns a constant.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace FVIL.Morphology
{
    [Serializable()]
    public partial class CFviTopHat3x3 : CFviMorphology3x3
    {
        /// <summary>
        /// Image-list sizes applied by _Constructor: one source, one destination.
        /// </summary>
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;

        /// <summary>
        /// Sizes the image lists; it relies on the base constructor having run, which the IntPtr
        /// constructor ensures.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }
        /// <summary>
        /// No type check is made on Body; the cast pointer is valid only while Body refers to the
        /// native 3x3 filter object.
        /// </summary>
        unsafe internal FVCL.Morphology.CFvTopHat3x3* _fvcl()
        {
            return ((FVCL.Morphology.CFvTopHat3x3*)(this.Body.ToPointer()));

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviTopHat3x3(IntPtr body)
            : base(body)
        {
            // A throw from _Constructor triggers _free_body and a rethrow, leaving completed false
            // so that base.Dispose(true) runs in the finally block.
            var completed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception)
                {
                    _free_body();
                    throw;
                }
                completed = true;
            }
            finally
            {
                if (!completed)
                {
                    base.Dispose(true);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            base._Deserialize(info, context);
        }

        #region ISerializable メンバ
        /// <summary>
        /// Serialization formatter permission is demanded; the base writes all the data.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

        }

        #endregion


        #region ICloneable メンバ

        /// <summary>
        /// Clones by constructing a new instance and running CopyFrom on it with this object.
        /// </summary>
        public override object Clone()
        {
            var value = new CFviTopHat3x3();
            value.CopyFrom(this);
            return value;
        }

        /// <summary>
        /// A self-copy returns this immediately. Because the cast comes first, an argument of
        /// another type throws InvalidCastException before base.CopyFrom is reached.
        /// </summary>
        public override object CopyFrom(object obj)
        {
            if (ReferenceEquals(obj, this))
            {
                return this;
            }
            var object0 = (CFviTopHat3x3)obj;
            base.CopyFrom(object0);
            return this;
        }

        #endregion

        #region オペレータ

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviTopHat3x3 ope1, CFviTopHat3x3 ope2)
        {
            // Two null operands are equal, a null left operand with a non-null right one is not,
            // and in every other case Equals decides, treating a null right operand as unequal.
            return ReferenceEquals(ope1, null) ?
                       ReferenceEquals(ope2, null) :
                       ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviTopHat3x3 ope1, CFviTopHat3x3 ope2)
        {
            // Uses == so inequality inherits its null behaviour.
            return !(ope1 == ope2);
        }
        #endregion
        #region Object メンバ

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // null and objects outside this runtime type or its subclasses are unequal.
            if (!GetType().IsInstanceOfType(obj))
            {
                return false;
            }

            // After the type check the cast cannot fail; the catch converts any exception from the
            // base comparison into false.
            try
            {
                var value = (CFviTopHat3x3)obj;
                return (base.Equals(value));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Constant 0 for all instances, so equal objects never hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }


        #endregion

        #region Body 領域操作

        /// <summary>
        /// SaveToBody and LoadFromBody forward to the base.
        /// </summary>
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
        #endregion
        #region Execute
        /// <summary>
        /// Only CFviException is caught and replaced by one with the same ErrorCode and this
        /// method's name; other exceptions pass through.
        /// </summary>
        public override void Execute()
        {
            try
            {
                base.Execute();
            }
            catch (CFviException e2)
            {
                throw new CFviException(e2.ErrorCode, "FVIL::Morphology::CFviTopHat3x3::Execute");
            }

        }
        #endregion
        #region Validate
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        /// <summary>
        /// The base error code is dropped: any CFviException becomes NOT_SUPPORTED here and in the
        /// overload without an option.
        /// </summary>
        public override void Validate(int option)
        {
            try
            {
                base.Validate(option);
            }
            catch (CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Morphology::CFviTopHat3x3::Validate");
            }

        }

        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch (CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Morphology::CFviTopHat3x3::Validate");
            }

        }
        #endregion
        /// <summary>
        /// Checks a source image by passing its native pointer to Module1.CheckTopHat3x3Source and
        /// returning the integer result.
        /// </summary>
        unsafe static public int CheckValidity(FVIL.Data.CFviImage src)
        {
            return Module1.CheckTopHat3x3Source(src._fvcl());

        }

        #region IDisposable メンバ
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // When disposing, base.Dispose(true) runs in a finally block that an asynchronous
            // thread abort does not interrupt; otherwise only base.Dispose(false) is called.
            if (A_0)
            {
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
        #endregion
    }
}
