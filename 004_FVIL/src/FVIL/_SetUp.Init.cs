using System;
using System.IO;

namespace FVIL
{
    public abstract partial class _SetUp
    {
        /// <summary>Sets the library up and loads the descriptions (FVIL*.xml beside FVIL.dll).</summary>
        public static void InitVisionLibrary()
        {
            NativeModule.InitLibrary();
            LoadDescriptions();
        }

        /// <summary>The folder that holds FVIL.dll.</summary>
        public static string GetDllPath()
        {
            return Path.GetDirectoryName(typeof(_SetUp).Assembly.Location);
        }
    }

    /// <summary>
    /// Library state behind _SetUp: set-up flag, parallel count and the licence checks.
    /// </summary>
    internal static partial class NativeModule
    {
        static bool s_setup;
        static int s_parallel = Environment.ProcessorCount;

        internal static void InitLibrary()
        {
            s_setup = true;
        }

        /// <summary>No workspace is held beyond the managed state.</summary>
        internal static void TeardownWorkspace()
        {
        }

        internal static int ExitLibrary()
        {
            s_setup = false;
            return ErrorCode._SUCCESS;
        }

        internal static bool IsLibrarySetUp()
        {
            return s_setup;
        }

        /// <summary>No licence is ever granted: always LICENSE_ERROR.</summary>
        internal static ushort CheckLibrary(uint index, int option)
        {
            return ErrorCode.LICENSE_ERROR;
        }

        /// <summary>No trial period is ever granted: always LICENSE_ERROR.</summary>
        internal static ushort CheckTrial()
        {
            return ErrorCode.LICENSE_ERROR;
        }

        internal static int GetProcessorCount()
        {
            return Environment.ProcessorCount;
        }

        /// <summary>Valid counts are 1 or more (1 runs serially).</summary>
        internal static bool SetParallelCount(int num)
        {
            if (num < 1) return false;
            s_parallel = num;
            return true;
        }

        internal static int GetParallelCount()
        {
            return s_parallel;
        }
    }
}
