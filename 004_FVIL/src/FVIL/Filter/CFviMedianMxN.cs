/*
 * Wraps the native FVCL CFvMedianMxN object as a serializable image parser, rather than a filter,
 * with one source and one destination image. It carries three parameters: Horz, Vert and
 * BorderMode. Clone, CopyFrom, Equals and GetObjectData move or compare those three after or
 * alongside the base state. Execute re-raises a base CFviException with its original code. Both
 * Validate overloads map any base CFviException to NOT_SUPPORTED. The constructor releases the
 * body itself if sizing the image lists fails.
 */
#pragma warning disable 1591		// - no comment.
namespace FVIL.Filter
{
	// FVIL::Filter::CFviMedianMxN
	#pragma warning disable 1591		// - no comment.
	[System.Serializable()]
	public partial class CFviMedianMxN : FVIL.CFviImageParser
	{
		/// <summary>
		/// One input and one output image; _Constructor sizes the base image lists from these.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			this.ResizeSrcImages(FVIL.Filter.CFviMedianMxN.SrcImageCount);
			this.ResizeDstImages(FVIL.Filter.CFviMedianMxN.DstImageCount);
		}

		/// <summary>
		/// Reinterprets the body handle as the native MxN median type, valid only while the body
		/// exists.
		/// </summary>
		internal unsafe FVCL.Filter.CFvMedianMxN* _fvcl()
		{
			return (FVCL.Filter.CFvMedianMxN*)this.Body.ToPointer();
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviMedianMxN(System.IntPtr body) : base(body)
		{
			// success stays false if _Constructor throws, so the finally block disposes the object
			// after the inner catch has already freed the body.
			bool success = false;
			try
			{
				try
				{
					this._Constructor();
				}
				catch (System.Exception e)
				{
					this._free_body();
					throw e;
				}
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
			info.AddValue( @"Horz", (object)(this.Horz) );
			// Horz and Vert are boxed to object, while BorderMode is added as its own type.
			info.AddValue( @"Vert", (object)(this.Vert) );
			info.AddValue( @"BorderMode", this.BorderMode );
		}

		/// <summary>
		/// The new instance takes Horz, Vert and BorderMode through CopyFrom, so the same setters
		/// apply to the copy.
		/// </summary>
		public override object Clone()
		{
			FVIL.Filter.CFviMedianMxN clone = new FVIL.Filter.CFviMedianMxN();
			clone.CopyFrom(this);
			return clone;
		}

		/// <summary>
		/// A self-copy returns at once. The cast precedes base.CopyFrom, so an argument of another
		/// type fails with InvalidCastException before anything is copied.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
				return this;

			FVIL.Filter.CFviMedianMxN src = (FVIL.Filter.CFviMedianMxN)@object;
			base.CopyFrom(src);
			// Assigned in the order Horz, Vert, BorderMode. If one assignment throws, the later
			// ones keep their old values while the base state is already copied.
			this.Horz = src.Horz;
			this.Vert = src.Vert;
			this.BorderMode = src.BorderMode;

			return this;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(FVIL.Filter.CFviMedianMxN ope1, FVIL.Filter.CFviMedianMxN ope2)
		{
			// Two nulls are equal, a null left operand with a non-null right is not, and the rest
			// goes to Equals.
			if (object.ReferenceEquals(ope1, null))
				return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(FVIL.Filter.CFviMedianMxN ope1, FVIL.Filter.CFviMedianMxN ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Null and unrelated types return false before the cast. Horz, Vert and BorderMode are
		/// compared before the base state, and any exception during the comparison yields false.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// For given Type and any null, this function simply return false.
			if(!(this.GetType().IsInstanceOfType(@object)))
				return false;

			try
			{
				FVIL.Filter.CFviMedianMxN ope = (FVIL.Filter.CFviMedianMxN)@object;
				if (this.Horz != ope.Horz)
					return false;
				if (this.Vert != ope.Vert)
					return false;
				if (this.BorderMode != ope.BorderMode)
					return false;
				return base.Equals(@object);
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant hash stays consistent with Equals even when Horz, Vert or BorderMode change
		/// later.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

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
		/// The error code of a failing base Execute is kept, and the location becomes this method's
		/// name.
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviMedianMxN::Execute");
			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();		// refers to the base member.
		}

		/// <summary>
		/// Any CFviException from the base check becomes NOT_SUPPORTED, so the original code is not
		/// carried over; other exception types pass through.
		/// </summary>
		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);		// refers to the base member.
				return;
			}
			catch(FVIL.CFviException)
			{
				throw new FVIL.CFviException(FVIL.ErrorCode.NOT_SUPPORTED, @"FVIL::Filter::CFviMedianMxN::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();		// refers to the base member.
				return;
			}
			catch(FVIL.CFviException)
			{
				throw new FVIL.CFviException(FVIL.ErrorCode.NOT_SUPPORTED, @"FVIL::Filter::CFviMedianMxN::Validate");
			}
		}

		/// <summary>
		/// Casts the image's body pointer to the native image type and returns the native static
		/// check's integer result unchanged.
		/// </summary>
		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return FVCL.Filter.CFvMedianMxN.CheckValidity((FVCL.Data.CFvImage*)(src.Body.ToPointer()));
		}

		#pragma warning disable 628
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		#pragma warning restore 628
		protected override void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing )
		{
			// Both branches end in base.Dispose. With disposing true, that call is in finally so
			// it still runs if cleanup added to the try block throws.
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
