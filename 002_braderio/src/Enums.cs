using System;

namespace braderio
{
  [Flags]
  public enum f_barcode_type
  {
    /// <summary>
    /// Single-bit values so that several symbologies can be ORed into one request.
    /// </summary>
    F_BARCODE_EAN13 = 0x0001,
    F_BARCODE_CODE39 = 0x0002,
    F_BARCODE_CODE128 = 0x0004,
    F_BARCODE_ITF = 0x0008,
    F_BARCODE_NW7 = 0x0010,
    F_BARCODE_EAN8 = 0x0020,
    /// <summary>
    /// OR of all six bits, 0x003F; a new symbology must be added here as well.
    /// </summary>
    F_BARCODE_ALL = F_BARCODE_EAN13 | F_BARCODE_CODE39 | F_BARCODE_CODE128 | F_BARCODE_ITF | F_BARCODE_NW7 | F_BARCODE_EAN8
  }

  public enum f_bayer_method
  {
    F_BAYER_BILINEAR = 0,
    F_BAYER_CUBIC = 1,
    F_BAYER_EASY = 2
  }

  public enum f_border_mode
  {
    F_BORDER_NONE = 0,
    F_BORDER_ZERO = 1,
    F_BORDER_VALUE = 2,
    F_BORDER_CONTINUOUS = 3,
    F_BORDER_REPEAT = 4,
    F_BORDER_MIRROR1 = 5,
    F_BORDER_MIRROR2 = 6
  }

  public enum f_cfa_type
  {
    F_CFA_RGGB = 0,
    F_CFA_GRBG = 1,
    F_CFA_GBRG = 2,
    F_CFA_BGGR = 3
  }

  public enum f_cg_clp3d_cross
  {
    F_CG_CLP3D_CROSS = 0, // Crossing
    F_CG_CLP3D_NOT_CROSS = 1, // Not crossing
    F_CG_CLP3D_TOUCH = 2, // Touch
  }

  public enum f_cg_pnt_pos
  {
    F_CG_INNER_PNT = 1, // Inner Polygon
    F_CG_NOT_INNER_PNT = 2, // Not Inner Polygon
    F_CG_OUTER_PNT = 3, // Outer Polygon
    F_CG_BOUNDARY_PNT = 4, // Boundary of Polygon
  }

  public enum f_cg_seg_status
  {
    F_CG_SGMT_CROSS = 1, // Intersection
    F_CG_SGMT_NOT_CROSS = 2, // non-intersection
    F_CG_SGMT_OVERLAP = 3, // overlap
    F_CG_SGMT_COINCIDE = 4, // coincidence
    F_CG_SGMT_TOUCH = 5, // Touch
    F_CG_SGMT_JOINT = 6, // Joint
  }

  public enum f_cg_vrni_egde_type
  {
    F_CG_SEGMENT_TYPE = 0, // Line segment
    F_CG_ST_PNT_RAY = 1, // Start point ray [Starting point specified OK]
    F_CG_ED_PNT_RAY = 2, // End point ray [End point designation OK]
    F_CG_LINE_TYPE = 3, // Straight line
  }

  public enum f_cg_vrni_region_bound
  {
    F_CG_BND_RGN = 0, // Bounded area
    F_CG_UNBND_RGN = 1, // Unbounded area
  }

  public enum f_color_img_type
  {
    F_COLOR_IMG_TYPE_UC8 = 1,// 8bit unsigned image
    F_COLOR_IMG_TYPE_RGBQ = 2,// RGBQ
    F_COLOR_IMG_TYPE_RGBTRI = 3// RGBTRIPLE
  }

