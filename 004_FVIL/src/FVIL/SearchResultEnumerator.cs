/*
 * Enumerates F_SEARCH_RESULT records straight from a native buffer, given as a pointer and a
 * length, without copying them. Index starts before the first record and MoveNext advances it.
 * Current reads the record at Index, so it is valid only after MoveNext has returned true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using braderio;

namespace FVIL
{
	internal class SearchResultEnumerator : IEnumerator<F_SEARCH_RESULT>
	{
		public SearchResultEnumerator(F_SEARCH_RESULT_PTR body, int length)
		{
			this.Body = body;
			this.Length = length;
			this.Index = -1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			int index = this.Index + 1;
			this.Index = index;
			// Index keeps climbing past the end, so every later call returns false until Reset.
			return 0 <= index && index < this.Length;
		}

		public virtual void Reset()
		{
			this.Index = -1;
		}

		[ReadOnly(true)]
		[XmlIgnore]
		F_SEARCH_RESULT IEnumerator<F_SEARCH_RESULT>.Current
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

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			// Only the pointer and counters are held, so disposing releases nothing and leaves
			// Body untouched.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public F_SEARCH_RESULT_PTR Body;

		public int Length;

		public int Index;
	}
}
