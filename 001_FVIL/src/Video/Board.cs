/*
 * Holds the driver check shared by the video classes and adds each video board's parameterless
 * constructor, which creates a record of that board's FVCL type and hands it to the record-taking
 * constructor. Access sends an object's record to the video driver, writes the result into the
 * record header and throws on a non-zero result. The FHC3312 and FHC3313 constructors also place a
 * grab-event callback pointer into their record.
 */
using System;

namespace FVIL.Video
{
	/// <summary>Driver calls shared by the board classes and their helpers.</summary>
	internal static class Board
	{
		/// <summary>Throws the driver's error for a device call on the object's record.</summary>
		public static unsafe void Access( CFviObject obj, string where )
		{
			// Casting Body to CFvObject* suits every board record because each one begins with its
			// CFvObject Header under sequential layout. The code is written before the throw, so
			// it survives a failure.
			int err = FVCL.Video.Driver.Access( obj.Body );
			((FVCL.CFvObject*)obj.Body)->ErrorCode = err;
			if ( err != 0 ) throw new CFviException( err, where );
		}
	}

	public partial class CFviVideoFVC05 { public CFviVideoFVC05() : this( FVCL.Record.New<FVCL.Video.CFvVideoFVC05>() ) {} }
	public partial class CFviVideoFVC06 { public CFviVideoFVC06() : this( FVCL.Record.New<FVCL.Video.CFvVideoFVC06>() ) {} }
	public partial class CFviVideoFVC07 { public CFviVideoFVC07() : this( FVCL.Record.New<FVCL.Video.CFvVideoFVC07>() ) {} }
	public partial class CFviVideoFVC08 { public CFviVideoFVC08() : this( FVCL.Record.New<FVCL.Video.CFvVideoFVC08>() ) {} }
	public partial class CFviVideoGP440 { public CFviVideoGP440() : this( FVCL.Record.New<FVCL.Video.CFvVideoGP440>() ) {} }
	public partial class CFviVideoRICE001 { public CFviVideoRICE001() : this( FVCL.Record.New<FVCL.Video.CFvVideoRICE001>() ) {} }

	public partial class CFviVideoFHC3312
	{
		public CFviVideoFHC3312() : this( FVCL.Record.New<FVCL.Video.CFvVideoFHC3312>() ) {}

		/// <summary>ボディを指定して初期化する; registers the grab-event callback with it.</summary>
		public unsafe CFviVideoFHC3312( IntPtr body ) : base( body )
		{
			// The converter is held in m_delg, which keeps it referenced for as long as this
			// object, while the record gets only the raw function pointer.
			m_delg = new CDelegateConverter<TranslatorDelegate>( new TranslatorDelegate( _translator ) );
			_fvcl()->GrabEvent = m_delg.GetFunctionPointer();
		}
	}

	public partial class CFviVideoFHC3313
	{
		public CFviVideoFHC3313() : this( FVCL.Record.New<FVCL.Video.CFvVideoFHC3313>() ) {}

		/// <summary>ボディを指定して初期化する; registers the grab-event callback with it.</summary>
		public unsafe CFviVideoFHC3313( IntPtr body ) : base( body )
		{
			// Unlike FHC3312, this sets the delegate on the m_delg converter the object already
			// holds, then reads the pointer from it.
			m_delg.Set( new TranslatorDelegate( _translator ) );
			_fvcl()->GrabEvent = m_delg.GetFunctionPointer();
		}
	}
}
