/*
 * Walks a CFviFPMResult by index. The item count is fixed when the enumerator is created, the
 * index advances from -1, and each access to Current fetches the item from the result's indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;



using FVIL.FPM;


namespace FVIL
{
	internal class FPMResultEnumerator : IEnumerator<CFviFPMData>
	{
	
		public CFviFPMResult Body;
		public int Length;
		public int Index;
	
		public FPMResultEnumerator( CFviFPMResult body , int length )
		{
			Body = body;
			Length = length;
			// Starting at -1 makes the first MoveNext land on item 0.
			Index = -1;
			
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			
			int nextIndex = Index + 1;
			Index = nextIndex;
			// Index keeps rising past the end: with Length 2, successive calls give 0 true, 1
			// true, 2 false, 3 false.
			return ( ( ( 0 <= nextIndex ) && ( nextIndex < Length ) ) ? 1 : 0 ) != 0;
		}
		
		public virtual void Reset()
		{
			Index = -1;
		}
		
		[XmlIgnore]
		[ReadOnly(true)]
		CFviFPMData System.Collections.Generic.IEnumerator<FVIL.FPM.CFviFPMData>.Current { get{
				// Reads from the result on every access, so it returns the item the result holds
				// at Index at that moment.
				return Body[Index];
		} }
		
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual object Current { get{
				return Body[Index];
		} }
		
		protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
		}
		
		public void Dispose()
		{
			Dispose( true );
			// No resources are released; disposal only suppresses finalization.
			System.GC.SuppressFinalize( this );
		}
	}
}
