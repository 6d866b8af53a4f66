/*
 * Steps through PNT_T values behind a pointer and length captured at creation, with Index starting
 * before the first element. MoveNext advances Index and reports whether it is inside 0..Length-1,
 * and both Current properties read Body at Index with no check of their own.
 */
using System.Collections.Generic;
using System.ComponentModel;
using braderio;
using System.Xml.Serialization;

namespace FVIL
{
    /* For internal use */

    internal class PNT_T_ARRAY_Enumerator : IEnumerator<PNT_T>
    {
        /* For internal use */

        public PNT_T_PTR Body;

        /* For internal use */

        public int Length;

        /* For internal use */

        public int Index;

        public PNT_T_ARRAY_Enumerator(PNT_T_PTR body, int length)
        {
            this.Body   = body;
            
            this.Length = length;

            // With -1 the cursor sits before the first item, so the first MoveNext lands on 0.
            this.Index  = -1;
        }

        public virtual bool MoveNext()
        {
            int index = ++this.Index;

            return ((0 <= index && index < this.Length)? (true): (false));
        }

        public virtual void Reset()
        {
            // Reset restores that starting position.
            this.Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        PNT_T IEnumerator<PNT_T>.Current
        {
            get
            {
                return this.Body[this.Index];
            }
        }

        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current
        {
            get
            {
                return this.Body[this.Index];
            }
        }

        /// <summary>
        /// Releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true); System.GC.SuppressFinalize(this);
        }
    }
}
