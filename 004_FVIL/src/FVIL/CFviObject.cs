/*
 * Provides the common base for wrappers around a native object whose address is held in m_Body.
 * Property getters and setters read and write that native object through Module1 on every access,
 * so the managed instance keeps no copy of those values. The body is set by the constructor and
 * released at most once by _free_body, from either Dispose or the finalizer, unless
 * DenyDisposeBody marks it as owned elsewhere. Binary serialization stores only AllocateOption,
 * which _Deserialize writes back into the body. The TypeConverter attribute routes property grids
 * through SortingConverter, which lists properties in the reverse of reflection order.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVIL.MP;

namespace FVIL
{
    // =====================================================================
    /// <summary>
    /// プロパティソート用の変換
    /// </summary>
    // =====================================================================
    internal class SortingConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Works on the runtime type of value, so properties added by derived classes are included;
        /// value must not be null.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // プロパティ名の配列
            System.Collections.Generic.List<String> names = new System.Collections.Generic.List<string>();

            // ソートする
            System.Reflection.PropertyInfo[] PI = value.GetType().GetProperties();

            // Walks the reflection array from its end, so the names come out reversed: properties
            // A, B, C give the order C, B, A.
            for (int j=PI.Length; j>0; --j)
            {
                names.Add(PI[j - 1].Name);
            }

            // PropertyDescriptorCollection.Sort puts the descriptors named in the array first, in
            // the array's order, and returns a new collection.
            return base.GetProperties(context, value, attributes).Sort(names.ToArray());
        }
    }

    // =====================================================================
    /// <summary>
    /// CFviObjectの変換クラス
    /// </summary>
    // =====================================================================
    internal class CFviObjectConverter : SortingConverter
    {
        /// <summary>
        /// These overrides only forward to the base, so the reversed ordering from SortingConverter
        /// is all this converter adds.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
        {
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }
    }

    // =====================================================================
    /// <summary>
    /// FVILの基底クラス
    /// </summary>
    // =====================================================================
    [Serializable]
    [TypeConverter(typeof(CFviObjectConverter))]
    public abstract partial class CFviObject : ISerializable, IDisposable
    {
        // DenyDisposeBody
        [NonSerialized]
        protected Boolean m_DenyDisposeBody;

        // Body
        [NonSerialized]
        protected IntPtr m_Body;

        // ---------------------------------------------------------------------
        /// <summary>
        /// シリアライズする情報を取得します
        /// </summary>
        /// <param name="info">取得する情報先</param>
        /// <param name="context">アクセスする仮想メモリブロック</param>
        // ---------------------------------------------------------------------
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
            // to Declare
            Int32 AllocateOption;

            // 獲得
            AllocateOption = this.AllocateOption;

            // 登録
            info.AddValue("AllocateOption", AllocateOption);
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// FVACオブジェクトの本体を初期化します
        /// </summary>
        /// <param name="body">オブジェクトの初期値に使用するFVACオブジェクト</param>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public unsafe CFviObject(IntPtr body)
        {
            // 初期化
            this.m_Body = new IntPtr(0);

            // !!! 引数が0の場合，メモリー獲得の意味になるので，LocalAllocの使用を勧めます
            if (body.ToPointer() == null)
            {
                // !!! 引数が不正です body=0
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviObject::CFviObject", "body=0");
            }

            // The Body setter repeats the zero check. m_Body was cleared first so that, if the
            // constructor throws, the finalizer's _free_body finds a zero pointer and frees
            // nothing.
            this.Body = body;
        }

        ~CFviObject()
        {
            // On the finalizer path A_0 is false, so DisposeManaged is skipped and only
            // DisposeUnmanaged runs.
            this.Dispose(false);
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// インスタンスが解放される前に実行されます
        /// </summary>
        /// <param name="A_0">false: ファイナライザ実行中</param>
        // ---------------------------------------------------------------------
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean A_0)
        {
            // ファイナライザ実行中ではない
            if (A_0 == true) { this.DisposeManaged(); }
            // Both paths free the body; _free_body frees it only once.
            this.DisposeUnmanaged();
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// インタフェースを解放する場合に実行されます
        /// </summary>
        // ---------------------------------------------------------------------
        public void Dispose()
        {
            // Dispose(true) frees the body; the finalizer is then switched off.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// 自分自身でメモリを解放した場合に呼び出す
        /// </summary>
        // ---------------------------------------------------------------------
        private void DisposeManaged()
        {
            // ReRegisterForFinalize puts the object back on the finalization list. When this runs
            // from the public Dispose, the GC.SuppressFinalize call that follows takes it off
            // again, so the net effect depends on that order of calls.
            GC.ReRegisterForFinalize(this);
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// ファイナライザから本体を解放します
        /// </summary>
        // ---------------------------------------------------------------------
        private void DisposeUnmanaged()
        {
            // All freeing goes through _free_body, which derived code can also call to release the
            // body early; a later Dispose then finds zero and does nothing.
            this._free_body();
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// Frees the native body through FVCL.Record.Free, unless DenyDisposeBody (the body then
        /// belongs to another record). Runs once: the body is cleared first.
        /// </summary>
        // ---------------------------------------------------------------------
        protected internal void _free_body()
        {
            // Interlocked.Exchange reads and clears the field in one atomic step. If Dispose on
            // one thread races the finalizer on another, only one of them gets the non-zero
            // pointer.
            IntPtr body = System.Threading.Interlocked.Exchange(ref this.m_Body, IntPtr.Zero);
            // With DenyDisposeBody true, the pointer is still cleared from this object but the
            // native record is left alone. Either way Body reads zero afterwards.
            if (body != IntPtr.Zero && this.m_DenyDisposeBody == false)
            {
                FVCL.Record.Free(body);
            }
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// Reads back what GetObjectData stored.
        /// </summary>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            // This goes through the AllocateOption setter, which writes into the native body, so
            // Body must already hold a valid pointer. A value the native side rejects raises
            // CFviException.
            this.AllocateOption = info.GetInt32("AllocateOption");
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// オブジェクトが同値であるか判定します
        /// </summary>
        /// <param name="object">比較するオブジェクト</param>
        /// <returns>true: 同値 , false: 全く別の値</returns>
        // ---------------------------------------------------------------------
        public override bool Equals(object @object) 
        {
            // to Declare
            CFviObject it;

            // 自分のクラスではなければ，すぐに返す
            if (this.GetType().IsInstanceOfType(@object) == false) { return false; }
            if (Object.ReferenceEquals(@object, null) == true) { return false; }

            // 判定
            try
            {
                // Equality here depends only on type: any object that is an instance of this
                // object's runtime type counts as equal, whatever its body holds. The test is
                // one-way: a derived instance passes against a base one, but not the reverse.
                it = (CFviObject)@object;
            }
            catch (Exception) 
            { 
                // !!! 例外
                return false; 
            }

            // 同異値
            return true;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// オブジェクトのハッシュ値を計算します
        /// </summary>
        /// <returns>ハッシュ値</returns>
        // ---------------------------------------------------------------------
        public override int GetHashCode()
        {
            // !!! これでは，使用できず
            return 0;
        }

        /// <summary>
        /// インスタンスが同じか比較します
        /// </summary>
        /// <param name="ope1">比較元</param>
        /// <param name="ope2">比較先</param>
        /// <returns></returns>
        public static Boolean operator ==(CFviObject ope1, CFviObject ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
                // A null left side equals only a null right side; otherwise the runtime type's
                // Equals override decides, and derived classes may compare more than type.
                return Object.ReferenceEquals(ope2, null);
            }

            return ope1.Equals(ope2);
        }

        /// <summary>
        /// インスタンスが異なるか比較します
        /// </summary>
        /// <param name="ope1">比較元</param>
        /// <param name="ope2">比較先</param>
        /// <returns></returns>
        public static Boolean operator !=(CFviObject ope1, CFviObject ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
                // The negation of ==, with the same null handling.
                return !Object.ReferenceEquals(ope2, null);
            }

            return !ope1.Equals(ope2);
        }

        /// <summary>
        /// XmlIgnore keeps the raw address out of the reflection-based XML reader and writer in
        /// CFviGdiObject, and Browsable(false) hides it from property grids.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [ReadOnly(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual unsafe IntPtr Body 
        {
            get
            {
                return this.m_Body;
            }
            set
            {
                // !!! 引数が0の場合，メモリー獲得の意味になるので，LocalAllocの使用を勧めます
                if (value.ToPointer() == null)
                {
                    // !!! 引数が不正です body=0
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviObject::Body::set", "value=0");
                }
                // Replacing the pointer neither frees the previous body nor changes
                // DenyDisposeBody; whichever body is held when _free_body runs is the one
                // released.
                this.m_Body = value;
            }
        }

        /// <summary>
        /// Set to true when the native record is owned elsewhere; _free_body then only drops the
        /// pointer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual Boolean DenyDisposeBody 
        {
            get
            {
                return this.m_DenyDisposeBody;
            }
            set
            {
                this.m_DenyDisposeBody = value;
            }
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// オブジェクトをFVCLに渡す値に変換します
        /// </summary>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void SaveToBody()
        {
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// FVCLから渡された値からオブジェクトに変換を行います
        /// </summary>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void LoadFromBody()
        {
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual Int32 ErrorCode
        {
            get
            {
                // Reads the native object through Module1 on every access with no check on Body,
                // so a live, non-zero body is a precondition for both get and set.
                unsafe { return Module1.GetErrorCode((FVCL.CFvObject*)this.Body.ToPointer()); }
            }
            set
            {
                unsafe { Module1.SetErrorCode((FVCL.CFvObject*)this.Body.ToPointer(), value);}
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [ReadOnly(true)]
        public virtual Int32 AllocateOption
        {
            get
            {
                unsafe { return Module1.GetAllocateOption((FVCL.CFvObject*)this.Body.ToPointer()); }
            }
            set
            {
                unsafe
                {
                    // SetAllocateOption reports a rejected value by returning false; the exception
                    // text names 0 and 1 as the accepted values.
                    if (Module1.SetAllocateOption((FVCL.CFvObject*)this.Body.ToPointer(), value) == false) 
                    {
                        // !!! 引数が不正です
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviObject::AllocateOption::set", "value!=0 && value!=1");
                    }
                }
            }
        }

        /// <summary>
        /// Static and tied to no body, so it can be read or set before any instance exists; the
        /// same false-means-rejected check applies.
        /// </summary>
        public static Int32 DefaultAllocateOption 
        {
            get
            {
                return Module1.GetDefaultAllocateOption();
            }
            set
            {
                if (Module1.SetDefaultAllocateOption(value) == false) 
                {
                    // !!! 引数が不正です
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviObject::DefaultAllocateOption::set", "value!=0 && value!=1");
                }
            }
        }

        /// <summary>
        /// Hands native code the body as a typed pointer without checking it; the pointer is zero
        /// once _free_body has run.
        /// </summary>
        internal unsafe FVCL.CFvObject* _fvcl()
        {
            return (FVCL.CFvObject*)this.Body.ToPointer();
        }
    }
}
