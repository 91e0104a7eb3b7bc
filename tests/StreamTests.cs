/*
 * Drives the native file buffer, the file stream and the wide string buffer through hand-built
 * objects whose fields are set at raw byte offsets. FileBuf installs text as the buffer of a FILE,
 * which the buffer reaches through its int at offset 84. WBuf lays out pointers over a four-char
 * array. Each test calls a Module1 routine, then checks the value it returns, the pointers read
 * back through biw, bjf or bji, or whether a heap block is still mapped.
 */
using System.Threading;
using Xunit;
using static Native;

public unsafe class StreamTests
{
    /// <summary>
    /// A file buffer over a FILE whose buffer holds text, read up to its end.
    /// </summary>
    private static std.hj* FileBuf(string text, out _iobuf* file)
    {
        file = New<_iobuf>(24u);
        std.hj* b = New<std.hj>(88u);
        *(int*)((nint)b + 84) = (int)file;
        // The FILE must be stored at offset 84 before this call: without it FileBufSetBuffer
        // returns null, as the test at 156 shows.
        Module1.FileBufSetBuffer(b, C(text), 16);
        *(int*)((nint)file + 4) += text.Length;
        *(int*)((nint)file + 8) += text.Length;
        return b;
    }

    [Fact]
    public void FileBufSetBufferOwnHeapAndUnbuffered()
    {
        std.hj* b = FileBuf("", out _iobuf* file);
        sbyte* own = C("0123456789");
        Assert.Equal((nint)b, (nint)Module1.FileBufSetBuffer(b, own, 10));
        Assert.Equal((nint)own, (nint)Module1.biw((std.bu*)b));
        Assert.Equal((int)own, *(int*)file);
        // With a null buffer and size 32, a heap block is allocated and its address is kept at
        // offset 16 of the FILE. It is checked again at 150.
        Assert.Equal((nint)b, (nint)Module1.FileBufSetBuffer(b, null, 32));
        int heap = *(int*)((nint)file + 16);
        Assert.Equal(heap, (int)Module1.biw((std.bu*)b));
        // Size 0 makes the stream unbuffered: biw then points at FILE + 20, and the heap block
        // from the previous call is no longer mapped.
        Assert.Equal((nint)b, (nint)Module1.FileBufSetBuffer(b, null, 0));
        Assert.Equal((int)file + 20, (int)Module1.biw((std.bu*)b));
        Assert.False(Mapped(heap));
    }

    [Fact]
    public void FileBufSetBufferFailsWithoutFileOrForOneByte()
    {
        Assert.True(Module1.FileBufSetBuffer(New<std.hj>(88u), null, 32) == null);
        std.hj* b = FileBuf("ab", out _);
        sbyte* before = Module1.biw((std.bu*)b);
        // A one-byte buffer is refused, and the failed call leaves the earlier buffer in place.
        Assert.True(Module1.FileBufSetBuffer(b, null, 1) == null);
        Assert.Equal((nint)before, (nint)Module1.biw((std.bu*)b));
    }

    [Fact]
    public void FileBufPutBackBacksUpUngetsOrUsesTheSlot()
    {
        std.hj* b = FileBuf("ab", out _iobuf* file);
        // 'b' matches the char just before the FILE's position, so the call backs up over it and
        // returns 'b'.
        Assert.Equal('b', Module1.FileBufPutBackFail(b, 'b'));
        Assert.Equal(*(int*)file + 1, *(int*)((nint)file + 4));
        // After that back-up, a -1 put-back returns 0, and a second one returns -1.
        Assert.Equal(0, Module1.FileBufPutBackFail(b, -1));
        Assert.Equal(-1, Module1.FileBufPutBackFail(b, -1));

        b = FileBuf("", out file);
        // With no text before the position, 'x' is written into the buffer at biw.
        Assert.Equal('x', Module1.FileBufPutBackFail(b, 'x'));
        Assert.Equal((sbyte)'x', *Module1.biw((std.bu*)b));
        Assert.Equal(*(int*)file + 1, *(int*)((nint)file + 8));

        b = FileBuf("", out file);
        *(int*)((nint)b + 68) = 1;
        Assert.Equal('y', Module1.FileBufPutBackFail(b, 'y'));
        Assert.Equal((int)b + 72, (int)Module1.biw((std.bu*)b));
        Assert.Equal((sbyte)'y', *(sbyte*)((nint)b + 72));
        Assert.Equal(-1, Module1.FileBufPutBackFail(b, 'z'));
    }

    [Fact]
    public void FileBufImbueKeepsOnlyAConvertingFacet()
    {
        std.hj* b = FileBuf("ab", out _);
        std.locale* locale = New<std.locale>(4u);
        int* facet = New<int>(4u);
        *(int*)locale = (int)facet;
        *facet = 1;
        *(int*)((nint)b + 68) = 5;
        // When the facet's first int is 1, offset 68 is cleared and the buffer stays. When it is
        // 0, the facet is stored at 68 and biw becomes null.
        Module1.FileBufImbue(b, locale);
        Assert.Equal(0, *(int*)((nint)b + 68));
        Assert.False(Module1.biw((std.bu*)b) == null);
        *facet = 0;
        Module1.FileBufImbue(b, locale);
        Assert.Equal((int)facet, *(int*)((nint)b + 68));
        Assert.True(Module1.biw((std.bu*)b) == null);
    }

