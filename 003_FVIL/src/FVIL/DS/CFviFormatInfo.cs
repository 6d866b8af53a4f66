/*
 * Holds a media format description: three format strings and a frame size. It can be copied
 * between objects, saved to and loaded from XML files, and shown as text. Load and Clone both fill
 * the target object through CopyFrom, which assigns the four values through the virtual property
 * setters. The converter class below shows an instance as its ToString text and passes every other
 * conversion to SortingConverter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace FVIL.DS
{
	[Serializable]
	[TypeConverter(typeof(CFviFormatInfoConverter))]
	public class CFviFormatInfo : ICloneable, IFviCopyable, IFviFileAccess
	{
		/// <summary>
		/// The strings start empty and the size starts at 0 by 0, so an instance made with the
		/// parameterless constructor never returns null from its getters. The setters still accept
		/// null.
		/// </summary>
		private string m_MediaType = "";
		private string m_MediaSubType = "";
		private string m_FormatType = "";
		private Size m_VideoSize = new Size(0, 0);

		public CFviFormatInfo ()
		{
		}

		public CFviFormatInfo (string media_type, string sub_type, string format_type)
		{
			MediaType = media_type;
			MediaSubType = sub_type;
			FormatType = format_type;
		}

		public CFviFormatInfo (string media_type, string sub_type, string format_type, Size video_size)
		{
			MediaType = media_type;
			MediaSubType = sub_type;
			FormatType = format_type;
			VideoSize = video_size;
		}

		/// <summary>
		/// 指定したファイルから CFviFormatInfo を作成します。
		/// </summary>
		/// <param name="filename">入力元のファイル名。</param>
		public CFviFormatInfo (string filename)
		{
			// The field initializers run first, and the values read from the file then overwrite
			// them.
			Load (filename);
		}

		/// <summary>
		/// メジャーフォーマットを設定/返送します。
		/// </summary>
		[CFviDescription ("P:FVIL.DS.CFviFormatInfo.MediaType")]
		public virtual string MediaType
		{
			get { return m_MediaType; }
			set { m_MediaType = value; }
		}

		/// <summary>
		/// マイナーフォーマットを設定/返送します。
		/// </summary>
		[CFviDescription ("P:FVIL.DS.CFviFormatInfo.MediaSubType")]
		public virtual string MediaSubType
		{
			get { return m_MediaSubType; }
			set { m_MediaSubType = value; }
		}

		/// <summary>
		/// フォーマットタイプを設定/返送します。
		/// </summary>
		[CFviDescription ("P:FVIL.DS.CFviFormatInfo.FormatType")]
		public virtual string FormatType
		{
			get { return m_FormatType; }
			set { m_FormatType = value; }
		}

		/// <summary>
		/// 画像サイズを設定/返送します。
		/// </summary>
		[CFviDescription ("P:FVIL.DS.CFviFormatInfo.VideoSize")]
		public virtual Size VideoSize
		{
			get { return m_VideoSize; }
			set { m_VideoSize = value; }
		}


		/// <summary>
		/// 指定したファイルから CFviFormatInfo をロードします。
		/// </summary>
		/// <param name="filename">入力元のファイル名。</param>
		public virtual void Load (string filename)
		{
			// The file is read into a separate instance, and its values are then copied into this
			// one. This object keeps its identity, so references that other code already holds see
			// the loaded values.
			CFviFormatInfo src = File.Function.LoadXml<CFviFormatInfo> (filename);
			CopyFrom (src);
		}

		/// <summary>
		/// 指定したファイルに CFviFormatInfo を保存します。
		/// </summary>
		/// <param name="filename">出力先のファイル名。</param>
		public virtual void Save (string filename)
		{
			File.Function.SaveXml (filename, this);
		}

		/// <summary>
		/// CFviFormatInfo のコピーを作成します。
		/// </summary>
		/// <returns>コピーしたオブジェクト。</returns>
		public virtual object Clone ()
		{
			// The copy is built through CopyFrom, so it uses the same four assignments as Load and
			// never shares the source object.
			CFviFormatInfo dst = new CFviFormatInfo ();
			dst.CopyFrom (this);
			return dst;
		}

		/// <summary>
		/// 指定したソースから CFviFormatInfo のコピーを作成します。
		/// </summary>
		/// <param name="src">ソースとなるオブジェクト。</param>
		/// <returns>コピーしたオブジェクト。</returns>
		public virtual object CopyFrom (object src)
		{
			// Copying an object onto itself is skipped and returns this at once.
			if (object.ReferenceEquals (this, src))
			{
				return this;
			}
			// The cast throws InvalidCastException if src is not a CFviFormatInfo. A null src
			// passes the cast but then throws NullReferenceException on the first property read.
			CFviFormatInfo o = (CFviFormatInfo)src;
			MediaType = o.MediaType;
			MediaSubType = o.MediaSubType;
			FormatType = o.FormatType;
			VideoSize = o.VideoSize;
			return this;
		}

		/// <summary>
		/// 指定したソースと CFviFormatInfo　が等しいか判断します。
		/// </summary>
		/// <param name="src">ソースとなるオブジェクト。</param>
		/// <returns>等しければ true 。</returns>
		public override bool Equals (object src)
		{
			try
			{
				// If src is not a CFviFormatInfo, the cast throws, and the catch below turns that
				// into false. A null src passes the cast and is rejected by the null check.
				CFviFormatInfo o = (CFviFormatInfo)src;
				if (object.ReferenceEquals (o, null))
				{
					return false;
				}
				// String != compares values ordinally, so two separately built strings with the
				// same characters count as equal.
				if (MediaType != o.MediaType)
				{
					return false;
				}
				if (MediaSubType != o.MediaSubType)
				{
					return false;
				}
				if (FormatType != o.FormatType)
				{
					return false;
				}
				// Size equality requires both Width and Height to match, so 640x480 and 480x640
				// are not equal.
				if (VideoSize != o.VideoSize)
				{
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// CFviFormatInfo のハッシュコードを作成します。
		/// </summary>
		/// <returns>ハッシュコード。</returns>
		public override int GetHashCode ()
		{
			// Every instance returns the same value, so instances that Equals treats as equal
			// always hash alike, whichever fields they hold.
			return 0;
		}

		/// <summary>
		/// CFviFormatInfo の文字列を作成します。
		/// </summary>
		/// <returns>CFviFormatInfo の文字列。</returns>
		public override string ToString ()
		{
			// A 640 by 480 format gives the sub-type's nickname followed by ", 640, 480". The
			// media type and format type are not included in the text.
			string str = string.Format ("{0}, {1}, {2}", 
				Function.GetNickname (MediaSubType), VideoSize.Width, VideoSize.Height);
			return str;
		}
	}

	/// <summary>
	/// CFviFormatInfo の型変換を行う TypeConverter クラスです。
	/// </summary>
	internal class CFviFormatInfoConverter : SortingConverter
	{
		public CFviFormatInfoConverter ()
		{
		}

		public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof (CFviFormatInfo))
			{
				return true;
			}
			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only a CFviFormatInfo converted to string is handled here. That text is what a
			// property grid shows for the collapsed value. Every other conversion goes to the base
			// class.
			if (destinationType == typeof (string) && value is CFviFormatInfo)
			{
				CFviFormatInfo info = (CFviFormatInfo)value;
				return info.ToString ();
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
		{
			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return base.ConvertFrom (context, culture, value);
		}
	}
}
