/*
 * Holds one run of a binary image, a horizontal stretch of white pixels from XS to XE on row Y, as
 * a struct that converts to and from the native F_RUNLENGTH record. A type converter shows a run
 * in property grids as "XS, XE, Y" text and parses the same three comma-separated integers back
 * into a struct.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.ComponentModel;
using System.Xml.Serialization;
using braderio;
namespace FVIL.Data
{
	/// <summary>CFviRunLength の型コンバータ</summary>
	internal class CFviRunLengthConverter : ExpandableObjectConverter
	{
		/// <summary>オブジェクトの型</summary>
		/// <returns>成功すればTrue</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Reports CFviRunLength as a target, although ConvertTo below itself produces only
			// strings and hands every other case to the base converter.
			if (destinationType == typeof(CFviRunLength))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if ((destinationType == typeof(System.String)) && (value.GetType() == typeof(CFviRunLength)))
			{
				CFviRunLength pt = (CFviRunLength)value;
				// For XS=10, XE=25, Y=3 this produces "10, 25, 3", which ConvertFrom reads back to
				// the same values.
				return pt.XS.ToString() + ", " + pt.XE.ToString() + ", " + pt.Y.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>オブジェクトの型</summary>
		/// <returns>成功すればTrue</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(System.String))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}
		/// <summary>文字列をCFviRunLengthに変換する</summary>
		/// <param name="context">プロパティグリッドに表示される値</param>
		/// <param name="culture">システムで定義されたカルチャ情報</param>
		/// <param name="value">文字列</param>
		/// <returns>CFviRunLength構造体</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value.GetType() == typeof(System.String))
			{
				char[] comma = { ',' };
				// Splits into at most three parts, and Int32.Parse accepts the space after each
				// comma. Fewer than three parts makes the indexing throw IndexOutOfRangeException,
				// and a non-integer part throws FormatException; a further comma stays inside the
				// third part.
				String[] values = value.ToString().Split(comma, 3);
				CFviRunLength ret = new CFviRunLength();
				ret.XS = Int32.Parse(values[0]);
				ret.XE = Int32.Parse(values[1]);
				ret.Y = Int32.Parse(values[2]);
				return ret;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
	/// <summary>二値画像の連続した白領域のラン情報</summary>
	/// <remarks>
	/// <para>画像処理などで、二値画像の連続した白領域を１ラン（XS,XEおよびY）として格納します。</para>
	/// </remarks>
	[Serializable]
	[TypeConverter(typeof(CFviRunLengthConverter))]
	public struct CFviRunLength : IFviDataObject
	{
		///<summary>データＩＤ</summary>
		public const int DataID = 21;
		/// <summary>
		/// These three fields map one-for-one onto the xs, xe and y fields of F_RUNLENGTH.
		/// </summary>
		private int xs;
		private int xe;
		private int y;
		///<summary>開始X座標</summary>
		[CFviDescription("P:FVIL.Data.CFviRunLength.XS")]
		[Category("Parameter")]
		public int XS
		{
			get
			{
				return xs;
			}
			set
			{
				this.xs = value;
			}
		}
		///<summary>終了X座標</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviRunLength.XE")]
		public int XE
		{
			get
			{
				return xe;
			}
			set
			{
				this.xe = value;
			}
		}
		///<summary>白領域を定義するy座標値</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviRunLength.Y")]
		public int Y
		{
			get
			{
				return y;
			}
			set
			{
				this.y = value;
			}
		}
		/// <summary>コピーを作ります</summary>
		/// <param name="src">コピー元</param>
		public CFviRunLength(F_RUNLENGTH src)
		{
			xs = src.xs;
			xe = src.xe;
			y = src.y;
		}
		/// <summary>コピーを作ります</summary>
		/// <param name="xs">開始X座標</param>
		/// <param name="xe">終了X座標</param>
		/// <param name="y">定義するy座標値</param>
		public CFviRunLength(int xs, int xe, int y)
		{
			this.xs = xs;
			this.xe = xe;
			this.y = y;
		}
		/// <summary>データＩＤを取得します。</summary>
		public int GetDataID()
		{
			return DataID;
		}
		/// <summary>ハッシュコードを取得します</summary>
		public override int GetHashCode()
		{
			// Every run returns the same hash code, so runs that are equal under Equals always
			// share it.
			return 0;
		}
		/// <summary>オペレータ==</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviRunLength ope1, CFviRunLength ope2)
		{
			// The struct does not override Equals, so the default value-type Equals compares xs,
			// xe and y.
			return ope1.Equals(ope2);
		}
		/// <summary>オペレータ!=</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviRunLength ope1, CFviRunLength ope2)
		{
			return !(ope1.Equals(ope2)) ? true : false;
		}
		/// <summary>F_RUNLENGTH から 明示的に変換</summary>
		public static explicit operator CFviRunLength(F_RUNLENGTH src)
		{
			return new CFviRunLength(src);
		}
		/// <summary> 明示的に F_RUNLENGTH に変換</summary>
		public static explicit operator F_RUNLENGTH(CFviRunLength src)
		{
			return src.ToF_RUNLENGTH();
		}
		/// <summary>F_RUNLENGTHに変換します。</summary>
		public F_RUNLENGTH ToF_RUNLENGTH()
		{
			// F_RUNLENGTH.init builds the native record from the three fields, the reverse of the
			// F_RUNLENGTH constructor.
			return F_RUNLENGTH.init(xs, xe, y);
		}
	}
}
