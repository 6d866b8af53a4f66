/*
 * Gives each board's continuous-grab class its capture members, each forwarding to Board.Access
 * with the grab object itself and a string naming the class and the member. NotifyCaptureNo and
 * QueryCaptureNo hand back default(CFviWaitFrame) once that call returns.
 */
using System;

// The capture members of each board's continuous grab: each goes to the board driver.
namespace FVIL.Video
{
	public partial class CFviContinuousGrabFHC3312
	{
		/// <summary>
		/// Board.Access receives this object, not a device record, plus text naming the exact class
		/// and member, so failures from different boards can be told apart.
		/// </summary>
		public override void AbortCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::AbortCapture" ); }
		/// <summary>
		/// GrabASync and GrabSync differ here only in the name passed on to Board.Access.
		/// </summary>
		public override void GrabASync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::GrabASync" ); }
		public override void GrabSync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::GrabSync" ); }
		/// <summary>
		/// MemoryLock and MemoryUnlock are separate forwards. Nothing in this class tracks whether
		/// a lock is held, so pairing them is left to the caller.
		/// </summary>
		public override void MemoryLock(uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::MemoryLock" ); }
		public override void MemoryUnlock() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::MemoryUnlock" ); }
		/// <summary>
		/// default(CFviWaitFrame) is given back only after Board.Access returns. If it throws, the
		/// caller gets the exception instead of a frame value.
		/// </summary>
		public override CFviWaitFrame NotifyCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::NotifyCaptureNo" ); return default(CFviWaitFrame); }
		/// <summary>
		/// Returns the same default as NotifyCaptureNo, so any difference between the two lies past
		/// this forwarding.
		/// </summary>
		public override CFviWaitFrame QueryCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::QueryCaptureNo" ); return default(CFviWaitFrame); }
		/// <summary>
		/// Forwarded like AbortCapture. Nothing here checks whether a capture is running before
		/// passing the call on.
		/// </summary>
		public override void StopCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3312::StopCapture" ); }
	}

	public partial class CFviContinuousGrabFHC3313
	{
		/// <summary>
		/// Same shape as the FHC3312 part; only the class name inside each string changes. That
		/// name has to match the class whenever a block is copied for another board.
		/// </summary>
		public override void AbortCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::AbortCapture" ); }
		public override void GrabASync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::GrabASync" ); }
		public override void GrabSync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::GrabSync" ); }
		public override void MemoryLock(uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::MemoryLock" ); }
		public override void MemoryUnlock() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::MemoryUnlock" ); }
		public override CFviWaitFrame NotifyCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::NotifyCaptureNo" ); return default(CFviWaitFrame); }
		public override CFviWaitFrame QueryCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::QueryCaptureNo" ); return default(CFviWaitFrame); }
		public override void StopCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFHC3313::StopCapture" ); }
	}

	public partial class CFviContinuousGrabFVC05
	{
		/// <summary>
		/// Each string spells its own class, FVC05 here, so the name reported with a failure
		/// matches the board object that made the call.
		/// </summary>
		public override void AbortCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::AbortCapture" ); }
		public override void GrabASync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::GrabASync" ); }
		public override void GrabSync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::GrabSync" ); }
		public override void MemoryLock(uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::MemoryLock" ); }
		public override void MemoryUnlock() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::MemoryUnlock" ); }
		public override CFviWaitFrame NotifyCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::NotifyCaptureNo" ); return default(CFviWaitFrame); }
		public override CFviWaitFrame QueryCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::QueryCaptureNo" ); return default(CFviWaitFrame); }
		public override void StopCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC05::StopCapture" ); }
	}

	public partial class CFviContinuousGrabFVC06
	{
		/// <summary>
		/// FVC06 forwards the same eight members as the FVC05 part, each tagged with its own class
		/// name.
		/// </summary>
		public override void AbortCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::AbortCapture" ); }
		public override void GrabASync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::GrabASync" ); }
		public override void GrabSync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::GrabSync" ); }
		public override void MemoryLock(uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::MemoryLock" ); }
		public override void MemoryUnlock() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::MemoryUnlock" ); }
		public override CFviWaitFrame NotifyCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::NotifyCaptureNo" ); return default(CFviWaitFrame); }
		public override CFviWaitFrame QueryCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::QueryCaptureNo" ); return default(CFviWaitFrame); }
		public override void StopCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC06::StopCapture" ); }
	}

	public partial class CFviContinuousGrabFVC07
	{
		/// <summary>
		/// FVC07 follows the same pattern. Every member's text is the only board-specific data
		/// passed on.
		/// </summary>
		public override void AbortCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::AbortCapture" ); }
		public override void GrabASync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::GrabASync" ); }
		public override void GrabSync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::GrabSync" ); }
		public override void MemoryLock(uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::MemoryLock" ); }
		public override void MemoryUnlock() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::MemoryUnlock" ); }
		public override CFviWaitFrame NotifyCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::NotifyCaptureNo" ); return default(CFviWaitFrame); }
		public override CFviWaitFrame QueryCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::QueryCaptureNo" ); return default(CFviWaitFrame); }
		public override void StopCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC07::StopCapture" ); }
	}

	public partial class CFviContinuousGrabGP440
	{
		/// <summary>
		/// GP440's part lists no MemoryLock, so among the classes in this file it alone forwards
		/// seven capture members rather than eight.
		/// </summary>
		public override void AbortCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::AbortCapture" ); }
		public override void GrabASync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::GrabASync" ); }
		public override void GrabSync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::GrabSync" ); }
		/// <summary>
		/// MemoryUnlock is still forwarded for GP440 even though its part declares no MemoryLock.
		/// </summary>
		public override void MemoryUnlock() { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::MemoryUnlock" ); }
		public override CFviWaitFrame NotifyCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::NotifyCaptureNo" ); return default(CFviWaitFrame); }
		public override CFviWaitFrame QueryCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::QueryCaptureNo" ); return default(CFviWaitFrame); }
		public override void StopCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabGP440::StopCapture" ); }
	}

	public partial class CFviContinuousGrabFVC08
	{
		/// <summary>
		/// FVC08 comes after GP440 in this file, and the order of partial class parts has no effect
		/// on behaviour.
		/// </summary>
		public override void AbortCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::AbortCapture" ); }
		public override void GrabASync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::GrabASync" ); }
		public override void GrabSync(uint capture_num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::GrabSync" ); }
		public override void MemoryLock(uint num) { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::MemoryLock" ); }
		public override void MemoryUnlock() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::MemoryUnlock" ); }
		public override CFviWaitFrame NotifyCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::NotifyCaptureNo" ); return default(CFviWaitFrame); }
		public override CFviWaitFrame QueryCaptureNo() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::QueryCaptureNo" ); return default(CFviWaitFrame); }
		/// <summary>
		/// As in every class here, StopCapture is passed on unchanged and nothing in this part
		/// orders it against AbortCapture.
		/// </summary>
		public override void StopCapture() { Board.Access( this, "FVIL::Video::CFviContinuousGrabFVC08::StopCapture" ); }
	}

}

