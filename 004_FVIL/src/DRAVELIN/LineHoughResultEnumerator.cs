/*
 * Walks a CFviLineHoughResult by position and returns each item through the result's indexer at
 * the current Index. The item count is fixed when the enumerator is made, so later changes to the
 * result's Count are not seen.
 */
using FVCL;
using FVCL.Hough;
using FVIL;
using FVIL.Data;
using DRAVELIN.Hough;
using FVIL.Hough;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DRAVELIN
{
    internal class LineHoughResultEnumerator : IEnumerator, IEnumerator<CFviLineHoughData>, IDisposable
    {
        public CFviLineHoughResult Body;

        public int Length;

        public int Index;

        public LineHoughResultEnumerator(CFviLineHoughResult body, int length)
        {
            Body = body;
            Length = length;
            // Starts before the first item; MoveNext pre-increments.
            Index = -1;
        }

        private void _Destructor()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // With Length 3, successive calls move Index to 0, 1 and 2 and return true, then to 3
            // and return false. A Length of zero or less returns false on the first call.
            int num = ++Index;
            return 0 <= num && num < Length;
        }

        public virtual void Reset()
        {
            // Resetting to -1 lets the next MoveNext land on item 0 again.
            Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        CFviLineHoughData IEnumerator<CFviLineHoughData>.Current
        {
            get
            {
                return Body[Index];
            }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        public virtual object Current
        {
            get
            {
                return Body[Index];
            }
        }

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
