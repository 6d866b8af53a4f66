/*
 * Configures a projection measurement over one source image. Channel and direction live in the
 * native body. The result is a managed CFviProjectionResult whose native pointer the Result setter
 * links into that same body. Construction sizes the image lists and creates the result. Copy,
 * compare and serialize cover channel, direction and result, then defer to CFviImageParser. Base
 * validation failures are rethrown under one image-parser error code.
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
	using System.ComponentModel;
	using System.Xml.Serialization;

	[Serializable()]
	public partial class CFviProjection : CFviImageParser
	{
		/// <summary>
		/// Stored as a 32-bit int field of the native body.
		/// </summary>
		[CFviDescription("P:FVIL.Measure.CFviProjection.Channel")]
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
		/// The enum is stored as a 32-bit int field, so any value cast to Direction is
		/// written without a range check.
		/// </summary>
		[CFviDescription("P:FVIL.Measure.CFviProjection.Direction")]
		[Category("Parameter")]
		public virtual unsafe Direction Direction
		{
			get
			{
				return (Direction)_fvcl()->Direction;
			}
			set
			{
				_fvcl()->Direction = (int)value;
			}
		}

		/// <summary>
		/// Keeps the managed result object alive while the native record points into it; changing
		/// it only through Result keeps the field and the native pointer in step.
		/// </summary>
		private CFviProjectionResult m_Result;

		[XmlIgnore()]
		[ReadOnly(true)]
		[CFviDescription("P:FVIL.Measure.CFviProjection.Result")]
		[Category("OUT")]
		public virtual unsafe CFviProjectionResult Result
		{
			get
			{
				return m_Result;
			}
			// Setting Result also writes the native result pointer, so the native object
			// always points at the current managed result, or at null when the value is null.
			set
			{
				m_Result = value;
				if (value is null)
				{
					_fvcl()->Result = null;
				}
				else
				{
					_fvcl()->Result = m_Result._fvcl();
				}
			}
		}
		/// <summary>
		/// One source image and no destination image; _Constructor sizes the parser's image lists
		/// from these two constants.
		/// </summary>
		public const int SrcImageCount = 1;
		public const int DstImageCount = 0;

		internal void _Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
			// Assigned through the setter so that the native result pointer is set together with
			// the managed field.
			Result = new CFviProjectionResult();
		}

		internal unsafe FVCL.Measure.CFvProjection* _fvcl()
		{
			return (FVCL.Measure.CFvProjection*)Body.ToPointer();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviProjection(IntPtr body) : base(body)
		{
			var success = false;
			try
			{
				// If _Constructor throws, success stays false, and Dispose(true) runs before the
				// exception leaves the constructor.
				_Constructor();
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
			info.AddValue("Direction", this.Direction);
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
			var To = new CFviProjection();
			To.CopyFrom(this);
			return To;
		}

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			// The base state is copied first; the cast then throws InvalidCastException if the
			// argument is not a CFviProjection.
			base.CopyFrom(@object);
			var From = (CFviProjection)@object;
			Channel = From.Channel;
			this.Direction = From.Direction;
			// FviInterop.Copy's return value is assigned back through the Result setter, so the
			// native result pointer follows whichever object it returns.
			Result = FviInterop.Copy(From.Result, Result);
			return this;
		}

		#endregion

		#region Comparison

		public override bool Equals(object @object)
		{
			// Fields are checked in the order channel, direction, result, then base state. The
			// first mismatch returns false, and any exception raised while comparing also yields
			// false.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			else
			{
				try
				{
					var RightHandSide = (CFviProjection)@object;
					if (Channel != RightHandSide.Channel)
					{
						return false;
					}

					if (this.Direction != RightHandSide.Direction)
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
			// A constant hash is consistent with Equals whatever the channel, direction or result
			// hold.
			return 0;
		}

		public static bool operator ==(CFviProjection ope1, CFviProjection ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		public static bool operator !=(CFviProjection ope1, CFviProjection ope2)
		{
			return !(ope1 == ope2);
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

		public override bool IsValid()
		{
			return base.IsValid();
		}

		public override void Validate(int option)
		{
				try
				{
					// Any CFviException from base validation is replaced by INVALID_IMAGE_PARSER
					// with this class's location, so the original error code is not passed on.
					// Other exception types pass through.
					base.Validate(option);
				}
				catch (CFviException e)
				{
					throw new CFviException(MESSAGE_STRING.INVALID_IMAGE_PARSER, "FVIL::Measure::CFviProjection::Validate");
				}
		}
		public override void Validate()
		{
				try
				{
					// Applies the same exception mapping as Validate(int) to the parameterless
					// overload.
					base.Validate();
				}
				catch (CFviException e)
				{
					throw new CFviException(MESSAGE_STRING.INVALID_IMAGE_PARSER, "FVIL::Measure::CFviProjection::Validate");
				}
		}

		public static unsafe int CheckValidity(CFviImage src)
		{
			// Hands the source image's native pointer to the native check and returns its integer
			// code unchanged.
			return FVCL.Measure.CFvProjection.CheckValidity(src._fvcl());
		}
		#endregion External function
	}
	}
}
