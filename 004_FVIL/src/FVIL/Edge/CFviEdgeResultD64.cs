/*
 * Wraps a native array of F_DEDGE records reached through Body and Address, with indexed access,
 * enumeration, search, range copies, sorting, splitting, per-field statistics, and binary and XML
 * serialization. Find, both GetRange overloads and Sort leave this object unchanged: each builds a
 * new CFviEdgeResultD64, calls Resize on it and writes through its Address pointer. AddRange and
 * the indexer setter change the records in place. Sorting has two steps: Ordering works out a
 * destination position for each record, and Sort(IEnumerable<int>) moves each record to its
 * position. The second namespace holds the enumerator, which walks the same pointer by index.
 */
namespace FVIL.Edge
{
using FVIL.Data;
using braderio;
using FVCL.Edge;
using FVCL;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using FVIL;
using Statistics = FVIL.Statistics;

[Serializable]
public partial class CFviEdgeResultD64
        : CFviDataObject, ISerializable, System.Xml.Serialization.IXmlSerializable, IEnumerable<F_DEDGE>
{
    /// <summary>
    /// GetDataID returns this value to identify the type to the base class.
    /// </summary>
    public const int DataID = 1027;
    internal unsafe CFvEdgeResultD64* _fvcl()
    {
        // Body is the native address held by the base class; the cast only reinterprets it and
        // copies nothing.
        IntPtr body = Body;
        return (CFvEdgeResultD64*)body.ToPointer();
    }

    internal void _Constructor()
    {
    }

    /// <summary>
    /// Wraps an existing native body passed in by the caller instead of creating a new one.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviEdgeResultD64(nint body)
        : base(body)
    {
    }

    /// <summary>
    /// Reads AllocateOption before the Item list, so XML must present them in that order. The
    /// current contents are replaced by the parsed items; an empty or childless Item element
    /// leaves the list empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    virtual protected bool _ReadElement(XmlReader reader)
    {
        int allocateOption;
        // AllocateOption is read first and assigned before any items are parsed. If the next
        // element is not named Item, the method returns with the current items unchanged.
        allocateOption = (int)Module1.ReadXmlElement(reader, "AllocateOption", typeof(int));
        this.AllocateOption = allocateOption;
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
                List<F_DEDGE> items;
                F_DEDGE item;
                items = new List<F_DEDGE>();
                if (!(reader.NodeType == XmlNodeType.EndElement))
                {
                    // Each DeserializeFDEdge call must advance the reader past one item, or this loop never
                    // ends.
                    while (true)
                    {
                        item = Module1.DeserializeFDEdge(reader);
                        items.Add(item);
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
                }
                // The parsed items are gathered in a managed list first, so CopyFrom replaces the
                // native contents in one call.
                CopyFrom(items);
                items.Clear();
                // Consumes the closing Item tag so the caller's ReadEndElement in ReadXml lands on
                // the outer element.
                reader.ReadEndElement();
            }
        }
        return true;
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // The items are stored as one managed array under "Data", along with whatever the base
        // class adds.
        F_DEDGE[] items = ToArray();
        info.AddValue("Data", items);
    }

    virtual public void ReadXml(XmlReader reader)
    {
        // The wrapper element that XmlSerializer places around this object is consumed here, and
        // _ReadElement handles only the inner content.
        reader.ReadStartElement();
        _ReadElement(reader);
        reader.ReadEndElement();
    }

