/*
 * A uint array type whose items are read and written through a raw pointer (Address), with Count
 * giving the number of items, plus two simple forward enumerators over such pointers. Queries such
 * as Find, GetRange, Ordering, Sort and Split build new UINT_ARRAY results: each result is
 * resized, written through its own Address, and for Find trimmed at the end. Sorting has two
 * steps: Ordering computes a destination rank for every item, and Sort(IEnumerable<int>) scatters
 * the items to those ranks. XML, binary serialization and cloning move the items through CopyFrom,
 * ToArray or the enumerator.
 */
namespace FVIL
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using FVCL;

    /// <summary>
    /// Walks Length bytes from Body. Index starts at -1, so the first MoveNext moves to item 0.
    /// Current reads Body[Index] without a bounds check, so it is only meaningful after MoveNext
    /// has returned true.
    /// </summary>
    internal class ByteEnumerator : IEnumerator<byte> {
        public braderio.UCHAR_PTR Body;
        public int Length;
        public int Index;

        public ByteEnumerator(braderio.UCHAR_PTR body, int length) {
            this.Body = body;
            this.Length = length;
            this.Index = -1;
        }

        /// <summary>
        /// Increments Index before testing it. Once the end is reached, each further call keeps
        /// incrementing Index and keeps returning false until Reset sets it back to -1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext() {
            bool result;
            int num;
            num = this.Index + 1;
            this.Index = num;
            if ((0 <= num) && (num < this.Length)) {
                result = true;
            }
            else {
                result = false;
            }
            return result;
        }

        public virtual void Reset() {
            this.Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        byte IEnumerator<byte>.Current {
            get {
                return this.Body[this.Index];
            }
        }

        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current {
            get {
                return this.Body[this.Index];
            }
        }

        /// <summary>
        /// Holds no resources, so disposing only suppresses finalization.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    [Serializable]
    public partial class UINT_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<uint>, IFviCopyable, IUIntArray {
        /// <summary>
        /// Reinterprets the Body handle as the native CFvUINT_ARRAY pointer.
        /// </summary>
        internal unsafe FVCL.CFvUINT_ARRAY* _fvcl() {
            return (FVCL.CFvUINT_ARRAY*)(void*)this.Body;
        }

        internal void _Constructor() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public UINT_ARRAY(IntPtr body) : base(body) {
        }

        /// <summary>
        /// AllocateOption is read before the items so that CopyFrom builds the array with that
        /// option already set. An empty Item element clears the current contents.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(System.Xml.XmlReader reader) {
            List<uint> list;
            int num2 = (int)Module1.ReadXmlElement(reader, "AllocateOption", typeof(int));
            this.AllocateOption = num2;
            if ((reader.Name == "Item")) {
                if (reader.IsEmptyElement) {
                    reader.ReadStartElement(reader.Name);
                    Clear();
                }
                else {
                    reader.ReadStartElement(reader.Name);
                    list = new List<uint>();
                    // Each Module1.DeserializeUInt call must move the reader past one value, or
                    // this loop would never reach the Item end element.
                    if ((reader.NodeType != System.Xml.XmlNodeType.EndElement))
                    {
                        do {
                            list.Add(Module1.DeserializeUInt(reader));
                        } while ((reader.NodeType != System.Xml.XmlNodeType.EndElement));
                    }
                    this.CopyFrom(list);
                    list.Clear();
                    reader.ReadEndElement();
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the items under the name "Data" as a uint[] snapshot taken by ToArray, after the
        /// base class has added its own values.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            uint[] array = this.ToArray();
            info.AddValue("Data", array);
        }

        /// <summary>
        /// Consumes the wrapper element's start and end tags around the AllocateOption and Item
        /// content that WriteXml produces.
        /// </summary>
        public virtual void ReadXml(System.Xml.XmlReader reader) {
            reader.ReadStartElement();
            this._ReadElement(reader);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes AllocateOption first and then one serialized value per item inside Item.
        /// _ReadElement expects exactly this order.
        /// </summary>
        public virtual void WriteXml(System.Xml.XmlWriter writer) {
            Module1.WriteXmlElement(writer, "AllocateOption", this.AllocateOption);
            writer.WriteStartElement("Item");
            IEnumerator<uint> enumerator = ((IEnumerable<uint>)this).GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    uint item = enumerator.Current;
                    Module1.Serialize(writer, item, null, null);
                }
            }
            finally {
                if (enumerator != null) {
                    enumerator.Dispose();
                }
            }
            writer.WriteEndElement();
        }

        public virtual System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// Clear is called only when a Body exists.
        /// </summary>
        private void ReleaseBody() {
            if (!(this.Body == IntPtr.Zero))
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Copies this array's items into a fresh UINT_ARRAY through CopyFrom.
        /// </summary>
        public virtual object Clone() {
            UINT_ARRAY nf_REF = new UINT_ARRAY();
            nf_REF.CopyFrom(this);
            return nf_REF;
        }

        public override int GetHashCode() {
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {
            base.LoadFromBody();
        }

        /// <summary>
        /// Two null references compare equal. A null on the left and a non-null on the right
        /// compare unequal. In every other case ope1.Equals decides.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(UINT_ARRAY ope1, UINT_ARRAY ope2) {
            bool result;
            if ((object)ope1 == null) {
                result = ((object)ope2 == null);
            }
            else {
                result = ope1.Equals(ope2);
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(UINT_ARRAY ope1, UINT_ARRAY ope2) {
            return (false == (ope1 == ope2));
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(false)]
        public virtual uint this[int index] {
            get {
                bool result;
                int num = this.Count - 1;
                if ((0 <= index) && (index <= num)) {
                    result = true;
                }
                else result = false;
                if (result) {
                    braderio.UINT_PTR pointer = this.Address;
                    return pointer[index];
                }
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::default::get");
            }
            set {
                bool result;
                int num = this.Count - 1;
                if ((0 <= index) && (index <= num)) {
                    result = true;
                } else result = false;
                if (result) {
                    braderio.UINT_PTR pointer = this.Address;
                    pointer[index] = value;
                }
                else {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::default::set");
                }
            }
        }

        /// <summary>
        /// The enumerator receives Address and Count at the moment it is created and then reads
        /// items through that pointer.
        /// </summary>
        public virtual IEnumerator GetEnumerator() {
            return new UIntEnumerator(this.Address, this.Count);
        }

        public virtual IEnumerator<uint> GetEnumeratorExplicit() {
            return new UIntEnumerator(this.Address, this.Count);
        }

        IEnumerator<uint> IEnumerable<uint>.GetEnumerator() {
            return this.GetEnumeratorExplicit();
        }

        [CFviDescription("P:FVIL.UINT_ARRAY.Size")]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual braderio.SIZE_T Size {
            get {
                braderio.SIZE_T num = this.SizeOfItem;
                return (braderio.SIZE_T)((uint)this.Count * (uint)num);
            }
        }

        [CFviDescription("P:FVIL.UINT_ARRAY.SizeOfItem")]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual braderio.SIZE_T SizeOfItem {
            get {
                return (braderio.SIZE_T)4u;
            }
        }

        /// <summary>
        /// Reads each item through the bounds-checked indexer into a list whose capacity is set to
        /// Count.
        /// </summary>
        public virtual List<uint> ToList() {
            int num0 = this.Count;
            List<uint> returnValue = new List<uint>(num0);
            int num;
            {
                for (num = 0; num < num0; num++) {
                    returnValue.Add(this[num]);
                }
            }
            return returnValue;
        }

        public virtual uint[] ToArray() {
            int num0 = this.Count;
            uint[] returnValue = new uint[num0];
            int num1;
            {
                for (num1 = 0; num1 < num0; num1++)
                {
                    returnValue[num1] = this[num1];
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Passes src to CopyFrom and returns that call's result.
        /// </summary>
        public virtual object ConvertFrom(object src) {
            return this.CopyFrom(src);
        }

        /// <summary>
        /// Grows first and then writes the new items through a pointer starting at the old end.
        /// Module1.CountItems(src) must equal the number of items the enumerator yields, otherwise writes
        /// run past the resized buffer.
        /// </summary>
        public virtual void AddRange(IEnumerable<uint> src) {
            IEnumerator<uint> enumerator;
            braderio.UINT_PTR bookmark, bookmark3;
            // When src is this array, it is snapshotted first. Otherwise, after Resize, counting
            // and enumerating this array would report the enlarged Count, and the loop would write
            // twice the original items starting at the old end.
            if (object.ReferenceEquals(src, this)) {
                src = this.ToArray();
            }
            int count = this.Count, count2 = Module1.CountItems(src);
            this.Resize(count2 + count);
            bookmark3 = this.Address + count;
            enumerator = src.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    uint item = enumerator.Current;
                    bookmark3[0] = item;
                    bookmark = bookmark3 + 1;
                    bookmark3 = bookmark;
                }
            }
            finally {
                if (enumerator != null) {
                    enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns, in ascending order, the positions of the items for which match is true. It
        /// returns an empty list when Address is zero.
        /// </summary>
        public virtual List<int> FindIndex(Predicate<uint> match) {
            int num0;
            int num1 = this.Count;
            List<int> list0 = new List<int>(num1);
            braderio.UINT_PTR pointer = this.Address;
            braderio.UINT_PTR bookmark4 = pointer;
            if (pointer != IntPtr.Zero) {
                for (num0 = 0; num0 < num1; num0++) {
                    if (match(bookmark4[0])) {
                        list0.Add(num0);
                    }
                    bookmark4 = bookmark4 + 1;
                }
            }
            return list0;
        }

        /// <summary>
        /// The result is sized to Count so every possible match fits. Matches are then copied in
        /// order, and the final Resize trims the result to the number found. For example, {5,8,3}
        /// with "x &gt; 4" gives a result of size 2 holding {5,8}.
        /// </summary>
        public virtual UINT_ARRAY Find(Predicate<uint> match) {
            UINT_ARRAY returnValue;
            int num0, num1 = this.Count, num2 = 0;
            returnValue = new UINT_ARRAY();
            returnValue.Resize(num1);
            braderio.UINT_PTR bookmark = this.Address;
            braderio.UINT_PTR bookmark2 = returnValue.Address;
            if (bookmark != IntPtr.Zero && 0 < num1)
            {
                num0 = num1;
                do {
                    if (match(bookmark[0])) {
                        bookmark2[0] = bookmark[0];
                        bookmark2 = bookmark2 + 1;
                        num2++;
                    }
                    bookmark = bookmark + 1;
                    num0--;
                } while(num0 > 0);
            }
            returnValue.Resize(num2);
            return returnValue;
        }

        /// <summary>
        /// The result is sized to the number of indexes and keeps their order, so duplicates repeat
        /// items. Each index goes through the indexer, which throws on an out-of-range value.
        /// </summary>
        public virtual UINT_ARRAY GetRange(IEnumerable<int> indexes) {
            IEnumerator<int> enumerator;
            UINT_ARRAY nf_REF_REF;
            braderio.UINT_PTR bookmark2, bookmark5;
            int num0;
            int num1 = Module1.CountItems(indexes);
            nf_REF_REF = new UINT_ARRAY();
            nf_REF_REF.Resize(num1);
            bookmark5 = nf_REF_REF.Address;
            enumerator = indexes.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    num0 = enumerator.Current;
                    bookmark5[0] = this[num0];
                    bookmark2 = bookmark5 + 1;
                    bookmark5 = bookmark2;
                }
            }
            finally {
                if (enumerator != null) {
                    enumerator.Dispose();
                }
            }
            return nf_REF_REF;
        }

        /// <summary>
        /// A negative count throws. The second test is index + count &lt;= Count. For example, with
        /// Count 5, index 3 and count 2 passes (3 &lt; 4), while index 4 and count 2 throws. A
        /// count of 0 accepts index == Count and returns an empty array.
        /// </summary>
        public virtual UINT_ARRAY GetRange(int index, int count) {
            if ((0 > count))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::GetRange");
            }
            if ((0 <= index) && (index < this.Count + (1 - count)))
            {
                UINT_ARRAY returnValue, returnValue2;
                returnValue = new UINT_ARRAY();
                if (0 < count) {
                    braderio.UINT_PTR pointer = this.Address;
                    // A temporary UINT_ARRAY is built from the address of the first requested item
                    // and the count. It is copied into the returned array and then disposed, so
                    // only the copy is returned.
                    returnValue2 = new UINT_ARRAY(pointer.at(index), count, true);
                    returnValue.CopyFrom(returnValue2);
                    if ((object)returnValue2 != null)
                    {
                        ((IDisposable)returnValue2).Dispose();
                    }
                }
                return returnValue;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::GetRange");
        }

        /// <summary>
        /// Chooses the ascending or descending comparison and hands it to
        /// Ordering(Comparison&lt;uint&gt;).
        /// </summary>
        public virtual List<int> Ordering([MarshalAs(UnmanagedType.U1)] bool ascending) {
            List<int> returnValue;
            if (ascending) {
                returnValue = this.Ordering(new Comparison<uint>(compare_asc));
            }
            else {
                returnValue = this.Ordering(new Comparison<uint>(compare_des));
            }
            return returnValue;
        }

        /// <summary>
        /// Computes each item's destination rank by comparing every pair (i, j) with i &lt; j. If
        /// compare &gt; 0, i's rank grows; otherwise j's does. Ties therefore keep their original
        /// relative order. For example, {30,10,20} ascending: 30&gt;10 gives r0=1, 30&gt;20 gives
        /// r0=2, and 10&lt;20 gives r2=1, so the ranks are {2,0,1}. The cost is quadratic in Count.
        /// When Address is zero, the result is empty.
        /// </summary>
        public virtual List<int> Ordering(Comparison<uint> compare) {
            int num0, num1 = this.Count, num3;
            List<int> returnValue = new List<int>(num1);
            int num;
            braderio.UINT_PTR pointer = this.Address;
            int num4, num5;
            braderio.UINT_PTR bookmark4 = pointer;
            if (pointer != IntPtr.Zero) {
                if (0 < num1) {
                    num = num1;
                    do {
                        returnValue.Add(0);
                        num--;
                    } while (num > 0);
                }
                num0 = 0;
                if (0 < num1-1)
                {
                    do {
                        num3 = num0 + 1;
                        if (num0 + 1 < num1)
                        {
                            do {
                                if (compare(bookmark4[num0], bookmark4[num3]) > 0) {
                                    num5 = returnValue[num0] + 1;
                                    returnValue[num0] = num5;
                                }
                                else {
                                    num4 = returnValue[num3] + 1;
                                    returnValue[num3] = num4;
                                }
                                num3++;
                            } while (num3 < num1);
                        }
                        num0++;
                    } while (num0 < num1-1);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Scatters the items: the item at source position p goes to destination ordinal[p]. With
        /// ranks {2,0,1} and source {30,10,20}, the result is {10,20,30}. The number of ranks must
        /// equal Count, and each rank must lie in 0..Count-1; otherwise CFviException is thrown.
        /// </summary>
        public virtual UINT_ARRAY Sort(IEnumerable<int> ordinal) {
            IEnumerator<int> enumerator;
            UINT_ARRAY returnValue;
            braderio.UINT_PTR bookmark2, bookmark5, bookmark8;
            int count = Module1.CountItems(ordinal);
            if (this.Count != count) {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::Sort");
            }
            returnValue = new UINT_ARRAY();
            returnValue.Resize(count);
            bookmark5 = this.Address;
            bookmark8 = returnValue.Address;
            enumerator = ordinal.GetEnumerator();
            try {
                while(enumerator.MoveNext()) {
                    int num0 = enumerator.Current;
                    // The unsigned comparison also rejects negative ranks, because they convert to
                    // large uint values.
                    if ((uint)num0 >= (uint)count) {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::Sort");
                    }
                    // Each destination index is written through the raw pointer after the range
                    // check above. A duplicate value in ordinal leaves slots at their initial
                    // content.
                    bookmark8[num0] = bookmark5[0];
                    bookmark2 = bookmark5 + 1;
                    bookmark5 = bookmark2;
                }
            }
            finally {
                if (enumerator != null) {
                    enumerator.Dispose();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Ranks the items with the ascending or descending comparison and scatters them into a new
        /// array. This array is not changed.
        /// </summary>
        public virtual UINT_ARRAY Sort([MarshalAs(UnmanagedType.U1)] bool ascending) {
            List<int> indexes;
            Comparison<uint> compareFunc;
            if (ascending) {
                compareFunc = new Comparison<uint>(compare_asc);
            }
            else {
                compareFunc = new Comparison<uint>(compare_des);
            }
            indexes = this.Ordering(compareFunc);
            return this.Sort(indexes);
        }

        public virtual UINT_ARRAY Sort(Comparison<uint> compare) {
            List<int> indexes = this.Ordering(compare);
            return this.Sort(indexes);
        }

        /// <summary>
        /// Each index is treated as a separator that belongs to no piece; Count is appended as a
        /// final separator. For example, with Count 6 and indexes {2}, the separators are {2,6},
        /// producing items 0-1 and items 3-5, while item 2 is dropped. Adjacent or duplicate
        /// separators give a length of zero or less, and those pieces are skipped.
        /// </summary>
        public virtual List<UINT_ARRAY> Split(IEnumerable<int> indexes)
        {
            int num1;
            int num2;
            int num3;
            List<int> list;
            List<UINT_ARRAY> listReturn = new List<UINT_ARRAY>();
            list = new List<int>(indexes);
            list.Add(Count);
            list.Sort();
            num1 = 0;
            UINT_ARRAY item;
            using (List<int>.Enumerator enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    num2 = enumerator.Current;
                    num3 = num2 - num1;
                    if (num3 > 0)
                    {
                        item = GetRange(num1, num3);
                        listReturn.Add(item);
                    }
                    // The next piece starts just after the separator, which is why the separator
                    // itself is excluded.
                    num1 = num2 + 1;
                }
            }
            return listReturn;
        }

        /// <summary>
        /// Passes the raw Address and Count to a new Statistics.
        /// </summary>
        public virtual Statistics GetStatistics() {
            return new Statistics(this.Address, this.Count);
        }

        private static int compare_asc(uint ope1, uint ope2) {
            return ope1.CompareTo(ope2);
        }

        /// <summary>
        /// Negates the ascending result, so larger values sort first.
        /// </summary>
        private static int compare_des(uint ope1, uint ope2) {
            uint num = ope1;
            return -num.CompareTo(ope2);
        }

        /// <summary>
        /// When disposing is true, the items are released first. base.Dispose(true) runs in
        /// finally, so it still runs if ReleaseBody throws. When called from finalization, only the
        /// base class is disposed.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseBody();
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

    /// <summary>
    /// Walks Length uint items from Body, starting at Index -1. It has the same contract as the
    /// byte enumerator: Current reads Body[Index] without a bounds check, so it is only meaningful
    /// after MoveNext has returned true.
    /// </summary>
    internal class UIntEnumerator : IEnumerator<uint> {

        public braderio.UINT_PTR Body;
        public int Length;
        public int Index;

        public UIntEnumerator(braderio.UINT_PTR body, int length) {
            this.Body = body;
            this.Length = length;
            this.Index = -1;
        }

        /// <summary>
        /// Increments Index before checking it against Length. Reset returns Index to -1 so
        /// enumeration can start over.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext() {
            bool result;
            int num;
            num = this.Index + 1;
            this.Index = num;
            if ((0 <= num) && (num < this.Length)) {
                result = true;
            }
            else {
                result = false;
            }
            return result;
        }

        public virtual void Reset() {
            this.Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        uint IEnumerator<uint>.Current {
            get {
                return this.Body[this.Index];
            }
        }

        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current {
            get {
                return this.Body[this.Index];
            }
        }

        /// <summary>
        /// Holds no resources. Dispose only suppresses finalization.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
