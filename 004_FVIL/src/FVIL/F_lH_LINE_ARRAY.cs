/*
 * Wraps a native array body of 40-byte F_LH_LINE records, reached through Body and Address, as a
 * .NET collection with bounds-checked indexing, enumeration, XML and binary serialization, and
 * copy and clone support. FindIndex, Find, GetRange and Split build new arrays by reading the
 * source through Address and writing into a result that is resized first and then filled through
 * its own Address. Sorting takes two steps: Ordering ranks each element by pairwise comparison,
 * and Sort(IEnumerable<int>) scatters each element to its ranked slot, so sorting by key or by
 * Comparison goes through both. GetStatistics walks the same storage with raw pointers, stepping
 * by the 40 bytes that SizeOfItem reports, and F_LH_LINE_ENUMERATOR iterates over a pointer and
 * length taken when enumeration starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVCL;
using braderio;

namespace FVIL
{
    [Serializable]
    public partial class F_LH_LINE_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<F_LH_LINE>, IFviCopyable, IFviArray
    {
        /// <summary>
        /// Reinterprets the native handle in Body as a CArrayBody pointer. The pointer is only
        /// meaningful while Body is non-zero and the body has not been released by Dispose.
        /// </summary>
        internal unsafe CArrayBody* _fvcl()
        {
            IntPtr body = Body;
            return (CArrayBody*)body.ToPointer();
        }

        /// <summary>
        /// Empty initialization hook; it sets up no state of its own.
        /// </summary>
        internal void _Constructor()
        {
        }

        /// <summary>
        /// Wraps an existing native body handle by passing it straight to the base class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public F_LH_LINE_ARRAY(IntPtr body)
            : base(body)
        {
        }

        /// <summary>
        /// Reads the AllocateOption element first and then an optional Item element holding the
        /// elements. This is the same order WriteXml writes them in. An empty Item element clears
        /// the current contents.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            List<F_LH_LINE> items;
            F_LH_LINE item;
            int allocateOption;
            string elementName = "AllocateOption";
            // AllocateOption is read and assigned before any Item element is looked at, because
            // WriteXml emits it first. If no Item element follows, the existing contents are left
            // as they are.
            allocateOption = (int)FviGlobals.rd_Element(reader, elementName, typeof(int));
            AllocateOption = allocateOption;
            if (reader.Name == "Item")
            {
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement(reader.Name);
                    Clear();
                }
                else
                {
                    // A non-empty Item element can still hold no children. In that case the loop
                    // is skipped and CopyFrom receives an empty list.
                    reader.ReadStartElement(reader.Name);
                    items = new List<F_LH_LINE>();
                    if (reader.NodeType != XmlNodeType.EndElement)
                    {
                        // Each pass reads one element with _rd_F_LH_LINE, which must move the
                        // reader forward. The loop stops when the reader reaches the closing Item
                        // tag.
                        do
                        {
                            item = FviGlobals._rd_F_LH_LINE(reader);
                            items.Add(item);
                        }
                        while (reader.NodeType != XmlNodeType.EndElement);
                    }
                    // The whole list is copied into the native body in one call after parsing
                    // finishes, rather than element by element.
                    CopyFrom(items);
                    items.Clear();
                    // Consumes the closing Item tag so that the ReadEndElement in ReadXml lands on
                    // the wrapper's end tag.
                    reader.ReadEndElement();
                }
            }
            return true;
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base class's data is stored first. The elements are then added under the name
            // "Data" as a managed snapshot taken by ToArray.
            base.GetObjectData(info, context);
            F_LH_LINE[] data = ToArray();
            info.AddValue("Data", data);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // Consumes the wrapper element's start tag, reads the children in the order WriteXml
            // wrote them, then consumes the wrapper's end tag.
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Writes AllocateOption first and then one Item element holding every element in
            // enumeration order, which is the layout _ReadElement expects.
            FviGlobals.wr_Element(writer, "AllocateOption", AllocateOption);
            writer.WriteStartElement("Item");
            using (var enumerator = ((IEnumerable<F_LH_LINE>)this).GetEnumerator())
            {
                F_LH_LINE item;
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;
                    FviGlobals.wr_Element(writer, item, null, null);
                }
            }
            writer.WriteEndElement();
        }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Empties the native contents only while a body handle exists, so it does nothing on an
        /// array whose Body is already zero.
        /// </summary>
        void _destroyobjRefs()
        {
            if (Body != IntPtr.Zero)
            {
                Clear();
            }
        }

        /// <summary>
        /// Starts from a new empty array and copies this array's contents into it with CopyFrom.
        /// </summary>
        public virtual object Clone()
        {
            F_LH_LINE_ARRAY clone = new F_LH_LINE_ARRAY();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// Returns the same constant for every instance, so any two arrays that compare equal also
        /// share a hash code whatever their contents. The cost is that hashed collections put all
        /// arrays in one bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Only forwards to the base class; this type adds no state of its own to save.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        /// <summary>
        /// Only forwards to the base class; this type adds no state of its own to load.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(F_LH_LINE_ARRAY ope1, F_LH_LINE_ARRAY ope2)
        {
            // Two null references are equal and null never equals a non-null array. Otherwise the
            // comparison is left to Equals on the left operand.
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(F_LH_LINE_ARRAY ope1, F_LH_LINE_ARRAY ope2)
        {
            // Defined as the exact negation of ==, so both operators always agree, including on
            // nulls.
            return !(ope1 == ope2);
        }

        [ReadOnly(true)]
        [XmlIgnore]
        [Browsable(false)]
        public virtual F_LH_LINE this[int index]
        {
            get
            {
                // The index must lie in [0, Count). For example, with Count 4, index 4 or -1
                // throws CtErr11 instead of reading past the native storage.
                int count = Count;
                if ((0 <= index && index < count))
                {
                    F_LH_LINE_PTR address = Address;
                    return address[index];
                }
                throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::default::get");
            }
            set
            {
                // The setter uses the same [0, Count) check as the getter and writes the value
                // straight into native memory at Address.
                int count = Count;
                if ((0 <= index && index < count))
                {
                    F_LH_LINE_PTR address = Address;
                    address[index] = value;
                    return;
                }
                throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::default::set");
            }
        }

        /// <summary>
        /// The enumerator captures Address and Count at this moment. Elements added or removed
        /// later are not seen by an enumeration already under way.
        /// </summary>
        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            return new F_LH_LINE_ENUMERATOR(Address, Count);
        }

        public virtual IEnumerator<F_LH_LINE> GetEnumeratorExplicit()
        {
            return new F_LH_LINE_ENUMERATOR(Address, Count);
        }

        /// <summary>
        /// The generic interface forwards to GetEnumeratorExplicit, so foreach and the non-generic
        /// GetEnumerator both walk the same captured pointer and length.
        /// </summary>
        IEnumerator<F_LH_LINE> IEnumerable<F_LH_LINE>.GetEnumerator()
        {
            return this.GetEnumeratorExplicit();
        }

        [CFviDescription("P:FVIL.F_LH_LINE_ARRAY.Size")]
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual braderio.SIZE_T Size
        {
            get
            {
                // The total byte size is Count times the 40-byte item size, multiplied as uint.
                // For example, 3 elements give 120 bytes.
                braderio.SIZE_T itemSize = SizeOfItem;
                return (braderio.SIZE_T)((uint)Count * (uint)itemSize);
            }
        }

        [XmlIgnore]
        [CFviDescription("P:FVIL.F_LH_LINE_ARRAY.SizeOfItem")]
        [ReadOnly(true)]
        public virtual braderio.SIZE_T SizeOfItem
        {
            get
            {
                // Fixed at 40 bytes per record. GetStatistics advances its raw pointer by the same
                // amount, so the two values must stay equal.
                return (braderio.SIZE_T)(40U);
            }
        }

        /// <summary>
        /// Reads each element through the bounds-checked indexer into a list created with capacity
        /// Count. An empty array yields an empty list.
        /// </summary>
        public virtual List<braderio.F_LH_LINE> ToList()
        {
            int index, count;
            count = Count;
            List<F_LH_LINE> list = new List<F_LH_LINE>(count);
            index = 0;
            if (0 < count)
            {
                do
                {
                    braderio.F_LH_LINE item = this[index];
                    list.Add(item);
                    index = index + 1;
                }
                while (index < count);
            }
            return list;
        }

        /// <summary>
        /// Same walk as ToList but into an array of exact length Count. GetObjectData and AddRange
        /// use it to take a managed snapshot.
        /// </summary>
        public virtual braderio.F_LH_LINE[] ToArray()
        {
            int index, count;
            count = Count;
            F_LH_LINE[] array = new F_LH_LINE[count];
            index = 0;
            if (0 < count)
            {
                do
                {
                    braderio.F_LH_LINE item = this[index];
                    array[index] = item;
                    index = index + 1;
                }
                while (index < count);
            }
            return array;
        }

        /// <summary>
        /// Delegates entirely to CopyFrom and returns whatever it returns.
        /// </summary>
        public virtual object ConvertFrom(object src)
        {
            return CopyFrom(src);
        }

        public virtual void AddRange(IEnumerable<braderio.F_LH_LINE> src)
        {
            F_LH_LINE item;
            F_LH_LINE_PTR destination;
            // When appending the array to itself, the source is first replaced by a snapshot.
            // Otherwise the enumeration would run over the same storage that Resize has just grown
            // and that the loop is writing into.
            if (ReferenceEquals(src, this))
            {
                src = ToArray();
            }
            int count = Count;
            int addCount = FviGlobals.Esize(src);
            // Grows the array first so it can hold all the new items. Address is read only after
            // the resize, so the destination points into the resized storage, starting at the old
            // Count.
            Resize(addCount + count);
            destination = Address + count;
            using (IEnumerator<F_LH_LINE> enumerator = src.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;
                    // Items are written through the pointer without bounds checks. This relies on
                    // Esize having reported exactly as many items as the enumerator produces.
                    destination[0] = item;
                    destination = destination + 1;
                }
            }
        }

        /// <summary>
        /// Returns the matching indexes in ascending order. A zero Address yields an empty list
        /// even if Count is non-zero.
        /// </summary>
        public virtual List<int> FindIndex(Predicate<F_LH_LINE> match)
        {
            int index;
            int count = Count;
            F_LH_LINE_PTR current, address;
            List<Int32> indexes = new List<int>(count);
            address = Address;
            current = address;
            if (address != IntPtr.Zero)
            {
                index = 0;
                if (0 < count)
                {
                    do
                    {
                        F_LH_LINE item = current[0];
                        if (match(item))
                        {
                            indexes.Add(index);
                        }
                        index = index + 1;
                        current = current + 1;
                    }
                    while (index < count);
                }
            }
            return indexes;
        }

        public virtual F_LH_LINE_ARRAY Find(Predicate<F_LH_LINE> match)
        {
            F_LH_LINE_ARRAY result;
            int remaining;
            F_LH_LINE_PTR source;
            int found;
            int count = Count;
            found = 0;
            // The result is sized for the worst case, where every element matches. Matches are
            // packed toward the front, and the array is trimmed to the number found at the end.
            result = new F_LH_LINE_ARRAY();
            result.Resize(count);
            source = Address;
            F_LH_LINE_PTR destination = result.Address;
            if (source != IntPtr.Zero && 0 < count)
            {
                remaining = count;
                do
                {
                    F_LH_LINE matched;
                    F_LH_LINE item = source[0];
                    // Elements are kept in their original relative order. For example, matching
                    // even values in [1,2,3,4] fills slots 0 and 1 with 2 and 4, and the result is
                    // then resized to 2.
                    if (match(item))
                    {
                        matched = source[0];
                        destination[0] = matched;
                        destination = destination + 1;
                        found = found + 1;
                    }
                    source = source + 1;
                    remaining = remaining - 1;
                }
                while (remaining != 0);
            }
            result.Resize(found);
            return result;
        }

        public virtual F_LH_LINE_ARRAY GetRange(IEnumerable<int> indexes)
        {
            F_LH_LINE_ARRAY result;
            F_LH_LINE_PTR destination;
            F_LH_LINE item;
            int index;
            // The result is sized from the number of indexes given. Each index is then checked by
            // the indexer, so any one outside [0, Count) throws CtErr11. Repeated indexes copy the
            // same element more than once.
            int count = FviGlobals.Esize(indexes);
            result = new F_LH_LINE_ARRAY();
            result.Resize(count);
            destination = result.Address;
            using (IEnumerator<Int32> enumerator = indexes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    index = enumerator.Current;
                    item = this[index];
                    destination[0] = item;
                    destination = destination + 1;
                }
            }
            return result;
        }

        public virtual F_LH_LINE_ARRAY GetRange(int index, int count)
        {
            if ((0 > count))
            {
                throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::GetRange");
            }
            // The check index < Count + 1 - count is the same as index + count <= Count. For
            // example, with Count 5, (3,2) passes and (4,2) throws. With count 0, index may equal
            // Count and the result is empty.
            if ((0 <= index && index < Count + (1 - count)))
            {
                F_LH_LINE_ARRAY temp;
                F_LH_LINE_ARRAY result = new F_LH_LINE_ARRAY();
                if (0 < count)
                {
                    F_LH_LINE_PTR address = Address;
                    // A temporary array is constructed from the element address at index together
                    // with count. Its contents are copied into the result with CopyFrom, and it is
                    // then disposed immediately.
                    temp = new F_LH_LINE_ARRAY(address.at(index), count, true);
                    result.CopyFrom(temp);
                    if (!ReferenceEquals(temp, null))
                    {
                        temp.Dispose();
                    }
                }
                return result;
            }
            throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::GetRange");
        }

        /// <summary>
        /// Region selection is not offered by this type. Every call throws CtErr21, whatever
        /// argument is passed.
        /// </summary>
        public virtual F_LH_LINE_ARRAY GetRegion(object region)
        {
            throw new CFviException(F_ERRCL.CtErr21, "FVIL::F_LH_LINE_ARRAY::GetRegion");
        }

        /// <summary>
        /// Accepted keys are "a", "b", "c", "q" and "score", matched case-sensitively, each with an
        /// up or down comparer from FviGlobals. Any other key throws CtErr11.
        /// </summary>
        public virtual List<Int32> Ordering(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            if (key == "a")
            {
                if (ascending)
                {
                    return Ordering(FviGlobals._comp_a_up);
                }
                else
                {
                    return Ordering(FviGlobals._comp_a_dn);
                }
            }
            else if (key == "b")
            {
                if (ascending)
                {
                    return Ordering(FviGlobals._comp_b_up);
                }
                else
                {
                    return Ordering(FviGlobals._comp_b_dn);
                }
            }
            else if (key == "c")
            {
                if (ascending)
                {
                    return Ordering(FviGlobals._comp_c_up);
                }
                else
                {
                    return Ordering(FviGlobals._comp_c_dn);
                }
            }
            else if (key == "q")
            {
                if (ascending)
                {
                    return Ordering(FviGlobals._comp_q_up);
                }
                else
                {
                    return Ordering(FviGlobals._comp_q_dn);
                }
            }
            else if (key == "score")
            {
                if (ascending)
                {
                    return Ordering(FviGlobals._comp_score_up);
                }
                else
                {
                    return Ordering(FviGlobals._comp_score_dn);
                }
            }
            throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::Ordering");
        }

        /// <summary>
        /// Computes a destination rank for each element. Every pair i&lt;j is compared once, and
        /// the element judged greater gets its rank raised by one, so the cost is quadratic in
        /// Count.
        /// </summary>
        public virtual List<int> Ordering(Comparison<F_LH_LINE> compare)
        {
            int i;
            int count = Count;
            int j;
            List<Int32> ranks = new List<int>(count);
            int remaining;
            F_LH_LINE_PTR address = Address;
            int rankJ, rankI;
            F_LH_LINE left, right;
            F_LH_LINE_PTR items = address;
            if (address != IntPtr.Zero)
            {
                if (0 < count)
                {
                    remaining = count;
                    do
                    {
                        ranks.Add(0);
                        remaining = remaining - 1;
                    }
                    while (remaining != 0);
                }
                i = 0;
                if (0 < (count - 1))
                {
                    do
                    {
                        j = i + 1;
                        if ((i + 1) < count)
                        {
                            do
                            {
                                right = items[j];
                                left = items[i];
                                // A positive result raises the earlier element's rank. Zero or
                                // negative raises the later one, so equal elements keep their
                                // original order. For example, values [3,1,2] with a comparer that
                                // returns positive when left > right give ranks [2,0,1].
                                if (compare(left, right) > 0)
                                {
                                    rankI = ranks[i] + 1;
                                    ranks[i] = rankI;
                                }
                                else
                                {
                                    rankJ = ranks[j] + 1;
                                    ranks[j] = rankJ;
                                }
                                j = j + 1;
                            }
                            while (j < count);
                        }
                        i = i + 1;
                    }
                    while (i < (count - 1));
                }
            }
            // With a consistent comparer the ranks form a permutation of 0..Count-1. A single
            // element gets rank 0, and an empty array or zero Address gives an empty list.
            return ranks;
        }

        /// <summary>
        /// The ordinal gives, for each source element in turn, its destination index, not the index
        /// of the element to take. Its length must equal Count. Duplicate positions overwrite each
        /// other; an out-of-range position throws CtErr11.
        /// </summary>
        public virtual F_LH_LINE_ARRAY Sort(IEnumerable<Int32> ordinal)
        {
            F_LH_LINE_ARRAY result;
            F_LH_LINE_PTR source;
            int position;
            F_LH_LINE item;
            int count = FviGlobals.Esize(ordinal);
            if (Count != count)
            {
                throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::Sort");
            }
            result = new F_LH_LINE_ARRAY();
            result.Resize(count);
            source = Address;
            F_LH_LINE_PTR destination = result.Address;
            using (IEnumerator<Int32> enumerator = ordinal.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    position = enumerator.Current;
                    // The unsigned cast rejects negative positions and positions at or above count
                    // in one comparison. For example, -1 becomes a very large uint and fails the
                    // check.
                    if ((uint)position >= (uint)count)
                    {
                        throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::Sort");
                    }
                    // The source pointer advances once per ordinal entry. Entry k therefore places
                    // source element k at the position that entry names, so the ranks [2,0,1] turn
                    // [3,1,2] into [1,2,3].
                    item = source[0];
                    destination[position] = item;
                    source = source + 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same key table as Ordering(string, bool). Sorting is delegated through
        /// Sort(Comparison), so an unknown key throws CtErr11 here as well.
        /// </summary>
        public virtual F_LH_LINE_ARRAY Sort(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            if (key == "a")
            {
                if (ascending)
                {
                    return Sort(FviGlobals._comp_a_up);
                }
                else
                {
                    return Sort(FviGlobals._comp_a_dn);
                }
            }
            else if (key == "b")
            {
                if (ascending)
                {
                    return Sort(FviGlobals._comp_b_up);
                }
                else
                {
                    return Sort(FviGlobals._comp_b_dn);
                }
            }
            else if (key == "c")
            {
                if (ascending)
                {
                    return Sort(FviGlobals._comp_c_up);
                }
                else
                {
                    return Sort(FviGlobals._comp_c_dn);
                }
            }
            else if (key == "q")
            {
                if (ascending)
                {
                    return Sort(FviGlobals._comp_q_up);
                }
                else
                {
                    return Sort(FviGlobals._comp_q_dn);
                }
            }
            else if (key == "score")
            {
                if (ascending)
                {
                    return Sort(FviGlobals._comp_score_up);
                }
                else
                {
                    return Sort(FviGlobals._comp_score_dn);
                }
            }
            throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::Sort");
        }

        /// <summary>
        /// Ranks the elements with Ordering and then scatters them into a new array with
        /// Sort(ordinal). The original array is left unchanged.
        /// </summary>
        public virtual F_LH_LINE_ARRAY Sort(Comparison<F_LH_LINE> compare)
        {
            List<Int32> ordinal = Ordering(compare);
            return Sort(ordinal);
        }

        public virtual List<F_LH_LINE_ARRAY> Split(IEnumerable<Int32> indexes)
        {
            int start;
            List<Int32> bounds;
            int length, bound;
            List<F_LH_LINE_ARRAY> parts = new List<F_LH_LINE_ARRAY>();
            // The split indexes are copied, Count is appended as a final bound, and the list is
            // sorted, so the caller's indexes may be in any order.
            bounds = new List<int>(indexes);
            bounds.Add(Count);
            bounds.Sort();
            start = 0;
            using (var enumerator = bounds.GetEnumerator())
            {
                F_LH_LINE_ARRAY part;
                if (enumerator.MoveNext())
                {
                    do
                    {
                        bound = enumerator.Current;
                        // Each part runs from the element after the previous split point up to,
                        // but not including, the next one, so the elements at the split indexes
                        // themselves are dropped. For example, with Count 10 and splits {3,6}, the
                        // parts are 0-2, 4-5 and 7-9.
                        length = bound - start;
                        // Empty or negative lengths are skipped, which removes duplicate, adjacent
                        // or negative split points. A split index above Count makes the following
                        // GetRange call throw.
                        if (length > 0)
                        {
                            part = GetRange(start, length);
                            parts.Add(part);
                        }
                        start = bound + 1;
                    }
                    while (enumerator.MoveNext());
                }
            }
            return parts;
        }

        /// <summary>
        /// The name picks which field of each record is collected as a double. Unknown names throw
        /// CtErr11. If Address is zero, the Statistics object is returned without Update ever being
        /// called.
        /// </summary>
        public virtual unsafe Statistics GetStatistics(string name)
        {
            F_LH_LINE* items;
            int count;
            List<Double> values;
            Statistics statistics = new Statistics();
            values = new List<double>();
            int remaining;
            F_LH_LINE* item;
            F_LH_LINE_PTR address = Address;
            items = (F_LH_LINE*)address.ToPointer();
            count = Count;
            if (name == "a")
            {
                if (items != null)
                {
                    if (0 < count)
                    {
                        item = items;
                        remaining = count;
                        do
                        {
                            values.Add(item->a);
                            // Steps the raw pointer by the fixed 40-byte record size, the value
                            // SizeOfItem reports, rather than by sizeof of the struct.
                            item = (F_LH_LINE*)((byte*)item + 40);
                            remaining = remaining - 1;
                        }
                        while (remaining != 0);
                    }
                    // Update is called even when Count is zero, in which case it receives an empty
                    // list.
                    statistics.Update(values);
                }
            }
            else if (name == "b")
            {
                if (items != null)
                {
                    if (0 < count)
                    {
                        item = items;
                        remaining = count;
                        do
                        {
                            values.Add(item->b);
                            item = (F_LH_LINE*)((byte*)item + 40);
                            remaining = remaining - 1;
                        }
                        while (remaining != 0);
                    }
                    statistics.Update(values);
                }
            }
            else if (name == "c")
            {
                if (items != null)
                {
                    if (0 < count)
                    {
                        item = items;
                        remaining = count;
                        do
                        {
                            values.Add(item->c);
                            item = (F_LH_LINE*)((byte*)item + 40);
                            remaining = remaining - 1;
                        }
                        while (remaining != 0);
                    }
                    statistics.Update(values);
                }
            }
            else if (name == "q")
            {
                if (items != null)
                {
                    if (0 < count)
                    {
                        item = items;
                        remaining = count;
                        do
                        {
                            values.Add(item->q);
                            item = (F_LH_LINE*)((byte*)item + 40);
                            remaining = remaining - 1;
                        }
                        while (remaining != 0);
                    }
                    statistics.Update(values);
                }
            }
            else if (name == "score")
            {
                if (items != null)
                {
                    if (0 < count)
                    {
                        item = items;
                        remaining = count;
                        do
                        {
                            values.Add(item->score);
                            item = (F_LH_LINE*)((byte*)item + 40);
                            remaining = remaining - 1;
                        }
                        while (remaining != 0);
                    }
                    statistics.Update(values);
                }
            }
            else
            {
                throw new CFviException(F_ERRCL.CtErr11, "FVIL::F_LH_LINE_ARRAY::GetStatistics");
            }
            return statistics;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Releases the native contents before the base class releases the body. The finally
            // block ensures base.Dispose(true) still runs if clearing throws.
            if (disposing)
            {
                try
                {
                    _destroyobjRefs();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // During finalization, contents are not cleared here; only the base class's
                // release path runs.
                base.Dispose(false);
            }
        }

    }

    /// <summary>
    /// Iterates over a native pointer and a fixed length captured by GetEnumerator. It neither owns
    /// nor frees the memory it reads.
    /// </summary>
    internal class F_LH_LINE_ENUMERATOR : IEnumerator<F_LH_LINE>
    {
        public braderio.F_LH_LINE_PTR Body;
        public int Length;
        public int Index;

        public F_LH_LINE_ENUMERATOR(braderio.F_LH_LINE_PTR body, int length)
        {
            this.Body = body;
            this.Length = length;
            // Starts before the first element, as IEnumerator requires, so the first MoveNext
            // moves to index 0.
            this.Index = -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // Each call advances Index and reports whether it is still inside [0, Length). Calls
            // after the end keep raising Index and keep returning false.
            int index = ++this.Index;
            return 0 <= index && index < this.Length;
        }

        public virtual void Reset()
        {
            this.Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        F_LH_LINE IEnumerator<braderio.F_LH_LINE>.Current
        {
            get
            {
                // Reads Body at Index without a bounds check. The value is only meaningful after
                // MoveNext has returned true.
                return this.Body[this.Index];
            }
        }

        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current
        {
            get
            {
                return this.Body[this.Index];
            }
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release. Dispose exists only to satisfy
        /// IEnumerator&lt;T&gt;.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }


}