    virtual public void WriteXml(XmlWriter writer)
    {
        // Writes AllocateOption and then the Item list, the same order _ReadElement expects when
        // reading back.
        Module1.WriteXmlElement(writer, "AllocateOption", this.AllocateOption);
        writer.WriteStartElement("Item");
        IEnumerator<F_DEDGE> items = ((IEnumerable<F_DEDGE>)this).GetEnumerator();
        try
        {
            while (items.MoveNext())
            {
                F_DEDGE item;
                item = items.Current;
                Module1.Serialize(writer, item, null, null);
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
        writer.WriteEndElement();
    }

    virtual public XmlSchema GetSchema()
    {
        return null;
    }

    private void ClearBody()
    {
        // Clear runs only while a native body exists, so disposing an object whose Body is zero
        // does nothing here.
        if (!(Body == IntPtr.Zero))
        {
            Clear();
        }
    }

    public override int GetDataID()
    {
        return DataID;
    }

    public override object Clone()
    {
        // The clone gets its own storage filled by CopyFrom, so later edits to either object do
        // not reach the other.
        CFviEdgeResultD64 clone = new CFviEdgeResultD64();
        clone.CopyFrom(this);
        return clone;
    }

    public override int GetHashCode()
    {
        // Every instance returns the same hash, so hash-based collections decide equality through
        // Equals alone.
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(CFviEdgeResultD64 ope1, CFviEdgeResultD64 ope2)
    {
        // Two null references compare equal, and a null left operand never calls Equals.
        if (object.ReferenceEquals(ope1, null))
        {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(CFviEdgeResultD64 ope1, CFviEdgeResultD64 ope2)
    {
        return !(ope1 == ope2);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    override public void SaveToBody()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    override public void LoadFromBody()
    {
    }

    [CFviDescription("P:FVIL.Edge.CFviEdgeResultD64.Size")]
    [Category("Parameter")]
    [XmlIgnore]
    [ReadOnly(true)]
    virtual public SIZE_T Size
    {
        get
        {
            SIZE_T itemSize;
            itemSize = this.SizeOfItem;
            // Multiplies in 32-bit unsigned arithmetic, for example 10 records times 32 bytes
            // gives 320. The product wraps silently if it passes uint range.
            return (SIZE_T)((uint)Count * (uint)itemSize);
        }
    }

    [ReadOnly(true)]
    [CFviDescription("P:FVIL.Edge.CFviEdgeResultD64.SizeOfItem")]
    [Category("Parameter")]
    [XmlIgnore]
    virtual public SIZE_T SizeOfItem
    {
        get
        {
            // Each record takes 32 bytes. GetStatistics uses the same stride and reads doubles at
            // offsets 0, 8, 16 and 24 inside it.
            return (SIZE_T)32u;
        }
    }

    [Browsable(false)]
    [ReadOnly(true)]
    [XmlIgnore]
    virtual public F_DEDGE this[int index]
    {
        get
        {
            int count;
            count = Count;
            // The unsigned cast rejects negative indexes in the same test, because -1 becomes
            // 4294967295 and fails the comparison.
            if ((uint)index < (uint)count)
            {
                F_DEDGE_PTR address;
                address = Address;
                return address[index];
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::default::get");
        }
        set
        {
            int count;
            count = Count;
            if ((uint)index < (uint)count)
            {
                F_DEDGE_PTR address;
                address = Address;
                // Writes straight into native memory. The count stays the same, and there is no
                // way to append through the indexer.
                address[index] = value;
                return;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::default::set");
        }
    }

    virtual public IEnumerator GetEnumerator()
    {
        // The enumerator takes Address and Count at creation, so a later change to Count does not
        // change how many records it yields.
        return new EdgeResultD64Enumerator(Address, Count);
    }

    virtual public IEnumerator<F_DEDGE> GetEnumeratorExplicit()
    {
        return new EdgeResultD64Enumerator(Address, Count);
    }

    IEnumerator<F_DEDGE> IEnumerable<F_DEDGE>.GetEnumerator()
    {
        // The generic interface goes through GetEnumeratorExplicit, so overriding that method
        // changes foreach over F_DEDGE.
        return this.GetEnumeratorExplicit();
    }

    virtual public List<F_DEDGE> ToList()
    {
        int index;
        int count;
        int next;
        count = Count;
        List<F_DEDGE> list;
        // The list is sized to Count up front, and a Count of zero returns an empty list.
        list = new List<F_DEDGE>(count);
        index = 0;
        if (0 < count)
        {
            do
            {
                F_DEDGE item;
                // Reading through the indexer range-checks each element against Count again.
                item = this[index];
                list.Add(item);
                next = index;
                next = next + 1;
                index = next;
            }
            while (next < count);
        }
        return list;
    }

    virtual public F_DEDGE[] ToArray()
    {
        int index;
        int count;
        int next;
        count = Count;
        F_DEDGE[] array;
        // A Count of zero gives an empty array rather than null.
        array = new F_DEDGE[count];
        index = 0;
        if (0 < count)
        {
            do
            {
                F_DEDGE item;
                item = this[index];
                ref F_DEDGE slot = ref array[index];
                slot = item;
                next = index;
                next = next + 1;
                index = next;
            }
            while (next < count);
        }
        return array;
    }

    virtual public object ConvertFrom(object src)
    {
        // Returns whatever CopyFrom returns, so its result and failure cases carry over unchanged.
        return CopyFrom(src);
    }

    virtual public void AddRange(IEnumerable<F_DEDGE> src)
    {
        int count;
        int added;
        IEnumerator<F_DEDGE> items;
        F_DEDGE_PTR next;
        F_DEDGE item;
        F_DEDGE_PTR target;
        count = Count;
        if ((object)src == this)
        {
            // Appending to itself needs a snapshot. Otherwise the enumerator, created after
            // Resize, would see the larger Count and copy records past the new end.
            src = ToArray();
        }
        // src is enumerated twice, once to count and once to copy, so it must produce the same
        // items both times.
        added = Module1.CountItems(src);
        Resize(added + count);
        // The write pointer is taken after Resize, so it points into the enlarged storage just
        // past the old records. For example, 4 existing plus 3 added starts writing at Address +
        // 4.
        target = Address + count;
        items = src.GetEnumerator();
        try
        {
            while (items.MoveNext())
            {
                item = items.Current;
                target[0] = item;
                next = target + 1;
                target = next;
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
    }

    virtual public List<int> FindIndex(Predicate<F_DEDGE> match)
    {
        int index;
        int count;
        F_DEDGE_PTR current, address;
        F_DEDGE item;
        List<int> indexes;
        count = Count;
        address = Address;
        current = address;
        // Indexes are added in ascending order. A null Address or a Count of zero gives an empty
        // list.
        indexes = new List<int>(count);
        if (!(address == IntPtr.Zero))
        {
            index = 0;
            if (0 < count)
            {
                do
                {
                    item = current[0];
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

    virtual public CFviEdgeResultD64 Find(Predicate<F_DEDGE> match)
    {
        CFviEdgeResultD64 result;
        int remaining;
        int count;
        int found;
        F_DEDGE_PTR source;
        F_DEDGE_PTR target;
        count = Count;
        found = 0;
        result = new CFviEdgeResultD64();
        // The result starts at full size because every record might match, then it is cut to the
        // number found. For example, 5 records with 2 matches goes Resize(5), then Resize(2).
        result.Resize(count);
        source = Address;
        target = result.Address;
        if (!(source == IntPtr.Zero) && 0 < count)
        {
            remaining = count;
            do
            {
                F_DEDGE matched;
                F_DEDGE item;
                item = source[0];
                if (match(item))
                {
                    matched = source[0];
                    // Matches are packed at the front of the result and keep their original
                    // relative order.
                    target[0] = matched;
                    target = target + 1;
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

    virtual public CFviEdgeResultD64 GetRange(IEnumerable<int> indexes)
    {
        IEnumerator<int> positions;
        int count;
        CFviEdgeResultD64 result;
        F_DEDGE_PTR next, target;
        F_DEDGE item;
        int position;
        // indexes is enumerated twice, once to size the result and once to copy from it.
        count = Module1.CountItems(indexes);
        result = new CFviEdgeResultD64();
        result.Resize(count);
        target = result.Address;
        positions = indexes.GetEnumerator();
        try
        {
            while (positions.MoveNext())
            {
                position = positions.Current;
                // Each index goes through the indexer, so an out-of-range value throws. Repeated
                // indexes copy the same record more than once, in the order given.
                item = this[position];
                target[0] = item;
                next = target + 1;
                target = next;
            }
        }
        finally
        {
            if (positions != null)
            {
                positions.Dispose();
            }
        }
        return result;
    }

    virtual public CFviEdgeResultD64 GetRange(int index, int count)
    {
        CFviEdgeResultD64 view;
        CFviEdgeResultD64 result;
        if (0 > count)
        {
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::GetRange");
        }
        // The test is the same as index + count <= Count. With Count 10 and count 3, index may be
        // 0 to 7. With count 0, index may be 0 to Count and the result is empty.
        if (0 <= index && index < Count + (1 - count))
        {
            result = new CFviEdgeResultD64();
            if (0 < count)
            {
                F_DEDGE_PTR address;
                address = Address;
                // A temporary object is built from the start element's address and the count,
                // copied into result, and then disposed, so result owns its own copy.
                view = new CFviEdgeResultD64(address.at(index), count, true);
                result.CopyFrom(view);
                if (!((object)view == null))
                {
                    ((IDisposable)view).Dispose();
                }
            }
            return result;
        }
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::GetRange");
    }

    virtual public List<int> Ordering(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
    {
        // Keys are matched exactly and are case-sensitive: "x", "y", "q" or "mag". Any other key
        // throws.
        if (key == "x")
        {
            List<int> order;
            if (ascending)
            {
                order = Ordering(Module1.CompareFDedgeByXAscending);
            }
            else
            {
                order = Ordering(Module1.CompareFDedgeByXDescending);
            }
            return order;
        }
        if (key == "y")
        {
            List<int> order;
            if (ascending)
            {
                order = Ordering(Module1.CompareFDedgeByYAscending);
            }
            else
            {
                order = Ordering(Module1.CompareFDedgeByYDescending);
            }
            return order;
        }
        if (key == "q")
        {
            List<int> order;
            if (ascending)
            {
                order = Ordering(Module1.CompareFDedgeByQAscending);
            }
            else
            {
                order = Ordering(Module1.CompareFDedgeByQDescending);
            }
            return order;
        }
        if (key == "mag")
        {
            List<int> order;
            if (ascending)
            {
                order = Ordering(Module1.CompareFDedgeByMagAscending);
            }
            else
            {
                order = Ordering(Module1.CompareFDedgeByMagDescending);
            }
            return order;
        }
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::Ordering");
    }

    virtual public List<int> Ordering(Comparison<F_DEDGE> compare)
    {
        int index;
        int count;
        int other;
        List<int> order;
        int remaining;
        F_DEDGE_PTR address;
        int rank;
        F_DEDGE left, right;
        F_DEDGE_PTR items;
        count = Count;
        // order[k] ends up holding the destination position of record k, not the index of the
        // record that belongs at position k. That is the form Sort(IEnumerable<int>) expects.
        order = new List<int>(count);
        address = Address;
        items = address;
        if (!(address == IntPtr.Zero))
        {
            if (0 < count)
            {
                remaining = count;
                do
                {
                    order.Add(0);
                    remaining = remaining - 1;
                }
                while (remaining != 0);
            }
            index = 0;
            // With fewer than two records the pair loop is skipped, leaving every entry at 0.
            if (0 < count - 1)
            {
                do
                {
                    other = index + 1;
                    if (index + 1 < count)
                    {
                        do
                        {
                            right = items[other];
                            left = items[index];
                            // Compares each pair i < j once, which takes O(n²) comparisons, and
                            // increments the rank of whichever record sorts later. On a tie, the
                            // record with the higher index is counted later, so equal records keep
                            // their input order. Example, ascending on values 5, 2, 8: pair (0,1)
                            // raises order[0], pair (0,2) raises order[2], pair (1,2) raises
                            // order[2], giving [1,0,2].
                            if (compare(left, right) > 0)
                            {
                                rank = order[index] + 1;
                                order[index] = rank;
                            }
                            else
                            {
                                rank = order[other] + 1;
                                order[other] = rank;
                            }
                            other = other + 1;
                        }
                        while (other < count);
                    }
                    index = index + 1;
                }
                while (index < count - 1);
            }
        }
        return order;
    }

    virtual public CFviEdgeResultD64 Sort(IEnumerable<int> ordinal)
    {
        IEnumerator<int> positions;
        int count;
        CFviEdgeResultD64 result;
        F_DEDGE_PTR next, source;
        F_DEDGE item;
        int position;
        F_DEDGE_PTR target;
        // ordinal must hold one destination per record, as Ordering produces.
        count = Module1.CountItems(ordinal);
        // The count check only guarantees one position per item; each position is range-checked
        // before target[position] is written.
        if (Count != count)
        {
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::Sort");
        }
        result = new CFviEdgeResultD64();
        result.Resize(count);
        source = Address;
        target = result.Address;
        positions = ordinal.GetEnumerator();
        try
        {
            while (positions.MoveNext())
            {
                position = positions.Current;
                if ((uint)position >= (uint)count)
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::Sort");
                }
                item = source[0];
                // Record k of the source goes to slot ordinal[k]. Continuing the example, [1,0,2]
                // puts 5 at slot 1, 2 at slot 0 and 8 at slot 2, giving 2, 5, 8.
                target[position] = item;
                next = source + 1;
                source = next;
            }
        }
        finally
        {
            if (positions != null)
            {
                positions.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Accepts the same keys as Ordering and throws on any other key.
    /// </summary>
    virtual public CFviEdgeResultD64 Sort(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
    {
        if (key == "x")
        {
            CFviEdgeResultD64 sorted;
            if (ascending)
            {
                sorted = Sort(Module1.CompareFDedgeByXAscending);
            }
            else
            {
                sorted = Sort(Module1.CompareFDedgeByXDescending);
            }
            return sorted;
        }
        if (key == "y")
        {
            CFviEdgeResultD64 sorted;
            if (ascending)
            {
                sorted = Sort(Module1.CompareFDedgeByYAscending);
            }
            else
            {
                sorted = Sort(Module1.CompareFDedgeByYDescending);
            }
            return sorted;
        }
        if (key == "q")
        {
            CFviEdgeResultD64 sorted;
            if (ascending)
            {
                sorted = Sort(Module1.CompareFDedgeByQAscending);
            }
            else
            {
                sorted = Sort(Module1.CompareFDedgeByQDescending);
            }
            return sorted;
        }
        if (key == "mag")
        {
            CFviEdgeResultD64 sorted;
            if (ascending)
            {
                sorted = Sort(Module1.CompareFDedgeByMagAscending);
            }
            else
            {
                sorted = Sort(Module1.CompareFDedgeByMagDescending);
            }
            return sorted;
        }
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::Sort");
    }

    virtual public CFviEdgeResultD64 Sort(Comparison<F_DEDGE> compare)
    {
        List<int> order;
        order = Ordering(compare);
        // The ranking step and the scatter step are kept separate, so a caller can compute the
        // order once and reuse it through Sort(IEnumerable<int>).
        return Sort(order);
    }

    virtual public List<CFviEdgeResultD64> Split(IEnumerable<int> indexes)
    {
        int start;
        List<int> bounds;
        int length, end;
        List<CFviEdgeResultD64> parts;
        parts = new List<CFviEdgeResultD64>();
        bounds = new List<int>(indexes);
        // Count is added as a final boundary so the records after the last given index form the
        // last part. Sorting lets the indexes arrive in any order.
        bounds.Add(Count);
        bounds.Sort();
        start = 0;
        CFviEdgeResultD64 part;
        List<int>.Enumerator enumerator = bounds.GetEnumerator();
        if (enumerator.MoveNext())
        {
            do
            {
                end = enumerator.Current;
                length = end - start;
                if (length > 0)
                {
                    // A boundary index beyond Count gives a start past the end, and GetRange then
                    // throws.
                    part = GetRange(start, length);
                    parts.Add(part);
                }
                // Each boundary index is a separator and is left out of every part. With Count 10
                // and indexes {3, 7}, the parts are 0–2, 4–6 and 8–9. Adjacent or repeated indexes
                // give zero-length gaps, which are skipped.
                start = end + 1;
            }
            while (enumerator.MoveNext());
        }
        return parts;
    }

    virtual public unsafe Statistics GetStatistics(string name)
    {
        F_DEDGE* items;
        int count;
        List<double> values;
        Statistics statistics;
        statistics = new Statistics();
        values = new List<double>();
        int remaining;
        byte* field;
        F_DEDGE_PTR address;
        address = Address;
        // Fields are read as raw doubles at fixed offsets inside each 32-byte record: x at 0, y at
        // 8, q at 16 and mag at 24.
        items = (F_DEDGE*)address.ToPointer();
        count = Count;
        if (name == "x")
        {
            if (!(items == null))
            {
                if (0 < count)
                {
                    field = (byte*)items;
                    remaining = count;
                    do
                    {
                        values.Add(*(double*)field);
                        field = field + 32;
                        remaining = remaining - 1;
                    }
                    while (remaining != 0);
                }
                // When Address is null, Update is never called and a fresh Statistics is returned.
                // A valid Address with no records updates with an empty list.
                statistics.Update(values);
            }
        }
        else if (name == "y")
        {
            if (!(items == null))
            {
                if (0 < count)
                {
                    field = (byte*)items + 8;
                    remaining = count;
                    do
                    {
                        values.Add(*(double*)field);
                        field = field + 32;
                        remaining = remaining - 1;
                    }
                    while (remaining != 0);
                }
                statistics.Update(values);
            }
        }
        else if (name == "mag")
        {
            if (!(items == null))
            {
                if (0 < count)
                {
                    field = (byte*)items + 24;
                    remaining = count;
                    do
                    {
                        values.Add(*(double*)field);
                        field = field + 32;
                        remaining = remaining - 1;
                    }
                    while (remaining != 0);
                }
                statistics.Update(values);
            }
        }
        else if (name == "q")
        {
            if (!(items == null))
            {
                if (0 < count)
                {
                    field = (byte*)items + 16;
                    remaining = count;
                    do
                    {
                        values.Add(*(double*)field);
                        field = field + 32;
                        remaining = remaining - 1;
                    }
                    while (remaining != 0);
                }
                statistics.Update(values);
            }
        }
        else
        {
            // Any name other than the four above throws, even when there are no records.
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::GetStatistics");
        }
        return statistics;
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                // Native contents are cleared only on explicit disposal. The finally block still
                // calls base.Dispose(true) when ClearBody throws.
                ClearBody();
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }
        // Reached only from finalization, where the native contents are not cleared here and
        // disposal is passed to the base with false.
        base.Dispose(false);
    }

}

}

namespace FVIL
{

using braderio;
using System.Collections;
using System.Runtime.InteropServices;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;

internal class EdgeResultD64Enumerator
        : global::System.Collections.Generic.IEnumerator<braderio.F_DEDGE>
{
    /// <summary>
    /// Holds the same native pointer as the collection, so Current reads live records and does not
    /// copy them up front.
    /// </summary>
    public F_DEDGE_PTR Body;
    public int Length;
    public int Index;
    public EdgeResultD64Enumerator(F_DEDGE_PTR body, int length)
    {
        Body = body;
        Length = length;
        // Starts one before the first record, so the first MoveNext moves to index 0.
        Index = -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    virtual public bool MoveNext()
    {
        int next;
        next = Index + 1;
        Index = next;
        // Index keeps growing after the end, but every later call still returns false because the
        // upper bound is checked each time.
        if (0 <= next && next < Length)
            return true;
        return false;
    }

    virtual public void Reset()
    {
        Index = -1;
    }

    [XmlIgnore]
    [ReadOnly(true)]
    F_DEDGE global::System.Collections.Generic.IEnumerator<braderio.F_DEDGE>.Current
    {
        get
        {
            // Index is not checked here, so Current is only meaningful after MoveNext has returned
            // true.
            return Body[Index];
        }
    }

    [ReadOnly(true)]
    [XmlIgnore]
    virtual public object Current
    {
        get
        {
            return Body[Index];
        }
    }

    virtual protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        // Dispose(bool) does nothing, so this call only suppresses finalization for this object.
        GC.SuppressFinalize(this);
    }

}

}
