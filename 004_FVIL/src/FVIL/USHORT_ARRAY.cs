/*
 * Wraps a native array of 16-bit unsigned values held behind Body and gives it list-like managed
 * access. Element access goes through Address and Count: the bounds-checked indexer, the
 * pointer-walking search, range and sort methods, and enumerators that capture the pointer and
 * length when created. Find, GetRange, Sort and Split return new arrays that are sized with Resize
 * and filled through their own Address. XML reading and writing use an AllocateOption element
 * followed by an Item element holding the values. Binary serialization adds the values as a Data
 * array after the base data.
 */
namespace FVIL
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using braderio;
    using System.Runtime.ExceptionServices;

    [Serializable]
    public partial class USHORT_ARRAY :
        CFviObject,
        ICloneable,
        ISerializable,
        IXmlSerializable,
        IEnumerable<System.UInt16>,
        IEnumerable,
        IFviCopyable,
        IUShortArray
    {
        /// <summary>
        /// Reinterprets the Body handle as a pointer to the native array structure, so it is only
        /// meaningful while Body is non-zero.
        /// </summary>
        unsafe internal FVCL.CFvUSHORT_ARRAY* _fvcl() { return (FVCL.CFvUSHORT_ARRAY*)Body.ToPointer(); }
        internal void _Constructor() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public USHORT_ARRAY(IntPtr body) : base(body) { }

        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            List<System.UInt16> a;
            int f;
            string name;
            // AllocateOption must come first; ReadElementValue reads the element with this name as
            // an Int32.
            name = "AllocateOption";
            f = (int)reader.ReadElementValue(name, typeof(Int32));
            this.AllocateOption = f;
            // When the next element is not Item, the current contents are left as they are.
            if (reader.Name == "Item")
            {
                // An empty Item element is consumed and the existing contents are cleared.
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement(reader.Name);
                    Clear();
                }
                else
                {
                    reader.ReadStartElement(reader.Name);
                    a = new List<System.UInt16>();
                    // An Item start tag followed directly by its end tag gives an empty list, so
                    // CopyFrom leaves the array empty as well.
                    if (reader.NodeType != XmlNodeType.EndElement)
                    {
                        do
                        {
                            // Each child is read as one value, and the loop stops on the Item end
                            // tag, which ReadEndElement then consumes.
                            a.Add(reader.ReadUInt16Item());
                        }
                        while (reader.NodeType != XmlNodeType.EndElement);
                    }
                    CopyFrom(a);
                    a.Clear();
                    reader.ReadEndElement();
                }
            }
            return true;
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            System.UInt16[] data;
            // Base data is written first, then the elements as a managed array under the Data key.
            base.GetObjectData(info, context);
            data = ToArray();
            info.AddValue("Data", data);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // Consumes the wrapper start tag that the serializer writes around WriteXml output,
            // which is why WriteXml writes only the inner elements.
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteElementObject(
                "AllocateOption",
                this.AllocateOption);
            // Values go inside one Item element in index order, matching what _ReadElement
            // collects.
            writer.WriteStartElement("Item");
            foreach (var i in (IEnumerable<System.UInt16>)this)
            {
                writer.WriteElementObject(i, null, null);
            }
            writer.WriteEndElement();
        }

        public virtual XmlSchema GetSchema() { return null; }

        void ClearBody()
        {
            // Guards Clear against a body that was never created or has already been released.
            if (this.Body != IntPtr.Zero) { this.Clear(); }
        }

        public virtual object Clone()
        {
            USHORT_ARRAY a;
            // The clone is a new array filled by CopyFrom from this one.
            a = new USHORT_ARRAY();
            a.CopyFrom(this);
            return a;
        }

        /// <summary>
        /// Every instance returns the same constant, so arrays never get different hash codes,
        /// whatever their contents.
        /// </summary>
        public override int GetHashCode() { return 0; }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() { base.SaveToBody(); }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() { base.LoadFromBody(); }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(USHORT_ARRAY ope1, USHORT_ARRAY ope2)
        {
            // Two null references are equal and null never equals an instance; otherwise Equals
            // decides.
            if (ReferenceEquals(ope1, null)) { return ReferenceEquals(ope2, null); }
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(USHORT_ARRAY ope1, USHORT_ARRAY ope2) {
            return !(ope1 == ope2); }

        [Browsable(false)]
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual System.UInt16 this[int index]
        {
            get
            {
                int c;
                // Count is read on each access, so the check follows any resize; the index must be
                // in 0 to Count-1, or a CFviException with INVALID_PARAMETER is thrown.
                c = Count;
                USHORT_PTR add;
                if (0 <= index && 
                    index < c)
                {
                    add = this.Address;
                    return add[index];
                }
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::default::get");
            }
            set
            {
                int c;
                c = Count;
                USHORT_PTR add;
                if (0 <= index && 
                    index < c)
                {
                    // The value is written straight into native memory through Address.
                    add = this.Address;
                    add[index] = value;
                    return;
                }
                else { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::default::set"); }
            }
        }

        public virtual IEnumerator GetEnumerator()
        {
            // The enumerator captures Address and Count at this point, so a resize during
            // enumeration leaves it walking the old pointer and length.
            return new USHORT_ARRAY_ENUMERATOR(this.Address,this.Count);
        }

        public virtual IEnumerator<System.UInt16> GetEnumeratorExplicit()
        {
            return new USHORT_ARRAY_ENUMERATOR(this.Address,this.Count);
        }

        IEnumerator<System.UInt16> IEnumerable<System.UInt16>.GetEnumerator() { return GetEnumeratorExplicit(); }

        [ReadOnly(true)]
        [CFviDescription("P:FVIL.USHORT_ARRAY.Size")]
        [XmlIgnore]
        public virtual SIZE_T Size
        {
            get
            {
                SIZE_T soi;
                soi = SizeOfItem;
                // Bytes in use are Count times 2, computed in uint; 1000 elements give 2000.
                return (SIZE_T)((uint)Count * (uint)soi);
            }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.USHORT_ARRAY.SizeOfItem")]
        public virtual SIZE_T SizeOfItem { get { return (SIZE_T)2u; } }

        public virtual List<System.UInt16> ToList()
        {
            int i_;
            int c;
            List<System.UInt16> list;
            c = this.Count;
            // Capacity is preset to Count, and each element is read through the bounds-checked
            // indexer.
            list = new List<System.UInt16>(c);
            i_ = 0;
            if (0 < c)
            {
                do
                {
                    list.Add(this[i_]);
                    i_ += 1;
                }
                while (i_ < c);
            }
            return list;
        }

        public virtual System.UInt16[] ToArray()
        {
            int i_;
            int c;
            System.UInt16[] arr;
            c = Count;
            arr = new System.UInt16[c];
            i_ = 0;
            if (0 < c)
            {
                do
                {
                    arr[i_] = this[i_];
                    i_ += 1;
                }
                while (i_ < c);
            }
            return arr;
        }

        public virtual object ConvertFrom(object src) { return CopyFrom(src); }

        public virtual void AddRange(IEnumerable<System.UInt16> src)
        {
            IEnumerator<System.UInt16> enumerator;
            USHORT_PTR next;
            USHORT_PTR item;
            int c;
            System.UInt16 e;
            int i;
            // When the array is appended to itself, it is first snapshotted into a managed array,
            // so the values read are the ones present before Resize changes the storage.
            if (ReferenceEquals(src, this)) { src = ToArray(); }
            c = Count;
            i = src.CountItems();
            // Grows once to hold both parts, and Address is read only after the resize. With 3
            // elements and 2 new ones, Resize(5) is called and writes start at index 3.
            Resize(i + c);
            item = Address + c;
            enumerator = src.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    e = enumerator.Current;
                    item[0] = e;
                    next = item + 1;
                    item = next;
                }
            }
            finally
            {
                if (enumerator != null) { enumerator.Dispose(); }
            }
        }

        public virtual List<int> FindIndex(Predicate<System.UInt16> match)
        {
            int i_;
            int c;
            USHORT_PTR item, add;
            List<int> list;
            c = Count;
            add = Address;
            item = add;
            list = new List<int>(c);
            // A zero Address yields an empty list; otherwise every index whose value satisfies
            // match is listed in ascending order.
            if (add != IntPtr.Zero)
            {
                i_ = 0;
                if (0 < c)
                {
                    do
                    {
                        if (match(item[0]))
                        {
                            list.Add(i_);
                        }
                        i_ += 1;
                        item += 1;
                    }
                    while (i_ < c);
                }
            }
            return list;
        }

        public virtual USHORT_ARRAY Find(Predicate<System.UInt16> match)
        {
            USHORT_ARRAY ret;
            int i_;
            USHORT_PTR dst, src;
            int n, c;
            c = this.Count;
            n = 0;
            ret = new USHORT_ARRAY();
            // The result is sized for the worst case, and matches are packed to its front in their
            // original order. Resize(n) then trims it to the number of matches.
            ret.Resize(c);
            src = this.Address;
            dst = ret.Address;
            if (src != IntPtr.Zero && 0 < c)
            {
                i_ = c;
                do
                {
                    if (match(src[0]))
                    {
                        dst[0] = src[0];
                        dst = dst + 1;
                        n = n + 1;
                    }
                    src = src + 1;
                    i_ -= 1;
                }
                while (i_ > 0);
            }
            ret.Resize(n);
            return ret;
        }

        public virtual USHORT_ARRAY GetRange(IEnumerable<int> indexes)
        {
            IEnumerator<int> enumerator;
            USHORT_ARRAY ret;
            USHORT_PTR next, item;
            int index;
            int i;
            // The indexes are enumerated twice, once to count and once to copy, so the sequence
            // must give the same items both times. Each index is bounds-checked by the indexer and
            // may repeat.
            i = indexes.CountItems();
            ret = new USHORT_ARRAY();
            ret.Resize(i);
            item = ret.Address;
            enumerator = indexes.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    index = enumerator.Current;
                    item[0] = this[index];
                    next = item + 1;
                    item = next;
                }
            }
            finally
            {
                if (enumerator != null) { enumerator.Dispose(); }
            }
            return ret;
        }

        public virtual USHORT_ARRAY GetRange(int index,int count)
        {
            USHORT_ARRAY src;
            USHORT_ARRAY ret;
            if (0 > count)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::GetRange");
            }
            // The test index < Count + 1 - count means index + count <= Count. With Count 10 and
            // count 3, index may be 0 to 7; count 0 allows index up to Count and returns an empty
            // array.
            if (0 <= index && 
                index < Count + (1 - count))
            {
                ret = new USHORT_ARRAY();
                USHORT_PTR adr;
                if (0 < count)
                {
                    adr = this.Address;
                    // A temporary array is built over the address of element index with count
                    // elements, copied into ret, and then disposed.
                    src = new USHORT_ARRAY(adr.at(index), count, true);
                    ret.CopyFrom(src);
                    if (src != null) { ((IDisposable)src).Dispose(); }
                }
                return ret;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::GetRange");
        }

        public virtual List<int> Ordering([MarshalAs(UnmanagedType.U1)]bool ascending)
        {
            List<int> ret;
            if (ascending)
            {
                ret = this.Ordering(compare_asc);
            }
            else
            {
                ret = this.Ordering(compare_des);
            }
            return ret;
        }

        public virtual List<int> Ordering(Comparison<System.UInt16> compare)
        {
            int i_;
            int n1;
            int c;
            List<int> num;
            int i;
            c = this.Count;
            int v;
            USHORT_PTR add;
            add = this.Address;
            // Produces a rank for each element, not a list of sorted indexes. Every pair i<j is
            // compared once, and the greater one under compare gains a point; on a tie the later
            // element gains it, so equal values keep their order. Ascending [5,3,5] gives ranks
            // [1,0,2].
            if (add != IntPtr.Zero)
            {
                num = new List<int>(c);
                if (0 < c)
                {
                    i = c;
                    do
                    {
                        // Every element's rank starts at zero.
                        num.Add(0);
                        i -= 1;
                    }
                    while (i > 0);
                }
                i_ = 0;
                if (0 < c - 1)
                {
                    do
                    {
                        n1 = (i_ + 1);
                        if ((i_ + 1) < c)
                        {
                            do
                            {
                                if (compare(add[i_], add[n1]) > 0)
                                {
                                    v = num[i_] + 1;
                                    num[i_] = v;
                                }
                                else
                                {
                                    v = num[n1] + 1;
                                    num[n1] = v;
                                }
                                n1 += 1;
                            }
                            while (n1 < c);
                        }
                        i_ += 1;
                    }
                    while (i_ < c - 1);
                }
            }
            else
            {
                // With no body, the returned list is empty.
                num = new List<int>(c);
            }
            return num;  
        }

        public virtual USHORT_ARRAY Sort(IEnumerable<int> ordinal)
        {
            IEnumerator<int> enumerator;
            USHORT_ARRAY ret;
            USHORT_PTR next, item;
            int i;
            int index;
            int c;
            c = this.Count;
            i = ordinal.CountItems();
            // The rank list must have exactly Count entries.
            if (c != i) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::Sort"); }
            USHORT_PTR src;
            src = this.Address;
            ret = new USHORT_ARRAY();
            ret.Resize(i);
            item = ret.Address;
            enumerator = ordinal.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    index = enumerator.Current;
                    if ((uint)index >= (uint)i) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::Sort"); }
                    // Scatters by rank: element k goes to position ordinal[k]. Ranks must be a
                    // permutation of 0 to Count-1; an out-of-range rank throws error code 11.
                    item[index] = src[0];
                    // src walks the source in order while ordinal gives each element's
                    // destination; ranks [1,0,2] on [5,3,5] produce [3,5,5].
                    next = src + 1;
                    src = next;
                }
            }
            finally
            {
                if (enumerator != null) { enumerator.Dispose(); }
            }
            return ret;
        }

        public virtual USHORT_ARRAY Sort([MarshalAs(UnmanagedType.U1)]bool ascending)
        {
            Comparison<System.UInt16> compare;
            List<int> ordinal;
            if (ascending)
            {
                compare = compare_asc;
            }
            else
            {
                compare = compare_des;
            }
            // Sorting is the rank pass followed by the scatter in Sort(IEnumerable<int>), which
            // takes on the order of Count squared comparisons.
            ordinal = this.Ordering(compare);
            return Sort(ordinal);
        }

        public virtual USHORT_ARRAY Sort(Comparison<System.UInt16> compare)
        {
            List<int> ordinal;
            ordinal = Ordering(compare);
            return Sort(ordinal);
        }

        public virtual List<USHORT_ARRAY> Split(IEnumerable<int> indexes)
        {
            int p;
            List<int> ilst;
            int d;
            List<USHORT_ARRAY> lst;
            lst = new List<USHORT_ARRAY>();
            ilst = new List<int>(indexes);
            // Count is added as a final boundary, and the boundaries are sorted. Each segment runs
            // from just after the previous boundary up to, but not including, the next one, so the
            // elements at split indexes are left out.
            ilst.Add(this.Count);
            ilst.Sort();
            p = 0;
            foreach(var i in ilst)
            {
                d = i - p;
                // Empty segments from repeated or adjacent indexes are skipped; with Count 6 and
                // indexes {2}, the result holds elements 0-1 and 3-5. An index more than one past
                // Count makes GetRange throw.
                if (d > 0)
                {
                    USHORT_ARRAY us;
                    us = this.GetRange(index: p, count: d);
                    lst.Add(us);
                }
                p = i + 1;
            }
            return lst;
        }

        public virtual Statistics GetStatistics()
        {
            // Statistics is built over the current Address and Count.
            return new Statistics( this.Address, this.Count );
        }

        static int compare_asc(System.UInt16 ope1, System.UInt16 ope2) {
            System.UInt16 ass; ass = ope1;
            return ass.CompareTo(ope2); }

        static int compare_des(System.UInt16 ope1, System.UInt16 ope2) {
            System.UInt16 ass; ass = ope1;
            // Negating the ascending result reverses the order.
            return -ass.CompareTo(ope2); }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Explicit disposal clears the native contents before the base releases its resources,
            // and the finally keeps the base call even if clearing fails; the finalizer path skips
            // Clear.
            if (disposing)
            {
                try
                {
                    ClearBody();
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