  public enum f_color_space
  {
    F_CS_RGB = 0, // RGB Color space
    F_CS_GRAY = 1, // Grayscale
    F_CS_XYZ = 2, // XYZ Color spaces
    F_CS_YUV = 3, // YUV Color space
    /// <summary>
    /// Values are passed to the native library unchanged; renumbering breaks the interop.
    /// </summary>
    F_CS_YIQ = 4, // YIQ Color space
    F_CS_I1I2I3 = 5, // I1I2I3 Color space
    F_CS_HSV_SMITH = 6, // HSV Color space ( Algorithm by Alvy Ray Smith )
    F_CS_HSV_JOBLOVE = 7, // HSV Color Space ( Algorithm by George H. Joblove & Donald greenberg )
    F_CS_LAB = 8, // L*a*b Color space
    F_CS_HSV_FAST = 9, // HSV Color Space ( Fast calculation )
    F_CS_LAB_FAST = 10, // L*a*b Color space ( Fast calculation )
  }

  [Flags]
  public enum f_colorcheck_flag : uint
  {
    F_CC_CALCULATED_VARIANCE = 0x00000001u,
    F_CC_VALID_MAHALANOBIS = 0x00000002u,
  }

  public enum f_colorcheck_norm_type
  {
    F_CC_CHEBYSHEV = 1, // Chebyshev distance
    F_CC_MANHATTAN = 2, // Manhattan distance
    /// <summary>
    /// The value 3 is not used; the numbers must match the native definitions.
    /// </summary>
    F_CC_EUCLIDEAN = 4, // Euclidean distance
    F_CC_WEIGHTED_EUCLIDEAN = 5, // Weighted Euclidean distance
    F_CC_MAHALANOBIS = 6, // Mahalanobis distance
    /// <summary>
    /// 98 and 99 sit apart from the distance metrics and select statistics rather than a distance.
    /// </summary>
    F_CC_VARIANCE = 98, // Variance
    F_CC_TOLERANCE = 99, // Center of Tolerance
  }

  public enum f_colormap_type
  {
    F_COLORMAP_GRAY = 0,
    F_COLORMAP_RED = 1,
    F_COLORMAP_GREEN = 2,
    F_COLORMAP_BLUE = 3,
    F_COLORMAP_RAINBOW_CYCLIC = 4,
    F_COLORMAP_RAINBOW7 = 5,
    F_COLORMAP_RAINBOW4 = 6,
    F_COLORMAP_RAINBOW = 7,
    F_COLORMAP_LAND = 8,
    F_COLORMAP_HOTCOLD = 9,
    F_COLORMAP_LEAF = 10,
    F_COLORMAP_KAKI = 11,
    F_COLORMAP_OCEAN = 12
  }

  public enum f_comp_filter
  {
    F_COMP_MODE_SMOOTH = 0,
    F_COMP_MODE_MIN = 1,
    F_COMP_MODE_MAX = 2,
    F_COMP_MODE_AVERAGE2 = 3
  }

  public enum f_coord_mode
  {
    F_PT_UPPER = 1, // Position of the top-most point
    F_PT_LOWER = 2, // Position of the bottom-most point
    F_PT_LEFT = 3, // Position of the left-most point
    F_PT_RIGHT = 4, // Position of the right-most point
  }

  public enum f_curvature_type
  {
    F_CURVATURE_GAUSSIAN = 1,
    F_CURVATURE_MEAN = 2,
    CALC_SCHEIMPFLUG = 3
  }

  public enum f_diff_type
  {
    F_ABSOLUTE_THR = 0,
    F_RELATIVE_THR = 1
  }

  public enum f_direction
  {
    F_DIRECT_VERT_HORIZ = 0,
    F_DIRECT_HORIZ_VERT = 1,
    F_DIRECT_VERT = 2,
    F_DIRECT_HORIZ = 3,
    /// <summary>
    /// Aliased names share a value: RIGHT and 0 are both 4, LEFT and 180 are 5, DOWN and 90 are 6,
    /// UPPER and 270 are 7. Enum.ToString returns only one of each pair.
    /// </summary>
    F_DIRECT_RIGHT = 4,
    F_DIRECT_0 = 4,
    F_DIRECT_LEFT = 5,
    F_DIRECT_180 = 5,
    F_DIRECT_DOWN = 6,
    F_DIRECT_90 = 6,
    F_DIRECT_UPPER = 7,
    F_DIRECT_270 = 7,
    /// <summary>
    /// The diagonals 45 to 315 continue at 8 to 11.
    /// </summary>
    F_DIRECT_45 = 8,
    F_DIRECT_135 = 9,
    F_DIRECT_225 = 10,
    F_DIRECT_315 = 11,
    F_DIRECT_MAX4 = 12,
    F_DIRECT_MAX8 = 13,
  }

