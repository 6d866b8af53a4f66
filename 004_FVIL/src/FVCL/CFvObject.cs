using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FVCL
{
	/// <summary>
	/// Common header of every native record that a wrapper owns (the native half of CFviObject).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvObject
	{
		/// <summary>Record kind, given by <see cref="Record"/>; dispatch goes through it.</summary>
		public int ClassId;
		/// <summary>Last error code of the object.</summary>
		public int ErrorCode;
		/// <summary>Allocate option (0 or 1).</summary>
		public int AllocateOption;
		public int Reserved;
	}

	/// <summary>
	/// Allocates, frees and dispatches native records. Each record type gets a class id the
	/// first time it is used; hooks registered for a type run on free and on execute.
	/// </summary>
	public static unsafe class Record
	{
		/// <summary>Default allocate option for new records (0 or 1).</summary>
		internal static int DefaultAllocateOption;

		static readonly object s_lock = new object();
		static readonly Dictionary<Type, int> s_ids = new Dictionary<Type, int>();
		static readonly List<Action<IntPtr>> s_release = new List<Action<IntPtr>> { null };
		static readonly List<Func<IntPtr, int>> s_execute = new List<Func<IntPtr, int>> { null };

		/// <summary>Class id of a record type.</summary>
		public static int ClassId<T>() where T : unmanaged
		{
			lock (s_lock)
			{
				if (!s_ids.TryGetValue(typeof(T), out int id))
				{
					id = s_release.Count;
					s_ids.Add(typeof(T), id);
					s_release.Add(null);
					s_execute.Add(null);
				}
				return id;
			}
		}

		/// <summary>Registers what freeing and executing a record of type T does.</summary>
		public static void Register<T>(Action<IntPtr> release = null, Func<IntPtr, int> execute = null) where T : unmanaged
		{
			int id = ClassId<T>();
			lock (s_lock)
			{
				if (release != null) s_release[id] = release;
				if (execute != null) s_execute[id] = execute;
			}
		}

		/// <summary>
		/// Allocates a zeroed record of type T with its header set. T's static constructor, where
		/// a record type registers its hooks, has run before.
		/// </summary>
		public static IntPtr New<T>() where T : unmanaged
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
			return New(sizeof(T), ClassId<T>());
		}

		/// <summary>Allocates a zeroed record of the given size and class id.</summary>
		public static IntPtr New(int size, int classId)
		{
			if (size < sizeof(CFvObject)) size = sizeof(CFvObject);
			IntPtr p = Marshal.AllocHGlobal(size);
			byte* b = (byte*)p;
			for (int i = 0; i < size; i++) b[i] = 0;
			CFvObject* h = (CFvObject*)p;
			h->ClassId = classId;
			h->AllocateOption = DefaultAllocateOption;
			return p;
		}

		/// <summary>True when the record at body is of type T.</summary>
		public static bool Is<T>(IntPtr body) where T : unmanaged
		{
			return body != IntPtr.Zero && ((CFvObject*)body)->ClassId == ClassId<T>();
		}

		/// <summary>Runs the release hook of the record's type, then frees the record.</summary>
		public static void Free(IntPtr body)
		{
			if (body == IntPtr.Zero) return;
			int id = ((CFvObject*)body)->ClassId;
			Action<IntPtr> release = null;
			lock (s_lock)
			{
				if (id > 0 && id < s_release.Count) release = s_release[id];
			}
			release?.Invoke(body);
			Marshal.FreeHGlobal(body);
		}

		/// <summary>Runs the execute hook of the record's type; returns its status.</summary>
		public static int Execute(IntPtr body)
		{
			int id = ((CFvObject*)body)->ClassId;
			Func<IntPtr, int> execute = null;
			lock (s_lock)
			{
				if (id > 0 && id < s_execute.Count) execute = s_execute[id];
			}
			// No execute for this record kind: not supported.
			return execute == null ? FVIL.ErrorCode.NOT_SUPPORTED : execute(body);
		}
	}
}
