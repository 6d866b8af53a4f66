/*
 * Gives each GDI wrapper a constructor that allocates a fresh native record with Record.New, and
 * chains every converting constructor through that one before copying in its source. Pens start
 * solid and one unit wide, while fonts and focus-mark parameters start from module-wide default
 * records. The file also holds the polyline point indexer, the bitmap sizing, scanning and
 * conversion members of CFviGdiImage, the helper that turns a segment into a line, and the
 * fixed-name reader of A-scope parameters.
 */
using System;
using System.Drawing;
using FVIL.Data;
using FVCL;
using R = FVCL.GDI;
using Rectangle = System.Drawing.Rectangle;

// Constructors that allocate a native record, and the members the figure files call but do not hold.
namespace FVIL.GDI
{
	public partial class CFviGdiPen
	{
		/// <summary>
		/// The defaults are set after allocation, so the three-argument constructor, which chains
		/// here, overwrites them with its own values.
		/// </summary>
		public CFviGdiPen() : this(Record.New<R.CFvGdiPen>()) { Style = PenStyle.Solid; Width = 1; }

		public CFviGdiPen(PenStyle style, uint width, Color color) : this()
		{
			Style = style;
			Width = width;
			Color = color;
		}
	}

	public partial class CFviGdiBrush
	{
		public CFviGdiBrush() : this(Record.New<R.CFvGdiBrush>()) { }
	}

	public partial class CFviGdiFont
	{
		/// <summary>
		/// The whole default font record is copied into the new one, and then the ClassId in the
		/// object header at Body is set to the font record's id.
		/// </summary>
		public unsafe CFviGdiFont() : this(Record.New<R.CFvGdiFontW>()) { *_fvcl() = *Module1.GetDefaultFont(); ((CFvObject*)Body)->ClassId = Record.ClassId<R.CFvGdiFontW>(); }
	}

	public partial class CFviFocusMarkParam
	{
		public unsafe CFviFocusMarkParam() : this(Record.New<R.CFvFocusMarkParam>())
		{
			R.CFvFocusMarkParam* p = (R.CFvFocusMarkParam*)Body;
			// The header is saved before the default record is copied over, then put back, so the
			// new record keeps its own header and takes only the default contents.
			CFvObject h = p->Header;
			*p = *Module1.GetDefaultFocusMark();
			p->Header = h;
		}
	}

	public partial class CFviGdiLineSegment
	{
		public CFviGdiLineSegment() : this(Record.New<R.CFvGdiLineSegment>()) { }
		public CFviGdiLineSegment(CFviLineSegment src) : this() { CopyFrom(src); }
	}

	public partial class CFviGdiRectangle
	{
		public CFviGdiRectangle() : this(Record.New<R.CFvGdiRectangle>()) { }
		public CFviGdiRectangle(CFviRectangle src) : this() { CopyFrom(src); }
		public CFviGdiRectangle(Rectangle src) : this() { CopyFrom(src); }
		public CFviGdiRectangle(RectangleF src) : this() { CopyFrom(src); }
		/// <summary>
		/// The four values are narrowed to float, and the last two are a width and a height, not a
		/// right and bottom edge.
		/// </summary>
		public CFviGdiRectangle(double x, double y, double width, double height) : this() { CopyFrom(new RectangleF((float)x, (float)y, (float)width, (float)height)); }
	}

	public partial class CFviGdiPolyline
	{
		public CFviGdiPolyline() : this(Record.New<R.CFvGdiPolyline>()) { }
		public CFviGdiPolyline(CFviPolyline src) : this() { CopyFrom(src); }

		/// <summary>Point i of the polyline.</summary>
		public unsafe virtual CFviPoint this[int index]
		{
			get
			{
				R.CFvGdiPolyline* p = _fvcl();
				// Points holds X and Y interleaved, so point i sits at 2i and 2i+1; for example,
				// index 3 reads Points[6] and Points[7]. An index below 0 or at Count or above
				// throws.
				if (index < 0 || index >= p->Count)
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPolyline::Item::get");
				return new CFviPoint(p->Points[index * 2], p->Points[index * 2 + 1]);
			}
			set
			{
				R.CFvGdiPolyline* p = _fvcl();
				if (index < 0 || index >= p->Count)
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiPolyline::Item::set");
				p->Points[index * 2] = value.X;
				p->Points[index * 2 + 1] = value.Y;
			}
		}
	}

	public partial class CFviGdiString
	{
		public CFviGdiString() : this(Record.New<R.CFvGdiStringW>()) { }
		public CFviGdiString(string src) : this() { Text = src; }
	}

	public partial class CFviGdiPoint
	{
		public CFviGdiPoint() : this(Record.New<R.CFvGdiPoint>()) { }
		public CFviGdiPoint(CFviPoint src) : this() { CopyFrom(src); }
		public CFviGdiPoint(Point src) : this() { CopyFrom(src); }
		public CFviGdiPoint(PointF src) : this() { CopyFrom(src); }
		public CFviGdiPoint(double x, double y) : this() { X = x; Y = y; }
	}

	public partial class CFviGdiPoints
	{
		public CFviGdiPoints() : this(Record.New<R.CFvGdiPoints>()) { }
	}

	public partial class CFviGdiLine
	{
		public CFviGdiLine() : this(Record.New<R.CFvGdiLine>()) { }
		public CFviGdiLine(CFviLine src) : this() { CopyFrom(src); }
	}

	public partial class CFviGdiCircle
	{
		public CFviGdiCircle() : this(Record.New<R.CFvGdiCircle>()) { }
		public CFviGdiCircle(CFviCircle src) : this() { CopyFrom(src); }
	}

