/*
 * Lets managed code work on native C++ objects through raw pointers by reading and writing their
 * fields at fixed byte offsets: strings, stream buffers, vectors, tree maps, a shared pointer,
 * point and matrix records, and a handle that roots a managed DataManager. Every vector shares one
 * layout of three 32-bit ints (first element, one past the last, end of storage), so a size is a
 * byte difference divided by the element size. Strings keep their characters inline until capacity
 * reaches a threshold, and from then on hold a heap pointer in their first four bytes. Each
 * constructor takes the object's address as b and returns that same address. Objects must be
 * constructed before use and destroyed once.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    #region "DataManagerRT"
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BegDataPlayFile(DMPlugin.DataManagerRT* b)
    {
        // Only the byte 12 bytes into the object is read; any non-zero value counts as true.
        return *((byte*)b + 12) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BegDataRecord(DMPlugin.DataManagerRT* b)
    {
        // The int at offset 80 is passed to bbo, and bbo's result is returned unchanged.
        return bbo(*(int*)((nint)b + 80));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ChannelDatabaseInfo(DMPlugin.DataManagerRT* b, int channelID, float* t, float* depth, float* propVel)
    {
        return false;
    }

    internal static unsafe void CollimationDatabaseCommit(DMPlugin.DataManagerRT* b, std.ha* angles, std.ha* depths, std.hc* ids)
    {
    }

    internal static unsafe void CollimationDatabaseCommit2(DMPlugin.DataManagerRT* b, std.ha* ts, std.ha* ls, std.ha* depths, std.hc* ids, std.hc* codes)
    {
    }

    internal static unsafe void GroundLineOffsetSet(DMPlugin.DataManagerRT* b, double offset)
    {
    }

    internal static unsafe double LastPlayPosition(DMPlugin.DataManagerRT* b)
    {
        return 0;
    }

    internal static unsafe void LeadSwitchingEnable(DMPlugin.DataManagerRT* b, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ToolsReady(DMPlugin.DataManagerRT* b)
    {
        return false;
    }
    #endregion "DataManagerRT"

    #region "stream members"
    internal static unsafe void DestroyStreamMember(std.he* b)
    {
        // The embedded member sits 96 bytes into b, and alc and then bij both receive that same
        // inner address rather than b itself.
        std.he* ios = (std.he*)((nint)b + 96);
        alc(ios);
        bij((std.ce*)ios);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FileStreamIsOpen(std.gv* b)
    {
        // Open state is the int at offset 88; any non-zero value means open.
        return *(int*)((nint)b + 88) != 0;
    }

    internal static unsafe void FileBufLock(std.hj* b)
    {
        // Offset 84 holds the FILE pointer as a 32-bit value. Zero means no file is attached, and
        // the call then does nothing. FileBufUnlock reads the same field, so lock and unlock calls
        // must be paired.
        uint file = (uint)(*(int*)((nint)b + 84));
        if (file != 0u)
        {
            _lock_file((_iobuf*)file);
        }
    }

    internal static unsafe void FileBufUnlock(std.hj* b)
    {
        uint file = (uint)(*(int*)((nint)b + 84));
        if (file != 0u)
        {
            _unlock_file((_iobuf*)file);
        }
    }

    internal static unsafe int FileBufPutBackFail(std.hj* b, int _Meta)
    {
        // The first attempt steps back inside the buffered data. It needs a non-null position from
        // biw lying above biv's, and either _Meta of -1 (no character) or a match with the byte
        // just before that position.
        if (biw((std.bu*)b) != null && biv((std.bu*)b) < biw((std.bu*)b))
        {
            if (_Meta == -1 || *(byte*)(biw((std.bu*)b) - 1) == _Meta)
            {
                bja((std.bu*)b);
                // When _Meta is -1, success returns 0, so the caller can tell it apart from the -1
                // failure value.
                return _Meta == -1 ? 0 : _Meta;
            }
        }

        // The fallback works on the file itself, so it needs an attached file and a real
        // character.
        uint file = (uint)(*(int*)((nint)b + 84));
        if (file != 0u && _Meta != -1)
        {
            // ungetc is tried only when the field at offset 68 is zero, which FileBufImbue sets
            // when bhj returns true for the facet. If a facet address is stored there, or ungetc
            // fails, the one-byte slot is tried instead.
            if (*(int*)((nint)b + 68) == 0 && ungetc((byte)_Meta, (_iobuf*)file) != -1)
            {
                return _Meta;
            }

            // The slot at offset 72 holds a single put-back byte. If the position already points
            // at it, the slot is taken and this second put-back fails with -1.
            sbyte* putBack = (sbyte*)((nint)b + 72);
            if (biw((std.bu*)b) != putBack)
            {
                *putBack = (sbyte)_Meta;
                amq(b);
                return _Meta;
            }
        }
        return -1;
    }

    internal static unsafe std.bu* FileBufSetBuffer(std.hj* b, sbyte* _Buffer, long _Count)
    {
        uint file = (uint)(*(int*)((nint)b + 84));
        if (file != 0u)
        {
            // A null buffer with a zero count selects mode 4, the Microsoft CRT value for
            // unbuffered I/O. Any other input selects mode 0, full buffering with the given buffer
            // and size.
            int mode = (_Buffer == null && _Count == 0L) ? 4 : 0;
            if (setvbuf((_iobuf*)file, _Buffer, mode, (uint)_Count) == 0)
            {
                // The buffer is reinitialized for the open file only after setvbuf succeeds. A
                // null return means either no file was attached or setvbuf failed.
                amm(b, (_iobuf*)file, std.hj._Initfl._Openfl);
                return (std.bu*)b;
            }
        }
        return null;
    }

    internal static unsafe void FileBufImbue(std.hj* b, std.locale* _Loc)
    {
        // Offset 68 records the facet used for conversion. It is cleared when bhj returns true for
        // the facet; otherwise the facet address is stored and bjz is called. FileBufPutBackFail
        // reads this field to decide whether ungetc may be used.
        std.bt* facet = auk(_Loc);
        if (bhj((std.codecvt_base*)facet))
        {
            *(int*)((nint)b + 68) = 0;
        }
        else
        {
            *(int*)((nint)b + 68) = (int)facet;
            bjz((std.bu*)b);
        }
    }

    internal static unsafe ushort WStringBufPutBackFail(std.ho* b, ushort _Meta)
    {
        // 65535 serves as the end-of-file value: it is returned on failure, and as _Meta it means
        // "no character". A put-back needs a current position above the start given by bje.
        if (bjf((std.bv*)b) != null && bjf((std.bv*)b) > bje((std.bv*)b))
        {
            if (_Meta != 65535)
            {
                // A real character that differs from the previous one is refused when bit 2 of the
                // mode word at offset 64 is set. A matching character, or 65535, passes this
                // check.
                if (_Meta != *(bjf((std.bv*)b) - 1) && (*(int*)((nint)b + 64) & 2) != 0)
                {
                    return 65535;
                }
            }
            // The position moves by -1 through bjj. A real _Meta then overwrites that slot, so an
            // allowed differing character replaces the stored one.
            bjj((std.bv*)b, -1);
            if (_Meta != 65535)
            {
                *(ushort*)bjf((std.bv*)b) = _Meta;
            }
            // An input of 65535 returns 0, so success is not mistaken for end of file.
            return _Meta != 65535 ? _Meta : (ushort)0;
        }
        return 65535;
    }

    internal static unsafe ushort WStringBufUnderflow(std.ho* b)
    {
        // With no buffer there is nothing to read.
        if (bjf((std.bv*)b) == null)
        {
            return 65535;
        }
        // A character still before the read end given by bji is returned without advancing.
        if (bjf((std.bv*)b) < bji((std.bv*)b))
        {
            return *(ushort*)bjf((std.bv*)b);
        }
        // Otherwise, when bit 4 of the mode word is clear and a write position from bjh exists,
        // data written past the read end can be made readable.
        if ((*(int*)((nint)b + 64) & 4) == 0 && bjh((std.bv*)b) != null)
        {
            // Offset 60 keeps the highest written position seen. It is raised to bjh's value when
            // writes went further, and bjk then resets the read area to end at that mark. Example:
            // current and read end at char 10, mark 12, writes reached 14. The mark becomes 14 and
            // chars 10 to 13 become readable.
            if (bjh((std.bv*)b) > bjf((std.bv*)b) || (uint)(*(int*)((nint)b + 60)) > (nuint)bjf((std.bv*)b))
            {
                if ((uint)(*(int*)((nint)b + 60)) < (nuint)bjh((std.bv*)b))
                {
                    *(int*)((nint)b + 60) = (int)bjh((std.bv*)b);
                }
                bjk((std.bv*)b, bje((std.bv*)b), bjf((std.bv*)b), (char*)(*(int*)((nint)b + 60)));
                return *(ushort*)bjf((std.bv*)b);
            }
        }
        // Reached when neither stored nor newly written characters remain.
        return 65535;
    }
    #endregion "stream members"

    #region "std::string"
    /// <summary>
    /// Each constructor first writes the empty inline state: capacity 15 at offset 20, size 0 at
    /// offset 16 and a zero terminator in the first byte. The assign or move that follows therefore
    /// sees a valid empty string with no heap block to free.
    /// </summary>
    internal static unsafe std.bf* StringConstruct(std.bf* b, std.bf* _Right)
    {
        *(int*)((nint)b + 20) = 15;
        *(int*)((nint)b + 16) = 0;
        *(sbyte*)b = 0;
        // A start of 0 with a count of uint.MaxValue asks for the rest of _Right, so the whole
        // string is copied.
        zu(b, _Right, 0u, uint.MaxValue);
        return b;
    }

    internal static unsafe std.bf* StringConstruct(std.bf* b)
    {
        *(int*)((nint)b + 20) = 15;
        *(int*)((nint)b + 16) = 0;
        *(sbyte*)b = 0;
        return b;
    }

    internal static unsafe std.bf* StringConstruct(std.bf* b, uint _Count, sbyte _Ch)
    {
        *(int*)((nint)b + 20) = 15;
        *(int*)((nint)b + 16) = 0;
        *(sbyte*)b = 0;
        // After the empty state is set, zu fills the string with _Count copies of _Ch.
        zu(b, _Count, _Ch);
        return b;
    }

    internal static unsafe std.bf* StringConstructMove(std.bf* b, std.bf* _Right)
    {
        *(int*)((nint)b + 20) = 15;
        *(int*)((nint)b + 16) = 0;
        *(sbyte*)b = 0;
        // StringMoveAssign frees this object's block when its capacity field is 16 or more. The
        // empty state written above keeps it from acting on uninitialized memory.
        StringMoveAssign(b, _Right);
        return b;
    }

    internal static unsafe std.bf* StringAssignMove(std.bf* b, std.bf* _Right)
    {
        return StringMoveAssign(b, _Right);
    }

    internal static unsafe std.bf* StringAssignCopy(std.bf* b, std.bf* _Right)
    {
        return zu(b, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe std.bf* StringAssign(std.bf* b, std.bf* _Right)
    {
        return zu(b, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe std.bf* StringAssign(std.bf* b, sbyte* _Ptr)
    {
        // Bytes are counted up to the zero terminator, so _Ptr must be zero-terminated. An empty C
        // string gives length 0 and assigns an empty string.
        sbyte* end = _Ptr;
        while (*end != 0)
        {
            end++;
        }
        return zu(b, _Ptr, (uint)(end - _Ptr));
    }

    internal static unsafe int StringCompare(std.bf* b, sbyte* _Ptr)
    {
        sbyte* end = _Ptr;
        while (*end != 0)
        {
            end++;
        }
        // The whole of b (from 0, for the size stored at offset 16) is compared with the measured
        // length of _Ptr, and aik's result is returned as is.
        return aik(b, 0u, (uint)(*(int*)((nint)b + 16)), _Ptr, (uint)(end - _Ptr));
    }

    internal static unsafe std.bf* StringMoveAssign(std.bf* b, std.bf* _Right)
    {
        // A self-move is skipped, because clearing b first would also clear _Right. After a move,
        // _Right is left empty and inline, so destroying it frees nothing.
        if (b != _Right)
        {
            // A capacity of 16 or more means the first four bytes are a heap pointer owned by this
            // string, and that block is freed before the contents are taken over.
            if (16u <= (uint)(*(int*)((nint)b + 20)))
            {
                delete((void*)(*(int*)b));
            }
            *(int*)((nint)b + 20) = 15;
            *(int*)((nint)b + 16) = 0;
            *(sbyte*)b = 0;
            // A short source is copied inline as size plus one bytes, including the terminator;
            // for example, size 5 copies 6 bytes. A long source hands over its pointer, and its
            // own pointer is zeroed so it no longer owns the block.
            if ((uint)(*(int*)((nint)_Right + 20)) < 16u)
            {
                memmove(b, _Right, (uint)(*(int*)((nint)_Right + 16) + 1));
            }
            else
            {
                *(int*)b = *(int*)_Right;
                *(int*)_Right = 0;
            }
            *(int*)((nint)b + 16) = *(int*)((nint)_Right + 16);
            *(int*)((nint)b + 20) = *(int*)((nint)_Right + 20);
            *(int*)((nint)_Right + 20) = 15;
            *(int*)((nint)_Right + 16) = 0;
            *(sbyte*)_Right = 0;
        }
        return b;
    }

    internal static unsafe std.db* StringBegin(std.bf* b, std.db* p)
    {
        // The same capacity rule chooses between the heap pointer and the inline buffer. The
        // chosen address is stored as the iterator's single int field.
        sbyte* s = 16u <= (uint)(*(int*)((nint)b + 20)) ? (sbyte*)(*(int*)b) : (sbyte*)b;
        *(int*)p = (int)s;
        return p;
    }
    #endregion "std::string"

    #region "std::wstring"
    /// <summary>
    /// Wide strings start with capacity 7, and their heap threshold is 8 rather than 16.
    /// </summary>
    internal static unsafe std.bp* WStringConstruct(std.bp* b)
    {
        *(int*)((nint)b + 20) = 7;
        *(int*)((nint)b + 16) = 0;
        *(short*)b = 0;
        return b;
    }

    internal static unsafe std.bp* WStringAssignCopy(std.bp* b, std.bp* _Right)
    {
        // The count uint.MaxValue copies all of _Right from position 0.
        return aaa(b, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe std.bp* WStringMoveAssign(std.bp* b, std.bp* _Right)
    {
        if (b != _Right)
        {
            if (8u <= (uint)(*(int*)((nint)b + 20)))
            {
                delete((void*)(*(int*)b));
            }
            *(int*)((nint)b + 20) = 7;
            *(int*)((nint)b + 16) = 0;
            *(short*)b = 0;
            // The inline copy moves size*2+2 bytes, the 16-bit characters plus the terminator; for
            // example, size 3 moves 8 bytes. Otherwise this follows the same pointer hand-over and
            // reset as StringMoveAssign.
            if ((uint)(*(int*)((nint)_Right + 20)) < 8u)
            {
                memmove(b, _Right, (uint)(*(int*)((nint)_Right + 16) * 2 + 2));
            }
            else
            {
                *(int*)b = *(int*)_Right;
                *(int*)_Right = 0;
            }
            *(int*)((nint)b + 16) = *(int*)((nint)_Right + 16);
            *(int*)((nint)b + 20) = *(int*)((nint)_Right + 20);
            *(int*)((nint)_Right + 20) = 7;
            *(int*)((nint)_Right + 16) = 0;
            *(short*)_Right = 0;
        }
        return b;
    }

    internal static unsafe std.bp* WStringAssign(std.bp* b, std.bp* _Right)
    {
        return aaa(b, _Right, 0u, uint.MaxValue);
    }
    #endregion "std::wstring"

    #region "allocators"
    internal static unsafe std.cr* Identity(std.cr* b)
    {
        return b;
    }

    internal static unsafe std.ct* Identity(std.ct* b)
    {
        return b;
    }

    internal static unsafe std.hp* AllocatorConstruct(std.hp* b)
    {
        return b;
    }

    internal static unsafe std.hp* AllocatorConstruct(std.hp* b, std.hp* _Right)
    {
        return b;
    }

    /// <summary>
    /// The three ints are zeroed, which is the empty vector state; _Al is not read.
    /// </summary>
    internal static unsafe std.hz* VectorValConstruct(std.hz* b, std.hp* _Al)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe void VectorValDestroy(std.hz* b)
    {
    }

    /// <summary>
    /// Both 32-bit fields are copied from _Right.
    /// </summary>
    internal static unsafe std.hg* CopyPair(std.hg* b, std.hg* _Right)
    {
        *(int*)b = *(int*)_Right;
        *(int*)((nint)b + 4) = *(int*)((nint)_Right + 4);
        return b;
    }

    internal static unsafe uint ContainerCount(std.co* b)
    {
        // The count is the int stored at offset 16.
        return (uint)(*(int*)((nint)b + 16));
    }
    #endregion "allocators"

    #region "std::vector<short>"
    /// <summary>
    /// Zero in all three fields (first at 0, last at 4, end of storage at 8) marks an empty vector
    /// that owns no block.
    /// </summary>
    internal static unsafe std.br* ShortVectorConstruct(std.br* b)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe void ShortVectorPushBack(std.br* b, short* _Val)
    {
        uint last = (uint)(*(int*)((nint)b + 4));
        // If _Val points into this vector's own elements, its index is saved. Example: first
        // 0x1000 and _Val 0x1004 give index 2.
        bool inside = (nuint)_Val < last && (uint)(*(int*)b) <= (nuint)_Val;
        nint index = ((nint)_Val - *(int*)b) >> 1;
        // A full vector (last equals end of storage) calls alr first. The source is then rebuilt
        // from the saved index and the first pointer read after that call, so it stays correct if
        // the storage moved.
        if ((int)last == *(int*)((nint)b + 8))
        {
            alr(b, 1u);
        }
        short* source = inside ? (short*)(index * 2 + *(int*)b) : _Val;
        short* dest = (short*)(*(int*)((nint)b + 4));
        try
        {
            // The value is written at the old last position, and last grows by 2 bytes only after
            // the copy, so a throwing copy leaves the size unchanged.
            if (dest != null)
            {
                *dest = *source;
            }
        }
        catch
        {
            delete(dest, dest);
            throw;
        }
        *(int*)((nint)b + 4) += 2;
    }

    internal static unsafe short* ShortVectorAt(std.br* b, uint _Pos)
    {
        // There is no bounds check: the result is _Pos times 2 bytes past the first element, so
        // callers must keep _Pos below the size.
        return (short*)((int)(_Pos * 2u) + *(int*)b);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShortVectorInside(std.br* b, short* _Ptr)
    {
        // True only for addresses in the range [first, last); the last address itself counts as
        // outside.
        return (nuint)_Ptr < (uint)(*(int*)((nint)b + 4)) && (uint)(*(int*)b) <= (nuint)_Ptr;
    }

    internal static unsafe void ShortVectorDestroyRange(std.br* b, short* _First, short* _Last)
    {
    }
    #endregion "std::vector<short>"

    #region "std::vector<GPRConfiguration::Channel>"
    internal static unsafe std.hb* ChannelVectorConstruct(std.hb* b)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    /// <summary>
    /// This constructs by moving: b starts empty, then takes _Right's three fields while _Right's
    /// are zeroed, leaving one owner of the storage. ChannelVectorTidy on the fresh b only rewrites
    /// zeros.
    /// </summary>
    internal static unsafe std.hb* ChannelVectorConstruct(std.hb* b, std.hb* _Right)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        if (b != _Right)
        {
            ChannelVectorTidy(b);
            bhg((std._Container_base0*)b, (std._Container_base0*)_Right);
            *(int*)b = *(int*)_Right;
            *(int*)((nint)b + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)b + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
        return b;
    }

    internal static unsafe void ChannelVectorDestroy(std.hb* b)
    {
        ChannelVectorTidy(b);
    }

    internal static unsafe uint ChannelVectorSize(std.hb* b)
    {
        // Each channel takes 52 bytes; for example, 104 bytes between first and last gives a size
        // of 2.
        return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 52);
    }

    internal static unsafe GPRConfiguration.Channel* ChannelVectorAt(std.hb* b, uint _Pos)
    {
        // There is no bounds check: _Pos must be below ChannelVectorSize.
        return (GPRConfiguration.Channel*)((int)(_Pos * 52u) + *(int*)b);
    }

    internal static unsafe void ChannelVectorPushBack(std.hb* b, GPRConfiguration.Channel* _Val)
    {
        uint last = (uint)(*(int*)((nint)b + 4));
        bool inside = (nuint)_Val < last && (uint)(*(int*)b) <= (nuint)_Val;
        // The saved index uses the 52-byte element size; for example, _Val at first+104 gives
        // index 2.
        nint index = ((nint)_Val - *(int*)b) / 52;
        if ((int)last == *(int*)((nint)b + 8))
        {
            alv(b, 1u);
        }
        GPRConfiguration.Channel* source = inside ? (GPRConfiguration.Channel*)(index * 52 + *(int*)b) : _Val;
        GPRConfiguration.Channel* dest = (GPRConfiguration.Channel*)(*(int*)((nint)b + 4));
        try
        {
            if (dest != null)
            {
                // bid copies the channel into the raw slot at last, and last then grows by 52.
                bid(dest, source);
            }
        }
        catch
        {
            delete(dest, dest);
            throw;
        }
        *(int*)((nint)b + 4) += 52;
    }

    internal static unsafe void ChannelVectorAssignMove(std.hb* b, std.hb* _Right)
    {
        // This takes over _Right's storage like the moving constructor, but first destroys and
        // frees b's own elements through ChannelVectorTidy.
        if (b != _Right)
        {
            ChannelVectorTidy(b);
            bhg((std._Container_base0*)b, (std._Container_base0*)_Right);
            *(int*)b = *(int*)_Right;
            *(int*)((nint)b + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)b + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ChannelVectorInside(std.hb* b, GPRConfiguration.Channel* _Ptr)
    {
        return (nuint)_Ptr < (uint)(*(int*)((nint)b + 4)) && (uint)(*(int*)b) <= (nuint)_Ptr;
    }

    internal static unsafe void ChannelVectorTidy(std.hb* b)
    {
        // bhq runs on each element from first to last before the block is freed. Afterwards all
        // three fields are zero, so a second call only rewrites zeros.
        if (*(int*)b != 0)
        {
            bgp((std._Container_base0*)b);
            GPRConfiguration.Channel* last = (GPRConfiguration.Channel*)(*(int*)((nint)b + 4));
            for (GPRConfiguration.Channel* p = (GPRConfiguration.Channel*)(*(int*)b); p != last; p = (GPRConfiguration.Channel*)((nint)p + 52))
            {
                bhq(p);
            }
            delete((void*)(*(int*)b));
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe void ChannelVectorDestroyRange(std.hb* b, GPRConfiguration.Channel* _First, GPRConfiguration.Channel* _Last)
    {
    }
    #endregion "std::vector<GPRConfiguration::Channel>"

    #region "std::map"
    internal static unsafe std.gs* MapConstructFrom(std.gs* b, std.gs* _Right)
    {
        // amb performs the copy from _Right into b.
        amb((std.hh*)b, (std.hh*)_Right);
        return b;
    }

    internal static unsafe std.hi* TreeEnd(std.hh* b, std.hi* p)
    {
        *(int*)p = *(int*)((nint)b + 4);
        return p;
    }

    internal static unsafe std.gm* TreeEnd(std.hh* b, std.gm* p)
    {
        *(int*)p = *(int*)((nint)b + 4);
        return p;
    }

    internal static unsafe std.gm* TreeIteratorIncrement(std.gm* b)
    {
        // ang advances the iterator in place, and b is returned so calls can be chained.
        ang((std.hm*)b);
        return b;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorNotEqual(std.gm* b, std.gm* _Right)
    {
        // Two iterators are equal only when they refer to the same node address.
        return *(int*)b != *(int*)_Right;
    }

    internal static unsafe std.hn* TreeIteratorValue(std.hm* b)
    {
        // A node's stored value begins 12 bytes into the node.
        return (std.hn*)(*(int*)b + 12);
    }

    internal static unsafe std.ia._Node** TreeHead(std.hh* b)
    {
        return (std.ia._Node**)(*(int*)((nint)b + 4));
    }

    internal static unsafe void FreeHeadNode(std.ib* b)
    {
        // Only the block addressed at offset 4 is freed here.
        delete((void*)(*(int*)((nint)b + 4)));
    }
    #endregion "std::map"

    #region "std::tr1::shared_ptr<GPRConfiguration::RadarConfiguration>"
    /// <summary>
    /// The object pointer sits at 0 and the reference-count block at 4; both zero means empty.
    /// </summary>
    internal static unsafe std.tr1.gx* SharedPtrConstruct(std.tr1.gx* b)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        return b;
    }

    internal static unsafe std.tr1.gx* SharedPtrConstruct(std.tr1.gx* b, std.tr1.gx* _Other)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        std.tr1._Ref_count_base* rep = (std.tr1._Ref_count_base*)(*(int*)((nint)_Other + 4));
        GPRConfiguration.RadarConfiguration* ptr = (GPRConfiguration.RadarConfiguration*)(*(int*)_Other);
        // The copy shares _Other's object only if _Other has a count block and afj returns true
        // for it. Otherwise b stays empty, even when _Other's object pointer is set.
        if (rep != null && afj(rep))
        {
            awx((std.tr1.ic*)b, ptr, rep);
        }
        return b;
    }

    internal static unsafe void SharedPtrDestroy(std.tr1.gx* b)
    {
        ami((std.tr1.ic*)b);
    }

    internal static unsafe GPRConfiguration.RadarConfiguration* SharedPtrGet(std.tr1.gx* b)
    {
        // The raw object pointer is returned without touching the reference count.
        return (GPRConfiguration.RadarConfiguration*)(*(int*)b);
    }
    #endregion "std::tr1::shared_ptr<GPRConfiguration::RadarConfiguration>"

    #region "DataManager points and matrix"
    /// <summary>
    /// A point is three doubles, x, y and z at offsets 0, 8 and 16, which matches the 24-byte
    /// element size used by the point vector.
    /// </summary>
    internal static unsafe DataManager.gy* PointConstruct(DataManager.gy* b, double xPos, double yPos, double zPos)
    {
        *(double*)b = xPos;
        *(double*)((nint)b + 8) = yPos;
        *(double*)((nint)b + 16) = zPos;
        return b;
    }

    internal static unsafe void PointDestroy(DataManager.gy* b)
    {
    }

    internal static unsafe double PointX(DataManager.gy* b)
    {
        return *(double*)b;
    }

    internal static unsafe double PointY(DataManager.gy* b)
    {
        return *(double*)((nint)b + 8);
    }

    internal static unsafe double PointZ(DataManager.gy* b)
    {
        return *(double*)((nint)b + 16);
    }

    internal static unsafe void PointSet(DataManager.gy* b, double xPos, double yPos, double zPos)
    {
        *(double*)b = xPos;
        *(double*)((nint)b + 8) = yPos;
        *(double*)((nint)b + 16) = zPos;
    }

    internal static unsafe void MatrixResize(DataManager.hd* b, int rows, int cols)
    {
        *(int*)((nint)b + 20) = cols;
        *(int*)((nint)b + 16) = rows;
        // Rows and columns are stored before ant sizes the storage to rows*cols elements; for
        // example, 3 rows by 4 columns requests 12.
        ant((std.ii*)b, (uint)(rows * cols));
    }

    internal static unsafe void MatrixClear(DataManager.hd* b)
    {
        // anw empties the storage, and both dimensions are zeroed. Offset 24 gets the largest
        // short and 26 the smallest, so any short value is no greater than the first and no less
        // than the second.
        anw((std.ii*)b);
        *(int*)((nint)b + 16) = 0;
        *(int*)((nint)b + 20) = 0;
        *(short*)((nint)b + 24) = short.MaxValue;
        *(short*)((nint)b + 26) = short.MinValue;
    }
    #endregion "DataManager points and matrix"

    #region "std::vector<DataManager::gy>"
    internal static unsafe std.gz* PointVectorConstruct(std.gz* b)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe std.gz* PointVectorConstruct(std.gz* b, std.gz* _Right)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        // amr copies _Right's elements into the freshly emptied b.
        amr(b, _Right);
        return b;
    }

    internal static unsafe void PointVectorDestroy(std.gz* b)
    {
        // The block is freed with no per-element step, then all three fields are zeroed, so a
        // repeated call does nothing harmful.
        if (*(int*)b != 0)
        {
            bgp((std._Container_base0*)b);
            delete((void*)(*(int*)b));
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe std.gf* PointVectorBegin(std.gz* b, std.gf* p)
    {
        *(int*)p = *(int*)b;
        return p;
    }

    internal static unsafe std.gf* PointVectorEnd(std.gz* b, std.gf* p)
    {
        *(int*)p = *(int*)((nint)b + 4);
        return p;
    }

    internal static unsafe uint PointVectorSize(std.gz* b)
    {
        // Each point takes 24 bytes; for example, 72 bytes between first and last gives a size of
        // 3.
        return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 24);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PointVectorEmpty(std.gz* b)
    {
        // The vector is empty exactly when first equals last, including the all-zero state.
        return *(int*)b == *(int*)((nint)b + 4);
    }

    internal static unsafe DataManager.gy* PointVectorAt(std.gz* b, uint _Pos)
    {
        // There is no bounds check: _Pos must be below PointVectorSize.
        return (DataManager.gy*)((int)(_Pos * 24u) + *(int*)b);
    }

    internal static unsafe DataManager.gy* PointVectorAtConst(std.gz* b, uint _Pos)
    {
        return (DataManager.gy*)((int)(_Pos * 24u) + *(int*)b);
    }
    #endregion "std::vector<DataManager::gy>"

    #region "std::vector<DMPlugin::Trajectory::Marker>"
    internal static unsafe uint MarkerVectorSize(std.hl* b)
    {
        // Each marker takes 40 bytes; for example, 120 bytes between first and last gives a size
        // of 3.
        return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 40);
    }

    internal static unsafe DMPlugin.Trajectory.Marker* MarkerVectorAt(std.hl* b, uint _Pos)
    {
        return (DMPlugin.Trajectory.Marker*)((int)(_Pos * 40u) + *(int*)b);
    }
    #endregion "std::vector<DMPlugin::Trajectory::Marker>"

    #region "std::vector<double>"
    internal static unsafe void DoubleVectorPushBack(std.ha* b, double* _Val)
    {
        uint last = (uint)(*(int*)((nint)b + 4));
        bool inside = (nuint)_Val < last && (uint)(*(int*)b) <= (nuint)_Val;
        // Shifting right by 3 divides the byte offset by 8, the size of a double.
        nint index = ((nint)_Val - *(int*)b) >> 3;
        if ((int)last == *(int*)((nint)b + 8))
        {
            // When full, ana is called before source is rebuilt from the saved index and the
            // current first pointer.
            ana(b, 1u);
        }
        double* source = inside ? (double*)(index * 8 + *(int*)b) : _Val;
        double* dest = (double*)(*(int*)((nint)b + 4));
        try
        {
            if (dest != null)
            {
                *dest = *source;
            }
        }
        catch
        {
            delete(dest, dest);
            throw;
        }
        *(int*)((nint)b + 4) += 8;
    }
    #endregion "std::vector<double>"

    #region "std::vector<int>"
    internal static unsafe std.hc* IntVectorConstruct(std.hc* b)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe std.hc* IntVectorConstruct(std.hc* b, std.hc* _Right)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        // anh copies _Right's elements into the freshly emptied b.
        anh(b, _Right);
        return b;
    }

    internal static unsafe void IntVectorPushBack(std.hc* b, int* _Val)
    {
        uint last = (uint)(*(int*)((nint)b + 4));
        bool inside = (nuint)_Val < last && (uint)(*(int*)b) <= (nuint)_Val;
        // Shifting right by 2 divides the byte offset by 4, giving the element index.
        nint index = ((nint)_Val - *(int*)b) >> 2;
        if ((int)last == *(int*)((nint)b + 8))
        {
            anm(b, 1u);
        }
        int* source = inside ? (int*)(index * 4 + *(int*)b) : _Val;
        int* dest = (int*)(*(int*)((nint)b + 4));
        try
        {
            if (dest != null)
            {
                *dest = *source;
            }
        }
        catch
        {
            delete(dest, dest);
            throw;
        }
        *(int*)((nint)b + 4) += 4;
    }

    internal static unsafe void IntVectorDestroy(std.hc* b)
    {
        if (*(int*)b != 0)
        {
            // The block is freed and the fields zeroed, so a repeated call does nothing harmful.
            bgp((std._Container_base0*)b);
            delete((void*)(*(int*)b));
        }
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
    }

    internal static unsafe void IntVectorAppend(std.hc* b, int* _Val)
    {
        // This uses the same steps as IntVectorPushBack, including the saved index for a value
        // taken from this vector's own elements.
        uint last = (uint)(*(int*)((nint)b + 4));
        bool inside = (nuint)_Val < last && (uint)(*(int*)b) <= (nuint)_Val;
        nint index = ((nint)_Val - *(int*)b) >> 2;
        if ((int)last == *(int*)((nint)b + 8))
        {
            anm(b, 1u);
        }
        int* source = inside ? (int*)(index * 4 + *(int*)b) : _Val;
        void* dest = (void*)(*(int*)((nint)b + 4));
        try
        {
            if (dest != null)
            {
                *(int*)dest = *source;
            }
        }
        catch
        {
            delete(dest, dest);
            throw;
        }
        *(int*)((nint)b + 4) += 4;
    }
    #endregion "std::vector<int>"

    #region "gcroot<DataManagerNET::DataManager>"
    internal static unsafe gw* HandleConstruct(gw* b, DataManagerNET.DataManager t)
    {
        // A normal GCHandle keeps t reachable while native memory refers to it. The handle value
        // is stored as a 32-bit int at b, and each handle must later be freed exactly once through
        // HandleDestroy.
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)handle.ToPointer();
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void HandleDestroy(gw* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)b);
        // After Free, the stored value is set to zero, so a later read finds zero instead of the
        // freed handle.
        handle.Free();
        *(int*)b = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe DataManagerNET.DataManager HandleTarget(gw* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)b);
        // The handle's target is the object passed to HandleConstruct, and the cast restores its
        // DataManager type.
        return (DataManagerNET.DataManager)handle.Target;
    }
    #endregion "gcroot<DataManagerNET::DataManager>"
}
