/*
 * Walks the points of a CFviGdiPoints by position, reading each one through its indexer when
 * Current is read. Length is fixed when the enumerator is created, so points added or removed
 * later do not change the bounds MoveNext checks. Index starts at -1, so MoveNext must run before
 * Current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using FVIL.GDI;
using FVIL.Data;

namespace FVIL {
			internal class CFviGdiPointsEnumerator : IEnumerator<CFviPoint>
			{
				public CFviGdiPoints Body;
				public int Length;
				public int Index;

				public CFviGdiPointsEnumerator(CFviGdiPoints body, int length)
				{
					Body = body;
					Length = length;
					Index = -1;
				}

				private void _Destructor()
				{
				}

				[return: MarshalAs(UnmanagedType.U1)]
				public virtual bool MoveNext()
				{
					int xindex;

					xindex = Index + 1;
					Index = xindex;
					return 0 <= xindex && xindex < Length;
				}

				public virtual void Reset()
				{
					Index = -1;
				}

				[XmlIgnore]
				[ReadOnly(true)]
				CFviPoint IEnumerator<CFviPoint>.Current => Body[Index];

				[XmlIgnore]
				[ReadOnly(true)]
				public virtual object Current => Body[Index];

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
