/*
 * Wraps a native CFvPfitCoord record that Body points to, and exposes its Xc, Yc, Scale and Theta
 * as double properties. Each get or set reads or writes that native memory directly, so no managed
 * copy can drift out of date. Copying, comparing and serializing all go through these properties,
 * so they always see the current native values. The pointer constructor frees the body and
 * disposes the object if set-up throws. Dispose has nothing of its own to release and forwards to
 * the base class.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVCL.CG;


namespace FVIL.CG
{
	[Serializable]

	public partial class CFviPfitCoord : CFviObject, IFviCopyable, ICloneable
	{
		internal void _Constructor()
		{
		}


		/// <summary>
		/// Reinterprets Body as the native record type; nothing here checks that Body is non-zero
		/// or points to a live record.
		/// </summary>
		internal unsafe FVCL.CG.CFvPfitCoord *_fvcl()
		{
			return (FVCL.CG.CFvPfitCoord *)Body.ToPointer();
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviPfitCoord(System.IntPtr body) : base(body)
		{
			// rollback_ stays false only when the try block throws. In that case the catch has
			// already freed the body, and the finally then disposes the half-built object before
			// the exception leaves.
			bool rollback_ = false;
			try
			{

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
					// Reached only on the failure path, after _free_body has run.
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
			
			// Each value is read through its property, so the stored numbers are the native ones
			// at the moment of serialization.
			info.AddValue( "Xc", this.Xc );
			info.AddValue( "Yc", this.Yc );
			info.AddValue( "Scale", this.Scale );
			info.AddValue( "Theta", this.Theta );
		}

		
		// --- データコピー ---//
		public virtual object Clone()
		{
			// Builds a fresh instance and fills it through CopyFrom rather than duplicating Body.
			CFviPfitCoord clone = new CFviPfitCoord();
			clone.CopyFrom( this );
			return clone;
		}

		public virtual object CopyFrom( object @object )
		{
			// 引数チェック
			if( object.ReferenceEquals( @object, this ) )
			{
				// Copying onto itself is skipped and returns this, as the normal path does.
				return this;
			}

			// A wrong type throws InvalidCastException here. Null passes the cast and then fails
			// at the first read of from.Xc.
			CFviPfitCoord from = ( CFviPfitCoord )@object;
			{
				this.Xc = from.Xc;
				this.Yc = from.Yc;
				this.Scale = from.Scale;
				this.Theta = from.Theta;
			}

			return this;
		}


		// --- データ比較 ---//
		public static bool operator ==( CFviPfitCoord ope1, CFviPfitCoord ope2 )
		{
			// 参照比較も含めて
			if( object.ReferenceEquals( ope1, null ) )
			{
				// With a null left operand the result is true only when both are null, so Equals
				// is never called on null.
				return object.ReferenceEquals( ope2, null );
			}

			return ope1.Equals( ope2 );
		}

		public static bool operator !=( CFviPfitCoord ope1, CFviPfitCoord ope2 )
		{
			return !( ope1 == ope2 );
		}

		public override bool Equals( object @object )
		{
			// Rejects null and any object that is neither this instance's runtime type nor derived
			// from it. A base-typed instance compared with a derived one can therefore answer
			// differently depending on which one is this.
			if( !this.GetType().IsInstanceOfType( @object ) )
			{
				return false;
			}

			try
			{

				CFviPfitCoord target = ( CFviPfitCoord )@object;

				// Exact double comparison: 1.0 and 1.0000001 differ, and a NaN in either operand
				// makes the fields unequal, even on the same object.
				if( this.Xc != target.Xc )
				{
					return false;
				}
				if( this.Yc != target.Yc )
				{
					return false;
				}
				if( this.Scale != target.Scale )
				{
					return false;
				}
				if( this.Theta != target.Theta )
				{
					return false;
				}
				
				
				// Reached only when all four fields match; the base class decides the remaining
				// state.
				return base.Equals( @object );
			}
			catch( Exception )
			{
				// Any exception raised while reading or comparing turns into false instead of
				// propagating.
				return false;
			}
		}

		public override int GetHashCode()
		{
			// The same constant for every instance keeps equal objects hashing alike, whatever
			// their field values.
			return 0;
		}


		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// There are no managed fields to push, because the properties already write straight
			// into the body.
			base.SaveToBody();
		}

		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitCoord.Xc" )]
		public virtual double Xc
		{
			// The setter writes native memory immediately, leaving nothing pending for SaveToBody.
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitCoord *)Body.ToPointer() )->Xc = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitCoord*)Body.ToPointer() )->Xc;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitCoord.Yc" )]
		public virtual double Yc
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitCoord *)Body.ToPointer() )->Yc = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitCoord*)Body.ToPointer() )->Yc;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitCoord.Theta" )]
		public virtual double Theta
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitCoord *)Body.ToPointer() )->Theta = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitCoord*)Body.ToPointer() )->Theta;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitCoord.Scale" )]
		public virtual double Scale
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitCoord *)Body.ToPointer() )->Scale = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitCoord*)Body.ToPointer() )->Scale;
				}
			}
		}


		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			// No resources of its own; the finally guarantees the base dispose runs.
			if( disposing == true )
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
			{
				base.Dispose( false );
			}
		}

	}
}
