internal partial class Module1 {
    /// <summary>
    /// Fills an iterator in place and returns the same pointer. The first 4 bytes get the address
    /// of obj and the next 4 bytes get ind, so obj at 0x2000 with ind 3 leaves the words {0x2000,
    /// 3}. Both words are zeroed first and then overwritten. No range check is made on ind.
    /// </summary>
    internal static unsafe AttrValBuffer.Iter* InitBohIter(AttrValBuffer.Iter* a, AttrValBuffer* obj, int ind) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)obj;
        *(int*)((nint)a + 4) = ind;
        return a;
    }
    /// <summary>
    /// Passes the object straight to thg and does nothing else, so any cleanup rule lives in thg.
    /// </summary>
    internal static unsafe void DestroyBth(std.bth* a) {
        thg(a);
    }
    internal static unsafe void DestroyBti(std.bti* a) {
        thj(a);
    }
    /// <summary>
    /// Reads the vector's first two words, the begin address at offset 0 and the end address at
    /// offset 4. It turns their byte distance into an element count. Each element is a 4-byte
    /// pointer, so begin 0x1000 and end 0x1010 give 16 bytes and a count of 4. A vector whose two
    /// words are both zero gives 0.
    /// </summary>
    internal static unsafe uint GetBrcCount(std.brc* a) {
        std.bxd* vector = (std.bxd*)a;
        // Subtraction binds tighter than >>, so the byte difference is taken first and then
        // divided by 4.
        uint count = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        return count;
    }
    /// <summary>
    /// Forwards to FindOrInsertNode5 with the address of the caller's element pointer rather than
    /// the pointer itself. Any change to the container happens there.
    /// </summary>
    internal static unsafe void AddBrcAttrValue(std.brc* a, tDB_AttrValElem** _Val) {
        FindOrInsertNode5(a, _Val);
    }
    /// <summary>
    /// Clearing is done entirely by ClearAttrValueContainer on the same pointer. This layer holds
    /// no state of its own.
    /// </summary>
    internal static unsafe void ClearBrc(std.brc* a) {
        ClearAttrValueContainer(a);
    }
    /// <summary>
    /// Same two-word layout as InitBohIter: the object address goes in the first word and the index
    /// in the second.
    /// </summary>
    internal static unsafe BomHandle.Iter* InitBomIter(BomHandle.Iter* a, BomHandle* obj, int ind) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)obj;
        *(int*)((nint)a + 4) = ind;
        return a;
    }
    /// <summary>
    /// Pure forwarding to thr; the same pattern holds for the other Destroy wrappers in this class.
    /// </summary>
    internal static unsafe void DestroyBtj(std.btj* a) {
        thr(a);
    }
    internal static unsafe void DestroyBtk(std.btk* a) {
        thu(a);
    }
    /// <summary>
    /// Same begin/end arithmetic as GetBrcCount, read through the bxe view. For example, 8 bytes
    /// between begin and end give 2 elements.
    /// </summary>
    internal static unsafe uint GetBqyCount(std.bqy* a) {
        std.bxe* vector = (std.bxe*)a;
        uint count = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        return count;
    }
    /// <summary>
    /// The element pointer's address goes to FindOrInsertNode6; nothing is checked here first.
    /// </summary>
    internal static unsafe void AddBqyButton(std.bqy* a, tDB_JBtnElem** _Val) {
        FindOrInsertNode6(a, _Val);
    }
    internal static unsafe void ClearBqy(std.bqy* a) {
        ClearButtonContainer(a);
    }
    /// <summary>
    /// Writes the object address and then the index into the two words of the iterator.
    /// </summary>
    internal static unsafe AttribPtrVector.Iter* InitBovIter(AttribPtrVector.Iter* a, AttribPtrVector* obj, int ind) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)obj;
        *(int*)((nint)a + 4) = ind;
        return a;
    }
    internal static unsafe void DestroyBtl(std.btl* a) {
        tic(a);
    }
    internal static unsafe void DestroyBtm(std.btm* a) {
        tif(a);
    }
    /// <summary>
    /// Counts 4-byte slots between the begin and end words. A 12-byte span gives 3.
    /// </summary>
    internal static unsafe uint GetBqmCount(std.bqm* a) {
        std.bxf* vector = (std.bxf*)a;
        uint count = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        return count;
    }
    /// <summary>
    /// FindOrInsertNode7 receives the address of the caller's attribute element pointer.
    /// </summary>
    internal static unsafe void AddBqmAttrib(std.bqm* a, tDB_AttribElem** _Val) {
        FindOrInsertNode7(a, _Val);
    }
    internal static unsafe void ClearBqm(std.bqm* a) {
        ClearAttribContainer(a);
    }
    /// <summary>
    /// Same iterator layout as the other Init*Iter helpers: the address in word 0 and the index in
    /// word 1.
    /// </summary>
    internal static unsafe BozHandle.Iter* InitBozIter(BozHandle.Iter* a, BozHandle* obj, int ind) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)obj;
        *(int*)((nint)a + 4) = ind;
        return a;
    }
    internal static unsafe void DestroyBtn(std.btn* a) {
        tin(a);
    }
    internal static unsafe void DestroyBto(std.bto* a) {
        tiq(a);
    }
    /// <summary>
    /// Element count is (end − begin) &gt;&gt; 2. For example, 0x4000 to 0x4014 is 20 bytes, which
    /// gives 5.
    /// </summary>
    internal static unsafe uint GetBpsCount(std.bps* a) {
        std.bxg* vector = (std.bxg*)a;
        uint count = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        return count;
    }
    /// <summary>
    /// Insertion is left wholly to InsertSchedule with the address of the schedule pointer.
    /// </summary>
    internal static unsafe void AddBpsSchedule(std.bps* a, SCHEDULE** _Val) {
        InsertSchedule(a, _Val);
    }
    internal static unsafe void ClearBps(std.bps* a) {
        ClearScheduleContainer(a);
    }
    /// <summary>
    /// Stores obj and ind into the iterator's two words and hands back the same iterator pointer.
    /// </summary>
    internal static unsafe BpcHandle.Iter* InitBpcIter(BpcHandle.Iter* a, BpcHandle* obj, int ind) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)obj;
        *(int*)((nint)a + 4) = ind;
        return a;
    }
    internal static unsafe void DestroyBtp(std.btp* a) {
        tiy(a);
    }
    internal static unsafe void DestroyBtq(std.btq* a) {
        tjb(a);
    }
    /// <summary>
    /// Same pointer-span count, read through the bxh view.
    /// </summary>
    internal static unsafe uint GetBpoCount(std.bpo* a) {
        std.bxh* vector = (std.bxh*)a;
        uint count = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        return count;
    }
    /// <summary>
    /// InsertNetwork gets the container and the address of the network pointer unchanged.
    /// </summary>
    internal static unsafe void AddBpoNetwork(std.bpo* a, NETWORK** _Val) {
        InsertNetwork(a, _Val);
    }
    internal static unsafe void ClearBpo(std.bpo* a) {
        ClearNetworkContainer(a);
    }
    /// <summary>
    /// Two-word iterator initialisation: the address first, then the index.
    /// </summary>
    internal static unsafe BpfHandle.Iter* InitBpfIter(BpfHandle.Iter* a, BpfHandle* obj, int ind) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)obj;
        *(int*)((nint)a + 4) = ind;
        return a;
    }
    internal static unsafe void DestroyBtr(std.btr* a) {
        tjj(a);
    }
    internal static unsafe void DestroyBts(std.bts* a) {
        tjm(a);
    }
    /// <summary>
    /// Counts the clock element pointers between the begin and end words, 4 bytes per element.
    /// </summary>
    internal static unsafe uint GetBpkCount(std.bpk* a) {
        std.bxi* vector = (std.bxi*)a;
        uint count = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        return count;
    }
    /// <summary>
    /// Forwards to InsertClockElem with the address of the clock element pointer.
    /// </summary>
    internal static unsafe void AddBpkClock(std.bpk* a, CLOCK_ELEM** _Val) {
        InsertClockElem(a, _Val);
    }
    internal static unsafe void ClearBpk(std.bpk* a) {
        ClearClockContainer(a);
    }
    /// <summary>
    /// Reinterprets the base pointer as a node pointer without checking the object's real type. The
    /// caller must already know that a addresses a node.
    /// </summary>
    internal static unsafe std.HolderNode* CastBttToBtu(std.HolderBase* a) {
        std.HolderNode* result = (std.HolderNode*)a;
        return result;
    }
    /// <summary>
    /// Zeroes the first two 32-bit words and returns a so the call can be chained. Whatever those
    /// words held before is overwritten, not released.
    /// </summary>
    internal static unsafe srutil.SrutilListB* ResetBlh(srutil.SrutilListB* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.SrutilListA* ResetBlg(srutil.SrutilListA* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// The pair object holds one list at offset 0 and another at offset 8. This returns
    /// HasPendingBlh's answer for the list at offset 8.
    /// </summary>
    internal static unsafe bool IsBlhEmpty(SrutilPairA* a) {
        bool result = HasPendingBlh((srutil.SrutilListB*)((nint)a + 8));
        return result;
    }
    /// <summary>
    /// Same check, but on the list at offset 0 through HasPendingBlg.
    /// </summary>
    internal static unsafe bool IsBlgEmpty(SrutilPairA* a) {
        bool result = HasPendingBlg((srutil.SrutilListA*)((nint)a));
        return result;
    }
    /// <summary>
    /// Looks up el with key in the offset-8 list. key_type is first masked with 4294934527U
    /// (0xFFFF7FFF), which clears only bit 15 and keeps every other bit. For example, 0x8003
    /// becomes 0x0003 and 0x0003 stays 0x0003. A caller that sets that bit therefore gets the same
    /// call to tju as one that doesn't.
    /// </summary>
    internal static unsafe int FindClockSlot(SrutilPairA* a, CLOCK_ELEM* el, void* key, uint key_type) {
        int result = tju((srutil.SrutilListB*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// Uses the offset-0 list and takes no key, but applies the same bit-15 mask to key_type before
    /// calling tjw.
    /// </summary>
    internal static unsafe void* FindClockValue(SrutilPairA* a, CLOCK_ELEM* el, uint key_type) {
        void* result = tjw((srutil.SrutilListA*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// Zeroes two words and returns a; this is the reset for the offset-8 list of SrutilPairB.
    /// </summary>
    internal static unsafe srutil.SrutilListD* ResetBlj(srutil.SrutilListD* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.SrutilListC* ResetBli(srutil.SrutilListC* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// Checks the list at offset 8 of SrutilPairB through HasPendingBlj.
    /// </summary>
    internal static unsafe bool IsBljEmpty(SrutilPairB* a) {
        bool result = HasPendingBlj((srutil.SrutilListD*)((nint)a + 8));
        return result;
    }
    internal static unsafe bool IsBliEmpty(SrutilPairB* a) {
        bool result = HasPendingBli((srutil.SrutilListC*)((nint)a));
        return result;
    }
    /// <summary>
    /// Same layout as FindClockSlot: it searches the offset-8 list with the masked key_type, so bit
    /// 15 never reaches tjy.
    /// </summary>
    internal static unsafe int FindNetworkSlot(SrutilPairB* a, NETWORK* el, void* key, uint key_type) {
        int result = tjy((srutil.SrutilListD*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// Offset-0 list, no key, and key_type with bit 15 cleared before tka sees it.
    /// </summary>
    internal static unsafe void* FindNetworkValue(SrutilPairB* a, NETWORK* el, uint key_type) {
        void* result = tka((srutil.SrutilListC*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    internal static unsafe srutil.SrutilListF* ResetBlm(srutil.SrutilListF* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.SrutilListE* ResetBll(srutil.SrutilListE* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// SrutilRangePair follows the same two-list layout, with one list at offset 0 and one at
    /// offset 8.
    /// </summary>
    internal static unsafe bool IsBlmEmpty(SrutilRangePair* a) {
        bool result = HasPendingBlm((srutil.SrutilListF*)((nint)a + 8));
        return result;
    }
    internal static unsafe bool IsBllEmpty(SrutilRangePair* a) {
        bool result = HasPendingBll((srutil.SrutilListE*)((nint)a));
        return result;
    }
    /// <summary>
    /// Masked key_type and the offset-8 list go to tkc. For example, key_type 0x8010 reaches it as
    /// 0x0010.
    /// </summary>
    internal static unsafe int FindScheduleSlot(SrutilRangePair* a, SCHEDULE* el, void* key, uint key_type) {
        int result = tkc((srutil.SrutilListF*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// tke reads the offset-0 list with el and the masked key_type.
    /// </summary>
    internal static unsafe void* FindScheduleValue(SrutilRangePair* a, SCHEDULE* el, uint key_type) {
        void* result = tke((srutil.SrutilListE*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// Unchecked pointer reinterpretation from the list holder base to the node type.
    /// </summary>
    internal static unsafe std.ListHolderNode* CastBtvToBtw(std.ListHolderBase* a) {
        std.ListHolderNode* result = (std.ListHolderNode*)a;
        return result;
    }
    /// <summary>
    /// Writes zero into the 32-bit word at offset 8 before calling tan, so tan already sees that
    /// word cleared. The three Clear helpers that follow use the same order.
    /// </summary>
    internal static unsafe void ClearBqq(ChangeArrayA* a) {
        *(int*)((nint)a + 8) = 0;
        tan(a);
    }
    internal static unsafe void ClearBqs(ActiveCounter* a) {
        *(int*)((nint)a + 8) = 0;
        tar(a);
    }
    internal static unsafe void ClearBqu(ChangeArrayC* a) {
        *(int*)((nint)a + 8) = 0;
        tav(a);
    }
    internal static unsafe void ClearBqw(ChangeArrayD* a) {
        *(int*)((nint)a + 8) = 0;
        taz(a);
    }
    /// <summary>
    /// The list base sits 4 bytes into ClientList. The pointer yvw returns is cast to a client
    /// element without any type check.
    /// </summary>
    internal static unsafe tDB_ClientElem* GetFirstClientElem(ClientList* a) {
        tDB_ClientElem* result = (tDB_ClientElem*)yvw((CList2Base*)((nint)a + 4));
        return result;
    }
    /// <summary>
    /// Same embedded list at offset 4, but passed to yvv instead of yvw.
    /// </summary>
    internal static unsafe tDB_ClientElem* GetLastClientElem(ClientList* a) {
        tDB_ClientElem* result = (tDB_ClientElem*)yvv((CList2Base*)((nint)a + 4));
        return result;
    }
    /// <summary>
    /// Both sides are reinterpreted as ClearableBuffer and passed to tkm, a first and _Right
    /// second.
    /// </summary>
    internal static unsafe void MoveAssignBos(std.StdClientBase* a, std.StdClientBase* _Right) {
        tkm((std.ClearableBuffer*)a, (std.ClearableBuffer*)_Right);
    }
    /// <summary>
    /// Calls SetSelfLink with null and returns a for chaining.
    /// </summary>
    internal static unsafe std.ClearableBuffer* ResetBqx(std.ClearableBuffer* a) {
        SetSelfLink(a, null);
        return a;
    }
    /// <summary>
    /// The critical section sits 8 bytes into ClientData; this passes its address to yyg.
    /// </summary>
    internal static unsafe void EnterBoqSection(ClientData* a) {
        yyg((CRIT_SEC*)((nint)a + 8));
    }
    /// <summary>
    /// Passes the same offset-8 section to yyf, with every bit of the second argument set
    /// (0xFFFFFFFF).
    /// </summary>
    internal static unsafe void LockBoqSection(ClientData* a) {
        yyf((CRIT_SEC*)((nint)a + 8), 0xFFFFFFFFU);
    }
    /// <summary>
    /// Answer list uses the same offset-4 base as ClientList. The first element comes from yvw and
    /// the last from yvv.
    /// </summary>
    internal static unsafe tDB_AnswerElem* GetFirstAnswerElem(AnswerList2* a) {
        tDB_AnswerElem* result = (tDB_AnswerElem*)yvw((CList2Base*)((nint)a + 4));
        return result;
    }
    internal static unsafe tDB_AnswerElem* GetLastAnswerElem(AnswerList2* a) {
        tDB_AnswerElem* result = (tDB_AnswerElem*)yvv((CList2Base*)((nint)a + 4));
        return result;
    }
    /// <summary>
    /// Zeroes the tree root's first two words; nothing they pointed to is released.
    /// </summary>
    internal static unsafe srutil.TreeNodeRoot* ResetBlu(srutil.TreeNodeRoot* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.TreeNodeBase* ResetBlt(srutil.TreeNodeBase* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// KeyComparer keeps the tree root at offset 8 and the node base at offset 0; this checks the
    /// root.
    /// </summary>
    internal static unsafe bool IsBluEmpty(KeyComparer* a) {
        bool result = HasPendingBlu((srutil.TreeNodeRoot*)((nint)a + 8));
        return result;
    }
    internal static unsafe bool IsBltEmpty(KeyComparer* a) {
        bool result = HasPendingBlt((srutil.TreeNodeBase*)((nint)a));
        return result;
    }
    /// <summary>
    /// Attribute-value lookup goes through the offset-8 root, and key_type loses bit 15 on the way
    /// to tkp.
    /// </summary>
    internal static unsafe int FindAttrValSlot(KeyComparer* a, tDB_AttrValElem* el, void* key, uint key_type) {
        int result = tkp((srutil.TreeNodeRoot*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// Keyless lookup on the offset-0 base via tkr, with the same mask.
    /// </summary>
    internal static unsafe void* FindAttrValValue(KeyComparer* a, tDB_AttrValElem* el, uint key_type) {
        void* result = tkr((srutil.TreeNodeBase*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    internal static unsafe srutil.KeyMapBase* ResetBlz(srutil.KeyMapBase* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.ComparerBase* ResetBly(srutil.ComparerBase* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// ElementComparer: the key map at offset 8 is checked here, and the comparer base at offset 0
    /// in IsBlyEmpty.
    /// </summary>
    internal static unsafe bool IsBlzEmpty(ElementComparer* a) {
        bool result = HasPendingBlz((srutil.KeyMapBase*)((nint)a + 8));
        return result;
    }
    internal static unsafe bool IsBlyEmpty(ElementComparer* a) {
        bool result = HasPendingBly((srutil.ComparerBase*)((nint)a));
        return result;
    }
    /// <summary>
    /// key_type &amp; 0xFFFF7FFF is passed to tkt, so 0x8001 and 0x0001 produce the same call.
    /// </summary>
    internal static unsafe int FindAttribSlot(ElementComparer* a, tDB_AttribElem* el, void* key, uint key_type) {
        int result = tkt((srutil.KeyMapBase*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    internal static unsafe void* FindAttribValue(ElementComparer* a, tDB_AttribElem* el, uint key_type) {
        void* result = tkv((srutil.ComparerBase*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    internal static unsafe srutil.PhKeyMapBase* ResetBmb(srutil.PhKeyMapBase* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.PhComparerBase* ResetBma(srutil.PhComparerBase* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// PhElementComparer repeats the two-part layout, with the key map at offset 8 and the comparer
    /// at offset 0.
    /// </summary>
    internal static unsafe bool IsBmbEmpty(PhElementComparer* a) {
        bool result = HasPendingBmb((srutil.PhKeyMapBase*)((nint)a + 8));
        return result;
    }
    internal static unsafe bool IsBmaEmpty(PhElementComparer* a) {
        bool result = HasPendingBma((srutil.PhComparerBase*)((nint)a));
        return result;
    }
    /// <summary>
    /// Ph lookup with the key through tkx; bit 15 of key_type is always cleared first.
    /// </summary>
    internal static unsafe int FindPhSlot(PhElementComparer* a, tDB_PhElem* el, void* key, uint key_type) {
        int result = tkx((srutil.PhKeyMapBase*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    internal static unsafe void* FindPhValue(PhElementComparer* a, tDB_PhElem* el, uint key_type) {
        void* result = tkz((srutil.PhComparerBase*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    internal static unsafe srutil.SchKeyMapBase* ResetBmd(srutil.SchKeyMapBase* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.SchComparerBase* ResetBmc(srutil.SchComparerBase* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// SchElementComparer: key map at offset 8, comparer at offset 0.
    /// </summary>
    internal static unsafe bool IsBmdEmpty(SchElementComparer* a) {
        bool result = HasPendingBmd((srutil.SchKeyMapBase*)((nint)a + 8));
        return result;
    }
    internal static unsafe bool IsBmcEmpty(SchElementComparer* a) {
        bool result = HasPendingBmc((srutil.SchComparerBase*)((nint)a));
        return result;
    }
    /// <summary>
    /// Schedule-order lookup with the key through tlb, using the masked key_type.
    /// </summary>
    internal static unsafe int FindSchOrderSlot(SchElementComparer* a, SCH_ORDER_ELEM* el, void* key, uint key_type) {
        int result = tlb((srutil.SchKeyMapBase*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    internal static unsafe void* FindSchOrderValue(SchElementComparer* a, SCH_ORDER_ELEM* el, uint key_type) {
        void* result = tld((srutil.SchComparerBase*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// Zeroes the word at offset 8 and then calls tcs, in that order.
    /// </summary>
    internal static unsafe void ClearBrq(brq* a) {
        *(int*)((nint)a + 8) = 0;
        tcs(a);
    }
    /// <summary>
    /// Both pairs are recast to StdPairIntZero and passed to CopyRefCountedPair, a first and _Other
    /// second. The two layouts must agree at every offset that function reads.
    /// </summary>
    internal static unsafe void MoveAssignBnq(std.StdPairInt* a, std.StdPairInt* _Other) {
        CopyRefCountedPair((std.StdPairIntZero*)a, (std.StdPairIntZero*)_Other);
    }
    /// <summary>
    /// The word at offset 4 is passed to lug only when it is nonzero, so a pair whose second word
    /// is zero leads to no call.
    /// </summary>
    internal static unsafe void FreeBnsBuffer(std.StdPairIntZero* a) {
        if (*(int*)((nint)a + 4) != 0) {
            lug(*(int*)((nint)a + 4));
        }
    }
    internal static unsafe srutil.KeyMapState* ResetBmh(srutil.KeyMapState* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.ComparerState* ResetBmg(srutil.ComparerState* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// KeyComparerHolder: key map state at offset 8, comparer state at offset 0.
    /// </summary>
    internal static unsafe bool IsBmhEmpty(KeyComparerHolder* a) {
        bool result = HasPendingBmh((srutil.KeyMapState*)((nint)a + 8));
        return result;
    }
    internal static unsafe bool IsBmgEmpty(KeyComparerHolder* a) {
        bool result = HasPendingBmg((srutil.ComparerState*)((nint)a));
        return result;
    }
    /// <summary>
    /// DB struct lookup via tlg on the offset-8 state, with key_type masked to drop bit 15.
    /// </summary>
    internal static unsafe int FindDbStructSlot(KeyComparerHolder* a, DB_STRUCT_ITEM* el, void* key, uint key_type) {
        int result = tlg((srutil.KeyMapState*)((nint)a + 8), el, key, key_type & 4294934527U);
        return result;
    }
    internal static unsafe void* FindDbStructValue(KeyComparerHolder* a, DB_STRUCT_ITEM* el, uint key_type) {
        void* result = tli((srutil.ComparerState*)((nint)a), el, key_type & 4294934527U);
        return result;
    }
    /// <summary>
    /// Clears the word at offset 8 before tdn runs on the whole list.
    /// </summary>
    internal static unsafe void ClearBse(KeyList* a) {
        *(int*)((nint)a + 8) = 0;
        tdn(a);
    }
    /// <summary>
    /// Returns a unchanged; nothing is read from _Al and nothing is written through a.
    /// </summary>
    internal static unsafe std.btz* CopyBtzAllocator(std.btz* a, std.btz* _Al) {
        std.btz* result = a;
        return result;
    }
    internal static unsafe srutil.SrUtilLink* ResetBen(srutil.SrUtilLink* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe srutil.SrUtilNode* ResetBem(srutil.SrUtilNode* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// Delegates to SetBgxLink with null and returns the same pointer.
    /// </summary>
    internal static unsafe std.StdBlockBase* ResetBgx(std.StdBlockBase* a) {
        SetBgxLink(a, null);
        return a;
    }
    internal static unsafe std.arp* ResetArp(std.arp* a) {
        SetArpLink(a, null);
        return a;
    }
    /// <summary>
    /// Returns a; neither pointer is dereferenced.
    /// </summary>
    internal static unsafe std.btz* AssignBtz(std.btz* a, std.btz* right) {
        return a;
    }
    /// <summary>
    /// Reads the 32-bit word at byte offset 36 (4 * 9, the tenth word) and treats it as a pointer.
    /// The other Get*Sentinel helpers read the same offset.
    /// </summary>
    internal static unsafe std.avb* GetAtiSentinel(std.RangeListBase* a) {
        std.avb* result = (std.avb*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    /// <summary>
    /// Returns true only when the offset-36 word is zero; any nonzero value counts as non-empty.
    /// </summary>
    internal static unsafe bool IsAtiEmpty(std.RangeListBase* a) {
        bool result = GetAtiSentinel(a) == null;
        return result;
    }
    internal static unsafe std.avc* GetAtjSentinel(std.SortedArrayBase* a) {
        std.avc* result = (std.avc*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsAtjEmpty(std.SortedArrayBase* a) {
        bool result = GetAtjSentinel(a) == null;
        return result;
    }
    internal static unsafe std.avd* GetAtkSentinel(std.ArrayBase* a) {
        std.avd* result = (std.avd*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsAtkEmpty(std.ArrayBase* a) {
        bool result = GetAtkSentinel(a) == null;
        return result;
    }
    internal static unsafe std.ave* GetAtmSentinel(std.NodeListBase* a) {
        std.ave* result = (std.ave*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsAtmEmpty(std.NodeListBase* a) {
        bool result = GetAtmSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bic* GetBhhSentinel(std.bhh* a) {
        std.bic* result = (std.bic*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBhhEmpty(std.bhh* a) {
        bool result = GetBhhSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bid* GetBhiSentinel(std.bhi* a) {
        std.bid* result = (std.bid*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBhiEmpty(std.bhi* a) {
        bool result = GetBhiSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bie* GetBhlSentinel(std.bhl* a) {
        std.bie* result = (std.bie*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBhlEmpty(std.bhl* a) {
        bool result = GetBhlSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bif* GetBhmSentinel(std.bhm* a) {
        std.bif* result = (std.bif*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBhmEmpty(std.bhm* a) {
        bool result = GetBhmSentinel(a) == null;
        return result;
    }
    /// <summary>
    /// Sets the head link to null through SetHeadLink6, after which IsBhmEmpty depends on what that
    /// link points to.
    /// </summary>
    internal static unsafe std.bhm* ResetBhm(std.bhm* a) {
        SetHeadLink6(a, null);
        return a;
    }
    internal static unsafe std.bih* GetBhnSentinel(std.bhn* a) {
        std.bih* result = (std.bih*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBhnEmpty(std.bhn* a) {
        bool result = GetBhnSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bii* GetBhoSentinel(std.bho* a) {
        std.bii* result = (std.bii*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBhoEmpty(std.bho* a) {
        bool result = GetBhoSentinel(a) == null;
        return result;
    }
    internal static unsafe std.buh* GetBsySentinel(std.bsy* a) {
        std.buh* result = (std.buh*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBsyEmpty(std.bsy* a) {
        bool result = GetBsySentinel(a) == null;
        return result;
    }
    internal static unsafe std.bui* GetBszSentinel(std.bsz* a) {
        std.bui* result = (std.bui*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBszEmpty(std.bsz* a) {
        bool result = GetBszSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bsz* ResetBsz(std.bsz* a) {
        SetHeadLink10(a, null);
        return a;
    }
    /// <summary>
    /// The buffer handed to the release and free steps comes from AsNodeBase1 on a reinterpreted
    /// view of the same object.
    /// </summary>
    internal static unsafe std.buj* GetBslBuffer(std.bsl* a) {
        std.buj* result = AsNodeBase1((std.bwc*)a);
        return result;
    }
    /// <summary>
    /// Clears a vector laid out as three words: first at offset 0, last at offset 4 and end at
    /// offset 8. lnp always runs on the container base first. If first is zero, nothing else
    /// happens. Otherwise the stored pointers in [first, last) are released before their storage is
    /// freed. Capacity is (end − first) &gt;&gt; 2, so first 0x3000 and end 0x3020 free 8 slots.
    /// Afterwards all three words are zeroed, so the vector reads as empty with a count of 0.
    /// </summary>
    internal static unsafe void ClearBsl(std.bsl* a) {
        std.buj* buffer = GetBslBuffer(a);
        MAP_BASE*** first = (MAP_BASE***)((std.bwz*)a);
        MAP_BASE*** last = (MAP_BASE***)((nint)first + 4);
        MAP_BASE*** end = (MAP_BASE***)((nint)first + 8);
        lnp(unchecked((std._Container_base0*)((std.bwz*)a)));
        if (*(int*)first != 0) {
            // Releasing must come before freeing, because ReleaseMapBaseRange is handed *first and
            // *last inside that storage.
            ReleaseMapBaseRange(*first, *last, buffer);
            // The count passed is the capacity up to end, not just the used part up to last.
            FreeNodeArray1(buffer, *first, (uint)(*(int*)end - *(int*)first >> 2));
            *(int*)first = 0;
            *(int*)last = 0;
            *(int*)end = 0;
        }
    }
    internal static unsafe std.buk* GetBtaSentinel(std.bta* a) {
        std.buk* result = (std.buk*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBtaEmpty(std.bta* a) {
        bool result = GetBtaSentinel(a) == null;
        return result;
    }
    /// <summary>
    /// Only one word is set here: it is zeroed and then holds elem's address.
    /// </summary>
    internal static unsafe BnfIterators.BaseIter* InitBnfIter(BnfIterators.BaseIter* a, P_LIST* elem) {
        *(int*)a = 0;
        *(int*)a = (int)elem;
        return a;
    }
    internal static unsafe std.bul* GetBtbSentinel(std.btb* a) {
        std.bul* result = (std.bul*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBtbEmpty(std.btb* a) {
        bool result = GetBtbSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bum* GetBtcSentinel(std.btc* a) {
        std.bum* result = (std.bum*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBtcEmpty(std.btc* a) {
        bool result = GetBtcSentinel(a) == null;
        return result;
    }
    /// <summary>
    /// Nulls the head link via SetHeadLink13 and returns a.
    /// </summary>
    internal static unsafe std.btc* ResetBtc(std.btc* a) {
        SetHeadLink13(a, null);
        return a;
    }
    internal static unsafe std.bun* GetBruBuffer(std.bru* a) {
        std.bun* result = AsNodeBase2((std.bwd*)a);
        return result;
    }
    /// <summary>
    /// Same three-word clear as ClearBsl for DB struct item pointers. lnp runs first, then
    /// ReleaseDbStructItemRange, then FreeNodeArray2 with (end − first) &gt;&gt; 2 slots, then all
    /// three words are zeroed.
    /// </summary>
    internal static unsafe void ClearBru(std.bru* a) {
        std.bun* buffer = GetBruBuffer(a);
        DB_STRUCT_ITEM*** first = (DB_STRUCT_ITEM***)((std.bxa*)a);
        DB_STRUCT_ITEM*** last = (DB_STRUCT_ITEM***)((nint)first + 4);
        DB_STRUCT_ITEM*** end = (DB_STRUCT_ITEM***)((nint)first + 8);
        lnp(unchecked((std._Container_base0*)((std.bxa*)a)));
        if (*(int*)first != 0) {
            ReleaseDbStructItemRange(*first, *last, buffer);
            FreeNodeArray2(buffer, *first, (uint)(*(int*)end - *(int*)first >> 2));
            *(int*)first = 0;
            *(int*)last = 0;
            *(int*)end = 0;
        }
    }
    internal static unsafe std.buo* GetBtdSentinel(std.btd* a) {
        std.buo* result = (std.buo*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBtdEmpty(std.btd* a) {
        bool result = GetBtdSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bup* GetBteSentinel(std.bte* a) {
        std.bup* result = (std.bup*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBteEmpty(std.bte* a) {
        bool result = GetBteSentinel(a) == null;
        return result;
    }
    internal static unsafe std.bte* ResetBte(std.bte* a) {
        SetHeadLink15(a, null);
        return a;
    }
    internal static unsafe std.buq* GetBrlBuffer(std.brl* a) {
        std.buq* result = AsNodeBase3((std.bwe*)a);
        return result;
    }
    /// <summary>
    /// Same clearing order for schedule-order pointers: lnp, release [first, last), free the
    /// capacity, and zero first, last and end. When first is zero, only lnp runs.
    /// </summary>
    internal static unsafe void ClearBrl(std.brl* a) {
        std.buq* buffer = GetBrlBuffer(a);
        SCH_ORDER_ELEM*** first = (SCH_ORDER_ELEM***)((std.bxb*)a);
        SCH_ORDER_ELEM*** last = (SCH_ORDER_ELEM***)((nint)first + 4);
        SCH_ORDER_ELEM*** end = (SCH_ORDER_ELEM***)((nint)first + 8);
        lnp(unchecked((std._Container_base0*)((std.bxb*)a)));
        if (*(int*)first != 0) {
            ReleaseSchOrderElemRange(*first, *last, buffer);
            FreeNodeArray3(buffer, *first, (uint)(*(int*)end - *(int*)first >> 2));
            *(int*)first = 0;
            *(int*)last = 0;
            *(int*)end = 0;
        }
    }
    /// <summary>
    /// Reads the offset-36 word as the btf pointer; IsBtfEmpty tests only that word for zero.
    /// </summary>
    internal static unsafe std.bur* GetBtfSentinel(std.btf* a) {
        std.bur* result = (std.bur*)*(int*)((nint)a + 4 * 9);
        return result;
    }
    internal static unsafe bool IsBtfEmpty(std.btf* a) {
        bool result = GetBtfSentinel(a) == null;
        return result;
    }
    /// <summary>
    /// Offset-36 word of btg read as a pointer, the same as the other sentinel getters.
    /// </summary>
    internal static unsafe std.bus* GetBtgSentinel(std.btg* a) {
        std.bus* result = (std.bus*)*(int*)((nint)a + 4 * 9);
        return result;
    }
}
