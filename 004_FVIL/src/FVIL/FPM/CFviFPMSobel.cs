/*
 * Wraps a native Sobel processing object that uses one source image and no destination images. Its
 * CFviFPMParamSobel wrapper is bound, during construction, to a pointer taken from the native
 * object. Clone, CopyFrom, Equals, GetObjectData, SaveToBody and LoadFromBody each handle the base
 * state first and then that parameter wrapper. Execute and Validate delegate to the base class and
 * re-raise any CFviException under this class's location.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace FVIL.FPM
{
	[Serializable]
	public partial class CFviFPMSobel : CFviFPM
	{
		public new const int SrcImageCount = 1;
		public new const int DstImageCount = 0;
		/// <summary>
		/// Set once in _Constructor; later assignments through ParamEdge copy values into this same
		/// wrapper.
		/// </summary>
		protected CFviFPMParamSobel m_ParamEdge;

		internal unsafe void _Constructor()
		{
			// Fixes the image slots at one source and zero destinations, matching the constants
			// above.
			this.ResizeSrcImages(1);
			this.ResizeDstImages(0);

			CFviFPMParamSobel temp1;
			IntPtr body;

			unsafe
			{
				FVCL.FPM.CFvFPMSobel* ptr;

				ptr = (FVCL.FPM.CFvFPMSobel*)Body.ToPointer();
				// The parameter block's address comes from the native Sobel object, so the wrapper
				// reads and writes memory that belongs to this object's body.
				body = new System.IntPtr(NativeMethods.Sobel_ParamEdge(ptr));
			}

			temp1 = new CFviFPMParamSobel(body);
			m_ParamEdge = temp1;
			// Marks the wrapper's body as one taken from this object's native body rather than
			// created for the wrapper.
			temp1.DenyDisposeBody = true;
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviFPMSobel(IntPtr body)
			: base(body)
		{
			bool succeeded = false;
			try
			{
				this._Constructor();
				succeeded = true;
			}
			finally
			{
				// Only a failed _Constructor triggers disposal; the exception still propagates
				// after the base is released.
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

			base.GetObjectData(info, context);
			temp1 = ParamEdge;
			// The parameter wrapper is serialized as one value under "ParamEdge", after the base
			// data.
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
			CFviFPMSobel temp1 = new CFviFPMSobel();
			// CopyFrom fills the new instance's own parameter wrapper rather than sharing this
			// one.
			temp1.CopyFrom(this);
			return temp1;
		}

		public override object CopyFrom(object @object)
		{
			CFviFPMSobel temp1;

			if (Object.ReferenceEquals(@object, this))
			{
				return this;
			}

			base.CopyFrom(@object);
			temp1 = (CFviFPMSobel)@object;
			// The setter copies values, so the two objects never share a parameter wrapper.
			this.ParamEdge = temp1.ParamEdge;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			CFviFPMSobel temp1;

			if (!this.GetType().IsInstanceOfType(@object))
			{
				return false;
			}

			try
			{
				temp1 = (CFviFPMSobel)@object;
				// Compares parameter values through the parameter class's operator.
				if (this.ParamEdge != temp1.ParamEdge)
				{
					return false;
				}

				return base.Equals(@object);
			}
			catch (Exception)
			{
				// Any exception during the comparison yields "not equal".
				return false;
			}
		}

		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (CFviFPMSobel ope1, CFviFPMSobel ope2)
		{
			// Two nulls are equal; a null on one side only is unequal.
			if (Object.ReferenceEquals(ope1, null))
			{
				return Object.ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		public static bool operator != (CFviFPMSobel ope1, CFviFPMSobel ope2)
		{
			return !(ope1 == ope2);
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			// Base state is saved first, then the parameter wrapper, whose save step does nothing.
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
				// The native error code is kept and only the location is replaced.
				throw
				new CFviException(temp1.ErrorCode,
					"FVIL::FPM::CFviFPMSobel::Execute");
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
				// Every CFviException from the base becomes INVALID_OBJECT, and the original code
				// is dropped.
				throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT,
					"FVIL::FPM::CFviFPMSobel::Validate");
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
					"FVIL::FPM::CFviFPMSobel::Validate");
			}
		}

		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			int result;

			// Returns the native validity code for a candidate source image without creating an
			// instance.
			result = NativeMethods.Sobel_CheckValidity(src._fvcl());
			return result;
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMSobel.ParamEdge")]
		[System.ComponentModel.Category("Parameter")]
		public virtual CFviFPMParamSobel ParamEdge
		{
			get
			{
				return
				m_ParamEdge;
			}
			set
			{
				// Copies the values of value into the existing wrapper instead of replacing the
				// reference.
				m_ParamEdge.CopyFrom(value);
			}
		}

		internal unsafe FVCL.FPM.CFvFPMSobel* _fvcl()
		{
			FVCL.FPM.CFvFPMSobel* result;

			result = (FVCL.FPM.CFvFPMSobel*)Body.ToPointer();
			return result;
		}
	}
}
