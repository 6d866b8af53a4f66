/*
 * Configures an extended statistics measurement over one source image. The channel lives in the
 * native body, while the result is a managed Statistics object kept separate from the native
 * record's own Statistics struct. LoadFromBody moves values from that struct into the managed
 * object. Copy, compare and serialize cover channel and Result, then defer to CFviImageParser, and
 * errors from Execute and Validate are relabelled with this class's location.
 */
namespace FVIL
{
	namespace Measure
	{
	using System;
	using FVCL;
	using FVIL;
	using FVIL.Data;
	using FVIL.Measure;
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using Statistics = FVIL.Statistics;

	[Serializable()]
	public partial class CFviStatisticsEx : CFviImageParser
	{
		/// <summary>
		/// The channel is a 32-bit int field of the native body.
		/// </summary>
		[CFviDescription("P:FVIL.Measure.CFviStatisticsEx.Channel")]
		[Category("Parameter")]
		public virtual unsafe int Channel
		{
			get
			{
				return _fvcl()->Channel;
			}
			set
			{
				_fvcl()->Channel = value;
			}
		}

		/// <summary>
		/// Assigned only through the Result setter, which turns null into a fresh Statistics, so
		/// LoadFromBody can pass it without a null check.
		/// </summary>
		private Statistics m_Result;

		[CFviDescription("P:FVIL.Measure.CFviStatisticsEx.Result")]
		[Category("OUT")]
		[ReadOnly(true)]
		public virtual Statistics Result
		{
			get
			{
				return m_Result;
			}
			set
			{
				// Null is never stored: assigning null leaves a new default Statistics in place
				// instead of clearing the result.
				if (value == null)
				{
					m_Result = new Statistics();
				}
				else
				{
					m_Result = value;
				}
			}
		}
		public const int SrcImageCount = 1;
		public const int DstImageCount = 0;

		internal void _Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
			// Creates the managed target that LoadFromBody later fills from the native struct.
			Result = new Statistics();
		}

		internal unsafe FVCL.Measure.CFvStatisticsEx* _fvcl()
		{
			return (FVCL.Measure.CFvStatisticsEx*)Body.ToPointer();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviStatisticsEx(IntPtr body) : base(body)
		{
			var success = false;
			try
			{
				try
				{
					_Constructor();
				}
				catch(Exception e)
				{
					// On failure the body is freed here and the exception is rethrown. Since
					// success stays false, the outer finally also runs Dispose(true).
					_free_body();
					throw e;
				}
				success = true;
			}
			finally
			{
				if (!success)
				{
					Dispose(true);
				}
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Channel", Channel);
			info.AddValue("Result", Result);
		}

		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
		#region Copy Constructor

		private void Copy_Constructor_Helper()
		{
		}
		public override object Clone()
		{
			var To = new CFviStatisticsEx();
			To.CopyFrom(this);
			return To;
		}

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			// The cast precedes the base copy, so a wrong-typed argument throws
			// InvalidCastException before anything is copied.
			var From = (CFviStatisticsEx)@object;
			base.CopyFrom(From);
			Channel = From.Channel;
			// Goes through the setter, so a null return from FviInterop.Copy becomes a new default
			// Statistics rather than null.
			Result = FviInterop.Copy(From.Result, Result);
			return this;
		}

		#endregion

		#region Comparison
		public static bool operator ==(CFviStatisticsEx ope1, CFviStatisticsEx ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		public static bool operator !=(CFviStatisticsEx ope1, CFviStatisticsEx ope2)
		{
			return !(ope1 == ope2);
		}
		public override bool Equals(object @object)
		{
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			else
			{
				try
				{
					var RightHandSide = (CFviStatisticsEx)@object;
					// Checks the channel, then the result, then the base state. The first mismatch
					// or any exception returns false.
					if (Channel != RightHandSide.Channel)
					{
						return false;
					}

					if (Result != RightHandSide.Result)
					{
						return false;
					}
					return base.Equals(@object);
				}
				catch (Exception ex)
				{
					return false;
				}
			}
		}

		public override int GetHashCode()
		{
			return 0;
		}

		#endregion Comparison

		#region External function

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		/// <summary>
		/// After the base load, the native Statistics struct of the record is copied into the
		/// managed Result. Result is managed-only, so this copy is what refreshes it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override unsafe void LoadFromBody()
		{
			base.LoadFromBody();
			{
				var ptr = (FVCL.Measure.CFvStatisticsEx*)Body.ToPointer();
				// Passes the managed Result as the target and the address of the Result struct
				// embedded in the native record as the source.
				Statistics.copy_from_fvcl(Result, &ptr->Result);
			}
		}
		public override void Execute()
		{
try
{
			// A CFviException from the base keeps its ErrorCode but gets this class's location;
			// other exceptions pass through.
			base.Execute();
}
catch(CFviException e)
{			throw new CFviException(e.ErrorCode, "FVIL::Measure::CFviStatisticsEx::Execute");
}
		}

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
				catch (CFviException e)
				{
					// Any CFviException from base validation becomes INVALID_IMAGE_PARSER,
					// dropping the original code.
					throw new CFviException(MESSAGE_STRING.INVALID_IMAGE_PARSER, "FVIL::Measure::CFviStatisticsEx::Validate");
				}
		}
		public override void Validate()
		{
				try
				{
					base.Validate();
				}
				catch (CFviException e)
				{
					throw new CFviException(MESSAGE_STRING.INVALID_IMAGE_PARSER, "FVIL::Measure::CFviStatisticsEx::Validate");
				}
		}

		public static unsafe int CheckValidity(CFviImage src)
		{
			// Reinterprets the image's Body pointer as a native image and returns the native
			// check's integer result unchanged.
			return FVCL.Measure.CFvStatisticsEx.CheckValidity((FVCL.Data.CFvImage*)src.Body.ToPointer());
		}

		#endregion External function
	}
	}
}
