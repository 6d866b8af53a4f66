/*
 * Wraps a native CFvVectorize2dCone body alongside two managed arrays, a point array and an
 * unsigned-integer index array, allocated by _Constructor. Points and Indexes hand out those same
 * instances and load new contents into them through CopyFrom, never swapping the references.
 * Clone, CopyFrom, Equals and GetObjectData act on these arrays rather than on native memory.
 * Dispose calls Clear when Body is non-zero and then disposes the base.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVCL.CG;


namespace FVIL.CG
{
	[Serializable]

	public partial class CFviVectorize2dCone : CFviObject, IFviCopyable, ICloneable
	{
		/// <summary>
		/// Both arrays are allocated together in _Constructor and stay the same objects for the
		/// life of the instance.
		/// </summary>
		internal PNT_T_ARRAY m_Points;
		internal UINT_ARRAY m_Indexes;
		internal void _Constructor()
		{
			// An exception here propagates to the pointer constructor, which frees the body.
			m_Points = new PNT_T_ARRAY();
			m_Indexes = new UINT_ARRAY();
		}


		internal unsafe FVCL.CG.CFvVectorize2dCone *_fvcl()
		{
			return (FVCL.CG.CFvVectorize2dCone *)Body.ToPointer();
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviVectorize2dCone(System.IntPtr body) : base(body)
		{
			bool rollback_ = false;
			try
			{
				// Called inside the guarded block; a failure leaves rollback_ false so the finally
				// disposes the base.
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

		
		// --- シリアライズ ---//
		[SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
		public override void GetObjectData(
			SerializationInfo info,
			StreamingContext context
			)
		{
			base.GetObjectData( info, context );
			
			// The held arrays are added as objects under their property names.
			info.AddValue( "Points", this.Points );
			info.AddValue( "Indexes", this.Indexes );
		}

		
		// --- データクリア ---//
		private void _OnClear()
		{
			// Clear is only attempted while a body still exists.
			if( Body != IntPtr.Zero )
			{
				Clear();
			}
		}
		
		// --- データコピー ---//
		public virtual object Clone()
		{
			// The clone receives its own arrays from _Constructor, and CopyFrom fills them.
			CFviVectorize2dCone clone = new CFviVectorize2dCone();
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

			// Throws InvalidCastException for another type; null fails on the read of from.Points.
			CFviVectorize2dCone from = ( CFviVectorize2dCone )@object;
			{
				// Goes through the setters, so contents are copied into this object's arrays
				// instead of sharing the source's.
				this.Points = from.Points;
				this.Indexes = from.Indexes;
			}

			return this;
		}


		// --- データ比較 ---//
		public static bool operator ==( CFviVectorize2dCone ope1, CFviVectorize2dCone ope2 )
		{
			// 参照比較も含めて
			if( object.ReferenceEquals( ope1, null ) )
			{
				return object.ReferenceEquals( ope2, null );
			}

			return ope1.Equals( ope2 );
		}

		public static bool operator !=( CFviVectorize2dCone ope1, CFviVectorize2dCone ope2 )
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
				
				CFviVectorize2dCone target = ( CFviVectorize2dCone )@object;

				// Compared with the array types' != operator, points before indexes.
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
			// A single constant for every instance, so equal objects always hash alike.
			return 0;
		}


		// --- データ変換 ---//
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
		[CFviDescription( "P:FVIL.CG.CFviVectorize2dCone.Points" )]
		public virtual PNT_T_ARRAY Points
		{
			set
			{
				// Loads value into the existing array via CopyFrom; the field keeps its reference.
				m_Points.CopyFrom( value );
			}

			get
			{
				// Returns the live held array; edits through it change this object.
				return m_Points;
			}
		}
		
		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviVectorize2dCone.Indexes" )]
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
					// Clears while the body is still present, and the finally runs the base
					// dispose even if Clear throws.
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
