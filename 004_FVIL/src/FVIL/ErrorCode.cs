// Error code containers that Errors.GetMessage switches on. Every value is unique across all of
// them (FVIL.Dio 13200, FVIL.Video 31000 and the DRAVELIN bases included).
namespace FVIL
{
    /// <summary>エラーコード</summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary>Succeeded.</summary>
        public const int _SUCCESS = 0;

        /// <summary>Failed to allocate memory.</summary>
        public const int FAILED_TO_ALLOCATE = 1;
        /// <summary>Failed to open.</summary>
        public const int FAILED_TO_OPEN = 2;
        /// <summary>Failed to read.</summary>
        public const int FAILED_TO_READ = 3;
        /// <summary>Failed to write.</summary>
        public const int FAILED_TO_WRITE = 4;
        /// <summary>Failed to access.</summary>
        public const int FAILED_TO_ACCESS = 5;
        /// <summary>Failed to load.</summary>
        public const int FAILED_TO_LOAD = 6;
        /// <summary>Failed to save.</summary>
        public const int FAILED_TO_SAVE = 7;
        /// <summary>Failed to execute.</summary>
        public const int FAILED_TO_EXECUTE = 8;

        /// <summary>The parameter is invalid.</summary>
        public const int INVALID_PARAMETER = 11;
        /// <summary>The object is invalid.</summary>
        public const int INVALID_OBJECT = 12;
        /// <summary>The data is invalid.</summary>
        public const int INVALID_DATA = 13;
        /// <summary>The interface is invalid.</summary>
        public const int INVALID_INTERFACE = 14;
        /// <summary>The data type is invalid.</summary>
        public const int INVALID_DATATYPE = 15;
        /// <summary>The image type is invalid.</summary>
        public const int INVALID_IMAGETYPE = 16;
        /// <summary>The image size is invalid.</summary>
        public const int INVALID_IMAGESIZE = 17;
        /// <summary>The channel is invalid.</summary>
        public const int INVALID_CHANNEL = 18;
        /// <summary>The processing area is invalid.</summary>
        public const int INVALID_PROCAREA = 19;
        /// <summary>The image information is invalid.</summary>
        public const int INVALID_IMAGEINFO = 20;

        /// <summary>Not supported.</summary>
        public const int NOT_SUPPORTED = 21;
        /// <summary>Not found.</summary>
        public const int NOT_FOUND = 22;
        /// <summary>Not allocated.</summary>
        public const int NOT_ALLOCATED = 23;
        /// <summary>Not enough.</summary>
        public const int NOT_ENOUGH = 24;
        /// <summary>Not opened.</summary>
        public const int NOT_OPENED = 25;
        /// <summary>Not created.</summary>
        public const int NOT_CREATED = 26;
        /// <summary>Not executed.</summary>
        public const int NOT_EXECUTED = 27;
        /// <summary>Not locked.</summary>
        public const int NOT_LOCKED = 28;
        /// <summary>Cannot be calculated.</summary>
        public const int NOT_CALCULABLE = 29;

        /// <summary>No valid licence.</summary>
        public const int LICENSE_ERROR = 51;
        /// <summary>An unexpected error occurred.</summary>
        public const int UNEXPECTED_ERROR = 52;
        /// <summary>Timed out.</summary>
        public const int TIMEOUT = 53;
        /// <summary>Interrupted.</summary>
        public const int INTERRUPTED = 54;
        /// <summary>Already opened.</summary>
        public const int ALREADY_OPENED = 55;
        /// <summary>Already exists.</summary>
        public const int ALREADY_EXISTED = 56;

        /// <summary>There is no image.</summary>
        public const int HAVE_NOT_IMAGE = 81;
        /// <summary>There is no result.</summary>
        public const int HAVE_NOT_RESULT = 82;

