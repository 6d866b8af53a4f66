/*
 * Wraps a native one-dimensional Gaussian filter object, reached through the Body pointer, as a
 * managed filter with one source and one destination image. Each parameter property reads or
 * writes the native object directly. Clone, CopyFrom, Equals and GetObjectData therefore work by
 * moving or comparing Derivative, DerivativeDirection, Sigma and ProcMode through those
 * properties, alongside the base class's own state. Setters throw CFviException with
 * INVALID_PARAMETER when the native put call reports failure. Execute and Validate rethrow base
 * errors with the same code but a location string for this class.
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
	public partial class CFviGaussian1DFilter : CFviFilter
	{
		/// <summary>
		/// Attaches to an existing native object. If sizing the image lists throws, flag is still
		/// false, so the finally block disposes through the base before the exception leaves the
		/// constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviGaussian1DFilter(IntPtr body)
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
		/// Values come from the native getters at the moment of serialization and are stored under
		/// the property names, after the base class has written its own entries.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			object o = Derivative;
			info.AddValue("Derivative", o);
			o=DerivativeDirection;
			info.AddValue("DerivativeDirection", o);
			o=Sigma;
			info.AddValue("Sigma", o);
			o= ProcMode;
			info.AddValue("ProcMode", o);
		}

		/// <summary>
		/// Sets the same one-source, one-destination image lists as the pointer constructor, but
		/// has no dispose-on-failure guard.
		/// </summary>
		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		/// <summary>
		/// Creates a fresh instance with the parameterless constructor and fills it through
		/// CopyFrom, so the copy gets base state plus all four parameters.
		/// </summary>
		public override object Clone()
		{
			CFviGaussian1DFilter cFviGaussian1DFilter = new CFviGaussian1DFilter();
			cFviGaussian1DFilter.CopyFrom(this);
			return cFviGaussian1DFilter;
		}

		/// <summary>
		/// Copying onto itself returns at once. Otherwise base state is copied first and then each
		/// parameter is pushed through its setter, so a value the native side rejects throws
		/// CFviException partway through the copy.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviGaussian1DFilter cFviGaussian1DFilter = (CFviGaussian1DFilter)@object;
			Derivative = cFviGaussian1DFilter.Derivative;
			DerivativeDirection = cFviGaussian1DFilter.DerivativeDirection;
			Sigma = cFviGaussian1DFilter.Sigma;
			ProcMode = cFviGaussian1DFilter.ProcMode;
			return this;
		}

		/// <summary>
		/// IsInstanceOfType is false for null, so null is never equal, while an instance of a
		/// derived type passes. Parameters are compared before base state, Sigma by exact double
		/// comparison, and any exception during comparison yields false.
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
				CFviGaussian1DFilter cFviGaussian1DFilter = (CFviGaussian1DFilter)@object;
				if (Derivative != cFviGaussian1DFilter.Derivative)
				{
					return false;
				}
				if (DerivativeDirection != cFviGaussian1DFilter.DerivativeDirection)
				{
					return false;
				}
				if (Sigma != cFviGaussian1DFilter.Sigma)
				{
					return false;
				}
				if (ProcMode != cFviGaussian1DFilter.ProcMode)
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
		/// A constant hash stays consistent with Equals, whose result depends on mutable native
		/// parameters, at the cost of every instance landing in one hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Two nulls are equal and null against an instance is not; every other case defers to
		/// Equals.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGaussian1DFilter ope1, CFviGaussian1DFilter ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGaussian1DFilter ope1, CFviGaussian1DFilter ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Parameters live only in the native object, so there is no extra managed state to
		/// transfer and only the base step runs.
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
		/// A base CFviException is replaced by one that keeps its ErrorCode but names this class's
		/// Execute as the location.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussian1DFilter::Execute");
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		/// <summary>
		/// Same rewrapping as Execute, so callers see this class's Validate as the location
		/// whichever overload failed.
		/// </summary>
		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussian1DFilter::Validate");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussian1DFilter::Validate");
			}
		}

		/// <summary>
		/// Passes the source image's native pointer to the native check and returns the int result
		/// unchanged; a null src throws NullReferenceException when _fvcl is called.
		/// </summary>
		public static unsafe int CheckValidity(CFviImage src)
		{
			return Module1.CFvGaussian1DFilter_CheckValidity(src._fvcl());
		}

		/// <summary>
		/// Reads and writes go straight to the native object, so a value the native side rejects
		/// raises INVALID_PARAMETER instead of being stored.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussian1DFilter.Derivative")]
		public virtual unsafe int Derivative
		{
			get
			{
				return Module1.CFvGaussian1DFilter_get_Derivative((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian1DFilter_put_Derivative((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian1DFilter::Derivative::set");
				}
			}
		}

		/// <summary>
		/// The native side holds this value as an int, cast to and from the DerivativeDirection
		/// enum.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussian1DFilter.DerivativeDirection")]
		public virtual unsafe DerivativeDirection DerivativeDirection
		{
			get
			{
				return (DerivativeDirection)Module1.CFvGaussian1DFilter_get_DerivativeDirection((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian1DFilter_put_DerivativeDirection((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer(), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian1DFilter::DerivativeDirection::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussian1DFilter.Sigma")]
		public virtual unsafe double Sigma
		{
			get
			{
				return Module1.CFvGaussian1DFilter_get_Sigma((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian1DFilter_put_Sigma((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian1DFilter::Sigma::set");
				}
			}
		}

		/// <summary>
		/// Stored natively as an int; the enum is cast on each get and set.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussian1DFilter.ProcMode")]
		public virtual unsafe global::FVIL.Filter.ProcMode ProcMode
		{
			get
			{
				return (global::FVIL.Filter.ProcMode)Module1.CFvGaussian1DFilter_get_ProcMode((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussian1DFilter_put_ProcMode((FVCL.Filter.CFvGaussian1DFilter*)Body.ToPointer(), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussian1DFilter::ProcMode::set");
				}
			}
		}

		/// <summary>
		/// Reinterprets Body as the typed native filter pointer for use by other classes in the
		/// assembly.
		/// </summary>
		internal unsafe FVCL.Filter.CFvGaussian1DFilter* _fvcl() { return (FVCL.Filter.CFvGaussian1DFilter*)this.Body.ToPointer(); }

		/// <summary>
		/// Both branches only forward the flag to the base, which owns all release work.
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
		/// These match the single source and destination slots sized in the constructors.
		/// </summary>
		public const int SrcImageCount = 1;

		public const int DstImageCount = 1;
	}
}
