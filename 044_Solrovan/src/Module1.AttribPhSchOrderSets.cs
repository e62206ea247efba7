/*
 * Helpers that work through raw pointers on three parallel sorted sets (of tDB_AttribElem,
 * tDB_PhElem and SCH_ORDER_ELEM), an intrusive list seen as tDB_PhArray or tDB_AnswerElem, a
 * std.StdPairInt set and a DbStructList. Each set has three layers: a wrapper whose comparer is
 * embedded at offset 28, a tree that keeps a node count at offset 20, and a pointer array with its
 * data pointer at +4 and its count at +8. A lookup turns a key into an index through the wrapper,
 * then turns that index into an element. Copy and move helpers work on the array's 4-byte slots,
 * and compare callbacks can reverse the order through bit 15 of the type.
 */
using StateTree;
using System;
using System.CodeDom;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Produces the three difference lists between two attribute sets (entries absent in other,
    /// entries absent in this, and shared entries) by handing every argument unchanged to tqz.
    /// </summary>
    internal static unsafe void CompareSets(ListWrapperI* self, ListWrapperI* other, T_ARRAY_STD_INT* absent_in_other, T_ARRAY_STD_INT* absent_in_this, T_ARRAY_STD_INT* same)
    {
        tqz(self, other, absent_in_other, absent_in_this, same);
    }

    /// <summary>
    /// Replaces self's slot array with a copy of ka's. The count at +8 is written before sbo runs,
    /// so sbo sees the new count. The memcpy then copies count times 4 bytes from ka's data pointer
    /// to self's; for example, 10 entries copy 40 bytes. Self's data pointer at +4 must therefore
    /// be able to take that many slots once sbo returns.
    /// </summary>
    internal static unsafe void CopyTreeFrom(ListWrapperI* self, ListWrapperI* ka)
    {
        ResetAttribArray((AttribRoot*)self);
        *(int*)((nint)self + 8) = *(int*)((nint)ka + 8);
        sbo((AttribRoot*)self);
        memcpy((void*)*(int*)((nint)self + 4), (void*)*(int*)((nint)ka + 4), (uint)(*(int*)((nint)self + 8) * 4));
        if (*(int*)((nint)self + 24) != *(int*)((nint)ka + 24))
        {
            rzh(self, (uint)(*(int*)((nint)self + 24)));
        }
    }

    /// <summary>
    /// Looks up a key in two steps: rzg, with the fixed arguments 1 and 0, turns the key into an
    /// index, and sad turns that index into the element pointer.
    /// </summary>
    internal static unsafe tDB_AttribElem* FindTreeElement(ListWrapperI* self, void* key, int* index)
    {
        int result = rzg(self, key, 1, 0);
        // The index output is optional. Callers that only want the element pass null, and nothing
        // is written.
        if (index != null)
        {
            *index = result;
        }
        tDB_AttribElem* result2 = sad((AttribStore*)self, result);
        return result2;
    }

    /// <summary>
    /// Empty notification hooks: replacing, removing or inserting an attribute element does no
    /// extra work in this set.
    /// </summary>
    internal static unsafe void OnAttribReplaced(ListWrapperI* self, tDB_AttribElem* oldElem, tDB_AttribElem* newElem)
    {
    }

    internal static unsafe void OnAttribRemoved(ListWrapperI* self, tDB_AttribElem* elem)
    {
    }

    internal static unsafe void OnAttribInserted(ListWrapperI* self, tDB_AttribElem* elem)
    {
    }

    /// <summary>
    /// Hands out a pointer into the wrapper itself rather than a separate object. The comparer
    /// lives at offset 28, so its lifetime is tied to self.
    /// </summary>
    internal static unsafe ElementComparer* GetAttribComparer(ListWrapperI* self)
    {
        ElementComparer* result = (ElementComparer*)((nint)self + 28);
        return result;
    }

    /// <summary>
    /// Compare callback for attribute slots. el1 and el2 each point at a 4-byte slot that holds an
    /// element pointer. The key is taken from el1's element and then compared against el2's
    /// element.
    /// </summary>
    internal static unsafe int CompareAttribElements(void* el1, void* el2, void* p_key_func, uint type)
    {
        // Bit 15 of type is a reverse flag. It is stripped before type reaches the key helpers and
        // applied to the result by negation. For example, type 0x8003 gives num 1 and type 3, and
        // a raw result of 1 is returned as -1.
        uint num = ((type & 0x8000) != 0) ? 1u : 0u;
        type &= 0xFFFF7FFF;
        ElementComparer* ptr = (ElementComparer*)p_key_func;
        void* key = FindAttribValue(ptr, (tDB_AttribElem*)*(int*)el1, type);
        int num2 = CompareAttribKey(key, el2, ptr, type);
        return (num == 0) ? num2 : (-num2);
    }

    /// <summary>
    /// Compares a key that has already been extracted with the element in slot el. The comparer's
    /// FindAttribSlot produces the ordering value, so lookups can skip extracting a key from a
    /// second element.
    /// </summary>
    internal static unsafe int CompareAttribKey(void* key, void* el, void* p_key_func, uint type)
    {
        ElementComparer* ptr = (ElementComparer*)p_key_func;
        return FindAttribSlot(ptr, (tDB_AttribElem*)*(int*)el, key, type);
    }

    /// <summary>
    /// Extracts the key of the requested key_type by viewing the element as a KEY_ELEM. The same
    /// yxw call serves the Ph, Sch and DbStruct element types below.
    /// </summary>
    internal static unsafe void* GetAttribKey(tDB_AttribElem* el, uint key_type)
    {
        return yxw((KEY_ELEM*)el, key_type);
    }

    /// <summary>
    /// Resets both embedded parts of the comparer: the comparer base at offset 0 and the key map at
    /// +8. Returns self so the call can be chained.
    /// </summary>
    internal static unsafe ElementComparer* ResetAttribFields(ElementComparer* self)
    {
        ResetBly((srutil.ComparerBase*)self);
        ResetBlz((srutil.KeyMapBase*)((nint)self + 8));
        return self;
    }

    /// <summary>
    /// Despite the name, this takes over other's array rather than duplicating it. sag runs on self
    /// first, the node count at +20 is copied, and then MoveAttribArrayFrom leaves other with a
    /// null data pointer and a count of zero.
    /// </summary>
    internal static unsafe void CopyAttribTree(AttribStore* self, AttribStore* other)
    {
        sag(self);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        MoveAttribArrayFrom((AttribRoot*)self, (AttribRoot*)other);
    }

    /// <summary>
    /// Stores the tree's node count at +20 directly, with no check against the array count.
    /// </summary>
    internal static unsafe void SetAttribNodeCount(AttribStore* self, int on)
    {
        *(int*)((nint)self + 20) = on;
    }

    /// <summary>
    /// The begin iterator is built with the current element count and the end iterator with 0. For
    /// 3 elements, begin gets 3 and end gets 0.
    /// </summary>
    internal static unsafe AttribRoot.Iter* BeginAttribIter(AttribRoot* self, AttribRoot.Iter* iter)
    {
        swz(iter, self, GetAttribCount(self));
        return iter;
    }

    internal static unsafe AttribRoot.Iter* EndAttribIter(AttribRoot* self, AttribRoot.Iter* iter)
    {
        swz(iter, self, 0);
        return iter;
    }

    /// <summary>
    /// Transfers ownership of the buffer. Self is reset first, then takes other's data pointer,
    /// count and the +12 word. Zeroing those words in other leaves it empty, so only self refers to
    /// the buffer.
    /// </summary>
    internal static unsafe void MoveAttribArrayFrom(AttribRoot* self, AttribRoot* other)
    {
        ResetAttribArray(self);
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)self + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)other + 4) = 0;
        *(int*)((nint)other + 8) = 0;
        *(int*)((nint)other + 12) = 0;
    }

    /// <summary>
    /// Reserves num_elems slots through sat and fills them with num_elems times 4 bytes from
    /// src_array; 5 elements copy 20 bytes. src_array must hold at least num_elems entries.
    /// </summary>
    internal static unsafe void CopyAttribItems(AttribRoot* self, tDB_AttribElem** src_array, int num_elems)
    {
        memcpy((void*)sat(self, num_elems, 0), src_array, (uint)(num_elems * 4));
    }

    /// <summary>
    /// Copies the slot values one by one through sbb after sat has sized self to src's count. Only
    /// the 4-byte element pointers are copied, so both arrays end up pointing at the same elements.
    /// </summary>
    internal static unsafe void AssignAttribArray(AttribRoot* self, AttribRoot* src_arr)
    {
        ResetAttribArray(self);
        sat(self, GetAttribCount(src_arr), 0);
        for (int i = 0; i < GetAttribCount(src_arr); i++)
        {
            int num = *(int*)sbb(src_arr, i);
            *(int*)sbb(self, i) = num;
        }
    }

    /// <summary>
    /// Zeroes every slot but leaves the count at +8 unchanged, so the array still reports the same
    /// size with null entries. An array that was never given a buffer (null data) is skipped.
    /// </summary>
    internal static unsafe void ClearAttribItems(AttribRoot* self)
    {
        tDB_AttribElem** ptr = GetAttribData(self);
        if (ptr != null)
        {
            memset((void*)ptr, 0, (uint)(*(int*)((nint)self + 8) * 4));
        }
    }

    /// <summary>
    /// Reads the data pointer stored at +4. It is null for an array set up by InitAttribEmpty.
    /// </summary>
    internal static unsafe tDB_AttribElem** GetAttribData(AttribRoot* self)
    {
        tDB_AttribElem** result = (tDB_AttribElem**)*(int*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// Gives the address of slot ind, not the element, so callers can overwrite the slot. Bounds
    /// depend on sbb.
    /// </summary>
    internal static unsafe tDB_AttribElem** GetAttribItemAt(AttribRoot* self, int ind)
    {
        tDB_AttribElem** result = sbb(self, ind);
        return result;
    }

    /// <summary>
    /// Sets the count to zero before calling sbo. The +12 word and the data pointer are not touched
    /// here.
    /// </summary>
    internal static unsafe void ResetAttribArray(AttribRoot* self)
    {
        *(int*)((nint)self + 8) = 0;
        sbo(self);
    }

    /// <summary>
    /// Inserts at position 0 through sbe, so the new element's index is always 0.
    /// </summary>
    internal static unsafe int PushAttribFront(AttribRoot* self, tDB_AttribElem* what)
    {
        sbe(self, 0, what);
        return 0;
    }

    /// <summary>
    /// Appends through sbf with -1 as the position, then reads the count again. If the count is 4
    /// after the call, the new element's index is 3.
    /// </summary>
    internal static unsafe int PushAttribBack(AttribRoot* self, tDB_AttribElem* what)
    {
        sbf(self, -1, what);
        return *(int*)((nint)self + 8) - 1;
    }

    internal static unsafe int GetAttribCount(AttribRoot* self)
    {
        int result = *(int*)((nint)self + 8);
        return result;
    }

    /// <summary>
    /// Sets up raw memory as an empty array: null data, zero count, zero +12 word, and 8192 in the
    /// +16 word.
    /// </summary>
    internal static unsafe void InitAttribEmpty(AttribRoot* self)
    {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 16) = 8192;
    }

    /// <summary>
    /// Works like AssignAttribArray but reads the source count once, before the loop, and returns
    /// self for chaining.
    /// </summary>
    internal static unsafe AttribRoot* CloneAttribArray(AttribRoot* self, AttribRoot* src)
    {
        ResetAttribArray(self);
        int num = GetAttribCount(src);
        sat(self, num, 0);
        for (int i = 0; i < num; i++)
        {
            int num2 = *(int*)sbb(src, i);
            *(int*)sbb(self, i) = num2;
        }

        return self;
    }

    /// <summary>
    /// The list node is embedded at offset 112 inside each tDB_PhArray, so element and node
    /// addresses differ by 112. An element at address A has its node at A+112, and a returned node
    /// N maps back to N-112. Null stays null in both directions.
    /// </summary>
    internal static unsafe tDB_PhArray* GetNextPhArray(ListBaseA* self, tDB_PhArray* elem)
    {
        CList2ElBs* node = yyz((CList2ElBs*)self, (CList2ElBs*)((elem != null) ? ((nint)elem + 112) : 0));
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    /// <summary>
    /// Each of these accessors runs the matching yy* or yv* helper on the embedded nodes and maps
    /// the node back through the 112-byte offset. An empty result gives null, not an address 112
    /// below zero.
    /// </summary>
    internal static unsafe tDB_PhArray* GetFirstPhArray(ListBaseA* self)
    {
        CList2ElBs* node = yyx((CList2ElBs*)self);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetLastPhArray(ListBaseA* self)
    {
        CList2ElBs* node = yyw((CList2ElBs*)self);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetRootPhArray(ListBaseA* self)
    {
        CList2ElBs* node = yyy((CList2ElBs*)self);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetPrevPhArray(ListBaseA* self, tDB_PhArray* elem)
    {
        CList2ElBs* node = yyv((CList2ElBs*)self, (CList2ElBs*)((elem != null) ? ((nint)elem + 112) : 0));
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetParentPhArray(ListBaseA* self, tDB_PhArray* elem)
    {
        CList2ElBs* node = yyu((CList2ElBs*)self, (CList2ElBs*)((elem != null) ? ((nint)elem + 112) : 0));
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* FindPhArray(ListBaseA* self, tDB_PhArray* elem)
    {
        CList2ElBs* node = yyt((CList2ElBs*)self, (CList2ElBs*)((elem != null) ? ((nint)elem + 112) : 0));
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    /// <summary>
    /// yvs and yvr are called here with a key and below without one. The bound variants take the
    /// key; the min and max variants use the overloads without a key.
    /// </summary>
    internal static unsafe tDB_PhArray* GetLowerBoundPhArray(ListBaseA* self, uint key)
    {
        CList2ElBs* node = yvs((CList2ElBs*)self, key);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetUpperBoundPhArray(ListBaseA* self, uint key)
    {
        CList2ElBs* node = yvr((CList2ElBs*)self, key);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetMinPhArray(ListBaseA* self)
    {
        CList2ElBs* node = yvs((CList2ElBs*)self);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetMaxPhArray(ListBaseA* self)
    {
        CList2ElBs* node = yvr((CList2ElBs*)self);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetSentinelPhArray(ListBaseA* self)
    {
        CList2ElBs* node = yys((CList2ElBs*)self);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    internal static unsafe tDB_PhArray* GetHeadPhArray(ListBaseA* self)
    {
        CList2ElBs* node = yyr((CList2ElBs*)self);
        return (tDB_PhArray*)((node != null) ? ((nint)node - 112) : 0);
    }

    /// <summary>
    /// Forwards to the tree layer, which writes the count at +20 of the same object.
    /// </summary>
    internal static unsafe void SetPhSetNodeCount(ListBaseH* self, int on)
    {
        SetPhSetTreeCount((ListBaseG*)self, on);
    }

    /// <summary>
    /// The set's size is the pointer array's count at +8, read through the NxHandle view of the
    /// same object.
    /// </summary>
    internal static unsafe int GetPhSetCount(ListBaseH* self)
    {
        int result = GetPhElementCount((NxHandle*)self);
        return result;
    }

    /// <summary>
    /// Ph counterpart of CompareSets: fills the three difference lists through trc.
    /// </summary>
    internal static unsafe void ComparePhSets(ListWrapperG* self, ListWrapperG* other, T_ARRAY_STD_INT* absent_in_other, T_ARRAY_STD_INT* absent_in_this, T_ARRAY_STD_INT* same)
    {
        trc(self, other, absent_in_other, absent_in_this, same);
    }

    /// <summary>
    /// Same steps as CopyTreeFrom for Ph sets. The count is set before sfy, then count times 4
    /// bytes are copied from ka's data to self's.
    /// </summary>
    internal static unsafe void CopyPhTreeFrom(ListWrapperG* self, ListWrapperG* ka)
    {
        ResetPhElementArray((NxHandle*)self);
        *(int*)((nint)self + 8) = *(int*)((nint)ka + 8);
        sfy((NxHandle*)self);
        memcpy((void*)*(int*)((nint)self + 4), (void*)*(int*)((nint)ka + 4), (uint)(*(int*)((nint)self + 8) * 4));
        if (*(int*)((nint)self + 24) != *(int*)((nint)ka + 24))
        {
            sdp(self, (uint)(*(int*)((nint)self + 24)));
        }
    }

    /// <summary>
    /// Key to index through sdo (with arguments 1 and 0), then index to element through sel. The
    /// index output is written only when the pointer is not null.
    /// </summary>
    internal static unsafe tDB_PhElem* FindPhElement(ListWrapperG* self, void* key, int* index)
    {
        int result = sdo(self, key, 1, 0);
        if (index != null)
        {
            *index = result;
        }
        tDB_PhElem* result2 = sel((ListBaseG*)self, result);
        return result2;
    }

    /// <summary>
    /// Empty hooks for Ph element replacement, removal and insertion.
    /// </summary>
    internal static unsafe void OnPhReplaced(ListWrapperG* self, tDB_PhElem* oldElem, tDB_PhElem* newElem)
    {
    }

    internal static unsafe void OnPhRemoved(ListWrapperG* self, tDB_PhElem* elem)
    {
    }

    internal static unsafe void OnPhInserted(ListWrapperG* self, tDB_PhElem* elem)
    {
    }

    /// <summary>
    /// The Ph comparer is embedded at offset 28 of the wrapper, so the returned pointer is only
    /// valid while self is.
    /// </summary>
    internal static unsafe PhElementComparer* GetPhComparer(ListWrapperG* self)
    {
        PhElementComparer* result = (PhElementComparer*)((nint)self + 28);
        return result;
    }

    /// <summary>
    /// Same reverse-flag handling as the attribute compare: bit 15 (0x8000) is removed from type
    /// and negates the result. el1 and el2 are slots that hold element pointers.
    /// </summary>
    internal static unsafe int ComparePhElements(void* el1, void* el2, void* p_key_func, uint type)
    {
        uint num = ((type & 0x8000) != 0) ? 1u : 0u;
        type &= 0xFFFF7FFF;
        PhElementComparer* ptr = (PhElementComparer*)p_key_func;
        void* key = FindPhValue(ptr, (tDB_PhElem*)*(int*)el1, type);
        int num2 = ComparePhKey(key, el2, ptr, type);
        return (num == 0) ? num2 : (-num2);
    }

    /// <summary>
    /// The key from the first element is compared against the element in slot el through
    /// FindPhSlot.
    /// </summary>
    internal static unsafe int ComparePhKey(void* key, void* el, void* p_key_func, uint type)
    {
        PhElementComparer* ptr = (PhElementComparer*)p_key_func;
        return FindPhSlot(ptr, (tDB_PhElem*)*(int*)el, key, type);
    }

    internal static unsafe void* GetPhKey(tDB_PhElem* el, uint key_type)
    {
        return yxw((KEY_ELEM*)el, key_type);
    }

    /// <summary>
    /// Resets the comparer base at offset 0 and the key map at +8, then returns self.
    /// </summary>
    internal static unsafe PhElementComparer* ResetPhComparer(PhElementComparer* self)
    {
        ResetBma((srutil.PhComparerBase*)self);
        ResetBmb((srutil.PhKeyMapBase*)((nint)self + 8));
        return self;
    }

    /// <summary>
    /// Moves other's pointer array into self after seo and copies the node count at +20. Other is
    /// left empty.
    /// </summary>
    internal static unsafe void CopyPhSetTree(ListBaseG* self, ListBaseG* other)
    {
        seo(self);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        MovePhElementsFrom((NxHandle*)self, (NxHandle*)other);
    }

    internal static unsafe void SetPhSetTreeCount(ListBaseG* self, int on)
    {
        *(int*)((nint)self + 20) = on;
    }

    /// <summary>
    /// Same iterator setup as the attribute array: begin gets the element count and end gets 0.
    /// </summary>
    internal static unsafe NxHandle.Iter* BeginPhElementIter(NxHandle* self, NxHandle.Iter* iter)
    {
        swp(iter, self, GetPhElementCount(self));
        return iter;
    }

    internal static unsafe NxHandle.Iter* EndPhElementIter(NxHandle* self, NxHandle.Iter* iter)
    {
        swp(iter, self, 0);
        return iter;
    }

    /// <summary>
    /// Takes over other's data pointer, count and +12 word, then zeroes them in other so only self
    /// refers to the buffer.
    /// </summary>
    internal static unsafe void MovePhElementsFrom(NxHandle* self, NxHandle* other)
    {
        ResetPhElementArray(self);
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)self + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)other + 4) = 0;
        *(int*)((nint)other + 8) = 0;
        *(int*)((nint)other + 12) = 0;
    }

    /// <summary>
    /// Sizes the array through sfc and copies num_elems times 4 bytes from src_array into the slots
    /// it returns.
    /// </summary>
    internal static unsafe void CopyPhElementItems(NxHandle* self, tDB_PhElem** src_array, int num_elems)
    {
        memcpy((void*)sfc(self, num_elems, 0), src_array, (uint)(num_elems * 4));
    }

    /// <summary>
    /// Copies slot by slot through sfk after sfc has sized self to src's count. The elements
    /// themselves are shared.
    /// </summary>
    internal static unsafe void AssignPhElementArray(NxHandle* self, NxHandle* src_arr)
    {
        ResetPhElementArray(self);
        sfc(self, GetPhElementCount(src_arr), 0);
        for (int i = 0; i < GetPhElementCount(src_arr); i++)
        {
            int num = *(int*)sfk(src_arr, i);
            *(int*)sfk(self, i) = num;
        }
    }

    /// <summary>
    /// Nulls every slot and keeps the count. Skipped when there is no buffer.
    /// </summary>
    internal static unsafe void ClearPhElementItems(NxHandle* self)
    {
        tDB_PhElem** ptr = GetPhElementData(self);
        if (ptr != null)
        {
            memset((void*)ptr, 0, (uint)(*(int*)((nint)self + 8) * 4));
        }
    }

    internal static unsafe tDB_PhElem** GetPhElementData(NxHandle* self)
    {
        tDB_PhElem** result = (tDB_PhElem**)*(int*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// Returns the address of slot ind through sfk.
    /// </summary>
    internal static unsafe tDB_PhElem** GetPhElementAt(NxHandle* self, int ind)
    {
        tDB_PhElem** result = sfk(self, ind);
        return result;
    }

    /// <summary>
    /// Sets the count to zero, then calls sfy. The data pointer is left in place.
    /// </summary>
    internal static unsafe void ResetPhElementArray(NxHandle* self)
    {
        *(int*)((nint)self + 8) = 0;
        sfy(self);
    }

    /// <summary>
    /// Front insertion through sfn at position 0; the returned index is always 0.
    /// </summary>
    internal static unsafe int PushPhElementFront(NxHandle* self, tDB_PhElem* what)
    {
        sfn(self, 0, what);
        return 0;
    }

    /// <summary>
    /// Appends through sfo at position -1 and returns count minus 1 read after the call, which is
    /// the new last index.
    /// </summary>
    internal static unsafe int PushPhElementBack(NxHandle* self, tDB_PhElem* what)
    {
        sfo(self, -1, what);
        return *(int*)((nint)self + 8) - 1;
    }

    internal static unsafe int GetPhElementCount(NxHandle* self)
    {
        int result = *(int*)((nint)self + 8);
        return result;
    }

    /// <summary>
    /// Empty Ph array: null data, zero count, zero +12 word, and 8192 in the +16 word.
    /// </summary>
    internal static unsafe void InitPhElementEmpty(NxHandle* self)
    {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 16) = 8192;
    }

    /// <summary>
    /// Caches the source count, sizes self through sfc, copies each slot, and returns self.
    /// </summary>
    internal static unsafe NxHandle* ClonePhElementArray(NxHandle* self, NxHandle* src)
    {
        ResetPhElementArray(self);
        int num = GetPhElementCount(src);
        sfc(self, num, 0);
        for (int i = 0; i < num; i++)
        {
            int num2 = *(int*)sfk(src, i);
            *(int*)sfk(self, i) = num2;
        }

        return self;
    }

    /// <summary>
    /// Sch counterpart of CompareSets, passing every argument unchanged to trf.
    /// </summary>
    internal static unsafe void CompareSchSets(ListWrapperF* self, ListWrapperF* other, T_ARRAY_STD_INT* absent_in_other, T_ARRAY_STD_INT* absent_in_this, T_ARRAY_STD_INT* same)
    {
        trf(self, other, absent_in_other, absent_in_this, same);
    }

    /// <summary>
    /// Mirrors CopyTreeFrom for Sch sets: reset, copy the count, call sir, then memcpy count times
    /// 4 bytes of slots from ka.
    /// </summary>
    internal static unsafe void CopySchTreeFrom(ListWrapperF* self, ListWrapperF* ka)
    {
        ResetSchElementArray((NuHandle*)self);
        *(int*)((nint)self + 8) = *(int*)((nint)ka + 8);
        sir((NuHandle*)self);
        memcpy((void*)*(int*)((nint)self + 4), (void*)*(int*)((nint)ka + 4), (uint)(*(int*)((nint)self + 8) * 4));
        if (*(int*)((nint)self + 24) != *(int*)((nint)ka + 24))
        {
            sgk(self, (uint)(*(int*)((nint)self + 24)));
        }
    }

    /// <summary>
    /// Key to index through sgj (with arguments 1 and 0), then index to element through shg. The
    /// index output is optional.
    /// </summary>
    internal static unsafe SCH_ORDER_ELEM* FindSchElement(ListWrapperF* self, void* key, int* index)
    {
        int result = sgj(self, key, 1, 0);
        if (index != null)
        {
            *index = result;
        }
        SCH_ORDER_ELEM* result2 = shg((ListBaseF*)self, result);
        return result2;
    }

    /// <summary>
    /// Empty hooks for Sch element replacement, removal and insertion.
    /// </summary>
    internal static unsafe void OnSchReplaced(ListWrapperF* self, SCH_ORDER_ELEM* oldElem, SCH_ORDER_ELEM* newElem)
    {
    }

    internal static unsafe void OnSchRemoved(ListWrapperF* self, SCH_ORDER_ELEM* elem)
    {
    }

    internal static unsafe void OnSchInserted(ListWrapperF* self, SCH_ORDER_ELEM* elem)
    {
    }

    /// <summary>
    /// The Sch comparer sits at offset 28 inside the wrapper.
    /// </summary>
    internal static unsafe SchElementComparer* GetSchComparer(ListWrapperF* self)
    {
        SchElementComparer* result = (SchElementComparer*)((nint)self + 28);
        return result;
    }

    /// <summary>
    /// A set bit 15 in type reverses the comparison. For example, 0x8001 becomes type 1 with the
    /// result negated.
    /// </summary>
    internal static unsafe int CompareSchElements(void* el1, void* el2, void* p_key_func, uint type)
    {
        uint num = ((type & 0x8000) != 0) ? 1u : 0u;
        type &= 0xFFFF7FFF;
        SchElementComparer* ptr = (SchElementComparer*)p_key_func;
        void* key = FindSchOrderValue(ptr, (SCH_ORDER_ELEM*)*(int*)el1, type);
        int num2 = CompareSchKey(key, el2, ptr, type);
        return (num == 0) ? num2 : (-num2);
    }

    /// <summary>
    /// Compares a prepared key with the element in slot el through FindSchOrderSlot.
    /// </summary>
    internal static unsafe int CompareSchKey(void* key, void* el, void* p_key_func, uint type)
    {
        SchElementComparer* ptr = (SchElementComparer*)p_key_func;
        return FindSchOrderSlot(ptr, (SCH_ORDER_ELEM*)*(int*)el, key, type);
    }

    internal static unsafe void* GetSchKey(SCH_ORDER_ELEM* el, uint key_type)
    {
        return yxw((KEY_ELEM*)el, key_type);
    }

    /// <summary>
    /// Resets the comparer base at offset 0 and the key map at +8, returning self.
    /// </summary>
    internal static unsafe SchElementComparer* ResetSchComparer(SchElementComparer* self)
    {
        ResetBmc((srutil.SchComparerBase*)self);
        ResetBmd((srutil.SchKeyMapBase*)((nint)self + 8));
        return self;
    }

    /// <summary>
    /// shj runs on self, the node count at +20 is copied, and other's array is moved into self,
    /// leaving other empty.
    /// </summary>
    internal static unsafe void CopySchOrderTree(ListBaseF* self, ListBaseF* other)
    {
        shj(self);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        MoveSchElementsFrom((NuHandle*)self, (NuHandle*)other);
    }

    internal static unsafe void SetSchOrderTreeCount(ListBaseF* self, int on)
    {
        *(int*)((nint)self + 20) = on;
    }

    /// <summary>
    /// Begin iterator with the element count, end iterator with 0, built through swf.
    /// </summary>
    internal static unsafe NuHandle.Iter* BeginSchElementIter(NuHandle* self, NuHandle.Iter* iter)
    {
        swf(iter, self, GetSchElementCount(self));
        return iter;
    }

    internal static unsafe NuHandle.Iter* EndSchElementIter(NuHandle* self, NuHandle.Iter* iter)
    {
        swf(iter, self, 0);
        return iter;
    }

    /// <summary>
    /// Ownership transfer as in the other move helpers: self is reset, takes the three words, and
    /// other's are zeroed.
    /// </summary>
    internal static unsafe void MoveSchElementsFrom(NuHandle* self, NuHandle* other)
    {
        ResetSchElementArray(self);
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)self + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)other + 4) = 0;
        *(int*)((nint)other + 8) = 0;
        *(int*)((nint)other + 12) = 0;
    }

    /// <summary>
    /// Sizes the array through shw and bulk-copies num_elems times 4 bytes of element pointers.
    /// </summary>
    internal static unsafe void CopySchElementItems(NuHandle* self, SCH_ORDER_ELEM** src_array, int num_elems)
    {
        memcpy((void*)shw(self, num_elems, 0), src_array, (uint)(num_elems * 4));
    }

    /// <summary>
    /// Copies each slot value through sie after shw has sized self. Only the element pointers are
    /// copied.
    /// </summary>
    internal static unsafe void AssignSchElementArray(NuHandle* self, NuHandle* src_arr)
    {
        ResetSchElementArray(self);
        shw(self, GetSchElementCount(src_arr), 0);
        for (int i = 0; i < GetSchElementCount(src_arr); i++)
        {
            int num = *(int*)sie(src_arr, i);
            *(int*)sie(self, i) = num;
        }
    }

    /// <summary>
    /// Nulls the slots over count times 4 bytes without changing the count. A null buffer is
    /// skipped.
    /// </summary>
    internal static unsafe void ClearSchElementItems(NuHandle* self)
    {
        SCH_ORDER_ELEM** ptr = GetSchElementData(self);
        if (ptr != null)
        {
            memset((void*)ptr, 0, (uint)(*(int*)((nint)self + 8) * 4));
        }
    }

    internal static unsafe SCH_ORDER_ELEM** GetSchElementData(NuHandle* self)
    {
        SCH_ORDER_ELEM** result = (SCH_ORDER_ELEM**)*(int*)((nint)self + 4);
        return result;
    }

    internal static unsafe SCH_ORDER_ELEM** GetSchElementAt(NuHandle* self, int ind)
    {
        SCH_ORDER_ELEM** result = sie(self, ind);
        return result;
    }

    /// <summary>
    /// Zeroes the count, then calls sir.
    /// </summary>
    internal static unsafe void ResetSchElementArray(NuHandle* self)
    {
        *(int*)((nint)self + 8) = 0;
        sir(self);
    }

    /// <summary>
    /// Front insertion through sih; the returned index is 0.
    /// </summary>
    internal static unsafe int PushSchElementFront(NuHandle* self, SCH_ORDER_ELEM* what)
    {
        sih(self, 0, what);
        return 0;
    }

    /// <summary>
    /// Appends through sii at position -1 and returns the count read afterwards minus 1.
    /// </summary>
    internal static unsafe int PushSchElementBack(NuHandle* self, SCH_ORDER_ELEM* what)
    {
        sii(self, -1, what);
        return *(int*)((nint)self + 8) - 1;
    }

    internal static unsafe int GetSchElementCount(NuHandle* self)
    {
        int result = *(int*)((nint)self + 8);
        return result;
    }

    /// <summary>
    /// Unlike the attribute and Ph arrays, the Sch array's +16 word starts at 1024, not 8192.
    /// </summary>
    internal static unsafe void InitSchElementEmpty(NuHandle* self)
    {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 16) = 1024;
    }

    /// <summary>
    /// Caches the source count, sizes through shw, copies each slot through sie, and returns self.
    /// </summary>
    internal static unsafe NuHandle* CloneSchElementArray(NuHandle* self, NuHandle* src)
    {
        ResetSchElementArray(self);
        int num = GetSchElementCount(src);
        shw(self, num, 0);
        for (int i = 0; i < num; i++)
        {
            int num2 = *(int*)sie(src, i);
            *(int*)sie(self, i) = num2;
        }

        return self;
    }

    /// <summary>
    /// Clearing hands the set to FreeBnsBuffer through its StdPairIntZero view.
    /// </summary>
    internal static unsafe void ClearStdSet(std.StdPairInt* self)
    {
        FreeBnsBuffer((std.StdPairIntZero*)self);
    }

    /// <summary>
    /// qux runs on self before the nodes from _Right (passed through PassThroughNode1) are linked
    /// in by MoveNodeLink1. Returns self so assignments can be chained.
    /// </summary>
    internal static unsafe std.StdPairInt* MoveAssignStdSet(std.StdPairInt* self, std.StdPairInt* _Right)
    {
        qux((std.StdPairIntZero*)self);
        MoveNodeLink1((std.StdPairIntZero*)self, (std.StdPairIntZero*)PassThroughNode1(_Right));
        return self;
    }

    /// <summary>
    /// Same order as the move assignment, qux on self first, but CopyNodeLink1 takes _Other
    /// directly.
    /// </summary>
    internal static unsafe std.StdPairInt* CopyAssignStdSet(std.StdPairInt* self, std.StdPairInt* _Other)
    {
        qux((std.StdPairIntZero*)self);
        CopyNodeLink1((std.StdPairIntZero*)self, _Other);
        return self;
    }

    /// <summary>
    /// Answer elements are cast straight to list nodes with no offset, unlike tDB_PhArray's
    /// 112-byte shift. So a tDB_AnswerElem must begin with its CList2ElBs node.
    /// </summary>
    internal static unsafe tDB_AnswerElem* FindAnswerElement(AnswerList* self, tDB_AnswerElem* elem)
    {
        return (tDB_AnswerElem*)yyz((CList2ElBs*)self, (CList2ElBs*)elem);
    }

    internal static unsafe tDB_AnswerElem* GetFirstAnswer(AnswerList* self)
    {
        return (tDB_AnswerElem*)yyx((CList2ElBs*)self);
    }

    internal static unsafe tDB_AnswerElem* GetLastAnswer(AnswerList* self)
    {
        return (tDB_AnswerElem*)yyw((CList2ElBs*)self);
    }

    internal static unsafe tDB_AnswerElem* GetRootAnswer(AnswerList* self)
    {
        return (tDB_AnswerElem*)yyy((CList2ElBs*)self);
    }

    internal static unsafe tDB_AnswerElem* GetPrevAnswer(AnswerList* self, tDB_AnswerElem* elem)
    {
        return (tDB_AnswerElem*)yyv((CList2ElBs*)self, (CList2ElBs*)elem);
    }

    internal static unsafe tDB_AnswerElem* GetParentAnswer(AnswerList* self, tDB_AnswerElem* elem)
    {
        return (tDB_AnswerElem*)yyu((CList2ElBs*)self, (CList2ElBs*)elem);
    }

    internal static unsafe tDB_AnswerElem* GetNextAnswer(AnswerList* self, tDB_AnswerElem* elem)
    {
        return (tDB_AnswerElem*)yyt((CList2ElBs*)self, (CList2ElBs*)elem);
    }

    /// <summary>
    /// The key overloads of yvs and yvr give the bounds; the overloads without a key below give the
    /// min and max.
    /// </summary>
    internal static unsafe tDB_AnswerElem* GetAnswerLowerBound(AnswerList* self, uint key)
    {
        return (tDB_AnswerElem*)yvs((CList2ElBs*)self, key);
    }

    internal static unsafe tDB_AnswerElem* GetAnswerUpperBound(AnswerList* self, uint key)
    {
        return (tDB_AnswerElem*)yvr((CList2ElBs*)self, key);
    }

    internal static unsafe tDB_AnswerElem* GetAnswerMin(AnswerList* self)
    {
        return (tDB_AnswerElem*)yvs((CList2ElBs*)self);
    }

    internal static unsafe tDB_AnswerElem* GetAnswerMax(AnswerList* self)
    {
        return (tDB_AnswerElem*)yvr((CList2ElBs*)self);
    }

    internal static unsafe tDB_AnswerElem* GetAnswerSentinel(AnswerList* self)
    {
        return (tDB_AnswerElem*)yys((CList2ElBs*)self);
    }

    internal static unsafe tDB_AnswerElem* GetAnswerHead(AnswerList* self)
    {
        return (tDB_AnswerElem*)yyr((CList2ElBs*)self);
    }

    /// <summary>
    /// Clears self through sku, then appends each source slot value through slr in index order.
    /// Self ends up pointing at the same DB_STRUCT_ITEM objects as src.
    /// </summary>
    internal static unsafe void CopyDbStructList(DbStructList* self, DbStructList* src)
    {
        sku((DbStructTree*)self);
        int num = slu((DbStructArray*)src);
        for (int i = 0; i < num; i++)
        {
            slr((DbStructArray*)self, *(int*)slj((DbStructArray*)src, i));
        }
    }

    /// <summary>
    /// Index through sjs with only the key array, then index to item through skr. The index output
    /// is optional.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM* FindDbStruct(DbStructList* self, T_KEY_ARRAY* t_key_arr, int* index)
    {
        int result = sjs(self, t_key_arr);
        if (index != null)
        {
            *index = result;
        }
        DB_STRUCT_ITEM* result2 = skr((DbStructTree*)self, result);
        return result2;
    }

    /// <summary>
    /// Uses sjt with the fixed arguments 1 and 0 instead of sjs. Otherwise it matches FindDbStruct.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM* FindDbStructUnique(DbStructList* self, T_KEY_ARRAY* t_key_arr, int* index)
    {
        int result = sjt(self, t_key_arr, 1, 0);
        if (index != null)
        {
            *index = result;
        }
        DB_STRUCT_ITEM* result2 = skr((DbStructTree*)self, result);
        return result2;
    }

    /// <summary>
    /// Lets GetDbStructIndex pick the search, then maps the index to an item through skr.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM* FindDbStructFirst(DbStructList* self, T_KEY_ARRAY* t_key_arr, int* index)
    {
        int result = GetDbStructIndex(self, t_key_arr);
        if (index != null)
        {
            *index = result;
        }
        DB_STRUCT_ITEM* result2 = skr((DbStructTree*)self, result);
        return result2;
    }

    /// <summary>
    /// When HasDbStructKey reports the key array as matching with unique set, sjt (with 1 and 0) is
    /// used; otherwise sjs.
    /// </summary>
    internal static unsafe int GetDbStructIndex(DbStructList* self, T_KEY_ARRAY* t_key_arr)
    {
        int result = ((!HasDbStructKey(self, t_key_arr, unique: true)) ? sjs(self, t_key_arr) : sjt(self, t_key_arr, 1, 0));
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasDbStructKey(DbStructList* self, T_KEY_ARRAY* t_key_arr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool unique)
    {
        // The check runs oby on the dword array embedded at offset 24 of the list.
        bool result = oby((T_DWORD_ARR*)((nint)self + 24), t_key_arr, unique);
        return result;
    }

    internal static unsafe void* GetDbStructKey(DB_STRUCT_ITEM* el, uint key_type)
    {
        return yxw((KEY_ELEM*)el, key_type);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasOnlyDbStructKey(DbStructList* self, uint key)
    {
        // True only when the dword array at +24 holds exactly one entry and that entry equals key.
        // For example, [5] with key 5 gives true, while [5, 7] or [6] gives false.
        return ((ptp((DwordArrayBase*)((nint)self + 24)) == 1 && *(int*)ptl((DwordArrayBase*)((nint)self + 24), 0) == (int)key) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Resets the comparer state at offset 0 and the key map state at +8, returning self.
    /// </summary>
    internal static unsafe KeyComparerHolder* ResetDbStructComparer(KeyComparerHolder* self)
    {
        ResetBmg((srutil.ComparerState*)self);
        ResetBmh((srutil.KeyMapState*)((nint)self + 8));
        return self;
    }

    /// <summary>
    /// sku clears self, the node count at +20 is copied, and other's array is moved over, leaving
    /// other empty.
    /// </summary>
    internal static unsafe void CopyDbStructTree(DbStructTree* self, DbStructTree* other)
    {
        sku(self);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        MoveDbStructFrom((DbStructArray*)self, (DbStructArray*)other);
    }

    internal static unsafe void SetDbStructTreeCount(DbStructTree* self, int on)
    {
        *(int*)((nint)self + 20) = on;
    }

    /// <summary>
    /// The begin iterator gets the count from slu; the end iterator gets 0.
    /// </summary>
    internal static unsafe DbStructArray.Iter* BeginDbStructIter(DbStructArray* self, DbStructArray.Iter* iter)
    {
        svv(iter, self, slu(self));
        return iter;
    }

    internal static unsafe DbStructArray.Iter* EndDbStructIter(DbStructArray* self, DbStructArray.Iter* iter)
    {
        svv(iter, self, 0);
        return iter;
    }

    /// <summary>
    /// slm runs on self before it takes other's data pointer, count and +12 word; zeroing them in
    /// other leaves it empty.
    /// </summary>
    internal static unsafe void MoveDbStructFrom(DbStructArray* self, DbStructArray* other)
    {
        slm(self);
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)self + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)other + 4) = 0;
        *(int*)((nint)other + 8) = 0;
        *(int*)((nint)other + 12) = 0;
    }

    /// <summary>
    /// slh sizes the array and returns where num_elems times 4 bytes of src_array are copied.
    /// </summary>
    internal static unsafe void CopyDbStructItems(DbStructArray* self, DB_STRUCT_ITEM** src_array, int num_elems)
    {
        memcpy((void*)slh(self, num_elems, 0), src_array, (uint)(num_elems * 4));
    }

    /// <summary>
    /// Calls slm, sizes self through slh, then copies each slot through slp.
    /// </summary>
    internal static unsafe void AssignDbStructArray(DbStructArray* self, DbStructArray* src_arr)
    {
        slm(self);
        slh(self, slu(src_arr), 0);
        for (int i = 0; i < slu(src_arr); i++)
        {
            int num = *(int*)slp(src_arr, i);
            *(int*)slp(self, i) = num;
        }
    }

    /// <summary>
    /// The data pointer comes from sli. When it is not null, the slots are nulled over count times
    /// 4 bytes and the count at +8 is kept.
    /// </summary>
    internal static unsafe void ClearDbStructItems(DbStructArray* self)
    {
        DB_STRUCT_ITEM** ptr = sli(self);
        if (ptr != null)
        {
            memset((void*)ptr, 0, (uint)(*(int*)((nint)self + 8) * 4));
        }
    }
}
