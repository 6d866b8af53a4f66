/*
 * Steps through Length floats at a native address, for use by FLOAT_ARRAY. Index starts at -1,
 * before the first element. Each MoveNext advances it and succeeds while it is below Length, and
 * Current reads Body[Index] without any range check.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;


namespace FVIL
{
	//
	// このクラスは，内部からのみ使います. 2010年7月30日
	// 
	internal class FLOAT_ARRAY_Enumerator : IEnumerator<float>
	{
		#region IEnumerator implementations

		[ReadOnly(true)]
		[XmlIgnore]
		float IEnumerator<float>.Current { get { return Body[Index]; } }
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual object Current { get { return Body[Index]; } }
		/// <summary>
		/// With Length 2, successive calls give Index 0 (true), 1 (true) and 2 (false).
		/// </summary>
		public virtual bool MoveNext() { return (0 <= ++Index && Index < Length); }
		public virtual void Reset() { Index = -1; }
		/// <summary>
		/// The disposing path does nothing. BaseFinalize, which is empty, runs only on the
		/// non-disposing path.
		/// </summary>
		protected virtual void Dispose(bool disposing) { if (!disposing) BaseFinalize(); }
		public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

		#endregion

		public braderio.FLOAT_PTR Body;
        public int Length;
        public int Index;

        public FLOAT_ARRAY_Enumerator(braderio.FLOAT_PTR body, int length)
        {
            Body = body;
            Length = length;
            Index = -1;
        } // FLOAT_ARRAY_Enumerator

		void BaseFinalize() { }
    } // FLOAT_ARRAY_Enumerator
}
