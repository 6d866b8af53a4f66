/*
 * Wraps the native FVCL CFvKirsch object, reached through the Body pointer, as a serializable
 * managed filter with one source and one destination image. Clone, CopyFrom, Equals and
 * GetObjectData each handle the Denom and CalcMode parameters and then hand the rest to the base
 * class. Execute re-raises a base CFviException with its original error code and this class's
 * location. Both Validate overloads turn any base CFviException into NOT_SUPPORTED. Dispose passes
 * through to the base class in both branches.
 */
#pragma warning disable 1591		// - no comment.
namespace FVIL.Filter
{
	// FVIL::Filter::CFviKirsch
	#pragma warning disable 1591		// - no comment.
	[System.Serializable()]
	public partial class CFviKirsch : FVIL.Filter.CFviFilter
	{
		/// <summary>
		/// One input and one output image; _Constructor sizes the base image lists from these two
		/// counts.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			this.ResizeSrcImages(FVIL.Filter.CFviKirsch.SrcImageCount);
			this.ResizeDstImages(FVIL.Filter.CFviKirsch.DstImageCount);
		}

		/// <summary>
		/// Reinterprets the body handle as the native Kirsch type, so the result is only meaningful
		/// while the body is alive and really holds that type.
		/// </summary>
		internal unsafe FVCL.Filter.CFvKirsch* _fvcl()
		{
			return (FVCL.Filter.CFvKirsch*)this.Body.ToPointer();
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviKirsch(System.IntPtr body) : base(body)
		{
			// success stays false if _Constructor throws, so the finally block disposes the
			// half-built object before the exception leaves the constructor.
			bool success = false;
			try
			{
				try
				{
					this._Constructor();
				}
				catch (System.Exception e)
				{
					// The body is released here before rethrowing, and the outer finally then also
					// runs Dispose(true) because success is still false.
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
			info.AddValue( @"Denom", (object)(this.Denom) );
			info.AddValue( @"CalcMode", this.CalcMode );
		}

		/// <summary>
		/// The new instance gets its parameters through CopyFrom, so they are applied with the same
		/// setters a caller would use.
		/// </summary>
		public override object Clone()
		{
			FVIL.Filter.CFviKirsch clone = new FVIL.Filter.CFviKirsch();
			clone.CopyFrom(this);
			return clone;
		}

		/// <summary>
		/// A self-copy returns at once. The cast comes before base.CopyFrom, so an argument of
		/// another type raises InvalidCastException before any state is copied.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
				return this;

			FVIL.Filter.CFviKirsch src = (FVIL.Filter.CFviKirsch)@object;
			base.CopyFrom(src);
			this.Denom = src.Denom;
			this.CalcMode = src.CalcMode;

			return this;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(FVIL.Filter.CFviKirsch ope1, FVIL.Filter.CFviKirsch ope2)
		{
			// A null left operand equals only a null right operand; otherwise Equals decides, and
			// it gives false for a null right operand.
			if (object.ReferenceEquals(ope1, null))
				return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(FVIL.Filter.CFviKirsch ope1, FVIL.Filter.CFviKirsch ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// IsInstanceOfType is false for null and for unrelated types, so both return false without
		/// a cast. Denom and CalcMode are compared before the base state, and any exception raised
		/// while comparing also yields false.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// For given Type and any null, this function simply return false.
			if(!(this.GetType().IsInstanceOfType(@object)))
				return false;

			try
			{
				FVIL.Filter.CFviKirsch ope = (FVIL.Filter.CFviKirsch)@object;
				if (this.Denom != ope.Denom)
					return false;
				if (this.CalcMode != ope.CalcMode)
					return false;
				return base.Equals(@object);
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant keeps equal objects hashing alike whatever their mutable parameters, at the
		/// price of all instances sharing one hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Only the base save runs; this class pushes nothing extra into the body.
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
		/// A failing base Execute keeps its error code, but the location text becomes this method's
		/// name; exceptions of other types pass through untouched.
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
				throw new FVIL.CFviException(ex.ErrorCode, @"FVIL::Filter::CFviKirsch::Execute");
			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();		// refers to the base member.
		}

		/// <summary>
		/// Any CFviException from the base check is replaced by NOT_SUPPORTED with this class's
		/// location, so the original code is not carried over. Other exception types pass through.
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
				throw new FVIL.CFviException(FVIL.ErrorCode.NOT_SUPPORTED, @"FVIL::Filter::CFviKirsch::Validate");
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
				throw new FVIL.CFviException(FVIL.ErrorCode.NOT_SUPPORTED, @"FVIL::Filter::CFviKirsch::Validate");
			}
		}

		/// <summary>
		/// Casts the image's body pointer to the native image type and returns the native static
		/// check's integer result unchanged.
		/// </summary>
		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return FVCL.Filter.CFvKirsch.CheckValidity((FVCL.Data.CFvImage*)(src.Body.ToPointer()));
		}

		#pragma warning disable 628
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		#pragma warning restore 628
		protected override void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing )
		{
			// Both branches end in base.Dispose. With disposing true, that call sits in finally so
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
