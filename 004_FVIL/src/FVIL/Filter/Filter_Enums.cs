namespace FVIL.Filter
{
	/// <summary>How pixels outside the image are taken (the engine's f_border_mode codes).</summary>
	public enum BorderMode
	{
		/// <summary>The border pixels of the destination are not processed.</summary>
		None = 0,
		/// <summary>Outside pixels are 0.</summary>
		Zero = 1,
		/// <summary>Outside pixels are BorderValue.</summary>
		Value = 2,
		/// <summary>Outside pixels repeat the nearest edge pixel.</summary>
		Continuous = 3,
		/// <summary>The image repeats periodically.</summary>
		Repeat = 4,
		/// <summary>Mirrored, the edge pixel repeated (c b a | a b c).</summary>
		Mirror1 = 5,
		/// <summary>Mirrored about the edge pixel (c b | a | b c).</summary>
		Mirror2 = 6,
	}

	/// <summary>Gaussian computation (both give the same result).</summary>
	public enum ProcMode
	{
		FIR = 0,
		IIR = 1,
	}

	/// <summary>Laplacian neighbourhood.</summary>
	public enum MatrixType
	{
		/// <summary>0 1 0 / 1 -4 1 / 0 1 0</summary>
		Neighbor4 = 4,
		/// <summary>1 1 1 / 1 -8 1 / 1 1 1</summary>
		Neighbor8 = 8,
	}

	/// <summary>What a Sobel or Prewitt filter outputs.</summary>
	public enum SobelCalcMode
	{
		/// <summary>The x derivative.</summary>
		X = 0,
		/// <summary>The y derivative.</summary>
		Y = 1,
		/// <summary>|x| + |y|.</summary>
		XY = 2,
		/// <summary>sqrt(x^2 + y^2).</summary>
		Sqrt = 3,
	}

	/// <summary>Direction of a one-dimensional derivative.</summary>
	public enum DerivativeDirection
	{
		X = 0,
		Y = 1,
	}

	/// <summary>How the Canny hysteresis thresholds are given.</summary>
	public enum CannyEdgeThresholdMode
	{
		/// <summary>RatioThresholdL/H times the largest gradient magnitude.</summary>
		Ratio = 0,
		/// <summary>MagThresholdL/H as gradient magnitudes.</summary>
		Magnitude = 1,
	}

	/// <summary>Distance of the distance transform (the engine's f_distance_transform_mode codes).</summary>
	public enum DistanceTransformMode
	{
		ChessBoard = 1,
		CityBlock = 2,
		EuclideanApproximation = 3,
		Euclidean = 4,
	}

	/// <summary>Output of the Prewitt filter.</summary>
	public enum PrewittCalcMode
	{
		X = 0,
		Y = 1,
		XY = 2,
		Sqrt = 3,
	}

	/// <summary>Output of the Kirsch compass filter.</summary>
	public enum KirschCalcMode
	{
		/// <summary>The largest of the 8 responses.</summary>
		Max = 0,
		/// <summary>The largest absolute response.</summary>
		AbsMax = 1,
	}

	/// <summary>Output of the Robinson compass filter.</summary>
	public enum RobinsonCalcMode
	{
		/// <summary>The largest of the 8 responses.</summary>
		Max = 0,
		/// <summary>The largest absolute response.</summary>
		AbsMax = 1,
	}

	/// <summary>Border modes of the M x N median (the BorderMode codes without a value).</summary>
	public enum MedianMxNBorderMode
	{
		None = 0,
		Zero = 1,
		Continuous = 3,
		Repeat = 4,
		Mirror1 = 5,
		Mirror2 = 6,
	}

	/// <summary>Colour of the objects (lines, figures) a filter works on.</summary>
	public enum ObjectColor
	{
		Black = 0,
		White = 1,
		BlackOrWhite = 2,
	}

	/// <summary>Object colour of the B filter.</summary>
	public enum BFilterColor
	{
		Black = 0,
		White = 1,
	}

	/// <summary>Direction of the runs the B filter removes.</summary>
	public enum BFilterDirect
	{
		Horz = 0,
		Vert = 1,
		Both = 2,
	}

	/// <summary>Lines the Steger filter detects.</summary>
	public enum LineMode
	{
		Bright = 0,
		Dark = 1,
		Both = 2,
	}

	/// <summary>Connectivity of the thinned lines.</summary>
	public enum ThinningMode
	{
		Connect8 = 0,
		Connect4 = 1,
	}
}
