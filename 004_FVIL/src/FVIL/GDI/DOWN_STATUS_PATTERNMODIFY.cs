/*
 * Holds a grip flag and press point for a pattern-modify drag.
 */
using System;

using FVIL.Data;

namespace FVIL.GDI {
  
  internal class DOWN_STATUS_PATTERNMODIFY {
    public  Boolean     bGrip;
    public  CFviPoint   mouse;

    public DOWN_STATUS_PATTERNMODIFY() 
    {
    }
  }
}
