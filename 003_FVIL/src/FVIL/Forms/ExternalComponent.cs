namespace FVIL.Forms
{
    using FVIL.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A snapshot of the last mouse event. LocationOnImage holds the same point as Location,
    /// converted into image coordinates.
    /// </summary>
    internal struct _MouseInfo
    {
        public bool IsDown;
        public MouseButtons Button;
        public Point Location;
        public CFviPoint LocationOnImage;
    }

    /// <summary>
    /// A snapshot of the last key event, with the modifier states kept next to the raw key values.
    /// </summary>
    internal struct _KeyboardInfo
    {
        public bool IsDown;
        public bool Alt;
        public bool Control;
        public bool Shift;
        public Keys KeyCode;
        public Keys KeyData;
        public int KeyValue;
    }
}
