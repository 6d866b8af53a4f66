/*
 * Wraps a natively held array of PNT_T points in a managed class. The native body is reached
 * through _fvcl and the Address pointer, and element access, copying and searching work by
 * PNT_T_PTR indexing over Count elements. XML and binary serialization turn the contents into a
 * flat PNT_T sequence, and XML reading restores it through CopyFrom. Find, GetRange, Split and
 * Sort build a new PNT_T_ARRAY, size it with Resize and fill it by pointer, leaving this array's
 * contents as they were. Sorting has two steps: Ordering computes a destination rank for each
 * element, and Sort(IEnumerable<int>) scatters the elements to those ranks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using braderio;

namespace FVIL
{
    [Serializable]
    public partial class PNT_T_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<PNT_T>, IFviCopyable, IFviArray
    {
        /// <summary>
        /// Reinterprets the opaque Body handle as a pointer to the native array object, with no
        /// check of its own, so a zero Body yields a null pointer.
        /// </summary>
        unsafe internal FVCL.CFvPNT_T_ARRAY* _fvcl()
        {
            return ((FVCL.CFvPNT_T_ARRAY*) this.Body.ToPointer());
        }

        /******************************************
         *                                        *
         *   FVIL API User Constructors           *
         *                                        *
         ******************************************/

        internal void _Constructor()
        {
        }

        /// <summary>
        /// Wraps an existing native body handle instead of allocating one, and hands it to the base
        /// class unchanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public PNT_T_ARRAY(IntPtr body)
            : base(body)
        {
        }

        /******************************************
         *                                        *
         *   FVIL API Base Member Functions       *
         *                                        *
         ******************************************/

        protected virtual bool _ReadElement(XmlReader reader)
        {
            // AllocateOption is read before the items, in the same order that WriteXml writes
            // them.
            string nameOfAllocateOption = "AllocateOption";
            int valueOfAllocateOption = (int) reader.ReadObject(nameOfAllocateOption, typeof(int));
            this.AllocateOption = valueOfAllocateOption;

            // An empty "Item" element is consumed and the current contents are cleared. A missing
            // "Item" element is skipped entirely.
            if (reader.Name == "Item")
            {
                if (reader.IsEmptyElement == false)
                {
                    reader.ReadStartElement(reader.Name);

                    // Items are gathered into a managed list first, then copied into the native
                    // array with a single CopyFrom.
                    List<PNT_T> Item_array = new List<PNT_T>();

                    // An Item element with start and end tags but no children lands directly on
                    // EndElement here, which gives zero items.
                    if (reader.NodeType != XmlNodeType.EndElement)
                    {
                        // array loop
                        do
                        {
                            // The loop relies on ReadPNT_T consuming one whole item and moving the
                            // reader forward. It stops at the closing Item tag.
                            PNT_T Item_item = reader.ReadPNT_T();

                            Item_array.Add(Item_item);
                        }
                        while (reader.NodeType != XmlNodeType.EndElement);
                    }

                    this.CopyFrom(Item_array);

                    Item_array.Clear();

                    // Consumes the closing Item tag, so that ReadXml's own ReadEndElement meets
                    // the wrapper's end tag.
                    reader.ReadEndElement();
                }
                else
                {
                    reader.ReadStartElement(reader.Name);
                    this.Clear();
                }
            }

            return (true);
        }

        /// <summary>
        /// Stores the elements as a managed PNT_T array under the key Data, after whatever the base
        /// class adds.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            PNT_T[] Data_array = this.ToArray();

            info.AddValue("Data", Data_array);
        }

        /// <summary>
        /// Expects the reader to be positioned on the wrapper element. It consumes that start tag,
        /// reads AllocateOption and Item through _ReadElement, then consumes the wrapper's end tag.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement();

            this._ReadElement(reader);

            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Writes AllocateOption, then one Item element holding every point in index order. An
            // empty array still writes the Item element, which _ReadElement reads back as a Clear.
            writer.WriteObject("AllocateOption", this.AllocateOption);

            writer.WriteStartElement("Item");

            // The cast selects the generic enumerator, so each item arrives as a typed PNT_T.
            // Without it, foreach would bind to the public GetEnumerator, whose Current is object.
            foreach (var item in (IEnumerable<PNT_T>)this)
            {
                PNT_T Item_item = item;

                writer.WriteObject(item, null, null);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// No schema is supplied. IXmlSerializable allows null here.
        /// </summary>
        public virtual XmlSchema GetSchema()
        {
            return (null);
        }

        void ReleaseItems()
        {
            // Clear is called only while a native body is attached.
            if (this.Body != IntPtr.Zero)
            {
                this.Clear();
            }
        }

        /******************************************
         *                                        *
         *   FVIL API Base Member Operators       *
         *                                        *
         ******************************************/

        public virtual object Clone()
        {
            // The clone is a separate, newly constructed PNT_T_ARRAY filled through CopyFrom, not
            // a second wrapper around this body.
            PNT_T_ARRAY result = new PNT_T_ARRAY();

            result.CopyFrom(this);

            return (result);
        }

        public override int GetHashCode()
        {
            // A constant hash means any two arrays hash alike whatever Equals compares, at the
            // cost of all instances sharing one bucket.
            return (0);
        }

        /******************************************
         *                                        *
         *   FVIL API Base extend Functions       *
         *                                        *
         ******************************************/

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

        /******************************************
         *                                        *
         *   FVIL API Base extend Operators       *
         *                                        *
         ******************************************/

        public static bool operator ==(PNT_T_ARRAY ope1, PNT_T_ARRAY ope2)
        {
            // Two null references are equal, and a null left side against a non-null right side is
            // unequal. Otherwise the result comes from Equals on the left operand.
            if (object.ReferenceEquals(ope1, null))
            {
                return (object.ReferenceEquals(ope2, null));
            }
            else
            {
                return (ope1.Equals(ope2));
            }
        }

        public static bool operator !=(PNT_T_ARRAY ope1, PNT_T_ARRAY ope2)
        {
            // Defined as the negation of ==, so it follows the same null handling.
            return ((ope1 == ope2) == false);
        }

        /******************************************
         *                                        *
         *   FVIL API Class-Specific Functions    *
         *                                        *
         ******************************************/

        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual PNT_T this[int index]
        {
            get
            {
                int count = this.Count;

                // An index outside 0..Count-1 throws CFviException with INVALID_PARAMETER instead
                // of reading past the native block. For example, with Count 3, index 3 throws.
                if ((0 <= index && index < count))
                {
                    PNT_T_PTR p = this.Address; return p[index];
                }
                else
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::default::get");
                }
            }

            set
            {
                int count = this.Count;

                if ((0 <= index && index < count))
                {
                    // Writes straight into native memory at the index, with no managed copy in
                    // between.
                    PNT_T_PTR p = this.Address;

                    p[index] = value;
                }
                else
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::default::set");
                }
            }
        }

        /// <summary>
        /// Both enumerators capture Address and Count at the moment of the call rather than reading
        /// them again at each step.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return (new
                  PNT_T_ARRAY_Enumerator(this.Address, this.Count));
        }

        public virtual IEnumerator<PNT_T> GetEnumeratorExplicit() 
        { 
            return (new 
                  PNT_T_ARRAY_Enumerator(this.Address, this.Count)); 
        }

        /// <summary>
        /// The explicit generic implementation routes through the virtual GetEnumeratorExplicit, so
        /// an override there also changes typed enumeration.
        /// </summary>
        IEnumerator<PNT_T> IEnumerable<PNT_T>.GetEnumerator() 
        { 
            return (this.GetEnumeratorExplicit()); 
        }

        [ReadOnly(true)]
        [XmlIgnore]
        [CFviDescription("P:FVIL.PNT_T_ARRAY.Size")]
        public virtual braderio.SIZE_T Size
        {
            get
            {
                braderio.SIZE_T sizeOfItem = this.SizeOfItem;

                // The byte size is Count times SizeOfItem, computed in uint. For example, 10
                // points give 10 * 8 = 80.
                return ((braderio.SIZE_T)((uint)this.Count * (uint)sizeOfItem));
            }
        }

        [ReadOnly(true)]
        [CFviDescription("P:FVIL.PNT_T_ARRAY.SizeOfItem")]
        [XmlIgnore]
        public virtual braderio.SIZE_T SizeOfItem
        {
            get
            {
                // Each element is counted as 8 bytes, and Size uses this figure.
                return ((braderio.SIZE_T)8u);
            }
        }

        public virtual List<PNT_T> ToList()
        {
            int count = this.Count;

            // The list is presized to Count and filled element by element through the
            // bounds-checked indexer.
            List<PNT_T> buf = new List<PNT_T>(count);

            for (int i=0; i<count; i++)
            {
                PNT_T tmp = this[i];

                buf.Add(tmp);
            }

            return (buf);
        }

        public virtual PNT_T[] ToArray()
        {
            int count = this.Count;

            // Same copying as ToList, but into an array of exactly Count elements.
            PNT_T[] buf = new PNT_T[count];

            for (int i=0; i<count; i++)
            {
                PNT_T tmp = this[i];

                buf[i] = tmp;
            }

            return (buf);
        }

        public virtual object ConvertFrom(object src)
        {
            // Returns whatever CopyFrom returns.
            return (this.CopyFrom(src));
        }

        public virtual void AddRange(IEnumerable<PNT_T> src)
        {
            // Adding an array to itself works from a snapshot first, so the items read are the
            // original ones and not the slots being written after Resize.
            if (ReferenceEquals(src, this)) src = this.ToArray();

            int count = this.Count;

            int length = src.Length();

            // Grows once to the final size. For example, 4 existing points plus 3 new ones give
            // Resize(7), and writing starts at slot 4.
            this.Resize(length + count);

            // Address is taken after Resize, so the write pointer refers to the resized storage.
            PNT_T_PTR di = this.Address + count;

            foreach (var x in src)
            {
                /* di(PNT_T32) = x(PNT_T32) */

                di[0] = x;

                di = di + 1;
            }
        }

        /// <summary>
        /// Collects, in ascending order, the positions whose element satisfies match. The outer for
        /// runs at most once and only skips the scan when Address is zero, which yields an empty
        /// list.
        /// </summary>
        public virtual List<int> FindIndex(Predicate<PNT_T> match)
        {
            int count = this.Count;

            List<int> index = new List<int>(count);

            /* PNT_T_PTR */

            for (PNT_T_PTR p = this.Address; p != IntPtr.Zero; )
            {
                for (int i = 0; i < count; i++, p = p + 1)
                {
                    if (match(p[0]) == true)
                    {
                        index.Add(i);
                    }
                }

                break;
            }

            return (index);
        }

        /// <summary>
        /// Allocates a result as large as this array, copies each matching element forward, then
        /// shrinks the result to the match count frnt. For example, 5 points with 2 matches give
        /// Resize(5) and then Resize(2).
        /// </summary>
        public virtual PNT_T_ARRAY Find(Predicate<PNT_T> match)
        {
            int back = this.Count;

            int frnt = 0;

            PNT_T_ARRAY result = new PNT_T_ARRAY();

            result.Resize(back);

            /* PNT_T_PTR */

            PNT_T_PTR si = this.Address;

            PNT_T_PTR di = result.Address;

            // The do-while needs back to be at least 1, which this condition ensures. An empty
            // array, or one with a zero address, therefore yields an empty result.
            while ((si != IntPtr.Zero) && (0 < back))
            {
                do
                {
                    PNT_T item = default(PNT_T);

                    if (match(si[0]) == true)
                    {
                        item = si[0];

                        di[0] = item; di = di + 1;

                        frnt = frnt + /*  1  */ 1; /*  1  */
                    }

                    si = si + 1;
                }
                while (--back > 0);

                break;
            }

            result.Resize(frnt);

            return (result);
        }

        /// <summary>
        /// Each index goes through the bounds-checked indexer, so an out-of-range index throws.
        /// Indexes may repeat or come in any order, and the result follows their order.
        /// </summary>
        public virtual PNT_T_ARRAY GetRange(IEnumerable<int> indexes)
        {
            int length = indexes.Length();

            PNT_T_ARRAY result = new PNT_T_ARRAY();

            result.Resize(length);

            /* PNT_T_PTR */

            PNT_T_PTR di = result.Address;

            /* PNT_T_PTR = PNT_T_PTR + INT32 */

            foreach (var xi in indexes)
            {
                PNT_T item = this[xi];

                /* di(PNT_T32) = item(PNT_T32) */

                di[0] = item;

                di = di + 1;
            }

            return (result);
        }

        public virtual PNT_T_ARRAY GetRange(int index, int count)
        {
            if (count < 0)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::GetRange");
            }

            // index < Count + 1 - count is the same test as index + count <= Count, so the range
            // must end inside the array. For example, Count 5 and count 2 accept index 0 through
            // 3.
            if ((0 <= index && index < this.Count + (1 - count)))
            {
                PNT_T_ARRAY result = new PNT_T_ARRAY();

                if (0 < count)
                {
                    PNT_T_PTR p = this.Address;

                    // A temporary PNT_T_ARRAY over count elements starting at p.at(index) is
                    // copied into result, and the using block disposes the temporary afterwards.
                    using (PNT_T_ARRAY cache = new PNT_T_ARRAY(p.at(index), count, true)) { result.CopyFrom(cache); }
                }

                return (result);
            }
            else
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::GetRange");
            }
        }

        /// <summary>
        /// Maps the field name "x" or "y" to a three-way comparison on that field, reversed when
        /// ascending is false. Any other key throws.
        /// </summary>
        public virtual List<int> Ordering(string key, bool ascending)
        {
            switch (key)
            {
                case "x":
                    {
                        if (ascending)
                        {
                            return (this.Ordering((PNT_T buf, PNT_T pty) => { return ((buf.x < pty.x)? -1: (buf.x > pty.x)?  1: 0); }));
                        }
                        else
                        {
                            return (this.Ordering((PNT_T buf, PNT_T pty) => { return ((buf.x > pty.x)? -1: (buf.x < pty.x)?  1: 0); }));
                        }
                    }
                case "y":
                    {
                        if (ascending)
                        {
                            return (this.Ordering((PNT_T buf, PNT_T pty) => { return ((buf.y < pty.y)? -1: (buf.y > pty.y)?  1: 0); }));
                        }
                        else
                        {
                            return (this.Ordering((PNT_T buf, PNT_T pty) => { return ((buf.y > pty.y)? -1: (buf.y < pty.y)?  1: 0); }));
                        }
                    }
            }

            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::Ordering");
        }

        /// <summary>
        /// Compares every pair i&lt;j once. Whichever compares greater (i when compare &gt; 0,
        /// otherwise j) gains one, so each rank counts the elements placed before it. For example,
        /// x values [3,1,2] ascending give [2,0,1]. On a tie the later element gains, so [1,1]
        /// gives [0,1] and equal elements keep their relative order.
        /// </summary>
        public virtual List<int> Ordering(Comparison<PNT_T> compare)
        {
            int count = this.Count;

            List<int> ordinal = new List<int>(count);

            /* PNT_T_PTR */

            for (PNT_T_PTR p = this.Address; p != IntPtr.Zero; )
            {
                /* Initiate ordinal */

                for (int i = 0; i < count; i++)
                {
                    // Every rank starts at zero. The list is filled only when Address is non-zero,
                    // so a zero address returns an empty list.
                    ordinal.Add(0);
                }

                /* Proceed ordering */

                for (int i = 0; i < count - 1; i++)
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        PNT_T py = p[j];
                        PNT_T bf = p[i];

                        /* Compare */

                        if (compare(bf, py) > 0)
                        {
                            ordinal[i] = ordinal[i] + /*  1  */ 1; /*  1  */
                        }
                        else
                        {
                            ordinal[j] = ordinal[j] + /*  1  */ 1; /*  1  */
                        }
                    }
                }

                break;
            }

            return (ordinal);
        }

        /// <summary>
        /// Scatters rather than gathers: element i of this array goes to position ordinal[i] of the
        /// result. For example, points [3,1,2] with ordinal [2,0,1] become [1,2,3].
        /// </summary>
        public virtual PNT_T_ARRAY Sort(IEnumerable<int> ordinal)
        {
            int length = ordinal.Length();

            // ordinal must have exactly Count entries.
            if (this.Count != length)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::Sort");
            }

            PNT_T_ARRAY result = new PNT_T_ARRAY();

            result.Resize(length);

            /* PNT_T_PTR */

            PNT_T_PTR si = this.Address;

            PNT_T_PTR di = result.Address;

            /* PNT_T_PTR = PNT_T_PTR + INT32 */

            foreach (var xi in ordinal)
            {
                // The uint cast folds the negative check into one comparison, because -1 becomes a
                // large value and fails against length.
                if ((uint)xi >= (uint)length) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::Sort");

                PNT_T item = si[0];

                /* di(PNT_T32) = item(PNT_T32) */

                di[xi] = item;

                si = si + 1;
            }

            return result;
        }

        /// <summary>
        /// Accepts the same keys as Ordering(string, bool), and any other key throws.
        /// </summary>
        public virtual PNT_T_ARRAY Sort(string key, bool ascending)
        {
            switch (key)
            {
                case "x":
                    {
                        if (ascending)
                        {
                            return (this.Sort((PNT_T buf, PNT_T pty) => { return ((buf.x < pty.x)? -1: (buf.x > pty.x)?  1: 0); }));
                        }
                        else
                        {
                            return (this.Sort((PNT_T buf, PNT_T pty) => { return ((buf.x > pty.x)? -1: (buf.x < pty.x)?  1: 0); }));
                        }
                    }
                case "y":
                    {
                        if (ascending)
                        {
                            return (this.Sort((PNT_T buf, PNT_T pty) => { return ((buf.y < pty.y)? -1: (buf.y > pty.y)?  1: 0); }));
                        }
                        else
                        {
                            return (this.Sort((PNT_T buf, PNT_T pty) => { return ((buf.y > pty.y)? -1: (buf.y < pty.y)?  1: 0); }));
                        }
                    }
            }

            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::Sort");
        }

        public virtual PNT_T_ARRAY Sort(Comparison<PNT_T> compare)
        {
            // Ranks first, then scatters by those ranks into a new array, so this array is left as
            // it was.
            List<int> ordinal = this.Ordering(compare);

            return (this.Sort(ordinal));
        }

        /// <summary>
        /// Treats each index as a cut point whose own element is dropped, and appends Count as a
        /// final cut so the tail is kept. For example, Count 6 with indexes {2} gives [0,1] and
        /// [3,4,5].
        /// </summary>
        public virtual List<PNT_T_ARRAY> Split(IEnumerable<int> indexes)
        {
            List<PNT_T_ARRAY> result = new List<PNT_T_ARRAY>();

            List<int> buffer = new List<int>(indexes);

            // Sorting lets cuts arrive in any order. Duplicate cuts, or cuts next to each other,
            // produce zero or negative lengths, which are skipped.
            buffer.Add(this.Count); buffer.Sort();

            int left = 0;

            foreach (var xi in buffer)
            {
                int length = xi - left;

                if (length > 0)
                {
                    PNT_T_ARRAY range = this.GetRange(left, length); result.Add(range);
                }

                left = xi + 1;
            }

            return result;
        }

        /// <summary>
        /// Gathers the chosen field of every point as doubles and passes them to Statistics.Update.
        /// An unknown name throws, and a zero Address returns the Statistics as newly constructed.
        /// </summary>
        public virtual Statistics GetStatistics(string name)
        {
            unsafe
            {
                PNT_T* pm;

                int length;

                /* PNT_T_PTR */

                Statistics result = new Statistics();

                List<double> buffer = new List<double>();

                // Walks the native block with a raw pointer rather than the indexer, so no
                // per-element bounds check runs.
                PNT_T_PTR ptr = this.Address; pm = (PNT_T*)ptr.ToPointer();

                length = this.Count;

                switch (name)
                {
                    case "x":
                        {
                            if (pm != null)
                            {
                                for (int i=0; i<length; i++, pm++)
                                {
                                    buffer.Add(pm->x);
                                }

                                result.Update(buffer);
                            }
                        }
                        break;
                    case "y":
                        {
                            if (pm != null)
                            {
                                for (int i=0; i<length; i++, pm++)
                                {
                                    buffer.Add(pm->y);
                                }

                                result.Update(buffer);
                            }
                        }
                        break;
                    default:
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PNT_T_ARRAY::GetStatistics");
                }

                return result;
            }
        }

        [HandleProcessCorruptedStateExceptions]

        protected override void Dispose(bool disposing)
        {
            // On an explicit dispose the items are cleared first, and finally makes sure the base
            // release still runs if clearing throws. On the other path only the base release runs.
            if (disposing)
            {
                try { this.ReleaseItems(); } finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
