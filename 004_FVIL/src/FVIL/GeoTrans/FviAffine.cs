/*
 * Affine transform with one source image and two destination images, plus a property-grid
 * converter that offers five sampling modes. ClearBackMode and SamplingMode are read and written
 * straight through the native body. Matrix is a CFviMatrix wrapper, built once in _Constructor
 * over the body's Matrix field. Because that wrapper views native memory, setting Matrix copies
 * values into it instead of replacing it, and SaveToBody and LoadFromBody handle the base first
 * and the matrix second. CopyFrom, Equals and GetObjectData cover all three parameters, and
 * Execute and Validate report failures under this class's name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using FVCL.GeoTrans;
using FVIL.Data;

namespace FVIL.GeoTrans
{
	internal class AffineSamplingModeConverter : EnumConverter
	{
		/// <summary>
		/// Binds the converter to the SamplingMode enum, so text converts to and from the enum's
		/// member names.
		/// </summary>
		public AffineSamplingModeConverter() : base(typeof(SamplingMode))
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Not exclusive, so an editor may accept a mode outside the list; the SamplingMode
			// setter then throws INVALID_PARAMETER if the native side refuses it.
			return false;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			try
			{
				SamplingMode[] list = new SamplingMode[]
				{
					SamplingMode.NearestNeighbor,
					SamplingMode.Bilinear,
					SamplingMode.Cubic,
					SamplingMode.Lanczos,
					SamplingMode.Super
				};
				return new TypeConverter.StandardValuesCollection(list);
			}
			catch (Exception)
			{
			}
			// Reached only when building the list throws, in which case the caller gets null
			// instead of a collection.
			return null;
		}
	}

	[Serializable]
	public partial class CFviAffine : CFviGeoTrans
	{
		public const int SrcImageCount = 1;
		public const int DstImageCount = 2;
		/// <summary>
		/// Wrapper over the Matrix field inside the native body, assigned in _Constructor; the
		/// Matrix setter copies into it rather than replacing it.
		/// </summary>
		protected CFviMatrix m_Matrix;

		/// <summary>
		/// The matrix is a view into the native body (its Matrix field), not a separate object, so
		/// DenyDisposeBody stops it freeing memory owned by this transform. Edits through Matrix
		/// change the native transform directly.
		/// </summary>
		internal unsafe void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(2);
			IntPtr body = this.Body;
			CFviMatrix cFviMatrix = new CFviMatrix(new IntPtr(&((CFvAffine*)((void*)body))->Matrix));
			this.m_Matrix = cFviMatrix;
			cFviMatrix.DenyDisposeBody = true;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviAffine(IntPtr body) : base(body)
		{
			// If _Constructor throws, flag stays false and base.Dispose(true) runs before the
			// exception propagates.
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
			base.GetObjectData(info, context);
			info.AddValue("ClearBackMode", this.ClearBackMode);
			info.AddValue("SamplingMode", this.SamplingMode);
			// The Matrix object itself is added, so the CFviMatrix is serialized as part of this
			// object graph.
			info.AddValue("Matrix", this.Matrix);
		}

		public override object Clone()
		{
			return new CFviAffine().CopyFrom(this);
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviAffine cFviAffine = (CFviAffine)@object;
			this.ClearBackMode = cFviAffine.ClearBackMode;
			this.SamplingMode = cFviAffine.SamplingMode;
			// Assigning Matrix copies the source's matrix values into this object's own wrapper,
			// so the two transforms do not share one matrix.
			this.Matrix = cFviAffine.Matrix;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if (!base.GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			bool result;
			try
			{
				CFviAffine cFviAffine = (CFviAffine)@object;
				bool result2;
				// Parameters are checked in the order ClearBackMode, SamplingMode, Matrix; the
				// first mismatch returns false, and base.Equals runs only when all three agree.
				if (this.ClearBackMode != cFviAffine.ClearBackMode)
				{
					result2 = false;
				}
				else if (this.SamplingMode != cFviAffine.SamplingMode)
				{
					result2 = false;
				}
				else if (this.Matrix != cFviAffine.Matrix)
				{
					result2 = false;
				}
				else
				{
					result2 = base.Equals(@object);
				}
				return result2;
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviAffine ope1, CFviAffine ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviAffine ope1, CFviAffine ope2)
		{
			return !(ope1 == ope2);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			// After the base state, the matrix wrapper runs its own SaveToBody, so its part of the
			// body is handled too.
			this.Matrix.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			// The base loads first and the matrix wrapper second, which mirrors the order used by
			// SaveToBody.
			this.Matrix.LoadFromBody();
		}

		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviAffine::Execute");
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
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviAffine::Validate");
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
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviAffine::Validate");
			}
		}

		public static unsafe int CheckValidity(CFviImage src)
		{
			// Static check of a source image against the native affine rules; it returns the
			// native integer code unchanged.
			return CFvAffine.CheckValidity(src._fvcl());
		}

		[CFviDescription("P:FVIL.GeoTrans.CFviAffine.ClearBackMode")]
		[Category("Parameter")]
		public virtual unsafe bool ClearBackMode
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IntPtr body = this.Body;
				return CFvAffine.get_ClearBackMode((CFvAffine*)((void*)body));
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IntPtr body = this.Body;
				// A false return from the native setter becomes INVALID_PARAMETER.
				if (!CFvAffine.set_ClearBackMode((CFvAffine*)((void*)body), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviAffine::ClearBackMode::set");
				}
			}
		}

		[TypeConverter(typeof(AffineSamplingModeConverter))]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.GeoTrans.CFviAffine.SamplingMode")]
		public virtual unsafe SamplingMode SamplingMode
		{
			get
			{
				IntPtr body = this.Body;
				// The native integer is cast to SamplingMode with no range check on the way out.
				return (SamplingMode)CFvAffine.get_SamplingMode((CFvAffine*)((void*)body));
			}
			set
			{
				IntPtr body = this.Body;
				if (!CFvAffine.set_SamplingMode((CFvAffine*)((void*)body), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviAffine::SamplingMode::set");
				}
			}
		}

		[CFviDescription("P:FVIL.GeoTrans.CFviAffine.Matrix")]
		[Category("Parameter")]
		public virtual CFviMatrix Matrix
		{
			get
			{
				return this.m_Matrix;
			}
			set
			{
				// Copies value into the existing wrapper, so references taken earlier from the
				// getter stay valid and see the new values.
				this.m_Matrix.CopyFrom(value);
			}
		}

		internal unsafe CFvAffine* _fvcl()
		{
			IntPtr body = this.Body;
			// Typed view of Body for native calls that need the affine structure.
			return (CFvAffine*)((void*)body);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// No managed parts to release here; the finally block calls base.Dispose(true)
					// once.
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
