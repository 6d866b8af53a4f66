/*
 * Wraps a native GDI line reached through Body. It exposes three Double values a, b and c stored
 * at fixed byte offsets, plus a Width/Height Size set through a native function. Copying accepts
 * another line wrapper, a plain CFviLine, or three braderio line types, each converted to CFviLine
 * first. Equality and serialization read the same properties, so both see live native values.
 * Drawing, clipping and hit testing are left to the base figure, which relabels CFviException
 * errors. Dragging a grip rebuilds the line from one diagonal of the recorded clip rectangle with
 * one end moved.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Reflection;

using FVCL;
using FVCL.GDI;
using FVIL.Data;

namespace FVIL.GDI
{
	[Serializable()]
	public partial class CFviGdiLine : CFviGdiFigure , IXmlSerializable
	{
		public const int DataID = 12;

		#region "オブジェクトのコンストラクタ"

		internal void _Constructor()
		{
		}

		//---------------------------------------------------------------------------
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviGdiLine( IntPtr body ) : base( body ){
		}
		#endregion

		#region "Serialization and XML methods"
		/// <summary>
		/// The base entries go in first, then a, b, c and Size under their property names, all read
		/// from native memory when this runs.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context ){
			base.GetObjectData( info, context );
		
		
			Double			a;
			Double			b;
			Double			c;
			Size			Size;



			a		= this.a;
			info.AddValue( "a",				a );

			b		= this.b;
			info.AddValue( "b",				b );

			c		= this.c;
			info.AddValue( "c",				c );

			Size	= this.Size;
			info.AddValue( "Size",			Size );
			
			
			return;
		}	// public override void GetObjectData( SerializationInfo info, StreamingContext context )


		#endregion
		#region "オブジェクトの制作と解放"
		//---------------------------------------------------------------------------
		// オブジェクトの生成時(newが呼ばれた際)
		//--------------------------------------------------
		#region	"	コンストラクタ"

		public override object Clone(){
			// Fills a new instance through CopyFrom(object). The source's exact type selects the
			// branch that copies base state, Position, a, b, c and Size.
			CFviGdiLine obj		= new CFviGdiLine();

			return obj.CopyFrom( this );
		}	// public override object Clone()



		//--------------------------------------------------
		#endregion
		#region	"	オブジェクトのコピーを作る"

		//---------------------------------------------------------------------------
		// オブジェクトのコピーを作る
		//--------------------------------------------------
		#region	"		CFviGdiLine 型"

		//--------------------------------------------------
		//--- //-------------------------------------------
		public virtual CFviGdiLine CopyFrom( CFviLine src ){
		
			// Copies only a, b and c from a plain CFviLine; Position and Size keep their current
			// values.
			this.a		= src.a;
			this.b		= src.b;
			this.c		= src.c;
			
			return this;

		}//	public override object CopyFrom( CFviLine src )

		//--------------------------------------------------
		#endregion
		//--------------------------------------------------
		//--- //-------------------------------------------
		public override object CopyFrom( object @object ){

			Size			Size;
			CFviPoint		Position;



			// Copying from itself returns at once, and a null source is rejected with
			// INVALID_PARAMETER.
			if( object.ReferenceEquals( @object, this ) ) return this;
			if( object.ReferenceEquals( @object, null ) )
				throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiLine::CopyFrom" );

			// For the same or a derived type, base state is copied first, then Position, then the
			// three values, and Size last. Size's setter can throw if the native side refuses it,
			// and by then the earlier values have already been copied.
			if( this.GetType().IsInstanceOfType( @object ) ){

				base.CopyFrom( @object );

				CFviGdiLine figure	= (CFviGdiLine)@object;

				Position	= figure.Position;
				this.Position	= Position;
				
				
				this.a		= figure.a;
				this.b		= figure.b;
				this.c		= figure.c;
				
				
				Size		= figure.Size;
				this.Size		= Size;
			}
			else if( typeof(CFviLine).IsInstanceOfType( @object ) )
			{
				// A plain CFviLine takes the typed overload, which changes only a, b and c.
				this.CopyFrom( (CFviLine)@object );
			}
			else if( typeof(braderio.F_LH_LINE).IsInstanceOfType( @object ) ){

				// Each braderio type is converted with its explicit operator to CFviLine and then
				// copied through the CFviLine overload, so again only a, b and c change.
				braderio.F_LH_LINE fline = (braderio.F_LH_LINE)@object;


				CFviLine line = (CFviLine)fline;

				CopyFrom( line );



			}else if( typeof(braderio.DLINE_T).IsInstanceOfType( @object ) ){

				braderio.DLINE_T dline = (braderio.DLINE_T)@object;


				CFviLine line = (CFviLine)dline;

				CopyFrom( line );



			}
			else if( typeof(braderio.LINE).IsInstanceOfType( @object ) ){

				// The braderio.LINE conversion works the same way; anything still unmatched after
				// this falls through to the base class copy.
				braderio.LINE line = (braderio.LINE)@object;


				CFviLine cline = (CFviLine)line;

				CopyFrom( cline );

			}
			else base.CopyFrom( @object );

			return this;
		}	// public override object CopyFrom( object @object )

		//--------------------------------------------------
		#endregion



		#region	"	オブジェクトの比較"

		//==== //=================================================================================
		public static Boolean				operator==( CFviGdiLine ope1, CFviGdiLine ope2 ){
			// A null left side equals only a null right side; otherwise Equals decides, and it
			// returns false for a null right side.
			if ( object.ReferenceEquals( ope1, null ) )
				return object.ReferenceEquals( ope2, null );

			return ope1.Equals( ope2 );
		}
		//==== //=================================================================================
		public static Boolean				operator!=( CFviGdiLine ope1, CFviGdiLine ope2 ){
			return !( ope1 == ope2 );
		}


		//==== //=================================================================================
		public override bool				Equals( object @object ){

			Double								a;
			Double								b;
			Double								c;
			Size								Size;



			try{
				// The type test comes before the cast, so null or an unrelated type gives false
				// without throwing.
				if ( !( this.GetType().IsInstanceOfType( @object ) ) ) return false;

				CFviGdiLine	ope2		= (CFviGdiLine)( @object );
	
	
				// a, b and c are compared exactly, then Size is compared by width and height. The
				// first mismatch returns false; once all of them match, base.Equals decides.
				a		= ope2.a;
				if( this.a != a ) return false;

				b		= ope2.b;
				if( this.b != b ) return false;

				c		= ope2.c;
				if( this.c != c ) return false;
				

				Size	= ope2.Size;
				if( this.Size != Size ) return false;


				//--- //-------------------------------------------
				return ( base.Equals( @object ) );
			}catch ( System.Exception e ){  };

			// Reached only if a getter or comparison threw; the exception is swallowed and the
			// objects count as unequal.
			return false;
		}	// public override bool Equals( object @object )
		//==== //=================================================================================
		public override int					GetHashCode( ){
			// The constant hash code stays consistent with Equals for every pair of lines.
			return 0;

		}
		#endregion
		#endregion
		#region "オブジェクトのシリアライズ"
		//--- //-------------------------------------------
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void			SaveToBody( ){
			// The shown properties work on the native body directly, so nothing extra is saved or
			// loaded here.
			base.SaveToBody();
		}	// public override void SaveToBody( )


		//--- //-------------------------------------------
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void			LoadFromBody( ){
			base.LoadFromBody();
		}	// public override void LoadFromBody( )

		#endregion


		#region	"作画とクリッピング計算"
		//---------------------------------------------------------------------------
		// オブジェクトの作画
		//--------------------------------------------------
		#region	"	作画 [HDCL] "
		//--------------------------------------------------
		//--- //-------------------------------------------
		public override Int32 Play( IntPtr hdc, Double magnification ){
			try{
				// The base figure draws. A CFviException is rethrown with its error code and this
				// class's location string; other exceptions pass through.
				return base.Play(hdc, magnification);
			}
			catch( CFviException e)
			{
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiLine::Play");
			}
		}	// public override Int32 Play( IntPtr hdc, Double magnification )
		//--------------------------------------------------
		#endregion
		//--------------------------------------------------
		#region	"	作画 [GDI+] "
		//--------------------------------------------------
		//--- //-------------------------------------------
		public override Int32 Play( Graphics graphics, Double magnification ){
			try{
				// Same wrapping for the GDI+ overload.
				return base.Play( graphics, magnification );
			}
			catch( CFviException e ){
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiLine::Play" );
			}
		}	// public override Int32 Play( Graphics graphics, Double magnification )

		//--------------------------------------------------
		#endregion
		//--------------------------------------------------
		#region	"	クリッピング矩形の取得"
		//--------------------------------------------------
		//--- //-------------------------------------------
		public override CFviRectangle	GetClipRect( ){
			CFviRectangle					to_return;

			try{
				// The bounding box comes from the base figure; only the error location changes.
				to_return	= base.GetClipRect();
			}
			catch( CFviException e )
			{
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiLine::GetClipRect" );
			}
			return to_return;
		}	// public override CFviRectangle GetClipRect( )

		//--------------------------------------------------
		#endregion
		#region	"	クリッピング矩形の適合チェック "
		//--------------------------------------------------
		//--- //-------------------------------------------
		public override Int32			CheckFocusMarkPosition( CFviPoint mouse, Double margin ){
			Int32							to_return;


			try{
				// Focus-mark hit testing is left to the base figure; only the error location
				// changes.
				to_return	= base.CheckFocusMarkPosition( mouse, margin );
			}
			catch( CFviException e )
			{
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiLine::CheckFocusMarkPosition" );
			}

			return to_return;

		}	// public override Int32 CheckFocusMarkPosition( CFviPoint mouse, Double margin )

		//--------------------------------------------------
		#endregion
		//--------------------------------------------------
		//--------------------------------------------------
		//---------------------------------------------------------------------------
		//--------------------------------------------------
		#region "	GrabとAnchorのカーソル形状設定"
		//--- //-------------------------------------------
		public override void ChangeCursor( Object sender, System.Windows.Forms.MouseEventArgs e, Int32 grip_position ){
			System.Windows.Forms.Control	_sender;

			// The sender must be a Control, or the cast throws InvalidCastException.
			_sender	= (System.Windows.Forms.Control)sender;

			// Any nonzero grip, including the negative grips used for moving, shows SizeAll; zero
			// leaves the cursor as it is.
			if(grip_position!=0)
				_sender.Cursor	= System.Windows.Forms.Cursors.SizeAll;
		}

		//--- //-------------------------------------------

		//--------------------------------------------------
		//--- //-------------------------------------------
		public override bool			ModifyFigure( CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info ){

			Int32							_grip;

			//==== //=================================================================================
			_grip	= mouse_info.GripPosition;
			// Zero means nothing was grabbed, so the line is unchanged and false is returned.
			if ( _grip == 0 ) return false;

			// A negative grip means the whole line is moved, which is handled by MoveFigure.
			if(_grip < 0 ) return MoveFigure( current, mouse_info, key_info );

			CFviPoint		calc;
			// The pivot is the position plus its axis offset. The drag point is rotated back by
			// the negative angle so the end point is set in the unrotated frame.
			CFviAngle		ang			= mouse_info.Angle * -1;
			CFviPoint		cent		= mouse_info.Position + mouse_info.Axis;



			CFviPoint		rpos		= Math.Rotate( current, cent, ang );



			// This is the clip rectangle stored in mouse_info, not a fresh GetClipRect result.
			CFviRectangle	clip		= mouse_info.ClipRect;

			// Starts from the St-to-Ed diagonal of that box.
			CFviLineSegment	line		= new CFviLineSegment( clip.St, clip.Ed );

			// When the stored position is not the box's St corner, the other diagonal is used. For
			// example, with St (0,0), Ed (10,5) and Position (0,5), the line becomes (0,5) to
			// (10,0).
			if( mouse_info.Position != clip.St ){
				line.SX		= clip.St.X;
				line.SY		= clip.Ed.Y;
				line.EX		= clip.Ed.X;
				line.EY		= clip.St.Y;
			}

			// Grip 1 moves the start and grip 2 moves the end to the unrotated drag point.
			// Continuing the example, grip 1 with rpos (2,7) gives (2,7) to (10,0). Other positive
			// grips change nothing, yet the method still returns true.
			switch( _grip ){
					case 1:
						line.St		= rpos;
						this.CopyFrom( _LineOf( line ) );
						break;
					case 2:
						line.Ed		= rpos;
						this.CopyFrom( _LineOf( line ) );
						break;
			}



			// For a rotated line, Axis becomes the old pivot minus the new Position, so Position +
			// Axis stays at the same pivot.
			if( ang.Degree != 0 ){
				calc		= ( cent - this.Position );

				this.Axis	= calc;
			}

			return true;
		}

		//--- //-------------------------------------------

		//--------------------------------------------------
		//--- //-------------------------------------------
		public override bool			MoveFigure( CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info ){
			// Moving and rotating are left entirely to the base figure.
			return base.MoveFigure( current, mouse_info, key_info );
		}


		//--- //-------------------------------------------

		//--------------------------------------------------
		//--- //-------------------------------------------
		public override bool			RotateFigure( CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info ){
			return base.RotateFigure( current, mouse_info, key_info );
		}
		//--------------------------------------------------
		#endregion

		#endregion
		#region "	Property"

		#region	"		データ本体"
		[CFviDescription("P:FVIL.GDI.CFviGdiLine.a")]
		[Category("Parameter")]
		//--- //-------------------------------------------
		public virtual Double			a{
			// a is a Double at byte offset 0xd0; b at 0xd8 and c at 0xe0 follow it. None of the
			// three setters checks its value.
			set{
				unsafe{
				
					*( (Double *)((byte *)Body.ToPointer() + 0xd0 )) = (Double)( value );


				}
			}//	set
			get{

				unsafe{

					return *((Double *)((byte *)Body.ToPointer() + 0xd0 ));

				}
			}//	get
		}// PROPERTY CFviGdiLine::a

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiLine.b")]
		[Category("Parameter")]
		//--- //-------------------------------------------
		public virtual Double			b{
			set{
				unsafe{
				
					*( (Double *)((byte *)Body.ToPointer() + 0xd8 )) = (Double)( value );
				}//	set
			}
			get{

				unsafe{

					return *((Double *)((byte *)Body.ToPointer() + 0xd8 ));

				}
			}//	get
		}// PROPERTY CFviGdiLine::b

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiLine.c")]
		[Category("Parameter")]
		//--- //-------------------------------------------
		public virtual Double			c{
			set{
				unsafe{
				
					*( (Double *)((byte *)Body.ToPointer() + 0xe0 )) = (Double)( value );


				}//	set
			}
			get{

				unsafe{

					return *((Double *)((byte *)Body.ToPointer() + 0xe0 ));

				}
			}//	get
		}// PROPERTY CFviGdiLine::c

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiLine.Size")]
		[Category("Parameter")]
		//--- //-------------------------------------------
		public virtual Size				Size{
			get{
				unsafe{
					// Reads the Width and Height fields of the native struct directly.
					CFvGdiLine* p = (CFvGdiLine *)( this.Body.ToPointer() );
					return new Size( p->Width, p->Height );
				}
			}
			// Unlike a, b and c, which are written straight to memory, Size goes through a native
			// call that reports success as a Boolean.
			set{
				unsafe{

					// If the native side rejects the size, the setter throws error code 11.
					if ( !global.CFvGdiLine_SetSize( (CFvGdiLine *)( this.Body.ToPointer() ), value.Width, value.Height ) )
                        throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiLine::Size::set" );
                        

				}
			}//	set
		}// PROPERTY CFviGdiLine::Size

		#endregion


		#endregion

		#region	"Conversion" ...not ref.

		#region	"//-------------------------------------------------------------------------"
		//--- //-------------------------------------------


		static public explicit operator CFviGdiLine( CFviLine	src )
		{
			// Explicit conversion from a plain CFviLine, through the constructor that takes one.
			return ( new CFviGdiLine( src ) );
		}	// public static explicit operator CFviGdiLine(CFviLine	src )


		//--- //-------------------------------------------

		static public explicit operator CFviLine( CFviGdiLine	src )
		{
			// The reverse conversion goes through ToCFviLine, so only a, b and c survive; Size and
			// Position are dropped.
			return ( src.ToCFviLine() );
		}	// public static explicit operator CFviLine(CFviGdiLine	src )


		#endregion

		//--- //-------------------------------------------

		#region	"to CFviLine"
		public virtual CFviLine			ToCFviLine()
		{
			CFviLine	ret;
			
			// Builds the plain line from the three stored Doubles alone.
			ret			= new CFviLine(
							this.a,
						
							this.b,
							this.c
							);

			return ret;

		}// Method CFviGdiLine::ToCFviLine
		#endregion

		#endregion
		#region uniqes

		unsafe internal CFvGdiLine				* _fvcl()
		{
			// Returns the body pointer typed as the native line for internal callers. It is only
			// as valid as Body itself.
			return (CFvGdiLine *)(Body.ToPointer());
		}
		#endregion
		#region	"オブジェクトの解放"
		private void _Destructor()
		{
		}
		//---------------------------------------------------------------------------
		// オブジェクトの解放
		//--------------------------------------------------
		// マネージオブジェクトとアンマネージオブジェクトの解放
		//--------------------------------------------------
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( Boolean disposing )
		{
			// On explicit disposal the empty _Destructor runs before the base release; on
			// finalization only the base release runs.
			if ( disposing ){
				_Destructor();
				base.Dispose( true );
			}
			else{
				base.Dispose( false );
			}
		}
		#endregion
	}

}
