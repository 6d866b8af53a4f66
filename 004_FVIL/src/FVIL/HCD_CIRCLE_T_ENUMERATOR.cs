/*
 * Walks a native circle buffer one record at a time for a given length, keeping the current
 * position in Index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using braderio;

namespace FVIL
{
	internal class HCD_CIRCLE_T_ENUMERATOR : IEnumerator<HCD_CIRCLE_T>
	{
		public HCD_CIRCLE_T_PTR Body;

		public int Length;

		public int Index;

		public HCD_CIRCLE_T_ENUMERATOR(HCD_CIRCLE_T_PTR body, int length)
		{
			this.Body = body;
			this.Length = length;
			this.Index = -1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			int index;
			// Index starts at -1, so the first MoveNext moves to 0; it returns true only while
			// Index stays inside the length.
			int num = this.Index + 1;
			this.Index = num;
			index = ((0 > num || num >= this.Length) ? 0 : 1);
			return (byte)index != 0;
		}

		public virtual void Reset()
		{
			this.Index = -1;
		}

		[XmlIgnore, ReadOnly(true)]
		HCD_CIRCLE_T IEnumerator<HCD_CIRCLE_T>.Current
		{
			get
			{
				// No range check is done here, so Current is meaningful only after MoveNext has
				// returned true.
				return this.Body[this.Index];
			}
		}

		[XmlIgnore, ReadOnly(true)]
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
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
