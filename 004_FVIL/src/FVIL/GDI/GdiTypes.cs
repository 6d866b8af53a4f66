using System;
using System.Drawing;
using System.Windows.Forms;
using FVIL.Data;

namespace FVIL.GDI
{
	/// <summary>Background mode of text and hatched brushes (GDI values).</summary>
	public enum BkMode
	{
		Transparent = 1,
		Opaque = 2,
	}

	/// <summary>How the display composes a frame.</summary>
	public enum BackBufferMode
	{
		None = 0,
		DoubleBuffer = 1,
	}

	/// <summary>How a multi-channel image is shown.</summary>
	public enum PixelMode
	{
		/// <summary>Three channels are packed into one colour picture.</summary>
		Packing = 0,
		Merge = Packing,
		/// <summary>Only the display channel is shown.</summary>
		PassBack = 1,
	}

	/// <summary>Brush styles (GDI values).</summary>
	public enum BrushStyle
	{
		Solid = 0,
		Null = 1,
		Hollow = Null,
		Hatch = 2,
		Horizontal = Hatch,
		Pattern = 3,
		DIBPattern = 5,
	}

	/// <summary>Hatch styles (GDI values).</summary>
	public enum HatchStyle
	{
		Horizontal = 0,
		Vertical = 1,
		FDiagonal = 2,
		BDiagonal = 3,
		Cross = 4,
		DiagCross = 5,
	}

	/// <summary>Pen styles (GDI values).</summary>
	public enum PenStyle
	{
		Solid = 0,
		Dash = 1,
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4,
		None = 5,
		InsideFrame = 6,
	}

	/// <summary>Mark of a point figure.</summary>
	public enum FigureStyle
	{
		Dot = 0,
		Cross = 1,
		XCross = 2,
		Rectangle = 3,
		Ellipse = 4,
	}

	/// <summary>Part of a figure under the mouse: edge bits, body and handles.</summary>
	[Flags]
	public enum RectPosition
	{
		None = 0,
		NULL = None,
		Left = 1,
		LEFT = Left,
		Top = 2,
		TOP = Top,
		Right = 4,
		Bottom = 8,
		BOTTOM = Bottom,
		LeftTop = Left | Top,
		TopLeft = LeftTop,
		RightTop = Right | Top,
		TopRight = RightTop,
		LeftBottom = Left | Bottom,
		BottomLeft = LeftBottom,
		RightBottom = Right | Bottom,
		BottomRight = RightBottom,
		ALL = Left | Top | Right | Bottom,
		Center = 16,
		Handle = Center,
		CenterLeft = Center | Left,
		TopCenter = Center | Top,
		CenterRight = Center | Right,
		BottomCenter = Center | Bottom,
		Rotate = 32,
		Tan = 64,
		LOCK = 128,
	}

	/// <summary>Grip positions of the processing area.</summary>
	[Flags]
	public enum FviGrippedPosition
	{
		NONE = 0,
		MiddleLeft = 1,
		TopCenter = 2,
		MiddleRight = 4,
		BottomCenter = 8,
		TopLeft = MiddleLeft | TopCenter,
		TopRight = MiddleRight | TopCenter,
		BottomLeft = MiddleLeft | BottomCenter,
		BottomRight = MiddleRight | BottomCenter,
		Center = 15,
		GroupMask = 15,
	}

	/// <summary>Horizontal text alignment (GDI TA_* values).</summary>
	[Flags]
	public enum TextAlign
	{
		NoUpdateCP = 0x0000,
		UpdateCP = 0x0001,
		Left = 0x0000,
		Right = 0x0002,
		Center = 0x0006,
		Top = 0x0000,
		Bottom = 0x0008,
		Baseline = 0x0018,
		TopRight = Top | Right,
		BottomRight = Bottom | Right,
	}

	/// <summary>Where a figure coordinate sits on a pixel, and how overlays follow the image.</summary>
	public enum ScalingMode
	{
		/// <summary>Image coordinates name the top-left corner of a pixel.</summary>
		TopLeft = 0,
		None = TopLeft,
		Unit = TopLeft,
		PlanarScaling = TopLeft,
		/// <summary>Image coordinates name the centre of a pixel.</summary>
		Center = 1,
		DoShiftControl = Center,
		EnlargeProportional = Center,
		NearestNeighbor = Center,
		Impact = Center,
	}

