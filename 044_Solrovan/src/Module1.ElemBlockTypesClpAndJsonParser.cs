/*
 * Accessors, copy helpers and destroy-and-free helpers for native structures reached through raw
 * pointers: parameter files, elements, block types, clipboard items, loudness and run parameters,
 * and JSON parser interfaces. Many getters read fields at fixed byte offsets instead of named
 * members, so they depend on the exact layout of each structure. Assign helpers copy field by
 * field, send string, list and buffer members through their own assign routines, and return the
 * destination so calls can chain. Each Delete helper first runs the matching destroy routine and
 * frees the memory only when bit 0 of its flag is set, passing the object's size.
 */
using System;
using System.Runtime.InteropServices;
using NativeText;
using static Module1;

#pragma warning disable RCS1213 // Remove unused member declaration.

unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPendingWork(SH_PARAM_FILE* a)
    {
        // Both conditions must hold: if the buffer at byte offset 584 is empty the result is false
        // whatever the count, and a count of zero or below also gives false.
        bool result = !IsAtlBufferEmpty((AtlStringCharBuffer*)((byte*)a + 584)) && a->deleted_marks_cells_numbers_count > 0;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsReadOnly(SH_PARAM_FILE* a)
    {
        // The flag getters here each read a single byte at a fixed offset and treat any nonzero
        // value as true, so 2 or 255 count the same as 1.
        return *((byte*)a + 670) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsHidden(SH_PARAM_FILE* a)
    {
        return *((byte*)a + 671) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEnabled(SH_PARAM_FILE* a)
    {
        return *((byte*)a + 344) != 0;
    }

    internal static int GetRetryCount(SH_PARAM_FILE* a)
    {
        return a->dbheader_type;
    }

    internal static double GetScaleFactor(SH_PARAM_FILE* a)
    {
        return a->digi_offset;
    }

    internal static int GetChannelCount(SH_PARAM_FILE* a)
    {
        return a->uu1240_u800_count;
    }

    internal static MARKS_CORRECTION GetMarksCorrection(SH_PARAM_FILE* a)
    {
        return a->marks_correction;
    }

    internal static int GetStartOffset(SH_PARAM_FILE* a)
    {
        return a->blocks_number;
    }

    internal static int GetEndOffset(SH_PARAM_FILE* a)
    {
        return a->sources_number;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLoopEnabled(SH_PARAM_FILE* a)
    {
        return *((byte*)a + 669) != 0;
    }

    /// <summary>
    /// Copies the name through AssignAtlString rather than copying the raw field, then copies the
    /// four number fields one by one, and returns the destination.
    /// </summary>
    internal static ElemSourceInfo* CopyElemSourceInfo(ElemSourceInfo* a, ElemSourceInfo* A_0)
    {
        ElemSourceInfo* v2;
        AssignAtlString(&a->src_name, &A_0->src_name);
        a->src_num = A_0->src_num;
        a->slot = A_0->slot;
        a->track = A_0->track;
        a->aux_track = A_0->aux_track;
        v2 = a;
        return v2;
    }

    internal static void* DeleteElemSourceInfo(ElemSourceInfo* a, uint A_0)
    {
        // The destroy step always runs; bit 0 of A_0 only decides whether the 24 bytes are then
        // freed, so a caller that owns the storage itself passes an even value.
        DestroyElemSourceInfo(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 24u);
        return a;
    }

    internal static IPElemSrcOwner* AssignElemSrcOwner(IPElemSrcOwner* a, IPElemSrcOwner* A_0)
    {
        // Returns the destination unchanged; no field of the source is read.
        return a;
    }

    internal static IPElemSrcOwner* AssignElemSrcOwnerCopy(IPElemSrcOwner* a, IPElemSrcOwner* A_0)
    {
        return a;
    }

    internal static void SetAutoSourceFrom(P_ELEM* a, P_ELEM* elem)
    {
        // The source element's auto-source owner pointer is passed on to SetAutoSourceOwner, so
        // both elements then name the same owner object.
        SetAutoSourceOwner(a, elem->auto_src_owner);
    }

    internal static P_ELEM_AUTO_SRC* GetAutoSource(P_ELEM* a)
    {
        return a->auto_src_owner;
    }

    internal static void SetElemId(P_ELEM* a, uint id)
    {
        a->external_id = id;
    }

    internal static uint GetElemVersion(P_ELEM* a)
    {
        return a->loudness_wnd_id;
    }

    internal static P_BLOCK* GetBlock(P_ELEM* a)
    {
        return a->position;
    }

    internal static void ReleaseContainer(P_ELEM* a, NC_CONTAINER* nc)
    {
    }

    internal static int GetDefaultPriority(P_ELEM* a, NC_CONTAINER* nc)
    {
        // Ignores both arguments and always gives 1.
        return 1;
    }

    internal static tDB_PhElem* GetNullPhElem(P_ELEM* a)
    {
        // Always null, whatever the element holds.
        return null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPhaseLink(P_ELEM* a)
    {
        // True for any nonzero counter, negative values included.
        bool result = a->link_to_db_elem_counter != 0;
        return result;
    }

    internal static void SetRotationEngine(P_ELEM* a, RotationEngineTypes engine_type)
    {
        a->RotationEngine = engine_type;
    }

    internal static RotationEngineTypes GetRotationEngine(P_ELEM* a)
    {
        return a->RotationEngine;
    }

    internal static void ClearRotationEngine(P_ELEM* a)
    {
        a->RotationEngine = RotationEngineTypes.ret_Off;
    }

    internal static void SetRotationEngineEnabled(P_ELEM* a, [MarshalAs(UnmanagedType.U1)] bool on)
    {
        // true selects ret_SM3 and false selects ret_Off, so turning this off also clears an
        // engine set by SetRotationEngineSecondary.
        RotationEngineTypes v2 = on ? RotationEngineTypes.ret_SM3 : RotationEngineTypes.ret_Off;
        SetRotationEngine(a, v2);
    }

    internal static void SetRotationEngineSecondary(P_ELEM* a, [MarshalAs(UnmanagedType.U1)] bool on)
    {
        // Same pattern as SetRotationEngineEnabled with ret_Cadenzame: a false argument resets the
        // engine to ret_Off whichever engine was set before.
        RotationEngineTypes v2 = on ? RotationEngineTypes.ret_Cadenzame : RotationEngineTypes.ret_Off;
        SetRotationEngine(a, v2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSmoothed(P_ELEM* a)
    {
        // Tests bit 0x1000 of the 32-bit flag word at byte offset 685, the same mask that
        // SetSmoothedFlag passes to p_elem_sound_flags_oper1.
        bool result = (*(int*)((byte*)a + 685) & 0x1000) != 0;
        return result;
    }

    internal static void SetSmoothedFlag(P_ELEM* a, [MarshalAs(UnmanagedType.U1)] bool on)
    {
        // Maps the bool to a set or reset operation so that one call to p_elem_sound_flags_oper1
        // covers both directions.
        BITS_OPER v3 = on ? BITS_OPER.BITS_SET : BITS_OPER.BITS_RESET;

        p_elem_sound_flags_oper1(a, 0x1000u, v3);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFrozen(P_ELEM* a)
    {
        // Tests bit 0x100000 of the same flag word that IsSmoothed reads; no method here changes
        // this bit.
        bool result = (*(int*)((byte*)a + 685) & 0x100000) != 0;
        return result;
    }

    internal static AudioAnalyzer.AqResults* GetAqResults(P_ELEM* a)
    {
        // Returns an address inside the element, byte offset 999, not a copy, so the pointer is
        // usable only while the element lives; GetAqResultsRef gives the same address.
        return (AudioAnalyzer.AqResults*)((byte*)a + 999);
    }

    internal static AudioAnalyzer.AqResults* GetAqResultsRef(P_ELEM* a)
    {
        return (AudioAnalyzer.AqResults*)((byte*)a + 999);
    }

    internal static void ReleaseElementList(ElementList* a)
    {
        // The element list is handled as a CList2ElBs, so its layout must begin with that list.
        DestroyList2ElBs((CList2ElBs*)a);
    }

    internal static ElementList* AssignElementList(ElementList* a, ElementList* A_0)
    {
        // The same list assignment as AssignElementListCopy; both overloads act identically.
        AssignList2ElBs((CList2ElBs*)a, (CList2ElBs*)A_0);
        return a;
    }

    internal static ElementList* AssignElementListCopy(ElementList* a, ElementList* A_0)
    {
        AssignList2ElBs((CList2ElBs*)a, (CList2ElBs*)A_0);
        return a;
    }

    internal static void* DeleteElementList(ElementList* a, uint A_0)
    {
        // Releases the list contents first, then frees the 12-byte object only when bit 0 of A_0
        // is set.
        ReleaseElementList(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 12u);
        return a;
    }

    internal static DBG_LOG_PLAYER* AssignDbgLogPlayer(DBG_LOG_PLAYER* a, DBG_LOG_PLAYER* A_0)
    {
        DBG_LOG_PLAYER* v2;
        *(long*)a = *(long*)A_0;
        // Six strings sit at byte offsets 8 to 28 in steps of 4; each goes through
        // AssignAtlString, then the int at offset 32 is copied raw.
        AssignAtlString((AtlStringData*)((byte*)a + 8), (AtlStringData*)((byte*)A_0 + 8));
        AssignAtlString((AtlStringData*)((byte*)a + 12), (AtlStringData*)((byte*)A_0 + 12));
        AssignAtlString((AtlStringData*)((byte*)a + 16), (AtlStringData*)((byte*)A_0 + 16));
        AssignAtlString((AtlStringData*)((byte*)a + 20), (AtlStringData*)((byte*)A_0 + 20));
        AssignAtlString((AtlStringData*)((byte*)a + 24), (AtlStringData*)((byte*)A_0 + 24));
        AssignAtlString((AtlStringData*)((byte*)a + 28), (AtlStringData*)((byte*)A_0 + 28));
        *(int*)((byte*)a + 32) = *(int*)((byte*)A_0 + 32);
        v2 = a;
        return v2;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsValidBlockType(int val)
    {
        // Exactly five values are accepted: 1, 2, 4, 16 and 0x40000000; any other value, 0
        // included, gives false.
        bool result = val == 4 || val == 1 || val == 2
            || val == 16 || val == 0x40000000;
        return result;
    }

    internal static CPBlockType* InitBlockType(CPBlockType* a, P_BLOCK_TYPES type)
    {
        *(int*)a = 1073741824;
        SetBlockType(a, (int)type);
        return a;
    }

    internal static CPBlockType* InitBlockType(CPBlockType* a, PBlockTypes type)
    {
        *(int*)a = 1073741824;
        SetBlockType(a, (int)type);
        return a;
    }

    internal static PBlockTypes GetBlockTypeValue(CPBlockType* a)
    {
        // Both getters reinterpret the same stored int as the newer or the older enum; no
        // conversion takes place.
        return (PBlockTypes)(*(int*)a);
    }

    internal static P_BLOCK_TYPES GetBlockTypeLegacy(CPBlockType* a)
    {
        return (P_BLOCK_TYPES)(*(int*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSameBlockType(CPBlockType* a, CPBlockType* src)
    {
        bool result = *(int*)a == *(int*)src;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDifferentBlockType(CPBlockType* a, CPBlockType* src)
    {
        bool result = *(int*)a != *(int*)src;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBlockTypeLess(CPBlockType* a, CPBlockType* src)
    {
        // Orders by the signed raw value, so 0x40000000 sorts after 16, and 16 after 1.
        bool result = *(int*)a < *(int*)src;
        return result;
    }

    internal static CPBlockType* AssignBlockType(CPBlockType* a, CPBlockType* A_0)
    {
        *(int*)a = *(int*)A_0;
        return a;
    }

    internal static void AssignBlkTypeElem(BLK_TYPE_ELEM* a, BLK_TYPE_ELEM* el)
    {
        // Copies the number and the two native blocks only; AssignBlkTypeElemFull also copies the
        // list part and value24_27.
        a->number = el->number;
        AssignNativeBlock(&a->offsets_in_rot_cnts, &el->offsets_in_rot_cnts);
        AssignNativeBlock(&a->lengths, &el->lengths);
    }

    internal static void ReleaseBfe(BlockNodeHandle* a)
    {
        DestroyList2ElBs((CList2ElBs*)a);
    }

    internal static BlockNodeHandle* AssignBfe(BlockNodeHandle* a, BlockNodeHandle* A_0)
    {
        AssignList2ElBs((CList2ElBs*)a, (CList2ElBs*)A_0);
        return a;
    }

    internal static BlockNodeHandle* AssignBfeCopy(BlockNodeHandle* a, BlockNodeHandle* A_0)
    {
        AssignList2ElBs((CList2ElBs*)a, (CList2ElBs*)A_0);
        return a;
    }

    internal static BLK_TYPE_ELEM* AssignBlkTypeElemFull(BLK_TYPE_ELEM* a, BLK_TYPE_ELEM* A_0)
    {
        BLK_TYPE_ELEM* v2;
        // The element's leading bytes are treated as a BlockNodeHandle list and assigned first,
        // then the number, the two blocks and value24_27 follow.
        AssignBfeCopy((BlockNodeHandle*)a, (BlockNodeHandle*)A_0);
        a->number = A_0->number;
        AssignNativeBlock(&a->offsets_in_rot_cnts, &A_0->offsets_in_rot_cnts);
        AssignNativeBlock(&a->lengths, &A_0->lengths);
        a->value24_27 = A_0->value24_27;
        v2 = a;
        return v2;
    }

    internal static void* DeleteBlkTypeElem(BLK_TYPE_ELEM* a, uint A_0)
    {
        // Destroys the whole element and frees 28 bytes only when bit 0 of A_0 is set.
        DestroyBlkTypeElem(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 28u);
        return a;
    }

    internal static void* DeleteBfe(BlockNodeHandle* a, uint A_0)
    {
        ReleaseBfe(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 12u);
        return a;
    }

    internal static void ReleaseBlkTypeList(BlockListHandle* a)
    {
        // The list base starts 4 bytes into the handle, so the first word is not part of the
        // destroyed list.
        DestroyList2Base((CList2Base*)((byte*)a + 4));
    }

    internal static BLK_TYPE_LIST* AssignBlkTypeList(BLK_TYPE_LIST* a, BLK_TYPE_LIST* A_0)
    {
        BLK_TYPE_LIST* v2;
        // Assigns the list part through AssignBlockListCopy, then copies the int at byte offset 12
        // raw.
        AssignBlockListCopy((BlockListHandle*)a, (BlockListHandle*)A_0);
        *(int*)((byte*)a + 12) = *(int*)((byte*)A_0 + 12);
        v2 = a;
        return v2;
    }

    internal static void* DeleteBlkTypeList(BLK_TYPE_LIST* a, uint A_0)
    {
        DestroyBlkTypeList(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 16u);
        return a;
    }

    internal static P_BLOCK* GetClpBlock(CLP_PLIST* a)
    {
        P_BLOCK* v2;
        // Returns the stored block pointer but leaves it in place, unlike TakeClpBlock.
        v2 = a->p_block;
        return v2;
    }

    internal static ClpBlockHandle* GetClpBlockRef(CLP_PLIST* a)
    {
        return &a->block_list;
    }

    internal static P_BLOCK* TakeClpBlock(CLP_PLIST* a)
    {
        P_BLOCK* v2;
        // Reads the pointer and then nulls the field, so the caller gets the block and a second
        // call returns null.
        P_BLOCK* v3 = a->p_block;
        a->p_block = null;
        v2 = v3;
        return v2;
    }

    internal static int SetClpIndex(CLP_PLIST* a, int on)
    {
        *(int*)((byte*)a + 64) = on;
        // Stores the value at byte offset 64 and returns the same argument unchanged.
        return on;
    }

    internal static int GetClpIndex(CLP_PLIST* a)
    {
        return *(int*)((byte*)a + 64);
    }

    internal static uint GetClpBlockId(CLP_PLIST* a)
    {
        return (uint)a->unk_int_type68;
    }

    internal static uint GetClpCatId(CLP_PLIST* a)
    {
        // A nonzero block id hides the category: the result is 0 then; with no block id, cat_id is
        // returned only when fono_type is nonzero, so cat 5 with fono 0 gives 0.
        uint result = a->unk_int_type68 != 0
            ? 0u
            : (a->fono_type != 0 ? (uint)a->cat_id : 0u);
        return result;
    }

    internal static uint GetClpFonoType(CLP_PLIST* a)
    {
        // Returns 0 whenever the item carries a block id, otherwise the stored fono_type.
        uint result = a->unk_int_type68 != 0 ? 0u : (uint)a->fono_type;
        return result;
    }

    internal static int MatchClpItem(CLP_PLIST* a, uint blk_id, uint cat_id, uint fono_type)
    {
        int result;
        // A block-id match needs the query id and the item id both nonzero and equal; e.g. query 7
        // against item 7 gives 1.
        if (blk_id != 0 && a->unk_int_type68 != 0 && blk_id == (uint)a->unk_int_type68)
            result = 1;
        else if (a->unk_int_type68 != 0)
            result = 0;
        else if (cat_id != 0 && fono_type != 0
            && a->cat_id != 0 && a->fono_type != 0
            && cat_id == (uint)a->cat_id
            && fono_type == (uint)a->fono_type)
            result = 1;
        else
            result = 0;
        return result;
    }

    internal static CLP_PLIST* AssignClpPlist(CLP_PLIST* a, CLP_PLIST* A_0)
    {
        CLP_PLIST* v2;
        // Base fields first, then the block pointer is copied as a pointer, so both items refer to
        // the same P_BLOCK afterwards.
        AssignClpBase((CLP_BASE*)a, (CLP_BASE*)A_0);
        a->p_block = A_0->p_block;
        // The block list goes through CopyIntVectorData, not a raw copy, before the scalar ids are
        // copied.
        CopyIntVectorData(&a->block_list, &A_0->block_list);
        a->last_ph_elem_index = A_0->last_ph_elem_index;
        a->unk_int_type68 = A_0->unk_int_type68;
        a->cat_id = A_0->cat_id;
        a->fono_type = A_0->fono_type;
        v2 = a;
        return v2;
    }

    internal static void ResetClpPlist(CLP_PLIST* a)
    {
        // Resets with type argument 2; ResetClpBmk passes 3.
        ResetClpPlistWithType(a, 2u);
    }

    internal static void* DeleteClpPlist(CLP_PLIST* a, uint A_0)
    {
        // Destroys the item and frees 80 bytes only when bit 0 of A_0 is set.
        DestroyClpPlist(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 80u);
        return a;
    }

    internal static void ReleaseClpBfg(ClpBlockHandle* a)
    {
        // Releasing the handle comes down to ReleaseBufferState on the same address, by way of
        // ReleaseClpBfh.
        ReleaseClpBfh((ClpBlockBase*)a);
    }

    internal static void ReleaseClpBfh(ClpBlockBase* a)
    {
        ReleaseBufferState((BufferState*)a);
    }

    internal static void* DeleteClpBlkList(CLP_BLK_LIST* a, uint A_0)
    {
        DestroyClpBlkList(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 40u);
        return a;
    }

    internal static CLP_BMK* AssignClpBmk(CLP_BMK* a, CLP_BMK* A_0)
    {
        CLP_BMK* v2;
        AssignClpBase((CLP_BASE*)a, (CLP_BASE*)A_0);
        a->bm_type = A_0->bm_type;
        a->id = A_0->id;
        a->pos = A_0->pos;
        // The vector at byte offset 48 is copied through CopyIntVector after the base and the
        // three scalar fields.
        CopyIntVector((ByteBuffer*)((byte*)a + 48), (ByteBuffer*)((byte*)A_0 + 48));
        v2 = a;
        return v2;
    }

    internal static void ResetClpBmk(CLP_BMK* a)
    {
        ResetClpBmkWithType(a, 3u);
    }

    internal static void* DeleteClpBmk(CLP_BMK* a, uint A_0)
    {
        DestroyClpBmk(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 68u);
        return a;
    }

    internal static TRACK_MAN* GetClpTrackMan(CLP_TM_ARR* a)
    {
        TRACK_MAN* v2;
        // Always takes the entry at index 0; GetClpTrackName does the same for the name.
        v2 = GetTrackManAt(a, 0);
        return v2;
    }

    internal static char* GetClpTrackName(CLP_TM_ARR* a)
    {
        char* v2;
        v2 = GetTrackNameAt(a, 0);
        return v2;
    }

    internal static void* DeleteClpTmArr(CLP_TM_ARR* a, uint A_0)
    {
        DestroyClpTmArr(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 40u);
        return a;
    }

    internal static CLP_VIEW_TAB_ITEM* AssignClpViewTabItem(CLP_VIEW_TAB_ITEM* a, CLP_VIEW_TAB_ITEM* A_0)
    {
        CLP_VIEW_TAB_ITEM* v2;
        // Base fields, then position and size; AssignClpViewSjmPageItem follows the same steps for
        // its type.
        AssignClpBase((CLP_BASE*)a, (CLP_BASE*)A_0);
        a->pos = A_0->pos;
        a->size = A_0->size;
        v2 = a;
        return v2;
    }

    internal static void* DeleteClpViewTabItem(CLP_VIEW_TAB_ITEM* a, uint A_0)
    {
        DestroyClpViewTabItem(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 44u);
        return a;
    }

    internal static CLP_VIEW_SJM_PAGE_ITEM* AssignClpViewSjmPageItem(CLP_VIEW_SJM_PAGE_ITEM* a, CLP_VIEW_SJM_PAGE_ITEM* A_0)
    {
        CLP_VIEW_SJM_PAGE_ITEM* v2;
        AssignClpBase((CLP_BASE*)a, (CLP_BASE*)A_0);
        a->pos = A_0->pos;
        a->size = A_0->size;
        v2 = a;
        return v2;
    }

    internal static void* DeleteClpViewSjmPageItem(CLP_VIEW_SJM_PAGE_ITEM* a, uint A_0)
    {
        DestroyClpViewSjmPageItem(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 44u);
        return a;
    }

    internal static void ReleaseStdBfi(std.StdBlockHandle* a)
    {
        // Treats the handle as its base type and releases it through ReleaseStdBlockBase.
        ReleaseStdBlockBase((std.StdBlockBase*)a);
    }

    internal static void ReleaseBfj(ElemListHandle* a)
    {
        DestroyList2ElBs((CList2ElBs*)a);
    }

    internal static ElemListHandle* AssignBfj(ElemListHandle* a, ElemListHandle* A_0)
    {
        // Same list assignment as AssignBfjCopy; the two act identically.
        AssignList2ElBs((CList2ElBs*)a, (CList2ElBs*)A_0);
        return a;
    }

    internal static ElemListHandle* AssignBfjCopy(ElemListHandle* a, ElemListHandle* A_0)
    {
        AssignList2ElBs((CList2ElBs*)a, (CList2ElBs*)A_0);
        return a;
    }

    internal static void* DeleteBfj(ElemListHandle* a, uint A_0)
    {
        ReleaseBfj(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 12u);
        return a;
    }

    internal static void ReleaseBfk(BlockTypeListBase* a)
    {
        // As in ReleaseBlkTypeList, the list base lives 4 bytes into the object.
        DestroyList2Base((CList2Base*)((byte*)a + 4));
    }

    internal static ADEV_SRC* AssignAdevSrc(ADEV_SRC* a, ADEV_SRC* A_0)
    {
        // Returns the destination unchanged; no field of the source is read, and the same holds
        // for AssignAdevSrcCopy.
        return a;
    }

    internal static ADEV_SRC* AssignAdevSrcCopy(ADEV_SRC* a, ADEV_SRC* A_0)
    {
        return a;
    }

    internal static BlockMergeParams* AssignBlockMergeParams(BlockMergeParams* a, BlockMergeParams* A_0)
    {
        BlockMergeParams* v2;
        // The four index and fade values and the ids are copied directly, while strings go through
        // AssignAtlString.
        a->start_index = A_0->start_index;
        a->end_index = A_0->end_index;
        a->fade_in_start = A_0->fade_in_start;
        a->fade_out_end = A_0->fade_out_end;
        AssignAtlString(&a->in_info_path, &A_0->in_info_path);
        a->analyze_ret_code = A_0->analyze_ret_code;
        AssignAtlString(&a->prog_id, &A_0->prog_id);
        a->id = A_0->id;
        a->dtm_beat_per_h_count = A_0->dtm_beat_per_h_count;
        // Two more strings at byte offsets 36 and 40 and the wave at offset 44 are copied through
        // their own assign routines.
        AssignAtlString((AtlStringData*)((byte*)a + 36), (AtlStringData*)((byte*)A_0 + 36));
        AssignAtlString((AtlStringData*)((byte*)a + 40), (AtlStringData*)((byte*)A_0 + 40));
        AssignDigiWave((DIGI_WAVE*)((byte*)a + 44), (DIGI_WAVE*)((byte*)A_0 + 44));
        v2 = a;
        return v2;
    }

    internal static BlockMergeStatus* AssignBlockMergeStatus(BlockMergeStatus* a, BlockMergeStatus* A_0)
    {
        return a;
    }

    internal static BlockMergeStatus* AssignBlockMergeStatusCopy(BlockMergeStatus* a, BlockMergeStatus* A_0)
    {
        return a;
    }

    internal static int GetDurationSamples(SoundEditorAPI.LoudnessParams* a, int freq)
    {
        // The long at byte offset 16 is the base the other offsets are measured from: (value at 24
        // − value at 16) × freq ÷ 10,000,000, truncated toward zero and cast to int; e.g. a
        // difference of 30,000,000 at freq 44,100 gives 132,300.
        return (int)((*(long*)((byte*)a + 24) - *(long*)((byte*)a + 16)) * freq / 10000000L);
    }

    internal static int GetPeakSamples(SoundEditorAPI.LoudnessParams* a, int freq)
    {
        // Same formula using the long at byte offset 48; a value below the base gives a negative
        // count.
        return (int)((*(long*)((byte*)a + 48) - *(long*)((byte*)a + 16)) * freq / 10000000L);
    }

    internal static int GetStartSamples(SoundEditorAPI.LoudnessParams* a, int freq)
    {
        // Same formula with the long at byte offset 32; e.g. difference 5,000,000 at freq 48,000
        // gives 24,000.
        return (int)((*(long*)((byte*)a + 32) - *(long*)((byte*)a + 16)) * freq / 10000000L);
    }

    internal static unsafe int GetEndSamples(SoundEditorAPI.LoudnessParams* a, int freq)
    {
        // Same formula with the long at byte offset 40.
        return (int)((*(long*)((byte*)a + 40) - *(long*)((byte*)a + 16)) * freq / 10000000L);
    }

    internal static SoundEditorAPI.LoudnessParams* AssignLoudnessParams(SoundEditorAPI.LoudnessParams* a, SoundEditorAPI.LoudnessParams* A_0)
    {
        SoundEditorAPI.LoudnessParams* v2;
        // Three strings go through AssignAtlString; the six longs after them, byte offsets 16 to
        // 63, are then copied raw, which covers every value the sample getters read.
        AssignAtlString(&a->filters, &A_0->filters);
        AssignAtlString(&a->header_text, &A_0->header_text);
        AssignAtlString(&a->rus_text, &A_0->rus_text);
        *((long*)a + 2) = *((long*)A_0 + 2);
        *((long*)a + 3) = *((long*)A_0 + 3);
        *((long*)a + 4) = *((long*)A_0 + 4);
        *((long*)a + 5) = *((long*)A_0 + 5);
        *((long*)a + 6) = *((long*)A_0 + 6);
        *((long*)a + 7) = *((long*)A_0 + 7);
        v2 = a;
        return v2;
    }

    internal static SoundEditorAPI.LoudnessParams* AssignLoudnessParamsCopy(SoundEditorAPI.LoudnessParams* a, SoundEditorAPI.LoudnessParams* A_0)
    {
        SoundEditorAPI.LoudnessParams* v2;
        // Identical steps to AssignLoudnessParams.
        AssignAtlString(&a->filters, &A_0->filters);
        AssignAtlString(&a->header_text, &A_0->header_text);
        AssignAtlString(&a->rus_text, &A_0->rus_text);
        *((long*)a + 2) = *((long*)A_0 + 2);
        *((long*)a + 3) = *((long*)A_0 + 3);
        *((long*)a + 4) = *((long*)A_0 + 4);
        *((long*)a + 5) = *((long*)A_0 + 5);
        *((long*)a + 6) = *((long*)A_0 + 6);
        *((long*)a + 7) = *((long*)A_0 + 7);
        v2 = a;
        return v2;
    }

    internal static SoundEditorAPI.RunParams* InitRunParams(SoundEditorAPI.RunParams* a)
    {
        // All three flags are zeroed, and the loudness parameters embedded at byte offset 16 are
        // set up by InitLoudnessParams.
        a->force_run = 0;
        a->auto_mode = 0;
        a->must_run_loudness_calculation_op = 0;
        InitLoudnessParams((SoundEditorAPI.LoudnessParams*)((byte*)a + 16));
        return a;
    }

    internal static void ReleaseRunParams(SoundEditorAPI.RunParams* a)
    {
        // Only the embedded loudness parameters at offset 16 are destroyed; the flags need no
        // cleanup.
        DestroyLoudnessParams((SoundEditorAPI.LoudnessParams*)((byte*)a + 16));
    }

    internal static SoundEditorAPI.RunParams* InitRunParams(SoundEditorAPI.RunParams* a, SoundEditorAPI.RunParams* A_0)
    {
        a->force_run = A_0->force_run;
        a->auto_mode = A_0->auto_mode;
        a->must_run_loudness_calculation_op = A_0->must_run_loudness_calculation_op;
        // Copies the flags, then initializes the embedded loudness parameters from the source's
        // through the two-argument InitLoudnessParams.
        InitLoudnessParams((SoundEditorAPI.LoudnessParams*)((byte*)a + 16), (SoundEditorAPI.LoudnessParams*)((byte*)A_0 + 16));
        return a;
    }

    internal static SoundEditorAPI.RunParams* AssignRunParamsCopy(SoundEditorAPI.RunParams* a, SoundEditorAPI.RunParams* A_0)
    {
        a->force_run = A_0->force_run;
        a->auto_mode = A_0->auto_mode;
        a->must_run_loudness_calculation_op = A_0->must_run_loudness_calculation_op;
        // Same as the initializing copy, but the embedded parameters go through
        // CopyLoudnessParams.
        CopyLoudnessParams((SoundEditorAPI.LoudnessParams*)((byte*)a + 16), (SoundEditorAPI.LoudnessParams*)((byte*)A_0 + 16));
        return a;
    }

    internal static SoundEditorAPI.RunParams* AssignRunParamsLoudness(SoundEditorAPI.RunParams* a, SoundEditorAPI.RunParams* A_0)
    {
        SoundEditorAPI.RunParams* v2;
        a->force_run = A_0->force_run;
        a->auto_mode = A_0->auto_mode;
        a->must_run_loudness_calculation_op = A_0->must_run_loudness_calculation_op;
        // Copies the flags, then reassigns the embedded loudness parameters through
        // AssignLoudnessParams.
        AssignLoudnessParams((SoundEditorAPI.LoudnessParams*)((byte*)a + 16), (SoundEditorAPI.LoudnessParams*)((byte*)A_0 + 16));
        v2 = a;
        return v2;
    }

    internal static SoundEditorAPI.RunParams* AssignRunParamsLoudnessCopy(SoundEditorAPI.RunParams* a, SoundEditorAPI.RunParams* A_0)
    {
        SoundEditorAPI.RunParams* v2;
        a->force_run = A_0->force_run;
        a->auto_mode = A_0->auto_mode;
        a->must_run_loudness_calculation_op = A_0->must_run_loudness_calculation_op;
        // Uses AssignLoudnessParamsCopy, whose steps match AssignLoudnessParams.
        AssignLoudnessParamsCopy((SoundEditorAPI.LoudnessParams*)((byte*)a + 16), (SoundEditorAPI.LoudnessParams*)((byte*)A_0 + 16));
        v2 = a;
        return v2;
    }

    internal static Parse.IGenericCharParser* AssignIGenericCharParser(Parse.IGenericCharParser* a, Parse.IGenericCharParser* A_0)
    {
        Parse.IGenericCharParser* v2;
        // Returns the destination unchanged; no field of the source is read, and
        // AssignParserCallback works the same way.
        v2 = a;
        return v2;
    }

    internal static void* DeleteIGenericCharParser(Parse.IGenericCharParser* a, uint A_0)
    {
        DestroyGenericCharParser(a);
        // Frees 4 bytes after destroying when bit 0 of A_0 is set; the callback and JSON parser
        // deleters follow the same pattern.
        if ((A_0 & 1u) != 0u)
            delete(a, 4u);
        return a;
    }

    internal static JSON.IParserCallback* AssignParserCallback(JSON.IParserCallback* a, JSON.IParserCallback* A_0)
    {
        JSON.IParserCallback* v2;
        v2 = a;
        return v2;
    }

    internal static void* DeleteParserCallback(JSON.IParserCallback* a, uint A_0)
    {
        DestroyParserCallback(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 4u);
        return a;
    }

    internal static JSON.IParser* AssignJsonParser(JSON.IParser* a, JSON.IParser* A_0)
    {
        JSON.IParser* v2;
        // Assignment goes through the base parser's assign, which reads nothing from the source.
        AssignIGenericCharParser((Parse.IGenericCharParser*)a, (Parse.IGenericCharParser*)A_0);
        v2 = a;
        return v2;
    }

    internal static void* DeleteJsonParser(JSON.IParser* a, uint A_0)
    {
        DestroyJsonParser(a);
        if ((A_0 & 1u) != 0u)
            delete(a, 4u);
        return a;
    }

    internal static void ReleaseBadOptionalAccess(std.bad_optional_access* a)
    {
        // Both exception releases come down to DestroyStdException on the std.exception base.
        DestroyStdException((std.exception*)a);
    }

    internal static void ReleaseJsonException(JSON.Exception* a)
    {
        DestroyStdException((std.exception*)a);
    }

    internal static void* DeleteJsonException(JSON.Exception* a, uint A_0)
    {
        ReleaseJsonException(a);
        // Frees 268 bytes only when bit 0 of A_0 is set, after the base exception has been
        // destroyed.
        if ((A_0 & 1u) != 0u)
            delete(a, 268u);
        return a;
    }
}
