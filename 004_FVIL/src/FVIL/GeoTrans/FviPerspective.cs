/*
 * Perspective transform with one source image and two destination images, plus a property-grid
 * converter offering four sampling modes. ClearBackMode and SamplingMode have no managed copy and
 * go to the native body on every get and set. Matrix is a CFviMatrix wrapper that _Constructor
 * places over the body's Matrix field. Setting Matrix copies values into that wrapper, and
 * SaveToBody and LoadFromBody handle the base first and then the matrix. CopyFrom, Equals and
 * GetObjectData cover the same three parameters as the affine transform, and Execute and Validate
 * rethrow errors under this class's name.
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
	internal class PerspectiveSamplingModeConverter : EnumConverter
	{
		/// <summary>
		/// Binds the converter to the SamplingMode enum, so text converts to and from the enum's
		/// member names.
		/// </summary>
		public PerspectiveSamplingModeConverter() : base(typeof(SamplingMode))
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
			// Not exclusive: for example, Lanczos, which only the affine converter lists, can
			// still be entered here, and a refusal from set_SamplingMode then throws
			// INVALID_PARAMETER.
			return false;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			try
			{
				// This list has four entries and offers Adapt where the affine list offers Lanczos
				// and Super.
				SamplingMode[] array = new SamplingMode[] { SamplingMode.NearestNeighbor, SamplingMode.Bilinear, SamplingMode.Cubic, SamplingMode.Adapt };
				return new TypeConverter.StandardValuesCollection(array);
			}
			catch (Exception)
			{
			}
			// Reached only if building the list throws, so the caller gets null.
			return null;
		}
	}

	[Serializable]
	public partial class CFviPerspective : CFviGeoTrans
	{
		public const int SrcImageCount = 1;
		public const int DstImageCount = 2;
		/// <summary>
		/// Wrapper over the native body's Matrix field, assigned in _Constructor and filled by
		/// copying, not reassigned, in the Matrix setter.
		/// </summary>
		protected CFviMatrix m_Matrix;

		/// <summary>
		/// The matrix views the native body (its Matrix field) and must not free it, hence
		/// DenyDisposeBody; its lifetime is bound to this object.
		/// </summary>
		internal unsafe void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(2);
			IntPtr body = this.Body;
			CFviMatrix cFviMatrix = new CFviMatrix(new IntPtr(&((CFvPerspective*)((void*)body))->Matrix));
			this.m_Matrix = cFviMatrix;
			cFviMatrix.DenyDisposeBody = true;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviPerspective(IntPtr body) : base(body)
		{
			// flag stays false if _Constructor throws, and the finally block then runs
			// base.Dispose(true) before the exception propagates.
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
			// Both enum and boolean parameters go in under their own names after the base data;
			// the matrix is stored as an object.
			info.AddValue("Matrix", this.Matrix);
		}

		public override object Clone()
		{
			// A new instance receives this one's values through CopyFrom.
			return new CFviPerspective().CopyFrom(this);
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviPerspective cFviPerspective = (CFviPerspective)@object;
			this.ClearBackMode = cFviPerspective.ClearBackMode;
			this.SamplingMode = cFviPerspective.SamplingMode;
			// Matrix assignment copies values into this transform's own wrapper rather than
			// sharing the source's wrapper.
			this.Matrix = cFviPerspective.Matrix;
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
				CFviPerspective cFviPerspective = (CFviPerspective)@object;
				bool result2;
				// The comparison stops at the first differing parameter; base.Equals is consulted
				// only when ClearBackMode, SamplingMode and Matrix all match.
				if (this.ClearBackMode != cFviPerspective.ClearBackMode)
				{
					result2 = false;
				}
				else if (this.SamplingMode != cFviPerspective.SamplingMode)
				{
					result2 = false;
				}
				else if (this.Matrix != cFviPerspective.Matrix)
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
				// Exceptions raised while comparing yield false instead of propagating.
				result = false;
			}
			return result;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviPerspective ope1, CFviPerspective ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviPerspective ope1, CFviPerspective ope2)
		{
			return !(ope1 == ope2);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			// After the base saves, the matrix wrapper runs its own SaveToBody for its part of the
			// body.
			this.Matrix.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			// Loads the base first, then the matrix, matching the save order.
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
				// Only the error code survives; the message names this method as the location.
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviPerspective::Execute");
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
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviPerspective::Validate");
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
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviPerspective::Validate");
			}
		}

		public static unsafe int CheckValidity(CFviImage src)
		{
			// Static, so no instance is needed; it passes the source image's native pointer and
			// returns the native integer code unchanged.
			return CFvPerspective.CheckValidity(src._fvcl());
		}

		[CFviDescription("P:FVIL.GeoTrans.CFviPerspective.ClearBackMode")]
		[Category("Parameter")]
		public virtual unsafe bool ClearBackMode
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IntPtr body = this.Body;
				return CFvPerspective.get_ClearBackMode((CFvPerspective*)((void*)body));
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IntPtr body = this.Body;
				// Any value the native setter refuses becomes INVALID_PARAMETER.
				if (!CFvPerspective.set_ClearBackMode((CFvPerspective*)((void*)body), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviPerspective::ClearBackMode::set");
				}
			}
		}

		[TypeConverter(typeof(PerspectiveSamplingModeConverter))]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.GeoTrans.CFviPerspective.SamplingMode")]
		public virtual unsafe SamplingMode SamplingMode
		{
			get
			{
				IntPtr body = this.Body;
				return (SamplingMode)CFvPerspective.get_SamplingMode((CFvPerspective*)((void*)body));
			}
			set
			{
				IntPtr body = this.Body;
				if (!CFvPerspective.set_SamplingMode((CFvPerspective*)((void*)body), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviPerspective::SamplingMode::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.GeoTrans.CFviPerspective.Matrix")]
		public virtual CFviMatrix Matrix
		{
			get
			{
				return this.m_Matrix;
			}
			set
			{
				// Copies into the existing wrapper, so the object returned by the getter stays the
				// same and reflects the new values.
				this.m_Matrix.CopyFrom(value);
			}
		}

		internal unsafe CFvPerspective* _fvcl()
		{
			IntPtr body = this.Body;
			return (CFvPerspective*)((void*)body);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// No managed parts to release; the finally block calls base.Dispose(true)
					// exactly once on this path.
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
