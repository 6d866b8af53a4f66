/*
 * Wraps a native barcode result reached through the Body pointer and exposes its entries as
 * CFviBarcodeData, read by position through GetData and counted by Count. BarcodeResultEnumerator
 * walks those positions for foreach, and ToArray and ToList copy them out. XML output holds
 * AllocateOption followed by an Item element with one child per entry, and _ReadElement reads them
 * back in the same order. Binary serialization adds the entries as a "Data" array. Disposal calls
 * Clear while Body is non-zero, then lets the base class release the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using FVIL.Data;
using braderio;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.Versioning;

namespace FVIL.Barcode
{
	[Serializable()]
	public partial class CFviBarcodeResult: CFviDataObject, IEnumerable<CFviBarcodeData>, IXmlSerializable
	{
		/// <summary>
		/// Type code returned by GetDataID; the DM and QR results in this document use 2101 and
		/// 2001.
		/// </summary>
		public const int DataID = 1601;

		#region Proprietes pour l'API	 
		/// <summary>
		/// Casts Body straight to the native result type with no check, so the pointer is only
		/// meaningful while Body is non-zero.
		/// </summary>
		unsafe internal FVCL.Barcode.CFvBarcodeResult* _fvcl()
		{
			return (FVCL.Barcode.CFvBarcodeResult*)Body.ToPointer();
		}

		internal void _Constructor()
		{
		}
		#endregion
		#region	Constructeur

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviBarcodeResult(IntPtr body): base(body)
		{
		}

		#endregion

		#region	Utilitaire

		/// <summary>
		/// Always returns true. If the current element is not named "Item", only AllocateOption is
		/// consumed and the entries are left untouched.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			string elementName;
			elementName = "AllocateOption";
			int AllocateOptionCopy = (int)_ReadValue(reader, elementName, typeof(int));
			{
				AllocateOption = AllocateOptionCopy;
			}
			// WriteXml always emits an Item element, even with no entries, so a round trip reaches
			// this branch.
			if (reader.Name == "Item")
			{
				// A self-closing <Item/> is what WriteXml produces for zero entries, and it
				// empties the collection through Clear.
				if (reader.IsEmptyElement)
				{
					reader.ReadStartElement(reader.Name);
					Clear();
				}
				else
				{
					List<CFviBarcodeData> items;
					reader.ReadStartElement(reader.Name);
					items = new List<CFviBarcodeData>();
					// Without this guard, <Item></Item> would make the do-while try to read an
					// entry from the end tag. The guard leaves the list empty instead.
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						do {
							items.Add(reader._ReadCFviBarcodeData());
						} while (reader.NodeType != XmlNodeType.EndElement);
					}
					// Every entry is parsed before CopyFrom is called once with the whole list.
					// The local list is then cleared, and ReadEndElement consumes </Item>.
					CopyFrom(items);
					items.Clear();
					reader.ReadEndElement();
				}
			}
			return true;
		}
		#endregion

		#region	ISerializable
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The entries are copied into a managed array so they can be stored under the single
			// key "Data".
			CFviBarcodeData[] DataCopy = ToArray();
			info.AddValue("Data", DataCopy);
		}

		public virtual void ReadXml(XmlReader reader)
		{
			{
				// The wrapper element is consumed here, while WriteXml never writes it. This
				// matches the XmlSerializer convention, where the caller writes the wrapper.
				reader.ReadStartElement();
				_ReadElement(reader);
				reader.ReadEndElement();
			}
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			// Written first because _ReadElement reads AllocateOption before looking for Item.
			writer._WriteValue("AllocateOption", AllocateOption);
			writer.WriteStartElement("Item");
			using (var tmp_Enumerator = GetEnumeratorExplicit())
			{
				while (tmp_Enumerator.MoveNext())
				{
					var itr = tmp_Enumerator.Current;
					writer._WriteValue(itr, null, null);
				}
			}
			writer.WriteEndElement();
		}

		public virtual XmlSchema GetSchema()
		{
			return (null);
		}
		#endregion

		#region	 Méthodes finalisables à la première fois
		/// <summary>
		/// Skipped when Body is zero, so Clear never runs against a released or never-set native
		/// object.
		/// </summary>
		private void _OnceFinalize()
		{
			if (Body != IntPtr.Zero)
			{
				this.Clear();
			}
		}
		#endregion

		#region	Table de type

		public override int GetDataID()
		{
			return DataID;
		}

		#endregion
		#region	Clonage, approximation, conversion
		public override object Clone()
		{
			// Builds an empty result and fills it with CopyFrom, so the copy gets its own entries
			// rather than sharing this object.
			CFviBarcodeResult objCopy = new CFviBarcodeResult();
			objCopy.CopyFrom(this);
			return (objCopy);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviBarcodeResult ope1, CFviBarcodeResult ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			else
			{
				return ope1.Equals(ope2);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviBarcodeResult ope1, CFviBarcodeResult ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// A constant hash keeps any two objects that Equals treats as equal in agreement, whatever
		/// Equals compares.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}
		#endregion
		#region	Membres héritée de IFviSerializable
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		#endregion
		#region	Propriétés
		[ReadOnly(true)]
		[CFviDescription("P:FVIL.Barcode.CFviBarcodeResult.Count")]
		[Category("Parameter")]
		public virtual int Count
		{
			get
			{
				return this._fviGetCount();
			}
		}
		#endregion
		#region Traitements spéciaux

		#region Collections	
		/// <summary>
		/// The enumerator captures Count once, so entries added or removed afterward are not
		/// reflected in its bounds.
		/// </summary>
		public virtual IEnumerator GetEnumerator()
		{
			return new FVIL.BarcodeResultEnumerator(this, Count);
		}

		public virtual IEnumerator<CFviBarcodeData> GetEnumeratorExplicit()
		{
			return new FVIL.BarcodeResultEnumerator(this, Count);
		}

		IEnumerator<CFviBarcodeData> IEnumerable<CFviBarcodeData>.GetEnumerator()
		{
			return GetEnumeratorExplicit();
		}

		public virtual CFviBarcodeData[] ToArray()
		{
			int i;
			// Count is re-read on every pass. With Count 3, the loop fills positions 0, 1 and 2
			// through GetData.
			CFviBarcodeData[] array = new CFviBarcodeData[Count];
			i = 0;
			if (0 < Count)
			{
				do {
					array[i] = this.GetData(i);
					i = i + 1;
				} while (i < Count);
			}
			return (array);
		}

		public virtual List<CFviBarcodeData> ToList()
		{
			int i;
			List<CFviBarcodeData> list = new List<CFviBarcodeData>(Count);
			i = 0;
			if (0 < Count)
			{
				do {
					list.Add(this.GetData(i));
					i = i + 1;
				} while (i < Count);
			}
			return (list);
		}

		#endregion
		#endregion


		#region	Destructeur
		// Libération des ressources utilisées
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only an explicit Dispose clears the entries. The finally ensures the base release
			// still runs if Clear throws.
			if (disposing)
			{
				try {
					_OnceFinalize();
				} finally {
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

namespace FVIL
{
	////////////////////////////////////////////////////////////
	// Enumerator：列挙子
	internal class BarcodeResultEnumerator: IEnumerator<FVIL.Barcode.CFviBarcodeData>
	{
		public FVIL.Barcode.CFviBarcodeResult Body;
		public int Length;
		public int Index;
		// Enumerator
		public BarcodeResultEnumerator(FVIL.Barcode.CFviBarcodeResult body, int length)
		{
			this.Body = body;
			this.Length = length;
			// Starts before the first entry, so the first MoveNext moves to position 0.
			this.Index = -1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			// With Length 2, successive calls set Index to 0, 1 and 2 and return true, true,
			// false.
			return (0 <= (this.Index = this.Index + 1) && this.Index < this.Length);
		}

		public virtual void Reset()
		{
			this.Index = -1;
		}

		[ReadOnly(true)]
		[XmlIgnore()]
		FVIL.Barcode.CFviBarcodeData IEnumerator<FVIL.Barcode.CFviBarcodeData>.Current
		{
			get
			{
				// Reads through Body's indexer at the current position. This is only valid after
				// MoveNext has returned true.
				return Body[Index];
			}
		}

		[ReadOnly(true)]
		[XmlIgnore()]
		public virtual object Current
		{
			get
			{
				return Body[Index];
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

}
