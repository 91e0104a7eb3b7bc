/*
 * Tests the native vector routines for shorts, ints, doubles, channels and points, along with the
 * point and matrix types. Vectors are 12-byte objects read as three pointers: first, last and end.
 * The tests push, copy, move and destroy, then check element values, byte distances between those
 * pointers, and whether freed blocks are still mapped. Channels are 52 bytes: a 24-byte string at
 * offset 0 and an int id at offset 48. This lets a channel's name be read with Text on the channel
 * pointer.
 */
using Xunit;
using static Native;

public unsafe class VectorTests
{
    private static GPRConfiguration.Channel* Channel(string name, int id)
    {
        var channel = New<GPRConfiguration.Channel>(52u);
        // The name string is constructed in place at the start of the channel before it is
        // assigned.
        Module1.StringAssign(Module1.StringConstruct((std.bf*)channel), C(name));
        *(int*)((nint)channel + 48) = id;
        return channel;
    }

    private static string Name(GPRConfiguration.Channel* channel)
    {
        return Text((std.bf*)channel);
    }

    [Fact]
    public void ShortVectorGrowsAndKeepsItsElements()
    {
        std.br* v = Module1.ShortVectorConstruct(New<std.br>(12u));
        for (short i = 0; i < 10; i++)
        {
            Module1.ShortVectorPushBack(v, &i);
        }
        for (uint i = 0; i < 10; i++)
        {
            Assert.Equal((short)i, *Module1.ShortVectorAt(v, i));
        }
        short outside = 0;
        // ShortVectorInside is true only for a pointer into the vector's storage, not for a local.
        Assert.True(Module1.ShortVectorInside(v, Module1.ShortVectorAt(v, 9u)));
        Assert.False(Module1.ShortVectorInside(v, &outside));
    }

    [Fact]
    public void ChannelVectorPushesMovesAndTidies()
    {
        std.hb* v = Module1.ChannelVectorConstruct(New<std.hb>(12u));
        Module1.ChannelVectorPushBack(v, Channel("one", 1));
        Module1.ChannelVectorPushBack(v, Channel("a channel name past fifteen", 2));
        Module1.ChannelVectorPushBack(v, Channel("three", 3));
        // Constructing from v moves its elements, leaving v with size 0. The long second name
        // keeps its heap block through both moves.
        std.hb* moved = Module1.ChannelVectorConstruct(New<std.hb>(12u), v);
        Assert.Equal(0u, Module1.ChannelVectorSize(v));
        std.hb* assigned = Module1.ChannelVectorConstruct(New<std.hb>(12u));
        Module1.ChannelVectorAssignMove(assigned, moved);
        Assert.Equal(3u, Module1.ChannelVectorSize(assigned));
        GPRConfiguration.Channel* second = Module1.ChannelVectorAt(assigned, 1u);
        Assert.Equal("a channel name past fifteen", Name(second));
        Assert.Equal(2, *(int*)((nint)second + 48));
        Assert.Equal("three", Name(Module1.ChannelVectorAt(assigned, 2u)));
        int name = *(int*)second;
        int block = *(int*)assigned;
        // Tidy frees both the second channel's name block and the vector's storage, and resets the
        // size to 0.
        Module1.ChannelVectorTidy(assigned);
        Assert.False(Mapped(name));
        Assert.False(Mapped(block));
        Assert.Equal(0u, Module1.ChannelVectorSize(assigned));
    }

    [Fact]
    public void PointsAndMatrixKeepTheirFields()
    {
        var point = Module1.PointConstruct(New<DataManager.gy>(24u), 1, 2, 3);
        Module1.PointSet(point, 4, 5, 6);
        Assert.Equal((4.0, 5.0, 6.0), (Module1.PointX(point), Module1.PointY(point), Module1.PointZ(point)));
        var matrix = New<DataManager.hd>(28u);
        // 2 × 3 shorts make 12 bytes. Dimensions sit at offsets 16 and 20.
        Module1.MatrixResize(matrix, 2, 3);
        short* samples = (short*)*(int*)matrix;
        samples[5] = 7;
        Module1.MatrixResize(matrix, 1, 2);
        // Shrinking to 1 × 2 and growing back leaves sample 5 at 0, not the 7 written before.
        Module1.MatrixResize(matrix, 2, 3);
        Assert.Equal(new[] { 2, 3 }, new[] { *(int*)((nint)matrix + 16), *(int*)((nint)matrix + 20) });
        Assert.Equal(12, *(int*)((nint)matrix + 4) - *(int*)matrix);
        Assert.Equal(0, ((short*)*(int*)matrix)[5]);
        int block = *(int*)matrix;
        Module1.MatrixClear(matrix);
        Assert.False(Mapped(block));
        Assert.Equal(0, *(int*)matrix);
        // Clearing frees the samples and zeroes the first pointer. It also sets the shorts at 24
        // and 26 to short.MaxValue and short.MinValue.
        Assert.Equal((short.MaxValue, short.MinValue), (*(short*)((nint)matrix + 24), *(short*)((nint)matrix + 26)));
    }

