/*
 * Declares, for the video board, serial and continuous-grab classes, the members that their
 * board-specific files lack. Each member is virtual, and its body calls Board.Access with its own
 * object and a string naming the class, the member and, for properties, the accessor. Board.Access
 * gives only the object's record to the video driver, writes the result into the record header and
 * throws CFviException on any non-zero result. A getter returns its type's default, or a method
 * finishes, only after a zero result. Setter values and most arguments go no further, so other
 * values can come only from an override.
 */
using System;
using System.Collections.Generic;
using FVIL.Data;

// Board members that the simulators override and the boards' own files do not declare. Each
// goes to the board driver, which has no open device here.
namespace FVIL.Video
{
	public partial class CFviContinuousGrab
	{
		/// <summary>
		/// The GrabWait(int) members further down have a different signature, so they overload
		/// rather than override this one.
		/// </summary>
		public virtual void GrabWait() { Board.Access( this, "FVIL::Video::CFviContinuousGrab::GrabWait" ); }
		/// <summary>
		/// GrabStatus is read-only. It yields 0 after a zero driver result, and a failed call
		/// throws before anything is returned.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual Int32 GrabStatus
		{
			get { Board.Access( this, "FVIL::Video::CFviContinuousGrab::GrabStatus::get" ); return default(Int32); }
		}
	}

