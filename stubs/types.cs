// Stand-ins for the C++ standard library types that the plug-in's native side uses, with their
// 32-bit layouts (a pointer is a 4-byte int), and for gcroot<DataManager> (gw). The code reaches
// every field by byte offset, so each type only gives its size.
using System.Runtime.InteropServices;

/// <summary>
/// gcroot of DataManager: the GCHandle value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gw
{
}

namespace std
{
    /// <summary>
    /// string: 0 inline chars or heap ptr, 16 size, 20 capacity (15 inline).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct bf
    {
    }

    /// <summary>
    /// wstring: as bf, with 7 chars inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct bp
    {
    }

    #region "iterators: the element or node address"
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct db
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct gf
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct gm
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct hi
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct hm
    {
    }
    #endregion "iterators: the element or node address"

    #region "vectors: 0 first, 4 last, 8 end of capacity"
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct br
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct hb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ha
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct hc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct gz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct hl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct hz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ii
    {
    }
    #endregion "vectors: 0 first, 4 last, 8 end of capacity"

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct hg
    {
    }

    /// <summary>
    /// A counted container: the count at 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct co
    {
    }

    #region "allocators, container base, facet base"
    internal struct cr
    {
    }

    internal struct ct
    {
    }

    internal struct hp
    {
    }

    internal struct _Container_base0
    {
    }

    internal struct codecvt_base
    {
    }
    #endregion "allocators, container base, facet base"

    #region "streams"
    /// <summary>
    /// Stream buffer of char: 4 the address of the get area in use (eback, gptr, egptr), 0 meaning
    /// its own at 8; 20 pbase, 24 pptr, 28 epptr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)]
    internal struct bu
    {
    }

    /// <summary>
    /// Stream buffer of wchar_t, laid out as bu.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)]
    internal struct bv
    {
    }

    /// <summary>
    /// File buffer: a bu, then 68 the codecvt facet, 72 the put-back slot, 76 conversion state,
    /// 80 close flag byte, 84 the FILE.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 88)]
    internal struct hj
    {
        internal enum _Initfl
        {
            _Newfl,
            _Openfl,
            _Closefl
        }
    }

    /// <summary>
    /// File stream: its file buffer at 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 92)]
    internal struct gv
    {
    }

    /// <summary>
    /// Wide string buffer: a bv, then 60 the high-water mark, 64 mode flags (2 read-only, 4 no
    /// reading).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 68)]
    internal struct ho
    {
    }

    /// <summary>
    /// ios_base: 4 its locale, a heap block that it owns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ce
    {
    }

    /// <summary>
    /// basic_ios: an ios_base, then 8 its stream buffer, 12 the stream it is tied to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct he
    {
    }

    /// <summary>
    /// locale: the address of its codecvt facet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct locale
    {
    }

    /// <summary>
    /// codecvt facet: nonzero when it passes bytes through unchanged.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct bt
    {
    }
    #endregion "streams"

    #region "map of int to int: 4 head node, 8 size"
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct gs
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct hh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ib
    {
    }

    internal struct ia
    {
        /// <summary>
        /// 0 left, 4 parent, 8 right, 12 key, 16 value, 20 colour byte (0 red, 1 black), 21 nil
        /// byte (1 only on the head).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct hn
    {
    }
    #endregion "map of int to int: 4 head node, 8 size"
}

namespace std.tr1
{
    /// <summary>
    /// shared_ptr: 0 object ptr, 4 control block ptr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct gx
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ic
    {
    }

    /// <summary>
    /// Control block: 4 use count, 8 weak count, 12 owned object ptr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct _Ref_count_base
    {
    }
}
