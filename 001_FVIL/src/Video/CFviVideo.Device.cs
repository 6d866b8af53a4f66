/*
 * Device members of CFviVideo forward to the board driver through the record held in Body. Most of
 * them call _access, which asks FVCL.Video.Driver.Access about Body, writes the returned code into
 * the record header's ErrorCode and throws a CFviException carrying the member's name when that
 * code is non-zero. A getter's value is returned only after that check passes. Open instead calls
 * Driver.Open with the board kind worked out by _kind. Close, IsOpen and DeviceType read the
 * record without a driver call, or before one, and ImageSize combines two driver-backed getters.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using FVIL.Data;

namespace FVIL.Video
{
	/// <summary>
	/// The device members of every board: each goes to the board driver through the record.
	/// </summary>
	public abstract partial class CFviVideo
	{
		/// <summary>GrabStatus of a board that is not grabbing.</summary>
		public const int STATUS_READY = 0;

		/// <summary>Throws the driver's error for a device call on this record.</summary>
		internal unsafe void _access( string where )
		{
			// The driver is asked about the whole record in Body. A code of zero means success,
			// and any other value becomes the exception two lines down.
			int err = FVCL.Video.Driver.Access( Body );
			// Written before the check, so the header's ErrorCode holds this call's code even when
			// the next line throws, and goes back to zero after a successful call.
			_fvcl()->Header.ErrorCode = err;
			// The where text names the calling member, so the exception points at, for example,
			// Close rather than at this helper.
			if ( err != 0 ) throw new CFviException( err, where );
		}

		/// <summary>デバイスをオープンする</summary>
		/// <param name="id">デバイスID (-1: 自動)</param>
		/// <param name="option">オプション (チャンネル)</param>
		public virtual unsafe void Open( int id, int option )
		{
			// The board kind comes from the record's type via _kind and is passed as an int, along
			// with id (-1 for automatic) and option. Body itself is not handed to the driver here.
			int err = FVCL.Video.Driver.Open( (int)_kind(), id, option );
			_fvcl()->Header.ErrorCode = err;
			// On zero nothing is returned, so a successful open shows only as the absence of an
			// exception. The header still keeps the code either way.
			if ( err != 0 ) throw new CFviException( err, "FVIL::Video::CFviVideo::Open" );
		}

		/// <summary>
		/// The channel option defaults to 0, so Open(3) behaves as Open(3, 0).
		/// </summary>
		public virtual void Open( int id ) { Open( id, 0 ); }

		/// <summary>Same as Open(-1, 0).</summary>
		public virtual void Open() { Open( -1, 0 ); }

		/// <summary>デバイスをクローズする</summary>
		public virtual unsafe void Close()
		{
			// Nothing to close when no device is open.
			if ( _fvcl()->Device == IntPtr.Zero ) return;
			// With a device pointer present, closing goes through _access, so a non-zero driver
			// code throws. Nothing in this method clears the pointer itself.
			_access( "FVIL::Video::CFviVideo::Close" );
		}

		/// <summary>デバイスがオープンされているか</summary>
		public virtual unsafe bool IsOpen()
		{
			// Reads only the Device pointer, with no driver call and no ErrorCode write, so it
			// never throws for a driver error.
			return _fvcl()->Device != IntPtr.Zero;
		}

		/// <summary>iniファイルをロードする</summary>
		public virtual void LoadIniFile( string paramfile ) { _access( "FVIL::Video::CFviVideo::LoadIniFile" ); }

		/// <summary>Kind of the board this record was made for.</summary>
		private DeviceType _kind()
		{
			// The checks run in this order and the first matching record type decides. A
			// CFvVideoFHC3312 record, for instance, passes six failed checks before FHC3312 is
			// returned.
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoFVC05>( Body ) ) return DeviceType.FVC05;
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoFVC06>( Body ) ) return DeviceType.FVC06;
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoFVC07>( Body ) ) return DeviceType.FVC07;
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoFVC08>( Body ) ) return DeviceType.FVC08;
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoGP440>( Body ) ) return DeviceType.GP440;
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoRICE001>( Body ) ) return DeviceType.RICE001;
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoFHC3312>( Body ) ) return DeviceType.FHC3312;
			if ( FVCL.Record.Is<FVCL.Video.CFvVideoFHC3313>( Body ) ) return DeviceType.FHC3313;
			// A record that matches none of the eight checks is reported as DS, so an unlisted
			// record type is not an error here.
			return DeviceType.DS;
		}

		/// <summary>デバイスの種類</summary>
		[XmlIgnore]
		public virtual DeviceType DeviceType { get { return _kind(); } }

		/// <summary>デバイスID</summary>
		[XmlIgnore]
		public virtual int DeviceID { get { _access( "FVIL::Video::CFviVideo::DeviceID::get" ); return -1; } }

		/// <summary>同期キャプチャ</summary>
		public virtual void GrabImageSync( CFviImage image ) { _access( "FVIL::Video::CFviVideo::GrabImageSync" ); }
		/// <summary>同期キャプチャ (2画像)</summary>
		public virtual void GrabImageSync( CFviImage image0, CFviImage image1 ) { _access( "FVIL::Video::CFviVideo::GrabImageSync" ); }
		/// <summary>非同期キャプチャ</summary>
		public virtual void GrabImageASync( CFviImage image ) { _access( "FVIL::Video::CFviVideo::GrabImageASync" ); }
		/// <summary>非同期キャプチャ (2画像)</summary>
		public virtual void GrabImageASync( CFviImage image0, CFviImage image1 ) { _access( "FVIL::Video::CFviVideo::GrabImageASync" ); }
		/// <summary>キャプチャ状態</summary>
		[XmlIgnore]
		public virtual int GrabStatus { get { _access( "FVIL::Video::CFviVideo::GrabStatus::get" ); return 0; } }
		/// <summary>キャプチャ終了を待つ</summary>
		public virtual void GrabWait() { _access( "FVIL::Video::CFviVideo::GrabWait" ); }

		/// <summary>入力チャンネル</summary>
		[XmlIgnore]
		public virtual uint InputChannel
		{
			// As with every driver-backed getter here, the 0 after _access is returned only when
			// the driver code is zero. Otherwise the exception leaves first.
			get { _access( "FVIL::Video::CFviVideo::InputChannel::get" ); return 0; }
			set { _access( "FVIL::Video::CFviVideo::InputChannel::set" ); }
		}
		/// <summary>シミュレーショングラブ</summary>
		[XmlIgnore]
		public virtual uint SimGrab
		{
			get { _access( "FVIL::Video::CFviVideo::SimGrab::get" ); return 0; }
			set { _access( "FVIL::Video::CFviVideo::SimGrab::set" ); }
		}
		/// <summary>トリガモード</summary>
		[XmlIgnore]
		public virtual uint Trigger
		{
			get { _access( "FVIL::Video::CFviVideo::Trigger::get" ); return 0; }
			set { _access( "FVIL::Video::CFviVideo::Trigger::set" ); }
		}
		/// <summary>露光時間</summary>
		[XmlIgnore]
		public virtual uint ExposureTime
		{
			get { _access( "FVIL::Video::CFviVideo::ExposureTime::get" ); return 0; }
			set { _access( "FVIL::Video::CFviVideo::ExposureTime::set" ); }
		}
		/// <summary>ビデオオフセット</summary>
		[XmlIgnore]
		public virtual int VideoOffset
		{
			get { _access( "FVIL::Video::CFviVideo::VideoOffset::get" ); return 0; }
			set { _access( "FVIL::Video::CFviVideo::VideoOffset::set" ); }
		}
		/// <summary>２値化情報</summary>
		[XmlIgnore]
		public virtual CFviVideoBinarize Binarize
		{
			// A new CFviVideoBinarize is built on each successful get, so two reads never return
			// the same instance.
			get { _access( "FVIL::Video::CFviVideo::Binarize::get" ); return new CFviVideoBinarize(); }
			set { _access( "FVIL::Video::CFviVideo::Binarize::set" ); }
		}
		/// <summary>画像サイズ</summary>
		[XmlIgnore]
		public virtual System.Drawing.Size ImageSize
		{
			// Makes two driver accesses, ImageHorz and then ImageVert, and if the first throws the
			// second is never made. The base getters give 0 and 0, so unless a derived class
			// overrides them the result is Size(0, 0).
			get { return new System.Drawing.Size( (int)ImageHorz, (int)ImageVert ); }
		}
		/// <summary>画像の幅</summary>
		[XmlIgnore]
		public virtual uint ImageHorz { get { _access( "FVIL::Video::CFviVideo::ImageHorz::get" ); return 0; } }
		/// <summary>画像の高さ</summary>
		[XmlIgnore]
		public virtual uint ImageVert { get { _access( "FVIL::Video::CFviVideo::ImageVert::get" ); return 0; } }
		/// <summary>画像を取込みサイズに合わせる</summary>
		public virtual void ChangeImageSize( CFviImage image ) { _access( "FVIL::Video::CFviVideo::ChangeImageSize" ); }
	}
}
