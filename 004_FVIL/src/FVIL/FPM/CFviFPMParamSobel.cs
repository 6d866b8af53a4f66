/*
 * Holds the two settings EdgeThreshold and NmsLength of the Sobel operation entirely in the native
 * object behind Body. Each getter reads the native value and each setter writes it, throwing
 * INVALID_PARAMETER when the native side refuses the value. Because nothing is cached on the
 * managed side, SaveToBody and LoadFromBody are empty, and copying, equality and serialization all
 * go through the two properties.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace FVIL.FPM
{
	[Serializable]
	public partial class CFviFPMParamSobel : FVIL.Data.CFviDataObject
	{
		/// <summary>
		/// GetDataID returns this value as the type's identifier; new hides the base constant.
		/// </summary>
		public new const Int32 DataID = 1306;

		internal void _Constructor()
		{
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviFPMParamSobel(IntPtr body)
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
			Object temp1, temp2;

			// Base data comes first, then both values, read live and boxed under their property
			// names.
			base.GetObjectData(info, context);
			temp1 = EdgeThreshold;
			info.AddValue("EdgeThreshold", temp1);
			temp2 = NmsLength;
			info.AddValue("NmsLength", temp2);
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
					// Called only on explicit disposal; the finally block still runs base.Dispose
					// if it throws.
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
			// Filling the clone through CopyFrom sends each value through the native setters.
			CFviFPMParamSobel temp1 = new CFviFPMParamSobel();
			temp1.CopyFrom(this);
			return temp1;
		}

		public override object CopyFrom(object @object)
		{
			CFviFPMParamSobel temp1;

			if (Object.ReferenceEquals(@object, this))
			{
				return this;
			}

			base.CopyFrom(@object);
			temp1 = (CFviFPMParamSobel)@object;
			// EdgeThreshold is copied before NmsLength; if the native side refuses it, the
			// exception leaves NmsLength uncopied.
			this.EdgeThreshold = temp1.EdgeThreshold;
			this.NmsLength = temp1.NmsLength;
			return this;
		}

		public static bool operator == (CFviFPMParamSobel ope1,
			CFviFPMParamSobel ope2)
		{
			// Two nulls are equal; a null on one side only is unequal, because Equals returns
			// false for null.
			if (Object.ReferenceEquals(ope1, null))
			{
				return Object.ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		public static bool operator != (CFviFPMParamSobel ope1,
			CFviFPMParamSobel ope2)
		{
			return !(ope1 == ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			CFviFPMParamSobel temp1;

			// Rejects null and unrelated types before the cast.
			if (!this.GetType().IsInstanceOfType(@object))
			{
				return false;
			}

			try
			{
				temp1 = (CFviFPMParamSobel)@object;
				if (this.EdgeThreshold != temp1.EdgeThreshold)
				{
					return false;
				}
				if (this.NmsLength != temp1.NmsLength)
				{
					return false;
				}

				// The base comparison runs only when both parameters match.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				// A failure while reading values during the comparison is reported as "not equal".
				return false;
			}
		}

		public override int GetHashCode()
		{
			// A constant hash stays consistent with an Equals that compares values which can
			// change; all instances share one bucket.
			return 0;
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		[System.ComponentModel.
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMParamSobel.EdgeThreshold")]
		[System.ComponentModel.Category("Parameter")]
		public virtual Int32 EdgeThreshold
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamSobel* ptr;


					ptr = (FVCL.FPM.CFvFPMParamSobel*)Body.ToPointer();
					return NativeMethods.ParamSobel_GetEdgeThreshold(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamSobel* ptr;


					ptr = (FVCL.FPM.CFvFPMParamSobel*)Body.ToPointer();
					// False from the native setter means the value was refused, which surfaces as
					// INVALID_PARAMETER.
					if (NativeMethods.ParamSobel_SetEdgeThreshold(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamSobel::EdgeThreshold::set");
					}
				}
			}
		}

		[CFviDescription("P:FVIL.FPM.CFviFPMParamSobel.NmsLength")]
		[System.ComponentModel.Category("Parameter")]
		public virtual Int32 NmsLength
		{
			get
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamSobel* ptr;


					ptr = (FVCL.FPM.CFvFPMParamSobel*)Body.ToPointer();
					return NativeMethods.ParamSobel_GetNmsLength(ptr);
				}
			}
			set
			{
				unsafe
				{
					FVCL.FPM.CFvFPMParamSobel* ptr;


					ptr = (FVCL.FPM.CFvFPMParamSobel*)Body.ToPointer();
					if (NativeMethods.ParamSobel_SetNmsLength(ptr, value) == false)
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
							"FVIL::FPM::CFviFPMParamSobel::NmsLength::set");
					}
				}
			}
		}

		internal unsafe FVCL.FPM.CFvFPMParamSobel* _fvcl()
		{
			FVCL.FPM.CFvFPMParamSobel* result;

			// Reinterprets Body as the native Sobel parameter type; it is valid only while Body
			// is.
			result = (FVCL.FPM.CFvFPMParamSobel*)Body.ToPointer();
			return result;
		}
	}
}
