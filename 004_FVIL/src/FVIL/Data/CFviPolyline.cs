/*
 * Wraps a polyline whose points and closed flag live in a native body reached through the Body
 * pointer, and exposes it as an enumerable of CFviPoint with copying, comparison and two
 * serialization paths. Count, Resize, Clear and Close all read or write that native body directly
 * rather than a managed copy of the points. XML writing emits AllocateOption, Close and an Item
 * element holding each point, and reading expects the same order; binary serialization adds the
 * points as a "Data" array and the flag as "Close". CopyFrom accepts another polyline or an
 * enumerable one of several Module1 copiers understands, resizing the native body first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace FVIL.Data
{
    [Serializable]
    public partial class CFviPolyline : CFviDataObject, IEnumerable<CFviPoint>, ISerializable, IXmlSerializable
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviPolyline(IntPtr body)
            : base(body)
        {
        }

        /// <summary>
        /// Reinterprets Body as the native polyline pointer without checking it, so callers need a
        /// live non-zero body.
        /// </summary>
        internal unsafe FVCL.Data.CFvPolyline* _fvcl()
        {
            return (FVCL.Data.CFvPolyline*)Body.ToPointer();
        }

        internal void _Constructor()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            string text = "AllocateOption";
            int num = (int)Module1.ReadXmlElement(reader, text, typeof(int));
            AllocateOption = num;
            string text2 = "Close";
            bool b = (bool)Module1.ReadXmlElement(reader, text2, typeof(bool));
            Close = b;
            // Without an Item element the current points are kept; an empty Item clears them.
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
                    List<CFviPoint> list = new List<CFviPoint>();
                    // Points are read until the closing Item tag; each DeserializePoint call is expected to
                    // consume one point element, otherwise this loop would not advance.
                    if (reader.NodeType != XmlNodeType.EndElement)
                    {
                        do
                        {
                            CFviPoint cFviPoint = Module1.DeserializePoint(reader);
                            list.Add(cFviPoint);
                        }
                        while (reader.NodeType != XmlNodeType.EndElement);
                    }
                    // A List is not a polyline, so CopyFrom takes its enumerable branch and
                    // resizes the native body to the number of points read.
                    CopyFrom(list);
                    list.Clear();
                    reader.ReadEndElement();
                }
            }
            return true;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            CFviPoint[] array = this.ToArray();
            info.AddValue("Data", array);
            info.AddValue("Close", Close);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // Consumes the wrapper start and end tags around the fields that _ReadElement reads.
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            Module1.WriteXmlElement(writer, "AllocateOption", AllocateOption);
            Module1.WriteXmlElement(writer, "Close", Close);
            writer.WriteStartElement("Item");
            // The finally block disposes the enumerator even when serializing a point throws.
            IEnumerator<CFviPoint> enumerator = ((IEnumerable<CFviPoint>)this).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    CFviPoint current = enumerator.Current;
                    CFviPoint o = current;
                    Module1.Serialize(writer, o, null, null);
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

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        private void ReleaseBody()
        {
            if (!(Body == IntPtr.Zero))
            {
                Clear();
            }
        }

        /// <summary>
        /// Number returned by GetDataID for this data kind.
        /// </summary>
        public const int DataID = 17;

        public override int GetDataID()
        {
            return DataID;
        }

        public override object Clone()
        {
            // Copies points and Close into a new polyline through CopyFrom's same-type branch.
            CFviPolyline cFviPolyline = new CFviPolyline();
            cFviPolyline.CopyFrom(this);
            return cFviPolyline;
        }

        public override object CopyFrom(object @object)
        {
            bool val = true;
            // Copying an object onto itself returns at once, without resizing or rewriting its
            // points.
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            int num;
            // Same-type branch: base data, then size, then each point by index, then Close; for
            // example a 3-point source resizes this to 3 and copies indices 0, 1 and 2.
            if (GetType().IsInstanceOfType(@object) == val)
            {
                base.CopyFrom(@object);
                CFviPolyline cFviPolyline = (CFviPolyline)@object;
                Resize(cFviPolyline.Count);
                num = 0;
                if (0 < Count)
                {
                    do
                    {
                        CFviPoint cFviPoint = cFviPolyline[num];
                        this[num] = cFviPoint;
                        num++;
                    }
                    while (num < Count);
                }
                Close = cFviPolyline.Close;
            }
            else
            {
                // For other enumerables the body is resized to the item count and the copiers are
                // tried in turn, stopping at the first that returns true. If none accepts the
                // items, or the object is not enumerable, the base CopyFrom handles it.
                if (typeof(IEnumerable).IsInstanceOfType(@object))
                {
                    int num2 = Module1.CountItems((IEnumerable)@object);
                    Resize(num2);
                    if (Module1.CopyFviPointToPolyline(@object, this) || Module1.CopyDPntToPolyline(@object, this) || Module1.CopyPntToPolyline(@object, this) || Module1.CopyPointToPolyline(@object, this) || Module1.CopyPointFToPolyline(@object, this) || Module1.CopyEdgeDataToPolyline(@object, this))
                    {
                        return this;
                    }
                }
                base.CopyFrom(@object);
            }
            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviPolyline ope1, CFviPolyline ope2)
        {
            // Two null references are equal and a null left side never equals a non-null right
            // side; otherwise Equals decides.
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviPolyline ope1, CFviPolyline ope2)
        {
            return !(ope1 == ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // Returns false for null or an object that is neither this runtime type nor a subtype,
            // then compares Close, Count and each point in order before asking the base class; any
            // exception during the comparison yields false.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            try
            {
                CFviPolyline cFviPolyline = (CFviPolyline)@object;
                if (Close != cFviPolyline.Close)
                {
                    return false;
                }
                if (Count != cFviPolyline.Count)
                {
                    return false;
                }
                int num = 0;
                while (num < cFviPolyline.Count)
                {
                    CFviPoint cFviPoint = cFviPolyline[num];
                    if (this[num] != cFviPoint)
                    {
                        return false;
                    }
                    num++;
                }
                return base.Equals(@object);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Every polyline hashes to the same value, so equal polylines always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        public virtual unsafe void Resize(int size)
        {
            // Asks the native side to change the point count; a failed allocation throws
            // CFviException with FAILED_TO_ALLOCATE.
            if (!Module1.ResizePolyline((FVCL.Data.CFvPolyline*)Body.ToPointer(), (uint)size))
            {
                throw new CFviException(FVIL.ErrorCode.FAILED_TO_ALLOCATE, "FVIL::Data::CFviPolyline::Resize");
            }
        }

        public virtual unsafe void Clear()
        {
            // Resizes to zero and ignores the native result, so unlike Resize it never throws on a
            // failed resize.
            Module1.ResizePolyline((FVCL.Data.CFvPolyline*)Body.ToPointer(), 0u);
        }

        [Category("Parameter")]
        [ReadOnly(true)]
        [XmlIgnore]
        [CFviDescription("P:FVIL.Data.CFviPolyline.Count")]
        public virtual unsafe int Count
        {
            get
            {
                // Read from the native body on every access, so loops that test Count on each step
                // see changes made to the body.
                return (int)Module1.GetCount((FVCL.Data.CFvPolyline*)Body.ToPointer());
            }
        }

        public virtual IEnumerator GetEnumerator()
        {
            // Both enumerator methods fix the length at the Count read when the enumerator is
            // created.
            return new BasicIEnumerator(this, Count);
        }

        public virtual IEnumerator<CFviPoint> GetEnumeratorExplicit()
        {
            return new BasicIEnumerator(this, Count);
        }

        IEnumerator<CFviPoint> IEnumerable<CFviPoint>.GetEnumerator()
        {
            return this.GetEnumeratorExplicit();
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviPolyline.Close")]
        public virtual unsafe bool Close
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The flag is an int at a fixed offset inside the native body; only the value 1
                // reads as true, and the setter writes 1 or 0.
                return *(int*)((IntPtr)Body.ToPointer() + 12) == 1;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int value2;
                if (!value)
                {
                    value2 = 0;
                }
                else
                {
                    value2 = 1;
                }
                int value3 = value2;
                *(int*)((IntPtr)Body.ToPointer() + 12) = value3;
            }
        }

        public virtual CFviPoint[] ToArray()
        {
            int num;
            // Sizes the array from Count and copies each point through the indexer; an empty
            // polyline gives an empty array.
            CFviPoint[] array = new CFviPoint[Count];
            num = 0;
            if (0 < Count)
            {
                do
                {
                    CFviPoint cFviPoint = this[num];
                    array[num] = cFviPoint;
                    num++;
                }
                while (num < Count);
            }
            return array;
        }

        public virtual List<CFviPoint> ToList()
        {
            int num;
            // Same copy as ToArray into a list whose capacity is set to Count up front.
            List<CFviPoint> list = new List<CFviPoint>(Count);
            num = 0;
            if (0 < Count)
            {
                do
                {
                    CFviPoint cFviPoint = this[num];
                    list.Add(cFviPoint);
                    num++;
                }
                while (num < Count);
            }
            return list;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On explicit disposal the native points are cleared first, and the finally block
            // disposes the base class even if clearing throws; from a finalizer only the base
            // class runs, and the points are not touched here.
            if (disposing)
            {
                try
                {
                    ReleaseBody();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }
    }
}

namespace FVIL
{
    /// <summary>
    /// Index starts at -1 so the first MoveNext lands on 0; Length is taken once from the caller
    /// and not refreshed.
    /// </summary>
    internal class BasicIEnumerator : IEnumerator<Data.CFviPoint>
    {
        public BasicIEnumerator(Data.CFviPolyline body, int length)
        {
            Body = body;
            Length = length;
            Index = -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // For Length 2, calls return true at indices 0 and 1 and false at 2; later calls keep
            // incrementing and stay false.
            int index = unchecked(Index + 1);
            Index = index;
            byte result = (byte)((0 <= index && index < Length) ? 1 : 0);
            return result != 0;
        }

        public virtual void Reset()
        {
            Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        Data.CFviPoint IEnumerator<Data.CFviPoint>.Current
        {
            get
            {
                // Reads through the polyline indexer at the current Index, which is -1 before the
                // first MoveNext.
                return Body[Index];
            }
        }

        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current
        {
            get
            {
                return Body[Index];
            }
        }

        public Data.CFviPolyline Body;

        public int Length;

        public int Index;

        /// <summary>
        /// Holds nothing to release; disposing the enumerator does not dispose the polyline it
        /// walks.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
