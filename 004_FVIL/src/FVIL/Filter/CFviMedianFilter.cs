/*
 * Wraps the native FVCL CFvMedianFilter object as a serializable managed filter with one source
 * and one destination image and no parameters of its own. GetObjectData, _Deserialize, CopyFrom
 * and Equals handle only base state. Clone builds a new instance and fills it through CopyFrom.
 * Execute and both Validate overloads call the base class and re-raise its CFviException with the
 * same error code and this class's location.
 */
#pragma warning disable 1591		// - no comment.
namespace FVIL.Filter
{
	// FVIL::Filter::CFviMedianFilter
	#pragma warning disable 1591		// - no comment.
	[System.Serializable()]
	public partial class CFviMedianFilter : FVIL.Filter.CFviFilter
	{
		/// <summary>
		/// One input and one output image; both constructors size the base image lists from these.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			this.ResizeSrcImages(FVIL.Filter.CFviMedianFilter.SrcImageCount);
			this.ResizeDstImages(FVIL.Filter.CFviMedianFilter.DstImageCount);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviMedianFilter(System.IntPtr body) : base(body)
		{
			// If either resize throws, success stays false and the finally block disposes the
			// object before the exception leaves the constructor.
			bool success = false;
			try
			{
				this.ResizeSrcImages(FVIL.Filter.CFviMedianFilter.SrcImageCount);
				this.ResizeDstImages(FVIL.Filter.CFviMedianFilter.DstImageCount);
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

		/// <summary>
		/// Restores base state only; GetObjectData writes no extra entries for this class to read
		/// back.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override void _Deserialize( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			base._Deserialize( info, context );
			// Deserialize this class if needed.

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

		}

		/// <summary>
		/// The copy receives only base state, through CopyFrom.
		/// </summary>
		public override object Clone()
		{
			FVIL.Filter.CFviMedianFilter clone = new FVIL.Filter.CFviMedianFilter();
			clone.CopyFrom(this);
			return clone;
		}

		/// <summary>
		/// A self-copy returns unchanged. Because the cast follows base.CopyFrom, an argument of
		/// another type has its base state copied before InvalidCastException is thrown.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
				return this;

			// Copy the mother class.
			base.CopyFrom(@object);

			// Copy this class if needed.
			FVIL.Filter.CFviMedianFilter src = (FVIL.Filter.CFviMedianFilter)@object;

			return this;
		}

		/// <summary>
		/// Null and unrelated types fail the instance check and return false. The rest is
		/// base.Equals, and an exception during the comparison also gives false.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// For given Type and any null, this function simply return false.
			if(!(this.GetType().IsInstanceOfType(@object)))
				return false;

			try
			{
				FVIL.Filter.CFviMedianFilter ope = (FVIL.Filter.CFviMedianFilter)@object;
				return base.Equals(@object);
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant hash keeps equal objects hashing alike, with all instances sharing one
		/// bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(FVIL.Filter.CFviMedianFilter ope1, FVIL.Filter.CFviMedianFilter ope2)
		{
			// Two nulls are equal, a null left operand with a non-null right is not, and all other
			// cases use Equals.
			if (object.ReferenceEquals(ope1, null))
				return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(FVIL.Filter.CFviMedianFilter ope1, FVIL.Filter.CFviMedianFilter ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Only the base save runs; there is no class-specific state to push.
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
		/// The error code of a failing base Execute is preserved and only the location becomes this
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviMedianFilter::Execute");
			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();		// refers to the base member.
		}

		/// <summary>
		/// The base error code survives and only the location text changes; other exception types
		/// propagate as they are.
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviMedianFilter::Validate");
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviMedianFilter::Validate");
			}
		}

		/// <summary>
		/// Returns the native static check's integer result for the image's typed native pointer.
		/// </summary>
		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return FVCL.Filter.CFvMedianFilter.CheckValidity(src._fvcl());
		}

		/// <summary>
		/// Typed view of the body, meaningful only while the body is alive.
		/// </summary>
		internal unsafe FVCL.Filter.CFvMedianFilter* _fvcl()
		{
			return (FVCL.Filter.CFvMedianFilter*)this.Body.ToPointer();
		}

		#pragma warning disable 628
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		#pragma warning restore 628
		protected override void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing )
		{
			// base.Dispose(true) is placed in finally so it runs even if cleanup added to the try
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
