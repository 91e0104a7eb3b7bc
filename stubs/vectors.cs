// Stand-in for the C++ standard library's vector helpers that the plug-in calls: room for more
// elements (alr, alv, ana, anm), the matrix's shorts (ant, anw), copies (amr, anh) and the
// container base's iterator bookkeeping (bgp, bhg). A vector: 0 first, 4 last, 8 end of capacity.
using System;

internal partial class Module1
{
    #region "std::vector helpers"
    /// <summary>
    /// Room for n more elements of elementSize bytes: when fewer are free, a block for the larger of
    /// size + n and 1.5 x the capacity; the elements move byte for byte and the old block is
    /// released.
    /// </summary>
    private static unsafe void VectorReserve(void* b, uint n, uint elementSize)
    {
        int* v = (int*)b;
        uint size = (uint)(v[1] - v[0]) / elementSize;
        uint capacity = (uint)(v[2] - v[0]) / elementSize;
        if (capacity - size < n)
        {
            capacity = Math.Max(size + n, capacity + capacity / 2u);
            int block = (int)@new(capacity * elementSize);
            memmove((void*)block, (void*)v[0], size * elementSize);
            delete((void*)v[0]);
            v[0] = block;
            v[1] = block + (int)(size * elementSize);
            v[2] = block + (int)(capacity * elementSize);
        }
    }

    /// <summary>
    /// The empty b becomes a copy of _Right's elements in a block of _Right's size.
    /// </summary>
    private static unsafe void VectorCopy(void* b, void* _Right)
    {
        int* v = (int*)b;
        uint bytes = (uint)(((int*)_Right)[1] - ((int*)_Right)[0]);
        if (bytes != 0u)
        {
            v[0] = (int)@new(bytes);
            memmove((void*)v[0], (void*)((int*)_Right)[0], bytes);
            v[1] = v[2] = v[0] + (int)bytes;
        }
    }

    internal static unsafe void alr(std.br* b, uint n)
    {
        VectorReserve(b, n, 2u);
    }

    internal static unsafe void alv(std.hb* b, uint n)
    {
        VectorReserve(b, n, 52u);
    }

    internal static unsafe void ana(std.ha* b, uint n)
    {
        VectorReserve(b, n, 8u);
    }

    internal static unsafe void anm(std.hc* b, uint n)
    {
        VectorReserve(b, n, 4u);
    }

    /// <summary>
    /// Resizes to n shorts: new ones are zero.
    /// </summary>
    internal static unsafe void ant(std.ii* b, uint n)
    {
        int* v = (int*)b;
        uint size = (uint)(v[1] - v[0]) / 2u;
        if (size < n)
        {
            VectorReserve(b, n - size, 2u);
            for (short* p = (short*)v[1]; p < (short*)v[0] + n; p++)
            {
                *p = 0;
            }
        }
        v[1] = v[0] + (int)n * 2;
    }

    internal static unsafe void anw(std.ii* b)
    {
        int* v = (int*)b;
        delete((void*)v[0]);
        v[0] = v[1] = v[2] = 0;
    }

    internal static unsafe void amr(std.gz* b, std.gz* _Right)
    {
        VectorCopy(b, _Right);
    }

    internal static unsafe void anh(std.hc* b, std.hc* _Right)
    {
        VectorCopy(b, _Right);
    }

    /// <summary>
    /// This container base keeps no list of iterators, so there is nothing to orphan: the empty
    /// body is right.
    /// </summary>
    internal static unsafe void bgp(std._Container_base0* b)
    {
    }

    /// <summary>
    /// This container base keeps no list of iterators, so there is nothing to swap: the empty body
    /// is right.
    /// </summary>
    internal static unsafe void bhg(std._Container_base0* b, std._Container_base0* _Right)
    {
    }
    #endregion "std::vector helpers"
}
