/*
 * Wraps a native array of DEDGE_T items, held in Body and reached through the Address pointer, as
 * a managed collection with indexing, enumeration, XML and binary serialization, cloning,
 * filtering, range extraction, splitting, sorting and per-field statistics. Most operations read
 * or write items in place through DEDGE_T_PTR arithmetic on Address, bounded by Count. Find,
 * GetRange, Sort and Split build their results in new arrays sized up front with Resize, so the
 * source is left as it was. Sorting has two stages: Ordering computes each item's destination
 * rank, and Sort(IEnumerable<int>) moves the items to those ranks.
 */
namespace FVIL
{
    using braderio;
    using FVCL;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable]
    public partial class DEDGE_T_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<DEDGE_T>, IFviCopyable, IDedgeArray
    {
        /// <summary>
        /// Reinterprets the Body handle as a pointer to the native array object.
        /// </summary>
        internal unsafe CFvDEDGE_T_ARRAY* _fvcl() => (CFvDEDGE_T_ARRAY*)Body.ToPointer();

        internal void _Constructor()
        {
        }

        /// <summary>
        /// Wraps an existing native body handle instead of allocating a new one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public DEDGE_T_ARRAY(IntPtr body) : base(body)
        {
        }

        /// <summary>
        /// Reads the AllocateOption value first, then an optional "Item" element whose children
        /// become the array contents. An empty "Item" element clears the contents; a missing one
        /// leaves them untouched.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement([In] XmlReader reader)
        {
            List<DEDGE_T> local;
            DEDGE_T item;
            int num = (int) Module1.ReadXmlElement(reader, "AllocateOption", typeof(int));
            this.AllocateOption = num;
            if (reader.Name == "Item")
            {
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement(reader.Name);
                    Clear();
                }
                else
                {
                    reader.ReadStartElement(reader.Name);
                    local = new List<DEDGE_T>();
                    // Collects child elements until the closing Item tag. Each DeserializeDedgeT
                    // call must move the reader past one child, or the loop never ends.
                    while (reader.NodeType != XmlNodeType.EndElement)
                    {
                        item = Module1.DeserializeDedgeT(reader);
                        local.Add(item);
                    }
                    // Loads the collected items into native storage in one CopyFrom call,
                    // replacing whatever the array held before.
                    this.CopyFrom(local);
                    local.Clear();
                    reader.ReadEndElement();
                }
            }
            return true;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
        public override unsafe void GetObjectData([In] SerializationInfo info, [In] StreamingContext context)
        {
            // Stores the base object's data first, then adds the items under "Data" as a managed
            // array copied by ToArray.
            base.GetObjectData(info, context);
            DEDGE_T[] dEDGE_TArray = this.ToArray();
            info.AddValue("Data", dEDGE_TArray);
        }

        public virtual void ReadXml([In] XmlReader reader)
        {
            // Consumes the wrapper start element, then reads AllocateOption and Item in the same
            // order WriteXml writes them, then consumes the matching end element.
            reader.ReadStartElement();
            this._ReadElement(reader);
            reader.ReadEndElement();
        }

        public virtual void WriteXml([In] XmlWriter writer)
        {
            DEDGE_T item;
            IEnumerator<DEDGE_T> enumerator;
            // AllocateOption is written before Item because _ReadElement reads them in that order.
            // An empty array produces an Item element with no children, which reads back as a
            // Clear.
            Module1.WriteXmlElement(writer, "AllocateOption", this.AllocateOption);
            writer.WriteStartElement("Item");
            enumerator = ((IEnumerable<DEDGE_T>) this).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;
                    Module1.Serialize(writer, item, null, null);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            writer.WriteEndElement();
        }

        public virtual XmlSchema GetSchema() => 
            null;

        /// <summary>
        /// Clears the native contents only while a body handle exists, so a zero Body is skipped.
        /// </summary>
        private void _Destructor()
        {
            if (this.Body != IntPtr.Zero)
            {
                this.Clear();
            }
        }

        public virtual object Clone()
        {
            // Builds a fresh array and fills it with CopyFrom, so the clone has its own storage
            // rather than sharing this array's Body.
            DEDGE_T_ARRAY array = new DEDGE_T_ARRAY();
            array.CopyFrom(this);
            return array;
        }

        /// <summary>
        /// Returns the same hash for every instance, so all arrays land in one hash bucket
        /// regardless of their contents.
        /// </summary>
        public override int GetHashCode() => 
            0;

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

        /// <summary>
        /// A non-null left operand defers to its Equals. Otherwise the result is true only when
        /// both operands are null.
        /// </summary>
        public static bool operator ==(DEDGE_T_ARRAY ope1, DEDGE_T_ARRAY ope2)
        {
            if (!object.ReferenceEquals(ope1, null))
            {
                return ope1.Equals(ope2);
            }
            return object.ReferenceEquals(ope2, null);
        }

        public static bool operator !=(DEDGE_T_ARRAY ope1, DEDGE_T_ARRAY ope2) => 
            !(ope1 == ope2);

        [XmlIgnore]
        [Browsable(false)]
        [ReadOnly(true)]
        public virtual DEDGE_T this[int index]
        {
            // Accepts indexes 0 through Count-1 and throws CFviException with INVALID_PARAMETER
            // for anything else. For example, with Count 3, index 3 throws.
            get
            {
                int count = this.Count;
                if ((0 > index) || (index >= count))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::default::get");
                }
                DEDGE_T_PTR itemPtr = this.Address;
                // Reads the item directly from native memory at the given offset from Address.
                return itemPtr[index];
            }
            set
            {
                int count = this.Count;
                if ((0 <= index) && (index < count))
                {
                    DEDGE_T_PTR itemPtr = this.Address;
                    itemPtr[index] = value;
                }
                else
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::default::set");
                }
            }
        }

        /// <summary>
        /// The enumerator captures Address and Count at creation, so a later Resize is not seen by
        /// an enumerator that is already running.
        /// </summary>
        public virtual IEnumerator GetEnumerator() => 
            new DEDGE_T_ARRAYEnumerator(this.Address, this.Count);

        public virtual IEnumerator<DEDGE_T> GetEnumeratorExplicit() => 
            new DEDGE_T_ARRAYEnumerator(this.Address, this.Count);

        IEnumerator<DEDGE_T> IEnumerable<DEDGE_T>.GetEnumerator() =>
            this.GetEnumeratorExplicit();

        [XmlIgnore]
        [CFviDescription("P:FVIL.DEDGE_T_ARRAY.Size")]
        [ReadOnly(true)]
        public virtual SIZE_T Size
        {
            get
            {
                // Multiplies Count by the per-item size. For example, 10 items of 24 bytes (0x18)
                // give 240.
                SIZE_T sizeOfItem = this.SizeOfItem;
                return (SIZE_T) ((uint) this.Count * (uint) sizeOfItem);
            }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.DEDGE_T_ARRAY.SizeOfItem")]
        public virtual SIZE_T SizeOfItem =>
            (SIZE_T) 0x18u;

        /// <summary>
        /// Copies through the bounds-checked indexer, one item at a time. An empty array yields an
        /// empty list.
        /// </summary>
        public virtual List<DEDGE_T> ToList()
        {
            int num;
            int count = this.Count;
            List<DEDGE_T> list = new List<DEDGE_T>(count);
            num = 0;
            if (0 < count)
            {
                do
                {
                    DEDGE_T item = this[num];
                    list.Add(item);
                    num++;
                }
                while (num < count);
            }
            return list;
        }

        /// <summary>
        /// Same copy as ToList, into an array of exactly Count elements.
        /// </summary>
        public virtual DEDGE_T[] ToArray()
        {
            int num;
            int count = this.Count;
            DEDGE_T[] localArray = new DEDGE_T[count];
            num = 0;
            if (0 < count)
            {
                do
                {
                    DEDGE_T local2 = this[num];
                    localArray[num] = local2;
                    num++;
                }
                while (num < count);
            }
            return localArray;
        }

        /// <summary>
        /// Returns whatever CopyFrom returns for the given source.
        /// </summary>
        public virtual object ConvertFrom([In] object src) => 
            this.CopyFrom(src);

        public virtual void AddRange([In] IEnumerable<DEDGE_T> src)
        {
            // When appending an array to itself, a snapshot is taken first. Otherwise Resize would
            // change the storage and count that the source enumeration reads.
            if (ReferenceEquals(src, this)) src = this.ToArray();
            int oldCount = this.Count;
            // src is enumerated twice, once here to count and once below to copy, so it must yield
            // the same items both times. Counting first allows a single Resize.
            int num2 = Module1.CountItems(src);
            this.Resize(num2 + oldCount);
            // Writing starts just past the old last item. For example, 4 existing items plus 3 new
            // ones resize to 7 and write slots 4, 5 and 6.
            DEDGE_T_PTR ptrPtr = this.Address + oldCount;
            foreach (DEDGE_T local in src)
            {
                ptrPtr[0] = local;
                ptrPtr = ptrPtr + 1;
            }
        }

        /// <summary>
        /// Returns the positions of matching items in ascending order. The result is empty when
        /// Address is zero or nothing matches.
        /// </summary>
        public virtual List<int> FindIndex([In] Predicate<DEDGE_T> match)
        {
            int num;
            int count = this.Count;
            DEDGE_T_PTR ptrPtr;
            DEDGE_T_PTR ptrPtr2;
            List<int> list = new List<int>(count);
            ptrPtr2 = this.Address;
            ptrPtr = ptrPtr2;
            if (ptrPtr2 != IntPtr.Zero)
            {
                num = 0;
                if (0 < count)
                {
                    DEDGE_T local2;
                    do
                    {
                        local2 = ptrPtr[0];
                        if (match(local2))
                        {
                            list.Add(num);
                        }
                        num += 1;
                        ptrPtr = ptrPtr + 1;
                    }
                    while (num < count);
                }
            }
            return list;
        }

        public virtual DEDGE_T_ARRAY Find([In] Predicate<DEDGE_T> match)
        {
            DEDGE_T_ARRAY array;
            int num2;
            DEDGE_T_PTR ptrPtr;
            int num3;
            int num = this.Count;
            num3 = 0;
            // The result is sized for the worst case (every item matches), filled front to back
            // with matches, then shrunk to the number actually copied.
            array = new DEDGE_T_ARRAY();
            array.Resize(num);
            ptrPtr = this.Address;
            DEDGE_T_PTR ptrPtr2 = array.Address;
            if ((ptrPtr != IntPtr.Zero) && (0 < num))
            {
                num2 = num;
                do
                {
                    DEDGE_T local2;
                    DEDGE_T q = ptrPtr[0];
                    if (match(q))
                    {
                        local2 = ptrPtr[0];
                        ptrPtr2[0] = local2;
                        ptrPtr2 = ptrPtr2 + 1;
                        num3 += 1;
                    }
                    ptrPtr = ptrPtr + 1;
                    num2 -= 1;
                }
                while ((uint) num2 > 0);
            }
            // num3 counts the matches. When Address is zero or Count is 0, it stays 0 and an empty
            // array is returned.
            array.Resize(num3);
            return array;
        }

        /// <summary>
        /// Items are taken in the order the indexes are listed. Duplicates repeat items, and an
        /// index outside 0..Count-1 throws through the indexer.
        /// </summary>
        public virtual DEDGE_T_ARRAY GetRange([In] IEnumerable<int> indexes)
        {
            DEDGE_T_ARRAY array;
            DEDGE_T_PTR ptrPtr2;
            int num2 = Module1.CountItems(indexes);
            array = new DEDGE_T_ARRAY();
            array.Resize(num2);
            ptrPtr2 = array.Address;
            foreach (int num in indexes)
            {
                DEDGE_T local = this[num];
                ptrPtr2[0] = local;
                ptrPtr2 = ptrPtr2 + 1;
            }
            return array;
        }

        public virtual DEDGE_T_ARRAY GetRange(int index, int count)
        {
            if (0 > count)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::GetRange");
            }
            // Rejects a range that runs past the end, meaning index + count > Count. For example,
            // with Count 10 and count 3, index 7 (items 7 to 9) is the largest allowed. With count
            // 0, index may equal Count, and the result is empty.
            if ((0 > index) || (index >= (this.Count - (count - 1))))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::GetRange");
            }
            DEDGE_T_ARRAY array3;
            DEDGE_T_ARRAY array = new DEDGE_T_ARRAY();
            if (0 < count)
            {
                DEDGE_T_PTR address = this.Address;
                // Builds a temporary array from the address of item index and count, copies it
                // into the result with CopyFrom, then disposes the temporary.
                array3 = new DEDGE_T_ARRAY(address.at(index), count, true);
                array.CopyFrom(array3);
                if ((object) array3 != null)
                {
                    ((IDisposable) array3).Dispose();
                }
            }
            return array;
        }

        public virtual List<int> Ordering([In] string key, [In, MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            // Maps the key "x", "y" or "q" to the matching comparison and direction. Any other key
            // throws.
            if (key == "x")
            {
                if (ascending)
                {
                    return this.Ordering(new Comparison<DEDGE_T>(Module1.CompareEdgeByXAscending));
                }
                return this.Ordering(new Comparison<DEDGE_T>(Module1.CompareEdgeByXDescending));
            }
            if (key == "y")
            {
                if (ascending)
                {
                    return this.Ordering(new Comparison<DEDGE_T>(Module1.CompareEdgeByYAscending));
                }
                return this.Ordering(new Comparison<DEDGE_T>(Module1.CompareEdgeByYDescending));
            }
            if (key == "q")
            {
                if (ascending)
                {
                    return this.Ordering(new Comparison<DEDGE_T>(Module1.CompareEdgeByQAscending));
                }
                return this.Ordering(new Comparison<DEDGE_T>(Module1.CompareEdgeByQDescending));
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::Ordering");
        }

        /// <summary>
        /// Computes each item's rank by comparing every pair once: for i &lt; j, the rank of
        /// whichever item compare puts later goes up by one. This takes O(n²) comparisons, and ties
        /// give the lower rank to the earlier item. For example, values [5, 2, 8] with a comparison
        /// that is positive when the first is larger give [1, 0, 2]. With a consistent comparison
        /// the ranks form a permutation of 0..Count-1.
        /// </summary>
        public virtual List<int> Ordering([In] Comparison<DEDGE_T> compare)
        {
            int count = this.Count;
            List<int> list = new List<int>(count);
            DEDGE_T_PTR ptrPtr = this.Address;
            // When Address is zero, the list stays empty rather than holding Count zeros.
            if (ptrPtr != IntPtr.Zero)
            {
                for (int i = 0; i < count; i++)
                {
                    list.Add(0);
                }
                for (int i = 0; i < count - 1; i++)
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        if (compare(ptrPtr[i], ptrPtr[j]) > 0)
                        {
                            list[i] = list[i] + 1;
                        }
                        else
                        {
                            list[j] = list[j] + 1;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Item k of this array is written to position ordinal[k] of the result. For example, [5,
        /// 2, 8] with ordinal [1, 0, 2] gives [2, 5, 8]. ordinal must contain exactly Count values,
        /// each in 0..Count-1. If a value repeats, the later item overwrites the earlier one and
        /// the untargeted slot keeps what Resize left in it.
        /// </summary>
        public virtual DEDGE_T_ARRAY Sort([In] IEnumerable<int> ordinal)
        {
            DEDGE_T_ARRAY array;
            DEDGE_T_PTR ptrPtr;
            DEDGE_T_PTR ptrPtr3;
            int num2 = Module1.CountItems(ordinal);
            if (this.Count != num2)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::Sort");
            }
            array = new DEDGE_T_ARRAY();
            array.Resize(num2);
            ptrPtr = this.Address;
            ptrPtr3 = array.Address;
            foreach (int num in ordinal)
            {
                // The unsigned compare rejects negative values and values ≥ Count in a single
                // test.
                if ((uint)num >= (uint)num2)
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::Sort");
                }
                DEDGE_T local = ptrPtr[0];
                ptrPtr3[num] = local;
                ptrPtr = ptrPtr + 1;
            }
            return array;
        }

        public virtual DEDGE_T_ARRAY Sort([In] string key, [In, MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            if (key == "x")
            {
                if (ascending)
                {
                    return this.Sort(new Comparison<DEDGE_T>(Module1.CompareEdgeByXAscending));
                }
                return this.Sort(new Comparison<DEDGE_T>(Module1.CompareEdgeByXDescending));
            }
            if (key == "y")
            {
                if (ascending)
                {
                    return this.Sort(new Comparison<DEDGE_T>(Module1.CompareEdgeByYAscending));
                }
                return this.Sort(new Comparison<DEDGE_T>(Module1.CompareEdgeByYDescending));
            }
            if (key == "q")
            {
                if (ascending)
                {
                    return this.Sort(new Comparison<DEDGE_T>(Module1.CompareEdgeByQAscending));
                }
                return this.Sort(new Comparison<DEDGE_T>(Module1.CompareEdgeByQDescending));
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::Sort");
        }

        /// <summary>
        /// Computes the ranks and then moves the items to them. Ordering and
        /// Sort(IEnumerable&lt;int&gt;) must agree on this rank convention.
        /// </summary>
        public virtual DEDGE_T_ARRAY Sort([In] Comparison<DEDGE_T> compare)
        {
            List<int> ordinal = this.Ordering(compare);
            return this.Sort(ordinal);
        }

        /// <summary>
        /// The listed indexes are cut points, and the items at those positions are left out of
        /// every piece. For example, with Count 10 and indexes {3, 7} the pieces are items 0 to 2,
        /// 4 to 6 and 8 to 9. Duplicate or adjacent cut points give empty pieces, which are
        /// skipped.
        /// </summary>
        public virtual List<DEDGE_T_ARRAY> Split([In] IEnumerable<int> indexes)
        {
            int num;
            List<int> list2;
            List<DEDGE_T_ARRAY> list = new List<DEDGE_T_ARRAY>();
            if (this.Count <= 0)
            {
                return list;
            }
            list2 = new List<int>(indexes);
            // Adding Count as the last cut point makes the final piece run to the end of the
            // array. Sorting lets cut points be given in any order.
            list2.Add(this.Count);
            list2.Sort();
            num = 0;
            int num2;
            int num3;
            DEDGE_T_ARRAY array;
            List<int>.Enumerator enumerator = list2.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    num3 = enumerator.Current;
                    num2 = num3 - num;
                    if (num2 > 0)
                    {
                        array = this.GetRange(num, num2);
                        list.Add(array);
                    }
                    // The next piece starts one past the cut point, which drops the item at the
                    // cut.
                    num = num3 + 1;
                }
                while (enumerator.MoveNext());
            }
            return list;
        }

        /// <summary>
        /// name selects which field ("x", "y" or "q") is gathered into a list for
        /// Statistics.Update. Any other name throws, even on an empty array. When Address is zero,
        /// Update is never called and the statistics are returned as constructed.
        /// </summary>
        public virtual unsafe Statistics GetStatistics([In] string name)
        {
            DEDGE_T* localPtr;
            int num2;
            int num;
            Statistics statistics = new Statistics();
            List<double> values = new List<double>();
            DEDGE_T_PTR ptrPtr = this.Address;
            localPtr = (DEDGE_T*) ptrPtr.ToPointer();
            num = this.Count;
            if (name == "x")
            {
                if (localPtr != null)
                {
                    if (0 < num)
                    {
                        num2 = num;
                        do
                        {
                            values.Add(localPtr->x);
                            localPtr = localPtr + 1;
                            num2--;
                        }
                        while ((uint) num2 > 0);
                    }
                    statistics.Update(values);
                }
            }
            else if (name == "y")
            {
                if (localPtr != null)
                {
                    if (0 < num)
                    {
                        num2 = num;
                        do
                        {
                            values.Add(localPtr->y);
                            localPtr = localPtr + 1;
                            num2--;
                        }
                        while ((uint) num2 > 0);
                    }
                    statistics.Update(values);
                }
            }
            else if (name == "q")
            {
                if (localPtr != null)
                {
                    if (0 < num)
                    {
                        num2 = num;
                        do
                        {
                            values.Add(localPtr->q);
                            localPtr = localPtr + 1;
                            num2--;
                        }
                        while ((uint) num2 > 0);
                    }
                    statistics.Update(values);
                }
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DEDGE_T_ARRAY::GetStatistics");
            }
            return statistics;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // On explicit disposal, the native contents are cleared first, and the finally block
            // makes sure base disposal still runs if clearing throws. The finalizer path skips
            // clearing and only calls base.Dispose(false).
            if (disposing)
            {
                try
                {
                    this._Destructor();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
