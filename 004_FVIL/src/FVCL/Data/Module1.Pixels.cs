// Bit helpers of the pixel scanner (as in Module1.2.cs, which the build leaves out).
internal unsafe partial class Module1
{
	/// <summary>Reads bit pos, most significant bit first within each byte.</summary>
	internal static byte emt(byte* adrs, int pos)
	{
		return (byte)((0 == ((1 << (7 - (pos & 7))) & *(adrs + ((uint)pos >> 3)))) ? 0 : 1);
	}

	/// <summary>Writes bit pos in the layout emt reads.</summary>
	internal static void emv(byte* adrs, int pos, byte value)
	{
		byte mp = (byte)(1u << (7 - (pos & 7)));
		adrs = adrs + ((uint)pos >> 3);
		if (0 != value) *adrs |= mp;
		else *adrs &= (byte)(~mp);
	}
}
