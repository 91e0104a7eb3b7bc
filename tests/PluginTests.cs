using Xunit;

public unsafe class PluginTests
{
    [Fact]
    public void DataManagerFlagsReadPlayFileByteAndRecordingInt()
    {
        var rt = (DMPlugin.DataManagerRT*)Module1.@new(84u);
        Assert.False(Module1.BegDataPlayFile(rt));
        Assert.False(Module1.BegDataRecord(rt));
        *((byte*)rt + 12) = 1;
        *(int*)((byte*)rt + 80) = 2;
        Assert.True(Module1.BegDataPlayFile(rt));
        Assert.True(Module1.BegDataRecord(rt));
        Module1.delete(rt);
    }
}
