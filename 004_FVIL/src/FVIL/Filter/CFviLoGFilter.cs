/*
 * Wraps the native FVCL CFvLoGFilter object as a serializable managed filter with one source and
 * one destination image and two parameters, Sigma and ProcMode. Neither parameter has a managed
 * field. Their getters and setters call the native object through the Body pointer, and a rejected
 * value becomes an INVALID_PARAMETER exception. CopyFrom, Clone, Equals and GetObjectData all move
 * the parameters through those properties after or alongside the base state. Execute and Validate
 * call the base filter and re-raise its CFviException with the same error code and this class's
 * location.
 */
#pragma warning disable 1591		// - no comment.
namespace FVIL.Filter
{
	// FVIL::Filter::CFviLoGFilter
	#pragma warning disable 1591		// - no comment.
	[System.Serializable()]
	public partial class CFviLoGFilter : FVIL.Filter.CFviFilter
	{
		/// <summary>
		/// One input and one output image; both constructors size the base image lists from these.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			this.ResizeSrcImages(FVIL.Filter.CFviLoGFilter.SrcImageCount);
			this.ResizeDstImages(FVIL.Filter.CFviLoGFilter.DstImageCount);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviLoGFilter(System.IntPtr body) : base(body)
		{
			// If either resize throws, success stays false and the finally block disposes the
			// object before the exception leaves the constructor.
			bool success = false;
			try
			{
				this.ResizeSrcImages(FVIL.Filter.CFviLoGFilter.SrcImageCount);
				this.ResizeDstImages(FVIL.Filter.CFviLoGFilter.DstImageCount);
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
			info.AddValue( @"Sigma", (object)(this.Sigma) );
			// Sigma is boxed as a double while ProcMode goes in as its enum; both are read from
			// the native object at the moment of saving.
			info.AddValue( @"ProcMode", this.ProcMode );
		}

		/// <summary>
		/// The new instance takes Sigma and ProcMode through CopyFrom, so the native setters
		/// validate them again on the copy.
		/// </summary>
		public override object Clone()
		{
			FVIL.Filter.CFviLoGFilter clone = new FVIL.Filter.CFviLoGFilter();
			clone.CopyFrom(this);
			return clone;
		}

		/// <summary>
		/// base.CopyFrom runs before the cast, so an argument of another type has its base state
		/// copied before InvalidCastException is thrown.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
				return this;

			// Copy the mother class.
			base.CopyFrom(@object);

			// Copy this class if needed.
			FVIL.Filter.CFviLoGFilter src = (FVIL.Filter.CFviLoGFilter)@object;
			// Sigma is assigned before ProcMode. If the Sigma setter throws, ProcMode keeps its
			// old value while the base state is already copied.
			this.Sigma = src.Sigma;
			this.ProcMode = src.ProcMode;

			return this;
		}

		/// <summary>
		/// Null and unrelated types return false before any cast, and an exception while reading
		/// parameters also returns false.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// For given Type and any null, this function simply return false.
			if(!(this.GetType().IsInstanceOfType(@object)))
				return false;

			try
			{
				FVIL.Filter.CFviLoGFilter ope = (FVIL.Filter.CFviLoGFilter)@object;
				// Exact double comparison: Sigma values of 1.5 and 1.5000000001 compare as
				// different filters.
				if (this.Sigma != ope.Sigma)
					return false;
				if (this.ProcMode != ope.ProcMode)
					return false;
				return base.Equals(@object);
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant hash cannot drift when Sigma or ProcMode change, so equal objects always hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(FVIL.Filter.CFviLoGFilter ope1, FVIL.Filter.CFviLoGFilter ope2)
		{
			// Two nulls are equal, a null left operand with a non-null right is not, and the rest
			// goes to Equals.
			if (object.ReferenceEquals(ope1, null))
				return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(FVIL.Filter.CFviLoGFilter ope1, FVIL.Filter.CFviLoGFilter ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Only the base save runs, since Sigma and ProcMode are already held in the body.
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
		/// The error code of a failing base Execute is kept, and only the location becomes this
		/// method's name.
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviLoGFilter::Execute");
			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();		// refers to the base member.
		}

		/// <summary>
		/// The base error code is kept; only the location text is replaced.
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviLoGFilter::Validate");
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviLoGFilter::Validate");
			}
		}

		/// <summary>
		/// Passes the image's typed native pointer to the native static check and returns its
		/// integer result unchanged.
		/// </summary>
		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return FVCL.Filter.CFvLoGFilter.CheckValidity(src._fvcl());
		}

		/// <summary>
		/// The value lives only in the native object. The setter throws INVALID_PARAMETER whenever
		/// SetSigma returns false, so the accepted range is decided natively.
		/// </summary>
		[System.ComponentModel.Category(@"Parameter")]
		[CFviDescription(@"P:FVIL.Filter.CFviLoGFilter.Sigma")]
		public virtual unsafe double Sigma{
			get
			{
				return ((FVCL.Filter.CFvLoGFilter*)(this.Body.ToPointer()))->GetSigma();
			}
			set
			{
				if (!((FVCL.Filter.CFvLoGFilter*)(this.Body.ToPointer()))->SetSigma(value))
				{
					throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::Filter::CFviLoGFilter::Sigma::set");
				}
			}
		}

		/// <summary>
		/// The getter casts the native integer to the enum. The setter sends the enum's integer
		/// value and throws INVALID_PARAMETER when the native side refuses it.
		/// </summary>
		[System.ComponentModel.Category(@"Parameter")]
		[CFviDescription(@"P:FVIL.Filter.CFviLoGFilter.ProcMode")]
		public virtual unsafe FVIL.Filter.ProcMode ProcMode{
			get
			{
				return (FVIL.Filter.ProcMode)(((FVCL.Filter.CFvLoGFilter*)(this.Body.ToPointer()))->GetProcMode());
			}
			set
			{
				if (!((FVCL.Filter.CFvLoGFilter*)(this.Body.ToPointer()))->SetProcMode((int)value))
				{
					throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, @"FVIL::Filter::CFviLoGFilter::ProcMode::set");
				}
			}
		}

		/// <summary>
		/// Typed view of the body, meaningful only while the body is alive.
		/// </summary>
		internal unsafe FVCL.Filter.CFvLoGFilter* _fvcl()
		{
			return (FVCL.Filter.CFvLoGFilter*)this.Body.ToPointer();
		}

		#pragma warning disable 628
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		#pragma warning restore 628
		protected override void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing )
		{
			// base.Dispose(true) is in finally so it still runs if cleanup placed in the try block
			// throws.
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