	public partial class CFviVideoFVC06
	{
		/// <summary>
		/// DeviceCH and Configuration are get-only. The three-argument Open further down is the
		/// member that takes a configuration and a channel.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual int DeviceCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::DeviceCH::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int Configuration
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::Configuration::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviDriverVersion DriverVersion
		{
			// default(CFviDriverVersion) is the struct with every field zero, which is what a
			// caller receives after a successful call unless an override supplies a version.
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::DriverVersion::get" ); return default(CFviDriverVersion); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint PackingMode
		{
			// The where strings end in ::get or ::set, so an exception's location tells whether
			// reading or writing PackingMode failed.
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::PackingMode::get" ); return default(uint); }
			// The assigned value reaches neither the record nor the driver, because Access is
			// called with the object and the string only.
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::PackingMode::set" ); }
		}
		/// <summary>
		/// FVC06 types EncoderParam as CFviEncoderParam, FVC07 as CFviEncoderParam2 and FVC08 as
		/// CFviEncoderParam3. Code moved between these boards must switch the parameter type as
		/// well.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviEncoderParam EncoderParam
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::EncoderParam::get" ); return default(CFviEncoderParam); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::EncoderParam::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviLSDelayLine LSDelayLine
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::LSDelayLine::get" ); return default(CFviLSDelayLine); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::LSDelayLine::set" ); }
		}
		/// <summary>
		/// XmlSerializer reads and writes public read-write properties. Without XmlIgnore, saving
		/// or loading the object would run this getter or setter and could throw from the driver.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviLineSensorMode LineSensorMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::LineSensorMode::get" ); return default(CFviLineSensorMode); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::LineSensorMode::set" ); }
		}
		/// <summary>
		/// TriggerCycleTime is a CFviTriggerCycleTime here and on FVC07, but a double on FVC08.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviTriggerCycleTime TriggerCycleTime
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::TriggerCycleTime::get" ); return default(CFviTriggerCycleTime); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::TriggerCycleTime::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint TriggerRetry
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::TriggerRetry::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::TriggerRetry::set" ); }
		}
		/// <summary>
		/// SimTrigger is a plain uint on FVC06 and FVC07 and a CFviSimTrigger on GP440.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint SimTrigger
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::SimTrigger::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::SimTrigger::set" ); }
		}
		/// <summary>
		/// EXP and CC1 to CC4 share the CFviVideoCC type. They differ only in the where string
		/// given to Access, which names the one that failed.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC EXP
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::EXP::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::EXP::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC4
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC4::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC4::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC3
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC3::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC3::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC2
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC2::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC2::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC1
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC1::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CC1::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint LateDMA
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC06::LateDMA::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC06::LateDMA::set" ); }
		}
		/// <summary>
		/// This overload forwards id and ch to the two-argument Open and does not pass
		/// configuration on. Any error comes from that Open, not from this body.
		/// </summary>
		public virtual void Open(int id, int configuration, int ch) { Open( id, ch ); }
		/// <summary>
		/// CheckCameraAlive returns false whenever the driver call succeeds, so a true result can
		/// only come from an override.
		/// </summary>
		public virtual void AbortCapture() { Board.Access( this, "FVIL::Video::CFviVideoFVC06::AbortCapture" ); }
		public virtual bool CheckCameraAlive() { Board.Access( this, "FVIL::Video::CFviVideoFVC06::CheckCameraAlive" ); return default(bool); }
		public virtual void ForcedTrigger() { Board.Access( this, "FVIL::Video::CFviVideoFVC06::ForcedTrigger" ); }
	}

	public partial class CFviVideoFVC07
	{
		/// <summary>
		/// FVC07 repeats the FVC06 members under its own where strings. It adds encoder status and
		/// counters, trigger source selection, and the counter-clearing methods below.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual int DeviceCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::DeviceCH::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int Configuration
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::Configuration::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviDriverVersion DriverVersion
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::DriverVersion::get" ); return default(CFviDriverVersion); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint PackingMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::PackingMode::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::PackingMode::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviEncoderParam2 EncoderParam
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::EncoderParam::get" ); return default(CFviEncoderParam2); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::EncoderParam::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviLSDelayLine LSDelayLine
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::LSDelayLine::get" ); return default(CFviLSDelayLine); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::LSDelayLine::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviLineSensorMode LineSensorMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::LineSensorMode::get" ); return default(CFviLineSensorMode); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::LineSensorMode::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviTriggerCycleTime TriggerCycleTime
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::TriggerCycleTime::get" ); return default(CFviTriggerCycleTime); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::TriggerCycleTime::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint TriggerRetry
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::TriggerRetry::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::TriggerRetry::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint SimTrigger
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::SimTrigger::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::SimTrigger::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC EXP
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::EXP::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::EXP::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC4
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC4::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC4::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC3
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC3::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC3::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC2
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC2::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC2::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC1
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC1::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CC1::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint LateDMA
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::LateDMA::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::LateDMA::set" ); }
		}
		/// <summary>
		/// EncoderStatus, EncoderCount, EncoderMatchCount and RelEncoderCount are get-only. Each
		/// counter reads 0 after a successful driver call.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviEncoderStatus EncoderStatus
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::EncoderStatus::get" ); return default(CFviEncoderStatus); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int EncoderCount
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::EncoderCount::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint EncoderMatchCount
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::EncoderMatchCount::get" ); return default(uint); }
		}
		/// <summary>
		/// ExTriggerSrcSel is read-write, unlike the encoder counters around it, so it has both a
		/// ::get and a ::set location string.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint ExTriggerSrcSel
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::ExTriggerSrcSel::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC07::ExTriggerSrcSel::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint RelEncoderCount
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC07::RelEncoderCount::get" ); return default(uint); }
		}
		/// <summary>
		/// This forwards the same way as the FVC06 overload: configuration stays behind, and the
		/// call resolves to this class's two-argument Open.
		/// </summary>
		public virtual void Open(int id, int configuration, int ch) { Open( id, ch ); }
		public virtual void AbortCapture() { Board.Access( this, "FVIL::Video::CFviVideoFVC07::AbortCapture" ); }
		public virtual bool CheckCameraAlive() { Board.Access( this, "FVIL::Video::CFviVideoFVC07::CheckCameraAlive" ); return default(bool); }
		public virtual void ForcedTrigger() { Board.Access( this, "FVIL::Video::CFviVideoFVC07::ForcedTrigger" ); }
		/// <summary>
		/// The four Clear methods are separate driver checks, each throwing on its own failure. A
		/// sequence of them stops at the first one that throws.
		/// </summary>
		public virtual void ClearEncdCounter() { Board.Access( this, "FVIL::Video::CFviVideoFVC07::ClearEncdCounter" ); }
		public virtual void ClearMatchCount() { Board.Access( this, "FVIL::Video::CFviVideoFVC07::ClearMatchCount" ); }
		public virtual void ClearOverFlow() { Board.Access( this, "FVIL::Video::CFviVideoFVC07::ClearOverFlow" ); }
		public virtual void ClearUnderFlow() { Board.Access( this, "FVIL::Video::CFviVideoFVC07::ClearUnderFlow" ); }
		/// <summary>
		/// tStartEncoder is not passed to Access, so true and false lead to the same driver call.
		/// </summary>
		public virtual void StartAbsEncoder(bool tStartEncoder) { Board.Access( this, "FVIL::Video::CFviVideoFVC07::StartAbsEncoder" ); }
	}

	public partial class CFviVideoFVC08
	{
		/// <summary>
		/// FVC08 declares many of the FVC06 and FVC07 members, but in another order and with some
		/// signatures changed. Here ForcedTrigger, GrabWait and the PG methods take a channel or a
		/// timeout.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint PackingMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::PackingMode::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::PackingMode::set" ); }
		}
		/// <summary>
		/// EncoderActMode, SendCommandEnable, IntTriggerCH and ExtTriggerCH are int properties with
		/// both accessors. Each accessor is its own driver check.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual int EncoderActMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EncoderActMode::get" ); return default(int); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EncoderActMode::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int SendCommandEnable
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::SendCommandEnable::get" ); return default(int); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::SendCommandEnable::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int IntTriggerCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::IntTriggerCH::get" ); return default(int); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::IntTriggerCH::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int ExtTriggerCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ExtTriggerCH::get" ); return default(int); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ExtTriggerCH::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviEncoderParam3 EncoderParam
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EncoderParam::get" ); return default(CFviEncoderParam3); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EncoderParam::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviLSDelayLine LSDelayLine
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::LSDelayLine::get" ); return default(CFviLSDelayLine); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::LSDelayLine::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviLineSensorMode LineSensorMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::LineSensorMode::get" ); return default(CFviLineSensorMode); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::LineSensorMode::set" ); }
		}
		/// <summary>
		/// Here TriggerCycleTime is a double, not the CFviTriggerCycleTime of FVC06 and FVC07. Its
		/// getter yields 0.0 after a zero result.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual double TriggerCycleTime
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerCycleTime::get" ); return default(double); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerCycleTime::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint TriggerRetry
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerRetry::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerRetry::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC EXP
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EXP::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EXP::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC4
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC4::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC4::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC3
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC3::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC3::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC2
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC2::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC2::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoCC CC1
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC1::get" ); return default(CFviVideoCC); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CC1::set" ); }
		}
		/// <summary>
		/// EncoderStatus on this board is a CFviEncoderStatus2, not the CFviEncoderStatus of FVC07.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviEncoderStatus2 EncoderStatus
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EncoderStatus::get" ); return default(CFviEncoderStatus2); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int EncoderCount
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EncoderCount::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint EncoderMatchCount
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::EncoderMatchCount::get" ); return default(uint); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint ExTriggerSrcSel
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ExTriggerSrcSel::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ExTriggerSrcSel::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint RelEncoderCount
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::RelEncoderCount::get" ); return default(uint); }
		}
		public virtual void Open(int id, int configuration, int ch) { Open( id, ch ); }
		/// <summary>
		/// paramfile and option are not passed to Access, so the file name is not used in this
		/// body.
		/// </summary>
		public virtual void LoadIniFile(string paramfile, int option) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::LoadIniFile" ); }
		/// <summary>
		/// timeout goes no further than this body. A call either returns after a zero result or
		/// throws CFviException.
		/// </summary>
		public virtual void GrabWait(int timeout) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::GrabWait" ); }
		[System.Xml.Serialization.XmlIgnore]
		public virtual int DeviceCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::DeviceCH::get" ); return default(int); }
		}
		/// <summary>
		/// AbortCapture and StopCapture send the same record to the driver. Only their where
		/// strings tell them apart in an exception.
		/// </summary>
		public virtual void AbortCapture() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::AbortCapture" ); }
		public virtual void StopCapture() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::StopCapture" ); }
		public virtual bool CheckCameraAlive() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CheckCameraAlive" ); return default(bool); }
		/// <summary>
		/// ForcedTrigger, ResetPG, StopPG and ClearTriggerMask take a channel on this board, unlike
		/// the argument-free ForcedTrigger of FVC06, FVC07, GP440 and FVC05. The channel is not
		/// passed on.
		/// </summary>
		public virtual void ForcedTrigger(int ch) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ForcedTrigger" ); }
		public virtual void ResetPG(int ch) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ResetPG" ); }
		public virtual void StopPG(int ch) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::StopPG" ); }
		[System.Xml.Serialization.XmlIgnore]
		public virtual int Configuration
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::Configuration::get" ); return default(int); }
		}
		public virtual void ClearTriggerMask(int ch) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ClearTriggerMask" ); }
		/// <summary>
		/// The PLL members are independent calls. Nothing in these bodies enforces an order among
		/// reset, execute and reconfigure, and each one only checks the driver result.
		/// </summary>
		public virtual void ResetPLLReconfig() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ResetPLLReconfig" ); }
		public virtual void ExecutePLLReconfig() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ExecutePLLReconfig" ); }
		public virtual void PLLReconfig() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::PLLReconfig" ); }
		/// <summary>
		/// PLLReconfigStatus returns 0 after a successful driver call.
		/// </summary>
		public virtual int PLLReconfigStatus() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::PLLReconfigStatus" ); return default(int); }
		/// <summary>
		/// TriggerMaskMode and TriggerMaskTime are method pairs rather than properties. The
		/// argument-free form returns 0, and the one-argument form takes the value. Both forms of
		/// each pass the same where string, so an exception does not say which one was called.
		/// </summary>
		public virtual int TriggerMaskMode() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerMaskMode" ); return default(int); }
		public virtual void TriggerMaskMode(int mode) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerMaskMode" ); }
		public virtual int TriggerMaskTime() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerMaskTime" ); return default(int); }
		public virtual void TriggerMaskTime(int time) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::TriggerMaskTime" ); }
		public virtual void ResetEncoder() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::ResetEncoder" ); }
		public virtual void StartEncoder() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::StartEncoder" ); }
		public virtual void StopEncoder() { Board.Access( this, "FVIL::Video::CFviVideoFVC08::StopEncoder" ); }
		/// <summary>
		/// eventno and timeout are not passed on. WaitEvent returns 0 on success, and
		/// CancelWaitEvent is likewise a single driver check.
		/// </summary>
		public virtual int WaitEvent(int eventno, int timeout) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::WaitEvent" ); return default(int); }
		public virtual void CancelWaitEvent(int eventno) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::CancelWaitEvent" ); }
		public virtual void SetLineNum(uint line) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::SetLineNum" ); }
		/// <summary>
		/// Both OtherInfo overloads report the same location string. The three-argument form takes
		/// data, and the two-argument form returns 0 on success.
		/// </summary>
		public virtual void OtherInfo(uint mode, uint no, uint data) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::OtherInfo" ); }
		public virtual uint OtherInfo(uint mode, uint no) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::OtherInfo" ); return default(uint); }
		/// <summary>
		/// SetParam and GetParam take a parameter name. GetParam returns null on success because
		/// default(object) is null.
		/// </summary>
		public virtual void SetParam(string param, object value) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::SetParam" ); }
		public virtual object GetParam(string param) { Board.Access( this, "FVIL::Video::CFviVideoFVC08::GetParam" ); return default(object); }
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviDriverVersion DriverVersion
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::DriverVersion::get" ); return default(CFviDriverVersion); }
		}
		/// <summary>
		/// DeviceVersion returns null after a successful call, since default(string) is null. A
		/// caller that uses it without a null check gets a NullReferenceException.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual string DeviceVersion
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC08::DeviceVersion::get" ); return default(string); }
		}
	}

	public partial class CFviVideoGP440
	{
		/// <summary>
		/// GP440 adds field detection, shutter precision, trigger sharing and a simulated trigger.
		/// FieldDetection matches the uint property of the same name on FVC05.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint FieldDetection
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoGP440::FieldDetection::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoGP440::FieldDetection::set" ); }
		}
		public virtual void AbortCapture() { Board.Access( this, "FVIL::Video::CFviVideoGP440::AbortCapture" ); }
		public virtual void ForcedTrigger() { Board.Access( this, "FVIL::Video::CFviVideoGP440::ForcedTrigger" ); }
		[System.Xml.Serialization.XmlIgnore]
		public virtual int DeviceCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoGP440::DeviceCH::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviDriverVersion DriverVersion
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoGP440::DriverVersion::get" ); return default(CFviDriverVersion); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint ShutterPrecision
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoGP440::ShutterPrecision::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoGP440::ShutterPrecision::set" ); }
		}
		/// <summary>
		/// TrgSharingMode is a CFviTrgSharingMode on GP440 but a uint on FVC05.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviTrgSharingMode TrgSharingMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoGP440::TrgSharingMode::get" ); return default(CFviTrgSharingMode); }
			set { Board.Access( this, "FVIL::Video::CFviVideoGP440::TrgSharingMode::set" ); }
		}
		/// <summary>
		/// SimTrigger here is a CFviSimTrigger, where FVC06 and FVC07 use uint.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviSimTrigger SimTrigger
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoGP440::SimTrigger::get" ); return default(CFviSimTrigger); }
			set { Board.Access( this, "FVIL::Video::CFviVideoGP440::SimTrigger::set" ); }
		}
	}

	public partial class CFviVideoFHC3313
	{
		/// <summary>
		/// The FHC3313 and FHC3312 blocks declare the same members with the same signatures. They
		/// differ only in the class named in each where string.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual int DeviceCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::DeviceCH::get" ); return default(int); }
		}
		/// <summary>
		/// DeviceCH and ExpressLink are get-only ints that read 0 after a successful call.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual int ExpressLink
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::ExpressLink::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint ReverseDMA
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::ReverseDMA::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::ReverseDMA::set" ); }
		}
		/// <summary>
		/// These boards expose trigger, CC, line-sensor, encoder, strobe and external-trigger
		/// settings as Set/Get method pairs rather than properties.
		/// </summary>
		public virtual bool CheckCameraAlive() { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::CheckCameraAlive" ); return default(bool); }
		public virtual void SetTriggerCycleTime(uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetTriggerCycleTime" ); }
		/// <summary>
		/// Each Get body only calls Access, so on return every ref argument still holds the value
		/// the caller passed in. On failure the exception leaves them unchanged too.
		/// </summary>
		public virtual void GetTriggerCycleTime(ref uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetTriggerCycleTime" ); }
		public virtual void SetTriggerCC(uint no, bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetTriggerCC" ); }
		public virtual void GetTriggerCC(ref uint no, ref bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetTriggerCC" ); }
		public virtual void SetCC(uint no, bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetCC" ); }
		public virtual void GetCC(uint no, ref bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetCC" ); }
		public virtual void SetLineSensorMode(uint lsEnable, uint encEnable) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetLineSensorMode" ); }
		public virtual void GetLineSensorMode(ref uint lsEnable, ref uint encEnable) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetLineSensorMode" ); }
		/// <summary>
		/// SetEncoderParam takes seven separate uint settings. GetEncoderParam mirrors them as
		/// seven ref arguments in the same order.
		/// </summary>
		public virtual void SetEncoderParam(uint mode, uint start, uint phase, uint direction, uint zenable, uint comp1, uint comp2) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetEncoderParam" ); }
		public virtual void GetEncoderParam(ref uint mode, ref uint start, ref uint phase, ref uint direction, ref uint zenable, ref uint comp1, ref uint comp2) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetEncoderParam" ); }
		public virtual void SetStrobe(uint enable, uint delay, uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetStrobe" ); }
		public virtual void GetStrobe(ref uint enable, ref uint delay, ref uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetStrobe" ); }
		public virtual void SetExternalTrigger(uint delay, uint chatter) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetExternalTrigger" ); }
		public virtual void GetExternalTrigger(ref uint delay, ref uint chatter) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetExternalTrigger" ); }
		/// <summary>
		/// SetOtherInfo and GetOtherInfo take a uint type with an int mem and an int value, unlike
		/// the all-uint arguments of the other pairs.
		/// </summary>
		public virtual void SetOtherInfo(uint type, int mem, int value) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::SetOtherInfo" ); }
		public virtual void GetOtherInfo(uint type, int mem, ref int value) { Board.Access( this, "FVIL::Video::CFviVideoFHC3313::GetOtherInfo" ); }
	}

	public partial class CFviVideoFHC3312
	{
		/// <summary>
		/// FHC3312 repeats FHC3313 member for member. Its record also receives a grab-event
		/// callback pointer when the object is constructed.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual int DeviceCH
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::DeviceCH::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int ExpressLink
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::ExpressLink::get" ); return default(int); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint ReverseDMA
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::ReverseDMA::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::ReverseDMA::set" ); }
		}
		public virtual bool CheckCameraAlive() { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::CheckCameraAlive" ); return default(bool); }
		public virtual void SetTriggerCycleTime(uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetTriggerCycleTime" ); }
		public virtual void GetTriggerCycleTime(ref uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetTriggerCycleTime" ); }
		public virtual void SetTriggerCC(uint no, bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetTriggerCC" ); }
		public virtual void GetTriggerCC(ref uint no, ref bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetTriggerCC" ); }
		public virtual void SetCC(uint no, bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetCC" ); }
		public virtual void GetCC(uint no, ref bool pol) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetCC" ); }
		public virtual void SetLineSensorMode(uint lsEnable, uint encEnable) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetLineSensorMode" ); }
		public virtual void GetLineSensorMode(ref uint lsEnable, ref uint encEnable) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetLineSensorMode" ); }
		public virtual void SetEncoderParam(uint mode, uint start, uint phase, uint direction, uint zenable, uint comp1, uint comp2) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetEncoderParam" ); }
		public virtual void GetEncoderParam(ref uint mode, ref uint start, ref uint phase, ref uint direction, ref uint zenable, ref uint comp1, ref uint comp2) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetEncoderParam" ); }
		public virtual void SetStrobe(uint enable, uint delay, uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetStrobe" ); }
		public virtual void GetStrobe(ref uint enable, ref uint delay, ref uint time) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetStrobe" ); }
		public virtual void SetExternalTrigger(uint delay, uint chatter) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetExternalTrigger" ); }
		public virtual void GetExternalTrigger(ref uint delay, ref uint chatter) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetExternalTrigger" ); }
		public virtual void SetOtherInfo(uint type, int mem, int value) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::SetOtherInfo" ); }
		public virtual void GetOtherInfo(uint type, int mem, ref int value) { Board.Access( this, "FVIL::Video::CFviVideoFHC3312::GetOtherInfo" ); }
	}

	public partial class CFviVideoFVC05
	{
		/// <summary>
		/// FVC05 exposes its binarize and video-offset settings as CH0 and CH1 property pairs, each
		/// with its own where strings.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviDriverVersion DriverVersion
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::DriverVersion::get" ); return default(CFviDriverVersion); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint ShutterPrecision
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::ShutterPrecision::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::ShutterPrecision::set" ); }
		}
		/// <summary>
		/// TrgSharingMode is a uint here, while GP440 types it as CFviTrgSharingMode.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint TrgSharingMode
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::TrgSharingMode::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::TrgSharingMode::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint LateDMA
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::LateDMA::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::LateDMA::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint FieldDetection
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::FieldDetection::get" ); return default(uint); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::FieldDetection::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoBinarize BinarizeCH1
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::BinarizeCH1::get" ); return default(CFviVideoBinarize); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::BinarizeCH1::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviVideoBinarize BinarizeCH0
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::BinarizeCH0::get" ); return default(CFviVideoBinarize); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::BinarizeCH0::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int VideoOffsetCH1
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::VideoOffsetCH1::get" ); return default(int); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::VideoOffsetCH1::set" ); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual int VideoOffsetCH0
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::VideoOffsetCH0::get" ); return default(int); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::VideoOffsetCH0::set" ); }
		}
		/// <summary>
		/// GrabImageSync and GrabImageASync take two gray and two binary images. None of the four
		/// reaches Access, so these bodies do not write the images.
		/// </summary>
		public virtual void GrabImageSync(Data.CFviImage img_gray0, Data.CFviImage img_gray1, Data.CFviImage img_bin0, Data.CFviImage img_bin1) { Board.Access( this, "FVIL::Video::CFviVideoFVC05::GrabImageSync" ); }
		public virtual void GrabImageASync(Data.CFviImage img_gray0, Data.CFviImage img_gray1, Data.CFviImage img_bin0, Data.CFviImage img_bin1) { Board.Access( this, "FVIL::Video::CFviVideoFVC05::GrabImageASync" ); }
		public virtual void AbortCapture() { Board.Access( this, "FVIL::Video::CFviVideoFVC05::AbortCapture" ); }
		public virtual void ForcedTrigger() { Board.Access( this, "FVIL::Video::CFviVideoFVC05::ForcedTrigger" ); }
		/// <summary>
		/// FBufConfigNum can be read and written. IsFBufConfigNum returns false whenever its driver
		/// call succeeds.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual CFviFBufConfigNum FBufConfigNum
		{
			get { Board.Access( this, "FVIL::Video::CFviVideoFVC05::FBufConfigNum::get" ); return default(CFviFBufConfigNum); }
			set { Board.Access( this, "FVIL::Video::CFviVideoFVC05::FBufConfigNum::set" ); }
		}
		public virtual bool IsFBufConfigNum(CFviFBufConfigNum value) { Board.Access( this, "FVIL::Video::CFviVideoFVC05::IsFBufConfigNum" ); return default(bool); }
	}

	public partial class CFviSioFVC08
	{
		/// <summary>
		/// Open and Close here are plain driver checks. Nothing in these bodies tracks an open
		/// state, unlike the DIO Close, which returns early when IsOpen is false.
		/// </summary>
		public virtual void Open() { Board.Access( this, "FVIL::Video::CFviSioFVC08::Open" ); }
		public virtual void Close() { Board.Access( this, "FVIL::Video::CFviSioFVC08::Close" ); }
		/// <summary>
		/// Both PurgeBuff overloads pass the same where string. The rx and tx flags are not passed
		/// on, so either form makes the same driver call.
		/// </summary>
		public virtual void PurgeBuff(bool rx, bool tx) { Board.Access( this, "FVIL::Video::CFviSioFVC08::PurgeBuff" ); }
		public virtual void PurgeBuff() { Board.Access( this, "FVIL::Video::CFviSioFVC08::PurgeBuff" ); }
		/// <summary>
		/// SendData and GetData return null on success, since default(List&lt;byte&gt;) is null.
		/// Iterating the result without a null check throws.
		/// </summary>
		public virtual List<byte> SendData(List<byte> tx, uint option) { Board.Access( this, "FVIL::Video::CFviSioFVC08::SendData" ); return default(List<byte>); }
		public virtual List<byte> SendData(List<byte> tx) { Board.Access( this, "FVIL::Video::CFviSioFVC08::SendData" ); return default(List<byte>); }
		public virtual void SetData(List<byte> datas) { Board.Access( this, "FVIL::Video::CFviSioFVC08::SetData" ); }
		public virtual List<byte> GetData(uint length) { Board.Access( this, "FVIL::Video::CFviSioFVC08::GetData" ); return default(List<byte>); }
		/// <summary>
		/// The camera mode string is not passed on. Only the driver result decides whether this
		/// returns or throws.
		/// </summary>
		public virtual void SendCameraMode(string value) { Board.Access( this, "FVIL::Video::CFviSioFVC08::SendCameraMode" ); }
		[System.Xml.Serialization.XmlIgnore]
		public virtual byte DataByte
		{
			get { Board.Access( this, "FVIL::Video::CFviSioFVC08::DataByte::get" ); return default(byte); }
			set { Board.Access( this, "FVIL::Video::CFviSioFVC08::DataByte::set" ); }
		}
	}

	public partial class CFviContinuousGrabFHC3312
	{
		/// <summary>
		/// target and capture_num are not passed on. Both simulated grabs return or throw on the
		/// driver result alone.
		/// </summary>
		public virtual void SimGrabSync(FVIL.Video.CFviContinuousGrabFHC3312 target, uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::SimGrabSync" ); }
		public virtual void SimGrabASync(FVIL.Video.CFviContinuousGrabFHC3312 target, uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::SimGrabASync" ); }
	}

	public partial class CFviContinuousGrabFVC08
	{
		/// <summary>
		/// NotifyCaptureNo returns the default of CFviWaitFrame after a successful call, and the
		/// timeout goes no further.
		/// </summary>
		public virtual FVIL.Video.CFviWaitFrame NotifyCaptureNo(int timeout) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::NotifyCaptureNo" ); return default(FVIL.Video.CFviWaitFrame); }
		public virtual void GrabWait(int timeout) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::GrabWait" ); }
	}

	public partial class CFviContinuousGrabGP440
	{
		/// <summary>
		/// Both MemoryLock overloads, with a list of points or a single point, use the same
		/// location string.
		/// </summary>
		public virtual void MemoryLock(List<FVIL.Data.CFviPoint> pos, uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::MemoryLock" ); }
		public virtual void MemoryLock(FVIL.Data.CFviPoint pos, uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::MemoryLock" ); }
	}

	public partial class CFviSioFVC06
	{
		/// <summary>
		/// SizeInTxQueue and SizeInRxQueue are read-only and report 0 after a successful call.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint SizeInTxQueue
		{
			get { Board.Access( this, "FVIL::Video::CFviSioFVC06::SizeInTxQueue::get" ); return default(uint); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint SizeInRxQueue
		{
			get { Board.Access( this, "FVIL::Video::CFviSioFVC06::SizeInRxQueue::get" ); return default(uint); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual byte DataByte
		{
			get { Board.Access( this, "FVIL::Video::CFviSioFVC06::DataByte::get" ); return default(byte); }
			set { Board.Access( this, "FVIL::Video::CFviSioFVC06::DataByte::set" ); }
		}
		public virtual void Open() { Board.Access( this, "FVIL::Video::CFviSioFVC06::Open" ); }
		public virtual void Close() { Board.Access( this, "FVIL::Video::CFviSioFVC06::Close" ); }
		public virtual void PurgeBuff(bool rx, bool tx) { Board.Access( this, "FVIL::Video::CFviSioFVC06::PurgeBuff" ); }
		public virtual List<byte> SendData(List<byte> tx, uint option) { Board.Access( this, "FVIL::Video::CFviSioFVC06::SendData" ); return default(List<byte>); }
		public virtual void SetData(List<byte> datas) { Board.Access( this, "FVIL::Video::CFviSioFVC06::SetData" ); }
		public virtual List<byte> GetData(uint length) { Board.Access( this, "FVIL::Video::CFviSioFVC06::GetData" ); return default(List<byte>); }
		/// <summary>
		/// Abort, NotifyEvent and QueryEvent are separate driver checks. The two event methods
		/// return 0 on success.
		/// </summary>
		public virtual void Abort() { Board.Access( this, "FVIL::Video::CFviSioFVC06::Abort" ); }
		public virtual uint NotifyEvent() { Board.Access( this, "FVIL::Video::CFviSioFVC06::NotifyEvent" ); return default(uint); }
		public virtual uint QueryEvent() { Board.Access( this, "FVIL::Video::CFviSioFVC06::QueryEvent" ); return default(uint); }
	}

	public partial class CFviSioFVC07
	{
		/// <summary>
		/// The FVC07 serial class repeats the FVC06 one, differing only in the class named in each
		/// where string. The FVC08 serial class instead has argument-free PurgeBuff and SendData
		/// overloads and SendCameraMode.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint SizeInTxQueue
		{
			get { Board.Access( this, "FVIL::Video::CFviSioFVC07::SizeInTxQueue::get" ); return default(uint); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual uint SizeInRxQueue
		{
			get { Board.Access( this, "FVIL::Video::CFviSioFVC07::SizeInRxQueue::get" ); return default(uint); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual byte DataByte
		{
			get { Board.Access( this, "FVIL::Video::CFviSioFVC07::DataByte::get" ); return default(byte); }
			set { Board.Access( this, "FVIL::Video::CFviSioFVC07::DataByte::set" ); }
		}
		public virtual void Open() { Board.Access( this, "FVIL::Video::CFviSioFVC07::Open" ); }
		public virtual void Close() { Board.Access( this, "FVIL::Video::CFviSioFVC07::Close" ); }
		public virtual void PurgeBuff(bool rx, bool tx) { Board.Access( this, "FVIL::Video::CFviSioFVC07::PurgeBuff" ); }
		public virtual List<byte> SendData(List<byte> tx, uint option) { Board.Access( this, "FVIL::Video::CFviSioFVC07::SendData" ); return default(List<byte>); }
		public virtual void SetData(List<byte> datas) { Board.Access( this, "FVIL::Video::CFviSioFVC07::SetData" ); }
		public virtual List<byte> GetData(uint length) { Board.Access( this, "FVIL::Video::CFviSioFVC07::GetData" ); return default(List<byte>); }
		public virtual void Abort() { Board.Access( this, "FVIL::Video::CFviSioFVC07::Abort" ); }
		public virtual uint NotifyEvent() { Board.Access( this, "FVIL::Video::CFviSioFVC07::NotifyEvent" ); return default(uint); }
		public virtual uint QueryEvent() { Board.Access( this, "FVIL::Video::CFviSioFVC07::QueryEvent" ); return default(uint); }
	}
}

