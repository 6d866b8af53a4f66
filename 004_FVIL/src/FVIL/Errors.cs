/*
 * Maps an integer error code from any part of the library to its message text. The single static
 * method compares the code with constants from the common error table and from the nested
 * ErrorCode classes of the Blob, Caliper, Data.Image, Data.Pattern, Dio, Hough, GDI, Morphology,
 * FPM, GSearch, Video and FCI modules. For the matching constant it builds a lookup key and passes
 * it to _SetUp.GetDescription, then returns that result unchanged. A code with no matching label
 * yields an empty string. The method keeps no state of its own, so calls are independent and may
 * come in any order.
 */
namespace FVIL
{
    /// <summary>
    /// エラーコード共通定数定義クラス
    /// </summary>
    public abstract class Errors // ***** The class is abstract for documentation! *****
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        public static string GetMessage(int error_code)
        {
            // Starts as an empty string, not null. A code that matches no label reaches the
            // default branch, leaves this value untouched and returns it, so callers get "" rather
            // than null for unknown codes.
            string strMsg = "";
            #region エラーコード
            // Every case label must be a compile-time constant convertible to int. C# rejects a
            // switch in which two labels have the same value, so all constants listed here, common
            // and module alike, must hold distinct numbers. A module code that reused a value
            // already used above would stop this file from compiling. The #region blocks only
            // group the labels in the editor. Matching is by value, not by position, so the order
            // of the cases has no effect.
            switch (error_code)
            {
                #region 共通
                // Every case follows one pattern: the label names a constant, and the string
                // passed on is "F:" plus that constant's full path inside FVIL. This is the ID
                // form XML documentation uses for fields. The compiler checks the label but not
                // the literal. When a code is added or renamed, both must be changed together, or
                // the key will no longer match the constant's path.
                case ErrorCode._SUCCESS:
                    // The value returned for the key is stored as is. This method does not check
                    // it, so the caller receives exactly what GetDescription produced.
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode._SUCCESS");
                    break;
                // Worked trace: passing ErrorCode.FAILED_TO_ALLOCATE selects this branch. It
                // builds the key "F:FVIL.ErrorCode.FAILED_TO_ALLOCATE", and the text returned for
                // that key becomes the method's result.
                case ErrorCode.FAILED_TO_ALLOCATE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_ALLOCATE");
                    break;
                case ErrorCode.FAILED_TO_OPEN:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_OPEN");
                    break;
                case ErrorCode.FAILED_TO_READ:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_READ");
                    break;
                case ErrorCode.FAILED_TO_WRITE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_WRITE");
                    break;
                // The common FAILED_TO_ACCESS and Dio.ErrorCode.FAILED_TO_ACCESS share a name but
                // are separate constants in separate classes. They need distinct values to coexist
                // in this switch, and their keys differ only in the class path.
                case ErrorCode.FAILED_TO_ACCESS:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_ACCESS");
                    break;
                case ErrorCode.FAILED_TO_LOAD:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_LOAD");
                    break;
                case ErrorCode.FAILED_TO_SAVE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_SAVE");
                    break;
                case ErrorCode.FAILED_TO_EXECUTE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.FAILED_TO_EXECUTE");
                    break;
                // The generic INVALID_* labels here and the INVALID_SRC_*, INVALID_DST_* and
                // NOMATCH_* labels further down are separate constants. Each needs its own value
                // and resolves through its own key.
                case ErrorCode.INVALID_PARAMETER:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_PARAMETER");
                    break;
                case ErrorCode.INVALID_OBJECT:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_OBJECT");
                    break;
                case ErrorCode.INVALID_DATA:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_DATA");
                    break;
                case ErrorCode.INVALID_INTERFACE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_INTERFACE");
                    break;
                case ErrorCode.INVALID_DATATYPE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_DATATYPE");
                    break;
                case ErrorCode.INVALID_IMAGETYPE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_IMAGETYPE");
                    break;
                case ErrorCode.INVALID_IMAGESIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_IMAGESIZE");
                    break;
                case ErrorCode.INVALID_CHANNEL:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_CHANNEL");
                    break;
                case ErrorCode.INVALID_PROCAREA:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_PROCAREA");
                    break;
                case ErrorCode.INVALID_IMAGEINFO:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_IMAGEINFO");
                    break;
                case ErrorCode.NOT_SUPPORTED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED");
                    break;
                case ErrorCode.NOT_FOUND:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_FOUND");
                    break;
                case ErrorCode.NOT_ALLOCATED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_ALLOCATED");
                    break;
                case ErrorCode.NOT_ENOUGH:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_ENOUGH");
                    break;
                case ErrorCode.NOT_OPENED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_OPENED");
                    break;
                case ErrorCode.NOT_CREATED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_CREATED");
                    break;
                case ErrorCode.NOT_EXECUTED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_EXECUTED");
                    break;
                case ErrorCode.NOT_LOCKED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_LOCKED");
                    break;
                case ErrorCode.NOT_CALCULABLE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_CALCULABLE");
                    break;
                // LICENSE_ERROR, UNEXPECTED_ERROR, TIMEOUT and INTERRUPTED still belong to the
                // common table, so their keys carry only the FVIL.ErrorCode path with no module
                // segment.
                case ErrorCode.LICENSE_ERROR:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.LICENSE_ERROR");
                    break;
                case ErrorCode.UNEXPECTED_ERROR:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.UNEXPECTED_ERROR");
                    break;
                case ErrorCode.TIMEOUT:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.TIMEOUT");
                    break;
                case ErrorCode.INTERRUPTED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INTERRUPTED");
                    break;
                case ErrorCode.ALREADY_OPENED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.ALREADY_OPENED");
                    break;
                case ErrorCode.ALREADY_EXISTED:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.ALREADY_EXISTED");
                    break;
                case ErrorCode.HAVE_NOT_IMAGE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.HAVE_NOT_IMAGE");
                    break;
                case ErrorCode.HAVE_NOT_RESULT:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.HAVE_NOT_RESULT");
                    break;
                // These entries come after the generic image checks but still use the common
                // FVIL.ErrorCode table and key path. Only the labels after the end of this region
                // switch to module tables.
                case ErrorCode.INVALID_SRC_IMAGEINFO:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_SRC_IMAGEINFO");
                    break;
                case ErrorCode.INVALID_DST_IMAGEINFO:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_DST_IMAGEINFO");
                    break;
                case ErrorCode.NOMATCH_IMAGEINFO:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOMATCH_IMAGEINFO");
                    break;
                case ErrorCode.INVALID_SRC_IMAGETYPE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_SRC_IMAGETYPE");
                    break;
                case ErrorCode.INVALID_DST_IMAGETYPE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_DST_IMAGETYPE");
                    break;
                case ErrorCode.NOMATCH_IMAGETYPE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOMATCH_IMAGETYPE");
                    break;
                case ErrorCode.INVALID_SRC_IMAGESIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_SRC_IMAGESIZE");
                    break;
                case ErrorCode.INVALID_DST_IMAGESIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_DST_IMAGESIZE");
                    break;
                case ErrorCode.NOMATCH_IMAGESIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOMATCH_IMAGESIZE");
                    break;
                case ErrorCode.INVALID_SRC_CHANNEL:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_SRC_CHANNEL");
                    break;
                case ErrorCode.INVALID_DST_CHANNEL:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.INVALID_DST_CHANNEL");
                    break;
                case ErrorCode.NOMATCH_CHANNEL:
                    strMsg = _SetUp.GetDescription("F:FVIL.ErrorCode.NOMATCH_CHANNEL");
                    break;
                #endregion
                #region Blob解析
                // Module tables start here. Each module has its own nested ErrorCode class, and
                // its key inserts the module name before ErrorCode. For example,
                // Blob.ErrorCode.RUN_OVERFLOW maps to "F:FVIL.Blob.ErrorCode.RUN_OVERFLOW".
                case Blob.ErrorCode.RUN_OVERFLOW:
                    strMsg = _SetUp.GetDescription("F:FVIL.Blob.ErrorCode.RUN_OVERFLOW");
                    break;
                case Blob.ErrorCode.BLOB_OVERFLOW:
                    strMsg = _SetUp.GetDescription("F:FVIL.Blob.ErrorCode.BLOB_OVERFLOW");
                    break;
                case Blob.ErrorCode.ROW_OVERFLOW:
                    strMsg = _SetUp.GetDescription("F:FVIL.Blob.ErrorCode.ROW_OVERFLOW");
                    break;
                #endregion
                #region Caliper
                // Only one Caliper code is listed. Any other value from that module resolves only
                // if it equals a constant listed elsewhere here; otherwise the empty default
                // applies.
                case Caliper.ErrorCode.FAILED_TO_SETPARAM:
                    strMsg = _SetUp.GetDescription("F:FVIL.Caliper.ErrorCode.FAILED_TO_SETPARAM");
                    break;
                #endregion
                #region CCD Image Database
                // Data.Image and Data.Pattern sit one level deeper, so their keys carry the extra
                // Data segment. The key is "F:FVIL.Data.Image.ErrorCode.NOT_ATTACHED", not one
                // without Data. Leaving that segment out would give a key that no longer follows
                // the constant's path.
                case Data.Image.ErrorCode.NOT_ATTACHED:
                    strMsg = _SetUp.GetDescription("F:FVIL.Data.Image.ErrorCode.NOT_ATTACHED");
                    break;
                #endregion
                #region パターンデータ
                // Both pattern-data entries use the Data.Pattern path. Any new pattern code needs
                // the same two-level prefix in its literal.
                case Data.Pattern.ErrorCode.INVALID_REGIST_RECT:
                    strMsg = _SetUp.GetDescription("F:FVIL.Data.Pattern.ErrorCode.INVALID_REGIST_RECT");
                    break;
                case Data.Pattern.ErrorCode.INVALID_CENTER_MARK:
                    strMsg = _SetUp.GetDescription("F:FVIL.Data.Pattern.ErrorCode.INVALID_CENTER_MARK");
                    break;
                #endregion
                #region DIO
                // This label is qualified with Dio. An unqualified ErrorCode.FAILED_TO_ACCESS here
                // would name the common constant already used above, and the duplicate label would
                // not compile.
                case Dio.ErrorCode.FAILED_TO_ACCESS:
                    strMsg = _SetUp.GetDescription("F:FVIL.Dio.ErrorCode.FAILED_TO_ACCESS");
                    break;
                case Dio.ErrorCode.NOT_FOUND_DEVICE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Dio.ErrorCode.NOT_FOUND_DEVICE");
                    break;
                case Dio.ErrorCode.WAITING_INTERRUPT:
                    strMsg = _SetUp.GetDescription("F:FVIL.Dio.ErrorCode.WAITING_INTERRUPT");
                    break;
                #endregion
                #region ハフ変換
                // The Hough entries use the Hough path. As with every module group, adding a code
                // whose value collides with any earlier label breaks compilation rather than
                // silently shadowing it.
                case Hough.ErrorCode.CALC_OVERFLOW:
                    strMsg = _SetUp.GetDescription("F:FVIL.Hough.ErrorCode.CALC_OVERFLOW");
                    break;
                case Hough.ErrorCode.NOT_ENOUGH_EDGES:
                    strMsg = _SetUp.GetDescription("F:FVIL.Hough.ErrorCode.NOT_ENOUGH_EDGES");
                    break;
                #endregion
                #region GDI
                // The GDI class name appears in upper case both in the label and in the key
                // literal. The two spellings must stay identical for the key to mirror the
                // constant.
                case GDI.ErrorCode.FAILED_TO_CREATE_GDIOBJECT:
                    strMsg = _SetUp.GetDescription("F:FVIL.GDI.ErrorCode.FAILED_TO_CREATE_GDIOBJECT");
                    break;
                case GDI.ErrorCode.FAILED_TO_DRAW:
                    strMsg = _SetUp.GetDescription("F:FVIL.GDI.ErrorCode.FAILED_TO_DRAW");
                    break;
                #endregion
                #region モルフォロジカルフィルタ
                // Morphology contributes a single code, resolved through the Morphology path like
                // the other module entries.
                case Morphology.ErrorCode.INVALID_ELEMENT:
                    strMsg = _SetUp.GetDescription("F:FVIL.Morphology.ErrorCode.INVALID_ELEMENT");
                    break;
                #endregion
                #region FPM
                // FPM has nine entries, all FAILED_TO_* names. Each literal repeats the exact
                // constant name after "F:FVIL.FPM.ErrorCode.", so a typo in any of them changes
                // only the key and is not caught by the compiler.
                case FPM.ErrorCode.FAILED_TO_EXECUTE_MATCHING:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_EXECUTE_MATCHING");
                    break;
                case FPM.ErrorCode.FAILED_TO_REFINE_POSE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_REFINE_POSE");
                    break;
                case FPM.ErrorCode.FAILED_TO_CALCULATE_AREASCORE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_CALCULATE_AREASCORE");
                    break;
                case FPM.ErrorCode.FAILED_TO_EXECUTE_FILTER:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_EXECUTE_FILTER");
                    break;
                case FPM.ErrorCode.FAILED_TO_MAKE_THINIMAGE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_MAKE_THINIMAGE");
                    break;
                case FPM.ErrorCode.FAILED_TO_EXTRACT_PEAK:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_EXTRACT_PEAK");
                    break;
                case FPM.ErrorCode.FAILED_TO_REGIST_PATTERN:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_REGIST_PATTERN");
                    break;
                case FPM.ErrorCode.FAILED_TO_SET_PATTERN_MASK:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_SET_PATTERN_MASK");
                    break;
                case FPM.ErrorCode.FAILED_TO_GET_PATTERN_EDGE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FPM.ErrorCode.FAILED_TO_GET_PATTERN_EDGE");
                    break;
                #endregion
                #region 一般化SAD
                // The region title differs from the class name, but the keys use the class path
                // GSearch. Region text plays no part in building the key.
                case GSearch.ErrorCode.INVALID_PATTERN_DATA:
                    strMsg = _SetUp.GetDescription("F:FVIL.GSearch.ErrorCode.INVALID_PATTERN_DATA");
                    break;
                case GSearch.ErrorCode.INVALID_PATTERN_SIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.GSearch.ErrorCode.INVALID_PATTERN_SIZE");
                    break;
                case GSearch.ErrorCode.INVALID_PATTERN_MARK_POS:
                    strMsg = _SetUp.GetDescription("F:FVIL.GSearch.ErrorCode.INVALID_PATTERN_MARK_POS");
                    break;
                case GSearch.ErrorCode.INVALID_PATTERN_CONTRAST:
                    strMsg = _SetUp.GetDescription("F:FVIL.GSearch.ErrorCode.INVALID_PATTERN_CONTRAST");
                    break;
                case GSearch.ErrorCode.INVALID_MASK_SIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.GSearch.ErrorCode.INVALID_MASK_SIZE");
                    break;
                #endregion
                #region Video
                // Video has the longest block. Each of its constants lives in Video.ErrorCode, so
                // every literal in this region starts with "F:FVIL.Video.ErrorCode.".
                case Video.ErrorCode.DEVICE_ID:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.DEVICE_ID");
                    break;
                case Video.ErrorCode.DEVICE_KIND:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.DEVICE_KIND");
                    break;
                case Video.ErrorCode.NOW_CAPTURING:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.NOW_CAPTURING");
                    break;
                case Video.ErrorCode.GRAB_FAILED:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GRAB_FAILED");
                    break;
                case Video.ErrorCode.WAITING:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.WAITING");
                    break;
                case Video.ErrorCode.INVALID_IMAGE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.INVALID_IMAGE");
                    break;
                case Video.ErrorCode.ERR_STATUS:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.ERR_STATUS");
                    break;
                case Video.ErrorCode.NO_GRAB:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.NO_GRAB");
                    break;
                case Video.ErrorCode.IMAGE_NOT_CORRESPONDING:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.IMAGE_NOT_CORRESPONDING");
                    break;
                // MEMORY_LOCK and MEMORY_UNLOCK are two separate constants with separate keys, so
                // a caller gets a different message for each.
                case Video.ErrorCode.MEMORY_LOCK:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.MEMORY_LOCK");
                    break;
                case Video.ErrorCode.MEMORY_UNLOCK:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.MEMORY_UNLOCK");
                    break;
                case Video.ErrorCode.ERROR_HANDLE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.ERROR_HANDLE");
                    break;
                case Video.ErrorCode.CAPTURE_STOP:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.CAPTURE_STOP");
                    break;
                case Video.ErrorCode.INVALID_IMAGE_DEPTH:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.INVALID_IMAGE_DEPTH");
                    break;
                // From here most Video codes come in SET_/GET_ pairs: mode, size, offset, video
                // offset, exposure time, timeout, trigger mode, parameter, CC and packing mode.
                // Each half is its own label and key, so a new pair means two labels and two
                // literals.
                case Video.ErrorCode.SET_MODE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_MODE");
                    break;
                case Video.ErrorCode.GET_MODE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_MODE");
                    break;
                case Video.ErrorCode.SET_SIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_SIZE");
                    break;
                case Video.ErrorCode.GET_SIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_SIZE");
                    break;
                case Video.ErrorCode.SET_OFFSET:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_OFFSET");
                    break;
                case Video.ErrorCode.GET_OFFSET:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_OFFSET");
                    break;
                case Video.ErrorCode.SET_VIDEO_OFFSET:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_VIDEO_OFFSET");
                    break;
                case Video.ErrorCode.GET_VIDEO_OFFSET:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_VIDEO_OFFSET");
                    break;
                case Video.ErrorCode.SET_EXPOSURE_TIME:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_EXPOSURE_TIME");
                    break;
                case Video.ErrorCode.GET_EXPOSURE_TIME:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_EXPOSURE_TIME");
                    break;
                case Video.ErrorCode.SET_TIMEOUT:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_TIMEOUT");
                    break;
                case Video.ErrorCode.GET_TIMEOUT:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_TIMEOUT");
                    break;
                // SET_BINARIZE is the one setter in this run with no matching GET_ label.
                case Video.ErrorCode.SET_BINARIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_BINARIZE");
                    break;
                case Video.ErrorCode.SET_TRIGGER_MODE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_TRIGGER_MODE");
                    break;
                case Video.ErrorCode.GET_TRIGGER_MODE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_TRIGGER_MODE");
                    break;
                case Video.ErrorCode.SET_PARAMETER:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_PARAMETER");
                    break;
                case Video.ErrorCode.GET_PARAMETER:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_PARAMETER");
                    break;
                case Video.ErrorCode.SET_CC:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_CC");
                    break;
                case Video.ErrorCode.GET_CC:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_CC");
                    break;
                case Video.ErrorCode.SET_PACKING_MODE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SET_PACKING_MODE");
                    break;
                case Video.ErrorCode.GET_PACKING_MODE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.GET_PACKING_MODE");
                    break;
                // NOT_FOUND_PARAM_FILE, FBUF_TOO_LARGE, LOCK_IMAGE_NUM and NOT_FOUND_CAMERA are
                // ordinary Video entries. They follow the same label-plus-literal pattern with no
                // extra handling.
                case Video.ErrorCode.NOT_FOUND_PARAM_FILE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.NOT_FOUND_PARAM_FILE");
                    break;
                case Video.ErrorCode.FBUF_TOO_LARGE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.FBUF_TOO_LARGE");
                    break;
                case Video.ErrorCode.LOCK_IMAGE_NUM:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.LOCK_IMAGE_NUM");
                    break;
                case Video.ErrorCode.NOT_FOUND_CAMERA:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.NOT_FOUND_CAMERA");
                    break;
                // The four SIO_* entries stay inside the Video table. Their keys use the Video
                // path, not a class of their own.
                case Video.ErrorCode.SIO_FAILED_TO_OPEN:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SIO_FAILED_TO_OPEN");
                    break;
                case Video.ErrorCode.SIO_FAILED_TO_CLOSE:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SIO_FAILED_TO_CLOSE");
                    break;
                case Video.ErrorCode.SIO_NOT_OPENED:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SIO_NOT_OPENED");
                    break;
                case Video.ErrorCode.SIO_TIMEOUT:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.SIO_TIMEOUT");
                    break;
                // ErrorCode.NOT_ENOUGH and Video.ErrorCode.NOT_ENOUGH are matched separately. The
                // message returned depends only on the numeric value passed, so a caller must pass
                // the Video constant to get the text stored under the Video key.
                case Video.ErrorCode.NOT_ENOUGH:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.NOT_ENOUGH");
                    break;
                case Video.ErrorCode.CANNOT_BE_OPERATED:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.CANNOT_BE_OPERATED");
                    break;
                // VENDOR_ID closes the Video group. A new Video code can go anywhere in the
                // region, since order does not affect matching.
                case Video.ErrorCode.VENDOR_ID:
                    strMsg = _SetUp.GetDescription("F:FVIL.Video.ErrorCode.VENDOR_ID");
                    break;
                #endregion
                #region FCI
                // FCI forms the final group, with 24 labels, each resolved through
                // "F:FVIL.FCI.ErrorCode." plus its constant name.
                case FCI.ErrorCode.INITIALIZE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.INITIALIZE");
                    break;
                // FCI's GET_PARAM and SET_PARAM are different constants from Video's GET_PARAMETER
                // and SET_PARAMETER and from Caliper's FAILED_TO_SETPARAM. Similar names do not
                // share keys or messages.
                case FCI.ErrorCode.GET_PARAM:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.GET_PARAM");
                    break;
                case FCI.ErrorCode.SET_PARAM:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.SET_PARAM");
                    break;
                case FCI.ErrorCode.COMMAND:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.COMMAND");
                    break;
                case FCI.ErrorCode.BUFFER:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.BUFFER");
                    break;
                case FCI.ErrorCode.NO_NODE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.NO_NODE");
                    break;
                case FCI.ErrorCode.NOT_AVAILABLE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.NOT_AVAILABLE");
                    break;
                case FCI.ErrorCode.NOT_WRITABLE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.NOT_WRITABLE");
                    break;
                case FCI.ErrorCode.NOT_READABLE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.NOT_READABLE");
                    break;
                // CAMERA_START_ACQUISITION and CAMERA_STOP_ACQUISITION are distinct from the plain
                // START_ACQUISITION and STOP_ACQUISITION below. All four need their own values and
                // keys.
                case FCI.ErrorCode.CAMERA_START_ACQUISITION:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.CAMERA_START_ACQUISITION");
                    break;
                case FCI.ErrorCode.CAMERA_STOP_ACQUISITION:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.CAMERA_STOP_ACQUISITION");
                    break;
                case FCI.ErrorCode.NOT_IMPLEMENTED:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.NOT_IMPLEMENTED");
                    break;
                case FCI.ErrorCode.BUFFER_TOO_SMALL:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.BUFFER_TOO_SMALL");
                    break;
                case FCI.ErrorCode.RESOURCE_IN_USE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.RESOURCE_IN_USE");
                    break;
                case FCI.ErrorCode.ABORT:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.ABORT");
                    break;
                case FCI.ErrorCode.START_ACQUISITION:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.START_ACQUISITION");
                    break;
                case FCI.ErrorCode.EVENT_ERROR:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.EVENT_ERROR");
                    break;
                case FCI.ErrorCode.EVENT_GETDATA:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.EVENT_GETDATA");
                    break;
                // QUEUE_BUFFER, ANNOUNCE_BUFFER, FLUSH_QUEUE, REVOKE_BUFFER and GET_BUFFERINFO are
                // separate labels. The same is true of the earlier BUFFER and BUFFER_TOO_SMALL,
                // each with its own key.
                case FCI.ErrorCode.QUEUE_BUFFER:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.QUEUE_BUFFER");
                    break;
                case FCI.ErrorCode.ANNOUNCE_BUFFER:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.ANNOUNCE_BUFFER");
                    break;
                case FCI.ErrorCode.STOP_ACQUISITION:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.STOP_ACQUISITION");
                    break;
                case FCI.ErrorCode.FLUSH_QUEUE:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.FLUSH_QUEUE");
                    break;
                case FCI.ErrorCode.REVOKE_BUFFER:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.REVOKE_BUFFER");
                    break;
                case FCI.ErrorCode.GET_BUFFERINFO:
                    strMsg = _SetUp.GetDescription("F:FVIL.FCI.ErrorCode.GET_BUFFERINFO");
                    break;
                #endregion
                // Any value matching no label lands here and leaves strMsg at its initial empty
                // string, with no exception thrown. This covers, for example, a negative number or
                // a module code that has a constant but no case above.
                default:
                    break;
            }
            #endregion
            // Returns the string chosen above: either what GetDescription gave for the matched
            // key, or the empty string when nothing matched. The parentheses only group the
            // expression.
            return (strMsg);
        }
    }
}
