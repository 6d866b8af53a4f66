/*
 * Wraps a native operation body with one source and one destination image slot, a double Value
 * parameter stored only in that body, and an optional mask. The mask is held twice: as the managed
 * reference m_Mask, which the getter returns, and as the native pointer from its _fvcl(), which
 * the setter hands to the body through Module1. Clone and CopyFrom go through the Value and Mask
 * setters, and Equals compares Value, then Mask, then the base state. Execute and both Validate
 * overloads re-throw any CFviException with this class's location text and the original error
 * code.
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
	public unsafe partial class CFviMaxScalar : CFviOperation
	{
        public const System.Int32 SrcImageCount = 1;
        public const System.Int32 DstImageCount = 1;
		/// <summary>
		/// The getter returns this reference as set, while the native body only ever receives its
		/// pointer.
		/// </summary>
		internal CFviDataObject	m_Mask;

		internal void _Constructor()
		{
			ResizeSrcImages ( 1 );
			ResizeDstImages ( 1 );
			m_Mask = null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviMaxScalar(IntPtr body)
			: base(body)
		{
			// If _Constructor throws, this stays false and the finally block disposes through the
			// base before the exception propagates.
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
            // Mask is stored as the object itself, so a non-null mask must be serializable for the
            // operation to serialize.
            info.AddValue("Mask", Mask);
        }

		private void OnDeserialized() {}

		public override object Clone()
		{
			FVIL.Operation.CFviMaxScalar theCopy = new FVIL.Operation.CFviMaxScalar();
			theCopy.CopyFrom ( this );
			return theCopy;
		}

		public override object CopyFrom ( object @object )
		{
			if ( object.ReferenceEquals(@object,this) ) return this;
			base.CopyFrom (@object);
			FVIL.Operation.CFviMaxScalar other = (FVIL.Operation.CFviMaxScalar) @object;

			Value = other.Value;
			// The mask is shared, not duplicated: both operations end up holding the same
			// CFviDataObject and passing its pointer to their own bodies.
			Mask = other.Mask;

			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals ( object @object )
		{
			if ( ! this.GetType().IsInstanceOfType(@object) ) return false;

			try
			{
				FVIL.Operation.CFviMaxScalar lhs = (FVIL.Operation.CFviMaxScalar) @object;
				// Values are doubles compared with !=, so two operations whose Value is NaN are
				// never equal.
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
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviMaxScalar ope1, CFviMaxScalar ope2 )
		{
			// A null left operand is equal only to a null right operand; any other case falls to
			// Equals.
			if ( object.ReferenceEquals(ope1,null) ) return object.ReferenceEquals(ope2,null);
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviMaxScalar ope1, CFviMaxScalar ope2 ) { return !( ope1 == ope2 ); }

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
				// Only the error code is carried over; the new message names this class's Execute.
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMaxScalar::Execute" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMaxScalar::Validate" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMaxScalar::Validate" );
			}
		}
        #endregion

        #region Propertie Available

		public static int CheckValidity ( CFviImage src )
		{
			// Calling src._fvcl() on a null src throws NullReferenceException before the native
			// check runs.
			return Module1.CheckMaxScalarSource( src._fvcl() );
		}
        #endregion

        #region Propertie

        [Category("Parameter")]
		[CFviDescription("P:FVIL.Operation.CFviMaxScalar.Value")]
        public virtual System.Double Value
        {
			get
			{
				FVCL.Operation.CFvMaxScalar* body = (FVCL.Operation.CFvMaxScalar*)Body;
				return Module1.GetValue(body);
			}
			set
			{
				FVCL.Operation.CFvMaxScalar* body = (FVCL.Operation.CFvMaxScalar*)Body;
                if ( ! Module1.SetValue( body, value ) )
				{
					// The native setter reports rejection by returning false, which becomes
					// CFviException code 11 here.
					throw new CFviException ( 11, "FVIL::Operation::CFviMaxScalar::Value::set" );
				}
			}
		}

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Operation.CFviMaxScalar.Mask")]
        public virtual CFviDataObject Mask
        {
			get
			{
				return m_Mask;
			}
			set
			{
				m_Mask = value;
				// m_Mask is assigned before this branch, so the getter returns the new mask even
				// if _fvcl or SetMask then throws; null clears the native mask by passing a null
				// pointer.
				if ( object.ReferenceEquals(value,null) )
                {
					FVCL.Operation.CFvMaxScalar* body = (FVCL.Operation.CFvMaxScalar*)Body;
					Module1.SetMask( body, null );
				}
				else
                {
                    FVCL.Operation.CFvMaxScalar* body = (FVCL.Operation.CFvMaxScalar*)Body;
                    Module1.SetMask( body, value._fvcl() );
				}
			}
        }
        #endregion
		internal FVCL.Operation.CFvMaxScalar* _fvcl()
		{
			return (FVCL.Operation.CFvMaxScalar*)Body;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if ( A_0 )
			{
				// Running the base disposal inside finally keeps a thread abort from cutting it
				// short; A_0 false takes the finalizer path.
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
