using System;

namespace FVIL.Dio
{
	/// <summary>ライブラリのエラー</summary>
	public abstract class CFviLibrary
	{
		public enum error
		{
			library_is_already_open = FVIL.ErrorCode.ALREADY_OPENED,
			library_is_already_close = FVIL.ErrorCode.NOT_OPENED,
		}
	}

	/// <summary>割込みエッジ</summary>
	public enum InterruptEdge
	{
		Fall = 0,
		Rise = 1,
		DownEdge = Fall,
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

	public partial struct CFviInterruptCtrl
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviInterruptCtrl && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviNoiseFilterCtrl
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviNoiseFilterCtrl && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviWaitEventInfo
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviWaitEventInfo && ope1.Equals( ope2 );
		}
	}

	public partial struct CFviWaitEventParam
	{
		/// <summary>等価演算子</summary>
		public static bool op_Equality( ValueType ope1, ValueType ope2 )
		{
			// Two values are equal when both are this type with equal fields.
			if ( object.ReferenceEquals( ope1, null ) ) return object.ReferenceEquals( ope2, null );
			return ope1 is CFviWaitEventParam && ope1.Equals( ope2 );
		}
	}
}
