/*
 * Runs a line Hough transform with Sobel edge settings on one source image and no destination
 * image, adding edge, border and continuation settings to CFviLineHough. The constructor wraps a
 * Sobel parameter block taken from this object's native body in m_ParamEdge. ParamEdge's setter
 * copies values into that wrapper instead of replacing the reference. Border mode and continue
 * option go through Module1 calls on Body, and SaveToBody and LoadFromBody pass on to the nested
 * parameters after the base. Execute and Validate catch CFviException from the base and rethrow
 * one naming this class.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVIL;
using FVIL.Data;
using DRAVELIN.Hough;
using BorderMode = FVIL.Filter.BorderMode;
using DRAVELIN.Edge;

namespace FVIL.Hough
{
	[Serializable()]
	public partial class CFviLineHoughSobelEdge : CFviLineHough
	{
		/// <summary>
		/// These constants match the literal counts 1 and 0 that _Constructor passes to
		/// ResizeSrcImages and ResizeDstImages.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 0;

		/// <summary>
		/// Wrapper over the Sobel parameter block inside this object's native body, created in
		/// _Constructor.
		/// </summary>
		protected DRAVELIN.Edge.CFviEdge2DSobelParam m_ParamEdge;

		internal unsafe void _Constructor()
		{
			base.ResizeSrcImages(1);
			base.ResizeDstImages(0);
			// The pointer comes from this object's own native body through GetParamEdge, so writes
			// through m_ParamEdge change this object's settings. DenyDisposeBody is set on the
			// wrapper because it did not allocate that pointer.
			IntPtr body = new IntPtr(Module1.GetParamEdge((FVCL.Hough.CFvLineHoughSobelEdge*)Body.ToPointer()));
			DRAVELIN.Edge.CFviEdge2DSobelParam cFviEdge2DSobelParam = new DRAVELIN.Edge.CFviEdge2DSobelParam(body);
			this.m_ParamEdge = cFviEdge2DSobelParam;
			cFviEdge2DSobelParam.DenyDisposeBody = true;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviLineHoughSobelEdge(IntPtr body) : base(body)
		{
			// flag turns true only after _Constructor finishes. If it throws, finally disposes the
			// base before the exception leaves the constructor.
			bool flag = false;
			try
			{
				this._Constructor();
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

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// ParamEdge is added as the wrapper object itself, which serializes through its own
			// GetObjectData. BorderMode and ContinueOption are added as boxed enums.
			base.GetObjectData(info, context);
			object value = this.ParamEdge;
			info.AddValue("ParamEdge", value);
			object value2 = this.BorderMode;
			info.AddValue("BorderMode", value2);
			object value3 = this.ContinueOption;
			info.AddValue("ContinueOption", value3);
		}

		private void ReleaseManaged()
		{
		}

		public override object Clone()
		{
			CFviLineHoughSobelEdge cFviLineHoughSobelEdge = new CFviLineHoughSobelEdge();
			cFviLineHoughSobelEdge.CopyFrom(this);
			return cFviLineHoughSobelEdge;
		}

		public override object CopyFrom(object _object)
		{
			if (object.ReferenceEquals(_object, this))
			{
				return this;
			}
			base.CopyFrom(_object);
			CFviLineHoughSobelEdge cFviLineHoughSobelEdge = (CFviLineHoughSobelEdge)_object;
			// ParamEdge is assigned through its setter, so the source's values are copied into
			// this object's existing wrapper rather than sharing the source's. An argument of
			// another type fails at the cast after base.CopyFrom has run.
			this.ParamEdge = cFviLineHoughSobelEdge.ParamEdge;
			this.BorderMode = cFviLineHoughSobelEdge.BorderMode;
			this.ContinueOption = cFviLineHoughSobelEdge.ContinueOption;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object _object)
		{
			if (!base.GetType().IsInstanceOfType(_object))
			{
				return false;
			}
			byte result;
			try
			{
				CFviLineHoughSobelEdge cFviLineHoughSobelEdge = (CFviLineHoughSobelEdge)_object;
				// This != uses CFviEdge2DSobelParam's operator, so the nested parameters are
				// compared by value (threshold, NMS length and base state), not by reference.
				if (this.ParamEdge != cFviLineHoughSobelEdge.ParamEdge)
				{
					result = 0;
				}
				else if (this.BorderMode != cFviLineHoughSobelEdge.BorderMode)
				{
					result = 0;
				}
				else if (this.ContinueOption != cFviLineHoughSobelEdge.ContinueOption)
				{
					result = 0;
				}
				else
				{
					result = (base.Equals(_object) ? ((byte)1) : ((byte)0));
				}
			}
			catch (Exception)
			{
				// Any exception during comparison, including one from a native getter, gives
				// false.
				result = 0;
			}
			return result != 0;
		}

		public override int GetHashCode()
		{
			// A constant hash keeps equal objects hashing alike whatever their mutable settings.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviLineHoughSobelEdge ope1, CFviLineHoughSobelEdge ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviLineHoughSobelEdge ope1, CFviLineHoughSobelEdge ope2)
		{
			return !(ope1 == ope2);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// Base state goes first, then the nested edge parameters. LoadFromBody uses the same
			// order.
			base.SaveToBody();
			this.ParamEdge.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			this.ParamEdge.LoadFromBody();
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviLineHoughSobelEdge.BorderMode")]
		public virtual BorderMode BorderMode
		{
			get
			{
				unsafe
				{
					return (BorderMode)Module1.GetBorderMode((FVCL.Hough.CFvLineHoughSobelEdge*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					// The enum is passed as its int value. A false return from Module1 becomes
					// CFviException with INVALID_PARAMETER.
					if (!Module1.SetBorderMode((FVCL.Hough.CFvLineHoughSobelEdge*)this.Body.ToPointer(), (int)value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviLineHoughSobelEdge::BorderMode::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviLineHoughSobelEdge.ContinueOption")]
		public virtual ContinueOption ContinueOption
		{
			get
			{
				unsafe
				{
					return (ContinueOption)Module1.GetContinueOption((FVCL.Hough.CFvLineHoughSobelEdge*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					// Same as BorderMode: the enum is passed as an int, and a false return from
					// Module1 becomes INVALID_PARAMETER.
					if (!Module1.SetContinueOption((FVCL.Hough.CFvLineHoughSobelEdge*)this.Body.ToPointer(), (int)value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviLineHoughSobelEdge::ContinueOption::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviLineHoughSobelEdge.ParamEdge")]
		public virtual DRAVELIN.Edge.CFviEdge2DSobelParam ParamEdge
		{
			get
			{
				return this.m_ParamEdge;
			}
			set
			{
				// The values are copied into the existing wrapper, so m_ParamEdge keeps pointing
				// at this object's native block and the passed object is not kept.
				this.m_ParamEdge.CopyFrom(value);
			}
		}

		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				// The ErrorCode of the base failure is kept, but the message becomes this class's
				// location and the original exception is not attached.
				throw new CFviException(ex.ErrorCode, "DRAVELIN::Hough::CFviLineHoughSobelEdge::Execute");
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
			catch (CFviException)
			{
				// Any CFviException from base validation is reported as NOT_SUPPORTED, discarding
				// its error code. The parameterless overload below does the same.
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Hough::CFviLineHoughSobelEdge::Validate");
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
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Hough::CFviLineHoughSobelEdge::Validate");
			}
		}

		public static int CheckValidity(CFviImage src)
		{
			unsafe
			{
				// Checks a source image without an instance: src's native pointer goes to Module1
				// and its int result is returned unchanged. A null src throws
				// NullReferenceException at src._fvcl().
				return Module1.CheckLineHoughSobelEdgeSource(src._fvcl());
			}
		}

		internal unsafe FVCL.Hough.CFvLineHoughSobelEdge* _fvcl()
		{
			return (FVCL.Hough.CFvLineHoughSobelEdge*)this.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// When A_0 is true, ReleaseManaged runs and finally still calls base.Dispose(true).
			// When A_0 is false, only base.Dispose(false) runs.
			if (A_0)
			{
				try
				{
					this.ReleaseManaged();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
