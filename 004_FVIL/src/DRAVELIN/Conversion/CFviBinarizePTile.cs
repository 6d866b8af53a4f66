/*
 * Wraps a native P-tile binarization object through the Body pointer. Rate lives only in the
 * native object and is validated by its setter. The per-channel thresholds reported by the native
 * side are mirrored into a managed list, which LoadFromBody refills, so Thresholds holds native
 * values only after that call. CopyFrom and Equals cover both Rate and the threshold list, but
 * GetObjectData writes only Rate. Execution and validation defer to CFviConversion and rewrap its
 * errors with this class's location string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
    /// Ｐタイル法による２値化コンバージョンクラス。
    /// </summary>
    [Serializable]
    public partial class CFviBinarizePTile : CFviConversion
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
        /// Managed copy of the thresholds, one entry per channel in channel order. The code here
        /// never replaces this list; it only clears and refills it, so a reference returned by
        /// Thresholds keeps seeing later updates.
        /// </summary>
        protected List<int> m_Thresholds;


        /// <summary>
        /// Allocates the single source and destination image slots and the empty threshold list.
        /// The IntPtr constructor calls this, so the list exists before LoadFromBody or Thresholds
        /// use it.
        /// </summary>
        internal void _Constructor()
        {
            //入出力画像配列設定
            ResizeSrcImages( 1 );
            ResizeDstImages( 1 );
			m_Thresholds = new List<int>();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviBinarizePTile( IntPtr body )
            : base( body )
        {
            
            // Runs _Constructor. If it throws, Dispose(true) runs and the same exception is
            // rethrown.
            try
            {
                _Constructor();
    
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
            base.GetObjectData( info, context );

            // Rate is read from the native object. Thresholds are not added, so they are absent
            // from the serialized data.
            info.AddValue("Rate", Rate);
        }

        /// <summary>
        /// オブジェクトの複製を生成する。
        /// </summary>
        /// <returns>生成した複製オブジェクト</returns>
        public override object Clone()
        {
            // The clone gets Rate through the native setter and the thresholds copied element by
            // element into its own list, not a shared one.
            CFviBinarizePTile cloned = new CFviBinarizePTile();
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
            // Copying onto itself returns at once. This also spares the Thresholds setter from
            // being handed its own list.
            if( ReferenceEquals( @object, this ) ) return this;

            base.CopyFrom( @object );

            // A source of another type makes this cast throw InvalidCastException after
            // base.CopyFrom has already run.
            CFviBinarizePTile data = (CFviBinarizePTile)@object;

            // Rate may throw CFviException from the native setter, in which case the thresholds
            // are left as they were.
            Rate = data.Rate;
            // Assigning through the setter copies the source's values into this object's existing
            // list instead of sharing the source list.
            Thresholds = data.Thresholds;

            return this;
        }

        /// <summary>
        /// 指定したオブジェクトとこのインスタンスが等しいかどうか判定する
        /// </summary>
        /// <param name="object">判定するオブジェクト</param>
        /// <returns>等しい：true、等しくない：false</returns>
        public override bool Equals( object @object )
        {
            if( !GetType().IsInstanceOfType( @object ) ) return false;

            try
            {
                var data = (CFviBinarizePTile)@object;

                if (Rate != data.Rate) return false;
                // SequenceEqual requires the same count and the same values in the same channel
                // order, so lists of different lengths are unequal.
                if (!Thresholds.SequenceEqual(data.Thresholds)) return false;
                
                return base.Equals( @object );
            }
            catch
            {
                // Any exception during the comparison, including one from a property getter,
                // yields false.
                return false;
            }
        }

        /// <summary>
        /// ハッシュ値を取得する
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Returns a constant, so all instances share one hash; this stays consistent with
            // Equals.
            return 0;
        }

        /// <summary>
        /// 等号演算子のオーバーロード
        /// </summary>
        /// <param name="ope1">左辺</param>
        /// <param name="ope2">右辺</param>
        /// <returns>結果</returns>
        static public bool operator ==( CFviBinarizePTile ope1, CFviBinarizePTile ope2 )
        {
            // A null left side equals only a null right side; otherwise Equals decides, and it
            // returns false for null.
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
        static public bool operator !=( CFviBinarizePTile ope1, CFviBinarizePTile ope2 )
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        ///  プロパティをボディに保存する。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Only the base save runs; Rate is already in the body, and the threshold list is not
            // written back.
            base.SaveToBody();
        }

        /// <summary>
        ///  ボディの内容をプロパティにロードする。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override unsafe void LoadFromBody()
        {
            base.LoadFromBody();

            // The list is cleared and refilled with one zero per native channel so the indexer
            // below has a slot to write. For example, with 3 channels it becomes [0,0,0], and then
            // channels 0, 1 and 2 overwrite their own slots.
            m_Thresholds.Clear();
            m_Thresholds.AddRange( new int[(int)((FVCL.Conversion.CFvBinarizePTile*)Body.ToPointer())->GetChannel()] );
            // The channel count is read from the native object again on every iteration, and the
            // loop index is cast to int only for the list indexer.
            for( uint channel = 0; channel < ((FVCL.Conversion.CFvBinarizePTile*)Body.ToPointer())->GetChannel(); ++channel )
            {
                m_Thresholds[(int)channel] = ((FVCL.Conversion.CFvBinarizePTile*)Body.ToPointer())->GetThreshold( channel );
            }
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
                // A CFviException from the base is rethrown with the same ErrorCode and this
                // method's location string. Other exception types pass through unchanged.
                base.Execute();
            }
            catch( CFviException exception )
            {
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizePTile::Execute" );
            }
        }

        /// <summary>
        /// データの検査
        /// </summary>
        /// <exception cref="CFviException">処理に失敗した場合</exception>
        /// <returns>データが正しければ <c>true</c> 、それ以外は<c>false</c></returns>
        public override bool IsValid()
        {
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
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizePTile::Validate" );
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
                base.Validate();
            }
            catch( CFviException exception )
            {
                throw new CFviException( exception.ErrorCode, "DRAVELIN::Conversion::CFviBinarizePTile::Validate" );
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
            return FVCL.Conversion.CFvBinarizePTile.CheckValidity( src._fvcl() );
        }


        /// <summary>
        /// Ｐタイル法による２値化の黒色面積の比率(%)
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizePTile.Rate" )]
        [Category("Parameter")]
        public virtual unsafe int Rate
        {
            get
            {
                // Read from the native object on each access; there is no managed copy of Rate.
                return ((FVCL.Conversion.CFvBinarizePTile*)Body.ToPointer())->GetRate();
            }
            set
            {
                // A false result from the native setter becomes CFviException with
                // INVALID_PARAMETER, so an out-of-range percentage is rejected by the native side.
                if( !((FVCL.Conversion.CFvBinarizePTile*)Body.ToPointer())->SetRate( value ) )
                {
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Conversion::CFviBinarizePTile::Rate::set" );
                }
            }
        }

        /// <summary>
        /// 実際の閾値
        /// </summary>
        [CFviDescription( "P:DRAVELIN.Conversion.CFviBinarizePTile.Thresholds" )]
        [ReadOnly(true)]
        [Category("OUT")]
        public virtual List<int> Thresholds
        {
            get
            {
                // Returns the live list, so edits made through it by a caller change this object's
                // state and what Equals compares.
                return m_Thresholds;
            }
            set
            {
                // Assigning the list to itself returns early, because Clear would otherwise empty
                // the source before the loop copies it.
                if (object.ReferenceEquals(value, m_Thresholds)) return;
                // Values are copied into the existing list. A null value throws in the foreach
                // after Clear has run, leaving the list empty.
                m_Thresholds.Clear();
                foreach (int pair in value)
                {
                    m_Thresholds.Add(pair);
                }
            }
        }

        /// <summary>
        /// Returns the same typed native pointer that the properties build from Body, for use
        /// within this assembly.
        /// </summary>
        internal unsafe FVCL.Conversion.CFvBinarizePTile* _fvcl()
        {
            return (FVCL.Conversion.CFvBinarizePTile*)Body.ToPointer();
        }

    
		/// <summary>
		/// リソースを使用解除します
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool A_0 )
		{
			// Both branches forward the same flag to the base; with true, the call is in a finally
			// block so it runs however the empty try ends.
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
