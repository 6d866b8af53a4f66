/*
 * Packs serial-send options into one 32-bit word. Bits 0–14 hold the input_byte count, and bits
 * 15, 17 and 31 are read back as the enable_input_byte, not_add_rx_code and add_checksum flags.
 * The flags have only getters, so they change only through the raw Value property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FVIL.IO;

namespace FVIL.Video
{
	public partial struct CFviSendSioOption
	{
		private UInt32 m_value;

		[CFviDescription("P:FVIL.Video.CFviSendSioOption.input_byte")]
		public UInt32 input_byte
		{
			get { return m_value & 0x7FFF; }
			// The setter keeps bits 15–31 and replaces only bits 0–14, so a value wider than 15
			// bits is cut: setting 0x8005 stores 5 and leaves enable_input_byte as it was.
			set { m_value = (m_value & 0xFFFF8000U) | (value & 0x7FFF); }
		}

		[CFviDescription("P:FVIL.Video.CFviSendSioOption.enable_input_byte")]
		unsafe public Boolean enable_input_byte
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return ((m_value >> 15) & 0x00000001U) != 0U;
			}
		}

		[CFviDescription("P:FVIL.Video.CFviSendSioOption.not_add_rx_code")]
		unsafe public Boolean not_add_rx_code
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return ((m_value >> 17) & 0x00000001U) != 0U;
			}
		}

		[CFviDescription("P:FVIL.Video.CFviSendSioOption.add_checksum")]
		unsafe public bool add_checksum
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return ((m_value >> 31) & 0x00000001U) != 0U;
			}
		}

		[CFviDescription("P:FVIL.Video.CFviSendSioOption.Value")]
		public UInt32 Value
		{
			get
			{
				return m_value;
			}

			set
			{
				m_value = value;
			}
		}

		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			// The result is always the negation of op_Equality for the same operands.
			return op_Equality(ope1, ope2) ? false : true;
		}

		public override int GetHashCode()
		{
			return 0;
		}
	}
}
