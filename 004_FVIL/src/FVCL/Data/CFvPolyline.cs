using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using braderio;
using FVIL.Data;

namespace FVCL.Data
{
	/// <summary>
	/// Native half of CFviPolyline: Count points (x, y doubles) in a buffer. The Close flag is the
	/// int at offset 12 (the header's spare word), where CFviPolyline.Close reads it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPolyline
	{
		public CFvObject Header;
		public CFviPoint* Points;
		public int Count;
		public int Capacity;

		static CFvPolyline()
		{
			Record.Register<CFvPolyline>(release: body => Module1.ResizePolyline((CFvPolyline*)body, 0));
		}
	}
}

// Thunks of the polyline record and the converters CFviPolyline.CopyFrom tries in turn.
internal unsafe partial class Module1
{
	internal static IntPtr NewPolyline()
	{
		return FVCL.Record.New<FVCL.Data.CFvPolyline>();
	}

	/// <summary>Sets the number of points (kept points stay, new ones are (0,0)); 0 frees them.</summary>
	internal static bool ResizePolyline(FVCL.Data.CFvPolyline* p, uint size)
	{
		if (size > int.MaxValue / sizeof(CFviPoint)) return false;
		int n = (int)size;
		if (n == 0)
		{
			if (p->Points != null) Marshal.FreeHGlobal((IntPtr)p->Points);
			p->Points = null; p->Count = 0; p->Capacity = 0;
			return true;
		}
		if (n > p->Capacity)
		{
			IntPtr bytes = (IntPtr)((long)n * sizeof(CFviPoint));
			p->Points = (CFviPoint*)(p->Points == null ? Marshal.AllocHGlobal(bytes) : Marshal.ReAllocHGlobal((IntPtr)p->Points, bytes));
			p->Capacity = n;
		}
		for (int i = p->Count; i < n; i++) p->Points[i] = new CFviPoint(0, 0);
		p->Count = n;
		return true;
	}

	internal static uint GetCount(FVCL.Data.CFvPolyline* p) => (uint)p->Count;

	internal static CFviPoint* PolylinePoint(FVCL.Data.CFvPolyline* p, int index) => p->Points + index;
}
