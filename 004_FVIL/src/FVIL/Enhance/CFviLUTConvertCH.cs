using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using FVIL;
using FVIL.Data;

namespace FVIL.Enhance
{
	/// <summary>
	/// LUT変換クラス<para/>
	/// LUT-converting.(CH-individuality vertion.)<para/>
	/// <para/>
	/// image[i] = lut_table_list[channel_number][image[i]]<para/>
	/// </summary>
	[Serializable]
	public partial class CFviLUTConvertCH : CFviImageParser, IXmlSerializable
	{
		/// <summary>元画像の個数<para/>The number of source image.</summary>
		public const int SrcImageCount = 1;

		/// <summary>出力先画像の個数<para/>The number of destination image</summary>		
		public const int DstImageCount = 1;

		protected CFviLUT[] m_LUT;	// LUT Table

		// Constructor
		internal void _Constructor()
		{
			// 元画像の個数を 1 に設定
			this.ResizeSrcImages(1);
			// 出力先画像の個数を 1 に設定
			this.ResizeDstImages(1);
			// 配列生成
			m_LUT = new CFviLUT[16];
		}

		// FVCL pointer cast
		internal unsafe FVCL.Enhance.CFvLUTConvertCH* _fvcl()
		{
			return (FVCL.Enhance.CFvLUTConvertCH*)Body;
		}

		/// <summary>
		/// 本体ポインタから指定されたクラスオブジェクトを生成する<para/>
		/// Create an object by specifying a void pointer to the body object.<para/>
		/// この関数は EditorBrowsable属性 Advanced です。
		/// 開発時に他の候補と混同しないように、IntelliSenseリストやオブジェクトハンドラ リストに表示されません。
		/// This function is EditorBrowsable Advanced. It is not displayed in the IntelliSense list or object handler list
		/// in order not to get confused with other candidates at the time of development.
		/// </summary>
		/// <param name="body">本体ポインタ <para/> Void pointer</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviLUTConvertCH(IntPtr body) : base(body)
		{
			try
			{
				this._Constructor();
			}
			catch(Exception e)
			{
				_free_body();
				throw e;
			}
		}

		// XML elements reader
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			List<CFviLUT> i;
			int j;

			this.AllocateOption = (Int32)_get_xmltext(reader, "AllocateOption", typeof(Int32));

			if (reader.Name == ("LUT"))
			{
				if (reader.IsEmptyElement)
				{
					reader.ReadStartElement(reader.Name);
				}
				else
				{
					reader.ReadStartElement(reader.Name);
					i = new List<CFviLUT>();
					// Each child element is deserialized as one whole CFviLUT, in channel order.
					if (reader.NodeType != XmlNodeType.EndElement) do i.Add((CFviLUT)_get_xmlobject(reader)); while (reader.NodeType != XmlNodeType.EndElement);
					// The setter copies references into the 16 fixed slots. Channels beyond the
					// read count are set to null, and items beyond 16 are dropped.
					this.LUT = i.ToArray();
					for (j = 0; j < i.Count; j++)
					{
						// Only items dropped by the setter (beyond the slot count) are disposed;
						// the tables stored by reference into m_LUT are kept alive.
						if (j >= this.LUT.Length && i[j] != null) i[j].Dispose();
						i[j] = null;
					}
					i.Clear();
					reader.ReadEndElement();
				}
			}

			return true;
		}

		/// <summary>
		/// シリアライザーにオブジェクトデータを出力
		/// </summary>
		/// <param name="info">格納データを新しく生成する <para/> Create a new storage data </param>
		/// <param name="context">シリアライズ後の格納先<para/>After destination of serialization</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Object o;

