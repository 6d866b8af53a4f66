#define DEBUG
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Windows.Forms;
using FVCL;

namespace FVIL.GS2
{
    #region CFviGS2Param 型変換クラス
    internal class GS2ComplexityConverter : System.ComponentModel.Int32Converter
    {
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            try
            {
                int[] num = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                return new System.ComponentModel.TypeConverter.StandardValuesCollection(num);
            }
            catch (Exception)
            {
                return null;
            }
        }

    }

    internal class GS2UnitConverter : System.ComponentModel.Int32Converter
    {
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            try
            {
                int[] num = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                return new System.ComponentModel.TypeConverter.StandardValuesCollection(num);
            }
            catch (Exception)
            {
                return null;
            }
        }

    }

    internal class GS2ScoreThresholdConverter : System.ComponentModel.Int32Converter
    {
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            try
            {
                int[] num = { 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9999 };
                return new System.ComponentModel.TypeConverter.StandardValuesCollection(num);
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
    #endregion

    [Serializable()]
    public partial class CFviGS2Param : FVIL.Data.CFviDataObject
    {
        #region 定数定義
        public new const int DataID = 1902;
        #endregion

        #region Constructor / Destructor
        // safe constructor
        internal void _Constructor()
        {
        }

        internal unsafe FVCL.GS2.CFvGS2Param* _fvcl()
        {
            return (FVCL.GS2.CFvGS2Param*)Body.ToPointer();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGS2Param(IntPtr body)
          : base(body)
        {
            bool IsConstructed = false;
            try
            {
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
        public CFviGS2Param()
            : this(FVCL.GS2.CFvGS2Param.New())
        {
        }
        #endregion

        #region Serialization
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            object objectValue;
            objectValue = Complexity;
            info.AddValue("Complexity", objectValue);
            objectValue = Count;
            info.AddValue("Count", objectValue);
            objectValue = EdgeDetect;
            info.AddValue("EdgeDetect", objectValue);
            objectValue = FirstUnit;
            info.AddValue("FirstUnit", objectValue);
            objectValue = LastUnit;
            info.AddValue("LastUnit", objectValue);
            objectValue = PitchX;
            info.AddValue("PitchX", objectValue);
            objectValue = PitchY;
            info.AddValue("PitchY", objectValue);
            objectValue = Precision;
            info.AddValue("Precision", objectValue);
            objectValue = ReverseMode;
            info.AddValue("ReverseMode", objectValue);
            objectValue = Subpxl;
            info.AddValue("Subpxl", objectValue);
            objectValue = ThresholdFinal;
            info.AddValue("ThresholdFinal", objectValue);
            objectValue = ThresholdMid;
            info.AddValue("ThresholdMid", objectValue);
        }
        #endregion

        #region Public メソッド
        public override object Clone()
        {
            CFviGS2Param ret = new CFviGS2Param();
            ret.CopyFrom(this);
            return ret;
        }

        // == operator
        public static Boolean operator ==(CFviGS2Param ope1, CFviGS2Param ope2)
        {
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        // != operator
        public static Boolean operator !=(CFviGS2Param ope1, CFviGS2Param ope2)
        {
            return (!(ope1 == ope2)== true);
        }
        public override int GetHashCode()
        {
            return 0;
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

        public override int GetDataID()
        {
            return DataID;
        }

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
        // CFviGS2Param自身のDispose
        private void _Dispose()
        {
        }
        #endregion
    }


    [Serializable()]
    public partial class CFviGS2 : CFviImageParser
    {
        #region 定数定義
        public const int SrcImageCount = 1;
        public const int DstImageCount = 0;
        #endregion

        #region メンバフィールド
        protected CFviGS2Pattern m_Pattern;
        protected CFviGS2Result m_Result;
        protected CFviGS2Param m_Param;
        #endregion

        #region Constructor / Destructor

        internal unsafe FVCL.GS2.CFvGS2* _fvcl()
        {
            return (FVCL.GS2.CFvGS2*)Body.ToPointer();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGS2(IntPtr body)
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
        public CFviGS2()
          : this(FVCL.GS2.CFvGS2.New())
        {
        }
        #endregion

        #region Serialization
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            object objectValue;
            objectValue = FirstBuffSize;
            info.AddValue("FirstBuffSize", objectValue);
            objectValue = LastBuffSize;
            info.AddValue("LastBuffSize", objectValue);
            objectValue = CachePowNum;
            info.AddValue("CachePowNum", objectValue);
            objectValue = Param;
            info.AddValue("Param", objectValue);
            objectValue = ExecuteOption;
            info.AddValue("ExecuteOption", objectValue);
            objectValue = ContinueOption;
            info.AddValue("ContinueOption", objectValue);
        }
        #endregion

        #region Public メソッド
        void _Dispose()
        {
            if (Body != System.IntPtr.Zero)
            {
                Close();
                if ((Result != null))
                {
                    Result.Clear();
                }
            }
        }

        public override object Clone()
        {
            CFviGS2 ret = new CFviGS2();
            ret.CopyFrom(this);
            return ret;
        }

        public override object CopyFrom(object @object)
        {
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            CFviGS2 t = (CFviGS2)(@object);
            base.CopyFrom(@object);
            Pattern = t.Pattern;
            if (FirstBuffSize != t.FirstBuffSize || LastBuffSize != t.LastBuffSize || CachePowNum != t.CachePowNum)
            {
                Open(t.FirstBuffSize, t.LastBuffSize, t.CachePowNum);
            }
            //結果のObjectのコピー
            Result = NativeModule.CopyGS2Result(t.Result, Result);
            Param = t.Param;
            ExecuteOption = t.ExecuteOption;
            ContinueOption = t.ContinueOption;
            return this;
        }

        // == operator
        public static Boolean operator ==(CFviGS2 ope1, CFviGS2 ope2)
        {
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        // != operator
        public static Boolean operator !=(CFviGS2 ope1, CFviGS2 ope2)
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
                CFviGS2 t = (CFviGS2)(@object);
                if (!object.ReferenceEquals(Pattern, t.Pattern))
                {
                    return false;
                }
                if ((Result != t.Result))
                {
                    return false;
                }
                if ((Param != t.Param))
                {
                    return false;
                }
                if ((ExecuteOption != t.ExecuteOption))
                {
                    return false;
                }
                if ((ContinueOption != t.ContinueOption))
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

        public virtual void Open()
        {
            Open(0, 0, 0);
        }

        public override void Execute()
        {
            try
            {
                base.Execute();
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::GS2::CFviGS2::Execute");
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
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::GS2::CFviGS2::Validate");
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
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::GS2::CFviGS2::Validate");
            }
        }

        public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
        {
            return NativeModule.CheckGS2Validity((FVCL.Data.CFvImage*)src.Body.ToPointer());
        }

        [XmlIgnore()]
#if DEBUG
        [CFviDescription("P:FVIL.GS2.CFviGS2.Pattern"),
         Category("IN"),
         ReadOnly(true)]
#endif
        public virtual CFviGS2Pattern Pattern { get { return m_Pattern; } set { m_Pattern = value; unsafe { _fvcl()->Pattern = value == null ? null : value._fvcl(); } } }

        [XmlIgnore()]
#if DEBUG
        [CFviDescription("P:FVIL.GS2.CFviGS2.Result"),
         Category("OUT"),
         ReadOnly(true)]
#endif
        public virtual CFviGS2Result Result { get { return m_Result; } private set { m_Result = value; unsafe { _fvcl()->Result = value == null ? null : value._fvcl(); } } }

        [Category("Parameter")]
#if DEBUG
        [CFviDescription("P:FVIL.GS2.CFviGS2.Param")]
#endif
        public virtual CFviGS2Param Param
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
}
