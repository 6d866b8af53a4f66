/*
 * Declares the constants and native entry points .NET code uses to call the capture library
 * AcapLib2.dll. The ACL_* codes are the values passed in the numeric type and event arguments of
 * the externs below. AcapOpen returns a device handle. Most later calls take that handle and a
 * channel ID, while the serial calls take only the handle. The class holds no state, so the order
 * of calls and the lifetime of the handle are the native library's to enforce.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVIL
{
    /// <summary>
    /// Has only constants and static extern methods, so no instance is ever needed and nothing here
    /// keeps a handle between calls.
    /// </summary>
    internal class acap
    {
        /// <summary>
        /// Every DllImport below names this constant, so changing it moves all entry points at
        /// once. The DLL is loaded on the first call to any of them, and a missing file surfaces
        /// then as DllNotFoundException rather than at startup.
        /// </summary>
        internal const string acaplib2 = "AcapLib2.dll";

        public const Int32 MAX_BOARD = 8;	            /* Board number maximum */
        public const Int32 MAX_BOARD_NAME = 16;	        /* Board name maximum */

        public const Int32 ACL_MAX_BUFF = 256;          /* Max of data buffer size */
        /// <summary>
        /// These serial codes are two-character strings of hex digits, not the single control
        /// characters themselves, so they cannot be put into a command as raw bytes without first
        /// being converted.
        /// </summary>
        public const String ACL_SERIAL_STX = "02";      /* Start code */
        public const String ACL_SERIAL_ETX = "03";      /* End code */
        public const String ACL_SERIAL_CR = "0D";       /* CR code */
        public const String ACL_SERIAL_LF = "0A";       /* LF code */

        /* Interrupt event flag */
        public const UInt32 ACL_INT_GRABSTART = 0x00000001;
        /// <summary>
        /// The interrupt flags, starting with ACL_INT_GRABSTART above, each use a different single
        /// bit, so they can be OR-ed into one dwEvent mask; for example GRABSTART with FRAMEEND
        /// gives 0x3.
        /// </summary>
        public const UInt32 ACL_INT_FRAMEEND = 0x00000002;
        public const UInt32 ACL_INT_GRABEND = 0x00000004;
        public const UInt32 ACL_INT_GPIO_1 = 0x00000040;
        public const UInt32 ACL_INT_GPIO_2 = 0x00000080;
        public const UInt32 ACL_INT_ABORT = 0x00008000;

        /* Acap Parameter Information */
        public const UInt32 ACL_X_SIZE = 0x1001;
        /// <summary>
        /// ACL_X_SIZE above and the codes that follow are ulType values for AcapSetInfo and
        /// AcapGetInfo. The common range runs consecutively from 0x1001 to 0x1036, and the image
        /// pointer code stands apart from it.
        /// </summary>
        public const UInt32 ACL_Y_SIZE = 0x1002;
        public const UInt32 ACL_X_DELAY = 0x1003;
        public const UInt32 ACL_Y_DELAY = 0x1004;
        public const UInt32 ACL_Y_TOTAL = 0x1005;
        public const UInt32 ACL_CAM_BIT = 0x1006;
        public const UInt32 ACL_BOARD_BIT = 0x1007;
        public const UInt32 ACL_PIX_SHIFT = 0x1008;
        public const UInt32 ACL_TIME_OUT = 0x1009;
        public const UInt32 ACL_MEM_NUM = 0x100A;
        public const UInt32 ACL_EXP_UNIT = 0x100B;
        public const UInt32 ACL_EXP_POL = 0x100C;
        public const UInt32 ACL_EXP_CYCLE = 0x100D;
        public const UInt32 ACL_EXPOSURE = 0x100E;
        public const UInt32 ACL_EXP_CC_OUT = 0x100F;
        public const UInt32 ACL_ROLLING_SHUTTER = 0x1010;
        public const UInt32 ACL_EXT_EN = 0x1011;
        public const UInt32 ACL_EXT_MODE = 0x1012;
        public const UInt32 ACL_EXT_CHATTER = 0x1013;
        public const UInt32 ACL_EXT_DELAY = 0x1014;
        public const UInt32 ACL_ENC_EN = 0x1015;
        public const UInt32 ACL_ENC_START = 0x1016;
        public const UInt32 ACL_ENC_MODE = 0x1017;
        public const UInt32 ACL_ENC_PHASE = 0x1018;
        public const UInt32 ACL_ENC_DIRECTION = 0x1019;
        public const UInt32 ACL_ENC_ZPHASE_EN = 0x101A;
        public const UInt32 ACL_ENC_COMPARE_1 = 0x101B;
        public const UInt32 ACL_ENC_COMPARE_2 = 0x101C;
        public const UInt32 ACL_STROBE_EN = 0x101D;
        public const UInt32 ACL_STROBE_DELAY = 0x101E;
        public const UInt32 ACL_STROBE_TIME = 0x101F;
        public const UInt32 ACL_CC1_LEVEL = 0x1020;
        public const UInt32 ACL_CC2_LEVEL = 0x1021;
        public const UInt32 ACL_CC3_LEVEL = 0x1022;
        public const UInt32 ACL_CC4_LEVEL = 0x1023;
        public const UInt32 ACL_SCAN_SYSTEM = 0x1024;
        public const UInt32 ACL_REVERSE_DMA = 0x1025;
        public const UInt32 ACL_DVAL_EN = 0x1026;
        public const UInt32 ACL_TAP_NUM = 0x1027;
        public const UInt32 ACL_TAP_ARRANGE = 0x1028;
        public const UInt32 ACL_SYNC_LT = 0x1029;
        public const UInt32 ACL_GPOUT_SEL = 0x102A;
        public const UInt32 ACL_GPOUT_POL = 0x102B;
        public const UInt32 ACL_INTR_LINE = 0x102C;
        public const UInt32 ACL_SERIAL_CHANNEL = 0x102D;
        public const UInt32 ACL_SERIAL_PORT = 0x102E;
        public const UInt32 ACL_EXP_EN = 0x102F;
        public const UInt32 ACL_ENC_ABS_START = 0x1030;
        public const UInt32 ACL_ENC_ABS_COUNT = 0x1031;
        /// <summary>
        /// The mask is split into two codes because AcapSetInfo carries only an Int32 nValue. A
        /// 64-bit mask of 0x0000000100000000 is therefore written as LOWER = 0 and UPPER = 1, in
        /// two calls.
        /// </summary>
        public const UInt32 ACL_DATA_MASK_LOWER = 0x1032; /* Mask data : Lower 32 bit */
        public const UInt32 ACL_DATA_MASK_UPPER = 0x1033; /* Mask data : Upper 32 bit */
        public const UInt32 ACL_ENC_RLT_COUNT = 0x1034;
        public const UInt32 ACL_ENC_RLT_ALL_COUNT = 0x1035;
        public const UInt32 ACL_ENC_AGR_COUNT = 0x1036;
        /// <summary>
        /// This code lies outside the consecutive 0x1001 to 0x1036 run, so code that walks that run
        /// does not reach it.
        /// </summary>
        public const UInt32 ACL_IMAGE_PTR = 0x10A0;

        /* APC-3312 specific parameter information */
        public const UInt32 ACL_3312_CAMERA_STATE = 0x3001;
        /// <summary>
        /// Each board-specific group has its own base: 0x3000 for the 3312 codes, 0x4000 for 3313
        /// and 0x5000 for 3318. The 3313 and 3318 groups use the same offsets, from EXPRESS_LINK at
        /// 1 to CAMERA_STATE at 9, so switching between them changes only the base.
        /// </summary>
        public const UInt32 ACL_3312_STATUS_REG = 0x3002;
        public const UInt32 ACL_3312_ENCODER_REG = 0x3003;
        public const UInt32 ACL_3312_BOARD_RECONFIG = 0x3004;
        public const UInt32 ACL_3312_MEMORY_RESET = 0x3005;
        public const UInt32 ACL_3312_EXPRESS_LINK = 0x3006; /* Express 対応 */
        public const UInt32 ACL_3312_FPGA_VERSION = 0x3007; /* Express 対応 */
        public const UInt32 ACL_3312_LUT_EN = 0x3008;		/* LUT 設定 対応 */
        public const UInt32 ACL_3312_LUT_VALUE = 0x3009;	/* LUT 設定 対応 */
        /// <summary>
        /// As in the 3313 and 3318 groups, the image pointer sits at offset 0x20 from its group's
        /// base.
        /// </summary>
        public const UInt32 ACL_3312_IMAGE_PTR = 0x3020;

        /* APC-3313 specific parameter setting */
        public const UInt32 ACL_3313_EXPRESS_LINK = 0x4001;	/* Express 対応 */
        public const UInt32 ACL_3313_FPGA_VERSION = 0x4002;	/* Express 対応 */
        public const UInt32 ACL_3313_HIGH_CLIP = 0x4003;	/* Upper Clip:High Clip 対応 */
        public const UInt32 ACL_3313_TAP_ARRANGE = 0x4004;	/* Tap 並び方向設定対応 */
        public const UInt32 ACL_3313_TAP_DIRECTION = 0x4005;/* Tap 各色によるタップ方向設定対応 */
        public const UInt32 ACL_3313_ARRANGE_XSIZE = 0x4006;/* 並び変換時の X サイズ設定 */
        public const UInt32 ACL_3313_LVAL_DELAY = 0x4007;	/* LVal の Delay 設定 */
        public const UInt32 ACL_3313_LINE_REVERSE = 0x4008;	/* ラインリバース設定 */
        public const UInt32 ACL_3313_CAMERA_STATE = 0x4009; /* カメラの種類 情報機能 */
        public const UInt32 ACL_3313_IMAGE_PTR = 0x4020;

        /* APC-3318 specific parameter setting */
        public const UInt32 ACL_3318_EXPRESS_LINK = 0x5001;
        public const UInt32 ACL_3318_FPGA_VERSION = 0x5002;
        public const UInt32 ACL_3318_HIGH_CLIP = 0x5003;
        public const UInt32 ACL_3318_TAP_ARRANGE = 0x5004;
        public const UInt32 ACL_3318_TAP_DIRECTION = 0x5005;
        public const UInt32 ACL_3318_ARRANGE_XSIZE = 0x5006;
        public const UInt32 ACL_3318_LVAL_DELAY = 0x5007;
        public const UInt32 ACL_3318_LINE_REVERSE = 0x5008;
        public const UInt32 ACL_3318_CAMERA_STATE = 0x5009; /* カメラの種類 情報機能 */
        public const UInt32 ACL_3318_IMAGE_PTR = 0x5020;

        /* --- Function --- */
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Int32 AcapGetBoardInfo(ref ACAPBOARDINFO pAcapBoardInfo);

        /// <summary>
        /// Returns the device handle as a raw IntPtr; nothing in this declaration checks it for
        /// IntPtr.Zero. That handle goes together with nChannelID into most of the calls below.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern IntPtr AcapOpen(string lpBoardName, Int32 nBoardNo, Int32 nChannelID);

        /// <summary>
        /// Boolean results and arguments use the default four-byte Win32 BOOL marshaling, so the
        /// native functions must return and accept that width.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapClose(IntPtr hDev, Int32 nChannelID);

        /// <summary>
        /// Writes one Int32 for the ulType code. Settings wider than 32 bits, such as the data
        /// mask, need one call per half.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetInfo(IntPtr hDev, Int32 nChannelID, UInt32 ulType, Int32 nMemNumber, Int32 nValue);

        /// <summary>
        /// npValue is passed by ref, so C# requires the caller to assign it before the call; the
        /// library then overwrites it in place.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGetInfo(IntPtr hDev, Int32 nChannelID, UInt32 ulType, Int32 nMemNumber, ref Int32 npValue);

        /// <summary>
        /// Only the address crosses the boundary and the garbage collector does not track it.
        /// Memory behind a managed object must therefore stay pinned for as long as the native side
        /// may use the pointer.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetBufferAddress(IntPtr hDev, Int32 nChannelID, UInt32 ulType, Int32 nMemNumber,
                                                        IntPtr pAddress);
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGetBufferAddress(IntPtr hDev, Int32 nChannelID, UInt32 ulType, Int32 nMemNumber,
                                                        ref IntPtr pAddress);
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapReflectParam(IntPtr hDev, Int32 nChannelID);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGrabStart(IntPtr hDev, Int32 nChannelID, Int32 nInputNum);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGrabStop(IntPtr hDev, Int32 nChannelID);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGrabAbort(IntPtr hDev, Int32 nChannelID);

        /// <summary>
        /// Because CharSet.Ansi is set, lpFileName is converted to the system ANSI code page, and
        /// characters outside that page do not reach the library intact.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSelectFile(IntPtr hDev, Int32 nChannelID, String lpFileName, Int32 nReadWriteFlag);

        /// <summary>
        /// This overload marshals the struct by reference, so its managed layout must match the
        /// native one.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetDmaOption(IntPtr hDev, Int32 nChannelID, ref ACAPDMAINFO pDmaInfo);

        /// <summary>
        /// The IntPtr overload lets a caller pass IntPtr.Zero or a block laid out by hand, which
        /// the ref overload cannot express.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetDmaOption(IntPtr hDev, Int32 nChannelID, IntPtr pDmaInfo);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetShutterTrigger(IntPtr hDev, Int32 nChannelID,
                                                UInt32 ulExpCycle, UInt32 ulExposure,
                                                Int32 nExpPol, Int32 nExpUnit, Int32 nCCSel);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetLineTrigger(IntPtr hDev, Int32 nChannelID, UInt32 ulExpCycle,
                                                UInt32 ulExposure, Int32 nExpPol);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetExternalTrigger(IntPtr hDev, Int32 nChannelID,
															Int32 nExtTrgEn, Int32 nExtTrgPol, Int32 nExtTrgDly,
															Int32 nExtTrgChatter, UInt32 ulTimeout);

        /// <summary>
        /// The strobe delay and time are UInt16, so larger values cannot be passed. An unchecked
        /// cast of 70000 arrives as 4464, because 70000 - 65536 = 4464.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetStrobe(IntPtr hDev, Int32 nChannelID, Int32 nStrobeEn,
                                                UInt16 wStrobeDelay, UInt16 wStrobeTime);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetGPIO(IntPtr hDev, Int32 nChannelID, Int32 nInOut, Int32 nMode, Int32 nLevel);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetEncoder(IntPtr hDev, Int32 nChannelID,
                                Int32 nEncEnable, Int32 nEncMode, Int32 nEncStart, Int32 nEncPhase, Int32 nEncDirection,
                                Int32 nZPhaseEnable, UInt32 ulCompare1, UInt32 ulCompare2);

        /// <summary>
        /// All nine outputs are ref parameters, so the caller must initialise every variable before
        /// the call even though the library fills them.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGetEncoder(IntPtr hDev, Int32 nChannelID,
                                ref Int32 npEncEnable, ref Int32 npEncMode, ref Int32 npEncStart,
                                ref Int32 npEncPhase, ref Int32 npEncDirection,
                                ref Int32 npZPhaseEnable, ref UInt32 ulpCompare1, ref UInt32 ulpCompare2,
                                ref UInt32 ulpComp2Count);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapImageConvert(IntPtr hDev, Int32 nChannelID, ref ACAPSRCIMAGE AcapSrcImage,
                                                Int32 nDivUni, Int32 nMode, ref ACAPDSTIMAGE pAcapDstImage);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetBitAssign(IntPtr hDev, Int32 nChannelID,
                                                Int32 nCameraBit, Int32 nBitShift, Int32 nTapNum, Int32 nTapDir, Int32 nCLMask);

        /// <summary>
        /// Carries the bit-assignment settings in one struct instead of the five separate integers
        /// that AcapSetBitAssign takes.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetBitAssignEx(IntPtr hDev, Int32 nChannelID, ref BITASSIGNINFO pBitAssignInfo);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGetFrameNo(IntPtr hDev, Int32 nChannelID, ref Int32 npFramet, ref Int32 npLine, ref Int32 npIndex);

        /// <summary>
        /// dwEvent takes the ACL_INT_* bits, OR-ed together when several events are enabled or
        /// disabled in one call.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSetEvent(IntPtr hDev, Int32 nChannelID,
                                                UInt32 dwEvent, Boolean bEventEnable);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapWaitEvent(IntPtr hDev, Int32 nChannelID,
                                                UInt32 dwEvent, UInt32 dwTimeout);

        /// <summary>
        /// The callback travels as a bare IntPtr. If it comes from
        /// Marshal.GetFunctionPointerForDelegate, the delegate must stay referenced while it is
        /// registered, or the garbage collector may free the thunk the native side calls.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapRegistCallback(IntPtr hDev, Int32 nChannelID,
                                                    UInt32 dwEvent, IntPtr fEventFunc);

        /// <summary>
        /// pParam is passed through as a raw pointer with no marshaling, so whatever it points to
        /// must stay valid and fixed in memory while the callback can run.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapRegistCallbackEx(IntPtr hDev, Int32 nChannelID,
                                                    UInt32 dwEvent, IntPtr fEventFuncEx, IntPtr pParam);

        /// <summary>
        /// Opening takes the channel ID, but the write, read and close calls below take only hDev.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSerialOpen(IntPtr hDev, Int32 nChannelID,
                                                Boolean bOnBoard, Int32 nCommIndex);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSerialClose(IntPtr hDev);

        /// <summary>
        /// bAscii and the three buffers are passed straight to the native write, with no conversion
        /// done in this declaration.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSerialWrite(IntPtr hDev, Boolean bAscii,
                                                    UCHAR_PTR cpWriteCommand,
                                                    UCHAR_PTR cpStartStr,
                                                    UCHAR_PTR cpEndStr);

        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapSerialRead(IntPtr hDev, Boolean bAscii, UInt32 ulTimeout,
                                                UCHAR_PTR cpEndStr, UCHAR_PTR cpReadCommand, UCHAR_PTR npByte);

        /// <summary>
        /// A StringBuilder is marshaled as a buffer of its current capacity, so the caller must
        /// create it large enough before the call or the result is cut short.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern Boolean AcapGetFileVersion(string cpFileName, System.Text.StringBuilder pVerRev);

        /// <summary>
        /// The struct is filled in place and the function returns nothing, so any failure shows
        /// only in the struct's contents.
        /// </summary>
        [DllImport(acaplib2, CharSet = CharSet.Ansi)]
        public static extern void AcapGetLastErrorCode(ref ACAPERRORINFO pAcapErrInfo, Boolean bErrReset);
    }
}
