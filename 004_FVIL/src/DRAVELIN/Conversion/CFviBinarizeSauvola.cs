/*
 * Wraps a native Sauvola binarization object reached through the Body pointer. Its window width,
 * window height, coefficients k and R, and border mode are properties that read and write that
 * native object directly. Every setter throws CFviException with INVALID_PARAMETER when the native
 * setter rejects the value. Cloning, copying, equality and serialization all go through these
 * properties, while execution and validation defer to CFviConversion and rewrap its errors with
 * this class's location string. A companion EnumConverter gives the border-mode property a fixed
 * drop-down list in a property grid.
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
    /// Sauvola二値化コンバージョンクラス。
    /// </summary>
    [Serializable]
    public partial class CFviBinarizeSauvola : CFviConversion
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
        public CFviBinarizeSauvola( IntPtr body )
            : base( body )
        {
            
            // If sizing throws, Dispose(true) runs before the same exception is rethrown to the
            // caller.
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
            // Base data is written first.
            base.GetObjectData( info, context );

            // The five parameters are then read from the native object at serialization time and
            // stored under their property names.
            info.AddValue("AreaHorzSize", AreaHorzSize);
            info.AddValue("AreaVertSize", AreaVertSize);
            info.AddValue("CoefficientK", CoefficientK);
            info.AddValue("CoefficientR", CoefficientR);
            info.AddValue("BorderMode", BorderMode);
        }

        /// <summary>
        /// オブジェクトの複製を生成する。
        /// </summary>
        /// <returns>生成した複製オブジェクト</returns>
        public override object Clone()
        {
            // The clone starts from the parameterless constructor and takes its values through
            // CopyFrom, so each value passes the native setters' validation.
            CFviBinarizeSauvola cloned = new CFviBinarizeSauvola();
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
            // Copying onto itself returns at once, skipping the base copy and the native set
            // calls.
            if( ReferenceEquals( @object, this ) ) return this;

            base.CopyFrom( @object );

            // A source of another type makes this cast throw InvalidCastException after the base
            // part has already been copied.
            CFviBinarizeSauvola data = (CFviBinarizeSauvola)@object;

            // Parameters are set one by one through the native setters. If one is rejected,
            // CFviException is thrown and the parameters assigned before it remain copied.
            AreaHorzSize = data.AreaHorzSize;
            AreaVertSize = data.AreaVertSize;
            CoefficientK = data.CoefficientK;
            CoefficientR = data.CoefficientR;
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
            // type nor derived from it, so those return false without a cast.
            if( !GetType().IsInstanceOfType( @object ) ) return false;

            // Any exception from a getter or from base.Equals is turned into a false result.
            try
            {
                var data = (CFviBinarizeSauvola)@object;

                if (AreaHorzSize != data.AreaHorzSize) return false;
                if (AreaVertSize != data.AreaVertSize) return false;
                // Both coefficients are compared with exact double inequality, so any difference
                // in bits makes the instances unequal.
                if (CoefficientK != data.CoefficientK) return false;
                if (CoefficientR != data.CoefficientR) return false;
                if (BorderMode != data.BorderMode) return false;
                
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
            // A constant hash keeps GetHashCode consistent with Equals for every pair of equal
            // instances.
            return 0;
        }

        /// <summary>
        /// 等号演算子のオーバーロード
        /// </summary>
        /// <param name="ope1">左辺</param>
        /// <param name="ope2">右辺</param>
        /// <returns>結果</returns>
        static public bool operator ==( CFviBinarizeSauvola ope1, CFviBinarizeSauvola ope2 )
        {
            // A null left side equals only a null right side; a non-null left side defers to
            // Equals, which returns false for null.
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
        static public bool operator !=( CFviBinarizeSauvola ope1, CFviBinarizeSauvola ope2 )
        {
            // Defined as the negation of ==, so null is handled the same way by both operators.
            return !(ope1 == ope2);
        }

        /// <summary>
        ///  プロパティをボディに保存する。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Only the base save runs, because the properties already write to the body when they
            // are set.
            base.SaveToBody();
        }

        /// <summary>
        ///  ボディの内容をプロパティにロードする。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // Only the base load runs, because the getters read the body on each access.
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
                // A CFviException from the base is rethrown with its ErrorCode and this method's
                // location string. Other exception types pass through unchanged.
                base.Execute();
            }
            catch( CFviException exception )
            {
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizeSauvola::Execute" );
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
                // Same rewrapping as Execute, naming Validate as the location.
                base.Validate( option );
            }
            catch( CFviException exception )
            {
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizeSauvola::Validate" );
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
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizeSauvola::Validate" );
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
            // Passes the image's native object to the native static CheckValidity and returns that
            // result unchanged.
            return FVCL.Conversion.CFvBinarizeSauvola.CheckValidity( src._fvcl() );
        }


        /// <summary>
        /// Sauvola二値化のエリアサイズX
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeSauvola.AreaHorzSize" )]
        [Category("Parameter")]
        public virtual unsafe int AreaHorzSize
        {
            get
            {
                // Read from the native object on every access; nothing is cached.
                return ((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->GetAreaHorzSize();
            }
            set
            {
                // The native setter returns false for a value it rejects, and that becomes
                // CFviException with INVALID_PARAMETER.
                if( !((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->SetAreaHorzSize( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeSauvola::AreaHorzSize::set" );
                }
            }
        }

        /// <summary>
        /// Sauvola二値化のエリアサイズY
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeSauvola.AreaVertSize" )]
        [Category("Parameter")]
        public virtual unsafe int AreaVertSize
        {
            get
            {
                return ((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->GetAreaVertSize();
            }
            set
            {
                // Same check-and-throw pattern as AreaHorzSize, applied to the window height.
                if( !((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->SetAreaVertSize( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeSauvola::AreaVertSize::set" );
                }
            }
        }


        /// <summary>
        /// nで割る数を決める係数Kを指定する.
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeSauvola.CoefficientK" )]
        [Category("Parameter")]
        public virtual unsafe double CoefficientK
        {
            get
            {
                return ((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->GetCoefficientK();
            }
            set
            {
                // Which k values are accepted is decided by the native setter; a false result
                // throws.
                if( !((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->SetCoefficientK( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeSauvola::CoefficientK::set" );
                }
            }
        }


        /// <summary>
        /// nで割る数を決める係数Rを指定する.
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeSauvola.CoefficientR" )]
        [Category("Parameter")]
        public virtual unsafe double CoefficientR
        {
            get
            {
                return ((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->GetCoefficientR();
            }
            set
            {
                // Which R values are accepted is decided by the native setter; a false result
                // throws.
                if( !((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->SetCoefficientR( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeSauvola::CoefficientR::set" );
                }
            }
        }


        /// <summary>
        /// コーナー外での演算方法
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizeSauvola.BorderMode" )]
        [Category("Parameter")]
        [TypeConverter(typeof(SauvolaBorderModeConverter))]//プロパティグリッドに表示したとき、別名で表示するために定義したクラス
        public virtual unsafe BorderMode BorderMode
        {
            get
            {
                // The stored int is cast to BorderMode without checking that it names a defined
                // member.
                return (BorderMode)((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->GetBorderMode();
            }
            set
            {
                // The enum is passed as its underlying int; the native setter decides which modes
                // are accepted.
                if( !((FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer())->SetBorderMode( (int)value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizeSauvola::BorderMode::set" );
                }
            }
        }        

        /// <summary>
        /// Returns the same typed native pointer that the properties build from Body, for use
        /// within this assembly.
        /// </summary>
        internal unsafe FVCL.Conversion.CFvBinarizeSauvola* _fvcl()
        {
            return (FVCL.Conversion.CFvBinarizeSauvola*)Body.ToPointer();
        }

    
		/// <summary>
		/// リソースを使用解除します
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool A_0 )
		{
			// Both branches forward the same flag to the base; with true, the call sits in a
			// finally block so it runs however the empty try ends.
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
    
    //プロパティグリッドにおいて設定値を分かりやすくするため別名で表示するクラスBorderModeConverter
    class SauvolaBorderModeConverter : EnumConverter
	{
		/// <summary>
		/// Builds on EnumConverter for BorderMode; the BorderMode property above uses this
		/// converter through its TypeConverter attribute.
		/// </summary>
		public SauvolaBorderModeConverter() : base(typeof(BorderMode))
		{
		}

		public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
		{
			// Returning true makes a property grid offer a drop-down list of standard values for
			// the property.
			return true;
		}

		public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
		{
			// Returning false means the drop-down list is not exclusive, so values outside it can
			// also be entered.
			return false;
		}

		public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
		{
			try
			{
				// The list offers exactly these four modes in this order, whatever other members
				// BorderMode itself may declare.
				BorderMode[] borderMode = new BorderMode[]{ BorderMode.None, BorderMode.Continuous, 
														BorderMode.Mirror1, BorderMode.Mirror2 };
				return new StandardValuesCollection( borderMode );
			}
			catch
			{
				// Any exception while building the list returns null instead of a collection.
				return null;
			}
		}
	}
}
