/*
 * Wraps a native ellipse-painting object reached through Body and exposes its ellipse as Figure,
 * which has no managed field: each read converts the native struct at byte offset 32, and each
 * write stores the value back there. Serialization, cloning, copying and equality all combine
 * Figure with the base-class state. Drawing, validity checks and disposal are routed to the base
 * class or the native layer.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace FVIL.Paint
{
	[Serializable()]
	public partial class CFviPaintEllipse
	  : CFviPaintFigure
	{
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public CFviPaintEllipse( IntPtr body )
		  : base(body) {}
		
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		  base.GetObjectData( info, context );
		  // Base state is written first; the figure is then read from native memory at call time
		  // and stored under the key "Figure".
		  info.AddValue( "Figure", Figure );
		}

		public override object Clone()
		{
		  CFviPaintEllipse ret = new CFviPaintEllipse();
		  ret.CopyFrom(this);
		  return ret;
		}

		public override object CopyFrom(object @object)
		{
		  if (object.ReferenceEquals(@object, this))
			return this;

		  base.CopyFrom(@object);
		  // The cast throws InvalidCastException for an argument that is not an ellipse painter;
		  // the figure goes through the setter straight into this body.
		  Figure = ((CFviPaintEllipse)@object).Figure;
		  return this;
		}

		[ return : MarshalAs(UnmanagedType.U1) ]
		public override bool Equals(object @object)
		{
		  // IsInstanceOfType is false for null and for any object not of this runtime type or a
		  // subclass, so such arguments never reach the cast.
		  if (!this.GetType().IsInstanceOfType(@object))
			return false;

		  try
		  {
			// Figures are compared first, and the base state only when they match; any exception
			// during the comparison yields false.
			return Figure != ((CFviPaintEllipse)@object).Figure ? false : base.Equals(@object);
		  }
		  catch(Exception)
		  {
			return false;
		  }

		}

		/// <summary>
		/// A constant hash keeps instances that compare equal hashing alike while Figure changes in
		/// native memory.
		/// </summary>
		public override int GetHashCode()
		{ return 0; }

		[ return : MarshalAs(UnmanagedType.U1) ]
		public static bool operator==(CFviPaintEllipse ope1, CFviPaintEllipse ope2)
		{
		  if (object.ReferenceEquals(ope1, null))
			return object.ReferenceEquals(ope2, null);
		 
		  return ope1.Equals(ope2);
		}

		[ return : MarshalAs(UnmanagedType.U1) ]
		public static bool operator!=(CFviPaintEllipse ope1, CFviPaintEllipse ope2)
		{
		  return !(ope1 == ope2);
		}

		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override void SaveToBody()
		{
		  base.SaveToBody();		 
		}

		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override void LoadFromBody()
		{
		  base.LoadFromBody ();		 
		}

		public unsafe override void Draw(FVIL.Data.CFviImage image)
		{
		  try
		  {
			base.Draw (image);
		  }
		  catch(CFviException e)
		  {
			// Keeps the error code but names this method as the location; other exception types
			// pass through unchanged.
			throw new CFviException( e.ErrorCode, "FVIL::Paint::CFviPaintEllipse::Draw" );
		  }
		}

		public unsafe static int CheckValidity(FVIL.Data.CFviImage image)
		{
		  return FVCL.Paint.CFvPaintEllipse.CheckValidity (image._fvcl ());
		}

		[ Category("Parameter"), CFviDescription("P:FVIL.Paint.CFviPaintEllipse.Figure") ]
		public virtual unsafe FVIL.Data.CFviEllipse Figure
		{
		  get
		  {
			FVCL.Data.CFvEllipse* _str = (FVCL.Data.CFvEllipse*)((long)Body.ToPointer () + 32);
			return FviConvert.ToEllipse( _str );
		  }
		  set
		  {
			FviConvert.ToNative( value, (FVCL.Data.CFvEllipse*)((long)Body.ToPointer () + 32) );
		  }
		}

		internal unsafe FVCL.Paint.CFvPaintEllipse* _fvcl()
		{
		  return (FVCL.Paint.CFvPaintEllipse*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
		{
		  if ( A_0 )
			{
			  try
				{
				}
			  finally
				{
				  base.Dispose( true );
				}
			}
		  else
			base.Dispose( false );
		}

	}
}
