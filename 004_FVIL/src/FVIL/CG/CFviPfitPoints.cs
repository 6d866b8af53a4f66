/*
 * Wraps a native CFvPfitPoints body and pairs it with two managed arrays, a point array and a
 * double array, created in _Constructor. The properties return those held array instances and copy
 * incoming arrays into them, so each object keeps the same array objects for its lifetime.
 * Copying, comparing and serialization work on these arrays rather than on the native memory. On
 * Dispose, Clear is called while Body is still non-zero, and the base class is disposed
 * afterwards.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVCL.CG;


namespace FVIL.CG
{
	[Serializable]

	public partial class CFviPfitPoints : CFviObject, IFviCopyable, ICloneable
	{
		/// <summary>
		/// Created once by _Constructor; the properties never replace these references.
		/// </summary>
		internal DPNT_T_ARRAY m_Points;
		internal DOUBLE_ARRAY m_Errors;
		internal void _Constructor()
		{
			// If either allocation throws, the pointer constructor frees the body.
			m_Points = new DPNT_T_ARRAY();
			m_Errors = new DOUBLE_ARRAY();
		}


		internal unsafe FVCL.CG.CFvPfitPoints *_fvcl()
		{
			return (FVCL.CG.CFvPfitPoints *)Body.ToPointer();
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviPfitPoints(System.IntPtr body) : base(body)
		{
			bool rollback_ = false;
			try
			{
				// Runs inside the guarded block, so a failure here leaves rollback_ false and
				// triggers the cleanup path.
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
			
			// Adds the held array objects themselves under "Points" and "Errors".
			info.AddValue( "Points", this.Points );
			info.AddValue( "Errors", this.Errors );
		}

		
		// --- データクリア ---//
		private void _OnClear()
		{
			// Skips Clear when Body is zero.
			if( Body != IntPtr.Zero )
			{
				Clear();
			}
		}
		
		// --- データコピー ---//
		public virtual object Clone()
		{
			// Creates a new instance and fills its own arrays through CopyFrom.
			CFviPfitPoints clone = new CFviPfitPoints();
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

			// A wrong type throws InvalidCastException; null fails when from.Points is read.
			CFviPfitPoints from = ( CFviPfitPoints )@object;
			{
				// These go through the setters, so this object's arrays receive the source
				// contents through CopyFrom; the source arrays are never shared.
				this.Points = from.Points;
				this.Errors = from.Errors;
			}

			return this;
		}


		// --- データ比較 ---//
		public static bool operator ==( CFviPfitPoints ope1, CFviPfitPoints ope2 )
		{
			// 参照比較も含めて
			if( object.ReferenceEquals( ope1, null ) )
			{
				return object.ReferenceEquals( ope2, null );
			}

			return ope1.Equals( ope2 );
		}

		public static bool operator !=( CFviPfitPoints ope1, CFviPfitPoints ope2 )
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
				
				CFviPfitPoints target = ( CFviPfitPoints )@object;

				// Uses the array types' != operator.
				if( this.Points != target.Points )
				{
					return false;
				}
				if( this.Errors != target.Errors )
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
			// A constant for all instances, so equal objects always share a hash.
			return 0;
		}


		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// Only delegates; the managed arrays are not pushed to the body here.
			base.SaveToBody();
		}

		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitPoints.Points" )]
		public virtual DPNT_T_ARRAY Points
		{
			set
			{
				// Keeps the existing array and passes value to its CopyFrom.
				m_Points.CopyFrom( value );
			}

			get
			{
				// Returns the held instance, not a copy, so changes made through it change this
				// object.
				return m_Points;
			}
		}
		
		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitPoints.Errors" )]
		public virtual DOUBLE_ARRAY Errors
		{
			set
			{
				m_Errors.CopyFrom( value );
			}

			get
			{
				return m_Errors;
			}
		}


		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing == true )
			{
				try
				{
					// Clear runs before base disposal while the body may still be valid; the
					// finally disposes the base even if Clear throws.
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
