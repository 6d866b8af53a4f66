/*
 * Keeps Windows-style named events, mutexes and shared-memory blocks in process-wide tables under
 * one lock. Create and Open hand out numeric handles to a reference-counted KernelObject, and
 * CloseHandle and UnmapViewOfFile drop those references. The last release unregisters the name and
 * frees the wait handle or memory. The wait, set and release calls look the handle up and act on
 * the .NET object behind it, and failures set a per-thread last error. The INI calls parse the
 * file again on every call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace FVIL
{
	/// <summary>
	/// The Windows calls the library makes, written on .NET: named events, mutexes and shared
	/// memory live in one table per process, so every handle opened under a name reaches the same
	/// object (instances of a simulated board with the same ID share their bits). INI files go
	/// through <see cref="Profile"/>.
	/// </summary>
	public static partial class Win32
	{
		public const uint INFINITE = 0xFFFFFFFF;
		public const uint WAIT_OBJECT_0 = 0x00000000;
		public const uint WAIT_ABANDONED = 0x00000080;
		public const uint WAIT_TIMEOUT = 0x00000102;
		public const uint WAIT_FAILED = 0xFFFFFFFF;
		public const uint PAGE_READWRITE = 0x04;
		public const uint ERROR_FILE_NOT_FOUND = 2;
		public const uint ERROR_INVALID_HANDLE = 6;
		public const uint ERROR_ALREADY_EXISTS = 183;
		public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		/// <summary>A named kernel object: an event, a mutex or a block of shared memory.</summary>
		private sealed class KernelObject
		{
			/// <summary>
			/// Null for unnamed objects, which never enter s_named and so cannot be opened or
			/// shared.
			/// </summary>
			public string Name;
			/// <summary>
			/// Counts open handles plus mapped views, and the object is torn down when it reaches
			/// zero.
			/// </summary>
			public int Refs;
			public WaitHandle Wait;
			public IntPtr Memory;
		}

		private static readonly object s_lock = new object();
		private static readonly Dictionary<string, KernelObject> s_named = new Dictionary<string, KernelObject>();
		/// <summary>
		/// Each handle owns one reference, so two handles to one name count twice.
		/// </summary>
		private static readonly Dictionary<long, KernelObject> s_handles = new Dictionary<long, KernelObject>();
		private static readonly Dictionary<long, KeyValuePair<IntPtr, KernelObject>> s_views = new Dictionary<long, KeyValuePair<IntPtr, KernelObject>>();
		/// <summary>
		/// Starts above zero, so no handle equals IntPtr.Zero, the failure value of Open.
		/// </summary>
		private static long s_next = 0x100;
		/// <summary>
		/// Kept per thread, so each thread sees only the error of its own last call.
		/// </summary>
		[ThreadStatic] private static uint s_lastError;

		public static uint GetLastError() { return s_lastError; }

		/// <summary>Creates the named object, or opens it when the name is taken (ERROR_ALREADY_EXISTS).</summary>
		private static IntPtr Create(string name, Func<KernelObject> make)
		{
			lock (s_lock)
			{
				KernelObject o;
				// A taken name returns a new handle to the existing object, so make is not run and
				// arguments such as initial owner or state are ignored.
				if (name != null && s_named.TryGetValue(name, out o)) {
					s_lastError = ERROR_ALREADY_EXISTS;
				}
				else {
					o = make();
					o.Name = name;
					if (name != null) s_named.Add(name, o);
					s_lastError = 0;
				}
				return NewHandle(o);
			}
		}

		private static IntPtr Open(string name)
		{
			lock (s_lock)
			{
				KernelObject o;
				if (name == null || !s_named.TryGetValue(name, out o)) {
					s_lastError = ERROR_FILE_NOT_FOUND;
					return IntPtr.Zero;
				}
				s_lastError = 0;
				return NewHandle(o);
			}
		}

		private static IntPtr NewHandle(KernelObject o)
		{
			long h = s_next++;
			o.Refs++;
			s_handles.Add(h, o);
			return new IntPtr(h);
		}

		private static KernelObject Find(IntPtr handle)
		{
			lock (s_lock)
			{
				KernelObject o;
				if (s_handles.TryGetValue(handle.ToInt64(), out o)) return o;
				s_lastError = ERROR_INVALID_HANDLE;
				return null;
			}
		}

		private static void Release(KernelObject o)
		{
			// Returns while other handles or views remain, and the last release unregisters the
			// name so that a later Create builds a fresh object.
			if (--o.Refs > 0) return;
			if (o.Name != null) s_named.Remove(o.Name);
			if (o.Wait != null) o.Wait.Close();
			if (o.Memory != IntPtr.Zero) Marshal.FreeHGlobal(o.Memory);
		}

		public static bool CloseHandle(IntPtr handle)
		{
			lock (s_lock)
			{
				KernelObject o;
				if (!s_handles.TryGetValue(handle.ToInt64(), out o)) {
					s_lastError = ERROR_INVALID_HANDLE;
					return false;
				}
				s_handles.Remove(handle.ToInt64());
				Release(o);
				return true;
			}
		}

		internal static void SecurityAttrCreate(ref SECURITY_ATTRIBUTES sa)
		{
			sa.nLength = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES));
			sa.lpSecurityDescriptor = IntPtr.Zero;
			sa.bInheritHandle = 0;
		}

		internal static void SecurityAttrDestroy(ref SECURITY_ATTRIBUTES sa)
		{
			sa.lpSecurityDescriptor = IntPtr.Zero;
		}

		// Events
		internal static IntPtr CreateEvent(ref SECURITY_ATTRIBUTES sa, bool manualReset, bool initialState, string name)
		{
			return Create(name, () => new KernelObject { Wait = new EventWaitHandle(initialState, manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset) });
		}

		public static IntPtr OpenEvent(uint access, bool inherit, string name) { return Open(name); }

		public static bool SetEvent(IntPtr handle)
		{
			EventWaitHandle e = Find(handle)?.Wait as EventWaitHandle;
			return e != null && e.Set();
		}

		public static bool ResetEvent(IntPtr handle)
		{
			EventWaitHandle e = Find(handle)?.Wait as EventWaitHandle;
			return e != null && e.Reset();
		}

		// Mutexes
		internal static IntPtr CreateMutex(ref SECURITY_ATTRIBUTES sa, bool initialOwner, string name)
		{
			// With initialOwner true, the creating thread owns the mutex until it releases it.
			return Create(name, () => new KernelObject { Wait = new Mutex(initialOwner) });
		}

		public static bool ReleaseMutex(IntPtr handle)
		{
			Mutex m = Find(handle)?.Wait as Mutex;
			if (m == null) return false;
			// Mutex.ReleaseMutex throws ApplicationException when the calling thread does not own
			// the mutex, and that case is reported as false.
			try { m.ReleaseMutex(); return true; }
			catch (ApplicationException) { return false; }
		}

		public static uint WaitForSingleObject(IntPtr handle, uint milliseconds)
		{
			WaitHandle w = Find(handle)?.Wait;
			if (w == null) return WAIT_FAILED;
			try {
				// INFINITE maps to Timeout.Infinite and other values are capped at int.MaxValue,
				// so 0xFFFFFFFE waits int.MaxValue ms and 0 only polls.
				return w.WaitOne(milliseconds == INFINITE ? Timeout.Infinite : (int)System.Math.Min(milliseconds, int.MaxValue)) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
			}
			catch (AbandonedMutexException) { return WAIT_ABANDONED; }
			catch (ObjectDisposedException) { return WAIT_FAILED; }
		}

		// Shared memory
		internal static IntPtr CreateFileMapping(IntPtr file, ref SECURITY_ATTRIBUTES sa, uint protect, uint sizeHigh, uint sizeLow, string name)
		{
			// The size is sizeHigh:sizeLow, so sizeHigh 0 and sizeLow 4096 give 4096 bytes.
			long size = ((long)sizeHigh << 32) | sizeLow;
			return Create(name, () => {
				IntPtr p = Marshal.AllocHGlobal(new IntPtr(size));
				// A new mapping starts all zero, while an existing name keeps its current bytes.
				for (long i = 0; i < size; i++) Marshal.WriteByte(p, (int)i, 0);
				return new KernelObject { Memory = p };
			});
		}

		public static IntPtr OpenFileMapping(uint access, bool inherit, string name) { return Open(name); }

		/// <summary>A view is the mapping's memory itself; it keeps the mapping alive until unmapped.</summary>
		public static IntPtr MapViewOfFile(IntPtr mapping, uint access, uint offsetHigh, uint offsetLow, uint size)
		{
			lock (s_lock)
			{
				KernelObject o = Find(mapping);
				if (o == null || o.Memory == IntPtr.Zero) return IntPtr.Zero;
				// The view is the block address plus the 64-bit offset, size is not checked, and
				// every view of one mapping points into the same memory.
				IntPtr view = new IntPtr(o.Memory.ToInt64() + (((long)offsetHigh << 32) | offsetLow));
				// Each view adds a reference, so closing the mapping handle while a view is open
				// keeps the memory.
				o.Refs++;
				s_views.Add(s_next++, new KeyValuePair<IntPtr, KernelObject>(view, o));
				return view;
			}
		}

		public static bool UnmapViewOfFile(IntPtr view)
		{
			lock (s_lock)
			{
				foreach (KeyValuePair<long, KeyValuePair<IntPtr, KernelObject>> v in s_views) {
					if (v.Value.Key != view) continue;
					// When two views share one address, only the first one found is released.
					s_views.Remove(v.Key);
					Release(v.Value.Value);
					return true;
				}
				return false;
			}
		}

		// INI files
		public static int GetPrivateProfileInt(string section, string key, int defaultValue, string file)
		{
			// A missing key or text that is not an integer gives defaultValue.
			string s = new Profile(file).GetValue(section, key, null);
			int v;
			return (s != null && int.TryParse(s, out v)) ? v : defaultValue;
		}

		public static uint GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder result, uint size, string file)
		{
			string s = new Profile(file).GetValue(section, key, defaultValue) ?? "";
			// Truncates to size-1 characters, as if a terminator took the last slot: size 5 with
			// value abcdefg leaves abcd and returns 4, and size 0 copies the whole value.
			if (size > 0 && s.Length > size - 1) s = s.Substring(0, (int)size - 1);
			result.Length = 0;
			result.Append(s);
			return (uint)s.Length;
		}
	}
}
