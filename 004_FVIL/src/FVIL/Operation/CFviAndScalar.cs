/*
 * Wraps a native operation body reached through Body, with one source and one destination image
 * slot and an unsigned 32-bit Value parameter that lives only in that body and is read and written
 * through Module1. Execute and both Validate overloads run the base logic and re-throw any
 * CFviException under this class's own location text, keeping the error code. Clone, CopyFrom,
 * Equals and GetObjectData all go through the Value property, so each of them reads or writes the
 * native body.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using FVIL.Data;


namespace FVIL.Operation
{
	[Serializable()]
	public unsafe partial class CFviAndScalar : CFviOperation
	{
        public const System.Int32 SrcImageCount = 1;
        public const System.Int32 DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages ( 1 );
			ResizeDstImages ( 1 );
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviAndScalar(IntPtr body)
			: base(body)
		{
			// Becomes true only after both resizes succeed; if either throws, the finally block
			// disposes through the base before the exception leaves the constructor.
			bool initialized = false;
			try
			{
				ResizeSrcImages ( 1 );
				ResizeDstImages ( 1 );
				initialized = true;
			}
			finally
			{
				if ( ! initialized ) base.Dispose ( true );
			}
		}

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
        }

		private void OnDeserialized() {}

		public override object Clone()
		{
			FVIL.Operation.CFviAndScalar theCopy = new FVIL.Operation.CFviAndScalar();
			// The new wrapper comes from the parameterless constructor, and CopyFrom then writes
			// this Value into its native body.
			theCopy.CopyFrom ( this );
			return theCopy;
		}

		public override object CopyFrom ( object @object )
		{
			if ( object.ReferenceEquals(@object,this) ) return this;
			base.CopyFrom (@object);
			// This cast throws InvalidCastException unless @object is a CFviAndScalar or a derived
			// type; the Value assignment that follows goes through the setter and can throw
			// CFviException with code 11.
			FVIL.Operation.CFviAndScalar other = (FVIL.Operation.CFviAndScalar) @object;

			Value = other.Value;

			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals ( object @object )
		{
			// IsInstanceOfType returns false for null, so Equals(null) is false; an instance of a
			// derived type also passes this check.
			if ( ! this.GetType().IsInstanceOfType(@object) ) return false;

			try
			{
				FVIL.Operation.CFviAndScalar lhs = (FVIL.Operation.CFviAndScalar) @object;
				if ( Value != lhs.Value ) return false;

				return base.Equals(@object);
			}
			catch ( Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// A constant keeps equal objects on equal hash codes, but every instance then falls in the
		/// same hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviAndScalar ope1, CFviAndScalar ope2 )
		{
			// null == null is true, null on the left against an object is false, and null on the
			// right reaches Equals, which returns false.
			if ( object.ReferenceEquals(ope1,null) ) return object.ReferenceEquals(ope2,null);
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviAndScalar ope1, CFviAndScalar ope2 ) { return !( ope1 == ope2 ); }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody ();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody ();
		}

		#region Override Functions

		public override void Execute()
		{
			try
			{
				base.Execute ();
			}
			catch ( CFviException exception )
			{
				// Only ErrorCode survives from the caught exception; the message now names this
				// method instead.
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviAndScalar::Execute" );
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid ();
		}

		public override void Validate( System.Int32 option )
		{
			try
			{
				base.Validate ( option );
			}
			catch ( CFviException exception )
			{
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviAndScalar::Validate" );
			}
		}
		public override void Validate()
		{
			try
			{
				base.Validate ();
			}
			catch ( CFviException exception )
			{
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviAndScalar::Validate" );
			}
		}
        #endregion

        #region Propertie Available

		public static int CheckValidity ( CFviImage src )
		{
			// src._fvcl() is called on src, so a null src throws NullReferenceException; the int
			// result is whatever the native check returns.
			return Module1.CheckAndScalarSource( src._fvcl() );
		}
        #endregion

        #region Propertie

        [Category("Parameter")]
		[CFviDescription("P:FVIL.Operation.CFviAndScalar.Value")]
        public virtual System.UInt32 Value
        {
			get
			{
				FVCL.Operation.CFvAndScalar* body = (FVCL.Operation.CFvAndScalar*)Body;
				return Module1.GetValue(body);
			}
			set
			{
				FVCL.Operation.CFvAndScalar* body = (FVCL.Operation.CFvAndScalar*)Body;
                if ( ! Module1.SetValue( body, value ) )
				{
					throw new CFviException ( 11, "FVIL::Operation::CFviAndScalar::Value::set" );
				}
			}
		}
        #endregion
		internal FVCL.Operation.CFvAndScalar* _fvcl()
		{
			return (FVCL.Operation.CFvAndScalar*)Body;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if ( A_0 )
			{
				// The empty try places the base disposal in a finally block, which the runtime
				// does not interrupt with a thread abort.
				try { }
				finally
				{
                    base.Dispose(true);
				}
			}
			else base.Dispose(false);
		}
	}
}
