using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

using FVIL.Data;
using DRAVELIN.Edge;
using BorderMode = FVIL.Filter.BorderMode;

namespace FVIL.Edge
{
	/// <summary>
	/// 2D correlation filter edge extraction function
	/// </summary>
	[Serializable()]
    public partial class CFviEdge2DCorrelation : FVIL.Edge.CFviEdge
	{
		
		
		/// <summary>
		/// Number of source image parameters
		/// </summary>
		public const int SrcImageCount = 1;
		/// <summary>
		/// Number of destination image parameters
		/// </summary>
		public const int DstImageCount = 1;

        /// <summary>
        /// 2D correlation filter edge extraction parameters
        /// </summary>
        protected CFviEdge2DCorrelationParam m_Param;

		internal void _Constructor()
		{
			// Sizes the image lists before the param wrapper is bound, so the base class always
			// holds exactly one source and one destination slot for this filter.
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);

            unsafe
            {
                CFviEdge2DCorrelationParam param;
                IntPtr _param_body;

                FVCL.Edge.CFvEdge2DCorrelation* _obj;

                // Body is the native filter object owned by this wrapper; the param block read
                // from it lives inside that object rather than being a separate allocation.
                _obj = (FVCL.Edge.CFvEdge2DCorrelation*)Body;

                // The returned pointer refers to memory inside the native filter, so it stays
                // valid only as long as Body does.
                _param_body = new IntPtr(FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_get_param(_obj));

                param = new CFviEdge2DCorrelationParam(_param_body);
                m_Param = param;

                // The param wrapper borrows memory owned by the filter object, so it must not free
                // it; disposing the filter is what releases it.
                param.DenyDisposeBody = true;
            }


        }

