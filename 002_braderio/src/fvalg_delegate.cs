/*
 * Declares a callback type taking a data pointer, an int size and a stream pointer, and returning
 * an int.
 */
using System;

namespace braderio
{
    public delegate int fvstreamDelegate(IntPtr data, int sz, IntPtr stream);
}
