/*
 * Provides pointer-level helpers over native memory for growable arrays of parsing-builder states,
 * block command pointers, extender action parameters, JSON values, column infos and attribute
 * props. Each array keeps three 32-bit pointers: first at offset 0, last at offset 4 and end at
 * offset 8. The append helpers compare last with end. If they differ, there is room and the
 * element is constructed in place; if they are equal, a reallocating routine gets the insert
 * position. The resize helpers either move last back, fill up to capacity, or reallocate. The
 * release helpers pass count times a fixed element stride to FreeMemory. Many small identity,
 * exchange and no-op routines return their arguments unchanged so the larger routines can chain
 * through them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Binds the C runtime memset with the cdecl convention. The third argument is a byte count, so
    /// the buffer-clearing helpers below multiply their element count by 4 before calling it.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memset", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void* memset(void* p0, int p1, uint p2);

    /// <summary>
    /// Points the iterator at elem by storing elem in the iterator's first pointer-sized slot, then
    /// returns the same iterator so calls can be chained.
    /// </summary>
    internal static unsafe BlockListHandle.BaseIter* ResetTypeElemIterator(BlockListHandle.BaseIter* self, BLK_TYPE_ELEM* elem)
    {
        *(BLK_TYPE_ELEM**)self = null;
        *(BLK_TYPE_ELEM**)self = elem;
        return self;
    }

    /// <summary>
    /// Same as ResetTypeElemIterator, but for send elements: the iterator's first slot receives
    /// elem and the iterator is returned.
    /// </summary>
    internal static unsafe BlockTypeListBase.BaseIter* ResetSendElemIterator(BlockTypeListBase.BaseIter* self, SCH_SEND_ELEM* elem)
    {
        *(SCH_SEND_ELEM**)self = null;
        *(SCH_SEND_ELEM**)self = elem;
        return self;
    }

    /// <summary>
    /// The state lives 4 bytes into the list, right after the allocator pointer that
    /// ConstructStateList stores at offset 0. The result is the list address plus 4, so a list at
    /// 0x3000 yields 0x3004.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* GetParsingStateAddress(std.ParsingStateList* self)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* state = (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((nint)self + 4);
        return state;
    }

    /// <summary>
    /// Goes through AsCommandListBase, which is a plain cast, so the returned allocator view has
    /// the same address as the vector.
    /// </summary>
    internal static unsafe std.BlockCmdAllocator* ToCommandContainer(std.BlockCmdVector* self)
    {
        std.BlockCmdAllocator* allocator = AsCommandListBase((std.BlockCmdAllocatorBase*)self);
        return allocator;
    }

    /// <summary>
    /// Destroys and frees the command vector's buffer, then leaves the vector empty.
    /// </summary>
    internal static unsafe void ReleaseCommandStorage(std.BlockCmdVector* self)
    {
        P_BLOCK_CMD*** first;
        std.BlockCmdVectorBase* data;
        P_BLOCK_CMD*** end;
        P_BLOCK_CMD*** last;
        // The allocator view is taken before the pointer fields are read, because it is needed for
        // both the destroy call and the free call.
        std.BlockCmdAllocator* allocator = ToCommandContainer(self);
        data = (std.BlockCmdVectorBase*)self;
        first = (P_BLOCK_CMD***)data;
        // Last and end are read at offsets 4 and 8 from the vector base. First is read at offset
        // 0.
        last = (P_BLOCK_CMD***)((nint)data + 4);
        end = (P_BLOCK_CMD***)((nint)data + 8);
        // OrphanAll runs before the null check, so the container's iterator bookkeeping is reset
        // even when no buffer was ever allocated.
        OrphanAll((std._Container_base0*)data);
        // A null first pointer means there is no buffer. In that case nothing is destroyed or
        // freed, and the three pointers are left as they are.
        if (*first != null)
        {
            DestroyCommandRange(*first, *last, allocator);
            // Capacity, not size, is released: end minus first counts pointer slots. For example,
            // first at 0x1000 and end at 0x1010 give 4 slots, which DeallocateCommands frees as 16
            // bytes. All three pointers are then nulled, so a second call finds first null and
            // frees nothing.
            DeallocateCommands(allocator, *first, (uint)(*end - *first));
            *first = null;
            *last = null;
            *end = null;
        }
    }

    /// <summary>
    /// Same pattern for block iterators: elem goes into the first slot and the iterator is
    /// returned.
    /// </summary>
    internal static unsafe BlockList.BaseIter* ResetBlockIterator(BlockList.BaseIter* self, P_BLOCK* elem)
    {
        *(P_BLOCK**)self = null;
        *(P_BLOCK**)self = elem;
        return self;
    }

    /// <summary>
    /// A plain cast: the extender allocator view has the same address as its base.
    /// </summary>
    internal static unsafe std.ExtenderAllocator* ToParamsHandle(std.ExtenderAllocatorBase* self)
    {
        std.ExtenderAllocator* allocator = (std.ExtenderAllocator*)self;
        return allocator;
    }

    /// <summary>
    /// Extender action parameters are 44 bytes each. For example, a count of 3 releases 132 bytes
    /// through FreeMemory.
    /// </summary>
    internal static unsafe void DeallocateParams(std.ExtenderAllocator* self, ExtenderActionParameters* _Ptr, uint _Count)
    {
        FreeMemory(_Ptr, _Count * 44u);
    }

    /// <summary>
    /// Same pattern for element iterators: elem is written into the first slot and the iterator is
    /// returned.
    /// </summary>
    internal static unsafe BlockListHolder.BaseIter* ResetElemIterator(BlockListHolder.BaseIter* self, P_ELEM* elem)
    {
        *(P_ELEM**)self = null;
        *(P_ELEM**)self = elem;
        return self;
    }

    /// <summary>
    /// Swaps both words of the two storages: the parameter pointer at offset 0 and the
    /// reference-count pointer at offset 4. Afterwards each side holds the other's pair, and no
    /// count is changed here.
    /// </summary>
    internal static unsafe void MoveAssignSharedCount(std.ExtenderActionStorage* self, std.ExtenderActionStorage* _Right)
    {
        SwapParamsPointer((BLK_SET_PARAMS**)self, (BLK_SET_PARAMS**)_Right);
        SwapRefCount((std._Ref_count_base**)((nint)self + 4), (std._Ref_count_base**)((nint)_Right + 4));
    }

    /// <summary>
    /// A cast only: the deque allocator view has the same address as the value node.
    /// </summary>
    internal static unsafe std.DequeAllocator* ToValueNodeHandle(std.ValueNode* self)
    {
        std.DequeAllocator* allocator = (std.DequeAllocator*)self;
        return allocator;
    }

    /// <summary>
    /// Same cast as ToValueNodeHandle; both return the node's own address.
    /// </summary>
    internal static unsafe std.DequeAllocator* ToValueNodeRef(std.ValueNode* self)
    {
        std.DequeAllocator* allocator = (std.DequeAllocator*)self;
        return allocator;
    }

    /// <summary>
    /// JSON values are 80 bytes each, so freeing 2 values releases 160 bytes.
    /// </summary>
    internal static unsafe void DeallocateValues(std.DequeAllocator* self, JSON.Value* _Ptr, uint _Count)
    {
        FreeMemory(_Ptr, _Count * 80u);
    }

    /// <summary>
    /// A cast only: the chunk allocator view shares the address of the record pair.
    /// </summary>
    internal static unsafe std.ChunkAllocator* ToListNodeHandle(std.ConstructibleRecordPair* self)
    {
        std.ChunkAllocator* allocator = (std.ChunkAllocator*)self;
        return allocator;
    }

    /// <summary>
    /// Same cast as ToListNodeHandle.
    /// </summary>
    internal static unsafe std.ChunkAllocator* ToListNodeRef(std.ConstructibleRecordPair* self)
    {
        std.ChunkAllocator* allocator = (std.ChunkAllocator*)self;
        return allocator;
    }

    /// <summary>
    /// Reaches the column store through AsColumnStore, itself a plain cast, so the address does not
    /// change.
    /// </summary>
    internal static unsafe std.ColumnStore* ToColumnStore(std.ColumnAllocator* self)
    {
        std.ColumnStore* store = AsColumnStore((std.ColumnStoreBase*)self);
        return store;
    }

    /// <summary>
    /// Column infos are 56 bytes each. For example, 4 columns release 224 bytes.
    /// </summary>
    internal static unsafe void DeallocateColumns(std.ColumnStore* self, COLUMN_INFO* _Ptr, uint _Count)
    {
        FreeMemory(_Ptr, _Count * 56u);
    }

    /// <summary>
    /// Zeroes the buffer's words. The data pointer is read at offset 4 and the element count at
    /// offset 8. A count of 10 clears 40 bytes.
    /// </summary>
    internal static unsafe void ClearBuffer(ByteBuffer* self)
    {
        uint* data = GetBufferPointer(self);
        // With no data pointer there is nothing to clear, so memset is skipped.
        if (data == null)
        {
        }
        else
        {
            memset(data, 0, (uint)(*(int*)((nint)self + 8) * 4));
        }
    }

    /// <summary>
    /// The buffer's storage pointer is stored at offset 4.
    /// </summary>
    internal static unsafe uint* GetBufferPointer(ByteBuffer* self)
    {
        uint* data = *(uint**)((nint)self + 4);
        return data;
    }

    /// <summary>
    /// Resets the state so the words at offsets 4, 8 and 12 are zero and offset 16 holds 100.
    /// InitializeSmallBuffer uses the same layout but stores 16 at offset 16.
    /// </summary>
    internal static unsafe void InitializeEmptyBuffer(BufferState* self)
    {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 16) = 100;
    }

    /// <summary>
    /// Moves the cursor by _Off elements of 32 bytes each. An _Off of 2 advances 64 bytes, and a
    /// negative _Off moves backward. ValidateOffset has an empty body, so no bound is checked
    /// before the move.
    /// </summary>
    internal static unsafe std.AttribPropCursor* AdvancePointer(std.AttribPropCursor* self, int _Off)
    {
        ValidateOffset(self, _Off);
        *(byte**)self += _Off * 32;
        std.AttribPropCursor* cursor = self;
        return cursor;
    }

    /// <summary>
    /// Same field layout as InitializeEmptyBuffer: offsets 4, 8 and 12 are cleared, but 16 rather
    /// than 100 goes to offset 16.
    /// </summary>
    internal static unsafe void InitializeSmallBuffer(SmallBufferState* self)
    {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 16) = 16;
    }

    /// <summary>
    /// A cast only; ToCommandContainer relies on it to view the vector as its allocator.
    /// </summary>
    internal static unsafe std.BlockCmdAllocator* AsCommandListBase(std.BlockCmdAllocatorBase* self)
    {
        std.BlockCmdAllocator* allocator = (std.BlockCmdAllocator*)self;
        return allocator;
    }

    /// <summary>
    /// Each slot is one 4-byte command pointer, so 5 slots free 20 bytes.
    /// </summary>
    internal static unsafe void DeallocateCommands(std.BlockCmdAllocator* self, P_BLOCK_CMD** _Ptr, uint _Count)
    {
        FreeMemory(_Ptr, _Count * 4u);
    }

    /// <summary>
    /// A cast only: the allocator handle has the same address as the range node.
    /// </summary>
    internal static unsafe std.AllocatorHandle* ToRangeNode(std.RangeNode* self)
    {
        std.AllocatorHandle* handle = (std.AllocatorHandle*)self;
        return handle;
    }

    /// <summary>
    /// Same cast as ToRangeNode.
    /// </summary>
    internal static unsafe std.AllocatorHandle* ToRangeNodeRef(std.RangeNode* self)
    {
        std.AllocatorHandle* handle = (std.AllocatorHandle*)self;
        return handle;
    }

    /// <summary>
    /// A cast only; ToColumnStore delegates to it.
    /// </summary>
    internal static unsafe std.ColumnStore* AsColumnStore(std.ColumnStoreBase* self)
    {
        std.ColumnStore* store = (std.ColumnStore*)self;
        return store;
    }

    /// <summary>
    /// Same as ClearBuffer, except the data pointer comes from GetTrackedBufferPointer. The count
    /// is still read at offset 8 and multiplied by 4 to get bytes.
    /// </summary>
    internal static unsafe void ClearTrackedBuffer(BufferState* self)
    {
        uint* data = GetTrackedBufferPointer(self);
        if (data == null)
        {
        }
        else
        {
            memset(data, 0, (uint)(*(int*)((nint)self + 8) * 4));
        }
    }

    /// <summary>
    /// Has an empty body, so AdvancePointer's call to it performs no check.
    /// </summary>
    internal static unsafe void ValidateOffset(std.AttribPropCursor* self, int _Off)
    {
    }

    /// <summary>
    /// Returns whichever pointer addresses the smaller int. Because the comparison is strict, ties
    /// return _Left: if both point at 3, the result is _Left.
    /// </summary>
    internal static unsafe int* MinPointer(int* _Left, int* _Right)
    {
        int* smaller;
        // Only a strictly smaller right value selects _Right.
        if (*_Right < *_Left)
        {
            smaller = _Right;
        }
        else
        {
            smaller = _Left;
        }
        int* result = smaller;
        return result;
    }

    /// <summary>
    /// Zero-initialises the counter at the start of the holder via ZeroInitCounter, using the
    /// zero-args tag, and returns the same holder.
    /// </summary>
    internal static unsafe std.ExtensionPointHolder* ConstructZeroArgs(std.ExtensionPointHolder* self)
    {
        std._Zero_then_variadic_args_t tag = default(std._Zero_then_variadic_args_t);
        ZeroInitCounter((std.CounterHolder*)self, tag);
        return self;
    }

    /// <summary>
    /// Returns _Ptr unchanged.
    /// </summary>
    internal static unsafe ExtenderActionParameters* ForwardParams(ExtenderActionParameters* _Ptr)
    {
        ExtenderActionParameters* result = _Ptr;
        return result;
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal static unsafe ExtenderActionParameters* IdentityParams(ExtenderActionParameters* _Arg)
    {
        ExtenderActionParameters* result = _Arg;
        return result;
    }

    /// <summary>
    /// Appends one parameter block to the extender vector and returns the result of whichever
    /// emplace routine runs.
    /// </summary>
    internal static unsafe ExtenderActionParameters* AppendParams(std.ExtenderActionVector* self, ExtenderActionParameters* value)
    {
        ExtenderActionParameters* result;
        ExtenderActionParameters** last;
        std.ExtenderActionVectorBase* data = (std.ExtenderActionVectorBase*)self;
        last = (ExtenderActionParameters**)((nint)data + 4);
        // Last at offset 4 differs from end at offset 8 only while there is spare capacity. In
        // that case the element is constructed in place.
        if (*last != *(ExtenderActionParameters**)((nint)data + 8))
        {
            result = EmplaceExtenderAction(self, GetExtenderActionIdentity(value));
        }
        else
        {
            int where;
            ExtenderActionParameters* argument;
            argument = GetExtenderActionIdentity(value);
            where = *(int*)last;
            // A full vector takes the reallocating path. The insert position passed is the current
            // last pointer read as a 32-bit integer, so the new element goes at the end.
            result = EmplaceExtenderActionReallocate(self, where, argument);
        }
        return result;
    }

    /// <summary>
    /// Returns the allocator pointer unchanged.
    /// </summary>
    internal static unsafe std.ExtenderAllocator* IdentityParamsHandle(std.ExtenderAllocator* _Arg)
    {
        std.ExtenderAllocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// Writes the pointer found at _New_val into *_Val and returns what *_Val held before. With an
    /// old value A and a new value B, the slot ends as B and A is returned.
    /// </summary>
    internal static unsafe ExtenderActionParameters* ExchangeParamsPointer(ExtenderActionParameters** _Val, void** _New_val)
    {
        ExtenderActionParameters* previous;
        ExtenderActionParameters* current = *_Val;
        *_Val = *(ExtenderActionParameters**)_New_val;
        previous = current;
        return previous;
    }

    /// <summary>
    /// Sets up the vector base from three iterators. The allocator argument only passes through
    /// GetExtenderAllocatorIdentity. First, last and end are then dereferenced and stored by
    /// SetVectorRange.
    /// </summary>
    internal static unsafe std.ExtenderAllocatorBase* EmplaceParamsFromArgs(std.ExtenderAllocatorBase* self, std._One_then_variadic_args_t tag, std.ExtenderAllocator* _Val1, ExtenderActionParameters** firstArg, ExtenderActionParameters** lastArg, ExtenderActionParameters** endArg)
    {
        GetExtenderAllocatorIdentity(_Val1);
        ExtenderActionParameters* first;
        ExtenderActionParameters* last;
        ExtenderActionParameters* end = *GetExtenderActionIterator(endArg);
        last = *GetExtenderActionIterator(lastArg);
        first = *GetExtenderActionIterator(firstArg);
        SetVectorRange((std.ExtenderActionVectorBase*)self, first, last, end);
        return self;
    }

    /// <summary>
    /// Default state: the allocator is touched through GetAllocator and ResetVectorRange leaves the
    /// vector with an empty range.
    /// </summary>
    internal static unsafe std.ExtenderAllocatorBase* DefaultConstructParams(std.ExtenderAllocatorBase* self, std._Zero_then_variadic_args_t tag)
    {
        GetAllocator((std.ExtenderAllocator*)self);
        ResetVectorRange((std.ExtenderActionVectorBase*)self);
        return self;
    }

    /// <summary>
    /// Same exchange as ExchangeParamsPointer, but the new value is already typed as an extension
    /// point pointer.
    /// </summary>
    internal static unsafe CExtensionPointObj* ExchangeExtensionPoint(CExtensionPointObj** _Val, CExtensionPointObj** _New_val)
    {
        CExtensionPointObj* previous;
        CExtensionPointObj* current = *_Val;
        *_Val = *_New_val;
        previous = current;
        return previous;
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal static unsafe std.IteratorRef* IdentityRef(std.IteratorRef* _Arg)
    {
        std.IteratorRef* result = _Arg;
        return result;
    }

    /// <summary>
    /// Takes over both words of _Right, then zeroes them in _Right. Only self refers to the storage
    /// afterwards, so releasing _Right later touches nothing.
    /// </summary>
    internal static unsafe void MoveFrom(std.ExtenderActionStorage* self, std.ExtenderActionStorage* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
    }

    /// <summary>
    /// ReleaseExtenderStorage is called on _Other first. Then _Other's two words are copied into
    /// self, and _Other keeps its own copy of them.
    /// </summary>
    internal static unsafe void CopyFromOther(std.ExtenderActionStorage* self, std.IteratorRef* _Other)
    {
        ReleaseExtenderStorage((std.ExtenderActionStorage*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.NodeBase* IdentityNodeRef(std.NodeBase* _Val)
    {
        std.NodeBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Returns the state pointer held by the iterator.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* DerefState(JSON.ParsingBuilder.ParsingBuilderStateStruct** _It)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result = *_It;
        return result;
    }

    /// <summary>
    /// Forwards to UninitializedCopyStates and returns whatever it returns.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* CopyStatesUninitialized(JSON.ParsingBuilder.ParsingBuilderStateStruct* _First, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Last, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Dest)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result;
        result = UninitializedCopyStates(_First, _Last, _Dest);
        return result;
    }

    /// <summary>
    /// Has an empty body, so ResizeStates, ResizeValueInit and DestroyRange run no per-state
    /// cleanup through it.
    /// </summary>
    internal static unsafe void DestroyStateRange(JSON.ParsingBuilder.ParsingBuilderStateStruct* _First, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Last, std.Allocator* _Al)
    {
    }

    /// <summary>
    /// Dereferences the count before allocation, so *_Count states are requested from
    /// AllocateParsingStates.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* AllocateStates(std.Allocator* _Al, uint* _Count)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result;
        result = AllocateParsingStates(_Al, *_Count);
        return result;
    }

    /// <summary>
    /// Returns _Ptr unchanged.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* IdentityState(JSON.ParsingBuilder.ParsingBuilderStateStruct* _Ptr)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result = _Ptr;
        return result;
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.NodeBase* IdentityBaseRef(std.NodeBase* _Val)
    {
        std.NodeBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.ObjectBuilderStackBase* IdentityVectorRef(std.ObjectBuilderStackBase* _Val)
    {
        std.ObjectBuilderStackBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    internal static unsafe void NoOpMoveAllocator(std.Allocator* _Left, std.Allocator* _Right)
    {
    }

    /// <summary>
    /// Returns _Ptr unchanged.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* IdentityStateRef(JSON.ParsingBuilder.ParsingBuilderStateStruct* _Ptr)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result = _Ptr;
        return result;
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    internal static unsafe void NoOpReleaseState(std.Allocator* allocator, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Ptr)
    {
    }

    /// <summary>
    /// Sets the state vector's size to _Newsize, with 4-byte slots. Size comes from (last - first)
    /// &gt;&gt; 2, so first at 0x2000 and last at 0x2010 give 4.
    /// </summary>
    internal static unsafe void ResizeStates(std.ObjectBuilderStackBase* self, uint _Newsize, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Val)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* newLast;
        uint oldSize;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** first;
        std.NodeBase* data;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* oldLast;
        std.Allocator* allocator;
        allocator = GetAllocatorImpl(self);
        data = (std.NodeBase*)self;
        first = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)data;
        last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 4);
        oldSize = (uint)((nint)(*last) - (nint)(*first) >> 2);
        // Shrinking moves last back to first + _Newsize * 4. With first at 0x2000 and _Newsize 2,
        // newLast is 0x2008. The dropped tail goes through ClearRange, then DestroyStateRange,
        // before last is rewritten.
        if (_Newsize < oldSize)
        {
            newLast = (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((nint)(*first) + (int)(_Newsize * 4u));
            ClearRange(self, newLast, *last);
            DestroyStateRange(newLast, *last, allocator);
            *last = newLast;
        }
        else
        {
            // Equal sizes fall through both tests and change nothing.
            if (_Newsize > oldSize)
            {
                uint capacity;
                // Capacity is computed the same way as size, but from end at offset 8 instead of
                // last.
                capacity = (uint)((nint)(*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 8)) - (nint)(*first) >> 2);
                if (_Newsize > capacity)
                {
                    // Growing beyond capacity hands the whole operation, including the fill value,
                    // to the reallocating routine.
                    ResizeStatesReallocate(self, _Newsize, _Val);
                }
                else
                {
                    // Within capacity, _Newsize - oldSize copies of _Val are built from the old
                    // last. Last becomes the pointer UninitializedFillStates returns. ClearRange
                    // is then called on the empty range at the old last.
                    oldLast = *last;
                    *last = UninitializedFillStates(oldLast, _Newsize - oldSize, _Val, allocator);
                    ClearRange(self, oldLast, oldLast);
                }
            }
        }
    }

    /// <summary>
    /// Same shrink, grow and reallocate logic as ResizeStates. New slots are value-constructed by
    /// UninitializedValueConstructStates, and the tag is forwarded only to the reallocating
    /// routine.
    /// </summary>
    internal static unsafe void ResizeValueInit(std.ObjectBuilderStackBase* self, uint _Newsize, std._Value_init_tag* _Val)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* newLast;
        uint oldSize;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** first;
        std.NodeBase* data;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* oldLast;
        std.Allocator* allocator;
        allocator = GetAllocatorImpl(self);
        data = (std.NodeBase*)self;
        first = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)data;
        last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 4);
        oldSize = (uint)((nint)(*last) - (nint)(*first) >> 2);
        if (_Newsize < oldSize)
        {
            newLast = (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((nint)(*first) + (int)(_Newsize * 4u));
            ClearRange(self, newLast, *last);
            DestroyStateRange(newLast, *last, allocator);
            *last = newLast;
        }
        else
        {
            if (_Newsize > oldSize)
            {
                uint capacity;
                capacity = (uint)((nint)(*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 8)) - (nint)(*first) >> 2);
                if (_Newsize > capacity)
                {
                    // Growth beyond capacity goes to the value-init reallocating routine.
                    ResizeValueInitReallocate(self, _Newsize, _Val);
                }
                else
                {
                    oldLast = *last;
                    *last = UninitializedValueConstructStates(oldLast, _Newsize - oldSize, allocator);
                    ClearRange(self, oldLast, oldLast);
                }
            }
        }
    }

    /// <summary>
    /// Returns _Len unchanged.
    /// </summary>
    internal static uint IdentityLength(uint _Len)
    {
        uint result = _Len;
        return result;
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.ObjectBuilderStackBase* IdentityStateVector(std.ObjectBuilderStackBase* _Val)
    {
        std.ObjectBuilderStackBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    internal static unsafe void NoOpMoveAssign(std.Allocator* _Left, std.Allocator* _Right)
    {
    }

    /// <summary>
    /// Builds the state at the current last, moves last forward by one 4-byte slot, and returns the
    /// slot just filled. It does not compare last with end, so the caller must ensure room.
    /// PushStateBack makes that check before calling it.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* AppendState(std.ObjectBuilderStackBase* self, JSON.ParsingBuilder.ParsingBuilderStateStruct* state)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* previous;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* value;
        std.NodeBase* data = (std.NodeBase*)self;
        last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 4);
        value = GetParsingStateIdentity(state);
        ConstructState(*last, value);
        // ClearRange is given an empty range at last, before last moves.
        ClearRange(self, *last, *last);
        previous = *last;
        *last = (JSON.ParsingBuilder.ParsingBuilderStateStruct*)((nint)(*last) + 4);
        result = previous;
        return result;
    }

    /// <summary>
    /// The allocator is written to offset 0 first because the construction step reads it back from
    /// there. The state is then constructed in place at offset 4, the address
    /// GetParsingStateAddress returns.
    /// </summary>
    internal static unsafe std.ParsingStateList* ConstructStateList(std.ParsingStateList* self, std.Allocator* _Al_, JSON.ParsingBuilder.ParsingBuilderStateStruct* state)
    {
        *(std.Allocator**)self = _Al_;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* node;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* value;
        value = GetParsingStateIdentity(state);
        node = IdentityStateNode(GetParsingStateAddress(self));
        ConstructStateWithAllocator(*(std.Allocator**)self, node, value);
        return self;
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* IdentityStateNode(JSON.ParsingBuilder.ParsingBuilderStateStruct* _Val)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result = _Val;
        return result;
    }

    /// <summary>
    /// Forwards to MoveStates and returns whatever it returns.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* MoveStatesRange(JSON.ParsingBuilder.ParsingBuilderStateStruct* _First, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Last, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Dest)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result;
        result = MoveStates(_First, _Last, _Dest);
        return result;
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* DerefStateOffset(JSON.ParsingBuilder.ParsingBuilderStateStruct** _It, uint _Off)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result = *_It;
        return result;
    }

    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* IdentityStateHandle(JSON.ParsingBuilder.ParsingBuilderStateStruct* _Arg)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result = _Arg;
        return result;
    }

    /// <summary>
    /// Like PushStateBack, but the value comes through GetParsingStateValue. With spare capacity
    /// EmplaceParsingState builds in place; otherwise EmplaceParsingStateReallocate gets the end
    /// position read from last.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* EmplaceStateBack(std.ObjectBuilderStackBase* self, JSON.ParsingBuilder.ParsingBuilderStateStruct* state)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last;
        std.NodeBase* data = (std.NodeBase*)self;
        last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 4);
        if (*last != *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 8))
        {
            result = EmplaceParsingState(self, GetParsingStateValue(state));
        }
        else
        {
            int where;
            JSON.ParsingBuilder.ParsingBuilderStateStruct* argument;
            argument = GetParsingStateValue(state);
            where = *(int*)last;
            result = EmplaceParsingStateReallocate(self, where, argument);
        }
        return result;
    }

    /// <summary>
    /// Pushes a state. If last at offset 4 differs from end at offset 8, AppendState builds in
    /// place. Otherwise PushStateReallocate gets the current last as the insert position.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* PushStateBack(std.ObjectBuilderStackBase* self, JSON.ParsingBuilder.ParsingBuilderStateStruct* state)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* result;
        JSON.ParsingBuilder.ParsingBuilderStateStruct** last;
        std.NodeBase* data = (std.NodeBase*)self;
        last = (JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 4);
        if (*last != *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)data + 8))
        {
            result = AppendState(self, GetParsingStateIdentity(state));
        }
        else
        {
            int where;
            JSON.ParsingBuilder.ParsingBuilderStateStruct* argument;
            argument = GetParsingStateIdentity(state);
            where = *(int*)last;
            result = PushStateReallocate(self, where, argument);
        }
        return result;
    }

    /// <summary>
    /// Only passes _Right through IdentityAllocator; nothing is copied into _Left.
    /// </summary>
    internal static unsafe void ForwardMoveAssign(std.Allocator* _Left, std.Allocator* _Right)
    {
        IdentityAllocator(_Right);
    }

    /// <summary>
    /// The allocator argument passes through GetParsingStateAllocatorCopy, then
    /// ResetParsingStateRange leaves the vector with an empty range.
    /// </summary>
    internal static unsafe std.CommandVector* EmplaceOneAllocated(std.CommandVector* self, std._One_then_variadic_args_t tag, std.Allocator* _Val1)
    {
        GetParsingStateAllocatorCopy(_Val1);
        ResetParsingStateRange((std.NodeBase*)self);
        return self;
    }

    internal static unsafe std.Allocator* IdentityAllocator(std.Allocator* _Arg)
    {
        std.Allocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// Stores the state pointer found at _New_val into *_Val and returns the previous value.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* ExchangeState(JSON.ParsingBuilder.ParsingBuilderStateStruct** _Val, void** _New_val)
    {
        JSON.ParsingBuilder.ParsingBuilderStateStruct* previous;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* current = *_Val;
        *_Val = *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)_New_val;
        previous = current;
        return previous;
    }

    /// <summary>
    /// Reads end, last and first through GetParsingStateIteratorBegin and stores them with
    /// SetParsingStateRange. The allocator argument only passes through
    /// GetParsingStateAllocatorMove.
    /// </summary>
    internal static unsafe std.CommandVector* EmplaceStateRange(std.CommandVector* self, std._One_then_variadic_args_t tag, std.Allocator* _Val1, JSON.ParsingBuilder.ParsingBuilderStateStruct** firstArg, JSON.ParsingBuilder.ParsingBuilderStateStruct** lastArg, JSON.ParsingBuilder.ParsingBuilderStateStruct** endArg)
    {
        GetParsingStateAllocatorMove(_Val1);
        JSON.ParsingBuilder.ParsingBuilderStateStruct* first;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* last;
        JSON.ParsingBuilder.ParsingBuilderStateStruct* end = *GetParsingStateIteratorBegin(endArg);
        last = *GetParsingStateIteratorBegin(lastArg);
        first = *GetParsingStateIteratorBegin(firstArg);
        SetParsingStateRange((std.NodeBase*)self, first, last, end);
        return self;
    }

    /// <summary>
    /// Same as EmplaceOneAllocated, except the allocator goes through the move accessor; the range
    /// ends up empty.
    /// </summary>
    internal static unsafe std.CommandVector* EmplaceStateOne(std.CommandVector* self, std._One_then_variadic_args_t tag, std.Allocator* _Val1)
    {
        GetParsingStateAllocatorMove(_Val1);
        ResetParsingStateRange((std.NodeBase*)self);
        return self;
    }

    /// <summary>
    /// Default state: the vector's own allocator is touched and the range is reset to empty.
    /// </summary>
    internal static unsafe std.CommandVector* DefaultConstructStateVector(std.CommandVector* self, std._Zero_then_variadic_args_t tag)
    {
        GetParsingStateAllocator((std.Allocator*)self);
        ResetParsingStateRange((std.NodeBase*)self);
        return self;
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.DequeBase* IdentityQueueRef(std.DequeBase* _Val)
    {
        std.DequeBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    internal static unsafe void NoOpSwapValue(std.DequeAllocator* _Left, std.DequeAllocator* _Right)
    {
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.DequeBase* IdentityQueueHandle(std.DequeBase* _Val)
    {
        std.DequeBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Only passes _Right through IdentityValueRef; _Left is not written.
    /// </summary>
    internal static unsafe void ForwardMoveValue(std.DequeAllocator* _Left, std.DequeAllocator* _Right)
    {
        IdentityValueRef(_Right);
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal static unsafe std.DequeAllocator* IdentityValueRef(std.DequeAllocator* _Arg)
    {
        std.DequeAllocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// Stores the value pointer found at _New_val into *_Val and returns what was there before.
    /// </summary>
    internal static unsafe JSON.Value* ExchangeValue(JSON.Value** _Val, void** _New_val)
    {
        JSON.Value* previous;
        JSON.Value* current = *_Val;
        *_Val = *(JSON.Value**)_New_val;
        previous = current;
        return previous;
    }

    /// <summary>
    /// Installs first, last and end for the JSON value storage through SetJsonValueRange. The
    /// allocator only passes through GetJsonValueAllocatorCopy.
    /// </summary>
    internal static unsafe std.ValueNode* EmplaceValueRange(std.ValueNode* self, std._One_then_variadic_args_t tag, std.DequeAllocator* _Val1, JSON.Value** firstArg, JSON.Value** lastArg, JSON.Value** endArg)
    {
        GetJsonValueAllocatorCopy(_Val1);
        JSON.Value* first;
        JSON.Value* last;
        JSON.Value* end = *GetJsonValueIteratorBegin(endArg);
        last = *GetJsonValueIteratorBegin(lastArg);
        first = *GetJsonValueIteratorBegin(firstArg);
        SetJsonValueRange((std.DequeData*)self, first, last, end);
        return self;
    }

    /// <summary>
    /// Touches the allocator, then resets the JSON value range to empty.
    /// </summary>
    internal static unsafe std.ValueNode* EmplaceValueOne(std.ValueNode* self, std._One_then_variadic_args_t tag, std.DequeAllocator* _Val1)
    {
        GetJsonValueAllocatorCopy(_Val1);
        ResetJsonValueRange((std.DequeData*)self);
        return self;
    }

    /// <summary>
    /// Default state: the node's own allocator is touched and the value range is reset.
    /// </summary>
    internal static unsafe std.ValueNode* DefaultConstructValues(std.ValueNode* self, std._Zero_then_variadic_args_t tag)
    {
        GetJsonValueAllocator((std.DequeAllocator*)self);
        ResetJsonValueRange((std.DequeData*)self);
        return self;
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal static unsafe std.NativeBuffer* IdentityMapRef(std.NativeBuffer* _Arg)
    {
        std.NativeBuffer* result = _Arg;
        return result;
    }

    /// <summary>
    /// Touches the column store through GetRecordIterator, then resets its record vector through
    /// ResetRecordVector.
    /// </summary>
    internal static unsafe std.ColumnStoreBase* DefaultConstructColumns(std.ColumnStoreBase* self, std._Zero_then_variadic_args_t tag)
    {
        GetRecordIterator((std.ColumnStore*)self);
        ResetRecordVector((std.ColumnStoreHandle*)self);
        return self;
    }

    /// <summary>
    /// Appends an attribute prop, using the same last-versus-end test as the other append helpers.
    /// When the vector is full, EmplaceUserAttribPropReallocate gets the current last as the insert
    /// position.
    /// </summary>
    internal static unsafe UserAttribProp* AppendAttribProp(std.AttribVector* self, UserAttribProp* value)
    {
        UserAttribProp* result;
        UserAttribProp** last;
        std.AttribVectorBase* data = (std.AttribVectorBase*)self;
        last = (UserAttribProp**)((nint)data + 4);
        if (*last != *(UserAttribProp**)((nint)data + 8))
        {
            result = EmplaceUserAttribProp(self, IdentityAttribPropPtr(value));
        }
        else
        {
            int where;
            UserAttribProp* argument;
            argument = IdentityAttribPropPtr(value);
            where = *(int*)last;
            result = EmplaceUserAttribPropReallocate(self, where, argument);
        }
        return result;
    }

    /// <summary>
    /// Same two-word transfer as MoveFrom: self takes both words and _Right is zeroed, so only self
    /// keeps the reference.
    /// </summary>
    internal static unsafe void MoveAssignTable(std.ContainerCore* self, std.ContainerCore* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
    }

    /// <summary>
    /// Each CopyAssign routine here follows one pattern. A type-specific release runs on the source
    /// first, then the source's two words at offsets 0 and 4 are copied into self.
    /// </summary>
    internal static unsafe void CopyAssignSegment(std.ResetPairA* self, std.SegmentSource* _Other)
    {
        ReleaseStringStorageA((std.ResetPairA*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// Releases the source through ReleaseStringStorageB before copying its two words into self.
    /// </summary>
    internal static unsafe void CopyAssignRecord(std.RecordTable* self, std.RecordSource* _Other)
    {
        ReleaseStringStorageB((std.RecordTable*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// The wide-string release runs on the source before its two words are copied.
    /// </summary>
    internal static unsafe void CopyAssignCursor(std.CursorTable* self, std.CursorSource* _Other)
    {
        ReleaseWideStringStorage((std.CursorTable*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// ReleaseStringStorageC runs on the source, then its two words are copied into self.
    /// </summary>
    internal static unsafe void CopyAssignBuffer(std.BufferTable* self, std.BufferSource* _Other)
    {
        ReleaseStringStorageC((std.BufferTable*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// ReleaseStringStorageD runs on the source before the two-word copy.
    /// </summary>
    internal static unsafe void CopyAssignHandle(std.HandleTable* self, std.HandleSource* _Other)
    {
        ReleaseStringStorageD((std.HandleTable*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// ReleaseStringStorageE runs on the source before the two-word copy.
    /// </summary>
    internal static unsafe void CopyAssignEntry(std.EntryTable* self, std.EntrySource* _Other)
    {
        ReleaseStringStorageE((std.EntryTable*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// ReleaseStringStorageF runs on the source, then both words go to self.
    /// </summary>
    internal static unsafe void CopyAssignSlot(std.ParamPair* self, std.SlotSource* _Other)
    {
        ReleaseStringStorageF((std.ParamPair*)_Other);
        *(int*)self = *(int*)_Other;
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
    }

    /// <summary>
    /// Returns _Arg unchanged; the same holds for the identity helpers that follow.
    /// </summary>
    internal static unsafe BLK_TYPE_ELEM** IdentityTypeElemRef(BLK_TYPE_ELEM** _Arg)
    {
        BLK_TYPE_ELEM** result = _Arg;
        return result;
    }

    internal static unsafe SCH_SEND_ELEM** IdentitySendElemRef(SCH_SEND_ELEM** _Arg)
    {
        SCH_SEND_ELEM** result = _Arg;
        return result;
    }

    internal static unsafe std.PairHolder2* IdentityPairRef(std.PairHolder2* _Arg)
    {
        std.PairHolder2* result = _Arg;
        return result;
    }

    internal static unsafe std.HolderRef* IdentityHolderRef(std.HolderRef* _Arg)
    {
        std.HolderRef* result = _Arg;
        return result;
    }

    internal static unsafe P_BLOCK_CMD** IdentityCommandRef(P_BLOCK_CMD** _Arg)
    {
        P_BLOCK_CMD** result = _Arg;
        return result;
    }

    internal static unsafe std.NodeHandle* IdentityNodeHandle(std.NodeHandle* _Arg)
    {
        std.NodeHandle* result = _Arg;
        return result;
    }

    /// <summary>
    /// Appends a command pointer. Spare capacity (last differs from end) goes to EmplaceBlockCmd,
    /// while a full vector goes to EmplaceBlockCmdReallocate with last as the insert position.
    /// </summary>
    internal static unsafe P_BLOCK_CMD** AppendCommand(std.BlockCmdVector* self, P_BLOCK_CMD** value)
    {
        P_BLOCK_CMD** result;
        P_BLOCK_CMD*** last;
        std.BlockCmdVectorBase* data = (std.BlockCmdVectorBase*)self;
        last = (P_BLOCK_CMD***)((nint)data + 4);
        if (*last != *(P_BLOCK_CMD***)((nint)data + 8))
        {
            result = EmplaceBlockCmd(self, GetBlockCmdIterator(value));
        }
        else
        {
            int where;
            P_BLOCK_CMD** argument;
            argument = GetBlockCmdIterator(value);
            where = *(int*)last;
            result = EmplaceBlockCmdReallocate(self, where, argument);
        }
        return result;
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal static unsafe std.BlockCmdAllocator* IdentityCommandList(std.BlockCmdAllocator* _Arg)
    {
        std.BlockCmdAllocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// Stores the slot pointer found at _New_val into *_Val and returns the old one.
    /// </summary>
    internal static unsafe P_BLOCK_CMD** ExchangeCommand(P_BLOCK_CMD*** _Val, void** _New_val)
    {
        P_BLOCK_CMD** previous;
        P_BLOCK_CMD** current = *_Val;
        *_Val = *(P_BLOCK_CMD***)_New_val;
        previous = current;
        return previous;
    }

    /// <summary>
    /// The allocator only passes through GetBlockCmdAllocatorIdentity. End, last and first are
    /// dereferenced from their iterators, and InitializeCommandRange stores them at offsets 0, 4
    /// and 8.
    /// </summary>
    internal static unsafe std.BlockCmdAllocatorBase* EmplaceCommandRange(std.BlockCmdAllocatorBase* self, std._One_then_variadic_args_t tag, std.BlockCmdAllocator* _Val1, P_BLOCK_CMD*** firstArg, P_BLOCK_CMD*** lastArg, P_BLOCK_CMD*** endArg)
    {
        GetBlockCmdAllocatorIdentity(_Val1);
        P_BLOCK_CMD** first;
        P_BLOCK_CMD** last;
        P_BLOCK_CMD** end = *GetBlockCmdIteratorRef(endArg);
        last = *GetBlockCmdIteratorRef(lastArg);
        first = *GetBlockCmdIteratorRef(firstArg);
        InitializeCommandRange((std.BlockCmdVectorBase*)self, first, last, end);
        return self;
    }

    /// <summary>
    /// Default state: IdentityCommandHandle returns the allocator view, and ClearCommandRange
    /// zeroes all three pointers.
    /// </summary>
    internal static unsafe std.BlockCmdAllocatorBase* DefaultConstructCommands(std.BlockCmdAllocatorBase* self, std._Zero_then_variadic_args_t tag)
    {
        IdentityCommandHandle((std.BlockCmdAllocator*)self);
        ClearCommandRange((std.BlockCmdVectorBase*)self);
        return self;
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal static unsafe P_ELEM** IdentityElemRef(P_ELEM** _Arg)
    {
        P_ELEM** result = _Arg;
        return result;
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal static unsafe P_BLOCK** IdentityBlockRef(P_BLOCK** _Arg)
    {
        P_BLOCK** result = _Arg;
        return result;
    }

    /// <summary>
    /// Walks [_First, _Last) in 44-byte steps, passing each element to DestroyExtenderActionBuffer.
    /// Equal pointers mean no iterations. The loop stops only on exact equality, so the distance
    /// must be a multiple of 44.
    /// </summary>
    internal static unsafe void CopyParamsRange(ExtenderActionParameters* _First, ExtenderActionParameters* _Last, std.ExtenderAllocator* _Al)
    {
        while ((nint)_First != (nint)_Last)
        {
            DestroyExtenderActionBuffer(_Al, GetExtenderActionPointer(_First));
            _First = (ExtenderActionParameters*)((nint)_First + 44);
        }
    }

    /// <summary>
    /// Same walk in 80-byte steps, handing each JSON value to DestroyJsonValue. The distance must
    /// be a multiple of 80 for the loop to end.
    /// </summary>
    internal static unsafe void CopyValuesRange(JSON.Value* _First, JSON.Value* _Last, std.DequeAllocator* _Al)
    {
        while ((nint)_First != (nint)_Last)
        {
            DestroyJsonValue(_Al, GetJsonValuePointer(_First));
            _First = (JSON.Value*)((nint)_First + 80);
        }
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.AllocatorBase2* IdentityIteratorRef(std.AllocatorBase2* _Val)
    {
        std.AllocatorBase2* result = _Val;
        return result;
    }

    /// <summary>
    /// Returns _Val unchanged.
    /// </summary>
    internal static unsafe std.NativeBufferBase* IdentityPtrRef(std.NativeBufferBase* _Val)
    {
        std.NativeBufferBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    internal static unsafe void NoOpSwapLink(std.ChunkAllocator* _Left, std.ChunkAllocator* _Right)
    {
    }

    internal static unsafe std.NativeBufferBase* IdentityPtrHandle(std.NativeBufferBase* _Val)
    {
        std.NativeBufferBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Only passes _Right through IdentityLinkRef; _Left is not written.
    /// </summary>
    internal static unsafe void ForwardMoveLink(std.ChunkAllocator* _Left, std.ChunkAllocator* _Right)
    {
        IdentityLinkRef(_Right);
    }

    internal static unsafe std.ChunkAllocator* IdentityLinkRef(std.ChunkAllocator* _Arg)
    {
        std.ChunkAllocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// Touches the allocator handle, then constructs the record pair in place with the one-arg tag
    /// copied from tagArg and the record allocator from recordArg.
    /// </summary>
    internal static unsafe std.RangeNode* EmplaceRangeLink(std.RangeNode* self, std._One_then_variadic_args_t tag, std.AllocatorHandle* _Val1, std._One_then_variadic_args_t* tagArg, std.ChunkAllocator* recordArg)
    {
        GetAllocatorHandle(_Val1);
        std.ChunkAllocator* record;
        record = GetRecordAllocatorIdentity(recordArg);
        ConstructWithRecord((std.ConstructibleRecordPair*)self, *IdentityOneTag(tagArg), record);
        return self;
    }

    /// <summary>
    /// Touches a copy of the handle, then constructs an empty record pair using the zero-args tag
    /// read from tagArg.
    /// </summary>
    internal static unsafe std.RangeNode* EmplaceDefaultRange(std.RangeNode* self, std._One_then_variadic_args_t tag, std.AllocatorHandle* _Val1, std._Zero_then_variadic_args_t* tagArg)
    {
        GetAllocatorHandleCopy(_Val1);
        ConstructEmptyRecord((std.ConstructibleRecordPair*)self, *IdentityZeroTag(tagArg));
        return self;
    }

    /// <summary>
    /// Same walk in 56-byte steps, handing each column info to DestroyColumnInfoBuffer. The
    /// distance must be a multiple of 56.
    /// </summary>
    internal static unsafe void CopyColumnsRange(COLUMN_INFO* _First, COLUMN_INFO* _Last, std.ColumnStore* _Al)
    {
        while ((nint)_First != (nint)_Last)
        {
            DestroyColumnInfoBuffer(_Al, GetColumnInfoPointer(_First));
            _First = (COLUMN_INFO*)((nint)_First + 56);
        }
    }

    /// <summary>
    /// Has an empty body, so ReleaseCommandStorage's destroy step does nothing before the buffer is
    /// freed.
    /// </summary>
    internal static unsafe void DestroyCommandRange(P_BLOCK_CMD** _First, P_BLOCK_CMD** _Last, std.BlockCmdAllocator* _Al)
    {
    }

    /// <summary>
    /// Returns self without reading other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ExtenderAllocator* MoveConstructParams(std.ExtenderAllocator* self, std.ExtenderAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Returns self without reading other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.BlockCmdAllocator* MoveConstructCommands(std.BlockCmdAllocator* self, std.BlockCmdAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Treats a zero first word as nothing to free; any non-zero word is passed to FreeObject.
    /// </summary>
    internal static unsafe void FreeIfAllocated(std.BitHandle* self)
    {
        if (*(int*)self != 0)
        {
            FreeObject(*(int*)self);
        }
    }

    /// <summary>
    /// A non-zero first word is read as a state-stack pointer and passed to ClearVector; zero skips
    /// the call.
    /// </summary>
    internal static unsafe void FreeIfAllocatedAlt(std.BitHandleAlt* self)
    {
        if (*(int*)self != 0)
        {
            ClearVector(*(std.ObjectBuilderStackBase**)self);
        }
    }

    /// <summary>
    /// Copies the word at offset 4 into offset 0, so the start catches up with the current
    /// position, and returns that position.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingBuilderStateStruct* AdvanceHead(std.ParsingStateVector* self)
    {
        *(int*)self = *(int*)((nint)self + 4);
        JSON.ParsingBuilder.ParsingBuilderStateStruct* head = *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)self + 4);
        return head;
    }

    /// <summary>
    /// Passes the start at offset 0, the current position at offset 4 and the allocator at offset 8
    /// to DestroyStateRange.
    /// </summary>
    internal static unsafe void DestroyRange(std.ParsingStateVector* self)
    {
        DestroyStateRange(*(JSON.ParsingBuilder.ParsingBuilderStateStruct**)self, *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)self + 4), *(std.Allocator**)((nint)self + 8));
    }

    /// <summary>
    /// Starts with an empty range: both the start and the current position are _Dest, and the
    /// allocator goes at offset 8, the layout DestroyRange and AdvanceHead read.
    /// </summary>
    internal static unsafe std.ParsingStateVector* InitializeRange(std.ParsingStateVector* self, JSON.ParsingBuilder.ParsingBuilderStateStruct* _Dest, std.Allocator* _Al_)
    {
        *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)self = _Dest;
        *(JSON.ParsingBuilder.ParsingBuilderStateStruct**)((nint)self + 4) = _Dest;
        *(std.Allocator**)((nint)self + 8) = _Al_;
        return self;
    }

    /// <summary>
    /// Stores first, last and end at offsets 0, 4 and 8, matching what ReleaseCommandStorage and
    /// AppendCommand read.
    /// </summary>
    internal static unsafe std.BlockCmdVectorBase* InitializeCommandRange(std.BlockCmdVectorBase* self, P_BLOCK_CMD** _First, P_BLOCK_CMD** _Last, P_BLOCK_CMD** _End)
    {
        *(P_BLOCK_CMD***)self = _First;
        *(P_BLOCK_CMD***)((nint)self + 4) = _Last;
        *(P_BLOCK_CMD***)((nint)self + 8) = _End;
        return self;
    }

    /// <summary>
    /// Zeroes all three pointers. ReleaseCommandStorage then sees a null first pointer and frees
    /// nothing.
    /// </summary>
    internal static unsafe std.BlockCmdVectorBase* ClearCommandRange(std.BlockCmdVectorBase* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Returns self unchanged; DefaultConstructCommands calls it before clearing the range.
    /// </summary>
    internal static unsafe std.BlockCmdAllocator* IdentityCommandHandle(std.BlockCmdAllocator* self)
    {
        return self;
    }
}
