/*
 * Holds a point array and an unsigned-integer index array as managed members beside a native
 * CFvVectorize2dDP body. _Constructor allocates both arrays once, and the properties expose those
 * instances and fill them by CopyFrom. Clone, CopyFrom, equality and serialization all operate on
 * these arrays. Dispose clears while Body is non-zero, then disposes the base.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVCL.CG;


namespace FVIL.CG
{
	[Serializable]

	public partial class CFviVectorize2dDP : CFviObject, IFviCopyable, ICloneable
	{
		/// <summary>
		/// Never reassigned after _Constructor, so references handed out by the getters stay valid.
		/// </summary>
		internal PNT_T_ARRAY m_Points;
		internal UINT_ARRAY m_Indexes;
		internal void _Constructor()
		{
			m_Points = new PNT_T_ARRAY();
			m_Indexes = new UINT_ARRAY();
		}


		internal unsafe FVCL.CG.CFvVectorize2dDP *_fvcl()
		{
			return (FVCL.CG.CFvVectorize2dDP *)Body.ToPointer();
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviVectorize2dDP(System.IntPtr body) : base(body)
		{
			// Set to true only after _Constructor returns; a throw leaves it false, so the body is
			// freed and the base disposed.
			bool rollback_ = false;
			try
			{
				// This is the only step that can fail, in allocating the two arrays.
				_Constructor();
				rollback_ = true;
			}
			catch( Exception ex )
			{
				_free_body();
				throw ex;
			}
			finally
			{
				if( !rollback_ )
				{
					base.Dispose( true );
				}
			}
		}

		[SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
		public override void GetObjectData(
			SerializationInfo info,
			StreamingContext context
			)
		{
			base.GetObjectData( info, context );
			
			// Stores the held array objects themselves.
			info.AddValue( "Points", this.Points );
			info.AddValue( "Indexes", this.Indexes );
		}

		private void _OnClear()
		{
			// Avoids calling Clear once the body pointer is zero.
			if( Body != IntPtr.Zero )
			{
				Clear();
			}
		}
		public virtual object Clone()
		{
			CFviVectorize2dDP clone = new CFviVectorize2dDP();
			clone.CopyFrom( this );
			return clone;
		}

		public virtual object CopyFrom( object @object )
		{
			// 引数チェック
			if( object.ReferenceEquals( @object, this ) )
			{
				return this;
			}

			// A mismatched type throws InvalidCastException; null fails at from.Points.
			CFviVectorize2dDP from = ( CFviVectorize2dDP )@object;
			{
				// The setters copy the source contents into this object's own arrays.
				this.Points = from.Points;
				this.Indexes = from.Indexes;
			}

			return this;
		}

		public static bool operator ==( CFviVectorize2dDP ope1, CFviVectorize2dDP ope2 )
		{
			// 参照比較も含めて
			if( object.ReferenceEquals( ope1, null ) )
			{
				return object.ReferenceEquals( ope2, null );
			}

			return ope1.Equals( ope2 );
		}

		public static bool operator !=( CFviVectorize2dDP ope1, CFviVectorize2dDP ope2 )
		{
			return !( ope1 == ope2 );
		}

		public override bool Equals( object @object )
		{
			if( !this.GetType().IsInstanceOfType( @object ) )
			{
				return false;
			}

			try
			{
				
				CFviVectorize2dDP target = ( CFviVectorize2dDP )@object;

				// Relies on the array types' != operator, checking points before indexes.
				if( this.Points != target.Points )
				{
					return false;
				}
				if( this.Indexes != target.Indexes )
				{
					return false;
				}
				
				return base.Equals( @object );
			}
			catch( Exception )
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Constant 0, so equal instances always share a hash.
			return 0;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviVectorize2dDP.Points" )]
		public virtual PNT_T_ARRAY Points
		{
			set
			{
				// Copies into the existing array; the reference stays the same.
				m_Points.CopyFrom( value );
			}

			get
			{
				// Hands out the held instance itself, not a copy.
				return m_Points;
			}
		}
		
		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviVectorize2dDP.Indexes" )]
		public virtual UINT_ARRAY Indexes
		{
			set
			{
				m_Indexes.CopyFrom( value );
			}

			get
			{
				return m_Indexes;
			}
		}


		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing == true )
			{
				try
				{
					// The finally disposes the base even if Clear throws.
					_OnClear();
					
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}

	}
}
