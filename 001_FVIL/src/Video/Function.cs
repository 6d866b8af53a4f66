/*
 * Static helpers for video objects. The two shorter CreateInstance overloads fill the missing
 * arguments with -1 and defer to a three-argument overload. GetDeviceHandle asks the native layer
 * for a handle only when the object is one of two FHC types.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using FVIL.Data;

namespace FVIL.Video
{
	public abstract partial class Function
	{
		public Function()
		{
		}

		public static CFviVideo CreateInstance(String path, Int32 channel)
		{
			return CreateInstance(path, -1, channel);
		}

		public static CFviVideo CreateInstance(String path)
		{
			return CreateInstance(path, -1, -1);
		}

		unsafe public static IntPtr GetDeviceHandle(CFviVideo src)
		{
			// FHC3312 is tested before FHC3313, and each branch casts Body to the native pointer
			// type that matches the class it tested.
			if (typeof(CFviVideoFHC3312).IsInstanceOfType(src))
			{
				return new IntPtr(NativeMethods.GetDeviceHandle((FVCL.Video.CFvVideoFHC3312*)((CFviVideoFHC3312)src).Body.ToPointer()));
			}
			else if (typeof(CFviVideoFHC3313).IsInstanceOfType(src))
			{
				return new IntPtr(NativeMethods.GetDeviceHandle((FVCL.Video.CFvVideoFHC3313*)((CFviVideoFHC3313)src).Body.ToPointer()));
			}

			// Any other type, and a null src, yields IntPtr.Zero.
			return IntPtr.Zero;
		}
	}
}
