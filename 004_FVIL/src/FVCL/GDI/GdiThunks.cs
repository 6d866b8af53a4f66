/*
 * Shared thunks for the pen, brush, generic figure, string, line segment, polyline and rectangle
 * records. One set of default pen, brush, focus mark and font is created lazily under a lock,
 * along with the release hook of each record type. Each figure gets its own copies of the pen,
 * brush and focus mark the first time one is asked for, and GdiFigureRelease frees them. Records
 * with extra buffers (text, polyline points) free those in their own hook and then call
 * GdiFigureRelease, so figure cleanup stays in one place.
 */
using System;
using System.Runtime.InteropServices;
using FVCL;
using FVCL.GDI;

/// <summary>Thunks of the pen, brush, figure, string, line segment, polyline and rectangle records.</summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// Defaults shared by all figures; null until GdiDefaults runs, after which the pointers stay
	/// fixed and only the values behind them change.
	/// </summary>
	static CFvGdiPen* s_DefaultPen;
	static CFvGdiBrush* s_DefaultBrush;
	static CFvFocusMarkParam* s_DefaultFocusMark;
	static CFvGdiFontW* s_DefaultFont;
	static readonly object s_GdiLock = new object();

	/// <summary>Shared defaults, made on first use.</summary>
	static void GdiDefaults()
	{
		lock (s_GdiLock)
		{
			// s_DefaultPen is assigned last below, so a non-null value means registration and
			// every default are complete.
			if (s_DefaultPen != null) return;
			// Figures that own nothing beyond their pen, brush and focus mark share the plain
			// figure release.
			Action<IntPtr> figure = GdiFigureRelease;
			Record.Register<CFvGdiLineSegment>(figure);
			Record.Register<CFvGdiRectangle>(figure);
			Record.Register<CFvGdiAnchor>(figure);
			Record.Register<CFvGdiPoint>(figure);
			Record.Register<CFvGdiLine>(figure);
			Record.Register<CFvGdiCircle>(figure);
			Record.Register<CFvGdiEllipse>(figure);
			Record.Register<CFvGdiArc>(figure);
			Record.Register<CFvGdiClusterUnmanaged>(figure);
			// These types own extra memory, so their hooks free it first and then call
			// GdiFigureRelease.
			Record.Register<CFvGdiPolyline>(GdiPolylineRelease);
			Record.Register<CFvGdiStringW>(GdiStringRelease);
			Record.Register<CFvGdiPoints>(FVIL.GDI.CFviGdiPoints.Release);
			Record.Register<CFvGdiImage>(CFvGdiImage.Release);
			CFvGdiPen* pen = (CFvGdiPen*)Record.New<CFvGdiPen>();
			pen->Style = 0; pen->Color = 0x0000FF00; pen->Width = 1;
			CFvGdiBrush* brush = (CFvGdiBrush*)Record.New<CFvGdiBrush>();
			brush->Style = 1; brush->Color = 0x00FFFFFF;
			CFvFocusMarkParam* mark = (CFvFocusMarkParam*)Record.New<CFvFocusMarkParam>();
			// The focus mark starts as a copy of the default pen and brush, with its own colour
			// and style written over it.
			mark->Pen = *pen; mark->Pen.Color = 0x00FFFFFF;
			mark->Brush = *brush; mark->Brush.Style = 0; mark->Brush.Color = 0x00000000;
			mark->BkMode = 2; mark->Size = 7;
			CFvGdiFontW* font = (CFvGdiFontW*)Record.New<CFvGdiFontW>();
			font->Height = 12; font->Weight = 400; font->Charset = FVIL.GDI.Charset.Default;
			SetFaceName(font, "MS UI Gothic");
			s_DefaultBrush = brush; s_DefaultFocusMark = mark; s_DefaultFont = font;
			s_DefaultPen = pen;
		}
	}

	internal static void SetFaceName(CFvGdiFontW* font, string name)
	{
		// Names longer than 31 characters are cut to fit the 32-slot array with its terminator;
		// null writes an empty name.
		int n = System.Math.Min(name == null ? 0 : name.Length, 31);
		for (int i = 0; i < n; i++) font->FaceName[i] = name[i];
		font->FaceName[n] = '\0';
	}

	/// <summary>Sets the figure part of a new record: its own pen, brush and focus mark from the defaults.</summary>
	internal static CFvGdiFigure* GdiFigureInit(CFvGdiFigure* f)
	{
		// An initialised figure returns at once, so repeated getter calls allocate nothing and the
		// figure keeps the values it copied even if the defaults change later.
		if (f->Initialized != 0) return f;
		GdiDefaults();
		// Each figure gets fresh records holding copies of the defaults, so editing one figure's
		// pen leaves the defaults and other figures alone.
		f->Pen = (CFvGdiPen*)Record.New<CFvGdiPen>();
		*f->Pen = *s_DefaultPen;
		f->Brush = (CFvGdiBrush*)Record.New<CFvGdiBrush>();
		*f->Brush = *s_DefaultBrush;
		f->FocusMark = (CFvFocusMarkParam*)Record.New<CFvFocusMarkParam>();
		*f->FocusMark = *s_DefaultFocusMark;
		f->Enable = 1;
		f->BkMode = 1;
		f->BkColor = 0x00FFFFFF;
		f->Initialized = 1;
		return f;
	}

	/// <summary>Frees what the figure part owns (release hook of every figure record).</summary>
	internal static void GdiFigureRelease(IntPtr body)
	{
		CFvGdiFigure* f = (CFvGdiFigure*)body;
		// A figure never initialised owns nothing; clearing Initialized afterwards makes a second
		// call do nothing.
		if (f->Initialized == 0) return;
		Record.Free((IntPtr)f->Pen);
		Record.Free((IntPtr)f->Brush);
		Record.Free((IntPtr)f->FocusMark);
		f->Initialized = 0;
	}

	// pen
	internal static uint GetStyle(CFvGdiPen* p) { return p->Style; }
	internal static void SetStyle(CFvGdiPen* p, uint v) { p->Style = v; }
	internal static uint GetColor(CFvGdiPen* p) { return p->Color; }
	internal static void SetColor(CFvGdiPen* p, uint v) { p->Color = v; }
	internal static uint GetWidth(CFvGdiPen* p) { return p->Width; }
	internal static void SetWidth(CFvGdiPen* p, uint v) { p->Width = v; }

	// brush
	internal static bool SetHatch(CFvGdiBrush* p, uint hatch) { p->Hatch = hatch; return true; }
	internal static bool SetPattern(CFvGdiBrush* p, void* pattern) { p->Pattern = pattern; return true; }
	internal static uint GetHatch(CFvGdiBrush* p) { return p->Hatch; }
	internal static uint GetStyle(CFvGdiBrush* p) { return p->Style; }
	internal static void SetStyle(CFvGdiBrush* p, uint v) { p->Style = v; }
	internal static uint GetColor(CFvGdiBrush* p) { return p->Color; }
	internal static void SetColor(CFvGdiBrush* p, uint v) { p->Color = v; }

	// figure
	internal static CFvGdiPen* GetPen(CFvGdiFigure* f) { return GdiFigureInit(f)->Pen; }
	internal static CFvGdiBrush* GetBrush(CFvGdiFigure* f) { return GdiFigureInit(f)->Brush; }
	internal static CFvFocusMarkParam* GetFocusMark(CFvGdiFigure* f) { return GdiFigureInit(f)->FocusMark; }
	/// <summary>
	/// Unlike the three getters above, this needs no initialisation: it returns the address of the
	/// record's own field.
	/// </summary>
	internal static FVCL.Data.CFvPoint* GetAxis(CFvGdiFigure* f) { return &f->Axis; }
	internal static double GetAngle(CFvGdiFigure* f) { return f->Angle; }
	internal static void SetAngle(CFvGdiFigure* f, double degree) { f->Angle = degree; }
	internal static bool GetEnable(CFvGdiFigure* f) { return f->Enable != 0; }
	internal static void SetEnable(CFvGdiFigure* f, bool v) { f->Enable = v ? 1 : 0; }
	internal static bool GetSelect(CFvGdiFigure* f) { return f->Select != 0; }
	internal static void SetSelect(CFvGdiFigure* f, bool v) { f->Select = v ? 1 : 0; }
	internal static int GetBkMode(CFvGdiFigure* f) { return f->BkMode; }
	internal static void SetBkMode(CFvGdiFigure* f, int v) { f->BkMode = v; }
	internal static uint GetBkColor(CFvGdiFigure* f) { return f->BkColor; }
	internal static void SetBkColor(CFvGdiFigure* f, uint v) { f->BkColor = v; }
	internal static CFvGdiPen* GetDefaultPen() { GdiDefaults(); return s_DefaultPen; }
	/// <summary>
	/// Copies into the existing default record, so pointers from GetDefaultPen stay valid, while
	/// already initialised figures keep their own copies; the brush and focus-mark setters behave
	/// the same.
	/// </summary>
	internal static void SetDefaultPen(CFvGdiPen* p) { GdiDefaults(); *s_DefaultPen = *p; }
	internal static CFvGdiBrush* GetDefaultBrush() { GdiDefaults(); return s_DefaultBrush; }
	internal static void SetDefaultBrush(CFvGdiBrush* p) { GdiDefaults(); *s_DefaultBrush = *p; }
	internal static CFvFocusMarkParam* GetDefaultFocusMark() { GdiDefaults(); return s_DefaultFocusMark; }
	internal static void SetDefaultFocusMark(CFvFocusMarkParam* p) { GdiDefaults(); *s_DefaultFocusMark = *p; }
	internal static bool GetAxisVisible(CFvGdiFigure* f) { return f->AxisVisible != 0; }
	internal static void SetAxisVisible(CFvGdiFigure* f, bool v) { f->AxisVisible = v ? 1 : 0; }

	// string
	internal static CFvGdiFontW* GetFont(CFvGdiStringW* s)
	{
		// A zero height with an empty face name counts as no font set; the default is copied in on
		// first read.
		if (s->Font.Height == 0 && s->Font.FaceName[0] == '\0')
		{
			GdiDefaults();
			s->Font = *s_DefaultFont;
			// The header copied along with the default is replaced by a fresh one carrying the
			// font class id.
			s->Font.Header = default(CFvObject);
			s->Font.Header.ClassId = Record.ClassId<CFvGdiFontW>();
			// Scaling is switched off whenever the default font is taken.
			s->Scaling = 0;
		}
		return &s->Font;
	}
	/// <summary>
	/// Never returns null: a string without text gets one shared buffer that is not freed.
	/// </summary>
	internal static char* GetText(CFvGdiStringW* s) { return s->Text == null ? (char*)s_EmptyText : s->Text; }
	static readonly IntPtr s_EmptyText = Marshal.AllocHGlobal(2);
	internal static void GdiStringSetText(CFvGdiStringW* s, string text)
	{
		// The previous text is freed first, so each call replaces the buffer rather than adding
		// one.
		if (s->Text != null) Marshal.FreeHGlobal((IntPtr)s->Text);
		text = text ?? "";
		// (Length + 1) * 2 bytes hold the UTF-16 units plus the terminator: "abc" takes 8 bytes.
		s->Text = (char*)Marshal.AllocHGlobal((text.Length + 1) * 2);
		for (int i = 0; i < text.Length; i++) s->Text[i] = text[i];
		s->Text[text.Length] = '\0';
	}
	internal static void GdiStringRelease(IntPtr body)
	{
		CFvGdiStringW* s = (CFvGdiStringW*)body;
		if (s->Text != null) Marshal.FreeHGlobal((IntPtr)s->Text);
		s->Text = null;
		GdiFigureRelease(body);
	}
	internal static uint GetColor(CFvGdiStringW* s) { return s->Color; }
	internal static void SetColor(CFvGdiStringW* s, uint v) { s->Color = v; }
	internal static uint GetAlign(CFvGdiStringW* s) { return s->Align; }
	internal static void SetAlign(CFvGdiStringW* s, uint v) { s->Align = v; }
	internal static CFvGdiFontW* GetDefaultFont() { GdiDefaults(); return s_DefaultFont; }
	internal static void SetDefaultFont(CFvGdiFontW* f) { GdiDefaults(); *s_DefaultFont = *f; }
	internal static bool GetScaling(CFvGdiStringW* s) { return s->Scaling != 0; }
	internal static void SetScaling(CFvGdiStringW* s, bool v) { s->Scaling = v ? 1 : 0; }

	// line segment
	internal static double GetWidth(CFvGdiLineSegment* p) { return p->Ed.X - p->St.X; }
	/// <summary>
	/// Signed differences: width and height are negative when the end lies before the start, and
	/// the rectangle versions behave the same.
	/// </summary>
	internal static double GetHeight(CFvGdiLineSegment* p) { return p->Ed.Y - p->St.Y; }

	// polyline
	internal static int GetCount(CFvGdiPolyline* p) { return p->Count; }
	internal static bool ResizePolyline(CFvGdiPolyline* p, int size)
	{
		// A negative size returns false and changes nothing.
		if (size < 0) return false;
		if (size > p->Capacity)
		{
			// Exactly size pairs are allocated, 16 bytes each, with no spare room.
			IntPtr n = Marshal.AllocHGlobal(size * 16);
			if (p->Points != null)
			{
				// Copies only the Count pairs in use: growing from 2 to 5 copies 32 bytes into an
				// 80-byte buffer.
				Buffer.MemoryCopy(p->Points, (void*)n, (long)size * 16, (long)p->Count * 16);
				Marshal.FreeHGlobal((IntPtr)p->Points);
			}
			p->Points = (double*)n;
			p->Capacity = size;
		}
		// Zero-fills only the added pairs; a shrink skips this and keeps the capacity.
		for (int i = p->Count; i < size; i++) { p->Points[i * 2] = 0; p->Points[i * 2 + 1] = 0; }
		p->Count = size;
		return true;
	}
	internal static void GdiPolylineRelease(IntPtr body)
	{
		CFvGdiPolyline* p = (CFvGdiPolyline*)body;
		// Clearing the pointer and counts means a repeated release frees nothing twice.
		if (p->Points != null) Marshal.FreeHGlobal((IntPtr)p->Points);
		p->Points = null; p->Count = 0; p->Capacity = 0;
		GdiFigureRelease(body);
	}
	internal static bool GetClose(CFvGdiPolyline* p) { return p->Close != 0; }
	internal static void SetClose(CFvGdiPolyline* p, bool v) { p->Close = v ? 1 : 0; }
	internal static bool GetFillEnable(CFvGdiPolyline* p) { return p->FillEnable != 0; }
	internal static void SetFillEnable(CFvGdiPolyline* p, bool v) { p->FillEnable = v ? 1 : 0; }
	internal static uint GetFillColor(CFvGdiPolyline* p) { return p->FillColor; }
	internal static void SetFillColor(CFvGdiPolyline* p, uint v) { p->FillColor = v; }
	internal static byte GetFillAlpha(CFvGdiPolyline* p) { return p->FillAlpha; }
	internal static void SetFillAlpha(CFvGdiPolyline* p, byte v) { p->FillAlpha = v; }

	// rectangle
	internal static double GetWidth(CFvGdiRectangle* p) { return p->Ed.X - p->St.X; }
	internal static double GetHeight(CFvGdiRectangle* p) { return p->Ed.Y - p->St.Y; }
	internal static bool GetFillEnable(CFvGdiRectangle* p) { return p->FillEnable != 0; }
	internal static void SetFillEnable(CFvGdiRectangle* p, bool v) { p->FillEnable = v ? 1 : 0; }
	internal static uint GetFillColor(CFvGdiRectangle* p) { return p->FillColor; }
	internal static void SetFillColor(CFvGdiRectangle* p, uint v) { p->FillColor = v; }
	internal static byte GetFillAlpha(CFvGdiRectangle* p) { return p->FillAlpha; }
	internal static void SetFillAlpha(CFvGdiRectangle* p, byte v) { p->FillAlpha = v; }
	internal static bool SetRoundSize(CFvGdiRectangle* p, int w, int h)
	{
		// Negative corner sizes are refused; zero is accepted.
		if (w < 0 || h < 0) return false;
		p->RoundW = w; p->RoundH = h;
		return true;
	}
	/// <summary>
	/// Rounds halves away from zero, not to even: 2.5 gives 3, -2.5 gives -3, 0.5 gives 1.
	/// </summary>
	internal static int RoundToInt(double v) { return (int)System.Math.Round(v, MidpointRounding.AwayFromZero); }
}
