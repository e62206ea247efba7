/*
 * Provides the low-level helpers that the rest of Module1 calls on raw native memory. They read
 * and write fields at fixed byte offsets, build and copy iterator and handle records, release
 * owned buffers, register native self-tests with the managed test executor, and forward state-tree
 * wrapper operations to managed space, object and matrix interfaces. Many members return their
 * argument unchanged so calls can be chained, and every Assign and Copy helper returns the
 * destination. The destroy-and-free helpers share one pattern: run the cleanup routine first, then
 * release the block with a fixed size only when bit 0 of flags is set. The state-tree wrappers
 * keep a handle pointer at byte offset 4, which the node assign helpers copy and the delete and
 * lookup helpers test before use.
 */
using System;

internal partial class Module1 {
    internal unsafe static char* CharPtrIdentity(char* _Val) {
        return PassThroughCharPtr(_Val);
    }
    /// <summary>
    /// Reads two consecutive 64-bit integers at byte offsets 0 and 8 and returns their sum; for
    /// example, stored values 5 and 7 give 12.
    /// </summary>
    internal unsafe static long SumLongPair(std.qo* a) {
        return *(long*)a + *(long*)((nint)a + 8);
    }
    /// <summary>
    /// Builds an iterator in b that points at the node whose address is stored as a 32-bit value at
    /// byte offset 4 of the container, and records the container as the iterator's owner. Returns b
    /// so the call can be chained.
    /// </summary>
    internal unsafe static std.cle* MakeEndIterator(std.cmf* a, std.cle* b) {
        std.cna* c = (std.cna*)a;
        return InitIteratorWithContainer(b, (std.clu*)*(int*)((nint)c + 4), (std._Container_base0*)PassThroughCna(c));
    }
    /// <summary>
    /// Same as MakeEndIterator except that the node address comes from offset 0 of the container
    /// instead of offset 4.
    /// </summary>
    internal unsafe static std.cle* MakeBeginIterator(std.cmf* a, std.cle* b) {
        std.cna* c = (std.cna*)a;
        return InitIteratorWithContainer(b, (std.clu*)*(int*)c, (std._Container_base0*)PassThroughCna(c));
    }
    /// <summary>
    /// Calls lug on the 32-bit value at byte offset 4 only when it is non-zero, so a record whose
    /// slot was cleared, for example by MoveBufferFrom, is passed over. ReleaseOwnedBuffer makes
    /// the same test but calls luf.
    /// </summary>
    internal unsafe static void ReleaseAllocatedBuffer(std.clv* a) {
        if (*(int*)((nint)a + 4) != 0) {
            lug(*(int*)((nint)a + 4));
        }
    }
    internal unsafe static ErrData* ReadErrDataPointer(std.cmi* a) {
        return *(ErrData**)a;
    }
    /// <summary>
    /// Returns the string object to an empty state. When bit 0 of the flag word at offset 60 is
    /// set, the current buffer is handed to mbu together with the allocator stored at offset 64 and
    /// a length in chars. The end pointer comes from zdi when zdm is non-null, otherwise from zdl.
    /// </summary>
    internal unsafe static void ResetStringBuffer(std.cmd* a) {
        if ((*(int*)((nint)a + 60) & 1) != 0) {
            char* end = (zdm((std.md*)a) != null) ? zdi((std.md*)a) : zdl((std.md*)a);
            // The byte distance is halved because each char is two bytes: a begin of 0x1000 and an
            // end of 0x1010 give 16 bytes, so 8 chars.
            mbu((std.AllocatorRef*)((nint)a + 64), CharPtrIdentity(zdo((std.md*)a)), (uint)(int)(((nint)end - (nint)zdo((std.md*)a)) >> 1));
        }
        // The pointer sets are zeroed only after the release above, because that release reads
        // them. The int at offset 56 is then zeroed and bit 0 at offset 60 is cleared, leaving the
        // other flag bits as they were.
        zdj((std.md*)a, 0, 0, 0);
        zdh((std.md*)a, 0, 0);
        *(int*)((nint)a + 56) = 0;
        *(int*)((nint)a + 60) = *(int*)((nint)a + 60) & -2;
    }
    /// <summary>
    /// Walks bytes until the first zero and returns how many came before it: "abc" followed by a
    /// zero gives 3, and a pointer to a zero byte gives 0. The input must be zero-terminated, or
    /// the loop keeps reading past the buffer.
    /// </summary>
    internal unsafe static uint MeasureCString(sbyte* _First) {
        sbyte* _Ptr;
        for (_Ptr = _First; *_Ptr != 0; ++_Ptr) {
        }
        return (uint)(int)(_Ptr - _First);
    }
    internal static ushort GetMaxUShort() {
        return (ushort)65535;
    }
    /// <summary>
    /// Maps the reserved value 65535 to 0 and passes every other value through. The inner test
    /// compares 65535 with 0, which is false, so 65535 becomes 0 while 10 stays 10.
    /// </summary>
    internal static ushort NormalizeMetaChar(ushort _Meta) {
        return (ushort)((_Meta != GetMaxUShort()) ? _Meta : ((GetMaxUShort() == 0) ? 1 : 0));
    }
    internal unsafe static bool AreEqualUShorts(ushort _Left, ushort _Right) {
        return (_Left == _Right);
    }
    internal static ushort CharToUShort(char _Ch) {
        return (ushort)_Ch;
    }
    internal static char UShortToChar(ushort _Meta) {
        return (char)_Meta;
    }
    internal unsafe static bool AreEqualChars(char _Left, char _Right) {
        return (_Left == _Right);
    }
    /// <summary>
    /// Fills in the iterator base through InitIteratorBase and returns the same pointer, so
    /// MakeBeginIterator and MakeEndIterator can return it directly.
    /// </summary>
    internal unsafe static std.cle* InitIteratorWithContainer(std.cle* a, std.clu* node, std._Container_base0* container) {
        InitIteratorBase((std.cmj*)a, node, container);
        return a;
    }
    /// <summary>
    /// Stores the node pointer in the first slot, then lets ncz record the container in the
    /// iterator base. InitListNodeHandle follows the same two steps for list nodes.
    /// </summary>
    internal unsafe static std.cmj* InitIteratorBase(std.cmj* a, std.clu* _Parg, std._Container_base0* _Pvector) {
        *(std.clu**)a = _Parg;
        ncz((std._Iterator_base0*)a, (void*)_Pvector);
        return a;
    }
    /// <summary>
    /// The head pointer lives at byte offset 36 (4 * 9). GetTreeHeadPointer, IsHeadSelfLinked,
    /// IsHeadNull, ResetTreeHead and AttachValueToTreeHead all go through this slot.
    /// </summary>
    internal unsafe static void SetTreeHeadPointer(std.cls* a, std.cmk* _Ptr) {
        *(std.cmk**)((nint)a + (4 * 9)) = _Ptr;
    }
    internal unsafe static std.cmk* GetTreeHeadPointer(std.cls* a) {
        return *(std.cmk**)((nint)a + (4 * 9));
    }
    /// <summary>
    /// True when the head slot holds the object's own address, which is a different state from the
    /// null head that IsHeadNull tests.
    /// </summary>
    internal unsafe static bool IsHeadSelfLinked(std.cls* a) {
        return (GetTreeHeadPointer(a) == (std.cmk*)a);
    }
    internal unsafe static bool IsHeadNull(std.cls* a) {
        return (GetTreeHeadPointer(a) == (std.cmk*)0);
    }
    /// <summary>
    /// Translates mode bits into a second bit set: value 1 clear adds 4, value 2 clear adds 2,
    /// value 8 set adds 8, and value 4 set adds 16. The first two tests are inverted, so mode 0
    /// gives 6, mode 1 gives 2, mode 3 gives 0, mode 3 | 8 gives 8, and mode 4 gives 22.
    /// </summary>
    internal static int MapOpenModeFlags(int _Mode) {
        int _Bits = 0;
        if ((_Mode & 1) == 0) {
            _Bits = _Bits | 4;
        }
        if ((_Mode & 2) == 0) {
            _Bits = _Bits | 2;
        }
        if ((_Mode & 8) != 0) {
            _Bits = _Bits | 8;
        }
        if ((_Mode & 4) != 0) {
            _Bits = _Bits | 16;
        }
        return (int)_Bits;
    }
    /// <summary>
    /// Reads the ErrData pointer from the wrapper's first slot through ReadErrDataPointer, so the
    /// wrapper's layout must start with that pointer.
    /// </summary>
    internal unsafe static ErrData* GetErrDataFromWrapper(std.cmc* a) {
        return ReadErrDataPointer((std.cmi*)a);
    }
    internal unsafe static std.NativeString* PassThroughGq(std.NativeString* _Arg) {
        return _Arg;
    }
    internal unsafe static DU.NotifyParamChangedInfo* PassThroughNotifyInfo(DU.NotifyParamChangedInfo* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Reads the iterator's current node through GetIteratorCurrentNode. GetIteratorTargetSecond
    /// below does exactly the same.
    /// </summary>
    internal unsafe static std.clu* GetIteratorTarget(std.cle* _It) {
        return GetIteratorCurrentNode(_It);
    }
    internal unsafe static std.clu* GetIteratorTargetSecond(std.cle* _It) {
        return GetIteratorCurrentNode(_It);
    }
    internal unsafe static std.clc* PassThroughClc(std.clc* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Transfers both 32-bit slots from _Right to a and then zeroes _Right, so a later release of
    /// _Right sees 0 at offset 4 and skips freeing. Whatever a held before is overwritten without
    /// being released.
    /// </summary>
    internal unsafe static void MoveBufferFrom(std.clv* a, std.clv* _Right) {
        *(int*)a = *(int*)_Right;
        *(int*)((nint)a + 4) = *(int*)((nint)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
    }
    internal unsafe static void CopyBufferFrom(std.clv* a, std.clc* _Other) {
        ReleaseOwnedBuffer((std.clv*)_Other);
        *(int*)a = *(int*)_Other;
        *(int*)((nint)a + 4) = *(int*)((nint)_Other + 4);
    }
    /// <summary>
    /// Returns whichever reference holds the larger value, compared as unsigned 32-bit, and returns
    /// _Left on a tie: values 5 and 9 give _Right, while 9 and 9 give _Left.
    /// </summary>
    internal unsafe static char** MaxCharPtrRef(char** _Left, char** _Right) {
        return (char**)(((uint)*(int*)_Left < (uint)*(int*)_Right) ? _Right : _Left);
    }
    internal unsafe static std.cmd* PassThroughCmd(std.cmd* _Val) {
        return _Val;
    }
    internal unsafe static char* PassThroughCharPtr(char* _Val) {
        return _Val;
    }
    internal unsafe static std.cna* PassThroughCna(std.cna* _Val) {
        return _Val;
    }
    internal unsafe static std.clu* PassThroughCluPtr(std.clu* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Calls PassThroughRf on the allocator and discards the result, then initializes a as a
    /// CStringView through mdp and returns it. The tag argument only selects this overload.
    /// </summary>
    internal unsafe static std.qg* FinishQgWithRf(std.qg* a, std._One_then_variadic_args_t tag, std.AllocatorRef* _Val1) {
        PassThroughRf(_Val1);
        mdp((std.CStringView*)a);
        return a;
    }
    /// <summary>
    /// Copies both 32-bit slots from source, which hold the buffer pointer and the size that
    /// ReadPyBuffer and ReadPySize read back, and returns a.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.py* CopyPyPair(std.py* a, std.py* source) {
        *(int*)a = *(int*)source;
        *(int*)((nint)a + 4) = *(int*)((nint)source + 4);
        return a;
    }
    /// <summary>
    /// Copies only the first 32-bit slot from source; CopyCldHandle below does the same for its own
    /// type.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static bk.__l2.cla* CopyClaHandle(bk.__l2.cla* a, bk.__l2.cla* source) {
        *(int*)a = *(int*)source;
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static bj.__l2.cld* CopyCldHandle(bj.__l2.cld* a, bj.__l2.cld* source) {
        *(int*)a = *(int*)source;
        return a;
    }
    /// <summary>
    /// Reads the node pointer from the iterator's first slot, the slot that InitIteratorBase and
    /// SetIteratorFromNode write. GetIteratorTarget and GetIteratorTargetSecond both end up here.
    /// </summary>
    internal unsafe static std.clu* GetIteratorCurrentNode(std.cle* a) {
        return PassThroughCluNode(*(std.clu**)a);
    }
    /// <summary>
    /// Clears the head slot to null, after which IsHeadNull returns true; returns a for chaining.
    /// </summary>
    internal unsafe static std.cls* ResetTreeHead(std.cls* a) {
        SetTreeHeadPointer(a, (std.cmk*)0);
        return a;
    }
    internal unsafe static void ReleaseOwnedBuffer(std.clv* a) {
        if (*(int*)((nint)a + 4) != 0) {
            luf(*(int*)((nint)a + 4));
        }
    }
    internal unsafe static char* ReadPyBuffer(std.py* a) {
        return *(char**)a;
    }
    internal unsafe static uint ReadPySize(std.py* a) {
        return (uint)(*(int*)((nint)a + 4));
    }
    internal unsafe static D3API.bn.__l2.clp* PassThroughClp(D3API.bn.__l2.clp* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// AlwaysTrueClp returns true for any argument, so the empty branch never runs and the head
    /// slot is always set to the result of vyh for _Val.
    /// </summary>
    internal unsafe static void AttachValueToTreeHead(std.cls* a, D3API.bn.__l2.clp* _Val) {
        if (!AlwaysTrueClp(_Val)) {
        } else {
            SetTreeHeadPointer(a, (std.cmk*)vyh(PassThroughClp(_Val)));
        }
    }
    internal unsafe static void NoOpRangeErase(std.cle* _First, std.cle* _Last) {
    }
    internal unsafe static std.clu* DerefIteratorPointer(std.clu** _It) {
        return *_It;
    }
    internal unsafe static std.clu* DerefIteratorPointerAlt(std.clu** _It) {
        return *_It;
    }
    /// <summary>
    /// Assigns the tree-head part of _Right into a through AssignTreeHead, then separately copies
    /// the 32-bit value at byte offset 40, which AssignTreeHead does not touch.
    /// </summary>
    internal unsafe static std.clu* AssignNodeIterator(std.clu* a, std.clu* _Right) {
        AssignTreeHead((std.clr*)a, PassThroughClr((std.clr*)_Right));
        *(int*)((nint)a + 40) = *(int*)PassThroughUintPtr((uint*)((nint)_Right + 40));
        return a;
    }
    /// <summary>
    /// Reads the node pointer out of _UIt and stores it in the iterator's first slot through
    /// SetIteratorFromNode. The owner recorded by ncz is left as it was.
    /// </summary>
    internal unsafe static void SetIteratorFromPointer(std.cle* _It, std.clu** _UIt) {
        SetIteratorFromNode((std.cmj*)_It, *PassThroughCluPtrPtr(_UIt));
    }
    internal unsafe static std.AllocatorRef* PassThroughRf(std.AllocatorRef* _Arg) {
        return _Arg;
    }
    internal unsafe static std.clu* PassThroughCluNode(std.clu* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Runs DeleteStorage with flags 0, which clears the stored value but does not free the block.
    /// It then frees the 8-byte block with vyn, but only when _Dealloc is true.
    /// </summary>
    internal unsafe static void DestroyAndOptionallyFree(std.cne* a, bool _Dealloc) {
        DeleteStorage(a, 0u);
        if (_Dealloc) {
            vyn((void*)a, 8u);
        }
    }
    /// <summary>
    /// The stored value sits at byte offset 4 of the storage block. GetStorageValue,
    /// SetStorageValue, GetNodeAtWhere and ClearStorage all address it there.
    /// </summary>
    internal unsafe static void* GetStorageValue(std.cne* a) {
        return (void*)PassThroughClpPtr((D3API.bn.__l2.clp*)((nint)a + 4));
    }
    internal unsafe static void SetStorageValue(std.cne* a, std.clq* value) {
        StoreClqInValue((D3API.bn.__l2.clp*)((nint)a + 4), PassThroughClq(value));
    }
    /// <summary>
    /// Ignores both arguments and always returns null, unlike GetNodeAtWhere, which derives its
    /// result from the stored value.
    /// </summary>
    internal unsafe static std.cmk* GetNullNodeAtWhere(std.cne* a, void* _Where) {
        return (std.cmk*)0;
    }
    /// <summary>
    /// Returns the result of vyr on the stored value at offset 4, cast to a node pointer.
    /// </summary>
    internal unsafe static std.cmk* GetNodeAtWhere(std.cne* a, void* _Where) {
        return (std.cmk*)vyr((D3API.bn.__l2.clp*)((nint)a + 4));
    }
    internal unsafe static void SetIteratorFromNode(std.cmj* a, std.clu* _It) {
        *(std.clu**)a = PassThroughCluOut(_It);
    }
    /// <summary>
    /// Skips all work on self-assignment. Otherwise vvm runs on a first, and only then does vye
    /// receive _Right, in that order.
    /// </summary>
    internal unsafe static std.clr* AssignTreeHead(std.clr* a, std.clr* _Right) {
        if ((nint)a != (nint)PassThroughClrVal(_Right)) {
            vvm((std.cls*)a);
            vye((std.cls*)a, (std.cls*)PassThroughClrArg(_Right));
        }
        return a;
    }
    /// <summary>
    /// Clears the stored value first, then deletes the 8-byte block only when bit 0 of flags is
    /// set. Flags 0 leaves the memory in place, which DestroyAndOptionallyFree relies on.
    /// </summary>
    internal unsafe static void* DeleteStorage(std.cne* a, uint flags) {
        ClearStorage(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 8);
        }
        return a;
    }
    internal unsafe static void ClearStorage(std.cne* a) {
        ReleaseDeviceHandle((D3API.bn.__l2.clp*)((nint)a + 4));
    }
    internal unsafe static uint* PassThroughUintPtr(uint* _Arg) {
        return _Arg;
    }
    internal unsafe static bool AlwaysTrueClp(D3API.bn.__l2.clp* _Arg) {
        return true;
    }
    /// <summary>
    /// Calls mdb with size 8 only when the guarded pointer in the first slot is non-zero, so an
    /// emptied guard releases nothing. ReleaseGuardBlockBo below does the same for its guard type.
    /// </summary>
    internal unsafe static void ReleaseGuardBlock(std.bp.__l2._Guard_type* a) {
        if (*(int*)a != 0) {
            mdb(*(int*)a, 8);
        }
    }
    internal unsafe static void NoOpClumpRange(std.clu** _First, std.clu** _Last) {
    }
    /// <summary>
    /// Copies only the first 32-bit slot of the source pointer cell into _It.
    /// </summary>
    internal unsafe static void AssignIteratorFromPointer(std.clu** _It, std.clu** _UIt) {
        *(int*)_It = *(int*)PassThroughCluPtrPtr(_UIt);
    }
    internal unsafe static std.clr* PassThroughClr(std.clr* _Arg) {
        return _Arg;
    }
    internal unsafe static std.clu** PassThroughCluPtrPtr(std.clu** _Arg) {
        return _Arg;
    }
    internal unsafe static D3API.bn.__l2.clp* PassThroughClpPtr(D3API.bn.__l2.clp* _Val) {
        return _Val;
    }
    internal unsafe static std.clq* PassThroughClq(std.clq* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Forwards the target slot and the value to NotifyMixerClientParamChanges; SetStorageValue
    /// reaches this method through PassThroughClq.
    /// </summary>
    internal unsafe static void StoreClqInValue(D3API.bn.__l2.clp* _Obj, std.clq* _Arg1) {
        NotifyMixerClientParamChanges(_Obj, _Arg1);
    }
    internal unsafe static void ReleaseGuardBlockBo(std.bo.__l2._Guard_type* a) {
        if (*(int*)a != 0) {
            mdb(*(int*)a, 8);
        }
    }
    internal unsafe static std.clu* PassThroughCluOut(std.clu* _Ptr) {
        return _Ptr;
    }
    internal unsafe static std.clr* PassThroughClrVal(std.clr* _Val) {
        return _Val;
    }
    internal unsafe static std.clr* PassThroughClrArg(std.clr* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Saves the old value before the write so that it can be returned to the caller.
    /// </summary>
    internal unsafe static void* ExchangePointer(void** _Val, void** _New_val) {
        void* _Old = *_Val;
        *(int*)_Val = *(int*)_New_val;
        return _Old;
    }
    internal unsafe static D3API.bn.__l2.clp* PassThroughClpArg(D3API.bn.__l2.clp* _Arg) {
        return _Arg;
    }
    internal unsafe static std.cmk* PassThroughCmk(std.cmk* node) {
        return node;
    }
    /// <summary>
    /// Copies the handle through CopyHandleFromHandle and returns a; CopyClpHandle below does the
    /// same.
    /// </summary>
    internal unsafe static D3API.bn.__l2.clp* AssignClpHandle(D3API.bn.__l2.clp* a, D3API.bn.__l2.clp* source) {
        CopyHandleFromHandle((clo*)a, (clo*)source);
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static D3API.bn.__l2.clp* CopyClpHandle(D3API.bn.__l2.clp* a, D3API.bn.__l2.clp* source) {
        CopyHandleFromHandle((clo*)a, (clo*)source);
        return a;
    }
    /// <summary>
    /// Returns _Where without allocating anything. Size is not used, so the caller must supply
    /// storage large enough for the object. The matching delete overload does nothing.
    /// </summary>
    internal unsafe static void* PlacementNew(uint size, void* _Where, ba.__clr_placement_new_t tag) {
        return _Where;
    }
    internal unsafe static void delete(void* pointer, void* where, ba.__clr_placement_new_t tag) {
    }
    /// <summary>
    /// Registers one native self-test with the shared TestExecutor instance. The text at offset 0
    /// of the record becomes the name and the text at offset 4 becomes the file name, both
    /// converted into managed strings through yqu.
    /// </summary>
    internal unsafe static void AddTest(SelfTestInfo* testInfo) {
        Solrovan.TestExecutor instance = Solrovan.TestExecutor.Instance.Value;
        string name = new string(yqu((NativeText.AtlStringCharBuffer*)testInfo));
        // The wrapper is built from the values at offsets 24, 8 and 16, in that order. It exposes
        // the three method pointers that are passed on below.
        SelfTestInfoWrapper wrapper = new SelfTestInfoWrapper(*(srutil.cop*)((nint)testInfo + 24), *(srutil.coo*)((nint)testInfo + 8), *(srutil.coo*)((nint)testInfo + 16));
        // Any non-zero byte at offset 33 selects the UI thread.
        bool useUiThread = *(byte*)((nint)testInfo + 33) != 0;
        string filename = new string(yqu((NativeText.AtlStringCharBuffer*)((nint)testInfo + 4)));
        instance.AddNativeTestClass(name, filename, useUiThread, wrapper.TestMethodPtr, wrapper.BeginTestMethodPtr, wrapper.EndTestMethodPtr);
    }
    internal unsafe static std.coy* ResetListHandle(std.coy* a) {
        wcb((std.cpa*)a);
        return a;
    }
    internal unsafe static std.coz* GetListSentinelHandle(std.coy* a) {
        return GetListSentinel((std.cpa*)a);
    }
    /// <summary>
    /// The record holds two SelfTestInfo pointers: the one at offset 0 is read by
    /// GetSelfTestInfoHead, and the one at offset 4 is read here.
    /// </summary>
    internal unsafe static SelfTestInfo* GetSelfTestInfoTail(std.cpc* a) {
        return PassThroughSelfTestInfo(*(SelfTestInfo**)((nint)a + 4));
    }
    internal unsafe static SelfTestInfo* GetSelfTestInfoHead(std.cpc* a) {
        return PassThroughSelfTestInfo(*(SelfTestInfo**)a);
    }
    /// <summary>
    /// True when the second 32-bit slot, at offset 4, is non-zero. After ResetCopPair zeroes both
    /// slots, this returns false.
    /// </summary>
    internal unsafe static bool HasNonZeroSecond(srutil.cop* a) {
        return (*(int*)((nint)a + 4) != 0);
    }
    internal unsafe static srutil.cop* ResetCopPair(srutil.cop* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// Same test as HasNonZeroSecond, applied to the pair that ResetCooPair zeroes.
    /// </summary>
    internal unsafe static bool HasNonZeroCooSecond(srutil.coo* a) {
        return (*(int*)((nint)a + 4) != 0);
    }
    internal unsafe static srutil.coo* ResetCooPair(srutil.coo* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal unsafe static std.coy* InitListHandle(std.coy* a, std.cpd* node, std.cpe* list) {
        InitListNodeHandle((std.cpa*)a, node, list);
        return a;
    }
    /// <summary>
    /// Takes the 32-bit address stored in the first slot and adds 16 bytes, so a stored address of
    /// 0x2000 gives 0x2010.
    /// </summary>
    internal unsafe static std.coz* GetListSentinel(std.cpa* a) {
        return (std.coz*)(*(int*)a + 16);
    }
    internal unsafe static std.cpa* InitListNodeHandle(std.cpa* a, std.cpd* _Pnode, std.cpe* _Plist) {
        *(std.cpd**)a = _Pnode;
        ncz((std._Iterator_base0*)a, (void*)_Plist);
        return a;
    }
    internal unsafe static std.cpe* GetListFromNode(std.cpb* a) {
        return PassThroughCpe((std.cpe*)a);
    }
    internal unsafe static SelfTestInfo* PassThroughSelfTestInfo(SelfTestInfo* _Ptr) {
        return _Ptr;
    }
    internal unsafe static std.cpe* PassThroughCpe(std.cpe* _Val) {
        return _Val;
    }
    internal unsafe static void* PlacementNew(uint size, void* _Where, ao.__clr_placement_new_t tag) {
        return _Where;
    }
    internal unsafe static void* PlacementNew(uint size, void* _Where, ae.__clr_placement_new_t tag) {
        return _Where;
    }
    internal unsafe static void delete(void* pointer, void* where, ae.__clr_placement_new_t tag) {
    }
    /// <summary>
    /// Returns a without reading source, so nothing is copied. AssignSubscriber,
    /// PassThroughChangeWp, AssignChangeWp and the finder, manager and helper assign methods all
    /// behave the same way.
    /// </summary>
    internal unsafe static StateTreeWrapper.StateTreeSubscriberWp* PassThroughSubscriber(StateTreeWrapper.StateTreeSubscriberWp* a, StateTreeWrapper.StateTreeSubscriberWp* source) {
        StateTreeWrapper.StateTreeSubscriberWp* b = a;
        return b;
    }
    internal unsafe static StateTreeWrapper.StateTreeSubscriberWp* AssignSubscriber(StateTreeWrapper.StateTreeSubscriberWp* a, StateTreeWrapper.StateTreeSubscriberWp* source) {
        StateTreeWrapper.StateTreeSubscriberWp* b = a;
        return b;
    }
    internal unsafe static StateTreeWrapper.StateTreeChangeWp* PassThroughChangeWp(StateTreeWrapper.StateTreeChangeWp* a, StateTreeWrapper.StateTreeChangeWp* source) {
        StateTreeWrapper.StateTreeChangeWp* b = a;
        return b;
    }
    internal unsafe static StateTreeWrapper.StateTreeChangeWp* AssignChangeWp(StateTreeWrapper.StateTreeChangeWp* a, StateTreeWrapper.StateTreeChangeWp* source) {
        StateTreeWrapper.StateTreeChangeWp* b = a;
        return b;
    }
    /// <summary>
    /// Tests the 32-bit slot at offset 4. AssignNodeWp copies this same slot, and the delete and
    /// lookup helpers read it as a handle pointer.
    /// </summary>
    internal unsafe static bool HasNodeFlag(StateTreeWrapper.StateTreeNodeWp* a) {
        return (*(int*)((nint)a + 4) != 0);
    }
    /// <summary>
    /// Handles the base part through PassThroughChangeWp, which changes nothing, then copies the
    /// slot at offset 4. After assignment both wrappers hold the same handle pointer.
    /// </summary>
    internal unsafe static StateTreeWrapper.StateTreeNodeWp* AssignNodeWp(StateTreeWrapper.StateTreeNodeWp* a, StateTreeWrapper.StateTreeNodeWp* source) {
        PassThroughChangeWp((StateTreeWrapper.StateTreeChangeWp*)a, (StateTreeWrapper.StateTreeChangeWp*)source);
        *(int*)((nint)a + 4) = *(int*)((nint)source + 4);
        return a;
    }
    /// <summary>
    /// Runs wit first, then deletes the 8-byte block when bit 0 of flags is set. The value, matrix
    /// and log variants also free 8 bytes, while the object and space variants free 12.
    /// </summary>
    internal unsafe static void* DestroyNodeWp(StateTreeWrapper.StateTreeNodeWp* a, uint flags) {
        wit(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 8);
        }
        return a;
    }
    internal unsafe static void DestroyValueWp(StateTreeWrapper.StateTreeValueWp* a) {
        wit((StateTreeWrapper.StateTreeNodeWp*)a);
    }
    internal unsafe static StateTreeWrapper.StateTreeValueWp* AssignValueWp(StateTreeWrapper.StateTreeValueWp* a, StateTreeWrapper.StateTreeValueWp* source) {
        AssignNodeWp((StateTreeWrapper.StateTreeNodeWp*)a, (StateTreeWrapper.StateTreeNodeWp*)source);
        return a;
    }
    internal unsafe static StateTreeWrapper.StateTreeValueWp* AssignValueWpCopy(StateTreeWrapper.StateTreeValueWp* a, StateTreeWrapper.StateTreeValueWp* source) {
        AssignNodeWp((StateTreeWrapper.StateTreeNodeWp*)a, (StateTreeWrapper.StateTreeNodeWp*)source);
        return a;
    }
    internal unsafe static void* DestroyValueWpAndFree(StateTreeWrapper.StateTreeValueWp* a, uint flags) {
        DestroyValueWp(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 8);
        }
        return a;
    }
    internal unsafe static void DestroyMatrixWp(StateTreeWrapper.StateTreeMatrixWp* a) {
        wit((StateTreeWrapper.StateTreeNodeWp*)a);
    }
    internal unsafe static void* DestroyMatrixWpAndFree(StateTreeWrapper.StateTreeMatrixWp* a, uint flags) {
        DestroyMatrixWp(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 8);
        }
        return a;
    }
    internal unsafe static void DestroyLogWp(StateTreeWrapper.StateTreeLogWp* a) {
        wit((StateTreeWrapper.StateTreeNodeWp*)a);
    }
    internal unsafe static void* DestroyLogWpAndFree(StateTreeWrapper.StateTreeLogWp* a, uint flags) {
        DestroyLogWp(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 8);
        }
        return a;
    }
    internal unsafe static StateTreeWrapper.StateTreeFinderWp* AssignFinderWp(StateTreeWrapper.StateTreeFinderWp* a, StateTreeWrapper.StateTreeFinderWp* source) {
        StateTreeWrapper.StateTreeFinderWp* b = a;
        return b;
    }
    internal unsafe static StateTreeWrapper.StateTreeFinderWp* AssignFinderWpCopy(StateTreeWrapper.StateTreeFinderWp* a, StateTreeWrapper.StateTreeFinderWp* source) {
        StateTreeWrapper.StateTreeFinderWp* b = a;
        return b;
    }
    internal unsafe static void DestroyObjectWp(StateTreeWrapper.StateTreeObjectWp* a) {
        wit((StateTreeWrapper.StateTreeNodeWp*)a);
    }
    /// <summary>
    /// Assigns the node part, then the finder that starts at offset 8. The finder assign returns
    /// without copying, so only the handle at offset 4 changes.
    /// </summary>
    internal unsafe static StateTreeWrapper.StateTreeObjectWp* AssignObjectWp(StateTreeWrapper.StateTreeObjectWp* a, StateTreeWrapper.StateTreeObjectWp* source) {
        AssignNodeWp((StateTreeWrapper.StateTreeNodeWp*)a, (StateTreeWrapper.StateTreeNodeWp*)source);
        AssignFinderWp((StateTreeWrapper.StateTreeFinderWp*)((nint)a + 8), (StateTreeWrapper.StateTreeFinderWp*)((nint)source + 8));
        return a;
    }
    internal unsafe static StateTreeWrapper.StateTreeObjectWp* AssignObjectWpCopy(StateTreeWrapper.StateTreeObjectWp* a, StateTreeWrapper.StateTreeObjectWp* source) {
        AssignNodeWp((StateTreeWrapper.StateTreeNodeWp*)a, (StateTreeWrapper.StateTreeNodeWp*)source);
        AssignFinderWpCopy((StateTreeWrapper.StateTreeFinderWp*)((nint)a + 8), (StateTreeWrapper.StateTreeFinderWp*)((nint)source + 8));
        return a;
    }
    /// <summary>
    /// Frees 12 bytes, which covers the node part plus the finder at offset 8.
    /// </summary>
    internal unsafe static void* DestroyObjectWpAndFree(StateTreeWrapper.StateTreeObjectWp* a, uint flags) {
        DestroyObjectWp(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 12);
        }
        return a;
    }
    internal unsafe static void DestroySpaceWp(StateTreeWrapper.StateTreeSpaceWp* a) {
        wit((StateTreeWrapper.StateTreeNodeWp*)a);
    }
    internal unsafe static void* DestroySpaceWpAndFree(StateTreeWrapper.StateTreeSpaceWp* a, uint flags) {
        DestroySpaceWp(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 12);
        }
        return a;
    }
    internal unsafe static StateTreeWrapper.StateTreeManagerWp* PassThroughManagerWp(StateTreeWrapper.StateTreeManagerWp* manager) {
        return manager;
    }
    internal unsafe static StateTreeWrapper.StateTreeManagerWp* AssignManagerWp(StateTreeWrapper.StateTreeManagerWp* a, StateTreeWrapper.StateTreeManagerWp* source) {
        StateTreeWrapper.StateTreeManagerWp* b = a;
        return b;
    }
    internal unsafe static StateTreeWrapper.StateTreeManagerWp* AssignManagerWpCopy(StateTreeWrapper.StateTreeManagerWp* a, StateTreeWrapper.StateTreeManagerWp* source) {
        StateTreeWrapper.StateTreeManagerWp* b = a;
        return b;
    }
    internal unsafe static StateTreeWrapper.StateTreeHelper* AssignHelper(StateTreeWrapper.StateTreeHelper* a, StateTreeWrapper.StateTreeHelper* source) {
        StateTreeWrapper.StateTreeHelper* b = a;
        return b;
    }
    internal unsafe static StateTreeWrapper.StateTreeHelper* AssignHelperCopy(StateTreeWrapper.StateTreeHelper* a, StateTreeWrapper.StateTreeHelper* source) {
        StateTreeWrapper.StateTreeHelper* b = a;
        return b;
    }
    /// <summary>
    /// Frees the handle with FreeNodeHandle, then deletes a 4-byte block when bit 0 of flags is
    /// set.
    /// </summary>
    internal unsafe static void* DestroyCrqAndFree(NodeHandle* a, uint flags) {
        FreeNodeHandle(a);
        if ((flags & (uint)(0x01)) != 0) {
            delete(a, 4);
        }
        return a;
    }
    /// <summary>
    /// Does nothing when the handle slot at offset 4 is zero. Otherwise it resolves the space
    /// interface from the handle, converts the name into a managed string through yqu, and calls
    /// DeleteNode. The object, matrix, log and property variants below follow the same steps.
    /// </summary>
    internal unsafe static void DeleteNodeFromSpace(StateTreeWrapper.StateTreeSpaceWp* a, NativeText.AtlStringData* name) {
        if (*(int*)((nint)a + 4) == 0) {
        } else {
            // The slot is read again, this time as a pointer, and the null check returns early
            // just as the zero test above does.
            SpaceHandle* handle = *(SpaceHandle**)((nint)a + 4);
            if (handle == null) {
                return;
            }
            StateTree.StateTreeSpace.IStateTreeSpace space = SpaceFromHandle(handle);
            space.DeleteNode(new string(yqu((NativeText.AtlStringCharBuffer*)name)));
        }
    }
    internal unsafe static void DeleteObjectFromSpace(StateTreeWrapper.StateTreeSpaceWp* a, NativeText.AtlStringData* name) {
        if (*(int*)((nint)a + 4) == 0) {
        } else {
            SpaceHandle* handle = *(SpaceHandle**)((nint)a + 4);
            if (handle == null) {
                return;
            }
            StateTree.StateTreeSpace.IStateTreeSpace space = SpaceFromHandle(handle);
            space.DeleteObject(new string(yqu((NativeText.AtlStringCharBuffer*)name)));
        }
    }
    internal unsafe static void DeleteMatrixFromSpace(StateTreeWrapper.StateTreeSpaceWp* a, NativeText.AtlStringData* name) {
        if (*(int*)((nint)a + 4) == 0) {
        } else {
            SpaceHandle* handle = *(SpaceHandle**)((nint)a + 4);
            if (handle == null) {
                return;
            }
            StateTree.StateTreeSpace.IStateTreeSpace space = SpaceFromHandle(handle);
            space.DeleteMatrix(new string(yqu((NativeText.AtlStringCharBuffer*)name)));
        }
    }
    internal unsafe static void DeleteLogFromSpace(StateTreeWrapper.StateTreeSpaceWp* a, NativeText.AtlStringData* name) {
        if (*(int*)((nint)a + 4) == 0) {
        } else {
            SpaceHandle* handle = *(SpaceHandle**)((nint)a + 4);
            if (handle == null) {
                return;
            }
            StateTree.StateTreeSpace.IStateTreeSpace space = SpaceFromHandle(handle);
            space.DeleteLog(new string(yqu((NativeText.AtlStringCharBuffer*)name)));
        }
    }
    /// <summary>
    /// Same steps as DeleteNodeFromSpace, but the handle at offset 4 resolves to an object and the
    /// name selects a property to delete.
    /// </summary>
    internal unsafe static void DeletePropertyFromObject(StateTreeWrapper.StateTreeObjectWp* a, NativeText.AtlStringData* name) {
        if (*(int*)((nint)a + 4) == 0) {
        } else {
            ObjectHandle* handle = *(ObjectHandle**)((nint)a + 4);
            if (handle == null) {
                return;
            }
            StateTree.StateTreeSpace.IStateTreeObject treeObject = ObjectFromHandle(handle);
            treeObject.DeleteProperty(new string(yqu((NativeText.AtlStringCharBuffer*)name)));
        }
    }
    /// <summary>
    /// Returns false when there is no handle, so a wrapper without one reports every key as absent;
    /// otherwise the answer comes from the matrix interface.
    /// </summary>
    internal unsafe static bool MatrixKeyExists(StateTreeWrapper.StateTreeMatrixWp* a, NativeText.AtlStringData* key) {
        if (*(int*)((nint)a + 4) == 0) {
            return false;
        } else {
            MatrixHandle* handle = *(MatrixHandle**)((nint)a + 4);
            if (handle == null) {
                return false;
            }
            StateTree.StateTreeSpace.IStateTreeMatrix matrix = MatrixFromHandle(handle);
            return matrix.KeyExists(new string(yqu((NativeText.AtlStringCharBuffer*)key)));
        }
    }
    /// <summary>
    /// Same checks as MatrixKeyExists, but a missing handle makes the call do nothing and an
    /// existing one deletes the row named by key.
    /// </summary>
    internal unsafe static void DeleteRowFromMatrix(StateTreeWrapper.StateTreeMatrixWp* a, NativeText.AtlStringData* key) {
        if (*(int*)((nint)a + 4) == 0) {
        } else {
            MatrixHandle* handle = *(MatrixHandle**)((nint)a + 4);
            if (handle == null) {
                return;
            }
            StateTree.StateTreeSpace.IStateTreeMatrix matrix = MatrixFromHandle(handle);
            matrix.DeleteRow(new string(yqu((NativeText.AtlStringCharBuffer*)key)));
        }
    }
}
