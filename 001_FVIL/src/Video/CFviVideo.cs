using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace FVIL.Video
{

	/// <summary>
	/// ビデオボードのコントロール基底クラス
	/// </summary>
	public abstract partial class CFviVideo : CFviObject
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="body">コントロールに使用するFVCLクラスポインタ</param>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviVideo( IntPtr body ) : base( body ) {}
		
		unsafe private FVCL.Video.CFvVideo* _fvcl()
		{
			// Reinterprets Body as the native video object. Body must point to a
			// FVCL.Video.CFvVideo or a type derived from it, or any call made through this pointer
			// is undefined.
			return (FVCL.Video.CFvVideo*)Body.ToPointer();
		}

		#region 等価性の定義

		/// <summary>
		/// 等価演算子
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviVideo ope1, CFviVideo ope2 )
		{
			// A null left operand is handled here because calling Equals on it would throw. Two
			// nulls compare equal, and null against an instance does not.
			if ( object.ReferenceEquals( ope1, null ) ) {
				return object.ReferenceEquals( ope2, null );
			}
			
			// Defers to the virtual Equals, so a derived override decides equality even when both
			// operands are typed as the base class.
			return ope1.Equals( ope2 );
		}

		/// <summary>
		/// 非等価演算子
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviVideo ope1, CFviVideo ope2 )
		{
			// Defined through ==, so the two operators always agree, including on null operands.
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
			// The same reference is equal without consulting the base comparison.
			if ( object.ReferenceEquals( @object, this ) ) {
				return true;	// 等価
			}

			if ( object.ReferenceEquals( @object, null ) ) {
				return false;	// 等価でない
			}

			// The test uses this object's runtime type. A derived instance can therefore pass when
			// the receiver is a base instance, but not the other way round, so the result may
			// depend on operand order across a hierarchy.
			if ( ! GetType().IsInstanceOfType( @object ) ) {
				return false;	// 型が違えば等価でない
			}
			// Any exception from the base comparison is reported as "not equal", so Equals never
			// throws past this point.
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
			// A constant keeps the hash consistent with Equals whatever the base compares. It also
			// puts every instance in the same hash bucket, so hashed lookups scan linearly.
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
		
		/// <summary>
		/// シミュレータであるか取得する
		/// </summary>
		[XmlIgnore,CFviDescriptionAttribute("P:FVIL.Video.CFviVideo.IsSimulator")]
		public virtual bool IsSimulator
		{
			// This class reports no simulator; derived types may override this.
			[return: MarshalAs(UnmanagedType.U1)] get { return false; }
		}

		#endregion

		#region IDisposable Support

		/// <summary>
		/// オブジェクトを破棄
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			// Managed cleanup runs only on explicit dispose. The finally ensures the base still
			// releases its resources even if _fin throws.
			if ( disposing ) {
				try {
					_fin();
				} finally { base.Dispose( true ); }
			}
			else {
				// On the finalizer path only the base runs, because other managed objects may
				// already have been collected.
				base.Dispose( false ); // 親を開放
			}
		}

		private void _fin()
		{
		}

		#endregion
	}
	
	#region 構造体

	/// <summary>
	/// ＦＢＵＦ設定数
	/// </summary>
	public partial struct CFviFBufConfigNum
	{
		/// <summary>
		/// [bit3]チャンネル・グレー0
		/// </summary>
		public const uint ChannelBitGray0 = 1u<<3; // bit3:チャンネル・グレー0
		/// <summary>
		/// [bit2]チャンネル・グレー1
		/// </summary>
		public const uint ChannelBitGray1 = 1u<<2; // bit2:チャンネル・グレー1
		/// <summary>
		/// [bit1]チャンネル・バイナリー0
		/// </summary>
		public const uint ChannelBitBin0 = 1u<<1; // bit1:チャンネル・バイナリー0
		/// <summary>
		/// [bit0]チャンネル・バイナリー1
		/// </summary>
		public const uint ChannelBitBin1 = 1u<<0; // bit0:チャンネル・バイナリー1

		/// <summary>
		/// チャンネル設定
		/// </summary>
		private uint m_channel;

		/// <summary>
		/// チャンネル設定
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviFBufConfigNum.Channel")]
		public uint Channel
		{ get { return m_channel; }
			// This is the raw bit mask behind ChannelGray0, ChannelGray1, ChannelBin0 and
			// ChannelBin1. Assigning it replaces all four flags at once.
			set { m_channel = value; }
		}

		/// <summary>
		/// 数
		/// </summary>
		private uint m_num;

		/// <summary>
		/// 数
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviFBufConfigNum.Num")]
		public uint Num
		{ get { return m_num; }
			set { m_num = value; }
		}

		/// <summary>
		/// チャンネル設定GRAY0
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviFBufConfigNum.ChannelGray0")]
		public bool ChannelGray0
		{ [return: MarshalAs(UnmanagedType.U1)]
			get { bool ret = ( ( m_channel >> 3 ) & 1u ) != 0; return ret; }
			// True ORs in bit3 and false clears only bit3; the other bits are untouched. Example:
			// Channel 0x1 with ChannelGray0 = true gives 0x9.
			[param: MarshalAs(UnmanagedType.U1)]
			set { if ( value ) m_channel |= ChannelBitGray0; else m_channel &= ~ChannelBitGray0; }
		}
		
		/// <summary>
		/// チャンネル設定GRAY1
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviFBufConfigNum.ChannelGray1")]
		public bool ChannelGray1
		{ [return: MarshalAs(UnmanagedType.U1)]
			get { bool ret = ( ( m_channel >> 2 ) & 1u ) != 0; return ret; }
			// Same pattern on bit2. Example: Channel 0x9 with ChannelGray1 = true gives 0xD.
			[param: MarshalAs(UnmanagedType.U1)]
			set { if ( value ) m_channel |= ChannelBitGray1; else m_channel &= ~ChannelBitGray1; }
		}
		
		/// <summary>
		/// チャンネル設定BINARY0
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviFBufConfigNum.ChannelBin0")]
		public bool ChannelBin0
		{ [return: MarshalAs(UnmanagedType.U1)]
			get { bool ret = ( ( m_channel >> 1 ) & 1u ) != 0; return ret; }
			// Same pattern on bit1. Example: Channel 0xF with ChannelBin0 = false gives 0xD.
			[param: MarshalAs(UnmanagedType.U1)]
			set { if ( value ) m_channel |= ChannelBitBin0; else m_channel &= ~ChannelBitBin0; }
		}
		
		/// <summary>
		/// チャンネル設定BINARY1
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviFBufConfigNum.ChannelBin1")]
		public bool ChannelBin1
		{ [return: MarshalAs(UnmanagedType.U1)]
			get { bool ret = ( ( m_channel >> 0 ) & 1u ) != 0; return ret; }
			// Same pattern on bit0, which needs no shift when read.
			[param: MarshalAs(UnmanagedType.U1)]
			set { if ( value ) m_channel |= ChannelBitBin1; else m_channel &= ~ChannelBitBin1; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="channel">チャンネル</param>
		/// <param name="num">数</param>
		public CFviFBufConfigNum( uint channel, uint num )
		{
			// No validation is done. Any pattern, including bits above bit3 that no flag property
			// reads, is stored as given.
			m_channel = channel;
			m_num = num;
		}
		
		/// <summary>
		/// 非等価演算子
		/// </summary>
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality( ValueType ope1, ValueType ope2 )
		{
			// Always the negation of op_Equality, so the two can never disagree. Taking ValueType
			// lets any boxed value be passed.
			return !op_Equality( ope1, ope2 );
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			// A constant hash stays consistent with any equality rule, but all values share one
			// bucket in hashed collections.
			return 0;
		}
	}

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
		[CFviDescriptionAttribute("P:FVIL.Video.CFviDriverVersion.Major")]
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
		[CFviDescriptionAttribute("P:FVIL.Video.CFviDriverVersion.Minor")]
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
		[CFviDescriptionAttribute("P:FVIL.Video.CFviDriverVersion.Release")]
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
		[CFviDescriptionAttribute("P:FVIL.Video.CFviDriverVersion.Build")]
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
			// Stored without validation or range checks; zero in every field is accepted.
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
			// Always the negation of op_Equality.
			return !op_Equality( ope1, ope2 );
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			// A constant hash, so all versions share one bucket.
			return 0;
		}
	}

	/// <summary>
	/// ビデオ信号調整情報
	/// </summary>
	public partial struct CFviVideoCC
	{
		/// <summary>
		/// ビデオ信号調整極性
		/// </summary>
		private bool m_positive;

		/// <summary>
		/// ビデオ信号調整極性
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviVideoCC.Positive")]
		public bool Positive
		{ [return: MarshalAs(UnmanagedType.U1)]
			get { return m_positive; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_positive = value; }
		}

		/// <summary>
		/// ビデオ信号調整有効倍率
		/// </summary>
		private uint m_enable;

		/// <summary>
		/// ビデオ信号調整有効倍率
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviVideoCC.Enable")]
		public uint Enable
		{ get { return m_enable; }
			set { m_enable = value; }
		}

		/// <summary>
		/// ビデオ信号調整値
		/// </summary>
		private uint m_mode;

		/// <summary>
		/// ビデオ信号調整値
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviVideoCC.Mode")]
		public uint Mode
		{ get { return m_mode; }
			set { m_mode = value; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="positive">ビデオ信号調整極性</param>
		/// <param name="enable">ビデオ信号調整有効倍率</param>
		/// <param name="mode">ビデオ信号調整値</param>
		public CFviVideoCC( [MarshalAs(UnmanagedType.U1)] bool positive, uint enable, uint mode )
		{
			// Stored as given; Enable and Mode are not range-checked here.
			m_positive = positive;
			m_enable = enable;
			m_mode = mode;
		}
		
		/// <summary>
		/// 非等価演算子
		/// </summary>
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality( ValueType ope1, ValueType ope2 )
		{
			// Always the negation of op_Equality.
			return !op_Equality( ope1, ope2 );
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			return 0;
		}
	}

	/// <summary>
	/// ラインセンサーのモード
	/// </summary>
	public partial struct CFviLineSensorMode
	{
		/// <summary>
		/// ラインセンサー使用/未使用
		/// </summary>
		private uint m_lsenable;

		/// <summary>
		/// ラインセンサー使用/未使用
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviLineSensorMode.LsEnable")]
		public uint LsEnable
		{ get { return m_lsenable; }
			set { m_lsenable = value; }
		}

		/// <summary>
		/// エンコーダ使用/未使用
		/// </summary>
		private uint m_encenable;

		/// <summary>
		/// エンコーダ使用/未使用
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviLineSensorMode.EncEnable")]
		public uint EncEnable
		{ get { return m_encenable; }
			set { m_encenable = value; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="lsEnable">ラインセンサー使用/未使用</param>
		/// <param name="encEnable">エンコーダ使用/未使用</param>
		public CFviLineSensorMode( uint lsEnable, uint encEnable )
		{
			// Both values are kept as raw uint rather than bool, so any value passes through
			// unchanged.
			m_lsenable = lsEnable;
			m_encenable = encEnable;
		}
		
		/// <summary>
		/// 非等価演算子
		/// </summary>
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality( ValueType ope1, ValueType ope2 )
		{
			// Always the negation of op_Equality.
			return !op_Equality( ope1, ope2 );
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			return 0;
		}
	}

	/// <summary>
	/// ラインセンサーディレイライン
	/// </summary>
	public partial struct CFviLSDelayLine
	{
		/// <summary>
		/// ライン数
		/// </summary>
		private uint m_linenum;

		/// <summary>
		/// ライン数
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviLSDelayLine.LineNum")]
		public uint LineNum
		{ get { return m_linenum; }
			set { m_linenum = value; }
		}

		/// <summary>
		/// モード
		/// </summary>
		private uint m_mode;

		/// <summary>
		/// モード
		/// </summary>
		[CFviDescriptionAttribute("P:FVIL.Video.CFviLSDelayLine.Mode")]
		public uint Mode
		{ get { return m_mode; }
			set { m_mode = value; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="linenum">ライン数</param>
		/// <param name="mode">モード</param>
		public CFviLSDelayLine( uint linenum, uint mode )
		{
			// Stored as given; a LineNum of zero is accepted.
			m_linenum = linenum;
			m_mode = mode;
		}
		
		/// <summary>
		/// 非等価演算子
		/// </summary>
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality( ValueType ope1, ValueType ope2 )
		{
			// Always the negation of op_Equality.
			return !op_Equality( ope1, ope2 );
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			return 0;
		}
	}

	#endregion
}
