/*
 * Gives the II320 and FIO01 DIO classes a parameterless constructor that creates a record of the
 * matching FVCL type and passes it to the record-taking constructor. It also gives II320 its
 * interrupt, noise-filter and event-wait members, each of which checks the driver through _access
 * and throws on a non-zero result.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace FVIL.Dio
{
	/// <summary>II320 board members that go to the driver.</summary>
	public partial class CFviDioII320
	{
		/// <summary>
		/// The CFvDioII320 record chosen here is what Open later tests to pick driver kind 2.
		/// </summary>
		public CFviDioII320() : this( FVCL.Record.New<FVCL.Dio.CFvDioII320>() ) {}

		/// <summary>割込み要因の設定</summary>
		[XmlIgnore]
		public virtual CFviInterruptCtrl InterruptCtrlInt
		{
			get { _access( "FVIL::Dio::CFviDioII320::InterruptCtrlInt::get" ); return new CFviInterruptCtrl(); }
			set { _access( "FVIL::Dio::CFviDioII320::InterruptCtrlInt::set" ); }
		}
		/// <summary>入力の割込み設定</summary>
		[XmlIgnore]
		public virtual CFviInterruptCtrl InterruptCtrlDi
		{
			get { _access( "FVIL::Dio::CFviDioII320::InterruptCtrlDi::get" ); return new CFviInterruptCtrl(); }
			set { _access( "FVIL::Dio::CFviDioII320::InterruptCtrlDi::set" ); }
		}
		/// <summary>割込みのノイズフィルタ</summary>
		[XmlIgnore]
		public virtual CFviNoiseFilterCtrl NoiseFilterInt
		{
			get { _access( "FVIL::Dio::CFviDioII320::NoiseFilterInt::get" ); return new CFviNoiseFilterCtrl(); }
			set { _access( "FVIL::Dio::CFviDioII320::NoiseFilterInt::set" ); }
		}
		/// <summary>入力のノイズフィルタ</summary>
		[XmlIgnore]
		public virtual CFviNoiseFilterCtrl NoiseFilterDi
		{
			get { _access( "FVIL::Dio::CFviDioII320::NoiseFilterDi::get" ); return new CFviNoiseFilterCtrl(); }
			set { _access( "FVIL::Dio::CFviDioII320::NoiseFilterDi::set" ); }
		}
		/// <summary>イベントを待つ</summary>
		public virtual CFviWaitEventInfo WaitEvent( CFviWaitEventParam param )
		{
			// param is not passed on. After a zero driver result a new CFviWaitEventInfo is
			// returned.
			_access( "FVIL::Dio::CFviDioII320::WaitEvent" );
			return new CFviWaitEventInfo();
		}
	}
}

namespace FVIL.Dio
{
	public partial class CFviDioFIO01
	{
		public CFviDioFIO01() : this( FVCL.Record.New<FVCL.Dio.CFvDioFIO01>() ) {}
	}
}
