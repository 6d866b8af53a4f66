/*
 * Exposes a statistics measurement over one source image. Average, Sigma2, StdDev, Skewness and
 * Kurtosis are fields of the native body. Each property reads and writes its field directly, with
 * no managed copy, so it shows whatever the native record currently holds. Execute runs the base
 * parser and relabels its errors. Copy, compare and serialize walk the channel and the five values
 * and then defer to CFviImageParser.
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

	[Serializable()]
	public partial class CFviStatistics : CFviImageParser
	{
		/// <summary>
		/// The statistics are fields of the native record.
		/// </summary>
		[CFviDescription("P:FVIL.Measure.CFviStatistics.Average")]
		[Category("OUT")]
		[ReadOnly(true)]
		public virtual unsafe double Average
		{
			get
			{
				return _fvcl()->Average;
			}
			// The OUT category and ReadOnly attribute only affect how the property is displayed.
			// The setter still writes the native field, and CopyFrom relies on that.
			set
			{
				_fvcl()->Average = value;
			}
		}

		[CFviDescription("P:FVIL.Measure.CFviStatistics.Sigma2")]
		[Category("OUT")]
		[ReadOnly(true)]
		public virtual unsafe double Sigma2
		{
			get
			{
				return _fvcl()->Sigma2;
			}
			set
			{
				_fvcl()->Sigma2 = value;
			}
		}

		[CFviDescription("P:FVIL.Measure.CFviStatistics.StdDev")]
		[Category("OUT")]
		[ReadOnly(true)]
		public virtual unsafe double StdDev
		{
			get
			{
				return _fvcl()->StdDev;
			}
			set
			{
				_fvcl()->StdDev = value;
			}
		}

		[CFviDescription("P:FVIL.Measure.CFviStatistics.Skewness")]
		[Category("OUT")]
		[ReadOnly(true)]
		public virtual unsafe double Skewness
		{
			get
			{
				return _fvcl()->Skewness;
			}
			set
			{
				_fvcl()->Skewness = value;
			}
		}

		[CFviDescription("P:FVIL.Measure.CFviStatistics.Kurtosis")]
		[Category("OUT")]
		[ReadOnly(true)]
		public virtual unsafe double Kurtosis
		{
			get
			{
				return _fvcl()->Kurtosis;
			}
			set
			{
				_fvcl()->Kurtosis = value;
			}
		}
		/// <summary>
		/// One source image and no destination image. No managed result object is created, because
		/// every output lives in the native body.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 0;

		internal void _Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
		}

		internal unsafe FVCL.Measure.CFvStatistics* _fvcl()
		{
			return (FVCL.Measure.CFvStatistics*)Body.ToPointer();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviStatistics(IntPtr body) : base(body)
		{
			var success = false;
			try
			{
				try
				{
					// On failure the body is freed here first and the exception is rethrown. Since
					// success stays false, the outer finally then also runs Dispose(true).
					_Constructor();
				}
				catch(Exception e)
				{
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
			// Each value is read from native memory at the moment of serialization and stored
			// under its property name.
			info.AddValue("Channel", Channel);
			info.AddValue("Average", Average);
			info.AddValue("Sigma2", Sigma2);
			info.AddValue("StdDev", StdDev);
			info.AddValue("Skewness", Skewness);
			info.AddValue("Kurtosis", Kurtosis);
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
			var To = new CFviStatistics();
			To.CopyFrom(this);
			return To;
		}

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			// The cast happens before the base copy, so an argument of the wrong type throws
			// InvalidCastException before any state is copied.
			var From = (CFviStatistics)@object;
			base.CopyFrom(From);
			Channel = From.Channel;
			// The output values are copied as well, so a clone carries the last results along with
			// the parameters.
			Average = From.Average;
			Sigma2 = From.Sigma2;
			StdDev = From.StdDev;
			Skewness = From.Skewness;
			Kurtosis = From.Kurtosis;
			return this;
		}

		#endregion

		#region Comparison
		public static bool operator ==(CFviStatistics ope1, CFviStatistics ope2)
		{
			// Two nulls compare equal. A null on only one side compares unequal, because Equals
			// rejects null.
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		public static bool operator !=(CFviStatistics ope1, CFviStatistics ope2)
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
					var RightHandSide = (CFviStatistics)@object;
					if (Channel != RightHandSide.Channel)
					{
						return false;
					}

					// Doubles are compared exactly, so a NaN in any statistic makes Equals return
					// false, even against the same object.
					if (Average != RightHandSide.Average)
					{
						return false;
					}

					if (Sigma2 != RightHandSide.Sigma2)
					{
						return false;
					}

					if (StdDev != RightHandSide.StdDev)
					{
						return false;
					}

					if (Skewness != RightHandSide.Skewness)
					{
						return false;
					}

					if (Kurtosis != RightHandSide.Kurtosis)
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
			// A constant hash stays consistent with Equals however the native statistics change.
			return 0;
		}

		#endregion Comparison

		#region External function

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
			// A CFviException from the base keeps its ErrorCode but is rethrown with this class's
			// location; other exceptions pass through.
			base.Execute();
}
catch(CFviException e)
{			throw new CFviException(e.ErrorCode, "FVIL::Measure::CFviStatistics::Execute");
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
					// Any CFviException from base validation becomes INVALID_IMAGE_PARSER with
					// this class's location, and the original code is dropped.
					base.Validate(option);
				}
				catch (CFviException e)
				{
					throw new CFviException(MESSAGE_STRING.INVALID_IMAGE_PARSER, "FVIL::Measure::CFviStatistics::Validate");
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
					throw new CFviException(MESSAGE_STRING.INVALID_IMAGE_PARSER, "FVIL::Measure::CFviStatistics::Validate");
				}
		}

		public static unsafe int CheckValidity(CFviImage src)
		{
			// Reinterprets the image's Body pointer as a native image and returns the native
			// check's integer result.
			return FVCL.Measure.CFvStatistics.CheckValidity((FVCL.Data.CFvImage*)src.Body.ToPointer());
		}

		#endregion External function
	}
	}
}
