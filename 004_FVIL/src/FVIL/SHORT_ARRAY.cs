/*
 * Wraps a native array of 16-bit values, reached through Body and Address, with bounds-checked
 * element access, enumeration, XML and binary serialization, and queries that build new arrays,
 * such as Find, GetRange, Sort and Split. Most queries create a new SHORT_ARRAY, size it with
 * Resize, and then write through its Address pointer, which is read after the Resize call. Sorting
 * takes two steps: Ordering counts, for each element, how many others come before it, and
 * Sort(IEnumerable<int>) moves each element to that position. ShortArrayEnumerator walks the
 * buffer by index, using the pointer and length captured when it is created. XML is written and
 * read in the same order: AllocateOption first, then an Item element holding each value.
 */
using FVCL;
using FVIL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FVIL
{
    [Serializable]
    public partial class SHORT_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<short>, IFviCopyable, IShortArray
    {
        /// <summary>
        /// Reinterprets the managed handle Body as a pointer to the native CFvSHORT_ARRAY, so
        /// unsafe code in this class can reach that structure directly.
        /// </summary>
        internal unsafe CFvSHORT_ARRAY* _fvcl() { System.IntPtr pointer = Body; return (CFvSHORT_ARRAY*)pointer.ToPointer(); }
        internal void _Constructor() { }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public SHORT_ARRAY(System.IntPtr body) : base(body) { }

        /// <summary>
        /// Reads what WriteXml produces, in the same order: the AllocateOption element is read and
        /// applied before any items, then an optional Item element replaces the contents. If the
        /// reader is not on an Item element after the option, the current items stay as they are;
        /// every path that does not throw returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(System.Xml.XmlReader reader)
        {
            int allocateOption; List<short> items;
            string optionName = "AllocateOption"; allocateOption = (int)Module1.ReadXmlElement(reader, optionName, typeof(int)); AllocateOption = allocateOption;
            if (reader.Name == "Item")
            {
                // An empty Item element means no values follow, so the array is cleared.
                if (reader.IsEmptyElement) { reader.ReadStartElement(reader.Name); Clear(); }
                else
                {
                    // Values are gathered into a managed list first and applied with one CopyFrom
                    // call, so the contents are replaced as a whole rather than grown one element
                    // at a time.
                    reader.ReadStartElement(reader.Name); items = new List<short>();
                    if (reader.NodeType != System.Xml.XmlNodeType.EndElement)
                    {
                        // Each DeserializeShort call is expected to advance the reader, and the
                        // loop ends at the Item end tag; for example, three child values give a
                        // three-element list.
                        do { items.Add(Module1.DeserializeShort(reader)); } while (reader.NodeType != System.Xml.XmlNodeType.EndElement);
                    }
                    CopyFrom(items); items.Clear(); reader.ReadEndElement();
                }
            }
            return true;
        }
        /// <summary>
        /// Stores the elements as a managed short[] under the key Data, after the base class has
        /// added its own entries.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            short[] data = ToArray();
            info.AddValue("Data", data);
        }
        /// <summary>
        /// Expects the reader on the wrapper start tag; it reads that tag, the option and item
        /// content, and the matching end tag, leaving the reader just after this object.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement(); this._ReadElement(reader); reader.ReadEndElement();
        }
        /// <summary>
        /// AllocateOption is written before Item because _ReadElement reads them in that order; an
        /// empty array writes an Item element with no content, which clears the target when it is
        /// read back.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            Module1.WriteXmlElement(writer, "AllocateOption", AllocateOption); writer.WriteStartElement("Item");
            foreach (short item in this)
            {
                Module1.Serialize(writer, item, null, null);
            }
            writer.WriteEndElement();
        }
        public virtual System.Xml.Schema.XmlSchema GetSchema() { return null; }
        /// <summary>
        /// Clears elements only while a native body exists, so disposing an instance whose Body is
        /// zero makes no Clear call.
        /// </summary>
        private void ReleaseItems() { if (Body != IntPtr.Zero) { Clear(); } }
        /// <summary>
        /// The clone is a new SHORT_ARRAY whose contents are set by CopyFrom from this instance.
        /// </summary>
        public virtual object Clone() { SHORT_ARRAY clone = new SHORT_ARRAY(); clone.CopyFrom(this); return clone; }
        /// <summary>
        /// Every instance hashes to the same constant, so hash-based collections tell instances
        /// apart only through Equals.
        /// </summary>
        public override int GetHashCode() { return 0; }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() { base.SaveToBody(); }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() { base.LoadFromBody(); }
        /// <summary>
        /// Two null references compare equal, and null never equals a non-null instance; otherwise
        /// the result comes from the left operand's Equals.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(SHORT_ARRAY ope1, SHORT_ARRAY ope2)
        {
            if (System.Object.ReferenceEquals(ope1, null)) { return System.Object.ReferenceEquals(ope2, null); }
            return ope1.Equals(ope2);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(SHORT_ARRAY ope1, SHORT_ARRAY ope2)
        {
            return !(ope1 == ope2);
        }
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual short this[int index]
        {
            // Checks 0 <= index < Count before touching native memory; for Count 4, index 4 or -1
            // throws CFviException with INVALID_PARAMETER.
            get
            {
                int count = Count; braderio.SHORT_PTR items;
                if ((0 <= index) && (index < count)) { items = Address; return items[index]; }
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::SHORT_ARRAY::default::get");
            }
            // Uses the same range check as the getter, then writes straight into the native buffer
            // at Address.
            set
            {
                int count = Count; braderio.SHORT_PTR items;
                if ((0 <= index) && (index < count)) { items = Address; items[index] = value; }
                else { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::SHORT_ARRAY::default::set"); }
            }
        }
        /// <summary>
        /// Each call makes a new enumerator over the Address and Count read at that moment.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new ShortArrayEnumerator(Address, Count);
        }
        public virtual IEnumerator<short> GetEnumeratorExplicit()
        {
            return new ShortArrayEnumerator(Address, Count);
        }
        /// <summary>
        /// The generic interface goes through GetEnumeratorExplicit, so both kinds of enumeration
        /// share one implementation.
        /// </summary>
        IEnumerator<short> IEnumerable<short>.GetEnumerator()
        {
            return GetEnumeratorExplicit();
        }
        [XmlIgnore()]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.SHORT_ARRAY.Size")]
        public virtual braderio.SIZE_T Size
        {
            get
            {
                // The byte size is Count times SizeOfItem, computed in uint; for example, 10
                // elements give 20.
                braderio.SIZE_T itemSize = SizeOfItem;
                return (braderio.SIZE_T)((uint)Count * (uint)itemSize);
            }
        }
        [XmlIgnore()]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.SHORT_ARRAY.SizeOfItem")]
        public virtual braderio.SIZE_T SizeOfItem
        {
            get
            {
                // Two bytes per element, the width of a short.
                return (braderio.SIZE_T)2u;
            }
        }
        public virtual List<short> ToList()
        {
            int i; List<short> list;
            // Fills the list through the bounds-checked indexer, with its capacity preset to
            // Count; an empty array gives an empty list.
            int count = Count; list = new List<short>(count); i = 0;
            if (i < count)
            {
                do { list.Add(this[i]); i += 1; } while (i < count);
            }
            return list;
        }
        public virtual short[] ToArray()
        {
            // Copies element by element into a new managed array of length Count; AddRange and
            // GetObjectData use this copy as a snapshot.
            int i; int count = Count; short[] array = new short[count]; i = 0;
            if (i < count)
            {
                do { array[i] = this[i]; i += 1; } while (i < count);
            }
            return array;
        }
        public virtual object ConvertFrom(object src)
        {
            return CopyFrom(src);
        }
        public virtual void AddRange(IEnumerable<short> src)
        {
            int count; braderio.SHORT_PTR next, dest;
            // When the source is this array, a snapshot is taken first, so the enumeration reads
            // fixed values rather than the storage that is about to be resized and written.
            if (ReferenceEquals(src, this)) { src = ToArray(); }
            // The source is counted before Resize, and Address is read after it, so dest starts
            // just past the old last element; with 3 existing items and 2 added, the new values go
            // to positions 3 and 4.
            count = Count; short item; int added = Module1.CountItems(src); Resize(added + count); dest = Address + count;
            using (IEnumerator<short> en = src.GetEnumerator())
            {
                while (en.MoveNext()) { item = en.Current; dest[0] = item; next = dest + 1; dest = next; }
            }
        }
        public virtual List<int> FindIndex(Predicate<short> match)
        {
            // Collects, in ascending order, the position of every element for which match is true;
            // when Address is zero the list stays empty.
            int i; int count = Count; braderio.SHORT_PTR cursor, start; List<int> indexes = new List<int>(count);
            start = Address; cursor = start;
            if (start != IntPtr.Zero)
            {
                i = 0;
                if (i < count)
                {
                    do
                    {
                        if (match(cursor[0])) { indexes.Add(i); }
                        i += 1; cursor += 1;
                    } while (i < count);
                }
            }
            return indexes;
        }
        public virtual SHORT_ARRAY Find(Predicate<short> match)
        {
            // Sizes the result to Count, packs the matching elements at its front in their
            // original order, then shrinks it to the number found; filtering [4, -1, 7] for
            // positive values gives [4, 7].
            SHORT_ARRAY result; int remaining; braderio.SHORT_PTR source, dest; int found; int count = Count;
            found = 0;
            result = new SHORT_ARRAY(); result.Resize(count);
            source = Address; dest = result.Address;
            if ((source != IntPtr.Zero) && (0 < count))
            {
                remaining = count;
                do
                {
                    if (match(source[0])) { dest[0] = source[0]; dest += 1; found += 1; }
                    source += 1; remaining -= 1;
                } while (remaining > 0);
            }
            result.Resize(found);
            return result;
        }
        public virtual SHORT_ARRAY GetRange(IEnumerable<int> indexes)
        {
            SHORT_ARRAY result; braderio.SHORT_PTR next, dest; int index;
            // Copies the elements at the given positions in the given order, duplicates included;
            // each position goes through the indexer, so one out of range throws CFviException.
            int count = Module1.CountItems(indexes); result = new SHORT_ARRAY(); result.Resize(count);
            dest = result.Address;
            using (IEnumerator<int> en = indexes.GetEnumerator())
            {
                while (en.MoveNext()) { index = en.Current; dest[0] = this[index]; next = dest + 1; dest = next; }
            }
            return result;
        }
        //! cf: List<T>.GetRange
        public virtual SHORT_ARRAY GetRange(int index, int count)
        {
            SHORT_ARRAY result; SHORT_ARRAY view;
            if (count < 0) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::SHORT_ARRAY::GetRange"); }
            // The test index < Count + 1 - count means index + count <= Count. With Count 5 and
            // index 3, count 2 passes and count 3 throws; count 0 allows index up to Count and
            // returns an empty array.
            if ((0 <= index) && (index < (Count + (1 - count))))
            {
                result = new SHORT_ARRAY();
                if (0 < count)
                {
                    braderio.SHORT_PTR items = Address;
                    // A temporary SHORT_ARRAY is built from the address of element index and
                    // count, copied into result, and disposed straight after.
                    view = new SHORT_ARRAY(items.at(index), count, true); result.CopyFrom(view);
                    if (view != null) { view.Dispose(); }
                }
                return result;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::SHORT_ARRAY::GetRange");
        }
        //: compare((*this)[i], (*this)[j]) > 0のときbig[i]のカウントを増やす
        //: 逆の時はbig[j]のカウントを増やす
        public virtual List<int> Ordering([MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            List<int> ranks;
            // Chooses the ascending or descending comparison and passes it to
            // Ordering(Comparison<short>).
            if (ascending) { ranks = this.Ordering(new Comparison<short>(compare_asc)); }
            else { ranks = this.Ordering(new Comparison<short>(compare_des)); }
            return ranks;
        }
        public virtual List<int> Ordering(Comparison<short> compare)
        {
            // Each pair i < j is compared once, n(n-1)/2 comparisons in all, and one of the two
            // counters goes up, so an element's rank is the number of elements placed before it.
            // For [30, 10, 20] ascending the ranks are [2, 0, 1]; equal values raise the later
            // index, so [5, 5] gives [0, 1] and ties keep their original order. A zero Address
            // gives an empty list.
            List<int> ranks; int i; int rank, remaining, count = Count; int j;
            ranks = new List<int>(count);
            braderio.SHORT_PTR items = Address;
            if (items != IntPtr.Zero)
            {
                if (0 < count)
                {
                    remaining = count;
                    do { ranks.Add(0); remaining -= 1; } while (remaining > 0);
                }
                i = 0;
                if (i < count - 1)
                {
                    do
                    {
                        j = i + 1;
                        if (i + 1 < count)
                        {
                            do
                            {
                                if (compare((items[i]), (items[j])) > 0) { rank = ranks[i] + 1; ranks[i] = rank; }
                                else { rank = ranks[j] + 1; ranks[j] = rank; }
                                j += 1;
                            } while (j < count);
                        }
                        i += 1;
                    } while (i < count - 1);
                }
            }
            return ranks;
        }
        //: indexesの順でメンバを並べ替えた配列を作成する
        public virtual SHORT_ARRAY Sort(IEnumerable<int> ordinal)
        {
            SHORT_ARRAY result; int position; braderio.SHORT_PTR next, dest, source;
            // Moves element k of this array to position ordinal[k] of the result, so ranks [2, 0,
            // 1] turn [30, 10, 20] into [10, 20, 30]. The number of ordinals must equal Count, and
            // the uint cast rejects negative positions together with those >= Count.
            int count = Module1.CountItems(ordinal);
            if (Count != count) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::SHORT_ARRAY::Sort"); }
            result = new SHORT_ARRAY(); result.Resize(count); source = Address; dest = result.Address;
            using (IEnumerator<int> en = ordinal.GetEnumerator())
            {
                while (en.MoveNext())
                {
                    position = en.Current; if ((uint)position >= (uint)count) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::SHORT_ARRAY::Sort"); } dest[position] = source[0]; next = source + 1; source = next;
                }
            }
            return result;
        }
        public virtual SHORT_ARRAY Sort([MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            // Combines Ordering with the moving Sort, so the cost grows with the square of Count;
            // this array is left unchanged and a new one is returned.
            Comparison<short> compare;
            if (ascending) { compare = new Comparison<short>(compare_asc); }
            else { compare = new Comparison<short>(compare_des); }
            List<int> ranks = this.Ordering(compare);
            return this.Sort(ranks);
        }
        public virtual SHORT_ARRAY Sort(Comparison<short> compare)
        {
            List<int> ranks = this.Ordering(compare);
            return this.Sort(ranks);
        }
        //: indexesで指定された位置を境界として分割する
        public virtual List<SHORT_ARRAY> Split(IEnumerable<int> indexes)
        {
            // Boundary positions are left out of the output. Count is added as a final boundary,
            // the boundaries are sorted, and each part runs from just after the previous boundary
            // up to the next one. With Count 10 and indexes {3, 7} the parts cover positions 0–2,
            // 4–6 and 8–9; zero or negative lengths, as from a boundary at 0 or a repeated index,
            // produce no part.
            List<SHORT_ARRAY> parts; SHORT_ARRAY part; List<int> boundaries; int start, boundary; int length;
            parts = new List<SHORT_ARRAY>();
            boundaries = new List<int>(indexes); boundaries.Add(Count); boundaries.Sort();
            start = 0;
            List<int>.Enumerator en = boundaries.GetEnumerator(); if (en.MoveNext()) { do { boundary = en.Current; length = boundary - start; if (length > 0) { part = this.GetRange(start, length); parts.Add(part); } start = boundary + 1; } while (en.MoveNext()); }
            return parts;
        }
        //! 統計値を取得する。
        public virtual Statistics GetStatistics()
        {
            // The statistics are built directly from the native address and the element count.
            return new Statistics(Address, Count);
        }
        private static int compare_asc(short ope1, short ope2)
        {
            return ope1.CompareTo(ope2);
        }
        private static int compare_des(short ope1, short ope2)
        {
            // Negates the ascending result so that larger values rank first.
            return -(ope1.CompareTo(ope2));
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing, the elements are cleared inside try, so base disposal in finally
            // still runs if clearing throws; the non-disposing path skips ReleaseItems.
            if (disposing)
            {
                try { ReleaseItems(); }
                finally { base.Dispose(true); }
            }
            else { base.Dispose(false); }
        }
    }
    //: SHORT_ARRAY用列挙子．List<T>.Enumeratorに換わる．
    internal class ShortArrayEnumerator : IEnumerator<short>
    {
        /// <summary>
        /// Index starts at -1, before the first element, and only MoveNext and Reset change it;
        /// Body and Length are fixed when the enumerator is created.
        /// </summary>
        public braderio.SHORT_PTR Body; public int Length; public int Index;
        public ShortArrayEnumerator(braderio.SHORT_PTR body, int length)
        {
            Body = body; Length = length; Index = -1;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // Advances first, then tests the new index against [0, Length). For Length 2 it
            // returns true, true, then false, and keeps returning false as Index goes on growing.
            int next = Index + 1; Index = next;
            bool valid; if ((0 <= next) && (next < Length)) { valid = true; } else { valid = false; }
            return valid;
        }
        public virtual void Reset()
        {
            Index = -1;
        }
        [XmlIgnore()]
        [ReadOnly(true)]
        short IEnumerator<short>.Current
        {
            get
            {
                // Reads Body at Index with no range check, so the value means something only after
                // MoveNext has returned true.
                return (Body[Index]);
            }
        }
        [XmlIgnore()]
        [ReadOnly(true)]
        public virtual object Current
        {
            get
            {
                return (Body[Index]);
            }
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }
        /// <summary>
        /// The protected overload releases nothing, so disposing only suppresses finalization and
        /// leaves the buffer untouched.
        /// </summary>
        public void Dispose() { this.Dispose(true); GC.SuppressFinalize(this); }
    }

}
