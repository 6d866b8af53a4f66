/*
 * Carries two independent 32-bit trigger-mode words, a software one and an external one. The
 * constructor sets both together, and SwMode and ExtMode read or replace them one at a time, with
 * no check or combination.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FVIL.IO;

namespace FVIL.Video
{
	public partial struct CFviSimTrigger
	{
		private UInt32 m_sw_mode;
		private UInt32 m_ext_mode;

		public CFviSimTrigger(UInt32 sw_mode, UInt32 ext_mode)
		{
			m_sw_mode = sw_mode;
			m_ext_mode = ext_mode;
		}

		[CFviDescription("P:FVIL.Video.CFviSimTrigger.SwMode")]
		public UInt32 SwMode
		{
			get
			{
				return m_sw_mode;
			}

			set
			{
				m_sw_mode = value;
			}
		}

		[CFviDescription("P:FVIL.Video.CFviSimTrigger.ExtMode")]
		public UInt32 ExtMode
		{
			get
			{
				return m_ext_mode;
			}

			set
			{
				m_ext_mode = value;
			}
		}

		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			// Defined as the negation of op_Equality, so the two operators cannot disagree.
			return op_Equality(ope1, ope2) ? false :true;
		}

		public override int GetHashCode()
		{
			return 0;
		}
	}
}
