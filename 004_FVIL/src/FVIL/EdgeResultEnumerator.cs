/*
 * Walks a CFviEdgeResult by index, reading each entry through its indexer, with the length fixed
 * when the enumerator is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using FVIL.Edge;

namespace FVIL;

internal class EdgeResultEnumerator : IEnumerator<CFviEdgeData>, IEnumerator, IDisposable
{
	public CFviEdgeResult Body;

	public int Length;

	public int Index;

	[XmlIgnore]
	[ReadOnly(true)]
	CFviEdgeData IEnumerator<CFviEdgeData>.Current
	{
		get
		{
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

	public EdgeResultEnumerator(CFviEdgeResult body, int length)
	{
		Body = body;
		Length = length;
		// Starts before the first entry, so MoveNext must be called once before Current.
		Index = -1;
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool MoveNext()
	{
		// With Length 2, successive calls move Index to 0, 1, 2 and return true, true, false.
		// Further calls keep raising Index and keep returning false.
		int index = Index + 1;
		Index = index;
		return index >= 0 && index < Length;
	}

	public virtual void Reset()
	{
		Index = -1;
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}
