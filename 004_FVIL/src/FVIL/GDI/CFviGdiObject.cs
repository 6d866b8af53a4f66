/*
 * Supplies the abstract base for the GDI wrappers and adds reflection-driven XML serialization on
 * top of CFviObject. WriteXml writes one element for each public writable instance property not
 * marked XmlIgnore, through Module1.WriteXmlElement. ReadXml matches the reader's current element
 * name against the same filtered properties, converts each value with Module1.ReadXmlElement and
 * stores it through the property setter, so every value lands in the native body. Binary
 * serialization, Equals and Dispose pass on to CFviObject; Dispose is wrapped so that the base
 * release always runs. FontNameConverter offers the installed font family names as suggestions in
 * a property editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVIL.MP;

namespace FVIL.GDI
{
    // =====================================================================
    /// <summary>
    /// GDIオブジェクトの基底クラス
    /// </summary>
    // =====================================================================
    [Serializable]
    public abstract class CFviGdiObject : CFviObject, ICloneable, IFviCopyable, IXmlSerializable
    {
        // ---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGdiObject(IntPtr body)
            : base(body)
        {
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// クローンを求めます
        /// </summary>
        /// <returns></returns>
        // ---------------------------------------------------------------------
        public abstract object Clone();

        // ---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        // ---------------------------------------------------------------------
        internal void _Constructor()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            // ベースメソッドを実行
            base._Deserialize(info, context);
        }

        /// <summary>
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual Boolean _ReadElement(XmlReader reader)
        {
            // Hook for derived classes to read extra elements after the property loop; ReadXml
            // ignores the returned value.
            return true;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// シリアライズする情報を取得します
        /// </summary>
        /// <param name="info">取得する情報先</param>
        /// <param name="context">アクセスする仮想メモリブロック</param>
        // ---------------------------------------------------------------------
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // ベースメソッドを実行
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// </summary>
        /// <param name="reader"></param>
       public virtual void ReadXml(XmlReader reader)
       {
            // ラップするわ
            reader.ReadStartElement();

            // プロパティ情報
            PropertyInfo[] PIs = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

            // プロパティに格納してみる
            PropertyInfo PI;
            // Each public writable property without XmlIgnore is matched against the reader's
            // current element name. The reader is never advanced inside this loop, so elements are
            // read only as far as Module1.ReadXmlElement moves the reader.
            for (int i=0; i<PIs.Length; ++i)
            {
                // 情報
                PI = PIs[i];

                // 書き込み可能だが
                if (PI.CanWrite == false) { continue; }

                // XmlIgnoreの属性がついていないか確認
                Object[] Attributes = PI.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);
                // For a matching name, ReadXmlElement is given the property's declared type, so it
                // can convert the element into the value that SetValue needs.
                if (Attributes.Length > 0) { continue; }

                // 格納してみる
                if (reader.Name == PI.Name)
                {
                    // 書き込むべき情報
                    Object Value = Module1.ReadXmlElement(reader, PI.Name, PI.PropertyType);

                    // 格納
                    PI.SetValue(this, Value, null);
                }
            }

            // Runs after the loop whatever the loop matched. ReadEndElement then expects the
            // reader to sit on the wrapper's closing tag and throws XmlException otherwise.
            this._ReadElement(reader);

            // 締める
            reader.ReadEndElement();
        }

        /// <summary>
        /// </summary>
        /// <param name="writer"></param>
        public virtual void WriteXml(XmlWriter writer)
        {
            // プロパティ情報
            PropertyInfo[] PIs = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

            // プロパティを開けてみる
            PropertyInfo PI;
            // No wrapper element is written here: the caller, such as XmlSerializer, supplies the
            // start and end element that ReadXml consumes with ReadStartElement and
            // ReadEndElement.
            for (int i=0; i<PIs.Length; ++i)
            {
                // 情報
                PI = PIs[i];

                // 書き込み可能だが
                if (PI.CanWrite == false) { continue; }

                // XmlIgnoreの属性がついていないか確認
                Object[] Attributes = PI.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);
                // For a pen, AllocateOption, Style, Color and Width get through this filter, while
                // Body, DenyDisposeBody and ErrorCode carry XmlIgnore and are skipped.
                if (Attributes.Length > 0) { continue; }

                // 書き込むべき情報
                Object Value = PI.GetValue(this, null);

                // 書き込み
                Module1.WriteXmlElement(writer, PI.Name, Value);
            }
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public virtual XmlSchema GetSchema()
        {
            // スキーマなし
            return null;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// インスタンスが解放される前に実行されます
        /// </summary>
        /// <param name="A_0">false: ファイナライザ実行中</param>
        // ---------------------------------------------------------------------
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean A_0)
        {
            // The try/finally makes base.Dispose, and with it the release of the body, run even if
            // DisposeManaged throws.
            try
            {
                // ファイナライザ実行中ではない
                if (A_0 == true) { this.DisposeManaged();}
            }
            finally
            {
                // ベースメソッドに処理を投げる
                base.Dispose(A_0);
            }
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// 明示的に解放される場合に実行されます
        /// </summary>
        // ---------------------------------------------------------------------
        private void DisposeManaged()
        {
        }

        /// <summary>
        /// Holds the self and null checks that derived CopyFrom overrides call before copying their
        /// own properties; it returns this.
        /// </summary>
        public virtual object CopyFrom(object @object)
        {
            // 自信のインスタンスならば，そのまま返す
            if (Object.ReferenceEquals(@object, this) == true) { return this; }

            // null参照ならば例外
            if (Object.ReferenceEquals(@object, null) == true) 
            {
                // !!! 引数が不正です
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiObject::CopyFrom");
            }

            // to Declare
            CFviGdiObject it = (CFviGdiObject)@object;

            // The cast above throws InvalidCastException for an object that is not a
            // CFviGdiObject.
            return this;
        }

        /// <summary>
        /// インスタンスが同じか比較します
        /// </summary>
        /// <param name="ope1">比較元</param>
        /// <param name="ope2">比較先</param>
        /// <returns></returns>
        public static Boolean operator ==(CFviGdiObject ope1, CFviGdiObject ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
                // Declared again at this level so that comparisons typed as CFviGdiObject bind
                // here; it behaves like the CFviObject operator.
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
        public static Boolean operator !=(CFviGdiObject ope1, CFviGdiObject ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
                // Same null rules as ==.
                return !Object.ReferenceEquals(ope2, null);
            }

            return !ope1.Equals(ope2);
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
            CFviGdiObject it;

            // 自分のクラスではなければ，すぐに返す
            if (this.GetType().IsInstanceOfType(@object) == false) { return false; }

            // 判定
            try
            {
                // After the type check the cast succeeds. base.Equals then applies CFviObject's
                // type-only test, so two GDI objects of the same type are equal at this level.
                it = (CFviGdiObject)@object;
                if (!base.Equals(@object)) { return false; }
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

        // ---------------------------------------------------------------------
        /// <summary>
        /// オブジェクトをFVCLに渡す値に変換します
        /// </summary>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // 親クラスをコール
            base.SaveToBody();
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// FVCLから渡された値からオブジェクトに変換を行います
        /// </summary>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // 親クラスをコール
            base.LoadFromBody();
        }

        /// <summary>
        /// Same address as CFviObject._fvcl, typed for the native GDI object class, with no check
        /// on Body.
        /// </summary>
        internal unsafe FVCL.GDI.CFvGdiObject* _fvcl()
        {
            return (FVCL.GDI.CFvGdiObject*)this.Body.ToPointer();
        }
    }

    /// <summary>
    /// Lists the installed font names.
    /// </summary>
    internal class FontNameConverter : StringConverter
    {
        /// <summary>
        ///  Initializes a new instance of the FontNameConverter class. 
        /// </summary>
        public FontNameConverter()
            : base()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes a property grid show a drop-down filled from GetStandardValues.
            return true;
        }

        /// <summary>
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returning false keeps the list a suggestion: a name typed by hand is accepted even
            // if no installed font has it.
            return false;
        }

        /// <summary>
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Any failure while enumerating fonts returns null instead of throwing.
            try
            {
                List<string> list = new List<string> { };
                // A new InstalledFontCollection is read on every call, so fonts installed in the
                // meantime appear in the list.
                FontFamily[] families = new InstalledFontCollection().Families;
                for (int i = 0; i < families.Length; i++)
                {
                    // Only family names are collected; styles and sizes are not listed.
                    list.Add(families[i].Name);
                }
                return new TypeConverter.StandardValuesCollection(list);
            }
            catch (Exception)
            {
                // error
                return null;
            }
        }
    }
}
