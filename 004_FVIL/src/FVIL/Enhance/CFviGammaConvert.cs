using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace FVIL.Enhance {

	/// <summary>
	/// <see cref="FVCL.Enhance.CFvGammaConvert" />クラスをアプリケーション向けにラップした Enhance 処理用の基本クラスです。
	/// </summary>
	[Serializable]
	public partial class CFviGammaConvert : CFviImageParser {

		#region クラス定数

		/// <summary>
		/// 処理に入力が必要な画像数です。
		/// </summary>
		public const int SrcImageCount = 1;

		/// <summary>
		/// 処理から出力される画像数です。
		/// </summary>
		public const int DstImageCount = 1;

		#endregion

		#region ローカル変数
		#endregion

		#region プロパティ

		#region IFviSerializable メンバ

		/// <summary>
		/// <see cref="FVIL.Base.CFviSerializable" /> クラスで使用されるデータメディアへの参照を取得します。
		/// </summary>
		internal unsafe new FVCL.Enhance.CFvGammaConvert* _fvcl() { return (FVCL.Enhance.CFvGammaConvert*)Body.ToPointer(); }

		#endregion

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 編集可能な該当するクラスの新しいインスタンスを初期化します。
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviGammaConvert( IntPtr body )
			: base( body ) {
			// Stays false until _Constructor returns, so the finally block can tell a failed
			// construction from a good one.
			bool succeeded = false;
			try {
				try {
					_Constructor();
				}
				catch( Exception exp ) {
					// The native body is freed here, before the exception leaves the constructor,
					// because the caller never receives an instance it could dispose.
					_free_body();
					// Rethrowing with throw exp resets the stack trace to this line.
					throw exp;
				}

				succeeded = true;
			}
			finally {
				if( !succeeded ) {
					// Runs only on failure, so the base releases its own resources for an object
					// that will never be returned.
					base.Dispose( true );
				}
			}
		}

		#endregion

		#region メソッド

		#region 共通初期化関数
		/// <summary>
		/// オブジェクト初期化時に共通して呼ばれる関数
		/// </summary>
		internal void _Constructor() {
			// Sizes the image lists to one source and one destination, matching SrcImageCount and
			// DstImageCount.
			ResizeSrcImages( 1 );
			ResizeDstImages( 1 );
		}
		#endregion

		#region ISerializable メンバ

		/// <summary>
		/// シリアル化に必要なデータを設定します。
		/// </summary>
		/// <param name="info">シリアル化するオブジェクトに関するすべての情報を保持するオブジェクト。</param>
		[SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );

			// Gamma is boxed and stored under the key "Gamma"; deserialization has to read it back
			// under the same key.
			info.AddValue( "Gamma", (object)Gamma );
		}

		#endregion

		#region implements IFviParser

		/// <summary>
		/// 必要なメモリを破棄して初期化します。
		/// </summary>
		private void _Reset() {
		}

		/// <summary>
		/// 指定したオブジェクトのバイト単位のコピーを作成します。
		/// </summary>
		/// <returns>このオブジェクトのコピー。</returns>
		/// <exception cref="System.OutOfMemoryException">new で新しいオブジェクトを作成するには、メモリが不十分です。</exception>
		public override object Clone() {
			// Uses the parameterless constructor, then copies every field through CopyFrom, so
			// Clone and CopyFrom stay in step.
			CFviGammaConvert newObj = new CFviGammaConvert();
			newObj.CopyFrom( this );
			return newObj;
		}

		/// <summary>
		/// 指定されたオブジェクトの内容をバイト単位でコピーします。
		/// </summary>
		/// <param name="object">サービスの内容のソース。</param>
		/// <returns>コピー先のオブジェクト。</returns>
		/// <exception cref="System.InvalidCastException">型 請求型の値は、型 キャスト型の値にキャスト できません。イベントの説明を明確にします。</exception>
		public override object CopyFrom( object @object) {
			// An early return for self-copy skips a pointless round trip through the base.
			if( ReferenceEquals( @object, this ) ) { return this; }

			// The cast comes before the base copy, so an object of the wrong type throws
			// InvalidCastException before any state changes.
			CFviGammaConvert src = (CFviGammaConvert)@object;
			base.CopyFrom( src );
			Gamma = src.Gamma;
			return this;
		}

		#endregion

		#region implements Operators

		/// <summary>
		/// 指定したオブジェクトの値が等しいかどうかを比較します。
		/// </summary>	
		/// <returns>指定したオブジェクトが等しい場合は true。それ以外の場合は false。</returns>
		public static bool operator ==( CFviGammaConvert ope1, CFviGammaConvert ope2 ) {
			if( ReferenceEquals( ope1, null ) ) { return ReferenceEquals( ope2, null ); }
			return ope1.Equals( ope2 );
		}

		/// <summary>
		/// 指定したオブジェクトの値が異なるかどうかを比較します。
		/// </summary>
		/// <returns>指定したオブジェクトが異なる場合は true。それ以外の場合は false。</returns>
		public static bool operator !=( CFviGammaConvert ope1, CFviGammaConvert ope2 ) { return !( ope1 == ope2 ); }

		#endregion

		#region Overrideメソッド

		/// <summary>
		/// 指定したオブジェクトとこのインスタンスが等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="object">このインスタンスと比較するオブジェクト。</param>
		/// <returns>object パラメータが、このインスタンスと同じ型であり、同じ値を持っている場合は true。それ以外の場合は false。</returns>
		public override bool Equals( object @object ) {
			if( !GetType().IsInstanceOfType( @object ) ) { return false; }
			try {
				CFviGammaConvert obj = (CFviGammaConvert)@object;
				// Gamma is checked before the base comparison, which is cheaper, so a differing
				// gamma fails fast.
				if( Gamma != obj.Gamma ) { return false; }
				return base.Equals( obj );
			}
			catch( Exception ) {
			}
			return false;
		}

		/// <summary>
		/// このインスタンスのハッシュコードを返します。
		/// </summary>
		/// <returns>現在の System.::.Object のハッシュ関数として機能する 32 ビットの符号付き整数ハッシュ コード。</returns>
		public override int GetHashCode() {
			// A constant hash code keeps equal objects hashing alike even though Gamma can change,
			// but every instance shares one hash bucket.
			return 0;
		}

		/// <summary>
		/// メディアに処理データを保存します。
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void SaveToBody() {
			base.SaveToBody();
		}

		/// <summary>
		/// メディアから処理データを取り出します。
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void LoadFromBody() {
			base.LoadFromBody();
		}

		/// <summary>
		/// 処理を実行します。
		/// </summary>
		/// <exception cref="FVIL.CFviException">処理中にエラーが発生しました。</exception>
		public override void Execute() {
			try {
				base.Execute();
			}
			catch( CFviException exp ) {
				// Keeps the native error code but replaces the location text with this method's
				// name.
				throw new CFviException( exp.ErrorCode, "FVIL::Enhance::CFviGammaConvert::Execute" );
			}
		}

		/// <summary>
		/// パラメータが有効かどうかを検査します
		/// </summary>
		/// <returns>有効な場合は true. そうでない場合は false.</returns>
		public override bool IsValid() {
			return base.IsValid();
		}

		/// <summary>
		/// パラメータが有効かどうかを検査します
		/// </summary>
		/// <exception cref="FVIL.CFviException">パラメータが有効でない.</exception>
		/// <exception cref="FVIL.CFviException">指定された複数の画像のサイズが異なる.</exception>
		/// <exception cref="FVIL.CFviException">指定された複数の画像の色空間が異なる.</exception>
		/// <exception cref="FVIL.CFviException">指定された複数の画像の繰り返し数が異なる.</exception>
		/// <exception cref="FVIL.CFviException">画像のサイズが有効でない.</exception>
		/// <exception cref="FVIL.CFviException">色空間が有効でない.</exception>
		/// <exception cref="FVIL.CFviException">データ型が有効でない.</exception>
		/// <exception cref="FVIL.CFviException">パラメータが有効でない.</exception>
		public override void Validate( int option ) {
			try {
				base.Validate( option );
			}
			catch( CFviException ) {
				// Every validation failure becomes error code 21 with this location, so the
				// specific cause is lost.
				throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Enhance::CFviGammaConvert::Validate" );
			}
		}

		/// <summary>
		/// パラメータが有効かどうかを検査します
		/// </summary>
		/// <exception cref="FVIL.CFviException">パラメータが有効でない.</exception>
		/// <exception cref="FVIL.CFviException">指定された複数の画像のサイズが異なる.</exception>
		/// <exception cref="FVIL.CFviException">指定された複数の画像の色空間が異なる.</exception>
		/// <exception cref="FVIL.CFviException">指定された複数の画像の繰り返し数が異なる.</exception>
		/// <exception cref="FVIL.CFviException">画像のサイズが有効でない.</exception>
		/// <exception cref="FVIL.CFviException">色空間が有効でない.</exception>
		/// <exception cref="FVIL.CFviException">データ型が有効でない.</exception>
		public override void Validate() {
			try {
				base.Validate();
			}
			catch( CFviException ) {
				// Same remapping as the overload taking an option: any failure is reported as code
				// 21.
				throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Enhance::CFviGammaConvert::Validate" );
			}
		}

		#endregion

		#region 静的メソッド

		#region CheckValidity
		/// <summary>
		/// パラメータが有効かどうかを検査します<para/>
		/// </summary>
		/// <param name="src">処理の入力画像</param>
		/// <exception cref="FVIL.CFviException">画像のサイズが有効でない.</exception>
		/// <exception cref="FVIL.CFviException">色空間が有効でない.</exception>
		/// <exception cref="FVIL.CFviException">データ型が有効でない.</exception>
		/// <exception cref="FVIL.CFviException">処理中にエラーが発生しました。</exception>
		public static unsafe int CheckValidity( FVIL.Data.CFviImage src ) {
			// Passes the raw native image pointer, so src must be non-null and still hold a live
			// body.
			return FVCL.Enhance.CFvGammaConvert.CheckValidity( (FVCL.Data.CFvImage*)src.Body.ToPointer() );
		}

		#endregion

		#endregion

		#region implements IDisposable

		/// <summary>
		/// 割り当てられたリソースを解放して、オブジェクトを破棄します。
		/// </summary>
		/// <exception cref="System.ComponentModel.Win32Exception">このインスタンスを保持するために Win32 リソースを作成できません。</exception>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing ) {
			if( disposing ) {
				// There is no managed state of its own to release, so both paths just pass through
				// to the base.
				base.Dispose( true );
			}
			else {
				base.Dispose( false );
			}
		}

		#endregion

		#endregion

	}

}
