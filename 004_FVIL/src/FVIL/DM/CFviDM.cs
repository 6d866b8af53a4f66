using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace FVIL.DM {

	/// <summary>
	/// <see cref="FVCL.DM.CFvDM" />クラスをアプリケーション向けにラップした DM 処理用の基本クラスです。
	/// </summary>
	[Serializable]
	public partial class CFviDM : CFviImageParser {

		#region クラス定数

		/// <summary>
		/// 処理に入力が必要な画像数です。
		/// </summary>
		public const int SrcImageCount = 1;

		/// <summary>
		/// 処理から出力される画像数です。
		/// </summary>
		public const int DstImageCount = 0;

		#endregion

		#region ローカル変数

		/// <summary>
		/// 処理結果を提供します。
		/// </summary>
		protected CFviDMResult m_Result = null;

		/// <summary>
		/// 処理のパラメータを提供します。
		/// </summary>
		protected CFviDMParam m_Param = null;

		#endregion

		#region プロパティ

		#region IFviSerializable メンバ

		/// <summary>
		/// <see cref="FVIL.Base.CFviSerializable" /> クラスで使用されるデータメディアへの参照を取得します。
		/// </summary>
		internal unsafe new FVCL.DM.CFvDM* _fvcl() { return (FVCL.DM.CFvDM*)Body.ToPointer(); }

		#endregion

		#region IFviParser メンバ

		/// <summary>
		/// 処理結果を提供します。
		/// </summary>
		[XmlIgnore()]
		[ReadOnly(true)]
		[Category("OUT")]
		[CFviDescription("P:FVIL.DM.CFviDM.Result")]
		public virtual CFviDMResult Result { get { return m_Result; } }

		/// <summary>
		/// 処理のパラメータです。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.DM.CFviDM.Param")]
		public virtual CFviDMParam Param {
			// Returns the held instance itself, so edits made through the returned object change
			// this stage's parameters directly.
			get { return m_Param; }
			// The setter copies the values into the existing parameter object rather than
			// replacing the reference, so callers keep no alias to the assigned object.
			set { m_Param.CopyFrom( value ); }
		}

		#endregion

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 編集可能な該当するクラスの新しいインスタンスを初期化します。
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviDM( IntPtr body )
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

		#region ISerializable メンバ

		/// <summary>
		/// シリアル化に必要なデータを設定します。
		/// </summary>
		/// <param name="info">シリアル化するオブジェクトに関するすべての情報を保持するオブジェクト。</param>
		[SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );

			// Only Param is added at this level; Result is not written, so results are not carried
			// through serialization.
			info.AddValue( "Param", Param );
		}

		#endregion

		#region implements IFviParser

		/// <summary>
		/// 必要なメモリを破棄して初期化します。
		/// </summary>
		private void _Reset() {
			// Both the native body and the result object must exist before clearing, which keeps
			// disposal of a half-built or already freed instance from failing here.
			if( ( Body != IntPtr.Zero ) && ( Result != null ) ) {
				Result.Clear();
			}
		}

		/// <summary>
		/// 指定したオブジェクトのバイト単位のコピーを作成します。
		/// </summary>
		/// <returns>このオブジェクトのコピー。</returns>
		/// <exception cref="System.OutOfMemoryException">new で新しいオブジェクトを作成するには、メモリが不十分です。</exception>
		public override object Clone() {
			// Uses the parameterless constructor, then copies every field through CopyFrom, so
			// Clone and CopyFrom stay in step.
			CFviDM newObj = new CFviDM();
			newObj.CopyFrom( this );
			return newObj;
		}

		/// <summary>
		/// 指定されたオブジェクトの内容をバイト単位でコピーします。
		/// </summary>
		/// <param name="object">サービスの内容のソース。</param>
		/// <returns>コピー先のオブジェクト。</returns>
		/// <exception cref="System.InvalidCastException">型 請求型の値は、型 キャスト型の値にキャスト できません。イベントの説明を明確にします。</exception>
		public override object CopyFrom( object @object ) {
			// Copying from itself would clear state it is about to read, so it returns early.
			if( ReferenceEquals( @object, this ) ) { return this; }

			// The base part is copied first; the cast below then throws InvalidCastException for
			// an object of another type, after the base part has already been copied.
			base.CopyFrom( @object );

			CFviDM src = (CFviDM)@object;
			// The helper's return value replaces m_Result, so the result reference may change
			// after a copy.
			m_Result = CFviDMResult___CopyHelper( src.Result, Result );
			// Goes through the Param setter, which copies values instead of sharing the source's
			// parameter object.
			Param = src.Param;
			return this;
		}

		#endregion

		#region implements Operators

		/// <summary>
		/// 指定したオブジェクトの値が等しいかどうかを比較します。
		/// </summary>	
		/// <returns>指定したオブジェクトが等しい場合は true。それ以外の場合は false。</returns>
		public static bool operator ==( CFviDM ope1, CFviDM ope2 ) {
			// Two null operands are equal; a null left side never calls Equals, which avoids a
			// NullReferenceException.
			if( ReferenceEquals( ope1, null ) ) { return ReferenceEquals( ope2, null ); }
			return ope1.Equals( ope2 );
		}

		/// <summary>
		/// 指定したオブジェクトの値が異なるかどうかを比較します。
		/// </summary>
		/// <returns>指定したオブジェクトが異なる場合は true。それ以外の場合は false。</returns>
		public static bool operator !=( CFviDM ope1, CFviDM ope2 ) { return !( ope1 == ope2 ); }

		#endregion

		#region Overrideメソッド

		/// <summary>
		/// 指定したオブジェクトとこのインスタンスが等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="object">このインスタンスと比較するオブジェクト。</param>
		/// <returns>object パラメータが、このインスタンスと同じ型であり、同じ値を持っている場合は true。それ以外の場合は false。</returns>
		public override bool Equals( object @object ) {
			// IsInstanceOfType is false for null, and it also rejects an object of a base type
			// while accepting a derived one.
			if( !GetType().IsInstanceOfType( @object ) ) { return false; }
			try {
				CFviDM obj = (CFviDM)@object;
				// Result and Param are compared with their own operators, so this is value
				// equality only as far as those types define it.
				if( Result != obj.Result ) { return false; }
				if( Param != obj.Param ) { return false; }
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
			// A constant hash code keeps equal objects hashing alike however their values change,
			// but every instance lands in the same hash bucket.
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
				// name, so the original exception is not chained.
				throw new CFviException( exp.ErrorCode, "FVIL::DM::CFviDM::Execute" );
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
				// specific cause from the base is lost.
				throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::DM::CFviDM::Validate" );
			}
		}

		/// <summary>
		/// パラメータが有効かどうかを検査します
		/// </summary>
		/// <exception cref="FVIL.CFviException">パラメータが有効でない.</exception>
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
				throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::DM::CFviDM::Validate" );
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
			// body; the native status code is returned as it is.
			return FVCL.DM.CFvDM.CheckValidity( (FVCL.Data.CFvImage*)src.Body.ToPointer() );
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
				try {
					// Results are cleared before the base frees the body, and the finally block
					// makes the base dispose run even if clearing throws.
					_Reset();
				}
				finally {
					base.Dispose( true );
				}
			}
			else {
				// On the finalizer path the managed result object is not touched, because it may
				// already have been finalized.
				base.Dispose( false );
			}
		}

		#endregion

		#endregion

	}

}
