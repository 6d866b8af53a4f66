/*
 * Abstract base for line Hough parsers that pairs a native Hough object, reached through Body,
 * with two managed wrappers. One is a CFviLineHoughResult that holds the output items; the other
 * is a CFviLineHoughParam bound to a parameter block obtained from the native object. ErrR, ErrQ
 * and Handle come straight from native getters, while the Result reference lives only on the
 * managed side until SaveToBody writes its native address into the native object. The constructor
 * builds both wrappers, and disposal clears the result's contents. CopyFrom, Equals and
 * GetObjectData cover the result, the parameters, ErrR, ErrQ and RefineFlag.
 */
using FVCL;
using FVCL.Hough;
using FVIL;
using FVIL.Data;
using DRAVELIN.Hough;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FVIL.Hough
{
    [Serializable]
    public abstract partial class CFviLineHough : CFviImageParser
    {
        /// <summary>
        /// Managed result container; the native object only learns of it when SaveToBody runs.
        /// </summary>
        protected CFviLineHoughResult m_Result;

        /// <summary>
        /// Its reference never changes after construction, because the Param setter copies values
        /// into it instead of replacing it.
        /// </summary>
        protected CFviLineHoughParam m_Param;

        internal unsafe void _Constructor()
        {
            // Result is a separately created managed object, whereas the param wrapper points at
            // the address that FvGetLineHoughParamPtr returns for this object's native body.
            Result = new CFviLineHoughResult();
            CFviLineHoughParam fviLineHoughParam = new CFviLineHoughParam(new IntPtr(FviModule.FvGetLineHoughParamPtr((CFvLineHough*)Body.ToPointer())));
            m_Param = fviLineHoughParam;
            // The wrapped memory comes from the native Hough object rather than from the wrapper,
            // and DenyDisposeBody is set on the wrapper to mark this.
            fviLineHoughParam.DenyDisposeBody = true;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            CFviLineHoughParam param = Param;
            info.AddValue("Param", param);
            int errR = ErrR;
            info.AddValue("ErrR", errR);
            int errQ = ErrQ;
            info.AddValue("ErrQ", errQ);
            bool refineFlag = RefineFlag;
            info.AddValue("RefineFlag", refineFlag);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviLineHough(IntPtr body)
            : base(body)
        {
            // If _Constructor throws, result stays false, and the finally block calls
            // base.Dispose(true) so the base releases what it set up before the exception leaves
            // the constructor.
            bool result = false;
            try
            {
                _Constructor();
                result = true;
            }
            finally
            {
                if (!result)
                {
                    base.Dispose(true);
                }
            }
        }

        private void _Destructor()
        {
            // Clearing is skipped when the native body is already gone or no result was assigned;
            // the null test uses the result type's overloaded == operator.
            if (!(Body == IntPtr.Zero) && !(Result == null))
            {
                Result.Clear();
            }
        }

        public override object CopyFrom(object @object)
        {
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            CFviLineHough fviLineHough = (CFviLineHough)@object;
            // The source's result is copied by FviModule.CopyObject with this object's result as
            // the target, and whatever object that returns becomes the new Result.
            Result = FviModule.CopyObject(fviLineHough.Result, Result);
            // The Param setter copies into the existing wrapper, so it stays bound to this
            // object's native parameter block.
            Param = fviLineHough.Param;
            ErrR = fviLineHough.ErrR;
            ErrQ = fviLineHough.ErrQ;
            RefineFlag = fviLineHough.RefineFlag;
            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            try
            {
                CFviLineHough fviLineHough = (CFviLineHough)@object;
                // Result and Param are compared with their overloaded operators, which treat two
                // nulls as equal and otherwise call Equals.
                if (Result != fviLineHough.Result)
                {
                    return false;
                }
                if (Param != fviLineHough.Param)
                {
                    return false;
                }
                if (ErrR != fviLineHough.ErrR)
                {
                    return false;
                }
                if (ErrQ != fviLineHough.ErrQ)
                {
                    return false;
                }
                if (RefineFlag != fviLineHough.RefineFlag)
                {
                    return false;
                }
                return base.Equals(@object);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Constant hash, consistent with an Equals that compares mutable native values; every
            // instance shares this value.
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviLineHough ope1, CFviLineHough ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviLineHough ope1, CFviLineHough ope2)
        {
            return !(ope1 == ope2);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override unsafe void SaveToBody()
        {
            // The base state is pushed first and then the parameters. Last, the native object's
            // result pointer is set to the managed Result's body, or to null when there is none.
            // Assigning a new Result without calling this leaves the native side pointing at the
            // old container.
            base.SaveToBody();
            Param.SaveToBody();
            ((CFvLineHough*)Body.ToPointer())->Result = ReferenceEquals(m_Result, null) ? null : (CFvLineHoughResult*)m_Result.Body.ToPointer();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // Only the base state and the parameters are pulled back; the native result pointer is
            // never read back into Result.
            base.LoadFromBody();
            Param.LoadFromBody();
        }

        /// <summary>
        /// ErrR and ErrQ are read and written directly on the native object; a value the native
        /// setter rejects throws CFviException with INVALID_PARAMETER.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:DRAVELIN.Hough.CFviLineHough.ErrR")]
        public virtual unsafe int ErrR
        {
            get
            {
                return ((CFvLineHough*)Body.ToPointer())->GetErrR();
            }
            set
            {
                if (!((CFvLineHough*)Body.ToPointer())->SetErrR(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviLineHough::ErrR::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:DRAVELIN.Hough.CFviLineHough.ErrQ")]
        public virtual unsafe int ErrQ
        {
            get
            {
                return ((CFvLineHough*)Body.ToPointer())->GetErrQ();
            }
            set
            {
                if (!((CFvLineHough*)Body.ToPointer())->SetErrQ(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviLineHough::ErrQ::set");
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual unsafe IntPtr Handle
        {
            get
            {
                // Wraps the native handle in an IntPtr; it is read-only and hidden from property
                // grids and XML.
                return new IntPtr(((CFvLineHough*)Body.ToPointer())->GetHandle());
            }
        }

        [Category("OUT")]
        [XmlIgnore]
        [ReadOnly(true)]
        [CFviDescription("P:DRAVELIN.Hough.CFviLineHough.Result")]
        public virtual CFviLineHoughResult Result
        {
            get
            {
                return m_Result;
            }
            set
            {
                // Only the managed reference changes here; the native pointer follows at the next
                // SaveToBody.
                m_Result = value;
            }
        }

        [CFviDescription("P:DRAVELIN.Hough.CFviLineHough.Param")]
        [Category("Parameter")]
        public virtual CFviLineHoughParam Param
        {
            get
            {
                return m_Param;
            }
            set
            {
                // Values are copied into the existing wrapper, keeping its binding to native
                // memory.
                m_Param.CopyFrom(value);
            }
        }

        internal unsafe CFvLineHough* _fvcl()
        {
            return (CFvLineHough*)Body.ToPointer();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing clears the result through _Destructor, and the finally block still runs
            // base.Dispose(true) if that throws.
            if (disposing)
            {
                try
                {
                    _Destructor();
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
