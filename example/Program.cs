/*
 * Drives the module's string, channel-vector and handle helpers from managed code. It builds a
 * string from the arguments or a default and compares it with the default. It then fills a vector
 * with three named channels and reads them back. Last, it checks that a handle gives back the very
 * DataManager it was built with.
 */
using System;

/// <summary>
/// Builds a std::string from the command line, compares it, fills a vector of channels and keeps
/// a DataManager in a handle, through the plug-in's module helpers.
/// </summary>
internal static unsafe class Program
{
    private static sbyte* CString(string text)
    {
        // The block from @new is zeroed, so the byte after the copied chars is already the
        // terminator.
        sbyte* p = (sbyte*)Module1.@new((uint)text.Length + 1u);
        for (int i = 0; i < text.Length; i++)
        {
            p[i] = (sbyte)text[i];
        }
        return p;
    }

    private static string Text(std.bf* b)
    {
        std.db it;
        Module1.StringBegin(b, &it);
        // The iterator's first four bytes are read as the address of the first char, and the
        // length is the size field at offset 16.
        return new string((sbyte*)*(int*)&it, 0, *(int*)((nint)b + 16));
    }

    private static void Main(string[] args)
    {
        string text = args.Length > 0 ? string.Join(" ", args) : "ground radar";
        std.bf* name = Module1.StringAssign(Module1.StringConstruct((std.bf*)Module1.@new(24u)), CString(text));
        Console.WriteLine($"string: \"{Text(name)}\" ({*(int*)((nint)name + 16)} chars)");
        int order = Module1.StringCompare(name, CString("ground radar"));
        Console.WriteLine($"compared with \"ground radar\": {(order < 0 ? "less" : order > 0 ? "greater" : "equal")}");

        std.hb* channels = Module1.ChannelVectorConstruct((std.hb*)Module1.@new(12u));
        var channel = (GPRConfiguration.Channel*)Module1.@new(52u);
        foreach (string channelName in new[] { text, "channel 2", "channel 3" })
        {
            Module1.StringAssign(Module1.StringConstruct((std.bf*)channel), CString(channelName));
            Module1.ChannelVectorPushBack(channels, channel);
            // The same 52-byte storage takes every name. bhq releases a name's heap block, which
            // only names longer than 15 chars have, before the next StringConstruct overwrites it.
            Module1.bhq(channel);
        }
        Console.WriteLine($"channels: {Module1.ChannelVectorSize(channels)}");
        for (uint i = 0; i < Module1.ChannelVectorSize(channels); i++)
        {
            Console.WriteLine($"  {i}: {Text((std.bf*)Module1.ChannelVectorAt(channels, i))}");
        }
        Module1.ChannelVectorDestroy(channels);

        var manager = new DataManagerNET.DataManager();
        gw* handle = Module1.HandleConstruct((gw*)Module1.@new(4u), manager);
        Console.WriteLine($"handle {*(int*)handle} keeps the same DataManager: {ReferenceEquals(manager, Module1.HandleTarget(handle))}");
        Module1.HandleDestroy(handle);
    }
}