        /// <summary>The source image information is invalid.</summary>
        public const int INVALID_SRC_IMAGEINFO = 91;
        /// <summary>The destination image information is invalid.</summary>
        public const int INVALID_DST_IMAGEINFO = 92;
        /// <summary>The image information does not match.</summary>
        public const int NOMATCH_IMAGEINFO = 93;
        /// <summary>The source image type is invalid.</summary>
        public const int INVALID_SRC_IMAGETYPE = 94;
        /// <summary>The destination image type is invalid.</summary>
        public const int INVALID_DST_IMAGETYPE = 95;
        /// <summary>The image types do not match.</summary>
        public const int NOMATCH_IMAGETYPE = 96;
        /// <summary>The source image size is invalid.</summary>
        public const int INVALID_SRC_IMAGESIZE = 97;
        /// <summary>The destination image size is invalid.</summary>
        public const int INVALID_DST_IMAGESIZE = 98;
        /// <summary>The image sizes do not match.</summary>
        public const int NOMATCH_IMAGESIZE = 99;
        /// <summary>The source channel is invalid.</summary>
        public const int INVALID_SRC_CHANNEL = 100;
        /// <summary>The destination channel is invalid.</summary>
        public const int INVALID_DST_CHANNEL = 101;
        /// <summary>The channels do not match.</summary>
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
        /// <summary>Too many runs.</summary>
        public const int RUN_OVERFLOW = _BASE + 1;
        /// <summary>Too many blobs.</summary>
        public const int BLOB_OVERFLOW = _BASE + 2;
        /// <summary>Too many rows.</summary>
        public const int ROW_OVERFLOW = _BASE + 3;
    }
}

namespace FVIL.Caliper
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 12000;
        /// <summary>Failed to set the parameters.</summary>
        public const int FAILED_TO_SETPARAM = _BASE + 1;
    }
}

namespace FVIL.Data.Image
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 14000;
        /// <summary>No image is attached.</summary>
        public const int NOT_ATTACHED = _BASE + 1;
    }
}

namespace FVIL.Data.Pattern
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 15000;
        /// <summary>The registration rectangle is invalid.</summary>
        public const int INVALID_REGIST_RECT = _BASE + 1;
        /// <summary>The centre mark is invalid.</summary>
        public const int INVALID_CENTER_MARK = _BASE + 2;
    }
}

namespace FVIL.FPM
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 18000;
        /// <summary>Failed to execute the matching.</summary>
        public const int FAILED_TO_EXECUTE_MATCHING = _BASE + 1;
        /// <summary>Failed to refine the pose.</summary>
        public const int FAILED_TO_REFINE_POSE = _BASE + 2;
        /// <summary>Failed to calculate the area score.</summary>
        public const int FAILED_TO_CALCULATE_AREASCORE = _BASE + 3;
        /// <summary>Failed to execute the filter.</summary>
        public const int FAILED_TO_EXECUTE_FILTER = _BASE + 4;
        /// <summary>Failed to make the thinned image.</summary>
        public const int FAILED_TO_MAKE_THINIMAGE = _BASE + 5;
        /// <summary>Failed to extract the peaks.</summary>
        public const int FAILED_TO_EXTRACT_PEAK = _BASE + 6;
        /// <summary>Failed to register the pattern.</summary>
        public const int FAILED_TO_REGIST_PATTERN = _BASE + 7;
        /// <summary>Failed to set the pattern mask.</summary>
        public const int FAILED_TO_SET_PATTERN_MASK = _BASE + 8;
        /// <summary>Failed to get the pattern edges.</summary>
        public const int FAILED_TO_GET_PATTERN_EDGE = _BASE + 9;
    }
}

namespace FVIL.GDI
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 19000;
        /// <summary>Failed to create the GDI object.</summary>
        public const int FAILED_TO_CREATE_GDIOBJECT = _BASE + 1;
        /// <summary>Failed to draw.</summary>
        public const int FAILED_TO_DRAW = _BASE + 2;
    }
}

