using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Permissions;
using FVIL;
using FVIL.Data;
namespace FVIL.GS2
{
	/// <summary>
	/// テンプレートマッチングのパターン情報<para/>
	/// Pattern information of template matching.<para/>
	/// </summary>
	[Serializable()]
	public partial class CFviGS2Pattern : CFviDataObject
	{
		/// <summary>
		/// 本体オブジェクトの ID<para/>
		/// Identifier of the body object.<para/>
		/// </summary>
		public const int DataID = 1900;

		// Constructor
		internal void _Constructor()
		{
		}

		// FVCL pointer cast
		internal unsafe FVCL.GS2.CFvGS2Pattern* _fvcl()
		{
			// Body is the native pattern object this wrapper owns, and every native call
			// reinterprets it through this cast.
			return (FVCL.GS2.CFvGS2Pattern*)Body;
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
		public CFviGS2Pattern(IntPtr body) : base(body)
		{}

	#region data properties of CFviDataObject class

		/// <summary>
		/// デシリアライズされたオブジェクトを初期化する<para/>
		/// Initializes the deserialized object.<para/>
		/// </summary>
		/// <param name="info">格納されているデータ<para/>Stored data</param>
		/// <param name="context">格納先<para/>Store location</param>
		/// <remarks>
		/// 本関数内で明示的にXmlなどの逆シリアライズ処理が不要なメンバ変数の初期化、
		/// ポインタ生成が必要なメンバ変数の再初期化・再生成を行う。<para/>
		/// Here we explicitly on the function private member variable that does not require deserialization processing such as Xml,
		/// initialization of, to recreate-generate the member variables requires pointer generation.<para/>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
		}
	#endregion

	#region Serialize functions

		// For serialize.
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	#endregion
	#region 変換関数 / Converting function

		// 全領域を消去
		private void _Clear()
		{
			// Free releases the pattern data only when a native body exists, so disposal of an
			// unattached wrapper does no native work.
			if(this.Body != IntPtr.Zero) this.Free();
		}
		
		/// <summary>
		/// 複製を行う<para/>
		/// object を複製する操作。<para/>
		/// </summary>
		/// <returns>新たに複製されたオブジェクトの参照</returns>
		public override object Clone()
		{
			CFviGS2Pattern o;

			o = new CFviGS2Pattern();
			// The copy holds the pattern data as CopyFrom takes it from this object, not a
			// reference to this object.
			o.CopyFrom(this);
			return o;
		}
	#endregion
	#region 演算子(Operator)

		/// <summary>
		/// 同値演算<para/>
		/// 二つのオブジェクトが同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviGS2Patternオブジェクト<para/>Object CFviGS2Pattern</param>
		/// <param name="ope2"> CFviGS2Patternオブジェクト<para/>Object CFviGS2Pattern</param>
		/// <returns> 判定結果
		/// Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGS2Pattern ope1, CFviGS2Pattern ope2)
		{
			if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		
		/// <summary>
		/// 非同値演算<para/>
		/// 二つのオブジェクトが非同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviGS2Patternオブジェクト<para/>Object CFviGS2Pattern</param>
		/// <param name="ope2"> CFviGS2Patternオブジェクト<para/>Object CFviGS2Pattern</param>
		/// <returns> 判定結果
		/// Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGS2Pattern ope1, CFviGS2Pattern ope2)
		{
			return !(ope1 == ope2) ? true : false;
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

		/// <summary>
		/// DataID を返す
		/// </summary>
		/// <returns>DataID</returns>
		public override int GetDataID()
		{
			return DataID;
		}
	#endregion

	#region public static functions
#pragma warning disable 1591		
		/// <summary>
		/// 処理元画像の妥当性を確認する<para/>
		/// Checks validity of the image to be processed.
		/// </summary>
		/// <param name="src">処理元画像<para/>Image to be processed</param>
		/// <returns>判定結果<para/>Result of judgement</returns>
		public static unsafe int CheckValidity(CFviImage src)
		{
			// Body is passed without a null check, so src must be a live image.
			return FVCLDLL.CheckValidityGS2Pattern((FVCL.Data.CFvImage*)src.Body);
		}

		/// <summary>
		/// マスク画像の妥当性を確認する<para/>
		/// Checks validity of the mask image.
		/// </summary>
		/// <param name="src"> 確認を行いたいマスク画像<para/>
		/// Mask image to confirm </param>
		/// <returns>判定結果<para/>Result of judgement</returns>
		public static unsafe int CheckValidityMask(CFviImage src)
		{
			// Body is passed without a null check, so the mask image must be live.
			return FVCLDLL.CheckValidityMaskGS2Pattern((FVCL.Data.CFvImage*)src.Body);
		}
#pragma warning restore 1591
	#endregion
	#region IDisposable メンバ
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
		{
			if(A_0)
			{
				// managed and unmanaged
				// （ファイナライザからは絶対に呼ばれないモード）
				try
				{
					// The pattern data is freed before the base release. The finally block still
					// releases the body if freeing throws.
					this._Clear();
				}
				finally
				{
					base.Dispose(true);
				}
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
