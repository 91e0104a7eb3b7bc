// Stand-in for the C++ standard library's map and shared_ptr helpers that the plug-in calls: the
// tree copy (amb) and its iterator's step (ang) for a map of int to int, and the control block of
// shared_ptr<RadarConfiguration> (afj, awx, ami).
using System.Threading;

internal partial class Module1
{
    #region "std::map<int, int> helpers"
    /// <summary>
    /// Copies node and its subtree under parent; a missing child points to head.
    /// </summary>
    private static unsafe int TreeCopy(int node, int parent, int head)
    {
        if (*(byte*)(node + 21) != 0)
        {
            return head;
        }
        int* copy = (int*)@new(24u);
        memmove(copy, (void*)node, 24u);
        copy[1] = parent;
        copy[0] = TreeCopy(*(int*)node, (int)copy, head);
        copy[2] = TreeCopy(*(int*)(node + 8), (int)copy, head);
        return (int)copy;
    }

    /// <summary>
    /// The fresh b becomes a copy of _Right: a new head (black, nil, its parent the root, its left
    /// the smallest node, its right the largest), every node copied with its place, and the size.
    /// </summary>
    internal static unsafe void amb(std.hh* b, std.hh* _Right)
    {
        int* head = (int*)@new(24u);
        *(byte*)((nint)head + 20) = 1;
        *(byte*)((nint)head + 21) = 1;
        int root = TreeCopy(*(int*)(*(int*)((nint)_Right + 4) + 4), (int)head, (int)head);
        head[0] = head[1] = head[2] = root;
        while (*(int*)head[0] != (int)head)
        {
            head[0] = *(int*)head[0];
        }
        while (*(int*)(head[2] + 8) != (int)head)
        {
            head[2] = *(int*)(head[2] + 8);
        }
        *(int*)((nint)b + 4) = (int)head;
        *(int*)((nint)b + 8) = *(int*)((nint)_Right + 8);
    }

    /// <summary>
    /// Moves to the next node in key order; past the largest it reaches the head (end), where it
    /// stays.
    /// </summary>
    internal static unsafe void ang(std.hm* b)
    {
        int node = *(int*)b;
        if (*(byte*)(node + 21) != 0)
        {
            return;
        }
        int next = *(int*)(node + 8);
        if (*(byte*)(next + 21) == 0)
        {
            while (*(byte*)(*(int*)next + 21) == 0)
            {
                next = *(int*)next;
            }
        }
        else
        {
            next = *(int*)(node + 4);
            while (*(byte*)(next + 21) == 0 && node == *(int*)(next + 8))
            {
                node = next;
                next = *(int*)(node + 4);
            }
        }
        *(int*)b = next;
    }
    #endregion "std::map<int, int> helpers"

    #region "std::tr1::shared_ptr helpers"
    /// <summary>
    /// One more use, unless the use count is already 0.
    /// </summary>
    internal static unsafe bool afj(std.tr1._Ref_count_base* rep)
    {
        int* uses = (int*)((nint)rep + 4);
        for (int count = *uses; count != 0; count = *uses)
        {
            if (Interlocked.CompareExchange(ref *uses, count + 1, count) == count)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// One use less: the last use releases the owned object and one weak count, the last weak
    /// count the control block.
    /// </summary>
    internal static unsafe void ami(std.tr1.ic* p)
    {
        int* rep = (int*)*(int*)((nint)p + 4);
        if (rep != null && Interlocked.Decrement(ref rep[1]) == 0)
        {
            delete((void*)rep[3]);
            if (Interlocked.Decrement(ref rep[2]) == 0)
            {
                delete(rep);
            }
        }
    }

    internal static unsafe void awx(std.tr1.ic* p, GPRConfiguration.RadarConfiguration* obj, std.tr1._Ref_count_base* rep)
    {
        ami(p);
        *(int*)p = (int)obj;
        *(int*)((nint)p + 4) = (int)rep;
    }
    #endregion "std::tr1::shared_ptr helpers"
}
