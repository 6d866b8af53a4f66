/*
 * Wraps a native GDI image object reached through the Body pointer, exposing its size, bit depth,
 * stride, stretch and blending settings as properties that call native functions or read its
 * memory directly. As a figure it plays onto a device context or Graphics, picks cursors for
 * grips, and resizes by turning a grip drag into new edges, a top-left position and stretch sizes.
 * Pixel access goes through a scanner built over the native pixel buffer on every call. Copy,
 * attach and cast operators move image data between this object, CFviImage and Bitmap. Native
 * failures surface as CFviException carrying this class's method name.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace FVIL.GDI
{
    [Serializable()]
    public partial class CFviGdiImage : CFviGdiFigure, ISerializable
    , IXmlSerializable
    {
        #region 共用体定義
        #endregion

        #region 外部参照領域
        //クラスＩＤ
#pragma warning disable 1591
        public new const int DataID = 100;
#pragma warning restore 1591
        #endregion

        #region 内部操作領域

        internal void _Constructor()
        {
        }
        /// <summary>
        /// Hands an existing native object's address to the base constructor; the properties and
        /// native calls below all work through Body, so that object must stay alive while this
        /// instance is used.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGdiImage(IntPtr body)
            : base(body)
        {
        }
        #region クローン関数
        /// <summary>
        /// このインスタンスのクローンを作成します。
        /// </summary>
        /// <returns>複製された CFviGdiImage オブジェクト</returns>
        public override Object Clone()
        {
            // The clone is a fresh instance filled by CopyFrom from this one, so it gets whatever
            // state CopyFrom transfers.
            CFviGdiImage obj = new CFviGdiImage();
            obj.CopyFrom(this);
            return obj;
        }
        #endregion

        #region ＧｅｔＨａｓｈＣｏｄｅ・等価比較演算関数
        public override int GetHashCode()
        {
            // Every instance returns the same value, so hash-based collections put all images in
            // one bucket and rely on Equals to tell them apart.
            return 0;
        }

        public static bool operator ==(CFviGdiImage ope1, CFviGdiImage ope2)
        {
            // Two nulls compare equal and null against non-null compares unequal; otherwise the
            // left operand's Equals decides, so Equals is never called on a null reference.
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }

            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviGdiImage ope1, CFviGdiImage ope2)
        {
            return !(ope1 == ope2);
        }
        #endregion

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }
        #endregion

        #region 機能操作領域
        /// <summary>
        /// オブジェクトを再生する
        /// </summary>
        /// <param name="hdc">再生先のデバイスコンテキスト</param>
        /// <param name="magnification">再生倍率</param>
        public override int Play(IntPtr hdc, double magnification)
        {
            // The base's error code is kept, but the exception is thrown again with this class's
            // method name, so callers see where in this class the call failed.
            try
            {
                return base.Play(hdc, magnification);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiImage::Play");
            }

        }

        /// <summary>
        /// オブジェクトを再生する
        /// </summary>
        /// <param name="graphics">再生先のデバイスコンテキスト</param>
        /// <param name="magnification">再生倍率</param>
        public override int Play(System.Drawing.Graphics graphics, double magnification)
        {
            try
            {
                // Same rewrapping as the device-context overload, so both Play paths report the
                // same location text.
                return base.Play(graphics, magnification);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiImage::Play");
            }
        }

        public override FVIL.Data.CFviRectangle GetClipRect()
        {
            try
            {
                // ModifyFigure starts from this rectangle when it moves a grip's edge, so an
                // override here also changes how resizing behaves.
                return base.GetClipRect();
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiImage::GetClipRect");
            }

        }

        /// <summary>
        /// フォーカスマーク上にマウスカーソルが存在するかチェックする
        /// </summary>
        /// <param name="mouse">マウスカーソル座標</param>
        /// <param name="margin">マージン（ズレ幅）</param>
        /// <returns>グリップ位置</returns>
        public override int CheckFocusMarkPosition(FVIL.Data.CFviPoint mouse,double margin)
        {
            int nRtn;

            try
            {
                // The grip code from the base passes through unchanged; only the location text of
                // a failure is replaced.
                nRtn = base.CheckFocusMarkPosition(mouse, margin);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::GDI::CFviGdiImage::CheckFocusMarkPosition");
            }

            return nRtn;
        }

        public override void ChangeCursor(object sender, System.Windows.Forms.MouseEventArgs e, int grip_position)
        {
            // The sender must be a Control; any other sender makes this cast throw
            // InvalidCastException before any cursor changes.
            System.Windows.Forms.Control _control = ((System.Windows.Forms.Control)(sender));
            // Clearing the LOCK bit first lets a locked grip choose the same cursor as its
            // unlocked form, e.g. Left with LOCK still gets SizeWE.
            switch (grip_position & ~(int)RectPosition.LOCK)
            {
                case (int)RectPosition.Left:
                case (int)RectPosition.Right:
                    _control.Cursor = System.Windows.Forms.Cursors.SizeWE;
                    break;
                case (int)RectPosition.Top:
                case (int)RectPosition.Bottom:
                    _control.Cursor = System.Windows.Forms.Cursors.SizeNS;
                    break;
                case (int)RectPosition.TopLeft:
                case (int)RectPosition.BottomRight:
                    _control.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                    break;
                // The centre-edge grips, Tan and Rotate only break, so the control keeps whatever
                // cursor it already shows.
                case (int)RectPosition.TopCenter:
                    break;
                case (int)RectPosition.TopRight:
                case (int)RectPosition.BottomLeft:
                    _control.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                    break;
                case (int)RectPosition.CenterLeft:
                    break;
                case (int)RectPosition.CenterRight:
                    break;
                case (int)RectPosition.BottomCenter:
                    break;
                case (int)RectPosition.Tan:
                    break;
                case (int)RectPosition.Rotate:
                    break;
                case (int)RectPosition.ALL:
                    // Only a code equal to ALL after masking LOCK gets the move cursor; any code
                    // with no matching case reaches default and changes nothing.
                    _control.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// 図形を変形させる
        /// </summary>
        /// <param name="current">現在の図形グリップ座標値</param>
        /// <param name="mouse_info">マウスカーソルの情報</param>
        /// <param name="key_info">キー情報</param>
        public override bool ModifyFigure(FVIL.Data.CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            int g_pos = mouse_info.GripPosition;

            // With no grip under the mouse nothing is changed and false is returned.
            if (g_pos == (int)RectPosition.NULL) return false;

            RectPosition grip_pos = (RectPosition)(g_pos);

            //移動を行う場合、動作的には移動権を返す
            if ((grip_pos & RectPosition.ALL) == RectPosition.ALL)
            {
                // A grip carrying every bit of ALL is a drag of the whole figure, so resizing is
                // skipped and moving decides the result.
                return MoveFigure(current, mouse_info, key_info);
            }

            FVIL.Data.CFviPoint origin = mouse_info.Position + mouse_info.Axis;
            // The mouse point is rotated about the figure's rotation centre (Position plus Axis)
            // by minus the figure's angle, which brings it into the unrotated frame where the clip
            // rectangle's edges are axis-aligned.
            FVIL.Data.CFviAngle angle = (mouse_info.Angle * -1.0);
            //事前処理
            FVIL.Data.CFviPoint v = Math.Rotate(current, origin, angle);

            // The current clip rectangle supplies the edges the grip does not touch.
            FVIL.Data.CFviRectangle rect = GetClipRect();

            if ((grip_pos & RectPosition.Right) != 0)
            {
                // Right is tested before Left, so a grip code with both bits moves only the right
                // edge; Bottom likewise wins over Top below.
                rect.Right = v.X;
            }
            else if ((grip_pos & RectPosition.Left) != 0)
            {
                rect.Left = v.X;
            }

            if ((grip_pos & RectPosition.Bottom) != 0)
            {
                rect.Bottom = v.Y;
            }
            else if ((grip_pos & RectPosition.Top) != 0)
            {
                rect.Top = v.Y;
            }

            //左右反転の場合
            if (rect.Left > rect.Right)
            {
                // Dragging an edge past its opposite would leave a negative width; e.g. Left 10,
                // Right 50, the right grip dragged to x 5 gives Left 10, Right 5, swapped here to
                // Left 5, Right 10, width 5.
                double n = rect.Left;
                rect.Left = rect.Right;
                rect.Right = n;
            }

            //上下反転の場合
            if (rect.Top > rect.Bottom)
            {
                double n = rect.Top;
                rect.Top = rect.Bottom;
                rect.Bottom = n;
            }

            // After both swaps the top-left corner is the smaller X and smaller Y, which becomes
            // the figure's new position.
            FVIL.Data.CFviPoint pos = new Data.CFviPoint(rect.Left, rect.Top);

            Position = pos;

            // Width is rounded to whole pixels and kept at least 1, e.g. 0.4 rounds to 0 and
            // becomes 1; this also keeps the value clear of the setter's negative check.
            int nHorz = Math.Round(rect.Width);

            if (nHorz <= 0) nHorz = 1;

            int hoge = nHorz;
            StretchHorzSize = hoge;

            // Height follows the same rounding and floor of 1 as the width.
            int nVert = Math.Round(rect.Height);

            if (nVert <= 0) nVert = 1;

            int foo = nVert;
            StretchVertSize = foo;

            if (angle.Degree != 0)
            {
                //回転前の枠の中にあるべきグリップ位置を求める
                FVIL.Data.CFviPoint pos2 = Position;
                // Moving the top-left corner would otherwise shift the rotation centre, so Axis is
                // reset to the fixed centre minus the new position, keeping the figure rotating
                // about the same absolute point; with no rotation the axis is left as it was.
                FVIL.Data.CFviPoint axis = origin - pos2;
                Axis = axis;
            }

            // true reports that the figure was changed by this drag.
            return true;
        }
        /// <summary>
        /// 図形を移動する
        /// </summary>
        /// <param name="current">現在の座標位置</param>
        /// <param name="mouse_info">マウスカーソルの情報</param>
        /// <param name="key_info">キー情報</param>
        /// <returns>現在の制作状態判定</returns>
        public override bool MoveFigure(FVIL.Data.CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            return base.MoveFigure(current, mouse_info, key_info);
        }

        public override bool RotateFigure(FVIL.Data.CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            return base.RotateFigure(current, mouse_info, key_info);
        }

        /// <summary>
        /// 座標からビット位置を取得する
        /// </summary>
        /// <param name="x">X 座標</param>
        /// <returns>ビット位置</returns>
        public virtual int GetBitPosition(int x)
        {
            // Only x inside [0, HorzSize) is accepted. For 1 bpp images the result is the bit
            // index inside the pixel's byte, e.g. x 13 gives 13 % 8 = 5; every other depth returns
            // 0.
            if (0 <= x && x < HorzSize)
            {
                if (Bpp == 1)
                {
                    return (x % 8);
                }
                return 0;
            }
            // Out-of-range x, negative included, throws INVALID_PARAMETER instead of returning a
            // position.
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::GetBitPosition");
        }
        #region ピクセル操作用関数群
        /// <summary>
        /// ピクセルを書き込む
        /// </summary>
        /// <param name="x">ピクセルの X 座標</param>
        /// <param name="y">ピクセルの Y 座標</param>
        /// <param name="pixel">書き込むピクセル</param>
        /// <returns>なし</returns>
        public virtual void SetPixel(int x, int y, FVIL.Data.CFviPixel pixel)
        {
            // Each call builds a new scanner over the native buffer, so loops over many pixels
            // should get one scanner from GetPixelScanner and reuse it.
            GetPixelScanner().SetPixel(x, y, pixel);
        }

        /// <summary>
        /// ピクセルを読み込む
        /// </summary>
        /// <param name="x">ピクセルの X 座標</param>
        /// <param name="y">ピクセルの Y 座標</param>
        /// <returns>ピクセル</returns>
        public virtual FVIL.Data.CFviPixel GetPixel(int x, int y)
        {
            // Reads through a fresh scanner, just as SetPixel writes through one.
            return GetPixelScanner().GetPixel(x, y);
        }

        /// <summary>
        /// ピクセルを操作するためのオブジェクトを取得する
        /// </summary>
        /// <param name="window">画像にマップする範囲（図形上での範囲）</param>
        /// <returns>ピクセルを操作するためのオブジェクト</returns>
        public virtual FVIL.Data.CFviPixelScanner GetPixelScanner(System.Drawing.Rectangle window)
        {
            // Only the rectangle's X, Y, Width and Height are passed on to the four-value
            // overload.
            return GetPixelScanner(window.X, window.Y, window.Width, window.Height);
        }

        /// <summary>
        /// ピクセルを操作するためのオブジェクトを取得する
        /// </summary>
        /// <returns>ピクセルを操作するためのオブジェクト</returns>
        public unsafe virtual FVIL.Data.CFviPixelScanner GetPixelScanner()
        {
            ImageType image_type;
            FVIL.Data.CFviPixelScanner pixs;
            IntPtr pDib;
            IntPtr pBits;

            unsafe
            {
                // The address of pixel (0,0) is the base the scanner indexes from, with HorzByte
                // as the length of each row in bytes.
                void* pixels = FVCL.GDI.CFvGdiImage.Function.Get_Address(this._fvcl(), 0, 0);

                int width = this.HorzSize;
                int height = this.VertSize;
                uint horz_byte = this.HorzByte;
                void* memory = FVCL.GDI.CFvGdiImage.Function.Load_Image_Memory(this._fvcl());

                // GetAllocBpp turns Bpp into the depth used for allocation; only 1, 8, 24 and 32
                // map to a scanner type, and any other depth throws before a scanner is built.
                switch (FVIL.Data.CFviPixel.GetAllocBpp(Bpp))
                {
                    case 1:
                        image_type = ImageType.BIN;
                        break;
                    case 8:
                        image_type = ImageType.UC8;
                        break;
                    case 24:
                        image_type = ImageType.RGB24;
                        break;
                    case 32:
                        image_type = ImageType.RGB32;
                        break;
                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::GDI::CFviGdiImage::GetPixelScanner");
                }

                pDib = new IntPtr(memory);
                pBits = new IntPtr(pixels);

                // No HBITMAP stands behind the pixels (Converter reads a non-zero handle as one).
                pixs = new FVIL.Data.CFviPixelScanner(pBits, width, height, image_type, horz_byte, IntPtr.Zero);
                // The binary format is set after construction, so it applies to this scanner
                // whatever the constructor chose.
                pixs.BinaryFormat = BinaryFormat.ByteOrder;

            }

            // The scanner keeps the raw addresses read above, so get a new one after anything that
            // replaces the image buffer.
            return pixs;
        }
        #endregion


        /// <summary>
        /// デバイスコンテキストを取得する
        /// </summary>
        /// <returns>デバイスコンテキスト</returns>
        /// <remarks>呼出し後ReleaseHdc()をすること</remarks>
        public virtual IntPtr GetHdc()
        {
            unsafe
            {
                FVCL.GDI.CFvGdiImage* p;

                p = (FVCL.GDI.CFvGdiImage*)Body.ToPointer();

                // The returned handle comes from the native object and stays open until ReleaseHdc
                // closes it on the same object.
                return new System.IntPtr(FVCL.GDI.CFvGdiImage.Function.Open_Hdc(p));
            }
        }

        /// <summary>
        /// デバイスコンテキストを解放する
        /// </summary>
        /// <returns>なし</returns>
        public virtual void ReleaseHdc()
        {
            unsafe
            {
                FVCL.GDI.CFvGdiImage* p;
                p = (FVCL.GDI.CFvGdiImage*)Body.ToPointer();

                // Closes the device context opened by GetHdc on this same native object.
                FVCL.GDI.CFvGdiImage.Function.Close_Hdc(p);
            }
        }

        #endregion

        #region プロパティ操作領域
        /// <summary>
        /// 図形の座標
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.Position")]
        [Category("Base Parameters")]
        public override FVIL.Data.CFviPoint Position
        {
            get
            {
                unsafe
                {
                    // The getter reads two doubles at 16 and 24 bytes past offset 208, which is
                    // the same pair of locations (Body plus 224 and 232) the setter writes, so
                    // reads and writes stay consistent; nothing checks that Body points at a live
                    // object.
                    FVCL.Data.CFvPoint* p = (FVCL.Data.CFvPoint*)((byte*)Body.ToPointer() + 208);
                    return new FVIL.Data.CFviPoint(*(double*)((byte*)p + 16), *(double*)((byte*)p + 24));
                }
            }
            set
            {
                unsafe
                {
                    *(double*)(((byte*)Body.ToPointer() + 224)) = value.X;
                    *(double*)(((byte*)Body.ToPointer() + 232)) = value.Y;
                }
            }
        }

        /// <summary>
        /// 縦横サイズ（ピクセル単位）を取得する
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.HorzSize")]
        [Category("Parameter")]
        public virtual int HorzSize
        {
            get
            {
                unsafe
                {
                    // This width bounds GetBitPosition and is the scanner's width.
                    return (int)(FVCL.GDI.CFvGdiImage.Function.Get_Horz_Size((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer()));
                }
            }

        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.VertSize")]
        public virtual int VertSize
        {
            get
            {
                unsafe
                {
                    return (int)(FVCL.GDI.CFvGdiImage.Function.Get_Vert_Size((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer()));
                }
            }

        }


        /// <summary>
        /// ビット深度を取得する
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.Bpp")]
        public virtual int Bpp
        {
            get
            {
                unsafe
                {
                    // This depth picks the scanner's image type and whether GetBitPosition returns
                    // a bit index.
                    return (int)(FVCL.GDI.CFvGdiImage.Function.Get_Bpp((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer()));
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.HorzByte")]
        public virtual uint HorzByte
        {
            get
            {
                unsafe
                {
                    // The row length in bytes is handed to the scanner as-is, so row addressing
                    // there follows the native layout, not the width times bytes per pixel.
                    return (FVCL.GDI.CFvGdiImage.Function.Get_Horz_Byte((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer()));
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.MemSize")]
        public virtual uint MemSize
        {
            get
            {
                unsafe
                {
                    return (FVCL.GDI.CFvGdiImage.Function.Get_Mem_Size((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer()));
                }
            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore()]
        public virtual IntPtr Handle
        {
            get
            {
                unsafe
                {
                    FVCL.GDI.CFvGdiImage* p;
                    p = (FVCL.GDI.CFvGdiImage*)Body.ToPointer();

                    // This is the same image-memory pointer GetPixelScanner reads, returned
                    // without any copy made here.
                    return new IntPtr(FVCL.GDI.CFvGdiImage.Function.Load_Image_Memory(p));
                }
            }
        }


        /// <summary>
        /// 表示拡大・縮小時の横幅を取得・設定する
        /// </summary>
        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.StretchHorzSize")]
        public virtual int StretchHorzSize
        {
            get
            {
                unsafe
                {
                    return (int)(FVCL.GDI.CFvGdiImage.Function.Get_Stretch_Horz_Size((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer()));
                }
            }
            set
            {
                // Negative widths are rejected before the cast to uint, which would otherwise turn
                // them into very large values; zero is accepted.
                if (value < 0)
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::StretchHorzSize::set");
                }

                unsafe
                {
                    FVCL.GDI.CFvGdiImage.Function.Set_Stretch_Horz_Size((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer(), (uint)value);
                }
            }
        }

        [CFviDescription("P:FVIL.GDI.CFviGdiImage.StretchVertSize")]
        [Category("Visualization")]
        public virtual int StretchVertSize
        {
            get
            {
                unsafe
                {
                    return (int)(FVCL.GDI.CFvGdiImage.Function.Get_Stretch_Vert_Size((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer()));
                }
            }
            set
            {
                // Same check as the width setter; ModifyFigure's floor of 1 keeps its values past
                // it.
                if (value < 0)
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::StretchVertSize::set");
                }
                unsafe
                {
                    FVCL.GDI.CFvGdiImage.Function.Set_Stretch_Vert_Size((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer(), (uint)value);
                }
            }
        }

        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.RasterOperation")]
        public virtual RasterOperation RasterOperation
        {
            get
            {
                unsafe
                {
                    return (RasterOperation)FVCL.GDI.CFvGdiImage.Function.Get_Raster_Operation((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer());
                }
            }
            set
            {
                unsafe
                {
                    // The enum value is passed on as its underlying number cast to uint.
                    FVCL.GDI.CFvGdiImage.Function.Set_Raster_Operation((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer(), (uint)value);
                }
            }
        }

        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.Alpha")]
        public virtual byte Alpha
        {
            get
            {
                unsafe
                {
                    return FVCL.GDI.CFvGdiImage.Function.Get_Alpha((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer());
                }
            }
            set
            {
                unsafe
                {
                    FVCL.GDI.CFvGdiImage.Function.Set_Alpha((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer(), value);
                }
            }
        }

        [CFviDescription("P:FVIL.GDI.CFviGdiImage.AlphaFormat")]
        [Category("Visualization")]
        public virtual byte AlphaFormat
        {
            get
            {
                unsafe
                {
                    return FVCL.GDI.CFvGdiImage.Function.Get_Alpha_Format((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer());
                }
            }
            set
            {
                unsafe
                {
                    // The native call decides which formats are allowed; a rejected value throws
                    // INVALID_PARAMETER.
                    if (false == FVCL.GDI.CFvGdiImage.Function.Set_Alpha_Format((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer(), value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::AlphaFormat::set");
                    }
                }
            }
        }

        [CFviDescription("P:FVIL.GDI.CFviGdiImage.HalftoneMode")]
        [Category("Visualization")]
        public virtual bool HalftoneMode
        {
            get
            {
                unsafe
                {
                    return FVCL.GDI.CFvGdiImage.Function.Get_Halftone_Mode((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer());
                }
            }
            set
            {
                unsafe
                {
                    FVCL.GDI.CFvGdiImage.Function.Set_Halftone_Mode((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer(), value);
                }
            }
        }

        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiImage.Scaling")]
        public virtual bool Scaling
        {
            get
            {
                unsafe
                {
                    return FVCL.GDI.CFvGdiImage.Function.Is_Scaling((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer());
                }
            }
            set
            {
                unsafe
                {
                    FVCL.GDI.CFvGdiImage.Function.Set_Scaling((FVCL.GDI.CFvGdiImage*)this.Body.ToPointer(), value);
                }
            }
        }

        #endregion

        #region キャストオーバーロード
        public static explicit operator CFviGdiImage(FVIL.Data.CFviImage src)
        {
            // Goes through the constructor that takes a CFviImage.
            return new CFviGdiImage(src);
        }

        public static explicit operator CFviGdiImage(System.Drawing.Bitmap src)
        {
            // A fresh image is filled from the bitmap by CopyFrom.
            CFviGdiImage obj = new CFviGdiImage();

            obj.CopyFrom(src);

            return obj;
        }

        public static explicit operator System.Drawing.Bitmap(CFviGdiImage src)
        {
            // Conversion to a Bitmap is done entirely by Converter.ConvertTo.
            return (Converter.ConvertTo(src));
        }

        public static explicit operator FVIL.Data.CFviImage(CFviGdiImage src)
        {
            // A null src throws NullReferenceException here, because the call is made on it.
            return src.ToCFviImage();
        }
        #endregion

        /// <summary>
        /// 画像データを複写
        /// </summary>
        /// <param name="src">複写元画像</param>
        /// <param name="option">複写モード</param>
        public virtual CFviGdiImage Copy(FVIL.Data.CFviImage src, int option)
        {
            // A null source is rejected before any native pointer is read.
            if (ReferenceEquals(src, null))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::Copy");
            }

            unsafe
            {
                switch (option)
                {
                    // Only options 0 and 1 are accepted and passed on to the native copy as-is;
                    // any other value throws INVALID_PARAMETER.
                    case 0:
                    case 1:
                        {
                            FVCL.Data.CFvImage* p_src = src._fvcl();

                            FVCL.GDI.CFvGdiImage* _this;

                            _this = (FVCL.GDI.CFvGdiImage*)Body.ToPointer();

                            // Both this image's pixel buffer and the source's image buffer must
                            // exist; if either is missing the call throws NOT_ALLOCATED and
                            // nothing is copied.
                            if (null != FVCL.GDI.CFvGdiImage.Function.Get_Address(_this, 0, 0)
                                && null != FVCL.GDI.CFvGdiImage.Function.Image_Address(p_src))
                            {
                                // A source the native side cannot copy is reported as
                                // NOT_SUPPORTED, checked before the copy is tried.
                                if (false == FVCL.GDI.CFvGdiImage.Function.Is_Copyable(p_src))
                                {
                                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::GDI::CFviGdiImage::Copy");
                                }

                                // A failed native copy is reported as NOMATCH_IMAGETYPE.
                                if (false == FVCL.GDI.CFvGdiImage.Function.Copy(
                                     (FVCL.GDI.CFvGdiImage*)Body.ToPointer(), p_src, (uint)option))
                                {
                                    throw new CFviException(FVIL.ErrorCode.NOMATCH_IMAGETYPE, "FVIL::GDI::CFviGdiImage::Copy");
                                }

                            }
                            else
                            {
                                throw new CFviException(FVIL.ErrorCode.NOT_ALLOCATED, "FVIL::GDI::CFviGdiImage::Copy");
                            }


                        }
                        break;
                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::Copy");
                }
            }

            // Returning this lets calls chain onto the copied image.
            return this;
        }

        /// <summary>
        /// 外部の画像データをロードする
        /// </summary>
        /// <param name="image">外部の画像データを持つオブジェクト</param>
        /// <returns>なし</returns>
        public unsafe virtual void Attach(FVIL.Data.CFviImage image)
        {
            // A null image is rejected before its native pointer is taken.
            if (ReferenceEquals(image, null))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::Attach");
            }
            unsafe
            {
                FVCL.Data.CFvImage* p_image = image._fvcl();


                // The native side decides whether the image can be attached; refusal throws
                // NOT_SUPPORTED.
                if (false == FVCL.GDI.CFvGdiImage.Function.Attach((FVCL.GDI.CFvGdiImage*)Body.ToPointer(), p_image))
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::GDI::CFviGdiImage::Attach");
                }
            }
        }

        /// <summary>
        /// Attach()したCFviImageを切り放す
        /// </summary>
        /// <returns>なし</returns>
        public virtual void Detach()
        {
            unsafe
            {
                // Undoes Attach on the native object; the result of the native call is not
                // checked.
                FVCL.GDI.CFvGdiImage.Function.Detach((FVCL.GDI.CFvGdiImage*)Body.ToPointer());
            }
        }

        /// <summary>
        /// 外部画像とのアタッチ状態を返す。
        /// </summary>
        /// <returns>アタッチ状態</returns>
        public virtual bool IsAttach()
        {
            unsafe
            {
                // Reports the native object's attach state as Attach and Detach leave it.
                return FVCL.GDI.CFvGdiImage.Function.Is_Attach((FVCL.GDI.CFvGdiImage*)Body.ToPointer());
            }
        }

        /// <summary>
        /// 画像データが有効かテストする
        /// </summary>
        /// <param name="image">テストする画像データ</param>
        /// <returns>{true | false}</returns>
        public unsafe static bool CheckValidity(FVIL.Data.CFviImage image)
        {
            if (ReferenceEquals(image, null))
            {
                // A null image throws instead of counting as invalid, so callers must check for
                // null first.
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::CheckValidity");
            }
            return FVCL.GDI.CFvGdiImage.Function.Check_Validity(image._fvcl());
        }

        /// <summary>
        /// 画像データがコピー可能かテストする
        /// </summary>
        /// <param name="image">テストする画像データ</param>
        /// <returns>{true | false}</returns>
        public unsafe static bool CheckCopyable(FVIL.Data.CFviImage image)
        {
            if (ReferenceEquals(image, null))
            {
                // Same null handling as CheckValidity; the copyability test is the one Copy runs
                // before copying.
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiImage::CheckCopyable");
            }
            return FVCL.GDI.CFvGdiImage.Function.Is_Copyable(image._fvcl());
        }

        internal unsafe FVCL.GDI.CFvGdiImage* _fvcl()
        {
            // Gives internal callers the typed native pointer that the properties build inline
            // from Body.
            return (FVCL.GDI.CFvGdiImage*)Body.ToPointer();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs first, and the finally block makes sure the base still disposes
            // even if that cleanup throws.
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path only the base runs, so managed objects are not touched.
                base.Dispose(false);
            }
        }

    }//class
}
