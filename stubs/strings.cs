// Stand-in for the C++ standard library's string and wstring helpers that the plug-in calls:
// zu and aaa (assign), aik (compare). Layout: 0 inline chars or heap ptr, 16 size, 20 capacity;
// 15 chars fit inline (7 wide), a larger capacity keeps them in a heap block.
using System;

internal partial class Module1
{
    #region "std::string helpers"
    private static unsafe byte* StringData(void* b, uint charSize)
    {
        return 16u / charSize <= *(uint*)((nint)b + 20) ? (byte*)*(int*)b : (byte*)b;
    }

    /// <summary>
    /// Sets the size to n chars of charSize bytes, copied from src unless it is null, with a zero
    /// terminator, and returns the chars. Past the capacity it moves to a heap block for the larger
    /// of (n | 15) (| 7 wide) and 1.5 x the old capacity, keeping the old chars.
    /// </summary>
    private static unsafe byte* StringSet(void* b, void* src, uint n, uint charSize)
    {
        uint inline = 16u / charSize - 1u;
        uint capacity = *(uint*)((nint)b + 20);
        byte* old = StringData(b, charSize);
        byte* data = old;
        if (capacity < n)
        {
            capacity = Math.Max(n | inline, capacity + capacity / 2u);
            data = (byte*)@new((capacity + 1u) * charSize);
            memmove(data, old, (*(uint*)((nint)b + 16) + 1u) * charSize);
        }
        if (src != null)
        {
            memmove(data, src, n * charSize);
        }
        if (data != old)
        {
            if (old != (byte*)b)
            {
                delete(old);
            }
            *(int*)b = (int)data;
            *(uint*)((nint)b + 20) = capacity;
        }
        *(uint*)((nint)b + 16) = n;
        for (uint i = 0; i < charSize; i++)
        {
            data[n * charSize + i] = 0;
        }
        return data;
    }

    /// <summary>
    /// At most count chars of _Right from _Roff; _Right may be b itself.
    /// </summary>
    private static unsafe void* StringAssignRange(void* b, void* _Right, uint _Roff, uint _Count, uint charSize)
    {
        uint size = *(uint*)((nint)_Right + 16);
        if (size < _Roff)
        {
            throw new ArgumentOutOfRangeException(nameof(_Roff));
        }
        StringSet(b, StringData(_Right, charSize) + _Roff * charSize, Math.Min(_Count, size - _Roff), charSize);
        return b;
    }

    internal static unsafe std.bf* zu(std.bf* b, std.bf* _Right, uint _Roff, uint _Count)
    {
        return (std.bf*)StringAssignRange(b, _Right, _Roff, _Count, 1u);
    }

    internal static unsafe std.bf* zu(std.bf* b, uint _Count, sbyte _Ch)
    {
        byte* data = StringSet(b, null, _Count, 1u);
        for (uint i = 0; i < _Count; i++)
        {
            data[i] = (byte)_Ch;
        }
        return b;
    }

    /// <summary>
    /// _Ptr may point into b.
    /// </summary>
    internal static unsafe std.bf* zu(std.bf* b, sbyte* _Ptr, uint _Count)
    {
        StringSet(b, _Ptr, _Count, 1u);
        return b;
    }

    internal static unsafe std.bp* aaa(std.bp* b, std.bp* _Right, uint _Roff, uint _Count)
    {
        return (std.bp*)StringAssignRange(b, _Right, _Roff, _Count, 2u);
    }

    /// <summary>
    /// Compares b's chars [_Off, _Off + _N0, cut at its size) with _Count chars at _Ptr as
    /// unsigned bytes: the first difference decides, else the shorter is less.
    /// </summary>
    internal static unsafe int aik(std.bf* b, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
    {
        uint size = *(uint*)((nint)b + 16);
        if (size < _Off)
        {
            throw new ArgumentOutOfRangeException(nameof(_Off));
        }
        uint n = Math.Min(_N0, size - _Off);
        byte* s = StringData(b, 1u) + _Off;
        for (uint i = 0; i < n && i < _Count; i++)
        {
            if (s[i] != (byte)_Ptr[i])
            {
                return s[i] < (byte)_Ptr[i] ? -1 : 1;
            }
        }
        return n < _Count ? -1 : n > _Count ? 1 : 0;
    }
    #endregion "std::string helpers"
}
