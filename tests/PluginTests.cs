/*
 * Checks three plug-in helpers on blocks from Module1.@new: the data manager's play-file and
 * recording flags, the size and indexing of a marker vector, and a handle that keeps a managed
 * data manager until it is destroyed.
 */
using Xunit;
using static Native;

public unsafe class PluginTests
{
    [Fact]
    public void DataManagerFlagsReadPlayFileByteAndRecordingInt()
    {
        var rt = New<DMPlugin.DataManagerRT>(84u);
        Assert.False(Module1.BegDataPlayFile(rt));
        Assert.False(Module1.BegDataRecord(rt));
        *((byte*)rt + 12) = 1;
        *(int*)((byte*)rt + 80) = 2;
        Assert.True(Module1.BegDataPlayFile(rt));
        Assert.True(Module1.BegDataRecord(rt));
    }

    [Fact]
    public void MarkerVectorCountsAndIndexesFortyByteMarkers()
    {
        // The vector holds three pointers: first, last and end. 120 bytes of 40-byte markers gives
        // a size of 3, and index 2 lands at first + 80.
        int* v = New<int>(12u);
        v[0] = (int)Module1.@new(120u);
        v[1] = v[2] = v[0] + 120;
        Assert.Equal(3u, Module1.MarkerVectorSize((std.hl*)v));
        Assert.Equal(v[0] + 80, (int)Module1.MarkerVectorAt((std.hl*)v, 2u));
    }

    [Fact]
    public void HandleKeepsTheDataManagerUntilDestroyed()
    {
        var manager = new DataManagerNET.DataManager();
        var handle = New<gw>(4u);
        Module1.HandleConstruct(handle, manager);
        Assert.Same(manager, Module1.HandleTarget(handle));
        Module1.HandleDestroy(handle);
        Assert.Equal(0, *(int*)handle);
    }
}
