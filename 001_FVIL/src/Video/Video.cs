/*
 * Declares the video capture vocabulary: flag constants for grab events and grab errors, value
 * structs for encoder settings, encoder status and frame-wait results, and managed wrappers around
 * native capture objects reached through a Body pointer. The encoder parameter structs come in
 * three forms, and explicit conversions lift a CFviEncoderParam to CFviEncoderParam2 or
 * CFviEncoderParam3, and a CFviEncoderParam2 to CFviEncoderParam3, filling the newer fields with
 * defaults. CFviContinuousGrab declares the continuous capture operations (memory lock,
 * synchronous or asynchronous grab, frame queries, abort and stop) that a board class such as
 * CFviContinuousGrabFVC08 supplies. The wrapper classes share one pattern: null-aware operators
 * over Equals, a constant hash code, empty SaveToBody and LoadFromBody, and a Dispose that runs
 * _destroy_ before the base release.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using FVIL.Data;

namespace FVIL.Video
{



    /// <summary>
    /// キャプチャオブジェクトの状態変化〜イベント　関連の定数定義
    /// </summary>
    public abstract class GrabEvent {
        /// <summary>キャプチャ開始</summary>
        public const uint GRABSTART = 0x00000001;
        /// <summary>フレーム転送終了</summary>
        public const uint FRAMEEND  = 0x00000002;
        /// <summary>キャプチャ終了</summary>
        public const uint GRABEND	= 0x00000004;
    }
	/// <summary>
	/// Each error is its own bit, so a status word can report several at once and is tested with a
	/// bitwise AND; for example 0x00010008 means FIFO_ERROR and FRAME_ERROR together.
	/// </summary>
	public abstract class GrabErrorStatus
	{
		/// <summary>スキャン数異常</summary>
		public const uint SCAN_ERROR = 0x00000001;
		/// <summary>ライン数異常</summary>
		public const uint LINE_ERROR = 0x00000002;
		/// <summary>フレーム転送完了漏れ</summary>
		public const uint FRAME_ERROR = 0x00000008;
		/// <summary>エンコーダO信号入力エラー</summary>
		public const uint ENCODER_ERROR = 0x00000010;
		/// <summary>エンコーダ回転時ラインS信号入力エラー</summary>
		public const uint ENCODERLINE_ERROR = 0x00000020;
        /// <summary>FIFOオーバーランエラー</summary>
        public const uint FIFO_ERROR = 0x00010000;
        /// <summary>DMAによる画像転送スピード低下</summary>
        public const uint DMA_ERROR = 0x00020000;
    }
	public partial struct CFviEncoderParam
	{
		/// <summary>
		/// Each field backs one property with no validation, so any uint is stored as given.
		/// </summary>
		private uint m_signal;
		private uint m_mlt;
		private uint m_start;
		private uint m_pulse;
		private uint m_comp1;
		private uint m_comp2;
		private uint m_init;
		/// <summary>
		/// Assigns all seven fields straight from the arguments, with no range check on the
		/// multiplier or comparison values.
		/// </summary>
		public CFviEncoderParam(uint signal,uint mlt,uint start,uint pulse,uint comp1,uint comp2,uint init)
		{
			m_signal	= signal;
			m_mlt		= mlt;
			m_start		= start;
			m_pulse		= pulse;
			m_comp1		= comp1;
			m_comp2		= comp2;
			m_init		= init;
		}
		/// <summary>
		/// Returns the negation of op_Equality for the same two boxed values, so the two operators
		/// always agree.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			return !op_Equality(ope1, ope2);
		}
		/// <summary>
		/// Returns 0 for every value, so equal values always hash alike whatever fields op_Equality
		/// compares.
		/// </summary>
		public override int GetHashCode()
		{return(0);}
		/// <summary>エンコーダ入力信号の選択，+ - * なし</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam.Signal")]
		public uint Signal{get{return(this.m_signal);}set{this.m_signal=value;}}
		/// <summary>逓倍 * 0ビット：逓倍×１，
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam.Mlt")]
		public uint Mlt{get{return(this.m_mlt);}set{this.m_mlt=value;}}
		/// <summary>初期値設定値</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam.Start")]
		public uint Start{get{return(this.m_start);}set{this.m_start=value;}}
		/// <summary>矩形 パルス出力する／しない</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam.Pulse")]
		public uint Pulse{get{return(this.m_pulse);}set{this.m_pulse=value;}}
		/// <summary>ラッチ値 比較値１で一致した時，出力する／しない</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam.Comp1")]
		public uint Comp1{get{return(this.m_comp1);}set{this.m_comp1=value;}}
		/// <summary>比較値2</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam.Comp2")]
		public uint Comp2{get{return(this.m_comp2);}set{this.m_comp2=value;}}
		/// <summary>外部ラッチ 初期化ありモードで，エンコーダがクリアされた／逆転した時に出力する／しない</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam.Init")]
		public uint Init{get{return(this.m_init);}set{this.m_init=value;}}
	}
	/// <summary>エンコーダ入力情報</summary>
	public partial struct CFviEncoderParam2
	{
		private uint m_signal;
		private uint m_mlt;
		private uint m_start;
		private uint m_pulse;
		/// <summary>
		/// Signed here, unlike the unsigned Comp1 of CFviEncoderParam; the conversion operators
		/// refuse source values that do not fit in an int.
		/// </summary>
		private int m_comp1;
		private uint m_comp2;
		private uint m_init;
		private uint m_cntenb;
		private uint m_swapab;
		/// <summary>
		/// Sets only the two fields that CFviEncoderParam lacks to their defaults: count when the
		/// count signal arrives (1) and no A/B swap (0). All other fields are left as they are.
		/// </summary>
		internal void _Constructor()
		{
			this.m_cntenb	= 1;
			this.m_swapab	= 0;
		}

		/// <summary>エンコーダ入力情報</summary>
		/// <param name="signal">エンコーダ入力信号の選択（AF_QTYP 参照）</param>
		/// <param name="mlt">逓倍の設定. 0 : 逓倍×0 ／ 1 : 逓倍×１ ／ 2 : 逓倍×２／ 4 : 逓倍×４／ 8 : 逓倍×８／ 16 : 逓倍×16／32 : 逓倍×32</param>
		/// <param name="start">カウンタの初期値, 最大値 COMPARE3</param>
		/// <param name="pulse">矩形パルス出力の有無設定. 1 : パルス出力する ／ 0 : パルス出力しない</param>
		/// <param name="comp1">比較値1（比較結果で外部ラッチを発生させる）, 最大値 COMPARE3</param>
		/// <param name="comp2">比較値2（比較結果で外部ラッチを発生させる）, 比較値2の比較条件は比較値1より満たされ易い条件とすること, 最大値 COMPARE3</param>
		/// <param name="init">外部ラッチ出力有り／無しの設定. 1 : 有り ／ 0 : 無し</param>
		/// <param name="cntenb">カウントイネーブル. 1 : カウント信号が入力されたとき、カウントアップ ／ 2 : カウント信号入力がHighのとき、カウントアップ</param>
		/// <param name="swapab">カウント方向の反転を行うか. 0 : 通常の倍相信号をそのまま読み込む／ 1 : AとBを入れ替えて倍相信号を読み込む</param>
		public CFviEncoderParam2(uint signal, uint mlt, uint start, uint pulse, int comp1, uint comp2, uint init, uint cntenb, uint swapab)
		{
			// Assigns all nine fields, so no default applies.
			this.m_signal	= signal;
			this.m_mlt		= mlt;
			this.m_start	= start;
			this.m_pulse	= pulse;
			this.m_comp1	= comp1;
			this.m_comp2	= comp2;
			this.m_init		= init;
			this.m_cntenb	= cntenb;
			this.m_swapab	= swapab;
		}

		/// <summary>
		/// Sets Cntenb to 1 and Swapab to 0, the same defaults as _Constructor, so a value built
		/// from the older seven settings counts on input with the phases unswapped.
		/// </summary>
		public CFviEncoderParam2(uint signal, uint mlt, uint start, uint pulse, int comp1, uint comp2, uint init)
		{
			this.m_cntenb	= 1;
			this.m_swapab	= 0;
			this.m_signal	= signal;
			this.m_mlt		= mlt;
			this.m_start	= start;
			this.m_pulse	= pulse;
			this.m_comp1	= comp1;
			this.m_comp2	= comp2;
			this.m_init		= init;
		}

		/// <summary>
		/// Negation of op_Equality, as in the other encoder structs.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			return !op_Equality(ope1, ope2);
		}

		/// <summary>
		/// Constant hash, so equal values always hash alike.
		/// </summary>
		public override int GetHashCode()
		{return(0);}

		/// <summary>
		/// Lifts an old-style parameter set into this form. The unsigned Comp1 must fit the signed
		/// field, and Cntenb and Swapab take the seven-argument constructor's defaults.
		/// </summary>
		public static explicit operator CFviEncoderParam2(CFviEncoderParam src)
		{
			// A uint above 0x7fffffff would turn negative when cast to int, so it throws
			// INVALID_PARAMETER instead; for example 0x7fffffff converts to 2147483647, while
			// 0x80000000 throws.
			if (src.Comp1 > 0x7fffffff) {
				throw(new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Video::CFviEncoderParam2::operator class FVIL::Video::CFviEncoderParam2"));
			}
			// The seven-argument constructor is used, so the result has Cntenb 1 and Swapab 0.
			CFviEncoderParam2 ret=new CFviEncoderParam2(src.Signal, src.Mlt, src.Start, src.Pulse, (int)(src.Comp1), src.Comp2, src.Init);
			return(ret);
		}

		/// <summary>エンコーダ入力信号の選択（AF_QTYP 参照）</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Signal")]
		public uint Signal{get{return(this.m_signal);}set{this.m_signal=value;}}
		/// <summary>逓倍の設定.
		/// 0 : 逓倍×0
		/// 1 : 逓倍×１
		/// 2 : 逓倍×２
		/// 4 : 逓倍×４
		/// 8 : 逓倍×８
		/// 16 : 逓倍×16
		/// 32 : 逓倍×32
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Mlt")]
		public uint Mlt{get{return(this.m_mlt);}set{this.m_mlt=value;}}
		/// <summary>カウンタの初期値，最大値 COMPARE3</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Start")]
		public uint Start{get{return(this.m_start);}set{this.m_start=value;}}
		/// <summary>矩形パルス出力の有無設定．
		/// 1 : パルス出力する
		/// 0 : パルス出力しない
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Pulse")]
		public uint Pulse{get{return(this.m_pulse);}set{this.m_pulse=value;}}
		/// <summary>比較値1（比較結果で外部ラッチを発生させる），最大値 COMPARE3</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Comp1")]
		public int Comp1{get{return(this.m_comp1);}set{this.m_comp1=value;}}
		/// <summary>比較値2（比較結果で外部ラッチを発生させる），比較値2の比較条件は比較値1より満たされ易い条件とすること，最大値 COMPARE3</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Comp2")]
		public uint Comp2{get{return(this.m_comp2);}set{this.m_comp2=value;}}
		/// <summary>外部ラッチ出力有り／無しの設定.
		/// 1 : 有り
		/// 0 : 無し
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Init")]
		public uint Init{get{return(this.m_init);}set{this.m_init=value;}}
		/// <summary>カウントイネーブル.
		/// 1 : カウント信号が入力されたとき、カウントアップ
		/// 2 : カウント信号入力がHighのとき、カウントアップ
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Cntenb")]
		public uint Cntenb{get{return(this.m_cntenb);}set{this.m_cntenb=value;}}
		/// <summary>カウント方向の反転を行うか.
		/// 0 : 通常の倍相信号をそのまま読み込む
		/// 1 : AとBを入れ替えて倍相信号を読み込む
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam2.Swapab")]
		public uint Swapab{get{return(this.m_swapab);}set{this.m_swapab=value;}}
	}

	/// <summary>エンコーダ入力情報</summary>
	public partial struct CFviEncoderParam3
	{
		private uint m_signal;
		private uint m_mlt;
		private uint m_start;
		private uint m_pulse;
		private int m_comp1;
		private uint m_comp2;
		private uint m_init;
		private uint m_cntenb;
		private uint m_swapab;
		/// <summary>
		/// Clock source selector, 0 to 5 per the property's table; the constructors leave it at 0
		/// unless it is given.
		/// </summary>
		private uint m_signalsource;

		/// <summary>
		/// Defaults for the three fields the older forms lack: Cntenb 1, Swapab 0, Signalsource 0.
		/// </summary>
		internal void _Constructor()
		{
			this.m_cntenb	= 1;
			this.m_swapab	= 0;
			this.m_signalsource	= 0;
		}

		/// <summary>エンコーダ入力情報</summary>
		/// <param name="signal">エンコーダ入力信号の選択（AF_QTYP 参照）</param>
		/// <param name="mlt">逓倍の設定. 0 : 逓倍×0 ／ 1 : 逓倍×１ ／ 2 : 逓倍×２／ 4 : 逓倍×４／ 8 : 逓倍×８／ 16 : 逓倍×16／32 : 逓倍×32</param>
		/// <param name="start">カウンタの初期値, 最大値 COMPARE3</param>
		/// <param name="pulse">矩形パルス出力の有無設定. 1 : パルス出力する ／ 0 : パルス出力しない</param>
		/// <param name="comp1">比較値1（比較結果で外部ラッチを発生させる）, 最大値 COMPARE3</param>
		/// <param name="comp2">比較値2（比較結果で外部ラッチを発生させる）, 比較値2の比較条件は比較値1より満たされ易い条件とすること, 最大値 COMPARE3</param>
		/// <param name="init">外部ラッチ出力有り／無しの設定. 1 : 有り ／ 0 : 無し</param>
		/// <param name="cntenb">カウントイネーブル. 1 : カウント信号が入力されたとき、カウントアップ ／ 2 : カウント信号入力がHighのとき、カウントアップ</param>
		/// <param name="swapab">カウント方向の反転を行うか. 0 : 通常の倍相信号をそのまま読み込む／ 1 : AとBを入れ替えて倍相信号を読み込む</param>
		/// <param name="signalsource">カウントするクロックの選択を行う. 0 : CLK＆P1／ 1 : CLK＆P2／ 2 : CLK＆P3／ 3 : CLK＆OSC／ 4 : CLK＆RDY／ 5 : CC2合成出力</param>
		public CFviEncoderParam3(uint signal, uint mlt, uint start, uint pulse, int comp1, uint comp2, uint init, uint cntenb, uint swapab, uint signalsource) : this()
		{
			// ": this()" zeroes every field, _Constructor then writes the defaults, and the
			// assignments below overwrite them, so here all ten values come from the arguments.
			this._Constructor();
			this.m_signal	= signal;
			this.m_mlt		= mlt;
			this.m_start	= start;
			this.m_pulse	= pulse;
			this.m_comp1	= comp1;
			this.m_comp2	= comp2;
			this.m_init		= init;
			this.m_cntenb	= cntenb;
			this.m_swapab	= swapab;
			this.m_signalsource	= signalsource;
		}

		/// <summary>エンコーダ入力情報</summary>
		/// <param name="signal">エンコーダ入力信号の選択（AF_QTYP 参照）</param>
		/// <param name="mlt">逓倍の設定. 0 : 逓倍×0 ／ 1 : 逓倍×１ ／ 2 : 逓倍×２／ 4 : 逓倍×４／ 8 : 逓倍×８／ 16 : 逓倍×16／32 : 逓倍×32</param>
		/// <param name="start">カウンタの初期値, 最大値 COMPARE3</param>
		/// <param name="pulse">矩形パルス出力の有無設定. 1 : パルス出力する ／ 0 : パルス出力しない</param>
		/// <param name="comp1">比較値1（比較結果で外部ラッチを発生させる）, 最大値 COMPARE3</param>
		/// <param name="comp2">比較値2（比較結果で外部ラッチを発生させる）, 比較値2の比較条件は比較値1より満たされ易い条件とすること, 最大値 COMPARE3</param>
		/// <param name="init">外部ラッチ出力有り／無しの設定. 1 : 有り ／ 0 : 無し</param>
		/// <param name="cntenb">カウントイネーブル. 1 : カウント信号が入力されたとき、カウントアップ ／ 2 : カウント信号入力がHighのとき、カウントアップ</param>
		/// <param name="swapab">カウント方向の反転を行うか. 0 : 通常の倍相信号をそのまま読み込む／ 1 : AとBを入れ替えて倍相信号を読み込む</param>
		public CFviEncoderParam3(uint signal, uint mlt, uint start, uint pulse, int comp1, uint comp2, uint init, uint cntenb, uint swapab) : this()
		{
			// Signalsource is not assigned here, so it keeps 0 from _Constructor.
			this._Constructor();
			this.m_signal	= signal;
			this.m_mlt		= mlt;
			this.m_start	= start;
			this.m_pulse	= pulse;
			this.m_comp1	= comp1;
			this.m_comp2	= comp2;
			this.m_init		= init;
			this.m_cntenb	= cntenb;
			this.m_swapab	= swapab;
		}

		/// <summary>
		/// Only the seven shared settings are assigned; Cntenb, Swapab and Signalsource keep the
		/// defaults 1, 0 and 0 from _Constructor.
		/// </summary>
		public CFviEncoderParam3(uint signal, uint mlt, uint start, uint pulse, int comp1, uint comp2, uint init) : this()
		{
			this._Constructor();
			this.m_signal	= signal;
			this.m_mlt		= mlt;
			this.m_start	= start;
			this.m_pulse	= pulse;
			this.m_comp1	= comp1;
			this.m_comp2	= comp2;
			this.m_init		= init;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			return !op_Equality(ope1, ope2);
		}

		public override int GetHashCode()
		{return(0);}

		/// <summary>
		/// Carries Cntenb and Swapab across unchanged, and Signalsource becomes 0 through the
		/// nine-argument constructor. No range check is needed, because Comp1 is already an int in
		/// the source.
		/// </summary>
		public static explicit operator CFviEncoderParam3(CFviEncoderParam2 src)
		{
			CFviEncoderParam3 ret=new CFviEncoderParam3(src.Signal, src.Mlt, src.Start, src.Pulse, src.Comp1, src.Comp2, src.Init, src.Cntenb, src.Swapab);
			return(ret);
		}
		
		/// <summary>
		/// Same guard as the CFviEncoderParam2 conversion: a Comp1 above 0x7fffffff throws, and
		/// otherwise Cntenb, Swapab and Signalsource get 1, 0 and 0.
		/// </summary>
		public static explicit operator CFviEncoderParam3(CFviEncoderParam src)
		{
			if (src.Comp1 > 0x7fffffff) {
				throw(new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Video::CFviEncoderParam3::operator class FVIL::Video::CFviEncoderParam3"));
			}
			CFviEncoderParam3 ret=new CFviEncoderParam3(src.Signal, src.Mlt, src.Start, src.Pulse, (int)(src.Comp1), src.Comp2, src.Init);
			return(ret);
		}
		/// <summary>エンコーダ入力信号の選択（AF_QTYP 参照）</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Signal")]
		public uint Signal{get{return(this.m_signal);}set{this.m_signal=value;}}
		/// <summary>逓倍の設定.
		/// 0 : 逓倍×0
		/// 1 : 逓倍×１
		/// 2 : 逓倍×２
		/// 4 : 逓倍×４
		/// 8 : 逓倍×８
		/// 16 : 逓倍×16
		/// 32 : 逓倍×32
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Mlt")]
		public uint Mlt{get{return(this.m_mlt);}set{this.m_mlt=value;}}
		/// <summary>カウンタの初期値，最大値 COMPARE3</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Start")]
		public uint Start{get{return(this.m_start);}set{this.m_start=value;}}
		/// <summary>矩形パルス出力の有無設定．
		/// 1 : パルス出力する
		/// 0 : パルス出力しない
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Pulse")]
		public uint Pulse{get{return(this.m_pulse);}set{this.m_pulse=value;}}
		/// <summary>比較値1（比較結果で外部ラッチを発生させる），最大値 COMPARE3</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Comp1")]
		public int Comp1{get{return(this.m_comp1);}set{this.m_comp1=value;}}
		/// <summary>比較値2（比較結果で外部ラッチを発生させる），比較値2の比較条件は比較値1より満たされ易い条件とすること，最大値 COMPARE3</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Comp2")]
		public uint Comp2{get{return(this.m_comp2);}set{this.m_comp2=value;}}
		/// <summary>外部ラッチ出力有り／無しの設定.
		/// 1 : 有り
		/// 0 : 無し
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Init")]
		public uint Init{get{return(this.m_init);}set{this.m_init=value;}}
		/// <summary>カウントイネーブル.
		/// 1 : カウント信号が入力されたとき、カウントアップ
		/// 2 : カウント信号入力がHighのとき、カウントアップ
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Cntenb")]
		public uint Cntenb{get{return(this.m_cntenb);}set{this.m_cntenb=value;}}
		/// <summary>カウント方向の反転を行うか.
		/// 0 : 通常の倍相信号をそのまま読み込む
		/// 1 : AとBを入れ替えて倍相信号を読み込む
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Swapab")]
		public uint Swapab{get{return(this.m_swapab);}set{this.m_swapab=value;}}
		/// <summary>カウントするクロックの選択を行う.
		/// 0 : CLK＆P1
		/// 1 : CLK＆P2
		/// 2 : CLK＆P3
		/// 3 : CLK＆OSC
		/// 4 : CLK＆RDY
		/// 5 : CC2合成出力
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderParam3.Signalsource")]
		public uint Signalsource{get{return(this.m_signalsource);}set{this.m_signalsource=value;}}
	}

	/// <summary>エンコーダ情報</summary>
	public partial struct CFviEncoderStatus2
	{
		/// <summary>
		/// Holds one snapshot of encoder state; the fields are plain copies with no checking.
		/// </summary>
		private uint m_overflow;
		private uint m_underFlow;
		private uint m_astate;
		private uint m_bstate;
		private uint m_zstate;
		private uint m_encstate;
		/// <summary>
		/// The scaled count is signed and can go negative, while the raw count in m_relcnt is
		/// unsigned.
		/// </summary>
		private int m_enccnt;
		private uint m_relcnt;
		private uint m_matchcnt;
		/// <summary>エンコーダ情報</summary>
		/// <param name="overflow">オーバーフロー状態. 0 : 異常あり ／ 1 : ユーザ信号なし</param>
		/// <param name="underFlow">アンダーフロー状態. 0 : 異常あり ／ 1 : ユーザ信号なし</param>
		/// <param name="astate">ユーザ信号Aの入力状態.
		/// 0 : 無しを示す
		/// 1 : Lowを示す
		/// 2 : Highを示す
		/// </param>
		/// <param name="bstate">ユーザ信号Bの入力状態.
		/// 0 : 無しを示す
		/// 1 : Lowを示す
		/// 2 : Highを示す
		/// </param>
		/// <param name="zstate">ユーザ信号Zの入力状態.
		/// 0 : 無しを示す
		/// 1 : Lowを示す
		/// 2 : Highを示す
		/// </param>
		/// <param name="encstate">エンコーダ入力の状態．
		/// 0 : エンコーダ入力無し
		/// 1 : 0x8000000～0xffffffff
		///	2 : 0x00000001～0x07ffffff
		///	3 : 0x00000000
		///	4 : 0x80000000
	    /// </param>
		/// <param name="enccnt">エンコーダをカウントした値. 逓倍で指定した回数分を1に計算したもの．
		/// 例えば，-65に逓倍×32を指定して回転し，逆方向に戻ってきた実カウント数が325の場合，65に戻った時の状態のエンコーダをカウントした値は１とカウントする．
		/// また，微少回転で実カウント数がマイナス方向には８，プラス方向には８，合計１６カウントした場合，エンコーダをカウントした値は１とカウントする．
		/// 従って，逓倍の倍率が大きくなると回転させていないのにエンコーダをカウントした値が変化することがある．
		/// </param>
		/// <param name="relcnt">実際にエンコーダから読み取ったカウント値</param>
		/// <param name="matchcnt">比較結果が一致した時に発生するパルス回数</param>
		public CFviEncoderStatus2(uint overflow, uint underFlow, uint astate, uint bstate, uint zstate, uint encstate, int enccnt, uint relcnt, uint matchcnt)
		{
			// Copies the nine arguments one to one into the fields.
			this.m_overflow	= overflow;
			this.m_underFlow	= underFlow;
			this.m_astate	= astate;
			this.m_bstate	= bstate;
			this.m_zstate	= zstate;
			this.m_encstate	= encstate;
			this.m_enccnt	= enccnt;
			this.m_relcnt	= relcnt;
			this.m_matchcnt	= matchcnt;
		}
		/// <summary>
		/// Negation of op_Equality over the boxed values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			return !op_Equality(ope1, ope2);
		}

		public override int GetHashCode()
		{return(0);}
		/// <summary>オーバーフロー状態.
		/// 0 : 異常あり
		/// 1 : ユーザ信号なし
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.OverFlow")]
		public uint OverFlow{get{return(this.m_overflow);}set{this.m_overflow=value;}}
		/// <summary>アンダーフロー状態.
		/// 0 : 異常あり
		/// 1 : ユーザ信号なし
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.UnderFlow")]
		public uint UnderFlow{get{return(this.m_underFlow);}set{this.m_underFlow=value;}}
		/// <summary>ユーザ信号Aの入力状態．
		/// 0 : 無しを示す
		/// 1 : Lowを示す
		/// 2 : Highを示す
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.AState")]
		public uint AState{get{return(this.m_astate);}set{this.m_astate=value;}}
		/// <summary>ユーザ信号Bの入力状態．
		/// 0 : 無しを示す
		/// 1 : Lowを示す
		/// 2 : Highを示す
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.BState")]
		public uint BState{get{return(this.m_bstate);}set{this.m_bstate=value;}}
		/// <summary>ユーザ信号Zの入力状態．
		/// 0 : 無しを示す
		/// 1 : Lowを示す
		/// 2 : Highを示す
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.ZState")]
		public uint ZState{get{return(this.m_zstate);}set{this.m_zstate=value;}}
		/// <summary>エンコーダ入力の状態．
		/// 0 : エンコーダ入力無し
		/// 1 : 0x8000000～0xffffffff
		///	2 : 0x00000001～0x07ffffff
		///	3 : 0x00000000
		///	4 : 0x80000000
	    /// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.EncoderState")]
		public uint EncoderState{get{return(this.m_encstate);}set{this.m_encstate=value;}}
		/// <summary>エンコーダをカウントした値．逓倍で指定した回数分を1に計算したもの．
		/// 例えば，-65に逓倍×32を指定して回転し，逆方向に戻ってきた実カウント数が325の場合，65に戻った時の状態のエンコーダをカウントした値は１とカウントする．
		/// また，微少回転で実カウント数がマイナス方向には８，プラス方向には８，合計１６カウントした場合，エンコーダをカウントした値は１とカウントする．
		/// 従って，逓倍の倍率が大きくなると回転させていないのにエンコーダをカウントした値が変化することがある．
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.EncoderCount")]
		public int EncoderCount{get{return(this.m_enccnt);}set{this.m_enccnt=value;}}
		/// <summary>実際にエンコーダから読み取ったカウント値</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.RelEncoderCount")]
		public uint RelEncoderCount{get{return(this.m_relcnt);}set{this.m_relcnt=value;}}
		/// <summary>比較結果が一致した時に発生するパルス回数</summary>
		[CFviDescription("P:FVIL.Video.CFviEncoderStatus2.EncoderMatchCount")]
		public uint EncoderMatchCount{get{return(this.m_matchcnt);}set{this.m_matchcnt=value;}}
	}

	public partial struct CFviWaitFrame
	{
		/// <summary>
		/// No constructor is declared, so a default value has every count at 0 until the properties
		/// are set. Values of this type are what NotifyCaptureNo and QueryCaptureNo return.
		/// </summary>
		private uint m_totalframecount;
		private uint m_amountinframe;
		private uint m_lastframeno;
		/// <summary>
		/// LineCount and DmaSchedulePeak are 16-bit, while the three frame counters above are
		/// 32-bit.
		/// </summary>
		private ushort m_linecount;
		private ushort m_dmaschedulepeak;
		/// <summary>
		/// Negation of op_Equality, as in the encoder structs.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			return !op_Equality(ope1, ope2);
		}

		public override int GetHashCode()
		{return(0);}
		/// <summary>最終フレームの転送が終了した総フレーム番号</summary>
		[CFviDescription("P:FVIL.Video.CFviWaitFrame.TotalFrameCount")]
		public uint TotalFrameCount{get{return(this.m_totalframecount);}set{this.m_totalframecount=value;}}
		/// <summary>現在、最終フレームの転送が終了したフレームの画像ラインの数</summary>
		[CFviDescription("P:FVIL.Video.CFviWaitFrame.AmountInFrame")]
		public uint AmountInFrame{get{return(this.m_amountinframe);}set{this.m_amountinframe=value;}}
		/// <summary>最終フレームの順番</summary>
		[CFviDescription("P:FVIL.Video.CFviWaitFrame.LastFrameNo")]
		public uint LastFrameNo{get{return(this.m_lastframeno);}set{this.m_lastframeno=value;}}
		/// <summary>FIFO飽和マップの最大値.
		/// デフォルトFIFO容量は，2Lineである．
		/// 逓倍ON時は，4Lineである．
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviWaitFrame.LineCount")]
		public ushort LineCount{get{return(this.m_linecount);}set{this.m_linecount=value;}}
		/// <summary>FIFOの飽和度を１ラインクロック単位でフレームごとに取得し，その最大値を返す．
		/// これにより，FIFO_ERRORが発生しない場合であっても，フレーム同期周波数を決定する上での参考値になる．
		/// 0 : DMAスケジュール飽和無し
		/// 1 : DMAスケジュール飽和有り
		/// </summary>
		[CFviDescription("P:FVIL.Video.CFviWaitFrame.DmaSchedulePeak")]
		public ushort DmaSchedulePeak{get{return(this.m_dmaschedulepeak);}set{this.m_dmaschedulepeak=value;}}

	}
	/// <summary>連続キャプチャの画像を操作するクラス</summary>
	public abstract partial class CFviContinuousGrab : CFviObject
	{
		/// <summary>キャプチャ画像を保護する</summary>
		/// <param name="num">フレーム数.1番目～n番目まで,(1&lt;=num&lt;=frame_length)</param>
		public abstract void MemoryLock(uint num);
		/// <summary>MemoryLockでロックしたキャプチャ画像をロック解除</summary>
		public abstract void MemoryUnlock();
		/// <summary>
		/// MemoryLockを行ったかどうかを判断する．
		/// </summary>
		/// <returns><c>true</c>：MemoryLock済み
		/// <c>false</c>：MemoryLockされていない</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public abstract bool IsMemoryLocked();
		/// <summary>
		/// 同期キャプチャを行う．
		/// </summary>
		/// <param name="capture_num">キャプチャ枚数</param>
		public abstract void GrabSync(uint capture_num);
		/// <summary>
		/// 非同期キャプチャを開始する．
		/// </summary>
		/// <param name="capture_num">キャプチャ枚数</param>
		public abstract void GrabASync(uint capture_num);
		/// <summary>
		/// 現在キャプチャしている画像の情報（キャプチャ終了した総フレーム数,
		/// キャプチャしている最後のフレームのライン数,キャプチャしている最後のフレーム番号）を返却する処理である．
		/// </summary>
		/// <returns>画像キャプチャ情報をCFviWaitFrame構造体で返却する</returns>
		public abstract CFviWaitFrame NotifyCaptureNo();
		/// <summary>
		/// Returns the same CFviWaitFrame type as NotifyCaptureNo; each concrete grabber decides
		/// how it fills the values.
		/// </summary>
		public abstract CFviWaitFrame QueryCaptureNo();
		/// <summary>
		/// キャプチャ動作を即時終了させる。
		/// </summary>
		public abstract void AbortCapture();
		/// <summary>
		/// キャプチャを停止する。
		/// </summary>
		public abstract void StopCapture();
		/// <summary>
		/// Hands the native object pointer to the CFviObject base, which exposes it as Body for
		/// _fvcl to cast.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviContinuousGrab(IntPtr body):base(body)
		{}
#pragma warning disable 0067,1591
		// Destroy
		private void _destroy_()
		{}
#pragma warning restore 1591
		/// <summary>
		/// ReferenceEquals is used for the null checks so that this overload does not call itself.
		/// Two nulls are equal, a single null is unequal, and otherwise Equals decides.
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator==(CFviContinuousGrab ope1,CFviContinuousGrab ope2)
		{
			if(ReferenceEquals(ope1,null) && ReferenceEquals(ope2,null))return true;
			if(ReferenceEquals(ope1,null) || ReferenceEquals(ope2,null))return false;
			return(ope1.Equals(ope2));
		}

		/// <summary>
		/// Defined as the exact negation of ==, so the two operators cannot disagree.
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator!=(CFviContinuousGrab ope1,CFviContinuousGrab ope2)
		{return !(ope1==ope2);}

		[return:MarshalAs(UnmanagedType.U1)]

		public override bool Equals(object @object)
		{
			// The same instance is always equal, which short-circuits before any base comparison.
			if (ReferenceEquals(@object,this)){return(true);}
			if (ReferenceEquals(@object,null)){return(false);}
			// The argument must be an instance of this object's runtime type; for example,
			// comparing a CFviContinuousGrabFVC08 with a CFviSioFVC08 returns false here.
			if (!(GetType().IsInstanceOfType(@object))){return(false);}

			// Any exception thrown by the base comparison is swallowed and reported as not equal,
			// so Equals never throws.
			try{
				return(base.Equals(@object));
			}catch(Exception){}
			return(false);
		}

		/// <summary>
		/// Constant hash; it stays consistent with Equals whatever the base compares.
		/// </summary>
		public override int GetHashCode()
		{return(0);}

		#region Custom Code

		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{ }

		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{ }
		#endregion
#pragma warning disable 1591
#pragma warning restore 1591
		#region Property
		#endregion // [Property Region]

		#region Method
		#endregion // [Method Region]
		/// <summary>シミュレーターであるかどうか。常にfalseを返す。</summary>
		[CFviDescription("P:FVIL.Video.CFviContinuousGrab.IsSimulator")]
		[System.Xml.Serialization.XmlIgnore]
		public virtual bool IsSimulator
		{
			// Always false here; the property is virtual, so a derived class can report otherwise.
			[return:MarshalAs(UnmanagedType.U1)]
			get{return(false);}
		}

		// FVL用キャスタ
#pragma warning disable 1591
		private unsafe FVCL.Video.CFvVideo* _fvcl()
		{return((FVCL.Video.CFvVideo*)Body.ToPointer());}
#pragma warning restore 1591

		// Disposable Pattern Standard Dispose
		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// On an explicit Dispose, _destroy_ runs first and the finally block still releases
			// the base if it throws. On the finalizer path (false), only the base release runs.
			if (disposing==true)
				try{_destroy_();}finally{base.Dispose(true);}
			else
				base.Dispose(false);
		}
	}
}
// FVC08 and FVC08xx
namespace FVIL.Video
{
	using FVIL.Data;

    /// <summary>
    /// ビデオキャプチャを制御するクラス
    /// </summary>
	public partial class CFviContinuousGrabFVC08 : CFviContinuousGrab
	{
#pragma warning disable 1591
		/// <summary>
		/// Stays null until the Images setter assigns a list; the constructor does not create one.
		/// </summary>
		private System.Collections.Generic.List<CFviImage> _images;
		/// <summary>
		/// Nonzero marks captured memory as locked; IsMemoryLocked tests only this value against 0.
		/// </summary>
		protected uint m_handle;

		/// <summary>
		/// The s_ flag records whether the body finished. If anything before s_ = true throws, the
		/// finally block disposes the base so the native body is not left behind, and the exception
		/// still propagates.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviContinuousGrabFVC08(IntPtr body):base(body)
		{bool s_=false;try{
			// Starts at 0, so a new grabber reports itself as not memory-locked.
			m_handle=0;
			s_ = true;
		}finally{if(!s_){base.Dispose(true);}}}
#pragma warning restore 1591
#pragma warning disable 0067,1591
		// Destroy
		private void _destroy_()
		{}
#pragma warning restore 1591
		/// <summary>
		/// Same null rules as the CFviContinuousGrab operator, typed so that comparisons between
		/// two FVC08 grabbers bind here.
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator==(CFviContinuousGrabFVC08 ope1,CFviContinuousGrabFVC08 ope2)
		{
			if(ReferenceEquals(ope1,null) && ReferenceEquals(ope2,null))return true;
			if(ReferenceEquals(ope1,null) || ReferenceEquals(ope2,null))return false;
			return(ope1.Equals(ope2));
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator!=(CFviContinuousGrabFVC08 ope1,CFviContinuousGrabFVC08 ope2)
		{return !(ope1==ope2);}

		/// <summary>
		/// Same reference, null, runtime-type and swallowed-exception rules as the base class
		/// Equals.
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]

		public override bool Equals(object @object)
		{
			if (ReferenceEquals(@object,this)){return(true);}
			if (ReferenceEquals(@object,null)){return(false);}
			if (!(GetType().IsInstanceOfType(@object))){return(false);}

			try{
				return(base.Equals(@object));
			}catch(Exception){}
			return(false);
		}

		public override int GetHashCode()
		{return(0);}

		#region Custom Code

		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{ }

		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{ }
		#endregion
#pragma warning disable 1591
		/// <summary>
		/// The getter returns the stored list itself, so callers share it and any change they make
		/// is visible to every other holder; the setter replaces the reference.
		/// </summary>
		public virtual System.Collections.Generic.List<CFviImage> Images {get{return(_images);}set{_images=value;}}
#pragma warning restore 1591
		#region Property
		#endregion // [Property Region]

		#region Method
		/// <summary>
		/// 画像ハンドルが設定されていたら、trueを返却する
		/// </summary>
		/// <returns>true：画像ハンドルがロック状態である</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool IsMemoryLocked()
		{return(0!=m_handle);}
		/// <summary>画像取得要求の終了を待つ
		/// そのときのタイムアウトは無限大
		/// </summary>
		public override void GrabWait()
		{GrabWait(-1);}
		/// <summary>
		/// 画像捕獲時のエラー状態の取得
		/// </summary>
		public override int GrabStatus{get{try{return(base.GrabStatus);}catch(CFviException ex){throw new CFviException(ex.ErrorCode,"FVIL::Video::CFviContinuousGrabFVC08::GrabStatus::get");}}}

		#endregion // [Method Region]

		// FVL用キャスタ
#pragma warning disable 1591
		private unsafe FVCL.Video.CFvVideoFVC08* _fvcl()
		{return((FVCL.Video.CFvVideoFVC08*)Body.ToPointer());}
#pragma warning restore 1591

		// Disposable Pattern Standard Dispose
		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// Same ordering as the base Dispose: _destroy_ runs, then the base release in finally;
			// the finalizer path releases the base only.
			if (disposing==true)
				try{_destroy_();}finally{base.Dispose(true);}
			else
				base.Dispose(false);
		}
	}
	/// <summary>
	/// FVC08用SIO通信
	/// </summary>
	public partial class CFviSioFVC08 : CFviObject
	{
#pragma warning disable 1591
		/// <summary>
		/// Passes the native pointer to CFviObject; _fvcl later reads it as the FVC08 video type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviSioFVC08(IntPtr body):base(body)
		{}
#pragma warning restore 1591
#pragma warning disable 0067,1591
		// Destroy
		private void _destroy_()
		{}
#pragma warning restore 1591
		/// <summary>
		/// Null-aware equality typed for the serial wrapper; it defers to Equals when both sides
		/// are non-null.
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator==(CFviSioFVC08 ope1,CFviSioFVC08 ope2)
		{
			if(ReferenceEquals(ope1,null) && ReferenceEquals(ope2,null))return true;
			if(ReferenceEquals(ope1,null) || ReferenceEquals(ope2,null))return false;
			return(ope1.Equals(ope2));
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator!=(CFviSioFVC08 ope1,CFviSioFVC08 ope2)
		{return !(ope1==ope2);}

		/// <summary>
		/// The argument must share this object's runtime type, and exceptions from the base
		/// comparison count as not equal.
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]

		public override bool Equals(object @object)
		{
			if (ReferenceEquals(@object,this)){return(true);}
			if (ReferenceEquals(@object,null)){return(false);}
			if (!(GetType().IsInstanceOfType(@object))){return(false);}

			try{
				return(base.Equals(@object));
			}catch(Exception){}
			return(false);
		}

		public override int GetHashCode()
		{return(0);}

		#region Custom Code

		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{ }

		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{ }
		#endregion
#pragma warning disable 1591
#pragma warning restore 1591
		#region Property
		#endregion // [Property Region]
		/// <summary>シミュレーターであるかどうか。常にfalseを返す。</summary>
		[System.Xml.Serialization.XmlIgnore]
		[CFviDescription("P:FVIL.Video.CFviSioFVC08.IsSimulator")]
		public virtual bool IsSimulator
		{
			// Fixed false; derived classes may override it.
			[return:MarshalAs(UnmanagedType.U1)]
			get{return(false);}
		}

		// FVL用キャスタ
#pragma warning disable 1591
		private unsafe FVCL.Video.CFvVideoFVC08* _fvcl()
		{return((FVCL.Video.CFvVideoFVC08*)Body.ToPointer());}
#pragma warning restore 1591

		// Disposable Pattern Standard Dispose
		/// <summary>警告: このメソッドは直接使用しないでください。</summary>
		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// Explicit dispose runs _destroy_ and then the base release in finally; the finalizer
			// path releases the base only.
			if (disposing==true)
				try{_destroy_();}finally{base.Dispose(true);}
			else
				base.Dispose(false);
		}
	}

    /// <summary>
    /// ２値化のパラメータを扱う構造体である
    /// </summary>
	public partial struct CFviVideoBinarize
	{
		/// <summary>
		/// Mode and threshold are stored unchecked; nothing here enforces the 0–255 range stated on
		/// Threshold.
		/// </summary>
		private uint m_mode;
		private uint m_threshold;
		/// <summary>
		/// Assigns both fields directly, so a threshold of 300 is kept as 300.
		/// </summary>
		public CFviVideoBinarize(uint mode,uint threshold)
		{
			m_mode	= mode;
			m_threshold		= threshold;
		}
		/// <summary>
		/// Negation of op_Equality over the boxed values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			return !op_Equality(ope1, ope2);
		}
		/// <summary>
		/// Returns 0 for every value, so equal values always hash alike.
		/// </summary>
		public override int GetHashCode()
		{return(0);}
		/// <summary>２値化のモード</summary>
		[CFviDescription("P:FVIL.Video.CFviVideoBinarize.Mode")]
		public uint Mode{get{return(this.m_mode);}set{this.m_mode=value;}}
		/// <summary>閾値指定（0～255）</summary>
		[CFviDescription("P:FVIL.Video.CFviVideoBinarize.Threshold")]
		public uint Threshold{get{return(this.m_threshold);}set{this.m_threshold=value;}}
	}
}
