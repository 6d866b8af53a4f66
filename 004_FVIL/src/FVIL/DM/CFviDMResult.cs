/*
 * Wraps a native DM result reached through Body and exposes it as pairs of this result's Handle
 * and an entry from DecodedIndexes. The constructor sets up two index arrays, and if that setup
 * throws, it disposes the base immediately. DMResultEnumerator walks the pairs by position using
 * the indexer. GetStatistics loads each pair into a CFviDMData and aggregates one chosen
 * measurement. XML holds only AllocateOption, and binary serialization adds nothing beyond the
 * base. Disposal calls Clear before the base release.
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
using System.Drawing;
using System.Runtime.Versioning;

namespace FVIL.DM
{
	[Serializable()]
	public partial class CFviDMResult: CFviDataObject, IEnumerable<ValuePair<FHANDLE, int>>, IXmlSerializable
	{
		/// <summary>
		/// Type code returned by GetDataID.
		/// </summary>
		public const int DataID = 2101;
		#region Fields
		/// <summary>
		/// Both arrays are created in _Constructor, so they are non-null once construction
		/// succeeds.
		/// </summary>
		internal INT_ARRAY m_DecodedIndexes;
		internal INT_ARRAY m_UndecodedIndexes;
		#endregion

		#region Proprietes pour l'API	 
		internal void _Constructor()
		{
			m_DecodedIndexes = new INT_ARRAY();
			m_UndecodedIndexes = new INT_ARRAY();
		}

		unsafe internal FVCL.DM.CFvDMResult* _fvcl()
		{
			return (FVCL.DM.CFvDMResult*)Body.ToPointer();
		}
		#endregion
		#region	Constructeur

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviDMResult(IntPtr body): base(body)
		{
			// If _Constructor throws, succeeded stays false and the finally releases the base
			// object. A half-built wrapper is then not left holding Body.
			bool succeeded = false;
			try {
				this._Constructor();
				succeeded = true;
			} finally {
				if (!succeeded)
				{
					base.Dispose(true);
				}
			}
		}
		#endregion

		#region	Utilitaire

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
		}

		/// <summary>
		/// Always returns true and reads only AllocateOption, which matches the single value
		/// WriteXml writes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			string elementName;
			elementName = "AllocateOption";
			int allocateOption = (int)_ReadValue(reader, elementName, typeof(int));
			{
				AllocateOption = allocateOption;
			}
			return true;
		}
		#endregion

		#region	ISerializable
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		public virtual void ReadXml(XmlReader reader)
		{
			{
				reader.ReadStartElement();
				_ReadElement(reader);
				reader.ReadEndElement();
			}
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			// Only AllocateOption is written, so the entries are not part of the XML form.
			writer._WriteValue("AllocateOption", AllocateOption);
		}

		public virtual XmlSchema GetSchema()
		{
			return (null);
		}
		#endregion

		#region	 Méthodes finalisables à la première fois
		/// <summary>
		/// Guarded so Clear is not called once Body has been zeroed.
		/// </summary>
		private void _OnceFinalize()
		{
			if (Body != IntPtr.Zero)
			{
				this.Clear();
			}
		}
		#endregion

		#region	Clonage, approximation, conversion
		public override object Clone()
		{
			// Starts from an empty result and copies this one in through CopyFrom.
			var objCopy = new FVIL.DM.CFviDMResult();
			objCopy.CopyFrom(this);
			return (objCopy);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(FVIL.DM.CFviDMResult ope1, FVIL.DM.CFviDMResult ope2)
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
		public static bool operator !=(FVIL.DM.CFviDMResult ope1, FVIL.DM.CFviDMResult ope2)
		{
			return !(ope1 == ope2);
		}

		public override int GetHashCode()
		{
			// Constant, so objects that Equals considers equal always hash alike.
			return 0;
		}
		#endregion
		#region	Membres héritée de IFviSerializable
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}
		#endregion
		#region	Table de type

		public override int GetDataID()
		{
			return DataID;
		}
		#endregion
		#region	Traitements spéciaux

		#region Traitements spéciaux : Propriétés et Méthodes

		#region Propriétés indexées	

		/// <summary>
		/// Every pair carries the same Handle and differs only in Value2. For example, index 1
		/// yields (Handle, DecodedIndexes[1]).
		/// </summary>
		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore()]
		public virtual ValuePair<FHANDLE, int> this[int index]
		{
			get
			{
				FHANDLE handle;
				ValuePair<FHANDLE, int> pair;
				pair = new ValuePair<FHANDLE, int>();
				handle = Handle;
				pair.Value1 = handle;
				pair.Value2 = this.DecodedIndexes[index];
				return (pair);
			}
		}
		#endregion

		#region Collections	
		public virtual IEnumerator GetEnumerator()
		{
			// The bound is taken from Count at creation, while items are read through the indexer,
			// which uses DecodedIndexes.
			return new FVIL.DMResultEnumerator(this, Count);
		}

		public virtual IEnumerator<ValuePair<FHANDLE, int>> GetEnumeratorExplicit()
		{
			return new FVIL.DMResultEnumerator(this, Count);
		}

		IEnumerator<ValuePair<FHANDLE, int>> IEnumerable<ValuePair<FHANDLE, int>>.GetEnumerator()
		{
			return GetEnumeratorExplicit();
		}
		#endregion
		#region Statistique
		/// <summary>
		/// One CFviDMData is reused for every entry, and each CopyFrom overwrites it before its
		/// field is read. Names are compared exactly and case-sensitively.
		/// </summary>
		public virtual Statistics GetStatistics(string name)
		{
			var st = new Statistics();
			var results = new List<double>();
			int length = Count;
			var data = new CFviDMData();
			// For example, with Count 3 and "Center.X", three X values are collected and passed to
			// Update in one call.
			if (name == "Center.X")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.Center.X);
				}
				st.Update(results);
			}
			else if (name == "Center.Y")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.Center.Y);
				}
				st.Update(results);
			}
			else if (name == "Size.Width")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.Size.Width);
				}
				st.Update(results);
			}
			else if (name == "Size.Height")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.Size.Height);
				}
				st.Update(results);
			}
			else if (name == "CellWidth")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.CellWidth);
				}
				st.Update(results);
			}
			else if (name == "CellHeight")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.CellHeight);
				}
				st.Update(results);
			}
			else if (name == "CellOnesCount")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.CellOnesCount);
				}
				st.Update(results);
			}
			else if (name == "CornerCount")
			{
				for (int i = 0; i < length; i++)
				{
					data.CopyFrom(this[i]);
					results.Add(data.CornerCount);
				}
				st.Update(results);
			}
			// For an unrecognised name, no loop runs and Update is never called, so a fresh
			// Statistics is returned.
			return st;
		}
		#endregion

		#endregion
		#endregion


		#region	Destructeur
		// Libération des ressources utilisées
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The entries are cleared only on an explicit Dispose, and the finally still releases
			// the base if Clear throws. The finalizer path goes straight to the base.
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
	internal class DMResultEnumerator: IEnumerator<ValuePair<FHANDLE, int>>
	{
		public FVIL.DM.CFviDMResult Body;
		public int Length;
		public int Index;
		// Enumerator
		public DMResultEnumerator(FVIL.DM.CFviDMResult body, int length)
		{
			this.Body = body;
			this.Length = length;
			// Starts one position before the first pair.
			this.Index = -1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			// Pre-increments Index. With Length 0, the first call sets Index to 0 and returns
			// false, so nothing is read.
			return (0 <= (this.Index = this.Index + 1) && this.Index < this.Length);
		}

		public virtual void Reset()
		{
			this.Index = -1;
		}

		[XmlIgnore()]
		[ReadOnly(true)]
		ValuePair<FHANDLE, int> IEnumerator<ValuePair<FHANDLE, int>>.Current
		{
			get
			{
				// Reads Body's indexer at the current position, which is only meaningful after
				// MoveNext has returned true.
				return Body[Index];
			}
		}

		[XmlIgnore()]
		[ReadOnly(true)]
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
			// Dispose(true) releases nothing here. SuppressFinalize only spares the finalizer
			// queue.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

}