    [Fact]
    public void PointVectorCopiesThreePoints()
    {
        int* source = New<int>(12u);
        // 72 bytes hold three 24-byte points of three doubles each. Point i has y = i × 10, so
        // point 2 gives 20.
        source[0] = (int)Module1.@new(72u);
        source[1] = source[2] = source[0] + 72;
        for (uint i = 0; i < 3; i++)
        {
            Module1.PointConstruct((DataManager.gy*)(source[0] + 24 * (int)i), i, i * 10, i * 100);
        }
        std.gz* copy = Module1.PointVectorConstruct(New<std.gz>(12u), (std.gz*)source);
        Assert.Equal(3u, Module1.PointVectorSize(copy));
        // The copy gets its own block: a different first pointer, still 72 bytes from begin to
        // end.
        Assert.NotEqual(source[0], *(int*)copy);
        Assert.Equal(20.0, Module1.PointY(Module1.PointVectorAt(copy, 2u)));
        std.gf first, last;
        Module1.PointVectorBegin(copy, &first);
        Module1.PointVectorEnd(copy, &last);
        Assert.Equal(72, *(int*)&last - *(int*)&first);
        Assert.False(Module1.PointVectorEmpty(copy));
        // Copying an empty vector gives an empty vector.
        Assert.True(Module1.PointVectorEmpty(Module1.PointVectorConstruct(New<std.gz>(12u), Module1.PointVectorConstruct(New<std.gz>(12u)))));
        int block = *(int*)copy;
        Module1.PointVectorDestroy(copy);
        Assert.False(Mapped(block));
        Assert.True(Module1.PointVectorEmpty(copy));
    }

    [Fact]
    public void DoubleVectorGrowsAndKeepsItsElements()
    {
        var v = New<std.ha>(12u);
        for (double d = 0; d < 10; d++)
        {
            Module1.DoubleVectorPushBack(v, &d);
        }
        // Ten doubles span 80 bytes from first to last.
        Assert.Equal(80, *(int*)((nint)v + 4) - *(int*)v);
        Assert.Equal(9.0, ((double*)*(int*)v)[9]);
    }

    [Fact]
    public void IntVectorPushesAppendsCopiesAndDestroys()
    {
        std.hc* v = Module1.IntVectorConstruct(New<std.hc>(12u));
        for (int i = 1; i <= 3; i++)
        {
            Module1.IntVectorPushBack(v, &i);
        }
        int four = 4;
        Module1.IntVectorAppend(v, &four);
        // The copy owns a separate block holding 1, 2, 3 and 4. Destroying it frees that block and
        // zeroes the end pointer at offset 8.
        std.hc* copy = Module1.IntVectorConstruct(New<std.hc>(12u), v);
        int* first = (int*)*(int*)copy;
        Assert.NotEqual(*(int*)v, (int)first);
        Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { first[0], first[1], first[2], first[3] });
        Module1.IntVectorDestroy(copy);
        Assert.False(Mapped((int)first));
        Assert.Equal(0, *(int*)((nint)copy + 8));
    }

    [Fact]
    public void PushingBackOwnElementWhenFullSurvivesTheMove()
    {
        std.br* shorts = New<std.br>(12u);
        short s = 5;
        Module1.ShortVectorPushBack(shorts, &s);
        // Each argument here points into the vector's own storage, which growth can replace. The
        // value must still arrive intact.
        Module1.ShortVectorPushBack(shorts, Module1.ShortVectorAt(shorts, 0u));
        Assert.Equal(5, *Module1.ShortVectorAt(shorts, 1u));

        std.hc* ints = New<std.hc>(12u);
        int i = 6;
        Module1.IntVectorPushBack(ints, &i);
        Module1.IntVectorPushBack(ints, (int*)*(int*)ints);
        Module1.IntVectorAppend(ints, (int*)*(int*)ints);
        Assert.Equal(6, ((int*)*(int*)ints)[2]);

        std.hb* channels = New<std.hb>(12u);
        Module1.ChannelVectorPushBack(channels, Channel("a channel name past fifteen", 1));
        Module1.ChannelVectorPushBack(channels, Module1.ChannelVectorAt(channels, 0u));
        GPRConfiguration.Channel* copy = Module1.ChannelVectorAt(channels, 1u);
        Assert.Equal("a channel name past fifteen", Name(copy));
        // The pushed copy of a long-named channel gets its own name block, distinct from the
        // original's.
        Assert.NotEqual(*(int*)Module1.ChannelVectorAt(channels, 0u), *(int*)copy);
        Assert.Equal(1, *(int*)((nint)copy + 48));
    }
}
