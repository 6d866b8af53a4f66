/*
 * Holds two unsigned counters, overflow and underflow. The constructor sets both together, and
 * each can then be read or written through its own property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FVIL.Video;

public partial struct CFviEncoderStatus
{
	private uint m_overflow;

	private uint m_underflow;

	public CFviEncoderStatus(uint overflow, uint underFlow)
	{
		m_overflow = overflow;
		m_underflow = underFlow;
	}

	/// <summary>
	/// Negates op_Equality on the same two boxed operands, so the two operators give opposite
	/// answers.
	/// </summary>
	[SpecialName]
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool op_Inequality(ValueType ope1, ValueType ope2)
	{
		return !op_Equality(ope1, ope2);
	}

	/// <summary>
	/// Returns a constant, so equal values always hash alike whatever the counters hold.
	/// </summary>
	public override int GetHashCode()
	{
		return 0;
	}

	[CFviDescription("P:FVIL.Video.CFviEncoderStatus.OverFlow")]
	public uint OverFlow
	{
		get
		{
			return m_overflow;
		}
		set
		{
			m_overflow = value;
		}
	}

	[CFviDescription("P:FVIL.Video.CFviEncoderStatus.UnderFlow")]
	public uint UnderFlow
	{
		get
		{
			return m_underflow;
		}
		set
		{
			m_underflow = value;
		}
	}
}
