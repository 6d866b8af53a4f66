/*
 * Wraps a native Gaussian filter object, reached through the Body pointer, as a managed filter
 * with one source and one destination image and two parameters, Sigma and ProcMode. Both
 * properties go directly to the native object on every access, and a rejected set throws
 * CFviException with INVALID_PARAMETER. Clone, CopyFrom, Equals and GetObjectData move or compare
 * those two values through the properties together with the base class state. Execute and Validate
 * rethrow base failures with this class named as the location.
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
	public partial class CFviGaussianFilter : CFviFilter
	{
		/// <summary>
		/// Binds to an existing native object and disposes through the base if sizing the image
		/// lists throws, since flag is then still false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviGaussianFilter(IntPtr body)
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
		/// Appends Sigma and ProcMode, read from the native object at this moment, after the base
		/// class's entries.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			object o = Sigma;
			info.AddValue("Sigma", o);
			o= ProcMode;
			info.AddValue("ProcMode", o);
		}

		/// <summary>
		/// Same image list sizing as the pointer constructor, without the guarded dispose.
		/// </summary>
		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		/// <summary>
		/// A new instance from the parameterless constructor receives base state and both
		/// parameters via CopyFrom.
		/// </summary>
		public override object Clone()
		{
			CFviGaussianFilter cFviGaussianFilter = new CFviGaussianFilter();
			cFviGaussianFilter.CopyFrom(this);
			return cFviGaussianFilter;
		}

		/// <summary>
		/// Self-copy is a no-op. Otherwise base first, then Sigma before ProcMode, so a rejected
		/// ProcMode throws with Sigma already changed.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviGaussianFilter cFviGaussianFilter = (CFviGaussianFilter)@object;
			Sigma = cFviGaussianFilter.Sigma;
			ProcMode = cFviGaussianFilter.ProcMode;
			return this;
		}

		/// <summary>
		/// Null or an unrelated type is unequal, while derived types pass the check. Sigma is
		/// compared exactly, then ProcMode, then base state, and any exception returns false.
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
				CFviGaussianFilter cFviGaussianFilter = (CFviGaussianFilter)@object;
				if (Sigma != cFviGaussianFilter.Sigma)
				{
					return false;
				}
				if (ProcMode != cFviGaussianFilter.ProcMode)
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
		/// A constant hash cannot contradict Equals on these mutable native values, though it sends
		/// every instance to one bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Only two nulls compare equal without calling Equals.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGaussianFilter ope1, CFviGaussianFilter ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGaussianFilter ope1, CFviGaussianFilter ope2)
		{
			return !(ope1 == ope2);
		}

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
		/// Rewraps a base CFviException, keeping its ErrorCode and naming this class's Execute.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussianFilter::Execute");
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussianFilter::Validate");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviGaussianFilter::Validate");
			}
		}

		/// <summary>
		/// Returns the native check's int for the given image unchanged; null src throws
		/// NullReferenceException.
		/// </summary>
		public static unsafe int CheckValidity(CFviImage src)
		{
			return Module1.CFvGaussianFilter_CheckValidity(src._fvcl());
		}

		/// <summary>
		/// Every access crosses into the native object, so the value shown is always the native
		/// one.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussianFilter.Sigma")]
		public virtual unsafe double Sigma
		{
			get
			{
				return Module1.CFvGaussianFilter_get_Sigma((FVCL.Filter.CFvGaussianFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussianFilter_put_Sigma((FVCL.Filter.CFvGaussianFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussianFilter::Sigma::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviGaussianFilter.ProcMode")]
		public virtual unsafe global::FVIL.Filter.ProcMode ProcMode
		{
			get
			{
				return (global::FVIL.Filter.ProcMode)Module1.CFvGaussianFilter_get_ProcMode((FVCL.Filter.CFvGaussianFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvGaussianFilter_put_ProcMode((FVCL.Filter.CFvGaussianFilter*)Body.ToPointer(), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviGaussianFilter::ProcMode::set");
				}
			}
		}

		/// <summary>
		/// Typed view of Body for assembly-internal callers.
		/// </summary>
		internal unsafe FVCL.Filter.CFvGaussianFilter* _fvcl() { return (FVCL.Filter.CFvGaussianFilter*)this.Body.ToPointer(); }

		/// <summary>
		/// Release work is left entirely to the base.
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
		public const int SrcImageCount = 1;

		public const int DstImageCount = 1;
	}
}
