// Stand-in for the C++ standard library's stream helpers that the plug-in calls: the stream
// buffer's get and put pointers (bu for char, bv for wchar_t), the file buffer (hj) over a FILE,
// the locale's codecvt facet, and the teardown of basic_ios and ios_base.
internal partial class Module1
{
    #region "stream buffer"
    /// <summary>
    /// The get area in use (eback, gptr, egptr): the one whose address is at 4, or the buffer's own
    /// at 8 when that is 0. A file buffer's get area may be its FILE's base, ptr and end.
    /// </summary>
    private static unsafe int* GetArea(void* b)
    {
        int area = *(int*)((nint)b + 4);
        return area != 0 ? (int*)area : (int*)((nint)b + 8);
    }

    internal static unsafe sbyte* biw(std.bu* b)
    {
        return (sbyte*)GetArea(b)[1];
    }

    internal static unsafe sbyte* biv(std.bu* b)
    {
        return (sbyte*)GetArea(b)[0];
    }

    /// <summary>
    /// Moves the get pointer back one byte and returns it.
    /// </summary>
    internal static unsafe sbyte* bja(std.bu* b)
    {
        return (sbyte*)--GetArea(b)[1];
    }

    /// <summary>
    /// Empties the buffer: the get-area address and the six pointers are 0.
    /// </summary>
    internal static unsafe void bjz(std.bu* b)
    {
        for (int offset = 4; offset <= 28; offset += 4)
        {
            *(int*)((nint)b + offset) = 0;
        }
    }

    internal static unsafe char* bjf(std.bv* b)
    {
        return (char*)GetArea(b)[1];
    }

    internal static unsafe char* bje(std.bv* b)
    {
        return (char*)GetArea(b)[0];
    }

    internal static unsafe char* bji(std.bv* b)
    {
        return (char*)GetArea(b)[2];
    }

    internal static unsafe char* bjh(std.bv* b)
    {
        return (char*)*(int*)((nint)b + 24);
    }

    internal static unsafe void bjj(std.bv* b, int n)
    {
        GetArea(b)[1] += n * 2;
    }

    internal static unsafe void bjk(std.bv* b, char* first, char* next, char* last)
    {
        int* area = GetArea(b);
        area[0] = (int)first;
        area[1] = (int)next;
        area[2] = (int)last;
    }
    #endregion "stream buffer"

    #region "file buffer"
    /// <summary>
    /// The get area becomes the put-back slot at 72, on the buffer's own pointers.
    /// </summary>
    internal static unsafe void amq(std.hj* b)
    {
        int slot = (int)b + 72;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = slot;
        *(int*)((nint)b + 12) = slot;
        *(int*)((nint)b + 16) = slot + 1;
    }

    /// <summary>
    /// Sets the buffer up over f, whose base, ptr and end become its get area.
    /// </summary>
    internal static unsafe void amm(std.hj* b, _iobuf* f, std.hj._Initfl which)
    {
        bjz((std.bu*)b);
        *(byte*)((nint)b + 80) = (byte)(which == std.hj._Initfl._Openfl ? 1 : 0);
        *(int*)((nint)b + 68) = 0;
        *(int*)((nint)b + 76) = 0;
        *(int*)((nint)b + 84) = (int)f;
        if (f != null)
        {
            *(int*)((nint)b + 4) = (int)f;
        }
    }
    #endregion "file buffer"

    #region "locale and ios"
    internal static unsafe std.bt* auk(std.locale* b)
    {
        return (std.bt*)*(int*)b;
    }

    /// <summary>
    /// True when the facet passes bytes through unchanged.
    /// </summary>
    internal static unsafe bool bhj(std.codecvt_base* b)
    {
        return *(int*)b != 0;
    }

    /// <summary>
    /// Lets go of the stream buffer and the tie, owning neither.
    /// </summary>
    internal static unsafe void alc(std.he* b)
    {
        *(int*)((nint)b + 8) = 0;
        *(int*)((nint)b + 12) = 0;
    }

    /// <summary>
    /// Releases the locale that the ios_base owns.
    /// </summary>
    internal static unsafe void bij(std.ce* b)
    {
        delete((void*)*(int*)((nint)b + 4));
        *(int*)((nint)b + 4) = 0;
    }
    #endregion "locale and ios"
}
