// Stand-in for the C runtime that the plug-in's native side links: the heap (@new, delete) on
// blocks mapped below 2 GB, memmove, and the FILE (_iobuf) with ungetc, setvbuf and its lock.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// FILE: 0 base, 4 ptr (next unread byte), 8 end (past the last unread byte), 12 mode, 16 the
/// buffer that setvbuf took from the heap (0 if none), 20 a one-byte buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _iobuf
{
}

internal partial class Module1
{
    #region "heap"
    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    [DllImport("libc")]
    private static extern int munmap(IntPtr addr, UIntPtr length);

    private static long heapHint = 0x10000000;

    /// <summary>
    /// A zeroed block below 2 GB, its own mapping; the 8 bytes before it keep the mapping's length.
    /// The hint moves past every mapping, and on to the next range when one is taken.
    /// </summary>
    internal static unsafe void* @new(uint size)
    {
        long page = Environment.SystemPageSize;
        long length = (size + 8L + page - 1) / page * page;
        while (true)
        {
            IntPtr hint = (IntPtr)(Interlocked.Add(ref heapHint, length) - length);
            IntPtr p = mmap(hint, (UIntPtr)(ulong)length, 3, 0x100022, -1, IntPtr.Zero);
            if (p == hint)
            {
                *(long*)p = length;
                return (void*)((long)p + 8);
            }
            if (p != (IntPtr)(-1))
            {
                munmap(p, (UIntPtr)(ulong)length);
            }
        }
    }

    internal static unsafe void delete(void* p)
    {
        if (p != null)
        {
            long* block = (long*)p - 1;
            munmap((IntPtr)block, (UIntPtr)(ulong)*block);
        }
    }

    /// <summary>
    /// The placement form, used when a copy into a vector's own storage throws: nothing to release.
    /// </summary>
    internal static unsafe void delete(void* p, void* place)
    {
    }

    internal static unsafe void* memmove(void* dst, void* src, uint n)
    {
        Buffer.MemoryCopy(src, dst, n, n);
        return dst;
    }
    #endregion "heap"

    #region "FILE"
    internal static unsafe int ungetc(int c, _iobuf* f)
    {
        byte* b = (byte*)*(int*)f;
        byte* ptr = (byte*)*((int*)f + 1);
        if (c == -1 || b == null)
        {
            return -1;
        }
        if (b < ptr)
        {
            *((int*)f + 1) = (int)(ptr - 1);
            *(ptr - 1) = (byte)c;
        }
        else if (ptr == b && *((int*)f + 2) == (int)b)
        {
            *b = (byte)c;
            *((int*)f + 2) = (int)(b + 1);
        }
        else
        {
            return -1;
        }
        return (byte)c;
    }

    /// <summary>
    /// Mode 4 is unbuffered (the one-byte buffer at 20); 0 (full) and 0x40 (line) use buf, or a new
    /// heap block of size bytes when buf is null. Another mode, or a buffered size below 2, fails.
    /// </summary>
    internal static unsafe int setvbuf(_iobuf* f, sbyte* buf, int mode, uint size)
    {
        int taken = 0;
        if (mode == 4)
        {
            buf = (sbyte*)((nint)f + 20);
        }
        else if ((mode != 0 && mode != 0x40) || size < 2u)
        {
            return -1;
        }
        else if (buf == null)
        {
            buf = (sbyte*)@new(size);
            taken = (int)buf;
        }
        delete((void*)*((int*)f + 4));
        *(int*)f = (int)buf;
        *((int*)f + 1) = (int)buf;
        *((int*)f + 2) = (int)buf;
        *((int*)f + 3) = mode;
        *((int*)f + 4) = taken;
        return 0;
    }

    private static readonly Dictionary<nint, object> fileLocks = new Dictionary<nint, object>();

    /// <summary>
    /// A recursive lock per FILE: another thread waits until the matching _unlock_file.
    /// </summary>
    internal static unsafe void _lock_file(_iobuf* f)
    {
        object gate;
        lock (fileLocks)
        {
            if (!fileLocks.TryGetValue((nint)f, out gate))
            {
                fileLocks[(nint)f] = gate = new object();
            }
        }
        Monitor.Enter(gate);
    }

    internal static unsafe void _unlock_file(_iobuf* f)
    {
        lock (fileLocks)
        {
            Monitor.Exit(fileLocks[(nint)f]);
        }
    }
    #endregion "FILE"
}
