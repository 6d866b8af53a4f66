/*
 * Wraps a native CFvPfitParam record through the Body pointer, exposing six doubles: XcOrg, YcOrg,
 * Xc, Yc, Scale and Theta. Every property access reads or writes the native memory directly, so
 * the native record is the only store of these values. CopyFrom, Equals and GetObjectData each
 * walk all six properties in the same order. The pointer constructor frees the body and disposes
 * the object if set-up throws. Dispose only forwards to the base class.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVCL.CG;


namespace FVIL.CG
{
	[Serializable]

	public partial class CFviPfitParam : CFviObject, IFviCopyable, ICloneable
	{
		internal void _Constructor()
		{
		}


		/// <summary>
		/// Casts Body to the native record type without checking it, so the caller must hold a
		/// valid, live body.
		/// </summary>
		internal unsafe FVCL.CG.CFvPfitParam *_fvcl()
		{
			return (FVCL.CG.CFvPfitParam *)Body.ToPointer();
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviPfitParam(System.IntPtr body) : base(body)
		{
			// The flag becomes true only after the try block finishes. A throw leaves it false, so
			// the catch frees the body and the finally then disposes the object before the
			// exception reaches the caller.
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
					// Runs only on the failure path.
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
			
			// The six values are read live from native memory and stored under their property
			// names, the origin pair first.
			info.AddValue( "XcOrg", this.XcOrg );
			info.AddValue( "YcOrg", this.YcOrg );
			info.AddValue( "Xc", this.Xc );
			info.AddValue( "Yc", this.Yc );
			info.AddValue( "Scale", this.Scale );
			info.AddValue( "Theta", this.Theta );
		}

		
		// --- データコピー ---//
		public virtual object Clone()
		{
			// Creates a new instance and copies the six values into it through the property
			// setters.
			CFviPfitParam clone = new CFviPfitParam();
			clone.CopyFrom( this );
			return clone;
		}

		public virtual object CopyFrom( object @object )
		{
			// 引数チェック
			if( object.ReferenceEquals( @object, this ) )
			{
				// Self-copy returns at once without rewriting any value.
				return this;
			}

			// Throws InvalidCastException for an object of another type. Null passes the cast and
			// fails on the first property read.
			CFviPfitParam from = ( CFviPfitParam )@object;
			{
				// Each assignment is a native read on the source followed by a native write on
				// this body; the order follows the property list, with the origin pair first.
				this.XcOrg = from.XcOrg;
				this.YcOrg = from.YcOrg;
				this.Xc = from.Xc;
				this.Yc = from.Yc;
				this.Scale = from.Scale;
				this.Theta = from.Theta;
			}

			return this;
		}


		// --- データ比較 ---//
		public static bool operator ==( CFviPfitParam ope1, CFviPfitParam ope2 )
		{
			// 参照比較も含めて
			if( object.ReferenceEquals( ope1, null ) )
			{
				// Both null gives true; a null left operand with a non-null right gives false,
				// without calling Equals.
				return object.ReferenceEquals( ope2, null );
			}

			return ope1.Equals( ope2 );
		}

		public static bool operator !=( CFviPfitParam ope1, CFviPfitParam ope2 )
		{
			return !( ope1 == ope2 );
		}

		public override bool Equals( object @object )
		{
			// Null, or an object that is not this runtime type or derived from it, is unequal
			// before any field is read.
			if( !this.GetType().IsInstanceOfType( @object ) )
			{
				return false;
			}

			try
			{

				CFviPfitParam target = ( CFviPfitParam )@object;

				// Fields are compared one by one with exact double equality, stopping at the first
				// difference. A NaN field never matches, even against the same instance.
				if( this.XcOrg != target.XcOrg )
				{
					return false;
				}
				if( this.YcOrg != target.YcOrg )
				{
					return false;
				}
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
				
				// Reached only when all six values match; the base class then decides.
				return base.Equals( @object );
			}
			catch( Exception )
			{
				// An exception anywhere in the comparison makes the result false rather than
				// surfacing.
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Every instance returns 0, which never contradicts Equals whatever the field values
			// are.
			return 0;
		}


		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// Only forwards, because the properties already write straight to the body.
			base.SaveToBody();
		}

		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitParam.XcOrg" )]
		public virtual double XcOrg
		{
			// Each set writes the native field immediately, and each get reads it back directly,
			// so two wrappers over the same body see each other's changes.
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitParam *)Body.ToPointer() )->XcOrg = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitParam*)Body.ToPointer() )->XcOrg;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitParam.YcOrg" )]
		public virtual double YcOrg
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitParam *)Body.ToPointer() )->YcOrg = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitParam*)Body.ToPointer() )->YcOrg;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitParam.Xc" )]
		public virtual double Xc
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitParam *)Body.ToPointer() )->Xc = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitParam*)Body.ToPointer() )->Xc;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitParam.Yc" )]
		public virtual double Yc
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitParam *)Body.ToPointer() )->Yc = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitParam*)Body.ToPointer() )->Yc;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitParam.Theta" )]
		public virtual double Theta
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitParam *)Body.ToPointer() )->Theta = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitParam*)Body.ToPointer() )->Theta;
				}
			}
		}

		[Category( "OUT" )]
		[CFviDescription( "P:FVIL.CG.CFviPfitParam.Scale" )]
		public virtual double Scale
		{
			set
			{
				unsafe
				{
					( ( FVCL.CG.CFvPfitParam *)Body.ToPointer() )->Scale = value;
				}
			}
			get
			{
				unsafe
				{
					return ( ( FVCL.CG.CFvPfitParam*)Body.ToPointer() )->Scale;
				}
			}
		}


		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			// No managed resources here; the finally ensures the base dispose runs even though the
			// try block is empty.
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