		/// <summary>
		/// FVIL internal use only
		/// </summary>
		/// <param name="body"></param>
		/// <remarks></remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviEdge2DCorrelation(System.IntPtr body)
			: base(body)
		{
			// The flag stays false if _Constructor throws, so the finally block can dispose the
			// partly built object and let the exception propagate.
			bool succeeded = false;

			try
			{
				_Constructor();
				succeeded = true;
			}
			finally
			{
				if (!succeeded)
				{
					// Releases the native body and any state already set up when construction
					// fails partway; a caller never sees a half-initialised instance.
					Dispose(true);
				}
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(
		System.Security.Permissions.SecurityAction.Demand,
		SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base fields are written first; the names added below must stay in step with the
			// names a deserialising reader expects.
			base.GetObjectData(info, context);

            object value;


            // Each mode is read live from the native object, so the stored value is whatever the
            // native side holds at this moment.
            value = SaveMode;
            info.AddValue("SaveMode", value);
            value = MagMode;
            info.AddValue("MagMode", value);
            value = BorderMode;
            info.AddValue("BorderMode", value);
            // Param is stored as the wrapper object itself, not as a copy of its native fields.
            value = Param;
            info.AddValue("Param", value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void __exec_release()
		{
			// Clears results only while a native body still exists; after the body has been
			// released, Result is left alone.
			if ((Body != System.IntPtr.Zero) && (Result != null))
			{
				Result.Clear();
			}
		}

		public override Object Clone()
		{
			CFviEdge2DCorrelation __obj;

			// The clone gets its own native object from the parameterless constructor, and all
			// state is then copied across by value.
			__obj = new CFviEdge2DCorrelation();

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
            // Self-copy returns early; otherwise the property setters below would read and write
            // the same native object for no effect.
            if (ReferenceEquals(@object, this))
			{
				return this;
			}

			// Base state, including images, is copied before the filter's own modes and params.
			base.CopyFrom(@object);

			CFviEdge2DCorrelation __src;

			// A source of another type throws InvalidCastException here, after the base part has
			// already been copied.
			__src = (CFviEdge2DCorrelation)@object;

            this.SaveMode = __src.SaveMode;
            this.MagMode = __src.MagMode;
            this.BorderMode = __src.BorderMode;
            // Goes through the Param setter, which copies values into this instance's own param
            // block; the two objects never share one.
            this.Param = __src.Param;

            return this;
		}

		/// <summary>Perform value comparison (overridden).</summary>
		/// <param name="object">Comparison object</param>
		/// <returns>If values match returns True, otherwise False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(Object @object)
		{
			// Also rejects null, because IsInstanceOfType returns false for null.
			if (!(GetType().IsInstanceOfType(@object)))
			{
				return false;
			}

		    CFviEdge2DCorrelation __target;

			try
			{
				__target = (CFviEdge2DCorrelation)@object;
			    if (SaveMode != __target.SaveMode)
			    {
			        return false;
			    }
			    if (MagMode != __target.MagMode)
			    {
			        return false;
			    }
			    if (BorderMode != __target.BorderMode)
			    {
			        return false;
			    }
				// Uses the param class's own != operator, so parameter values are compared, not
				// references.
				if (Param != __target.Param)
				{
				    return false;
				}

			    // Only reached when every filter-specific value matches; the base then compares
			    // the shared state.
			    return base.Equals(@object);
			}
			catch (Exception)
			{
				// Any failure while reading values, for example from a disposed native object,
				// counts as not equal rather than surfacing to the caller.
				return false;
			}
		}

		public override int GetHashCode()
		{
            // Every instance gets the same hash, which stays consistent with the value-based
            // Equals even as mutable settings change, at the cost of all instances colliding in
            // hashed collections.
            return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviEdge2DCorrelation ope1, CFviEdge2DCorrelation ope2)
		{
			// Two null references are equal; null against an instance is not equal, and Equals is
			// never called on null.
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviEdge2DCorrelation ope1, CFviEdge2DCorrelation ope2)
		{
			return !(ope1 == ope2);
		}


        /// <summary>
        /// Transfer the class data to the C data structure so that it is in the correct state before executing DLL related measures.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// Base state is pushed to native memory first, then the param block, so the native
			// side is complete before Execute runs.
			base.SaveToBody();
			Param.SaveToBody();
		}

        /// <summary>
        /// Reflects the values of the C data structure for DLL processing on the class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			// Mirrors SaveToBody in the same order, so the base and the param wrapper are
			// refreshed from native memory.
			Param.LoadFromBody();
        }

        /// <summary>
        /// Execute 2D correlation filter edge extraction processing.
        /// </summary>
        public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException e)
			{
				// Keeps the native error code but replaces the location, so the reported source
				// names this class and not the base.
				throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviEdge2DCorrelation::Execute");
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
			catch (CFviException e)
			{
				// The error code from the base check is preserved; only the reported location
				// changes.
				throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviEdge2DCorrelation::Validate");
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
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviEdge2DCorrelation::Validate");
			}
		}

		public static int CheckValidity(CFviImage src)
		{
            unsafe
            {
                // Returns the native status code unchanged; the source image must not be null
                // because its native pointer is read directly.
                return FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_check_validity(src._fvcl());
            }

        }

		/// <summary>
		/// Edge extraction mode
		/// </summary>
		[Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DCorrelation.SaveMode")]
        public virtual SaveMode SaveMode
        {
            get
            {
                unsafe
                {

                    // The native value is cast straight to the enum, so a value with no named
                    // member still comes back as a plain number.
                    return (SaveMode)FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_get_save_mode((FVCL.Edge.CFvEdge2DCorrelation*)Body);

                }
            }

            set
            {
                unsafe
                {


                    // The native setter rejects values it does not accept, and the property then
                    // throws error code 11 instead of storing the value.
                    if (!FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_set_save_mode((FVCL.Edge.CFvEdge2DCorrelation*)Body, (uint)value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2DCorrelation::SaveMode::set");
                    }
                }

            }
        }

        /// <summary>
        /// Absolute value conversion mode
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DCorrelation.MagMode")]
        public virtual MagMode MagMode
        {
            get
            {
                unsafe
                {

                    return (MagMode)FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_get_mag_mode((FVCL.Edge.CFvEdge2DCorrelation*)Body);

                }
            }

            set
            {
                unsafe
                {


                    if (!FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_set_mag_mode((FVCL.Edge.CFvEdge2DCorrelation*)Body, (uint)value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2DCorrelation::MagMode::set");
                    }
                }

            }
        }

        /// <summary>
        /// Border processing mode
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DCorrelation.BorderMode")]
        [TypeConverter(typeof(Edge2DBorderModeConverter))]
        public virtual BorderMode BorderMode
        {
            get
            {
                unsafe
                {

                    return (BorderMode)FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_get_border_mode((FVCL.Edge.CFvEdge2DCorrelation*)Body);

                }
            }

            set
            {
                unsafe
                {


                    // The border mode is passed as a signed int, unlike the other modes, which are
                    // passed as uint.
                    if (!FVCL.Edge.CFvEdge2DCorrelation.fvcl_edge_2d_correlation_set_border_mode((FVCL.Edge.CFvEdge2DCorrelation*)Body, (int)value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2DCorrelation::BorderMode::set");
                    }
                }

            }
        }

        /// <summary>
        /// 2D correlation filter edge extraction parameters
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DCorrelation.Param")]
        public virtual CFviEdge2DCorrelationParam Param
        {
            get
            {
                return m_Param;
            }
            set
            {
                // Values are copied into the param block bound in _Constructor, so m_Param keeps
                // pointing at native memory owned by Body.
                m_Param.CopyFrom(value);
            }
        }

        /// <summary>
        /// FVIL use only
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal unsafe FVCL.Edge.CFvEdge2DCorrelation* _fvcl()
        {
            // Exposes the raw native pointer for other wrappers; it is valid only while this
            // object is not disposed.
            return (FVCL.Edge.CFvEdge2DCorrelation*)Body;
        }

        /// <summary>
        /// The attribute lets access violations raised during native cleanup be caught by the
        /// handlers in this method.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if ((A_0))
            {
                try
                {
                    // Results are cleared before the base frees the native body, because clearing
                    // after release would touch freed memory.
                    __exec_release();
                }
                finally
                {
                    // Runs even if clearing results throws, so the native body is always released.
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finaliser path other managed objects may already be gone, so only the
                // base release runs.
                base.Dispose(false);
            }
        }

    }
	
	/// <summary>
	/// Sobel filter edge extraction function
	/// </summary>
	[Serializable()]
    public partial class CFviEdge2DSobel : FVIL.Edge.CFviEdge
	{
		
		/// <summary>
		/// Number of source image parameters
		/// </summary>
		public const int SrcImageCount = 1;
		/// <summary>
		/// Number of destination image parameters
		/// </summary>
		public const int DstImageCount = 1;

        /// <summary>
        /// Sobel filter edge extraction parameters
        /// </summary>
        protected CFviEdge2DSobelParam m_Param;

		internal void _Constructor()
		{
			// Same set-up as the correlation filter: exactly one source and one destination image
			// slot, sized before the param block is bound.
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);

            unsafe
            {
                CFviEdge2DSobelParam param;
                IntPtr _param_body;

                FVCL.Edge.CFvEdge2DSobel* _obj;

                _obj = (FVCL.Edge.CFvEdge2DSobel*)Body;

                // The param pointer lies inside the native Sobel object, so it stays valid only
                // while Body does.
                _param_body = new IntPtr(FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_get_param(_obj));

                param = new CFviEdge2DSobelParam(_param_body);
                m_Param = param;

                // Ownership stays with the filter object; the param wrapper must never free this
                // memory.
                param.DenyDisposeBody = true;
            }


        }

		/// <summary>
		/// FVIL internal use only
		/// </summary>
		/// <param name="body"></param>
		/// <remarks></remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviEdge2DSobel(System.IntPtr body)
			: base(body)
		{
			bool succeeded = false;

			try
			{
				_Constructor();
				succeeded = true;
			}
			finally
			{
				if (!succeeded)
				{
					// Disposes the partly built object when _Constructor throws, so no native
					// memory is leaked.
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


            value = SaveMode;
            info.AddValue("SaveMode", value);
            value = MagMode;
            info.AddValue("MagMode", value);
            value = BorderMode;
            info.AddValue("BorderMode", value);
            value = Param;
            info.AddValue("Param", value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void __exec_release()
		{
			if ((Body != System.IntPtr.Zero) && (Result != null))
			{
				Result.Clear();
			}
		}

		public override Object Clone()
		{
			CFviEdge2DSobel __obj;

			// The clone gets its own native body, and CopyFrom then copies values into it.
			__obj = new CFviEdge2DSobel();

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

			base.CopyFrom(@object);

			CFviEdge2DSobel __src;

			// A source of another type throws InvalidCastException here, after the base part has
			// already been copied.
			__src = (CFviEdge2DSobel)@object;

            this.SaveMode = __src.SaveMode;
            this.MagMode = __src.MagMode;
            this.BorderMode = __src.BorderMode;
            // Copies parameter values into this instance's own param block rather than sharing the
            // source's.
            this.Param = __src.Param;

            return this;
		}

		/// <summary>Perform value comparison (overridden).</summary>
		/// <param name="object">Comparison object</param>
		/// <returns>If values match returns True, otherwise False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(Object @object)
		{
			// Also rejects null, because IsInstanceOfType returns false for null.
			if (!(GetType().IsInstanceOfType(@object)))
			{
				return false;
			}

		    CFviEdge2DSobel __target;

			try
			{
				__target = (CFviEdge2DSobel)@object;
			    if (SaveMode != __target.SaveMode)
			    {
			        return false;
			    }
			    if (MagMode != __target.MagMode)
			    {
			        return false;
			    }
			    if (BorderMode != __target.BorderMode)
			    {
			        return false;
			    }
				if (Param != __target.Param)
				{
				    return false;
				}

			    return base.Equals(@object);
			}
			catch (Exception)
			{
				// Read failures count as not equal.
				return false;
			}
		}

		public override int GetHashCode()
		{
            // A constant hash keeps hashing consistent with Equals while settings change.
            return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviEdge2DSobel ope1, CFviEdge2DSobel ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviEdge2DSobel ope1, CFviEdge2DSobel ope2)
		{
			return !(ope1 == ope2);
		}

        /// <summary>
        /// Transfer the class data to the C data structure so that it is in the correct state before executing DLL related measures.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			// The param block is saved after the base so the native state is complete before
			// Execute.
			Param.SaveToBody();
		}

        /// <summary>
        /// Reflects the values of the C data structure for DLL processing on the class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			Param.LoadFromBody();
        }

        /// <summary>
        /// Execute sobel filter edge extraction processing.
        /// </summary>
        public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException e)
			{
				// Keeps the native error code and names this class as the location.
				throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviEdge2DSobel::Execute");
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
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviEdge2DSobel::Validate");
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
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviEdge2DSobel::Validate");
			}
		}

		public static int CheckValidity(CFviImage src)
		{
            unsafe
            {
                return FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_check_validity(src._fvcl());
            }

        }
		
		/// <summary>
		/// Edge extraction mode
		/// </summary>
		[Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DSobel.SaveMode")]
        public virtual SaveMode SaveMode
        {
            get
            {
                unsafe
                {

                    return (SaveMode)FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_get_save_mode((FVCL.Edge.CFvEdge2DSobel*)Body);

                }
            }

            set
            {
                unsafe
                {


                    // When the native setter rejects the mode, the property throws error code 11.
                    if (!FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_set_save_mode((FVCL.Edge.CFvEdge2DSobel*)Body, (uint)value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2DSobel::SaveMode::set");
                    }
                }

            }
        }

        /// <summary>
        /// Absolute value conversion mode
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DSobel.MagMode")]
        public virtual MagMode MagMode
        {
            get
            {
                unsafe
                {

                    return (MagMode)FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_get_mag_mode((FVCL.Edge.CFvEdge2DSobel*)Body);

                }
            }

            set
            {
                unsafe
                {


                    if (!FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_set_mag_mode((FVCL.Edge.CFvEdge2DSobel*)Body, (uint)value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2DSobel::MagMode::set");
                    }
                }

            }
        }

        /// <summary>
        /// Border processing mode
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DSobel.BorderMode")]
        [TypeConverter(typeof(Edge2DBorderModeConverter))]
        public virtual BorderMode BorderMode
        {
            get
            {
                unsafe
                {

                    return (BorderMode)FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_get_border_mode((FVCL.Edge.CFvEdge2DSobel*)Body);

                }
            }

            set
            {
                unsafe
                {


                    // The border mode is passed as a signed int.
                    if (!FVCL.Edge.CFvEdge2DSobel.fvcl_edge_2d_sobel_set_border_mode((FVCL.Edge.CFvEdge2DSobel*)Body, (int)value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdge2DSobel::BorderMode::set");
                    }
                }

            }
        }

        /// <summary>
        /// Sobel filter edge extraction parameters
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Edge.CFviEdge2DSobel.Param")]
        public virtual CFviEdge2DSobelParam Param
        {
            get
            {
                return m_Param;
            }
            set
            {
                // Copies values; m_Param keeps pointing at native memory owned by Body.
                m_Param.CopyFrom(value);
            }
        }

        /// <summary>
        /// FVIL use only
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal unsafe FVCL.Edge.CFvEdge2DSobel* _fvcl()
        {
            return (FVCL.Edge.CFvEdge2DSobel*)Body;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if ((A_0))
            {
                try
                {
                    // Results must be cleared while the native body still exists.
                    __exec_release();
                }
                finally
                {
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