			base.GetObjectData(info, context);
			o = this.LUT;
			info.AddValue("LUT", o);
		}

		#region IXmlSerializable メンバ

		/// <summary>
		/// XmlReader による逆シリアライズ<para/>
		/// Deserialization using XmlReader.<para/>
		/// </summary>
		/// <param name="reader"> XmlReaderオブジェクト <para/> XmlReader object.</param>
		public virtual void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// XmlWriter によるシリアライズ<para/>
		/// Serialization using XmlWriter.<para/>
		/// </summary>
		/// <param name="writer"> 書き込み対象の XML ストリームを表す XmlWriter。<para/>XmlWriter representing the destination XML stream.</param>
		public virtual void WriteXml(XmlWriter writer)
		{
			_set_xmltext(writer, "AllocateOption", this.AllocateOption);

			writer.WriteStartElement("LUT");
			foreach (CFviLUT item in this.LUT)
			{
				CFviLUT l = item;
				// Null slots are written as empty tables so every slot produces an element. On
				// reading, they come back as empty tables, not null.
				if (l == null) l = new CFviLUT();
				_set_xmltext(writer, l, null, null);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// スキーマを作成<para/>
		/// Create a schema.<para/>
		/// </summary>
		public virtual XmlSchema GetSchema()
		{
			return(null);
		}
		#endregion

		#region 変換関数 / Conversion function

		private void _init()
		{
		}

		/// <summary>
		/// 複製を行う<para/>
		/// object を複製する操作。<para/>
		/// </summary>
		/// <returns>新たに複製されたオブジェクトの参照</returns>
		public override object Clone()
		{
			CFviLUTConvertCH t;

			t = new CFviLUTConvertCH();
			t.CopyFrom(this);
			return t;
		}
		
		/// <summary>
		/// 同クラスオブジェクトからパラメーターが同等な項目を取りこみます（FVIL.Object より）
		/// </summary>
		/// <param name="object">パラメーターを取りこむ対象</param>
		/// <returns>返り値に自身への参照を返す</returns>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			CFviLUTConvertCH o = (CFviLUTConvertCH)@object;
			base.CopyFrom(o);
			// The setter copies references slot by slot, so both objects share the channel tables.
			this.LUT = o.LUT;
			return this;
		}

		#endregion

		#region 演算子 / Operator

		/// <summary>
		/// 同値演算<para/>
		/// 二つのオブジェクトが同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviLUTConvertCHオブジェクト<para/>Object CFviLUTConvertCH</param>
		/// <param name="ope2"> CFviLUTConvertCHオブジェクト<para/>Object CFviLUTConvertCH</param>
		/// <returns> 判定結果<para/>
		/// Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviLUTConvertCH ope1, CFviLUTConvertCH ope2)
		{
			if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		
		/// <summary>
		/// 非同値演算<para/>
		/// 二つのオブジェクトが非同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviLUTConvertCHオブジェクト<para/>Object CFviLUTConvertCH</param>
		/// <param name="ope2"> CFviLUTConvertCHオブジェクト<para/>Object CFviLUTConvertCH</param>
		/// <returns> 判定結果<para/>
		/// Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviLUTConvertCH ope1, CFviLUTConvertCH ope2)
		{
			return !(ope1 == ope2) ? true : false;
		}

		/// <summary>
		/// 同値性の確認<para/>
		/// 引数に指定されたオブジェクトの中身が自身と同値どうかを判定する。<para/>
		/// この判定は中身の判定なので異なるオブジェクトへの参照を引数に指定していても、<para/>
		/// 自身と中身が同値であれば同値と判定できる。
		/// </summary>
		/// <param name="object">比較対象とするオブジェクトへの参照</param>
		/// <returns>同値であれば true を返す、非同値であれば false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if (!this.GetType().IsInstanceOfType(@object)) return false;
			CFviLUTConvertCH o;
			try
			{
				int i;
				o = (CFviLUTConvertCH)@object;
				// Lengths are always 16 for both, so the comparison rests on per-slot content
				// equality.
				if (this.LUT.Length != o.LUT.Length) return false;
				for (i = 0; i < this.LUT.Length; i++)
					if (!Equals(this.LUT[i], o.LUT[i])) return false;
				return base.Equals(o);
			}
			catch (Exception)
			{
				// Any failure during comparison counts as not equal instead of propagating.
				return false;
			}
		}

		/// <summary>
		/// ハッシュ関数<para/>
		/// ハッシュ値を計算する関数
		/// </summary>
		/// <returns>計算されたハッシュ値を返す</returns>
		public override int GetHashCode()
		{
			return 0;
		}
		#endregion

		#region シリアライズ前処理 & デシリアライズ後処理 / Preprocessing for serialization & Postprocessing for deserializing

		/// <summary>
		/// Copies the images and the channel tables to the body.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			// The record reads each channel's table through its body on execute.
			unsafe
			{
				for (int i = 0; i < m_LUT.Length; i++)
					_fvcl()->LUT[i] = ReferenceEquals(m_LUT[i], null) ? 0 : (long)m_LUT[i]._fvcl();
			}
		}

		/// <summary>
		/// C++やC#側に展開されたデータを本オブジェクトの管理領域に移す<para/>
		/// オブジェクトの埋め込みデータを解釈して後処理を行う。<para/>
		/// SaveToBody の反対の処理を行う。
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}
		#endregion

		#region 実行メソッド（Execute,IsValid,Validate）

		/// <summary>
		/// 主機能を実行する<para/>
		///</summary>
		/// <exception cref="CFviException">
		/// ・処理での例外<para/>Exception in processing.<para/>
		/// （FVIL::Enhance::CFviLUTConvertCH::Execute）
		/// </exception>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException e)
			{
				throw new CFviException(e.ErrorCode, "FVIL::Enhance::CFviLUTConvertCH::Execute");
			}
		}

		/// <summary>バリデータの基本チェックを行う<para/>Basic checking of input values</summary>
		/// <returns>判定結果<para/>Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}			

		/// <summary>
		/// バリデーションチェック<para/>
		/// 不正な入力（値）をチェックし、誤りがあるようであれば例外をスローする<para/>
		/// </summary>
		/// <param name="option">バリデータの調整用オプション引数<para/>
		/// Adjustment option argument for validator.</param>
		/// <exception cref="CFviException">
		/// ・バリデートチェックでの検査エラー<para/>
		/// Validation error  in validation check.<para/>
		/// （FVIL::Enhance::CFviLUTConvertCH::Validate）
		/// </exception>
		public override void Validate(int option)
		{
			try
			{
				// 親クラスのバリデートを実施
				base.Validate(option);
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_VALIDATORFAULT, "FVIL::Enhance::CFviLUTConvertCH::Validate");
			}
		}

		/// <summary>
		/// バリデーションチェック<para/>
		/// 不正な入力（値）をチェックし、誤りがあるようであれば例外をスローする<para/>
		/// </summary>
		/// <exception cref="CFviException">
		/// ・バリデートチェックでの検査エラー<para/>
		/// Validation error  in validation check.<para/>
		/// （FVIL::Enhance::CFviLUTConvertCH::Validate）
		/// </exception>
		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_VALIDATORFAULT, "FVIL::Enhance::CFviLUTConvertCH::Validate");
			}
		}

