/*
 * Static pointer helpers for many raw struct layouts, repeated in parallel families, one per pair
 * of types. SetHeadLinkN writes a pointer into the slot at byte offset 36 of its first argument.
 * IsHeadSelfN reports whether a getter returns the very address it was given. AsNodeBaseN and
 * PassThroughNodeN hand a pointer back unchanged, and FreeNodeArrayN turns an element count into a
 * byte count for mdb. FindOrInsertNodeN, ExchangeNodeLinkN, ConstructNodeFromValueN and
 * ConstructEmptyNodeN compare two int fields, swap a pointer, or forward to per-type setup
 * routines. The class has no fields, so all shared state lives in the memory the callers' pointers
 * reach.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;

internal partial class Module1
{
    /// <summary>
    /// Stores _Ptr in the pointer slot at byte offset 36 (4 * 9) of a, without reading the old
    /// value, so any earlier link there is lost. Nothing else in a changes. The other SetHeadLinkN
    /// methods use the same offset on their own types.
    /// </summary>
    internal static unsafe void SetHeadLink1(ArrayBase* a, avd* _Ptr)
    {
        *(avd**)((long)a + 4L * 9L) = _Ptr;
    }

    /// <summary>
    /// True only when GetAtkSentinel(a) returns the same address as a itself. The MarshalAs
    /// attribute makes the bool cross an interop boundary as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf1(ArrayBase* a)
    {
        // Both pointers are compared as long addresses, so this tests identity, not contents. num
        // becomes 1 on a match and 0 otherwise, and the next line turns that back into a bool.
        int num = (long)GetAtkSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    /// <summary>
    /// Same 36-byte offset as SetHeadLink1, but typed for NodeListBase and ave.
    /// </summary>
    internal static unsafe void SetHeadLink2(NodeListBase* a, ave* _Ptr)
    {
        *(ave**)((long)a + 4L * 9L) = _Ptr;
    }

    /// <summary>
    /// Same identity test as IsHeadSelf1, using GetAtmSentinel on a NodeListBase.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf2(NodeListBase* a)
    {
        int num = (long)GetAtmSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    /// <summary>
    /// Writes the bic pointer into byte offset 36 of a bhh. Callers that need the previous link
    /// must read it before calling this.
    /// </summary>
    internal static unsafe void SetHeadLink3(bhh* a, bic* _Ptr)
    {
        *(bic**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf3(bhh* a)
    {
        int num = (long)GetBhhSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink4(bhi* a, bid* _Ptr)
    {
        *(bid**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf4(bhi* a)
    {
        // A result of 1 means GetBhiSentinel handed back a itself.
        int num = (long)GetBhiSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink5(bhl* a, bie* _Ptr)
    {
        *(bie**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf5(bhl* a)
    {
        int num = (long)GetBhlSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink6(bhm* a, bif* _Ptr)
    {
        *(bif**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf6(bhm* a)
    {
        int num = (long)GetBhmSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink7(bhn* a, bih* _Ptr)
    {
        *(bih**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf7(bhn* a)
    {
        int num = (long)GetBhnSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink8(bho* a, bii* _Ptr)
    {
        *(bii**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf8(bho* a)
    {
        int num = (long)GetBhoSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    /// <summary>
    /// Same offset-36 store for the bsy/buh pair.
    /// </summary>
    internal static unsafe void SetHeadLink9(bsy* a, buh* _Ptr)
    {
        *(buh**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf9(bsy* a)
    {
        int num = (long)GetBsySentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink10(bsz* a, bui* _Ptr)
    {
        *(bui**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf10(bsz* a)
    {
        int num = (long)GetBszSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    /// <summary>
    /// Reinterprets the bwc address as buj with no copy and no adjustment, so both pointers name
    /// the same bytes. ConstructEmptyNode1 casts the other way when it sets up a bwc.
    /// </summary>
    internal static unsafe buj* AsNodeBase1(bwc* a) => (buj*)a;

    /// <summary>
    /// The a parameter is unused. mdb receives _Ptr and _Count * 4 bytes, one 4-byte unit per
    /// element; for example, _Count 10 gives 40.
    /// </summary>
    internal static unsafe void FreeNodeArray1(buj* a, MAP_BASE** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink11(bta* a, buk* _Ptr)
    {
        *(buk**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf11(bta* a)
    {
        int num = (long)GetBtaSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink12(btb* a, bul* _Ptr)
    {
        *(bul**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf12(btb* a)
    {
        int num = (long)GetBtbSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink13(btc* a, bum* _Ptr)
    {
        *(bum**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf13(btc* a)
    {
        int num = (long)GetBtcSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    /// <summary>
    /// Same address as the bwd argument, viewed as bun. ConstructEmptyNode2 relies on this overlap
    /// when it calls tvg on the same address.
    /// </summary>
    internal static unsafe bun* AsNodeBase2(bwd* a) => (bun*)a;

    /// <summary>
    /// Byte count is _Count * 4; for example, 6 DB_STRUCT_ITEM pointers give 24 bytes passed to
    /// mdb.
    /// </summary>
    internal static unsafe void FreeNodeArray2(bun* a, DB_STRUCT_ITEM** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink14(btd* a, buo* _Ptr)
    {
        *(buo**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf14(btd* a)
    {
        int num = (long)GetBtdSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink15(bte* a, bup* _Ptr)
    {
        *(bup**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf15(bte* a)
    {
        int num = (long)GetBteSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe buq* AsNodeBase3(bwe* a) => (buq*)a;

    /// <summary>
    /// Like the other FreeNodeArrayN methods, the first argument is ignored and only _Ptr and the
    /// scaled count reach mdb.
    /// </summary>
    internal static unsafe void FreeNodeArray3(buq* a, SCH_ORDER_ELEM** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink16(btf* a, bur* _Ptr)
    {
        *(bur**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf16(btf* a)
    {
        int num = (long)GetBtfSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink17(btg* a, bus* _Ptr)
    {
        *(bus**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf17(btg* a)
    {
        int num = (long)GetBtgSentinel(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe but* AsNodeBase4(bwf* a) => (but*)a;

    internal static unsafe void FreeNodeArray4(but* a, tDB_PhElem** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink18(bth* a, buu* _Ptr)
    {
        *(buu**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf18(bth* a)
    {
        // From this family on, the getters carry different names (GetTailNode, GetTerminalNode,
        // and so on), but the test is the same: identity with a.
        int num = (long)GetTailNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink19(bti* a, buv* _Ptr)
    {
        *(buv**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf19(bti* a)
    {
        int num = (long)GetTerminalNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe buw* AsNodeBase5(bwg* a) => (buw*)a;

    /// <summary>
    /// For _Count 0 the byte count passed to mdb is 0.
    /// </summary>
    internal static unsafe void FreeNodeArray5(buw* a, tDB_AttrValElem** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink20(btj* a, bux* _Ptr)
    {
        *(bux**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf20(btj* a)
    {
        // True only when GetHeaderNode(a) returns a's own address.
        int num = (long)GetHeaderNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink21(btk* a, buy* _Ptr)
    {
        *(buy**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf21(btk* a)
    {
        int num = (long)GetFooterNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe buz* AsNodeBase6(bwh* a) => (buz*)a;

    internal static unsafe void FreeNodeArray6(buz* a, tDB_JBtnElem** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink22(btl* a, bva* _Ptr)
    {
        *(bva**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf22(btl* a)
    {
        // GetRowNode(a) equal to a yields true; any other address, including one from a different
        // node, yields false.
        int num = (long)GetRowNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink23(btm* a, bvb* _Ptr)
    {
        *(bvb**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf23(btm* a)
    {
        int num = (long)GetColumnNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe bvc* AsNodeBase7(bwi* a) => (bvc*)a;

    internal static unsafe void FreeNodeArray7(bvc* a, tDB_AttribElem** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    /// <summary>
    /// Offset-36 store for btn; the bvd pointer replaces whatever link was there.
    /// </summary>
    internal static unsafe void SetHeadLink24(btn* a, bvd* _Ptr)
    {
        *(bvd**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf24(btn* a)
    {
        int num = (long)GetCellNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink25(bto* a, bve* _Ptr)
    {
        *(bve**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf25(bto* a)
    {
        int num = (long)GetLabelNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe bvf* AsNodeBase8(bwj* a) => (bvf*)a;

    internal static unsafe void FreeNodeArray8(bvf* a, SCHEDULE** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink26(btp* a, bvg* _Ptr)
    {
        *(bvg**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf26(btp* a)
    {
        // Identity comparison on GetSlotNode's result.
        int num = (long)GetSlotNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink27(btq* a, bvh* _Ptr)
    {
        *(bvh**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf27(btq* a)
    {
        int num = (long)GetPanelNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe bvi* AsNodeBase9(bwk* a) => (bvi*)a;

    internal static unsafe void FreeNodeArray9(bvi* a, NETWORK** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    internal static unsafe void SetHeadLink28(btr* a, bvj* _Ptr)
    {
        *(bvj**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf28(btr* a)
    {
        // Identity comparison on GetItemNode's result; no contents are examined.
        int num = (long)GetItemNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe void SetHeadLink29(bts* a, bvk* _Ptr)
    {
        *(bvk**)((long)a + 4L * 9L) = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelf29(bts* a)
    {
        int num = (long)GetGroupNode(a) != (long)a ? 0 : 1;
        return num != 0;
    }

    internal static unsafe bvl* AsNodeBase10(bwl* a) => (bvl*)a;

    internal static unsafe void FreeNodeArray10(bvl* a, CLOCK_ELEM** _Ptr, uint _Count) => mdb((void*)_Ptr, _Count * 4u);

    /// <summary>
    /// AsNodeBase11 and AsNodeBase12 take and return the same types and perform the same cast, so
    /// either gives an identical result.
    /// </summary>
    internal static unsafe bvt* AsNodeBase11(bwn* a) => (bvt*)a;

    internal static unsafe bvt* AsNodeBase12(bwn* a) => (bvt*)a;

    /// <summary>
    /// Returns _Arg unchanged; nothing is read or written through it. The other PassThroughNodeN
    /// methods do the same for their own pointer types.
    /// </summary>
    internal static unsafe StdPairInt* PassThroughNode1(StdPairInt* _Arg)
    {
        StdPairInt* stdPairInt1 = _Arg;
        return stdPairInt1;
    }

    /// <summary>
    /// Moves two adjacent ints (bytes 0-3 and 4-7) from _Right into a, then zeroes both in _Right.
    /// Both values are read before _Right is cleared, so a ends up with the old pair. For example,
    /// _Right {7, 2} leaves a {7, 2} and _Right {0, 0}.
    /// </summary>
    internal static unsafe void MoveNodeLink1(StdPairIntZero* a, StdPairIntZero* _Right)
    {
        *(int*)a = *(int*)_Right;
        *(int*)((long)a + 4L) = *(int*)((long)_Right + 4L);
        *(int*)_Right = 0;
        *(int*)((long)_Right + 4L) = 0;
    }

    /// <summary>
    /// Copies the first two ints of _Other into a. The two-int layout is read from _Other through
    /// int pointers, not through the StdPairInt type.
    /// </summary>
    internal static unsafe void CopyNodeLink1(StdPairIntZero* a, StdPairInt* _Other)
    {
        // This call acts on _Other, not on a, and runs before the copy. Whatever it leaves in
        // _Other's first 8 bytes is exactly what a receives.
        FreeBnsBuffer2((StdPairIntZero*)_Other);
        *(int*)a = *(int*)_Other;
        *(int*)((long)a + 4L) = *(int*)((long)_Other + 4L);
    }

    /// <summary>
    /// Same shape as CopyNodeLink1: FreeBnmBuffer runs on _Other first, then a takes _Other's two
    /// ints at offsets 0 and 4.
    /// </summary>
    internal static unsafe void CopyNodeLink2(IntPair* a, bnl* _Other)
    {
        FreeBnmBuffer((IntPair*)_Other);
        *(int*)a = *(int*)_Other;
        *(int*)((long)a + 4L) = *(int*)((long)_Other + 4L);
    }

    internal static unsafe CacheBase* PassThroughNode2(CacheBase* _Arg)
    {
        CacheBase* cacheBase1 = _Arg;
        return cacheBase1;
    }

    internal static unsafe MAP_BASE** PassThroughNode3(MAP_BASE** _Arg)
    {
        MAP_BASE** mapBasePtr = _Arg;
        return mapBasePtr;
    }

    internal static unsafe bsm* PassThroughNode4(bsm* _Arg)
    {
        bsm* bsm1 = _Arg;
        return bsm1;
    }

    /// <summary>
    /// Chooses between two insertion routines by comparing the int at byte offset 4 of a with the
    /// int at byte offset 8. The value from b is first passed through IdentityMapBaseRef. Both
    /// branches return what the chosen routine returns.
    /// </summary>
    internal static unsafe MAP_BASE** FindOrInsertNode1(bsl* a, MAP_BASE** b)
    {
        MAP_BASE** mapBasePtr;
        bwz* storage = (bwz*)a;
        MAP_BASE*** last = (MAP_BASE***)((long)storage + 4L);
        // Only the low 4 bytes at each offset are compared, as ints. For example, 3 and 5 differ,
        // so AppendMapBase runs; 5 and 5 match, so txu runs.
        if (*(int*)last != *(int*)((long)storage + 8L))
        {
            mapBasePtr = AppendMapBase(a, IdentityMapBaseRef(b));
        }
        else
        {
            // Equal-fields case: the int at offset 4 becomes the position argument to txu,
            // alongside the transformed value and a.
            MAP_BASE** value = IdentityMapBaseRef(b);
            int position = *(int*)last;
            mapBasePtr = txu(a, position, value);
        }
        return mapBasePtr;
    }

    internal static unsafe buj* PassThroughNode5(buj* _Arg)
    {
        buj* buj1 = _Arg;
        return buj1;
    }

    /// <summary>
    /// Writes the pointer stored at *_New_val into *_Val and returns what *_Val held before. For
    /// example, *_Val P and *_New_val Q leave *_Val as Q and return P.
    /// </summary>
    internal static unsafe MAP_BASE** ExchangeNodeLink1(MAP_BASE*** _Val, void** _New_val)
    {
        // The old value must be captured before the overwrite below, or it could not be returned.
        MAP_BASE** mapBasePtr = *_Val;
        *_Val = (MAP_BASE**)*_New_val;
        return mapBasePtr;
    }

    /// <summary>
    /// The tag parameter is unused and only selects this overload. txv is called on _Val1 and its
    /// result is discarded. Then ints are read through txw in the order e, c, b and passed to tvp
    /// on a in the order b, c, e.
    /// </summary>
    internal static unsafe bwc* ConstructNodeFromValue1(
    bwc* a,
    _One_then_variadic_args_t __unnamed000,
    buj* _Val1,
    MAP_BASE*** b,
    MAP_BASE*** c,
    MAP_BASE*** e)
    {
        txv(_Val1);
        // Only the first 4 bytes each txw result points to are read, as an int.
        int num1 = *(int*)txw(e);
        int num2 = *(int*)txw(c);
        int num3 = *(int*)txw(b);
        // tvp sees a as bwz, the same address that FindOrInsertNode1 reads its offset-4 and
        // offset-8 ints from.
        tvp((bwz*)a, num3, num2, num1);
        return a;
    }

    /// <summary>
    /// Two-step setup of the same address: tvf on a viewed as buj, then tvp on a viewed as bwz with
    /// no extra arguments. The order is preserved here, and a is returned for chaining.
    /// </summary>
    internal static unsafe bwc* ConstructEmptyNode1(bwc* a, _Zero_then_variadic_args_t __unnamed000)
    {
        tvf((buj*)a);
        tvp((bwz*)a);
        return a;
    }

    internal static unsafe P_LIST** PassThroughNode6(P_LIST** _Arg)
    {
        P_LIST** pListPtr = _Arg;
        return pListPtr;
    }

    internal static unsafe DB_STRUCT_ITEM** PassThroughNode7(DB_STRUCT_ITEM** _Arg)
    {
        DB_STRUCT_ITEM** dbStructItemPtr = _Arg;
        return dbStructItemPtr;
    }

    internal static unsafe brv* PassThroughNode8(brv* _Arg)
    {
        brv* brv1 = _Arg;
        return brv1;
    }

    /// <summary>
    /// Same decision as FindOrInsertNode1 for DB_STRUCT_ITEM: ints at offsets 4 and 8 differ →
    /// AppendDbStructItem; equal → txz at the offset-4 position. In both branches b first passes
    /// through txx.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM** FindOrInsertNode2(bru* a, DB_STRUCT_ITEM** b)
    {
        DB_STRUCT_ITEM** dbStructItemPtr;
        bxa* storage = (bxa*)a;
        DB_STRUCT_ITEM*** last = (DB_STRUCT_ITEM***)((long)storage + 4L);
        if (*(int*)last != *(int*)((long)storage + 8L))
        {
            dbStructItemPtr = AppendDbStructItem(a, txx(b));
        }
        else
        {
            DB_STRUCT_ITEM** value = txx(b);
            int position = *(int*)last;
            // position is read after txx(b) has run, so it reflects the offset-4 field at this
            // point.
            dbStructItemPtr = txz(a, position, value);
        }
        return dbStructItemPtr;
    }

    internal static unsafe bun* PassThroughNode9(bun* _Arg)
    {
        bun* bun1 = _Arg;
        return bun1;
    }

    /// <summary>
    /// Swap-and-return for DB_STRUCT_ITEM pointers; *_New_val itself is left unchanged.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM** ExchangeNodeLink2(DB_STRUCT_ITEM*** _Val, void** _New_val)
    {
        DB_STRUCT_ITEM** dbStructItemPtr = *_Val;
        *_Val = (DB_STRUCT_ITEM**)*_New_val;
        return dbStructItemPtr;
    }

    /// <summary>
    /// tya runs first on _Val1 and its result is ignored; tyb is then applied to e, c, b in that
    /// order. tvq receives the three ints as b, c, e.
    /// </summary>
    internal static unsafe bwd* ConstructNodeFromValue2(
    bwd* a,
    _One_then_variadic_args_t __unnamed000,
    bun* _Val1,
    DB_STRUCT_ITEM*** b,
    DB_STRUCT_ITEM*** c,
    DB_STRUCT_ITEM*** e)
    {
        tya(_Val1);
        int num1 = *(int*)tyb(e);
        int num2 = *(int*)tyb(c);
        int num3 = *(int*)tyb(b);
        tvq((bxa*)a, num3, num2, num1);
        return a;
    }

    /// <summary>
    /// tvg on the bun view, then tvq on the bxa view of the same bwd.
    /// </summary>
    internal static unsafe bwd* ConstructEmptyNode2(bwd* a, _Zero_then_variadic_args_t __unnamed000)
    {
        tvg((bun*)a);
        tvq((bxa*)a);
        return a;
    }

    internal static unsafe SCH_ORDER_ELEM** PassThroughNode10(SCH_ORDER_ELEM** _Arg)
    {
        SCH_ORDER_ELEM** schOrderElemPtr = _Arg;
        return schOrderElemPtr;
    }

    internal static unsafe brm* PassThroughNode11(brm* _Arg)
    {
        brm* brm1 = _Arg;
        return brm1;
    }

    /// <summary>
    /// Offset-4 int versus offset-8 int decides the path: differing values go to
    /// AppendSchOrderElem; equal values go to tye with the offset-4 value as position.
    /// </summary>
    internal static unsafe SCH_ORDER_ELEM** FindOrInsertNode3(brl* a, SCH_ORDER_ELEM** b)
    {
        SCH_ORDER_ELEM** schOrderElemPtr;
        bxb* storage = (bxb*)a;
        SCH_ORDER_ELEM*** last = (SCH_ORDER_ELEM***)((long)storage + 4L);
        if (*(int*)last != *(int*)((long)storage + 8L))
        {
            schOrderElemPtr = AppendSchOrderElem(a, tyc(b));
        }
        else
        {
            SCH_ORDER_ELEM** value = tyc(b);
            int position = *(int*)last;
            schOrderElemPtr = tye(a, position, value);
        }
        return schOrderElemPtr;
    }

    internal static unsafe buq* PassThroughNode12(buq* _Arg)
    {
        buq* buq1 = _Arg;
        return buq1;
    }

    /// <summary>
    /// Returns the previous SCH_ORDER_ELEM** held in *_Val after storing the new one.
    /// </summary>
    internal static unsafe SCH_ORDER_ELEM** ExchangeNodeLink3(SCH_ORDER_ELEM*** _Val, void** _New_val)
    {
        SCH_ORDER_ELEM** schOrderElemPtr = *_Val;
        *_Val = (SCH_ORDER_ELEM**)*_New_val;
        return schOrderElemPtr;
    }

    /// <summary>
    /// Reads through tyg in the order e, c, b and calls tvr with them reordered as b, c, e, after
    /// tyf(_Val1) has run.
    /// </summary>
    internal static unsafe bwe* ConstructNodeFromValue3(
    bwe* a,
    _One_then_variadic_args_t __unnamed000,
    buq* _Val1,
    SCH_ORDER_ELEM*** b,
    SCH_ORDER_ELEM*** c,
    SCH_ORDER_ELEM*** e)
    {
        tyf(_Val1);
        int num1 = *(int*)tyg(e);
        int num2 = *(int*)tyg(c);
        int num3 = *(int*)tyg(b);
        tvr((bxb*)a, num3, num2, num1);
        return a;
    }

    /// <summary>
    /// tvh then tvr on one address, mirroring the other ConstructEmptyNodeN methods.
    /// </summary>
    internal static unsafe bwe* ConstructEmptyNode3(bwe* a, _Zero_then_variadic_args_t __unnamed000)
    {
        tvh((buq*)a);
        tvr((bxb*)a);
        return a;
    }

    internal static unsafe tDB_PhElem** PassThroughNode13(tDB_PhElem** _Arg)
    {
        tDB_PhElem** tdbPhElemPtr = _Arg;
        return tdbPhElemPtr;
    }

    internal static unsafe bri* PassThroughNode14(bri* _Arg)
    {
        bri* bri1 = _Arg;
        return bri1;
    }

    /// <summary>
    /// For tDB_PhElem the paths are AppendPhElem when offsets 4 and 8 hold different ints, and tyj
    /// at the offset-4 position when they match. Either way b goes through tyh first.
    /// </summary>
    internal static unsafe tDB_PhElem** FindOrInsertNode4(brh* a, tDB_PhElem** b)
    {
        tDB_PhElem** tdbPhElemPtr;
        bxc* storage = (bxc*)a;
        tDB_PhElem*** last = (tDB_PhElem***)((long)storage + 4L);
        if (*(int*)last != *(int*)((long)storage + 8L))
        {
            tdbPhElemPtr = AppendPhElem(a, tyh(b));
        }
        else
        {
            tDB_PhElem** value = tyh(b);
            int position = *(int*)last;
            tdbPhElemPtr = tyj(a, position, value);
        }
        return tdbPhElemPtr;
    }

    internal static unsafe but* PassThroughNode15(but* _Arg)
    {
        but* but1 = _Arg;
        return but1;
    }

    /// <summary>
    /// Old *_Val is returned; the new value comes from *_New_val cast to tDB_PhElem**.
    /// </summary>
    internal static unsafe tDB_PhElem** ExchangeNodeLink4(tDB_PhElem*** _Val, void** _New_val)
    {
        tDB_PhElem** tdbPhElemPtr = *_Val;
        *_Val = (tDB_PhElem**)*_New_val;
        return tdbPhElemPtr;
    }

    /// <summary>
    /// tyk(_Val1) first; then three ints are read via tyl (e, then c, then b) and handed to tvs as
    /// b, c, e.
    /// </summary>
    internal static unsafe bwf* ConstructNodeFromValue4(
    bwf* a,
    _One_then_variadic_args_t __unnamed000,
    but* _Val1,
    tDB_PhElem*** b,
    tDB_PhElem*** c,
    tDB_PhElem*** e)
    {
        tyk(_Val1);
        int num1 = *(int*)tyl(e);
        int num2 = *(int*)tyl(c);
        int num3 = *(int*)tyl(b);
        tvs((bxc*)a, num3, num2, num1);
        return a;
    }

    /// <summary>
    /// Initializes the bwf through tvi on its but view, then tvs on its bxc view.
    /// </summary>
    internal static unsafe bwf* ConstructEmptyNode4(bwf* a, _Zero_then_variadic_args_t __unnamed000)
    {
        tvi((but*)a);
        tvs((bxc*)a);
        return a;
    }

    internal static unsafe tDB_AttrValElem** PassThroughNode16(tDB_AttrValElem** _Arg)
    {
        tDB_AttrValElem** attrValElemPtr = _Arg;
        return attrValElemPtr;
    }

    internal static unsafe brd* PassThroughNode17(brd* _Arg)
    {
        brd* brd1 = _Arg;
        return brd1;
    }

    /// <summary>
    /// Branches on the ints at offsets 4 and 8: for example, 2 and 4 → AppendAttrValElem; 4 and 4 →
    /// tyo at position 4. The value is prepared by tym in both cases.
    /// </summary>
    internal static unsafe tDB_AttrValElem** FindOrInsertNode5(brc* a, tDB_AttrValElem** b)
    {
        tDB_AttrValElem** attrValElemPtr;
        bxd* storage = (bxd*)a;
        tDB_AttrValElem*** last = (tDB_AttrValElem***)((long)storage + 4L);
        if (*(int*)last != *(int*)((long)storage + 8L))
        {
            attrValElemPtr = AppendAttrValElem(a, tym(b));
        }
        else
        {
            tDB_AttrValElem** value = tym(b);
            int position = *(int*)last;
            attrValElemPtr = tyo(a, position, value);
        }
        return attrValElemPtr;
    }

    internal static unsafe buw* PassThroughNode18(buw* _Arg)
    {
        buw* buw1 = _Arg;
        return buw1;
    }

    /// <summary>
    /// Exchange for tDB_AttrValElem pointers: *_Val gets *_New_val and the prior pointer is
    /// returned.
    /// </summary>
    internal static unsafe tDB_AttrValElem** ExchangeNodeLink5(tDB_AttrValElem*** _Val, void** _New_val)
    {
        tDB_AttrValElem** attrValElemPtr = *_Val;
        *_Val = (tDB_AttrValElem**)*_New_val;
        return attrValElemPtr;
    }

    /// <summary>
    /// typ(_Val1) runs and its result is dropped. tyq is applied to e, c, b in that order, and tvt
    /// receives the ints as b, c, e.
    /// </summary>
    internal static unsafe bwg* ConstructNodeFromValue5(
    bwg* a,
    _One_then_variadic_args_t __unnamed000,
    buw* _Val1,
    tDB_AttrValElem*** b,
    tDB_AttrValElem*** c,
    tDB_AttrValElem*** e)
    {
        typ(_Val1);
        int num1 = *(int*)tyq(e);
        int num2 = *(int*)tyq(c);
        int num3 = *(int*)tyq(b);
        tvt((bxd*)a, num3, num2, num1);
        return a;
    }

    /// <summary>
    /// tvj on the buw view, then tvt on the bxd view of the same bwh.
    /// </summary>
    internal static unsafe bwg* ConstructEmptyNode5(bwg* a, _Zero_then_variadic_args_t __unnamed000)
    {
        tvj((buw*)a);
        tvt((bxd*)a);
        return a;
    }

    internal static unsafe tDB_JBtnElem** PassThroughNode19(tDB_JBtnElem** _Arg)
    {
        tDB_JBtnElem** tdbJbtnElemPtr = _Arg;
        return tdbJbtnElemPtr;
    }

    internal static unsafe bqz* PassThroughNode20(bqz* _Arg)
    {
        bqz* bqz1 = _Arg;
        return bqz1;
    }

    /// <summary>
    /// Ints at offsets 4 and 8 that differ → AppendJBtnElem; equal ones → tyt with the offset-4
    /// value as position. tyr transforms b first in both branches.
    /// </summary>
    internal static unsafe tDB_JBtnElem** FindOrInsertNode6(bqy* a, tDB_JBtnElem** b)
    {
        tDB_JBtnElem** tdbJbtnElemPtr;
        bxe* storage = (bxe*)a;
        tDB_JBtnElem*** last = (tDB_JBtnElem***)((long)storage + 4L);
        if (*(int*)last != *(int*)((long)storage + 8L))
        {
            tdbJbtnElemPtr = AppendJBtnElem(a, tyr(b));
        }
        else
        {
            tDB_JBtnElem** value = tyr(b);
            int position = *(int*)last;
            tdbJbtnElemPtr = tyt(a, position, value);
        }
        return tdbJbtnElemPtr;
    }

    internal static unsafe buz* PassThroughNode21(buz* _Arg)
    {
        buz* buz1 = _Arg;
        return buz1;
    }

    /// <summary>
    /// Captures *_Val, replaces it with *_New_val and returns the captured tDB_JBtnElem**.
    /// </summary>
    internal static unsafe tDB_JBtnElem** ExchangeNodeLink6(tDB_JBtnElem*** _Val, void** _New_val)
    {
        tDB_JBtnElem** tdbJbtnElemPtr = *_Val;
        *_Val = (tDB_JBtnElem**)*_New_val;
        return tdbJbtnElemPtr;
    }

    /// <summary>
    /// tyu runs on _Val1 first. tyv results are read for e, c, b in that order and passed to tvu as
    /// b, c, e.
    /// </summary>
    internal static unsafe bwh* ConstructNodeFromValue6(
    bwh* a,
    _One_then_variadic_args_t __unnamed000,
    buz* _Val1,
    tDB_JBtnElem*** b,
    tDB_JBtnElem*** c,
    tDB_JBtnElem*** e)
    {
        tyu(_Val1);
        int num1 = *(int*)tyv(e);
        int num2 = *(int*)tyv(c);
        int num3 = *(int*)tyv(b);
        tvu((bxe*)a, num3, num2, num1);
        return a;
    }

    /// <summary>
    /// tvk on the buz view of a, then tvu on the bxe view; returns a.
    /// </summary>
    internal static unsafe bwh* ConstructEmptyNode6(bwh* a, _Zero_then_variadic_args_t __unnamed000)
    {
        tvk((buz*)a);
        tvu((bxe*)a);
        return a;
    }

    internal static unsafe tDB_AttribElem** PassThroughNode22(tDB_AttribElem** _Arg)
    {
        tDB_AttribElem** tdbAttribElemPtr = _Arg;
        return tdbAttribElemPtr;
    }

    internal static unsafe bqn* PassThroughNode23(bqn* _Arg)
    {
        bqn* bqn1 = _Arg;
        return bqn1;
    }

    /// <summary>
    /// For tDB_AttribElem: differing ints at offsets 4 and 8 → AppendAttribElem; equal → tyy at the
    /// offset-4 position. b passes through tyw first.
    /// </summary>
    internal static unsafe tDB_AttribElem** FindOrInsertNode7(bqm* a, tDB_AttribElem** b)
    {
        tDB_AttribElem** tdbAttribElemPtr;
        bxf* storage = (bxf*)a;
        tDB_AttribElem*** last = (tDB_AttribElem***)((long)storage + 4L);
        if (*(int*)last != *(int*)((long)storage + 8L))
        {
            tdbAttribElemPtr = AppendAttribElem(a, tyw(b));
        }
        else
        {
            tDB_AttribElem** value = tyw(b);
            int position = *(int*)last;
            // position is the int at offset 4, the same field compared against offset 8 above.
            tdbAttribElemPtr = tyy(a, position, value);
        }
        return tdbAttribElemPtr;
    }

    internal static unsafe bvc* PassThroughNode24(bvc* _Arg)
    {
        bvc* bvc1 = _Arg;
        return bvc1;
    }

    /// <summary>
    /// Last swap helper: stores *_New_val into *_Val as a tDB_AttribElem** and returns the pointer
    /// that was there before.
    /// </summary>
    internal static unsafe tDB_AttribElem** ExchangeNodeLink7(tDB_AttribElem*** _Val, void** _New_val)
    {
        tDB_AttribElem** tdbAttribElemPtr = *_Val;
        *_Val = (tDB_AttribElem**)*_New_val;
        return tdbAttribElemPtr;
    }
}
