/*
 * Holds a trigger-sharing mode and a channel number as two plain 32-bit fields. The constructor
 * fills both, and Mode and Ch read or overwrite them separately without validation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FVIL.IO;

namespace FVIL.Video
{
	public partial struct CFviTrgSharingMode
	{
		/// <summary>
		/// Backing field of the Mode property, despite its generic name.
		/// </summary>
		private UInt32 m_value;
		private UInt32 m_ch;

		public CFviTrgSharingMode(UInt32 mode, UInt32 ch)
		{
			m_value = mode;
			m_ch = ch;
		}

		[CFviDescription("P:FVIL.Video.CFviTrgSharingMode.Mode")]
		public UInt32 Mode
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

		[CFviDescription("P:FVIL.Video.CFviTrgSharingMode.Ch")]
		public UInt32 Ch
		{
			get
			{
				return m_ch;
			}

			set
			{
				m_ch = value;
			}
		}

		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
		{
			return op_Equality(ope1, ope2) ? false : true;
		}

		public override int GetHashCode()
		{
			return 0;
		}
	}
}
