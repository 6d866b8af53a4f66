/*
 * Mirror transform with one source and one destination image, whose only parameter, Direction,
 * lives in the native body rather than in a managed field. Every read and write of Direction goes
 * through CFvMirror calls on the Body pointer, so CopyFrom, Equals and GetObjectData all see the
 * current native value. Execute and Validate run the base work and rethrow any CFviException under
 * this class's name. CheckValidity asks the native layer about a source image without needing an
 * instance.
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
	[Serializable]
	public partial class CFviMirror : CFviGeoTrans
	{
		public const int SrcImageCount = 1;
		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviMirror(IntPtr body) : base(body)
		{
			// flag becomes true only after both resizes succeed; if either throws, the finally
			// block passes the object to base.Dispose(true) before the exception leaves the
			// constructor.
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

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Direction is written after the base data, under the key Direction.
			info.AddValue("Direction", this.Direction);
		}

		public override object Clone()
		{
			// Builds a fresh mirror and copies this one's values into it through CopyFrom.
			return new CFviMirror().CopyFrom(this);
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			// The base copy runs first; Direction is then written through the native setter, which
			// throws INVALID_PARAMETER if the native side refuses the value.
			base.CopyFrom(@object);
			CFviMirror cFviMirror = (CFviMirror)@object;
			this.Direction = cFviMirror.Direction;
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
				CFviMirror cFviMirror = (CFviMirror)@object;
				bool result2;
				// Direction is compared first; a mismatch returns false without calling
				// base.Equals.
				if (this.Direction != cFviMirror.Direction)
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
				// Any exception, for example from the cast or a native getter, becomes false
				// instead of escaping Equals.
				result = false;
			}
			return result;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviMirror ope1, CFviMirror ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviMirror ope1, CFviMirror ope2)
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

		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				// The new exception keeps only the error code and names this method as the place
				// of failure.
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviMirror::Execute");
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
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviMirror::Validate");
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
				throw new CFviException(ex.ErrorCode, "FVIL::GeoTrans::CFviMirror::Validate");
			}
		}

		public static unsafe int CheckValidity(CFviImage src)
		{
			// Returns the native layer's integer code for the source image unchanged.
			return CFvMirror.CheckValidity(src._fvcl());
		}

		[CFviDescription("P:FVIL.GeoTrans.CFviMirror.Direction")]
		[Category("Parameter")]
		public virtual unsafe MirrorDirection Direction
		{
			get
			{
				IntPtr body = this.Body;
				return (MirrorDirection)CFvMirror.get_Direction((CFvMirror*)((void*)body));
			}
			set
			{
				IntPtr body = this.Body;
				// set_Direction returns false for any value the native side refuses, and that
				// becomes INVALID_PARAMETER.
				if (!CFvMirror.set_Direction((CFvMirror*)((void*)body), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviMirror::Direction::set");
				}
			}
		}

		internal unsafe CFvMirror* _fvcl()
		{
			IntPtr body = this.Body;
			return (CFvMirror*)((void*)body);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// No managed parts to release; the finally block still calls
					// base.Dispose(true) once, and the return keeps base.Dispose(false) from
					// following.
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