  public enum f_distance_transform_mode
  {
    F_DT_CHESS_BOARD = 1, // CHESS Board calculation method
    F_DT_CITY_BLOCK = 2, // City Block calculation method
    F_DT_EUCLIDEAN_APPROXI = 3, // Euclidean distance approximation calculations
    F_DT_EUCLIDEAN_EXACT = 4 // Calculation of having adopted the Euclidean distance accurately
  }

  public enum f_dm_color_type
  {
    F_DM_DARK_ON_LIGHT = 0, // Dark On Light (Sites code color is darker than the background color)
    F_DM_LIGHT_ON_DARK = 1 // Light On Dark (Sites code color is lighter than the background color)
  }

  public enum f_dm_symbol_type
  {
    F_DM_SYMBOL_SQUARE = 1, // Only square
    F_DM_SYMBOL_RECTANGLE = 2, // Only rectangle
    F_DM_SYMBOL_ALL = 3 // All
  }

  public enum f_draw_curve_mode
  {
    F_DRAW_CUBIC_BSPLINE = 0,
    F_DRAW_QUADRATIC_BEZIER = 1,
    F_DRAW_CUBIC_CATMULL_ROM = 2,
    F_DRAW_CUBIC_BEZIER = 3,
    F_DRAW_POLYGONAL_LINE = 99
  }

  public enum f_draw_fill_mode
  {
    F_DRAW_LINE = 0,
    F_DRAW_FILL_IN = 1,
    F_DRAW_FILL_OUT = 2,
  }

  public enum f_edge1d_edge_direction
  {
    F_DRK_TO_BRI = 0,
    F_BRI_TO_DRK = 1,
    F_DTC_BOTH = 2
  }

  public enum f_edge1d_filter
  {
    F_EDGE1D_DOG = 0,
    F_EDGE1D_CORR = 1
  }

  public enum f_edge1d_projection_mode
  {
    F_PROJECTION_BOX = 0,
    F_PROJECTION_FAN = 1
  }

  public enum f_edge1d_sort_mode
  {
    F_MAG_SORT = 0,
    F_POS_SORT = 1
  }

  [Flags]
  public enum f_edge_feature_mode : uint
  {
    F_EDGE_FEAT_NONE = 0x00000000,
    F_EDGE_FEAT_MAG_SUM = 0x00000001,
    F_EDGE_FEAT_MAG_SQRT = 0x00000002,
    F_EDGE_FEAT_DIRECT = 0x00000004,
  }

  public enum f_err : int
  {
    /// <summary>
    /// Zero means success and every failure is negative, so callers can test the result for less
    /// than zero.
    /// </summary>
    F_ERR_NONE = 0, // Normal process

    F_ERR_UNKNOWN = -1, // Unknown error
    /// <summary>
    /// Codes are grouped by magnitude: -1xxxx general, -2xxxx data and calculation, -21xxx
    /// measurement, -3xxxx FFT, -4xxxx image files, -5xxxx gray search, -6xxxx colour check, -7xxxx
    /// FPM.
    /// </summary>
    F_ERR_UNINIT_LIB = -10001, // Library has not yet initialized
    F_ERR_UNSUPPORTED = -11000, // Not supported feature
    F_ERR_NOMEMORY = -10003, // Memory allocation error
    F_ERR_FILE_IO = -11001, // File I/O error
    F_ERR_TIMEOUT = -11002, // Process time out
    F_ERR_BUFFER_OVERFLOW = -20001, // Buffer overflow
    F_ERR_INVALID_PARAM = -10002, // Improper parameter