#pragma warning disable 1591		
		/// <summary>
		/// 元画像の妥当性を確認する<para/>
		/// Checks validity of the source image.
		/// </summary>
		/// <param name="src">処理元画像<para/>Source image</param>
		/// <returns>判定結果<para/>Result of judgement</returns>
		public static unsafe int CheckValidity(CFviImage src)
		{
			return FVCLDLL.CheckValidityLUTConvertCH((FVCL.Data.CFvImage*)src.Body);
		}
#pragma warning restore 1591

		#endregion

		#region data properties of CFviDataObject class

		/// <summary>
		/// LUT変換オブジェクトの配列（16チャンネル分）<para/>Array LUT-converting object（16channels）
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Enhance.CFviLUTConvertCH.LUT")]
		[XmlArrayItem(typeof(CFviLUT))]
		public virtual CFviLUT[] LUT
		{
			get
			{
				return m_LUT;
			}
			set
			{
				int i;
				i = 0;
				// A value shorter than 16 leaves the remaining channels null. A null value throws.
				if (0 < m_LUT.Length) do
				{
					if (i < value.Length) m_LUT[i] = value[i];
					else m_LUT[i] = null;
					i++;
				}
				while (i < m_LUT.Length);
			}
		}
		#endregion
		#region IDisposable メンバ
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
		{
			if (A_0)
			{
				// managed and unmanaged
				// （ファイナライザからは絶対に呼ばれないモード）
				base.Dispose(true);
			}
			else
			{
				// unmanaged only
				base.Dispose(false);
			}
		}
		#endregion
	}
}
