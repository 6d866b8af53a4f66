/*
 * Manages a list of F_EDGE records held in native memory, reached through Address and Count. It
 * adds bounds-checked indexing, enumeration, filtering, range extraction, ordering, sorting,
 * splitting, statistics, and XML and binary serialization. Most operations walk a typed pointer
 * from Address and build a fresh CFviEdgeResultI32, first sized with Resize and then filled, so
 * this list is left as it was. The exceptions are AddRange, ConvertFrom, the indexer setter and
 * XML reading, which write into this list. Sorting runs in two steps: Ordering computes each
 * item's final position, and Sort(ordinal) places items at those positions. F_EDGE_Enumerator
 * walks the same pointer, bounded by a Count captured when it is created.
 */
namespace FVIL
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml;
    using System.Xml.Serialization;
    using FVCL;
    using FVCL.Data;
    using FVIL.Data;
    using braderio;

    namespace Edge
    {
        /// <summary>Represents a list of edge detection result objects.</summary>
        #region class CFviEdgeResultI32
        [Serializable]
        public partial class CFviEdgeResultI32 : CFviDataObject, ISerializable, IXmlSerializable, IEnumerable<F_EDGE>
        {
            /// <summary>
            /// Reinterprets Body as the native edge-result object; the pointer is valid only while
            /// Body is nonzero.
            /// </summary>
            internal		unsafe FVCL.Edge.CFvEdgeResultI32*	_fvcl() { return (FVCL.Edge.CFvEdgeResultI32*)(this.Body.ToPointer()); }
            internal		void								_Constructor() {}

            #region DataID members
            public		const		int					DataID			= 1028;
            public		override	int					GetDataID()		{ return DataID; }
            #endregion

            #region Constructor
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public										CFviEdgeResultI32(IntPtr body) : base(body) {}
            #endregion
            #region Destructor

        #pragma warning disable 0628
            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected	override	void			Dispose(bool disposing)
            {
                if (disposing)
                {
        #pragma warning restore 0628
                    try
                    {
                        _FreeManaged();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    // On the finalizer path only base cleanup runs; the items are not cleared
                    // here.
                    base.Dispose(false);
                }
            }
            #endregion

            /// <summary>
            /// Reads AllocateOption, then replaces the items if the reader stands on an Item
            /// element; when the next element is not Item, the current items are kept. The element
            /// order must match WriteXml: AllocateOption first, then Item. The method returns true
            /// in every path.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            protected	virtual		bool					_ReadElement(System.Xml.XmlReader reader)
            {
                #region ordinary property
                {
                    string	endName			= "AllocateOption";
                    int	value	= (int)(XmlExtension.Read(reader, endName, typeof(int)));

                    this.AllocateOption	= value;
                }
                #endregion
                #region items
                if (reader.Name == "Item")
                {
                    // An empty <Item/> consumes the tag and clears the existing items.
                    if (reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(reader.Name);
                        Clear();
                    }
                    else
                    {
                        reader.ReadStartElement(reader.Name);
                        var	list	= new List<F_EDGE>();
                        // When the start tag is followed directly by the end tag, the loop is
                        // skipped and the list stays empty. Otherwise each child is read as one
                        // F_EDGE until the reader reaches the end tag.
                        if (reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        {
                            do
                            { 
                                F_EDGE    item   = (F_EDGE)(XmlExtension.Read(reader, typeof(F_EDGE)));
                                list.Add(item);
                            }
                            while (reader.NodeType != System.Xml.XmlNodeType.EndElement);
                        }
                        // Stored items change only here, after every child has parsed, so a
                        // failure inside the loop leaves the old items untouched.
                        CopyFrom(list);
                        list.Clear();
                        list	= null;
                        // Consumes the closing Item tag, leaving ReadXml's ReadEndElement to close
                        // the wrapper.
                        reader.ReadEndElement();
                    }
                }
                #endregion
                return true;
            }
            [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
            public		override		void		GetObjectData(SerializationInfo info, StreamingContext context)
            {
                base.GetObjectData(info, context);
                // Items are stored as a managed F_EDGE array under the key Data, after the base
                // fields.
                F_EDGE[]	items	= this.ToArray();
                info.AddValue("Data", items);
            }
            public		virtual		void		ReadXml(System.Xml.XmlReader reader)
            {
                // Consumes the wrapper start element, so _ReadElement begins at AllocateOption.
                reader.ReadStartElement();
                bool	ret	= this._ReadElement(reader);
                reader.ReadEndElement();
            }
            public		virtual		void		WriteXml(System.Xml.XmlWriter writer)
            {
                // Writes in the order _ReadElement expects. With zero items the XmlWriter closes
                // Item as an empty element, which _ReadElement handles in its IsEmptyElement
                // branch.
                writer.Write("AllocateOption",	this.AllocateOption);

                writer.WriteStartElement("Item");
                foreach (var item in (IEnumerable<F_EDGE>)this)
                {
                    writer.Write(item);
                }
                writer.WriteEndElement();
            }
            public		virtual		System.Xml.Schema.XmlSchema	GetSchema()
            {
                // Returning null is the usual IXmlSerializable answer when no schema is supplied.
                return null;
            }

            #region Common processes
            void	_FreeManaged()
            {
                if (this.Body != System.IntPtr.Zero)
                {
                    // Releases the stored items through Clear before base disposal runs; the FPM2
                    // wrappers call Free here instead.
                    this.Clear();
                }
            }
            public		override		int			GetHashCode()
            {
                // A constant hash puts every list in one bucket, which stays consistent with any
                // Equals result.
                return 0;
            }
            public		override		object		Clone()
            {
                // The copy starts empty and receives every item through CopyFrom, so later edits
                // to either list do not change the other's Count.
                var	newObject	= new CFviEdgeResultI32();
                newObject.CopyFrom(this);
                return newObject;
            }
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public		static	bool			operator==(CFviEdgeResultI32 ope1, CFviEdgeResultI32 ope2)
            {
                // The object casts keep the null test from recursing into this operator; two nulls
                // compare equal, and otherwise Equals decides.
                if ((object)ope1 == null)	return ((object)ope2 == null);
                return ope1.Equals(ope2);
            }
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public		static	bool			operator!=(CFviEdgeResultI32 ope1, CFviEdgeResultI32 ope2)
            {
                return !(ope1 == ope2);
            }
            #endregion

            #region Body
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public		override		void		SaveToBody()
            {
            }
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public		override		void		LoadFromBody()
            {
            }
            #endregion
        }
        #endregion
    }
}
namespace FVIL
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using FVCL;
    using FVIL.Data;
    using braderio;

    namespace Edge
    {
        #region class CFviEdgeResultI32
        public partial class CFviEdgeResultI32
        {
            #region Access methods
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            [Category("Parameter")]
            [ReadOnly(true)]
            [XmlIgnore]
            [CFviDescription("P:FVIL.Edge.CFviEdgeResultI32.Size")]
            public		virtual		SIZE_T			Size
            {
                get
                {
                    SIZE_T	sizeOfItem	= this.SizeOfItem;
                    // Count times SizeOfItem, computed in unsigned 32-bit arithmetic; for example,
                    // 25 edges give 25 * 16 = 400.
                    return (SIZE_T)((uint)this.Count * (uint)sizeOfItem);
                }
            }
            [CFviDescription("P:FVIL.Edge.CFviEdgeResultI32.SizeOfItem")]
            [ReadOnly(true)]
            [Category("Parameter")]
            [XmlIgnore]
            public		virtual		SIZE_T			SizeOfItem
            {
                get
                {
                    // A fixed per-item size used by Size; it does not query the native object.
                    return (SIZE_T)16;
                }
            }
            #endregion

            #region Access methods
            [XmlIgnore]
            [Category("Parameter")]
            [Browsable(false)]
            [ReadOnly(true)]
            public		virtual		F_EDGE			this[int index]
            {
                // Both accessors accept only 0 <= index < Count and otherwise throw CFviException
                // with ERR_PARAMETER; with Count 4, both -1 and 4 throw. Access goes straight to
                // the native buffer through Address, so the setter changes the stored edge in
                // place.
                get	{ var n = this.Count; if (0 <= index && index < n) { var p = this.Address; return p[index]; } else throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::default::get"); }
                set	{ var n = this.Count; if (0 <= index && index < n) { var p = this.Address; p[index] = value; } else throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::default::set"); }
            }
            public		virtual		IEnumerator		GetEnumerator()
            {
                // The enumerator receives Address and the current Count, so items added or removed
                // afterwards do not change its length.
                return new FVIL.F_EDGE_Enumerator(Address, Count);
            }
            public		virtual		IEnumerator<F_EDGE>		GetEnumeratorExplicit()
            {
                return new FVIL.F_EDGE_Enumerator(Address, Count);
            }
            /// <summary>
            /// This explicit interface implementation is what foreach uses over
            /// IEnumerable&lt;F_EDGE&gt;, as in WriteXml and AddRange.
            /// </summary>
            IEnumerator<F_EDGE>		IEnumerable<F_EDGE>.GetEnumerator()
            {
                return this.GetEnumeratorExplicit();
            }
            #endregion

            #region Conversion
            /// <summary>
            /// Copies item by item through the bounds-checked indexer into a list pre-sized to
            /// Count; ToArray does the same into an array.
            /// </summary>
            public		virtual		List<F_EDGE>	ToList()
            {
                var	n		= this.Count;
                var	list	= new List<F_EDGE>(n);
                for (var i = 0; i < n; i++)
                {
                    F_EDGE	item	= this[i];
                    list.Add(item);
                }
                return list;
            }
            public		virtual		F_EDGE[]	ToArray()
            {
                var	n		= this.Count;
                var	items	= new F_EDGE[n];
                for (var i = 0; i < n; i++)
                {
                    F_EDGE	item	= this[i];
                    items[i]	= item;
                }
                return items;
            }
            #endregion

            #region Conversion
            public		virtual		object		ConvertFrom(object src)
            {
                // Delegates to CopyFrom and returns its result unchanged.
                return this.CopyFrom(src);
            }
            #endregion

            #region Member methods
            public		virtual		void			AddRange(IEnumerable<F_EDGE> /* const */ src)
            {
                // When src is this list, it is copied to an array first. After Resize, enumerating
                // this list would cover the grown Count, including the slots being filled.
                if (ReferenceEquals(src, this)) src = this.ToArray();
                var	index	= this.Count;
                // The source size is taken before Resize, so the new Count is the old Count plus
                // the number of source items. For Count 3 and 2 source items, the list grows to 5
                // and writing starts at index 3.
                var	size	= src.GetSize().Int32;
                this.Resize(size + index);
                // Address is read only after Resize, so the write pointer refers to the resized
                // storage.
                var	dst	= this.Address + index;
                foreach (var item in src)
                {
                    dst[0]	= item;
                    var	p	= dst + 1;
                    dst	= p;
                }
            }
            /// <summary>
            /// Returns the ascending indexes of the items that satisfy match. A zero Address yields
            /// an empty list without calling match.
            /// </summary>
            public		virtual		List<int>		FindIndex(Predicate<F_EDGE> match)
            {
                var	n		= this.Count;
                var	list	= new List<int>(n);
                var	p		= this.Address;
                if (p != System.IntPtr.Zero)
                {
                    for (var i = 0; i < n; i++)
                    {
                        F_EDGE	item	= p[0];
                        if (match(item))
                        {
                            list.Add(i);
                        }
                        p	= p + 1;
                    }
                }
                return list;
            }
            public		virtual		CFviEdgeResultI32	Find(Predicate<F_EDGE> match)
            {
                var	n		= this.Count;
                var	hit	= 0;
                // The result is sized for the worst case of n hits, filled in source order, then
                // shrunk with Resize(hit). For 5 items of which 2 match, it goes from 5 slots to
                // 2.
                var	list	= new CFviEdgeResultI32();
                list.Resize(n);
                var	src		= this.Address;
                var	dst		= list.Address;
                if (src != System.IntPtr.Zero && 0 < n)
                {
                    // The counter only counts the remaining items; src itself walks forward, so
                    // the hits keep their source order.
                    for (var i = n; 0 < i; --i)
                    {
                        F_EDGE	item	= src[0];
                        if (match(item))
                        {
                            F_EDGE	wk;
                            wk	= src[0];
                            dst[0]	= wk;
                            var	p	= dst + 1;
                            dst	= p;
                            hit++;
                        }
                        src	= src + 1;
                    }
                }
                list.Resize(hit);
                return list;
            }
            public		virtual		CFviEdgeResultI32	GetRange(IEnumerable<int> /* const */ indexes)
            {
                // The result length equals the number of indexes. Each index goes through the
                // indexer, so an out-of-range index throws, and a repeated index copies the same
                // edge again in the given order.
                var	n		= indexes.GetSize().Int32;
                var	list	= new CFviEdgeResultI32();
                list.Resize(n);
                var	dst		= list.Address;
                F_EDGE	item;
                foreach (var src in indexes)
                {
                    item	= this[src];
                    dst[0]	= item;
                    var	p	= dst + 1;
                    dst	= p;
                }
                return list;
            }
            public		virtual		CFviEdgeResultI32	GetRange(int index, int count)
            {
                if (count < 0)
                {
                    throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::GetRange");
                }
                // Accepts only index >= 0 and index + count <= Count, written as index < Count + 1
                // - count. With Count 10 and count 3, index 7 is the last accepted. With count 0,
                // index may equal Count and an empty list is returned.
                if (index < 0 || this.Count + (1 - count) <= index)
                {
                    throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::GetRange");
                }
                var	list	= new CFviEdgeResultI32();
                if (0 < count)
                {
                    var	p	= Address;
                    p	= p.at(index);
                    // A temporary CFviEdgeResultI32 is built over count items starting at p,
                    // copied into the result with CopyFrom, and disposed when the using statement
                    // ends.
                    using (var	wk	= new CFviEdgeResultI32(p, count, true))
                    list.CopyFrom(wk);
                }
                return list;
            }
            /// <summary>
            /// Supported keys are x, y, q and mag, compared by subtracting the fields; descending
            /// order swaps the operands. Any other key throws CFviException with ERR_PARAMETER.
            /// </summary>
            public		virtual		List<int>		Ordering(string key, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ascending)
            {
                if (key == "x")
                {
                    return ascending ? this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value1.x - value2.x; }) : this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value2.x - value1.x; });
                }
                if (key == "y")
                {
                    return ascending ? this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value1.y - value2.y; }) : this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value2.y - value1.y; });
                }
                if (key == "q")
                {
                    return ascending ? this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value1.q - value2.q; }) : this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value2.q - value1.q; });
                }
                if (key == "mag")
                {
                    return ascending ? this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value1.mag - value2.mag; }) : this.Ordering(delegate(F_EDGE value1, F_EDGE value2) { return value2.mag - value1.mag; });
                }
                throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::Ordering");
            }
            /// <summary>
            /// Computes each item's rank, meaning the position it takes after sorting, by comparing
            /// every pair once. For i &lt; j, the counter of the item that compare places later is
            /// raised, and a tie raises j's counter, so equal items keep their original order.
            /// Example with x values [5, 2, 8] ascending: pair (0,1) gives 3 &gt; 0, so ret[0]
            /// becomes 1; pairs (0,2) and (1,2) each raise ret[2], giving ranks [1, 0, 2]. This
            /// takes n(n-1)/2 comparisons, and a zero Address returns an empty list.
            /// </summary>
            public		virtual		List<int>		Ordering(Comparison<F_EDGE> /* const */ compare)
            {
                var	n		= this.Count;
                var	ret		= new List<int>(n);
                var	pSrc	= this.Address;
                if (pSrc != System.IntPtr.Zero)
                {
                    #region initialize
                    // Fills n zero counters, so the increments below can address any position.
                    for (var value1 = n; value1 > 0; value1--)
                    {
                        ret.Add(0);
                    }
                    #endregion
                    for (var index1 = 0; index1 < (n - 1); ++index1)
                    {
                        for (var index2 = index1 + 1; index2 < n; ++index2)
                        {
                            F_EDGE	value2	= pSrc[index2];
                            F_EDGE	value1	= pSrc[index1];
                            if (compare(value1, value2) > 0)
                            {
                                int	r	= ++ret[index1];
                            }
                            else
                            {
                                int	r	= ++ret[index2];
                            }
                        }
                    }
                }
                return ret;
            }
            /// <summary>
            /// Places item i of this list at position ordinal[i] in a new list, which is the form
            /// Ordering returns. Continuing the example, ranks [1, 0, 2] applied to [5, 2, 8] give
            /// [2, 5, 8].
            /// </summary>
            public		virtual		CFviEdgeResultI32	Sort(IEnumerable<int> /* const */ ordinal)
            {
                int	n		= ordinal.GetSize().Int32;
                if (Count != n)
                {
                    throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::Sort");
                }
                var	ret	= new CFviEdgeResultI32();
                ret.Resize(n);
                var	pSrc	= Address;
                var	pDst	= ret.Address;
                F_EDGE	value;
                foreach (int index in ordinal)
                {
                    // The unsigned cast makes negative entries fail the same test as entries of n
                    // or more.
                    if ((uint)index >= (uint)n)
                    {
                        throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::Sort");
                    }
                    value		= pSrc[0];
                    pDst[index]	= value;
                    pSrc		= pSrc + 1;
                }
                return ret;
            }
            /// <summary>
            /// Uses the same keys and comparisons as Ordering(key, ascending). It returns a new
            /// sorted list and leaves this one unchanged.
            /// </summary>
            public		virtual		CFviEdgeResultI32	Sort(string key, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ascending)
            {
                if (key == "x")
                {
                    return ascending ? this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value1.x - value2.x; }) : this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value2.x - value1.x; });
                }
                if (key == "y")
                {
                    return ascending ? this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value1.y - value2.y; }) : this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value2.y - value1.y; });
                }
                if (key == "q")
                {
                    return ascending ? this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value1.q - value2.q; }) : this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value2.q - value1.q; });
                }
                if (key == "mag")
                {
                    return ascending ? this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value1.mag - value2.mag; }) : this.Sort(delegate(F_EDGE value1, F_EDGE value2) { return value2.mag - value1.mag; });
                }
                throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::Sort");
            }
            public		virtual		CFviEdgeResultI32	Sort(Comparison<F_EDGE> /* const */ compare)
            {
                // Sorting is rank computation followed by placement, so it costs the same n(n-1)/2
                // comparisons as Ordering.
                var	ordinal	= this.Ordering(compare);
                return this.Sort(ordinal);
            }
            /// <summary>
            /// Cuts the list at the given indexes, which act as separators and are left out of
            /// every part. Count is appended as a final boundary and the boundaries are sorted, so
            /// input order does not matter. Example with Count 10 and indexes {3, 6}: the parts are
            /// items 0-2, 4-5 and 7-9. Empty parts, such as those from adjacent separators or
            /// separator 0, are skipped.
            /// </summary>
            public		virtual		List<CFviEdgeResultI32>	 Split(IEnumerable<int> /* const */ indexes)
            {
                var	list	= new List<CFviEdgeResultI32>();
                var	edges	= new List<int>(indexes);
                edges.Add(this.Count);
                edges.Sort();
                var	prev	= 0;
                int	current;
                foreach (var index in edges)
                {
                    current		= index - prev;
                    if (0 < current)
                    {
                        var	dst	= this.GetRange(prev, current);
                        list.Add(dst);
                    }
                    // The next part starts one past the separator, which is why separator items
                    // are dropped.
                    prev	= index + 1;
                }
                return list;
            }

            #endregion

            #region Statistics
            /// <summary>
            /// Collects the named field (x, y, mag or q) of every item as doubles and passes the
            /// list to Statistics.Update. An unknown name throws CFviException with ERR_PARAMETER.
            /// When Address is null, a Statistics object is returned without Update having run.
            /// </summary>
            public		virtual		unsafe Statistics			GetStatistics(string name)
            {
                var	statistics	= new Statistics();
                var	list		= new List<double>();
                var	pSrc		= (F_EDGE*)this.Address.ToPointer();
                var	n			= this.Count;
                if (name == "x")
                {
                    if (pSrc != null)
                    {
                        for (var i = n; 0 < i; --i)
                        {
                            list.Add(pSrc->x);
                            pSrc	= pSrc + 1;
                        }
                        statistics.Update(list);
                    }
                }
                else if (name == "y")
                {
                    if (pSrc != null)
                    {
                        for (var i = n; 0 < i; --i)
                        {
                            list.Add(pSrc->y);
                            pSrc	= pSrc + 1;
                        }
                        statistics.Update(list);
                    }
                }
                else if (name == "mag")
                {
                    if (pSrc != null)
                    {
                        for (var i = n; 0 < i; --i)
                        {
                            list.Add(pSrc->mag);
                            pSrc	= pSrc + 1;
                        }
                        statistics.Update(list);
                    }
                }
                else if (name == "q")
                {
                    if (pSrc != null)
                    {
                        for (var i = n; 0 < i; --i)
                        {
                            list.Add(pSrc->q);
                            pSrc	= pSrc + 1;
                        }
                        statistics.Update(list);
                    }
                }
                else
                {
                    throw new CFviException(ResultCode.ERR_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::GetStatistics");
                }
                return statistics;
            }
            #endregion
        }
        #endregion
    }
}
namespace FVIL
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using FVIL;
    using FVIL.Edge;
    using braderio;

    #region class F_EDGE_Enumerator
    /// <summary>
    /// Enumerates a fixed-length run of F_EDGE records through a pointer it does not own, so its
    /// Dispose releases nothing. It reads the list's storage directly, so the list should not be
    /// resized or disposed while enumeration is in progress.
    /// </summary>
    internal	class F_EDGE_Enumerator : IEnumerator<F_EDGE>
    {
        public		F_EDGE_PTR		Body;
        public			int			Length;
        public			int			Index;
        public			F_EDGE_Enumerator(F_EDGE_PTR body, int length)
        {
            this.Body	= body;
            this.Length	= length;
            // Index starts one before the first item, so the first MoveNext brings it to 0.
            this.Index	= -1;
        }

        #region Destructor
        protected	virtual		void		Dispose(bool disposing)
        {
            if (disposing)
            {
            }
            else
            {
            }
        }
        void	_FreeManaged()
        {
        }
        #endregion

        #region IEnumerable
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public		virtual		bool		MoveNext()
        {
            // Advances first, then reports whether Index lies within 0..Length-1; with Length 0,
            // the first call returns false.
            return (0 <= ++Index && Index < Length);
        }
        public		virtual		void		Reset()
        {
            Index	= -1;
        }
        #endregion

        #region IEnumerator<T>
        [XmlIgnore]
        [ReadOnly(true)]
        F_EDGE		IEnumerator<F_EDGE>.Current	{ get { return Body[Index]; } }
        #endregion

        #region Access methods
        [XmlIgnore]
        [ReadOnly(true)]
        public		virtual		object		Current
        {
            get { return Body[Index]; }
        }
        #endregion

        /// <summary>
        /// Releases the resources associated with the current object.
        /// </summary>
        #region IDisposable
        public		void					Dispose()
        {
            Dispose(true);
            // Dispose(true) does nothing here; suppressing finalization has no effect because the
            // class declares no finalizer.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
    #endregion
}
