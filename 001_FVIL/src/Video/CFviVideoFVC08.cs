/*
 * Wraps an FVC08 video board on top of the generic CFviVideo base, reusing the native object held
 * in Body. Almost every override forwards to the matching base member. When a CFviException comes
 * back, it throws a new CFviException with the same error code and a location string naming this
 * class and member; other exception types pass through unchanged. Overloads that lack a trailing
 * argument call the fuller overload with -1. The constructor builds a continuous-grab helper and a
 * serial helper on the same Body and exposes them through ContinuousGrab and Sio.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace FVIL.Video
{

	/// <summary>
	/// FVC08ビデオボードのコントロール基底クラス
	/// </summary>
	public partial class CFviVideoFVC08 : CFviVideo
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="body">コントロールに使用するFVCLクラスポインタ</param>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviVideoFVC08( IntPtr body ) : base( body )
		{
			// If creating either helper throws, success stays false and base.Dispose(true) runs in
			// the finally block before the exception leaves the constructor.
			bool success = false;
			try {
				// CreateContinuousGrab is virtual and is called from the constructor, so an
				// override in a further derived class runs before that class's own constructor
				// body has set its fields.
				m_continuous_grab = CreateContinuousGrab();
				
				// The serial helper is built on the same Body pointer as this board, so both
				// wrappers refer to one native instance.
				CFviSioFVC08 sio = new CFviSioFVC08(Body);
				m_sio = sio;
				
				// DenyDisposeBody is set to true here, as CreateContinuousGrab does for the grab
				// helper, before the constructor is marked successful.
				sio.DenyDisposeBody = true;
				success = true;
			}finally{
				if ( ! success ) {
					base.Dispose( true );
				}
			}
		}
		
		unsafe private FVCL.Video.CFvVideoFVC08* _fvcl()
		{
			// Reinterprets Body as a pointer to the native FVC08 video object; the cast holds only
			// while Body points at such an object.
			return (FVCL.Video.CFvVideoFVC08*)Body.ToPointer();
		}

		#region 等価性の定義

		/// <summary>
		/// 等価演算子
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviVideoFVC08 ope1, CFviVideoFVC08 ope2 )
		{
			// A null left operand is checked first because calling Equals on it would throw; two
			// nulls are equal, and null against an instance is not.
			if ( object.ReferenceEquals( ope1, null ) ) {
				return object.ReferenceEquals( ope2, null );
			}
			
			return ope1.Equals( ope2 );
		}

		/// <summary>
		/// 非等価演算子
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviVideoFVC08 ope1, CFviVideoFVC08 ope2 )
		{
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

			// The check uses this object's runtime type, so a more derived instance passes when
			// compared from this type but not the other way round.
			if ( ! GetType().IsInstanceOfType( @object ) ) {
				return false;	// 型が違えば等価でない
			}
			// Any exception raised by the base comparison becomes false rather than leaving
			// Equals.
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
			// A constant hash keeps GetHashCode consistent with any equality outcome, but every
			// board lands in the same hash bucket.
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
			base.SaveToBody();
		}

		/// <summary>
		/// プロパティの値をBodyから読み込む
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		#endregion

		#region メソッド／関数

		/// <summary>
		/// ビデオボードをオープンする
		/// </summary>
		/// <param name="id">デバイスID</param>
		/// <param name="ch">チャンネル</param>
		public override void Open( int id, int ch )
		{
			try {
				base.Open(id, ch);
			} catch (CFviException esc) {
				// Only the error code is carried into the new exception; the location becomes this
				// class's Open, and the caught exception is not attached as its inner exception.
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Open");
			}
		}

		/// <summary>
		/// ビデオボードをオープンする
		/// </summary>
		/// <param name="id">デバイスID</param>
		public override void Open( int id )
		{
			try {
				// Only the device id varies; the channel is always passed as 0, so Open(3) calls
				// base.Open(3, 0).
				base.Open(id, 0/* ビデオボードのチャンネルは”0”固定 */);
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Open");
			}
		}
		
		/// <summary>
		/// ビデオボードをオープンする
		/// </summary>
		public override void Open()
		{
			try {
				// Both arguments are fixed, id -1 and channel 0, so Open() behaves like calling
				// Open(-1, 0) on this class.
				base.Open(-1, 0);
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Open");
			}
		}

		/// <summary>
		/// ビデオボードをクローズする
		/// </summary>
		public override void Close()
		{
			try {
				base.Close();
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Close");
			}
		}

		/// <summary>
		/// 設定ファイルを読み込む
		/// </summary>
		/// <param name="paramfile">設定ファイル名</param>
		public override void LoadIniFile( string paramfile )
		{
			// Forwards with -1 as the second argument and has no try/catch, so errors surface
			// exactly as the two-argument overload throws them.
			LoadIniFile(paramfile, -1);
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// デバイスタイプを取得する
		/// </summary>
		public override DeviceType DeviceType
		{ get {
			DeviceType ret;
			try {
				// Getter pattern repeated below: the base value is read into ret inside try, a
				// CFviException is rethrown with a "::get" location, and ret is returned only
				// after the try completes.
				ret = base.DeviceType;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::DeviceType::get");
			}
			return ret; }
		}

		/// <summary>
		/// デバイスＩＤを取得する
		/// </summary>
		public override int DeviceID
		{ get {
			int ret;
			try {
				ret = base.DeviceID;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::DeviceID::get");
			}
			return ret; }
		}

		/// <summary>
		/// オープン中が
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsOpen()
		{
			try {
				// IsOpen is a method here rather than a property, and it follows the same rethrow
				// pattern as the properties.
				return base.IsOpen();
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::IsOpen");
			}
		}

		#endregion

		#region プロパティ／デバイスドライバ設定対応

		/// <summary>
		/// ビデオボードから画像を同期取り込みする
		/// </summary>
		/// <param name="image0">チャンネル１の画像データ</param>
		/// <param name="image1">チャンネル２の画像データ</param>
		public override void GrabImageSync( FVIL.Data.CFviImage image0, FVIL.Data.CFviImage image1 )
		{
			try {
				// Both images go to the base in the same order; a failure is reported under
				// GrabImageSync whichever overload the base used internally.
				base.GrabImageSync( image0, image1 );
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::GrabImageSync");
			}
		}
		
		/// <summary>
		/// ビデオボードから画像を同期取り込みする
		/// </summary>
		/// <param name="image">チャンネル１の画像データ</param>
		public override void GrabImageSync( FVIL.Data.CFviImage image )
		{
			try {
				// The single-image form forwards just one image, and its failure location is the
				// same string as the two-image form.
				base.GrabImageSync( image );
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::GrabImageSync");
			}
		}
		
		/// <summary>
		/// ビデオボードから画像を非同期取り込みする
		/// </summary>
		/// <param name="image0">チャンネル１の画像データ</param>
		/// <param name="image1">チャンネル２の画像データ</param>
		public override void GrabImageASync( FVIL.Data.CFviImage image0, FVIL.Data.CFviImage image1 )
		{
			try {
				// The asynchronous forms mirror the synchronous ones and differ only in the base
				// method called and the location string.
				base.GrabImageASync( image0, image1 );
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::GrabImageASync");
			}
		}
		
		/// <summary>
		/// ビデオボードから画像を非同期取り込みする
		/// </summary>
		/// <param name="image">チャンネル１の画像データ</param>
		public override void GrabImageASync( FVIL.Data.CFviImage image )
		{
			try {
				base.GrabImageASync( image );
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::GrabImageASync");
			}
		}
		
		/// <summary>
		/// ビデオボードと画像の取込ステータスを取得する
		/// </summary>
		public override int GrabStatus
		{ get {
			int ret;
			try {
				// The status is passed through as the base returns it; this class adds no
				// interpretation of its value.
				ret = base.GrabStatus;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::GrabStatus::get");
			}
			return ret; }
		}
		
		/// <summary>
		/// カメラからビデオボードに画像の取込みが完了を待つ
		/// </summary>
		public override void GrabWait()
		{
			// Forwards with -1 and adds no try/catch, so errors come out as the one-argument
			// overload throws them.
			GrabWait(-1);
		}

		/// <summary>
		/// カメラの入力チャンネルを設定を取得する
		/// </summary>
		public override uint InputChannel
		{ get {
			uint ret;
			try {
				ret = base.InputChannel;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::InputChannel::get");
			}
			return ret; }
			set {
			try {
				// Setter pattern used by every writable property below: the value goes straight to
				// the base, and a CFviException is rethrown with a "::set" location so callers can
				// tell a failed write from a failed read.
				base.InputChannel = value;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::InputChannel::set");
			}
			}
		}
	 
		/// <summary>
		/// シミュレータグラブの有効/無効設定を取得する
		/// </summary>
		public override uint SimGrab
		{ get {
			uint ret;
			try {
				ret = base.SimGrab;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::SimGrab::get");
			}
			return ret; }
			set {
			try {
				base.SimGrab = value;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::SimGrab::set");
			}
			}
		}
	 
		/// <summary>
		/// トリガーのモードを取得する
		/// </summary>
		public override uint Trigger
		{ get {
			uint ret;
			try {
				ret = base.Trigger;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Trigger::get");
			}
			return ret; }
			set {
			try {
				base.Trigger = value;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Trigger::set");
			}
			}
		}

		/// <summary>
		/// シャッタ速度を取得する
		/// </summary>
		public override uint ExposureTime
		{ get {
			uint ret;
			try {
				ret = base.ExposureTime;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::ExposureTime::get");
			}
			return ret; }
			set {
			try {
				base.ExposureTime = value;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::ExposureTime::set");
			}
			}
		}

		/// <summary>
		/// VIDEO_OFFSETを取得する
		/// </summary>
		public override int VideoOffset
		{ get {
			int ret;
			try {
				ret = base.VideoOffset;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::VideoOffset::get");
			}
			return ret; }
			set {
			try {
				base.VideoOffset = value;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::VideoOffset::set");
			}
			}
		}

		/// <summary>
		/// ２値化情報を取得する
		/// </summary>
		public override CFviVideoBinarize Binarize
		{ get {
			CFviVideoBinarize ret;
			try {
				ret = base.Binarize;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Binarize::get");
			}
			return ret; }
			set {
			try {
				base.Binarize = value;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::Binarize::set");
			}
			}
		}
		
		/// <summary>
		/// 取込み画像サイズを取得する
		/// </summary>
		public override Size ImageSize
		{ get {
			Size ret;
			try {
				// ImageSize, ImageHorz and ImageVert are read-only here; a size change goes
				// through ChangeImageSize.
				ret = base.ImageSize;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::ImageSize::get");
			}
			return ret; }
		}

		/// <summary>
		/// 取込み画像の水平ピクセル数を取得する
		/// </summary>
		public override uint ImageHorz
		{ get {
			uint ret;
			try {
				ret = base.ImageHorz;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::ImageHorz::get");
			}
			return ret; }
		}

		/// <summary>
		/// 取込み画像の垂直ピクセル数を取得する
		/// </summary>
		public override uint ImageVert
		{ get {
			uint ret;
			try {
				ret = base.ImageVert;
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::ImageVert::get");
			}
			return ret; }
		}

		/// <summary>
		/// 取込み画像サイズを変更する
		/// </summary>
		/// <param name="image">変更後の画像サイズ</param>
		public override void ChangeImageSize( FVIL.Data.CFviImage image )
		{
			try {
				// The image is handed to the base unchanged; any CFviException is reported under
				// ChangeImageSize.
				base.ChangeImageSize( image );
			} catch (CFviException esc) {
				throw new CFviException(esc.ErrorCode, "FVIL::Video::CFviVideoFVC08::ChangeImageSize");
			}
		}

		#endregion

		#region コンティニュアス取込み専用クラス

		/// <summary>
		/// コンティニュアス取込み専用クラス
		/// </summary>
		protected CFviContinuousGrabFVC08 m_continuous_grab;
		
		/// <summary>
		/// コンティニュアス取込み専用クラスを取得する
		/// </summary>
		public virtual CFviContinuousGrabFVC08 ContinuousGrab
		{ get { return m_continuous_grab; }
		}

		/// <summary>
		/// 新しいコンティニュアス取込み専用クラスを作成する
		/// </summary>
		public virtual CFviContinuousGrabFVC08 CreateContinuousGrab()
		{
			// Each call builds a new helper on this board's Body. The constructor keeps the first
			// one in m_continuous_grab, and ContinuousGrab returns that stored helper, not one
			// from a later call.
			CFviContinuousGrabFVC08 ret = new CFviContinuousGrabFVC08(Body);
			ret.DenyDisposeBody = true;
			return ret;
		}

		#endregion
		
		#region ビデオボード操作メソッド

		/// <summary>
		/// 強制トリガ発行
		/// </summary>
		public virtual void ForcedTrigger()
		{
			// ForcedTrigger, StopPG, ResetPG and ClearTriggerMask each forward to their
			// one-argument overload with -1 and add no exception wrapping of their own.
			ForcedTrigger(-1);
		}

		/// <summary>
		/// PGディレイ終了
		/// </summary>
		public virtual void StopPG()
		{
			StopPG(-1);
		}

		/// <summary>
		/// PGリブートリセット発行
		/// </summary>
		public virtual void ResetPG()
		{
			ResetPG(-1);
		}

		/// <summary>
		/// トリガマスクの設定クリア
		/// </summary>
		public virtual void ClearTriggerMask()
		{
			ClearTriggerMask(-1);
		}

		#endregion

		#region シリアル設定専用クラス

		/// <summary>
		/// シリアル設定専用クラス
		/// </summary>
		protected CFviSioFVC08 m_sio;
		
		/// <summary>
		/// シリアル設定専用クラスを取得する
		/// </summary>
		public virtual CFviSioFVC08 Sio
		{ get { return m_sio; }
		}

		#endregion

		#region IDisposable Support

		/// <summary>
		/// オブジェクトを破棄
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			// With disposing true, _fin runs and base.Dispose(true) follows in finally even if
			// _fin throws; with false, only base.Dispose(false) runs.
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
