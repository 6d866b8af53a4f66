/*
 * Wraps a native Harris filter object, reached through the Body pointer, as an image parser with
 * one source and one destination image and two double parameters, Sigma and CoefficientK. Unlike
 * the Gaussian wrappers it derives from CFviImageParser, but it follows the same pattern.
 * Properties go directly to the native object, failed sets throw INVALID_PARAMETER, and copy,
 * clone, equality and serialization pass both values through those properties alongside base
 * state. Execute and Validate rethrow base errors with this class named as the location.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using FVCL.Data;
using FVIL.Data;

namespace FVIL.Filter
{
	[Serializable]
	public partial class CFviHarrisFilter : CFviImageParser
	{
		/// <summary>
		/// Binds to an existing native object; if either resize throws, flag is false and the
		/// finally block disposes through the base.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviHarrisFilter(IntPtr body)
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
		/// Sigma and CoefficientK are read from the native side when serialization runs and stored
		/// after the base entries.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			object o = Sigma;
			info.AddValue("Sigma", o);
			o=CoefficientK;
			info.AddValue("CoefficientK", o);
		}

		/// <summary>
		/// Same one-source, one-destination sizing, without the guarded dispose.
		/// </summary>
		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		/// <summary>
		/// Built by the parameterless constructor, then filled by CopyFrom.
		/// </summary>
		public override object Clone()
		{
			CFviHarrisFilter cFviHarrisFilter = new CFviHarrisFilter();
			cFviHarrisFilter.CopyFrom(this);
			return cFviHarrisFilter;
		}

		/// <summary>
		/// Self-copy returns at once. Otherwise Sigma is set before CoefficientK, so a rejected
		/// CoefficientK throws with the new Sigma already applied.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviHarrisFilter cFviHarrisFilter = (CFviHarrisFilter)@object;
			Sigma = cFviHarrisFilter.Sigma;
			CoefficientK = cFviHarrisFilter.CoefficientK;
			return this;
		}

		/// <summary>
		/// Null is unequal via IsInstanceOfType. Both doubles are compared exactly before base
		/// state, and any exception yields false.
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
				CFviHarrisFilter cFviHarrisFilter = (CFviHarrisFilter)@object;
				if (Sigma != cFviHarrisFilter.Sigma)
				{
					return false;
				}
				if (CoefficientK != cFviHarrisFilter.CoefficientK)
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
		/// A constant hash stays consistent with Equals over mutable native values, at the cost of
		/// a single hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Two nulls are equal; otherwise Equals on the left operand decides.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviHarrisFilter ope1, CFviHarrisFilter ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviHarrisFilter ope1, CFviHarrisFilter ope2)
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
		/// Keeps the base ErrorCode but reports this class's Execute as the location.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviHarrisFilter::Execute");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviHarrisFilter::Validate");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviHarrisFilter::Validate");
			}
		}

		/// <summary>
		/// Returns the native check's int for the image unchanged; null src throws
		/// NullReferenceException.
		/// </summary>
		public static unsafe int CheckValidity(CFviImage src)
		{
			return Module1.CFvHarrisFilter_CheckValidity(src._fvcl());
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviHarrisFilter.Sigma")]
		public virtual unsafe double Sigma
		{
			get
			{
				return Module1.CFvHarrisFilter_get_Sigma((FVCL.Filter.CFvHarrisFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvHarrisFilter_put_Sigma((FVCL.Filter.CFvHarrisFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviHarrisFilter::Sigma::set");
				}
			}
		}

		/// <summary>
		/// No managed copy exists, and the native put call alone decides whether a value is
		/// accepted.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Filter.CFviHarrisFilter.CoefficientK")]
		public virtual unsafe double CoefficientK
		{
			get
			{
				return Module1.CFvHarrisFilter_get_CoefficientK((FVCL.Filter.CFvHarrisFilter*)Body.ToPointer());
			}
			set
			{
				if (!Module1.CFvHarrisFilter_put_CoefficientK((FVCL.Filter.CFvHarrisFilter*)Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviHarrisFilter::CoefficientK::set");
				}
			}
		}

		/// <summary>
		/// Typed view of Body for assembly-internal callers.
		/// </summary>
		internal unsafe FVCL.Filter.CFvHarrisFilter* _fvcl() { return (FVCL.Filter.CFvHarrisFilter*)this.Body.ToPointer(); }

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
