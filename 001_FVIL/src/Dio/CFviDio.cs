/*
 * Defines a four-part driver version value and the abstract base for digital I/O board wrappers
 * built on a native object reached through Body. CFviDriverVersion only stores four numbers. Its
 * inequality operator negates op_Equality, and every instance hashes to 0. CFviDio starts closed
 * and lets only derived classes change the open flag. It answers DI reads through _access with 0,
 * rejects DI writes and reports itself as not a simulator. Equality runs from the == operator to
 * Equals and then to the base comparison, and disposal runs _fin before the base is released.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace FVIL.Dio
{
	#region 構造体

	/// <summary>
	/// ドライババージョン
	/// </summary>
	public partial struct CFviDriverVersion
	{
		/// <summary>
		/// 互換性のない変更
		/// </summary>
		private uint m_major;

		/// <summary>
		/// 互換性のない変更
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Dio.CFviDriverVersion.Major")]
		public uint Major
		{ get { return m_major; }
			set { m_major = value; }
		}

		/// <summary>
		/// 互換性のある変更
		/// </summary>
		private uint m_minor;

		/// <summary>
		/// 互換性のある変更
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Dio.CFviDriverVersion.Minor")]
		public uint Minor
		{ get { return m_minor; }
			set { m_minor = value; }
		}

		/// <summary>
		/// 互換性のある軽微な変更
		/// </summary>
		private uint m_release;

		/// <summary>
		/// 互換性のある軽微な変更
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Dio.CFviDriverVersion.Release")]
		public uint Release
		{ get { return m_release; }
			set { m_release = value; }
		}

		/// <summary>
		/// ビルド番号
		/// </summary>
		private uint m_build;

		/// <summary>
		/// ビルド番号
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Dio.CFviDriverVersion.Build")]
		public uint Build
		{ get { return m_build; }
			set { m_build = value; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="major">互換性のない変更</param>
		/// <param name="minor">互換性のある変更</param>
		/// <param name="release">互換性のある軽微な変更</param>
		/// <param name="build">ビルド番号</param>
		public CFviDriverVersion( uint major, uint minor, uint release, uint build )
		{
			// The constructor sets every field directly, so the struct holds exactly the values
			// given; new CFviDriverVersion(1, 2, 3, 4) yields Major 1, Minor 2, Release 3, Build
			// 4.
			m_major = major;
			m_minor = minor;
			m_release = release;
			m_build = build;
		}
		
		/// <summary>
		/// 非等価演算子
		/// </summary>
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality( ValueType ope1, ValueType ope2 )
		{
			// Inequality is only the negation of op_Equality, so the two always give opposite
			// answers and any change to equality carries over here.
			return !op_Equality( ope1, ope2 );
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			// A constant hash stays consistent with any equality rule, but it places every version
			// in the same hash bucket.
			return 0;
		}
	}

	#endregion

	/// <summary>
	/// デジタル入出力ボードのコントロール基底クラス
	/// </summary>
	public abstract partial class CFviDio : CFviObject
	{
		/// <summary>
		/// オープン状態
		/// </summary>
		private bool m_IsOpen;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="body">コントロールに使用するFVCLクラスポインタ</param>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviDio( IntPtr body ) : base( body )
		{
			// success stays false until the try body finishes; if anything throws first, the
			// finally block calls base.Dispose(true) before the exception leaves the constructor.
			bool success = false;
			try {
				// A new wrapper always starts closed; only derived classes can change this,
				// through the protected IsOpen setter.
				m_IsOpen = false;
				
				success = true;
			}finally{
				if ( ! success ) {
					base.Dispose( true );
				}
			}
		}
		
		unsafe private FVCL.Dio.CFvDio* _fvcl()
		{
			// Reinterprets the Body handle as a pointer to the native CFvDio object; the cast
			// holds only while Body really points at such an object.
			return (FVCL.Dio.CFvDio*)Body.ToPointer();
		}

		#region 等価性の定義

		/// <summary>
		/// 等価演算子
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviDio ope1, CFviDio ope2 )
		{
			// A null left operand is handled here because calling Equals on it would throw; two
			// nulls compare equal, and null against an instance does not.
			if ( object.ReferenceEquals( ope1, null ) ) {
				return object.ReferenceEquals( ope2, null );
			}
			
			return ope1.Equals( ope2 );
		}

		/// <summary>
		/// 非等価演算子
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviDio ope1, CFviDio ope2 )
		{
			// Defined through == so the two operators always give opposite results.
			return !( ope1 == ope2 );
		}
		
		/// <summary>
		/// 等価性を比較する
		/// </summary>
		/// <param name="object">比較対象</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals( object @object )
		{
			if ( object.ReferenceEquals( @object, this ) ) {
				return true;	// 等価
			}

			if ( object.ReferenceEquals( @object, null ) ) {
				return false;	// 等価でない
			}

			// The test uses this object's runtime type, so a derived instance passes when compared
			// from a base-typed instance, while the reverse comparison returns false here.
			if ( ! GetType().IsInstanceOfType( @object ) ) {
				return false;	// 型が違えば等価でない
			}
			// Any exception from the base comparison is turned into false, so Equals does not
			// throw from this step.
			try {
				return base.Equals( @object );
			}catch( Exception ) { return false; }
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			return 0;
		}

		#endregion

		#region プロパティのシリアライズ／デザインサポート

		/// <summary>
		/// プロパティの値をボディへ保存する
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// プロパティの値をBodyから読み込む
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void LoadFromBody()
		{
		}
		
		#region 派生クラス固有の共通プロパティの定義

		/// <summary>
		/// デジタル入出力ボードがオーブンされているか
		/// </summary>
		[XmlIgnore,ReadOnly(true)
			,CFviDescriptionAttribute("P:FVIL.Dio.CFviDio.IsOpen")
		]
		public virtual bool IsOpen
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return m_IsOpen; }
			[param: MarshalAs(UnmanagedType.U1)]
			protected set { m_IsOpen = value; }
		}

		/// <summary>
		/// デジタル信号出力
		/// </summary>
		[XmlIgnore,CFviDescriptionAttribute("P:FVIL.Dio.CFviDio.DI")]
		public virtual uint DI
		{ get { _access( "FVIL::Dio::CFviDio::DI::get" ); return 0; }
			// Writing DI always fails with NOT_SUPPORTED, while reading goes through _access and
			// returns 0 in this base class.
			set { throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Dio::CFviDio::DI::set"); }
		}

		/// <summary>
		/// シミュレータであるか
		/// </summary>
		[XmlIgnore,CFviDescriptionAttribute("P:FVIL.Dio.CFviDio.IsSimulator")]
		public virtual bool IsSimulator
		{
			// This base always reports false; derived classes may override the virtual getter.
			[return: MarshalAs(UnmanagedType.U1)] get { return false; }
		}

		#endregion

		#endregion

		#region IDisposable Support

		/// <summary>
		/// オブジェクトを破棄
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			// With disposing true, _fin runs first and the finally block still releases the base
			// if _fin throws; with false, only base.Dispose(false) runs and _fin is skipped.
			if ( disposing ) {
				try {
					_fin();
				} finally { base.Dispose( true ); }
			}
			else {
				base.Dispose( false ); // 親を開放
			}
		}

		private void _fin()
		{
		}

		#endregion
	}
}
