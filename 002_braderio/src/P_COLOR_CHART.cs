/*
 * Sequential, 8-byte-packed record of three color doubles, six mat doubles and a 4-byte flag word,
 * padded to 80 bytes in total.
 */
using System.Runtime.InteropServices;

namespace braderio
{
  [StructLayout(LayoutKind.Sequential, Pack = 8)]
  internal struct P_COLOR_CHART
  {
    public double color0;
    public double color1;
    public double color2;
    public double mat0;
    public double mat1;
    public double mat2;
    public double mat3;
    public double mat4;
    public double mat5;
    public f_colorcheck_flag flag;
  }
}
