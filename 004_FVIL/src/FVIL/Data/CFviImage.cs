/*
 * Wraps a native image object in a managed class. Nearly every member casts Body to a CFvImage
 * pointer through _fvcl and calls NativeMethods, and a false native result becomes a CFviException
 * carrying the error code read back from that native object. Resizing, attaching other images'
 * channels, clearing, copying and pixel-value operations all act on this one native image, so
 * size, type and channel count are read live from native state rather than kept in managed fields.
 * XML serialization writes AllocateOption, a Resize block, then Depth, ImageInfo and Window, and
 * reading replays them in that order so the image is allocated before the later settings are
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Reflection;
using HDC = System.IntPtr;
using HBITMAP = System.IntPtr;
using HDIB = System.IntPtr;
using FIE = braderio.FHANDLE;
using FIEPAR = braderio.FHANDLE;
using FIEROOT = braderio.FHANDLE;
using Rectangle = System.Drawing.Rectangle;
using FVCL;
using FVCL.Data;
using FVIL.Data;
namespace FVIL.Data
{
	/// <summary>
	/// 画像データオブジェクト。
	/// <para>ピクセルの取り扱いについては<see cref="T:FVIL.CFviPixelScanner"/>を使用してください。<see cref="P:FVIL.Data.CFviImage.ImageInfo"/>の指定により、
	/// ピクセルの格納方法を変更することができます。</para>
	/// <para>アタッチによって、チャンネルあるいは全体の画像データを他の画像オブジェクトと共有できます。</para>
	/// </summary>
	[Serializable]
	public partial class CFviImage : CFviDataObject, IFviFileAccess, ISerializable, IXmlSerializable
	{
		///<summary>データＩＤ</summary>
		public new const int DataID = 100;

		///<summary>FVCLの処理を呼び出します。</summary>
		internal unsafe CFvImage* _fvcl()
		{
			// Body holds the address of the native image, and every native call in this class goes
			// through this cast.
			return (CFvImage*)Body.ToPointer();
		}
		#region コンストラクタ
		/// <summary>画像オブジェクトを生成します</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviImage(IntPtr body)
			: base(body)
		{
		}
		#region XMLアクセス
		/// <summary>要素の読込</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			// AllocateOption is read first because the resize step below passes it to SetSize.
			AllocateOption = (int)reader.ReadElementValue("AllocateOption", typeof(int));
			reader.ReadStartElement("Resize");
			// After the Resize start tag the reader sits on the first size element when one was
			// written; WriteXml writes the four values in this same order.
			if (reader.NodeType == XmlNodeType.Element)
			{
				int horz_size = (int)reader.ReadElementValue("HorzSize", typeof(int));
				int vert_size = (int)reader.ReadElementValue("VertSize", typeof(int));
				ImageType type = (ImageType)reader.ReadElementValue("ImageType", typeof(ImageType));
				int ch = (int)reader.ReadElementValue("Channel", typeof(int));
				int opt = AllocateOption;
				// The image is allocated here, before Depth, ImageInfo and Window are read, so
				// those settings are applied to the image just allocated.
				SetSize(horz_size, vert_size, type, ch, opt);
				// Consumes the closing Resize tag so the reader is positioned on Depth.
				reader.ReadEndElement();
			}
			Depth = (int)reader.ReadElementValue("Depth", typeof(int));
			ImageInfo = (ImageInfo)reader.ReadElementValue("ImageInfo", typeof(ImageInfo));
			// Window is read last, matching the order in which WriteXml writes it.
			Rectangle window = reader.ReadElementRectangle("Window");
			Window = window;
			return true;
		}
		/// <summary>CFviImageを読込みます</summary>
		/// <param name="reader">リーダー</param>
		public virtual void ReadXml(XmlReader reader)
		{
			// The XML serializer leaves the reader on the wrapper element; this consumes its start
			// tag, and ReadEndElement below consumes its end tag after the content.
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}
		/// <summary>CFviImageを書込みます</summary>
		/// <param name="writer">ライター</param>
		public virtual void WriteXml(XmlWriter writer)
		{
			// Only the content is written here, because the serializer that calls this method
			// writes the surrounding element; the order must match _ReadElement.
			writer.WriteElementValue("AllocateOption", AllocateOption);
			writer.WriteStartElement("Resize");
			writer.WriteElementValue("HorzSize", HorzSize);
			writer.WriteElementValue("VertSize", VertSize);
			writer.WriteElementValue("ImageType", ImageType);
			writer.WriteElementValue("Channel", Channel);
			writer.WriteEndElement();
			writer.WriteElementValue("Depth", Depth);
			writer.WriteElementValue("ImageInfo", ImageInfo);
			Rectangle window = Window;
			writer.WriteElementValue("Window", window);
		}
		/// <summary>スキーマを取得します</summary>
		public virtual XmlSchema GetSchema()
		{
			// Returning null is the usual choice for IXmlSerializable implementations that do not
			// supply a schema.
			return null;
		}
		#endregion
		#endregion
		#region メソッド
		/// <summary>データIDを取得します。</summary>
		public override int GetDataID()
		{
			return DataID;
		}
		/// <summary>クローンを作ります。</summary>
		public override object Clone()
		{
			// The new image is filled from this one through CopyFrom before it is returned.
			CFviImage dst = new CFviImage();
			dst.CopyFrom(this);
			return dst;
		}
		/// <summary>指定したオブジェクトが画像と等しいかを判定します</summary>
		/// <param name="object">オブジェクト</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(object @object)
		{
			// IsInstanceOfType is false for null and for objects not of this runtime type or a
			// type derived from it, so a plain CFviImage accepts a subclass instance but a
			// subclass instance rejects a plain CFviImage.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviImage dst = (CFviImage)@object;
				// The native comparison runs first; only when it does not report a difference does
				// the base comparison decide.
				if (NativeMethods.NotEquals(_fvcl(), dst._fvcl()))
				{
					return false;
				}
				return base.Equals(@object);
			}
			catch (Exception)
			{
			}
			// An exception from the cast or the native call lands here and makes the result false.
			return false;
		}
		/// <summary>ハッシュコードを取得します</summary>
		public override int GetHashCode()
		{
			// Every image returns the same value, so images that compare equal always share a hash
			// code, and hash-based collections rely on Equals for every lookup.
			return 0;
		}
		/// <summary>オペレータ==</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviImage ope1, CFviImage ope2)
		{
			// A null left operand equals only a null right operand; a non-null left operand defers
			// to Equals, which returns false for a null right operand.
			if (Object.ReferenceEquals(ope1, null))
			{
				return Object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		/// <summary>オペレータ!=</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviImage ope1, CFviImage ope2)
		{
			return !(ope1 == ope2) ? true : false;
		}

		/// <summary>Bitmap から 明示的に変換</summary>
		public static explicit operator CFviImage(Bitmap src)
		{
			CFviImage dst = new CFviImage();
			// The new image is filled by the CopyFrom overload that takes a Bitmap.
			dst.CopyFrom(src);
			return dst;
		}
		/// <summary> 明示的に Bitmap に変換</summary>
		public static explicit operator Bitmap(CFviImage src)
		{
			return Converter.ConvertTo(src);
		}
		#region IFviFileAccess の実装
		/// <summary>
		/// Both hooks are empty because the members of this class read and write the native body
		/// directly, so there is nothing to move.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		/// <summary>IFviFileAccessのため</summary>
		public override void SaveToBody()
		{}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		/// <summary>IFviFileAccessのため</summary>
		public override void LoadFromBody()
		{}
		#endregion
		/// <summary>画像サイズで確保及再確保します。Depthも指定できます。</summary>
		public virtual void SetSize(ImageSize image_size)
		{
			try
			{
				// Allocates with option 0, then applies Depth and ImageInfo from the same
				// ImageSize, so one call restores all six values.
				SetSize(image_size.HorzSize, image_size.VertSize, image_size.ImageType, image_size.Channel, 0);
				Depth = image_size.Depth;
				ImageInfo = image_size.ImageInfo;
			}
			catch (CFviException exp)
			{
				// Rethrows with this method's name while keeping the native error code, so callers
				// see the public entry point rather than the inner overload.
				throw new CFviException(exp.ErrorCode, "FVIL::Data::CFviImage::SetSize");
			}
		}
		/// <summary>画像サイズで確保及再確保します。</summary>
		public virtual void SetSize(Size size, ImageType type, int ch)
		{
			try
			{
				// Size.Width becomes the horizontal size and Size.Height the vertical size, with
				// option 0 as in the other overloads.
				SetSize(size.Width, size.Height, type, ch, 0);
			}
			catch (CFviException exp)
			{
				throw new CFviException(exp.ErrorCode, "FVIL::Data::CFviImage::SetSize");
			}
		}
		/// <summary>画像サイズで確保及再確保します。</summary>
		public virtual void SetSize(int horz, int vert, ImageType type, int ch)
		{
			try
			{
				SetSize(horz, vert, type, ch, 0);
			}
			catch (CFviException exp)
			{
				throw new CFviException(exp.ErrorCode, "FVIL::Data::CFviImage::SetSize");
			}
		}
		//<summary>指定した画像と分割配置の状態で領域を共有します</summary>
		//<param name = "image">CAttacherなしの画像</param>
		//<exception cref="T:FVIL.CFviException">FVIL.CFviException</exception>
		public virtual void Attach(IEnumerable<CFviImage> image)
		{
			// A null sequence and a null element are both rejected with INVALID_PARAMETER before
			// anything is attached.
			if (Object.ReferenceEquals(image, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Attach");
			}
			List<CFviPixelScanner> scans = new List<CFviPixelScanner>();
			foreach (CFviImage element in image)
			{
				if (Object.ReferenceEquals(element, null))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Attach");
				}
				// GetPixelScanner() takes channel 0 of each element, so each listed image
				// contributes one channel to this image, in enumeration order.
				CFviPixelScanner scan = element.GetPixelScanner();
				scans.Add(scan);
			}
			// The count check runs only after a scanner has been built for every element; an empty
			// sequence or one with 17 or more images raises INVALID_CHANNEL, while 1 to 16 are
			// attached.
			if ((1 <= scans.Count) && (scans.Count <= 16))
			{
				Attach(scans);
			}
			else
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_CHANNEL, "FVIL::Data::CFviImage::Attach");
			}
		}
		/// <summary>指定した画像につながれた状態で領域を共有します。ピクセル形式は共通にしてください。</summary>
		/// <param name="image">アタッチされる側の画像</param>
		/// <param name="channel">アタッチ側のどのチャンネルの画像をアタッチするか</param>
		public virtual void Attach(CFviImage image, int channel)
		{
			if (Object.ReferenceEquals(image, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Attach");
			}
			// The channel must exist in the source: for a 3-channel source, 0 to 2 are accepted
			// and 3 raises INVALID_PARAMETER.
			if ((0 <= channel) && (channel < image.Channel))
			{
				Attach(image.GetPixelScanner(channel));
				// After attaching, the source's Window and Depth are copied so this image uses the
				// same processing region and depth.
				Window = image.Window;
				Depth = image.Depth;
			}
			else
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Attach");
			}
		}
		/// <summary>共有を解除してアタッチャーは解放されます</summary>
		/// <exception cref="T:FVIL.CFviException">FVIL.CFviException</exception>
		public virtual unsafe void Detach()
		{
			NativeMethods.Detach(_fvcl());
		}
		/// <summary>アタッチされた時はtrue</summary>
		/// <exception cref="T:FVIL.CFviException">FVIL.CFviException</exception>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsAttach()
		{
			// The native flag is an integer, and any nonzero value counts as attached.
			return NativeMethods.IsAttach(_fvcl()) != 0;
		}
		#region FIEのハンドルを取得
		/// <summary>FIE のハンドルを取得</summary>
		/// <exception cref="T:FVIL.CFviException">FVIL.CFviException</exception>
		public virtual unsafe FIEROOT GetFIE()
		{
			FIE fie;
			CFvImage* pImageFIE = _fvcl();
			// FIE, FIEPAR and FIEROOT all alias braderio.FHANDLE, so the three getters differ only
			// in which native handle they wrap, not in return type.
			fie = new FIE(NativeMethods.GetFIE(pImageFIE));
			return fie;
		}
		/// <summary> 子の FIE のハンドルを取得</summary>
		/// <exception cref="T:FVIL.CFviException">FVIL.CFviException</exception>
		public virtual unsafe FIEPAR GetFIEChild()
		{
			FIEPAR fie;
			CFvImage* pImageFIE = _fvcl();
			fie = new FIEPAR(NativeMethods.GetFIEChild(pImageFIE));
			return fie;
		}
		/// <summary>画像の持つFIEの最上位のハンドルを取得</summary>
		/// <exception cref="T:FVIL.CFviException">FVIL.CFviException</exception>
		public virtual unsafe FIEROOT GetFIERoot()
		{
			FIEROOT fie;
			CFvImage* pImageFIE = _fvcl();
			fie = new FIEROOT(NativeMethods.GetFIERoot(pImageFIE));
			return fie;
		}
		#endregion
		/// <summary>画像のタイプからバイト数を返す</summary>
		public static int CalcBppOfImageType(ImageType type)
		{
			// The enum value passes through int to uint for the native call, and the unsigned
			// result is cast back to int.
			return (int)NativeMethods.CalcBpp((uint)(int)type);
		}
		/// <summary>画像のタイプからデプス値を返す</summary>
		public static int CalcDepthOfImageType(ImageType type)
		{
			return (int)NativeMethods.CalcDepth((uint)(int)type);
		}
		/// <summary>チャンネルに指定の値でクリアする</summary>
		public virtual unsafe void Clear(double value, uint option)
		{
			// Only options 0 and 1 pass, and they are checked before any native call, so a bad
			// option never reaches the image.
			if ((option != 0) && (option != 1))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Clear", "option is invalid.");
			}
			if (!NativeMethods.Clear(_fvcl(), value, option))
			{
				// On native failure the error code is read back from the same native object and
				// thrown with this method's name.
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Clear");
			}
		}
		/// <summary>指定したチャンネルに指定の値でクリアする</summary>
		public virtual unsafe void ClearForChannel(int channel, double value, uint option)
		{
			if ((option != 0) && (option != 1))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::ClearForChannel", "option is invalid.");
			}
			// The channel is checked against the live channel count, so for a 1-channel image only
			// 0 passes.
			if (!(0 <= channel && channel < Channel))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::ClearForChannel", "channel is invalid.");
			}
			if (!NativeMethods.ClearForChannel(_fvcl(), (uint)channel, value, option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::ClearForChannel");
			}
		}
		/// <summary>４チャンネルに指定のRGBでクリアする。</summary>
		/// <remarks>画像タイプがRGB32のときのみ、Alpha値が有効です。(0-255)</remarks>
		public virtual unsafe void ClearRGB(System.Drawing.Color value, uint option)
		{
			if ((option != 0) && (option != 1))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::ClearRGB", "option is invalid.");
			}
			// The Color's R, G, B and A bytes are packed into one native RGB32 value.
			tagRGB32 val32 = NativeMethods.MakeRGB32(value.R, value.G, value.B, value.A);
			if (!NativeMethods.ClearRGB(_fvcl(), val32, option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::ClearRGB");
			}
		}
		/// <summary>指定したチャンネルに指定のRGBでクリアする。</summary>
		/// <remarks>画像タイプがRGB32のときのみ、Alpha値が有効です。(0-255)</remarks>
		public virtual unsafe void ClearRGBForChannel(int channel, System.Drawing.Color value, uint option)
		{
			if ((option != 0) && (option != 1))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::ClearRGBForChannel", "option is invalid.");
			}
			if (!(0 <= channel && channel < Channel))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::ClearRGBForChannel", "channel is invalid.");
			}
			tagRGB32 val32 = NativeMethods.MakeRGB32(value.R, value.G, value.B, value.A);
			if (!NativeMethods.ClearRGBForChannel(_fvcl(), (uint)channel, val32, option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::ClearRGBForChannel");
			}
		}

		/// <summary> 画像を rect の領域にコピーする
		/// 画像を rect の領域にコピーする。</summary>
		public virtual unsafe void Copy(CFviImage src, object region, OriginMode origin_mode)
		{
			// A CFviRectangle is handed to the copy call as a native rectangle record; any other
			// region must derive from CFviObject, whose native pointer is handed over. Any other
			// type raises error 21.
			if (!(region is CFviRectangle) && !typeof(CFviObject).IsInstanceOfType(region))
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Data::CFviImage::Copy");
			}
			// The record is initialized even when region is not a CFviRectangle; in that case it
			// is not used.
			CFvRectangle rect = new CFvRectangle();
			CFvRectangle.Init(&rect);
			// Only a CFviRectangle is converted into this stack record, whose address is handed to
			// the native call below and is valid only during that call.
			if (region is CFviRectangle) FviConvert.ToNative((CFviRectangle)region, &rect);
			CFvImage* _src = src._fvcl();
			// origin_mode is passed as its integer value.
			if (!NativeMethods.Copy(_fvcl(), _src, region is CFviRectangle ? &rect.Header : ((CFviObject)region)._fvcl(), (int)origin_mode))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Copy");
			}
		}

		/// <summary>画像データをコピーします。</summary>
		public virtual unsafe void Copy(CFviImage src, uint option)
		{
			// This uses the class's own == operator, which for a null src returns true through the
			// reference check without any native comparison.
			if (src == null)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Copy", "src is null.");
			}
			if ((option != 0) && (option != 1))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Copy", "option is invalid.");
			}
			CFvImage* _src = src._fvcl();
			if (!NativeMethods.Copy(_fvcl(), _src, option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Copy");
			}
		}
		/// <summary>各要素を画像の型の最小値、最大値の範囲に収める</summary>
		public virtual unsafe void Saturate(uint option)
		{
			// Unlike the Clear methods, no argument is checked here, so a rejected option or image
			// type shows up only through the native error code.
			if (!NativeMethods.Saturate(_fvcl(), option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Saturate");
			}
		}

		/// <summary>画像をSaturateする</summary>
		public virtual unsafe void SaturateWithRange(int channel, double minval, double maxval, uint option)
		{
			// channel is cast to uint with no managed range check, and the native call decides
			// whether it is valid.
			if (!NativeMethods.SaturateWithRange(_fvcl(), (uint)channel, minval, maxval, option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::SaturateWithRange");
			}
		}

		/// <summary>各要素についてその絶対値に変換し、画像の最大値を超えたらその値に制限する</summary>
		public virtual unsafe void Abs(uint option)
		{
			if (!NativeMethods.Abs(_fvcl(), option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Abs");
			}
		}

		/// <summary>指定したチャンネルを反転する</summary>
		public virtual unsafe void Invert(uint option)
		{
			if (!NativeMethods.Invert(_fvcl(), option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Invert");
			}
		}
		/// <summary>画像の符号付き整数値をRGB画像に変換</summary>
		public virtual unsafe void SignedToRGB(int channel, CFviImage dst, uint option)
		{
			if (dst == null)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::SignedToRGB", "dst is null.");
			}
			CFvImage* dst_ptr = dst._fvcl();
			// option is passed as int here, whereas the other operations in this class pass it as
			// uint.
			if (!NativeMethods.SignedToRGB(_fvcl(), (uint)channel, dst_ptr, (int)option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::SignedToRGB");
			}
		}
		/// <summary>グレー画像に変換し、新しい画像として返す</summary>
		public virtual CFviImage ConvertToGray(int mode, int depth)
		{
			// A 0x0 single-channel UC8 image is made as the destination and handed to the
			// three-argument overload, which receives the result; the next three methods follow
			// the same pattern.
			CFviImage ret = new CFviImage(0, 0, ImageType.UC8, 1);
			ConvertToGray(mode, depth, ret);
			return ret;
		}
		/// <summary>カラー画像に変換し、新しい画像として返す</summary>
		public virtual CFviImage ConvertToColor(int mode, int depth)
		{
			CFviImage ret = new CFviImage(0, 0, ImageType.UC8, 1);
			ConvertToColor(mode, depth, ret);
			return ret;
		}
		/// <summary>8bit、16bit、RGB、YUV、HSV、HSL　の相互変換</summary>
		public virtual CFviImage ConvertToAny(int mode, int depth)
		{
			CFviImage ret = new CFviImage(0, 0, ImageType.UC8, 1);
			ConvertToAny(mode, depth, ret);
			return ret;
		}
		/// <summary> rct の回転画像を返す</summary>
		public virtual CFviImage GetRotatedImage(int num)
		{
			CFviImage ret = new CFviImage(0, 0, ImageType.UC8, 1);
			GetRotatedImage(num, ret);
			return ret;
		}

		/// <summary> rct の拡大画像を返す</summary>
		public virtual CFviImage GetScaledImage(double mag_x, double mag_y, GeoTrans.SamplingMode sampling_mode)
		{
			CFviImage ret = new CFviImage(0, 0, ImageType.UC8, 1);
			GetScaledImage(mag_x, mag_y, sampling_mode, ret);
			return ret;
		}
		/// <summary>指定位置にピクセルを設定する</summary>
		public virtual void SetPixel(int channel, int x, int y, CFviPixel pixel)
		{
			// A new scanner is obtained on every call, so each SetPixel or GetPixel call pays for
			// creating one.
			GetPixelScanner(channel).SetPixel(x, y, pixel);
		}
		/// <summary>指定位置にピクセルを設定する(チャンネルが0)</summary>
		public virtual void SetPixel(int x, int y, CFviPixel pixel)
		{
			// The overloads without a channel work on channel 0.
			GetPixelScanner().SetPixel(x, y, pixel);
		}
		/// <summary>指定位置からピクセルを取得する</summary>
		public virtual CFviPixel GetPixel(int channel, int x, int y)
		{
			return GetPixelScanner(channel).GetPixel(x, y);
		}
		/// <summary>指定位置からピクセルを取得する(チャンネルが0)</summary>
		public virtual CFviPixel GetPixel(int x, int y)
		{
			return GetPixelScanner().GetPixel(x, y);
		}
		/// <summary>画像の座標を使います</summary>
		public virtual CFviPixelScanner GetPixelScanner(int channel, Rectangle window)
		{
			// The rectangle is unpacked into X, Y, Width and Height for the five-argument
			// overload.
			return GetPixelScanner(channel, window.X, window.Y, window.Width, window.Height);
		}
		/// <summary>指定の画像とインデックスに対して使います</summary>
		public virtual CFviPixelScanner GetPixelScanner(int channel)
		{
			// Passes an all-zero window to the five-argument overload, which decides how zeros are
			// treated.
			return GetPixelScanner(channel, 0, 0, 0, 0);
		}
		/// <summary>指定された画像に対して使います</summary>
		public virtual CFviPixelScanner GetPixelScanner()
		{
			return GetPixelScanner(0);
		}
		#endregion
		#region プロパティ
		//＞Size プロパティ
		/// <summary>CFviImage　の Size プロパティ</summary>
		[XmlIgnore]
		[Browsable(false)]
		[ReadOnly(true)]
		public virtual Size Size
		{
			get
			{
				// Each dimension is a separate native read, so the result reflects the current
				// allocation.
				return new Size(HorzSize, VertSize);
			}
		}

		/// <summary>CFviImage　の Window プロパティ</summary>
		[XmlIgnore]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviImage.Window")]
		public virtual unsafe Rectangle Window
		{
			get
			{
				// The window is read from native state on each access.
				return NativeMethods.GetWindow(_fvcl());
			}
			set
			{
				int x = value.X;
				int y = value.Y;
				int num = value.Width;
				int width = num;
				num = value.Height;
				int height = num;
				// A rectangle that the native side rejects is reported as a CFviException carrying
				// the native error code.
				if (!NativeMethods.SetWindow(_fvcl(), x, y, width, height))
				{
					throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Window::set");
				}
			}
		}
		/// <summary>CFviImage　の HorzSize プロパティ</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviImage.HorzSize")]
		[XmlIgnore]
		public virtual unsafe int HorzSize
		{
			get
			{
				return (int)NativeMethods.GetHorzSize(_fvcl());
			}
		}

		/// <summary>CFviImage　の VertSize プロパティ</summary>
		[XmlIgnore]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviImage.VertSize")]
		public virtual unsafe int VertSize
		{
			get
			{
				return (int)NativeMethods.GetVertSize(_fvcl());
			}
		}

		/// <summary>CFviImage　の ImageType プロパティ</summary>
		[XmlIgnore]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviImage.ImageType")]
		public virtual unsafe ImageType ImageType
		{
			get
			{
				return (ImageType)(int)NativeMethods.GetImageType(_fvcl());
			}
		}
		/// <summary>CFviImage　の Channel プロパティ</summary>
		[XmlIgnore]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviImage.Channel")]
		public virtual unsafe int Channel
		{
			get
			{
				return (int)NativeMethods.GetChannel(_fvcl());
			}
		}
		/// <summary>CFviImage　の Bpp プロパティ</summary>
		[XmlIgnore]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviImage.Bpp")]
		public virtual int Bpp
		{
			get
			{
				// Bpp is derived in managed code from ImageType through CFviPixel, not through the
				// native CalcBpp used by CalcBppOfImageType.
				return CFviPixel.GetImageTypeToBpp(this.ImageType);
			}
		}
		/// <summary>CFviImage　の Depth プロパティ</summary>
		[Category("Parameter")]
		[XmlIgnore]
		[CFviDescription("P:FVIL.Data.CFviImage.Depth")]
		public virtual unsafe int Depth
		{
			get
			{
				return (int)NativeMethods.GetDepth(_fvcl());
			}
			set
			{
				// The value is cast to uint, and a depth the native side rejects raises a
				// CFviException.
				if (!NativeMethods.SetDepth(_fvcl(), (uint)value))
				{
					throw new CFviException(NativeMethods.GetErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Depth::set");
				}
			}
		}
		/// <summary>CFviImage　の ImageInfo プロパティ</summary>
		[XmlIgnore]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Data.CFviImage.ImageInfo")]
		public virtual unsafe ImageInfo ImageInfo
		{
			get
			{
				return (ImageInfo)(int)NativeMethods.GetImageInfo(_fvcl());
			}
			set
			{
				// No error is raised here; the value goes straight to native as uint, unlike the
				// Depth and Window setters.
				NativeMethods.SetImageInfo(_fvcl(), (uint)value);
			}
		}
		/// <summary>画像のメモリ上でのサイズ</summary>
		[Browsable(false)]
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual unsafe uint MemSize
		{
			get
			{
				// A 32-bit value; MemSize64 below reads a 64-bit counterpart from native.
				return NativeMethods.GetMemSize(_fvcl());
			}
		}
		/// <summary>画像のメモリ上でのサイズ</summary>
		[Browsable(false)]
		[ReadOnly(true)]
		[XmlIgnore]
		public virtual unsafe ulong MemSize64
		{
			get
			{
				return NativeMethods.GetMemSize64(_fvcl());
			}
		}

		/// <summary>画像の例えば、RGB32のサイズなどが取得可能</summary>
		[XmlIgnore]
		[Browsable(false)]
		[ReadOnly(true)]
		public virtual unsafe uint HorzByte
		{
			get
			{
				return NativeMethods.GetHorzByte(_fvcl());
			}
		}
		#endregion
		#region デストラクタ
		/// <summary>Disposeやデストラクタで呼ばれます。</summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// A_0 is true for an explicit Dispose: the native image is released first, and
			// base.Dispose(true) runs in finally so base cleanup still happens if ReleaseImage
			// throws. Otherwise only base.Dispose(false) runs.
			if (A_0)
			{
				try
				{
					this.ReleaseImage();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		#endregion
	}
}
