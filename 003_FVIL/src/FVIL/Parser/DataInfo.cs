/*
 * Defines a serializable pair of Text and Filename strings with copy, clone and value-equality
 * support. Property grids display it through DataInfoConverter, with a file-picker editor on
 * Filename. Clone builds an empty instance and fills it through CopyFrom, which DataObject<TYPE>
 * overrides to also carry its Data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using FVIL.Parser;

namespace FVIL.Parser
{
	/// <summary>
	/// データ情報クラス
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DataInfoConverter))]
	public class DataInfo : System.ICloneable , IFviCopyable
	{
		/// <summary>
		/// テキスト
		/// </summary>
		private System.String m_Text = "";
		/// <summary>
		/// ファイル名
		/// </summary>
		private System.String m_Filename = "";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DataInfo()
		{

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="text"></param>
		/// <param name="filename"></param>
		public DataInfo(string text , string filename)
		{
			Text     = text;
			Filename = filename;
		}

		/// <summary>
		/// クローンが取得できる
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			DataInfo dest = new DataInfo();
			dest.CopyFrom(this);

			return dest;
		}

		/// <summary>
		/// コピーする
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public virtual object CopyFrom(object src)
		{
			// Copying from itself returns at once. A src that is not a DataInfo makes the cast
			// throw InvalidCastException, and a null src fails when its Text is read.
			if( object.ReferenceEquals( this , src ) )
			{
				return this;
			}

			DataInfo info = (DataInfo)src;
			Text     = info.Text;
			Filename = info.Filename;

			return this;
		}

		/// <summary>
		/// 比較する
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public override bool Equals(object src)
		{
			if( object.ReferenceEquals( src , this ) )
			{
				return true;
			}
			if( object.ReferenceEquals( src , null ) )
			{
				return false;
			}
			// The strings are compared with ==, which is ordinal and case-sensitive, so "a.bmp"
			// and "A.bmp" count as different.
			if( ! (src is DataInfo))
			{
				return false;
			}

			try
			{
				DataInfo dest = (DataInfo)src;

				if( this.Text     != dest.Text     ){ return false; }
				if( this.Filename != dest.Filename ){ return false; }

				return true;	
			}
			catch( Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// ハッシュを取得する
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// A constant hash keeps equal instances at equal hashes even after Text or Filename
			// change, but it puts every instance in the same hash bucket.
			return 0;
		}

		#region プロパティ

        /// <summary>
        /// Text
        /// </summary>
		[
			CFviDescription("P:FVIL.Parser.DataInfo.Text"),
			Category("Parameter"),
			Browsable(true)
		]
		public virtual System.String Text
		{
			get
			{
				return m_Text;
			}
			set
			{
				m_Text = value;
			}
		}

        /// <summary>
        /// Filename
        /// </summary>
		[
			CFviDescription("P:FVIL.Parser.DataInfo.Filename"),
			Category("Parameter"),
			Browsable(true),
			Editor( typeof( System.Windows.Forms.Design.FileNameEditor ) , typeof( UITypeEditor ) )
		]
		public virtual System.String Filename
		{
			get
			{
				return m_Filename;
			}
			set
			{
				m_Filename = value;
			}
		}

		#endregion
	}
}
