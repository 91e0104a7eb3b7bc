/*
 * Checks the map-copy and shared_ptr helpers against native structures built by hand. Tree and Map
 * lay out a balanced tree under a head node in the _Node layout. Walk collects the pairs and the
 * node addresses in iteration order. Shared builds a shared_ptr whose control block starts with a
 * chosen use count and one weak count.
 */
using System.Collections.Generic;
using Xunit;
using static Native;

public unsafe class MapTests
{
    /// <summary>
    /// A tree of keys[from, to) with each value ten times its key; nodes[i] is the node of keys[i].
    /// </summary>
    private static int Tree(int[] keys, int[] nodes, int from, int to, int parent, int head)
    {
        if (from == to)
        {
            return head;
        }
        // The middle key roots each subtree. For keys 1..5 the root is 3, with 2 over 1 on its
        // left and 5 over 4 on its right. Every empty range returns head, so head stands for each
        // missing child.
        int middle = (from + to) / 2;
        int* node = New<int>(24u);
        node[1] = parent;
        node[3] = keys[middle];
        node[4] = keys[middle] * 10;
        node[0] = Tree(keys, nodes, from, middle, (int)node, head);
        node[2] = Tree(keys, nodes, middle + 1, to, (int)node, head);
        // Each node is stored under its key's index, so Map can take nodes[0] and the last entry
        // as the smallest and largest nodes.
        return nodes[middle] = (int)node;
    }

    private static std.gs* Map(int[] nodes, params int[] keys)
    {
        // The next line writes one short over bytes 20 and 21, which sets both the colour and nil
        // bytes to 1.
        int* head = New<int>(24u);
        *(short*)((nint)head + 20) = 0x0101;
        head[1] = Tree(keys, nodes, 0, keys.Length, (int)head, (int)head);
        // With no keys, the head's parent, left and right all point to the head itself.
        head[0] = keys.Length == 0 ? (int)head : nodes[0];
        head[2] = keys.Length == 0 ? (int)head : nodes[keys.Length - 1];
        int* map = New<int>(12u);
        map[1] = (int)head;
        map[2] = keys.Length;
        return (std.gs*)map;
    }

    private static List<(int, int)> Walk(std.gs* map, List<int> nodes)
    {
        var pairs = new List<(int, int)>();
        std.gm it, end;
        *(int*)&it = *(int*)Module1.TreeHead((std.hh*)map);
        Module1.TreeEnd((std.hh*)map, &end);
        for (; Module1.TreeIteratorNotEqual(&it, &end); Module1.TreeIteratorIncrement(&it))
        {
            std.hn* pair = Module1.TreeIteratorValue((std.hm*)&it);
            pairs.Add((*(int*)pair, *(int*)((nint)pair + 4)));
            // The visited node addresses let the test tell the copy's nodes from the original's.
            nodes.Add(*(int*)&it);
        }
        return pairs;
    }

    [Fact]
    public void MapCopyWalksInKeyOrderOnNodesOfItsOwn()
    {
        var originalNodes = new int[5];
        std.gs* copy = Module1.MapConstructFrom(New<std.gs>(12u), Map(originalNodes, 1, 2, 3, 4, 5));
        var copyNodes = new List<int>();
        Assert.Equal(new[] { (1, 10), (2, 20), (3, 30), (4, 40), (5, 50) }, Walk(copy, copyNodes));
        // No node of the copy may be a node of the original.
        Assert.DoesNotContain(copyNodes, ((IList<int>)originalNodes).Contains);
        Assert.Equal(5, *(int*)((nint)copy + 8));
        int head = *(int*)((nint)copy + 4);
        // The head's right link, at offset 8, must be the largest node, the fifth one visited.
        Assert.Equal(copyNodes[4], *(int*)(head + 8));
        std.gm end;
        Module1.TreeEnd((std.hh*)copy, &end);
        // Stepping past end is expected to leave the iterator on the head.
        Module1.TreeIteratorIncrement(&end);
        Assert.Equal(head, *(int*)&end);
        Module1.FreeHeadNode((std.ib*)copy);
        Assert.False(Mapped(head));
    }

    [Fact]
    public void EmptyMapCopyStartsAtItsEnd()
    {
        std.gs* copy = Module1.MapConstructFrom(New<std.gs>(12u), Map(new int[0]));
        Assert.Empty(Walk(copy, new List<int>()));
    }

    private static std.tr1.gx* Shared(int uses, out int* rep)
    {
        int* p = New<int>(8u);
        rep = New<int>(16u);
        // The control block takes the use count at 4, one weak count at 8 and the owned object at
        // 12. p holds the object address, then the block address.
        rep[1] = uses;
        rep[2] = 1;
        rep[3] = (int)Module1.@new(8u);
        p[0] = rep[3];
        p[1] = (int)rep;
        return (std.tr1.gx*)p;
    }

    [Fact]
    public void SharedPtrCopySharesAndLastDestroyReleases()
    {
        std.tr1.gx* empty = Module1.SharedPtrConstruct(New<std.tr1.gx>(8u));
        Assert.True(Module1.SharedPtrGet(empty) == null);
        std.tr1.gx* first = Shared(1, out int* rep);
        std.tr1.gx* second = Module1.SharedPtrConstruct(New<std.tr1.gx>(8u), first);
        Assert.Equal(2, rep[1]);
        Assert.True(Module1.SharedPtrGet(second) == Module1.SharedPtrGet(first));
        int obj = rep[3];
        Module1.SharedPtrDestroy(second);
        // The first destroy takes the use count from 2 to 1, so the object stays. The second takes
        // it to 0 and the weak count to 0, so the object and the block are both expected to be
        // unmapped.
        Assert.True(Mapped(obj));
        Module1.SharedPtrDestroy(first);
        Assert.False(Mapped(obj));
        Assert.False(Mapped((int)rep));
    }

    [Fact]
    public void SharedPtrCopyOfExpiredOrEmptyStaysEmpty()
    {
        std.tr1.gx* copy = Module1.SharedPtrConstruct(New<std.tr1.gx>(8u), Shared(0, out int* rep));
        Assert.Equal(0, rep[1]);
        // With a use count of 0, the copy takes no use, and its object and control-block words
        // both stay zero.
        Assert.Equal(0L, *(long*)copy);
        copy = Module1.SharedPtrConstruct(New<std.tr1.gx>(8u), Module1.SharedPtrConstruct(New<std.tr1.gx>(8u)));
        Assert.Equal(0L, *(long*)copy);
    }
}
