/*
 * Accessors over native figure records reached through raw pointers. The style and size setters
 * for points, lines and anchors check their arguments and report a rejection with false. The
 * point-list class throws CFviException instead. Angle accessors convert between the radians held
 * in CFvAngle and degrees. The point list owns an unmanaged buffer of interleaved X, Y doubles
 * that Resize grows. Its Release frees that buffer before handing the record to the shared figure
 * release, which frees the pen, brush and focus mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using FVCL;
using FVCL.Data;
using FVCL.GDI;
using FVIL.Data;

namespace FVCL.GDI
{
	/// <summary>Point figure thunks.</summary>
	internal static unsafe class Module1
	{
		internal static int fvcxCGdiPoint_GetStyle(CFvGdiPoint* p) { return p->Style; }
		/// <summary>
		/// Accepts only values defined in FVIL.GDI.FigureStyle; for any other integer the record is
		/// left unchanged and false is returned.
		/// </summary>
		internal static bool fvcxCGdiPoint_PutStyle(CFvGdiPoint* p, int style)
		{
			if (!Enum.IsDefined(typeof(FVIL.GDI.FigureStyle), style)) return false;
			p->Style = style;
			return true;
		}
		/// <summary>
		/// Zero is accepted for either dimension; only a negative value is refused, and then
		/// neither field is written.
		/// </summary>
		internal static bool fvcxCGdiPoint_Resize(CFvGdiPoint* p, int width, int height)
		{
			if (width < 0 || height < 0) return false;
			p->Width = width; p->Height = height;
			return true;
		}
		/// <summary>
		/// Delegates to the shared rounder, which rounds halves away from zero: 2.5 gives 3, -2.5
		/// gives -3, 2.4 gives 2.
		/// </summary>
		internal static int fvcxFvsrndL(double v) { return global::Module1.RoundToInt(v); }
	}
}

namespace FVIL.GDI
{
	/// <summary>Ellipse and line thunks the figure files call as global.*.</summary>
	internal static unsafe class global
	{
		/// <summary>
		/// Negative width or height returns false and leaves both fields as they were.
		/// </summary>
		internal static bool CFvGdiLine_SetSize(CFvGdiLine* p, int width, int height)
		{
			if (width < 0 || height < 0) return false;
			p->Width = width; p->Height = height;
			return true;
		}
		/// <summary>
		/// The flag is held as an int, 1 for true and 0 for false; the getter treats any nonzero
		/// value as true.
		/// </summary>
		internal static void CFvGdiEllipse_SetFillEnable(CFvGdiEllipse* p, bool v) { p->FillEnable = v ? 1 : 0; }
		internal static bool CFvGdiEllipse_GetFillEnable(CFvGdiEllipse* p) { return p->FillEnable != 0; }
		internal static void CFvGdiEllipse_SetFillColor(CFvGdiEllipse* p, uint v) { p->FillColor = v; }
		internal static uint CFvGdiEllipse_GetFillColor(CFvGdiEllipse* p) { return p->FillColor; }
		internal static void CFvGdiEllipse_SetFillAlpha(CFvGdiEllipse* p, byte v) { p->FillAlpha = v; }
		internal static byte CFvGdiEllipse_GetFillAlpha(CFvGdiEllipse* p) { return p->FillAlpha; }
		/// <summary>
		/// Returns the address of the angle inside the record, not a copy, so writing through it
		/// changes the ellipse itself and the pointer is only good while the record is.
		/// </summary>
		internal static CFvAngle* CFvGdiEllipse_GetArcStAngle(CFvGdiEllipse* p) { return &p->ArcSt; }
		internal static CFvAngle* CFvGdiEllipse_GetArcEdAngle(CFvGdiEllipse* p) { return &p->ArcEd; }
	}

	/// <summary>Angle record value as the ellipse reads it (degrees).</summary>
	internal static unsafe class CFvMath
	{
		/// <summary>
		/// Converts the stored radians to degrees: a radian value of PI/2 gives 90.
		/// </summary>
		internal static double CFvAngle_GetValue(CFvAngle* angle) { return angle->Radian * 180.0 / System.Math.PI; }
	}

	public unsafe partial class CFviGdiCircle
	{
		static bool CFvGdiCircle_GetFillEnable(CFvGdiCircle* p) { return p->FillEnable != 0; }
		static void CFvGdiCircle_SetFillEnable(CFvGdiCircle* p, bool v) { p->FillEnable = v ? 1 : 0; }
		static uint CFvGdiCircle_GetFillColor(CFvGdiCircle* p) { return p->FillColor; }
		static void CFvGdiCircle_SetFillColor(CFvGdiCircle* p, uint v) { p->FillColor = v; }
		static byte CFvGdiCircle_GetFillAlpha(CFvGdiCircle* p) { return p->FillAlpha; }
		static void CFvGdiCircle_SetFillAlpha(CFvGdiCircle* p, byte v) { p->FillAlpha = v; }
		static CFvAngle* CFvGdiCircle_GetArcStAngle(CFvGdiCircle* p) { return &p->ArcSt; }
		static CFvAngle* CFvGdiCircle_GetArcEdAngle(CFvGdiCircle* p) { return &p->ArcEd; }
		/// <summary>
		/// Degrees in, radians stored: 90 becomes about 1.5708, and CFvAngle_GetDegree converts
		/// back the same way.
		/// </summary>
		static void CFvGdiCircle_SetArcStAngle(CFvGdiCircle* p, double degree) { p->ArcSt.Radian = degree * System.Math.PI / 180.0; }
		static void CFvGdiCircle_SetArcEdAngle(CFvGdiCircle* p, double degree) { p->ArcEd.Radian = degree * System.Math.PI / 180.0; }
		static double CFvAngle_GetDegree(CFvAngle* angle) { return angle->Radian * 180.0 / System.Math.PI; }
	}

	public unsafe partial class CFviGdiAnchor
	{
		static int CFvGdiAnchor_GetStyle(CFvGdiAnchor* p) { return p->Style; }
		/// <summary>
		/// Rejects undefined FigureStyle values with false rather than an exception, leaving Style
		/// unchanged.
		/// </summary>
		static bool CFvGdiAnchor_SetStyle(CFvGdiAnchor* p, int style)
		{
			if (!Enum.IsDefined(typeof(FigureStyle), style)) return false;
			p->Style = style;
			return true;
		}
		/// <summary>
		/// Packs the two int fields into a System.Drawing.Size; the setter below refuses negatives,
		/// so a record sized only through it holds no negative size.
		/// </summary>
		static Size CFvGdiAnchor_GetSize(CFvGdiAnchor* p) { return new Size(p->Width, p->Height); }
		static bool CFvGdiAnchor_SetSize(CFvGdiAnchor* p, int width, int height)
		{
			if (width < 0 || height < 0) return false;
			p->Width = width; p->Height = height;
			return true;
		}
	}

	/// <summary>Point list: points are kept relative to BasePosition.</summary>
	public unsafe partial class CFviGdiPoints
	{
		/// <summary>
		/// Number of points in use, which can be below the allocated Capacity after a shrinking
		/// Resize.
		/// </summary>
		public virtual int Count { get { return _fvcl()->Count; } }

		public virtual CFviPoint BasePosition
		{
			get { return new CFviPoint(_fvcl()->BasePosition.X, _fvcl()->BasePosition.Y); }
			set { _fvcl()->BasePosition.X = value.X; _fvcl()->BasePosition.Y = value.Y; }
		}

		public virtual FigureStyle Style
		{
			get { return (FigureStyle)_fvcl()->Style; }
			set
			{
				// An undefined enum value raises INVALID_PARAMETER here, where the record-level
				// thunks return false.
				if (!Enum.IsDefined(typeof(FigureStyle), value))
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPoints::Style::set");
				_fvcl()->Style = (int)value;
			}
		}

		/// <summary>Mark size (width, height).</summary>
		public virtual CFviPoint Size
		{
			get { return new CFviPoint(_fvcl()->SizeX, _fvcl()->SizeY); }
			set { _fvcl()->SizeX = value.X; _fvcl()->SizeY = value.Y; }
		}

		/// <summary>
		/// Point i occupies doubles 2i and 2i+1: index 3 reads Points[6] for X and Points[7] for Y.
		/// Indices from Count up to Capacity are refused even though that memory exists.
		/// </summary>
		public virtual CFviPoint this[int index]
		{
			get
			{
				CFvGdiPoints* p = _fvcl();
				if (index < 0 || index >= p->Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPoints::Item::get");
				return new CFviPoint(p->Points[index * 2], p->Points[index * 2 + 1]);
			}
			set
			{
				CFvGdiPoints* p = _fvcl();
				if (index < 0 || index >= p->Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPoints::Item::set");
				p->Points[index * 2] = value.X;
				p->Points[index * 2 + 1] = value.Y;
			}
		}

		/// <summary>
		/// Grows the buffer to exactly size points when needed, keeps existing points, zeroes added
		/// ones and sets Count; a shrink only lowers Count and keeps the allocation.
		/// </summary>
		public virtual void Resize(int size)
		{
			if (size < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPoints::Resize");
			CFvGdiPoints* p = _fvcl();
			if (size > p->Capacity)
			{
				// 16 bytes a point, one double each for X and Y: Resize(5) from a capacity of 3
				// allocates 80 bytes and copies the 6 existing doubles before the old buffer is
				// freed.
				double* n = (double*)Marshal.AllocHGlobal(size * 16);
				for (int i = 0; i < p->Count * 2; i++) n[i] = p->Points[i];
				if (p->Points != null) Marshal.FreeHGlobal((IntPtr)p->Points);
				p->Points = n;
				p->Capacity = size;
			}
			// Starts at the old Count, so on a shrink the loop does not run, and on growth only
			// the added pairs are zeroed, including slots left from an earlier larger size.
			for (int i = p->Count * 2; i < size * 2; i++) p->Points[i] = 0;
			p->Count = size;
		}

		/// <summary>
		/// Drops all points but keeps the allocated buffer for reuse.
		/// </summary>
		public virtual void Clear() { Resize(0); }

		/// <summary>
		/// Nulling Points and the counts after freeing means a repeated call frees nothing twice;
		/// the shared figure release then frees the pen, brush and focus mark.
		/// </summary>
		internal static void Release(IntPtr body)
		{
			CFvGdiPoints* p = (CFvGdiPoints*)body;
			if (p->Points != null) Marshal.FreeHGlobal((IntPtr)p->Points);
			p->Points = null; p->Count = 0; p->Capacity = 0;
			global::Module1.GdiFigureRelease(body);
		}
	}
}
