/*
 * Declares callback signatures whose arguments are raw native addresses (nint) and handles, so
 * managed methods can be called back with pointers to elements, pixels, chromosome data or
 * caller-supplied parameters.
 */
using System;

namespace braderio
{
  public unsafe delegate int CompareDelegate(nint elem1, nint elem2);
  
  public unsafe delegate int CompareExDelegate(nint param, nint elem1, nint elem2);

  public unsafe delegate double F_GA_FUNC(f_ga_type gene_type,int gene_num, nint chrom_top);

  public unsafe delegate bool F_IMG_CALLBACK(nint vpData,double percentage);

  public unsafe delegate void F_TEMPLATE_FUNC_1x1(nint src_pixel, nint src_opt_pixel, nint dst_pixel, nint param);

  public unsafe delegate void F_TEMPLATE_FUNC_MxN(nint src_pixel, SIZE_T step, nint dst_pixel, nint param);

  public unsafe delegate int F_TEMPLATE_FUNC_P(FHANDLE src, FHANDLE src_opt1, FHANDLE src_opt2, FHANDLE dst, nint param);

}
