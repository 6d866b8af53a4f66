/*
 * Wraps a native GDI ellipse reached through the Body pointer. Its center, axes, fill settings and
 * arc angles are properties that read and write that native memory directly, either at fixed byte
 * offsets or through exported global functions. Copying, equality and serialization all go through
 * those properties, so they see the live native values at call time. Drawing, clipping and hit
 * testing are left to the base figure, and a CFviException from them is rethrown with this class's
 * location string. Interactive editing maps a grip value to a cursor shape, and when a handle is
 * dragged it rebuilds the axes and center from the figure's clip rectangle in its unrotated frame.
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
using FVCL.Data;
using FVCL.GDI;
using FVIL.Data;

namespace FVIL.GDI
{
	[Serializable()]
	public partial class CFviGdiEllipse : CFviGdiFigure , IXmlSerializable
	{
		public const int DataID = 16;

		#region "オブジェクトのコンストラクタ"

		internal void _Constructor()
		{
		}

		//---------------------------------------------------------------------------
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviGdiEllipse( IntPtr body ) : base( body ){
		}
		#endregion

		#region "Serialization and XML methods"
		/// <summary>
		/// The base figure's entries go in first, then nine ellipse values keyed by their property
		/// names. Each value is read from the native body when this runs, so the stored data
		/// reflects the current native state rather than any cached copy.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context ){
			base.GetObjectData( info, context );
		
		
			Double			X;
			Double			Y;
			Double			AxisX;
			Double			AxisY;
			Color			FillColor;
			Boolean			FillEnable;
			Byte			FillAlpha;
			CFviAngle		ArcStAngle;
			CFviAngle		ArcEdAngle;



			X		= this.X;
			info.AddValue( "X",			X );

			Y		= this.Y;
			info.AddValue( "Y",			Y );


			AxisX	= this.AxisX;
			info.AddValue( "AxisX",		AxisX );

			AxisY	= this.AxisY;
			info.AddValue( "AxisY",		AxisY );


			FillColor	= this.FillColor;
			info.AddValue( "FillColor", FillColor );

			FillEnable	= this.FillEnable;
			info.AddValue( "FillEnable",FillEnable );

			FillAlpha	= this.FillAlpha;
			info.AddValue( "FillAlpha", FillAlpha );


			ArcStAngle	= this.ArcStAngle;
			info.AddValue( "ArcStAngle",ArcStAngle);

			ArcEdAngle	= this.ArcEdAngle;
			info.AddValue( "ArcEdAngle",ArcEdAngle);
						
			
			return;
		}	// public override void GetObjectData( SerializationInfo info, StreamingContext context )


		#endregion
		#region "オブジェクトの制作と解放"

		//---------------------------------------------------------------------------
		// オブジェクトの生成時(newが呼ばれた際)
		//--------------------------------------------------
		#region "	コンストラクタ"
public override object Clone(){
			// Fills a fresh instance through CopyFrom(object). Because the source has exactly this
			// type, the same-type branch runs and copies the base state plus every ellipse
			// property.
			CFviGdiEllipse obj		= new CFviGdiEllipse();

			return obj.CopyFrom( this );
		}	// public override object Clone()



		//--------------------------------------------------
		#endregion
		#region "	オブジェクトのコピーを作る"

		//---------------------------------------------------------------------------
		// オブジェクトのコピーを作る
		//--------------------------------------------------
		#region	"		CFviGdiEllipse 型"

		//--------------------------------------------------
		//--- //-------------------------------------------
		public virtual CFviGdiEllipse CopyFrom( CFviEllipse src ){
		
			CFviPoint		pos;
			CFviAngle		ang;


			// Copies only the geometric part of a plain CFviEllipse: center, both axes and the
			// rotation angle. Fill settings and arc angles keep whatever values they already had.
			// Center is written through its setter, which stores X and then Y.
			pos			= src.Center;
			this.Center	= pos;

			AxisX		= src.AxisX;
			AxisY		= src.AxisY;

			ang			= src.Angle;
			this.Angle	= ang;
			
			return this;

		}//	public override object CopyFrom( CFviEllipse src )

		//--------------------------------------------------
		#endregion
		//--------------------------------------------------
		//--- //-------------------------------------------
		public override object CopyFrom( object @object ){

			// Copying from itself returns at once, so no native field is read and rewritten onto
			// itself.
			if( object.ReferenceEquals( @object, this ) ) return this;
			// A null source is rejected with INVALID_PARAMETER instead of being ignored.
			if( object.ReferenceEquals( @object, null ) )
				throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiEllipse::CopyFrom" );


			// IsInstanceOfType accepts this exact type or any subclass of it. A derived ellipse
			// can therefore be the source, but a plain base-class figure cannot take this branch.
			if( this.GetType().IsInstanceOfType( @object ) ){

				// Base state is copied first, and the ellipse properties below are then written
				// over it.
				base.CopyFrom( @object );

				CFviGdiEllipse figure	= (CFviGdiEllipse)@object;

				
				this.X		= figure.X;
				this.Y		= figure.Y;

				this.AxisX	= figure.AxisX;
				this.AxisY	= figure.AxisY;

				this.FillColor	= figure.FillColor;
				this.FillEnable	= figure.FillEnable;
				this.FillAlpha	= figure.FillAlpha;

				this.ArcStAngle	= figure.ArcStAngle;
				this.ArcEdAngle	= figure.ArcEdAngle;
				
			}
			else if( typeof(CFviEllipse).IsInstanceOfType( @object ) )
			{
				// A plain CFviEllipse goes through the typed overload, which copies geometry only.
				// Any other object falls through to the base class copy.
				this.CopyFrom( (CFviEllipse)@object );
			}
			else base.CopyFrom( @object );

			return this;
		}	// public override object CopyFrom( object @object )

		//--------------------------------------------------
		#endregion



		//==== //=================================================================================
		public static Boolean			operator == ( CFviGdiEllipse ope1, CFviGdiEllipse ope2 ){
			// A null left side equals only a null right side. Otherwise Equals decides, and it
			// returns false for a null right side because IsInstanceOfType(null) is false.
			if ( object.ReferenceEquals( ope1, null ) )
				return object.ReferenceEquals( ope2, null );

			return ope1.Equals( ope2 );
		}
		//==== //=================================================================================
		public static Boolean			operator != ( CFviGdiEllipse ope1, CFviGdiEllipse ope2 ){
			return !( ope1 == ope2 );
		}


		//==== //=================================================================================
		public override bool			Equals( object @object ){

			Double							X;
			Double							Y;
			Double							AxisX;
			Double							AxisY;
			Color							FillColor;
			Boolean							FillEnable;
			Byte							FillAlpha;
			CFviAngle						ArcStAngle;
			CFviAngle						ArcEdAngle;




			// Inside the try, every ellipse value must match before base.Equals gives the final
			// answer. Doubles are compared exactly, so values that differ only by rounding count
			// as different.
			try{
				// The type test runs before the cast, so null or an unrelated type yields false
				// without throwing.
				if ( !( this.GetType().IsInstanceOfType( @object ) ) ) return false;

				CFviGdiEllipse	ope2		= (CFviGdiEllipse)( @object );
	
	
				X		= ope2.X;
				if( this.X != X ) return false;

				Y		= ope2.Y;
				if( this.Y != Y ) return false;
				

				AxisX	= ope2.AxisX;
				if( this.AxisX != AxisX ) return false;

				AxisY	= ope2.AxisY;
				if( this.AxisY != AxisY ) return false;


				FillColor	= ope2.FillColor;
				if( this.FillColor != FillColor ) return false;

				FillEnable	= ope2.FillEnable;
				if( this.FillEnable != FillEnable ) return false;

				FillAlpha	= ope2.FillAlpha;
				if( this.FillAlpha != FillAlpha ) return false;



				ArcStAngle	= ope2.ArcStAngle;
				if( this.ArcStAngle != ArcStAngle ) return false;

				ArcEdAngle	= ope2.ArcEdAngle;
				if( this.ArcEdAngle != ArcEdAngle ) return false;




				//--- //-------------------------------------------
				return ( base.Equals( @object ) );
			}catch ( System.Exception e ){  };

			// Reached only when a getter or comparison threw. The exception is swallowed and the
			// objects are reported as unequal.
			return false;
		}
		/// <summary>
		/// Every instance returns the same hash code, which stays consistent with Equals whatever
		/// the property values are.
		/// </summary>
		public override int				GetHashCode( ){
			return 0;
		}
		//--------------------------------------------------
		#endregion
		#region "オブジェクトのシリアライズ"
		//--------------------------------------------------
		//--- //-------------------------------------------
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void			SaveToBody( ){
			// The properties shown here read and write the native body directly, so this override
			// adds nothing to what the base saves.
			base.SaveToBody();
		}	// public override void SaveToBody( )


		//--- //-------------------------------------------
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void			LoadFromBody( ){
			// Likewise there is no managed copy of the ellipse values to refresh, so loading is
			// left wholly to the base.
			base.LoadFromBody();
		}	// public override void LoadFromBody( )

		//--------------------------------------------------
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
				// The base figure does the drawing. A CFviException is rethrown with the same
				// error code but this class's location string, while other exception types pass
				// through unchanged.
				return base.Play(hdc, magnification);
			}
			catch( CFviException e)
			{
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiEllipse::Play");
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
				// Same wrapping as the HDC overload, for drawing onto a GDI+ Graphics.
				return base.Play( graphics, magnification );
			}
			catch( CFviException e ){
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiEllipse::Play" );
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
				// The bounding box comes from the base figure; only the location string of a
				// failure is changed here.
				to_return	= base.GetClipRect();
			}
			catch( CFviException e )
			{
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiEllipse::GetClipRect" );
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
				// Hit testing against the focus marks is left to the base figure; only the error
				// location is relabelled.
				to_return	= base.CheckFocusMarkPosition( mouse, margin );
			}
			catch( CFviException e )
			{
				throw new CFviException( e.ErrorCode, "FVIL::GDI::CFviGdiEllipse::CheckFocusMarkPosition" );
			}

			return to_return;

		}	// public override Int32 CheckFocusMarkPosition( CFviPoint mouse, Double margin )

		//--------------------------------------------------
		#endregion
		//--------------------------------------------------
		//---------------------------------------------------------------------------
		//--------------------------------------------------
		#region "	GrabとAnchorのカーソル形状設定"
		//--- //-------------------------------------------
		public override void ChangeCursor( Object sender, System.Windows.Forms.MouseEventArgs e, Int32 grip_position ){

			System.Windows.Forms.Control	_sender;
			
			// The sender must be a Control, or this cast throws InvalidCastException.
			_sender	= (System.Windows.Forms.Control)sender;

			// Bits 0x10 and 0x20 are cleared before one is subtracted, so they never affect the
			// cursor. For example, grip 0x34 becomes 4, giving dir 3 and SizeWE. A grip of 0 gives
			// dir -1, which matches no case.
			Int32	dir	= (grip_position & ~0x30) - 1;

			// After masking, grip values 1 and 4 give SizeWE, 2 and 8 give SizeNS, 3 and 12 give
			// SizeNWSE, 6 and 9 give SizeNESW, and 15 gives SizeAll. The remaining listed cases,
			// and any value outside 1 to 15, leave the cursor unchanged.
			switch( dir ){
					case 0:
					case 3:
						_sender.Cursor	= System.Windows.Forms.Cursors.SizeWE;
						break;
					case 1:
					case 7:
						_sender.Cursor	= System.Windows.Forms.Cursors.SizeNS;
						break;
					case 2:
					case 11:
						_sender.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
						break;
					case 4:
						break;
					case 5:
					case 8:
						_sender.Cursor	= System.Windows.Forms.Cursors.SizeNESW;
						break;
					case 6:
						break;
					case 9:
						break;
					case 10:
						break;
					case 12:
						break;
					case 13:
						break;
					case 14:
						_sender.Cursor	= System.Windows.Forms.Cursors.SizeAll;
						break;
			}
		}

		//--- //-------------------------------------------
		//--------------------------------------------------
		//--- //-------------------------------------------
		public override bool			ModifyFigure( CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info ){


			Int32						_grip;


			//==== //=================================================================================
			_grip	= mouse_info.GripPosition;
			// Zero means no handle was grabbed, so nothing changes and false is returned.
			if ( _grip == 0 ) return false;

			//==== //=================================================================================
			RectPosition	flags		= (RectPosition)_grip;
			// When every RectPosition.ALL bit is set, the drag is a whole-figure move rather than
			// a resize.
			if( ((flags & RectPosition.ALL) == RectPosition.ALL) ) return MoveFigure( current, mouse_info, key_info );

			// The rotation pivot is the stored position plus its axis offset. The drag point is
			// rotated by the negative angle around that pivot, so the edge updates below work in
			// the figure's unrotated frame.
			CFviPoint		cent		= mouse_info.Position + mouse_info.Axis;
			CFviAngle		ang			= mouse_info.Angle * -1;

			CFviPoint		rpos		= Math.Rotate( current, cent, ang );

			// The current bounding box supplies the edges that are not being dragged.
			CFviRectangle	clip		= this.GetClipRect();


			// Right wins over Left, and Bottom wins over Top, if both bits are set. An edge with
			// no flag keeps its clip value.
			if( ( flags & RectPosition.Right  ) != 0 )		clip.Right	= rpos.X;
			else if( ( flags & RectPosition.Left   ) != 0 )	clip.Left	= rpos.X;

			if( ( flags & RectPosition.Bottom ) != 0 )		clip.Bottom	= rpos.Y;
			else if( ( flags & RectPosition.Top    ) != 0 )	clip.Top	= rpos.Y;

			//==== //=================================================================================
			Double				axis_x	= ( clip.Width  * 0.5 );
			// Half the new width and height become the two axes, so the ellipse stays inscribed in
			// the edited box.
			Double				axis_y	= ( clip.Height * 0.5 );

			this.AxisX	= axis_x;
			this.AxisY	= axis_y;
			// The new center is the box's midpoint. For example, with Left at 0 and Right dragged
			// to 140, the center X becomes (0 + 140) * 0.5 = 70.
			this.Center	= new CFviPoint( ( clip.Left + clip.Right ) * 0.5, ( clip.Top + clip.Bottom ) * 0.5 );



			// For a rotated figure, Axis is reset to the old pivot minus the new center (Position
			// returns Center). Position + Axis then equals the old pivot again, so the figure
			// keeps turning about the same point.
			if( ang.Degree != 0 ){
				CFviPoint		new_pos	= ( cent - this.Position );
				this.Axis				= new_pos;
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
		#region "	Property",

		#region	"		共通パラメータ",
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.Position")]
		[Category("Base Parameters")]

		//--- //-------------------------------------------

		public override CFviPoint					Position{
			set{
				// Position is an alias for Center, so setting either one writes the same X and Y
				// fields.
				Center			= value;
			}//	set
			get{
				return Center;
			}//	get
		}// PROPERTY CFviGdiEllipse::Position
		#endregion

		#region	"		データ本体"
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.X")]
		[Category("Parameters 1")]
		//--- //-------------------------------------------
		public virtual Double			X{
			// X is a Double stored directly at byte offset 0xe0 of the native body, with no range
			// check.
			set{
				unsafe{
				
					*( (Double *)((byte *)Body.ToPointer() + 0xe0 )) = (Double)( value );


				}
			}//	set
			get{

				unsafe{

					return *( (Double *)((byte *)Body.ToPointer() + 0xe0 ));

				}
			}//	get
		}// PROPERTY CFviGdiEllipse::X

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.Y")]
		[Category("Parameters 1")]
		//--- //-------------------------------------------
		public virtual Double			Y{
			// Y is the Double stored right after X, at byte offset 0xe8.
			set{
				unsafe{
				
					*( (Double *)((byte *)Body.ToPointer() + 0xe8 )) = (Double)( value );


				}//	set
			}
			get{

				unsafe{

					return *( (Double *)((byte *)Body.ToPointer() + 0xe8 ));

				}
			}//	get
		}// PROPERTY CFviGdiEllipse::Y

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.Center")]
		[Category("Parameters 1")]
		//--- //-------------------------------------------
		public virtual CFviPoint		Center{
			set{
				// Setting Center writes X and then Y through their setters.
				X				= value.X;
				Y				= value.Y;


			}//	set
			get{

				//==== //=================================================================================
				unsafe{
				
					CFvPoint	*point;

					// The getter reads at 0xd0 plus 0x10 and 0xd0 plus 0x18, that is 0xe0 and
					// 0xe8. This is the same memory X and Y use, so Center always agrees with
					// them.
					point		= (CFvPoint*)((byte *)Body.ToPointer() + 0xd0 );
					return new CFviPoint( *(Double*)((byte *)point + 0x10 ), *(Double*)((byte *)point + 0x18 ) );

				}
			}//	get
		}// PROPERTY CFviGdiEllipse::Center

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.AxisX")]
		[Category("Parameters 1")]
		//--- //-------------------------------------------
		public virtual Double			AxisX{
			// AxisX lives at offset 0xf0 and AxisY at 0xf8. Neither setter checks the sign of the
			// value.
			set{
				unsafe{
				
					*( (Double *)((byte *)Body.ToPointer() + 0xf0 )) = (Double)( value );
				}//	set
			}
			get{

				unsafe{

					return *( (Double *)((byte *)Body.ToPointer() + 0xf0 ));

				}
			}//	get
		}// PROPERTY CFviGdiEllipse::AxisX

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.AxisY")]
		[Category("Parameters 1")]
		//--- //-------------------------------------------
		public virtual Double			AxisY{
			set{
				unsafe{
				
					*( (Double *)((byte *)Body.ToPointer() + 0xf8 )) = (Double)( value );


				}//	set
			}
			get{

				unsafe{

					return *( (Double *)((byte *)Body.ToPointer() + 0xf8 ));

				}
			}//	get
		}// PROPERTY CFviGdiEllipse::AxisY

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.FillEnable")]
		[Category("Visualization")]
		//--- //-------------------------------------------
		public virtual Boolean			FillEnable{
			set{
				unsafe{
				
					// The fill flag is read and written through exported native functions rather
					// than at a byte offset.
					global.CFvGdiEllipse_SetFillEnable( (CFvGdiEllipse *)( this.Body.ToPointer() ), value );


				}//	set
			}
			get{

				unsafe{

					return global.CFvGdiEllipse_GetFillEnable( (CFvGdiEllipse *)( this.Body.ToPointer() ) );

				}
			}//	get
		}// PROPERTY CFviGdiEllipse::FillEnable

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.FillColor")]
		[Category("Visualization")]
		//--- //-------------------------------------------
		public virtual Color			FillColor{
			set{
				unsafe{
					// Packs red into bits 0 to 7, green into bits 8 to 15 and blue into bits 16 to
					// 23, and drops alpha. For example, R 0x12, G 0x34, B 0x56 packs to 0x563412.
					uint	color	= (
										(value.R)
										|	((uint)value.G<<8)
										|	((uint)value.B<<16)
									);
					global.CFvGdiEllipse_SetFillColor( (CFvGdiEllipse *)( this.Body.ToPointer() ), color );


				}//	set
			}
			get{
			
				unsafe{
				
					uint	color	= global.CFvGdiEllipse_GetFillColor( (CFvGdiEllipse *)( this.Body.ToPointer() ) );
					// Unpacks the same layout and always reports full alpha of 255; transparency
					// is held separately in FillAlpha.
					return Color.FromArgb( 255, (byte)color,(byte)(color>>8),(byte)(color>>16) );

				}
			
			}//	get
		}// PROPERTY CFviGdiEllipse::FillColor

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.FillAlpha")]
		[Category("Visualization")]
		//--- //-------------------------------------------
		public virtual Byte				FillAlpha{
			set{
				unsafe{
				
					// The alpha byte has its own native getter and setter, independent of
					// FillColor.
					global.CFvGdiEllipse_SetFillAlpha( (CFvGdiEllipse *)( this.Body.ToPointer() ), value );


				}//	set
			}
			get{

				unsafe{

					return global.CFvGdiEllipse_GetFillAlpha( (CFvGdiEllipse *)( this.Body.ToPointer() ) );

				}
			}//	get
		}// PROPERTY CFviGdiEllipse::FillAlpha

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.ArcStAngle")]
		[Category("Parameters 2")]
		//--- //-------------------------------------------
		public virtual CFviAngle		ArcStAngle{
			set{
				unsafe{
					// The native getter returns a pointer to the start angle, and the setter
					// writes the Radian value straight through that pointer; no separate native
					// setter is called.
					global.CFvGdiEllipse_GetArcStAngle( (CFvGdiEllipse *)( this.Body.ToPointer() ) )->Radian = value.Radian;
				}
			}
			get{
				unsafe{
					//--- //-------------------------------------------
					CFvAngle		*angle;

					angle	= global.CFvGdiEllipse_GetArcStAngle( (CFvGdiEllipse *)( this.Body.ToPointer() ) );

					// A new CFviAngle is built from the native value on each read, so changing the
					// returned object leaves the ellipse untouched; assign the property to change
					// it.
					return new CFviAngle( CFvMath.CFvAngle_GetValue( angle ) );
				}
			}//	get
		}// PROPERTY CFviGdiEllipse::ArcStAngle

		//--- //-------------------------------------------
		[CFviDescription("P:FVIL.GDI.CFviGdiEllipse.ArcEdAngle")]
		[Category("Parameters 2")]
		//--- //-------------------------------------------
		public virtual CFviAngle		ArcEdAngle{
			set{
				unsafe{
					// Uses the same pointer-write pattern as ArcStAngle, for the end angle.
					global.CFvGdiEllipse_GetArcEdAngle( (CFvGdiEllipse *)( this.Body.ToPointer() ) )->Radian = value.Radian;
				}
			}
			get{
				unsafe{
					//--- //-------------------------------------------
					CFvAngle *angle				= global.CFvGdiEllipse_GetArcEdAngle( (CFvGdiEllipse *)( this.Body.ToPointer() ) );
					
					return new CFviAngle( CFvMath.CFvAngle_GetValue( angle ) );
				}
			}//	get
		}// PROPERTY CFviGdiEllipse::ArcEdAngle

		#endregion


		//--- //-------------------------------------------

		#endregion
		#region	"Conversion" ...not ref.

		#region	"//-------------------------------------------------------------------------"
		//--- //-------------------------------------------


		static public explicit operator CFviGdiEllipse( CFviEllipse	src )
		{
			// Explicit conversion from a plain ellipse, through the constructor that takes a
			// CFviEllipse.
			return ( new CFviGdiEllipse( src ) );
		}	// public static explicit operator CFviGdiEllipse(CFviEllipse	src )


		//--- //-------------------------------------------

		static public explicit operator CFviEllipse( CFviGdiEllipse	src )
		{
			// The reverse conversion goes through ToCFviEllipse, so fill and arc settings are not
			// carried over.
			return ( src.ToCFviEllipse() );
		}	// public static explicit operator CFviEllipse(CFviGdiEllipse	src )


		#endregion

		//--- //-------------------------------------------

		#region	"to CFviEllipse"
		public virtual CFviEllipse		ToCFviEllipse()
		{
			CFviEllipse					ret;

			// Builds a plain ellipse from Angle, Center and both axes only.
			CFviAngle				angle			= this.Angle;
			CFviPoint				center			= this.Center;
			
			ret			= new CFviEllipse(
							center,
							(Double)AxisX,
							(Double)AxisY,
							angle
							);
			return ret;
		}// Method CFviGdiEllipse::ToCFviEllipse
		#endregion

		#endregion

		#region uniqe
		unsafe internal CFvGdiEllipse			*_fvcl()
		{
			// Returns the body pointer typed as the native ellipse for internal callers. It is
			// only as valid as Body itself.
			return (CFvGdiEllipse *)(Body.ToPointer());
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