	/// <summary>How overlays are copied.</summary>
	public enum CopyMode
	{
		Shallow = 0,
		Deep = 1,
	}

	/// <summary>Raster operations (GDI values).</summary>
	public enum RasterOperation : uint
	{
		SrcCopy = 0x00CC0020,
		SrcPaint = 0x00EE0086,
		SrcAnd = 0x008800C6,
		SrcInvert = 0x00660046,
	}

	/// <summary>Font pitch and family (GDI values).</summary>
	[Flags]
	public enum FontPitch : byte
	{
		Default = 0,
		Fixed = 1,
		Variable = 2,
	}

	/// <summary>Font weight (GDI values).</summary>
	public enum FontWeight
	{
		DontCare = 0,
		Thin = 100,
		Light = 300,
		Normal = 400,
		Bold = 700,
		Heavy = 900,
	}

	/// <summary>Character set (GDI values).</summary>
	public enum Charset : byte
	{
		Ansi = 0,
		Default = 1,
		ShiftJIS = 128,
	}

	/// <summary>Output precision (GDI values).</summary>
	public enum OutPrecision : byte
	{
		Default = 0,
		TrueType = 4,
	}

	/// <summary>Clip precision (GDI values).</summary>
	public enum ClipPrecision : byte
	{
		Default = 0,
	}

	/// <summary>Font quality (GDI values).</summary>
	public enum FontQuality : byte
	{
		Default = 0,
		Draft = 1,
		Proof = 2,
		NonAntialiased = 3,
		Antialiased = 4,
	}

	/// <summary>What the mask cursor does.</summary>
	public enum MaskCursorMode
	{
		Pen = 0,
		Write = Pen,
		Eraser = 1,
		Erase = Eraser,
	}

	/// <summary>Where the centre mark of a registered pattern is placed.</summary>
	public enum CenterMarkPosition
	{
		Center = 0,
		TopLeft = 1,
		Manual = 2,
		Free = Manual,
	}

	/// <summary>What a figure overlay reports. The pattern-registration names are the same events.</summary>
	public enum FigureEventType
	{
		LeaveFigure = 0,
		GripFigure = 1,
		MouseGrip = 2,
		UnMouseGrip = 3,
		MoveFigure = 4,
		ModifyFigure = 5,
		RotateFigure = 6,
		MoveAxis = 7,
		Down = 8,
		Up = 9,
		Move = 10,
		FigureMoving = MoveFigure,
		FigureSizing = ModifyFigure,
		FigureMoved = UnMouseGrip,
		FigureSized = 11,
	}

	/// <summary>What dragging a figure's grip does.</summary>
	public enum FigureHandlingMode
	{
		Resize = 0,
		Rotate = 1,
		Transform = 2,
	}

	/// <summary>Handler of figure events.</summary>
	public delegate void FigureEventHandler(object sender, FigureEventArgs e);

	/// <summary>Mouse state while a figure is edited.</summary>
	[Serializable]
	public struct MouseInfo
	{
		public CFviGdiFigure Figure;
		public bool IsGrippedBody;
		public bool IsGrippedAxis;
		public int GripPosition;
		/// <summary>Image point where the grip started.</summary>
		public CFviPoint Origin;
		/// <summary>Device point of the last event.</summary>
		public Point Current;
		/// <summary>Figure position, axis and angle when the grip started.</summary>
		public CFviPoint Position;
		public CFviPoint Axis;
		public CFviAngle Angle;
		public CFviRectangle ClipRect;
	}

	/// <summary>Keyboard state of the last key event.</summary>
	[Serializable]
	public struct KeyboardInfo
	{
		public bool IsDown;
		public bool Alt;
		public bool Control;
		public bool Shift;
		public Keys KeyCode;
		public Keys KeyData;
		public int KeyValue;
	}

	/// <summary>Editing a figure with the mouse.</summary>
	public interface IFviFigureHandling
	{
		void ChangeCursor(object sender, MouseEventArgs e, int grip_position);
		bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info);
		bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info);
		bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info);
	}
}

namespace FVIL.GDI
{
	/// <summary>Error codes the GDI classes raise under this name.</summary>
	internal static class CFviError
	{
		public const int FVIERROR_ERROR_OCCURED = FVIL.ErrorCode.INVALID_PARAMETER;
	}
}
