internal partial class Module1
{
    /// <summary>
    /// Reads the pointer stored at byte offset 4 of the array header, which points at the
    /// DB_STRUCT_ITEM* slots. The item count sits in the next 4-byte field at offset 8, where
    /// GetDbStructCount and AppendDbStruct read it.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM** GetDbStructData(DbStructArray* array)
    {
        return *(DB_STRUCT_ITEM***)((nint)array + 4);
    }

    /// <summary>
    /// Returns the address of a slot, not the item in it. AssignDbStructArray relies on this: it
    /// writes item pointers through the returned slot address.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM** GetDbStructItemAt(DbStructArray* array, int index)
    {
        return slp(array, index);
    }

    /// <summary>
    /// The count at offset 8 is set to zero before smc runs, so smc is reached with the array
    /// already reporting zero items.
    /// </summary>
    internal static unsafe void ClearDbStructArray(DbStructArray* array)
    {
        *(int*)((nint)array + 8) = 0;
        smc(array);
    }

    /// <summary>
    /// Index 0 is handed to sls, and 0 is returned on every call without reading anything back from
    /// the header.
    /// </summary>
    internal static unsafe int InsertDbStructFirst(DbStructArray* array, DB_STRUCT_ITEM* what)
    {
        sls(array, 0, what);
        return 0;
    }

    /// <summary>
    /// Index -1 goes to slt, and the result is read back from the count at offset 8 after the call.
    /// With 3 items before and 4 after, 3 is returned, which is the index of the appended pointer.
    /// </summary>
    internal static unsafe int AppendDbStruct(DbStructArray* array, DB_STRUCT_ITEM* what)
    {
        slt(array, -1, what);
        return *(int*)((nint)array + 8) - 1;
    }

    /// <summary>
    /// Reads the same offset-8 field that ClearDbStructArray zeroes and AppendDbStruct reads back
    /// after appending.
    /// </summary>
    internal static unsafe int GetDbStructCount(DbStructArray* array)
    {
        return *(int*)((nint)array + 8);
    }

    /// <summary>
    /// Sets up an empty header: the count (offset 8), the field at offset 12 and the data pointer
    /// (offset 4) are set to zero, and the field at offset 16 is set to 100. The other helpers read
    /// these fields directly, so a header that skips this step starts with whatever bytes were in
    /// that memory. InitMapVector uses the same layout but stores 1024 at offset 16.
    /// </summary>
    internal static unsafe void InitDbStructArray(DbStructArray* array)
    {
        *(int*)((nint)array + 8) = 0;
        *(int*)((nint)array + 12) = 0;
        *(int*)((nint)array + 4) = 0;
        *(int*)((nint)array + 16) = 100;
    }

