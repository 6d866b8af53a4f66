/*
 * Wraps a native operation body with one source and one destination image slot, a double Value
 * parameter, a SwapOrder flag and an optional mask. Value and SwapOrder live only in the native
 * body and are read and written through Module1, each setter turning a false native result into
 * CFviException code 11. The mask is kept as the managed reference m_Mask and passed to the body
 * as a native pointer. Clone, CopyFrom, Equals and GetObjectData handle Value, SwapOrder and Mask
 * in that order, and Execute and both Validate overloads re-throw CFviException with this class's
 * location and the same error code.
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
	public unsafe partial class CFviSubScalar : CFviOperation
	{
        public const System.Int32 SrcImageCount = 1;
        public const System.Int32 DstImageCount = 1;
		/// <summary>
		/// The managed mask returned by the getter; the native body knows only the pointer the
		/// setter passed.
		/// </summary>
		internal CFviDataObject	m_Mask;

		internal void _Constructor()
		{
			ResizeSrcImages ( 1 );
			ResizeDstImages ( 1 );
			m_Mask = null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviSubScalar(IntPtr body)
			: base(body)
		{
			// Set only after _Constructor returns; on failure the finally block disposes through
			// the base before the exception propagates.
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
            // SwapOrder is read from the native body like Value; Mask is stored as an object and
            // must be serializable when not null.
            info.AddValue("SwapOrder", SwapOrder);
            info.AddValue("Mask", Mask);
        }

		private void OnDeserialized() {}

		public override object Clone()
		{
			FVIL.Operation.CFviSubScalar theCopy = new FVIL.Operation.CFviSubScalar();
			theCopy.CopyFrom ( this );
			return theCopy;
		}

		public override object CopyFrom ( object @object )
		{
			if ( object.ReferenceEquals(@object,this) ) return this;
			base.CopyFrom (@object);
			FVIL.Operation.CFviSubScalar other = (FVIL.Operation.CFviSubScalar) @object;

			Value = other.Value;
			// Each assignment goes through a setter, so if the Value setter throws, SwapOrder and
			// Mask keep their old values while the base state is already copied.
			SwapOrder = other.SwapOrder;
			Mask = other.Mask;

			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals ( object @object )
		{
			if ( ! this.GetType().IsInstanceOfType(@object) ) return false;

			try
			{
				FVIL.Operation.CFviSubScalar lhs = (FVIL.Operation.CFviSubScalar) @object;
				if ( Value != lhs.Value ) return false;
				// SwapOrder is checked after Value and before Mask; any exception inside this try
				// makes Equals return false.
				if ( SwapOrder != lhs.SwapOrder ) return false;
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
			// Constant hash code: consistent with Equals, but every instance collides in
			// hash-based collections.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviSubScalar ope1, CFviSubScalar ope2 )
		{
			// Null on the left equals only null on the right; null on the right is settled by
			// Equals, which returns false.
			if ( object.ReferenceEquals(ope1,null) ) return object.ReferenceEquals(ope2,null);
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviSubScalar ope1, CFviSubScalar ope2 ) { return !( ope1 == ope2 ); }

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
				// Only the ErrorCode is carried into the new exception; its message names this
				// class's Execute.
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviSubScalar::Execute" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviSubScalar::Validate" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviSubScalar::Validate" );
			}
		}
        #endregion

        #region Propertie Available

		public static int CheckValidity ( CFviImage src )
		{
			// A null src throws NullReferenceException at src._fvcl(); the int comes straight from
			// the native check.
			return Module1.CheckSubScalarSource( src._fvcl() );
		}
        #endregion

        #region Propertie

        [Category("Parameter")]
		[CFviDescription("P:FVIL.Operation.CFviSubScalar.Value")]
        public virtual System.Double Value
        {
			get
			{
				FVCL.Operation.CFvSubScalar* body = (FVCL.Operation.CFvSubScalar*)Body;
				return Module1.GetValue(body);
			}
			set
			{
				FVCL.Operation.CFvSubScalar* body = (FVCL.Operation.CFvSubScalar*)Body;
                if ( ! Module1.SetValue( body, value ) )
				{
					throw new CFviException ( 11, "FVIL::Operation::CFviSubScalar::Value::set" );
				}
			}
		}

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Operation.CFviSubScalar.SwapOrder")]
        public virtual System.Boolean SwapOrder
        {
            // The bool crosses to native code as a single byte, both as the getter's return and as
            // the setter's parameter.
            [return: MarshalAs(UnmanagedType.U1)]
			get
			{
				FVCL.Operation.CFvSubScalar* body = (FVCL.Operation.CFvSubScalar*)Body;
				return Module1.GetSwapOrder(body);
			}
            [param: MarshalAs(UnmanagedType.U1)]
			set
			{
				FVCL.Operation.CFvSubScalar* body = (FVCL.Operation.CFvSubScalar*)Body;
                // A false native result becomes CFviException code 11.
                if ( ! Module1.SetSwapOrder( body, value ) )
				{
					throw new CFviException ( 11, "FVIL::Operation::CFviSubScalar::SwapOrder::set" );
				}
			}
		}

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Operation.CFviSubScalar.Mask")]
        public virtual CFviDataObject Mask
        {
			get
			{
				return m_Mask;
			}
			set
			{
				m_Mask = value;
				// m_Mask is already replaced here, so the getter shows the new mask even if the
				// native call throws; null clears the native mask with a null pointer.
				if ( object.ReferenceEquals(value,null) )
                {
					FVCL.Operation.CFvSubScalar* body = (FVCL.Operation.CFvSubScalar*)Body;
					Module1.SetMask( body, null );
				}
				else
                {
                    FVCL.Operation.CFvSubScalar* body = (FVCL.Operation.CFvSubScalar*)Body;
                    Module1.SetMask( body, value._fvcl() );
				}
			}
        }
        #endregion
		internal FVCL.Operation.CFvSubScalar* _fvcl()
		{
			return (FVCL.Operation.CFvSubScalar*)Body;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if ( A_0 )
			{
				// Running base.Dispose(true) in finally keeps a thread abort from interrupting it;
				// A_0 false is the finalizer path.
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
