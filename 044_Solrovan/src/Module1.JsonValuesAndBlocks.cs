/*
 * Provides raw-memory copy, move, reset, destroy and delete helpers for native JSON values,
 * parsing builders, block records, sessions and logs, and list navigation for blocks. Every struct
 * is reached through pointers plus fixed byte offsets, so each helper depends on the layout sizes
 * it assumes. Copy helpers duplicate the owned strings, buffers and deques, and Clone helpers move
 * them from the source. Delete helpers destroy the object first and free its memory only when bit
 * 0 of flags is set. Block list helpers convert between a P_BLOCK and the list element embedded
 * 172 bytes into it.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Copies the fields from offset 8 onward, field by field; bytes 0 to 7 of target keep their
    /// current contents. Returns target so calls can be chained.
    /// </summary>
    internal static unsafe JSON.Value* CopyJsonValue(JSON.Value* target, JSON.Value* source)
    {
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
        // The string at 16, the buffer at 40 and the deque at 48 go through their own copy
        // helpers, so target ends up with its own copy of each rather than sharing storage with
        // source.
        CopyNativeString((std.NativeString*)((nint)target + 16), (std.NativeString*)((nint)source + 16));
        CopyNativeBuffer((std.NativeBuffer*)((nint)target + 40), (std.NativeBuffer*)((nint)source + 40));
        CopyAssignDeque((std.DequeBase*)((nint)target + 48), (std.DequeBase*)((nint)source + 48));
        *(double*)((nint)target + 64) = *(double*)((nint)source + 64);
        *(long*)((nint)target + 72) = *(long*)((nint)source + 72);
        JSON.Value* result = target;
        return result;
    }

    /// <summary>
    /// Same layout walk as CopyJsonValue, but the owned members are moved: source's string, buffer
    /// and deque storage is handed to target, and source should only be destroyed or reassigned
    /// afterwards.
    /// </summary>
    internal static unsafe JSON.Value* CloneJsonValue(JSON.Value* target, JSON.Value* source)
    {
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
        MoveNativeString((std.NativeString*)((nint)target + 16), (std.NativeString*)((nint)source + 16));
        MoveNativeBuffer((std.NativeBuffer*)((nint)target + 40), (std.NativeBuffer*)((nint)source + 40));
        MoveAssignDeque((std.DequeBase*)((nint)target + 48), (std.DequeBase*)((nint)source + 48));
        *(double*)((nint)target + 64) = *(double*)((nint)source + 64);
        *(long*)((nint)target + 72) = *(long*)((nint)source + 72);
        JSON.Value* result = target;
        return result;
    }

    /// <summary>
    /// Runs DestroyJsonValue first; the memory itself is released only when bit 0 of flags is set,
    /// so flags 0 tears down an object whose storage belongs to someone else. The pointer is
    /// returned in both cases.
    /// </summary>
    internal static unsafe void* DeleteJsonValue(JSON.Value* value, uint flags)
    {
        DestroyJsonValue(value);
        if ((flags & 1u) != 0u)
        {
            // 80 is the full value size: the last field copied is the 8-byte long at offset 72.
            delete((void*)value, 80u);
        }
        void* result = (void*)value;
        return result;
    }

    internal static unsafe void DestroyNativeBuffer(std.NativeBuffer* buffer)
    {
        DestroyNativeBufferBase((std.NativeBufferBase*)buffer);
    }

    internal static unsafe void DestroyJsonObjectBase(JSON.Object* obj)
    {
        DestroyJsonValue((JSON.Value*)obj);
    }

    /// <summary>
    /// An Object is handled as a plain Value here, so copying it copies exactly the same 80-byte
    /// layout.
    /// </summary>
    internal static unsafe JSON.Object* CopyJsonObject(JSON.Object* target, JSON.Object* source)
    {
        CopyJsonValue((JSON.Value*)target, (JSON.Value*)source);
        JSON.Object* result = target;
        return result;
    }

    /// <summary>
    /// Moves the value's owned parts from source through CloneJsonValue.
    /// </summary>
    internal static unsafe JSON.Object* CloneJsonObject(JSON.Object* target, JSON.Object* source)
    {
        CloneJsonValue((JSON.Value*)target, (JSON.Value*)source);
        JSON.Object* result = target;
        return result;
    }

    /// <summary>
    /// Same destroy-then-optional-free pattern as DeleteJsonValue, with the same 80-byte size.
    /// </summary>
    internal static unsafe void* DeleteJsonObject(JSON.Object* obj, uint flags)
    {
        DestroyJsonObjectBase(obj);
        if ((flags & 1u) != 0u)
        {
            delete((void*)obj, 80u);
        }
        void* result = (void*)obj;
        return result;
    }

    /// <summary>
    /// Arrays share the Value layout, so destroying one destroys the Value members.
    /// </summary>
    internal static unsafe void DestroyJsonArray(JSON.Array* array)
    {
        DestroyJsonValue((JSON.Value*)array);
    }

    internal static unsafe JSON.Array* CopyJsonArray(JSON.Array* target, JSON.Array* source)
    {
        CopyJsonValue((JSON.Value*)target, (JSON.Value*)source);
        JSON.Array* result = target;
        return result;
    }

    internal static unsafe JSON.Array* CloneJsonArray(JSON.Array* target, JSON.Array* source)
    {
        CloneJsonValue((JSON.Value*)target, (JSON.Value*)source);
        JSON.Array* result = target;
        return result;
    }

    /// <summary>
    /// Arrays also use the 80-byte size when freed.
    /// </summary>
    internal static unsafe void* DeleteJsonArray(JSON.Array* array, uint flags)
    {
        DestroyJsonArray(array);
        if ((flags & 1u) != 0u)
        {
            delete((void*)array, 80u);
        }
        void* result = (void*)array;
        return result;
    }

    /// <summary>
    /// Constructs the builder stack in place at the given address and returns that same address.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingObjectBuilderStack_t* InitParsingStack(
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* stack)
    {
        ConstructObjectBuilderStack((std.ObjectBuilderStackBase*)stack);
        return stack;
    }

    /// <summary>
    /// Tearing down the stack clears its buffer storage.
    /// </summary>
    internal static unsafe void DestroyParsingStack(JSON.ParsingBuilder.ParsingObjectBuilderStack_t* stack)
    {
        ClearBuffer((std.ObjectBuilderStackBase*)stack);
    }

    /// <summary>
    /// Unlike CopyParsingStack, this runs copy construction on target, so target is treated as not
    /// yet built.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe JSON.ParsingBuilder.ParsingObjectBuilderStack_t* AssignParsingStack(
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* target,
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* source)
    {
        CopyConstructObjectBuilderStack((std.ObjectBuilderStackBase*)target, (std.ObjectBuilderStackBase*)source);
        return target;
    }

    internal static unsafe JSON.ParsingBuilder.ParsingObjectBuilderStack_t* MoveParsingStack(
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* target,
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* source)
    {
        MoveConstructObjectBuilderStack((std.ObjectBuilderStackBase*)target, (std.ObjectBuilderStackBase*)source);
        return target;
    }

    /// <summary>
    /// Copy assignment into a stack that already exists; target's old contents are replaced with a
    /// copy of source's.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingObjectBuilderStack_t* CopyParsingStack(
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* target,
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* source)
    {
        CopyAssignBuffer((std.ObjectBuilderStackBase*)target, (std.ObjectBuilderStackBase*)source);
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* result = target;
        return result;
    }

    /// <summary>
    /// Move assignment: source's storage is taken over by target.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder.ParsingObjectBuilderStack_t* CloneParsingStack(
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* target,
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* source)
    {
        MoveAssignVector((std.ObjectBuilderStackBase*)target, (std.ObjectBuilderStackBase*)source);
        JSON.ParsingBuilder.ParsingObjectBuilderStack_t* result = target;
        return result;
    }

    /// <summary>
    /// Layout: callback part at 0, an int at 4, the builder stack at 8, the string at 20. Each part
    /// is copied with its own helper so target owns separate stack and string storage.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder* CopyJsonParsingBuilder(JSON.ParsingBuilder* target, JSON.ParsingBuilder* source)
    {
        AssignParserCallback((JSON.IParserCallback*)target, (JSON.IParserCallback*)source);
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        CopyParsingStack((JSON.ParsingBuilder.ParsingObjectBuilderStack_t*)((nint)target + 8),
            (JSON.ParsingBuilder.ParsingObjectBuilderStack_t*)((nint)source + 8));
        CopyNativeString((std.NativeString*)((nint)target + 20), (std.NativeString*)((nint)source + 20));
        JSON.ParsingBuilder* result = target;
        return result;
    }

    /// <summary>
    /// Same field walk as CopyJsonParsingBuilder, but the stack and string are moved out of source.
    /// </summary>
    internal static unsafe JSON.ParsingBuilder* CloneJsonParsingBuilder(JSON.ParsingBuilder* target, JSON.ParsingBuilder* source)
    {
        AssignParserCallback((JSON.IParserCallback*)target, (JSON.IParserCallback*)source);
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        CloneParsingStack((JSON.ParsingBuilder.ParsingObjectBuilderStack_t*)((nint)target + 8),
            (JSON.ParsingBuilder.ParsingObjectBuilderStack_t*)((nint)source + 8));
        MoveNativeString((std.NativeString*)((nint)target + 20), (std.NativeString*)((nint)source + 20));
        JSON.ParsingBuilder* result = target;
        return result;
    }

    internal static unsafe void ResetJsonParsingBuilder(JSON.ParsingBuilder* builder)
    {
        ConstructJsonParsingBuilder(builder, 0);
    }

    /// <summary>
    /// 44 bytes is the builder size used when bit 0 of flags asks for the memory to be freed.
    /// </summary>
    internal static unsafe void* DeleteJsonParsingBuilder(JSON.ParsingBuilder* builder, uint flags)
    {
        DestroyJsonParsingBuilder(builder);
        if ((flags & 1u) != 0u)
        {
            delete((void*)builder, 44u);
        }
        void* result = (void*)builder;
        return result;
    }

    /// <summary>
    /// Reads the flag kept at the start of the repeat info.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRepeatInfoActive(BLK_REPEAT_INFO* info)
    {
        return IsFlagFSet((FlagValueF*)info);
    }

    /// <summary>
    /// The count comes from the same leading flag field, through its value accessor.
    /// </summary>
    internal static unsafe int GetRepeatInfoCount(BLK_REPEAT_INFO* info)
    {
        return GetFlagFValue((FlagValueF*)info);
    }

    /// <summary>
    /// The end value is stored at offset 12, right after the start value at 8.
    /// </summary>
    internal static unsafe int GetRepeatEndValue(BLK_REPEAT_INFO* info)
    {
        int result = *(int*)((nint)info + 12);
        return result;
    }

    internal static unsafe int GetRepeatStartValue(BLK_REPEAT_INFO* info)
    {
        int result = *(int*)((nint)info + 8);
        return result;
    }

    /// <summary>
    /// A limit is present when the iterator reference at offset 36 holds a value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasRepeatLimit(BLK_REPEAT_INFO* info)
    {
        return HasValue((std.IteratorRef*)((nint)info + 36));
    }

    /// <summary>
    /// Zeroes the flag byte at 0, the int at 4, the long at 8 and the int at 16, then returns info.
    /// Padding bytes are left untouched.
    /// </summary>
    internal static unsafe BLK_CLONE_INFO* ResetCloneInfo(BLK_CLONE_INFO* info)
    {
        *(sbyte*)info = 0;
        *(int*)((nint)info + 4) = 0;
        *(long*)((nint)info + 8) = 0L;
        *(int*)((nint)info + 16) = 0;
        return info;
    }

    /// <summary>
    /// Copies the same four fields that ResetCloneInfo clears.
    /// </summary>
    internal static unsafe BLK_CLONE_INFO* CopyCloneInfo(BLK_CLONE_INFO* target, BLK_CLONE_INFO* source)
    {
        *(byte*)target = *(byte*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(long*)((nint)target + 8) = *(long*)((nint)source + 8);
        *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
        BLK_CLONE_INFO* result = target;
        return result;
    }

    /// <summary>
    /// The block name key lives 28 bytes into the create info; the name is written there.
    /// </summary>
    internal static unsafe void SetBlockCreateName(P_BLOCK_CREATE_INFO* info, NativeText.AtlStringData* name)
    {
        SetFromSource((BlockNameKey*)((nint)info + 28), name);
    }

    /// <summary>
    /// Copies the string data at offset 0 through its own helper, then the flag byte at 4.
    /// </summary>
    internal static unsafe BlockNameKey* CopyBlockNameKey(BlockNameKey* target, BlockNameKey* source)
    {
        CopyAtlStringData((NativeText.AtlStringData*)target, (NativeText.AtlStringData*)source);
        *(byte*)((nint)target + 4) = *(byte*)((nint)source + 4);
        BlockNameKey* result = target;
        return result;
    }

    /// <summary>
    /// The repeat info fills the start of the slot and is copied by its helper; the byte at 44
    /// follows it.
    /// </summary>
    internal static unsafe RepeatInfoSlot* CopyRepeatInfoSlot(RepeatInfoSlot* target, RepeatInfoSlot* source)
    {
        CopyRepeatInfo((BLK_REPEAT_INFO*)target, (BLK_REPEAT_INFO*)source);
        *(byte*)((nint)target + 44) = *(byte*)((nint)source + 44);
        RepeatInfoSlot* result = target;
        return result;
    }

    /// <summary>
    /// The block string at offset 0 is copied by its helper, then the byte at 4.
    /// </summary>
    internal static unsafe CrossfadeSlot* CopyCrossfadeSlot(CrossfadeSlot* target, CrossfadeSlot* source)
    {
        CopyNativeBlockKt((NativeText.NativeBlockKt*)target, (NativeText.NativeBlockKt*)source);
        *(byte*)((nint)target + 4) = *(byte*)((nint)source + 4);
        CrossfadeSlot* result = target;
        return result;
    }

    internal static unsafe void DestroyBlockNameKey(BlockNameKey* key)
    {
        DestroyAtlStringData((NativeText.AtlStringData*)key);
    }

    internal static unsafe void DestroyRepeatInfoSlot(RepeatInfoSlot* slot)
    {
        DestroyRepeatInfo((BLK_REPEAT_INFO*)slot);
    }

    internal static unsafe void DestroyCrossfadeSlot(CrossfadeSlot* slot)
    {
        DestroyNativeBlockKt((NativeText.NativeBlockKt*)slot);
    }

    /// <summary>
    /// The string key fills the first 16 bytes; the int at 16 brings the element to the 20 bytes
    /// freed in DeleteImportErrorElem.
    /// </summary>
    internal static unsafe IMPORT_ERROR_ELEM* CopyImportErrorElem(IMPORT_ERROR_ELEM* target, IMPORT_ERROR_ELEM* source)
    {
        CopyStrKey((STR_KEY*)target, (STR_KEY*)source);
        *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
        IMPORT_ERROR_ELEM* result = target;
        return result;
    }

    /// <summary>
    /// Frees 20 bytes, and only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteImportErrorElem(IMPORT_ERROR_ELEM* elem, uint flags)
    {
        DestroyImportErrorElem(elem);
        if ((flags & 1u) != 0u)
        {
            delete((void*)elem, 20u);
        }
        void* result = (void*)elem;
        return result;
    }

    internal static unsafe void DestroyImportErrorArray(IMPORT_ERROR_ARRAY* array)
    {
        DestroyStrKeyArray((STR_KEY_ARRAY*)array);
    }

    /// <summary>
    /// The error array is destroyed as a string-key array; 44 bytes are freed when bit 0 of flags
    /// is set.
    /// </summary>
    internal static unsafe void* DeleteImportErrorArray(IMPORT_ERROR_ARRAY* array, uint flags)
    {
        DestroyImportErrorArray(array);
        if ((flags & 1u) != 0u)
        {
            delete((void*)array, 44u);
        }
        void* result = (void*)array;
        return result;
    }

    internal static unsafe void DestroyBookElem(BOOK_ELEM* elem)
    {
        DestroyStrKey((STR_KEY*)elem);
    }

    /// <summary>
    /// Copies the string key and then the int at offset 16.
    /// </summary>
    internal static unsafe BOOK_ELEM* CopyBookElem(BOOK_ELEM* target, BOOK_ELEM* source)
    {
        CopyStrKey((STR_KEY*)target, (STR_KEY*)source);
        *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
        BOOK_ELEM* result = target;
        return result;
    }

    /// <summary>
    /// Performs the same copy as CopyBookElem: the key is copied through CopyStrKey, not moved, so
    /// source still owns its own key afterwards.
    /// </summary>
    internal static unsafe BOOK_ELEM* CloneBookElem(BOOK_ELEM* target, BOOK_ELEM* source)
    {
        CopyStrKey((STR_KEY*)target, (STR_KEY*)source);
        *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
        BOOK_ELEM* result = target;
        return result;
    }

    /// <summary>
    /// Frees 20 bytes, the size of a key plus one int, when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteBookElem(BOOK_ELEM* elem, uint flags)
    {
        DestroyBookElem(elem);
        if ((flags & 1u) != 0u)
        {
            delete((void*)elem, 20u);
        }
        void* result = (void*)elem;
        return result;
    }

    /// <summary>
    /// Zeroes the six ints at offsets 0 to 20. The int at 24 is not touched, so a check_blk_delete
    /// setting survives a reset.
    /// </summary>
    internal static unsafe void ResetCrossfadeInfo(REC_CROSSFADE_INFO* info)
    {
        *(int*)((nint)info + 12) = 0;
        *(int*)((nint)info + 16) = 0;
        *(int*)((nint)info + 20) = 0;
        *(int*)info = 0;
        *(int*)((nint)info + 4) = 0;
        *(int*)((nint)info + 8) = 0;
    }

    /// <summary>
    /// Stores check_blk_delete at 24 and then clears the other six fields. Because the reset does
    /// not write offset 24, the stored setting is kept.
    /// </summary>
    internal static unsafe REC_CROSSFADE_INFO* InitCrossfadeInfo(REC_CROSSFADE_INFO* info, int check_blk_delete)
    {
        *(int*)((nint)info + 24) = check_blk_delete;
        ResetCrossfadeInfo(info);
        return info;
    }

    /// <summary>
    /// Copies all seven ints, including the check_blk_delete setting at 24.
    /// </summary>
    internal static unsafe REC_CROSSFADE_INFO* CopyCrossfadeInfo(REC_CROSSFADE_INFO* target, REC_CROSSFADE_INFO* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
        *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
        *(int*)((nint)target + 20) = *(int*)((nint)source + 20);
        *(int*)((nint)target + 24) = *(int*)((nint)source + 24);
        REC_CROSSFADE_INFO* result = target;
        return result;
    }

    /// <summary>
    /// The first 32-bit word of the holder is the block's address. GetPBlockPointerValue reads the
    /// same word.
    /// </summary>
    internal static unsafe P_BLOCK* GetPBlockPointer(PBLOCK_PTR* pointer)
    {
        P_BLOCK* result = (P_BLOCK*)*(int*)pointer;
        return result;
    }

    internal static unsafe P_BLOCK* GetPBlockPointerValue(PBLOCK_PTR* pointer)
    {
        P_BLOCK* result = (P_BLOCK*)*(int*)pointer;
        return result;
    }

    /// <summary>
    /// Copies both 32-bit words: the block address and the int at 4.
    /// </summary>
    internal static unsafe PBLOCK_PTR* CopyPBlockPointer(PBLOCK_PTR* target, PBLOCK_PTR* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        PBLOCK_PTR* result = target;
        return result;
    }

    /// <summary>
    /// Layout: key element at 0, int at 4, block string at 8, int at 12, which totals the 16 bytes
    /// freed by DeletePBlockCmd.
    /// </summary>
    internal static unsafe P_BLOCK_CMD* CopyPBlockCmd(P_BLOCK_CMD* target, P_BLOCK_CMD* source)
    {
        CopyKeyElem((KEY_ELEM*)target, (KEY_ELEM*)source);
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        CopyNativeBlockKt((NativeText.NativeBlockKt*)((nint)target + 8), (NativeText.NativeBlockKt*)((nint)source + 8));
        *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
        P_BLOCK_CMD* result = target;
        return result;
    }

    internal static unsafe void ResetPBlockCmd(P_BLOCK_CMD* cmd)
    {
        ConstructPBlockCmd(cmd, 0);
    }

    /// <summary>
    /// Frees 16 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeletePBlockCmd(P_BLOCK_CMD* cmd, uint flags)
    {
        DestroyPBlockCmd(cmd);
        if ((flags & 1u) != 0u)
        {
            delete((void*)cmd, 16u);
        }
        void* result = (void*)cmd;
        return result;
    }

    /// <summary>
    /// Resets the link table, passing 1 to ResetArrayTable.
    /// </summary>
    internal static unsafe void ResetBlockLinkState(ArrayTableBase* table)
    {
        ResetArrayTable(table, 1);
    }

    /// <summary>
    /// The name string sits 496 bytes into the block. The wide and narrow getters are two views of
    /// this same field.
    /// </summary>
    internal static unsafe NativeText.AtlStringData* GetBlockNameW(P_BLOCK* block)
    {
        return GetStringData((UStr*)((nint)block + 496));
    }

    internal static unsafe void SetBlockNameW(P_BLOCK* block, NativeText.AtlStringData* name_w)
    {
        AssignUnicodeString((UStr*)((nint)block + 496), name_w);
    }

    internal static unsafe NativeText.NativeBlockKt* GetBlockNameA(P_BLOCK* block)
    {
        return GetStringBase((UStr*)((nint)block + 496));
    }

    /// <summary>
    /// The narrow setter calls the same AssignUnicodeString as SetBlockNameW and writes to the same
    /// field, so setting either form replaces the single stored name.
    /// </summary>
    internal static unsafe void SetBlockNameA(P_BLOCK* block, NativeText.NativeBlockKt* name_a)
    {
        AssignUnicodeString((UStr*)((nint)block + 496), name_a);
    }

    /// <summary>
    /// Adds the int at 512 and the int at 532. For example, 10 and 3 give a total of 13.
    /// </summary>
    internal static unsafe int GetBlockTotalCount(P_BLOCK* block)
    {
        int result = *(int*)((nint)block + 512) + *(int*)((nint)block + 532);
        return result;
    }

    /// <summary>
    /// Sets bit value 2 in the flags word at 316 and leaves every other bit as it was.
    /// </summary>
    internal static unsafe void MarkBlockDirty(P_BLOCK* block)
    {
        *(int*)((nint)block + 316) = *(int*)((nint)block + 316) | 2;
    }

    /// <summary>
    /// ANDing with 0 clears every bit of the flags word at 316, including the dirty bit.
    /// </summary>
    internal static unsafe void ClearBlockFlags(P_BLOCK* block)
    {
        *(int*)((nint)block + 316) = *(int*)((nint)block + 316) & 0;
    }

    /// <summary>
    /// Returns int 1 or 0 rather than bool, testing the same bit value 2 that MarkBlockDirty sets.
    /// </summary>
    internal static unsafe int IsBlockDirty(P_BLOCK* block)
    {
        int flag;
        if ((*(int*)((nint)block + 316) & 2) != 0)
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

    /// <summary>
    /// The block contents are cleared first and the extras second.
    /// </summary>
    internal static unsafe void ResetBlockState(P_BLOCK* block)
    {
        ClearBlockContents(block);
        ClearBlockExtras(block);
    }

    /// <summary>
    /// The block's list holder is at offset 160; its remaining nodes are freed.
    /// </summary>
    internal static unsafe void ClearBlockList(P_BLOCK* block)
    {
        FreeRemainingNodes((BlockListHolder*)((nint)block + 160));
    }

    /// <summary>
    /// Apply and revert share EditBlockElement; only the fourth argument differs, 1 here and 0 in
    /// RevertBlockElementEdit.
    /// </summary>
    internal static unsafe int ApplyBlockElementEdit(P_BLOCK* block, uint elem_id, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        int result = EditBlockElement(block, elem_id, mask, 1, be_info);
        return result;
    }

    internal static unsafe int RevertBlockElementEdit(P_BLOCK* block, uint elem_id, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        int result = EditBlockElement(block, elem_id, mask, 0, be_info);
        return result;
    }

    /// <summary>
    /// Mask edits follow the same pattern: 1 applies and 0 reverts, both through EditBlockMask.
    /// </summary>
    internal static unsafe int ApplyBlockMaskEdit(P_BLOCK* block, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        int result = EditBlockMask(block, mask, 1, be_info);
        return result;
    }

    internal static unsafe int RevertBlockMaskEdit(P_BLOCK* block, uint mask, P_FILE_EDIT_INFO* be_info)
    {
        int result = EditBlockMask(block, mask, 0, be_info);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBlockReady(P_BLOCK* block)
    {
        return CheckBlockReady(block);
    }

    /// <summary>
    /// The lock is bit 0x8000 (32768) of the second flags word, at offset 508, which is separate
    /// from the dirty flags at 316.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBlockLocked(P_BLOCK* block)
    {
        int flag;
        if ((*(int*)((nint)block + 508) & 32768) != 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// -32769 is every bit except 0x8000, so unlocking clears only the lock. For example, 0x8005
    /// becomes 0x0005, while locking 0x0005 gives 0x8005.
    /// </summary>
    internal static unsafe void SetBlockLocked(P_BLOCK* block, [MarshalAs(UnmanagedType.U1)] bool on)
    {
        if (on)
        {
            *(int*)((nint)block + 508) = *(int*)((nint)block + 508) | 32768;
        }
        else
        {
            *(int*)((nint)block + 508) = *(int*)((nint)block + 508) & -32769;
        }
    }

    /// <summary>
    /// Tests bit 1 of the flags word at 508.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasBlockFlagOne(P_BLOCK* block)
    {
        int flag;
        if ((*(int*)((nint)block + 508) & 1) != 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// Tests bit 4 of the flags word at 508.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasBlockFlagFour(P_BLOCK* block)
    {
        int flag;
        if ((*(int*)((nint)block + 508) & 4) != 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// The list base inside the holder starts at offset 4.
    /// </summary>
    internal static unsafe void ClearBlockLinks(BlockListHolder* holder)
    {
        ClearListBase((CList2Base*)((nint)holder + 4));
    }

    internal static unsafe void ClearBlockLinkElements(BlockLinkElements* elements)
    {
        ClearListElements((CList2ElBs*)elements);
    }

    /// <summary>
    /// Copies the link elements through the list helper and returns target.
    /// </summary>
    internal static unsafe BlockLinkElements* CopyBlockLinkElements(BlockLinkElements* target, BlockLinkElements* source)
    {
        CopyListElements((CList2ElBs*)target, (CList2ElBs*)source);
        BlockLinkElements* result = target;
        return result;
    }

    /// <summary>
    /// Uses the same copy helper as CopyBlockLinkElements, so source keeps its elements.
    /// </summary>
    internal static unsafe BlockLinkElements* CloneBlockLinkElements(BlockLinkElements* target, BlockLinkElements* source)
    {
        CopyListElements((CList2ElBs*)target, (CList2ElBs*)source);
        BlockLinkElements* result = target;
        return result;
    }

    /// <summary>
    /// Clears the elements, then frees 12 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteBlockLinkElements(BlockLinkElements* elements, uint flags)
    {
        ClearBlockLinkElements(elements);
        if ((flags & 1u) != 0u)
        {
            delete((void*)elements, 12u);
        }
        void* result = (void*)elements;
        return result;
    }

    /// <summary>
    /// A BlockList also keeps its list base at offset 4; every block-list helper below adds that
    /// same 4.
    /// </summary>
    internal static unsafe void ClearBlockListHead(BlockList* list)
    {
        ClearListBase((CList2Base*)((nint)list + 4));
    }

    /// <summary>
    /// Active needs both conditions: a nonzero byte at 12 and a nonzero block address at 4. A
    /// session with no block is inactive whatever the byte holds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSessionActive(P_BLOCK_SESSION* session)
    {
        int flag;
        if (*(byte*)((nint)session + 12) != 0 && *(int*)((nint)session + 4) != 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// Returns the block address at offset 4, which is null when no block is attached.
    /// </summary>
    internal static unsafe P_BLOCK* GetSessionBlock(P_BLOCK_SESSION* session)
    {
        P_BLOCK* result = (P_BLOCK*)*(int*)((nint)session + 4);
        return result;
    }

    /// <summary>
    /// Copies offsets 4 to 13: block address, int, and two bytes. Bytes 0 to 3 of target are left
    /// as they are.
    /// </summary>
    internal static unsafe P_BLOCK_SESSION* CopySession(P_BLOCK_SESSION* target, P_BLOCK_SESSION* source)
    {
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        *(byte*)((nint)target + 12) = *(byte*)((nint)source + 12);
        *(byte*)((nint)target + 13) = *(byte*)((nint)source + 13);
        P_BLOCK_SESSION* result = target;
        return result;
    }

    internal static unsafe void ResetSession(P_BLOCK_SESSION* session)
    {
        ConstructSession(session, default(PSESSION_TYPE));
    }

    /// <summary>
    /// Frees the 16-byte session when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteSession(P_BLOCK_SESSION* session, uint flags)
    {
        DestroySession(session);
        if ((flags & 1u) != 0u)
        {
            delete((void*)session, 16u);
        }
        void* result = (void*)session;
        return result;
    }

    /// <summary>
    /// Only the int at offset 4 is copied; bytes 0 to 3 of target stay unchanged.
    /// </summary>
    internal static unsafe P_BLOCK_LOG* CopyBlockLog(P_BLOCK_LOG* target, P_BLOCK_LOG* source)
    {
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        P_BLOCK_LOG* result = target;
        return result;
    }

    /// <summary>
    /// Frees the 8-byte log when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteBlockLog(P_BLOCK_LOG* log, uint flags)
    {
        DestroyBlockLog(log);
        if ((flags & 1u) != 0u)
        {
            delete((void*)log, 8u);
        }
        void* result = (void*)log;
        return result;
    }

    /// <summary>
    /// Converts the native value into the managed action object and reports its IsEnabled.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsActionEnabled(ExtenderActionParameters* action)
    {
        bool result = ValueToObject<D3API.Common.BlockHandler.ActionWithArgument>((Value*)action).IsEnabled;
        return result;
    }

    /// <summary>
    /// True only when the extension point reports a count greater than zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasExtensionPoints()
    {
        bool result;
        CExtensionPointObj* extensionPoint = GetExtensionPoint();
        int flag;
        if (GetExtensionCount(extensionPoint) > 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }

        result = flag != 0;
        return result;
    }

    /// <summary>
    /// Turns the native parameters into the managed action so it can be queried or saved.
    /// </summary>
    internal static unsafe D3API.Common.BlockHandler.ActionWithArgument ToManagedAction(
        ExtenderActionParameters* action)
    {
        D3API.Common.BlockHandler.ActionWithArgument result =
            ValueToObject<D3API.Common.BlockHandler.ActionWithArgument>((Value*)action);
        return result;
    }

    /// <summary>
    /// Writes the extender count under "ExtensionsCount", then creates one child node per action
    /// and has each managed action save itself into its node.
    /// </summary>
    internal static unsafe void SaveExtenders(Solrovan.IValueContainer container, std.ExtenderActionVector* actions,
        [MarshalAs(UnmanagedType.U1)] bool long_int_index)
    {
        string format;
        Solrovan.IValueContainer node = null;
        string key;
        // The count is boxed as int for SetValue, while the loop below compares against the uint
        // count.
        System.ValueType count = (System.ValueType)(int)GetExtenderCount(actions);
        key = "ExtensionsCount";
        container.SetValue(key, count);
        for (uint index = 0u; index < GetExtenderCount(actions); index++)
        {
            System.ValueType boxedIndex = (System.ValueType)index;
            if (long_int_index)
            {
                // Zero-pads the index to four digits, so index 7 becomes "ExtensionData_0007".
                // Without long_int_index it would be "ExtensionData_7".
                format = "ExtensionData_{0:0000}";
            }
            else
            {
                format = "ExtensionData_{0}";
            }

            // Each action gets its own child node, and the node variable is replaced on every
            // pass.
            node = container.CreateNode(string.Format(format, boxedIndex), null);
            ToManagedAction(GetExtenderActionAt(actions, index)).Save(node);
        }
    }

    /// <summary>
    /// Elements are 44 bytes apart from the begin address in the first word. For example, begin
    /// 0x2000 and position 2 give 0x2000 + 88 = 0x2058.
    /// </summary>
    internal static unsafe ExtenderActionParameters* GetExtenderActionAt(std.ExtenderActionVector* vector, uint _Pos)
    {
        ExtenderActionParameters* result;
        std.ExtenderActionVectorBase* vectorBase = (std.ExtenderActionVectorBase*)vector;
        result = (ExtenderActionParameters*)(*(int*)vectorBase + (int)(_Pos * 44u));
        return result;
    }

    /// <summary>
    /// Element count is (end - begin) / 44 over the first two words. For example, begin 0x2000 and
    /// end 0x2084 give 132 / 44 = 3.
    /// </summary>
    internal static unsafe uint GetExtenderCount(std.ExtenderActionVector* vector)
    {
        std.ExtenderActionVectorBase* vectorBase = (std.ExtenderActionVectorBase*)vector;
        uint result = (uint)((*(int*)((nint)vectorBase + 4) - *(int*)vectorBase) / 44);
        return result;
    }

    /// <summary>
    /// Reads the second word, the same end address that GetExtenderCount subtracts from.
    /// </summary>
    internal static unsafe ExtenderActionParameters* GetLastExtender(std.ExtenderActionVector* vector)
    {
        ExtenderActionParameters* result = ForwardParams((ExtenderActionParameters*)*(int*)((nint)vector + 4));
        return result;
    }

    /// <summary>
    /// Reads the first word, the begin address.
    /// </summary>
    internal static unsafe ExtenderActionParameters* GetFirstExtender(std.ExtenderActionVector* vector)
    {
        ExtenderActionParameters* result = ForwardParams((ExtenderActionParameters*)*(int*)vector);
        return result;
    }

    /// <summary>
    /// Passes the value through IdentityParams and appends it to the vector.
    /// </summary>
    internal static unsafe void PushExtender(std.ExtenderActionVector* vector, ExtenderActionParameters* _Val)
    {
        AppendParams(vector, IdentityParams(_Val));
    }

    internal static unsafe void ClearExtenders(std.ExtenderActionVector* vector)
    {
        ClearExtenderVector(vector);
    }

    internal static unsafe CExtensionPointObj* GetExtensionPointObj(std.ExtensionPointHolder* holder)
    {
        CExtensionPointObj* result = (CExtensionPointObj*)*(int*)holder;
        return result;
    }

    /// <summary>
    /// Does nothing when the stored pointer is 0; otherwise it finds the counter node for the
    /// holder and releases it with that pointer.
    /// </summary>
    internal static unsafe void ReleaseExtensionPoint(std.ExtensionPointHolder* holder)
    {
        if (*(int*)holder != 0)
        {
            std.ExtensionPointNode* node = GetCounterNode((std.CounterHolder*)holder);
            int pointer = *(int*)holder;
            ReleaseCounterNode(node, pointer);
        }
    }

    internal static unsafe BlockList.RIter* CreateReverseIterBegin(BlockList* list, BlockList.RIter* iter)
    {
        InitReverseIter(iter, null);
        BlockList.RIter* result = iter;
        return result;
    }

    internal static unsafe BlockList.RIter* CreateReverseIterEnd(BlockList* list, BlockList.RIter* iter)
    {
        InitReverseIter(iter, GetFirstBlock(list));
        BlockList.RIter* result = iter;
        return result;
    }

    internal static unsafe BlockList.Iter* CreateIterBegin(BlockList* list, BlockList.Iter* iter)
    {
        InitIter(iter, null);
        BlockList.Iter* result = iter;
        return result;
    }

    internal static unsafe BlockList.Iter* CreateIterEnd(BlockList* list, BlockList.Iter* iter)
    {
        InitIter(iter, GetLastBlock(list));
        BlockList.Iter* result = iter;
        return result;
    }

    internal static unsafe void ClearBfwList(BlockList* list)
    {
        ClearList2((CList2Base*)((nint)list + 4));
    }

    internal static unsafe void ResetBfwList(BlockList* list)
    {
        ResetList2((CList2Base*)((nint)list + 4));
    }

    /// <summary>
    /// Each block embeds its list element 172 bytes in, so the search runs on elements and the
    /// result is shifted back by 172. For example, a block at 0x1000 is searched as 0x10AC, and a
    /// found element at 0x10AC gives back 0x1000.
    /// </summary>
    internal static unsafe P_BLOCK* FindBlockInBfw(BlockList* list, P_BLOCK* what)
    {
        nint listBase = (nint)list + 4;
        CList2ElBs* found;
        P_BLOCK* whatElem;
        // A null block maps to a null element rather than to address 172.
        if (what != null)
        {
            whatElem = (P_BLOCK*)((nint)what + 172);
        }
        else
        {
            whatElem = null;
        }

        found = FindListElement((CList2Base*)listBase, (CList2ElBs*)whatElem);
        nint blockAddress;
        // A null element maps back to a null block instead of to -172.
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Same element and block conversion as FindBlockInBfw; the list helper returns the element
    /// before what.
    /// </summary>
    internal static unsafe P_BLOCK* FindPrevBlockInBfw(BlockList* list, P_BLOCK* what)
    {
        nint listBase = (nint)list + 4;
        CList2ElBs* found;
        P_BLOCK* whatElem;
        if (what != null)
        {
            whatElem = (P_BLOCK*)((nint)what + 172);
        }
        else
        {
            whatElem = null;
        }

        found = FindPrevListElement((CList2Base*)listBase, (CList2ElBs*)whatElem);
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Same conversion; the list helper returns the element after what.
    /// </summary>
    internal static unsafe P_BLOCK* FindNextBlockInBfw(BlockList* list, P_BLOCK* what)
    {
        nint listBase = (nint)list + 4;
        CList2ElBs* found;
        P_BLOCK* whatElem;
        if (what != null)
        {
            whatElem = (P_BLOCK*)((nint)what + 172);
        }
        else
        {
            whatElem = null;
        }

        found = FindNextListElement((CList2Base*)listBase, (CList2ElBs*)whatElem);
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    internal static unsafe BlockList* RemoveBlockFromBfw(BlockList* list, P_BLOCK* block)
    {
        nint listBase = (nint)list + 4;
        P_BLOCK* blockElem;
        if (block != null)
        {
            blockElem = (P_BLOCK*)((nint)block + 172);
        }
        else
        {
            blockElem = null;
        }

        InsertListElementAfter((CList2Base*)listBase, null, (CList2ElBs*)blockElem);
        BlockList* result = list;
        return result;
    }

    /// <summary>
    /// Both where and what are converted to their embedded elements, with null staying null. The
    /// inserted element is converted back to its block.
    /// </summary>
    internal static unsafe P_BLOCK* InsertBlockBefore(BlockList* list, P_BLOCK* where, P_BLOCK* what)
    {
        nint listBase = (nint)list + 4;
        CList2ElBs* found;
        P_BLOCK* whereElem, whatElem;
        if (what != null)
        {
            whatElem = (P_BLOCK*)((nint)what + 172);
        }
        else
        {
            whatElem = null;
        }

        if (where != null)
        {
            whereElem = (P_BLOCK*)((nint)where + 172);
        }
        else
        {
            whereElem = null;
        }

        found = InsertListElementBefore((CList2Base*)listBase, (CList2ElBs*)whereElem, (CList2ElBs*)whatElem);
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Mirrors InsertBlockBefore, but inserts the element after where.
    /// </summary>
    internal static unsafe P_BLOCK* InsertBlockAfter(BlockList* list, P_BLOCK* where, P_BLOCK* what)
    {
        nint listBase = (nint)list + 4;
        CList2ElBs* found;
        P_BLOCK* whereElem, whatElem;
        if (what != null)
        {
            whatElem = (P_BLOCK*)((nint)what + 172);
        }
        else
        {
            whatElem = null;
        }

        if (where != null)
        {
            whereElem = (P_BLOCK*)((nint)where + 172);
        }
        else
        {
            whereElem = null;
        }

        found = InsertListElementAfter((CList2Base*)listBase, (CList2ElBs*)whereElem, (CList2ElBs*)whatElem);
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Looks up by index through GetListElementAt. GetBlockAtPosition uses a different list helper,
    /// GetListElementAtPosition.
    /// </summary>
    internal static unsafe P_BLOCK* GetBlockAtIndex(BlockList* list, uint index)
    {
        CList2ElBs* found = GetListElementAt((CList2Base*)((nint)list + 4), index);
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    internal static unsafe P_BLOCK* GetBlockAtPosition(BlockList* list, uint position)
    {
        CList2ElBs* found = GetListElementAtPosition((CList2Base*)((nint)list + 4), position);
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Returns the owning block of the list's first element, or null when the list gives none.
    /// </summary>
    internal static unsafe P_BLOCK* GetFirstBlock(BlockList* list)
    {
        CList2ElBs* found = GetListFirst((CList2Base*)((nint)list + 4));
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Returns the owning block of the list's last element, or null.
    /// </summary>
    internal static unsafe P_BLOCK* GetLastBlock(BlockList* list)
    {
        CList2ElBs* found = GetListLast((CList2Base*)((nint)list + 4));
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Returns the block of the tail element reported by GetListTailElement, with the same null
    /// handling.
    /// </summary>
    internal static unsafe P_BLOCK* GetBlockListTail(BlockList* list)
    {
        CList2ElBs* found = GetListTailElement((CList2Base*)((nint)list + 4));
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }

    /// <summary>
    /// Searches a link-element list rather than a BlockList, using the same 172-byte conversion in
    /// both directions.
    /// </summary>
    internal static unsafe P_BLOCK* FindBlockInLinks(BlockLinkElements* links, P_BLOCK* block)
    {
        CList2ElBs* found;
        P_BLOCK* blockElem;
        if (block != null)
        {
            blockElem = (P_BLOCK*)((nint)block + 172);
        }
        else
        {
            blockElem = null;
        }

        found = FindLinkElement((CList2ElBs*)links, (CList2ElBs*)blockElem);
        nint blockAddress;
        if (found != null)
        {
            blockAddress = (nint)found - 172;
        }
        else
        {
            blockAddress = 0;
        }

        P_BLOCK* result = (P_BLOCK*)blockAddress;
        return result;
    }
}
