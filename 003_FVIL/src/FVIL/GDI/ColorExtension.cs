/*
 * Defines six brush shapes and two paint modes; Brush, value 0, is the default PaintMode.
 */
namespace FVIL.GDI
{
    using FVIL.Data;
    using System.Drawing;

    #region Enum

    public enum PaintBrushStyle
    {
        Rectangle = 0,
        Ellipse   = 1,
        SlashL    = 2,
        SlashR    = 3,
        LineH     = 4,
        LineV     = 5,
    }

    public enum PaintMode
    {
        Brush = 0,
        Drop  = 1,
    }

    #endregion
}
