// Error code containers that Errors.GetMessage switches on. Every value is unique across all of
// them (FVIL.Dio 13200, FVIL.Video 31000 and the DRAVELIN bases included).
namespace FVIL
{
    /// <summary>エラーコード</summary>
    public abstract class ErrorCode : Errors
    {
        public const int _SUCCESS = 0;

        public const int FAILED_TO_ALLOCATE = 1;
        public const int FAILED_TO_OPEN = 2;
        public const int FAILED_TO_READ = 3;
        public const int FAILED_TO_WRITE = 4;
        public const int FAILED_TO_ACCESS = 5;
        public const int FAILED_TO_LOAD = 6;
        public const int FAILED_TO_SAVE = 7;
        public const int FAILED_TO_EXECUTE = 8;

        public const int INVALID_PARAMETER = 11;
        public const int INVALID_OBJECT = 12;
        public const int INVALID_DATA = 13;
        public const int INVALID_INTERFACE = 14;
        public const int INVALID_DATATYPE = 15;
        public const int INVALID_IMAGETYPE = 16;
        public const int INVALID_IMAGESIZE = 17;
        public const int INVALID_CHANNEL = 18;
        public const int INVALID_PROCAREA = 19;
        public const int INVALID_IMAGEINFO = 20;

        public const int NOT_SUPPORTED = 21;
        public const int NOT_FOUND = 22;
        public const int NOT_ALLOCATED = 23;
        public const int NOT_ENOUGH = 24;
        public const int NOT_OPENED = 25;
        public const int NOT_CREATED = 26;
        public const int NOT_EXECUTED = 27;
        public const int NOT_LOCKED = 28;
        public const int NOT_CALCULABLE = 29;

        public const int LICENSE_ERROR = 51;
        public const int UNEXPECTED_ERROR = 52;
        public const int TIMEOUT = 53;
        public const int INTERRUPTED = 54;
        public const int ALREADY_OPENED = 55;
        public const int ALREADY_EXISTED = 56;

        public const int HAVE_NOT_IMAGE = 81;
        public const int HAVE_NOT_RESULT = 82;

        public const int INVALID_SRC_IMAGEINFO = 91;
        public const int INVALID_DST_IMAGEINFO = 92;
        public const int NOMATCH_IMAGEINFO = 93;
        public const int INVALID_SRC_IMAGETYPE = 94;
        public const int INVALID_DST_IMAGETYPE = 95;
        public const int NOMATCH_IMAGETYPE = 96;
        public const int INVALID_SRC_IMAGESIZE = 97;
        public const int INVALID_DST_IMAGESIZE = 98;
        public const int NOMATCH_IMAGESIZE = 99;
        public const int INVALID_SRC_CHANNEL = 100;
        public const int INVALID_DST_CHANNEL = 101;
        public const int NOMATCH_CHANNEL = 102;

        // Other names callers use for the codes above.
        public const int FVIL_E_BADPARAM = INVALID_PARAMETER;
        public const int FVIL_E_NOT_IMPLEMENTED = NOT_SUPPORTED;
        public const int INVALID_INDEX = INVALID_PARAMETER;
        public const int CFVIL_ERROR_INDEXOUTOFRANGE = INVALID_PARAMETER;
        public const int CFVIL_ERROR_VALIDATORFAULT = NOT_SUPPORTED;
    }

    /// <summary>Return values under their EFI names (the same codes as ErrorCode).</summary>
    public abstract class ReturnValue
    {
        public const int EFI_V_INVALID_ARGUMENT = ErrorCode.INVALID_PARAMETER;
        public const int EFI_V_INVALID_IMAGE_TYPE = ErrorCode.INVALID_IMAGETYPE;
        public const int EFI_V_INVALID_IMAGE_SIZE = ErrorCode.INVALID_IMAGESIZE;
    }

    /// <summary>Exception codes under their message names (the same codes as ErrorCode).</summary>
    public abstract class CFviExceptionCode
    {
        public const int _THE_PARAMETER_IS_INVALID = ErrorCode.INVALID_PARAMETER;
    }
}

