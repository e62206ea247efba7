internal partial class Module1
{
    /// <summary>
    /// Runs qkh on the object first, then hands the memory to delete with the 104-byte object size,
    /// but only when bit 0 of flags is set; other flag bits are ignored. Either way the original
    /// pointer is returned, so a caller that only wants the contents torn down passes 0 and keeps
    /// the storage. The other Destroy methods below follow the same shape with their own sizes.
    /// </summary>
    internal static unsafe void* DestroyItemVector(ItemVector* self, uint flags)
    {
        qkh(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 104U);
        }
        void* result = (void*)self;
        return result;
    }
    /// <summary>
    /// The vector is three 32-bit words: start at offset 0, current end at 4, allocator at 8.
    /// Copying the end into the start makes the tracked range empty, so a later ReleasePtrVector
    /// hands DestroyCommandRange nothing. The returned value is the end pointer, one slot past the
    /// last appended element.
    /// </summary>
    internal static unsafe P_BLOCK_CMD** RewindPtrVector(PtrVector2* self)
    {
        *(int*)self = *(int*)((nint)self + 4);
        P_BLOCK_CMD** result = (P_BLOCK_CMD**)*(int*)((nint)self + 4);
        return result;
    }
    /// <summary>
    /// Passes the range [start, end) and the stored allocator to DestroyCommandRange. After
    /// RewindPtrVector the two bounds are equal and the range is empty.
    /// </summary>
    internal static unsafe void ReleasePtrVector(PtrVector2* self)
    {
        DestroyCommandRange((P_BLOCK_CMD**)*(int*)self, (P_BLOCK_CMD**)*(int*)((nint)self + 4), (BlockCmdAllocator*)*(int*)((nint)self + 8));
    }
    /// <summary>
    /// Start and end both begin at _Dest, so the range is empty until AppendPtrVector adds to it.
    /// Addresses are stored as 32-bit ints, so this layout only holds where pointers fit in 4
    /// bytes.
    /// </summary>
    internal static unsafe PtrVector2* InitPtrVector(PtrVector2* self, P_BLOCK_CMD** _Dest, BlockCmdAllocator* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((nint)self + 4) = (int)_Dest;
        *(int*)((nint)self + 8) = (int)_Al_;
        return self;
    }
    /// <summary>
    /// Same layout as the pointer vector: start at 0, end at 4, allocator at 8. Making start equal
    /// to end empties the range seen by ReleaseParamVector, and the end pointer is returned.
    /// </summary>
    internal static unsafe ExtenderActionParameters* RewindParamVector(ParamVector* self)
    {
        *(int*)self = *(int*)((nint)self + 4);
        ExtenderActionParameters* result = (ExtenderActionParameters*)*(int*)((nint)self + 4);
        return result;
    }
    internal static unsafe void ReleaseParamVector(ParamVector* self)
    {
        // Passes the range [start, end) and the allocator to CopyParamsRange; an empty range
        // follows from InitParamVector or RewindParamVector.
        CopyParamsRange((ExtenderActionParameters*)*(int*)self, (ExtenderActionParameters*)*(int*)((nint)self + 4), (ExtenderAllocator*)*(int*)((nint)self + 8));
    }
    /// <summary>
    /// Starts with an empty range at _Dest; each AppendParamCopy or AppendParamMoved then grows it
    /// by one 44-byte element.
    /// </summary>
    internal static unsafe ParamVector* InitParamVector(ParamVector* self, ExtenderActionParameters* _Dest, ExtenderAllocator* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((nint)self + 4) = (int)_Dest;
        *(int*)((nint)self + 8) = (int)_Al_;
        return self;
    }
    internal static unsafe P_BLOCK_CMD** AllocatePtrArray(BlockCmdAllocator* self, uint _Count)
    {
        // The allocator argument is not read; the byte count comes from ComputeByteSize4 and the
        // block from mgo.
        P_BLOCK_CMD** result = (P_BLOCK_CMD**)mgo(ComputeByteSize4(_Count));
        return result;
    }
    internal static unsafe ExtenderActionParameters* AllocateParamArray(ExtenderAllocator* self, uint _Count)
    {
        // ComputeParamByteSize gives 44 bytes per element, so a count of 3 asks mgo for 132 bytes.
        // Counts past its limit call lnm first. The allocator argument is not read.
        ExtenderActionParameters* result = (ExtenderActionParameters*)mgo(ComputeParamByteSize(_Count));
        return result;
    }
    internal static unsafe ExtenderActionParameters** PassThroughParamPointer(ExtenderActionParameters** _Arg)
    {
        ExtenderActionParameters** result = _Arg;
        return result;
    }
    internal static unsafe void AppendParamCopy(ParamVector* self, ExtenderActionParameters* value)
    {
        ExtenderActionParameters* target;
        // The value goes through the pass-through and GetExtenderActionPointer helpers before
        // ConstructParamAt places a copy in the 44-byte slot at the current end.
        ExtenderActionParameters* source = PassThroughParam(value);
        target = GetExtenderActionPointer((ExtenderActionParameters*)*(int*)((nint)self + 4));
        ConstructParamAt((ExtenderAllocator*)*(int*)((nint)self + 8), target, source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 44;
    }
    internal static unsafe void AppendParamMoved(ParamVector* self, ExtenderActionParameters* value)
    {
        ExtenderActionParameters* target;
        // Differs from AppendParamCopy only in the helpers: GetExtenderActionIdentity for the
        // source and ConstructExtenderAction for the build. The end still advances by one 44-byte
        // element.
        ExtenderActionParameters* source = GetExtenderActionIdentity(value);
        target = GetExtenderActionPointer((ExtenderActionParameters*)*(int*)((nint)self + 4));
        ConstructExtenderAction((ExtenderAllocator*)*(int*)((nint)self + 8), target, source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 44;
    }
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* ResetParsingState(JSON.ParsingBuilder.ParsingBuilderStateStruct* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* PassThroughParsingState(JSON.ParsingBuilder.ParsingBuilderStateStruct* _Arg)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result = _Arg;
        return result;
    }
    internal static unsafe JSON.Value* PassThroughJsonValue(JSON.Value* _Arg)
    {
        JSON.Value* result = _Arg;
        return result;
    }
    internal static unsafe void CreateJsonValueNode(DequeAllocator* _Unchecked, JSON.Value* _Ptr, JSON.Value* value)
    {
        // Gets an 80-byte slot from @new at _Ptr and lets ovs fill it from value. The allocator
        // parameter is not read.
        JSON.Value* node = (JSON.Value*)@new(80U, (void*)_Ptr);
        JSON.Value* source = PassThroughJsonValue(value);
        ovs(node, source);
    }
    internal static unsafe P_BLOCK_CMD** PassThroughBlockCmdPointer(P_BLOCK_CMD** _Val)
    {
        P_BLOCK_CMD** result = _Val;
        return result;
    }
    internal static unsafe P_BLOCK_CMD** ForwardBlockCmdPointer(P_BLOCK_CMD** _Arg)
    {
        P_BLOCK_CMD** result = _Arg;
        return result;
    }
    internal static unsafe P_BLOCK_CMD** DereferenceBlockCmdPointer(P_BLOCK_CMD*** _Val)
    {
        // Reads the 32-bit address stored at _Val and returns it as the element pointer.
        P_BLOCK_CMD** result = (P_BLOCK_CMD**)*(int*)_Val;
        return result;
    }
    internal static unsafe void AppendPtrVector(PtrVector2* self, P_BLOCK_CMD** value)
    {
        P_BLOCK_CMD** target;
        // The pointer value is written into the 4-byte slot at the current end by
        // ConstructBlockCmdPtrAt. The end then advances by 4, which is exactly one 32-bit slot.
        P_BLOCK_CMD** source = IdentityCommandRef(value);
        target = GetBlockCmdPointer((P_BLOCK_CMD**)*(int*)((nint)self + 4));
        ConstructBlockCmdPtrAt((BlockCmdAllocator*)*(int*)((nint)self + 8), target, source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }
    internal static uint ComputeParamByteSize(uint _Count)
    {
        uint size;
        // 97612893 × 44 = 4,294,967,292, the largest multiple of 44 that fits in a 32-bit unsigned
        // value; 97612894 × 44 would wrap. Larger counts therefore call lnm before the
        // multiplication.
        if (_Count > 97612893U)
        {
            lnm();
        }
        size = _Count * 44U;
        return size;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe NativeBlockAod* AssignHandle(NativeBlockAod* self, NativeBlockAod* _Other)
    {
        // ResetAoe clears self's own state first, and only then does CopyHandleFrom take over
        // _Other's two words.
        ResetAoe((ContainerCore*)self);
        CopyHandleFrom((ContainerCore*)self, _Other);
        return self;
    }
    internal static unsafe ExtenderActionParameters* PassThroughParam(ExtenderActionParameters* _Arg)
    {
        ExtenderActionParameters* result = _Arg;
        return result;
    }
    internal static unsafe void ConstructParamAt(ExtenderAllocator* _Unchecked, ExtenderActionParameters* _Ptr, ExtenderActionParameters* value)
    {
        // The 44-byte slot comes from @new at _Ptr, and AssignActionParameters fills it from the
        // source; the allocator parameter is not read.
        ExtenderActionParameters* target = (ExtenderActionParameters*)@new(44U, (void*)_Ptr);
        ExtenderActionParameters* source = PassThroughParam(value);
        AssignActionParameters(target, source);
    }
    internal static unsafe void ConstructBlockCmdPtrAt(BlockCmdAllocator* _Unchecked, P_BLOCK_CMD** _Ptr, P_BLOCK_CMD** value)
    {
        *(int*)@new(4U, (void*)_Ptr) = *(int*)IdentityCommandRef(value);
    }
    internal static unsafe ItemVector* PassThroughItem(ItemVector* _Arg)
    {
        ItemVector* result = _Arg;
        return result;
    }
    internal static unsafe void CopyHandleFrom(ContainerCore* self, NativeBlockAod* _Other)
    {
        // ReleaseHandleBase is applied to _Other, not to self, and then both 4-byte words of
        // _Other are copied into self.
        ReleaseHandleBase((ContainerCore*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }
    internal static unsafe void ReleaseChunkBuffer(ChunkBuffer* self)
    {
        // Word 0 holds the allocator and word 4 the record pointer. A zero pointer means nothing
        // is held, so nothing is freed. The pointer is not cleared afterwards.
        if (*(int*)((nint)self + 4) != 0)
        {
            DeallocateRecords2((ChunkAllocator*)*(int*)self, (Record*)*(int*)((nint)self + 4), 1U);
        }
    }
    internal static unsafe void ResetChunkBuffer(ChunkBuffer* self)
    {
        *(int*)((nint)self + 4) = 0;
        int allocator = *(int*)self;
        *(int*)((nint)self + 4) = (int)AllocateRecords((ChunkAllocator*)allocator, 1U);
    }
    internal static unsafe ChunkBuffer* InitChunkBuffer(ChunkBuffer* self, ChunkAllocator* _Al_)
    {
        *(int*)self = (int)_Al_;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe void ReleaseHandleBase(ContainerCore* self)
    {
        // luf receives the second word only when that word is nonzero; a zero handle is skipped.
        if (*(int*)((nint)self + 4) != 0)
        {
            luf(*(int*)((nint)self + 4));
        }
    }
    internal static unsafe void DeallocateRecords2(ChunkAllocator* self, Record* _Ptr, uint _Count)
    {
        // The byte count is count × 120, so the single record used by ReleaseChunkBuffer frees 120
        // bytes. The allocator argument is not read.
        mdb((void*)_Ptr, _Count * 120U);
    }
    internal static unsafe void ConstructItemAt(ChunkAllocator* _Unchecked, ItemVector* _Ptr, ItemVector* value)
    {
        // Gets a 104-byte slot from @new at _Ptr and copies value into it with qlt; the allocator
        // parameter is not read. The 104 bytes match the size DestroyItemVector passes to delete.
        ItemVector* target = (ItemVector*)@new(104U, (void*)_Ptr);
        ItemVector* source = PassThroughItem(value);
        qlt(target, source);
    }
    internal static unsafe void ConstructRecordPtrAt(Record** _Obj, Record** value)
    {
        *(int*)@new(4U, (void*)GetRecordPointerCopy(_Obj)) = *(int*)PassThroughRecordPointer(value);
    }
    internal static unsafe Record* ExchangeRecordPointer(Record** _Val, void** _New_val)
    {
        Record* result;
        // Uses a plain read followed by a plain write, with no atomic step. Example: with the slot
        // holding A and _New_val holding B, the slot ends up with B and A is returned.
        Record* previous = (Record*)*(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        result = previous;
        return result;
    }
    internal static unsafe Record** PassThroughRecordPointer(Record** _Arg)
    {
        Record** result = _Arg;
        return result;
    }

    internal static unsafe void* PlacementNew(uint size, void* _Where, be.__clr_placement_new_t tag)
    {
        // Returns _Where unchanged. No memory is allocated, and size and tag are ignored.
        void* result = _Where;
        return result;
    }
    internal static unsafe void delete(void* ptr, void* place, be.__clr_placement_new_t tag)
    {
    }
    internal static unsafe NativeText.CTimeSpan* SetTimeSpanFromParts(NativeText.CTimeSpan* self, int lDays, int nHours, int nMins, int nSecs)
    {
        *(long*)self = nSecs + (nMins + (nHours + lDays * 24L) * 60L) * 60L;
        return self;
    }
    internal static unsafe long GetTimeSpanTicks(NativeText.CTimeSpan* self)
    {
        // Returns the stored 64-bit count as it is, which SetTimeSpanFromParts fills as seconds.
        long ticks = *(long*)self;
        return ticks;
    }
    internal static unsafe CTime_U* AddTimeSpanToTime(CTime_U* self, NativeText.CTimeSpan span)
    {
        // qoc applies the span to the time in place, and self is returned so calls can be chained.
        qoc((NativeText.CTime*)self, span);
        CTime_U* result = self;
        return result;
    }
    internal static unsafe sbyte* GetUStrChars(UStr* self)
    {
        sbyte* chars = ypu((AtlStringBuffer*)self);
        return chars;
    }
    internal static unsafe WISH_INFO* CopyWishInfo(WISH_INFO* self, WISH_INFO* other)
    {
        // Layout: a string at 0, three 12-byte STR_LIST_W lists at 4, 16 and 28, then five 4-byte
        // fields from 40 to 56 that are copied raw. The lists go through zak here, whereas
        // AssignWishInfo uses aayi for them.
        ypk((AtlStringData*)self, (AtlStringData*)other);
        zak((STR_LIST_W*)((nint)self + 4), (STR_LIST_W*)((nint)other + 4));
        zak((STR_LIST_W*)((nint)self + 16), (STR_LIST_W*)((nint)other + 16));
        zak((STR_LIST_W*)((nint)self + 28), (STR_LIST_W*)((nint)other + 28));
        *(int*)((nint)self + 40) = *(int*)((nint)other + 40);
        *(int*)((nint)self + 44) = *(int*)((nint)other + 44);
        *(int*)((nint)self + 48) = *(int*)((nint)other + 48);
        *(int*)((nint)self + 52) = *(int*)((nint)other + 52);
        *(int*)((nint)self + 56) = *(int*)((nint)other + 56);
        WISH_INFO* result = self;
        return result;
    }
    internal static unsafe WISH_INFO* AssignWishInfo(WISH_INFO* self, WISH_INFO* other)
    {
        // Same field walk as CopyWishInfo except that the three lists at 4, 16 and 28 are copied
        // with aayi instead of zak.
        ypk((AtlStringData*)self, (AtlStringData*)other);
        aayi((STR_LIST_W*)((nint)self + 4), (STR_LIST_W*)((nint)other + 4));
        aayi((STR_LIST_W*)((nint)self + 16), (STR_LIST_W*)((nint)other + 16));
        aayi((STR_LIST_W*)((nint)self + 28), (STR_LIST_W*)((nint)other + 28));
        *(int*)((nint)self + 40) = *(int*)((nint)other + 40);
        *(int*)((nint)self + 44) = *(int*)((nint)other + 44);
        *(int*)((nint)self + 48) = *(int*)((nint)other + 48);
        *(int*)((nint)self + 52) = *(int*)((nint)other + 52);
        *(int*)((nint)self + 56) = *(int*)((nint)other + 56);
        WISH_INFO* result = self;
        return result;
    }
    internal static unsafe void ReleaseElementListBase(ChangeList* self)
    {
        yvq((CList2ElBs*)self);
    }
    internal static unsafe ChangeList* CopyElementListBase(ChangeList* self, ChangeList* other)
    {
        // Uses ywe, the same routine as AssignElementListBase, so copy-construct and assignment
        // behave alike.
        ywe((CList2ElBs*)self, (CList2ElBs*)other);
        ChangeList* result = self;
        return result;
    }
    internal static unsafe ChangeList* AssignElementListBase(ChangeList* self, ChangeList* other)
    {
        ywe((CList2ElBs*)self, (CList2ElBs*)other);
        ChangeList* result = self;
        return result;
    }
    internal static unsafe CHANGE_ELEM* CopyChangeElem(CHANGE_ELEM* self, CHANGE_ELEM* other)
    {
        // Layout: a 12-byte list base at 0, a string at 12, four ints from 16 to 28, and a 64-bit
        // value at 32, which makes 40 bytes and matches the size DestroyChangeElem passes to
        // delete.
        AssignElementListBase((ChangeList*)self, (ChangeList*)other);
        ypk((AtlStringData*)((nint)self + 12), (AtlStringData*)((nint)other + 12));
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        *(int*)((nint)self + 24) = *(int*)((nint)other + 24);
        *(int*)((nint)self + 28) = *(int*)((nint)other + 28);
        *(long*)((nint)self + 32) = *(long*)((nint)other + 32);
        CHANGE_ELEM* result = self;
        return result;
    }
    internal static unsafe void* DestroyChangeElem(CHANGE_ELEM* self, uint flags)
    {
        // zba tears down the 40-byte element first; delete receives the memory only when bit 0 of
        // flags is set.
        zba(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 40U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe void* DestroyElementListBase(ChangeList* self, uint flags)
    {
        // The 12 bytes match the list-base size that CHANGE_ELEM reserves at offset 0.
        ReleaseElementListBase(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 12U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe CHANGE_FIXER* CopyChangeFixer(CHANGE_FIXER* self, CHANGE_FIXER* other)
    {
        // Copies no fields; self is returned unchanged.
        CHANGE_FIXER* result = self;
        return result;
    }
    internal static unsafe void* DestroyChangeFixer(CHANGE_FIXER* self, uint flags)
    {
        // qpz runs first, and delete receives the 4 bytes only when bit 0 of flags is set.
        qpz(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 4U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe GENERATE_MAP_ARRAY_INFO* CopyMapArrayInfo(GENERATE_MAP_ARRAY_INFO* self, GENERATE_MAP_ARRAY_INFO* other)
    {
        *(int*)self = *(int*)other;
        ypp((NativeBlockKt*)((nint)self + 4), (NativeBlockKt*)((nint)other + 4));
        ypp((NativeBlockKt*)((nint)self + 8), (NativeBlockKt*)((nint)other + 8));
        GENERATE_MAP_ARRAY_INFO* result = self;
        return result;
    }
    internal static unsafe GENERATE_MAP_ARRAY_INFO* AssignMapArrayInfo(GENERATE_MAP_ARRAY_INFO* self, GENERATE_MAP_ARRAY_INFO* other)
    {
        *(int*)self = *(int*)other;
        ypp((NativeBlockKt*)((nint)self + 4), (NativeBlockKt*)((nint)other + 4));
        ypp((NativeBlockKt*)((nint)self + 8), (NativeBlockKt*)((nint)other + 8));
        GENERATE_MAP_ARRAY_INFO* result = self;
        return result;
    }
    internal static unsafe void InitMapBase(MAP_BASE* self, sbyte* str, int from, int free, uint flags)
    {
        // ResetMapBase runs first so that words 0, 4, 24 and 28, which are not given here, start
        // at zero. Then the name goes to 12 via ypp, from to 16, free to 20, and flags to 8.
        ResetMapBase(self);
        ypp((NativeBlockKt*)((nint)self + 12), str);
        *(int*)((nint)self + 16) = from;
        *(int*)((nint)self + 20) = free;
        *(int*)((nint)self + 8) = (int)flags;
    }
    internal static unsafe void ResetMapBase(MAP_BASE* self)
    {
        *(int*)((nint)self + 28) = 0;
        *(int*)((nint)self + 24) = 0;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        ypt((AtlStringBuffer*)((nint)self + 12));
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }
    internal static unsafe void SetMapPosName(MAP_POS* self, sbyte* name)
    {
        *(int*)((nint)self + 48) = (int)name;
    }
    internal static unsafe MAP_POS* CopyMapPos(MAP_POS* self, MAP_POS* other)
    {
        // The MAP_BASE sits at offset 4 and takes 32 bytes, up to 36. The int fields 36 to 48
        // follow, making 52 bytes, which matches DestroyMapPos. The word at offset 0 is not
        // copied.
        CopyMapBase((MAP_BASE*)((nint)self + 4), (MAP_BASE*)((nint)other + 4));
        *(int*)((nint)self + 36) = *(int*)((nint)other + 36);
        *(int*)((nint)self + 40) = *(int*)((nint)other + 40);
        *(int*)((nint)self + 44) = *(int*)((nint)other + 44);
        *(int*)((nint)self + 48) = *(int*)((nint)other + 48);
        MAP_POS* result = self;
        return result;
    }
    internal static unsafe MAP_BASE* CopyMapBase(MAP_BASE* self, MAP_BASE* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        // Seven int fields are copied raw; only the string block at 12 goes through ypp.
        ypp((NativeBlockKt*)((nint)self + 12), (NativeBlockKt*)((nint)other + 12));
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        *(int*)((nint)self + 24) = *(int*)((nint)other + 24);
        *(int*)((nint)self + 28) = *(int*)((nint)other + 28);
        MAP_BASE* result = self;
        return result;
    }
    internal static unsafe void* DestroyMapPos(MAP_POS* self, uint flags)
    {
        // qql runs first; delete receives the 52 bytes only when bit 0 of flags is set.
        qql(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 52U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe void ReleaseMapBaseName(MAP_BASE* self)
    {
        ypq((NativeBlockKt*)((nint)self + 12));
    }
    internal static unsafe void ReleaseLockHolder(MapHolder* self)
    {
        // Passes 1 as the second argument to snw.
        snw(self, 1);
    }
    internal static unsafe void* DestroyMapArray(MAP_ARRAY* self, uint flags)
    {
        // qqu runs first; delete receives the 24 bytes only when bit 0 of flags is set.
        qqu(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 24U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe AUTO_NEXT_INFO* CopyAutoNextInfo(AUTO_NEXT_INFO* self, AUTO_NEXT_INFO* other)
    {
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)self + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        *(int*)((nint)self + 24) = *(int*)((nint)other + 24);
        *(int*)((nint)self + 28) = *(int*)((nint)other + 28);
        *(int*)((nint)self + 32) = *(int*)((nint)other + 32);
        *(int*)((nint)self + 36) = *(int*)((nint)other + 36);
        *(int*)((nint)self + 40) = *(int*)((nint)other + 40);
        *(int*)((nint)self + 44) = *(int*)((nint)other + 44);
        *(int*)((nint)self + 48) = *(int*)((nint)other + 48);
        *(int*)((nint)self + 52) = *(int*)((nint)other + 52);
        AUTO_NEXT_INFO* result = self;
        return result;
    }
    internal static unsafe void* DestroyAutoNextInfo(AUTO_NEXT_INFO* self, uint flags)
    {
        // zbs runs first; delete receives the 56 bytes only when bit 0 of flags is set.
        zbs(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 56U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe int GetPListFlag(P_LIST* self)
    {
        int flag;
        // Only the exact value 1 at offset 52 yields 1; any other value, such as 2 or −1, yields
        // 0.
        if (*(int*)((nint)self + 52) == 1)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        int result = flag;
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasPListItems(P_LIST* self)
    {
        int hasItems;
        if (*(int*)((nint)self + 56) != 0)
        {
            hasItems = 1;
        }
        else
        {
            hasItems = 0;
        }
        bool result = hasItems != 0;
        return result;
    }
    internal static unsafe int SetBlockElemMask(P_LIST* self, uint blk_global_id, uint elem_id, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        // Both this method and ClearBlockElemMask forward to zav; the only difference is the fifth
        // argument, 1 here and 0 there.
        int result = zav(self, blk_global_id, elem_id, mask, 1, be_info);
        return result;
    }
    internal static unsafe int ClearBlockElemMask(P_LIST* self, uint blk_global_id, uint elem_id, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        int result = zav(self, blk_global_id, elem_id, mask, 0, be_info);
        return result;
    }
    internal static unsafe int SetListMask(P_LIST* self, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        // Forwards to zaw with 1, and ClearListMask forwards with 0; the other arguments pass
        // through unchanged.
        int result = zaw(self, mask, 1, be_info);
        return result;
    }
    internal static unsafe int ClearListMask(P_LIST* self, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        int result = zaw(self, mask, 0, be_info);
        return result;
    }
    internal static unsafe int ApplyTemplateFile(P_LIST* self, sbyte* templ_file, uint flags, sbyte* blk_media)
    {
        // Forwards to zay with 0 fixed as the second argument.
        int result = zay(self, 0, templ_file, flags, blk_media);
        return result;
    }
    internal static unsafe int ApplyPresetWithTitle(P_LIST* self, sbyte* preset_name, AtlStringData* title, uint flags, sbyte* def_templ, sbyte* allowed_file_mask, sbyte* blk_media, int force_ok_if_only)
    {
        // Forwards to zaz with 0 fixed as the second argument; every other parameter passes
        // through in order.
        int result = zaz(self, 0, preset_name, title, flags, def_templ, allowed_file_mask, blk_media, force_ok_if_only);
        return result;
    }
    internal static unsafe int GetListCounter(P_LIST* self)
    {
        // Reads the counter at offset 352, which ResetListCounter sets back to zero.
        int counter = *(int*)((nint)self + 352);
        return counter;
    }
    internal static unsafe void ResetListCounter(P_LIST* self)
    {
        *(int*)((nint)self + 352) = 0;
    }
    internal static unsafe void ReleaseElementListHandle(ElementListHandle* self)
    {
        yvq((CList2ElBs*)self);
    }
    internal static unsafe ElementListHandle* CopyElementListHandle(ElementListHandle* self, ElementListHandle* other)
    {
        // Uses the same ywe and yvq routines as the ChangeList methods above, treating the handle
        // as a CList2ElBs.
        ywe((CList2ElBs*)self, (CList2ElBs*)other);
        ElementListHandle* result = self;
        return result;
    }
    internal static unsafe ElementListHandle* AssignElementListHandle(ElementListHandle* self, ElementListHandle* other)
    {
        ywe((CList2ElBs*)self, (CList2ElBs*)other);
        ElementListHandle* result = self;
        return result;
    }
    internal static unsafe void* DestroyElementListHandle(ElementListHandle* self, uint flags)
    {
        // yvq runs through ReleaseElementListHandle first; delete receives the 12 bytes only when
        // bit 0 of flags is set.
        ReleaseElementListHandle(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 12U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe int GetManCounter(P_MAN* self)
    {
        // Reads the int stored at offset 192.
        int counter = *(int*)((nint)self + 192);
        return counter;
    }
    internal static unsafe void ReleaseListHolder(BnfIterators* self)
    {
        // The list handed to yvu starts at offset 4; the word at 0 is not touched.
        yvu((CList2Base*)((nint)self + 4));
    }
    internal static unsafe PLAN_ID* InitPlanId(PLAN_ID* self, HIST_TABLE_TYPE type, uint id, uint ph_id, long time, sbyte* str)
    {
        *(int*)self = (int)type;
        *(int*)((nint)self + 4) = (int)id;
        *(int*)((nint)self + 8) = (int)ph_id;
        *(long*)((nint)self + 16) = time;
        ypr((NativeBlockKt*)((nint)self + 24), str);
        return self;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPlanIdValid(PLAN_ID* self)
    {
        int valid;
        // Only the type and the id are checked, and both must be nonzero. ph_id, time and name do
        // not matter, so a ResetPlanId result is never valid.
        if (*(int*)self != 0 && *(int*)((nint)self + 4) != 0)
        {
            valid = 1;
        }
        else
        {
            valid = 0;
        }
        bool result = valid != 0;
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPlanIdSet(PLAN_ID* self)
    {
        // Returns exactly what IsPlanIdValid gives; there is no separate rule.
        bool result = IsPlanIdValid(self);
        return result;
    }
    internal static unsafe void ReleasePlanIdName(PLAN_ID* self)
    {
        ypq((NativeBlockKt*)((nint)self + 24));
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe PLAN_ID* OpAssignPlanId(PLAN_ID* self, PLAN_ID* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        ypr((NativeBlockKt*)((nint)self + 24), (NativeBlockKt*)((nint)other + 24));
        return self;
    }
    internal static unsafe PLAN_ID* AssignPlanId(PLAN_ID* self, PLAN_ID* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        ypr((NativeBlockKt*)((nint)self + 24), (NativeBlockKt*)((nint)other + 24));
        return self;
    }
    internal static unsafe PLAN_ID* CopyPlanId(PLAN_ID* self, PLAN_ID* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        ypp((NativeBlockKt*)((nint)self + 24), (NativeBlockKt*)((nint)other + 24));
        PLAN_ID* result = self;
        return result;
    }
    internal static unsafe PLAN_ID* AssignPlanIdDeep(PLAN_ID* self, PLAN_ID* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        ypp((NativeBlockKt*)((nint)self + 24), (NativeBlockKt*)((nint)other + 24));
        PLAN_ID* result = self;
        return result;
    }
    internal static unsafe void ResetPlanId(PLAN_ID* self)
    {
        // Sets every field to zero and passes a null name to ypr through InitPlanId, so
        // IsPlanIdValid returns false afterwards.
        InitPlanId(self, default(HIST_TABLE_TYPE), 0U, 0U, 0L, null);
    }
    internal static unsafe tDB_PhPlaylistCache* CopyPhPlaylistCache(tDB_PhPlaylistCache* self, tDB_PhPlaylistCache* other)
    {
        // ywh copies the CRIT_SEC in the first 64 bytes. Four ints from 64 to 76 are copied raw,
        // and the cache at 80 uses aayj, whereas AssignPhPlaylistCache uses zal.
        ywh((CRIT_SEC*)self, (CRIT_SEC*)other);
        *(int*)((nint)self + 64) = *(int*)((nint)other + 64);
        *(int*)((nint)self + 68) = *(int*)((nint)other + 68);
        *(int*)((nint)self + 72) = *(int*)((nint)other + 72);
        *(int*)((nint)self + 76) = *(int*)((nint)other + 76);
        aayj((CacheBase*)((nint)self + 80), (CacheBase*)((nint)other + 80));
        tDB_PhPlaylistCache* result = self;
        return result;
    }
    internal static unsafe tDB_PhPlaylistCache* AssignPhPlaylistCache(tDB_PhPlaylistCache* self, tDB_PhPlaylistCache* other)
    {
        // Same walk as CopyPhPlaylistCache except that the cache at 80 is copied with zal.
        ywh((CRIT_SEC*)self, (CRIT_SEC*)other);
        *(int*)((nint)self + 64) = *(int*)((nint)other + 64);
        *(int*)((nint)self + 68) = *(int*)((nint)other + 68);
        *(int*)((nint)self + 72) = *(int*)((nint)other + 72);
        *(int*)((nint)self + 76) = *(int*)((nint)other + 76);
        zal((CacheBase*)((nint)self + 80), (CacheBase*)((nint)other + 80));
        tDB_PhPlaylistCache* result = self;
        return result;
    }
    internal static unsafe void ReleaseCacheBase(CacheBase* self)
    {
        zan((CacheCore*)self);
    }
    internal static unsafe void ReleaseShowAvArray(SHOW_AV_ARRAY* self)
    {
        // SHOW_AV_ARRAY, SHOW_PH_ARRAY and SHOW_ATT_ARRAY are all released through zaj as
        // KEY_ELEM_ARRAY, and each is 60 bytes when deleted.
        zaj((KEY_ELEM_ARRAY*)self);
    }
    internal static unsafe void* DestroyShowAvArray(SHOW_AV_ARRAY* self, uint flags)
    {
        ReleaseShowAvArray(self);
        if ((flags & 1U) != 0U)
        {
            // The contents are always released first; the 60 bytes are handed to delete only when
            // bit 0 of flags is set.
            delete((void*)self, 60U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe void ReleaseShowPhArray(SHOW_PH_ARRAY* self)
    {
        zaj((KEY_ELEM_ARRAY*)self);
    }
    internal static unsafe void* DestroyShowPhArray(SHOW_PH_ARRAY* self, uint flags)
    {
        ReleaseShowPhArray(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 60U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe void ReleaseShowAttArray(SHOW_ATT_ARRAY* self)
    {
        zaj((KEY_ELEM_ARRAY*)self);
    }
    internal static unsafe void* DestroyShowAttArray(SHOW_ATT_ARRAY* self, uint flags)
    {
        ReleaseShowAttArray(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 60U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe MDB_PH_FILTER* CopyPhFilter(MDB_PH_FILTER* self, MDB_PH_FILTER* other)
    {
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        MDB_PH_FILTER* result = self;
        return result;
    }
    internal static unsafe MDB_PH_FILTER* AssignPhFilter(MDB_PH_FILTER* self, MDB_PH_FILTER* other)
    {
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        MDB_PH_FILTER* result = self;
        return result;
    }
    internal static unsafe void ReleasePhFilterAv(MDB_PH_FILTER_AV* self)
    {
        // Only the block handle at offset 28 is released; the filter fields before it hold no
        // owned data here.
        ReleaseClpBfg((ClpBlockHandle*)((nint)self + 28));
    }
    internal static unsafe MDB_PH_FILTER_AV* CopyPhFilterAv(MDB_PH_FILTER_AV* self, MDB_PH_FILTER_AV* other)
    {
        // The base filter fields come first. Then the int at 24 is copied raw, and the block at 28
        // is copied with CopyIntVectorData.
        CopyPhFilter((MDB_PH_FILTER*)self, (MDB_PH_FILTER*)other);
        *(int*)((nint)self + 24) = *(int*)((nint)other + 24);
        CopyIntVectorData((ClpBlockHandle*)((nint)self + 28), (ClpBlockHandle*)((nint)other + 28));
        MDB_PH_FILTER_AV* result = self;
        return result;
    }
    internal static unsafe MDB_PH_FILTER_AV* AssignPhFilterAv(MDB_PH_FILTER_AV* self, MDB_PH_FILTER_AV* other)
    {
        // Matches CopyPhFilterAv; the base assign copies the same two fields as CopyPhFilter.
        AssignPhFilter((MDB_PH_FILTER*)self, (MDB_PH_FILTER*)other);
        *(int*)((nint)self + 24) = *(int*)((nint)other + 24);
        CopyIntVectorData((ClpBlockHandle*)((nint)self + 28), (ClpBlockHandle*)((nint)other + 28));
        MDB_PH_FILTER_AV* result = self;
        return result;
    }
    internal static unsafe MDB_FILTER_ARR* CopyFilterArray(MDB_FILTER_ARR* self, MDB_FILTER_ARR* other)
    {
        // Copies only the MDB_CLIENT part, which is the single word at offset 4.
        CopyMdbClient((MDB_CLIENT*)self, (MDB_CLIENT*)other);
        MDB_FILTER_ARR* result = self;
        return result;
    }
    internal static unsafe MDB_CLIENT* CopyMdbClient(MDB_CLIENT* self, MDB_CLIENT* other)
    {
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        MDB_CLIENT* result = self;
        return result;
    }
    internal static unsafe void* DestroyFilterArray(MDB_FILTER_ARR* self, uint flags)
    {
        // qtf runs first; delete receives the 8 bytes only when bit 0 of flags is set.
        qtf(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 8U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe MDB_AV_FILTER* CopyAvFilter(MDB_AV_FILTER* self, MDB_AV_FILTER* other)
    {
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        MDB_AV_FILTER* result = self;
        return result;
    }
    internal static unsafe MDB_AV_FILTER* AssignAvFilter(MDB_AV_FILTER* self, MDB_AV_FILTER* other)
    {
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(long*)((nint)self + 16) = *(long*)((nint)other + 16);
        MDB_AV_FILTER* result = self;
        return result;
    }
    internal static unsafe void* DestroyAvFilterArray(MDB_AV_FILTER_ARR* self, uint flags)
    {
        // zbe runs first; delete receives the 84 bytes only when bit 0 of flags is set.
        zbe(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 84U);
        }
        void* result = (void*)self;
        return result;
    }
    internal static unsafe IntPair* ResetIntPair(IntPair* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe DB_STRUCT_ITEM* CopyDbStructItem(DB_STRUCT_ITEM* self, DB_STRUCT_ITEM* @ref)
    {
        // zat does all the copying, with @ref as the source.
        zat(self, @ref);
        DB_STRUCT_ITEM* result = self;
        return result;
    }
    internal static unsafe void* DestroyDbStructItem(DB_STRUCT_ITEM* self, uint flags)
    {
        // qtv runs first; delete receives the 20 bytes only when bit 0 of flags is set.
        qtv(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 20U);
        }
        void* result = (void*)self;
        return result;
    }
}
