/*
 * Sequential, 8-byte-packed view-transform record holding two native matrix addresses, an int
 * y-reversal value, and rotation, translation and scale doubles.
 */
using System;

using System.Runtime.InteropServices;

namespace braderio
{
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 8)]
  public struct F_MODELVIEW
  {
    public nint forward;// F_MATRIX
    public nint backward;// F_MATRIX
    public int reverse_y;
    public double angle;
    public double move_x;
    public double move_y;
    public double scale_x;
    public double scale_y;
  }
}
