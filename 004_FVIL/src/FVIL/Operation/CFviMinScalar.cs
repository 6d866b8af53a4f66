/*
 * Wraps a native operation body with one source and one destination image slot, a double Value
 * parameter kept in that body, and an optional mask object. The mask is recorded in m_Mask for the
 * getter and, through its _fvcl() pointer, in the native body by way of Module1.SetMask. Copying
 * and comparison run through the public properties, so every copy writes the native body and every
 * comparison reads it. Execute and both Validate overloads re-label any CFviException with this
 * class's location while keeping its error code.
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
	public unsafe partial class CFviMinScalar : CFviOperation
	{
        public const System.Int32 SrcImageCount = 1;
        public const System.Int32 DstImageCount = 1;
		/// <summary>
		/// Holds the managed mask object; only the Mask setter keeps it in step with the native
		/// body.
		/// </summary>
		internal CFviDataObject	m_Mask;

		internal void _Constructor()
		{
			ResizeSrcImages ( 1 );
			ResizeDstImages ( 1 );
			m_Mask = null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviMinScalar(IntPtr body)
			: base(body)
		{
			// Guards the rollback: when _Constructor throws, the finally block disposes through
			// the base and the exception still propagates.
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
            // A null mask is written as null; a non-null one must be serializable for the whole
            // operation to serialize.
            info.AddValue("Mask", Mask);
        }

		private void OnDeserialized() {}

		public override object Clone()
		{
			FVIL.Operation.CFviMinScalar theCopy = new FVIL.Operation.CFviMinScalar();
			theCopy.CopyFrom ( this );
			return theCopy;
		}

		public override object CopyFrom ( object @object )
		{
			if ( object.ReferenceEquals(@object,this) ) return this;
			base.CopyFrom (@object);
			FVIL.Operation.CFviMinScalar other = (FVIL.Operation.CFviMinScalar) @object;

			Value = other.Value;
			// Assigns the same CFviDataObject reference, so a later change to that mask object
			// affects both operations.
			Mask = other.Mask;

			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals ( object @object )
		{
			if ( ! this.GetType().IsInstanceOfType(@object) ) return false;

			try
			{
				FVIL.Operation.CFviMinScalar lhs = (FVIL.Operation.CFviMinScalar) @object;
				// A NaN Value makes != true, so such an operation is not equal even to a copy of
				// itself.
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
			// Constant hash: equal objects share it as required, and all instances collide in
			// hash-based collections.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == ( CFviMinScalar ope1, CFviMinScalar ope2 )
		{
			// Covers null on the left; a null right operand reaches Equals, where
			// IsInstanceOfType(null) yields false.
			if ( object.ReferenceEquals(ope1,null) ) return object.ReferenceEquals(ope2,null);
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != ( CFviMinScalar ope1, CFviMinScalar ope2 ) { return !( ope1 == ope2 ); }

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
				// The replacement exception keeps ErrorCode but not the caught exception itself.
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMinScalar::Execute" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMinScalar::Validate" );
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
				throw new CFviException ( exception.ErrorCode, "FVIL::Operation::CFviMinScalar::Validate" );
			}
		}
        #endregion

        #region Propertie Available

		public static int CheckValidity ( CFviImage src )
		{
			// A null src throws NullReferenceException at src._fvcl(); otherwise the native
			// check's int is returned unchanged.
			return Module1.CheckMinScalarSource( src._fvcl() );
		}
        #endregion

        #region Propertie

        [Category("Parameter")]
		[CFviDescription("P:FVIL.Operation.CFviMinScalar.Value")]
        public virtual System.Double Value
        {
			get
			{
				FVCL.Operation.CFvMinScalar* body = (FVCL.Operation.CFvMinScalar*)Body;
				return Module1.GetValue(body);
			}
			set
			{
				FVCL.Operation.CFvMinScalar* body = (FVCL.Operation.CFvMinScalar*)Body;
                if ( ! Module1.SetValue( body, value ) )
				{
					// A false return from the native setter becomes CFviException code 11, leaving
					// the caller to handle a rejected number.
					throw new CFviException ( 11, "FVIL::Operation::CFviMinScalar::Value::set" );
				}
			}
		}

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Operation.CFviMinScalar.Mask")]
        public virtual CFviDataObject Mask
        {
			get
			{
				return m_Mask;
			}
			set
			{
				m_Mask = value;
				// The managed field changes first, then the native body gets either a null
				// pointer, clearing its mask, or the mask's own _fvcl() pointer.
				if ( object.ReferenceEquals(value,null) )
                {
					FVCL.Operation.CFvMinScalar* body = (FVCL.Operation.CFvMinScalar*)Body;
					Module1.SetMask( body, null );
				}
				else
                {
                    FVCL.Operation.CFvMinScalar* body = (FVCL.Operation.CFvMinScalar*)Body;
                    Module1.SetMask( body, value._fvcl() );
				}
			}
        }
        #endregion
		internal FVCL.Operation.CFvMinScalar* _fvcl()
		{
			return (FVCL.Operation.CFvMinScalar*)Body;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if ( A_0 )
			{
				// The empty try makes the disposing-path call run in a finally block that a thread
				// abort cannot interrupt.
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
