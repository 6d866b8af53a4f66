/*
 * Declares the native memory layouts of the display, the GDI objects and the figures, for pointer
 * access from the thunks. Figure records embed CFvGdiFigure first, so a pointer to any of them can
 * be cast to CFvGdiFigure* for the shared figure functions and release hook. Pen, brush and focus
 * mark are separate records a figure points to, while a string embeds its font by value.
 * Sequential layouts depend on field order and packing, and explicit ones on fixed offsets.
 * Reordering or resizing a field moves everything after it.
 */
using System;
using System.Runtime.InteropServices;

// Native records of the display and the GDI figures. Every record starts with the common
// CFvObject header; a figure record is 208 bytes of CFvGdiFigure followed by its own fields.
namespace FVCL.GDI
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiObject
	{
		public CFvObject Header;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiPen
	{
		public CFvObject Header;
		public uint Style;
		public uint Color;
		public uint Width;
	}

	/// <summary>
	/// Pack = 4 keeps Pattern right after Hatch with no padding to 8 bytes, which the focus mark
	/// offsets depend on.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public unsafe struct CFvGdiBrush
	{
		public CFvObject Header;
		public uint Style;
		public uint Color;
		public uint Hatch;
		public void* Pattern;
	}

	/// <summary>Pen at 16 and brush at 44 are where CFviFocusMarkParam looks for them.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct CFvFocusMarkParam
	{
		/// <summary>
		/// With a 16-byte header and 4-byte packing, the embedded pen ends at 16 + 16 + 3 * 4 = 44,
		/// where the brush begins.
		/// </summary>
		public CFvObject Header;
		public CFvGdiPen Pen;
		public CFvGdiBrush Brush;
		public int BkMode;
		public uint BkColor;
		public int Size;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGdiFontW
	{
		public CFvObject Header;
		public int Height;
		public int Width;
		public int Escapment;
		public int Orientation;
		public int Weight;
		public sbyte Italic;
		public sbyte Underline;
		public sbyte StrikeOut;
		public FVIL.GDI.Charset Charset;
		public FVIL.GDI.OutPrecision OutPrecision;
		public FVIL.GDI.ClipPrecision ClipPrecision;
		public FVIL.GDI.FontQuality Quality;
		public FVIL.GDI.FontPitch PitchAndFamily;
		/// <summary>
		/// 32 UTF-16 units inline; SetFaceName writes at most 31 characters and a terminating zero.
		/// </summary>
		public fixed char FaceName[32];
	}

	/// <summary>The part every figure record starts with (208 bytes).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 208)]
	public unsafe struct CFvGdiFigure
	{
		/// <summary>
		/// Nothing is named past offset 104, yet the fixed 208-byte size makes each derived
		/// record's own fields start at 208.
		/// </summary>
		[FieldOffset(0)] public CFvObject Header;
		/// <summary>
		/// Pen, brush and focus mark point to records that GdiFigureInit allocates and
		/// GdiFigureRelease frees; Initialized tells whether they are set.
		/// </summary>
		[FieldOffset(16)] public CFvGdiPen* Pen;
		[FieldOffset(24)] public CFvGdiBrush* Brush;
		[FieldOffset(32)] public CFvFocusMarkParam* FocusMark;
		[FieldOffset(40)] public FVCL.Data.CFvPoint Axis;
		/// <summary>
		/// SetAngle stores its argument here unconverted, unlike CFvAngle, which holds radians.
		/// </summary>
		[FieldOffset(72)] public double Angle;
		[FieldOffset(80)] public int Enable;
		[FieldOffset(84)] public int Select;
		[FieldOffset(88)] public int BkMode;
		[FieldOffset(92)] public uint BkColor;
		[FieldOffset(96)] public int AxisVisible;
		[FieldOffset(100)] public int Initialized;
	}

	/// <summary>Two points: line segment, rectangle and anchor.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiLineSegment
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint St;
		public FVCL.Data.CFvPoint Ed;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiRectangle
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint St;
		public FVCL.Data.CFvPoint Ed;
		public int FillEnable;
		public uint FillColor;
		public byte FillAlpha;
		public int RoundW;
		public int RoundH;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiAnchor
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint St;
		public FVCL.Data.CFvPoint Ed;
		public int Style;
		public int Width;
		public int Height;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGdiPolyline
	{
		public CFvGdiFigure Base;
		/// <summary>
		/// Count pairs in use out of Capacity allocated; Points is an unmanaged buffer of 16 bytes
		/// a pair, freed by GdiPolylineRelease.
		/// </summary>
		public int Count;
		public int Capacity;
		/// <summary>X, Y pairs.</summary>
		public double* Points;
		public int Close;
		public int FillEnable;
		public uint FillColor;
		public byte FillAlpha;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGdiPoints
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint BasePosition;
		/// <summary>
		/// Count pairs in use out of Capacity; the buffer belongs to the record and is freed by
		/// CFviGdiPoints.Release.
		/// </summary>
		public int Count;
		public int Capacity;
		/// <summary>X, Y pairs relative to BasePosition.</summary>
		public double* Points;
		/// <summary>
		/// A FigureStyle value; the managed setter refuses undefined ones.
		/// </summary>
		public int Style;
		public double SizeX;
		public double SizeY;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGdiStringW
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint Position;
		/// <summary>
		/// Null-terminated UTF-16 text allocated by GdiStringSetText and freed in GdiStringRelease;
		/// GetText never hands out null.
		/// </summary>
		public char* Text;
		public uint Color;
		public uint Align;
		public int Scaling;
		/// <summary>
		/// Held by value; GetFont takes a zero Height with an empty face name as unset and fills it
		/// from the default font.
		/// </summary>
		public CFvGdiFontW Font;
		/// <summary>Magnification of the latest drawing, at which Bounds measures the text (0 before it: 1).</summary>
		public double Magnification;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiPoint
	{
		public CFvGdiFigure Base;
		public double X;
		public double Y;
		public int Style;
		public int Width;
		public int Height;
	}

	/// <summary>a, b, c of a*x + b*y + c = 0 at 208, 216, 224.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiLine
	{
		public CFvGdiFigure Base;
		public double A;
		public double B;
		public double C;
		public int Width;
		public int Height;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiCircle
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint Center;
		public double Radius;
		public int FillEnable;
		public uint FillColor;
		public byte FillAlpha;
		/// <summary>
		/// Arc limits in radians; the circle thunks convert to and from degrees.
		/// </summary>
		public FVCL.Data.CFvAngle ArcSt;
		public FVCL.Data.CFvAngle ArcEd;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiEllipse
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint Center;
		public double RadiusX;
		public double RadiusY;
		public double StAngle;
		public double EdAngle;
		public FVCL.Data.CFvAngle ArcSt;
		public FVCL.Data.CFvAngle ArcEd;
		public int FillEnable;
		public uint FillColor;
		public byte FillAlpha;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiArc
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint Center;
		public double RadiusX;
		public double RadiusY;
		public FVCL.Data.CFvAngle St;
		public FVCL.Data.CFvAngle Ed;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvOverlay
	{
		public CFvObject Header;
	}

	/// <summary>View geometry: display rectangle edges at 224/232 and 256/264.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 272)]
	public struct CFvDisplayInfo
	{
		/// <summary>
		/// Only the fields used are named; the explicit size fixes the block at 272 bytes so
		/// Control follows at the right place in CFvDisplay.
		/// </summary>
		[FieldOffset(224)] public double Left;
		[FieldOffset(232)] public double Top;
		[FieldOffset(256)] public double Right;
		[FieldOffset(264)] public double Bottom;
	}

	/// <summary>Cursor control: control point at 208/216.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 224)]
	public struct CFvDisplayControl
	{
		[FieldOffset(208)] public double X;
		[FieldOffset(216)] public double Y;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvDisplay
	{
		public CFvObject Header;
		public int Allocated;
		public int HalftoneMode;
		public void* Image;
		public double Magnification;
		public int PixelMode;
		public uint DisplayChannel;
		public int BackBufferMode;
		public int BackWidth;
		public int BackHeight;
		public int ImageWidth;
		public int ImageHeight;
		public int BkMode;
		public uint BkColor;
		public byte MaskAlpha;
		public int MaskEnable0;
		public int MaskEnable1;
		public uint MaskColor0;
		public uint MaskColor1;
		/// <summary>
		/// The background brush is embedded by value, whereas figures point to theirs.
		/// </summary>
		public CFvGdiBrush Background;
		public CFvDisplayInfo Info;
		public CFvDisplayControl Control;
	}
}
