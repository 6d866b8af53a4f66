/*
 * Overlays five edge-parameter structures at byte offset 0 with explicit layout, so the struct is
 * as large as the biggest variant and only one variant holds meaningful data at a time.
 */
using System.Runtime.InteropServices;

namespace braderio
{
  [StructLayout(LayoutKind.Explicit, Pack = 8)]
  public struct F_FPM_FEATURE
  {
    [FieldOffset(0)]
    public F_EDGE_SOBEL_PARAMS sobel_edge;

    [FieldOffset(0)]
    public F_EDGE_CORR_PARAMS corr_edge;

    [FieldOffset(0)]
    public F_EDGE_SOBEL_MAX_PARAMS sobel_max_edge;

    [FieldOffset(0)]
    public F_EDGE_CORR_MAX_PARAMS corr_max_edge;

    [FieldOffset(0)]
    public F_EDGE_GROOVE_PARAMS groove_edge;
  }
}
