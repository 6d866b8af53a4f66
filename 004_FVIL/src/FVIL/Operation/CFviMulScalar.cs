/*
 * Wraps a native operation body that has one source and one destination image slot, a double Value
 * parameter held only in the body, and an optional mask. Value passes straight through Module1 to
 * the body; the mask is kept as the managed reference m_Mask and as a native pointer given to the
 * body by the Mask setter. Clone, CopyFrom, Equals and GetObjectData all work through these
 * properties. Execute and both Validate overloads let base logic run and turn any CFviException
 * into one carrying this class's location and the same error code.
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
	public unsafe partial class CFviMulScalar : CFviOperation
	{
        public const System.Int32 SrcImageCount = 1;
        public const System.Int32 DstImageCount = 1;
		/// <summary>
		/// The mask object as last assigned; its native counterpart is set only through the Mask
		/// setter.
		/// </summary>
		internal CFviDataObject	m_Mask;

		internal void _Constructor()
		{
			ResizeSrcImages ( 1 );
			ResizeDstImages ( 1 );
			m_Mask = null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviMulScalar(IntPtr body)
			: base(body)
		{
			// If _Constructor throws, the finally block disposes through the base and the
			// constructor still fails with the original exception.
			bool initialized = false;
			try
			{
				_Constructor ();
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
            // Value is read from the native body at this moment; Mask goes in as an object and
            // must be serializable unless null.
            info.AddValue("Mask", Mask);
        }

		private void OnDeserialized() {}

		public override object Clone()
		{
			FVIL.Operation.CFviMulScalar theCopy = new FVIL.Operation.CFviMulScalar();
			theCopy.CopyFrom ( this );
			return theCopy;
		}

		public override object CopyFrom ( object @object )
		{
			if ( object.ReferenceEquals(@object,this) ) return this;
			base.CopyFrom (@object);
			FVIL.Operation.CFviMulScalar other = (FVIL.Operation.CFviMulScalar) @object;

			Value = other.Value;
			// After Value, the mask reference itself is assigned, so source and copy point at one
			// shared CFviDataObject.
			Mask = other.Mask;

			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals ( object @object )
		{
			if ( ! this.GetType().IsInstanceOfType(@object) ) return false;

			try
			{
				FVIL.Operation.CFviMulScalar lhs = (FVIL.Operation.CFviMulScalar) @object;
				// Doubles are compared with !=, so a NaN Value on either side makes the operations
				// unequal.
				if ( Value != lhs.Value ) return false;
				if ( Mask != lhs.Mask ) return false;

				return base.Equals(@object);
			}
			catch ( Exception )
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Every instance returns 0, which agrees with Equals but places all of them in one
			// hash bucket.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviMulScalar ope1, CFviMulScalar ope2 )
		{
			// Two nulls are equal; a null on one side only is unequal, the right-hand case being
			// settled by Equals.
			if ( object.ReferenceEquals(ope1,null) ) return object.ReferenceEquals(ope2,null);
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviMulScalar ope1, CFviMulScalar ope2 ) { return !( ope1 == ope2 ); }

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
				// A fresh exception replaces the caught one, keeping its ErrorCode and naming this
				// method.
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMulScalar::Execute" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMulScalar::Validate" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMulScalar::Validate" );
			}
		}
        #endregion

        #region Propertie Available

		public static int CheckValidity ( CFviImage src )
		{
			// src._fvcl() is called on src, so null input throws NullReferenceException rather
			// than returning a code.
			return Module1.CheckMulScalarSource( src._fvcl() );
		}
        #endregion

        #region Propertie

        [Category("Parameter")]
		[CFviDescription("P:FVIL.Operation.CFviMulScalar.Value")]
        public virtual System.Double Value
        {
			get
			{
				FVCL.Operation.CFvMulScalar* body = (FVCL.Operation.CFvMulScalar*)Body;
				return Module1.GetValue(body);
			}
			set
			{
				FVCL.Operation.CFvMulScalar* body = (FVCL.Operation.CFvMulScalar*)Body;
                if ( ! Module1.SetValue( body, value ) )
				{
					// Rejection by the native setter surfaces as CFviException code 11.
					throw new CFviException ( 11, "FVIL::Operation::CFviMulScalar::Value::set" );
				}
			}
		}

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Operation.CFviMulScalar.Mask")]
        public virtual CFviDataObject Mask
        {
			get
			{
				return m_Mask;
			}
			set
			{
				m_Mask = value;
				// m_Mask is updated before the native call, so it already holds the new value if
				// SetMask throws; null passes a null pointer to clear the body's mask.
				if ( object.ReferenceEquals(value,null) )
                {
					FVCL.Operation.CFvMulScalar* body = (FVCL.Operation.CFvMulScalar*)Body;
					Module1.SetMask( body, null );
				}
				else
                {
                    FVCL.Operation.CFvMulScalar* body = (FVCL.Operation.CFvMulScalar*)Body;
                    Module1.SetMask( body, value._fvcl() );
				}
			}
        }
        #endregion
		internal FVCL.Operation.CFvMulScalar* _fvcl()
		{
			return (FVCL.Operation.CFvMulScalar*)Body;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if ( A_0 )
			{
				// Placing the base disposal inside finally shields it from a thread abort; the
				// false branch is the finalizer path.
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
