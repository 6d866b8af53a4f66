using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Xml.Schema;
using FVIL;
using FVIL.Data;

namespace FVIL.Enhance
{
	/// <summary>
	/// LUT変換クラス（全チャンネル共通版）<para/>
	/// LUT-converting.（Common version for all channels）<para/>
	/// 次の各チャンネルに対し対応するインデックスにある値へと変換を行う。<para/>
	/// LUT conversion is performed for each channel of next. A replacement is done according to the LUT table corresponded<para/>
	/// in appropriate index value of LUT table.<para/>
	/// <para/>
	/// dstimage[i] = lut_table[srcimage[0][i]]<para/>
	/// </summary>
	[Serializable]
	public partial class CFviLUTConvert : CFviImageParser
	{
		/// <summary>元画像の個数<para/>The number of source image.</summary>
		public const int SrcImageCount = 1;

		/// <summary>出力先画像の個数<para/>The number of destination image</summary>		
		public const int DstImageCount = 1;

		protected CFviLUT m_LUT;	// LUT Table

		// Constructor
		internal void _Constructor()
		{
			// 元画像の個数を 1 に設定
			this.ResizeSrcImages(1);

			// 出力先画像の個数を 1 に設定
			this.ResizeDstImages(1);

			// There is no table until LUT is assigned, so it must be set before Execute.
			m_LUT = null;
		}

		// FVCL pointer cast
		internal unsafe FVCL.Enhance.CFvLUTConvert* _fvcl()
		{
			return (FVCL.Enhance.CFvLUTConvert*)Body;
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
		public CFviLUTConvert(IntPtr body) : base(body)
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
			// The LUT object is serialized by reference as an object graph, not as a copy of its
			// values.
			o = this.LUT;
			info.AddValue("LUT", o);
		}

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
			CFviLUTConvert t;
			t = new CFviLUTConvert();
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
			base.CopyFrom(@object);
			CFviLUTConvert o = (CFviLUTConvert)@object;
			// The LUT reference is shared, not cloned, so the copy and the source edit the same
			// table.
			this.LUT = o.LUT;
			return this;
		}

		#region 演算子(Operator)

		/// <summary>
		/// 同値演算<para/>
		/// 二つのオブジェクトが同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviLUTConvertオブジェクト<para/>Object CFviLUTConvert</param>
		/// <param name="ope2"> CFviLUTConvertオブジェクト<para/>Object CFviLUTConvert</param>
		/// <returns> 判定結果<para/>Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviLUTConvert ope1, CFviLUTConvert ope2)
		{
			if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		
		/// <summary>
		/// 非同値演算<para/>
		/// 二つのオブジェクトが非同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviLUTConvertオブジェクト<para/>Object CFviLUTConvert</param>
		/// <param name="ope2"> CFviLUTConvertオブジェクト<para/>Object CFviLUTConvert</param>
		/// <returns> 判定結果<para/>Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviLUTConvert ope1, CFviLUTConvert ope2)
		{
			return !(ope1 == ope2) ? true : false;
		}

		/// <summary>
		/// 同値性の確認<para/>
		/// 引数に指定されたオブジェクトの中身が自身と同値かどうかを判定する。<para/>
		/// この判定は中身の判定なので異なるオブジェクトへの参照を引数に指定していても、<para/>
		/// 自身と中身が同値であれば同値と判定できる。
		/// </summary>
		/// <param name="object">比較対象とするオブジェクトへの参照</param>
		/// <returns>同値であれば true を返す、非同値であれば false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if (!this.GetType().IsInstanceOfType(@object)) return false;
			CFviLUTConvert o;
			try
			{
				o = (CFviLUTConvert)@object;
				// LUTs compare by content, so two converters holding equal but separate tables are
				// equal.
				if (!Equals(this.LUT, o.LUT)) return false;
				return base.Equals(@object);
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
			// A constant hash keeps equal objects on equal hashes whatever Equals compares, at the
			// cost of every instance sharing one bucket.
			return 0;
		}
		#endregion

		#region シリアライズ前処理 & デシリアライズ後処理 / Preprocessing for serialization & Postprocessing for deserializing

		/// <summary>
		/// C++やC#側のデータを展開する<para/>
		/// オブジェクトの埋め込みデータを生成する。<para/>
		/// ※ 埋込みデータ自体はCFviDataObject.FreeEmbeddedData関数で自動的に解放される。
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			// The record reads the table through its body on execute.
			unsafe { _fvcl()->LUT = ReferenceEquals(m_LUT, null) ? null : m_LUT._fvcl(); }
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
		/// ・処理での例外 <para/>Exception in processing.<para/>
		/// （FVIL::Enhance::CFviLUTConvert::Execute）
		/// </exception>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException e)
			{
				// The error code is kept, but the location is rewritten to this class.
				throw new CFviException(e.ErrorCode, "FVIL::Enhance::CFviLUTConvert::Execute");
			}
		}

		/// <summary>バリデータの基本チェックを行う<para/>Basic checking of the input value.</summary>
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
		/// Validation error in validation check.<para/>
		/// （FVIL::Enhance::CFviLUTConvert::Validate）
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
				// Any base validation error is reported as a single validator fault, and the
				// original code is lost.
				throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_VALIDATORFAULT, "FVIL::Enhance::CFviLUTConvert::Validate");
			}
		}

		/// <summary>
		/// バリデーションチェック<para/>
		/// 不正な入力（値）をチェックし、誤りがあるようであれば例外をスローする<para/>
		/// </summary>
		/// <exception cref="CFviException">
		/// ・バリデートチェックでの検査エラー<para/>Validation error in validation check.<para/>
		/// （FVIL::Enhance::CFviLUTConvert::Validate）
		/// </exception>
		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_VALIDATORFAULT, "FVIL::Enhance::CFviLUTConvert::Validate");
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
			// Body is passed without a null check, so src must be a live image.
			return FVCLDLL.CheckValidityLUTConvert((FVCL.Data.CFvImage*)src.Body);
		}
#pragma warning restore 1591

		#endregion

		#region data properties of CFviDataObject class

		/// <summary>
		/// LUT変換オブジェクト<para/>LUT-converting object.
		/// </summary>
		[CFviDescription("P:FVIL.Enhance.CFviLUTConvert.LUT")]
		[Category("Parameter")]
		public virtual CFviLUT LUT
		{
			get
			{
				return m_LUT;
			}
			set
			{
				m_LUT = value;
			}
		}
		#endregion
		#region IDisposable メンバ
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
		{
			// Dispose（クラスCFviLUTConvert）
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
