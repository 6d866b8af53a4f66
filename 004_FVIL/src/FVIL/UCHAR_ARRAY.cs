/*
 * Wraps a native array of bytes, reached through Body and Address, with range-checked indexing,
 * enumeration, XML and binary serialization, and queries that return new arrays. Filtering, range
 * and sorting methods each create a UCHAR_ARRAY, call Resize on it, and then write through its
 * Address pointer. Sorting first computes ranks with Ordering and then places each byte at its
 * rank with Sort(IEnumerable<int>). Serialization writes and reads the AllocateOption value before
 * the Item element that holds the bytes.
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
    public partial class UCHAR_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<byte>, IFviCopyable, IUCharArray
    {
        /// <summary>
        /// Gives unsafe code direct access to the native CFvUCHAR_ARRAY by casting the Body handle
        /// to a pointer.
        /// </summary>
        internal unsafe CFvUCHAR_ARRAY* _fvcl() { System.IntPtr pointer = Body; return (CFvUCHAR_ARRAY*)pointer.ToPointer(); }
        internal void _Constructor() { }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public UCHAR_ARRAY(System.IntPtr body) : base(body) { }

        /// <summary>
        /// Applies AllocateOption first, then replaces the bytes only if the reader is on an Item
        /// element; any other node after the option leaves the contents alone. The result is always
        /// true when nothing throws.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(System.Xml.XmlReader reader)
        {
            int allocateOption; List<byte> items;
            string optionName = "AllocateOption"; allocateOption = (int)Module1.ReadXmlElement(reader, optionName, typeof(int)); AllocateOption = allocateOption;
            if (reader.Name == "Item")
            {
                // An empty Item element clears the current content.
                if (reader.IsEmptyElement) { reader.ReadStartElement(reader.Name); Clear(); }
                else
                {
                    // The bytes are collected into a managed list and handed to CopyFrom once, so
                    // the contents are replaced in one step.
                    reader.ReadStartElement(reader.Name); items = new List<byte>();
                    if (reader.NodeType != System.Xml.XmlNodeType.EndElement)
                    {
                        // Reading continues until the Item end tag, and DeserializeByte is
                        // expected to advance the reader each time.
                        do { items.Add(Module1.DeserializeByte(reader)); } while (reader.NodeType != System.Xml.XmlNodeType.EndElement);
                    }
                    CopyFrom(items); items.Clear(); reader.ReadEndElement();
                }
            }
            return true;
        }
        /// <summary>
        /// Adds a managed byte[] copy of the elements under the key Data, after the base entries.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            byte[] data = ToArray();
            info.AddValue("Data", data);
        }
        /// <summary>
        /// Reads the wrapper start tag, the content, and the wrapper end tag, so the reader must
        /// start on this object's element.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement(); this._ReadElement(reader); reader.ReadEndElement();
        }
        /// <summary>
        /// Writes in the order _ReadElement expects; with no bytes the Item element is empty, and
        /// reading it back clears the target.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            Module1.WriteXmlElement(writer, "AllocateOption", AllocateOption); writer.WriteStartElement("Item");
            foreach (byte item in this)
            {
                Module1.Serialize(writer, item, null, null);
            }
            writer.WriteEndElement();
        }
        public virtual System.Xml.Schema.XmlSchema GetSchema() { return null; }
        /// <summary>
        /// Clear is called only while Body is non-zero, so disposal makes no native call on an
        /// empty handle.
        /// </summary>
        private void ReleaseItems() { if (Body != IntPtr.Zero) { Clear(); } }
        /// <summary>
        /// Creates a new UCHAR_ARRAY and sets its contents from this one through CopyFrom.
        /// </summary>
        public virtual object Clone() { UCHAR_ARRAY clone = new UCHAR_ARRAY(); clone.CopyFrom(this); return clone; }
        /// <summary>
        /// The constant hash puts every instance in the same bucket, so Equals alone separates
        /// them.
        /// </summary>
        public override int GetHashCode() { return 0; }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() { base.SaveToBody(); }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() { base.LoadFromBody(); }
        /// <summary>
        /// A null left operand equals only a null right operand; otherwise the left operand's
        /// Equals decides.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(UCHAR_ARRAY ope1, UCHAR_ARRAY ope2)
        {
            if (System.Object.ReferenceEquals(ope1, null)) { return System.Object.ReferenceEquals(ope2, null); }
            return ope1.Equals(ope2);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(UCHAR_ARRAY ope1, UCHAR_ARRAY ope2)
        {
            return !(ope1 == ope2);
        }
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual byte this[int index]
        {
            // An index outside 0 to Count - 1 throws CFviException; with Count 3, only 0, 1 and 2
            // reach the native buffer.
            get
            {
                int count = Count; braderio.UCHAR_PTR items;
                if ((0 <= index) && (index < count)) { items = Address; return items[index]; }
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UCHAR_ARRAY::default::get");
            }
            // Writes into the native buffer only after the same range check as the getter.
            set
            {
                int count = Count; braderio.UCHAR_PTR items;
                if ((0 <= index) && (index < count)) { items = Address; items[index] = value; }
                else { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UCHAR_ARRAY::default::set"); }
            }
        }
        /// <summary>
        /// Each call creates a new UCharArrayEnumerator from the current Address and Count.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new UCharArrayEnumerator(Address, Count);
        }
        public virtual IEnumerator<byte> GetEnumeratorExplicit()
        {
            return new UCharArrayEnumerator(Address, Count);
        }
        /// <summary>
        /// Routes the generic enumeration to GetEnumeratorExplicit.
        /// </summary>
        IEnumerator<byte> IEnumerable<byte>.GetEnumerator()
        {
            return GetEnumeratorExplicit();
        }
        [XmlIgnore()]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.UCHAR_ARRAY.Size")]
        public virtual braderio.SIZE_T Size
        {
            get
            {
                // With one byte per element the size equals Count, computed in uint.
                braderio.SIZE_T itemSize = SizeOfItem;
                return (braderio.SIZE_T)((uint)Count * (uint)itemSize);
            }
        }
        [XmlIgnore()]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.UCHAR_ARRAY.SizeOfItem")]
        public virtual braderio.SIZE_T SizeOfItem
        {
            get
            {
                // One byte per element.
                return (braderio.SIZE_T)1u;
            }
        }
        public virtual List<byte> ToList()
        {
            int i; List<byte> list;
            // Reads every element through the checked indexer into a list with capacity Count.
            int count = Count; list = new List<byte>(count); i = 0;
            if (i < count)
            {
                do { list.Add(this[i]); i += 1; } while (i < count);
            }
            return list;
        }
        public virtual byte[] ToArray()
        {
            // Produces a managed snapshot of length Count, used by AddRange and GetObjectData.
            int i; int count = Count; byte[] array = new byte[count]; i = 0;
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
        public virtual void AddRange(IEnumerable<byte> src)
        {
            int count; braderio.UCHAR_PTR next, dest;
            // Appending the array to itself first copies it into a byte[], so the values read do
            // not come from the storage being resized.
            if (ReferenceEquals(src, this)) { src = ToArray(); }
            // The new size is the old Count plus the number of source items, and writing starts at
            // the old Count; 4 existing bytes plus 3 new ones fill positions 4 to 6.
            count = Count; byte item; int added = Module1.CountItems(src); Resize(added + count); dest = Address + count;
            using (IEnumerator<byte> en = src.GetEnumerator())
            {
                while (en.MoveNext()) { item = en.Current; dest[0] = item; next = dest + 1; dest = next; }
            }
        }
        public virtual List<int> FindIndex(Predicate<byte> match)
        {
            // Returns the ascending positions of the bytes that satisfy match, or an empty list
            // when Address is zero.
            int i; int count = Count; braderio.UCHAR_PTR cursor, start; List<int> indexes = new List<int>(count);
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
        public virtual UCHAR_ARRAY Find(Predicate<byte> match)
        {
            // The result is first sized to Count, matching bytes are packed at the front, and it
            // is then shrunk; keeping values above 100 in [50, 200, 150] gives [200, 150].
            UCHAR_ARRAY result; int remaining; braderio.UCHAR_PTR source, dest; int found; int count = Count;
            found = 0;
            result = new UCHAR_ARRAY(); result.Resize(count);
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
        public virtual UCHAR_ARRAY GetRange(IEnumerable<int> indexes)
        {
            UCHAR_ARRAY result; braderio.UCHAR_PTR next, dest; int index;
            // Each listed position is read through the indexer, so order and repeats are kept and
            // a bad position throws.
            int count = Module1.CountItems(indexes); result = new UCHAR_ARRAY(); result.Resize(count);
            dest = result.Address;
            using (IEnumerator<int> en = indexes.GetEnumerator())
            {
                while (en.MoveNext()) { index = en.Current; dest[0] = this[index]; next = dest + 1; dest = next; }
            }
            return result;
        }
        //! cf: List<T>.GetRange
        public virtual UCHAR_ARRAY GetRange(int index, int count)
        {
            UCHAR_ARRAY result; UCHAR_ARRAY view;
            if (count < 0) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UCHAR_ARRAY::GetRange"); }
            // Accepts only index >= 0 and index + count <= Count; with Count 4, GetRange(2, 2) is
            // valid and GetRange(3, 2) throws.
            if ((0 <= index) && (index < (Count + (1 - count))))
            {
                result = new UCHAR_ARRAY();
                if (0 < count)
                {
                    braderio.UCHAR_PTR items = Address;
                    // The bytes are copied out of a temporary UCHAR_ARRAY built from the address
                    // of element index and count, which is then disposed.
                    view = new UCHAR_ARRAY(items.at(index), count, true); result.CopyFrom(view);
                    if (view != null) { view.Dispose(); }
                }
                return result;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UCHAR_ARRAY::GetRange");
        }
        //: compare((*this)[i], (*this)[j]) > 0のときbig[i]のカウントを増やす
        //: 逆の時はbig[j]のカウントを増やす
        public virtual List<int> Ordering([MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            List<int> ranks;
            // Passes compare_asc or compare_des to the comparison overload.
            if (ascending) { ranks = this.Ordering(new Comparison<byte>(compare_asc)); }
            else { ranks = this.Ordering(new Comparison<byte>(compare_des)); }
            return ranks;
        }
        public virtual List<int> Ordering(Comparison<byte> compare)
        {
            // Compares each pair once and raises the counter of whichever element sorts after the
            // other, giving each byte the number of bytes placed before it; [200, 7, 50] ascending
            // gives [2, 0, 1], and a tie raises the later index, which keeps equal bytes in their
            // original order.
            List<int> ranks; int i; int rank, remaining, count = Count; int j;
            ranks = new List<int>(count);
            braderio.UCHAR_PTR items = Address;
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
        public virtual UCHAR_ARRAY Sort(IEnumerable<int> ordinal)
        {
            UCHAR_ARRAY result; int position; braderio.UCHAR_PTR next, dest, source;
            // Byte k goes to position ordinal[k]; ranks [2, 0, 1] applied to [200, 7, 50] give [7,
            // 50, 200]. The number of ordinals must equal Count, and the unsigned comparison also
            // rejects negative positions.
            int count = Module1.CountItems(ordinal);
            if (Count != count) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UCHAR_ARRAY::Sort"); }
            result = new UCHAR_ARRAY(); result.Resize(count); source = Address; dest = result.Address;
            using (IEnumerator<int> en = ordinal.GetEnumerator())
            {
                while (en.MoveNext())
                {
                    position = en.Current; if ((uint)position >= (uint)count) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UCHAR_ARRAY::Sort"); } dest[position] = source[0]; next = source + 1; source = next;
                }
            }
            return result;
        }
        public virtual UCHAR_ARRAY Sort([MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            // The result is a new sorted array built from the ranks, and this array stays
            // unchanged.
            Comparison<byte> compare;
            if (ascending) { compare = new Comparison<byte>(compare_asc); }
            else { compare = new Comparison<byte>(compare_des); }
            List<int> ranks = this.Ordering(compare);
            return this.Sort(ranks);
        }
        public virtual UCHAR_ARRAY Sort(Comparison<byte> compare)
        {
            List<int> ranks = this.Ordering(compare);
            return this.Sort(ranks);
        }
        //: indexesで指定された位置を境界として分割する
        public virtual List<UCHAR_ARRAY> Split(IEnumerable<int> indexes)
        {
            // Each listed index is a cut whose byte is dropped, and Count closes the last part.
            // With Count 6 and indexes {2}, the parts are positions 0–1 and 3–5; a cut at 0 or a
            // repeated cut adds no part.
            List<UCHAR_ARRAY> parts; UCHAR_ARRAY part; List<int> boundaries; int start, boundary; int length;
            parts = new List<UCHAR_ARRAY>();
            boundaries = new List<int>(indexes); boundaries.Add(Count); boundaries.Sort();
            start = 0;
            List<int>.Enumerator en = boundaries.GetEnumerator(); if (en.MoveNext()) { do { boundary = en.Current; length = boundary - start; if (length > 0) { part = this.GetRange(start, length); parts.Add(part); } start = boundary + 1; } while (en.MoveNext()); }
            return parts;
        }
        //! 統計値を取得する。
        public virtual Statistics GetStatistics()
        {
            // Builds the statistics from the native address and the element count.
            return new Statistics(Address, Count);
        }
        private static int compare_asc(byte ope1, byte ope2)
        {
            return ope1.CompareTo(ope2);
        }
        private static int compare_des(byte ope1, byte ope2)
        {
            // Reverses the ascending comparison so that larger bytes come first.
            return -(ope1.CompareTo(ope2));
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // ReleaseItems runs in try so that base.Dispose(true) in finally still runs; without
            // disposing, only the base class is called.
            if (disposing)
            {
                try { ReleaseItems(); }
                finally { base.Dispose(true); }
            }
            else { base.Dispose(false); }
        }
    }
}