    F_ERR_INVALID_OBJECT = -20000, // Improper data set
    F_ERR_INVALID_IMAGE = -20002, // Illegal image
    F_ERR_CALC_IMPOSSIBLE = -20003, // Calculating Impossible
    F_ERR_CALC_OVERFLOW = -20004, // Process to overflow
    F_ERR_NODATA = -20005, // no data

    F_ERR_MEASURE_RUN_OVERFLOW = -21000, // Quantity overflow Run
    F_ERR_MEASURE_BLOB_OVERFLOW = -21001, // Quantity overflow Blob
    F_ERR_MEASURE_ROW_OVERFLOW = -21002, // Quantity overflow Row

    F_ERR_FFT_INVALID_SPEC = -30001, // Frequency language image is improper

    F_ERR_UNSUPPORTED_IMAGE_FILE = -40001, // Reading and writing is not supported file format
    F_ERR_INTERRUPTED_IMAGE_IO = -40002, // Read and write processing of image files was interrupted

    F_ERR_GS_NO_CONTRAST = -50000, // Image to have no variation

    F_ERR_CC_INVALID_ID = -60001, // Improper recording ID
    F_ERR_CC_INVALID_TABLE = -60002, // Table color is improper

    F_ERR_FPM_NOFEATURE = -70001, // FPM edge not appear

    /// <summary>
    /// 0x80000000 is Int32.MinValue; unchecked is needed because the hex literal is a uint outside
    /// the int range.
    /// </summary>
    F_ERR_NO_LICENCE = unchecked((int)0x80000000) // No valid license
  }

  public enum f_fft_data_type
  {
    /// <summary>
    /// Single-bit values, with 1D and 2D kinds in separate bit ranges; PACK is 1 even though it is
    /// listed out of order.
    /// </summary>
    F_1D_FFT_REAL = 2,
    F_1D_FFT_DOUBLEC = 4,
    F_1D_FFT_FCOMPLEX = 8,
    F_1D_FFT_PACK = 1,
    F_2D_FFT_REAL = 32,
    F_2D_FFT_DOUBLEC = 64,
    F_2D_FFT_FCOMPLEX = 128,
  }

  public enum f_fft_direction
  {
    /// <summary>
    /// 17, 34 and 68 are each distinct values; they are passed as is and must not be treated as
    /// combinable bits.
    /// </summary>
    F_FFT_FORWARD = 17,
    F_FFT_INVERSE = 34,
    F_FFT_BIDIRECTION = 68,
  }

  public enum f_fft_normalize_type
  {
    /// <summary>
    /// Normalisation values are multiples of 16 rather than separate bits.
    /// </summary>
    F_FFT_DIV_BY_ONE = 16,
    F_FFT_DIV_FWD_BY_N = 32,
    F_FFT_DIV_INV_BY_N = 48,
    F_FFT_DIV_BY_SQRTN = 64,
  }

  public enum f_filter_mode
  {
    F_FILTER_X_MODE = 0,
    F_FILTER_Y_MODE = 1,
    F_FILTER_XY_MODE = 2,
    F_FILTER_SQRT_MODE = 3
  }


  public enum f_filter_proc_mode
  {
    FIR = 0,
    IIR = 1
  }

  public enum f_fit_mode
  {
    F_FIT_LSM = 0,
    F_FIT_MESTIMATOR = 1,
    F_FIT_RANSAC = 2,
    F_FIT_LMEDS = 3,
    F_FIT_LSM_FAST = 4,
    /// <summary>
    /// 101 and 103 are second variants of 1 and 3, offset by 100.
    /// </summary>
    F_FIT_MESTIMATOR2 = 101,
    F_FIT_LMEDS2 = 103
  }

