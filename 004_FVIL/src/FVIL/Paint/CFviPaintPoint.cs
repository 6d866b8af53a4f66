/*
 * Wraps a native point-painting object through Body, with the point's X and Y kept at byte offset
 * 32 of that memory. Figure builds a new CFviPoint from them on each get and writes both
 * coordinates back on each set. Changing a returned point therefore leaves the body alone until
 * the point is assigned back. Copying, cloning, serialization and equality combine this point with
 * the base-class state, and drawing and disposal go to the base.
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
	public partial class CFviPaintPoint
	  : CFviPaintFigure
	{
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public CFviPaintPoint( IntPtr body )
		  : base(body) {}
		
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		  base.GetObjectData( info, context );
		  // The point is read fresh from native memory when serialization runs.
		  info.AddValue( "Figure", Figure );
		}

		public override object Clone()
		{
		  CFviPaintPoint ret = new CFviPaintPoint();
		  ret.CopyFrom(this);
		  return ret;
		}

		public override object CopyFrom(object @object)
		{
		  if (object.ReferenceEquals(@object, this))
			return this;

		  base.CopyFrom(@object);
		  // Assigning through the setter writes X and Y into this body; the base state was already
		  // copied above.
		  Figure = ((CFviPaintPoint)@object).Figure;
		  return this;
		}

		[ return : MarshalAs(UnmanagedType.U1) ]
		public override bool Equals(object @object)
		{
		  if (!this.GetType().IsInstanceOfType(@object))
			return false;

		  try
		  {
			// Points are compared before the base state, and a failing cast or comparison is
			// caught and reported as false.
			return Figure != ((CFviPaintPoint)@object).Figure ? false : base.Equals(@object);
		  }
		  catch(Exception)
		  {
			return false;
		  }

		}

		/// <summary>
		/// Every instance returns zero, so equal instances always hash alike even while their point
		/// changes in native memory.
		/// </summary>
		public override int GetHashCode()
		{ return 0; }

		[ return : MarshalAs(UnmanagedType.U1) ]
		public static bool operator==(CFviPaintPoint ope1, CFviPaintPoint ope2)
		{
		  if (object.ReferenceEquals(ope1, null))
			return object.ReferenceEquals(ope2, null);
		 
		  return ope1.Equals(ope2);
		}

		[ return : MarshalAs(UnmanagedType.U1) ]
		public static bool operator!=(CFviPaintPoint ope1, CFviPaintPoint ope2)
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
			throw new CFviException( e.ErrorCode, "FVIL::Paint::CFviPaintPoint::Draw" );
		  }
		}

		public unsafe static int CheckValidity(FVIL.Data.CFviImage image)
		{
		  // Returns the native check's integer result for the image unchanged.
		  return FVCL.Paint.CFvPaintPoint.CheckValidity (image._fvcl ());
		}

		[ Category("Parameter"), CFviDescription("P:FVIL.Paint.CFviPaintPoint.Figure") ]
		public virtual unsafe FVIL.Data.CFviPoint Figure
		{
		  get
		  {
			FVCL.Data.CFvPoint* _ptr = (FVCL.Data.CFvPoint*)((long)Body.ToPointer () + 32);
			return new FVIL.Data.CFviPoint( _ptr->X, _ptr->Y );
		  }
		  set
		  {
			FVCL.Data.CFvPoint* _ptr = (FVCL.Data.CFvPoint*)((long)Body.ToPointer () + 32);
			_ptr->X = value.X;
			_ptr->Y = value.Y;
		  }
		}

		internal unsafe FVCL.Paint.CFvPaintPoint* _fvcl()
		{
		  return (FVCL.Paint.CFvPaintPoint*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
		{
		  // When disposing, base.Dispose(true) runs in a finally, so it runs even if anything in
		  // the try throws; otherwise base.Dispose(false) handles the non-disposing call.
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
