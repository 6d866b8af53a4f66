/*
 * Wraps a native float array held at Body, reaching its elements through the Address pointer and
 * the Count property. The indexer checks bounds before each read or write, and ToArray, ToList,
 * the enumerators and GetStatistics copy values out. Find, FindIndex, GetRange and Split return
 * new arrays or index lists and leave this one unchanged. Sorting has two steps: Ordering computes
 * a target rank for each element, and Sort(ordinal) places each element at its rank in a new
 * array. Binary serialization stores a float[] under "Data". XML stores AllocateOption followed by
 * an Item element holding one value per element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
#pragma warning disable 1591

namespace FVIL
{

	/// <summary>
	/// Represents an array of float data type.
	/// <para>浮動小数点型の配列を表します。</para>
	/// </summary>
	[Serializable]
	public partial class FLOAT_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<float>, IFviCopyable, IFviArray
	{
		#region "Common interface"

	/// <summary>
	/// Casts Body to the native array type. It is only valid while Body points at that native
	/// object.
	/// </summary>
	internal unsafe global::FVCL.FLOAT_ARRAY* _fvcl()
	{
		return (global::FVCL.FLOAT_ARRAY*)Body;
	} //_fvcl

	internal void _Constructor()
	{
	} //_FLOAT_ARRAY

		#endregion

		#region "Fundamental functions"

		[EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public FLOAT_ARRAY(global::System.IntPtr body) : base(body)
		{
		}

		protected virtual bool _ReadElement(XmlReader reader)
		{
			// Reads the AllocateOption value first and applies it before any items are loaded.
			int targetVersion = (int)CFvUtility.GetVersion(reader, "AllocateOption", typeof(int));
			AllocateOption = targetVersion;

			// If the current element is not named Item, nothing more is read and the method still
			// returns true.
			if (reader.Name == "Item")
			{
				// An empty Item element clears the current contents.
				if (reader.IsEmptyElement)
				{
					// An empty Item element clears the array.
					reader.ReadStartElement(reader.Name);
					Clear();
				}
				else
				{
					reader.ReadStartElement(reader.Name);
					var key = new System.Collections.Generic.List<float>();
					// Reads floats one after another until the closing Item tag. All values are
					// collected first and then copied in with a single CopyFrom call.
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						do
						{
							key.Add((float)CFvUtility.DeserializeSimple(reader, typeof(float)));
						} while (reader.NodeType != XmlNodeType.EndElement);
					}
					CopyFrom(key);
					key.Clear();
					reader.ReadEndElement();
				}
			}

			// Always reports success. Failures show up only as exceptions from the reader or from
			// the conversions.
			return true;
		}

		#endregion

		/// <include file='doc_ex.xml' path='docs/para[@name="iserializable_getobjectdata"]/*'/>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Stores a managed copy of the elements next to the base data, under the key "Data".
			float[] source = this.ToArray();
			info.AddValue("Data", source);
		}

		public virtual void ReadXml(XmlReader reader)
		{
			// Consumes the wrapping start tag, reads the content, and consumes the matching end
			// tag, so the reader ends just past this object.
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			// Writes in the order _ReadElement expects: AllocateOption first, then the Item
			// element.
			CFvUtility.SerializeSimple(writer, "AllocateOption", AllocateOption);
			writer.WriteStartElement("Item");
			foreach (float item in (IEnumerable<float>)this)
				CFvUtility.SerializeSimple(writer, item, null, null);
			writer.WriteEndElement();
		}

		public virtual XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// 非公開のメソッドです.
		/// </summary>
		private void __Finalize()
		{
			// Clears only when a native body exists, so disposing an instance without a body does
			// nothing here.
			if (Body != global::System.IntPtr.Zero)
			{
				Clear();
			}
		}

		#region ToString

		/// <summary>
		/// 現在のオブジェクトと等しいコピーを作成して返します。
		/// </summary>
		/// <returns>
		/// 現在のオブジェクトのコピー。
		/// </returns>
		public virtual object Clone()
		{
			// Creates a new array and fills it through CopyFrom.
			FLOAT_ARRAY cloned = new FLOAT_ARRAY();
			cloned.CopyFrom(this);
			return cloned;
		} // Clone

		#endregion

		#region Equals

		/// <summary>
		/// Every instance returns the same hash code.
		/// </summary>
		public override int GetHashCode() { return 0; }

		#endregion Equals

		#region Equals, operator ==, !=

		/////////////////////////////////////////////////////////////////////////////
		// 等値性チェック

		public static bool operator ==(FLOAT_ARRAY ope1, FLOAT_ARRAY ope2)
		{
			// Two nulls are equal, and null against a non-null value is not. Otherwise the
			// comparison goes to Equals.
			if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		} // operator ==

		public static bool operator !=(FLOAT_ARRAY ope1, FLOAT_ARRAY ope2)
		{
			return (!(ope1 == ope2));
		} // operator !=

		#endregion Equals, operator ==, !=

		[Browsable(false)]
		[global::System.Xml.Serialization.XmlIgnore]
		[ReadOnly(true)]
		public virtual float this[int index]
		{
			get
			{
				int count = Count;
				// Valid indexes run from 0 to Count-1. Anything else, including any index on an
				// empty array, throws a CFviException with INVALID_PARAMETER.
				if (0 <= index && index < count) return Address[index];
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FLOAT_ARRAY::default::get");
			} // get
			set
			{
				int count = Count;
				// The write goes straight into native memory through Address after the same range
				// check as get.
				if (0 <= index && index < count) { braderio.FLOAT_PTR items = Address; items[index] = value; }
				else throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FLOAT_ARRAY::default::set");
			} // set
		} // Item

		/// <include file='doc_ex.xml' path='docs/para[@name="return_enumerator"]/*'/>
		public virtual System.Collections.IEnumerator GetEnumerator()
		{
			// The enumerator captures Address and Count at the moment it is created.
			return new FLOAT_ARRAY_Enumerator(Address, Count);
		} // GetEnumerator

		/// <include file='doc_ex.xml' path='docs/para[@name="return_enumerator"]/*'/>
		public virtual IEnumerator<float> GetEnumeratorExplicit()
		{
			return new FLOAT_ARRAY_Enumerator(Address, Count);
		} // GetEnumeratorExplicit

		#region IEnumerable<Single> メンバ

		IEnumerator<float> IEnumerable<float>.GetEnumerator()
		{
			return GetEnumeratorExplicit();
		} // IEnumerable<float>.GetEnumerator

		#endregion IEnumerable<Single> メンバ

		[CFviDescription("P:FVIL.FLOAT_ARRAY.Size")]
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual braderio.SIZE_T Size
		{
			get
			{
				braderio.SIZE_T size = this.SizeOfItem;
				// The byte size is Count times SizeOfItem, computed in uint arithmetic. For
				// example, 10 elements give 10 * 4 = 40.
				return (braderio.SIZE_T)((uint)Count * (uint)size);
			} // get
		} // Size

		[CFviDescription("P:FVIL.FLOAT_ARRAY.SizeOfItem")]
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual braderio.SIZE_T SizeOfItem
		{
			get
			{
				return (braderio.SIZE_T)4u;
			} // get
		} // SizeOfItem

		public virtual global::System.Collections.Generic.List<float> ToList()
		{
			int count = Count;
			var list = new System.Collections.Generic.List<float>(count);
			// Each element is read through the bounds-checked indexer.
			for (int index = 0; index < count; index++) list.Add(this[index]);
			return list;
		} // ToList

		/// <summary>
		/// Converts the array to C# native type.
		/// </summary>
		public virtual float[] ToArray()
		{
			int n = Count;
			float[] arr = new float[n];
			for (int i = 0; i < n; i++)
				arr[i] = this[i];
			return arr;
		} // ToArray

		//---------------------------------------------------------------------------
		// ConvertFrom，コピー

        /// <summary>
        /// Converts the array from diferent type.
        /// </summary>
        public virtual object ConvertFrom(object src)
        {
            // Returns whatever CopyFrom returns.
            return CopyFrom(src);
        } // ConvertFrom

        public virtual void AddRange(global::System.Collections.Generic.IEnumerable<float> src)
        {
            // When src is this array, a snapshot is taken first, so resizing cannot change what is
            // being appended. Appending an array of 3 to itself gives 6 elements.
            if (ReferenceEquals(src, this)) src = ToArray();
            int iDes = Count;
            int iSrc = src.Count();
            // Address is read after Resize, so the write pointer starts at the old end (index
            // iDes) of the resized storage.
            Resize(iSrc + iDes);

            braderio.FLOAT_PTR pfloatFinish = Address + iDes;
            foreach (float current in src)
            {
                pfloatFinish[0] = current;
                braderio.FLOAT_PTR pfloatFinishPrevious = pfloatFinish;
                pfloatFinish = pfloatFinishPrevious + 1;
            }
        } // AddRange

        public virtual global::System.Collections.Generic.List<int> FindIndex(global::System.Predicate<float> match)
        {
            int count = Count;
            braderio.FLOAT_PTR rhs = Address;
            braderio.FLOAT_PTR pfloat = rhs;
            var list = new System.Collections.Generic.List<int>(count);
            // A null Address gives an empty list. Otherwise the list holds, in ascending order,
            // each index whose value satisfies match.
            if (rhs != global::System.IntPtr.Zero)
            {
                int index = 0;
                if (0 < count)
                    do
                    {
                        if (match(pfloat[0])) list.Add(index);
                        index++;
                        pfloat = pfloat + 1;
                    } while (index < count);
            } // if
            return list;
        } // FindIndex

        public virtual FLOAT_ARRAY Find(global::System.Predicate<float> match)
        {
            int i, count = Count;
            int iDes = 0;
            var result = new FLOAT_ARRAY();
            // The result is first sized for the worst case, where every element matches. Matches
            // are packed at the front, and the result is then shrunk to the match count. For
            // example, [1,5,3] with x > 2 gives [5,3].
            result.Resize(count);
            braderio.FLOAT_PTR pfloatThis = Address;
            braderio.FLOAT_PTR pfloatResult = result.Address;

            if (pfloatThis != IntPtr.Zero && 0 < count)
            {
                // 値コピーの手法
                for (i = count; i > 0; i--, pfloatThis = pfloatThis + 1)
                {
                    if (match(pfloatThis[0]))
                    {
                        pfloatResult[0] = pfloatThis[0];
                        pfloatResult = pfloatResult + 1;
                        iDes++;
                    } // if
                } // i
            } // if
            result.Resize(iDes);
            return result;
        } // Find

        public virtual FLOAT_ARRAY GetRange(global::System.Collections.Generic.IEnumerable<int> indexes)
        {
            // The result has one slot per index in the order given. Each value is read through the
            // indexer, so an out-of-range index throws. Repeated indexes are allowed.
            int iDes = indexes.Count();
            var result = new FLOAT_ARRAY();
            result.Resize(iDes);
            braderio.FLOAT_PTR pfloatFinish = result.Address;
            foreach (int index in indexes)
            {
                pfloatFinish[0] = this[index];
                braderio.FLOAT_PTR pfloatFinishPrevious = pfloatFinish;
                pfloatFinish = pfloatFinishPrevious + 1;
            }
            return result;
        } // GetRange

        public virtual FLOAT_ARRAY GetRange(int index, int count)
        {
            FLOAT_ARRAY fluentrect_arrayRange;
            if (count < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FLOAT_ARRAY::GetRange");
            // The check is equivalent to index + count <= Count. With Count 5 and count 2, index
            // can be at most 3, which returns elements 3 and 4. With count 0, index may equal
            // Count, and the result is empty.
            if (!(0 <= index && index < Count + (1 - count))) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FLOAT_ARRAY::GetRange");
            var result = new FLOAT_ARRAY();
            if (0 < count)
            {
                braderio.FLOAT_PTR pfloat = Address;
                // A temporary FLOAT_ARRAY is built over the address of element index with count
                // elements. Its values are copied into result, and the using block then disposes
                // the temporary.
                using (fluentrect_arrayRange = new FLOAT_ARRAY(pfloat.at(index), count, true))
                {
                    result.CopyFrom(fluentrect_arrayRange);
                } // using
            } // if
            return result;
        } // GetRange

		//---------------------------------------------------------------------------
		// 行番号を返すソート

		/// <summary>
		/// Sorts the elements.
		/// Elements after sorting is datermined by the element's diferrences between others.
		/// </summary>
		public virtual List<int> Ordering(bool ascending)
		{
			List<int> result;
			// Ascending order uses CompareTo. Descending order negates CompareTo.
			if (ascending) result = this.Ordering(delegate(float ope1, float ope2) { return ope1.CompareTo(ope2); });
			else result = this.Ordering(delegate(float ope1, float ope2) { return -ope1.CompareTo(ope2); });
			return result;
		} // Ordering

		/// <summary>
		/// Sorts the element by comparator.
		/// Elements after sorting is datermined by the element's diferrences between others.
		/// </summary>
		public virtual List<int> Ordering(Comparison<float> compare)
		{
			int i, j;
			int count = Count;

			var ordinal = new List<int>(count);

			braderio.FLOAT_PTR pinteger = Address;
			if (pinteger != IntPtr.Zero)
			{
				int ordinalLength;
				// Starts every rank at zero. When Address is null, the returned list stays empty
				// even if Count is non-zero.
				for (ordinalLength = count; ordinalLength > 0; ordinalLength--) ordinal.Add(0);
				if (0 < count - 1)
					for (i = 0; i < count - 1; i++)
					{
						if (0 < count - (i + 1))
							for (j = i + 1; j < count; j++)
							{
								// For each pair i < j, the element that compares greater gains one
								// rank, and on a tie j gains it, so equal values keep their
								// original order. For example, [3,1,2] ascending gives ranks
								// [2,0,1].
								if (compare(pinteger[i], pinteger[j]) > 0)
									ordinal[i]++;
								else
									ordinal[j]++;
							} // for j
					} // for i
			} // if
			return ordinal;
		} // Ordering

		public virtual FLOAT_ARRAY Sort(global::System.Collections.Generic.IEnumerable<int> ordinal)
		{
			// ordinal must have exactly Count entries and is expected to be a permutation of
			// 0..Count-1, such as the list Ordering returns.
			if (Count != ordinal.Count()) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FLOAT_ARRAY::Sort");
			int count = ordinal.Count();
			var result = new FLOAT_ARRAY();
			result.Resize(count);
			braderio.FLOAT_PTR pintegerSource = Address;
			braderio.FLOAT_PTR pintegerDestination = result.Address;
			foreach (int order in ordinal)
			{
				// The unsigned cast rejects both negative ranks and ranks of at least count in a
				// single comparison.
				if ((uint)order >= (uint)count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FLOAT_ARRAY::Sort");
				// Element k goes to position ordinal[k]. With ranks [2,0,1], [3,1,2] becomes
				// [1,2,3].
				pintegerDestination[order] = pintegerSource[0];
				braderio.FLOAT_PTR pintegerSourcePrevious = pintegerSource;
				pintegerSource = pintegerSourcePrevious + 1;
			}
			return result;
		} // Sort

		/// <summary>
		/// Sorts the elements.
		/// Elements after sorting is datermined by the element's diferrences between others.
		/// </summary>
		public virtual FLOAT_ARRAY Sort(bool ascending)
		{
			List<int> ordinal;
			if (ascending) ordinal = this.Ordering(delegate(float ope1, float ope2) { return ope1.CompareTo(ope2); });
			else ordinal = this.Ordering(delegate(float ope1, float ope2) { return -ope1.CompareTo(ope2); });
			return this.Sort(ordinal);
		} // Sort

		/// <summary>
		/// Sorts the element by comparator.
		/// Elements after sorting is datermined by the element's diferrences between others.
		/// </summary>
		public virtual FLOAT_ARRAY Sort(Comparison<float> compare)
		{
			List<int> ordinal = this.Ordering(compare);
			return this.Sort(ordinal);
		} // Sort

		/// <summary>
		/// Splits the elements by the specified separators.
		/// </summary>
		public virtual List<FLOAT_ARRAY> Split(global::System.Collections.Generic.IEnumerable<int> indexes)
        {
			int n0, n2;
			List<int> indexesInAsc;
			FLOAT_ARRAY thisSplit;
            var result = new List<FLOAT_ARRAY>();

			indexesInAsc = new List<int>(indexes);
			// Count is appended as the final separator so the tail after the last index becomes
			// its own piece.
			indexesInAsc.Add(Count);
			indexesInAsc.Sort();
			n0 = 0;
            foreach (int n1 in indexesInAsc)
            {
				// Each separator index is left out of every piece. With Count 6 and indexes {2},
				// the pieces are elements 0..1 and 3..5. Empty gaps are skipped, such as a
				// separator at 0, adjacent separators or a repeated index.
				n2 = n1 - n0;
				if (n2 > 0)
				{
					thisSplit = this.GetRange(n0, n2);
					result.Add(thisSplit);
				} // if
				n0 = n1 + 1;
            } // foreach
			return result;
		} // Split

		//---------------------------------------------------------------------------
		// 統計ライブラリ

		/// <summary>
		/// Outputs statistical data and related functions to the specified element.
		/// </summary>
		public virtual Statistics GetStatistics()
		{
			int count = Count;
			var datas = new List<double>(count);
			// Each float is widened to double before it is passed to Statistics.
			for (int i = 0; i < count; i++) datas.Add(this[i]);
			return new Statistics(datas);
		} // GetStatistics

		//---------------------------------------------------------------------------
		// 比較関数

		private static int compare_asc(float ope1, float ope2)
		{
			return ope1.CompareTo(ope2);
		} // compare_asc

		private static int compare_des(float ope1, float ope2)
		{
			// Negating CompareTo reverses the order, which gives descending sorting.
			return (-ope1.CompareTo(ope2));
		} // compare_des

		#region IDisposable メンバ

		/// <summary>
		/// dispose とマネージ リソースの解放という 2 つのタスクを実行するために，独自の clean-up コードをオーバーライドします
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Clears the contents before the base class releases the body. The finally
					// block makes sure base.Dispose(true) runs even if clearing throws.
					__Finalize();
				}
				finally
				{
					// マネージ リソースを解放する
					base.Dispose(true);
				} // try finally
			} // if
			else
			{
				// On the finalizer path only the base class is called, and the contents are not
				// cleared here.
				base.Dispose(false);
			} // if else
		}

		#endregion IDisposable メンバ

		/// <include file='doc_ex.xml' path='docs/para[@name="save_to_body"]/*'/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		/// <include file='doc_ex.xml' path='docs/para[@name="load_from_body"]/*'/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}
	} // FLOAT_ARRAY

}
