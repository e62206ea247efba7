/*
 * Connects native wrapper structs to managed state-tree objects and supplies the native helpers
 * around them. Each wrapper keeps, at offset 4, the address of a small handle cell whose first 4
 * bytes hold a GCHandle value cast to int; the Set*Handle methods fill that cell and the
 * *FromHandle methods turn it back into the managed object. Two vectors of 4-byte pointer slots,
 * the value and space vectors, share one layout: begin at offset 0, last at offset 4 and end at
 * offset 8. Append, emplace, grow and reallocate helpers work on that layout, and slot lists track
 * partly built ranges. The remaining methods compare, copy or reset fixed-layout native records
 * for stream descriptions, connect infos and response headers.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
    /// <summary>
    /// Empties the rows of the matrix the wrapper points to. It reads the handle cell address from
    /// the wrapper and resolves it to the managed matrix with MatrixFromHandle. A wrapper with no
    /// handle returns without doing anything.
    /// </summary>
    internal static unsafe void ClearMatrixRows(StateTreeWrapper.StateTreeMatrixWp* matrixWp)
    {
        StateTree.StateTreeSpace.IStateTreeMatrix iStateTreeMatrix;
        // A zero at wrapper offset 4 means no handle cell is attached. Returning here keeps
        // MatrixFromHandle from reading through a null cell.
        if (*(int*)((nint)matrixWp + 4) == 0)
        {
            return;
        }
        MatrixHandle* ptr = (MatrixHandle*)*(int*)((nint)matrixWp + 4);
        if (ptr == null)
        {
            return;
        }

        // MatrixFromHandle reads the GCHandle value stored in the cell, not the cell address
        // itself, so the cell must have been filled by SetMatrixHandle first.
        iStateTreeMatrix = @Module1.MatrixFromHandle(ptr);
        iStateTreeMatrix.ClearRows();
    }

    /// <summary>
    /// Follows the same wrapper-to-cell-to-object path as ClearMatrixRows but calls ClearAll on the
    /// matrix instead of ClearRows.
    /// </summary>
    internal static unsafe void ClearMatrixAll(StateTreeWrapper.StateTreeMatrixWp* matrixWp)
    {
        StateTree.StateTreeSpace.IStateTreeMatrix iStateTreeMatrix;
        if (*(int*)((nint)matrixWp + 4) == 0)
        {
            return;
        }

        MatrixHandle* ptr = (MatrixHandle*)*(int*)((nint)matrixWp + 4);
        if (ptr == null)
        {
            return;
        }

        iStateTreeMatrix = @Module1.MatrixFromHandle(ptr);
        iStateTreeMatrix.ClearAll();
    }

    /// <summary>
    /// Reports whether the log behind the wrapper contains a row with the given key. A wrapper with
    /// no handle cell reports false rather than throwing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LogKeyExists(StateTreeWrapper.StateTreeLogWp* logWp, NativeText.AtlStringData* key)
    {
        if (*(int*)((nint)logWp + 4) == 0)
        {
            return false;
        }
        LogHandle* ptr = (LogHandle*)*(int*)((nint)logWp + 4);
        if (ptr == null)
        {
            return false;
        }

        StateTree.StateTreeSpace.IStateTreeLog iStateTreeLog = @Module1.LogFromHandle(ptr);
        // The log object is reached only through IStateTreeMatrix, so this cast throws
        // InvalidCastException if the object does not also implement that interface. new
        // string(char*) copies characters up to the first null, so the native key text must be
        // null-terminated.
        return ((StateTree.StateTreeSpace.IStateTreeMatrix)iStateTreeLog).KeyExists(new string(@Module1.GetStringChars((NativeText.AtlStringCharBuffer*)key)));
    }

    /// <summary>
    /// Removes the row with the given key from the log behind the wrapper. It uses the same zero
    /// check, cell lookup and matrix cast as LogKeyExists, and a wrapper without a handle is
    /// ignored.
    /// </summary>
    internal static unsafe void LogDeleteRow(StateTreeWrapper.StateTreeLogWp* logWp, NativeText.AtlStringData* key)
    {
        if (*(int*)((nint)logWp + 4) == 0)
        {
            return;
        }
        LogHandle* ptr = (LogHandle*)*(int*)((nint)logWp + 4);
        if (ptr == null)
        {
            return;
        }

        StateTree.StateTreeSpace.IStateTreeLog iStateTreeLog = @Module1.LogFromHandle(ptr);
        ((StateTree.StateTreeSpace.IStateTreeMatrix)iStateTreeLog).DeleteRow(new string(@Module1.GetStringChars((NativeText.AtlStringCharBuffer*)key)));
    }

    /// <summary>
    /// Clears the rows of the wrapped log through its IStateTreeMatrix view and does nothing when
    /// the wrapper has no handle cell.
    /// </summary>
    internal static unsafe void ClearLogRows(StateTreeWrapper.StateTreeLogWp* logWp)
    {
        if (*(int*)((nint)logWp + 4) == 0)
        {
            return;
        }
        LogHandle* ptr = (LogHandle*)*(int*)((nint)logWp + 4);
        if (ptr == null)
        {
            return;
        }

        StateTree.StateTreeSpace.IStateTreeLog iStateTreeLog = @Module1.LogFromHandle(ptr);
        ((StateTree.StateTreeSpace.IStateTreeMatrix)iStateTreeLog).ClearRows();
    }

    /// <summary>
    /// Like ClearLogRows but calls ClearAll. It needs the same condition: the log object must
    /// implement IStateTreeMatrix.
    /// </summary>
    internal static unsafe void ClearLogAll(StateTreeWrapper.StateTreeLogWp* logWp)
    {
        if (*(int*)((nint)logWp + 4) == 0)
        {
            return;
        }

        LogHandle* ptr = (LogHandle*)*(int*)((nint)logWp + 4);
        if (ptr == null)
        {
            return;
        }

        StateTree.StateTreeSpace.IStateTreeLog iStateTreeLog = @Module1.LogFromHandle(ptr);
        ((StateTree.StateTreeSpace.IStateTreeMatrix)iStateTreeLog).ClearAll();
    }

    /// <summary>
    /// Returns the static WMI flag of WmiStateTreeExtender, marshalled to native callers as a
    /// single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetWmiEnabled()
    {
        return StateTree.WMISpace.WmiStateTreeExtender.IsWmiEnable;
    }

    /// <summary>
    /// Appends one value-wrapper pointer slot to the vector. The identity call passes _Val on
    /// unchanged, and AppendValueSlot decides between an in-place emplace and a reallocation.
    /// </summary>
    internal static unsafe void AssignValueSlots(ValueSlotVector* pArr, StateTreeWrapper.StateTreeValueWp** _Val)
    {
        @Module1.AppendValueSlot(pArr, @Module1.ValueSlotIdentity(_Val));
    }

    /// <summary>
    /// Turns a value handle cell back into its managed object by reading the 4-byte GCHandle value.
    /// GCHandle.FromIntPtr throws InvalidOperationException for a zero value, and the cast throws
    /// if the target is some other type. A null target gives null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe StateTree.StateTreeSpace.IStateTreeValue ValueFromHandle(ValueHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        return (StateTree.StateTreeSpace.IStateTreeValue)gCHandle.Target;
    }

    /// <summary>
    /// GCHandle.Alloc makes a normal handle, which keeps t alive and reachable until the handle is
    /// freed. The handle's IntPtr is stored as a 4-byte int in the first field of the cell, and the
    /// cell pointer is returned so the call can be chained.
    /// </summary>
    internal static unsafe ValueHandle* SetValueHandle(ValueHandle* handle, StateTree.StateTreeSpace.IStateTreeValue t)
    {
        IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)handle = (int)ptr.ToPointer();
        return handle;
    }

    /// <summary>
    /// Appends one space-wrapper pointer slot. It mirrors AssignValueSlots over the space vector.
    /// </summary>
    internal static unsafe void AssignSpaceSlots(SpaceSlotVector* pArr, StateTreeWrapper.StateTreeSpaceWp** _Val)
    {
        @Module1.AppendSpaceSlot(pArr, @Module1.SpaceSlotIdentity(_Val));
    }

    /// <summary>
    /// Log counterpart of ValueFromHandle. LogKeyExists, LogDeleteRow, ClearLogRows and ClearLogAll
    /// all reach their object through this method.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe StateTree.StateTreeSpace.IStateTreeLog LogFromHandle(LogHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        return (StateTree.StateTreeSpace.IStateTreeLog)gCHandle.Target;
    }

    /// <summary>
    /// Stores a new normal GCHandle for the log in the cell. Each call allocates a fresh handle,
    /// whatever value the cell held before.
    /// </summary>
    internal static unsafe LogHandle* SetLogHandle(LogHandle* handle, StateTree.StateTreeSpace.IStateTreeLog t)
    {
        IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)handle = (int)ptr.ToPointer();
        return handle;
    }

    /// <summary>
    /// Resolves a matrix handle cell for ClearMatrixRows and ClearMatrixAll. It throws
    /// InvalidOperationException when the stored value is zero.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe StateTree.StateTreeSpace.IStateTreeMatrix MatrixFromHandle(MatrixHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        return (StateTree.StateTreeSpace.IStateTreeMatrix)gCHandle.Target;
    }

    internal static unsafe MatrixHandle* SetMatrixHandle(MatrixHandle* handle, StateTree.StateTreeSpace.IStateTreeMatrix t)
    {
        IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)handle = (int)ptr.ToPointer();
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe StateTree.StateTreeSpace.IStateTreeObject ObjectFromHandle(ObjectHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        return (StateTree.StateTreeSpace.IStateTreeObject)gCHandle.Target;
    }

    internal static unsafe ObjectHandle* SetObjectHandle(ObjectHandle* handle, StateTree.StateTreeSpace.IStateTreeObject t)
    {
        IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)handle = (int)ptr.ToPointer();
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe StateTree.StateTreeSpace.IStateTreeChange ChangeFromHandle(ChangeHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        return (StateTree.StateTreeSpace.IStateTreeChange)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe StateTree.StateTreeSpace.IStateTreeNode NodeFromHandle(NodeHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        return (StateTree.StateTreeSpace.IStateTreeNode)gCHandle.Target;
    }

    /// <summary>
    /// Frees the node's GCHandle, which lets the garbage collector reclaim the node object, and
    /// then zeroes the cell. After this, NodeFromHandle on the same cell throws, because FromIntPtr
    /// rejects a zero value.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeNodeHandle(NodeHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        gCHandle.Free();
        *(int*)_this = 0;
    }

    /// <summary>
    /// Fills a node cell that FreeNodeHandle can later release. Of the handle kinds in this file,
    /// only node handles have a matching free method here.
    /// </summary>
    internal static unsafe NodeHandle* SetNodeHandle(NodeHandle* handle, StateTree.StateTreeSpace.IStateTreeNode t)
    {
        IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)handle = (int)ptr.ToPointer();
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe StateTree.StateTreeSpace.IStateTreeSpace SpaceFromHandle(SpaceHandle* _this)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
        return (StateTree.StateTreeSpace.IStateTreeSpace)gCHandle.Target;
    }

    internal static unsafe SpaceHandle* SetSpaceHandle(SpaceHandle* handle, StateTree.StateTreeSpace.IStateTreeSpace t)
    {
        IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)handle = (int)ptr.ToPointer();
        return handle;
    }

    /// <summary>
    /// Fills result by passing it, typed as RangeVectorStorage, to CopyRangeCore together with the
    /// source and allocator. It returns result so the call can be used as an expression.
    /// </summary>
    internal static unsafe RangeVector* CopyRangeToVector(RangeVector* result, RangeSource* source, RangeAllocator* allocator)
    {
        @Module1.CopyRangeCore((RangeVectorStorage*)result, source, allocator);
        return result;
    }

    /// <summary>
    /// Returns _Val unchanged through ForwardValuePointer. No copy is made.
    /// </summary>
    internal static unsafe ValueVectorReference* ForwardValueVector(ValueVectorReference* _Val)
    {
        ValueVectorReference* result = @Module1.ForwardValuePointer(_Val);
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeValueWp** ValueSlotIdentity(StateTreeWrapper.StateTreeValueWp** _Arg)
    {
        StateTreeWrapper.StateTreeValueWp** result = _Arg;
        return result;
    }

    /// <summary>
    /// Appends one slot. When last differs from end there is spare capacity and the value is built
    /// in place. Otherwise the vector is full and EmplaceValueReallocate receives the insertion
    /// position.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeValueWp** AppendValueSlot(ValueSlotVector* _this, StateTreeWrapper.StateTreeValueWp** _Val)
    {
        StateTreeWrapper.StateTreeValueWp** result;
        ValueVectorData* data = (ValueVectorData*)_this;
        StateTreeWrapper.StateTreeValueWp*** last = (StateTreeWrapper.StateTreeValueWp***)((nint)data + 4);
        // Offsets 4 and 8 hold the last and end pointers. Equal pointers mean size has reached
        // capacity; an empty, never-allocated vector with both pointers zero also takes the
        // reallocation path.
        if (*(int*)last != *(int*)((nint)data + 8))
        {
            result = @Module1.EmplaceValueSlot(_this, @Module1.ValueSlotPointer(_Val));
        }
        else
        {
            int position;
            StateTreeWrapper.StateTreeValueWp** ppStateTreeValueWp = @Module1.ValueSlotPointer(_Val);
            // The position passed on is the raw address in last, the slot just past the final
            // element. It is not an index.
            position = *(int*)last;
            result = @Module1.EmplaceValueReallocate(_this, position, ppStateTreeValueWp);
        }
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** SpaceSlotIdentity(StateTreeWrapper.StateTreeSpaceWp** _Arg)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = _Arg;
        return result;
    }

    /// <summary>
    /// Same decision as AppendValueSlot over the space vector: emplace when last differs from end,
    /// otherwise reallocate at the address held in last.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** AppendSpaceSlot(SpaceSlotVector* _this, StateTreeWrapper.StateTreeSpaceWp** _Val)
    {
        StateTreeWrapper.StateTreeSpaceWp** result;
        SpaceVectorData* data = (SpaceVectorData*)_this;
        StateTreeWrapper.StateTreeSpaceWp*** last = (StateTreeWrapper.StateTreeSpaceWp***)((nint)data + 4);
        if (*(int*)last != *(int*)((nint)data + 8))
        {
            result = @Module1.EmplaceSpaceSlot(_this, @Module1.SpaceSlotPointer(_Val));
        }
        else
        {
            int position;
            StateTreeWrapper.StateTreeSpaceWp** _Val2 = @Module1.SpaceSlotPointer(_Val);
            position = *(int*)last;
            result = @Module1.EmplaceSpaceReallocate(_this, position, _Val2);
        }
        return result;
    }

    internal static unsafe ValueVectorReference* ForwardValuePointer(ValueVectorReference* _Val)
    {
        ValueVectorReference* result = _Val;
        return result;
    }

    internal static unsafe RangeAllocator* ForwardAllocatorPointer(RangeAllocator* _Val)
    {
        RangeAllocator* result = _Val;
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeValueWp** ValueSlotPointer(StateTreeWrapper.StateTreeValueWp** _Arg)
    {
        StateTreeWrapper.StateTreeValueWp** result = _Arg;
        return result;
    }

    /// <summary>
    /// Builds the new slot at the address in last and returns that address. It then moves last
    /// forward by 4 bytes, one pointer slot. The caller must already have checked that last is
    /// below end.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeValueWp** EmplaceValueSlot(ValueSlotVector* _this, StateTreeWrapper.StateTreeValueWp** _Val)
    {
        StateTreeWrapper.StateTreeValueWp** wrapped;
        ValueVectorData* data = (ValueVectorData*)_this;
        StateTreeWrapper.StateTreeValueWp*** last = (StateTreeWrapper.StateTreeValueWp***)((nint)data + 4);
        StateTreeWrapper.StateTreeValueWp** wrapped2 = @Module1.ValueSlotPointer(_Val);
        // The 4-byte pointer value read from _Val is written into the uninitialised slot at last,
        // using the address that @new returns for it.
        @Module1.ConstructValueSlot((StateTreeWrapper.StateTreeValueWp**)*(int*)last, wrapped2);
        @Module1.CopyValueSlots(_this, (StateTreeWrapper.StateTreeValueWp**)*(int*)last, (StateTreeWrapper.StateTreeValueWp**)*(int*)last);
        // The slot address is saved before last moves, so the caller gets the element that was
        // just built and not the next free slot.
        wrapped = (StateTreeWrapper.StateTreeValueWp**)*(int*)last;
        *(int*)last = *(int*)last + 4;
        return wrapped;
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** SpaceSlotPointer(StateTreeWrapper.StateTreeSpaceWp** _Arg)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = _Arg;
        return result;
    }

    /// <summary>
    /// Space-vector counterpart of EmplaceValueSlot. It constructs at last, returns that slot and
    /// advances last by 4 bytes.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** EmplaceSpaceSlot(SpaceSlotVector* _this, StateTreeWrapper.StateTreeSpaceWp** _Val)
    {
        StateTreeWrapper.StateTreeSpaceWp** wrapped;
        SpaceVectorData* data = (SpaceVectorData*)_this;
        StateTreeWrapper.StateTreeSpaceWp*** _Ptr = (StateTreeWrapper.StateTreeSpaceWp***)((nint)data + 4);
        StateTreeWrapper.StateTreeSpaceWp** wrapped2 = @Module1.SpaceSlotPointer(_Val);
        @Module1.ConstructSpaceSlot((StateTreeWrapper.StateTreeSpaceWp**)*(int*)_Ptr, wrapped2);
        @Module1.CopySpaceSlots(_this, (StateTreeWrapper.StateTreeSpaceWp**)*(int*)_Ptr, (StateTreeWrapper.StateTreeSpaceWp**)*(int*)_Ptr);
        wrapped = (StateTreeWrapper.StateTreeSpaceWp**)*(int*)_Ptr;
        *(int*)_Ptr = *(int*)_Ptr + 4;
        return wrapped;
    }

    /// <summary>
    /// Returns the vector's own address retyped as its allocator, so this allocator keeps no state
    /// apart from the vector.
    /// </summary>
    internal static unsafe ValueSlotAllocator* ValueVectorAllocator(ValueSlotVector* vector)
    {
        ValueSlotAllocator* result2 = @Module1.ValueAllocatorCast((ValueAllocatorSource*)vector);
        return result2;
    }

    internal static unsafe void CopyValueSlots(ValueSlotVector* _this, StateTreeWrapper.StateTreeValueWp** first, StateTreeWrapper.StateTreeValueWp** last)
    {
    }

    /// <summary>
    /// Releases the old buffer and adopts _Newvec. The begin, last and end fields are rebuilt from
    /// the new size and capacity. For example, a new buffer at A with size 3 and capacity 6 gets
    /// last = A+12 and end = A+24. The vector owns _Newvec afterwards.
    /// </summary>
    internal static unsafe void ReallocateValueVector(ValueSlotVector* _this, StateTreeWrapper.StateTreeValueWp** _Newvec, uint _Newsize, uint _Newcapacity)
    {
        ValueSlotAllocator* result = @Module1.ValueVectorAllocator(_this);
        ValueVectorData* data = (ValueVectorData*)_this;
        StateTreeWrapper.StateTreeValueWp*** ptr = (StateTreeWrapper.StateTreeValueWp***)data;
        StateTreeWrapper.StateTreeValueWp*** ptr2 = (StateTreeWrapper.StateTreeValueWp***)((nint)data + 4);
        StateTreeWrapper.StateTreeValueWp*** ptr3 = (StateTreeWrapper.StateTreeValueWp***)((nint)data + 8);
        // Iterators are orphaned before any pointer changes, while the container still describes
        // the old buffer.
        @Module1.OrphanIterators((_Container_base0*)data);
        if (*(int*)ptr != 0)
        {
            @Module1.DestroyValueRange((StateTreeWrapper.StateTreeValueWp**)*(int*)ptr, (StateTreeWrapper.StateTreeValueWp**)*(int*)ptr2, result);
            // The old capacity in slots is (end - begin) >> 2. For a 24-byte buffer this gives 6
            // slots, which DeallocateValues turns back into 24 bytes. This must happen before
            // begin is overwritten, or the old address is lost.
            @Module1.DeallocateValues(result, (StateTreeWrapper.StateTreeValueWp**)*(int*)ptr, (uint)(*(int*)ptr3 - *(int*)ptr >> 2));
        }
        *(int*)ptr = (int)_Newvec;
        *(int*)ptr2 = (int)((nint)_Newvec + (int)_Newsize * 4);
        *(int*)ptr3 = (int)((nint)_Newvec + (int)_Newcapacity * 4);
    }

    /// <summary>
    /// Picks the next capacity as current plus half, but never less than _Newsize. For example, a
    /// current value of 10 gives 15; with _Newsize 11 the result is 15, and with _Newsize 20 it is
    /// 20. The current value comes from ValueVectorSize.
    /// </summary>
    internal static unsafe uint GrowValueCapacity(ValueSlotVector* _this, uint _Newsize)
    {
        uint result;
        uint num = @Module1.ValueVectorSize(_this);
        uint num3;
        uint num4 = @Module1.ValueVectorMaxSize(_this);
        // Writing the test as num > max - num/2 instead of num + num/2 > max keeps the unsigned
        // sum from wrapping. When growth would pass the maximum, the maximum itself is returned.
        if (num > num4 - num / 2u)
        {
            result = num4;
        }
        else
        {
            num3 = num + num / 2u;
            if (num3 < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = num3;
            }
        }
        return result;
    }

    /// <summary>
    /// Frees a slot buffer. Each slot is 4 bytes, so a count of 6 frees 24 bytes through
    /// DeallocateBytes. The count must match the one the buffer was allocated with.
    /// </summary>
    internal static unsafe void DeallocateValues(ValueSlotAllocator* _this, StateTreeWrapper.StateTreeValueWp** _Ptr, uint _Count)
    {
        @Module1.DeallocateBytes((void*)_Ptr, _Count * 4u);
    }

    internal static unsafe SpaceSlotAllocator* SpaceVectorAllocator(SpaceSlotVector* vector)
    {
        SpaceSlotAllocator* result2 = @Module1.SpaceAllocatorCast((SpaceAllocatorSource*)vector);
        return result2;
    }

    internal static unsafe void CopySpaceSlots(SpaceSlotVector* _this, StateTreeWrapper.StateTreeSpaceWp** first, StateTreeWrapper.StateTreeSpaceWp** last)
    {
    }

    /// <summary>
    /// Space-vector counterpart of ReallocateValueVector, with the same order: orphan iterators,
    /// destroy and free the old buffer if begin is non-zero, then set begin, last and end from the
    /// new buffer.
    /// </summary>
    internal static unsafe void ReallocateSpaceVector(SpaceSlotVector* _this, StateTreeWrapper.StateTreeSpaceWp** _Newvec, uint _Newsize, uint _Newcapacity)
    {
        SpaceSlotAllocator* result = @Module1.SpaceVectorAllocator(_this);
        SpaceVectorData* data = (SpaceVectorData*)_this;
        StateTreeWrapper.StateTreeSpaceWp*** ptr = (StateTreeWrapper.StateTreeSpaceWp***)data;
        StateTreeWrapper.StateTreeSpaceWp*** ptr2 = (StateTreeWrapper.StateTreeSpaceWp***)((nint)data + 4);
        StateTreeWrapper.StateTreeSpaceWp*** ptr3 = (StateTreeWrapper.StateTreeSpaceWp***)((nint)data + 8);
        @Module1.OrphanIterators((_Container_base0*)data);
        if (*(int*)ptr != 0)
        {
            @Module1.DestroySpaceRange((StateTreeWrapper.StateTreeSpaceWp**)*(int*)ptr, (StateTreeWrapper.StateTreeSpaceWp**)*(int*)ptr2, result);
            @Module1.DeallocateSpaces(result, (StateTreeWrapper.StateTreeSpaceWp**)*(int*)ptr, (uint)(*(int*)ptr3 - *(int*)ptr >> 2));
        }
        *(int*)ptr = (int)_Newvec;
        *(int*)ptr2 = (int)((nint)_Newvec + (int)_Newsize * 4);
        *(int*)ptr3 = (int)((nint)_Newvec + (int)_Newcapacity * 4);
    }

    /// <summary>
    /// Same growth rule as GrowValueCapacity, applied to SpaceVectorSize and SpaceVectorMaxSize:
    /// plus one half, raised to _Newsize if needed, capped at the maximum without unsigned
    /// overflow.
    /// </summary>
    internal static unsafe uint GrowSpaceCapacity(SpaceSlotVector* _this, uint _Newsize)
    {
        uint result;
        uint num = @Module1.SpaceVectorSize(_this);
        uint num3;
        uint num4 = @Module1.SpaceVectorMaxSize(_this);
        if (num > num4 - num / 2u)
        {
            result = num4;
        }
        else
        {
            num3 = num + num / 2u;
            if (num3 < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = num3;
            }
        }
        return result;
    }

    /// <summary>
    /// Frees _Count four-byte space slots starting at _Ptr.
    /// </summary>
    internal static unsafe void DeallocateSpaces(SpaceSlotAllocator* _this, StateTreeWrapper.StateTreeSpaceWp** _Ptr, uint _Count)
    {
        @Module1.DeallocateBytes((void*)_Ptr, _Count * 4u);
    }

    /// <summary>
    /// A pointer retype with no conversion. The allocator address is the address passed in.
    /// </summary>
    internal static unsafe ValueSlotAllocator* ValueAllocatorCast(ValueAllocatorSource* result)
    {
        return (ValueSlotAllocator*)result;
    }

    internal static unsafe ValueSlotAllocator* ValueAllocatorFrom(ValueSlotVector* _this)
    {
        ValueSlotAllocator* result = ValueAllocatorRebind((ValueAllocatorSource*)_this);
        return result;
    }

    /// <summary>
    /// Counts 4-byte slots from the begin pointer to the pointer at offset 8. ReallocateValueVector
    /// sets that pointer to the end of capacity. For example, begin A and offset 8 holding A+24
    /// give 6.
    /// </summary>
    internal static unsafe uint ValueVectorSize(ValueSlotVector* _this)
    {
        ValueVectorData* data = (ValueVectorData*)_this;
        return (uint)(*(int*)((nint)data + 8) - *(int*)data >> 2);
    }

    /// <summary>
    /// Returns the fixed count 1073741823 whatever allocator is passed. The growth helpers treat it
    /// as the ceiling.
    /// </summary>
    internal static unsafe uint ValueAllocatorMaxSize(ValueSlotAllocator* allocator)
    {
        uint result = 1073741823u;
        return result;
    }

    internal static unsafe SpaceSlotAllocator* SpaceAllocatorCast(SpaceAllocatorSource* result)
    {
        return (SpaceSlotAllocator*)result;
    }

    internal static unsafe SpaceSlotAllocator* SpaceAllocatorOf(SpaceSlotVector* _this)
    {
        SpaceSlotAllocator* result = SpaceAllocatorRebind((SpaceAllocatorSource*)_this);
        return result;
    }

    internal static unsafe uint SpaceVectorSize(SpaceSlotVector* _this)
    {
        SpaceVectorData* data = (SpaceVectorData*)_this;
        return (uint)(*(int*)((nint)data + 8) - *(int*)data >> 2);
    }

    internal static unsafe uint SpaceAllocatorMaxSize(SpaceSlotAllocator* allocator)
    {
        uint result = 1073741823u;
        return result;
    }

    internal static unsafe ValueSlotAllocator* ValueAllocatorRebind(ValueAllocatorSource* result)
    {
        ValueSlotAllocator* result2 = (ValueSlotAllocator*)result;
        return result2;
    }

    internal static unsafe SpaceSlotAllocator* SpaceAllocatorRebind(SpaceAllocatorSource* result)
    {
        SpaceSlotAllocator* result2 = (SpaceSlotAllocator*)result;
        return result2;
    }

    internal static unsafe void ConstructValueSlot(StateTreeWrapper.StateTreeValueWp** _Obj, StateTreeWrapper.StateTreeValueWp** _Args)
    {
        *(int*)@Module1.@new(4u, (void*)@Module1.ValueSlotForward(_Obj)) = *(int*)@Module1.ValueSlotPointer(_Args);
    }

    /// <summary>
    /// Reads the requested count through _Count and forwards it to AllocateValueNodes.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeValueWp** AllocateValueSlots(ValueSlotAllocator* _Al, uint* _Count)
    {
        StateTreeWrapper.StateTreeValueWp** result = @Module1.AllocateValueNodes(_Al, (uint)*(int*)_Count);
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeValueWp** ValueSlotAddress(StateTreeWrapper.StateTreeValueWp** _Ptr)
    {
        StateTreeWrapper.StateTreeValueWp** result = _Ptr;
        return result;
    }

    /// <summary>
    /// Like ConstructValueSlot, but takes the allocator explicitly; the allocator is not read.
    /// PushValueNode uses this form.
    /// </summary>
    internal static unsafe void ConstructValueAt(ValueSlotAllocator* allocator, StateTreeWrapper.StateTreeValueWp** _Ptr, StateTreeWrapper.StateTreeValueWp** _Val)
    {
        *(int*)@Module1.@new(4u, (void*)_Ptr) = *(int*)@Module1.ValueSlotPointer(_Val);
    }

    /// <summary>
    /// Loads the slot address stored at _It, one level of indirection below the iterator.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeValueWp** ValueSlotDereference(StateTreeWrapper.StateTreeValueWp*** _It)
    {
        StateTreeWrapper.StateTreeValueWp** result = (StateTreeWrapper.StateTreeValueWp**)*(int*)_It;
        return result;
    }

    internal static unsafe void DestroyValueRange(StateTreeWrapper.StateTreeValueWp** _First, StateTreeWrapper.StateTreeValueWp** _Last, ValueSlotAllocator* _Al)
    {
    }

    internal static unsafe void ConstructSpaceSlot(StateTreeWrapper.StateTreeSpaceWp** _Obj, StateTreeWrapper.StateTreeSpaceWp** _Args)
    {
        *(int*)@Module1.@new(4u, (void*)@Module1.SpaceSlotForward(_Obj)) = *(int*)@Module1.SpaceSlotPointer(_Args);
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** AllocateSpaceSlots(SpaceSlotAllocator* _Al, uint* _Count)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = @Module1.AllocateSpaceNodes(_Al, (uint)*(int*)_Count);
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** SpaceSlotAddress(StateTreeWrapper.StateTreeSpaceWp** _Ptr)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = _Ptr;
        return result;
    }

    internal static unsafe void ConstructSpaceAt(SpaceSlotAllocator* allocator, StateTreeWrapper.StateTreeSpaceWp** _Ptr, StateTreeWrapper.StateTreeSpaceWp** _Val)
    {
        *(int*)@Module1.@new(4u, (void*)_Ptr) = *(int*)@Module1.SpaceSlotPointer(_Val);
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** SpaceSlotDereference(StateTreeWrapper.StateTreeSpaceWp*** _It)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = (StateTreeWrapper.StateTreeSpaceWp**)*(int*)_It;
        return result;
    }

    internal static unsafe void DestroySpaceRange(StateTreeWrapper.StateTreeSpaceWp** _First, StateTreeWrapper.StateTreeSpaceWp** _Last, SpaceSlotAllocator* _Al)
    {
    }

    /// <summary>
    /// Moves the list's first mark up to its current mark and returns current. A later
    /// ClearSpaceList then covers an empty range, so slots built so far are kept.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** ResetSpaceList(SpaceSlotList* _this)
    {
        *(int*)_this = *(int*)((nint)_this + 4);
        StateTreeWrapper.StateTreeSpaceWp** result = (StateTreeWrapper.StateTreeSpaceWp**)*(int*)((nint)_this + 4);
        return result;
    }

    /// <summary>
    /// Passes the range from first to current, and the allocator stored at offset 8, to
    /// DestroySpaceRange. After ResetSpaceList that range is empty.
    /// </summary>
    internal static unsafe void ClearSpaceList(SpaceSlotList* _this)
    {
        @Module1.DestroySpaceRange((StateTreeWrapper.StateTreeSpaceWp**)*(int*)_this, (StateTreeWrapper.StateTreeSpaceWp**)*(int*)((nint)_this + 4), (SpaceSlotAllocator*)*(int*)((nint)_this + 8));
    }

    /// <summary>
    /// Starts a slot list at _Dest with an empty range, first equal to current, and remembers the
    /// allocator for later pushes and clears.
    /// </summary>
    internal static unsafe SpaceSlotList* InitSpaceList(SpaceSlotList* list, StateTreeWrapper.StateTreeSpaceWp** _Dest, SpaceSlotAllocator* _Al_)
    {
        *(int*)list = (int)_Dest;
        *(int*)((nint)list + 4) = (int)_Dest;
        *(int*)((nint)list + 8) = (int)_Al_;
        return list;
    }

    /// <summary>
    /// Value-list counterpart of ResetSpaceList. The slots pushed so far are no longer covered by
    /// ClearValueList.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeValueWp** ResetValueList(ValueSlotList* _this)
    {
        *(int*)_this = *(int*)((nint)_this + 4);
        StateTreeWrapper.StateTreeValueWp** result = (StateTreeWrapper.StateTreeValueWp**)*(int*)((nint)_this + 4);
        return result;
    }

    /// <summary>
    /// Hands the range from first to current and the stored allocator to DestroyValueRange.
    /// </summary>
    internal static unsafe void ClearValueList(ValueSlotList* _this)
    {
        @Module1.DestroyValueRange((StateTreeWrapper.StateTreeValueWp**)*(int*)_this, (StateTreeWrapper.StateTreeValueWp**)*(int*)((nint)_this + 4), (ValueSlotAllocator*)*(int*)((nint)_this + 8));
    }

    /// <summary>
    /// Sets first and current to _Dest and stores the allocator at offset 8, giving the 12-byte
    /// layout that PushValueNode and ClearValueList read.
    /// </summary>
    internal static unsafe ValueSlotList* InitValueList(ValueSlotList* list, StateTreeWrapper.StateTreeValueWp** _Dest, ValueSlotAllocator* _Al_)
    {
        *(int*)list = (int)_Dest;
        *(int*)((nint)list + 4) = (int)_Dest;
        *(int*)((nint)list + 8) = (int)_Al_;
        return list;
    }

    /// <summary>
    /// Requests a buffer sized by ComputeByteSize4 of _Count from AllocateBytes. The allocator
    /// argument is not read.
    /// </summary>
    internal static unsafe StateTreeWrapper.StateTreeValueWp** AllocateValueNodes(ValueSlotAllocator* allocator, uint _Count)
    {
        StateTreeWrapper.StateTreeValueWp** result = (StateTreeWrapper.StateTreeValueWp**)@Module1.AllocateBytes(@Module1.ComputeByteSize4(_Count));
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** AllocateSpaceNodes(SpaceSlotAllocator* allocator, uint _Count)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = (StateTreeWrapper.StateTreeSpaceWp**)@Module1.AllocateBytes(@Module1.ComputeByteSize4(_Count));
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeValueWp** ValueSlotForward(StateTreeWrapper.StateTreeValueWp** _Val)
    {
        StateTreeWrapper.StateTreeValueWp** result = _Val;
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeValueWp** ValueSlotValue(StateTreeWrapper.StateTreeValueWp*** _Val)
    {
        StateTreeWrapper.StateTreeValueWp** result = (StateTreeWrapper.StateTreeValueWp**)*(int*)_Val;
        return result;
    }

    /// <summary>
    /// Builds one slot at the list's current position with the allocator stored in the list, then
    /// advances current by 4 bytes. The range from first to current always covers exactly the slots
    /// pushed since the last reset.
    /// </summary>
    internal static unsafe void PushValueNode(ValueSlotList* list, StateTreeWrapper.StateTreeValueWp** _Val)
    {
        StateTreeWrapper.StateTreeValueWp** value = @Module1.ValueSlotPointer(_Val);
        StateTreeWrapper.StateTreeValueWp** target = @Module1.ValueSlotAddress((StateTreeWrapper.StateTreeValueWp**)*(int*)((nint)list + 4));
        @Module1.ConstructValueAt((ValueSlotAllocator*)*(int*)((nint)list + 8), target, value);
        *(int*)((nint)list + 4) = *(int*)((nint)list + 4) + 4;
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** SpaceSlotForward(StateTreeWrapper.StateTreeSpaceWp** _Val)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = _Val;
        return result;
    }

    internal static unsafe StateTreeWrapper.StateTreeSpaceWp** SpaceSlotValue(StateTreeWrapper.StateTreeSpaceWp*** _Val)
    {
        StateTreeWrapper.StateTreeSpaceWp** result = (StateTreeWrapper.StateTreeSpaceWp**)*(int*)_Val;
        return result;
    }

    /// <summary>
    /// Space-list counterpart of PushValueNode. It constructs at current and then advances it by
    /// one 4-byte slot.
    /// </summary>
    internal static unsafe void PushSpaceNode(SpaceSlotList* list, StateTreeWrapper.StateTreeSpaceWp** _Val)
    {
        StateTreeWrapper.StateTreeSpaceWp** value = @Module1.SpaceSlotPointer(_Val);
        StateTreeWrapper.StateTreeSpaceWp** target = @Module1.SpaceSlotAddress((StateTreeWrapper.StateTreeSpaceWp**)*(int*)((nint)list + 4));
        @Module1.ConstructSpaceAt((SpaceSlotAllocator*)*(int*)((nint)list + 8), target, value);
        *(int*)((nint)list + 4) = *(int*)((nint)list + 4) + 4;
    }

    /// <summary>
    /// Placement form that returns _Where unchanged. It allocates nothing, and size is ignored.
    /// </summary>
    internal static unsafe void* PlacementNew(uint size, void* _Where, ClrPlacement.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* pointer, void* _Where, ClrPlacement.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// True only for a string of exactly one character equal to ch2. For example, "a" against 'a'
    /// gives true, while "ab" gives false even though its first character matches.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FirstCharMatches(NativeText.AtlStringData* str1, [MarshalAs(UnmanagedType.U2)] char ch2)
    {
        // Checking the length first short-circuits, so GetCharAt is never called on an empty
        // string.
        return @Module1.GetStringLength((NativeText.AtlStringCharBuffer*)str1) == 1 && @Module1.GetCharAt((NativeText.AtlStringCharBuffer*)str1, 0) == ch2;
    }

    internal static unsafe void* PlacementNew(uint size, void* _Where, NativePlacement.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Compares the 8-byte field at 0, the string at 8, the 8-byte field at 32 and the string at
    /// 40, in that order. It stops at the first difference, so later string comparisons are skipped
    /// when an earlier field differs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StreamDescriptionEquals(M3U.StreamDescription* _this, M3U.StreamDescription* stream_description)
    {
        return *(long*)_this == *(long*)stream_description
            && @Module1.StringsEqual((NativeString*)((nint)_this + 8), (NativeString*)((nint)stream_description + 8))
            && *(long*)((nint)_this + 32) == *(long*)((nint)stream_description + 32)
            && @Module1.NativeStringsEqual((NativeString*)((nint)_this + 40), (NativeString*)((nint)stream_description + 40));
    }

    /// <summary>
    /// Copy-constructs into result field by field, using the same offsets as
    /// StreamDescriptionEquals. The plain 8-byte fields are copied directly and both strings go
    /// through CopyNativeString. Returns result.
    /// </summary>
    internal static unsafe M3U.StreamDescription* CopyStreamDescription(M3U.StreamDescription* result, M3U.StreamDescription* source)
    {
        *(long*)result = *(long*)source;
        @Module1.CopyNativeString((NativeString*)((nint)result + 8), (NativeString*)((nint)source + 8));
        *(long*)((nint)result + 32) = *(long*)((nint)source + 32);
        @Module1.CopyNativeString((NativeString*)((nint)result + 40), (NativeString*)((nint)source + 40));
        M3U.StreamDescription* result2 = result;
        return result2;
    }

    /// <summary>
    /// Assignment form of CopyStreamDescription. The two strings go through AssignNativeString
    /// instead of CopyNativeString, so result must already hold constructed strings.
    /// </summary>
    internal static unsafe M3U.StreamDescription* AssignStreamDescription(M3U.StreamDescription* result, M3U.StreamDescription* source)
    {
        *(long*)result = *(long*)source;
        @Module1.AssignNativeString((NativeString*)((nint)result + 8), (NativeString*)((nint)source + 8));
        *(long*)((nint)result + 32) = *(long*)((nint)source + 32);
        @Module1.AssignNativeString((NativeString*)((nint)result + 40), (NativeString*)((nint)source + 40));
        M3U.StreamDescription* result2 = result;
        return result2;
    }

    /// <summary>
    /// Returns loader unchanged and does not read source.
    /// </summary>
    internal static unsafe M3U.IHlsMasterLoader* ForwardLoaderPointer(M3U.IHlsMasterLoader* loader, M3U.IHlsMasterLoader* source)
    {
        M3U.IHlsMasterLoader* result = loader;
        return result;
    }

    /// <summary>
    /// Zeroes the 16 bytes of the record as four ints. ResetResponseHeader uses this for the record
    /// embedded at its offset 52.
    /// </summary>
    internal static unsafe void ResetMetaAudioInfo(MetaAudioInfo* info)
    {
        *(int*)info = 0;
        *(int*)((nint)info + 4) = 0;
        *(int*)((nint)info + 8) = 0;
        *(int*)((nint)info + 12) = 0;
    }

    internal static unsafe IReceiverCast* ForwardReceiverCast(IReceiverCast* receiver, IReceiverCast* source)
    {
        IReceiverCast* result = receiver;
        return result;
    }

    /// <summary>
    /// Runs DestroyReceiverCastBase, then frees the 4-byte object only when bit 0 of flag is set. A
    /// flag of 1 or 3 destroys and frees, while 0 only destroys, leaving the memory with the
    /// caller. Other bits are ignored.
    /// </summary>
    internal static unsafe void* DestroyReceiverCast(IReceiverCast* receiver, uint flag)
    {
        @Module1.DestroyReceiverCastBase(receiver);
        if ((flag & 1u) != 0u)
        {
            @Module1.delete((void*)receiver, 4u);
        }
        return (void*)receiver;
    }

    /// <summary>
    /// Compares mount_name with the block at offset 16, the same field that StreamConnectInfoEquals
    /// checks third.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MountNameMatches(StreamConnectInfo* _this, NativeText.NativeBlockKt* mount_name)
    {
        return @Module1.NativeBlocksEqual(mount_name, (NativeText.NativeBlockKt*)((nint)_this + 16));
    }

    /// <summary>
    /// Equal when the int at 0, the blocks at 4 and 16, and the int at 148 all match. The cheap int
    /// test runs first, and the chain stops at the first mismatch.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StreamConnectInfoEquals(StreamConnectInfo* _this, StreamConnectInfo* info)
    {
        return *(int*)info == *(int*)_this
            && @Module1.NativeBlocksEqual((NativeText.NativeBlockKt*)((nint)info + 4), (NativeText.NativeBlockKt*)((nint)_this + 4))
            && @Module1.NativeBlocksEqual((NativeText.NativeBlockKt*)((nint)info + 16), (NativeText.NativeBlockKt*)((nint)_this + 16))
            && *(int*)((nint)info + 148) == *(int*)((nint)_this + 148);
    }

    internal static unsafe StreamCastHelper* ForwardCastHelper(StreamCastHelper* result, StreamCastHelper* source)
    {
        StreamCastHelper* result2 = result;
        return result2;
    }

    internal static unsafe StreamCastHelper* ForwardCastHelperCopy(StreamCastHelper* helper, StreamCastHelper* source)
    {
        StreamCastHelper* result = helper;
        return result;
    }

    /// <summary>
    /// Same zeroing as ResetMetaAudioInfo, but it returns info so it can serve as an initialiser
    /// expression.
    /// </summary>
    internal static unsafe MetaAudioInfo* InitMetaAudioInfo(MetaAudioInfo* info)
    {
        *(int*)info = 0;
        *(int*)((nint)info + 4) = 0;
        *(int*)((nint)info + 8) = 0;
        *(int*)((nint)info + 12) = 0;
        MetaAudioInfo* result = info;
        return result;
    }

    /// <summary>
    /// True when byte 0 of the header is non-zero. ResetResponseHeader clears it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsResponseComplete(ResponseHeader* _this)
    {
        return *(byte*)_this != 0;
    }

    /// <summary>
    /// Reads byte 1 of the header as a flag. ResetResponseHeader sets it back to zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsResponseChunked(ResponseHeader* _this)
    {
        return *(byte*)((nint)_this + 1) != 0;
    }

    /// <summary>
    /// Returns the header to its starting state. It zeroes the flags at 0 and 1, the ints at 4 and
    /// 20 and the byte at 40, empties the strings at 16, 24, 28, 32, 36, 44 and 48, and clears the
    /// tree at 8. It resets the 16-byte record at 52 and finally stores 3 in the int at 68, the
    /// only field reset to a non-zero value.
    /// </summary>
    internal static unsafe void ResetResponseHeader(ResponseHeader* _this)
    {
        *(int*)((nint)_this + 20) = 0;
        *(sbyte*)((nint)_this + 40) = 0;
        *(sbyte*)_this = 0;
        *(sbyte*)((nint)_this + 1) = 0;
        *(int*)((nint)_this + 4) = 0;
        @Module1.EmptyAtlString((NativeText.AtlStringBuffer*)((nint)_this + 16));
        @Module1.ClearTree((TreeContainer*)((nint)_this + 8));
        // The record at 52 covers bytes 52 to 67, so it ends right where the int written last, at
        // 68, begins.
        ResetMetaAudioInfo((MetaAudioInfo*)((nint)_this + 52));
        @Module1.EmptyAtlString((NativeText.AtlStringBuffer*)((nint)_this + 24));
        @Module1.EmptyAtlString((NativeText.AtlStringBuffer*)((nint)_this + 28));
        @Module1.EmptyAtlString((NativeText.AtlStringBuffer*)((nint)_this + 32));
        @Module1.EmptyAtlString((NativeText.AtlStringBuffer*)((nint)_this + 36));
        @Module1.EmptyAtlString((NativeText.AtlStringBuffer*)((nint)_this + 44));
        @Module1.EmptyAtlString((NativeText.AtlStringBuffer*)((nint)_this + 48));
        *(int*)((nint)_this + 68) = 3;
    }

    /// <summary>
    /// Passes the container, retyped as a TreeContainer, to FreeTreeNodes.
    /// </summary>
    internal static unsafe void ReleaseValueVector(AssignableContainer* _this)
    {
        @Module1.FreeTreeNodes((TreeContainer*)_this);
    }

    /// <summary>
    /// Zeroes all 24 bytes as three 8-byte stores and returns result so it can be used as an
    /// initialiser.
    /// </summary>
    internal static unsafe ConnectStat* ResetConnectStat(ConnectStat* result)
    {
        *(long*)result = 0L;
        *(long*)((nint)result + 8) = 0L;
        *(long*)((nint)result + 16) = 0L;
        ConnectStat* result2 = result;
        return result2;
    }
}
