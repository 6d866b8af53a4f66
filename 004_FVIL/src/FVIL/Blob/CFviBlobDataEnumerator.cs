/*
 * Walks a snapshot of blob numbers. The constructor copies the UINT_ARRAY into a list, and each
 * read of Current builds a fresh CFviBlobData from the shared handle and the number at Index.
 * Index starts at -1, so MoveNext must run before Current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using braderio;

namespace FVIL.Blob {
			/// <exclude/>
			internal partial class CFviBlobDataEnumerator : IEnumerator<CFviBlobData>
			{
				public FHANDLE Handle;
				public List<UInt32> Numbers;
				public Int32 Index;

				public CFviBlobDataEnumerator(FHANDLE handle, UINT_ARRAY numbers)
				{
					Handle = handle;
					Numbers = new List<UInt32>();
					int Count = numbers.Count;
					for(int index=0;index<Count;index++)
					{
						Numbers.Add(numbers[index]);
					}
					Index = -1;
				}

				private void _Destructor()
				{
				}

				[return: MarshalAs(UnmanagedType.U1)]
				public virtual bool MoveNext()
				{
					Int32 xindex;

					// Index advances on every call, even past the end. With two numbers, three
					// calls return true, true, then false.
					xindex = Index + 1;
					Index = xindex;
					return 0 <= xindex && xindex < Numbers.Count;
				}

				public virtual void Reset()
				{
					Index = -1;
				}

				CFviBlobData IEnumerator<CFviBlobData>.Current => new CFviBlobData(Handle, Numbers[Index]);

				public virtual Object Current => new CFviBlobData(Handle, Numbers[Index]);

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
