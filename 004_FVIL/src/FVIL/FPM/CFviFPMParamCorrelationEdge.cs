/*
 * Holds the six settings RegionWidth, RegionHeight, SigmoidK, VarThreshold, EdgeThreshold and
 * NmsLength without keeping managed copies. Each getter reads straight from the native object
 * behind Body, and each setter writes straight to it. A setter throws INVALID_PARAMETER when the
 * native side refuses the value. Because the values live only in the native object, SaveToBody and
 * LoadFromBody have nothing to do, and CopyFrom, Equals and GetObjectData all work through the
 * properties.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace FVIL.FPM
{
	[Serializable]
	public partial class CFviFPMParamCorrelationEdge : FVIL.Data.CFviDataObject
	{
		/// <summary>
		/// GetDataID returns this value as the type's identifier; new hides the base constant of
		/// the same name.
		/// </summary>
		public new const Int32 DataID = 1305;

		internal void _Constructor()
		{
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviFPMParamCorrelationEdge(IntPtr body)
			: base(body)
		{
		}

		[System.Security.Permissions.
		SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
			SerializationFormatter = true)]
		public override void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// Each value is read from the native object at the moment of serialization and boxed
			// before being added under its property name.
			Object temp1, temp2, temp3, temp4, temp5, temp6;

			base.GetObjectData(info, context);
			temp1 = RegionWidth;
			info.AddValue("RegionWidth", temp1);
			temp2 = RegionHeight;
			info.AddValue("RegionHeight", temp2);
			temp3 = SigmoidK;
			info.AddValue("SigmoidK", temp3);
			temp4 = VarThreshold;
			info.AddValue("VarThreshold", temp4);
			temp5 = EdgeThreshold;
			info.AddValue("EdgeThreshold", temp5);
			temp6 = NmsLength;
			info.AddValue("NmsLength", temp6);
		}

		private void _Destructor()
		{
		}

		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool
			disposing)
		{
			try
			{
				if (disposing)
				{
					// _Destructor runs only on explicit disposal; base.Dispose runs in the finally
					// block even if it throws.
					this._Destructor();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			// The new instance is filled through CopyFrom, so each value passes through the native
			// setters and their checks.
			CFviFPMParamCorrelationEdge temp1 = new CFviFPMParamCorrelationEdge();
			temp1.CopyFrom(this);
			return temp1;
		}

		public override object CopyFrom(object @object)
		{
			CFviFPMParamCorrelationEdge temp1;

			// A self-copy returns early instead of reading and rewriting each native value.
			if (Object.ReferenceEquals(@object, this))
			{
				return this;
			}

			base.CopyFrom(@object);
			temp1 = (CFviFPMParamCorrelationEdge)@object;
			// Assigned in this fixed order. If the native side refuses a value, the exception
			// stops the copy, and the properties after it keep their previous values.
			this.RegionWidth = temp1.RegionWidth;
			this.RegionHeight = temp1.RegionHeight;
			this.SigmoidK = temp1.SigmoidK;
			this.VarThreshold = temp1.VarThreshold;
			this.EdgeThreshold = temp1.EdgeThreshold;
			this.NmsLength = temp1.NmsLength;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (CFviFPMParamCorrelationEdge ope1,
			CFviFPMParamCorrelationEdge ope2)
		{
			// Two nulls are equal; a null on one side only is unequal, because Equals rejects null
			// through IsInstanceOfType.
			if (Object.ReferenceEquals(ope1, null))
			{
				return Object.ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (CFviFPMParamCorrelationEdge ope1,
			CFviFPMParamCorrelationEdge ope2)
		{
			return !(ope1 == ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			CFviFPMParamCorrelationEdge temp1;

			// Null and foreign types fail here, so the cast below cannot see them.
			if (!this.GetType().IsInstanceOfType(@object))
			{
				return false;
			}

			try
			{
				temp1 = (CFviFPMParamCorrelationEdge)@object;
				if (this.RegionWidth != temp1.RegionWidth)
				{
					return false;
				}
				if (this.RegionHeight != temp1.RegionHeight)
				{
					return false;
				}
				// SigmoidK and VarThreshold are doubles compared exactly, so values that differ
				// only by rounding count as unequal.
				if (this.SigmoidK != temp1.SigmoidK)
				{
					return false;
				}
				if (this.VarThreshold != temp1.VarThreshold)
				{
					return false;
				}
				if (this.EdgeThreshold != temp1.EdgeThreshold)
				{
					return false;
				}
				if (this.NmsLength != temp1.NmsLength)
				{
					return false;
				}

				// The base comparison runs only after all six parameters have matched.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				// Any exception raised while reading values during the comparison counts as "not
				// equal".
				return false;
			}
		}

		public override int GetHashCode()
		{
			// A constant keeps equal instances hashing alike even though the compared values can
			// change; every instance shares one bucket.
			return 0;
		}

		/// <summary>
		/// Nothing to flush, because every setter has already written its value to the native
		/// object.
		/// </summary>
		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// Nothing to reload, because every getter reads the native object directly.
		/// </summary>
		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMParamCorrelationEdge.EdgeThreshold")]
		[System.ComponentModel.Category("Parameter")]
		public virtual Int32 EdgeThreshold
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					// Reads the current native value on each access; nothing is cached on the
					// managed side.
					return NativeMethods.ParamCorrelationEdge_GetEdgeThreshold(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					// The native setter reports acceptance as a bool; false becomes
					// INVALID_PARAMETER, with the property named in the location string.
					if (NativeMethods.ParamCorrelationEdge_SetEdgeThreshold(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamCorrelationEdge::EdgeThreshold::set");
					}
				}
			}
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMParamCorrelationEdge.NmsLength")]
		[System.ComponentModel.Category("Parameter")]
		public virtual Int32 NmsLength
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					return NativeMethods.ParamCorrelationEdge_GetNmsLength(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					if (NativeMethods.ParamCorrelationEdge_SetNmsLength(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamCorrelationEdge::NmsLength::set");
					}
				}
			}
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMParamCorrelationEdge.RegionWidth")]
		[System.ComponentModel.Category("Parameter")]
		public virtual Int32 RegionWidth
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					return NativeMethods.ParamCorrelationEdge_GetRegionWidth(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					// As with the other setters, a refused value throws and leaves the native
					// width as it was before the call.
					if (NativeMethods.ParamCorrelationEdge_SetRegionWidth(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamCorrelationEdge::RegionWidth::set");
					}
				}
			}
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMParamCorrelationEdge.RegionHeight")]
		[System.ComponentModel.Category("Parameter")]
		public virtual Int32 RegionHeight
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					return NativeMethods.ParamCorrelationEdge_GetRegionHeight(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					if (NativeMethods.ParamCorrelationEdge_SetRegionHeight(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamCorrelationEdge::RegionHeight::set");
					}
				}
			}
		}

		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMParamCorrelationEdge.SigmoidK")]
		public virtual Double SigmoidK
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					return NativeMethods.ParamCorrelationEdge_GetSigmoidK(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					// A double goes straight to the native setter, and a refused value throws
					// INVALID_PARAMETER.
					if (NativeMethods.ParamCorrelationEdge_SetSigmoidK(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamCorrelationEdge::SigmoidK::set");
					}
				}
			}
		}

		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMParamCorrelationEdge.VarThreshold")]
		public virtual Double VarThreshold
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					return NativeMethods.ParamCorrelationEdge_GetVarThreshold(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamCorrelationEdge* ptr;

					ptr = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
					if (NativeMethods.ParamCorrelationEdge_SetVarThreshold(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamCorrelationEdge::VarThreshold::set");
					}
				}
			}
		}

		internal unsafe FVCL.FPM.CFvFPMParamCorrelationEdge* _fvcl()
		{
			FVCL.FPM.CFvFPMParamCorrelationEdge* result;

			// Reinterprets Body as the native parameter type; the pointer is valid only while Body
			// is.
			result = (FVCL.FPM.CFvFPMParamCorrelationEdge*)Body.ToPointer();
			return result;
		}
	}
}