  public enum f_fpm_featedge
  {
    F_FPM_CORR_EDGE = 0,
    F_FPM_SOBEL_EDGE = 1,
    /// <summary>
    /// The order differs from the F_FPM_FEATURE member order; the numeric value selects the union
    /// member, not the field position.
    /// </summary>
    F_FPM_CORR_MAX_EDGE = 2,
    F_FPM_SOBEL_MAX_EDGE = 3,
    F_FPM_GROOVE_EDGE = 4,
  }

  public enum f_fpm_markshape
  {
    /// <summary>
    /// AUTO is -1, so the shapes start at 0.
    /// </summary>
    F_FPM_SHAPE_AUTO = -1,
    F_FPM_SHAPE_CIRC = 0,
    F_FPM_SHAPE_RECT = 1,
    F_FPM_SHAPE_CROSS = 2,
  }

  public enum f_fpm_mode
  {
    F_FPM_NORMAL_MODE = 0,
    F_FPM_SPEED_MODE = 1,
  }

  public enum f_fpm_polarity
  {
    F_FPM_SAME_POLARITY = 0,//Same direction only
    F_FPM_REVERSE_POLARITY = 1,//Opposite direction only
    F_FPM_EITHER_POLARITY = 2//Both direction
  }

  public enum f_fpm_pose_boundary_mode
  {
    /// <summary>
    /// Only DELETE_OUT_OF_BOUND discards poses; BOUNDED keeps them but restricts them.
    /// </summary>
    F_FPM_POSE_UNBOUNDED = 0,	// no bound
    F_FPM_POSE_BOUNDED = 1,	// Suppress
    F_FPM_POSE_DELETE_OUT_OF_BOUND = 2,	// Delete only out
  }

  public enum f_ga_alter
  {
    F_GA_NORMAL_ALTERNATE = 0,
    F_GA_ELITE_ALTERNATE = 1,
    F_GA_MERGE_ALTERNATE = 2
  }

  public enum f_ga_cross
  {
    F_GA_ONE_POINT_CROSS = 0,
    F_GA_TWO_POINT_CROSS = 1,
    F_GA_UNIFORM_CROSS = 2,
    F_GA_PARTIAL_CROSS = 3
  }

  public enum f_ga_end
  {
    F_GA_MAX_FITNESS_END = 0,
    F_GA_MEAN_FITNESS_END = 1,
    F_GA_STAGNATION_END = 2,
    F_GA_NO_CONDITION_END = 3
  }

  public enum f_ga_select
  {
    F_GA_PROPORT_SELECT = 0,
    F_GA_EXPECT_SELECT = 1,
    F_GA_RANK_SELECT = 2,
    F_GA_RANDOM_SELECT = 3
  }

  public enum f_ga_type
  {
    F_GA_INT_TYPE = 0,
    F_GA_FLOAT_TYPE = 1,
    F_GA_ORDER_TYPE = 2
  }

  public enum f_geotrans_warp_mode
  {
    F_WARP_MODE_EUCLIDEAN = 0,
    F_WARP_MODE_SIMILARITY = 1,
    F_WARP_MODE_AFFINE = 2,
    F_WARP_MODE_PERSPECTIVE = 3,
    F_WARP_MODE_PIECEWISE_AFFINE = 4,
    F_WARP_MODE_LOCAL_WEIGHTED_MEAN_LINEAR = 5,
  }

  public enum f_gs2_mode
  {
    F_GS2_NORMAL_MODE = 1,
    F_GS2_HIGH_MODE = 2,
    F_GS2_SUPER_MODE = 3,
    F_GS2_ULTRA_SUPER_MODE = 4
  }

  public enum f_gs2_subpxl_neib
  {
    F_GS2_SUBPXL_NEIB_4 = 0,
    F_GS2_SUBPXL_NEIB_8 = 1
  }
  public enum f_hough_objectcolor
  {
    BLACK_COLOR = 0,
    WHITE_COLOR = 1,
    BLACK_WHITE_COLOR = 2
  }

