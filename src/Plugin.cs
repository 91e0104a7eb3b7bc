using System.Runtime.InteropServices;

namespace DMPlugin
{
    [StructLayout(LayoutKind.Sequential, Size = 84)]
    internal struct DataManagerRT
    {
    }

    internal struct Trajectory
    {
        [StructLayout(LayoutKind.Sequential, Size = 40)]
        internal struct Marker
        {
        }
    }
}

namespace GPRConfiguration
{
    /// <summary>
    /// The name, a std::string, at offset 0; plain fields from 24 to 51.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 52)]
    internal struct Channel
    {
    }

    internal struct RadarConfiguration
    {
    }
}

namespace DataManager
{
    /// <summary>
    /// A point: x, y and z doubles.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct gy
    {
    }

    /// <summary>
    /// A sample matrix: a vector of shorts at 0, rows at 16, cols at 20, min short at 24, max at 26.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct hd
    {
    }
}

namespace DataManagerNET
{
    public class DataManager
    {
    }
}

internal partial class Module1
{
    #region "GPRConfiguration::Channel"
    internal static unsafe bool bbo(int value)
    {
        return value != 0;
    }

    /// <summary>
    /// Copies a channel into raw storage: the name through StringConstruct, the other 28 bytes as
    /// they are.
    /// </summary>
    internal static unsafe void bid(GPRConfiguration.Channel* dest, GPRConfiguration.Channel* src)
    {
        StringConstruct((std.bf*)dest, (std.bf*)src);
        memmove((void*)((nint)dest + 24), (void*)((nint)src + 24), 28u);
    }

    /// <summary>
    /// Releases the name's heap block when it has one (capacity 16 or more).
    /// </summary>
    internal static unsafe void bhq(GPRConfiguration.Channel* p)
    {
        if (16u <= (uint)(*(int*)((nint)p + 20)))
        {
            delete((void*)(*(int*)p));
        }
    }
    #endregion "GPRConfiguration::Channel"
}
