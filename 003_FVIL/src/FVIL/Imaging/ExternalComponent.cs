/*
 * Declares enums and three grabbing contracts that take CFviImage targets. IContinuousGrab works
 * over a set of images and a count, IGrabImageASync over one image with start, abort and wait, and
 * IGrabImageSync through a single Grab call.
 */
namespace FVIL.Imaging
{
    using FVIL.Data;
    using System;
    using System.Collections.Generic;

    #region Enum

    public enum CommunicationType
    {
        None       = 0,
        SerialPort = 1,
        Tcp        = 2,
        Udp        = 3,
    }

    public enum SimulatorFileMode
    {
        Normal  = 0,
        Preload = 1,
    }

    /// <summary>
    /// Has the same names and values as FVIL.IO.SimulatorOption but is a distinct type, so the two
    /// do not convert without a cast.
    /// </summary>
    public enum SimulatorOption
    {
        Disable = 0,
        Enable  = 1,
        Auto    = 2,
    }

    #endregion

    #region Delegate

    public delegate void GrabberEventHandler(object sender, GrabberEventArgs e);

    #endregion

    #region Interface

    public interface IContinuousGrab
    {
        void Lock(IEnumerable<CFviImage> images);
        void Unlock();
        void Start(int num);
        void Stop();
        void Abort();
        void Wait();
    }

    public interface IGrabImageASync
    {
        void Lock(CFviImage image);
        void Unlock();
        void Start();
        void Abort();
        void Wait();
    }

    public interface IGrabImageSync
    {
        void Grab(CFviImage image);
    }

    #endregion
}
