/*
 * Wraps a native Sobel edge parameter block in managed properties. EdgeThreshold and NmsLength are
 * not held in fields; they are read and written through Module1 calls on the pointer in Body.
 * Copying, comparison and serialization therefore always use the current native values. CopyFrom,
 * Equals and GetObjectData handle these two values and also call the CFviDataObject base for its
 * own state.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVIL;
using FVIL.Data;

namespace DRAVELIN.Edge
{
	[Serializable()]
	public partial class CFviEdge2DSobelParam : CFviDataObject
	{
		/// <summary>
		/// Value returned by GetDataID for this data type.
		/// </summary>
		public const int DataID = 1024;

		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviEdge2DSobelParam(IntPtr body) : base(body)
		{
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base state is written first, then both values boxed under their property names, read
			// from native memory at the time of the call.
			base.GetObjectData(info, context);
			object value = this.EdgeThreshold;
			info.AddValue("EdgeThreshold", value);
			object value2 = this.NmsLength;
			info.AddValue("NmsLength", value2);
		}

		private void ReleaseManaged()
		{
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			// The copy is filled through CopyFrom, so cloning follows the same steps and the same
			// setter checks.
			CFviEdge2DSobelParam cFviEdge2DSobelParam = new CFviEdge2DSobelParam();
			cFviEdge2DSobelParam.CopyFrom(this);
			return cFviEdge2DSobelParam;
		}

		public override object CopyFrom(object _object)
		{
			// Passing this object in returns it unchanged. Otherwise base state is copied first,
			// then the two values go through the property setters, so a value the native setter
			// refuses throws CFviException partway through. An argument of another type fails at
			// the cast with InvalidCastException after base.CopyFrom has already run.
			if (object.ReferenceEquals(_object, this))
			{
				return this;
			}
			base.CopyFrom(_object);
			CFviEdge2DSobelParam cFviEdge2DSobelParam = (CFviEdge2DSobelParam)_object;
			this.EdgeThreshold = cFviEdge2DSobelParam.EdgeThreshold;
			this.NmsLength = cFviEdge2DSobelParam.NmsLength;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviEdge2DSobelParam ope1, CFviEdge2DSobelParam ope2)
		{
			// Two nulls are equal, and a null left operand against a non-null right is unequal.
			// Otherwise Equals decides.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviEdge2DSobelParam ope1, CFviEdge2DSobelParam ope2)
		{
			return !(ope1 == ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object _object)
		{
			// IsInstanceOfType is false for null, so a null argument returns false here.
			if (!base.GetType().IsInstanceOfType(_object))
			{
				return false;
			}
			byte result;
			// Both values are compared before base.Equals runs. Any exception from the native
			// reads or the base comparison yields false instead of propagating.
			try
			{
				CFviEdge2DSobelParam cFviEdge2DSobelParam = (CFviEdge2DSobelParam)_object;
				if (this.EdgeThreshold != cFviEdge2DSobelParam.EdgeThreshold)
				{
					result = 0;
				}
				else if (this.NmsLength != cFviEdge2DSobelParam.NmsLength)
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
				result = 0;
			}
			return result != 0;
		}

		public override int GetHashCode()
		{
			// Every instance hashes to 0, which stays consistent with Equals even though the
			// compared values can change while the object sits in a hash table.
			return 0;
		}

		/// <summary>
		/// Empty because both properties already go straight to the native body.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Edge.CFviEdge2DSobelParam.EdgeThreshold")]
		public virtual int EdgeThreshold
		{
			get
			{
				unsafe
				{
					return Module1.GetEdgeThreshold((FVCL.Edge.CFvEdge2DSobelParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					// Module1 signals a refused value by returning false, which becomes
					// CFviException with INVALID_PARAMETER.
					if (!Module1.SetEdgeThreshold((FVCL.Edge.CFvEdge2DSobelParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DSobelParam::EdgeThreshold::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Edge.CFviEdge2DSobelParam.NmsLength")]
		public virtual int NmsLength
		{
			get
			{
				unsafe
				{
					return Module1.GetNmsLength((FVCL.Edge.CFvEdge2DSobelParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetNmsLength((FVCL.Edge.CFvEdge2DSobelParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DSobelParam::NmsLength::set");
					}
				}
			}
		}

		internal unsafe FVCL.Edge.CFvEdge2DSobelParam* _fvcl()
		{
			return (FVCL.Edge.CFvEdge2DSobelParam*)this.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// When A_0 is true, ReleaseManaged runs and the finally block still calls
			// base.Dispose(true) if it throws. When A_0 is false, only base.Dispose(false) runs.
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