    /// <summary>
    /// Makes the destination hold the same item pointers as src. The DB_STRUCT_ITEM objects
    /// themselves are not copied, so both arrays afterwards point at the same items. The
    /// destination is returned so calls can be chained.
    /// </summary>
    internal static unsafe DbStructArray* AssignDbStructArray(DbStructArray* array, DbStructArray* src)
    {
        ClearDbStructArray(array);
        int count = GetDbStructCount(src);
        // slh receives the source count before the loop writes slots 0 to count-1 through slp.
        // Those slots therefore have to be addressable once slh returns; for a count of 4, slots 0
        // to 3 are written.
        slh(array, count, 0);
        for (int index = 0; index < count; index++)
        {
            *slp(array, index) = *slp(src, index);
        }
        return array;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.bnl* AssignNodeLink(std.bnl* link, std.bnl* other)
    {
        // The link is reset as an int pair before CopyNodeLink2 fills it from other, so the copy
        // starts from a reset pair and not from the link's earlier values. The same pointer is
        // returned so calls can be chained.
        ResetIntPair((std.IntPair*)link);
        CopyNodeLink2((std.IntPair*)link, other);
        return link;
    }

    /// <summary>
    /// Each of these Destroy wrappers passes its pointer straight to a single helper, with no check
    /// of its own before the call.
    /// </summary>
    internal static unsafe void DestroyBrx(std.brx* target)
    {
        tde(target);
    }

    internal static unsafe void DestroyBry(std.bry* target)
    {
        tdg(target);
    }

    internal static unsafe void DestroyBrz(std.brz* target)
    {
        tdi(target);
    }

    /// <summary>
    /// Uses the same append pattern as AppendDbStruct, with tdl and index -1. A key list holding 0
    /// keys before the call and 1 after it returns 0.
    /// </summary>
    internal static unsafe int AppendKey(KeyList* keys, NativeText.NativeBlockKt* what)
    {
        tdl(keys, -1, what);
        return *(int*)((nint)keys + 8) - 1;
    }

    /// <summary>
    /// The key count is read from offset 8, the same header position that the DbStruct and Map
    /// arrays use for their counts.
    /// </summary>
    internal static unsafe int GetKeyCount(KeyList* keys)
    {
        return *(int*)((nint)keys + 8);
    }

    /// <summary>
    /// The reverse end is an iterator over a null element. It is the same value for every list, and
    /// a reverse walk from GetBnfRBegin is compared against it.
    /// </summary>
    internal static unsafe BnfIterators.RIter* GetBnfREnd(BnfIterators* list, BnfIterators.RIter* iter)
    {
        SetBnfRIter(iter, null);
        return iter;
    }

    /// <summary>
    /// Reverse begin wraps the element from GetBnfLast. It differs from GetBnfBegin only in which
    /// end of the list supplies the element.
    /// </summary>
    internal static unsafe BnfIterators.RIter* GetBnfRBegin(BnfIterators* list, BnfIterators.RIter* iter)
    {
        SetBnfRIter(iter, GetBnfLast(list));
        return iter;
    }

    /// <summary>
    /// The forward end is also an iterator over a null element, so it compares equal to the reverse
    /// end in everything except its type.
    /// </summary>
    internal static unsafe BnfIterators.Iter* GetBnfEnd(BnfIterators* list, BnfIterators.Iter* iter)
    {
        SetBnfIter(iter, null);
        return iter;
    }

    /// <summary>
    /// Forward begin wraps GetBnfFirst's result through SetBnfIter, so the iterator stores that
    /// element pointer as it stands.
    /// </summary>
    internal static unsafe BnfIterators.Iter* GetBnfBegin(BnfIterators* list, BnfIterators.Iter* iter)
    {
        SetBnfIter(iter, GetBnfFirst(list));
        return iter;
    }

    /// <summary>
    /// Every Bnf list operation in these methods works on the CList2Base embedded at byte offset 4
    /// of BnfIterators. The first 4 bytes of BnfIterators are not passed to the list helpers here.
    /// </summary>
    internal static unsafe void ResetBnfList(BnfIterators* list)
    {
        yzt((CList2Base*)((nint)list + 4));
    }

    internal static unsafe void ReleaseBnfList(BnfIterators* list)
    {
        // Release goes to yzr and Reset goes to yzt. They are separate helpers, so the two calls
        // are not interchangeable.
        yzr((CList2Base*)((nint)list + 4));
    }

    /// <summary>
    /// The element is cast to CList2ElBs for the helper and the result is cast back to P_LIST.
    /// P_LIST is therefore treated as having the CList2ElBs element layout.
    /// </summary>
    internal static unsafe P_LIST* RemoveBnf(BnfIterators* list, P_LIST* what)
    {
        return (P_LIST*)yzs((CList2Base*)((nint)list + 4), (CList2ElBs*)what);
    }

    /// <summary>
    /// Unlink uses yzq, which is a different helper from the yzs used by RemoveBnf and the yzp used
    /// by DeleteBnf. Each one returns its own result cast back to P_LIST.
    /// </summary>
    internal static unsafe P_LIST* UnlinkBnf(BnfIterators* list, P_LIST* what)
    {
        return (P_LIST*)yzq((CList2Base*)((nint)list + 4), (CList2ElBs*)what);
    }

    internal static unsafe P_LIST* DeleteBnf(BnfIterators* list, P_LIST* what)
    {
        return (P_LIST*)yzp((CList2Base*)((nint)list + 4), (CList2ElBs*)what);
    }

    /// <summary>
    /// Calls yzn, the helper behind InsertBnfAfter, with a null position. AddBnf(list, e) therefore
    /// makes the same call as InsertBnfAfter(list, null, e). Unlike the insert methods, it returns
    /// the list and not the helper's result.
    /// </summary>
    internal static unsafe BnfIterators* AddBnf(BnfIterators* list, P_LIST* element)
    {
        yzn((CList2Base*)((nint)list + 4), null, (CList2ElBs*)element);
        return list;
    }

    /// <summary>
    /// Insert-before uses yzo and insert-after uses yzn. Both take the position first and the new
    /// element second.
    /// </summary>
    internal static unsafe P_LIST* InsertBnfBefore(BnfIterators* list, P_LIST* position, P_LIST* what)
    {
        return (P_LIST*)yzo((CList2Base*)((nint)list + 4), (CList2ElBs*)position, (CList2ElBs*)what);
    }

    internal static unsafe P_LIST* InsertBnfAfter(BnfIterators* list, P_LIST* position, P_LIST* what)
    {
        return (P_LIST*)yzn((CList2Base*)((nint)list + 4), (CList2ElBs*)position, (CList2ElBs*)what);
    }

    /// <summary>
    /// The count is a uint, so a negative int converted by a caller arrives as a large value; for
    /// example, -1 becomes 4294967295.
    /// </summary>
    internal static unsafe P_LIST* GetBnfAt(BnfIterators* list, uint count)
    {
        return (P_LIST*)yzm((CList2Base*)((nint)list + 4), count);
    }

    /// <summary>
    /// The reverse lookup goes to yzl, while the forward lookup above goes to yzm. Both take the
    /// same unsigned count.
    /// </summary>
    internal static unsafe P_LIST* GetBnfAtReverse(BnfIterators* list, uint count)
    {
        return (P_LIST*)yzl((CList2Base*)((nint)list + 4), count);
    }

    internal static unsafe P_LIST* GetBnfLast(BnfIterators* list)
    {
        return (P_LIST*)yvw((CList2Base*)((nint)list + 4));
    }

    internal static unsafe P_LIST* GetBnfFirst(BnfIterators* list)
    {
        return (P_LIST*)yvv((CList2Base*)((nint)list + 4));
    }

    /// <summary>
    /// Returns whatever yzk reports for the embedded list, cast to P_LIST.
    /// </summary>
    internal static unsafe P_LIST* GetBnfCurrent(BnfIterators* list)
    {
        return (P_LIST*)yzk((CList2Base*)((nint)list + 4));
    }

    /// <summary>
    /// The Element methods treat an ElementListHandle as a CList2ElBs and call the same yy and yv
    /// helpers that the Change methods below call. P_LIST and CHANGE_ELEM lists therefore go
    /// through identical code, and only the casts differ.
    /// </summary>
    internal static unsafe P_LIST* ElementFind(ElementListHandle* element, P_LIST* head)
    {
        return (P_LIST*)yyz((CList2ElBs*)element, (CList2ElBs*)head);
    }

    internal static unsafe P_LIST* ElementFirst(ElementListHandle* element)
    {
        return (P_LIST*)yyx((CList2ElBs*)element);
    }

    internal static unsafe P_LIST* ElementLast(ElementListHandle* element)
    {
        return (P_LIST*)yyw((CList2ElBs*)element);
    }

    internal static unsafe P_LIST* ElementHead(ElementListHandle* element)
    {
        return (P_LIST*)yyy((CList2ElBs*)element);
    }

    /// <summary>
    /// Insert-after (yyv) and insert-before (yyu) both take the handle first and the element being
    /// placed second, and they return the helper's result as P_LIST.
    /// </summary>
    internal static unsafe P_LIST* ElementInsertAfter(ElementListHandle* element, P_LIST* other)
    {
        return (P_LIST*)yyv((CList2ElBs*)element, (CList2ElBs*)other);
    }

    internal static unsafe P_LIST* ElementInsertBefore(ElementListHandle* element, P_LIST* other)
    {
        return (P_LIST*)yyu((CList2ElBs*)element, (CList2ElBs*)other);
    }

    internal static unsafe P_LIST* ElementRemove(ElementListHandle* element, P_LIST* other)
    {
        return (P_LIST*)yyt((CList2ElBs*)element, (CList2ElBs*)other);
    }

    /// <summary>
    /// The counted forms pass an unsigned step count to yvs or yvr. The one-argument overloads
    /// further down call the same helpers without a count.
    /// </summary>
    internal static unsafe P_LIST* ElementNext(ElementListHandle* element, uint count)
    {
        return (P_LIST*)yvs((CList2ElBs*)element, count);
    }

    internal static unsafe P_LIST* ElementPrev(ElementListHandle* element, uint count)
    {
        return (P_LIST*)yvr((CList2ElBs*)element, count);
    }

    /// <summary>
    /// Calls the same yvs as the counted overload, but with no count argument.
    /// </summary>
    internal static unsafe P_LIST* ElementNext(ElementListHandle* element)
    {
        return (P_LIST*)yvs((CList2ElBs*)element);
    }

    internal static unsafe P_LIST* ElementPrev(ElementListHandle* element)
    {
        return (P_LIST*)yvr((CList2ElBs*)element);
    }

    /// <summary>
    /// Detach (yys) and Release (yyr) go to separate helpers. Both return the helper's result cast
    /// to P_LIST.
    /// </summary>
    internal static unsafe P_LIST* ElementDetach(ElementListHandle* element)
    {
        return (P_LIST*)yys((CList2ElBs*)element);
    }

    internal static unsafe P_LIST* ElementRelease(ElementListHandle* element)
    {
        return (P_LIST*)yyr((CList2ElBs*)element);
    }

    /// <summary>
    /// soc runs on holder first, and then the int flag at offset 20 is copied from other. The
    /// vector part is moved by MoveMapVector, with both holders viewed as MapVector, so a MapHolder
    /// starts with the MapVector layout. The flag in other is left as it was, while other's vector
    /// fields are zeroed.
    /// </summary>
    internal static unsafe void MoveMapHolder(MapHolder* holder, MapHolder* other)
    {
        soc(holder);
        *(int*)((nint)holder + 20) = *(int*)((nint)other + 20);
        MoveMapVector((MapVector*)holder, (MapVector*)other);
    }

    /// <summary>
    /// Writes the same offset-20 int that MoveMapHolder copies. Any int is stored as given, not
    /// only 0 or 1.
    /// </summary>
    internal static unsafe void SetMapHolderFlag(MapHolder* holder, int on)
    {
        *(int*)((nint)holder + 20) = on;
    }

    /// <summary>
    /// The end iterator pairs the vector with an index equal to the count. For example, 5 elements
    /// give index 5, one past the last valid index 4. For an empty vector, begin and end both hold
    /// index 0.
    /// </summary>
    internal static unsafe MapVector.Iter* GetMapEnd(MapVector* vector, MapVector.Iter* iter)
    {
        InitMapIter(iter, vector, GetMapCount(vector));
        return iter;
    }

    internal static unsafe MapVector.Iter* GetMapBegin(MapVector* vector, MapVector.Iter* iter)
    {
        InitMapIter(iter, vector, 0);
        return iter;
    }

    /// <summary>
    /// Hands storage over from other to vector. After the destination is cleared, vector takes the
    /// data pointer (offset 4), the count (offset 8) and the field at offset 12, and those fields
    /// are zeroed in other. other then reads as empty with a null data pointer. The field at offset
    /// 16 keeps each side's own value.
    /// </summary>
    internal static unsafe void MoveMapVector(MapVector* vector, MapVector* other)
    {
        ClearMapVector(vector);
        *(int*)((nint)vector + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)vector + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)vector + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)other + 4) = 0;
        *(int*)((nint)other + 8) = 0;
        *(int*)((nint)other + 12) = 0;
    }

    internal static unsafe void AssignMapArray(MapVector* vector, MAP_BASE** srcArray, int numElems)
    {
        // sop receives the element count, and its result is used as the memcpy destination, so it
        // must provide at least numElems slots. Each pointer counts as 4 bytes, so 6 pointers copy
        // 24 bytes. Unlike CopyMapVector, the vector is not cleared first.
        memcpy((void*)sop(vector, numElems, 0), (void*)srcArray, (uint)(numElems * 4));
    }

    /// <summary>
    /// Has the same effect as AssignMapVector but returns nothing. The destination is cleared and
    /// sized through sop, and then the pointers are copied through sox slot addresses. The source
    /// count is read once for sop and once for the loop.
    /// </summary>
    internal static unsafe void CopyMapVector(MapVector* vector, MapVector* srcArr)
    {
        ClearMapVector(vector);
        sop(vector, GetMapCount(srcArr), 0);
        int count = GetMapCount(srcArr);
        for (int index = 0; index < count; index++)
        {
            *sox(vector, index) = *sox(srcArr, index);
        }
    }

    /// <summary>
    /// Sets every pointer slot up to the count at offset 8 to zero and leaves the count unchanged;
    /// 3 slots means 12 bytes are cleared. A vector with no data block is skipped, so memset is
    /// never given a null destination.
    /// </summary>
    internal static unsafe void ZeroMapVector(MapVector* vector)
    {
        MAP_BASE** data = GetMapData(vector);
        if (data != null)
        {
            memset((void*)data, 0, (uint)(*(int*)((nint)vector + 8) * 4));
        }
    }

    /// <summary>
    /// Uses the same offset-4 data pointer as GetDbStructData.
    /// </summary>
    internal static unsafe MAP_BASE** GetMapData(MapVector* vector)
    {
        return *(MAP_BASE***)((nint)vector + 4);
    }

    /// <summary>
    /// Returns the slot address from sox, so callers can write the MAP_BASE pointer in place, as
    /// CopyMapVector and AssignMapVector do.
    /// </summary>
    internal static unsafe MAP_BASE** GetMapAt(MapVector* vector, int index)
    {
        return sox(vector, index);
    }

    /// <summary>
    /// As in ClearDbStructArray, the count is zeroed before spk runs.
    /// </summary>
    internal static unsafe void ClearMapVector(MapVector* vector)
    {
        *(int*)((nint)vector + 8) = 0;
        spk(vector);
    }

    /// <summary>
    /// 0 is returned on every call, whatever spa did with index 0.
    /// </summary>
    internal static unsafe int InsertMapFirst(MapVector* vector, MAP_BASE* what)
    {
        spa(vector, 0, what);
        return 0;
    }

    /// <summary>
    /// The index is read back from the count after spb runs with -1. A vector going from 7 to 8
    /// entries returns 7.
    /// </summary>
    internal static unsafe int AppendMap(MapVector* vector, MAP_BASE* what)
    {
        spb(vector, -1, what);
        return *(int*)((nint)vector + 8) - 1;
    }

    internal static unsafe int GetMapCount(MapVector* vector)
    {
        return *(int*)((nint)vector + 8);
    }

    /// <summary>
    /// Same header layout as InitDbStructArray, except that the field at offset 16 gets 1024
    /// instead of 100.
    /// </summary>
    internal static unsafe void InitMapVector(MapVector* vector)
    {
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 16) = 1024;
    }

    /// <summary>
    /// Copies src's pointers into the vector, which then shares the MAP_BASE objects with src, and
    /// returns the vector so calls can be chained.
    /// </summary>
    internal static unsafe MapVector* AssignMapVector(MapVector* vector, MapVector* src)
    {
        ClearMapVector(vector);
        int count = GetMapCount(src);
        sop(vector, count, 0);
        for (int index = 0; index < count; index++)
        {
            *sox(vector, index) = *sox(src, index);
        }
        return vector;
    }

    /// <summary>
    /// The Change methods match the Element methods one for one, calling the same helpers, with
    /// ChangeList cast to CList2ElBs and the results cast to CHANGE_ELEM.
    /// </summary>
    internal static unsafe CHANGE_ELEM* ChangeFind(ChangeList* change, CHANGE_ELEM* head)
    {
        return (CHANGE_ELEM*)yyz((CList2ElBs*)change, (CList2ElBs*)head);
    }

    internal static unsafe CHANGE_ELEM* ChangeFirst(ChangeList* change)
    {
        return (CHANGE_ELEM*)yyx((CList2ElBs*)change);
    }

    internal static unsafe CHANGE_ELEM* ChangeLast(ChangeList* change)
    {
        return (CHANGE_ELEM*)yyw((CList2ElBs*)change);
    }

    internal static unsafe CHANGE_ELEM* ChangeHead(ChangeList* change)
    {
        return (CHANGE_ELEM*)yyy((CList2ElBs*)change);
    }

    internal static unsafe CHANGE_ELEM* ChangeInsertAfter(ChangeList* change, CHANGE_ELEM* other)
    {
        return (CHANGE_ELEM*)yyv((CList2ElBs*)change, (CList2ElBs*)other);
    }

    internal static unsafe CHANGE_ELEM* ChangeInsertBefore(ChangeList* change, CHANGE_ELEM* other)
    {
        return (CHANGE_ELEM*)yyu((CList2ElBs*)change, (CList2ElBs*)other);
    }

    internal static unsafe CHANGE_ELEM* ChangeRemove(ChangeList* change, CHANGE_ELEM* other)
    {
        return (CHANGE_ELEM*)yyt((CList2ElBs*)change, (CList2ElBs*)other);
    }

    /// <summary>
    /// As with ElementNext, the counted and single-step forms both go to yvs, and the reverse forms
    /// go to yvr.
    /// </summary>
    internal static unsafe CHANGE_ELEM* ChangeNext(ChangeList* change, uint count)
    {
        return (CHANGE_ELEM*)yvs((CList2ElBs*)change, count);
    }

    internal static unsafe CHANGE_ELEM* ChangePrev(ChangeList* change, uint count)
    {
        return (CHANGE_ELEM*)yvr((CList2ElBs*)change, count);
    }

    internal static unsafe CHANGE_ELEM* ChangeNext(ChangeList* change)
    {
        return (CHANGE_ELEM*)yvs((CList2ElBs*)change);
    }

    internal static unsafe CHANGE_ELEM* ChangePrev(ChangeList* change)
    {
        return (CHANGE_ELEM*)yvr((CList2ElBs*)change);
    }

    /// <summary>
    /// Detach (yys) and Release (yyr) stay separate here as well, and both results are cast to
    /// CHANGE_ELEM.
    /// </summary>
    internal static unsafe CHANGE_ELEM* ChangeDetach(ChangeList* change)
    {
        return (CHANGE_ELEM*)yys((CList2ElBs*)change);
    }

    internal static unsafe CHANGE_ELEM* ChangeRelease(ChangeList* change)
    {
        return (CHANGE_ELEM*)yyr((CList2ElBs*)change);
    }

    internal static unsafe std.StdBlockHandle* ResetBlockHandle(std.StdBlockHandle* block)
    {
        // The handle is passed to ResetBgx through its StdBlockBase view, and the same handle
        // pointer is returned.
        ResetBgx((std.StdBlockBase*)block);
        return block;
    }

    internal static unsafe void DestroyStdBlock(std.StdBlockBase* block)
    {
        tdr(block);
    }

    internal static unsafe void DestroyAqx(std.aqx* target)
    {
        tdt(target);
    }

    internal static unsafe void DestroyAqy(std.aqy* target)
    {
        tdu(target);
    }

    internal static unsafe void DestroyAqz(std.aqz* target)
    {
        tdv(target);
    }

    internal static unsafe void DestroyArk(std.ark* target)
    {
        tdx(target);
    }

    internal static unsafe void DestroyArp(std.arp* target)
    {
        tdy(target);
    }

    /// <summary>
    /// Each Delete method here has the same shape. It runs a cleanup helper specific to the type on
    /// target, and only when bit 0 of flags is set does it pass target and a fixed byte size (60
    /// here) to delete. Flags 2 skips the delete and flags 3 performs it. target is returned
    /// unchanged in both cases.
    /// </summary>
    internal static unsafe void* DeleteClockTable(ClockTable* target, uint flags)
    {
        rcv(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 60u);
        }
        return target;
    }

    /// <summary>
    /// The pointer is cast to bts and forwarded to DestroyBts. A pointer cast only reinterprets the
    /// address, so bpl is handled as if it begins with the bts layout.
    /// </summary>
    internal static unsafe void DestroyBpl(std.bpl* target)
    {
        DestroyBts((std.bts*)target);
    }

    internal static unsafe void DestroyBpm(std.bpm* target)
    {
        DestroyBtr((std.btr*)target);
    }

    /// <summary>
    /// Same shape as DeleteClockTable, with rfh as the cleanup and 24 bytes as the size handed to
    /// delete.
    /// </summary>
    internal static unsafe void* DeleteClockListBase(ClockListBase* target, uint flags)
    {
        rfh(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    /// <summary>
    /// Same shape, with rgc as the cleanup and 20 bytes as the size.
    /// </summary>
    internal static unsafe void* DeleteBpfHandle(BpfHandle* target, uint flags)
    {
        rgc(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    /// <summary>
    /// NetworkTable uses 60 bytes, the same size as ClockTable, and rcj as the cleanup.
    /// </summary>
    internal static unsafe void* DeleteNetworkTable(NetworkTable* target, uint flags)
    {
        rcj(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 60u);
        }
        return target;
    }

    internal static unsafe void DestroyBpp(std.bpp* target)
    {
        DestroyBtq((std.btq*)target);
    }

    internal static unsafe void DestroyBpq(std.bpq* target)
    {
        DestroyBtp((std.btp*)target);
    }

    /// <summary>
    /// The list-base types in these methods pass 24 bytes and the handle types pass 20 bytes to
    /// delete.
    /// </summary>
    internal static unsafe void* DeleteNetworkListBase(NetworkListBase* target, uint flags)
    {
        rid(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteBpcHandle(BpcHandle* target, uint flags)
    {
        riy(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    /// <summary>
    /// PbHandle passes 60 bytes, unlike the other handle types, which pass 20.
    /// </summary>
    internal static unsafe void* DeletePbHandle(PbHandle* target, uint flags)
    {
        rbq(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 60u);
        }
        return target;
    }

    internal static unsafe void DestroyBpt(std.bpt* target)
    {
        DestroyBto((std.bto*)target);
    }

    internal static unsafe void DestroyBpu(std.bpu* target)
    {
        DestroyBtn((std.btn*)target);
    }

    /// <summary>
    /// Same pattern, with rkz as the cleanup; the size is 24 bytes even though the type is named a
    /// handle.
    /// </summary>
    internal static unsafe void* DeletePaHandle(PaHandle* target, uint flags)
    {
        rkz(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteBozHandle(BozHandle* target, uint flags)
    {
        rlu(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    internal static unsafe void DestroyBqn(std.bqn* target)
    {
        DestroyBtm((std.btm*)target);
    }

    internal static unsafe void DestroyBqo(std.bqo* target)
    {
        DestroyBtl((std.btl*)target);
    }

    internal static unsafe void* DeleteAttribListBase(AttribListBase* target, uint flags)
    {
        rmu(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteAttribPtrVector(AttribPtrVector* target, uint flags)
    {
        rnp(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    internal static unsafe void DestroyBqz(std.bqz* target)
    {
        DestroyBtk((std.btk*)target);
    }

    internal static unsafe void DestroyBra(std.bra* target)
    {
        DestroyBtj((std.btj*)target);
    }

    internal static unsafe void* DeleteArrayHolder(ArrayHolder* target, uint flags)
    {
        rry(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteBomHandle(BomHandle* target, uint flags)
    {
        rst(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    /// <summary>
    /// The counter types and ListBaseH pass 112 bytes to delete.
    /// </summary>
    internal static unsafe void* DeleteAttrValCounter(AttrValCounter* target, uint flags)
    {
        ruo(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 112u);
        }
        return target;
    }

    /// <summary>
    /// The map and wrapper types pass 44 bytes. The cleanup still runs first, whatever the flags.
    /// </summary>
    internal static unsafe void* DeleteAttrValMap(AttrValMap* target, uint flags)
    {
        qxk(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 44u);
        }
        return target;
    }

    internal static unsafe void DestroyBrd(std.brd* target)
    {
        DestroyBti((std.bti*)target);
    }

    internal static unsafe void DestroyBre(std.bre* target)
    {
        DestroyBth((std.bth*)target);
    }

    internal static unsafe void* DeleteAttrValSet(AttrValSet* target, uint flags)
    {
        rwf(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteAttrValBuffer(AttrValBuffer* target, uint flags)
    {
        rxa(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    internal static unsafe void* DeleteAttribCounter(AttribCounter* target, uint flags)
    {
        ryv(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 112u);
        }
        return target;
    }

    /// <summary>
    /// Same shape as the other wrappers, with qwx as the cleanup and 44 bytes as the size.
    /// </summary>
    internal static unsafe void* DeleteListWrapperI(ListWrapperI* target, uint flags)
    {
        qwx(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 44u);
        }
        return target;
    }

    internal static unsafe void* DeleteAttribStore(AttribStore* target, uint flags)
    {
        sam(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteAttribRoot(AttribRoot* target, uint flags)
    {
        sbh(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    internal static unsafe void* DeleteListBaseH(ListBaseH* target, uint flags)
    {
        sdd(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 112u);
        }
        return target;
    }

    internal static unsafe void* DeleteListWrapperG(ListWrapperG* target, uint flags)
    {
        qwl(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 44u);
        }
        return target;
    }

    /// <summary>
    /// Like the other forwarding destroys, this one reinterprets the pointer as btg and calls
    /// DestroyBtg with it.
    /// </summary>
    internal static unsafe void DestroyBri(std.bri* target)
    {
        DestroyBtg((std.btg*)target);
    }

    internal static unsafe void DestroyBrj(std.brj* target)
    {
        DestroyBtf((std.btf*)target);
    }

    internal static unsafe void* DeleteListBaseG(ListBaseG* target, uint flags)
    {
        sev(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteNxHandle(NxHandle* target, uint flags)
    {
        sfq(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    internal static unsafe void* DeleteListWrapperF(ListWrapperF* target, uint flags)
    {
        qvm(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 44u);
        }
        return target;
    }

    internal static unsafe void DestroyBrm(std.brm* target)
    {
        DestroyBte((std.bte*)target);
    }

    internal static unsafe void DestroyBrn(std.brn* target)
    {
        DestroyBtd((std.btd*)target);
    }

    internal static unsafe void* DeleteListBaseF(ListBaseF* target, uint flags)
    {
        shp(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    internal static unsafe void* DeleteNuHandle(NuHandle* target, uint flags)
    {
        sik(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    /// <summary>
    /// DbStructList passes 60 bytes to delete, after quc has run.
    /// </summary>
    internal static unsafe void* DeleteDbStructList(DbStructList* target, uint flags)
    {
        quc(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 60u);
        }
        return target;
    }

    internal static unsafe void DestroyBrv(std.brv* target)
    {
        DestroyBtc((std.btc*)target);
    }

    internal static unsafe void DestroyBrw(std.brw* target)
    {
        DestroyBtb((std.btb*)target);
    }

    internal static unsafe void* DeleteDbStructTree(DbStructTree* target, uint flags)
    {
        sla(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    /// <summary>
    /// slv runs on the array before delete receives the pointer with 20 bytes. The array header
    /// ends at the field at offset 16, which makes a 20-byte header.
    /// </summary>
    internal static unsafe void* DeleteDbStructArray(DbStructArray* target, uint flags)
    {
        slv(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    internal static unsafe void DestroyBsg(std.bsg* target)
    {
        DestroyBta((std.bta*)target);
    }

    internal static unsafe void DestroyBsm(std.bsm* target)
    {
        DestroyBsz((std.bsz*)target);
    }

    internal static unsafe void DestroyBsn(std.bsn* target)
    {
        DestroyBsy((std.bsy*)target);
    }

    /// <summary>
    /// MapHolder passes 24 bytes, one 4-byte field past the 20-byte MapVector size, which leaves
    /// room for the flag at offset 20.
    /// </summary>
    internal static unsafe void* DeleteMapHolder(MapHolder* target, uint flags)
    {
        soi(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return target;
    }

    /// <summary>
    /// The cleanup here is ReleaseMapBaseName, and the size is 32 bytes.
    /// </summary>
    internal static unsafe void* DeleteMapBase(MAP_BASE* target, uint flags)
    {
        ReleaseMapBaseName(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 32u);
        }
        return target;
    }

    /// <summary>
    /// MapVector passes 20 bytes, the same as DbStructArray, which matches the shared header
    /// layout.
    /// </summary>
    internal static unsafe void* DeleteMapVector(MapVector* target, uint flags)
    {
        spd(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return target;
    }

    /// <summary>
    /// MarshalAs U1 makes the bool cross interop as a single byte. The result is the inverse of
    /// IsAtiEmpty, so an empty list gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsRangeListNotEmpty(std.RangeList* list)
    {
        return !IsAtiEmpty((std.RangeListBase*)list);
    }

    internal static unsafe void DestroyRangeListBase(std.RangeListBase* list)
    {
        ted(list);
    }

    /// <summary>
    /// Uses the same negation pattern as IsRangeListNotEmpty, over the SortedArrayBase view.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSortedArrayNotEmpty(std.SortedArray* array)
    {
        return !IsAtjEmpty((std.SortedArrayBase*)array);
    }

    internal static unsafe void DestroySortedArrayBase(std.SortedArrayBase* array)
    {
        teg(array);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsArrayHolderNotEmpty(std.ArrayHolder* array)
    {
        return !IsAtkEmpty((std.ArrayBase*)array);
    }

    internal static unsafe void DestroyArrayBase(std.ArrayBase* array)
    {
        tej(array);
    }

    /// <summary>
    /// The NodeList view is cast to NodeListBase before the emptiness test, and the result is
    /// negated.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNodeListNotEmpty(std.NodeList* list)
    {
        return !IsAtmEmpty((std.NodeListBase*)list);
    }

    internal static unsafe void DestroyNodeListBase(std.NodeListBase* list)
    {
        tem(list);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBheNotEmpty(std.bhe* target)
    {
        return !IsBhhEmpty((std.bhh*)target);
    }

    internal static unsafe void DestroyBhh(std.bhh* target)
    {
        tep(target);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBgsNotEmpty(std.bgs* target)
    {
        return !IsBhiEmpty((std.bhi*)target);
    }

    internal static unsafe void DestroyBhi(std.bhi* target)
    {
        tes(target);
    }

    internal static unsafe void DestroyBhl(std.bhl* target)
    {
        tev(target);
    }

    internal static unsafe void DestroyBhm(std.bhm* target)
    {
        tey(target);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBgaNotEmpty(std.bga* target)
    {
        return !IsBhnEmpty((std.bhn*)target);
    }

    internal static unsafe void DestroyBhn(std.bhn* target)
    {
        tfe(target);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBfzNotEmpty(std.bfz* target)
    {
        return !IsBhoEmpty((std.bho*)target);
    }

    internal static unsafe void DestroyBho(std.bho* target)
    {
        tfh(target);
    }

    /// <summary>
    /// Both 4-byte fields are zeroed and then overwritten with the owner pointer at offset 0 and
    /// the index at offset 4. The owner therefore fits a 4-byte field, the same pointer width the
    /// header offsets assume. The index is not range-checked, since GetMapEnd passes the count
    /// itself.
    /// </summary>
    internal static unsafe MapVector.Iter* InitMapIter(MapVector.Iter* iter, MapVector* owner, int index)
    {
        *(int*)iter = 0;
        *(int*)((nint)iter + 4) = 0;
        *(MapVector**)iter = owner;
        *(int*)((nint)iter + 4) = index;
        return iter;
    }

    internal static unsafe void DestroyBsy(std.bsy* target)
    {
        tfk(target);
    }

    internal static unsafe void DestroyBsz(std.bsz* target)
    {
        tfn(target);
    }

    internal static unsafe uint GetBslSize(std.bsl* set)
    {
        std.bwz* storage = (std.bwz*)set;
        // The size is (end - start) >> 2, using the two leading 4-byte fields as addresses. Start
        // 1000 and end 1016 give 16 bytes, which is 4 entries. Subtraction binds tighter than >>
        // in C#, so the difference is shifted first and then cast to uint.
        return (uint)(*(int*)((nint)storage + 4) - *(int*)storage >> 2);
    }

    internal static unsafe void AddBslItem(std.bsl* set, MAP_BASE** value)
    {
        // value is the address of a MAP_BASE* slot, and it is forwarded unchanged to
        // FindOrInsertNode1.
        FindOrInsertNode1(set, value);
    }

    internal static unsafe void EmptyBsl(std.bsl* set)
    {
        ClearBsl(set);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBsgNotEmpty(std.bsg* target)
    {
        return !IsBtaEmpty((std.bta*)target);
    }

    internal static unsafe void DestroyBta(std.bta* target)
    {
        tfv(target);
    }

    /// <summary>
    /// Forward and reverse iterators share InitBnfIter through the BaseIter cast, so they are built
    /// in the same way and differ only in type.
    /// </summary>
    internal static unsafe BnfIterators.Iter* SetBnfIter(BnfIterators.Iter* iter, P_LIST* element)
    {
        InitBnfIter((BnfIterators.BaseIter*)iter, element);
        return iter;
    }

    internal static unsafe BnfIterators.RIter* SetBnfRIter(BnfIterators.RIter* iter, P_LIST* element)
    {
        InitBnfIter((BnfIterators.BaseIter*)iter, element);
        return iter;
    }

    /// <summary>
    /// Builds the same owner-and-index pair as InitMapIter, with a DbStructArray owner.
    /// </summary>
    internal static unsafe DbStructArray.Iter* InitDbStructIter(DbStructArray.Iter* iter, DbStructArray* owner, int index)
    {
        *(int*)iter = 0;
        *(int*)((nint)iter + 4) = 0;
        *(DbStructArray**)iter = owner;
        *(int*)((nint)iter + 4) = index;
        return iter;
    }

    internal static unsafe void DestroyBtb(std.btb* target)
    {
        tfz(target);
    }

    internal static unsafe void DestroyBtc(std.btc* target)
    {
        tgc(target);
    }

    internal static unsafe uint GetBruSize(std.bru* set)
    {
        std.bxa* storage = (std.bxa*)set;
        // Uses the same size formula as GetBslSize, over the bxa view.
        return (uint)(*(int*)((nint)storage + 4) - *(int*)storage >> 2);
    }

    internal static unsafe void AddBruItem(std.bru* set, DB_STRUCT_ITEM** value)
    {
        // Passes the DB_STRUCT_ITEM* slot address to FindOrInsertNode2, the counterpart of
        // FindOrInsertNode1 for this element type.
        FindOrInsertNode2(set, value);
    }

    internal static unsafe void EmptyBru(std.bru* set)
    {
        ClearBru(set);
    }

    /// <summary>
    /// Same owner-and-index layout, with no check on index.
    /// </summary>
    internal static unsafe NuHandle.Iter* InitNuIter(NuHandle.Iter* iter, NuHandle* owner, int index)
    {
        *(int*)iter = 0;
        *(int*)((nint)iter + 4) = 0;
        *(NuHandle**)iter = owner;
        *(int*)((nint)iter + 4) = index;
        return iter;
    }

    internal static unsafe void DestroyBtd(std.btd* target)
    {
        tgk(target);
    }

    internal static unsafe void DestroyBte(std.bte* target)
    {
        tgn(target);
    }

    internal static unsafe uint GetBrlSize(std.brl* set)
    {
        std.bxb* storage = (std.bxb*)set;
        // Uses the same size formula again: two leading 4-byte addresses, with the difference
        // shifted right by 2.
        return (uint)(*(int*)((nint)storage + 4) - *(int*)storage >> 2);
    }

    internal static unsafe void AddBrlItem(std.brl* set, SCH_ORDER_ELEM** value)
    {
        FindOrInsertNode3(set, value);
    }

    internal static unsafe void EmptyBrl(std.brl* set)
    {
        ClearBrl(set);
    }

    /// <summary>
    /// Same owner-and-index layout as the other iterator initialisers.
    /// </summary>
    internal static unsafe NxHandle.Iter* InitNxIter(NxHandle.Iter* iter, NxHandle* owner, int index)
    {
        *(int*)iter = 0;
        *(int*)((nint)iter + 4) = 0;
        *(NxHandle**)iter = owner;
        *(int*)((nint)iter + 4) = index;
        return iter;
    }

    internal static unsafe void DestroyBtf(std.btf* target)
    {
        tgv(target);
    }

    internal static unsafe void DestroyBtg(std.btg* target)
    {
        tgy(target);
    }

    internal static unsafe uint GetBrhSize(std.brh* set)
    {
        std.bxc* storage = (std.bxc*)set;
        // Same size formula, over the bxc view.
        return (uint)(*(int*)((nint)storage + 4) - *(int*)storage >> 2);
    }

    internal static unsafe void AddBrhItem(std.brh* set, tDB_PhElem** value)
    {
        FindOrInsertNode4(set, value);
    }

    internal static unsafe void EmptyBrh(std.brh* set)
    {
        // EmptyBrh calls ClearBucketContainer, while the other Empty methods call a Clear helper
        // named after their own type.
        ClearBucketContainer(set);
    }

    /// <summary>
    /// Builds the same 8-byte owner-and-index pair for AttribRoot as the other iterator
    /// initialisers.
    /// </summary>
    internal static unsafe AttribRoot.Iter* InitAttribIter(AttribRoot.Iter* iter, AttribRoot* owner, int index)
    {
        *(int*)iter = 0;
        *(int*)((nint)iter + 4) = 0;
        *(AttribRoot**)iter = owner;
        *(int*)((nint)iter + 4) = index;
        return iter;
    }
}
