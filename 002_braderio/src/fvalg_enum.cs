namespace braderio
{
    /// <summary>
    /// Tags for native object kinds. Positive values are host-side objects and the negative block
    /// from -90000 marks GPU counterparts, so a code that checks only the sign can tell the two
    /// apart. Keep each value fixed, because the native side compares the raw integer.
    /// </summary>
    public enum f_objtag
    {
        F_OBJID_IMG_ROOT = 1,
        F_OBJID_IMG_CHILD = 2,
        F_OBJID_REGION = 3,

        F_OBJID_MORPHOLOGY_SE = 10,

        F_OBJID_MEASURE_RESULT = 11,
        F_OBJID_FFTSPEC = 20,
        F_OBJID_CS_TABLE = 30,
        F_OBJID_BARCODE1D = 40,

        F_OBJID_GS = 50,
        F_OBJID_GS_PATTERN = 51,

        F_OBJID_COLOR_CHECK = 60,
        F_OBJID_FPM = 70,
        F_OBJID_FPM_FEATURE = 71,
        F_OBJID_GA_TABLE = 80,

        F_OBJID_NEURO = 90,
        F_OBJID_FUZZY = 100,
        F_OBJID_CALIB = 110,

        F_OBJID_LHOUGH = 120,
        F_OBJID_CG_VORONOI = 130,

        F_OBJID_CAMERA_CALIB_DATA = 140,
        F_OBJID_QR2D = 150,
        F_OBJID_DATAMATRIX = 151,

        F_OBJID_PRC_OBJECT = 181,
        F_OBJID_PRC_FONT_OBJECT = 182,
        F_OBJID_PRC_LAYOUT_OBJECT = 183,

        /// <summary>
        /// GPU tags count downward from -90000. A new GPU tag should take the next lower number and
        /// must not reuse one already given.
        /// </summary>
        F_OBJID_IMG_ROOT_GPU = -90000,
        F_OBJID_IMG_CHILD_GPU = -90001,
        F_OBJID_GS_PATTERN_GPU = -90002,
        F_OBJID_GS_GPU = -90003,
        F_OBJID_CS_TABLE_GPU = -90004
    }

    /// <summary>
    /// Values 0 to 7 are passed as raw integers. The trailing comments state which axis is primary
    /// in the resulting name order: xy for some directions, yx for others.
    /// </summary>
    public enum f_measure_special_sort_order
    {
        F_MEASURE_UP_TO_LEFT_RIGHT = 0,    /**< xy-name order*/
        F_MEASURE_UP_TO_RIGHT_LEFT = 1,    /**< yx-name order*/
        F_MEASURE_DOWN_TO_LEFT_RIGHT = 2,  /**< xy-name order*/
        F_MEASURE_DOWN_TO_RIGHT_LEFT = 3,  /**< yx-name order*/
        F_MEASURE_LEFT_TO_UP_DOWN = 4,     /**< yx-name order*/
        F_MEASURE_LEFT_TO_DOWN_UP = 5,     /**< xy-name order*/
        F_MEASURE_RIGHT_TO_UP_DOWN = 6,    /**< yx-name order*/
        F_MEASURE_RIGHT_TO_DOWN_UP = 7,    /**< xy-name order*/
    }

    /// <summary>
    /// Each odd value is the even mode just below it with scaling added, so value 1 is value 0 plus
    /// scale. A new pair should keep that layout.
    /// </summary>
    public enum f_pfit_calc_mode
    {
        F_PFIT_LSQ = 0,		 /**< LSQ mode */          // Least squares
        F_PFIT_LSQ_SCALE = 1,	 /**< (LSQ+scaling) mode */ // LSQ + scale
        F_PFIT_RBST = 2,		 /**< RBST mode */          // Robust
        F_PFIT_RBST_SCALE = 3,	 /**< (RBST+scaling) mode */// Robust
        F_PFIT_MINMAX = 4,	 /**< MINMAX mode */        // Min–max distances
        F_PFIT_MINMAX_SCALE = 5	/**< (MINMAX+scaling) mode */// Min–max distances
    }// Paired fit

    /// <summary>
    /// Several members share a value on purpose. M10/M01 equal SUMX/SUMY (12, 13) and M20/M02/M11
    /// equal SUMX2/SUMY2/SUMXY (14 to 16). Because of this, Enum.ToString and Enum.GetName may
    /// return either name, so code should switch on the value and not on the name.
    /// </summary>
    public enum f_measure_feature_type
    {
        F_FEATURE_NONE = 0,

        /* grayscale (if gray image) or RGB (if color image) */
        F_FEATURE_COLOR = 1, /**< grayscale (if gray image) or RGB (if color image) */

        /* bounding box */
        F_FEATURE_XMIN = 2,    /**< xmin of bounding box */
        F_FEATURE_YMIN = 3,    /**< ymin of bounding box */
        F_FEATURE_XMAX = 4,    /**< xmax of bounding box */
        F_FEATURE_YMAX = 5,    /**< ymax of bounding box */
        F_FEATURE_XMIN_AT_YMIN = 6,    /**< b_col when (b_row == ymin) */
        F_FEATURE_XMAX_AT_YMAX = 7,    /**< b_col when (b_row == ymax) */
        F_FEATURE_YMIN_AT_XMAX = 8,    /**< b_row when (b_col == xmax) */
        F_FEATURE_YMAX_AT_XMIN = 9,    /**< b_row when (b_col == xmin) */
        F_FEATURE_XDIFF = 10,    /**< x-difference (xmax- xmin) */
        F_FEATURE_YDIFF = 11,    /**< y-difference (ymax- ymin) */

        /* first moment. (sum of x, y coordinates) */
        F_FEATURE_SUMX = 12,    /**< sum of x */
        F_FEATURE_SUMY = 13,    /**< sum of y */
        /// <summary>
        /// Alias of F_FEATURE_SUMX. Two case labels for 12 and 13 in one switch fail to compile.
        /// </summary>
        F_FEATURE_M10 = 12,    /**< M10 = sum of x, idem F_FEATURE_SUMX*/
        F_FEATURE_M01 = 13,    /**< M01 = sum of y, idem F_FEATURE_SUMY*/

        /* second moment. (sum of square of x, y coordinates) */
        F_FEATURE_SUMX2 = 14,    /**< sum of x^2 */
        F_FEATURE_SUMY2 = 15,    /**< sum of y^2 */
        F_FEATURE_SUMXY = 16,    /**< sum of xy */
        /// <summary>
        /// Alias of the sum-of-squares features at 14 to 16. The same duplicate-case rule applies.
        /// </summary>
        F_FEATURE_M20 = 14,    /**< M20 = sum of x^2, idem F_FEATURE_SUMX2*/
        F_FEATURE_M02 = 15,    /**< M02 = sum of y^2, idem F_FEATURE_SUMY2*/
        F_FEATURE_M11 = 16,    /**< M11 = sum of xy, idem F_FEATURE_SUMXY*/

        /* area (pixel number) */
        F_FEATURE_AREA = 17,    /**< pixel number */

        /* approximate center */
        F_FEATURE_CENTERX = 18,    /**< approximate center of x */
        F_FEATURE_CENTERY = 19,    /**< approximate center of y */

        /* rect1 */
        F_FEATURE_RECT1AREA = 20,    /**< minimum area rectangle */
        F_FEATURE_RECT1LRATIO = 21,    /**< minimum area rectangle: L-ratio (bigger one/smaller one) */
        F_FEATURE_RECT1SRATIO = 22,    /**< minimum area rectangle: S(short side size)-ratio (smaller one/bigger one) */
        F_FEATURE_LSIZE = 23,    /**< minimum area rectangle: the bigger one of rectangle size */
        F_FEATURE_WSIZE = 24,    /**< minimum area rectangle: the smaller one of rectangle size */

        /* rect2 */
        F_FEATURE_RECT2AREA = 25,    /**< sum of run area */
        /// <summary>
        /// Values here are contiguous from 0 to 82 apart from the aliases. Inserting a member would
        /// shift every later number away from what the native side expects.
        /// </summary>
        F_FEATURE_RECT2LRATIO = 26,
        F_FEATURE_RECT2SRATIO = 27,

        /* fit ellipse */
        F_FEATURE_MAJORAXIS = 28,    /**< fit ellipse: major axis size */
        F_FEATURE_MINORAXIS = 29,    /**< fit ellipse: minor axis size */
        F_FEATURE_AXISTHETA = 30,    /**< fit ellipse: axis theta */
        F_FEATURE_AXISRATIO = 31,    /**< fit ellipse: axis ratio */

        /* equivalent diameter */
        F_FEATURE_DIAMETER_EQUIDISK = 32,    /**< equivalent diameter for equal-area disk */
        F_FEATURE_DIAMETER_EQUICIRCLE = 33,    /**< equivalent diameter for equal-perimeter circle */

        /* circularity */
        F_FEATURE_CIRCULARITY1 = 34,    /**< circularity: 4 * F_PI * Area/perim^2 */
        F_FEATURE_CIRCULARITY2 = 35,    /**< circularity: perim^2/Area */
        F_FEATURE_CIRCULARITY3 = 36,    /**< circularity: min_feret_diameter^2/Area */

        /* convex hult area */
        F_FEATURE_CONVEX_AREA = 37,    /**< convex hult area */
        F_FEATURE_CONVEX_PERIM = 38,    /**< convex hult perimeter */
        F_FEATURE_CONVEX_AREARATIO = 39,    /**< convex hult area ratio */
        F_FEATURE_CONVEX_PERIMRATIO = 40,    /**< convex hult perimeter ratio */

        /* feret */
        F_FEATURE_FERET_MAX = 41,    /**< max feret diameter */
        F_FEATURE_FERET_MIN = 42,    /**< min feret diameter */
        F_FEATURE_FMAX_THETA = 43,    /**< feret max theta */
        F_FEATURE_FMIN_THETA = 44,    /**< feret min theta */

        /* distances */
        F_FEATURE_DPMIN = 45,    /**< distance between center and perimeter: min */
        F_FEATURE_DPMAX = 46,    /**< distance between center and perimeter: max */
        F_FEATURE_DPAVE = 47,    /**< distance between center and perimeter: average */
        F_FEATURE_DPSIGMA = 48,    /**< distance between center and perimeter: sigma */
        F_FEATURE_DCMAX = 49,    /**< distance between corners */
        F_FEATURE_DCMIN = 50,    /**< distance between corners */
        F_FEATURE_DCAVE = 51,    /**< distance between corners */
        F_FEATURE_DSMAX = 52,    /**< distance between sides */
        F_FEATURE_DSMIN = 53,    /**< distance between sides */
        F_FEATURE_DSAVE = 54,    /**< distance between sides */

        /* number of internal island */
        F_FEATURE_NS = 55,    /**< ROI('S') number (In contour tracking, it means the number of inner contour) */
        F_FEATURE_PERIM = 56,    /**< perimeter */
        F_FEATURE_ST = 57,    /**< ST */
        F_FEATURE_SC = 58,    /**< SC */
        F_FEATURE_HOLES = 59,    /**< number of holes */
        F_FEATURE_HRATIO = 60,    /**< holes ratio (holes area/filled area) */

        /* pixel per side */
        F_FEATURE_PPS = 61,    /**< pixel per side (perimeter/2) */

        /// <summary>
        /// The cyclic variants (62 to 64) sit apart from the raw angle features (30, 43, 44), so a
        /// range check over 41 to 44 will not pick them up.
        /// </summary>
        F_FEATURE_AXISTHETA_CYCLIC = 62,    /**< cyclic value of AXISTHETA */
        F_FEATURE_FMAX_THETA_CYCLIC = 63,    /**< cyclic value of FMAX_THETA */
        F_FEATURE_FMIN_THETA_CYCLIC = 64,    /**< cyclic value of FMIN_THETA */

        /* third moment */
        F_FEATURE_M30 = 65,    /**< M30 */
        F_FEATURE_M03 = 66,    /**< M03 */
        F_FEATURE_M21 = 67,    /**< M21 */
        F_FEATURE_M12 = 68,    /**< M12 */

        /* moment: centered moment */
        F_FEATURE_MG20 = 69,    /**< Centered moment(m20) */
        F_FEATURE_MG02 = 70,    /**< Centered moment(m02) */
        F_FEATURE_MG11 = 71,    /**< Centered moment(m11) */
        F_FEATURE_MG30 = 72,    /**< Centered moment(m30) */
        F_FEATURE_MG03 = 73,    /**< Centered moment(m03) */
        F_FEATURE_MG21 = 74,    /**< Centered moment(m21) */
        F_FEATURE_MG12 = 75,    /**< Centered moment(m12) */

        /* moment: central normalized nonlinear moment */
        F_FEATURE_HU_MOMENT0 = 76,    /**< central normalized moment: m20+m02 */
        F_FEATURE_HU_MOMENT1 = 77,    /**< central normalized moment: (m20-m02)^2+4*m11^2 */
        F_FEATURE_HU_MOMENT2 = 78,    /**< central normalized moment: (m30-3*m12)^2+(3*m21-m03)^2 */
        F_FEATURE_HU_MOMENT3 = 79,    /**< central normalized moment: (m30+m12)^2+(m21+m03)^2 */
        F_FEATURE_HU_MOMENT4 = 80,    /**< central normalized moment */
        F_FEATURE_HU_MOMENT5 = 81,    /**< central normalized moment */
        F_FEATURE_HU_MOMENT6 = 82,    /**< central normalized moment */
    }

    /// <summary>
    /// This is a bit mask: NUMERIC|CAPITAL gives 3, and all four classes give 15. ANY is 0, so
    /// HasFlag(F_PRC_CHAR_ANY) is always true and cannot be used to test for it; compare the value
    /// with == instead.
    /// </summary>
    [System.Flags]
    public enum f_prc_char_type
    {
        F_PRC_CHAR_ANY = 0,
        F_PRC_CHAR_NUMERIC = 1,
        F_PRC_CHAR_CAPITAL = 2,
        F_PRC_CHAR_SMALL = 4,
        F_PRC_CHAR_SYMBOL = 8,
    }

    public enum f_prc_bin_method
    {
        F_PRC_BIN_FIX = 0, /**< Fixed threshold (thres) */
        F_PRC_BIN_OHTU = 1, /**< Ohtu's method */
        F_PRC_BIN_SAUVOLA = 2, /**< Sauvola's method */
        F_PRC_BIN_SHIFT_AVERAGE = 3  /**< Niblack's method */
    }

    public enum f_prc_read_type
    {
        F_PRC_READ_ACCEPT = 0,
        F_PRC_READ_SUPPRESS = 1,
        F_PRC_READ_IGNORE = 2,
    }

    public enum f_prc_reco_mode
    {
        F_PRC_RECO_NORMAL = 0,     /**< Normal recognition */
        F_PRC_RECO_QUALITY = 1,     /**< Quality priorization recognition */
    }

    /// <summary>
    /// Values start at 2, so default(f_se_shape), which is 0, names no member.
    /// </summary>
    public enum f_se_shape
    {
        F_SE_LINE_FSLASH = 2, /**< '/': slash shape structure element. ex[3x3]... 0 0 1 / 0 1 0 / 1 0 0 */
        F_SE_LINE_BSLASH = 3, /**< '\': back-slash shape structure element. ex[3x3]... 1 0 0 / 0 1 0 / 0 0 1 */
        F_SE_LINE_VLINE = 4, /**< vertical line structure element, ex[3x3]... 0 1 0 / 0 1 0 / 0 1 0 */
        F_SE_LINE_HLINE = 5, /**< horizontal line structure element, ex[3x3]... 0 0 0 / 1 1 1 / 0 0 0 */
        F_SE_LINE_CROSS = 6 /**< corss shape structure element, ex[3x3]... 0 1 0 / 1 1 1 / 0 1 0 */
    }

    /// <summary>
    /// Golay pairs come in 4- and 8-connected versions. Even values are the 4 forms and odd values
    /// the 8 forms.
    /// </summary>
    public enum f_paired_se
    {
        F_SE_GOLAY_L4 = 0,
        F_SE_GOLAY_L8 = 1,
        F_SE_GOLAY_E4 = 2,
        F_SE_GOLAY_E8 = 3,
        F_SE_GOLAY_I4 = 4,
        F_SE_GOLAY_I8 = 5,
    }

    public enum f_nn_func_type
    {
        F_NN_LINEAR_FUNC = 0,
        F_NN_SIGMOID_FUNC = 1,
        F_NN_TANH_FUNC = 2,
    }

    public enum fie_calib_model_type
    {
        F_CALIB_MODEL_NONE = 0,
        F_CALIB_MODEL_CIRCLE = 1,
    }

    /// <summary>
    /// These values are distinct powers of two even though the enum has no [Flags] attribute.
    /// Whether the native side accepts combined values cannot be seen here. default is 0, which
    /// names no member.
    /// </summary>
    public enum f_sampling_mode
    {
        F_SAMPLING_NN = 1,
        F_SAMPLING_BILINEAR = 2,
        F_SAMPLING_CUBIC = 4,
        F_SAMPLING_LANCZOS = 8,
        F_SAMPLING_SUPER = 16,
        F_SAMPLING_ADAPT = 32,
    }

    public enum f_sobel_mode
    {
        F_SOBEL_X_MODE = 0, /**< sobel edge mode of x direction */
        F_SOBEL_Y_MODE = 1, /**< sobel edge mode of y direction */
        F_SOBEL_XY_MODE = 2, /**< sobel edge mode of xy synthetic */
        /// <summary>
        /// Per the comment, this mode yields a magnitude even where the raw x and y edge responses
        /// can be negative.
        /// </summary>
        F_SOBEL_SQRT_MODE = 3  /**< sobel edge mode of sqrt(x_edge^2 + y_edge^2) : Raw edge image can be negative. not available oprform */
    }

    /// <summary>
    /// Numbering starts at 1, so 0 names no member, and these values differ from the compression
    /// codes in the TIFF file format.
    /// </summary>
    public enum f_tiff_compression
    {
        F_TIFF_COMPRESSION_NONE = 1,        /**< uncompressed */
        F_TIFF_COMPRESSION_DEFLATE = 2,    /**< deflate */
        F_TIFF_COMPRESSION_JPEG = 3,        /**< jpeg */
        F_TIFF_COMPRESSION_CCITTFAX3 = 4,   /**< ccitt group3 fax encoding */
        F_TIFF_COMPRESSION_CCITTFAX4 = 5,   /**< ccitt group4 fax encoding */
    }

    /// <summary>
    /// The values 100 and 101 are passed through as given and must not be renumbered to 0 and 1.
    /// </summary>
    public enum f_qr_mode
    {
        F_QR_NORMAL_EFFORT = 100,
        F_QR_MAXIMUM_EFFORT = 101,
    }

    /// <summary>
    /// SHIFT_AVERAGE (0) and SHIFT_AVERAGE_OFFSET (3) carry the same description but are separate
    /// values to the native side.
    /// </summary>
    public enum f_qr_binarize_mode
    {
        F_QR_BIN_SHIFT_AVERAGE = 0, /**< (moving avg. + offset) */
        F_QR_BIN_FIX = 1, /**< fixed threshold */
        F_QR_BIN_DISCRIMINATION = 2, /**< yang xin's discrimination */
        F_QR_BIN_SHIFT_AVERAGE_OFFSET = 3, /**< (moving avg. + offset) */
        F_QR_BIN_KITTLER = 4, /**< Kittler's method */
    }

    /// <summary>
    /// The single-bit values 0x08 to 0x80 follow the filter bit masks used by libpng. Sending any
    /// value except the five listed here depends on how the native side handles it.
    /// </summary>
    public enum f_png_filter
    {
        F_PNG_FILTER_NONE = 0x08,
        F_PNG_FILTER_SUB = 0x10,
        F_PNG_FILTER_UP = 0x20,
        F_PNG_FILTER_AVG = 0x40,
        F_PNG_FILTER_PAETH = 0x80,
    }

    /// <summary>
    /// 0 and 3 match the zlib strategy numbers Z_DEFAULT_STRATEGY and Z_RLE. Intermediate
    /// strategies have no member.
    /// </summary>
    public enum f_png_strategy
    {
        F_PNG_STRATEGY_DEFAULT = 0,
        F_PNG_STRATEGY_RLE = 3
    }
}