namespace FVIL.Blob
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 11000;
        public const int RUN_OVERFLOW = _BASE + 1;
        public const int BLOB_OVERFLOW = _BASE + 2;
        public const int ROW_OVERFLOW = _BASE + 3;
    }
}

namespace FVIL.Caliper
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 12000;
        public const int FAILED_TO_SETPARAM = _BASE + 1;
    }
}

namespace FVIL.Data.Image
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 14000;
        public const int NOT_ATTACHED = _BASE + 1;
    }
}

namespace FVIL.Data.Pattern
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 15000;
        public const int INVALID_REGIST_RECT = _BASE + 1;
        public const int INVALID_CENTER_MARK = _BASE + 2;
    }
}

namespace FVIL.FPM
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 18000;
        public const int FAILED_TO_EXECUTE_MATCHING = _BASE + 1;
        public const int FAILED_TO_REFINE_POSE = _BASE + 2;
        public const int FAILED_TO_CALCULATE_AREASCORE = _BASE + 3;
        public const int FAILED_TO_EXECUTE_FILTER = _BASE + 4;
        public const int FAILED_TO_MAKE_THINIMAGE = _BASE + 5;
        public const int FAILED_TO_EXTRACT_PEAK = _BASE + 6;
        public const int FAILED_TO_REGIST_PATTERN = _BASE + 7;
        public const int FAILED_TO_SET_PATTERN_MASK = _BASE + 8;
        public const int FAILED_TO_GET_PATTERN_EDGE = _BASE + 9;
    }
}

namespace FVIL.GDI
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 19000;
        public const int FAILED_TO_CREATE_GDIOBJECT = _BASE + 1;
        public const int FAILED_TO_DRAW = _BASE + 2;
    }
}

namespace FVIL.GSearch
{
    /// <summary>Same values as DRAVELIN.GSearch.ErrorCode.</summary>
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 28100;
        public const int INVALID_PATTERN_DATA = _BASE + 1;
        public const int INVALID_PATTERN_SIZE = _BASE + 2;
        public const int INVALID_PATTERN_MARK_POS = _BASE + 3;
        public const int INVALID_PATTERN_CONTRAST = _BASE + 4;
        public const int INVALID_MASK_SIZE = _BASE + 5;
    }
}

namespace FVIL.Hough
{
    /// <summary>Same values as DRAVELIN.Hough.ErrorCode.</summary>
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 17000;
        public const int NOT_ENOUGH_EDGES = _BASE + 1;
        public const int CALC_OVERFLOW = _BASE + 2;
    }
}

namespace FVIL.Morphology
{
    /// <summary>Same values as DRAVELIN.Morphology.ErrorCode.</summary>
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 22100;
        public const int INVALID_ELEMENT = _BASE + 1;
    }
}

namespace FVIL.FCI
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 32000;
        public const int INITIALIZE = _BASE + 1;
        public const int GET_PARAM = _BASE + 2;
        public const int SET_PARAM = _BASE + 3;
        public const int COMMAND = _BASE + 4;
        public const int BUFFER = _BASE + 5;
        public const int NO_NODE = _BASE + 6;
        public const int NOT_AVAILABLE = _BASE + 7;
        public const int NOT_WRITABLE = _BASE + 8;
        public const int NOT_READABLE = _BASE + 9;
        public const int CAMERA_START_ACQUISITION = _BASE + 10;
        public const int CAMERA_STOP_ACQUISITION = _BASE + 11;
        public const int NOT_IMPLEMENTED = _BASE + 12;
        public const int BUFFER_TOO_SMALL = _BASE + 13;
        public const int RESOURCE_IN_USE = _BASE + 14;
        public const int ABORT = _BASE + 15;
        public const int START_ACQUISITION = _BASE + 16;
        public const int EVENT_ERROR = _BASE + 17;
        public const int EVENT_GETDATA = _BASE + 18;
        public const int QUEUE_BUFFER = _BASE + 19;
        public const int ANNOUNCE_BUFFER = _BASE + 20;
        public const int STOP_ACQUISITION = _BASE + 21;
        public const int FLUSH_QUEUE = _BASE + 22;
        public const int REVOKE_BUFFER = _BASE + 23;
        public const int GET_BUFFERINFO = _BASE + 24;
    }
}
