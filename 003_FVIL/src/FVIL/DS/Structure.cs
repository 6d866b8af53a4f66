/*
 * Mirrors native constant sets and two small structures, so they can cross into COM and Win32
 * calls with the same numeric values and field layout. The numbers are set by the native side and
 * must not be renumbered.
 */
namespace FVIL.DS
{
    using System;
    using System.Runtime.InteropServices;

    #region Enum

    [Flags]
    internal enum LOCKTYPE : int
    {
        LOCK_WRITE     = 1,
        LOCK_EXCLUSIVE = 2,
        LOCK_ONLYONCE  = 4,
    }

    [ComVisible(false)]
    public enum PIN_DIRECTION : int
    {
        PINDIR_INPUT = 0,
        PINDIR_OUTPUT = 1,
    }

    [Flags]
    internal enum PROPSETFLAG : int
    {
        PROPSETFLAG_DEFAULT        = 0,
        PROPSETFLAG_NONSIMPLE      = 1,
        PROPSETFLAG_ANSI           = 2,
        PROPSETFLAG_UNBUFFERED     = 4,
        PROPSETFLAG_CASE_SENSITIVE = 8,
    }

    public enum PropertyDialogType
    {
        Capture    = 0,
        CaptureOut = 1,
    }

    [Flags]
    internal enum STATFLAG : int
    {
        STATFLAG_DEFAULT = 0,
        STATFLAG_NONAME  = 1,
    }

    [Flags]
    internal enum STGC : int
    {
        STGC_DEFAULT = 0,
        STGC_OVERWRITE = 1,
        STGC_ONLYIFCURRENT = 2,
        STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 4,
        STGC_CONSOLIDATE = 8,
    }

    [Flags]
    internal enum STGFMT : int
    {
        STGFMT_STORAGE = 0,
        STGFMT_FILE = 3,
        STGFMT_ANY = 4,
        STGFMT_DOCFILE = 5,
    }

    [Flags]
    internal enum STGMOVE : int
    {
        STGMOVE_MOVE = 0,
        STGMOVE_COPY = 1,
    }

    [Flags]
    internal enum STGTY : int
    {
        STGTY_STORAGE = 1,
        STGTY_STREAM = 2,
        STGTY_LOCKBYTES = 3,
        STGTY_PROPERTY = 4,
    }

    [Flags]
    internal enum STREAM_SEEK : int
    {
        /// <summary>
        /// Origins for a seek offset: the start, the current position, or the end of the stream.
        /// </summary>
        STREAM_SEEK_SET = 0,
        STREAM_SEEK_CUR = 1,
        STREAM_SEEK_END = 2,
    }

    #endregion

    #region Structure

    /// <summary>
    /// No StructLayout is given, but C# structs default to sequential layout, so the four ints stay
    /// in this order in memory: Left, Top, Right, Bottom, 16 bytes in all.
    /// </summary>
    [ComVisible(false)]
    internal struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>
    /// Two 4-byte ints give 8 bytes, and Pack = 8 adds no padding at this size.
    /// </summary>
    [ComVisible(false)]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Serializable]
    internal struct SIZE
    {
        public int cx;
        public int cy;
    }

    #endregion
}
