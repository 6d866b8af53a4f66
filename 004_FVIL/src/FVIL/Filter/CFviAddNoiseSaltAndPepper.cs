using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

using FVIL.Data;

namespace FVIL.Filter
{
	/// <summary>
	/// Noise addition processing function by impulse
	/// </summary>
	[Serializable()]
    public partial class CFviAddNoiseSaltAndPepper : FVIL.CFviImageParser
	{
		
		
		/// <summary>
		/// Number of source image parameters
		/// </summary>
		public const int SrcImageCount = 1;
		/// <summary>
		/// Number of destination image parameters
		/// </summary>
		public const int DstImageCount = 1;


		internal void _Constructor()
		{
			// Noise settings live in the base body; only the image slots are sized here.
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
		}

		
        internal unsafe FVCL.Filter.CFvAddNoiseSaltAndPepper* _fvcl()
        {
			return (FVCL.Filter.CFvAddNoiseSaltAndPepper*)Body;
        }
		

		/// <summary>
		/// FVIL internal use only
		/// </summary>
		/// <param name="body"></param>
		/// <remarks></remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviAddNoiseSaltAndPepper(System.IntPtr body)
			: base(body)
		{
			bool succeeded = false;

			try
			{
                // On a failed set-up the body is freed and the exception rethrown, and then
                // Dispose(true) also runs in the outer finally.
                try
                {
                    _Constructor();
                }
                catch (Exception e)
                {
                    _free_body();
                    throw e;
                }
				succeeded = true;
			}
			finally
			{
				if (!succeeded)
				{
					Dispose(true);
				}
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(
		System.Security.Permissions.SecurityAction.Demand,
		SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

            object value;

            // All five settings are written, and the names must match those a deserialising reader
            // expects.
            value = SaltRate;
            info.AddValue("SaltRate", value);
            value = SaltVal;
            info.AddValue("SaltVal", value);
            value = PepperRate;
            info.AddValue("PepperRate", value);
            value = PepperVal;
            info.AddValue("PepperVal", value);
            value = Seed;
            info.AddValue("Seed", value);
        }

        /// <summary>
        /// Empty because this filter holds no results to clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void __exec_release()
		{
		}

		public override Object Clone()
		{
			CFviAddNoiseSaltAndPepper __obj;

			__obj = new CFviAddNoiseSaltAndPepper();

			__obj.CopyFrom(this);

			return __obj;
		}

		/// <summary>Set all parameters to the specified same class data (overridden).</summary>
		/// <param name="object">
		/// Copy source
		/// </param>
		/// <returns>Returns an instance [[]] of this class after parameter setting</returns>
		public override Object CopyFrom(Object @object)
		{
            if (ReferenceEquals(@object, this))
			{
				return this;
			}
			CFviAddNoiseSaltAndPepper __src;

			// A source of the wrong type throws here, before any state has been changed.
			__src = (CFviAddNoiseSaltAndPepper)@object;
			base.CopyFrom(__src);

            this.SaltRate = __src.SaltRate;
            this.SaltVal = __src.SaltVal;
            this.PepperRate = __src.PepperRate;
            this.PepperVal = __src.PepperVal;
            // The seed is copied along with the rates and values, so a clone has identical
            // settings.
            this.Seed = __src.Seed;

            return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviAddNoiseSaltAndPepper ope1, CFviAddNoiseSaltAndPepper ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviAddNoiseSaltAndPepper ope1, CFviAddNoiseSaltAndPepper ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>Perform value comparison (overridden).</summary>
		/// <param name="object">Comparison object</param>
		/// <returns>If values match returns True, otherwise False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(Object @object)
		{
			if (!(GetType().IsInstanceOfType(@object)))
			{
				return false;
			}

			CFviAddNoiseSaltAndPepper __target;

			try
			{
				__target = (CFviAddNoiseSaltAndPepper)@object;
                // Rates and fill values are compared separately for salt and pepper; any single
                // difference makes the objects unequal.
                if (this.SaltRate != __target.SaltRate)
                {
                    return false;
                }
                if (this.SaltVal != __target.SaltVal)
                {
                    return false;
                }
                if (this.PepperRate != __target.PepperRate)
                {
                    return false;
                }
                if (this.PepperVal != __target.PepperVal)
                {
                    return false;
                }
                if (this.Seed != __target.Seed)
                {
                    return false;
                }

                // The base state is compared last, and only when all noise settings match.
                return base.Equals(__target);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
            // A constant hash keeps hashing consistent with the value-based Equals.
            return 0;
		}

        /// <summary>
        /// Transfer the class data to the C data structure so that it is in the correct state before executing DLL related measures.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

        /// <summary>
        /// Reflects the values of the C data structure for DLL processing on the class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

        /// <summary>
        /// Execute the noise addition processing by SaltAndPepper.
        /// </summary>
        public override void Execute()
		{
			try
			{
                
                base.Execute();
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::Filter::CFviAddNoiseSaltAndPepper::Execute");
			}
		}

		/// <summary>
		/// Check if the class has a valid value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		/// <summary>
		/// Checks the values of the parameters set in the class for validity.
		/// </summary>
        /// <param name="option">
        /// VALIDATE_DEFAULT (-1) 0x0000: Default
        /// </param>
        /// <exception cref="CFviException" />
        public override void Validate(int option)
        {
			try
			{
				base.Validate(option);
            }
			catch (CFviException)
			{
				// Any validation failure is reported as code 21, and the base error code is not
				// kept.
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAddNoiseSaltAndPepper::Validate");
			}
		}

		/// <summary>
		/// Checks the values of the parameters set in the class for validity.
		/// </summary>
		public override void Validate()
		{
			try
			{
				base.Validate();
            }
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAddNoiseSaltAndPepper::Validate");
			}
		}

		public static int CheckValidity(CFviImage src)
		{
            unsafe
            {
                // Reads the native pointer of src directly, so src must not be null.
                IntPtr _src = src.Body;
                return FVCL.Filter.CFvAddNoiseSaltAndPepper.fvcl_filter_addnsp_check_validity(
                    (FVCL.Data.CFvImage*)_src);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if ((A_0))
            {
                try
                {
                }
                finally
                {
                    // Nothing of its own to free; only the base release runs.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
	
}
