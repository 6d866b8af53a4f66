/*
 * Exposes the native FVCL CFvLaplacianFilter object, reached through the Body pointer, as a
 * serializable managed filter with one source and one destination image and one parameter,
 * MatrixType. MatrixType has no managed backing field: its getter and setter read and write the
 * native object directly. Clone, CopyFrom, Equals and GetObjectData therefore all reach the native
 * value through that property. Execute and both Validate overloads call the base class and
 * re-raise its CFviException with the same error code but this class's location. Dispose leaves
 * cleanup to the base class.
 */
#pragma warning disable 1591		// - no comment.
namespace FVIL.Filter
{
	// FVIL::Filter::CFviLaplacianFilter
	#pragma warning disable 1591		// - no comment.
	[System.Serializable()]
	public partial class CFviLaplacianFilter : FVIL.Filter.CFviFilter
	{
		/// <summary>
		/// One input and one output image, used both by _Constructor and by the IntPtr constructor.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			this.ResizeSrcImages(FVIL.Filter.CFviLaplacianFilter.SrcImageCount);
			this.ResizeDstImages(FVIL.Filter.CFviLaplacianFilter.DstImageCount);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviLaplacianFilter(System.IntPtr body) : base(body)
		{
			// The lists are sized inline rather than through _Constructor. If either resize
			// throws, success stays false and the finally block disposes the object before the
			// exception propagates.
			bool success = false;
			try
			{
				this.ResizeSrcImages(FVIL.Filter.CFviLaplacianFilter.SrcImageCount);
				this.ResizeDstImages(FVIL.Filter.CFviLaplacianFilter.DstImageCount);
				// Do additional things in here.
				success = true;
			}
			finally
			{
				if (!success)
				{
					this.Dispose(true);
				}
			}
		}

		// Implementation of ISerializable.

		#pragma warning disable 628
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		#pragma warning restore 628
		public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			// Serialize the mother class.
			base.GetObjectData( info, context );

			// Serialize this class if needed.
			info.AddValue( @"MatrixType", this.MatrixType );
		}

		/// <summary>
		/// The new instance receives MatrixType through CopyFrom, so the value is written to its
		/// native object by the setter and can be rejected there.
		/// </summary>
		public override object Clone()
		{
			FVIL.Filter.CFviLaplacianFilter clone = new FVIL.Filter.CFviLaplacianFilter();
			clone.CopyFrom(this);
			return clone;
		}

		/// <summary>
		/// base.CopyFrom runs before the cast. When the argument is not this type, the base state
		/// has already been copied by the time InvalidCastException is thrown.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
				return this;

			// Copy the mother class.
			base.CopyFrom(@object);

			// Copy this class if needed.
			FVIL.Filter.CFviLaplacianFilter src = (FVIL.Filter.CFviLaplacianFilter)@object;
			// Goes through the setter, which throws INVALID_PARAMETER if the native object refuses
			// the value.
			this.MatrixType = src.MatrixType;

			return this;
		}

		/// <summary>
		/// Null and unrelated types fail the instance check without a cast. MatrixType is compared
		/// before the base state, and any exception thrown while reading either side yields false.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// For given Type and any null, this function simply return false.
			if(!(this.GetType().IsInstanceOfType(@object)))
				return false;

			try
			{
				FVIL.Filter.CFviLaplacianFilter ope = (FVIL.Filter.CFviLaplacianFilter)@object;
				if (this.MatrixType != ope.MatrixType)
					return false;
				return base.Equals(@object);
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant keeps the hash consistent with Equals even though MatrixType can change after
		/// an object is stored in a hash collection.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(FVIL.Filter.CFviLaplacianFilter ope1, FVIL.Filter.CFviLaplacianFilter ope2)
		{
			// Two null operands are equal, a null left operand with a non-null right is not, and
			// all other cases go to Equals.
			if (object.ReferenceEquals(ope1, null))
				return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(FVIL.Filter.CFviLaplacianFilter ope1, FVIL.Filter.CFviLaplacianFilter ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Only the base save runs; MatrixType already lives in the body, so there is nothing extra
		/// to push.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		/// <summary>
		/// Keeps the error code of a failing base Execute and replaces only the location text.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();			// refers to the base member.
			}
			catch (FVIL.CFviException ex)
			{
				// See FVIL::EErrorCode definition table.
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviLaplacianFilter::Execute");
			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();		// refers to the base member.
		}

		/// <summary>
		/// Here the original error code survives; only the location string changes to this class's
		/// Validate.
		/// </summary>
		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);		// refers to the base member.
			}
			catch(FVIL.CFviException ex)
			{
				// See FVIL::EErrorCode definition table.
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviLaplacianFilter::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();		// refers to the base member.
			}
			catch(FVIL.CFviException ex)
			{
				// See FVIL::EErrorCode definition table.
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviLaplacianFilter::Validate");
			}
		}

		/// <summary>
		/// Passes the image through its internal typed accessor to the native static check and
		/// returns the integer result as is.
		/// </summary>
		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return FVCL.Filter.CFvLaplacianFilter.CheckValidity(src._fvcl());
		}

		/// <summary>
		/// Reads go straight to the native object, and the integer it returns is cast to the enum.
		/// Writes pass the enum's integer value and throw INVALID_PARAMETER when the native setter
		/// returns false, so the accepted values are decided natively.
		/// </summary>
		[System.ComponentModel.Category(@"Parameter")]
		[CFviDescription(@"P:FVIL.Filter.CFviLaplacianFilter.MatrixType")]
		public virtual unsafe FVIL.Filter.MatrixType MatrixType{
			get
			{
				return (FVIL.Filter.MatrixType)(((FVCL.Filter.CFvLaplacianFilter*)(this.Body.ToPointer()))->GetMatrixType());
			}
			set
			{
				if (!((FVCL.Filter.CFvLaplacianFilter*)(this.Body.ToPointer()))->SetMatrixType((int)value))
				{
					throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::Filter::CFviLaplacianFilter::MatrixType::set");
				}
			}
		}

		/// <summary>
		/// Typed view of the body, valid only while the body is alive.
		/// </summary>
		internal unsafe FVCL.Filter.CFvLaplacianFilter* _fvcl()
		{
			return (FVCL.Filter.CFvLaplacianFilter*)this.Body.ToPointer();
		}

		#pragma warning disable 628
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		#pragma warning restore 628
		protected override void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing )
		{
			// base.Dispose(true) sits in finally so it runs even if cleanup placed in the try
			// block throws.
			if (disposing)
			{
				try
				{
					// Put some additional free procedures if needed.

				}
				finally
				{
					// Must call the mother class's Dispose processing.
					base.Dispose(true);
				}
			}
			else
			{
				// Put some additional free procedures if needed.
				base.Dispose(false);
			}
		}
	}

} // end of namespace FVIL::Filter

#pragma warning restore 1591		// - no comment.
