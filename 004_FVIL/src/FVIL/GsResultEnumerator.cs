/*
 * Walks an F_GS_RESULT_PTR by index. The length is fixed when the enumerator is created, the index
 * advances from -1, and each access to Current fetches the element from the pointer wrapper's
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;


using braderio;

using FVIL.Data;



namespace FVIL
{
	internal class GsResultEnumerator : IEnumerator<F_GS_RESULT>
	{
	
		public F_GS_RESULT_PTR Body;
		public int Length;
		public int Index;
	
		public GsResultEnumerator( F_GS_RESULT_PTR body , int length )
		{
			Body = body;
			Length = length;
			// Starting at -1 makes the first MoveNext land on element 0.
			Index = -1;
			
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			
			int nextIndex = Index + 1;
			Index = nextIndex;
			// Index keeps rising past the end: with Length 1, successive calls give 0 true, 1
			// false, 2 false.
			return ( ( ( 0 <= nextIndex ) && ( nextIndex < Length ) ) ? 1 : 0 ) != 0;
		}
		
		public virtual void Reset()
		{
			Index = -1;
		}
		
		[XmlIgnore]
		[ReadOnly(true)]
		F_GS_RESULT System.Collections.Generic.IEnumerator<braderio.F_GS_RESULT>.Current { get{
				// Reads through Body on every access, so it returns the element at Index as it is
				// at that moment.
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