  public enum f_imgtype
  {
    /// <summary>
    /// Type codes are not contiguous: 10 is unused and RGBTRIPLE is 12.
    /// </summary>
    F_IMG_BIN = 1,
    F_IMG_UC8 = 2,
    F_IMG_S16 = 3,
    F_IMG_US16 = 4,
    F_IMG_DOUBLE = 5,
    F_IMG_RGBQUAD = 6,
    F_IMG_I32 = 7,
    F_IMG_UI32 = 8,
    F_IMG_I64 = 9,
    F_IMG_FLOAT = 11,
    F_IMG_RGBTRIPLE = 12
  }

  public enum f_line_detect_mode
  {
    F_RIDGE_MODE = 0,
    F_VALLEY_MODE = 1,
  }

  public enum f_line_detection_mode
  {
    F_LINE_DIRECT_NORMAL = 0,
    F_LINE_DIRECT_NUM = 1,
    F_LINE_DIRECT_DIST_A = 2,
    F_LINE_DIRECT_DIST_B = 3
  }

  public enum f_measure_color_mode
  {
    F_MEASURE_BLACKFG_WHITEBG = 0,//Black letters and white background
    F_MEASURE_WHITEFG_BLACKBG = 1,//White letters and black background
    F_MEASURE_BLACKFG = 2,//Black letters
    F_MEASURE_WHITEFG = 3//White letters
  }

  /// <summary>
  /// Backed by ulong because feature masks are 64 bits wide on the native side; declare new flags
  /// as single-bit ulong values.
  /// </summary>
  [Flags]
  public enum f_measure_feature_flag : ulong
  {
    F_FEATUREFLAG_XYRANGE = 0x0000000000000001,//X, Y range
    F_FEATUREFLAG_AREA = 0x0000000000000002,//Area
    F_FEATUREFLAG_PERIMETER = 0x0000000000000004,//Perimeter
    F_FEATUREFLAG_MOMENT1 = 0x0000000000000008,//Linear moments
    F_FEATUREFLAG_MOMENT2 = 0x0000000000000010,//Moments II
    F_FEATUREFLAG_CENTERG = 0x0000000000000020,//center of gravity
    F_FEATUREFLAG_XYDIFF = 0x0000000000000040,//X,Y difference
    F_FEATUREFLAG_RECT1AREA = 0x0000000000000080,//Rectilinear circumscribed rectangle area
    F_FEATUREFLAG_RECT1LRATIO = 0x0000000000000100,//Larger length ratio of the circumscribed rectangle
    F_FEATUREFLAG_RECT1SRATIO = 0x0000000000000200,//Short side ratio of the circumscribed rectangle
    F_FEATUREFLAG_RECT2SIZE = 0x0000000000000400,//Rotational circumscribed rectangle long side dimension
    F_FEATUREFLAG_RECT2AREA = 0x0000000000000800,//Rotary circumscribed rectangle area
    F_FEATUREFLAG_RECT2LRATIO = 0x0000000000001000,//Large side length ratio of the rotational circumscribed rectangle
    F_FEATUREFLAG_RECT2SRATIO = 0x0000000000002000,//Short side ratio of the rotational circumscribed rectangle
    F_FEATUREFLAG_EQUIELLIPSE = 0x0000000000004000,//Equivalent ellipse
    F_FEATUREFLAG_DISTANCEP = 0x0000000000008000,//Distance to each point top,bottom,right,left
    F_FEATUREFLAG_HOLENUM = 0x0000000000010000,//Number of holes
    F_FEATUREFLAG_HOLEAREA = 0x0000000000020000,//Hole area
    /// <summary>
    /// Flags are requested by ORing; computing a ratio may need the matching area feature to be set
    /// too.
    /// </summary>
    F_FEATUREFLAG_HOLERATIO = 0x0000000000040000,//Area and that the sum of hole area ratio
  }
}