namespace FVIL.GSearch
{
    /// <summary>Same values as DRAVELIN.GSearch.ErrorCode.</summary>
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 28100;
        /// <summary>The pattern data is invalid.</summary>
        public const int INVALID_PATTERN_DATA = _BASE + 1;
        /// <summary>The pattern size is invalid.</summary>
        public const int INVALID_PATTERN_SIZE = _BASE + 2;
        /// <summary>The pattern mark position is invalid.</summary>
        public const int INVALID_PATTERN_MARK_POS = _BASE + 3;
        /// <summary>The pattern contrast is invalid.</summary>
        public const int INVALID_PATTERN_CONTRAST = _BASE + 4;
        /// <summary>The mask size is invalid.</summary>
        public const int INVALID_MASK_SIZE = _BASE + 5;
    }
}

namespace FVIL.Hough
{
    /// <summary>Same values as DRAVELIN.Hough.ErrorCode.</summary>
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 17000;
        /// <summary>Not enough edges.</summary>
        public const int NOT_ENOUGH_EDGES = _BASE + 1;
        /// <summary>The calculation overflowed.</summary>
        public const int CALC_OVERFLOW = _BASE + 2;
    }
}

namespace FVIL.Morphology
{
    /// <summary>Same values as DRAVELIN.Morphology.ErrorCode.</summary>
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 22100;
        /// <summary>The structuring element is invalid.</summary>
        public const int INVALID_ELEMENT = _BASE + 1;
    }
}

namespace FVIL.FCI
{
    public abstract class ErrorCode : Errors
    {
        public const int _BASE = 32000;
        /// <summary>Failed to initialise the camera interface.</summary>
        public const int INITIALIZE = _BASE + 1;
        /// <summary>Failed to get the parameter.</summary>
        public const int GET_PARAM = _BASE + 2;
        /// <summary>Failed to set the parameter.</summary>
        public const int SET_PARAM = _BASE + 3;
        /// <summary>The command failed.</summary>
        public const int COMMAND = _BASE + 4;
        /// <summary>Buffer error.</summary>
        public const int BUFFER = _BASE + 5;
        /// <summary>No such node.</summary>
        public const int NO_NODE = _BASE + 6;
        /// <summary>Not available.</summary>
        public const int NOT_AVAILABLE = _BASE + 7;
        /// <summary>Not writable.</summary>
        public const int NOT_WRITABLE = _BASE + 8;
        /// <summary>Not readable.</summary>
        public const int NOT_READABLE = _BASE + 9;
        /// <summary>The camera failed to start acquisition.</summary>
        public const int CAMERA_START_ACQUISITION = _BASE + 10;
        /// <summary>The camera failed to stop acquisition.</summary>
        public const int CAMERA_STOP_ACQUISITION = _BASE + 11;
        /// <summary>Not implemented.</summary>
        public const int NOT_IMPLEMENTED = _BASE + 12;
        /// <summary>The buffer is too small.</summary>
        public const int BUFFER_TOO_SMALL = _BASE + 13;
        /// <summary>The resource is in use.</summary>
        public const int RESOURCE_IN_USE = _BASE + 14;
        /// <summary>Aborted.</summary>
        public const int ABORT = _BASE + 15;
        /// <summary>Failed to start acquisition.</summary>
        public const int START_ACQUISITION = _BASE + 16;
        /// <summary>Event error.</summary>
        public const int EVENT_ERROR = _BASE + 17;
        /// <summary>Failed to get the event data.</summary>
        public const int EVENT_GETDATA = _BASE + 18;
        /// <summary>Failed to queue the buffer.</summary>
        public const int QUEUE_BUFFER = _BASE + 19;
        /// <summary>Failed to announce the buffer.</summary>
        public const int ANNOUNCE_BUFFER = _BASE + 20;
        /// <summary>Failed to stop acquisition.</summary>
        public const int STOP_ACQUISITION = _BASE + 21;
        /// <summary>Failed to flush the queue.</summary>
        public const int FLUSH_QUEUE = _BASE + 22;
        /// <summary>Failed to revoke the buffer.</summary>
        public const int REVOKE_BUFFER = _BASE + 23;
        /// <summary>Failed to get the buffer information.</summary>
        public const int GET_BUFFERINFO = _BASE + 24;
    }
}
