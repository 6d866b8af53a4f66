/*
 * Wraps a native polyline-painting object reached through Body, exposing a managed polyline Figure
 * held in m_Figure and a curve mode stored in the native object. SaveToBody rebinds m_Figure to a
 * non-owning wrapper over the native polyline at byte offset 32 of the body. Once it is rebound,
 * Figure's setter, which copies into m_Figure, writes into that memory. CurveMode and
 * GetCurveRequireCount call the native object directly, and a mode the native setter rejects
 * throws. Dispose clears the polyline before the base releases the body.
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
	public partial class CFviPaintPolyline
	  : CFviPaintFigure
	{
		/// <summary>
		/// Holds the wrapper that Figure returns; after SaveToBody it points into native body
		/// memory and does not own that memory.
		/// </summary>
		protected FVIL.Data.CFviPolyline m_Figure;
		
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public CFviPaintPolyline( IntPtr body )
		  : base(body) {}
		
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		  base.GetObjectData( info, context );
		  object m_Figure_value = Figure;
		  info.AddValue( "Figure", m_Figure_value );
		  object _CurveMode_value = CurveMode;
		  info.AddValue( "CurveMode", _CurveMode_value );
		}
				
		private void ClearFigure()
		{
		  // With a zero body there is no native polyline to clear, so this step is skipped.
		  if (Body != IntPtr.Zero)
			Figure.Clear();
		}

		public override object Clone()
		{
		  CFviPaintPolyline ret = new CFviPaintPolyline();
		  ret.CopyFrom(this);
		  return ret;
		}

		public override object CopyFrom(object @object)
		{
		  if (object.ReferenceEquals(@object, this))
			return this;

		  base.CopyFrom(@object);
		  CFviPaintPolyline obj = (CFviPaintPolyline)@object;
		  Figure = obj.Figure;
		  // Figure is copied before CurveMode, and both after the base state; CurveMode's setter
		  // throws CFviException if the native object rejects the mode.
		  CurveMode = obj.CurveMode;
		  return this;
		}

		[ return : MarshalAs(UnmanagedType.U1) ]
		public override bool Equals(object @object)
		{
		  if (!this.GetType().IsInstanceOfType(@object))
			return false;

		  try
		  {
			CFviPaintPolyline obj = (CFviPaintPolyline)@object;
			if (Figure != obj.Figure)
			  return false;

			if (CurveMode != obj.CurveMode)
			  return false;

			return base.Equals(@object);
		  }
		  catch(Exception)
		  {
			return false;
		  }

		}

		public override int GetHashCode()
		{ return 0; }

		[ return : MarshalAs(UnmanagedType.U1) ]
		public static bool operator==(CFviPaintPolyline ope1, CFviPaintPolyline ope2)
		{
		  if (object.ReferenceEquals(ope1, null))
			return object.ReferenceEquals(ope2, null);
		 
		  return ope1.Equals(ope2);
		}

		[ return : MarshalAs(UnmanagedType.U1) ]
		public static bool operator!=(CFviPaintPolyline ope1, CFviPaintPolyline ope2)
		{
		  return !(ope1 == ope2);
		}

		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public unsafe override void SaveToBody()
		{
		  base.SaveToBody();		 
		  // Rebinding happens only when m_Figure wraps some other address, so repeated calls keep
		  // the existing wrapper.
		  if ((long)m_Figure.Body.ToPointer () != (long)Body.ToPointer () + 32)
			{
			  FVIL.Data.CFviPolyline _Body_m_Figure = ( new FVIL.Data.CFviPolyline( new IntPtr((long)Body.ToPointer () + 32) ) );
			  m_Figure = ( _Body_m_Figure );
			  // DenyDisposeBody stops the wrapper from releasing memory that belongs to this
			  // object's body.
			  _Body_m_Figure.DenyDisposeBody = true;
			}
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
			throw new CFviException( e.ErrorCode, "FVIL::Paint::CFviPaintPolyline::Draw" );
		  }
		}

		public unsafe static int CheckValidity(FVIL.Data.CFviImage image)
		{
		  return FVCL.Paint.CFvPaintPolyline.CheckValidity (image._fvcl ());
		}

		[ Category("Parameter"), CFviDescription("P:FVIL.Paint.CFviPaintPolyline.Figure") ]
		public virtual unsafe FVIL.Data.CFviPolyline Figure
		{
		  set
		  { m_Figure.CopyFrom(value); }

		  get
		  { return m_Figure; }

		}

		[ Category("Parameter"), CFviDescription("P:FVIL.Paint.CFviPaintPolyline.CurveMode") ]
		public virtual unsafe CurveMode CurveMode
		{
		  set
		  {
			// A false return from the native setter is reported as INVALID_PARAMETER.
			if (!((FVCL.Paint.CFvPaintPolyline*)Body.ToPointer ())->SetCurveMode ((int)value))
			  throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Paint::CFviPaintPolyline::CurveMode::set" );
		  }

		  get
		  { return (CurveMode)((FVCL.Paint.CFvPaintPolyline*)Body.ToPointer ())->GetCurveMode (); }

		}

		public virtual unsafe int GetCurveRequireCount()
		{
		  return ((FVCL.Paint.CFvPaintPolyline*)Body.ToPointer ())->GetCurveRequireCount ();
		}

		internal unsafe FVCL.Paint.CFvPaintPolyline* _fvcl()
		{
		  return (FVCL.Paint.CFvPaintPolyline*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
		{
		  if ( A_0 )
			{
			  try
				{
				  // The polyline is cleared inside the try, so base.Dispose(true) in the finally
				  // still runs if clearing throws.
				  ClearFigure();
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