	public partial class CFviGdiEllipse
	{
		public CFviGdiEllipse() : this(Record.New<R.CFvGdiEllipse>()) { }
		public CFviGdiEllipse(CFviEllipse src) : this() { CopyFrom(src); }
	}

	public partial class CFviGdiArc
	{
		public CFviGdiArc() : this(Record.New<R.CFvGdiArc>()) { }
		public CFviGdiArc(CFviEllipse src) : this() { CopyFrom(src); }
	}

	public partial class CFviGdiAnchor
	{
		public CFviGdiAnchor() : this(Record.New<R.CFvGdiAnchor>()) { }
	}

	public partial class CFviGdiCluster
	{
		public CFviGdiCluster() : this(Record.New<R.CFvGdiClusterUnmanaged>()) { }
	}

	public partial class CFviGdiImage
	{
		public CFviGdiImage() : this(Record.New<R.CFvGdiImage>()) { }
		public CFviGdiImage(CFviImage src) : this() { Copy(src, 1); }

		/// <summary>Allocates a bitmap of width x height at bpp bits a pixel (1, 8, 24 or 32).</summary>
		public unsafe virtual void SetSize(int width, int height, int bpp)
		{
			// The native setter reports failure as false, which becomes an INVALID_PARAMETER
			// exception, for example for a bpp outside those it accepts.
			if (!R.CFvGdiImage.Function.Set_Size(_fvcl(), width, height, bpp))
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::SetSize");
		}

		/// <summary>Scanner over a window of the bitmap.</summary>
		public unsafe virtual CFviPixelScanner GetPixelScanner(int x, int y, int width, int height)
		{
			// The window must lie inside the bitmap, and zero width or height is allowed. With
			// HorzSize 640, x=600 with width 40 passes, but width 41 throws.
			if (x < 0 || y < 0 || width < 0 || height < 0 || x + width > HorzSize || y + height > VertSize)
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::GetPixelScanner");
			// Any Bpp other than 1, 8 or 24 is treated as RGB32.
			ImageType type = Bpp == 1 ? ImageType.BIN : Bpp == 8 ? ImageType.UC8 : Bpp == 24 ? ImageType.RGB24 : ImageType.RGB32;
			// The scanner gets the address of pixel (0,0) plus the window offsets, steps rows by
			// HorzByte, and reads binary pixels in byte order.
			IntPtr bits = new IntPtr(R.CFvGdiImage.Function.Get_Address(_fvcl(), 0, 0));
			IntPtr dib = new IntPtr(R.CFvGdiImage.Function.Load_Image_Memory(_fvcl()));
			CFviPixelScanner pixs = new CFviPixelScanner(bits, x, y, width, height, type, HorzByte, dib);
			pixs.BinaryFormat = BinaryFormat.ByteOrder;
			return pixs;
		}
	}

	public partial class CFviGdiImage
	{
		void DisposeManagedResources() { }

		/// <summary>The bitmap as an 8-bit (1 bpp and 8 bpp) or RGB24 image.</summary>
		public unsafe virtual CFviImage ToCFviImage()
		{
			R.CFvGdiImage* p = _fvcl();
			// Both 1 bpp and 8 bpp become one-channel UC8 images, and 24 bpp and up become RGB24.
			bool color = p->Bpp >= 24;
			CFviImage image = new CFviImage(p->Width, p->Height, color ? ImageType.RGB24 : ImageType.UC8, 1);
			braderio.FHANDLE h = NativeMethodsB.Handle(image._fvcl());
			byte* dst = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0);
			long step = (long)braderio.api.fnFIE_img_get_step(h);
			// Pixels are read one by one through a temporary Bitmap. If ToBitmap returns null, the
			// loop never runs and the image stays as allocated.
			using (Bitmap bmp = R.CFvGdiImage.Function.ToBitmap(p))
			{
				for (int y = 0; bmp != null && y < p->Height; y++)
					for (int x = 0; x < p->Width; x++)
					{
						Color c = bmp.GetPixel(x, y);
						// Colour rows are written as B, G, R at x*3 within each row step. Gray
						// images take only the red component of each pixel.
						if (color) { byte* q = dst + y * step + x * 3; q[0] = c.B; q[1] = c.G; q[2] = c.R; }
						else dst[y * step + x] = c.R;
					}
			}
			return image;
		}
	}

	public partial class CFviGdiLine
	{
		/// <summary>The line through a segment's two points.</summary>
		static CFviLine _LineOf(CFviLineSegment s)
		{
			// The line is a·x + b·y + c = 0, with a = dy, b = −dx, and c chosen so that St lies on
			// it. For St(0,0) and Ed(2,1), a=1, b=−2 and c=0, which gives x − 2y = 0, and Ed
			// satisfies it. Equal points give a = b = 0.
			double a = s.Ed.Y - s.St.Y, b = s.St.X - s.Ed.X;
			return new CFviLine(a, b, -(a * s.St.X + b * s.St.Y));
		}
	}

	public partial class CFviDrawAscopeParam
	{
		void _Deserialize(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Each name is read directly, so an entry missing from the stream makes
			// SerializationInfo throw instead of keeping a default.
			CursorPen = (CFviGdiPen)info.GetValue("CursorPen", typeof(CFviGdiPen));
			RulerPen = (CFviGdiPen)info.GetValue("RulerPen", typeof(CFviGdiPen));
			GraphPen = (CFviGdiPen)info.GetValue("GraphPen", typeof(CFviGdiPen));
			TextFontName = info.GetString("TextFontName");
			TextFontSize = info.GetInt32("TextFontSize");
			TextColor = (Color)info.GetValue("TextColor", typeof(Color));
			TextBkColor = (Color)info.GetValue("TextBkColor", typeof(Color));
			TextBkMode = (BkMode)info.GetValue("TextBkMode", typeof(BkMode));
		}
	}
}
