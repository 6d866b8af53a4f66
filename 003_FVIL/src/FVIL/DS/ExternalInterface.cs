/*
 * Declares managed views of native COM interfaces for mixing video streams and overlaying a
 * bitmap, along with the flag enums used alongside them. Because the interfaces carry ComImport
 * and a Guid, the runtime binds them to an existing native object by interface ID and does not
 * implement them in managed code.
 */
namespace FVIL.DS
{
    using System;
    using System.Runtime.InteropServices;

    #region Enum

    /// <summary>
    /// Each member is a separate bit, so values combine with OR; for example hDC plus SrcRect gives
    /// 0x02 | 0x10 = 0x12.
    /// </summary>
    [ComVisible(false)]
    [Flags]
    internal enum VMR9AlphaBitmapFlags
    {
        VMR9AlphaBitmap_Disable     = 0x00000001,
        VMR9AlphaBitmap_hDC         = 0x00000002,
        VMR9AlphaBitmap_EntireDDS   = 0x00000004,
        VMR9AlphaBitmap_SrcColorKey = 0x00000008,
        VMR9AlphaBitmap_SrcRect     = 0x00000010,
        VMR9AlphaBitmap_FilterMode  = 0x00000020,
    }

    [ComVisible(false)]
    [Flags]
    internal enum VideoControlFlags
    {
        VideoControlFlag_FlipHorizontal          = 0x0001,
        VideoControlFlag_FlipVertical            = 0x0002,
        VideoControlFlag_ExternalTriggerEnable   = 0x0004,
        VideoControlFlag_Trigger                 = 0x0008,
    }

    /// <summary>
    /// Auto and Manual are separate bits (1 and 2), so a combined value can be tested for each with
    /// a bitwise AND.
    /// </summary>
    [ComVisible(false)]
    [Flags]
    internal enum VideoProcAmpFlags
    {
        Auto   = 0x0001,
        Manual = 0x0002,
    }

    #endregion

    #region IVMR...

    /// <summary>
    /// With InterfaceIsIUnknown the members map to vtable slots in declaration order after the
    /// IUnknown methods, so reordering or inserting members would call the wrong native function.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [Guid("ced175e5-1935-4820-81bd-ff6ad00c9108")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVMRMixerBitmap9
    {
        /// <summary>
        /// LPStruct hands the parameter object to native code as a pointer to its fields.
        /// </summary>
        int SetAlphaBitmap(
            [In, MarshalAs(UnmanagedType.LPStruct)] VMR9AlphaBitmap pBmpParms);
        int UpdateAlphaBitmapParameters(
            [In, MarshalAs(UnmanagedType.LPStruct)] VMR9AlphaBitmap pBmpParms);
        int GetAlphaBitmapParameters(
            [Out, MarshalAs(UnmanagedType.LPStruct)] VMR9AlphaBitmap pBmpParms);
    }

    [ComVisible(true)]
    [ComImport]
    [Guid("1a777eaa-47c8-4930-b2c9-8fee1c1b0f3b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVMRMixerControl9
    {
        int SetAlpha(
            [In]uint dwStreamID,
            [In]float Alpha);
        /// <summary>
        /// The [In, Out] ref passes the float's address, so the native side can write the current
        /// value back into the caller's variable.
        /// </summary>
        int GetAlpha(
            [In]uint dwStreamID,
            [In, Out]ref float Alpha);
        int SetZOrder(
            [In]uint dwStreamID,
            [In]uint dwZ);
        int GetZOrder(
            [In]uint dwStreamID,
            [In, Out]ref uint dwZ);
        int SetOutputRect(
            [In]uint dwStreamID,
            [In, MarshalAs(UnmanagedType.LPStruct)] VMR9NormalizedRect pRect);
        int GetOutputRect(
            [In]uint dwStreamID,
            [Out, MarshalAs(UnmanagedType.LPStruct)] VMR9NormalizedRect pRect);
        int SetBackgroundClr(
            [In]uint dwMixerPrefs);
        int GetBackgroundClr(
            [In, Out]ref uint dwMixerPrefs);
        int SetMixingPrefs(
            [In]uint dwMixerPrefs);
        int GetMixingPrefs(
            [In, Out]ref uint dwMixerPrefs);
        int SetProcAmpControl(
            [In]uint dwStreamID,
            [In, MarshalAs(UnmanagedType.LPStruct)] VMR9ProcAmpControl lpClrControl);
        int GetProcAmpControl(
            [In]uint dwStreamID,
            [In, Out, MarshalAs(UnmanagedType.LPStruct)] VMR9ProcAmpControl lpClrControl);
        int GetProcAmpControlRange(
            [In]uint dwStreamID,
            [In, Out, MarshalAs(UnmanagedType.LPStruct)] VMR9ProcAmpControlRange lpClrControl);
    }

    #endregion
}
