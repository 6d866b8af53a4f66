/*
 * Declares an empty struct whose sequential layout is fixed at 20 bytes.
 */
using System.Runtime.InteropServices;

namespace FVCL;

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct Rectangle
{
}
