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
	/// Gaussian noise addition processing function
	/// </summary>
	[Serializable()]
    public partial class CFviAddNoiseGauss : FVIL.CFviImageParser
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
			// This filter has no separate param block; Ave, Var and Seed are read and written
			// through the base body.
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
		}

		
        internal unsafe FVCL.Filter.CFvAddNoiseGauss* _fvcl()
        {
			return (FVCL.Filter.CFvAddNoiseGauss*)Body;
        }
		

		/// <summary>
		/// FVIL internal use only
		/// </summary>
		/// <param name="body"></param>
		/// <remarks></remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviAddNoiseGauss(System.IntPtr body)
			: base(body)
		{
			bool succeeded = false;

			try
			{
                // On a failed set-up the native body is freed straight away and the exception is
                // rethrown; the outer finally then also runs Dispose(true).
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

            // Ave, Var and Seed are the full filter-specific state, and the names must match those
            // a deserialising reader expects.
            value = Ave;
            info.AddValue("Ave", value);
            value = Var;
            info.AddValue("Var", value);
            value = Seed;
            info.AddValue("Seed", value);
        }

        /// <summary>
        /// Empty because this filter holds no results to clear before the body is released.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void __exec_release()
		{
		}

		public override Object Clone()
		{
			CFviAddNoiseGauss __obj;

			__obj = new CFviAddNoiseGauss();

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
			CFviAddNoiseGauss __src;

			// The cast comes before the base copy here, so a source of the wrong type throws
			// before anything has been changed.
			__src = (CFviAddNoiseGauss)@object;
			base.CopyFrom(__src);

            this.Ave = __src.Ave;
            this.Var = __src.Var;
            // The seed is copied too, so a clone set to the same seed has identical settings.
            this.Seed = __src.Seed;

            return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviAddNoiseGauss ope1, CFviAddNoiseGauss ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviAddNoiseGauss ope1, CFviAddNoiseGauss ope2)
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

			CFviAddNoiseGauss __target;

			try
			{
				__target = (CFviAddNoiseGauss)@object;
                if (this.Ave != __target.Ave)
                {
                    return false;
                }
                if (this.Var != __target.Var)
                {
                    return false;
                }
                // Seed takes part in equality, so two filters with the same Ave and Var but
                // different seeds are not equal.
                if (this.Seed != __target.Seed)
                {
                    return false;
                }

                // The base comparison runs only after every filter-specific value matches.
                return base.Equals(__target);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
            // A constant hash keeps hashing consistent with Equals while the parameters change.
            return 0;
		}

        /// <summary>
        /// Transfer the class data to the C data structure so that it is in the correct state before executing DLL related measures.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// No state of its own beyond the base body, so nothing else needs to be pushed.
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
        /// Execute Gaussian noise addition processing.
        /// </summary>
        public override void Execute()
		{
			try
			{
                
                base.Execute();
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::Filter::CFviAddNoiseGauss::Execute");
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
				// The base error code is dropped and 21 is always reported for a failed validation
				// of this class.
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAddNoiseGauss::Validate");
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
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAddNoiseGauss::Validate");
			}
		}

		public static int CheckValidity(CFviImage src)
		{
            unsafe
            {
                // The image's body pointer is passed directly, so src must not be null.
                IntPtr _src = src.Body;
                return FVCL.Filter.CFvAddNoiseGauss.fvcl_filter_addng_check_validity(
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
                    // Nothing of its own to release; the empty try keeps the same shape as the
                    // other wrappers.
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
