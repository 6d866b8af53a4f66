/*
 * Declares managed mirrors of the native capture library's structures and its error-code tables,
 * so board lists, error details, image and DMA buffer descriptions and ROI settings can be passed
 * to native calls by value. Each struct is laid out sequentially, SECURITY_ATTRIBUTES by the C#
 * default for structs. Field order must therefore match the native declaration exactly, and Pack=8
 * on the others fixes the alignment the marshaler applies. The error enums are uint-backed, so the
 * UInt32 codes carried in ACAPERRORINFO cast to them directly. Common codes sit in 0xF1xx and
 * 0xF2xx, while each board family has its own block: 0xF3xx, 0xF4xx or 0xF5xx.
 */
using System;
using System.Runtime.InteropServices;

namespace FVIL
{
    /***  Basler3312_BOARDINFO構造体 ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct ACAPBOARDINFO
    {
        /*-- Basler3312 structure --*/
        public Int32  nBoardNum;
        /// <summary>
        /// Marshaled inline as 8 BOARDINDEX entries of 20 bytes each (16 ANSI characters under the
        /// default char set, plus an Int32), so the struct is 4 + 8 × 20 = 164 bytes. Before this
        /// struct goes to native code, the managed array must be allocated with 8 elements, because
        /// the marshaler rejects an embedded array whose length differs from SizeConst.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public BOARDINDEX[] stBoardIndex;
    }

    /***  Basler3312_BOARDINDEX構造体 ***/
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    internal struct BOARDINDEX
    {
        /// <summary>
        /// Stored inline as a fixed 16-character buffer. The marshaler truncates a longer name so
        /// that it keeps a terminating null, which leaves at most 15 usable characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public String pBoardName;
        public int nBoardID;
    }

    /***  ACAPCLIBERROR構造体 ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct ACAPERRORINFO
    {
        /// <summary>
        /// Each UInt32 code has the same underlying type as the uint enums below, so it can be cast
        /// to AcapCommonErrorCode or to a board enum directly. Zero is the success value in all
        /// four enums.
        /// </summary>
        public Int32  nChannel;             /* エラー発生時の通信チャネル              */
        public UInt32 dwCommonErrorCode;    /* 共通関数からのエラーコード              */
        public UInt32 dwBoardErrorCode;     /* 各ボード関数からのエラーコード          */
        public UInt32 dwExtendErrorCode;    /* 関数の実行に自らがエラーを発生した場合  */
    }

    /***  ACAPDSTIMAGE構造体 ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct ACAPDSTIMAGE
    {
        [MarshalAs(UnmanagedType.AsAny)]
        public IntPtr pDstBuff;         /* 転送先画像バッファポインタを格納           */
        /// <summary>
        /// The pointer comes first and the four Int32 fields follow without padding. That gives 24
        /// bytes in a 64-bit process (8 + 4 × 4) and 20 bytes in a 32-bit one; ACAPDMAINFO below
        /// has the same shape.
        /// </summary>
        public Int32  npDstX;           /* 転送先画像X方向サイズ                      */
        public Int32  npDstY;           /* 転送先画像Y方向サイズ                      */
        public Int32  npDstBit;         /* 転送先画像のビット幅                       */
        public Int32  npDstNum;         /* マルチ画像までの転送は画像枚数を格納       */
    }

    /* CSTEXE.DLL CAPTURE ERROR CODE 定義ファイル */
    internal enum AcapCommonErrorCode : uint
    {
        /// <summary>
        /// Zero is the only success value here. Every failure code lies either in the contiguous
        /// run 0xF101–0xF138 for function and state failures, or in 0xF201–0xF20B for rejected
        /// arguments.
        /// </summary>
        ACL_NO_ERROR = 0x0000,            // 正常終了
        ACL_BOARD_NOT_FOUND_ERROR= 0xF101,  // ボードが存在しないエラー
        ACL_BOARD_NAME_ERROR         = 0xF102,  // ボード名を確認できなかったエラー
        ACL_BOARD_NUMBER_ERROR       = 0xF103,  // 指定したボード番号が存在しないエラー
        ACL_SAME_BOARDNO_ERROR       = 0xF104,  // 同じボード番号を指定しているエラー
        ACL_INVALID_HANDLE_ERROR     = 0xF105,  // ACAPCLIBのハンドルが不正エラー
        ACL_SELECT_CHANNEL_ERROR     = 0xF106,  // ボードの選択チャネルが不正エラー
        ACL_MEM_ALLOCATE_ERROR       = 0xF107,  // ホストメモリの確保に失敗
        ACL_INVALID_MUTEX_ERROR      = 0xF108,  // ミューテックスハンドルが不正エラー
        ACL_MUTEX_LOCKED_ERROR       = 0xF109,  // ミューテックスｪ取得済みエラー
        ACL_FILE_NOT_FOUND_ERROR     = 0xF10A,  // ファイルが存在しないエラー
        ACL_EVENT_TIMEOUT_ERROR      = 0xF10B,  // イベント通知がタイムアウトエラー
        ACL_OPEN_ERROR               = 0xF10C,  // Open関数のエラー
        ACL_CLOSE_ERROR              = 0xF10D,  // Close関数のエラー
        ACL_INITIALIZE_ERROR         = 0xF10E,  // Initialize関数のエラー
        ACL_REFLECT_PARAM_ERROR      = 0xF10F,  // ReflectParam関数のエラー
        ACL_SNAP_ERROR               = 0xF110,  // Snap関数のエラー
        ACL_SNAP_WAIT_ERROR          = 0xF111,  // SnapWait関数のエラー
        ACL_GRAB_START_ERROR         = 0xF112,  // GrabStart関数のエラー
        ACL_GRAB_STOP_ERROR          = 0xF113,  // GrabStop関数のエラー
        ACL_GRAB_ABORT_ERROR         = 0xF114,  // GrabAbort関数のエラー
        ACL_GET_FRAMENO_ERROR        = 0xF115,  // GetFrameNo関数のエラー
        ACL_SET_EVENT_ERROR          = 0xF116,  // SetEvent関数のエラー
        ACL_WAIT_EVENT_ERROR         = 0xF117,  // WaitEvent関数のエラー
        ACL_REGIST_CALLBACK_ERROR    = 0xF118,  // RegistCallback関数のエラー
        ACL_SET_ENCODER_ERROR        = 0xF119,  // SetEncoder関数のエラー
        ACL_GET_ENCODER_ERROR        = 0xF11A,  // GetEncoder関数のエラー
        ACL_SET_SHUTTER_TRIGGER_ERROR= 0xF11B,  // SetShutterTrigger関数のエラー
        ACL_SET_LINE_TRIGGER_ERROR   = 0xF11C,  // SetLineTrigger関数のエラー
        ACL_SET_EXTERNAL_TRIGGER_ERROR = 0xF11D,    // SetExternalTrigger関数のエラー
        ACL_ABORT_EXTERNAL_WAIT      = 0xF11E,  // AcapAbortExternalWait関数のエラー
        ACL_SET_STROBE_ERROR         = 0xF11F,  // SetStrobe関数のエラー
        ACL_SET_GPIO_ERROR           = 0xF120,  // SetGpio関数のエラー
        ACL_IMAGE_CONVERT_ERROR      = 0xF121,  // AcapImageConvert関数のエラー
        ACL_SET_CAMERALINK_ERROR     = 0xF122,  // SetCameraLink関数のエラー
        ACL_SET_DMA_ERROR            = 0xF123,  // SetDma関数のエラー
        ACL_SERIAL_OPEN_ERROR        = 0xF124,  // AcapSerialOpen関数のエラー
        ACL_SERIAL_CLOSE_ERROR       = 0xF125,  // AcapSerialClose関数のエラー
        ACL_SERIAL_WRITE_ERROR       = 0xF126,  // AcapSerialWrite関数のエラー
        ACL_SERIAL_READ_ERROR        = 0xF127,  // AcapSerialRead関数のエラー
        ACL_SERIAL_SET_PARAM_ERROR   = 0xF128,  // AcapSerialSetParameter関数のエラー
        ACL_SERIAL_GET_PARAM_ERROR   = 0xF129,  // AcapSerialGetParameter関数のエラー
        ACL_SERIAL_HANDLE_ERROR      = 0xF12A,  // AcapSerialハンドルが不正
        ACL_SERIAL_SELECT_PORT_ERROR = 0xF12B,  // Serialポートが不正
        ACL_SET_BUFFER_ADRS_ERROR    = 0xF12C,  // SetBufferAdrs関数のエラー
        ACL_GET_BUFFER_ADRS_ERROR    = 0xF12D,  // GetBufferAdrs関数のエラー
        ACL_SET_CAMERALINK_EX_ERROR  = 0xF12E,  // SetCameraLinkEx関数のエラー
        ACL_ABORT_EVENT_WAIT         = 0xF12F,  // AcapAbortWaitEvent関数のエラー
        ACL_GET_BOARDINFO_ERROR      = 0xF130,  // AcapGetBoardInfo関数のエラー
        ACL_SET_INFO_ERROR           = 0xF131,  // SetInfo関数のエラー
        ACL_GET_INFO_ERROR           = 0xF132,  // GetInfo関数のエラー
        ACL_SELECT_FILE_ERROR        = 0xF133,  // カメラファイルが不正
        ACL_GET_FILE_VERSION_ERROR   = 0xF134,  // カメラファイルのバーションが不正
        ACL_REGIST_CALLBACK_EX_ERROR = 0xF135,  // AcapRegistCallbackEx関数のエラー
        ACL_ROI_CONVERT_ERRPR        = 0xF136,  // AcapRoiConvert関数のエラー
        ACL_GET_CAMERALINK_ERROR     = 0xF137,  // AcapGetCameraLink関数のエラー
        ACL_GET_DMA_ERROR            = 0xF138,  // GetDma関数のエラー
        /// <summary>
        /// The low byte is the 1-based position of the rejected argument. ACL_PARAM_3_ERROR is
        /// 0xF200 + 3 = 0xF203 and ACL_PARAM_11_ERROR is 0xF200 + 11 = 0xF20B, so subtracting
        /// 0xF200 from a code in this range yields the argument index.
        /// </summary>
        ACL_PARAM_1_ERROR            = 0xF201,  // 第１引数が不正
        ACL_PARAM_2_ERROR            = 0xF202,  // 第２引数が不正
        ACL_PARAM_3_ERROR            = 0xF203,  // 第３引数が不正
        ACL_PARAM_4_ERROR            = 0xF204,  // 第４引数が不正
        ACL_PARAM_5_ERROR            = 0xF205,  // 第５引数が不正
        ACL_PARAM_6_ERROR            = 0xF206,  // 第６引数が不正
        ACL_PARAM_7_ERROR            = 0xF207,  // 第７引数が不正
        ACL_PARAM_8_ERROR            = 0xF208,  // 第８引数が不正
        ACL_PARAM_9_ERROR            = 0xF209,  // 第９引数が不正
        ACL_PARAM_10_ERROR           = 0xF20A,  // 第１０引数が不正
        ACL_PARAM_11_ERROR           = 0xF20B   // 第１１引数が不正
    }

    /* CSTEXE.DLL CAPTURE ERROR CODE 定義ファイル */
    internal enum AcapBoardErrorCode3312 : uint
    {
        /// <summary>
        /// This family's codes use the 0xF3xx block. The low byte runs from 0x01 to 0x1B without
        /// gaps, 0xFF is held apart for unsupported features, and the values from 0x1C to 0xFE are
        /// unused.
        /// </summary>
        ACL_3312_NO_ERROR            = 0x00000000, // 正常終了
        ACL_3312_DRIVER_ERROR        = 0x0000F301, // ドライバのIoControlが失敗
        ACL_3312_INVALID_PARAM       = 0x0000F302, // パラメータが不正
        ACL_3312_NO_DEVICE           = 0x0000F303, // ボードが見つからない
        ACL_3312_EVENT_ERROR         = 0x0000F304, // ボードのイベントに異常発生
        ACL_3312_INVALID_HANDLE      = 0x0000F305, // ハンドルが不正
        ACL_3312_INVALID_CAPTURE     = 0x0000F306, // カメラが設定されていない状態でキャプチャを開始した
        ACL_3312_CAPTURE_RUNNING     = 0x0000F307, // キャプチャ中。(コール不可能な関数をコールした)
        ACL_3312_TIME_OUT            = 0x0000F308, // タイムアウト寸前
        ACL_3312_INSUFFICIENT_CONFIG = 0x0000F309, // コンフィグレーションが不足している
        ACL_3312_NOT_CONNECTED_CAMERA= 0x0000F30A, // カメラが接続されていない
        ACL_3312_NULL_POINTER_ERROR  = 0x0000F30B, // ＮＵＬＬポインタ
        ACL_3312_X_SIZE_ERROR        = 0x0000F30C, // Ｘサイズエラー
        ACL_3312_Y_SIZE_ERROR        = 0x0000F30D, // Ｙサイズエラー
        ACL_3312_SET_BUFFER_ERROR    = 0x0000F30E, // バッファがセットされていない
        ACL_3312_CAMERA_KIND_ERROR   = 0x0000F30F, // カメラの種類が不正
        ACL_3312_GRAB_ABORT          = 0x0000F310, // グラブアボートによる例外割込み終了
        ACL_3312_CH_NOT_OPENED       = 0x0000F311, // チャネルがオープンされていない
        ACL_3312_FIFO_ERROR          = 0x0000F312, // ＦＩＦＯエラー
        ACL_3312_DMA_ERROR           = 0x0000F313, // ＤＭＡエラー
        ACL_3312_GET_REGISTRY_KEY_ERROR = 0x0000F314, // レジストリエラー
        /// <summary>
        /// These three codes exist only in this family. In the 3313 and 3318 tables the same low
        /// bytes mean other things, for example 0xF415 is a DMA error.
        /// </summary>
        ACL_3312_NOT_CONNECTED_CAM1  = 0x0000F315, // カメラ１が接続されていない
        ACL_3312_NOT_CONNECTED_CAM2  = 0x0000F316, // カメラ２が接続されていない
        ACL_3312_POCL_STATUS_ERROR   = 0x0000F317, // ＰｏＣＬステータスエラー
        ACL_3312_DLL_DRIVER_ERROR    = 0x0000F318, // ＤＬＬドライバのエラー
        ACL_3312_INTERNAL_LIBRARY_ERROR = 0x0000F319, // ＬＩＢＲＡＲＹ内部のエラー
        ACL_3312_UNKNOWN_ERROR       = 0x0000F31A, // 何でも屋エラー
        ACL_3312_NOT_USED_64BITOS    = 0x0000F31B, // 64BitOSでは使用できない機能
        /// <summary>
        /// Because 0xFF stands apart from the contiguous run, a range check over 0x01–0x1B does not
        /// catch this value and must test it separately.
        /// </summary>
        ACL_3312_NOT_SUPPORT         = 0x0000F3FF  // サポート対象外
    }

    /* 3313ボードエラーコード */
    internal enum AcapBoardErrorCode3313 : uint
    {
        /// <summary>
        /// This table follows the 3312 pattern in the 0xF4xx block, with BITSHIFT and TAPNUM
        /// inserted at 0x0E and 0x0F. Entries from there up to the registry error therefore sit two
        /// higher than their 3312 counterparts: SET_BUFFER_ERROR is 0xF30E there but 0xF410 here. A
        /// code cannot be converted between these families by changing only the high byte.
        /// </summary>
        ACL_3313_NO_ERROR                 = 0x00000000, // 正常終了
        ACL_3313_DRIVER_ERROR             = 0x0000F401, // ドライバの IoControl が失敗
        ACL_3313_INVALID_PARAM            = 0x0000F402, // パラメータが不正
        ACL_3313_NO_DEVICE                = 0x0000F403, // ボードが見つからない
        ACL_3313_EVENT_ERROR              = 0x0000F404, // ボードのイベントに異常発生
        ACL_3313_INVALID_HANDLE           = 0x0000F405, // ハンドルが不正（Ｍｕｔｅｘ取得エラー）
        ACL_3313_INVALID_CAPTURE          = 0x0000F406, // カメラが設定されていない状態でキャプチャを開始した
        ACL_3313_CAPTURE_RUNNING          = 0x0000F407, // キャプチャ中。(コール不可能な関数をコールした)
        ACL_3313_TIME_OUT                 = 0x0000F408, // タイムアウト寸前
        ACL_3313_INSUFFICIENT_CONFIG      = 0x0000F409, // コンフィグレーションが不足している
        ACL_3313_NOT_CONNECTED_CAMERA     = 0x0000F40A, // カメラが接続されていない
        ACL_3313_NULL_POINTER_ERROR       = 0x0000F40B, // ＮＵＬＬポインタ
        ACL_3313_X_SIZE_ERROR             = 0x0000F40C, // Ｘサイズエラー
        ACL_3313_Y_SIZE_ERROR             = 0x0000F40D, // Ｙサイズエラー
        ACL_3313_BITSHIFT_ERROR           = 0x0000F40E, // ビットシフトエラー
        ACL_3313_TAPNUM_ERROR             = 0x0000F40F, // タップ数エラー
        ACL_3313_SET_BUFFER_ERROR         = 0x0000F410, // バッファがセットされていない
        ACL_3313_CAMERA_KIND_ERROR        = 0x0000F411, // カメラの種類が不正
        ACL_3313_GRAB_ABORT               = 0x0000F412, // グラブアボートによる例外割込み終了
        ACL_3313_CH_NOT_OPENED            = 0x0000F413, // チャネルがオープンされていない
        ACL_3313_FIFO_ERROR               = 0x0000F414, // ＦＩＦＯエラー
        ACL_3313_DMA_ERROR                = 0x0000F415, // ＤＭＡエラー
        ACL_3313_GET_REGISTRY_KEY_ERROR   = 0x0000F416, // レジストリエラー
        ACL_3313_DLL_DRIVER_ERROR         = 0x0000F417, // ＤＬＬドライバのエラー
        ACL_3313_INTERNAL_LIBRARY_ERROR   = 0x0000F418, // ＬＩＢＲＡＲＹ内部のエラー
        ACL_3313_UNKNOWN_ERROR            = 0x0000F419, // 何でも屋エラー
        ACL_3313_NOT_USED_64BITOS         = 0x0000F41A, // 64BitOSでは使用できない機能
        ACL_3313_NOT_SUPPORT              = 0x0000F4FF  // サポート対象外
    }

    /* 3318ボードエラーコード */
    internal enum AcapBoardErrorCode3318 : uint
    {
        /// <summary>
        /// Entry for entry this matches the 3313 table with the high byte moved from 0xF4 to 0xF5.
        /// A 3318 code equals the 3313 code of the same meaning plus 0x100, for example DMA_ERROR
        /// is 0xF415 + 0x100 = 0xF515.
        /// </summary>
        ACL_3318_NO_ERROR                 = 0x00000000, // 正常終了
        ACL_3318_DRIVER_ERROR             = 0x0000F501, // ドライバの IoControl が失敗
        ACL_3318_INVALID_PARAM            = 0x0000F502, // パラメータが不正
        ACL_3318_NO_DEVICE                = 0x0000F503, // ボードが見つからない
        ACL_3318_EVENT_ERROR              = 0x0000F504, // ボードのイベントに異常発生
        ACL_3318_INVALID_HANDLE           = 0x0000F505, // ハンドルが不正（Ｍｕｔｅｘ取得エラー）
        ACL_3318_INVALID_CAPTURE          = 0x0000F506, // カメラが設定されていない状態でキャプチャを開始した
        ACL_3318_CAPTURE_RUNNING          = 0x0000F507, // キャプチャ中。(コール不可能な関数をコールした)
        ACL_3318_TIME_OUT                 = 0x0000F508, // タイムアウト寸前
        ACL_3318_INSUFFICIENT_CONFIG      = 0x0000F509, // コンフィグレーションが不足している
        ACL_3318_NOT_CONNECTED_CAMERA     = 0x0000F50A, // カメラが接続されていない
        ACL_3318_NULL_POINTER_ERROR       = 0x0000F50B, // ＮＵＬＬポインタ
        ACL_3318_X_SIZE_ERROR             = 0x0000F50C, // Ｘサイズエラー
        ACL_3318_Y_SIZE_ERROR             = 0x0000F50D, // Ｙサイズエラー
        ACL_3318_BITSHIFT_ERROR           = 0x0000F50E, // ビットシフトエラー
        ACL_3318_TAPNUM_ERROR             = 0x0000F50F, // タップ数エラー
        ACL_3318_SET_BUFFER_ERROR         = 0x0000F510, // バッファがセットされていない
        ACL_3318_CAMERA_KIND_ERROR        = 0x0000F511, // カメラの種類が不正
        ACL_3318_GRAB_ABORT               = 0x0000F512, // グラブアボートによる例外割込み終了
        ACL_3318_CH_NOT_OPENED            = 0x0000F513, // チャネルがオープンされていない
        ACL_3318_FIFO_ERROR               = 0x0000F514, // ＦＩＦＯエラー
        ACL_3318_DMA_ERROR                = 0x0000F515, // ＤＭＡエラー
        ACL_3318_GET_REGISTRY_KEY_ERROR   = 0x0000F516, // レジストリエラー
        ACL_3318_DLL_DRIVER_ERROR         = 0x0000F517, // ＤＬＬドライバのエラー
        ACL_3318_INTERNAL_LIBRARY_ERROR   = 0x0000F518, // ＬＩＢＲＡＲＹ内部のエラー
        ACL_3318_UNKNOWN_ERROR            = 0x0000F519, // 何でも屋エラー
        ACL_3318_NOT_USED_64BITOS         = 0x0000F51A, // 64BitOSでは使用できない機能
        /// <summary>
        /// As in the other board tables, 0xFF lies outside the contiguous 0x01–0x1A run, so range
        /// checks over that run must test it separately.
        /// </summary>
        ACL_3318_NOT_SUPPORT              = 0x0000F5FF  // サポート対象外
    }

    /***  Basler3312_DMAINFO構造体 ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct ACAPDMAINFO
    {
        /*-- Basler3312 structure --*/
        /*-- Basler3313 structure --*/
        /*-- Basler3318 structure --*/

        [MarshalAs(UnmanagedType.AsAny)]
        public IntPtr pUserBuff;                              /* ユーザーの転送先のポインタを格納  */
        /// <summary>
        /// These sizes describe the buffer that pUserBuff points to. The struct itself only carries
        /// the pointer and does not own or allocate the memory.
        /// </summary>
        public Int32  nXSize;                                 /* Ｘサイズ                          */
        public Int32  nYSize;                                 /* Ｙサイズ                          */
        public Int32  nBit;                                   /* ビット数				           */
        public Int32  nXDivide;                               /* 分割数						       */
    }

    /***  ACAPSRCIMAGE構造体 ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct ACAPSRCIMAGE
    {
        [MarshalAs(UnmanagedType.AsAny)]
        public IntPtr pSrcBuff;          /* AcapImageConvertの変換後のイメージが格納されているバッファへのポインタ */
        /// <summary>
        /// Unlike ACAPDSTIMAGE, the divide count comes before the sizes here. The two structs have
        /// the same size but are not interchangeable, because the same offsets hold different
        /// fields.
        /// </summary>
        public Int32  nDivideNum;        /* CameraLinkバスの分割数を格納                                         */
        public Int32  nSrcX;             /* 変換後の画像のＸ方向サイズが格納されている                           */
        public Int32  nSrcY;             /* 変換後の画像のＹ方向サイズが格納されている                           */
        public Int32  nSrcBit;           /* 変換後の画像のビット幅が格納されている                               */
    }


    /***  ACAPROIIMAGE_AREA構造体(ACAPROIIMAGE構造体で指定する) ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct ACAPROIIMAGE_AREA
    {
        /// <summary>
        /// These are plain Int32 values with no checks in this struct. Nothing here keeps nOffsetX
        /// + nRoiX within a width or nOffsetY + nRoiY within a height.
        /// </summary>
        public Int32  nOffsetX;
        public Int32  nOffsetY;
        public Int32  nRoiX;
        public Int32  nRoiY;
    }

    /***  ACAPROIIMAGE構造体 ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct ACAPROIIMAGE
    { 
        /* ROI設定後の設定値  */
        public IntPtr pBuffer;
        /// <summary>
        /// The nested ACAPROIIMAGE_AREA after these five Int32 fields is embedded inline, not
        /// referenced by pointer. In a 64-bit process it starts at byte 28 (8 + 5 × 4) and the
        /// struct pads to 48 bytes; in a 32-bit process it starts at 24 and the total is 40.
        /// </summary>
        public Int32  nWidth;
        public Int32  nHeight;
        public Int32  nBitWidth;
        public Int32  nShiftFlag;
        public Int32  nShift;
        /* 設定内容  */
        public ACAPROIIMAGE_AREA ROIIMAGE;
    }

    /***  BASLER_BITASSIGNINFO構造体  ***/
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    internal struct BITASSIGNINFO
    {
        public int nArrangeMode;
        public int nCameraBit;
        public int nBitShift;
        public int nTapNum;
        public int nHighClip;
        public int nTotalXSize;
        [MarshalAs(UnmanagedType.SysInt)] public int[] nTapDirection;
        public int nLineReverse;
        public int nDataMaskLower;
        public int nDataMaskUpper;
        [MarshalAs(UnmanagedType.SysInt)] public int[] nReserve;
    }

    /***  Security Attribute構造体  ***/
    internal struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// This mirrors the Win32 SECURITY_ATTRIBUTES layout. nLength must be set to the structure
        /// size before use; Marshal.SizeOf gives 12 bytes in a 32-bit process and 24 in a 64-bit
        /// one, where padding follows each int.
        /// </summary>
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        /// <summary>
        /// This is an int rather than bool because the Win32 BOOL it stands for is four bytes wide.
        /// </summary>
        public int bInheritHandle;
    }
}
