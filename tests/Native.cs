using System;
using System.Runtime.InteropServices;

/// <summary>
/// Objects laid out as the plug-in's native side lays them, on the stand-in heap.
/// </summary>
internal static unsafe class Native
{
    [DllImport("libc")]
    private static extern int msync(IntPtr addr, UIntPtr length, int flags);

    internal static T* New<T>(uint size) where T : unmanaged
    {
        return (T*)Module1.@new(size);
    }

    /// <summary>
    /// Whether the heap block at p is still mapped.
    /// </summary>
    internal static bool Mapped(int p)
    {
        return msync((IntPtr)(p - 8), (UIntPtr)1u, 1) == 0;
    }

    internal static sbyte* C(string text)
    {
        sbyte* p = New<sbyte>((uint)text.Length + 1u);
        for (int i = 0; i < text.Length; i++)
        {
            p[i] = (sbyte)text[i];
        }
        return p;
    }

    internal static std.bf* Str(string text)
    {
        std.bf* b = Module1.StringConstruct(New<std.bf>(24u));
        return Module1.StringAssign(b, C(text));
    }

    internal static string Text(std.bf* b)
    {
        std.db it;
        Module1.StringBegin(b, &it);
        return new string((sbyte*)*(int*)&it, 0, *(int*)((nint)b + 16));
    }

    /// <summary>
    /// A wstring assigned from a source kept on the heap.
    /// </summary>
    internal static std.bp* WStr(string text)
    {
        int* source = New<int>(24u);
        char* chars = New<char>((uint)text.Length * 2u + 2u);
        for (int i = 0; i < text.Length; i++)
        {
            chars[i] = text[i];
        }
        source[0] = (int)chars;
        source[4] = text.Length;
        source[5] = Math.Max(text.Length, 8);
        return Module1.WStringAssign(Module1.WStringConstruct(New<std.bp>(24u)), (std.bp*)source);
    }

    internal static string WText(std.bp* b)
    {
        int capacity = *(int*)((nint)b + 20);
        return new string(capacity < 8 ? (char*)b : (char*)*(int*)b, 0, *(int*)((nint)b + 16));
    }

    internal static int Capacity(void* b)
    {
        return *(int*)((nint)b + 20);
    }
}
