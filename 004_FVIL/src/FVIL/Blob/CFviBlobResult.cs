/*
 * Wraps a native blob result reached through the Body pointer and exposes its blobs as
 * CFviBlobData objects by number, by enumeration, as a list, and through parent, child and sibling
 * links. Each link method creates an empty CFviBlobData, lets a Module1 call fill that object's
 * native body, and on failure throws a CFviException carrying the error code read from this
 * result's native object. XML reading and writing cover only AllocateOption. Dispose releases the
 * result before the base class cleans up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using braderio;
using FVCL.Blob;
using FVIL.Data;

namespace FVIL.Blob
{
    [Serializable]
    public partial class CFviBlobResult : CFviDataObject, IEnumerable<CFviBlobData>, IXmlSerializable
    {
        /// <summary>
        /// Returned by GetDataID to identify this data type.
        /// </summary>
        public const Int32 DataID = 1101;

        internal void _Constructor()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviBlobResult(IntPtr body)
            : base(body)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            base._Deserialize(info, context);
        }

        /// <summary>
        /// Reads only the AllocateOption element and always reports success; ReadXml wraps it
        /// between the start and end of the outer element.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            Int32 value;
            String name = "AllocateOption";
            value = (Int32)Module1.ReadXmlElement(reader, name, typeof(Int32));
            this.AllocateOption = value;
            return true;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement();
            this._ReadElement(reader);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes the single element that _ReadElement expects, so a written result can be read
        /// back by ReadXml.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            Module1.WriteXmlElement(writer, "AllocateOption", this.AllocateOption);
        }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public override Int32 GetDataID()
        {
            return DataID;
        }

        /// <summary>
        /// Builds a new result with the parameterless constructor and copies this one's data into
        /// it with CopyFrom.
        /// </summary>
        public override Object Clone()
        {
            var ret = new CFviBlobResult();
            ret.CopyFrom(this);
            return ret;
        }

        public static Boolean operator == (CFviBlobResult ope1, CFviBlobResult ope2)
        {
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static Boolean operator != (CFviBlobResult ope1, CFviBlobResult ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// A constant hash so any two results that Equals treats as equal share a hash code.
        /// </summary>
        public override Int32 GetHashCode()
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

        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual CFviBlobData this[UInt32 blobno]
        {
            // Errors from GetData are rethrown with the same error code but with this indexer's
            // location string.
            get
            {
                CFviBlobData ret;
                try
                {
                    ret = GetData(blobno);
                }
                catch (CFviException ocfviex)
                {
                    throw new CFviException(ocfviex.ErrorCode, "FVIL::Blob::CFviBlobResult::default::get");
                }
                return ret;
            }
        }

        /// <summary>
        /// The enumerator is handed the raw native pointer, so it reads the native result directly
        /// rather than through this wrapper.
        /// </summary>
        public virtual unsafe IEnumerator GetEnumerator()
        {
            IntPtr body = this.Body;
            return new CFviBlobDataEnumerator(((FVCL.Blob.CFvBlobResult*)body.ToPointer()));
        }


        public virtual unsafe IEnumerator<CFviBlobData> GetEnumeratorExplicit()
        {
            IntPtr body = this.Body;
            return new CFviBlobDataEnumerator(((FVCL.Blob.CFvBlobResult*)body.ToPointer()));
        }


        IEnumerator<CFviBlobData> IEnumerable<CFviBlobData>.GetEnumerator()
        {
            return this.GetEnumeratorExplicit();
        }


        /// <summary>
        /// ret.Body is read before the call so the native function writes straight into the new
        /// CFviBlobData, giving a new object on every call. The child and sibling methods below
        /// follow the same steps with their own Module1 call and location string.
        /// </summary>
        public virtual unsafe CFviBlobData GetParentData(UInt32 blobno)
        {
            var ret = new CFviBlobData();
            IntPtr body;
            IntPtr body0;
            IntPtr body1 = ret.Body;
            body = this.Body;
            if (!Module1.GetParentData(((FVCL.Blob.CFvBlobResult*)body.ToPointer()), blobno, ((FVCL.Blob.CFvBlobData*)body1.ToPointer())))
            {
                body0 = this.Body;
                throw new CFviException(Module1.GetErrorCode(((FVCL.CFvObject*)body0.ToPointer())), "FVIL::Blob::CFviBlobResult::GetParentData");
            }
            return ret;
        }


        public virtual unsafe CFviBlobData GetChildData(UInt32 blobno)
        {
            var ret = new CFviBlobData();
            IntPtr body;
            IntPtr body0;
            IntPtr body1 = ret.Body;
            body = this.Body;
            if (!Module1.GetChildData(((FVCL.Blob.CFvBlobResult*)body.ToPointer()), blobno, ((FVCL.Blob.CFvBlobData*)body1.ToPointer())))
            {
                body0 = this.Body;
                throw new CFviException(Module1.GetErrorCode(((FVCL.CFvObject*)body0.ToPointer())), "FVIL::Blob::CFviBlobResult::GetChildData");
            }
            return ret;
        }


        public virtual unsafe CFviBlobData GetNextSiblingData(UInt32 blobno)
        {
            var ret = new CFviBlobData();
            IntPtr body;
            IntPtr body0;
            IntPtr body1 = ret.Body;
            body = this.Body;
            if (!Module1.GetNextSiblingData(((FVCL.Blob.CFvBlobResult*)body.ToPointer()), blobno, ((FVCL.Blob.CFvBlobData*)body1.ToPointer())))
            {
                body0 = this.Body;
                throw new CFviException(Module1.GetErrorCode(((FVCL.CFvObject*)body0.ToPointer())), "FVIL::Blob::CFviBlobResult::GetNextSiblingData");
            }
            return ret;
        }


        public virtual unsafe CFviBlobData GetBackSiblingData(UInt32 blobno)
        {
            var ret = new CFviBlobData();
            IntPtr body;
            IntPtr body0;
            IntPtr body1 = ret.Body;
            body = this.Body;
            if (!Module1.GetBackSiblingData(((FVCL.Blob.CFvBlobResult*)body.ToPointer()), blobno, ((FVCL.Blob.CFvBlobData*)body1.ToPointer())))
            {
                body0 = this.Body;
                throw new CFviException(Module1.GetErrorCode(((FVCL.CFvObject*)body0.ToPointer())), "FVIL::Blob::CFviBlobResult::GetBackSiblingData");
            }
            return ret;
        }


        /// <summary>
        /// Capacity is preset from Count, and the guard keeps the do-while from calling GetData(0)
        /// on an empty result. Count is read again on each pass; with Count 3, GetData gets 0, 1
        /// and 2.
        /// </summary>
        public virtual List<CFviBlobData> ToList()
        {
            UInt32 no;
            var ret = new List<CFviBlobData>((Int32)this.Count);
            no = 0;
            if (0U < this.Count)
            {
                do
                {
                    ret.Add(this.GetData(no));
                }
                while (++no < this.Count);
            }
            return ret;
        }


        public virtual List<CFviBlobData> GetList()
        {
            return this.GetList(null);
        }

        /// <summary>
        /// Raw native pointer for internal callers, taken from Body at the moment of the call.
        /// </summary>
        internal unsafe FVCL.Blob.CFvBlobResult* _fvcl()
        {
            IntPtr body = this.Body;
            return (FVCL.Blob.CFvBlobResult*)body.ToPointer();
        }


        /// <summary>
        /// When disposing, the finally block makes base.Dispose(true) run even if ReleaseResult
        /// throws; a call with false skips ReleaseResult and goes straight to base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean A_0)
        {
            if (A_0)
            {
                try
                {
                    this.ReleaseResult();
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
