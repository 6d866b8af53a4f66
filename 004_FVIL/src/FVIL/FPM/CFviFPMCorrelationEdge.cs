/*
 * Wraps a native correlation-edge processing object that takes one source image and no destination
 * images. During construction it fetches a pointer to the native parameter block and binds a
 * CFviFPMParamCorrelationEdge wrapper to it. Copying, equality, serialization and save/load each
 * run the base step first and then the step for that parameter wrapper, so the parameters count as
 * part of this object's value. Execute and Validate forward to the base class and re-raise any
 * CFviException with this class's location string.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace FVIL.FPM
{
	[Serializable]
	public partial class CFviFPMCorrelationEdge : CFviFPM
	{
		public new const int SrcImageCount = 1;
		public new const int DstImageCount = 0;
		/// <summary>
		/// Bound once in _Constructor and never reassigned afterwards; the ParamEdge setter copies
		/// values into it instead.
		/// </summary>
		protected CFviFPMParamCorrelationEdge m_ParamEdge;

		/// <summary>
		/// Must run after the base constructor has set Body, because the parameter pointer is read
		/// from the native object behind Body.
		/// </summary>
		internal unsafe void _Constructor()
		{
			this.ResizeSrcImages(1);
			this.ResizeDstImages(0);

			CFviFPMParamCorrelationEdge temp1;
			IntPtr body;

			unsafe
			{
				FVCL.FPM.CFvFPMCorrelationEdge* ptr;

				ptr = (FVCL.FPM.CFvFPMCorrelationEdge*)Body.ToPointer();
				body = new System.IntPtr(NativeMethods.CorrelationEdge_ParamEdge(ptr));
			}

			temp1 = new CFviFPMParamCorrelationEdge(body);
			m_ParamEdge = temp1;
			// The wrapper's body comes from this object's native body rather than being created
			// for the wrapper, and this flag is set on it to reflect that.
			temp1.DenyDisposeBody = true;
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviFPMCorrelationEdge(IntPtr body)
			: base(body)
		{
			// If _Constructor throws, the finally block disposes the partly built base before the
			// exception reaches the caller; on success nothing is disposed.
			bool succeeded = false;
			try
			{
				this._Constructor();
				succeeded = true;
			}
			finally
			{
				if (succeeded == false)
				{
					base.Dispose(true);
				}
			}
		}

		[System.Security.Permissions.
		SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
			SerializationFormatter = true)]
		public override void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			Object temp1;

			// Base state goes in first, then the whole parameter wrapper as one value under
			// "ParamEdge".
			base.GetObjectData(info, context);
			temp1 = ParamEdge;
			info.AddValue("ParamEdge", temp1);
		}

		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool
			disposing)
		{
			try
			{
				if (disposing)
				{
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		public override object Clone()
		{
			CFviFPMCorrelationEdge temp1 = new CFviFPMCorrelationEdge();
			temp1.CopyFrom(this);
			return temp1;
		}

		public override object CopyFrom(object @object)
		{
			CFviFPMCorrelationEdge temp1;

			// Copying onto itself returns at once, so neither the base nor the parameter copy
			// reads from the object it is writing.
			if (Object.ReferenceEquals(@object, this))
			{
				return this;
			}

			base.CopyFrom(@object);
			temp1 = (CFviFPMCorrelationEdge)@object;
			// Goes through the setter, which copies values into the existing wrapper, so
			// m_ParamEdge stays bound to this object's own native parameters.
			this.ParamEdge = temp1.ParamEdge;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			CFviFPMCorrelationEdge temp1;

			// IsInstanceOfType is false for null and for unrelated types, so both return false
			// before any cast.
			if (!this.GetType().IsInstanceOfType(@object))
			{
				return false;
			}

			try
			{
				temp1 = (CFviFPMCorrelationEdge)@object;
				// Uses the parameter class's == operator, which compares parameter values rather
				// than references.
				if (this.ParamEdge != temp1.ParamEdge)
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

		public override int GetHashCode()
		{
			// A constant hash stays consistent with Equals, which compares values that can change;
			// every instance shares one hash bucket.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (CFviFPMCorrelationEdge ope1,
			CFviFPMCorrelationEdge ope2)
		{
			// Two nulls are equal. A null on only one side is unequal, because Equals returns
			// false for a null argument.
			if (Object.ReferenceEquals(ope1, null))
			{
				return Object.ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		public static bool operator != (CFviFPMCorrelationEdge ope1,
			CFviFPMCorrelationEdge ope2)
		{
			return !(ope1 == ope2);
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			ParamEdge.SaveToBody();
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			ParamEdge.LoadFromBody();
		}

		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException temp1)
			{
				// Keeps the native error code but replaces the location with this method's name;
				// other exception types pass through unchanged.
				throw
				new CFviException(temp1.ErrorCode,
					"FVIL::FPM::CFviFPMCorrelationEdge::Execute");
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		public override void Validate(Int32 option)
		{
			try
			{
				base.Validate(option);
			}
			catch (CFviException)
			{
				// Any CFviException from base validation, whatever its code, is reported as
				// INVALID_OBJECT.
				throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT,
					"FVIL::FPM::CFviFPMCorrelationEdge::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT,
					"FVIL::FPM::CFviFPMCorrelationEdge::Validate");
			}
		}

		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			int result;

			// Checks a candidate source image through its native pointer and returns the native
			// result code, without creating an instance.
			result = NativeMethods.CorrelationEdge_CheckValidity(src._fvcl());
			return result;
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMCorrelationEdge.ParamEdge")]
		[System.ComponentModel.Category("Parameter")]
		public virtual CFviFPMParamCorrelationEdge ParamEdge
		{
			get
			{
				return
				m_ParamEdge;
			}
			set
			{
				// Copies the values of value into the existing wrapper; the reference held in
				// m_ParamEdge never changes.
				m_ParamEdge.CopyFrom(value);
			}
		}

		internal unsafe FVCL.FPM.CFvFPMCorrelationEdge* _fvcl()
		{
			FVCL.FPM.CFvFPMCorrelationEdge* result;

			result = (FVCL.FPM.CFvFPMCorrelationEdge*)Body.ToPointer();
			return result;
		}
	}
}
