using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace FVIL.Data
{
    //*********************************************************************************************
    //	Define
    //*********************************************************************************************
	#region "CFviPixel"
	class CFviPixelConverter : ExpandableObjectConverter
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(CFviPixel))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Only a value whose runtime type is exactly CFviPixel becomes text, in a format
			// chosen by pixel type: FLOAT and DOUBLE show the stored double, RGB types use
			// Color.ToString, and BIT and the integer types fall out of the switch to ToInt64.
			if ((destinationType == typeof(string)) && (value.GetType() == typeof(CFviPixel)))
			{
				CFviPixel pix = (CFviPixel)value;
				switch (pix.m_Type)
				{
					case ImageType.FLOAT:
					case ImageType.DOUBLE:
						return pix.ToDouble().ToString();
					case ImageType.RGB24:
					case ImageType.RGB32:
						return pix.ToColor().ToString();
				}
				return pix.ToInt64().ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// No source type is added here, so parsing a pixel from text is left to the base
			// converter.
			return base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}
	}
	[Serializable]
	[TypeConverterAttribute(typeof(CFviPixelConverter))]
	public struct CFviPixel : IFviDataObject
	{
		//*****************************************************************************************
		//
		//		定数宣言
		//
		//*****************************************************************************************
		public const int DataID = 20;
		/// <summary>
		/// The three weights sum to 1.0, so a grey level computed from 8-bit channels stays within
		/// 0 to 255.
		/// </summary>
		public const double CoefficientRed = 0.299; // 赤
		public const double CoefficientGreen = 0.587; // 緑
		public const double CoefficientBlue = 0.114; // 青

		//*****************************************************************************************
		//
		//		private変数
		//
		//*****************************************************************************************
		internal long m_i64;
		internal double m_dbl;
		internal Color m_rgb;
		internal ImageType m_Type;
		/// <summary>
		/// Depth is kept apart from the type. The two-argument constructors fill it from
		/// GetImageTypeToBpp and the three-argument ones take it as given. No conversion reads it,
		/// but it still counts in equality.
		/// </summary>
		internal int m_Depth;

		//*****************************************************************************************
		//
		//		構築関数
		//
		//*****************************************************************************************
		public CFviPixel(Color value, ImageType type, int depth)
			: this()
		{
			// Type goes through the property, so an undefined ImageType throws before SetValue
			// runs. It must be set first because SetValue picks its slot from m_Type.
			this.Type = type;
			this.m_Depth = depth;
			this.SetValue(value);
		}
		public CFviPixel(double value, ImageType type, int depth)
			: this()
		{
			this.Type = type;
			this.m_Depth = depth;
			this.SetValue(value);
		}
		public CFviPixel(long value, ImageType type, int depth)
			: this()
		{
			this.Type = type;
			this.m_Depth = depth;
			this.SetValue(value);
		}
		public CFviPixel(Color value, ImageType type)
			: this()
		{
			this.Type = type;
			// Depth defaults to the storage size of the type, e.g. 24 for RGB24 and 64 for I64.
			this.m_Depth = GetImageTypeToBpp(type);
			this.SetValue(value);
		}
		public CFviPixel(double value, ImageType type)
			: this()
		{
			this.Type = type;
			this.m_Depth = GetImageTypeToBpp(type);
			this.SetValue(value);
		}
		public CFviPixel(long value, ImageType type)
			: this()
		{
			this.Type = type;
			this.m_Depth = GetImageTypeToBpp(type);
			this.SetValue(value);
		}

		//*****************************************************************************************
		//
		//		他のメソッド
		//
		//*****************************************************************************************
		public int GetDataID()
		{
			return DataID;
		}
		public override int GetHashCode()
		{
			return 0;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviPixel ope1, CFviPixel ope2)
		{
			// Equals is not overridden, so this is the value-type comparison of all five fields,
			// Depth included: two UCHAR pixels of value 9 with depths 8 and 12 are unequal.
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviPixel ope1, CFviPixel ope2)
		{
			return !ope1.Equals(ope2);
		}

		//*****************************************************************************************
		//
		//		他メソッド
		//
		//*****************************************************************************************
		public static int GetImageTypeToBpp(ImageType type)
		{
			// INT, UINT, FLOAT and RGB32 all map to 32, and any value outside the listed cases
			// throws INVALID_IMAGETYPE.
			switch (type)
			{
				case ImageType.BIT:
					return 1;
				case ImageType.UCHAR:
					return 8;
				case ImageType.SHORT:
				case ImageType.USHORT:
					return 16;
				case ImageType.INT:
				case ImageType.UINT:
				case ImageType.FLOAT:
					return 32;
				case ImageType.DOUBLE:
				case ImageType.I64:
					return 64;
				case ImageType.RGB24:
					return 24;
				case ImageType.RGB32:
					return 32;
				default:
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::GetImageTypeToBpp");
			}
		}
		/// <summary>
		/// Rounds a bit count up to the next storage width among 1, 8, 16, 24, 32 and 64: 2 becomes
		/// 8, 12 becomes 16, 40 becomes 64. Values below 1 or above 64 throw.
		/// </summary>
		public static int GetAllocBpp(int bpp)
		{
			if (bpp < 1 || bpp > 64)
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviPixel::GetAllocBpp");
			if (bpp == 1)
				return 1;
			if (bpp <= 8)
				return 8;
			if (bpp <= 16)
				return 16;
			if (bpp <= 24)
				return 24;
			if (bpp <= 32)
				return 32;
			return 64;
		}
		public void SetValue(Color value)
		{
			const double CoefficientRed = 0.299; // 赤
			const double CoefficientGreen = 0.587; // 緑
			const double CoefficientBlue = 0.114; // 青
			switch (this.m_Type)
			{
				case ImageType.BIT:
					// Any non-black colour stores 1, whatever its alpha.
					this.m_i64 = (value.R == 0) && (value.G == 0) && (value.B == 0) ? 0 : 1;
					break;
				case ImageType.UCHAR:
				case ImageType.SHORT:
				case ImageType.USHORT:
				case ImageType.INT:
				case ImageType.UINT:
				case ImageType.I64:
					// The weighted sum is truncated, not rounded: Color (255, 0, 0) gives 255 ×
					// 0.299 = 76.245, stored as 76.
					this.m_i64 = (long)((uint)value.R * CoefficientRed +
										(uint)value.G * CoefficientGreen +
										(uint)value.B * CoefficientBlue);
					break;
				case ImageType.FLOAT:
				case ImageType.DOUBLE:
					this.m_dbl = (uint)value.R * CoefficientRed +
								 (uint)value.G * CoefficientGreen +
								 (uint)value.B * CoefficientBlue;
					break;
				case ImageType.RGB24:
				case ImageType.RGB32:
					this.m_rgb = value;
					break;
				default:
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::SetValue");
			}
		}
		public void SetValue(double value)
		{
			switch (this.m_Type)
			{
				case ImageType.BIT:
					this.m_i64 = (value == 0d) ? 0 : 1;
					break;
				case ImageType.UCHAR:
				case ImageType.SHORT:
				case ImageType.USHORT:
				case ImageType.INT:
				case ImageType.UINT:
				case ImageType.I64:
					// The cast truncates toward zero, so 3.9 stores 3 and -3.9 stores -3.
					this.m_i64 = (long)(value);
					break;
				case ImageType.RGB24:
				case ImageType.RGB32:
					{
						// The double is truncated to uint, and only the low byte is kept for all
						// three channels: 300.7 becomes 300 and then 44, giving opaque grey (44,
						// 44, 44).
						byte b = (byte)((uint)value & 0xFF);
						this.m_rgb = Color.FromArgb(b, b, b);
					}
					break;
				case ImageType.FLOAT:
				case ImageType.DOUBLE:
					this.m_dbl = value;
					break;
				default:
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::SetValue");
			}
		}
		public void SetValue(long value)
		{
			switch (this.m_Type)
			{
				case ImageType.BIT:
					this.m_i64 = (value == 0L) ? 0 : 1;
					break;
				case ImageType.UCHAR:
				case ImageType.SHORT:
				case ImageType.USHORT:
				case ImageType.INT:
				case ImageType.UINT:
				case ImageType.I64:
					this.m_i64 = value;
					break;
				case ImageType.RGB24:
				case ImageType.RGB32:
					{
						// In an unchecked context the cast keeps only the low byte, so 256 gives 0
						// and 300 gives 44.
						byte b = (byte)(value);
						this.m_rgb = Color.FromArgb(b, b, b);
					}
					break;
				case ImageType.FLOAT:
				case ImageType.DOUBLE:
					this.m_dbl = value;
					break;
				default:
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::SetValue");
			}
		}
		/// <summary>
		/// The double slot is truncated toward zero, and a colour is reduced to the same truncated
		/// grey level that SetValue(Color) stores.
		/// </summary>
		public long ToInt64()
		{
			switch (this.m_Type)
			{
				case ImageType.BIT:
				case ImageType.UCHAR:
				case ImageType.SHORT:
				case ImageType.USHORT:
				case ImageType.INT:
				case ImageType.UINT:
				case ImageType.I64:
					return this.m_i64;
				case ImageType.FLOAT:
				case ImageType.DOUBLE:
					return (long)(this.m_dbl);
				case ImageType.RGB24:
				case ImageType.RGB32:
					return (long)((uint)this.m_rgb.R * CoefficientRed +
								  (uint)this.m_rgb.G * CoefficientGreen +
								  (uint)this.m_rgb.B * CoefficientBlue);
				default:
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::ToInt64");
			}
		}
		public double ToDouble()
		{
			switch (this.m_Type)
			{
				case ImageType.BIT:
				case ImageType.UCHAR:
				case ImageType.SHORT:
				case ImageType.USHORT:
				case ImageType.INT:
				case ImageType.UINT:
				case ImageType.I64:
					return this.m_i64;
				case ImageType.FLOAT:
				case ImageType.DOUBLE:
					return this.m_dbl;
				case ImageType.RGB24:
				case ImageType.RGB32:
					return (uint)this.m_rgb.R * CoefficientRed +
						  (uint)this.m_rgb.G * CoefficientGreen +
						  (uint)this.m_rgb.B * CoefficientBlue;
				default:
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::ToDouble");
			}
		}
		/// <summary>
		/// Grey types take only the low byte of the stored value, so an integer pixel of 300 comes
		/// back as (44, 44, 44).
		/// </summary>
		public Color ToColor()
		{
			switch (this.m_Type)
			{
				case ImageType.BIT:
				case ImageType.UCHAR:
				case ImageType.SHORT:
				case ImageType.USHORT:
				case ImageType.INT:
				case ImageType.UINT:
				case ImageType.I64:
					{
						byte b = (byte)this.m_i64;
						return Color.FromArgb(b, b, b);
					}
				case ImageType.FLOAT:
				case ImageType.DOUBLE:
					{
						byte b = (byte)((uint)this.m_dbl & 0xFF);
						return Color.FromArgb(b, b, b);
					}
				case ImageType.RGB24:
				case ImageType.RGB32:
					return this.m_rgb;
				default:
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::ToColor");
			}
		}

		//*****************************************************************************************
		//
		//		プロパティ
		//
		//*****************************************************************************************
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviPixel.Type")]
		[XmlIgnoreAttribute]
		public ImageType Type
		{
			get { return this.m_Type; }
			// Enum.IsDefined rejects numeric casts that name no member. Changing Type does not
			// convert the stored value; the readers move to another slot. For example, a DOUBLE
			// pixel of 5.5 retyped to INT reads back 0, because this() left m_i64 at zero.
			set
			{
				if (!Enum.IsDefined(typeof(ImageType), value))
					throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviPixel::Type::set");
				this.m_Type = value;
			}
		}
		[Category("Parameter")]
		[XmlIgnoreAttribute]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviPixel.Bpp")]
		public int Bpp
		{
			// Bpp is always derived from Type, while Depth holds whatever was last stored.
			get
			{
				ImageType type = this.m_Type;
				return GetImageTypeToBpp(type);
			}
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Data.CFviPixel.Depth")]
		[XmlIgnoreAttribute]
		public int Depth
		{
			get { return this.m_Depth; }
			set
			{
				this.m_Depth = value;
			}
		}
	}
	#endregion
}
