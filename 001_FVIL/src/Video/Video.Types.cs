using System;

namespace FVIL.Video
{
	/// <summary>
	/// デバイスの種類. The simulators report their own names for some boards; those names are
	/// the same values as the board names.
	/// </summary>
	public enum DeviceType
	{
		DS = 0,
		FVC05 = 1,
		FVC06 = 2,
		FVC07 = 3,
		FVC08 = 4,
		GP440 = 5,
		RICE001 = 6,
		FHC3312 = 7,
		FHC3313 = 8,
		FCVision_FVC06 = FVC06,
		FCVision_FVC07B = FVC07,
		PC_FVC08 = FVC08,
		PC_GP440 = GP440,
		Simulator = RICE001,
	}

	/// <summary>キャプチャイベントのハンドラ (event: GrabEvent bits)</summary>
	public delegate bool GrabEventDelegate( uint @event, uint total_count, uint last_frameno, object param );

	public partial struct CFviFBufConfigNum
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviFBufConfigNum && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviDriverVersion
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviDriverVersion && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviVideoCC
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviVideoCC && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviLineSensorMode
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviLineSensorMode && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviLSDelayLine
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviLSDelayLine && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviEncoderParam
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviEncoderParam && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviEncoderParam2
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviEncoderParam2 && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviEncoderParam3
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviEncoderParam3 && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviEncoderStatus
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviEncoderStatus && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviEncoderStatus2
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviEncoderStatus2 && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviWaitFrame
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviWaitFrame && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviVideoBinarize
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviVideoBinarize && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviSimTrigger
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviSimTrigger && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviSendSioOption
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviSendSioOption && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviTriggerCycleTime
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviTriggerCycleTime && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviTrgSharingMode
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviTrgSharingMode && ope1.Equals( ope2 );
		}
	}
}
