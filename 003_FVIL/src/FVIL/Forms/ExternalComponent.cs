/*
 * Bundles mouse state: a pressed flag, the button, a Point location and a location on the image.
 */
namespace FVIL.Forms
{
    using FVIL.Data;
    using System.Drawing;
    using System.Windows.Forms;

    internal struct _MouseInfo
    {
        public bool IsDown;
        public MouseButtons Button;
        public Point Location;
        public CFviPoint LocationOnImage;
    }
}
