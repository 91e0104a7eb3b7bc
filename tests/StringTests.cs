/*
 * Builds narrow and wide strings through Native's helpers and reads them back with Text and WText.
 * The tests check copying, filling, moving, comparison, growth and range checks. They contrast
 * short strings, which keep their chars inside the 24-byte object, with long ones, whose first int
 * points at a heap block.
 */
using System;
using Xunit;
using static Native;

public unsafe class StringTests
{
    /// <summary>
    /// At 26 chars this is past the 15-char inline capacity, so it always lives on the heap.
    /// </summary>
    private const string Long = "a text longer than fifteen";

    [Fact]
    public void StringConstructsCopiesAndFills()
    {
        std.bf* hello = Str("hello");
        Assert.Equal("hello", Text(Module1.StringConstruct(New<std.bf>(24u), hello)));
        std.bf* filled = Module1.StringConstruct(New<std.bf>(24u), 3u, (sbyte)'z');
        Assert.Equal("zzz", Text(filled));
        Assert.Equal(Long, Text(Module1.StringAssignCopy(filled, Str(Long))));
    }

    [Fact]
    public void StringMovesShortByCopyAndLongByHandingOverItsBlock()
    {
        std.bf* source = Str("hi");
        std.bf* moved = Module1.StringConstructMove(New<std.bf>(24u), source);
        Assert.Equal("hi", Text(moved));
        // A short move copies the inline chars and then empties the source.
        Assert.Equal("", Text(source));
        source = Str(Long);
        int block = *(int*)source;
        int old = *(int*)Module1.StringAssign(moved, Str(Long + "!"));
        Module1.StringAssignMove(moved, source);
        // A long move hands over the source's heap block itself, leaves the source empty with
        // capacity 15, and frees the target's old block.
        Assert.Equal(block, *(int*)moved);
        Assert.Equal(Long, Text(moved));
        Assert.Equal("", Text(source));
        Assert.Equal(15, Capacity(source));
        Assert.False(Mapped(old));
    }

    [Fact]
    public void StringCompareOrdersByBytesThenLength()
    {
        std.bf* abc = Str("abc");
        Assert.True(Module1.StringCompare(abc, C("abd")) < 0);
        Assert.Equal(0, Module1.StringCompare(abc, C("abc")));
        // 0xFF sorts after 'c', so bytes compare as unsigned.
        Assert.True(Module1.StringCompare(abc, C("ab\u00ff")) < 0);
        Assert.True(Module1.StringCompare(abc, C("ab")) > 0);
        Assert.True(Module1.StringCompare(abc, C("abcd")) < 0);
    }

    [Fact]
    public void StringBeginGivesInlineOrHeapChars()
    {
        std.bf* b = Str("short");
        std.db it;
        // A short string's chars begin at the string's own address. After a long assign, they
        // begin at the pointer in its first int.
        Assert.Equal((int)b, *(int*)Module1.StringBegin(b, &it));
        Module1.StringAssign(b, C(Long));
        Assert.Equal(*(int*)b, *(int*)Module1.StringBegin(b, &it));
        Assert.Equal((sbyte)'a', *(sbyte*)*(int*)&it);
    }

    [Fact]
    public void WStringAssignsCopiesAndMoves()
    {
        std.bp* shortText = WStr("abc");
        // Three wide chars fit inline with capacity 7. Thirteen do not, and get capacity 15.
        Assert.Equal(7, Capacity(shortText));
        Assert.Equal("abc", WText(Module1.WStringAssignCopy(Module1.WStringConstruct(New<std.bp>(24u)), shortText)));
        std.bp* longText = WStr("wide and long");
        Assert.Equal(15, Capacity(longText));
        std.bp* moved = Module1.WStringMoveAssign(WStr("xy"), longText);
        Assert.Equal("wide and long", WText(moved));
        Assert.Equal("", WText(longText));
    }

    [Fact]
    public void StringGrowthAndSelfAssignmentKeepTheRightChars()
    {
        std.bf* b = Str("abc");
        Module1.StringAssign(b, C(new string('x', 20)));
        // 20 rounds up to 31 and 48 to 63. For 64, half again the old capacity (63 + 31 = 94) is
        // more than 79, so 94 is used.
        Assert.Equal(31, Capacity(b));
        Module1.StringAssign(b, C(new string('y', 48)));
        Assert.Equal(63, Capacity(b));
        Module1.StringAssign(b, C(new string('z', 64)));
        Assert.Equal(94, Capacity(b));
        Module1.StringAssign(b, C("abcdefgh" + Long));
        // b is passed as both arguments, on the heap here and inline at 375.
        Assert.Equal("cde", Text(Module1.zu(b, b, 2u, 3u)));
        std.bf* inline = Str("abcdefgh");
        Assert.Equal("defgh", Text(Module1.zu(inline, inline, 3u, uint.MaxValue)));
    }

    [Fact]
    public void StringAssignFromPastTheEndThrowsAndKeepsTheTarget()
    {
        std.bf* b = Str("xy");
        // Position 6 is past the end of "hello" (length 5), so this throws, and b keeps "xy".
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.zu(b, Str("hello"), 6u, 1u));
        Assert.Equal("xy", Text(b));
    }
}
