using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.GS2
{
	/// <summary>Results of the gray-scale search: an unmanaged array of F_GS_RESULT.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGS2Result
	{
		public CFvObject Header;
		public int Count;
		public int Capacity;
		public F_GS_RESULT* Items;
		public int Attached;

		static CFvGS2Result()
		{
			Record.Register<CFvGS2Result>(release: body => Resize((CFvGS2Result*)body, 0));
		}

		internal static IntPtr New()
		{
			return Record.New<CFvGS2Result>();
		}

		/// <summary>Sets the item count; new items are zero, 0 frees the buffer.</summary>
		internal static bool Resize(CFvGS2Result* r, int count)
		{
			if (count < 0) return false;
			if (r->Attached != 0)
			{
				// a view on another buffer: it can only shrink, and never frees it
				if (count > r->Count) return false;
				r->Count = count;
				if (count == 0) { r->Items = null; r->Attached = 0; }
				return true;
			}
			if (count == 0)
			{
				if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
				r->Items = null; r->Count = r->Capacity = 0;
				return true;
			}
			if (count > r->Capacity)
			{
				F_GS_RESULT* n = (F_GS_RESULT*)Marshal.AllocHGlobal(count * sizeof(F_GS_RESULT));
				for (int i = 0; i < count; i++) n[i] = i < r->Count ? r->Items[i] : default(F_GS_RESULT);
				if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
				r->Items = n; r->Capacity = count;
			}
			else
			{
				for (int i = r->Count; i < count; i++) r->Items[i] = default(F_GS_RESULT);
			}
			r->Count = count;
			return true;
		}
	}

	/// <summary>One result of the gray-scale search (position in pixels and score).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGS2Data
	{
		public CFvObject Header;
		public Data.CFvPoint Position;
		public int Score;
	}
}

/// <summary>Thunks of CFviGS2Data.</summary>
internal unsafe partial class Module1
{
	internal static FVCL.Data.CFvPoint* GetPosition(FVCL.GS2.CFvGS2Data* p) { return &p->Position; }
	internal static int GetScore(FVCL.GS2.CFvGS2Data* p) { return p->Score; }
	internal static bool SetScore(FVCL.GS2.CFvGS2Data* p, int v) { if (v < 0 || v > 10000) return false; p->Score = v; return true; }
}
