/*
 * Wraps a native Niblack binarization object reached through the Body pointer. Its window width,
 * window height, coefficient k and border mode are exposed as properties that read and write that
 * native object directly, with no managed copy. Each setter passes its value to the native setter
 * and throws CFviException with INVALID_PARAMETER when the native side refuses it. Cloning,
 * copying, comparison and serialization all go through these properties. Execution, validation,
 * loading and saving defer to CFviConversion and only rewrap its errors with this class's location
 * string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using FVIL;
using FVIL.Conversion;
using FVIL.Filter;

namespace DRAVELIN.Conversion
{
    /// <summary>
    /// Niblack二値化コンバージョンクラス。
    /// </summary>
    [Serializable]
    public partial class CFviBinarizeNiblack : CFviConversion
    {
        /// <summary>
        /// コンバージョンの引数とする入力画像の枚数。
        /// </summary>
        public const int SrcImageCount = 1;
        /// <summary>
        /// コンバージョンの出力する画像の枚数。
        /// </summary>
        public const int DstImageCount = 1;

        /// <summary>
        /// Sizes the source and destination image arrays to one slot each, matching SrcImageCount
        /// and DstImageCount.
        /// </summary>
        internal void _Constructor()
        {
            //入出力画像配列設定
            ResizeSrcImages( 1 );
            ResizeDstImages( 1 );
        }
        /// <summary>
        /// Wraps an existing native body passed in as a pointer and sizes the image arrays the same
        /// way _Constructor does.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviBinarizeNiblack( IntPtr body )
            : base( body )
        {
            
            // If sizing the image arrays throws, Dispose(true) runs first and then the same
            // exception is rethrown to the caller, so the failed object is disposed before
            // construction is abandoned.
            try
            {
                //入出力画像配列設定
                ResizeSrcImages( 1 );
                ResizeDstImages( 1 );
    
            }
            catch
            {
                //デストラクタ呼び出し
                Dispose( true );
                throw;
            }
        }

        /// <summary>
        /// シリアライズ用のデータを取得するメソッド
        /// </summary>
        /// <param name="info">シリアル化されるオブジェクトのプロパティを格納する SerializationInfo。</param>
        /// <param name="context">転送のコンテキストを格納する StreamingContext 構造体。</param>
        [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
        public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
        {
            // Base data is written before the parameters.
            base.GetObjectData( info, context );

            // Each value is read from the native object at serialization time, so the stored data
            // is whatever the native side holds at that moment, including BorderMode as its enum
            // value.
            info.AddValue("AreaHorzSize", AreaHorzSize);
            info.AddValue("AreaVertSize", AreaVertSize);
            info.AddValue("CoefficientK", CoefficientK);
            info.AddValue("BorderMode", BorderMode);
        }

        /// <summary>
        /// オブジェクトの複製を生成する。
        /// </summary>
        /// <returns>生成した複製オブジェクト</returns>
        public override object Clone()
        {
            // The clone starts from the parameterless constructor and receives its values through
            // CopyFrom, so every parameter passes the same native setters and validation as a
            // direct assignment would.
            CFviBinarizeNiblack cloned = new CFviBinarizeNiblack();
            cloned.CopyFrom( this );
            return cloned;
        }

        /// <summary>
        /// 指定したオブジェクトのデータをこのオブジェクトへコピーする
        /// </summary>
        /// <param name="object">コピー元のオブジェクト</param>
        /// <returns>コピー後のインスタンス</returns>
        public override object CopyFrom( object @object )
        {
            // Copying onto itself returns at once and skips the base copy and the native set
            // calls.
            if( ReferenceEquals( @object, this ) ) return this;

            // Base state is copied first, so if the cast below fails because the argument is not a
            // CFviBinarizeNiblack, the base part has already been overwritten when
            // InvalidCastException is thrown.
            base.CopyFrom( @object );

            CFviBinarizeNiblack data = (CFviBinarizeNiblack)@object;

            // Each assignment goes through a native setter in this order. A value the native side
            // rejects throws CFviException, and the parameters assigned before it stay copied.
            AreaHorzSize = data.AreaHorzSize;
            AreaVertSize = data.AreaVertSize;
            CoefficientK = data.CoefficientK;
            BorderMode = data.BorderMode;

            return this;
        }

        /// <summary>
        /// 指定したオブジェクトとこのインスタンスが等しいかどうか判定する
        /// </summary>
        /// <param name="object">判定するオブジェクト</param>
        /// <returns>等しい：true、等しくない：false</returns>
        public override bool Equals( object @object )
        {
            // IsInstanceOfType is false for null and for objects that are neither this runtime
            // type nor derived from it, so those return false before any cast.
            if( !GetType().IsInstanceOfType( @object ) ) return false;

            // Any exception raised while reading the parameters or inside base.Equals becomes a
            // false result instead of propagating.
            try
            {
                var data = (CFviBinarizeNiblack)@object;

                if (AreaHorzSize != data.AreaHorzSize) return false;
                if (AreaVertSize != data.AreaVertSize) return false;
                // k is compared with exact double inequality, so two values that differ only in
                // the last bits count as different.
                if (CoefficientK != data.CoefficientK) return false;
                if (BorderMode != data.BorderMode) return false;
                
                // The base comparison runs only after all four parameters match.
                return base.Equals( @object );
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// ハッシュ値を取得する
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Every instance returns the same hash. This stays consistent with Equals, because
            // instances that Equals treats as equal always produce the same hash.
            return 0;
        }

        /// <summary>
        /// 等号演算子のオーバーロード
        /// </summary>
        /// <param name="ope1">左辺</param>
        /// <param name="ope2">右辺</param>
        /// <returns>結果</returns>
        static public bool operator ==( CFviBinarizeNiblack ope1, CFviBinarizeNiblack ope2 )
        {
            // A null left side equals only a null right side. A non-null left side defers to
            // Equals, which returns false for a null right side.
            if( ReferenceEquals( ope1, null ) )
            {
                return ReferenceEquals( ope2, null );
            }
            return ope1.Equals( ope2 );
        }

        /// <summary>
        /// 不等号演算子のオーバーロード
        /// </summary>
        /// <param name="ope1">左辺</param>
        /// <param name="ope2">右辺</param>
        /// <returns>結果</returns>
        static public bool operator !=( CFviBinarizeNiblack ope1, CFviBinarizeNiblack ope2 )
        {
            // Defined as the negation of ==, so both operators handle null in the same way.
            return !(ope1 == ope2);
        }

        /// <summary>
        ///  プロパティをボディに保存する。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Only the base behaviour runs here, because the parameter properties write to the
            // body as soon as they are set.
            base.SaveToBody();
        }

        /// <summary>
        ///  ボディの内容をプロパティにロードする。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // Only the base behaviour runs here, because the parameter getters read the body on
            // every access and no managed state needs refreshing.
            base.LoadFromBody();
        }

        /// <summary>
        ///  コンバージョンを実行する。
        /// </summary>
        /// <exception cref="DRAVELIN.Data.CFviException">共通エラーが発生した場合</exception>
        /// <exception cref="CFviException">処理に失敗する、またはエラーが発生した場合</exception>
        public override void Execute()
        {
            try
            {
                // A CFviException from the base is replaced by a new one that keeps its ErrorCode
                // but carries this method's location string. Exceptions of other types pass
                // through unchanged.
                base.Execute();
            }
            catch( CFviException exception )
            {
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizeNiblack::Execute" );
            }
        }

        /// <summary>
        /// データの検査
        /// </summary>
        /// <exception cref="CFviException">処理に失敗した場合</exception>
        /// <returns>データが正しければ <c>true</c> 、それ以外は<c>false</c></returns>
        public override bool IsValid()
        {
            // Returns the base result unchanged; no parameter checks are added here.
            return base.IsValid();
        }

        /// <summary>
        /// データの検査
        /// </summary>
        /// <param name="option">検査オプション</param>
        /// <exception cref="DRAVELIN.Data.CFviException">共通エラーが発生した場合</exception>
        /// <exception cref="CFviException">検査に失敗した場合</exception>
        public override void Validate( int option )
        {
            try
            {
                // Same rewrapping as Execute: the error code is kept and the location becomes this
                // class's Validate.
                base.Validate( option );
            }
            catch( CFviException exception )
            {
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizeNiblack::Validate" );
            }
        }

        /// <summary>
        /// データの検査
        /// </summary>
        /// <exception cref="DRAVELIN.Data.CFviException">共通エラーが発生した場合</exception>
        /// <exception cref="CFviException">検査に失敗した場合</exception>
        public override void Validate()
        {
            try
            {
                // Parameterless form with the same rewrapping as the overload that takes an
                // option.
                base.Validate();
            }
            catch( CFviException exception )
            {
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizeNiblack::Validate" );
            }
        }

        /// <summary>
        /// 入力画像の検査。
        /// </summary>
        /// <param name="src">検査する入力画像</param>
        /// <returns>OK:入力画像はこのコンバージョンで使用できる</returns>
        /// <returns>NG（-1）:入力画像は、チャネル数または画素の深さが適切でない</returns>
        public static unsafe int CheckValidity( FVIL.Data.CFviImage src )
        {
            // Passes the image's native object to the native class's static CheckValidity and
            // returns that result unchanged.
            return FVCL.Conversion.CFvBinarizeNiblack.CheckValidity( src._fvcl() );
        }


        /// <summary>
        /// Niblack二値化のエリアサイズX
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeNiblack.AreaHorzSize" )]
        [Category("Parameter")]
        public virtual unsafe int AreaHorzSize
        {
            get
            {
                // Reads the value from the native object on every access; nothing is cached.
                return ((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->GetAreaHorzSize();
            }
            set
            {
                // The native setter returns false for a value it rejects, and that is turned into
                // CFviException with INVALID_PARAMETER.
                if( !((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->SetAreaHorzSize( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeNiblack::AreaHorzSize::set" );
                }
            }
        }

        /// <summary>
        /// Niblack二値化のエリアサイズY
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeNiblack.AreaVertSize" )]
        [Category("Parameter")]
        public virtual unsafe int AreaVertSize
        {
            get
            {
                return ((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->GetAreaVertSize();
            }
            set
            {
                // Same check-and-throw pattern as AreaHorzSize, applied to the window height.
                if( !((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->SetAreaVertSize( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeNiblack::AreaVertSize::set" );
                }
            }
        }


        /// <summary>
        /// 係数ｋ
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeNiblack.CoefficientK" )]
      [Category("Parameter")]
        public virtual unsafe double CoefficientK
        {
            get
            {
                return ((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->GetCoefficientK();
            }
            set
            {
                // The native setter decides which k values are accepted; a false result throws.
                if( !((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->SetCoefficientK( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeNiblack::CoefficientK::set" );
                }
            }
        }


        /// <summary>
        /// コーナー外での演算方法
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeNiblack.BorderMode" )]
        [TypeConverter(typeof(NiblackBorderModeConverter))]//プロパティグリッドに表示したとき、別名で表示するために定義したクラス
        [Category("Parameter")]
        public virtual unsafe BorderMode BorderMode
        {
            get
            {
                // The native side holds the mode as an int, which is cast to BorderMode without
                // checking that it names a defined member.
                return (BorderMode)((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->GetBorderMode();
            }
            set
            {
                // The enum is passed as its underlying int; which values are accepted is decided
                // by the native setter.
                if( !((FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer())->SetBorderMode( (int)value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeNiblack::BorderMode::set" );
                }
            }
        }        

        /// <summary>
        /// Returns the same typed native pointer that the properties build from Body, for use by
        /// other code in this assembly.
        /// </summary>
        internal unsafe FVCL.Conversion.CFvBinarizeNiblack* _fvcl()
        {
            return (FVCL.Conversion.CFvBinarizeNiblack*)Body.ToPointer();
        }

    
		/// <summary>
		/// リソースを使用解除します
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool A_0 )
		{
			// Both branches forward the same disposing flag to the base. With true, the call sits
			// in a finally block after an empty try, so it runs however the try block ends.
			if( A_0 )
			{//ハンドルベースを伴う管理されたリソースを含めての解放
				try
				{
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
    }
}
