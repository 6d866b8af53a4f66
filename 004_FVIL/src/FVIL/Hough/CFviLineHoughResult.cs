/*
 * Holds the output items of a line Hough run in a native container behind Body. Count is read from
 * native code and items are fetched by position through GetData. Enumeration, ToArray and ToList
 * all walk indices 0 to Count-1. XML support writes AllocateOption and then an Item element of
 * entries, reads them back in the same order and rebuilds the contents through CopyFrom; binary
 * serialization stores all items as one array under Data. Disposal clears the native contents
 * while a body still exists.
 */
using FVCL;
using FVCL.Hough;
using FVIL;
using FVIL.Data;
using DRAVELIN.Hough;
using DRAVELIN;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FVIL.Hough
{
    [Serializable]
    public partial class CFviLineHoughResult : CFviDataObject, IEnumerable<CFviLineHoughData>, IEnumerable, IXmlSerializable
    {
        public const int DataID = 1061;

        internal unsafe CFvLineHoughResult* _fvcl()
        {
            return (CFvLineHoughResult*)Body.ToPointer();
        }

        internal void _Constructor()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviLineHoughResult(IntPtr body)
            : base(body)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            // AllocateOption must come first in the stream, ahead of any Item element, which
            // matches the order WriteXml uses.
            AllocateOption = (int)FviModule.ReadXmlElement(reader, "AllocateOption", typeof(int));
            // When the next element is not Item, nothing more is read and the current contents are
            // left as they are.
            if (reader.Name == "Item")
            {
                // An empty <Item/> holds no data: the start tag is consumed and the existing
                // contents are cleared.
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement(reader.Name);
                    Clear();
                }
                else
                {
                    reader.ReadStartElement(reader.Name);
                    List<CFviLineHoughData> list = new List<CFviLineHoughData>();
                    // A non-empty Item element with no children ends here at once, and an empty
                    // list is still passed to CopyFrom.
                    if (reader.NodeType != XmlNodeType.EndElement)
                    {
                        do
                        {
                            // Each call reads one entry and must advance the reader, since the
                            // loop stops only when it reaches the Item end tag.
                            CFviLineHoughData item = FviModule.ReadLineHoughData(reader);
                            list.Add(item);
                        }
                        while (reader.NodeType != XmlNodeType.EndElement);
                    }
                    // The contents are rebuilt from the collected list in one CopyFrom call, and
                    // only then is the Item end tag consumed.
                    CopyFrom(list);
                    list.Clear();
                    reader.ReadEndElement();
                }
            }
            // Returns true on every path; read errors surface as exceptions from the reader or
            // from FviModule.
            return true;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The items are taken by ToArray at serialization time and stored as a single array.
            CFviLineHoughData[] value = ToArray();
            info.AddValue("Data", value);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // Consumes the wrapper start tag, the body and the wrapper end tag. WriteXml writes
            // only the body, because under IXmlSerializable the caller writes the wrapper element.
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            FviModule.WriteXmlElement(writer, "AllocateOption", AllocateOption);
            writer.WriteStartElement("Item");
            // The cast selects the generic enumerator, so each item arrives typed as
            // CFviLineHoughData.
            foreach (CFviLineHoughData item in (IEnumerable<CFviLineHoughData>)this)
            {
                FviModule.WriteXmlElement(writer, item, null, null);
            }
            writer.WriteEndElement();
        }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        private void _Destructor()
        {
            // Clear runs only while a native body exists.
            if (!(Body == IntPtr.Zero))
            {
                Clear();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _Destructor();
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

        public override int GetDataID()
        {
            return DataID;
        }

        public override object Clone()
        {
            CFviLineHoughResult fviLineHoughResult = new CFviLineHoughResult();
            fviLineHoughResult.CopyFrom(this);
            return fviLineHoughResult;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviLineHoughResult ope1, CFviLineHoughResult ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviLineHoughResult ope1, CFviLineHoughResult ope2)
        {
            return !(ope1 == ope2);
        }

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

        [Category("Parameter")]
        [XmlIgnore]
        [ReadOnly(true)]
        [CFviDescription("P:DRAVELIN.Hough.CFviLineHoughResult.Count")]
        public virtual unsafe int Count
        {
            get
            {
                // Read from native code on every access, not cached.
                return ((CFvLineHoughResult*)Body.ToPointer())->GetCount();
            }
        }

        public virtual IEnumerator GetEnumerator()
        {
            // Both enumerators fix Count at creation time.
            return new LineHoughResultEnumerator(this, Count);
        }

        public virtual IEnumerator<CFviLineHoughData> GetEnumeratorExplicit()
        {
            return new LineHoughResultEnumerator(this, Count);
        }

        IEnumerator<CFviLineHoughData> IEnumerable<CFviLineHoughData>.GetEnumerator()
        {
            // The generic interface routes to GetEnumeratorExplicit, so foreach over
            // IEnumerable<CFviLineHoughData> yields typed items.
            return GetEnumeratorExplicit();
        }

        public virtual CFviLineHoughData[] ToArray()
        {
            // The array is sized from Count once, while the loop rereads Count from native code on
            // each pass; a Count of 0 gives an empty array.
            CFviLineHoughData[] array = new CFviLineHoughData[Count];
            for (int i = 0; i < Count; i++)
            {
                array[i] = GetData(i);
            }
            return array;
        }

        public virtual List<CFviLineHoughData> ToList()
        {
            // Capacity is preset to Count, and items are added in index order.
            List<CFviLineHoughData> list = new List<CFviLineHoughData>(Count);
            for (int i = 0; i < Count; i++)
            {
                list.Add(GetData(i));
            }
            return list;
        }
    }
}
