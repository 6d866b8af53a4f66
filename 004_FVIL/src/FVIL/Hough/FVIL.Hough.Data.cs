/*
 * Presents the native list of circle Hough results as a managed collection that can be counted,
 * enumerated, copied into arrays or lists, and serialized in binary form or as XML. Nothing is
 * cached: Count reads the native object on every access, and each enumerator fixes the count when
 * it is created. WriteXml emits AllocateOption and then an Item list, and _ReadElement reads them
 * back in that order. A separate enumerator class walks indices from -1 upward over that fixed
 * length.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using FVIL.Data;
using DRAVELIN.Hough;

namespace FVIL.Hough
{
	/// <summary>
	/// クラス FVIL.Hough.CFviCircleHoughResultを定義します。
	/// 円ハフ変換の結果をまとめたクラスです。
	/// </summary>
	[Serializable]
	public partial class CFviCircleHoughResult : CFviDataObject ,IEnumerable<CFviCircleHoughData>,IXmlSerializable
	{
		/// <summary>
		/// GetDataID returns this value to identify the data type.
		/// </summary>
		public			const	int							DataID	=	1051	;

		internal unsafe FVCL.Hough.CFvCircleHoughResult*	_fvcl	()
		{
			return (FVCL.Hough.CFvCircleHoughResult*)Body.ToPointer();
		}

		internal void _Constructor()
		{
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public CFviCircleHoughResult(IntPtr body):base(body) 
		{
		}

		/// <summary>
		/// Expects an AllocateOption element followed by an optional Item element, the same order
		/// WriteXml emits; an empty Item element clears the list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			{
				string  name	=	"AllocateOption";
				// This is read first, before any Item element is considered.
				int	 _t	=	(int	)reader.ReadElement(name	,typeof(int));
				AllocateOption	=	_t;
			}
			// With no Item element, the current contents are left untouched.
			if(reader.Name == "Item")
			{
				if(reader.IsEmptyElement==true)
				{
					reader.ReadStartElement(reader.Name);
					Clear();
				}
				else
				{
					{
						List<CFviCircleHoughData>	lst;
						reader.ReadStartElement(reader.Name);
						lst	=	new List<CFviCircleHoughData>();
						// For <Item></Item> the reader sits on the end tag right after
						// ReadStartElement, so the loop is skipped and CopyFrom receives an empty
						// list.
						if(reader.NodeType != XmlNodeType.EndElement)
						{
							do
							{
								// Each call must consume one item element; otherwise this loop
								// never reaches the end tag.
								lst.Add(XmlUtil.ReadCFviCircleHoughData(reader));
							}while(reader.NodeType != XmlNodeType.EndElement);
						}
						CopyFrom(lst);
						lst.Clear();
						reader.ReadEndElement();
					}
				}
			}
			return true;
		}
		#region ISerializable
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info,context);
			// Stores an array snapshot of the native list as it is at this moment.
			CFviCircleHoughData[]	arr		=	ToArray();
			info.AddValue("Data"				,arr);
		}
		#endregion

		#region IXmlSerializable
		public virtual void ReadXml(XmlReader reader)
		{
			// Consumes the wrapper start tag, then the body, then the wrapper end tag.
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			{
				string  name	=	"AllocateOption";
				int	 value	=	AllocateOption;
				writer.WriteElement(name	,value	);
			}
			// Item is always written, even with no entries. XmlWriter then closes it as an empty
			// element, which _ReadElement reads back as a Clear.
			writer.WriteStartElement("Item");
			foreach(CFviCircleHoughData	item	in this)
			{
				writer.WriteElement(item);
			}
			writer.WriteEndElement();
		}

		public virtual XmlSchema GetSchema()
		{
			return null;
		}
		#endregion

		private void ReleaseData()
		{
			// Clears only while a native body is attached.
			if(Body!=IntPtr.Zero)
				Clear();
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			CFviCircleHoughResult	rv		=	new CFviCircleHoughResult();
			rv.CopyFrom(this);
			return	rv;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	operator	==	(CFviCircleHoughResult ope1,CFviCircleHoughResult ope2)
		{
			if(object.ReferenceEquals(ope1,null))
				return object.ReferenceEquals(ope2,null);
			else
				return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	operator	!=	(CFviCircleHoughResult ope1,CFviCircleHoughResult ope2)
		{
			return	(ope1==ope2)?false:true;
		}
		public override int GetHashCode(){
			return	0	;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// Count reads the native object directly, so no syncing is needed here.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		/// <summary>
		/// データ数を取得します。
		/// </summary>
		[CategoryAttribute("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviCircleHoughResult.Count")]
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual unsafe	int						Count
		{
			get
			{
				return	_fvcl()->Count();
			}
		}

		/// <summary>
		/// 反復子を取得します。
		/// </summary>
		public virtual	IEnumerator				GetEnumerator		()
		{
			// Length is fixed at the current Count. Items added or removed later do not change how
			// far the enumerator walks.
			return	new CircleHoughResultEnumerator(this,Count);
		}

		/// <summary>
		/// 反復子を取得します。
		/// </summary>
		public virtual	IEnumerator<CFviCircleHoughData>		GetEnumeratorExplicit(){
			return	new CircleHoughResultEnumerator(this,Count);
		}
		IEnumerator<CFviCircleHoughData> IEnumerable<CFviCircleHoughData>.GetEnumerator(){
			return	this.GetEnumeratorExplicit();
		}

		/// <summary>
		/// 配列に変換
		/// </summary>
		/// <returns>配列</returns>
		public virtual CFviCircleHoughData[]		ToArray		()
		{
			CFviCircleHoughData[]	rv		;
			int						i		;

			rv	=	new CFviCircleHoughData[Count];
			// Count is reread from the native object on each iteration. For a Count of 3, the loop
			// calls GetData with 0, 1 and 2.
			for(i = 0;	 i < Count;	 i++)
			{
				rv[i]	=	GetData(i);
			}
			return	rv;
		}
		/// <summary>
		/// リストに変換
		/// </summary>
		public virtual List<CFviCircleHoughData>	ToList()
		{
			List<CFviCircleHoughData>	rv;
			int						i;

			// The capacity is preset to Count, so the adds that follow do not grow the list.
			rv	=	new List<CFviCircleHoughData>(Count);
			for(i = 0;	 i < Count;	 i++)
			{
				rv.Add(GetData(i));
			}
			return	rv;

		}


		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAsAttribute(UnmanagedType.U1)] bool  disposing )
		{
			try
			{
				if( disposing ){
					ReleaseData();
				}
			}
			finally
			{
				base . Dispose( disposing );
			}
		}
	}
}



namespace FVIL
{
	// Wrapper class for enumerator
	class	CircleHoughResultEnumerator:IEnumerator<FVIL.Hough.CFviCircleHoughData>
	{
		public	FVIL.Hough.CFviCircleHoughResult	Body	;
		public	int											Length	;
		public	int											Index	;
		public	CircleHoughResultEnumerator(FVIL.Hough.CFviCircleHoughResult body,int length)
		{
			Body	=	body	;
			Length	=	length	;
			// -1 places the enumerator before the first item, because MoveNext increments before
			// it tests.
			Index	=	-1		;
		}

		private void	ReleaseData	()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public	virtual	bool	MoveNext()
		{
			// With Length 2, Index goes to 0 (true), 1 (true), then 2 (false), and later calls
			// keep returning false. The 0 <= test also keeps the result false if Index wraps past
			// int.MaxValue.
			return	(0 <= (++Index) && Index < Length)	;
		}
		public	virtual	void	Reset()
		{
			Index	=	-1	;
		}

		[XmlIgnore]
		[ReadOnly(true)]
		FVIL.Hough.CFviCircleHoughData	IEnumerator<FVIL.Hough.CFviCircleHoughData>.Current
		{
			get
			{
				// Only valid after MoveNext has returned true; Body's indexer receives Index as it
				// is.
				return	Body[Index]	;
			}
		}

		[XmlIgnore]
		[ReadOnly(true)]
		public	virtual	object	Current
		{
			get
			{
				return	Body[Index]	;
			}
		}

		protected	virtual	void	Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool  disposing)
		{
		}

		public	void	Dispose()
		{
			Dispose( true );
			// There is nothing to release, so disposing only suppresses finalization.
			GC.SuppressFinalize( this );
		}
	}
}
