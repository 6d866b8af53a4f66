/*
 * Gathers native interop and small value types for the library. ext preloads the x86 algorithm
 * DLLs, sets the DLL search directory and wraps C runtime file I/O on FILE pointers. Marker
 * attributes tag plugin classes and their lifecycle methods. IFvPtrEnumerator walks an indexer by
 * position. RGB24 and RGB32 fix pixel byte order for marshalling, SIZE_T carries a pointer-sized
 * count with conversions to and from the integer types, and ValueTriple groups three values.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 169    // The private field 'Type::field' is never used

namespace braderio
{
    public abstract class ext
    {
        ///////////////////////////////////////////////////////////////////////////
        // External

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibrary( string lpFileName);
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibraryEx( string lpFileName, IntPtr hFile, uint dwFlags);
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool SetDllDirectory( string lpPathName);

        /// <summary>
        /// CharSet.Unicode matches the wide-character filename and mode parameters of _wfopen. The
        /// FILE pointer it returns is the stream that fread, fwrite and fclose take.
        /// </summary>
        [DllImport("msvcrt", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr _wfopen(string filename, string mode);
        [DllImport("msvcrt", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool fclose(IntPtr stream);
        [DllImport("msvcrt", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr fread(IntPtr buffer, IntPtr size, IntPtr count, IntPtr stream);
        [DllImport("msvcrt", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr fwrite(IntPtr buffer, IntPtr size, IntPtr count, IntPtr stream);

        /// <summary>
        /// Each LoadLibraryEx result is discarded. A file that cannot be loaded returns a null
        /// handle rather than throwing, so a failed load goes unreported here. The catch only sees
        /// interop failures raised by the calls themselves.
        /// </summary>
        public static void LoadLibrary()
        {
            try
            {
                // 32-bit版として、サフィックスを追加して読み込み

                LoadLibraryEx("fvalgmt.x86.3.1.0.dll", IntPtr.Zero, 8);
                LoadLibraryEx("fvalg_oss_mt.x86.3.1.0.dll", IntPtr.Zero, 8);
                LoadLibraryEx("fvalg_prc_mt.x86.3.1.0.dll", IntPtr.Zero, 8);
                LoadLibraryEx("fvalg_camcalib_mt.x86.3.1.0.dll", IntPtr.Zero, 8);
            }
            // catch文のみで何もしないのは、dllがロード済みの場合、後続の処理が動かなくなるため
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the native success flag, or false when the call itself throws, so callers get a
        /// bool in every case.
        /// </summary>
        public static bool SetDllPath(string path)
        {
            try
            {
                return SetDllDirectory(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Passes an element size of 1 and a count of size, so the result is a byte count. For
        /// example, asking for 100 bytes with 60 left before end of file returns 60, and a short
        /// count is the only sign of end of file or error.
        /// </summary>
        internal static int fvstream_fread(IntPtr data, int size, IntPtr stream)
        {
            return (int)fread(data, new IntPtr(1), new IntPtr(size), stream);
        }

        /// <summary>
        /// Like fvstream_fread, the result is the number of bytes written. A value below size means
        /// the write stopped early.
        /// </summary>
        internal static int fvstream_fwrite(IntPtr data, int size, IntPtr stream)
        {
            return (int)fwrite(data, new IntPtr(1), new IntPtr(size), stream);
        }

        #region message
        /// <summary>
        /// Shared by all callers and starts empty. Nothing in these files adds entries.
        /// </summary>
        internal static Dictionary<string, string> Descriptions = new Dictionary<string, string>();
        #endregion
    }
    /////////////////////////////////////////////////////////////////////////////
    // 以下、プラグインクラス用のAttribute

    /// <summary>
    /// プラグインクラスに付与するAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FvPluginClassAttribute : Attribute
    {
    }

    /// <summary>
    /// クラス中でセットアップクラスに付与するAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class FvPluginSetupAttribute : Attribute
    {
    }

    /// <summary>
    /// クラス中でティアダウン処理に付与するAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class FvPluginTearDownAttribute : Attribute
    {
    }

    /// <summary>
    /// プラグインを実行する処理に付与するAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FvPluginExecuteAttribute : Attribute
    {
    }

    /// <summary> 
    /// プラグインを実行状態にする処理に付与するAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FvPluginPrepareAttribute : Attribute
    {
    }

    /// <summary>
    /// プラグインをアイドル状態に戻す処理に付与するAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FvPluginRestoreAttribute : Attribute
    {
    }


    #region  class IPtrEnumerator
    /// <summary>
    /// Indexes Body from 0 to Length-1 rather than enumerating it. The length is fixed at
    /// construction, so it does not follow later changes to Body.
    /// </summary>
    class IFvPtrEnumerator<ITEM_TYPE> : IEnumerator
    {
        private IFvPtrIndexer<ITEM_TYPE> Body;
        private int Length;
        /// <summary>
        /// Starts before the first item, so the first MoveNext moves to index 0.
        /// </summary>
        private int Index = -1;

        public IFvPtrEnumerator(IFvPtrIndexer<ITEM_TYPE> body, int length)
        {
            Body = body;
            Length = length;
        }

        /// <summary>
        /// Increments before testing, so with Length 3 the calls return true for indexes 0, 1 and 2
        /// and false from then on. Index keeps growing on further calls.
        /// </summary>
        public bool MoveNext()
        {
            Index++;
            return ((0 <= Index) && (Index < Length));
        }

        public void Reset()
        {
            Index = -1;
        }

        public object Current
        {
            // Reads Body at the current index on every access, so nothing is cached between calls.
            get { return Body[Index]; }
        }
    }
    #endregion


    #region struct  RGB24
    /// <summary>
    /// Fields are declared blue first, so in memory the bytes run B, G, R even though init takes
    /// its arguments as R, G, B.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [System.ComponentModel.TypeConverter(typeof(RGB24Converter))]
    public struct RGB24
    {
        public byte B;
        public byte G;
        public byte R;

        public static RGB24 init(byte R, byte G, byte B)
        {
            RGB24 instance = new RGB24();

            instance.R = R;
            instance.G = G;
            instance.B = B;
            return instance;
        }
    }
    #endregion

    #region struct  RGB32
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [System.ComponentModel.TypeConverter(typeof(RGB32Converter))]
    public struct RGB32
    {
        public byte B;
        public byte G;
        public byte R;
        public byte A;

        /// <summary>
        /// A is left at its default of 0 by this overload.
        /// </summary>
        public static RGB32 init(byte R, byte G, byte B)
        {
            RGB32 instance = new RGB32();

            instance.R = R;
            instance.G = G;
            instance.B = B;
            return instance;
        }

        public static RGB32 init(byte R, byte G, byte B, byte A)
        {
            RGB32 instance = new RGB32();

            instance.R = R;
            instance.G = G;
            instance.B = B;
            instance.A = A;
            return instance;
        }
    }
    #endregion

    #region struct  SIZE_T
    /// <summary>
    /// Holds a native pointer-sized value whose width follows the process, 4 bytes in x86 and 8 in
    /// x64.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(SIZE_T_Converter))]
    public struct SIZE_T
    {
        public IntPtr Value;

        public SIZE_T(IntPtr value)
        {
            Value = value;
        }

        public SIZE_T(int value)
        {
            Value = new IntPtr(value);
        }

        /// <summary>
        /// A uint converts to long, so this uses the IntPtr(long) constructor. 4000000000 stays
        /// positive in a 64-bit process, while IntPtr throws OverflowException in a 32-bit one.
        /// </summary>
        public SIZE_T(uint value)
        {
            Value = new IntPtr(value);
        }

        public SIZE_T(long value)
        {
            Value = new IntPtr(value);
        }

        /// <summary>
        /// The cast to long wraps values above long.MaxValue, so ulong.MaxValue is stored as -1.
        /// </summary>
        public SIZE_T(ulong value)
        {
            Value = new IntPtr((long)value);
        }

        /// <summary>
        /// Equal only to another SIZE_T holding the same pointer value. Nulls and other types,
        /// including a plain IntPtr, compare unequal.
        /// </summary>
        public override bool Equals(object src)
        {
            if(object.ReferenceEquals(src, null))
            {
                return false;
            }
            if (!(src is SIZE_T))
            {
                return false;
            }
            return (Value == ((SIZE_T)src).Value);
        }

        /// <summary>
        /// Returns the same value for every instance, which keeps values that are equal under
        /// Equals hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// ope1 is boxed for ReferenceEquals, and a boxed struct is never null, so the result comes
        /// from Equals.
        /// </summary>
        public static bool operator ==(SIZE_T ope1, SIZE_T ope2)
        {
            if(object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator !=(SIZE_T ope1, SIZE_T ope2)
        {
            return !(ope1 == ope2);
        }

        public static implicit operator IntPtr(SIZE_T src)
        {
            return src.Value;
        }

        public static implicit operator int(SIZE_T src)
        {
            return ((IntPtr)src.Value).ToInt32();
        }

        /// <summary>
        /// Goes through ToInt32, so in a 64-bit process a value outside Int32 range throws
        /// OverflowException. A stored -1 becomes 4294967295.
        /// </summary>
        public static implicit operator uint(SIZE_T src)
        {
            return (uint)((IntPtr)src.Value).ToInt32();
        }

        public static implicit operator long(SIZE_T src)
        {
            return ((IntPtr)src.Value).ToInt64();
        }

        /// <summary>
        /// Reinterprets the signed 64-bit value, so a stored -1 becomes 18446744073709551615.
        /// </summary>
        public static implicit operator ulong(SIZE_T src)
        {
            return (ulong)((IntPtr)src.Value).ToInt64();
        }

        public static implicit operator SIZE_T(IntPtr src)
        {
            return new SIZE_T(src);
        }

        public static implicit operator SIZE_T(int src)
        {
            return new SIZE_T(src);
        }

        public static implicit operator SIZE_T(uint src)
        {
            return new SIZE_T(src);
        }

        public static implicit operator SIZE_T(long src)
        {
            return new SIZE_T(src);
        }

        public static implicit operator SIZE_T(ulong src)
        {
            return new SIZE_T(src);
        }

        public int ToInt32()
        {
            return ((IntPtr)Value).ToInt32();
        }

        public uint ToUInt32()
        {
            return (uint)((IntPtr)Value).ToInt32();
        }

        public long ToInt64()
        {
            return ((IntPtr)Value).ToInt64();
        }

        public ulong ToUInt64()
        {
            return (ulong)((IntPtr)Value).ToInt64();
        }
    }
    #endregion

    #region struct ValueTriple
    /// <summary>
    /// Mutable holder of three values of any types, with public fields and no equality members of
    /// its own.
    /// </summary>
    public struct ValueTriple<T1, T2, T3>
    {
        public T1 Value1;
        public T2 Value2;
        public T3 Value3;

        public ValueTriple(T1 value1, T2 value2, T3 value3)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
        }
    }
    #endregion
}
