/*
 * Walks a native array of 16-bit values through a pointer and length fixed at construction, with
 * Index starting before the first element.
 */
namespace FVIL
{
    using braderio;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Xml.Serialization;

	class USHORT_ARRAY_ENUMERATOR : 
        IEnumerator<System.UInt16>
    {
        public USHORT_PTR Body;
        public int Length;
        public int Index;

        public USHORT_ARRAY_ENUMERATOR(USHORT_PTR body,int length)
        {
            this.Body = body;
            this.Length = length;
            // -1 means before the first element, so MoveNext must be called before Current is
            // read.
            this.Index = -1;
        }

        void Initialize() { }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // Index keeps growing past the end, and MoveNext returns false each time until Reset.
            this.Index += 1;
            if (0 <= this.Index && 
                this.Index < this.Length)
            {
                return true;
            }
            return false;
        }

        public virtual void Reset() { this.Index = -1; }

        [XmlIgnore]
        [ReadOnly(true)]
        System.UInt16 IEnumerator<System.UInt16>.Current { get { return Body[this.Index]; } }

        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current { get { return Body[this.Index]; } }

        /// <summary>
        /// The enumerator holds no resources, so disposal does nothing beyond suppressing
        /// finalization.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
