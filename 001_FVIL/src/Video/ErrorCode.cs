/*
 * Error codes of the video layer, kept as integer constants on an abstract class that derives from
 * Errors. Every code is _BASE plus a hexadecimal offset, so all of them fall in one numeric band
 * starting at 31000. In the native half of the layer, CreateInstance throws NOT_FOUND_PARAM_FILE
 * when an .ini path does not exist, and DEVICE_KIND when the file names a device kind with no
 * matching class. GetXmlItem throws NOT_FOUND_PARAM_FILE when the XML file will not load, and
 * GET_PARAMETER when the element is absent or is neither a number nor a DeviceType name. The
 * values are const, so any assembly that uses them compiles the numbers into itself.
 */
namespace FVIL.Video
{
    /// <summary>エラーコード</summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary>
        /// Base of the band, with each offset written in hex, so DEVICE_ID is 31000 + 0x20 = 31032
        /// and NOT_FOUND_PARAM_FILE is 31000 + 0x64 = 31100. The offsets are not declared in
        /// numeric order: BOARD_VERSION is 31000 + 0x19 = 31025, which is below DEVICE_ID although
        /// it is declared near the end, so a code's position in the list says nothing about its
        /// value. Changing this constant shifts every code, and other assemblies keep the old
        /// numbers until they are rebuilt, because const values are copied in at compile time.
        /// </summary>
        public const int _BASE = 31000;
        /// <summary>未対応デバイスタイプ.</summary>
        public const int DEVICE_ID = _BASE + 0x00020;
        /// <summary>未対応デバイス.</summary>
        public const int DEVICE_KIND = _BASE + 0x00022;
        /// <summary>キャプチャ動作が既に実行中.</summary>
        public const int NOW_CAPTURING = _BASE + 0x00025;
        /// <summary>キャプチャ動作に失敗した.</summary>
        public const int GRAB_FAILED = _BASE + 0x00028;
        /// <summary>画像ハンドルが無効.</summary>
        public const int INVALID_IMAGE = _BASE + 0x0002A;
        /// <summary>アクセスすることができない状態（非オープン状態など）.</summary>
        public const int ERR_STATUS = _BASE + 0x0002B;
        /// <summary>キャプチャしていない.</summary>
        public const int NO_GRAB = _BASE + 0x0002C;
        /// <summary>指定した画像記憶装置のサイズが小さい.</summary>
        public const int IMAGE_NOT_CORRESPONDING = _BASE + 0x0002D;
        /// <summary>画像保護に失敗した.</summary>
        public const int MEMORY_LOCK = _BASE + 0x0002E;
        /// <summary>画像保護解除に失敗した.</summary>
        public const int MEMORY_UNLOCK = _BASE + 0x0002F;
        /// <summary>ハンドルが無効.</summary>
        public const int ERROR_HANDLE = _BASE + 0x00030;
        /// <summary>保護中のため，キャプチャ停止できない.</summary>
        public const int CAPTURE_STOP = _BASE + 0x00031;
        /// <summary>画像枚数の不一致（フレームキャプチャ、ビデオキャプチャ）.</summary>
        public const int INVALID_IMAGE_DEPTH = _BASE + 0x00032;
        /// <summary>指定のビデオモード（走査方式）が未対応.</summary>
        public const int SET_MODE = _BASE + 0x00034;
        /// <summary>取得エラー.</summary>
        public const int GET_MODE = _BASE + 0x00035;
        /// <summary>サイズ指定に失敗した.</summary>
        public const int SET_SIZE = _BASE + 0x00036;
        /// <summary>サイズ取得に失敗した.</summary>
        public const int GET_SIZE = _BASE + 0x00037;
        /// <summary>オフセット指定に失敗した.</summary>
        public const int SET_OFFSET = _BASE + 0x00038;
        /// <summary>オフセット取得に失敗した.</summary>
        public const int GET_OFFSET = _BASE + 0x00039;
        /// <summary>ビデオモード指定に失敗した.</summary>
        public const int SET_VIDEO_OFFSET = _BASE + 0x0003A;
        /// <summary>ビデオモード取得に失敗した.</summary>
        public const int GET_VIDEO_OFFSET = _BASE + 0x0003B;
        /// <summary>露光時間指定に失敗した.</summary>
        public const int SET_EXPOSURE_TIME = _BASE + 0x0003C;
        /// <summary>露光時間取得に失敗した.</summary>
        public const int GET_EXPOSURE_TIME = _BASE + 0x0003D;
        /// <summary>タイムアウト時間指定に失敗した.</summary>
        public const int SET_TIMEOUT = _BASE + 0x0003E;
        /// <summary>タイムアウト時間取得に失敗した.</summary>
        public const int GET_TIMEOUT = _BASE + 0x0003F;
        /// <summary>２値化情報設定に失敗した.</summary>
        public const int SET_BINARIZE = _BASE + 0x00042;
        /// <summary>２値化情報取得に失敗した.</summary>
        public const int GET_BINARIZE = _BASE + 0x00042;
        /// <summary>ビデオトリガモード指定に失敗した.</summary>
        public const int SET_TRIGGER_MODE = _BASE + 0x0004C;
        /// <summary>ビデオトリガモード取得に失敗した.</summary>
        public const int GET_TRIGGER_MODE = _BASE + 0x0004D;
        /// <summary>パラメータ更新エラー.</summary>
        public const int SET_PARAMETER = _BASE + 0x0004E;
        /// <summary>パラメータ取得エラー.</summary>
        public const int GET_PARAMETER = _BASE + 0x0004F;
        /// <summary>画素変換テーブル設定に失敗した.</summary>
        public const int SET_CC = _BASE + 0x00050;
        /// <summary>画素変換テーブル取得に失敗した.</summary>
        public const int GET_CC = _BASE + 0x00051;
        /// <summary>パッキングモード指定に失敗した.</summary>
        public const int SET_PACKING_MODE = _BASE + 0x00052;
        /// <summary>パッキングモード取得に失敗した.</summary>
        public const int GET_PACKING_MODE = _BASE + 0x00053;
        /// <summary>ビデオパラメータファイルの読み込みに失敗した.</summary>
        public const int NOT_FOUND_PARAM_FILE = _BASE + 0x00064;
        /// <summary>指定バッファサイズが大きすぎる.</summary>
        public const int FBUF_TOO_LARGE = _BASE + 0x00096;
        /// <summary>フレーム固定が１２８枚のため，指定を禁止する.</summary>
        public const int LOCK_IMAGE_NUM = _BASE + 0x00097;
        /// <summary>カメラリンク対応の画像入力ボードがみつからない（ボードがささっていない、など）.</summary>
        public const int NOT_FOUND_CAMERA = _BASE + 0x000C8;
        /// <summary>シリアル通信のオープンに失敗した.</summary>
        public const int SIO_FAILED_TO_OPEN = _BASE + 0x000E8;
        /// <summary>シリアル通信のクローズに失敗した.</summary>
        public const int SIO_FAILED_TO_CLOSE = _BASE + 0x000E9;
        /// <summary>シリアル通信がオープンされていない状態でSIO関数が呼ばれた.</summary>
        public const int SIO_NOT_OPENED = _BASE + 0x000EA;
        /// <summary>タイムアウトした.</summary>
        public const int SIO_TIMEOUT = _BASE + 0x000EB;
        /// <summary>カメラリンク転送のバンド幅が足りない.</summary>
        public const int NOT_ENOUGH = _BASE + 0x0012C;
         /// <summary>排他制御下であるため,キャプチャ不可能.</summary>
        public const int CANNOT_BE_OPERATED = _BASE + 0x0012D;
        /// <summary>待ち中.</summary>
        public const int WAITING = _BASE + 0x00190;
        /// <summary>指定したベンダーIDを持つデバイスが見つからない.</summary>
        public const int VENDOR_ID = _BASE + 0x00191;
        /// <summary>入力ボードの回路バージョンを取得する処理にて、存在しないボードのバージョンを取得した.</summary>
        public const int BOARD_VERSION = _BASE + 0x00019;
        /// <summary>入力ボードのドライババージョンを取得する処理にて、存在しないボードのドライババージョンを取得した.</summary>
        public const int DRIVER_VERSION = _BASE + 0x0001A;
        /// <summary>MC待ち関数によるタイムアウト.</summary>
        public const int WAITTIMEOUT = _BASE + 0x00192;
        /// <summary>シリアル通信にて、エラーが発生した.</summary>
        public const int SIO_ERROR = _BASE + 0x00193;
        /// <summary>データ転送中のためPLLによるビデオ信号周波数の変更を中止した.</summary>
        public const int PLL_RECONFIG_FAILED = _BASE + 0x0019A;
        /// <summary>ビデオ信号周波数の変更処理がリトライしても、BUSY状態の返却となった場合.</summary>
        public const int PLL_RECONFIG_BUSY = _BASE + 0x0019B;
        /// <summary>ビデオ信号周波数を変更する際に、画像捕採中ならば、画像捕獲を中止してからPLL処理を呼び出すように通知した.</summary>
        public const int PLL_RECONFIG_GRAB_ERROR = _BASE + 0x0019C;
        /// <summary>オープン済みのデバイスを再度オープンしようとした.</summary>
        public const int ERRA_RECONNECT = _BASE + 0x001A0;
        /// <summary>未対応の機能.</summary>
        public const int ERRI_NOTSUPPORTED = _BASE + 0x001A1;
    }
}
