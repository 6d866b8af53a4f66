/*
 * Reads the header fields of a native IplImage structure at Pointer: data address, width, height,
 * depth, channel count, step, origin and data order. Every property returns zero when Pointer is
 * IntPtr.Zero. It also holds three red, green and blue coefficients. Both constructors set these
 * to 0.299, 0.587 and 0.114, and nothing in this type uses them beyond storing, copying and
 * comparing them. Equality compares the pointer and all three coefficients. Disposing only resets
 * Pointer to zero and does nothing to the image it pointed at.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms.Design;
using System.Windows.Forms;
#pragma warning disable 1591

namespace FVIL.Ipl
{
	/// <summary>
	/// イメージ変換器
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public partial class IplImageConverter : ICloneable, global::FVIL.IFviCopyable, IDisposable
	{
		/// <summary>
		/// Any non-zero value is dereferenced as an IplImage header by every status property, so it
		/// must point at a valid header while those properties are read.
		/// </summary>
		public global::System.IntPtr Pointer;

		#region private

		/// <summary>
		/// COLOR変換する際のRedの係数
		/// </summary>
		private double m_CoefficientRed;

		/// <summary>
		/// COLOR変換する際のGreenの係数
		/// </summary>
		private double m_CoefficientGreen;

		/// <summary>
		/// COLOR変換する際のBlueの係数
		/// </summary>
		private double m_CoefficientBlue;

		#endregion

		#region Public Properties

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.CoefficientRed")]
		public virtual double CoefficientRed
		{
			get
			{
				return m_CoefficientRed;
			} // get
			set
			{
				this.m_CoefficientRed = value;
			} // set
		} // CoefficientRed

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.CoefficientGreen")]
		public virtual double CoefficientGreen
		{
			get
			{
				return m_CoefficientGreen;
			} // get
			set
			{
				this.m_CoefficientGreen = value;
			} // set
		} // CoefficientGreen

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.CoefficientBlue")]
		public virtual double CoefficientBlue
		{
			get
			{
				return m_CoefficientBlue;
			} // get
			set
			{
				this.m_CoefficientBlue = value;
			} // set
		} // CoefficientBlue

		#endregion



		#region Public Constructors

		/// <summary>
		/// コンストラクタ1
		/// </summary>
		/// <param name="pvIplImage">IplImageのポインタ</param>
		public IplImageConverter(IntPtr pvIplImage)
		{
			this.Pointer = pvIplImage;

			// The three default coefficients add up to exactly 1.0.
			this.m_CoefficientRed = 0.299;
			this.m_CoefficientGreen = 0.587;
			this.m_CoefficientBlue = 0.114;
		}

		/// <summary>
		/// コンストラクタ2
		/// </summary>
		public IplImageConverter()
		{
			// With no image, every status property returns zero until Pointer is set.
			this.Pointer = IntPtr.Zero;

			this.m_CoefficientRed = 0.299;
			this.m_CoefficientGreen = 0.587;
			this.m_CoefficientBlue = 0.114;
		}

		#endregion

		void BaseFinalize()
		{
			this.Pointer = IntPtr.Zero;
		} // BaseFinalize

		/// <summary>
		/// このインスタンスが指定された Object と等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="object">このインスタンスと比較する Object。</param>
		public override bool Equals(object @object)
		{
			// Returns false for null and for objects that are not instances of this runtime type.
			if (!this.GetType().IsInstanceOfType(@object)) return false;
			if (object.ReferenceEquals(@object, null)) return false;
			try
			{
				IplImageConverter datum = @object as IplImageConverter;
				// Coefficients are compared exactly, so values that differ only in the last bit
				// count as different.
				if (this.Pointer != datum.Pointer) return false;
				if (this.CoefficientRed != datum.CoefficientRed) return false;
				if (this.CoefficientGreen != datum.CoefficientGreen) return false;
				if (this.CoefficientBlue != datum.CoefficientBlue) return false;
				return true;
			} // try
			catch (Exception)
			{
				return false;
			}
		} // Equals

		/// <summary>
		/// このインスタンスのハッシュ コードを返します。
		/// </summary>
		public override int GetHashCode() { return 0; }

		/// <summary>
		/// 左辺と右辺の等値判定
		/// </summary>
		public static bool operator ==(IplImageConverter ope1, IplImageConverter ope2)
		{
			// Two nulls are equal, and null against a non-null value is not. Otherwise the
			// comparison goes to Equals.
			if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		} // operator ==

		/// <summary>
		/// 左辺と右辺の不等値判定
		/// </summary>
		public static bool operator !=(IplImageConverter ope1, IplImageConverter ope2)
		{
			return (!(ope1 == ope2));
		} // operator !=

		#region Public Method

		/// <summary>
		/// イメージデータ取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.ImageData")]
		public virtual unsafe IntPtr ImageData
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return global::System.IntPtr.Zero;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				// Returns the header's imageData pointer as an IntPtr, without reading any pixel
				// data.
				return new IntPtr(imgSource->imageData);
			} // get
		} // ImageData

		/// <summary>
		/// イメージの幅取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.Width")]
		public virtual unsafe int Width
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return 0;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				return imgSource->width;
			} // get
		} // Width

		/// <summary>
		/// イメージの高さ取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.Height")]
		public virtual unsafe int Height
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return 0;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				return imgSource->height;
			} // get
		} // Height

		/// <summary>
		/// イメージの深さ取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.Depth")]
		public virtual unsafe int Depth
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return 0;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				return imgSource->depth;
			} // get
		} // Depth

		/// <summary>
		/// イメージのチャンネル数取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.Channels")]
		public virtual unsafe int Channels
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return 0;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				return imgSource->nChannels;
			} // get
		} // Channels

		/// <summary>
		/// イメージの1行描画変異取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.Step")]
		public virtual unsafe int Step
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return 0;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				return imgSource->widthStep;
			} // get
		} // Step

		/// <summary>
		/// イメージの原点取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.Origin")]
		public virtual unsafe int Origin
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return 0;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				return imgSource->origin;
			} // get
		} // Origin

		/// <summary>
		/// イメージの順番取得
		/// </summary>
		[Category("Status")]
		[Browsable(true), ReadOnly(true), XmlIgnore]
		[CFviDescription("P:FVIL.Ipl.IplImageConverter.Order")]
		public virtual unsafe int Order
		{
			get
			{
				if (this.Pointer == IntPtr.Zero) return 0;
				global::FVCL.Ipl.IplImage* imgSource = (global::FVCL.Ipl.IplImage*)this.Pointer.ToPointer();
				return imgSource->dataOrder;
			} // get
		} // Order

		/// <summary>複製を作成します。
		/// </summary>
		public virtual object Clone()
		{
			// The new instance starts with a zero Pointer and the default coefficients before
			// CopyFrom runs.
			IplImageConverter cloned = new IplImageConverter();
			cloned.CopyFrom(this);
			return cloned;
		} // Clone

		/// <summary>
		/// dispose とマネージ リソースの解放という 2 つのタスクを実行するために，独自の clean-up コードをオーバーライドします
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// マネージ リソースを解放する
				this.Pointer = IntPtr.Zero;
			} // if
		} // Dispose

		public void Dispose()
		{
			Dispose(true);
			// Suppresses finalization for this instance once it has been disposed.
			GC.SuppressFinalize(this);
		}

		#endregion
	} // IplImageConverter

}