    [Fact]
    public void FileBufLockHoldsOffAnotherThreadUntilUnlock()
    {
        std.hj* b = FileBuf("", out _);
        Module1.FileBufLock(b);
        // The lock is recursive: it is taken twice here, so after one unlock the other thread
        // still waits past 200 ms. Only the second unlock lets it in.
        Module1.FileBufLock(b);
        var other = new Thread(() =>
        {
            Module1.FileBufLock(b);
            Module1.FileBufUnlock(b);
        });
        other.Start();
        Module1.FileBufUnlock(b);
        Assert.False(other.Join(200));
        Module1.FileBufUnlock(b);
        Assert.True(other.Join(5000));
    }

    [Fact]
    public void FileStreamIsOpenWithAFile()
    {
        std.gv* stream = New<std.gv>(92u);
        Assert.False(Module1.FileStreamIsOpen(stream));
        // The stream's file buffer starts at byte 4. Handing it a FILE through amm is what makes
        // FileStreamIsOpen true.
        Module1.amm((std.hj*)((nint)stream + 4), New<_iobuf>(24u), std.hj._Initfl._Openfl);
        Assert.True(Module1.FileStreamIsOpen(stream));
    }

    [Fact]
    public void DestroyStreamMemberLetsGoOfBufferAndTieAndReleasesLocale()
    {
        int* stream = New<int>(112u);
        stream[25] = (int)Module1.@new(4u);
        stream[26] = (int)Module1.@new(60u);
        stream[27] = (int)Module1.@new(112u);
        int locale = stream[25];
        // Ints 25 to 27 (bytes 100 to 108) must all end up zero. The locale block is also checked
        // to be unmapped.
        Module1.DestroyStreamMember((std.he*)stream);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { stream[25], stream[26], stream[27] });
        Assert.False(Mapped(locale));
    }

    /// <summary>
    /// A wide string buffer over "abcd" with chars [0, read) read and [read, readable) readable.
    /// </summary>
    private static std.ho* WBuf(int read, int readable, int written, int flags, out char* chars)
    {
        chars = New<char>(16u);
        for (int i = 0; i < 4; i++)
        {
            chars[i] = "abcd"[i];
        }
        // Ints 2 to 6 hold: the start, the read position, the end of readable text, the write
        // start and the end of written text. Int 16 (byte 64) holds the flags.
        int* b = New<int>(68u);
        b[2] = (int)chars;
        b[3] = (int)(chars + read);
        b[4] = (int)(chars + readable);
        b[5] = b[2];
        b[6] = (int)(chars + written);
        b[16] = flags;
        return (std.ho*)b;
    }

    [Fact]
    public void WStringBufPutBackStoresBacksUpOrRefuses()
    {
        std.ho* b = WBuf(2, 4, 4, 0, out char* chars);
        // 'b' equals chars[1], so the read position backs up. 'q' differs from chars[0], and flags
        // 0 let it be stored, giving "qbcd". At the start of the text, 65535 is refused.
        Assert.Equal('b', Module1.WStringBufPutBackFail(b, 'b'));
        Assert.Equal('q', Module1.WStringBufPutBackFail(b, 'q'));
        Assert.Equal("qbcd", new string(chars, 0, 4));
        Assert.Equal(65535, Module1.WStringBufPutBackFail(b, 65535));
        b = WBuf(2, 4, 4, 2, out chars);
        // Under flags 2, a 65535 put-back at position 2 backs up to chars + 1 and returns 0. A
        // differing 'z' is refused, and chars[0] stays 'a'.
        Assert.Equal(0, Module1.WStringBufPutBackFail(b, 65535));
        Assert.Equal((nint)(chars + 1), (nint)Module1.bjf((std.bv*)b));
        Assert.Equal(65535, Module1.WStringBufPutBackFail(b, 'z'));
        Assert.Equal('a', chars[0]);
    }

    [Fact]
    public void WStringBufUnderflowReadsAndMakesWrittenTextReadable()
    {
        Assert.Equal('b', Module1.WStringBufUnderflow(WBuf(1, 2, 2, 0, out char* chars)));
        std.ho* b = WBuf(2, 2, 4, 0, out chars);
        // The readable text is used up, but "cd" has been written. Underflow therefore extends the
        // readable end to chars + 4, records it at offset 60, and returns 'c'.
        Assert.Equal('c', Module1.WStringBufUnderflow(b));
        Assert.Equal((nint)(chars + 4), (nint)Module1.bji((std.bv*)b));
        Assert.Equal((int)(chars + 4), *(int*)((nint)b + 60));
        // Under flags 4 the written text is not read, and with nothing written there is nothing to
        // read. Both calls return 65535.
        Assert.Equal(65535, Module1.WStringBufUnderflow(WBuf(2, 2, 4, 4, out chars)));
        Assert.Equal(65535, Module1.WStringBufUnderflow(WBuf(2, 2, 2, 0, out chars)));
    }
}
