using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using Microsoft.Win32.SafeHandles;


namespace FVIL.DS
{
    [ComVisible(false)]
    public enum FILTER_STATE
    {
        /// <summary>
        /// Values follow DirectShow's FILTER_STATE numbering, so casting to and from the native
        /// state keeps its meaning.
        /// </summary>
        Stopped = 0,
        Paused = 1,
        Running = 2,
    }



    [ComVisible(false)]
    [Flags]
    internal enum CameraControlFlags
    {
        /// <summary>
        /// Separate bits matching DirectShow's camera-control flag values 1 and 2.
        /// </summary>
        Auto = 0x0001,
        Manual = 0x0002,
        Relative = 0x0010,
    }

    [ComVisible(false)]
    enum AMSTREAMSELECTINFOFLAGS
    {
        DISABLE = 0x00,     // input pin is disabled
        ENABLED = 0x01,     // input pin is enabled
        EXCLUSIVE = 0x02,   // input pin is enabled exclusively
    }

    [ComVisible(false)]
    enum AMSTREAMSELECTENABLEFLAGS
    {
        DISABLE = 0x00,      // disable the specified pin
        ENABLE = 0x01,      // enable the specified pin
        ENABLEALL = 0x02    // enable all pins
    }


    [ComVisible(false)]
    [StructLayout(LayoutKind.Sequential)]
    internal struct CAUUID
    {
        /// <summary>
        /// Number of GUIDs at pElems. In COM the callee allocates that block and the caller frees
        /// it with CoTaskMemFree.
        /// </summary>
        public int cElems;
        public IntPtr pElems;
    }


    public enum GrabberEventStatus
    {
        None,
        Done,
        Stop,
        Abort,
        Error,
    }

    public delegate void GrabberEventHandler(object sender, GrabberEventArgs e);
}
