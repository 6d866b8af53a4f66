/*
 * Walks a native DEDGE_T array through a pointer and length captured at construction. Index starts
 * at -1, so the first MoveNext lands on item 0. Current reads the item at Index from the captured
 * pointer.
 */
namespace FVIL
{
    using braderio;
    using FVCL;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    internal class DEDGE_T_ARRAYEnumerator : IEnumerator<DEDGE_T>
    {
        public DEDGE_T_PTR Body;
        public int Length;
        public int Index;

        public DEDGE_T_ARRAYEnumerator(DEDGE_T_PTR body, int length)
        {
            this.Body = body;
            this.Length = length;
            this.Index = -1;
        }

        private void _Destructor()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // Index keeps increasing on every call, so once it passes Length every later call also
            // returns false until Reset sets it back to -1.
            int index = this.Index;
            index++;
            this.Index = index;
            return ((0 <= index) && (index < this.Length));
        }

        public virtual void Reset()
        {
            this.Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        DEDGE_T IEnumerator<DEDGE_T>.Current =>
            this.Body[this.Index];

        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current =>
            this.Body[this.Index];

        protected virtual void Dispose(bool isDisposing)
        {
        }

        /// <summary>
        /// Calls the virtual Dispose(true) and suppresses finalization. Neither Dispose method
        /// releases anything, because the enumerator does not own the native memory it walks.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
