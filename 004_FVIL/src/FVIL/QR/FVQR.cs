#define DEBUG
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Windows.Forms;
using FVIL;
using FVCL;

namespace FVIL.QR
{
    #region CFviQRParam

    [Serializable()]
    public partial class CFviQRParam : FVIL.Data.CFviDataObject
    {
        #region 定数定義
        public new const int DataID = 2002;
        #endregion

           #region Constructor / Destructor
        // safe constructor
        internal void _Constructor()
        {
        }

        internal unsafe FVCL.QR.CFvQRParam* _fvcl()
        {
            return (FVCL.QR.CFvQRParam*)Body.ToPointer();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviQRParam(IntPtr body)
          : base(body)
        {
        }

        [Obsolete()]
        public CFviQRParam()
            : this(FVCL.QR.CFvQRParam.New())
        {
        }
        #endregion

         #region Serialization
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            object objectValue;
            objectValue = WindowSize;
            info.AddValue("WindowSize", objectValue);
            objectValue = MinVar;
            info.AddValue("MinVar", objectValue);
            objectValue = EffortLevel;
            info.AddValue("EffortLevel", objectValue);
            objectValue = BinMethod;
            info.AddValue("BinMethod", objectValue);
            objectValue = BinThreshold;
            info.AddValue("BinThreshold", objectValue);
        }
        #endregion

         #region Public メソッド
        void _Dispose()
        {
        }

        public override object Clone()
        {
            CFviQRParam ret = new CFviQRParam();
            ret.CopyFrom(this);
            return ret;
        }

        //---- Copy From FvVisionLibrary Param
        public override object CopyFrom(object @object)
        {
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            CFviQRParam t = (CFviQRParam)(@object);
            base.CopyFrom(t);
            //---- Copy param variables
            WindowSize = t.WindowSize;
            MinVar = t.MinVar;
            EffortLevel = t.EffortLevel;
            BinMethod = t.BinMethod;
            BinThreshold = t.BinThreshold;
            return this;
        }

        // == operator
        public static Boolean operator ==(CFviQRParam ope1, CFviQRParam ope2)
        {
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        // != operator
        public static Boolean operator !=(CFviQRParam ope1, CFviQRParam ope2)
        {
            return (!(ope1 == ope2) == true);
        }

        public override Boolean Equals(object @object)
        {
            if (!(GetType().IsInstanceOfType(@object)))
            {
                return false;
            }
            try
            {
                CFviQRParam t = (CFviQRParam)(@object);
                if ((WindowSize != t.WindowSize))
                {
                    return false;
                }
                if ((MinVar != t.MinVar))
                {
                    return false;
                }
                if ((EffortLevel != t.EffortLevel))
                {
                    return false;
                }
                if ((BinMethod != t.BinMethod))
                {
                    return false;
                }
                if ((BinThreshold != t.BinThreshold))
                {
                    return false;
                }
                return base.Equals(t);
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            return 0;
        }

        //---- Save FvVisionLibrary Param to This Body
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        //---- Load FlVisionLibrary Param from Body
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        public override int GetDataID()
        {
            return DataID;
        }

        public static double DefaultTimeout
        {
            get
            {
                return NativeModule.GetQRDefaultTimeout();
            }
            set
            {
                if (!NativeModule.SetQRDefaultTimeout(value))
                {
                    throw (new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::QR::CFviQRParam::DefaultTimeout::set"));
                }
            }
        }
        #endregion

        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(Boolean disposing)
        {
            if ((disposing))
            {
                try
                {
                    _Dispose();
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
    #endregion

    #region CFviQR
    [Serializable()]
    public partial class CFviQR : CFviImageParser
    {
        #region 定数定義
        public const int SrcImageCount = 1;
        public const int DstImageCount = 0;
        #endregion

        #region メンバフィールド
        protected CFviQRResult m_Result;
        protected CFviQRParam m_Param;
        #endregion

        #region Constructor / Destructor

        internal unsafe FVCL.QR.CFvQR* _fvcl()
        {
            return (FVCL.QR.CFvQR*)Body.ToPointer();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviQR(IntPtr body)
          : base(body)
        {
            bool IsConstructed = false;
            try
            {
                _Constructor();
                IsConstructed = true;
            }
            catch (Exception e)
            {
                _free_body();
                throw e;
            }
            finally
            {
                if (!(IsConstructed))
                    base.Dispose(true);
            }
        }

        [Obsolete()]
        public CFviQR()
          : this(FVCL.QR.CFvQR.New())
        {
        }
        #endregion

        #region Serialization
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            object objectValue;
            objectValue = Param;
            info.AddValue("Param", objectValue);
        }
        #endregion

         #region Public メソッド
        void _Dispose()
        {
            if (Body != System.IntPtr.Zero)
            {
                if ((Result != null))
                {
                    Result.Clear();
                }
            }
        }

        public override object Clone()
        {
            CFviQR ret = new CFviQR();
            ret.CopyFrom(this);
            return ret;
        }

        //---- Utility Copy Operator
        public override object CopyFrom(object @object)
        {
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            CFviQR t = (CFviQR)(@object);
            Result = NativeModule.CopyQRResult(t.Result, Result);
            Param = t.Param;
            return this;
        }

        // == operator
        public static Boolean operator ==(CFviQR ope1, CFviQR ope2)
        {
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        // != operator
        public static Boolean operator !=(CFviQR ope1, CFviQR ope2)
        {
            return (!(ope1 == ope2) == true);
        }

        public override Boolean Equals(object @object)
        {
            if (!(GetType().IsInstanceOfType(@object)))
            {
                return false;
            }
            try
            {
                CFviQR t = (CFviQR)(@object);
                if ((Result != t.Result))
                {
                    return false;
                }
                if ((Param != t.Param))
                {
                    return false;
                }
                return base.Equals(t);
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            return 0;
        }

        //---- Save FvVisionLibrary Member to Body
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        //---- Load FlVisionLibrary Member from Body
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
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::QR::CFviQR::Execute");
            }
        }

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
            catch (CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::QR::CFviQR::Validate");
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
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::QR::CFviQR::Validate");
            }
        }
        public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
        {
            return NativeModule.CheckQRValidity((FVCL.Data.CFvImage*)src.Body.ToPointer());
        }
        #endregion

        #region Public プロパティ
        [XmlIgnore()]
#if DEBUG
        [CFviDescription("P:FVIL.QR.CFviQR.Result"),
         Category("OUT"),
         ReadOnly(true)]
#endif
        public virtual CFviQRResult Result { get { return m_Result; } private set { m_Result = value; unsafe { _fvcl()->Result = value == null ? null : value._fvcl(); } } }

        [Category("Parameter")]
#if DEBUG
        [CFviDescription("P:FVIL.QR.CFviQR.Param")]
#endif
        public virtual CFviQRParam Param
        {
            get { return m_Param; }
            set { m_Param.CopyFrom(value); }
        }
        #endregion

        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(Boolean disposing)
        {
            if ((disposing))
            {
                try
                {
                    _Dispose();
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
    #endregion
}
