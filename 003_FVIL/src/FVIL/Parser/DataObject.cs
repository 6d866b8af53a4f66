using System;
using System.ComponentModel;

namespace FVIL.Parser
{
	/// <summary>
	/// オブジェクト情報クラス
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DataObjectConverter))]
	public class DataObject<TYPE> : DataInfo
	{
		/// <summary>
		/// DATA
		/// </summary>
		private TYPE m_Data = default(TYPE);

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DataObject()
		{

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="data"></param>
		/// <param name="text"></param>
		/// <param name="filename"></param>
		public DataObject(object data , string text , string filename)
		{
			// This is an unboxing cast. It throws when data is not a TYPE, and also on null when
			// TYPE is a value type.
			Data = (TYPE)data;
			Text = text;
			Filename = filename;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="data"></param>
		/// <param name="text"></param>
		/// <param name="filename"></param>
		public DataObject(TYPE data , string text , string filename)
		{
			Data = data;
			Text = text;
			Filename = filename;
		}

		/// <summary>
		/// クローンが取得できる
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			DataObject<TYPE> dest = new DataObject<TYPE> ();
			dest.CopyFrom(this);

			return dest;
		}

		/// <summary>
		/// コピーする
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public override object CopyFrom(object src)
		{
			if( object.ReferenceEquals( this , src ) )
			{
				return this;
			}

			// Data is copied only from the same closed generic type. A plain DataInfo still
			// supplies Text and Filename through base.CopyFrom. A reference-type Data is shared,
			// not duplicated.
			if( src is DataObject<TYPE> )
			{
                var info = (DataObject<TYPE>)src;
				this.Data = info.Data;
			}

			return base.CopyFrom(src);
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
			// Both objects must have the same TYPE. Data is then compared, and base.Equals
			// compares Text and Filename.
			if( ! (src is DataObject<TYPE>))
			{
				return false;
			}

			try
			{
				var dest = (DataObject<TYPE>)src;
				if( ! object.Equals( this.Data , dest.Data ) )
				{
					return false;
				}

				return base.Equals(src);	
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
			// Constant, matching the base class, so equal instances always hash alike.
			return 0;	
		}

		#region プロパティ

        /// <summary>
        /// Data
        /// </summary>
		[
			CFviDescription("P:FVIL.Net.DataObject.Data"),
			Category("Parameter"),
			Browsable(true)
		]
		public virtual TYPE Data
		{
			get
			{
				return m_Data;
			}
			set
			{
				m_Data = value;
			}
		}

		#endregion
	}
}
