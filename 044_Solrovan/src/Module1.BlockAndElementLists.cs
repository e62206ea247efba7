internal partial class Module1
{
    /// <summary>
    /// Each block carries its list link 172 bytes past its start. These wrappers cast the block
    /// list to the chain type and call the chain. A block becomes its link by adding 172, and a
    /// returned link becomes a block again by subtracting 172. A null link maps to a null block in
    /// both directions, so an empty chain or a missing neighbour yields null rather than an address
    /// 172 bytes below zero.
    /// </summary>
    internal static unsafe P_BLOCK* GetFirstBlock(BlockLinkElements* self)
    {
        CList2ElBs* link = ChainFirst((CList2ElBs*)self);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// Uses the same link-to-block conversion as GetFirstBlock, applied to the chain's last link.
    /// </summary>
    internal static unsafe P_BLOCK* GetLastBlock(BlockLinkElements* self)
    {
        CList2ElBs* link = ChainLast((CList2ElBs*)self);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// Uses the same conversion, applied to the chain's sentinel link.
    /// </summary>
    internal static unsafe P_BLOCK* GetSentinelBlock(BlockLinkElements* self)
    {
        CList2ElBs* link = ChainSentinel((CList2ElBs*)self);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// A null e is passed on as a null link, not as address 172, so the chain's own handling of a
    /// null position applies. The returned link is turned back into a block by subtracting 172.
    /// </summary>
    internal static unsafe P_BLOCK* GetNextBlock(BlockLinkElements* self, P_BLOCK* e)
    {
        CList2ElBs* link = ChainNext((CList2ElBs*)self, e != null ? (CList2ElBs*)((byte*)e + 172) : null);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// Mirrors GetNextBlock: e is converted to its link the same way, and ChainPrevious is used
    /// instead of ChainNext.
    /// </summary>
    internal static unsafe P_BLOCK* GetPreviousBlock(BlockLinkElements* self, P_BLOCK* e)
    {
        CList2ElBs* link = ChainPrevious((CList2ElBs*)self, e != null ? (CList2ElBs*)((byte*)e + 172) : null);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// Converts p the same way as GetNextBlock before searching with ChainFindAfter.
    /// </summary>
    internal static unsafe P_BLOCK* FindBlockAfter(BlockLinkElements* self, P_BLOCK* p)
    {
        CList2ElBs* link = ChainFindAfter((CList2ElBs*)self, p != null ? (CList2ElBs*)((byte*)p + 172) : null);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// c is handed to ChainAtIndex unchanged, and a null result becomes a null block.
    /// </summary>
    internal static unsafe P_BLOCK* GetBlockAtIndex(BlockLinkElements* self, uint c)
    {
        CList2ElBs* link = ChainAtIndex((CList2ElBs*)self, c);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// Looks up by key through ChainAtKey, with the same conversion and null rule as
    /// GetBlockAtIndex.
    /// </summary>
    internal static unsafe P_BLOCK* GetBlockAtKey(BlockLinkElements* self, uint c)
    {
        CList2ElBs* link = ChainAtKey((CList2ElBs*)self, c);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// GetHeadBlock, GetTailBlock, GetRootBlock and GetMinBlock differ only in which chain call
    /// picks the link; the 172-byte conversion is the same in each.
    /// </summary>
    internal static unsafe P_BLOCK* GetHeadBlock(BlockLinkElements* self)
    {
        CList2ElBs* link = ChainHead((CList2ElBs*)self);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    internal static unsafe P_BLOCK* GetTailBlock(BlockLinkElements* self)
    {
        CList2ElBs* link = ChainTail((CList2ElBs*)self);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    internal static unsafe P_BLOCK* GetRootBlock(BlockLinkElements* self)
    {
        CList2ElBs* link = ChainRoot((CList2ElBs*)self);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    internal static unsafe P_BLOCK* GetMinBlock(BlockLinkElements* self)
    {
        CList2ElBs* link = ChainMin((CList2ElBs*)self);
        return link != null ? (P_BLOCK*)((byte*)link - 172) : null;
    }

    /// <summary>
    /// Sets the reverse iterator to a null position; self is not read.
    /// </summary>
    internal static unsafe BlockListHolder.RIter* ResetReverseIterator(
        BlockListHolder* self,
        BlockListHolder.RIter* iter
    )
    {
        SetReverseIteratorPosition(iter, null);
        return iter;
    }

    /// <summary>
    /// Places the reverse iterator's end at the element from GetFirstElement. For an empty list
    /// that is null, the same position that ResetReverseIterator sets.
    /// </summary>
    internal static unsafe BlockListHolder.RIter* SeekReverseIteratorToEnd(
        BlockListHolder* self,
        BlockListHolder.RIter* iter
    )
    {
        SetReverseIteratorPosition(iter, GetFirstElement(self));
        return iter;
    }

    /// <summary>
    /// Forward counterpart of ResetReverseIterator: the position becomes null and self is unused.
    /// </summary>
    internal static unsafe BlockListHolder.Iter* ResetIterator(
        BlockListHolder* self,
        BlockListHolder.Iter* iter
    )
    {
        SetIteratorPosition(iter, null);
        return iter;
    }

    /// <summary>
    /// Places the iterator at the last element; on an empty list GetLastElement gives null and so
    /// does the position.
    /// </summary>
    internal static unsafe BlockListHolder.Iter* SeekIteratorToEnd(
        BlockListHolder* self,
        BlockListHolder.Iter* iter
    )
    {
        SetIteratorPosition(iter, GetLastElement(self));
        return iter;
    }

    /// <summary>
    /// The element list lives 4 bytes into the holder, and every holder method here casts self plus
    /// 4 to the list base.
    /// </summary>
    internal static unsafe void FreeAllNodes(BlockListHolder* self)
    {
        ListFreeAll((CList2Base*)((byte*)self + 4));
    }

    internal static unsafe void FreeRemainingNodes(BlockListHolder* self)
    {
        ListFreeRemaining((CList2Base*)((byte*)self + 4));
    }

    /// <summary>
    /// Elements carry their link 713 bytes in. what is turned into its link by adding 713, and a
    /// found link is turned back by subtracting 713, with null kept as null on both sides.
    /// </summary>
    internal static unsafe P_ELEM* FindElement(BlockListHolder* self, P_ELEM* what)
    {
        CList2ElBs* link = ListFind((CList2Base*)((byte*)self + 4), what != null ? (CList2ElBs*)((byte*)what + 713) : null);
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    internal static unsafe P_ELEM* FindElementBefore(BlockListHolder* self, P_ELEM* what)
    {
        CList2ElBs* link = ListFindBefore((CList2Base*)((byte*)self + 4), what != null ? (CList2ElBs*)((byte*)what + 713) : null);
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    internal static unsafe P_ELEM* FindElementAfter(BlockListHolder* self, P_ELEM* what)
    {
        CList2ElBs* link = ListFindAfter((CList2Base*)((byte*)self + 4), what != null ? (CList2ElBs*)((byte*)what + 713) : null);
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    /// <summary>
    /// Passes a null position to ListInsertAfter and ignores the link it returns, giving back self
    /// so calls can be chained.
    /// </summary>
    internal static unsafe BlockListHolder* PrependElement(BlockListHolder* self, P_ELEM* e)
    {
        ListInsertAfter((CList2Base*)((byte*)self + 4), null, e != null ? (CList2ElBs*)((byte*)e + 713) : null);
        return self;
    }

    /// <summary>
    /// Both element pointers are converted to links before the call, so a null where reaches
    /// ListInsertBefore as a null position. The link it returns is converted back to an element.
    /// </summary>
    internal static unsafe P_ELEM* InsertElementBefore(
        BlockListHolder* self,
        P_ELEM* where,
        P_ELEM* what
    )
    {
        CList2ElBs* whatLink = what != null ? (CList2ElBs*)((byte*)what + 713) : null;
        CList2ElBs* whereLink = where != null ? (CList2ElBs*)((byte*)where + 713) : null;
        CList2ElBs* link = ListInsertBefore((CList2Base*)((byte*)self + 4), whereLink, whatLink);
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    /// <summary>
    /// Uses the same conversions as InsertElementBefore, but calls ListInsertAfter.
    /// </summary>
    internal static unsafe P_ELEM* InsertElementAfter(
        BlockListHolder* self,
        P_ELEM* where,
        P_ELEM* what
    )
    {
        CList2ElBs* whatLink = what != null ? (CList2ElBs*)((byte*)what + 713) : null;
        CList2ElBs* whereLink = where != null ? (CList2ElBs*)((byte*)where + 713) : null;
        CList2ElBs* link = ListInsertAfter((CList2Base*)((byte*)self + 4), whereLink, whatLink);
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    /// <summary>
    /// c is passed to ListAtIndex unchanged; a null link yields a null element.
    /// </summary>
    internal static unsafe P_ELEM* GetElementAtIndex(BlockListHolder* self, uint c)
    {
        CList2ElBs* link = ListAtIndex((CList2Base*)((byte*)self + 4), c);
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    internal static unsafe P_ELEM* GetElementAtKey(BlockListHolder* self, uint c)
    {
        CList2ElBs* link = ListAtKey((CList2Base*)((byte*)self + 4), c);
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    internal static unsafe P_ELEM* GetFirstElement(BlockListHolder* self)
    {
        CList2ElBs* link = ListFirst((CList2Base*)((byte*)self + 4));
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    internal static unsafe P_ELEM* GetLastElement(BlockListHolder* self)
    {
        CList2ElBs* link = ListLast((CList2Base*)((byte*)self + 4));
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    internal static unsafe P_ELEM* GetEndElement(BlockListHolder* self)
    {
        CList2ElBs* link = ListEnd((CList2Base*)((byte*)self + 4));
        return link != null ? (P_ELEM*)((byte*)link - 713) : null;
    }

    /// <summary>
    /// Clears self with ResetTable, then appends each of src's slots in order. Afterwards self
    /// holds src's command pointers in the same order. Only the pointers are appended, and src is
    /// only read.
    /// </summary>
    internal static unsafe void CopyKeysFrom(
        KeyedTable* self,
        KeyedTable* src
    )
    {
        ResetTable((ArrayTableBase*)self);
        int count = GetCount((IntVector*)src);
        for (int i = 0; i < count; i++)
        {
            AppendCommand((IntVector*)self, *GetSlotAt((IntVector*)src, i));
        }
    }

    /// <summary>
    /// The found index is written to *index only when index is non-null. The same index is then
    /// passed to GetCommandAt whatever its value.
    /// </summary>
    internal static unsafe P_BLOCK_CMD* LookupCommand(
        KeyedTable* self,
        T_KEY_ARRAY* t_key_arr,
        int* index
    )
    {
        int found = FindKeyIndex(self, t_key_arr);
        if (index != null)
        {
            *index = found;
        }
        return GetCommandAt((ArrayTableBase*)self, found);
    }

    /// <summary>
    /// Works the same as LookupCommand, except that the index comes from SearchKeyIndex with the
    /// arguments 1 and 0.
    /// </summary>
    internal static unsafe P_BLOCK_CMD* LookupCommandAtOrAfter(
        KeyedTable* self,
        T_KEY_ARRAY* t_key_arr,
        int* index
    )
    {
        int found = SearchKeyIndex(self, t_key_arr, 1, 0);
        if (index != null)
        {
            *index = found;
        }
        return GetCommandAt((ArrayTableBase*)self, found);
    }

    /// <summary>
    /// The index comes from FindKeyIndexOrAdd, which chooses between the two searches used above.
    /// </summary>
    internal static unsafe P_BLOCK_CMD* LookupCommandByKeys(
        KeyedTable* self,
        T_KEY_ARRAY* t_key_arr,
        int* index
    )
    {
        int found = FindKeyIndexOrAdd(self, t_key_arr);
        if (index != null)
        {
            *index = found;
        }
        return GetCommandAt((ArrayTableBase*)self, found);
    }

    /// <summary>
    /// When HasUniqueKeys, called with unique set to true, reports true for the keys, the search
    /// used by LookupCommandAtOrAfter is taken. Otherwise FindKeyIndex is used, as in
    /// LookupCommand.
    /// </summary>
    internal static unsafe int FindKeyIndexOrAdd(KeyedTable* self, T_KEY_ARRAY* t_key_arr)
    {
        if (HasUniqueKeys(self, t_key_arr, true))
        {
            return SearchKeyIndex(self, t_key_arr, 1, 0);
        }
        return FindKeyIndex(self, t_key_arr);
    }

    /// <summary>
    /// The table's dword key array sits 24 bytes into the table. CheckUniqueKeys receives that
    /// array, the caller's keys and the flag unchanged.
    /// </summary>
    internal static unsafe bool HasUniqueKeys(
        KeyedTable* self,
        T_KEY_ARRAY* t_key_arr,
        bool unique
    )
    {
        return CheckUniqueKeys((T_DWORD_ARR*)((byte*)self + 24), t_key_arr, unique);
    }

    /// <summary>
    /// Reads the command as a KEY_ELEM and hands key_type on unchanged.
    /// </summary>
    internal static unsafe void* GetKeyElement(P_BLOCK_CMD* el, uint key_type)
    {
        return GetKeyValue((KEY_ELEM*)el, key_type);
    }

    /// <summary>
    /// Returns true only when the dword array 24 bytes in holds exactly one entry and that entry,
    /// read as an int, equals key. key is cast to int, so the two 32-bit patterns are compared. An
    /// array with zero entries, or two or more, gives false without reading any entry.
    /// </summary>
    internal static unsafe bool ContainsSingleKey(KeyedTable* self, uint key)
    {
        DwordArrayBase* keys = (DwordArrayBase*)((byte*)self + 24);
        return GetDwordCount(keys) == 1 && *(int*)GetDwordAt(keys, 0) == (int)key;
    }

    /// <summary>
    /// Resets two parts of the record, the node at its start and the link 8 bytes in, then returns
    /// self.
    /// </summary>
    internal static unsafe DisposableRecord* ResetDisposable(DisposableRecord* self)
    {
        ResetBem((SrUtilNode*)self);
        ResetBen((SrUtilLink*)((byte*)self + 8));
        return self;
    }

    /// <summary>
    /// Clears self, then copies the int at offset 20 (the value SetCount writes) from other. It
    /// then moves other's vector storage into self with MoveFrom, which leaves other's data pointer
    /// and counts at zero.
    /// </summary>
    internal static unsafe void CopyArrayTable(
        ArrayTableBase* self,
        ArrayTableBase* other
    )
    {
        ResetTable(self);
        *(int*)((byte*)self + 20) = *(int*)((byte*)other + 20);
        MoveFrom((IntVector*)self, (IntVector*)other);
    }

    internal static unsafe void SetCount(ArrayTableBase* self, int on)
    {
        *(int*)((byte*)self + 20) = on;
    }

    /// <summary>
    /// Places the iterator at position GetCount(self), one past the last slot; for a vector of 5
    /// slots the position is 5.
    /// </summary>
    internal static unsafe IntVector.Iter* GetVectorBeginIterator(IntVector* self, IntVector.Iter* iter)
    {
        SetVectorIterator(iter, self, GetCount(self));
        return iter;
    }

    /// <summary>
    /// Places the iterator at position 0.
    /// </summary>
    internal static unsafe IntVector.Iter* GetVectorStartIterator(IntVector* self, IntVector.Iter* iter)
    {
        SetVectorIterator(iter, self, 0);
        return iter;
    }

    /// <summary>
    /// An IntVector keeps its data pointer at offset 4, its count at 8 and a third int at 12.
    /// ResetSize first releases self's old buffer. All three fields are then taken from other and
    /// zeroed there, so the buffer has one owner afterwards and other reads as empty.
    /// </summary>
    internal static unsafe void MoveFrom(
        IntVector* self,
        IntVector* other
    )
    {
        ResetSize(self);
        *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12);
        *(int*)((byte*)other + 4) = 0;
        *(int*)((byte*)other + 8) = 0;
        *(int*)((byte*)other + 12) = 0;
    }

    /// <summary>
    /// AllocateSlots returns where the new slots begin, and num_elems pointers of 4 bytes each are
    /// copied there; for example, 3 elements copy 12 bytes. A count of zero copies nothing.
    /// </summary>
    internal static unsafe void AppendCommandArray(
        IntVector* self,
        P_BLOCK_CMD** src_array,
        int num_elems
    )
    {
        memcpy((void*)AllocateSlots(self, num_elems, 0), (void*)src_array, (uint)(num_elems * 4));
    }

    /// <summary>
    /// Releases self's buffer, allocates as many slots as src has, and copies each 4-byte slot
    /// value across.
    /// </summary>
    internal static unsafe void CopyFromVector(
        IntVector* self,
        IntVector* src_arr
    )
    {
        ResetSize(self);
        AllocateSlots(self, GetCount(src_arr), 0);
        int count = GetCount(src_arr);
        for (int i = 0; i < count; i++)
        {
            *(int*)SlotPointer(self, i) = *(int*)SlotPointer(src_arr, i);
        }
    }

    /// <summary>
    /// Writes zero into every used slot (count times 4 bytes) but leaves the count unchanged, so
    /// GetCount still reports the old size. Nothing is written when there is no buffer.
    /// </summary>
    internal static unsafe void ClearSlots(IntVector* self)
    {
        P_BLOCK_CMD** data = GetDataPointer(self);
        if (data != null)
        {
            memset((void*)data, 0, (uint)(*(int*)((byte*)self + 8) * 4));
        }
    }

    /// <summary>
    /// Reads the data pointer stored at offset 4.
    /// </summary>
    internal static unsafe P_BLOCK_CMD** GetDataPointer(IntVector* self)
    {
        return *(P_BLOCK_CMD***)((byte*)self + 4);
    }

    internal static unsafe P_BLOCK_CMD** GetSlotAt(IntVector* self, int ind)
    {
        return (P_BLOCK_CMD**)SlotPointer(self, ind);
    }

    /// <summary>
    /// Zeroes the count before ReleaseBuffer frees the storage.
    /// </summary>
    internal static unsafe void ResetSize(IntVector* self)
    {
        *(int*)((byte*)self + 8) = 0;
        ReleaseBuffer(self);
    }

    /// <summary>
    /// Inserts what at index 0 and always reports index 0.
    /// </summary>
    internal static unsafe int PushCommand(IntVector* self, P_BLOCK_CMD* what)
    {
        InsertCommand(self, 0, what);
        return 0;
    }

    /// <summary>
    /// Adds at the end by calling InsertCommandAfter with -1. The result is the count minus one,
    /// the index of the new last slot: appending to a vector of 2 makes the count 3 and returns 2.
    /// </summary>
    internal static unsafe int AppendCommand(IntVector* self, P_BLOCK_CMD* what)
    {
        InsertCommandAfter(self, -1, what);
        return *(int*)((byte*)self + 8) - 1;
    }

    /// <summary>
    /// The count is the int at offset 8.
    /// </summary>
    internal static unsafe int GetCount(IntVector* self)
    {
        return *(int*)((byte*)self + 8);
    }

    /// <summary>
    /// Sets the count, the int at 12 and the data pointer to zero, and the int at 16 to 1024.
    /// Unlike ResetSize, it does not call ReleaseBuffer.
    /// </summary>
    internal static unsafe void ResetVector(IntVector* self)
    {
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 16) = 1024;
    }

    /// <summary>
    /// Takes the same steps as CopyFromVector, but reads src's count once and returns self for
    /// chaining.
    /// </summary>
    internal static unsafe IntVector* AssignVector(IntVector* self, IntVector* src)
    {
        ResetSize(self);
        int count = GetCount(src);
        AllocateSlots(self, count, 0);
        for (int i = 0; i < count; i++)
        {
            *(int*)SlotPointer(self, i) = *(int*)SlotPointer(src, i);
        }
        return self;
    }

    /// <summary>
    /// The flag byte at offset 4 is copied first. The int value at offset 0 is copied only when
    /// that flag is zero. With a src flag of 1, self keeps its old value; with a src flag of 0 and
    /// value 7, self ends with flag 0 and value 7. The other AssignFrom overloads and
    /// AssignFlagValueF follow the same rule.
    /// </summary>
    internal static unsafe FlagValueA* AssignFrom(FlagValueA* self, FlagValueA* src)
    {
        *((byte*)self + 4) = *((byte*)src + 4);
        if (*((byte*)self + 4) == 0)
        {
            *(int*)self = *(int*)src;
        }
        return self;
    }

    internal static unsafe FlagValueB* AssignFrom(FlagValueB* self, FlagValueB* src)
    {
        *((byte*)self + 4) = *((byte*)src + 4);
        if (*((byte*)self + 4) == 0)
        {
            *(int*)self = *(int*)src;
        }
        return self;
    }

    internal static unsafe FlagValueC* AssignFrom(FlagValueC* self, FlagValueC* src)
    {
        *((byte*)self + 4) = *((byte*)src + 4);
        if (*((byte*)self + 4) == 0)
        {
            *(int*)self = *(int*)src;
        }
        return self;
    }

    internal static unsafe FlagValueD* AssignFrom(FlagValueD* self, FlagValueD* src)
    {
        *((byte*)self + 4) = *((byte*)src + 4);
        if (*((byte*)self + 4) == 0)
        {
            *(int*)self = *(int*)src;
        }
        return self;
    }

    internal static unsafe FlagValueE* AssignFrom(FlagValueE* self, FlagValueE* src)
    {
        *((byte*)self + 4) = *((byte*)src + 4);
        if (*((byte*)self + 4) == 0)
        {
            *(int*)self = *(int*)src;
        }
        return self;
    }

    /// <summary>
    /// True when the byte at offset 4 is nonzero.
    /// </summary>
    internal static unsafe bool HasFlag(BlockNameKey* self)
    {
        return *((byte*)self + 4) != 0;
    }

    /// <summary>
    /// Delegates to AssignNameKey and returns self.
    /// </summary>
    internal static unsafe BlockNameKey* SetFromSource(BlockNameKey* self, AtlStringData* src)
    {
        AssignNameKey(self, src);
        return self;
    }

    /// <summary>
    /// There is a value exactly when the stored action pointer is non-null.
    /// </summary>
    internal static unsafe bool HasValue(IteratorRef* self)
    {
        return GetStoredAction((ExtenderActionStorage*)self) != null;
    }

    internal static unsafe void ResetValue(IteratorRef* self)
    {
        ResetStoredAction((ExtenderActionStorage*)self);
    }

    /// <summary>
    /// Releases what self held before moving _Right's storage in, so the old storage is freed
    /// before it is overwritten. _Right passes through IdentityRef first.
    /// </summary>
    internal static unsafe IteratorRef* AssignStdVectorBase(
        IteratorRef* self,
        IteratorRef* _Right
    )
    {
        ReleaseStorage((ExtenderActionStorage*)self);
        MoveFrom((ExtenderActionStorage*)self, (ExtenderActionStorage*)IdentityRef(_Right));
        return self;
    }

    /// <summary>
    /// Releases first, in the same order as AssignStdVectorBase, but copies from _Other instead of
    /// moving.
    /// </summary>
    internal static unsafe IteratorRef* AssignStdVectorOther(
        IteratorRef* self,
        IteratorRef* _Other
    )
    {
        ReleaseStorage((ExtenderActionStorage*)self);
        CopyFromOther((ExtenderActionStorage*)self, _Other);
        return self;
    }

    /// <summary>
    /// Sets the flag byte at offset 4 to 1; IsFlagFSet reads the same byte.
    /// </summary>
    internal static unsafe void SetFlagF(FlagValueF* self)
    {
        *((sbyte*)self + 4) = 1;
    }

    internal static unsafe bool IsFlagFSet(FlagValueF* self)
    {
        return *((byte*)self + 4) != 0;
    }

    /// <summary>
    /// Delegates to AssignFlagValue and returns self.
    /// </summary>
    internal static unsafe FlagValueF* AssignFromInts(FlagValueF* self, int* src)
    {
        AssignFlagValue(self, src);
        return self;
    }

    internal static unsafe FlagValueF* AssignFlagValueF(FlagValueF* self, FlagValueF* src)
    {
        *((byte*)self + 4) = *((byte*)src + 4);
        if (*((byte*)self + 4) == 0)
        {
            *(int*)self = *(int*)src;
        }
        return self;
    }

    /// <summary>
    /// The stack is a vector of 4-byte entries, with its first pointer at offset 0, last at 4 and
    /// end of storage at 8. The position is first plus _Offset times 4, so an offset of 3 lands 12
    /// bytes past first. No bounds check is made.
    /// </summary>
    internal static unsafe PairHolder2* GetIteratorAtOffset(
        ObjectBuilderStackBase* self,
        PairHolder2* iter,
        uint _Offset
    )
    {
        NodeBase* node = (NodeBase*)self;
        NodeBase* container = IdentityNodeRef(node);
        JSON.ParsingBuilder.ParsingBuilderStateStruct* position =
            (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((byte*)*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)node + (int)_Offset * 4);
        InitPairHolder(iter, position, (std._Container_base0*)container);
        return iter;
    }

    /// <summary>
    /// Binds the iterator to _Ptr exactly as given, with the container from IdentityNodeRef as its
    /// owner.
    /// </summary>
    internal static unsafe PairHolder2* GetIteratorAtPointer(
        ObjectBuilderStackBase* self,
        PairHolder2* iter,
        JSON.ParsingBuilder.ParsingBuilderStateStruct* _Ptr
    )
    {
        InitPairHolder(iter, _Ptr, (std._Container_base0*)IdentityNodeRef((NodeBase*)self));
        return iter;
    }

    /// <summary>
    /// Both allocator getters read through the stack as a CommandVector; GetAllocatorImpl uses the
    /// alias call.
    /// </summary>
    internal static unsafe Allocator* GetAllocator(ObjectBuilderStackBase* self)
    {
        return GetVectorAllocator((CommandVector*)self);
    }

    internal static unsafe Allocator* GetAllocatorImpl(ObjectBuilderStackBase* self)
    {
        return GetVectorAllocatorAlias((CommandVector*)self);
    }

    internal static unsafe void ClearRange(
        ObjectBuilderStackBase* self,
        JSON.ParsingBuilder.ParsingBuilderStateStruct* first,
        JSON.ParsingBuilder.ParsingBuilderStateStruct* last
    )
    {
    }

    /// <summary>
    /// Orphans existing iterators first, because every branch can move or rewrite the entries.
    /// Sizes are byte distances divided by 4.
    /// </summary>
    internal static unsafe void AssignVectorFrom(
        ObjectBuilderStackBase* self,
        ObjectBuilderStackBase* _Right
    )
    {
        Allocator* allocator = GetAllocatorImpl(self);
        NodeBase* mine = (NodeBase*)self;
        NodeBase* other = (NodeBase*)_Right;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* sourceFirst = *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)other;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* sourceLast = *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)other + 4);
        uint newSize = (uint)(((byte*)sourceLast - (byte*)sourceFirst) >> 2);
        JSON.ParsingBuilder.ParsingBuilderStateStruct** first = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)mine;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)mine + 4);
        OrphanAllIterators((std._Container_base0*)mine);
        uint capacity = (uint)((*(byte**)((byte*)mine + 8) - (byte*)*first) >> 2);
        // When the source is larger than the capacity, the storage is reallocated to newSize and
        // the whole source is copied in. *first is read again after ReallocateBuffer, so the copy
        // targets the new buffer.
        if (newSize > capacity)
        {
            ReallocateBuffer(self, newSize);
            *last = CopyStatesToStorage(sourceFirst, sourceLast, *first, allocator);
        }
        else
        {
            // When the source fits the capacity and grows the size, say from 2 to 5, the 2 live
            // slots are overwritten and the remaining 3 source entries are built after *last.
            uint oldSize = (uint)(((byte*)*last - (byte*)*first) >> 2);
            if (newSize > oldSize)
            {
                JSON.ParsingBuilder.ParsingBuilderStateStruct* sourceMiddle =
                    (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((byte*)sourceFirst + (int)(oldSize * 4u));
                CopyStatesUninitialized(sourceFirst, sourceMiddle, *first);
                *last = CopyStatesToStorage(sourceMiddle, sourceLast, *last, allocator);
            }
            else
            {
                // When the size shrinks or stays equal, say from 5 to 3, 3 slots are overwritten,
                // the 2 beyond newLast are destroyed, and last moves back to newLast.
                JSON.ParsingBuilder.ParsingBuilderStateStruct* newLast =
                    (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((byte*)*first + (int)(newSize * 4u));
                CopyStatesUninitialized(sourceFirst, sourceLast, *first);
                DestroyStateRange(newLast, *last, allocator);
                *last = newLast;
            }
        }
    }

    /// <summary>
    /// Orphans iterators. If storage exists, it destroys the live entries, frees the whole capacity
    /// (end minus first, over 4) and nulls all three pointers. With no buffer, only the orphaning
    /// happens.
    /// </summary>
    internal static unsafe void ClearVector(ObjectBuilderStackBase* self)
    {
        Allocator* allocator = GetAllocatorImpl(self);
        NodeBase* node = (NodeBase*)self;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** first = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)node;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)node + 4);
        JSON.ParsingBuilder.ParsingBuilderStateStruct** end = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)node + 8);
        OrphanAllIterators((std._Container_base0*)node);
        if (*first != null)
        {
            DestroyStateRange(*first, *last, allocator);
            DeallocateStates(allocator, *first, (uint)(((byte*)*end - (byte*)*first) >> 2));
            *first = null;
            *last = null;
            *end = null;
        }
    }

    /// <summary>
    /// Take ownership of the allocated memory block `_Newvec` of size `_Newsize` and with capacity `_Newcapacity`.
    /// </summary>
    internal static unsafe void ResetStorage(
        ObjectBuilderStackBase* self,
        JSON.ParsingBuilder.ParsingBuilderStateStruct* _Newvec,
        uint _Newsize,
        uint _Newcapacity
    )
    {
        // Destroys and frees any existing storage as ClearVector does, then stores the new
        // pointers. last and end become _Newvec plus size and plus capacity times 4: size 2 and
        // capacity 4 put last 8 bytes and end 16 bytes past _Newvec. _Newsize is not checked
        // against _Newcapacity.
        Allocator* allocator = GetAllocatorImpl(self);
        NodeBase* node = (NodeBase*)self;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** first = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)node;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)node + 4);
        JSON.ParsingBuilder.ParsingBuilderStateStruct** end = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)node + 8);
        OrphanAllIterators((std._Container_base0*)node);
        if (*first != null)
        {
            DestroyStateRange(*first, *last, allocator);
            DeallocateStates(allocator, *first, (uint)(((byte*)*end - (byte*)*first) >> 2));
        }
        *first = _Newvec;
        *last = (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((byte*)_Newvec + (int)_Newsize * 4);
        *end = (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((byte*)_Newvec + (int)_Newcapacity * 4);
    }

    /// <summary>
    /// Throws the length error before any change when the request exceeds the maximum size. It
    /// reallocates only for a request larger than the current capacity, so capacity never shrinks
    /// here.
    /// </summary>
    internal static unsafe void ReserveCapacity(ObjectBuilderStackBase* self, uint _Newcapacity)
    {
        if (_Newcapacity > GetMaxSize(self))
        {
            ThrowLengthError();
        }
        if (_Newcapacity > GetCapacity(self))
        {
            ReallocateTo(self, _Newcapacity);
        }
    }

    /// <summary>
    /// Grows by half: a capacity of 10 gives 15, which is returned when it is at least _Newsize;
    /// with _Newsize 20 the result is 20. The first test compares capacity with maxSize minus half
    /// the capacity, so the sum is never formed when it would pass maxSize. maxSize is returned
    /// instead, whatever _Newsize is.
    /// </summary>
    internal static unsafe uint GrowCapacity(ObjectBuilderStackBase* self, uint _Newsize)
    {
        uint capacity = GetCapacity(self);
        uint maxSize = GetMaxSize(self);
        if (capacity > maxSize - capacity / 2u)
        {
            return maxSize;
        }
        uint grown = capacity + capacity / 2u;
        return grown < _Newsize ? _Newsize : grown;
    }

    /// <summary>
    /// Calls GetAllocator and drops its result, then always returns the allocator argument.
    /// </summary>
    internal static unsafe Allocator* SelectAllocator(ObjectBuilderStackBase* self, Allocator* allocator)
    {
        GetAllocator(self);
        return allocator;
    }

    /// <summary>Return last element</summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetLastItem(
        ObjectBuilderStackBase* self
    )
    {
        // The last entry lies 4 bytes before the last pointer. The stack must be non-empty, since
        // an empty one gives an address before first.
        return (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((byte*)*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)self + 4) - 4);
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetLastItemAlias(
        ObjectBuilderStackBase* self
    )
    {
        // Same computation as GetLastItem.
        return (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((byte*)*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)self + 4) - 4);
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetFirstItem(
        ObjectBuilderStackBase* self
    )
    {
        // Returns the first pointer, which is null when there is no storage.
        return *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)self;
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetFirstItemAlias(
        ObjectBuilderStackBase* self
    )
    {
        return *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)self;
    }

    /// <summary>
    /// Throws when _Pos is at least the size: a size of 3 allows positions 0 to 2 and throws at 3.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetItemAtChecked(
        ObjectBuilderStackBase* self,
        uint _Pos
    )
    {
        byte* first = *(byte**)self;
        byte* last = *(byte**)((byte*)self + 4);
        if ((uint)((last - first) >> 2) <= _Pos)
        {
            ThrowOutOfRange();
        }
        return (JSON.ParsingBuilder.ParsingBuilderStateStruct*)(first + (int)(_Pos * 4u));
    }

    /// <summary>
    /// Same check and result as GetItemAtChecked.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetItemAtCheckedAlias(
        ObjectBuilderStackBase* self,
        uint _Pos
    )
    {
        byte* first = *(byte**)self;
        byte* last = *(byte**)((byte*)self + 4);
        if ((uint)((last - first) >> 2) <= _Pos)
        {
            ThrowOutOfRange();
        }
        return (JSON.ParsingBuilder.ParsingBuilderStateStruct*)(first + (int)(_Pos * 4u));
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetItemAt(
        ObjectBuilderStackBase* self,
        uint _Pos
    )
    {
        // Unchecked counterpart of GetItemAtChecked; any _Pos is turned into an address.
        return (JSON.ParsingBuilder.ParsingBuilderStateStruct*)(*(byte**)self + (int)(_Pos * 4u));
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetItemAtAlias(
        ObjectBuilderStackBase* self,
        uint _Pos
    )
    {
        return (JSON.ParsingBuilder.ParsingBuilderStateStruct*)(*(byte**)self + (int)(_Pos * 4u));
    }

    /// <summary>
    /// Capacity in entries is end minus first, divided by 4; for example, 32 bytes give 8.
    /// </summary>
    internal static unsafe uint GetCapacity(ObjectBuilderStackBase* self)
    {
        return (uint)((*(byte**)((byte*)self + 8) - *(byte**)self) >> 2);
    }

    internal static unsafe uint GetSize(ObjectBuilderStackBase* self)
    {
        // Size in entries is last minus first, divided by 4.
        return (uint)((*(byte**)((byte*)self + 4) - *(byte**)self) >> 2);
    }

    internal static unsafe bool IsEmpty(ObjectBuilderStackBase* self)
    {
        // The stack is empty when first equals last, which includes having no storage at all.
        return *(byte**)self == *(byte**)((byte*)self + 4);
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetEndIterator(
        ObjectBuilderStackBase* self
    )
    {
        // The end is the last pointer passed through IdentityState; the begin getters below use
        // first instead.
        return IdentityState(*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)self + 4));
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetEndIteratorAlias(
        ObjectBuilderStackBase* self
    )
    {
        return IdentityState(*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)self + 4));
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetBeginIterator(
        ObjectBuilderStackBase* self
    )
    {
        return IdentityState(*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)self);
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetBeginIteratorAlias(
        ObjectBuilderStackBase* self
    )
    {
        return IdentityState(*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)self);
    }

    /// <summary>
    /// The Fill helpers do the work, and these wrappers return iter for chaining.
    /// </summary>
    internal static unsafe StdBeginPos* InitBeginPos(ObjectBuilderStackBase* self, StdBeginPos* iter)
    {
        FillBeginPos(self, iter);
        return iter;
    }

    internal static unsafe StdBeginPos* InitEndPos(ObjectBuilderStackBase* self, StdBeginPos* iter)
    {
        FillEndPos(self, iter);
        return iter;
    }

    internal static unsafe HolderRef* InitBeginOffsetIterator(ObjectBuilderStackBase* self, HolderRef* iter)
    {
        FillOffsetIterator(self, iter);
        return iter;
    }

    internal static unsafe HolderRef* InitEndOffsetIterator(ObjectBuilderStackBase* self, HolderRef* iter)
    {
        FillEndOffsetIterator(self, iter);
        return iter;
    }

    /// <summary>
    /// Binds iter to the last pointer at offset 4, the end position, with the container from
    /// IdentityBaseRef. InitBeginOffsetIterator also reaches this method.
    /// </summary>
    internal static unsafe HolderRef* FillOffsetIterator(ObjectBuilderStackBase* self, HolderRef* iter)
    {
        NodeBase* node = (NodeBase*)self;
        NodeBase* container = IdentityBaseRef(node);
        InitHolderRef(iter, *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)node + 4), (std._Container_base0*)container);
        return iter;
    }

    /// <summary>
    /// Binds iter to the same end position, through IdentityNodeRef, into a PairHolder2.
    /// </summary>
    internal static unsafe PairHolder2* FillIterator(ObjectBuilderStackBase* self, PairHolder2* iter)
    {
        NodeBase* node = (NodeBase*)self;
        NodeBase* container = IdentityNodeRef(node);
        InitPairHolder(iter, *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((byte*)node + 4), (std._Container_base0*)container);
        return iter;
    }
}
