/*
 * Describes an image's geometry and pixel format as a value type: width, height, pixel type,
 * channel count, bit depth and colour information. It can be built from a GDI+ bitmap, from a
 * native image handle read through the api getters, or from explicit values. The shorter
 * constructors work out depth with API.CalcDepthOfImageType and choose GRAY or RGB from the type
 * and channel count. Every constructor calls _Constructor first, so any field a path does not set
 * keeps its default. ImageSizeConverter lets a property grid rebuild a value from a six-part
 * comma-separated string.
 */
using System;
using System.ComponentModel;
using FVCL;
using braderio;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;



namespace FVIL
{
    /// <summary>
    /// convert expandable object of the ImageSize class
    /// </summary>
    internal class ImageSizeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Reports that conversion to ImageSize is supported; any other destination type is left to
        /// the expandable-object base.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ImageSize)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Strings are accepted as a source so ConvertFrom below can parse them; other source types
        /// are left to the base class.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }
        /// <summary>
        /// The string must hold width, height, type, channel, depth and info in that order, for
        /// example "640,480,UC8,1,8,GRAY". Split stops at six parts, so any extra commas stay in
        /// the sixth part and go to Enum.Parse. With fewer than six parts, indexing the array
        /// throws. The integers are parsed with the current culture, because no culture is passed
        /// to Int32.Parse.
        /// </summary>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // A null value throws here, because GetType is called before any check.
            if (value.GetType() == typeof(string))
            {
                //  string to  ImageSize
                var values = value.ToString().Split(new char[] { ',' }, 6);

                ImageSize dstSize = new ImageSize();
                dstSize.HorzSize = Int32.Parse(values[0]);
                dstSize.VertSize = Int32.Parse(values[1]);
                // Enum.Parse accepts a member name of ImageType, matched case-sensitively, or a
                // numeric string.
                dstSize.ImageType = (ImageType)Enum.Parse(typeof(ImageType), values[2]);
                dstSize.Channel = Int32.Parse(values[3]);
                dstSize.Depth = Int32.Parse(values[4]);
                dstSize.ImageInfo = (ImageInfo)Enum.Parse(typeof(ImageInfo), values[5]);
                return dstSize;
            }
            // Values that are not strings are left to the base converter.
            return base.ConvertFrom(context, culture, value);
        }
    }




    /// <summary>
    /// Image parameters structure (6 items)
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ImageSizeConverter))]
    public struct ImageSize
    {
        /// <summary>
        /// The six fields below are the whole state of the value; the default == compares all of
        /// them, while Compare compares only some.
        /// </summary>
        private Int32 m_HorzSize;
        private Int32 m_VertSize;
        private ImageType m_ImageType;
        private Int32 m_Channel;
        private Int32 m_Depth;
        private ImageInfo m_ImageInfo;

        /// <summary>
        /// Sets the defaults: a 0×0 single-channel, 8-bit UC8 GRAY image. Constructors call it
        /// first and then overwrite only the fields they know.
        /// </summary>
        internal void _Constructor()
        {
            this.m_HorzSize = 0;
            this.m_VertSize = 0;
            this.m_ImageType = ImageType.UC8;
            this.m_Channel = 1;
            this.m_Depth = 8;
            this.m_ImageInfo = ImageInfo.GRAY;
        }
        /// <summary>
        /// Horizontal size (width)
        /// </summary>
        [Category("Size")]
        [CFviDescription("P:FVIL.ImageSize.HorzSize")]
        public Int32 HorzSize { get { return m_HorzSize; } set { m_HorzSize = value; } }
        /// <summary>
        /// Vertical size (height)
        /// </summary>
        [Category("Size")]
        [CFviDescription("P:FVIL.ImageSize.VertSize")]
        public Int32 VertSize { get { return m_VertSize; } set { m_VertSize = value; } }
        /// <summary>
        /// Image type
        /// </summary>
        [Category("Size")]
        [CFviDescription("P:FVIL.ImageSize.ImageType")]
        public ImageType ImageType { get { return m_ImageType; } set { m_ImageType = value; } }
        /// <summary>
        /// Channel count
        /// </summary>
        [Category("Size")]
        [CFviDescription("P:FVIL.ImageSize.Channel")]
        public Int32 Channel { get { return m_Channel; } set { m_Channel = value; } }
        /// <summary>
        /// Bit depth
        /// </summary>
        [Category("Option")]
        [CFviDescription("P:FVIL.ImageSize.Depth")]
        public Int32 Depth { get { return m_Depth; } set { m_Depth = value; } }
        /// <summary>
        /// Image information
        /// </summary>
        [Category("Option")]
        [CFviDescription("P:FVIL.ImageSize.ImageInfo")]
        public ImageInfo ImageInfo { get { return m_ImageInfo; } set { m_ImageInfo = value; } }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="src">Source bitmap</param>
        public ImageSize(System.Drawing.Bitmap src)
        {

            // A null bitmap is rejected before any of its properties are read.
            if (src == null)
                throw new CFviException(ReturnValue.EFI_V_INVALID_ARGUMENT, "FVIL::ImageSize::ImageSize");

            this._Constructor();
            ImageInfo finfo;
            Int32 dfchn, fchn;
            m_HorzSize = src.Width;
            dfchn = src.Height;
            m_VertSize = dfchn;
            // A bitmap always yields one channel, so the colour choice below depends on the pixel
            // type alone.
            m_Channel = 1;
            // Only five pixel formats are mapped: 1bpp and 8bpp indexed, 24bpp RGB, and 32bpp RGB
            // and ARGB. The two 32-bit formats both become RGB32, and any other format throws an
            // invalid-image-type error.
            switch (src.PixelFormat)
            {
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                    m_ImageType = ImageType.BIN;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    m_ImageType = ImageType.UC8;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    m_ImageType = ImageType.RGB24;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    m_ImageType = ImageType.RGB32;
                    break;
                default:
                    throw new CFviException(ReturnValue.EFI_V_INVALID_IMAGE_TYPE,
                        "FVIL::ImageSize::ImageSize");
            }
            // Depth comes from the native table for the chosen type, not from the bitmap's own
            // format.
            fchn = (int)API.CalcDepthOfImageType((uint)m_ImageType);
            m_Depth = fchn;
            // fchn is reused here to hold the channel count for the switch below.
            fchn = this.m_Channel;
            finfo = ImageInfo.GRAY;
            // With channels fixed at 1, the UC8, US16 and F32 branch always gives GRAY. For
            // example, an 8bpp indexed bitmap gives UC8 and GRAY, while a 24bpp bitmap gives RGB24
            // and RGB.
            switch (this.m_ImageType)
            {
                case ImageType.BIN:
                case ImageType.S16:
                case ImageType.I32:
                case ImageType.UI32:
                case ImageType.I64:
                case ImageType.D64:
                    finfo = ImageInfo.GRAY;
                    break;
                case ImageType.UC8:
                case ImageType.US16:
                case ImageType.F32:
                    finfo = ((fchn == 3) ? ImageInfo.RGB : ImageInfo.GRAY);
                    break;
                case ImageType.RGB24:
                case ImageType.RGB32:
                    finfo = ImageInfo.RGB;
                    break;
            }
            m_ImageInfo = finfo;
            return;
        }
        public ImageSize(FHANDLE hImage)
        {
            this._Constructor();
            // Only object types 1 and 2 are accepted as images; every other handle kind throws an
            // invalid-image-size error.
            Int32 objtype = api.fnFIE_get_objtype(hImage);
            if (objtype != 1 && objtype != 2)
                throw new CFviException(ReturnValue.EFI_V_INVALID_IMAGE_SIZE,
                    "FVIL::ImageSize::ImageSize");

            Int32 width = api.fnFIE_img_get_width(hImage);
            Int32 height = api.fnFIE_img_get_height(hImage);
            Int32 type = api.fnFIE_img_get_type(hImage);
            Int32 channels = api.fnFIE_img_get_channels(hImage);

            // A negative result from any of the four getters is treated as a failed query, and the
            // constructor throws instead of storing partial data.
            if (width >= 0 && height >= 0 && type >= 0 && channels >= 0)
            {
                this.m_HorzSize = width;
                this.m_VertSize = height;
                this.m_Channel = channels;
                // Native type codes are mapped to ImageType members. Codes not listed, such as 10,
                // leave the UC8 default from _Constructor in place.
                switch (type)
                {
                    case 1:
                        this.m_ImageType = ImageType.BIN;
                        break;
                    case 2:
                        this.m_ImageType = ImageType.UC8;
                        break;
                    case 3:
                        this.m_ImageType = ImageType.S16;
                        break;
                    case 4:
                        this.m_ImageType = ImageType.US16;
                        break;
                    case 5:
                        this.m_ImageType = ImageType.D64;
                        break;
                    case 6:
                        this.m_ImageType = ImageType.RGB32;
                        break;
                    case 7:
                        this.m_ImageType = ImageType.I32;
                        break;
                    case 8:
                        this.m_ImageType = ImageType.UI32;
                        break;
                    case 9:
                        this.m_ImageType = ImageType.I64;
                        break;
                    case 11:
                        this.m_ImageType = ImageType.F32;
                        break;
                    case 12:
                        this.m_ImageType = ImageType.RGB24;
                        break;
                }

                // Depth is derived from the mapped type, so the handle's own bit depth is never
                // queried.
                this.m_Depth = (int)API.CalcDepthOfImageType((uint)this.m_ImageType);

                // Unlike the bitmap path, the channel count here comes from the handle. For
                // example, native type 2 with 3 channels gives UC8 with RGB info, and with 1
                // channel gives UC8 with GRAY.
                Int32 ch = this.m_Channel;
                var info = ImageInfo.GRAY;
                switch (this.m_ImageType)
                {
                    case ImageType.BIN:
                    case ImageType.S16:
                    case ImageType.I32:
                    case ImageType.UI32:
                    case ImageType.I64:
                    case ImageType.D64:
                        info = ImageInfo.GRAY;
                        break;
                    case ImageType.UC8:
                    case ImageType.US16:
                    case ImageType.F32:
                        info = ((ch == 3) ? ImageInfo.RGB : ImageInfo.GRAY);
                        break;
                    case ImageType.RGB24:
                    case ImageType.RGB32:
                        info = ImageInfo.RGB;
                        break;
                }
                this.m_ImageInfo = info;
            }
            else
                throw new CFviException(ReturnValue.EFI_V_INVALID_IMAGE_SIZE,
                    "FVIL::ImageSize::ImageSize");
        }
        /// <summary>
        /// Stores every value exactly as given. Type, depth and info are not checked against each
        /// other, so a caller can build combinations the deriving constructors never produce.
        /// </summary>
        public ImageSize(System.Drawing.Size size, ImageType type, Int32 channel, Int32 depth,
                          ImageInfo info)
        {
            this._Constructor();
            this.m_HorzSize = size.Width;
            this.m_VertSize = size.Height;
            this.m_ImageType = type;
            this.m_Channel = channel;
            this.m_Depth = depth;
            this.m_ImageInfo = info;
        }

        /// <summary>
        /// Derives depth from the type and info from the type and channel count. For example, a
        /// 640×480 F32 image with 3 channels gives RGB, and UC8 with 1 channel gives GRAY. Types
        /// outside the switch keep GRAY.
        /// </summary>
        public ImageSize(System.Drawing.Size size, ImageType type, Int32 channel)
        {
            this._Constructor();
            this.m_HorzSize = size.Width;
            this.m_VertSize = size.Height;
            this.m_ImageType = type;
            this.m_Channel = channel;
            this.m_Depth = (int)API.CalcDepthOfImageType((uint)type);

            Int32 ch = this.m_Channel;
            var info = ImageInfo.GRAY;
            switch (type)
            {
                case ImageType.BIN:
                case ImageType.S16:
                case ImageType.I32:
                case ImageType.UI32:
                case ImageType.I64:
                case ImageType.D64:
                    info = ImageInfo.GRAY;
                    break;
                case ImageType.UC8:
                case ImageType.US16:
                case ImageType.F32:
                    info = ((ch == 3) ? ImageInfo.RGB : ImageInfo.GRAY);
                    break;
                case ImageType.RGB24:
                case ImageType.RGB32:
                    info = ImageInfo.RGB;
                    break;
            }
            this.m_ImageInfo = info;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="horz">Horizontal size (width)</param>
        /// <param name="vert">Vertical size (height)</param>
        /// <param name="info">Properties</param>
        public ImageSize(Int32 horz, Int32 vert, ImageType type, Int32 channel, Int32 depth,
                          ImageInfo info)
        {
            // Same as the Size-based overload: the six values are stored without cross-checking.
            _Constructor();
            m_HorzSize = horz;
            m_VertSize = vert;
            m_ImageType = type;
            m_Channel = channel;
            m_Depth = depth;
            m_ImageInfo = info;
        }

        /// <summary>
        /// Integer-size counterpart of the Size-based deriving constructor, with the same depth
        /// lookup and GRAY/RGB rule.
        /// </summary>
        public ImageSize(Int32 horz, Int32 vert, ImageType type, Int32 channel)
        {
            this._Constructor();
            this.m_HorzSize = horz;
            this.m_VertSize = vert;
            this.m_ImageType = type;
            this.m_Channel = channel;
            this.m_Depth = (int)API.CalcDepthOfImageType((uint)type);

            Int32 ch = this.m_Channel;
            var info = ImageInfo.GRAY;
            switch (type)
            {
                case ImageType.BIN:
                case ImageType.S16:
                case ImageType.I32:
                case ImageType.UI32:
                case ImageType.I64:
                case ImageType.D64:
                    info = ImageInfo.GRAY;
                    break;
                case ImageType.UC8:
                case ImageType.US16:
                case ImageType.F32:
                    info = ((ch == 3) ? ImageInfo.RGB : ImageInfo.GRAY);
                    break;
                case ImageType.RGB24:
                case ImageType.RGB32:
                    info = ImageInfo.RGB;
                    break;
            }
            this.m_ImageInfo = info;
        }

        /// <summary>
        /// Calculate the hash from the geometry values
        /// </summary>
        /// <returns>The calculated hash</returns>
        public override int GetHashCode()
        {
            // Every value hashes to 0, so values that compare equal always share a hash, whatever
            // their fields hold.
            return 0;
        }



        /// <summary>
        /// Comparison
        /// </summary>
        /// <param name="ope1">ImageSize type parameter</param>
        /// <param name="ope2">ImageSize type parameter</param>
        /// <returns>Equal to True</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(ImageSize ope1, ImageSize ope2)
        {
            // Equals is not overridden in this non-partial struct, so ValueType.Equals compares
            // all six fields, including Depth and ImageInfo.
            return ope1.Equals(ope2);
        }



        /// <summary>
        /// Inverse comparison
        /// </summary>
        /// <param name="ope1">ImageSize type parameter</param>
        /// <param name="ope2">ImageSize type parameter</param>
        /// <returns>The result of the opposite of == operator</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(ImageSize ope1, ImageSize ope2)
        {
            // The result is the negation of the same field-by-field Equals used by ==.
            ImageSize self = ope1;
            return !self.Equals(ope2);
        }



        /// <summary>
        /// It compares between this and src.
        /// </summary>
        /// <returns>Equal to True</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean Compare(ImageSize src)
        {
            // Checks width, height, type and channel, stopping at the first mismatch. Depth and
            // ImageInfo are ignored, so two values that differ only in ImageInfo give true here
            // but false with ==.
            Boolean ret;
            if (this.m_HorzSize != src.m_HorzSize)
            {
                ret = false;
            }
            else
            {
                if (this.m_VertSize != src.m_VertSize)
                {
                    ret = false;
                }
                else
                {
                    if (this.m_ImageType != src.m_ImageType)
                    {
                        ret = false;
                    }
                    else
                    {
                        ret = (this.m_Channel == src.m_Channel);
                    }
                }
            }
            return ret;
        }



        /// <summary>
        /// Convert the value to Size
        /// </summary>
        /// <returns>Size value</returns>
        public System.Drawing.Size ToSize()
        {
            // Only width and height carry over; the format fields are dropped.
            return new System.Drawing.Size(this.m_HorzSize, this.m_VertSize);
        }



        /// <summary>
        /// Convert the value to Rectangle
        /// </summary>
        /// <returns>Rectangle value</returns>
        public System.Drawing.Rectangle ToRectangle()
        {
            // The rectangle always starts at the origin and covers the whole image, e.g. a 640×480
            // size gives a rectangle from (0,0) to (640,480).
            return new System.Drawing.Rectangle(0, 0, this.m_HorzSize, this.m_VertSize);
        }

        /// <summary>
        /// The enum is passed to the native helper as its uint value, and the result is cast back
        /// to Int32.
        /// </summary>
        public static Int32 CalcBppOfImageType(ImageType type)
        {
            return (Int32)API.CalcBppOfImageType((uint)type);
        }
        /// <summary>
        /// This is the same lookup the deriving constructors use to fill Depth, so calling it with
        /// a value's ImageType reproduces the depth those constructors would set.
        /// </summary>
        public static Int32 CalcDepthOfImageType(ImageType type)
        {
            return (Int32)API.CalcDepthOfImageType((uint)type);
        }
    }


}
