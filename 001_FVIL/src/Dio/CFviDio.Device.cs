/*
 * Routes each device member of a DIO board object to the DIO driver and turns a non-zero driver
 * result into a CFviException. Open picks a board kind from the record's type and sets IsOpen only
 * after the driver accepts it. Close does nothing unless IsOpen is set. Every other member goes
 * through _access, which also leaves the result in the record header's ErrorCode so a caller can
 * read it after catching.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace FVIL.Dio
{
	/// <summary>
	/// The device members of every DIO board: each goes to the board driver through the record.
	/// </summary>
	public abstract partial class CFviDio
	{
		/// <summary>Throws the driver's error for a device call on this record.</summary>
		internal unsafe void _access( string where )
		{
			// Only the record is handed to the driver. Zero means success and any other value is
			// the error code that is thrown.
			int err = FVCL.Dio.Driver.Access( Body );
			// The code is stored before the check, so the record holds the outcome of the latest
			// call whether it returned or threw.
			_fvcl()->Header.ErrorCode = err;
			if ( err != 0 ) throw new CFviException( err, where );
		}

		/// <summary>ボードをオープンする</summary>
		/// <param name="id">デバイスID (-1: 自動)</param>
		public virtual unsafe void Open( int id )
		{
			// A record of type CFvDioII320 selects kind 2. Any other record, such as the
			// CFvDioFIO01 one, selects kind 1.
			int kind = FVCL.Record.Is<FVCL.Dio.CFvDioII320>( Body ) ? 2 : 1;
			int err = FVCL.Dio.Driver.Open( kind, id );
			_fvcl()->Header.ErrorCode = err;
			if ( err != 0 ) throw new CFviException( err, "FVIL::Dio::CFviDio::Open" );
			// Reached only when the driver returned zero, so a failed Open leaves IsOpen as it
			// was.
			IsOpen = true;
		}

		/// <summary>ボードをクローズする</summary>
		public virtual void Close()
		{
			// Nothing to close when no board is open.
			if ( ! IsOpen ) return;
			_access( "FVIL::Dio::CFviDio::Close" );
			// If _access throws, this line is skipped and the object still counts as open.
			IsOpen = false;
		}

		/// <summary>デバイスID</summary>
		[XmlIgnore]
		public virtual int DeviceID { get { _access( "FVIL::Dio::CFviDio::DeviceID::get" ); return -1; } }

		/// <summary>ドライババージョン</summary>
		[XmlIgnore]
		public virtual CFviDriverVersion DriverVersion { get { _access( "FVIL::Dio::CFviDio::DriverVersion::get" ); return new CFviDriverVersion(); } }

		/// <summary>デジタル信号出力</summary>
		[XmlIgnore]
		public virtual uint DO
		{
			// The getter yields 0 once the driver reports success, and the setter's value goes no
			// further than this body.
			get { _access( "FVIL::Dio::CFviDio::DO::get" ); return 0; }
			set { _access( "FVIL::Dio::CFviDio::DO::set" ); }
		}

		/// <summary>入力を読む</summary>
		public virtual BitArray Read() { _access( "FVIL::Dio::CFviDio::Read" ); return null; }
		/// <summary>入力の1ビットを読む</summary>
		public virtual bool ReadBit( uint bit ) { _access( "FVIL::Dio::CFviDio::ReadBit" ); return false; }
		/// <summary>出力を書く</summary>
		public virtual void Write( BitArray value ) { _access( "FVIL::Dio::CFviDio::Write" ); }
		/// <summary>出力の1ビットを書く</summary>
		public virtual void WriteBit( uint bit, bool data ) { _access( "FVIL::Dio::CFviDio::WriteBit" ); }
		/// <summary>書いた出力を読む</summary>
		public virtual BitArray GetWrite() { _access( "FVIL::Dio::CFviDio::GetWrite" ); return null; }
		/// <summary>書いた出力の1ビットを読む</summary>
		public virtual bool GetWriteBit( uint bit ) { _access( "FVIL::Dio::CFviDio::GetWriteBit" ); return false; }
		/// <summary>割込みを待って入力を読む</summary>
		public virtual BitArray ReadInterrupt() { _access( "FVIL::Dio::CFviDio::ReadInterrupt" ); return null; }
		/// <summary>割込みを待って入力を返す</summary>
		public virtual uint WaitForInterrupt() { _access( "FVIL::Dio::CFviDio::WaitForInterrupt" ); return 0; }
		/// <summary>割込み待ちを中断する</summary>
		public virtual void Abort() { _access( "FVIL::Dio::CFviDio::Abort" ); }

		/// <summary>割込みエッジ</summary>
		[XmlIgnore]
		public virtual InterruptEdge InterruptEdge
		{
			get { _access( "FVIL::Dio::CFviDio::InterruptEdge::get" ); return InterruptEdge.Fall; }
			set { _access( "FVIL::Dio::CFviDio::InterruptEdge::set" ); }
		}

		/// <summary>割込み待ちのタイムアウト (ms, 0以下: 無限)</summary>
		[XmlIgnore]
		public virtual int Timeout
		{
			get { _access( "FVIL::Dio::CFviDio::Timeout::get" ); return 0; }
			set { _access( "FVIL::Dio::CFviDio::Timeout::set" ); }
		}
	}
}
