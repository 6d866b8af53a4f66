/*
 * Wraps a native two-dimensional Gaussian filter object, reached through the Body pointer, as a
 * managed filter with one source and one destination image. Its four parameters, DerivativeX,
 * DerivativeY, Sigma and ProcMode, have no managed backing fields. Every get and set calls into
 * the native object, and a failed set throws CFviException with INVALID_PARAMETER. Cloning,
 * copying, equality and serialization all pass these values through the properties after or before
 * the base class handles its part. Execute and Validate rethrow base errors tagged with this
 * class's location.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using FVCL;
using FVCL.Data;
using FVIL.Data;

namespace FVIL.Filter
{
	[Serializable]
	public partial class CFviGaussian2DFilter : CFviFilter
	{
		/// <summary>
		/// Binds to an existing native object. A throw while sizing the image lists leaves flag
		/// false, and the finally block then disposes through the base before the exception
		/// propagates.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviGaussian2DFilter(IntPtr body)
			: base(body)
		{
			bool flag = false;
			try
			{
				ResizeSrcImages(1);
				ResizeDstImages(1);
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Each value is fetched from the native getter when serialization runs and stored under
		/// its property name, following the base class's entries.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			object o = DerivativeX;
			info.AddValue("DerivativeX", o);
			o=DerivativeY;
			info.AddValue("DerivativeY", o);
			o=Sigma;
			info.AddValue("Sigma", o);
			o= ProcMode;
			info.AddValue("ProcMode", o);
		}

		/// <summary>
		/// Gives the same one-source, one-destination layout as the pointer constructor, without
		/// the guarded dispose on failure.
		/// </summary>
		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		/// <summary>
		/// Builds a new instance with the parameterless constructor, then CopyFrom carries over
		/// base state and the four parameters.
		/// </summary>
		public override object Clone()
		{
			CFviGaussian2DFilter cFviGaussian2DFilter = new CFviGaussian2DFilter();
			cFviGaussian2DFilter.CopyFrom(this);
			return cFviGaussian2DFilter;
		}

		/// <summary>
		/// Self-copy returns immediately. Otherwise the base copies first, then each parameter goes
		/// through its setter, so a native rejection throws CFviException with earlier parameters
		/// already applied.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviGaussian2DFilter cFviGaussian2DFilter = (CFviGaussian2DFilter)@object;
			DerivativeX = cFviGaussian2DFilter.DerivativeX;
			DerivativeY = cFviGaussian2DFilter.DerivativeY;
			Sigma = cFviGaussian2DFilter.Sigma;
			ProcMode = cFviGaussian2DFilter.ProcMode;
			return this;
		}

		/// <summary>
		/// Null fails the IsInstanceOfType check, while instances of derived types pass it.
		/// Parameters are checked first, with Sigma compared exactly, then base state, and any
		/// exception is turned into false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviGaussian2DFilter cFviGaussian2DFilter = (CFviGaussian2DFilter)@object;
				if (DerivativeX != cFviGaussian2DFilter.DerivativeX)
				{
					return false;
				}
				if (DerivativeY != cFviGaussian2DFilter.DerivativeY)
				{
					return false;
				}
				if (Sigma != cFviGaussian2DFilter.Sigma)
				{
					return false;
				}
				if (ProcMode != cFviGaussian2DFilter.ProcMode)
				{
					return false;
				}
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Equality depends on mutable native values, so a constant hash is the only value that
		/// cannot disagree with Equals; all instances share one bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Null equals only null; otherwise the result comes from Equals on the left operand.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGaussian2DFilter ope1, CFviGaussian2DFilter ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGaussian2DFilter ope1, CFviGaussian2DFilter ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Parameters are held solely in the native object, so only the base transfer is needed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		/// <summary>
		/// Keeps the ErrorCode of the base CFviException but rethrows it with this class's Execute
		/// as the location.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussian2DFilter::Execute");
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		/// <summary>
		/// Both Validate overloads rewrap base failures the same way, naming this class.
		/// </summary>
		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussian2DFilter::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussian2DFilter::Validate");
			}
		}

		/// <summary>
		/// Hands the source image's native pointer to the native check and returns its int
		/// unchanged; null src throws NullReferenceException at the _fvcl call.
		/// </summary>
		public static unsafe int CheckValidity(CFviImage src)
		{
			return Module1.CFvGaussian2DFilter_CheckValidity(src._fvcl());
		}

		/// <summary>
		/// DerivativeX and DerivativeY are plain ints validated only by the native put call, which
		/// throws INVALID_PARAMETER when it returns false.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussian2DFilter.DerivativeX")]
		public virtual unsafe int DerivativeX
		{
			get
			{
				return Module1.CFvGaussian2DFilter_get_DerivativeX((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian2DFilter_put_DerivativeX((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian2DFilter::DerivativeX::set");
				}
			}
		}

		[CFviDescription("P:FVIL.Filter.CFviGaussian2DFilter.DerivativeY")]
		[Category("Parameter")]
		public virtual unsafe int DerivativeY
		{
			get
			{
				return Module1.CFvGaussian2DFilter_get_DerivativeY((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian2DFilter_put_DerivativeY((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian2DFilter::DerivativeY::set");
				}
			}
		}

		[CFviDescription("P:FVIL.Filter.CFviGaussian2DFilter.Sigma")]
		[Category("Parameter")]
		public virtual unsafe double Sigma
		{
			get
			{
				return Module1.CFvGaussian2DFilter_get_Sigma((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian2DFilter_put_Sigma((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian2DFilter::Sigma::set");
				}
			}
		}

		/// <summary>
		/// Stored natively as an int and cast to the ProcMode enum on read, back to int on write.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussian2DFilter.ProcMode")]
		public virtual unsafe global::FVIL.Filter.ProcMode ProcMode
		{
			get
			{
				return (global::FVIL.Filter.ProcMode)Module1.CFvGaussian2DFilter_get_ProcMode((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian2DFilter_put_ProcMode((FVCL.Filter.CFvGaussian2DFilter*)Body.ToPointer(), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian2DFilter::ProcMode::set");
				}
			}
		}

		/// <summary>
		/// Typed view of Body for callers inside the assembly.
		/// </summary>
		internal unsafe FVCL.Filter.CFvGaussian2DFilter* _fvcl() { return (FVCL.Filter.CFvGaussian2DFilter*)this.Body.ToPointer(); }

		/// <summary>
		/// Forwards the disposing flag unchanged to the base in either branch.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				base.Dispose(true);
				return;
			}
			base.Dispose(false);
		}
		/// <summary>
		/// These match the single source and destination slots sized by both constructors.
		/// </summary>
		public const int SrcImageCount = 1;

		public const int DstImageCount = 1;
	}
}
