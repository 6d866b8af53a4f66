/*
 * Enumerates Length points through a DPNT_T_ARRAY pointer, starting before the first item, as
 * IEnumerator requires.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace FVIL
{
	internal class DPNT_T_ARRAY_EX : IEnumerator<braderio.DPNT_T>
	{
		public braderio.DPNT_T_PTR Body;

		public System.Int32 Length;

		public System.Int32 Index;

		public DPNT_T_ARRAY_EX(braderio.DPNT_T_PTR body, System.Int32 length)
		{
			Body = body;
			Length = length;
			// Starting at -1 means the first MoveNext lands on index 0. With Length 0 that first
			// call returns false.
			Index = -1;
		}
		private void Finalize()
		{
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			int result = 0;
			// Index keeps growing after the end, and every later call returns false until Reset.
			int num = Index + 1;
			Index = num;
			System.Int32 index = num;
			if (0 <= index)
			{
				if (index < Length)
				{
					result = 1;
				}
			}
			return result != 0;
		}
		public virtual void Reset()
		{
			Index = -1;
		}
		[XmlIgnore]
		[ReadOnly(true)]
		braderio.DPNT_T IEnumerator<braderio.DPNT_T>.Current
		{
			get
			{
				// Current does no range check of its own and indexes Body with whatever Index
				// holds.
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
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}
		public void Dispose()
		{
			// The enumerator holds no memory of its own, so disposing it leaves the points
			// untouched.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
