/*
 * Wraps a native GDI pen whose style, colour and width live only in the native body. Each property
 * getter and setter calls Module1 on the body pointer, and the colour is converted between
 * System.Drawing.Color and a packed 32-bit value. Clone creates a new pen and fills it through
 * CopyFrom, which checks its argument and then copies the three values through the setters. Equals
 * compares the three values read back from both pens, then defers to the base type check.
 * GetObjectData adds the three values after the base's AllocateOption, and Dispose wraps the
 * release in try/finally as its base does.
 */
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVIL.MP;
using System.ComponentModel;

namespace FVIL.GDI
{
    // =====================================================================
    /// <summary>
    /// ペンを表すGDIオブジェクト
    /// </summary>
    // =====================================================================
    [Serializable]
    public partial class CFviGdiPen : CFviGdiObject, ISerializable, IXmlSerializable
    {
        // ---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        // ---------------------------------------------------------------------
        internal void _Constructor()
        {
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        // ---------------------------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGdiPen(IntPtr body)
            : base(body)
        {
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

            // to Declare
            PenStyle _Style;
            System.Drawing.Color _Color;
            UInt32 _Width;

            // 獲得
            _Style = this.Style;
            // Each read calls the native getters, so the serialized values are the ones the body
            // holds at this moment.
            _Color = this.Color;
            _Width = this.Width;

            // 登録
            info.AddValue("Style", _Style);
            // Stored under the keys Style, Color and Width, after the base class has stored
            // AllocateOption.
            info.AddValue("Color", _Color);
            info.AddValue("Width", _Width);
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
        /// クローンを求めます
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // to Declare
            CFviGdiPen it;

            // CopyFrom then overwrites Style, Color and Width of the new pen with this pen's
            // values.
            it = new CFviGdiPen();
            it.CopyFrom(this);

            return it;
        }

        /// <summary>
        /// オブジェクトをコピーします
        /// </summary>
        /// <param name="object"></param>
        /// <returns></returns>
        public override object CopyFrom(object @object)
        {
            // 自信のインスタンスならば，そのまま返す
            if (Object.ReferenceEquals(@object, this) == true) { return this; }

            // null参照ならば例外
            if (Object.ReferenceEquals(@object, null) == true) 
            {
                // !!! 引数が不正です
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPen::CopyFrom");
            }

            // to Declare
            CFviGdiPen it = (CFviGdiPen)@object;

            // コピー
            base.CopyFrom(it);
            // The base call repeats the self and null checks; each value is then read from the
            // source body and written into this one. Style passes through its setter's
            // Enum.IsDefined check again.
            this.Style = it.Style;
            // The colour read from the source has already been rebuilt from the packed value, so
            // it always has alpha 255.
            Color tempColor = it.Color;
            this.Color = tempColor;
            this.Width = it.Width;

            return this;
        }

        /// <summary>
        /// インスタンスが同じか比較します
        /// </summary>
        /// <param name="ope1">比較元</param>
        /// <param name="ope2">比較先</param>
        /// <returns></returns>
        public static Boolean operator ==(CFviGdiPen ope1, CFviGdiPen ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
                // A null left operand equals only a null right one; otherwise the Equals override
                // below decides.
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
        public static Boolean operator !=(CFviGdiPen ope1, CFviGdiPen ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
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
            CFviGdiPen it;
            System.Drawing.Color _Color;

            // 自分のクラスではなければ，すぐに返す
            if (this.GetType().IsInstanceOfType(@object) == false) { return false; }

            // 判定
            try
            {
                it = (CFviGdiPen)@object;
                // Values are compared in turn and the first difference returns false. A native
                // call or the cast throwing is caught below and also gives false.
                if (this.Style != it.Style) { return false; }
                _Color = it.Color;
                // Both colours come from the getter, built by FromArgb from three components, so
                // only red, green and blue can differ and alpha is 255 on both sides.
                if (this.Color != _Color) { return false; }
                if (this.Width != it.Width) { return false; }

                // Last comes CFviObject's type-only test, which any pen of this runtime type
                // passes.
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
            // ベースメソッドを実行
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
            // ベースメソッドを実行
            base.LoadFromBody();
        }

        [Category("Parameter"), CFviDescription("P:FVIL.GDI.CFviGdiPen.Style")]
        public virtual PenStyle Style 
        {
            get
            {
                // The native value is cast to PenStyle without a check, so a number that names no
                // member is returned as that raw number.
                unsafe { return (PenStyle)Module1.GetStyle((FVCL.GDI.CFvGdiPen*)this.Body.ToPointer()); }
            }
            set
            {
                // 引数の検査
                if (!Enum.IsDefined(typeof(PenStyle), value))
                {
                    // !!! 引数が不正です
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPen::Style::set", String.Format("style({0}) is not defined.", value));
                }

                // Reached only for values named in PenStyle; a value cast from an integer that no
                // member has is rejected above with INVALID_PARAMETER.
                unsafe { Module1.SetStyle((FVCL.GDI.CFvGdiPen*)this.Body.ToPointer(), (UInt32)value); }
            }
        }

        [Category("Parameter"), CFviDescription("P:FVIL.GDI.CFviGdiPen.Color")]
        public virtual System.Drawing.Color Color 
        {
            get
            {
                // to Declare
                UInt32 GdiColor;

                unsafe { GdiColor = Module1.GetColor((FVCL.GDI.CFvGdiPen*)this.Body.ToPointer()); }
                // Takes red from bits 0-7, green from bits 8-15 and blue from bits 16-23, the
                // Win32 COLORREF layout. For example, 0x00563412 gives R=0x12, G=0x34 and B=0x56.
                // Bits 24-31 are dropped and alpha is set to 255.
                return System.Drawing.Color.FromArgb((Byte)(GdiColor&0xFF), (Byte)((GdiColor>>8)&0xFF), (Byte)((GdiColor>>16)&0xFF)); 
            }
            set
            {
                unsafe 
                {
                    // Packs the other way: R=0x12, G=0x34 and B=0x56 give ((0x56<<8)|0x34)<<8|0x12
                    // = 0x563412. value.A is not stored.
                    Module1.SetColor((FVCL.GDI.CFvGdiPen*)this.Body.ToPointer(), 
                        (UInt32)(((((value.B<<8)
                            | value.G)<<8) | value.R)));
                }
            }
        }

        [Category("Parameter"), CFviDescription("P:FVIL.GDI.CFviGdiPen.Width")]
        public virtual UInt32 Width 
        {
            get
            {
                unsafe { return Module1.GetWidth((FVCL.GDI.CFvGdiPen*)this.Body.ToPointer()); }
            }
            set
            {                
                // There is no range check here: any UInt32, zero included, is passed to the native
                // setter as it is.
                unsafe { Module1.SetWidth((FVCL.GDI.CFvGdiPen*)this.Body.ToPointer(), value);}
            }
        }

        internal unsafe FVCL.GDI.CFvGdiPen* _fvcl()
        {
            // Same address as the base classes' _fvcl methods, typed as a native pen.
            return (FVCL.GDI.CFvGdiPen*)this.Body.ToPointer();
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
            // The try/finally keeps base.Dispose, and with it the release of the native pen,
            // running even if DisposeManaged throws.
            try
            {
                // ファイナライザ実行中ではない
                if (A_0 == true) { this.DisposeManaged(); }
            }
            finally
            {
                // ベースメソッドに処理を投げる
                base.Dispose(A_0);
            }
        }
    }
}
