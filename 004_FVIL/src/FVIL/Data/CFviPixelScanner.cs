/*
 * Gives typed, bounds-checked read and write access to a rectangle of raw pixel memory, taken
 * either from one channel of an image object or from a caller-supplied address with a line length
 * in bytes. All three constructors pass through _Constructor, which stores and validates the
 * geometry; each then sets the root handle and channel number. Each pixel accessor checks
 * region-relative coordinates, adds the stored offsets, asks _GetImageAdrs for the byte address,
 * and then reads or writes by the stored ImageType, converting between integer, floating, grey and
 * colour forms. Binary pixels use one of two bit layouts, chosen by BinaryFormat. The scanner does
 * not own the memory: Clone and CopyFrom share the same pointer, and Dispose releases nothing.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using braderio;

namespace FVIL.Data
{
    public class CFviPixelScanner : ICloneable, IFviCopyable, System.IDisposable
    {
        /// <summary>
        /// Grey-conversion weights used by the integer and floating getters on colour pixels, and
        /// by SetPixelRGB on grey targets. Pure green 255 gives 255 * 0.587 = 149.685, which
        /// GetPixelD64 returns as is and the integer getters truncate to 149.
        /// </summary>
        public const double CoefficientRed = 0.299;
        public const double CoefficientGreen = 0.587;
        public const double CoefficientBlue = 0.114;

        /// <summary>
        /// Handle of the image the scanner was built from. Raw-address constructors set it to zero,
        /// and CopyFrom leaves it unchanged.
        /// </summary>
        internal FHANDLE m_FIERoot;
        /// <summary>
        /// Channel index within the root image. It is checked against the image's channel count in
        /// the image constructor, and raw-address constructors set it to 0.
        /// </summary>
        internal int m_ChannelNo;
        /// <summary>
        /// Base of the whole buffer or channel, not of the region. _GetImageAdrs adds the offsets
        /// and the line step on every access, so this must stay the origin of the memory the
        /// offsets refer to.
        /// </summary>
        internal unsafe void* m_Address;
        /// <summary>
        /// The offsets place the region's top-left corner inside the buffer. The sizes bound the
        /// region-relative x and y that accessors accept, 0 .. size - 1.
        /// </summary>
        internal int m_OffsetX;
        internal int m_OffsetY;
        internal int m_HorzSize;
        internal int m_VertSize;
        internal ImageType m_Type;
        /// <summary>
        /// Significant bits per value, or per channel for colour. _Constructor sets it from the
        /// type, and the Depth setter can narrow it. In this class it is only stored, passed into
        /// CFviPixel by GetPixel, and compared by Equals; no read or write masks values by it.
        /// </summary>
        internal int m_Depth;
        /// <summary>
        /// Bytes from the start of one line to the start of the next. _GetImageAdrs multiplies it
        /// by y to reach a line, so it may be larger than the region width but never smaller.
        /// </summary>
        internal uint m_HorzByte;
        /// <summary>
        /// Caller-supplied pointer that is stored as given, returned through Handle and copied by
        /// Clone and CopyFrom. This class never dereferences it.
        /// </summary>
        internal unsafe void* m_Handle;
        /// <summary>
        /// Selects the binary bit layout. It is read by every BIN branch and by _GetImageAdrs, so
        /// changing it makes the same memory read differently.
        /// </summary>
        internal BinaryFormat m_BinaryFormat;

        /// <summary>
        /// Shared setup for all constructors. It fills the geometry fields and validates them. A
        /// null address, a negative offset, a zero or negative size, or a line length too short for
        /// the width throws CFviException. m_FIERoot and m_ChannelNo are left for the caller to set
        /// afterwards.
        /// </summary>
        private unsafe void _Constructor(IntPtr adrs, int offset_x, int offset_y, int horz, int vert, ImageType type, uint wbytes, IntPtr handle)
        {
            //[m_FIERoot なし]

            //[m_ChannelNo, m_FIERoot, および m_BinaryFormat 以外のメンバ変数]
            m_Address = (void*)adrs;
            // The values are stored before they are checked, so the checks below can read the
            // fields. If a check throws, the constructor fails and the half-filled object is never
            // returned.
            m_OffsetX = offset_x;
            m_OffsetY = offset_y;
            m_HorzSize = horz;
            m_VertSize = vert;
            m_Type = type;
            m_HorzByte = wbytes;
            m_Handle = (void*)handle;

            //パラメータのチェック
            if (m_Address == null)
            {
                // A null address gets its own error code, so callers can tell a missing buffer
                // apart from a bad size or offset.
                throw new CFviException(FVIL.ErrorCode.NOT_ALLOCATED, "DRAVELIN::Data::CFviPixelScanner::_Constructor");
            }
            // The offsets are checked only for sign here. The raw-address constructors do not
            // check offset + size against the buffer, so the caller must ensure the region fits.
            if (0 <= m_OffsetX && 0 <= m_OffsetY)
            {
                // A 1 x 1 region is the smallest accepted. A negative width or height from the
                // image constructor, which only replaces zero, is rejected here.
                if (1 <= m_HorzSize && 1 <= m_VertSize)
                {
                    // The line length in bytes must hold at least the region width at the
                    // allocated pixel size. Otherwise the last pixels of a line would fall into
                    // the next line.
                    int byte_per_pixel = CFviPixel.GetAllocBpp(CFviPixel.GetImageTypeToBpp(type)) / 8;
                    // Comparing a uint with an int promotes both to long, so the check works on
                    // true values and not on a wrapped unsigned result.
                    if (m_HorzByte < (m_HorzSize * byte_per_pixel))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, "DRAVELIN::Data::CFviPixelScanner::_Constructor");
                    }

                    // The depth is set only after the size checks pass, so a bad size is reported
                    // before an unsupported type.
                    switch (m_Type)
                    {
                        case ImageType.BIN:
                            m_Depth = 1;
                            break;

                        case ImageType.UC8:
                            m_Depth = 8;
                            break;

                        case ImageType.US16:
                        case ImageType.S16:
                            m_Depth = 16;
                            break;

                        case ImageType.UI32:
                        case ImageType.I32:
                        case ImageType.F32:
                            m_Depth = 32;
                            break;

                        case ImageType.I64:
                        case ImageType.D64:
                            m_Depth = 64;
                            break;

                        // Colour types get a per-channel depth of 8, not the 24 or 32 bits the
                        // pixel takes in memory.
                        case ImageType.RGB24:
                            m_Depth = 8;
                            break;

                        case ImageType.RGB32:
                            m_Depth = 8;
                            break;

                        default:
                            throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::_Constructor");
                    }
                    // Every scanner starts in DWORD bit order for binary data. Callers must set
                    // ByteOrder explicitly when the buffer packs eight pixels per byte.
                    this.BinaryFormat = BinaryFormat.DwordOrder;
                }
                else
                {
                    // A non-positive width or height and a negative offset both give
                    // INVALID_IMAGESIZE, so the error code alone does not say which one was wrong.
                    throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, "DRAVELIN::Data::CFviPixelScanner::_Constructor");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, "DRAVELIN::Data::CFviPixelScanner::_Constructor");
            }
        }

        /// <summary>
        /// Builds a scanner over one channel of an image object. A zero region width or height
        /// means the full image width or height. The region must lie inside the image, and the
        /// channel must be in 0 .. channels - 1, otherwise this throws.
        /// </summary>
        public CFviPixelScanner(FHANDLE hRoot, int channel, Rectangle region, IntPtr handle)
        {
            // Only objects whose type code is 1 are accepted as images. Any other handle throws
            // before any pixel query is made.
            if (api.fnFIE_get_objtype(hRoot) != 1)
            {
                // The object-type check runs before width, height or channel are queried, so a
                // non-image handle never reaches those calls.
                throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT, "DRAVELIN::Data::CFviPixelScanner::CFviPixelScanner");
            }

            //パラメータを得る
            int img_width = api.fnFIE_img_get_width(hRoot);
            int img_height = api.fnFIE_img_get_height(hRoot);
            int ch_max = api.fnFIE_img_get_channels(hRoot);

            // The channel check comes first, so a bad channel gives INVALID_CHANNEL from the final
            // else branch even when the region is also invalid. A three-channel image accepts 0, 1
            // and 2.
            if ((0 <= channel) && (channel < ch_max))
            {
                // The X and Y offsets are used as given; only width and height get the
                // zero-means-full rule.
                int x_offset = region.X;
                int y_offset = region.Y;
                int x_width, y_height;

                unsafe
                {
                    // Zero is taken as "whole extent" rather than as an empty region, so an empty
                    // Rectangle scans the full image.
                    if (region.Width != 0)
                    {
                        x_width = region.Width;
                    }
                    else
                    {
                        // Zero is replaced by the full width, not by the width left after the
                        // offset. On a 640-wide image, X = 10 with width 0 becomes width 640, and
                        // 10 + 640 = 650 fails the bound check below.
                        x_width = img_width;
                    }
                    if (region.Height != 0)
                    {
                        y_height = region.Height;
                    }
                    else
                    {
                        y_height = img_height;
                    }

                    //パラメータのチェック
                    if (x_offset < 0)
                    {
                        // Negative offsets are rejected here, before _Constructor repeats its own
                        // sign check, so this path reports them from the constructor that received
                        // the region.
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, "DRAVELIN::Data::CFviPixelScanner::CFviPixelScanner");
                    }
                    if (y_offset < 0)
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, "DRAVELIN::Data::CFviPixelScanner::CFviPixelScanner");
                    }
                    // The end of the region, offset + width, may equal the image width but not
                    // exceed it. For a 640-wide image, X = 600 with width 40 is accepted and width
                    // 41 throws.
                    if (x_width + x_offset > img_width)
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, "DRAVELIN::Data::CFviPixelScanner::CFviPixelScanner");
                    }
                    // Same rule vertically. On a 480-high image, Y = 400 with height 80 is
                    // accepted, and height 81 throws.
                    if (y_height + y_offset > img_height)
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, "DRAVELIN::Data::CFviPixelScanner::CFviPixelScanner");
                    }

                    //コンストラクタ本体

                    //画像の情報を抜き取る
                    int dummy = 0;
                    ImageType code;
                    // Maps the library's numeric type codes to ImageType. Codes not listed,
                    // including 10, throw.
                    switch (api.fnFIE_img_get_type(hRoot))
                    {
                        case 1:
                            code = ImageType.BIN;
                            break;

                        case 2:
                            code = ImageType.UC8;
                            break;

                        case 3:
                            code = ImageType.S16;
                            break;

                        case 4:
                            code = ImageType.US16;
                            break;

                        case 5:
                            code = ImageType.D64;
                            break;

                        case 6:
                            code = ImageType.RGB32;
                            break;

                        case 7:
                            code = ImageType.I32;
                            break;

                        case 8:
                            code = ImageType.UI32;
                            break;

                        case 9:
                            code = ImageType.I64;
                            break;

                        case 11:
                            code = ImageType.F32;
                            break;

                        case 12:
                            code = ImageType.RGB24;
                            break;

                        default:
                            throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::CFviPixelScanner");
                    }
                    // Starts as a null pointer and is overwritten in both branches. If the library
                    // returned no address, the null check in _Constructor throws NOT_ALLOCATED.
                    IntPtr data = new IntPtr(null);
                    if (code == ImageType.BIN)
                    {
                        // Binary channels need a separate call to get their address. The second
                        // output is not used.
                        api.fnFIE_img_get_ch_binadrs(hRoot, channel, ref data, ref dummy);
                    }
                    else
                    {
                        // Non-binary channels return their base address directly.
                        data = api.fnFIE_img_get_ch_adrs(hRoot, channel);
                    }

                    // Bits per pixel of the mapped type. Only the last branch below uses it to
                    // turn a pixel step into bytes.
                    uint bpp = (uint)ImageSize.CalcBppOfImageType(code);
                    uint horz_byte;
                    // The raw step from the image. Its unit depends on the type, as the branches
                    // below show, and all of them end as a byte count in horz_byte.
                    uint sub = (uint)api.fnFIE_img_get_step(hRoot);
                    if (code == ImageType.BIN)
                    {
                        // For binary images the step is counted in 32-bit words, so the line
                        // length in bytes is step * 4. A step of 20 gives 80 bytes.
                        horz_byte = sub * (32 / 8);
                    }
                    else if (code == ImageType.RGB24)
                    {
                        // For RGB24 the step is already in bytes, so it is used as is. Multiplying
                        // by bpp / 8 would triple it.
                        horz_byte = sub;    //RGB24はstepが1バイト単位
                    }
                    else
                    {
                        // For other types the step is in pixels. For US16 a step of 640 gives 2 *
                        // 640 = 1280 bytes per line.
                        horz_byte = (bpp / 8) * sub;
                    }

                    //アドレスチェック
                    _Constructor(data, x_offset, y_offset, x_width, y_height, code, horz_byte, handle);
                    // Set after _Constructor so that a failed check leaves no half-set root
                    // handle.
                    m_ChannelNo = channel;
                    m_FIERoot = hRoot;
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_CHANNEL, "DRAVELIN::Data::CFviPixelScanner::CFviPixelScanner");
            }
        }

        /// <summary>
        /// Wraps memory the caller already holds. Accessors later add offset_x and offset_y to
        /// coordinates measured from adrs, so adrs must be the buffer origin, not the region's
        /// first pixel, and wbytes the buffer's real line length.
        /// </summary>
        public CFviPixelScanner(IntPtr adrs, int offset_x, int offset_y, int horz, int vert, ImageType type, uint wbytes, IntPtr handle)
        {
            unsafe
            {
                _Constructor(adrs, offset_x, offset_y, horz, vert, type, wbytes, handle);
                // A scanner built from a raw address has no root image and reports channel 0.
                m_FIERoot = (FHANDLE)IntPtr.Zero;
                m_ChannelNo = 0;
            }
        }

        /// <summary>
        /// Same as the constructor above with zero offsets, so the region starts at adrs itself.
        /// </summary>
        public CFviPixelScanner(IntPtr adrs, int horz, int vert, ImageType type, uint wbytes, IntPtr handle)
        {
            unsafe
            {
                _Constructor(adrs, 0, 0, horz, vert, type, wbytes, handle);
                m_FIERoot = (FHANDLE)IntPtr.Zero;
                m_ChannelNo = 0;
            }
        }

        /// <summary>
        /// Called only from Dispose(true). It has no body, because the scanner holds no managed
        /// resources of its own.
        /// </summary>
        private void DisposeManaged()
        {
        }

        public virtual object Clone()
        {
            CFviPixelScanner scanner;
            // The clone points at the same pixel memory and handle, so writes through either
            // scanner show in both. CopyFrom then overwrites every field, including the offsets.
            IntPtr handle_clone = this.Handle;

            // The new scanner is built with zero offsets from this one's already-checked geometry,
            // so the size checks pass again. The constructor also resets the depth and bit format,
            // which CopyFrom then restores.
            scanner = new CFviPixelScanner(this.Address, m_HorzSize, m_VertSize, m_Type, m_HorzByte, handle_clone);
            scanner.CopyFrom(this);

            return scanner;
        }
        /// <summary>
        /// Copies the fields by assignment, so both scanners share the same buffer pointer and
        /// handle. m_FIERoot and m_ChannelNo are not copied. Passing this returns at once, and null
        /// throws.
        /// </summary>
        public unsafe virtual object CopyFrom(object @object)
        {
            // Copying from itself returns at once, so no field is touched.
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            if (object.ReferenceEquals(@object, null))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::CopyFrom");
            }

            // A non-scanner argument fails this cast with InvalidCastException, not CFviException.
            CFviPixelScanner oScanner = (CFviPixelScanner)@object;

            //シリアライズ可能なメンバを複写する。
            //ただし、アドレスを直接やりとりするメンバは
            //バッファの内容を転送すると、元のメモリが消滅する可能性がある。
            m_Address = oScanner.m_Address;
            // The offsets and sizes are taken without re-checking, because the source passed the
            // same checks when it was built.
            m_OffsetX = oScanner.m_OffsetX;
            m_OffsetY = oScanner.m_OffsetY;
            m_HorzSize = oScanner.m_HorzSize;
            m_VertSize = oScanner.m_VertSize;
            m_Type = oScanner.m_Type;
            m_Depth = oScanner.m_Depth;
            m_HorzByte = oScanner.m_HorzByte;
            m_Handle = oScanner.m_Handle;
            // The field is assigned directly, bypassing the property setter's validation. The
            // value is still valid, since the source could only hold a named value.
            m_BinaryFormat = oScanner.m_BinaryFormat;

            return this;
        }

        /// <summary>
        /// Two null references are equal, null against non-null is unequal, and otherwise the left
        /// operand's Equals decides.
        /// </summary>
        public static bool operator ==(CFviPixelScanner ope1, CFviPixelScanner ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }

            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviPixelScanner ope1, CFviPixelScanner ope2)
        {
            // Defined as the negation of ==, so the two operators cannot disagree.
            return (!(ope1 == ope2));
        }

        /// <summary>
        /// Equality compares geometry, type, depth and bit format only. Two scanners over different
        /// buffers or line lengths can compare equal.
        /// </summary>
        public override bool Equals(object @object)
        {
            // IsInstanceOfType is false for null, so Equals(null) returns false without entering
            // the try block.
            if (!this.GetType().IsInstanceOfType(@object))
            {
                // The test uses this object's runtime type. When this is a plain scanner, an
                // instance of a subclass passes, but not the other way round.
                return false;
            }
            try
            {
                // The type test above already guarantees this cast succeeds. The catch below turns
                // any exception into false rather than letting it escape.
                CFviPixelScanner scanner2 = (CFviPixelScanner)@object;
                return ((this.m_OffsetX == scanner2.m_OffsetX) &&
                        (this.m_OffsetY == scanner2.m_OffsetY) &&
                        (this.m_HorzSize == scanner2.m_HorzSize) &&
                        (this.m_VertSize == scanner2.m_VertSize) &&
                        (this.m_Type == scanner2.m_Type) &&
                        (this.m_Depth == scanner2.m_Depth) &&
                        (this.m_BinaryFormat == scanner2.m_BinaryFormat));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A constant hash code keeps this consistent with Equals, since equal scanners always
            // hash alike. The cost is that every scanner falls in the same hash bucket.
            return 0;
        }

        /// <summary>
        /// Dispatches on the type of the incoming pixel, not of this scanner. Integer values go
        /// through the Int64 setter, floating values through the Double setter, and colours through
        /// the RGB setter, each of which converts to this scanner's own type.
        /// </summary>
        public virtual void SetPixel(int x, int y, CFviPixel pixel)
        {
            switch (pixel.Type)
            {
                // A binary source goes through the Int64 setter, so its 0 or 1 is written as a
                // number into a non-binary target and as a bit into a binary one.
                case ImageType.BIN:
                    this.SetPixelI64(x, y, pixel.ToInt64());
                    return;

                case ImageType.UC8:
                case ImageType.US16:
                case ImageType.UI32:
                case ImageType.S16:
                case ImageType.I32:
                case ImageType.I64:
                    this.SetPixelI64(x, y, pixel.ToInt64());
                    return;

                case ImageType.F32:
                case ImageType.D64:
                    this.SetPixelD64(x, y, pixel.ToDouble());
                    return;

                case ImageType.RGB24:
                case ImageType.RGB32:
                    // Colour sources go through SetPixelRGB, so colour targets keep each channel
                    // and grey targets get the weighted grey.
                    Color c = pixel.ToColor();
                    this.SetPixelRGB(x, y, c);
                    return;

                default:
                    // Reached only when the incoming pixel has a type outside the listed members.
                    // This scanner's own type is checked later, in the setter that is called.
                    throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::SetPixel");
            }
        }

        public unsafe virtual CFviPixel GetPixel(int x, int y)
        {
            // x and y are relative to the region, 0 .. HorzSize - 1 and 0 .. VertSize - 1.
            // Anything outside throws code 11 before memory is touched.
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                // The address is computed for every type, but the binary branch below ignores it
                // and works from the line start.
                void* lpAdrs = this._GetImageAdrs(x, y);
                switch (m_Type)
                {
                    case ImageType.BIN:
                        long val;

                        //ビット位置を算出
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            // Byte-order binary goes through the line start rather than lpAdrs,
                            // because GetBit takes the line base and the absolute x.
                            val = Module1.GetBit((byte*)this._GetImageAdrs(0, y), x);
                        }
                        else
                        {
                            // For DWORD order the leftmost pixel of each 32-bit word is its most
                            // significant bit, so pixel x maps to bit 31 - (x mod 32). For x = 33
                            // that is word 1, bit 30.
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y) + (((uint)x) >> 5);
                            val = ((((uint)1) << (31 - (x & 0x1f))) & *lpDword) == 0 ? 0 : 1;
                        }
                        // The pixel carries this scanner's type and current depth, so a depth
                        // narrowed through the Depth property travels with every value read here.
                        return new CFviPixel(val, m_Type, m_Depth);

                    case ImageType.UC8:
                        // Each case reads exactly the width of its type, so the pointer type must
                        // match the memory layout the type implies.
                        return new CFviPixel(*((byte*)lpAdrs), m_Type, m_Depth);

                    case ImageType.US16:
                        return new CFviPixel(*((ushort*)lpAdrs), m_Type, m_Depth);

                    case ImageType.UI32:
                        return new CFviPixel(*((uint*)lpAdrs), m_Type, m_Depth);

                    case ImageType.S16:
                        return new CFviPixel(*((short*)lpAdrs), m_Type, m_Depth);

                    case ImageType.I32:
                        return new CFviPixel(*((int*)lpAdrs), m_Type, m_Depth);

                    case ImageType.F32:
                        // A float widens to double exactly, so no precision is lost here.
                        return new CFviPixel((double)(*((float*)lpAdrs)), m_Type, m_Depth);

                    case ImageType.D64:
                        return new CFviPixel(*((double*)lpAdrs), m_Type, m_Depth);

                    case ImageType.I64:
                        return new CFviPixel(*((long*)lpAdrs), m_Type, m_Depth);

                    case ImageType.RGB24:
                        // RGB24 memory is ordered B, G, R, so byte 2 is red and byte 0 is blue.
                        Color color = Color.FromArgb(
                            *((byte*)lpAdrs + 2),
                            *((byte*)lpAdrs + 1),
                            *((byte*)lpAdrs));
                        return new CFviPixel(color, m_Type, m_Depth);

                    case ImageType.RGB32:
                        // RGB32 memory is ordered B, G, R, A, so byte 3 is passed to FromArgb as
                        // alpha.
                        Color color2 = Color.FromArgb(
                            *((byte*)lpAdrs + 3),
                            *((byte*)lpAdrs + 2),
                            *((byte*)lpAdrs + 1),
                            *((byte*)lpAdrs));
                        return new CFviPixel(color2, m_Type, m_Depth);

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::GetPixel");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::GetPixel");
            }
        }

        /// <summary>
        /// Writes value in this scanner's type. Integer targets keep only the low bits that fit,
        /// floating targets convert, binary targets store nonzero as 1, and colour targets get the
        /// same low byte in B, G and R.
        /// </summary>
        public unsafe virtual void SetPixelI32(int x, int y, int value)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                byte num;
                byte num2;
                switch (m_Type)
                {
                    case ImageType.BIN:
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            // Uses the line start and the absolute x, the same form the read path
                            // uses, so a bit written here reads back from the same position.
                            Module1.SetBit((byte*)this._GetImageAdrs(0, y), x, (byte)((value == 0) ? 0 : 1));
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y);
                            // Any nonzero value, negative ones included, becomes 1. For example -5
                            // sets the bit.
                            int idx = ((value == 0) ? 0 : 1);
                            // Same bit layout as the read path, 31 - (x mod 32), so a value
                            // written here reads back at the same x. Any nonzero value sets the
                            // bit and zero clears it.
                            uint num3 = ((uint)1) << (31 - (x & 0x1f));
                            uint* lpBitScan = lpDword + (((uint)x) >> 5);
                            if (idx != 0)
                            {
                                *(lpBitScan) = *(lpBitScan) | num3;
                            }
                            else
                            {
                                *(lpBitScan) = *(lpBitScan) & (~num3);
                            }
                        }
                        return;

                    // Only the low byte is stored, so 300 is written as 44 (300 - 256), and
                    // reading it back gives 44.
                    case ImageType.UC8:
                        *(((sbyte*)lpAdrs)) = (sbyte)value;
                        return;

                    // Only the low 16 bits are stored, so 70000 is written as 4464 (70000 -
                    // 65536).
                    case ImageType.US16:
                        *(((short*)lpAdrs)) = (short)value;
                        return;

                    case ImageType.UI32:
                        *(((int*)lpAdrs)) = value;
                        return;

                    case ImageType.S16:
                        *(((short*)lpAdrs)) = (short)value;
                        return;

                    case ImageType.I32:
                        *(((int*)lpAdrs)) = value;
                        return;

                    case ImageType.I64:
                        *(((long*)lpAdrs)) = value;
                        return;

                    // Ints above 2^24 cannot all be held exactly as float, so 16777217 is stored
                    // as 16777216.
                    case ImageType.F32:
                        *(((float*)lpAdrs)) = value;
                        return;

                    case ImageType.D64:
                        *(((double*)lpAdrs)) = value;
                        return;

                    case ImageType.RGB24:
                        // Writing a grey value to a colour pixel sets B, G and R to the same low
                        // byte. The alpha byte of RGB32 is left unchanged.
                        num2 = (byte)value;
                        *(((byte*)(((IntPtr)lpAdrs) + 2))) = num2;
                        *(((byte*)(((IntPtr)lpAdrs) + 1))) = num2;
                        *(((byte*)lpAdrs)) = num2;
                        return;

                    case ImageType.RGB32:
                        num = (byte)value;
                        *(((byte*)(((IntPtr)lpAdrs) + 2))) = num;
                        *(((byte*)(((IntPtr)lpAdrs) + 1))) = num;
                        *(((byte*)lpAdrs)) = num;
                        return;

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::SetPixelI32");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::SetPixelI32");
            }
        }

        /// <summary>
        /// Returns the pixel as an int: integer types are read by width, floating types are
        /// truncated, colour is reduced to grey, and binary gives 0 or 1.
        /// </summary>
        public unsafe virtual int GetPixelI32(int x, int y)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                switch (m_Type)
                {
                    case ImageType.BIN:
                        int val;

                        //ビット位置を算出
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            val = Module1.GetBit((byte*)this._GetImageAdrs(0, y), x);
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y) + (((uint)x) >> 5);
                            val = ((((uint)1) << (31 - (x & 0x1f))) & *lpDword) == 0 ? 0 : 1;
                        }

                        return val;

                    case ImageType.UC8:
                        return *(((byte*)lpAdrs));

                    case ImageType.US16:
                        return *(((ushort*)lpAdrs));

                    // UI32 is read through an int pointer here, so a stored 4294967295 comes back
                    // as -1. GetPixelI64 reads the same memory as uint and returns 4294967295.
                    case ImageType.UI32:
                        return *(((int*)lpAdrs));

                    case ImageType.S16:
                        return *(((short*)lpAdrs));

                    case ImageType.I32:
                        return *(((int*)lpAdrs));

                    case ImageType.I64:
                        // Wider values are cast to int and truncated, and floating values are cut
                        // toward zero.
                        return ((int)(*((long*)lpAdrs)));

                    case ImageType.F32:
                        return ((int)(*((float*)lpAdrs)));

                    case ImageType.D64:
                        return ((int)(*((double*)lpAdrs)));

                    case ImageType.RGB24:
                        // Colour is reduced to grey with weights 0.299 R + 0.587 G + 0.114 B,
                        // truncated toward zero. Pure red 255 gives 76.
                        return (int)((*((byte*)(((IntPtr)lpAdrs) + 1))) * CoefficientGreen + (*((byte*)(((IntPtr)lpAdrs) + 2))) * CoefficientRed + (*((byte*)lpAdrs)) * CoefficientBlue);

                    // The alpha byte at offset 3 is not part of the grey sum, so two RGB32 pixels
                    // that differ only in alpha read the same.
                    case ImageType.RGB32:
                        return (int)((*((byte*)(((IntPtr)lpAdrs) + 1))) * CoefficientGreen + (*((byte*)(((IntPtr)lpAdrs) + 2))) * CoefficientRed + (*((byte*)lpAdrs)) * CoefficientBlue);

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::GetPixelI32");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::GetPixelI32");
            }
        }

        /// <summary>
        /// Same conversions as SetPixelI32, taken from a 64-bit value, so integer targets narrower
        /// than 64 bits keep only their low bits.
        /// </summary>
        public unsafe virtual void SetPixelI64(int x, int y, long value)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                byte num;
                byte num2;
                switch (m_Type)
                {
                    case ImageType.BIN:
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            Module1.SetBit((byte*)this._GetImageAdrs(0, y), x, (byte)((value == 0L) ? 0 : 1));
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y);
                            int idx = (value == 0L) ? 0 : 1;
                            uint num3 = ((uint)1) << (31 - (x & 0x1f));
                            uint* lpBitScan = lpDword + (((uint)x) >> 5);
                            if (idx != 0)
                            {
                                *(lpBitScan) = *(lpBitScan) | num3;
                            }
                            else
                            {
                                *(lpBitScan) = *(lpBitScan) & (~num3);
                            }
                        }
                        return;

                    case ImageType.UC8:
                        *(((sbyte*)lpAdrs)) = (sbyte)value;
                        return;

                    case ImageType.US16:
                        *(((short*)lpAdrs)) = (short)value;
                        return;

                    // The low 32 bits are kept, so 4294967296 (2^32) is written as 0.
                    case ImageType.UI32:
                        *(((int*)lpAdrs)) = (int)value;
                        return;

                    case ImageType.S16:
                        *(((short*)lpAdrs)) = (short)value;
                        return;

                    case ImageType.I32:
                        *(((int*)lpAdrs)) = (int)value;
                        return;

                    // The only integer target that stores a long without narrowing.
                    case ImageType.I64:
                        *(((long*)lpAdrs)) = value;
                        return;

                    // A long converts to float with rounding, so large values lose their low
                    // digits. For example 16777217 becomes 16777216.
                    case ImageType.F32:
                        *(((float*)lpAdrs)) = value;
                        return;

                    // Longs above 2^53 may round when converted to double, so very large values
                    // may not read back exactly.
                    case ImageType.D64:
                        *(((double*)lpAdrs)) = value;
                        return;

                    case ImageType.RGB24:
                        num2 = (byte)value;
                        *(((byte*)(((IntPtr)lpAdrs) + 2))) = num2;
                        *(((byte*)(((IntPtr)lpAdrs) + 1))) = num2;
                        *(((byte*)lpAdrs)) = num2;
                        return;

                    case ImageType.RGB32:
                        num = (byte)value;
                        *(((byte*)(((IntPtr)lpAdrs) + 2))) = num;
                        *(((byte*)(((IntPtr)lpAdrs) + 1))) = num;
                        *(((byte*)lpAdrs)) = num;
                        return;

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::SetPixelI64");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::SetPixelI64");
            }
        }

        /// <summary>
        /// Returns the pixel widened to long. Unlike GetPixelI32, this holds the full range of UI32
        /// and I64 data.
        /// </summary>
        public unsafe virtual long GetPixelI64(int x, int y)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                switch (m_Type)
                {
                    case ImageType.BIN:
                        long val;

                        //ビット位置を算出
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            val = Module1.GetBit((byte*)this._GetImageAdrs(0, y), x);
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y) + (((uint)x) >> 5);
                            val = ((((uint)1) << (31 - (x & 0x1f))) & *lpDword) == 0 ? 0 : 1;
                        }

                        return val;

                    case ImageType.UC8:
                        return (*((byte*)lpAdrs));

                    case ImageType.US16:
                        return (*((ushort*)lpAdrs));

                    case ImageType.UI32:
                        // Read through a uint pointer, so 4294967295 comes back unchanged rather
                        // than as a negative number.
                        return (*((uint*)lpAdrs));

                    case ImageType.S16:
                        return (*((short*)lpAdrs));

                    case ImageType.I32:
                        return (*((int*)lpAdrs));

                    case ImageType.I64:
                        return (*((long*)lpAdrs));

                    // The float is truncated toward zero, so -2.7 gives -2 and 2.7 gives 2.
                    case ImageType.F32:
                        return ((long)(*((float*)lpAdrs)));

                    case ImageType.D64:
                        return ((long)(*((double*)lpAdrs)));

                    // The weighted grey is truncated toward zero. Pure blue 255 gives 255 * 0.114
                    // = 29.07, returned as 29.
                    case ImageType.RGB24:
                        return (long)((*((byte*)(((IntPtr)lpAdrs) + 1))) * CoefficientGreen + (*((byte*)(((IntPtr)lpAdrs) + 2))) * CoefficientRed + (*((byte*)lpAdrs)) * CoefficientBlue);

                    case ImageType.RGB32:
                        return (long)((*((byte*)(((IntPtr)lpAdrs) + 1))) * CoefficientGreen + (*((byte*)(((IntPtr)lpAdrs) + 2))) * CoefficientRed + (*((byte*)lpAdrs)) * CoefficientBlue);

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::GetPixelI64");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::GetPixelI64");
            }
        }

        /// <summary>
        /// Writes a double in this scanner's type. Floating targets keep the fraction, integer
        /// targets truncate, binary targets test against zero, and colour targets get the same low
        /// byte in B, G and R.
        /// </summary>
        public unsafe virtual void SetPixelD64(int x, int y, double value)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                byte num;
                byte num2;
                switch (m_Type)
                {
                    case ImageType.BIN:
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            // The test is value == 0, so -0.0 clears the bit and NaN, which is
                            // never equal to zero, sets it.
                            Module1.SetBit((byte*)this._GetImageAdrs(0, y), x, (byte)((value == 0d) ? 0 : 1));
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y);
                            int idx = (value == 0d) ? 0 : 1;
                            uint num3 = ((uint)1) << (31 - (x & 0x1f));
                            uint* lpBitScan = lpDword + (((uint)x) >> 5);
                            if (idx != 0)
                            {
                                *(lpBitScan) = *(lpBitScan) | num3;
                            }
                            else
                            {
                                *(lpBitScan) = *(lpBitScan) & (~num3);
                            }
                        }
                        return;

                    // The double is first converted to uint, cutting off the fraction, and then
                    // masked to the low byte, so 300.7 becomes 300 and is stored as 44.
                    case ImageType.UC8:
                        *(((sbyte*)lpAdrs)) = (sbyte)((uint)value & 0xff);
                        return;

                    // Same path to 16 bits, so 70000.0 is stored as 4464.
                    case ImageType.US16:
                        *(((short*)lpAdrs)) = (short)(((uint)value) & 0xffff);
                        return;

                    case ImageType.UI32:
                        *(((uint*)lpAdrs)) = (uint)value;
                        return;

                    // Converts through int and then keeps the low 16 bits, so 32768.0 is stored as
                    // -32768.
                    case ImageType.S16:
                        *(((short*)lpAdrs)) = (short)(int)value;
                        return;

                    case ImageType.I32:
                        *(((int*)lpAdrs)) = (int)value;
                        return;

                    case ImageType.I64:
                        *(((long*)lpAdrs)) = (long)value;
                        return;

                    // Narrowing to float rounds to about 7 significant digits, so 0.1 reads back
                    // as 0.100000001490116.
                    case ImageType.F32:
                        *(((float*)lpAdrs)) = (float)value;
                        return;

                    case ImageType.D64:
                        *(((double*)lpAdrs)) = value;
                        return;

                    case ImageType.RGB24:
                        // The double is truncated and masked to its low byte, and that byte is
                        // written to all three colour bytes. Alpha is not written.
                        num2 = (byte)(((uint)value) & 0xff);
                        *(((byte*)(((IntPtr)lpAdrs) + 2))) = num2;
                        *(((byte*)(((IntPtr)lpAdrs) + 1))) = num2;
                        *(((byte*)lpAdrs)) = num2;
                        return;

                    case ImageType.RGB32:
                        num = (byte)(((uint)value) & 0xff);
                        *(((byte*)(((IntPtr)lpAdrs) + 2))) = num;
                        *(((byte*)(((IntPtr)lpAdrs) + 1))) = num;
                        *(((byte*)lpAdrs)) = num;
                        return;

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::SetPixelD64");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::SetPixelD64");
            }
        }

        /// <summary>
        /// Returns the pixel as double. Every integer type up to 32 bits is exact, and I64 values
        /// above 2^53 may round.
        /// </summary>
        public unsafe virtual double GetPixelD64(int x, int y)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                switch (m_Type)
                {
                    case ImageType.BIN:
                        double val;

                        //ビット位置を算出
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            val = Module1.GetBit((byte*)this._GetImageAdrs(0, y), x);
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y) + (((uint)x) >> 5);
                            val = ((((uint)1) << (31 - (x & 0x1f))) & *lpDword) == 0 ? 0 : 1;
                        }

                        return val;

                    case ImageType.UC8:
                        return (*((byte*)lpAdrs));

                    case ImageType.US16:
                        return (*((ushort*)lpAdrs));

                    case ImageType.UI32:
                        return (*((uint*)lpAdrs));

                    case ImageType.S16:
                        return (*((short*)lpAdrs));

                    case ImageType.I32:
                        return (*((int*)lpAdrs));

                    case ImageType.I64:
                        return (*((long*)lpAdrs));

                    case ImageType.F32:
                        // The float widens without change, so this is the exact stored value, not
                        // a re-rounded one.
                        return (*((float*)lpAdrs));

                    case ImageType.D64:
                        return (*((double*)lpAdrs));

                    case ImageType.RGB24:
                        // The grey sum is returned without truncation, so pure red 255 gives
                        // 76.245 here against 76 from the integer getters.
                        return ((*((byte*)(((IntPtr)lpAdrs) + 1))) * CoefficientGreen + (*((byte*)(((IntPtr)lpAdrs) + 2))) * CoefficientRed + (*((byte*)lpAdrs)) * CoefficientBlue);

                    case ImageType.RGB32:
                        return ((*((byte*)(((IntPtr)lpAdrs) + 1))) * CoefficientGreen + (*((byte*)(((IntPtr)lpAdrs) + 2))) * CoefficientRed + (*((byte*)lpAdrs)) * CoefficientBlue);

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::GetPixelD64");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::GetPixelD64");
            }
        }

        /// <summary>
        /// Writes a colour. Colour targets take the channels as they are, binary targets test for
        /// any nonzero channel, and every other type gets the weighted grey converted to the target
        /// type.
        /// </summary>
        public unsafe virtual void SetPixelRGB(int x, int y, Color value)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                // All four channels are taken from the Color up front. Alpha is used only by the
                // RGB32 case.
                byte a = value.A;
                byte r = value.R;
                byte g = value.G;
                byte b = value.B;

                switch (m_Type)
                {
                    case ImageType.BIN:

                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            // In a binary image, any colour with a nonzero R, G or B becomes 1.
                            // Alpha is ignored.
                            int idx = ((r == 0) && (g == 0) && (b == 0)) ? 0 : 1;
                            Module1.SetBit((byte*)this._GetImageAdrs(0, y), x, (byte)idx);
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y);
                            int idx = ((r == 0) && (g == 0) && (b == 0)) ? 0 : 1;
                            uint num3 = ((uint)1) << (31 - (x & 0x1f));
                            uint* lpBitScan = lpDword + (((uint)x) >> 5);
                            if (idx != 0)
                            {
                                *(lpBitScan) = *(lpBitScan) | num3;
                            }
                            else
                            {
                                *(lpBitScan) = *(lpBitScan) & (~num3);
                            }
                        }
                        return;

                    // The weighted grey is computed in double, converted to uint, which drops the
                    // fraction, and masked to one byte. Pure red gives 76.245 and stores 76.
                    case ImageType.UC8:
                        *(((sbyte*)lpAdrs)) = (sbyte)(((uint)((((r * CoefficientRed) + (g * CoefficientGreen)) + (b * CoefficientBlue)))) & 0xff);
                        return;

                    case ImageType.US16:
                        *(((short*)lpAdrs)) = (short)(((uint)((((r * CoefficientRed) + (g * CoefficientGreen)) + (b * CoefficientBlue)))) & 0xffff);
                        return;

                    // The grey is truncated to an unsigned integer, so pure red stores 76.
                    case ImageType.UI32:
                        *(((uint*)lpAdrs)) = (uint)((r * CoefficientRed) + (g * CoefficientGreen) + (b * CoefficientBlue));
                        return;

                    case ImageType.S16:
                        *(((short*)lpAdrs)) = (short)(int)((r * CoefficientRed) + (g * CoefficientGreen) + (b * CoefficientBlue));
                        return;

                    case ImageType.I32:
                        *(((int*)lpAdrs)) = (int)((r * CoefficientRed) + (g * CoefficientGreen) + (b * CoefficientBlue));
                        return;

                    case ImageType.I64:
                        *(((long*)lpAdrs)) = (long)((r * CoefficientRed) + (g * CoefficientGreen) + (b * CoefficientBlue));
                        return;

                    case ImageType.F32:
                        *(((float*)lpAdrs)) = (float)((r * CoefficientRed) + (g * CoefficientGreen) + (b * CoefficientBlue));
                        return;

                    // The floating targets keep the fraction, so pure red stores 76.245 here and
                    // 76.245 rounded to float in F32.
                    case ImageType.D64:
                        *(((double*)lpAdrs)) = (r * CoefficientRed) + (g * CoefficientGreen) + (b * CoefficientBlue);
                        return;

                    // Bytes are written in B, G, R order, matching what GetPixel and GetPixelRGB
                    // read back.
                    case ImageType.RGB24:
                        *(((sbyte*)(((IntPtr)lpAdrs) + 2))) = (sbyte)r;
                        *(((sbyte*)(((IntPtr)lpAdrs) + 1))) = (sbyte)g;
                        *(((sbyte*)lpAdrs)) = (sbyte)b;
                        return;

                    // Unlike the grey setters, this writes the alpha byte too, so a Color with A =
                    // 0 makes the stored pixel transparent.
                    case ImageType.RGB32:
                        *(((sbyte*)(((IntPtr)lpAdrs) + 3))) = (sbyte)a;
                        *(((sbyte*)(((IntPtr)lpAdrs) + 2))) = (sbyte)r;
                        *(((sbyte*)(((IntPtr)lpAdrs) + 1))) = (sbyte)g;
                        *(((sbyte*)lpAdrs)) = (sbyte)b;
                        return;

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::SetPixelRGB");
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::SetPixelRGB");
            }
        }

        /// <summary>
        /// Returns a Color. Colour pixels come back channel by channel, and every other type is
        /// read as a single int that is used for R, G and B alike.
        /// </summary>
        public unsafe virtual Color GetPixelRGB(int x, int y)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                void* lpAdrs = this._GetImageAdrs(x, y);
                // Set by every non-colour case and used after the switch to build the grey colour.
                // The colour cases return directly.
                int gray;
                switch (m_Type)
                {
                    case ImageType.BIN:
                        //ビット位置を算出
                        if (this.BinaryFormat == BinaryFormat.ByteOrder)
                        {
                            // A binary pixel gives 0 or 1 here, so it becomes black or the
                            // near-black (1, 1, 1) described below.
                            gray = Module1.GetBit((byte*)this._GetImageAdrs(0, y), x);
                        }
                        else
                        {
                            uint* lpDword = (uint*)this._GetImageAdrs(0, y) + (((uint)x) >> 5);
                            gray = ((((uint)1) << (31 - (x & 0x1f))) & *lpDword) == 0 ? 0 : 1;
                        }
                        break;

                    case ImageType.UC8:
                        gray = *(((byte*)lpAdrs));
                        break;

                    case ImageType.US16:
                        gray = *(((ushort*)lpAdrs));
                        break;

                    case ImageType.UI32:
                        gray = *(((int*)lpAdrs));
                        break;

                    case ImageType.S16:
                        gray = *(((short*)lpAdrs));
                        break;

                    case ImageType.I32:
                        gray = (*((int*)lpAdrs));
                        break;

                    case ImageType.I64:
                        gray = ((int)(*((long*)lpAdrs)));
                        break;

                    case ImageType.F32:
                        gray = ((int)(*((float*)lpAdrs)));
                        break;

                    case ImageType.D64:
                        gray = ((int)(*((double*)lpAdrs)));
                        break;

                    case ImageType.RGB24:
                        // RGB24 carries no alpha, so a fully opaque colour is returned.
                        return Color.FromArgb(255, (*((byte*)(((IntPtr)lpAdrs) + 2))), (*((byte*)(((IntPtr)lpAdrs) + 1))), (*((byte*)lpAdrs)));

                    // All four stored bytes are returned, alpha included, so this round-trips
                    // exactly with SetPixelRGB on RGB32.
                    case ImageType.RGB32:
                        return Color.FromArgb((*((byte*)(((IntPtr)lpAdrs) + 3))), (*((byte*)(((IntPtr)lpAdrs) + 2))), (*((byte*)(((IntPtr)lpAdrs) + 1))), (*((byte*)lpAdrs)));

                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::GetPixelRGB");
                }

                // Grey values are passed straight to FromArgb. A value below 0 or above 255, such
                // as from US16 or D64 data, makes FromArgb throw ArgumentException. A binary pixel
                // gives the colour (1, 1, 1), not white.
                return Color.FromArgb(255, gray, gray, gray);
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::GetPixelRGB");
            }
        }

        /// <summary>
        /// Returns the address of the storage that holds pixel (x, y). For binary types that is the
        /// byte (ByteOrder) or 32-bit word (DWORD order) containing the bit, so use it together
        /// with GetBitPosition.
        /// </summary>
        public unsafe virtual IntPtr GetImageAdrs(int x, int y)
        {
            if (((0 <= x) && (x < m_HorzSize)) && ((0 <= y) && (y < m_VertSize)))
            {
                //スキャナのオフセットを考慮した座標にする
                x += m_OffsetX;
                y += m_OffsetY;

                // Only the coordinates are checked. Writing through the returned pointer is
                // bounded only by the caller.
                return new IntPtr(this._GetImageAdrs(x, y));
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::GetImageAdrs");
            }
        }

        /// <summary>
        /// Gives the bit index of x inside its storage unit after the offset is added. It is 0 to 7
        /// for ByteOrder and 0 to 31 for DWORD order, and always 0 for non-binary types. It is
        /// counted from the left, so with DWORD order position p sits in bit 31 - p.
        /// </summary>
        public virtual int GetBitPosition(int x)
        {
            // Only x is checked, because the bit position does not depend on the line. With offset
            // 5 and x = 30 in DWORD order, 35 % 32 = 3, which is bit 28 of word 1 as the accessors
            // use it.
            if ((0 <= x) && (x < m_HorzSize))
            {
                x += m_OffsetX;

                if (m_Type != ImageType.BIN)
                {
                    return 0;
                }
                else
                {
                    if (this.BinaryFormat == BinaryFormat.ByteOrder)
                    {
                        return x % 8;
                    }
                    else
                    {
                        return x % 32;
                    }
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::GetBitPosition");
            }
        }

        /// <summary>
        /// Gives the region in buffer coordinates. For the image constructor it matches the
        /// requested region, with any zero width or height replaced by the full image extent.
        /// </summary>
        public virtual Rectangle ToRectangle()
        {
            return new Rectangle(m_OffsetX, m_OffsetY, m_HorzSize, m_VertSize);
        }

        //スキャナのルートとなったハンドルを返す
        //これもシリアライズ不可能なので取り出しをシリアライズ外部でおこなう
        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual FHANDLE FIERoot
        {
            get
            {
                return m_FIERoot;
            }
        }

        //コンストラクタの引数 hRoot が画像ハンドルだった場合のチャンネル番号
        //コンストラクタの引数 adrs, horz のいずれかが直値の場合は 0。
        //ただしこれもシリアライズ不可能なので、シリアライズ外部で取り出しをおこなって。
        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual int ChannelNo
        {
            get
            {
                return m_ChannelNo;
            }
        }

        /// <summary>
        /// Returns the buffer origin, not the region's first pixel. GetImageAdrs(0, 0) gives the
        /// region start.
        /// </summary>
        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual IntPtr Address
        {
            get
            {
                unsafe
                {
                    return new IntPtr(m_Address);
                }
            }
        }

        /// <summary>
        /// Builds a new Point on each call from the stored offsets, so changing the returned value
        /// does not move the scanner.
        /// </summary>
        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual Point Offset
        {
            get
            {
                Point p = new Point();
                p.X = m_OffsetX;
                p.Y = m_OffsetY;
                return p;
            }
        }

        /// <summary>
        /// Built the same way from the region size, so it always matches HorzSize and VertSize.
        /// </summary>
        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual Size Size
        {
            get
            {
                Size s = new Size();
                s.Width = m_HorzSize;
                s.Height = m_VertSize;
                return s;
            }
        }

        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.OffsetX"), XmlIgnore, ReadOnly(true), Category("Parameter")]
        public virtual int OffsetX
        {
            get
            {
                return m_OffsetX;
            }
        }

        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.OffsetY"), XmlIgnore, ReadOnly(true), Category("Parameter")]
        public virtual int OffsetY
        {
            get
            {
                return m_OffsetY;
            }
        }

        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.HorzSize"), XmlIgnore, ReadOnly(true), Category("Parameter")]
        public virtual int HorzSize
        {
            get
            {
                return m_HorzSize;
            }
        }

        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.VertSize"), XmlIgnore, ReadOnly(true), Category("Parameter")]
        public virtual int VertSize
        {
            get
            {
                return m_VertSize;
            }
        }

        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.ImageType"), XmlIgnore, ReadOnly(true), Category("Parameter")]
        public virtual ImageType ImageType
        {
            get
            {
                return m_Type;
            }
        }

        /// <summary>
        /// Bits one pixel takes in memory, derived from the type on each read. It can differ from
        /// Depth, which counts significant bits per value or per channel.
        /// </summary>
        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.Bpp"), XmlIgnore, ReadOnly(true), Category("Parameter")]
        public virtual int Bpp
        {
            get
            {
                return CFviPixel.GetImageTypeToBpp(m_Type);
            }
        }

        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.Depth"), XmlIgnore, Category("Parameter")]
        public virtual int Depth
        {
            get
            {
                return m_Depth;
            }
            // The depth may not exceed the bits per pixel of the type. RGB24 allows 1 to 8 per
            // channel, and RGB32 allows 1 to 10.
            set
            {
                int bpp = CFviPixel.GetImageTypeToBpp(m_Type);

                switch (m_Type)
                {
                    case ImageType.BIN:
                    case ImageType.UC8:
                    case ImageType.US16:
                    case ImageType.UI32:
                    case ImageType.S16:
                    case ImageType.I32:
                    case ImageType.I64:
                    case ImageType.F32:
                    case ImageType.D64:
                        // Scalar types accept 1 up to the type's own bits per pixel, so the depth
                        // can only narrow, never widen, the declared width.
                        if (value < 1 || bpp < value)
                        {
                            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::Depth::set");
                        }
                        break;

                    case ImageType.RGB24:
                        if (value < 1 || 8 < value)
                        {
                            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::Depth::set");
                        }
                        break;

                    case ImageType.RGB32:
                        if (1 <= value && value <= 10)
                        {
                            break;
                        }
                        else
                        {
                            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::Depth::set");
                        }

                    default:
                        //想定外の分岐
                        throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "DRAVELIN::Data::CFviPixelScanner::Depth::set");
                }

                // Stored only after the checks pass, so a rejected value leaves the previous depth
                // in place.
                m_Depth = value;
            }
        }

        /// <summary>
        /// Line length in bytes as computed or passed at construction. For binary data in DWORD
        /// order it is always a whole number of 32-bit words when it comes from the image
        /// constructor.
        /// </summary>
        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.HorzByte"), XmlIgnore, ReadOnly(true), Category("Parameter")]
        public virtual uint HorzByte
        {
            get
            {
                return m_HorzByte;
            }
        }

        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual uint MemSize
        {
            get
            {
                // Convert.ToUInt32 throws on a negative height, and the uint product can wrap for
                // buffers of 4 GiB or more. MemSize64 widens to ulong first, so 70000 lines of
                // 70000 bytes give 4.9e9 without wrapping.
                return (Convert.ToUInt32(m_VertSize) * m_HorzByte);
            }
        }

        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual ulong MemSize64
        {
            get
            {
                // The height is widened through uint to ulong before the multiply, so the product
                // is done in 64 bits. Height is at least 1, so the uint cast never sees a negative
                // value.
                return ((ulong)(uint)m_VertSize * m_HorzByte);
            }
        }

        /// <summary>
        /// Returns the stored pointer wrapped as IntPtr. Clone passes this value on to the new
        /// scanner.
        /// </summary>
        [XmlIgnore, Browsable(false), ReadOnly(true)]
        public virtual unsafe IntPtr Handle
        {
            get
            {
                return new IntPtr(m_Handle);
            }
        }

        [CFviDescription("P:DRAVELIN.Data.CFviPixelScanner.BinaryFormat"), XmlIgnore, Category("Parameter")]
        public virtual BinaryFormat BinaryFormat
        {
            get
            {
                return m_BinaryFormat;
            }
            // Changing the format does not convert the buffer. It only changes how existing bits
            // are addressed, so it must match the layout the memory actually has.
            set
            {
                // Rejects integers cast to BinaryFormat that match no named member.
                if (!Enum.IsDefined(typeof(BinaryFormat), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Data::CFviPixelScanner::BinaryFormat::set");
                }
                // Stored only after validation, so an undefined value leaves the previous format
                // in place.
                m_BinaryFormat = value;
            }
        }

        /// <summary>
        /// Takes coordinates that already include the scanner offset and does no range check. Every
        /// public accessor checks bounds against the region and adds m_OffsetX/m_OffsetY before
        /// calling this.
        /// </summary>
        internal unsafe void* _GetImageAdrs(int absolute_x, int absolute_y)
        {
            void* lpAdrs;
            // The line length and type are copied into locals once and used in the branches below.
            uint horzByte = m_HorzByte;
            ImageType type = m_Type;
            // For binary types the result is the storage unit holding the pixel, not the pixel
            // itself. Callers still pick the bit within it, and the BIN branches pass the line
            // start and x to do so.
            if (type == ImageType.BIN)
            {
                if (this.BinaryFormat == BinaryFormat.ByteOrder)
                {
                    // Byte-order binary: eight pixels per byte, so x = 70 lands in byte 8 of the
                    // line.
                    lpAdrs = ((byte*)m_Address + ((int)horzByte * absolute_y)) + (absolute_x / 8);
                }
                else
                {
                    // DWORD-order binary: a line is packed into 32-bit words, so the word holding
                    // bit x starts at (x / 32) * 4 bytes into the line. For x = 70 that is word 2,
                    // byte offset 8.
                    lpAdrs = ((absolute_x / 0x20) * 4) + ((byte*)m_Address + ((int)horzByte * absolute_y));
                }
            }
            else
            {
                // Bits per pixel of the current type. For RGB32 each pixel is four bytes, so x = 3
                // is 12 bytes into the line.
                int bpp = CFviPixel.GetImageTypeToBpp(type);
                // Non-binary types are addressed by bit count so 24-bit RGB works. For RGB24 at x
                // = 3 the offset is 24 * 3 / 8 = 9 bytes into the line.
                lpAdrs = ((byte*)m_Address + (bpp * absolute_x) / 8) + ((int)horzByte * absolute_y);
            }
            return lpAdrs;
        }

        #region IDisposable Support

        /// <summary>
        /// Only managed cleanup runs, and that is empty. The pixel buffer and handle are not
        /// released here, so the image owner must keep the memory alive while the scanner is used.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path does anything, and that path runs only the empty
            // DisposeManaged. A call with false does nothing.
            if (disposing)
            {
                DisposeManaged();
            }
        }


        /// <summary>
        /// Calls can repeat with no effect beyond running the empty cleanup again, and the
        /// scanner's pointers stay usable afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
