/*
 * Helpers that work on native-layout records by raw byte offsets, storing every address in a
 * 32-bit int. They copy and tear down sound coder and source records, manage a growable array of
 * pointers (AozHandle) and the keyed set built on it (ApbHandle), and keep vectors of 592-byte
 * find records and of element pointers as first/last/end triples with begin and end iterators.
 * Stream helpers push a character back into a buffer, flush pending output, map open-mode bits and
 * write counted text. Small int and char helpers treat -1 as the end-of-file marker.
 */
using System;

internal unsafe partial class Module1
{
    /// <summary>
    /// Calls zfe on each of the four 4-byte slots at offsets 0, 4, 8 and 12 in turn, then zeroes
    /// the int at offset 16.
    /// </summary>
    internal static void ResetMetaData(SourceMetaData* self)
    {
        zfe((NativeText.AtlStringCharBuffer*)self);
        zfe((NativeText.AtlStringCharBuffer*)((byte*)self + 4));
        zfe((NativeText.AtlStringCharBuffer*)((byte*)self + 8));
        zfe((NativeText.AtlStringCharBuffer*)((byte*)self + 12));
        *(int*)((byte*)self + 16) = 0;
        return;
    }

    /// <summary>
    /// Hands the string to ypp together with the block that starts 52 bytes into the stream record,
    /// so the stored value lands in that embedded block.
    /// </summary>
    internal static void AssignStreamString(InetStreamDebug* self, NativeText.NativeBlockKt* str)
    {
        ypp((NativeText.NativeBlockKt*)((byte*)self + 52), str);
        return;
    }

    /// <summary>
    /// Only the first byte is read: any non-zero value gives true.
    /// </summary>
    internal static bool ReadFlag(InetStreamDebug* self)
    {
        var result = *(sbyte*)self != 0;
        return result;
    }

    /// <summary>
    /// The second argument is not read; the first pointer comes back unchanged.
    /// </summary>
    internal static CNORMALIZE_ELEM* GetFirstElem(CNORMALIZE_ELEM* self, CNORMALIZE_ELEM* other)
    {
        CNORMALIZE_ELEM* result = self;
        return result;
    }

    internal static CNORMALIZE_ELEM* GetFirstElemAlt(CNORMALIZE_ELEM* self, CNORMALIZE_ELEM* other)
    {
        CNORMALIZE_ELEM* result = self;
        return result;
    }

    /// <summary>
    /// Copying is done by zgg; returning self lets callers chain assignments.
    /// </summary>
    internal static EXPORT_FORMAT* AssignFormat(EXPORT_FORMAT* self, EXPORT_FORMAT* @ref)
    {
        zgg(self, @ref);
        EXPORT_FORMAT* result = self;
        return result;
    }

    /// <summary>
    /// Copying is done by zgh; self is returned for chaining.
    /// </summary>
    internal static EXPORT_FORMATS* AssignFormats(EXPORT_FORMATS* self, EXPORT_FORMATS* @ref)
    {
        zgh(self, @ref);
        EXPORT_FORMATS* result = self;
        return result;
    }

    /// <summary>
    /// Passes the fixed value 1 to xje.
    /// </summary>
    internal static void Activate(ApaHandle* self)
    {
        xje(self, 1);
        return;
    }

    /// <summary>
    /// The ApbHandle pointer is passed to xjq as an ApaHandle, so that routine works on the start
    /// of the record.
    /// </summary>
    internal static void ResetTable(ApbHandle* self)
    {
        xjq((ApaHandle*)self);
        return;
    }

    /// <summary>
    /// zgi always runs first. The 44-byte block is freed only when bit 1 of flags is set. The
    /// pointer is returned either way, so after a freeing call it must not be dereferenced.
    /// </summary>
    internal static void* Destroy(EXPORT_FORMATS* self, uint flags)
    {
        zgi(self);
        if ((flags & 1) != 0)
        {
            delete((void*)self, 44);
        }

        void* result = (void*)self;
        return result;
    }

    /// <summary>
    /// Returns the constant 1 whatever the record holds.
    /// </summary>
    internal static int GetSourceKind(SOME_SND_DATA_SOURCE* self)
    {
        int result = 1;
        return result;
    }

    internal static void ClearSource(SOME_SND_DATA_SOURCE* self)
    {
        return;
    }

    /// <summary>
    /// Both out values are set to zero before false is returned, so a caller that ignores the
    /// result still reads defined values.
    /// </summary>
    internal static bool TryGetSourceSize(SOME_SND_DATA_SOURCE* self, long* orig_sz, long* orig_mt)
    {
        *orig_sz = 0L;
        *orig_mt = 0L;
        var result = false;
        return result;
    }

    /// <summary>
    /// Copies nothing and ignores the second argument; CopySrcSource calls it as its first step.
    /// </summary>
    internal static SOME_SND_DATA_SOURCE* PassThroughSource(SOME_SND_DATA_SOURCE* self, SOME_SND_DATA_SOURCE* other)
    {
        SOME_SND_DATA_SOURCE* result = self;
        return result;
    }

    /// <summary>
    /// xgl cleans up first; the 4-byte block is freed only when bit 1 of flags is set, and the same
    /// pointer is returned in both cases.
    /// </summary>
    internal static void* DestroySource(SOME_SND_DATA_SOURCE* self, uint flags)
    {
        xgl(self);
        if ((flags & 1) != 0)
        {
            delete((void*)self, 4);
        }

        void* result = (void*)self;
        return result;
    }

    /// <summary>
    /// Copies field by field instead of as one block: the ints at offsets 0 to 28 and 84 and 140 to
    /// 152 are copied directly, while the embedded records at 32 and 88 go through ytz. The double
    /// at 160 closes the copy.
    /// </summary>
    internal static SND_CODER* AssignCoder(SND_CODER* self, SND_CODER* source)
    {
        *(int*)self = *(int*)source;
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
        *(int*)((byte*)self + 24) = *(int*)((byte*)source + 24);
        *(int*)((byte*)self + 28) = *(int*)((byte*)source + 28);
        // The embedded record is copied through ytz, not by raw bytes. The plain int at offset 84
        // lies between this record and the next one at 88.
        ytz((DIGI_WAVE*)((byte*)self + 32), (DIGI_WAVE*)((byte*)source + 32));
        *(int*)((byte*)self + 84) = *(int*)((byte*)source + 84);
        ytz((DIGI_WAVE*)((byte*)self + 88), (DIGI_WAVE*)((byte*)source + 88));
        *(int*)((byte*)self + 140) = *(int*)((byte*)source + 140);
        *(int*)((byte*)self + 144) = *(int*)((byte*)source + 144);
        *(int*)((byte*)self + 148) = *(int*)((byte*)source + 148);
        *(int*)((byte*)self + 152) = *(int*)((byte*)source + 152);
        *(double*)((byte*)self + 160) = *(double*)((byte*)source + 160);
        return self;
    }

    /// <summary>
    /// Same field order and offsets as AssignCoder, with ytz copying the embedded records at 32 and
    /// 88.
    /// </summary>
    internal static SND_CODER* AssignCoderAlt(SND_CODER* self, SND_CODER* source)
    {
        *(int*)self = *(int*)source;
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
        *(int*)((byte*)self + 24) = *(int*)((byte*)source + 24);
        *(int*)((byte*)self + 28) = *(int*)((byte*)source + 28);
        ytz((DIGI_WAVE*)((byte*)self + 32), (DIGI_WAVE*)((byte*)source + 32));
        *(int*)((byte*)self + 84) = *(int*)((byte*)source + 84);
        ytz((DIGI_WAVE*)((byte*)self + 88), (DIGI_WAVE*)((byte*)source + 88));
        *(int*)((byte*)self + 140) = *(int*)((byte*)source + 140);
        *(int*)((byte*)self + 144) = *(int*)((byte*)source + 144);
        *(int*)((byte*)self + 148) = *(int*)((byte*)source + 148);
        *(int*)((byte*)self + 152) = *(int*)((byte*)source + 152);
        *(double*)((byte*)self + 160) = *(double*)((byte*)source + 160);
        return self;
    }

    /// <summary>
    /// Same layout walk as AssignCoder, except that the embedded records at offsets 32 and 88 are
    /// copied with yua instead of ytz.
    /// </summary>
    internal static SND_CODER* AssignCoderFromWave(SND_CODER* self, SND_CODER* source)
    {
        *(int*)self = *(int*)source;
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
        *(int*)((byte*)self + 24) = *(int*)((byte*)source + 24);
        *(int*)((byte*)self + 28) = *(int*)((byte*)source + 28);
        // yua copies the embedded record here in place of ytz.
        yua((DIGI_WAVE*)((byte*)self + 32), (DIGI_WAVE*)((byte*)source + 32));
        *(int*)((byte*)self + 84) = *(int*)((byte*)source + 84);
        yua((DIGI_WAVE*)((byte*)self + 88), (DIGI_WAVE*)((byte*)source + 88));
        *(int*)((byte*)self + 140) = *(int*)((byte*)source + 140);
        *(int*)((byte*)self + 144) = *(int*)((byte*)source + 144);
        *(int*)((byte*)self + 148) = *(int*)((byte*)source + 148);
        *(int*)((byte*)self + 152) = *(int*)((byte*)source + 152);
        *(double*)((byte*)self + 160) = *(double*)((byte*)source + 160);
        var result = self;
        return result;
    }

    /// <summary>
    /// Same field copies as AssignCoderFromWave, with yua used for both embedded records.
    /// </summary>
    internal static SND_CODER* AssignCoderFromWaveAlt(SND_CODER* self, SND_CODER* source)
    {
        *(int*)self = *(int*)source;
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
        *(int*)((byte*)self + 24) = *(int*)((byte*)source + 24);
        *(int*)((byte*)self + 28) = *(int*)((byte*)source + 28);
        yua((DIGI_WAVE*)((byte*)self + 32), (DIGI_WAVE*)((byte*)source + 32));
        *(int*)((byte*)self + 84) = *(int*)((byte*)source + 84);
        yua((DIGI_WAVE*)((byte*)self + 88), (DIGI_WAVE*)((byte*)source + 88));
        *(int*)((byte*)self + 140) = *(int*)((byte*)source + 140);
        *(int*)((byte*)self + 144) = *(int*)((byte*)source + 144);
        *(int*)((byte*)self + 148) = *(int*)((byte*)source + 148);
        *(int*)((byte*)self + 152) = *(int*)((byte*)source + 152);
        *(double*)((byte*)self + 160) = *(double*)((byte*)source + 160);
        var result = self;
        return result;
    }

    /// <summary>
    /// The base step copies nothing. Only the ints at offsets 4 and 8 carry data from source into
    /// self.
    /// </summary>
    internal static SND_SRC_DATA_SOURCE* CopySrcSource(SND_SRC_DATA_SOURCE* self, SND_SRC_DATA_SOURCE* source)
    {
        PassThroughSource((SOME_SND_DATA_SOURCE*)self, (SOME_SND_DATA_SOURCE*)source);
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        var result = self;
        return result;
    }

    /// <summary>
    /// zgf runs first, then the 12-byte block is freed when bit 1 of flags is set; self is returned
    /// either way.
    /// </summary>
    internal static void* DestroySrcSource(SND_SRC_DATA_SOURCE* self, uint flags)
    {
        zgf(self);
        if ((flags & 1) != 0)
        {
            delete((void*)self, 12);
        }

        void* result = (void*)self;
        return result;
    }

    /// <summary>
    /// Reads the 64-bit value stored 16 bytes into the record.
    /// </summary>
    internal static long GetFileTargetPosition(SND_FILE_TARGET* self)
    {
        var result = *(long*)((byte*)self + 16);
        return result;
    }

    /// <summary>
    /// yue cleans up first; the 136-byte block is released only when bit 1 of flags is set.
    /// </summary>
    internal static void* DestroyCopyInfo(COPY_CONVERT_INFO* self, uint flags)
    {
        yue(self);
        if ((flags & 1) != 0)
        {
            delete((void*)self, 136);
        }

        void* result = (void*)self;
        return result;
    }

    /// <summary>
    /// mmr is applied to the source, and its result is handed to lzf together with self.
    /// </summary>
    internal static br_wstring* AssignWString(br_wstring* self, br_wstring* s)
    {
        lzf((std.NativeString*)self, mmr((std.NativeString*)s));
        return self;
    }

    /// <summary>
    /// Copies count bytes one at a time, reinterpreting each signed byte as unsigned; for example
    /// -1 becomes 255. A count of 0 gives an empty array, and pData must cover count bytes.
    /// </summary>
    internal static byte[] GetData(sbyte* pData, uint count)
    {
        uint I;
        byte[] rslt = null;
        rslt = new byte[(int)count];
        I = 0;
        for (;I < count; I++)
        {
            rslt[I] = (byte)*(sbyte*)((byte*)pData + I);
        }

        var result = rslt;
        return result;
    }

    internal static string Base64Encode(NativeText.NativeBlockKt* encodeStr, int strLen)
    {
        byte[] rslt = null;
        // zff supplies the buffer start, and exactly strLen bytes are taken from it, so strLen
        // must not exceed what the buffer holds.
        rslt = GetData(zff((NativeText.AtlStringBuffer*)encodeStr), (uint)strLen);
        // Standard Base64 output: every 3 input bytes become 4 characters, so 5 bytes encode to 8
        // characters with one '=' pad.
        var result = System.Convert.ToBase64String(rslt);
        return result;
    }

    internal static long GetInt64TimeTicks()
    {
        long tm;
        // Ticks counts 100-nanosecond intervals of local time, so the value can jump when the
        // clock or time zone changes.
        tm = System.DateTime.Now.Ticks;
        return tm;
    }

    /// <summary>
    /// Plain negation of IsEqualCzv, so two iterators differ exactly when their stored element
    /// addresses differ.
    /// </summary>
    internal static bool IsDifferent(std.czv* self, std.czv* _Right)
    {
        int different;
        if (!IsEqualCzv(self, _Right))
        {
            different = 1;
        }
        else
        {
            different = 0;
        }

        var result = different != 0;
        return result;
    }

    /// <summary>
    /// The stored address moves by 592 bytes, the stride of one find record, so two calls move it
    /// past two records.
    /// </summary>
    internal static std.czv* AdvanceFindData(std.czv* self)
    {
        *(int*)self = *(int*)self + 592;
        std.czv* result = self;
        return result;
    }

    internal static _WIN32_FIND_DATAW* GetFindData(std.czv* self)
    {
        // The iterator's first int is read back as the address of the current find record.
        _WIN32_FIND_DATAW* result = (_WIN32_FIND_DATAW*)*(int*)self;
        return result;
    }

    /// <summary>
    /// Pushes a character back into the buffer. A step back is allowed only when a current position
    /// exists and lies past the start reported by zfu. In addition, the value must be the EOF
    /// marker, or equal the character just before the position, or bit value 2 of the flags at
    /// offset 60 must be clear. On success it returns ToMeta of the value; otherwise it returns -1.
    /// </summary>
    internal static int PutbackMeta(std.czw* self, int _Meta)
    {
        sbyte* _Newptr = null;
        int result;
        sbyte _Metac;
        _Newptr = zft((std.me*)self);
        if (_Newptr != null && (uint)_Newptr > (uint)zfu((std.me*)self) && (IsSameInt(GetEofMeta(), _Meta) || IsSameChar(ToSignedChar(_Meta), *((sbyte*)_Newptr + unchecked(1 * -1)))
                || (*(int*)((byte*)self + 60) & 2) == 0))
        {
            // Moves the position back one character. The character slot is overwritten only when a
            // real character was given; for EOF the old byte is left as it is.
            zfq((std.me*)self, -1);
            if (!IsSameInt(GetEofMeta(), _Meta))
            {
                _Metac = ToSignedChar(_Meta);
                *zft((std.me*)self) = _Metac;
            }

            // For -1 this yields 0, so a successful EOF putback is not mistaken for a failure.
            result = ToMeta(_Meta);
        }
        else
        {
            result = GetEofMeta();
        }

        return result;
    }

    internal static uint GetFindDataCount(std.czx* self)
    {
        // Byte distance from first (offset 0) to last (offset 4) divided by the 592-byte record
        // size; for example 1184 bytes gives 2 records.
        uint result = (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 592);
        return result;
    }

    /// <summary>
    /// The end iterator is built from the last pointer at offset 4; the begin iterator below uses
    /// the first pointer at offset 0.
    /// </summary>
    internal static std.czy* GetFindDataEndIter(std.czx* self, std.czy* iter)
    {
        int _Temp0;
        std.dag* _Temp1;
        _Temp1 = PassThroughDag((std.dag*)self);
        _Temp0 = *(int*)((byte*)self + 4);
        zfg(iter, _Temp0, (std._Container_base0*)_Temp1);
        std.czy* result = iter;
        return result;
    }

    internal static std.czy* GetFindDataBeginIter(std.czx* self, std.czy* iter)
    {
        int _Temp0;
        std.dag* _Temp1;
        _Temp1 = PassThroughDag((std.dag*)self);
        _Temp0 = *(int*)self;
        zfg(iter, _Temp0, (std._Container_base0*)_Temp1);
        std.czy* result = iter;
        return result;
    }

    /// <summary>
    /// The record goes through EmplaceFindDataAtEnd, which places it after the current last
    /// element.
    /// </summary>
    internal static void AppendFindData(std.czx* self, _WIN32_FIND_DATAW* _Val)
    {
        EmplaceFindDataAtEnd(self, _Val);
        return;
    }

    internal static void ReleaseFindData(std.czx* self)
    {
        ClearFindVector(self);
        return;
    }

    internal static void CompareSets(ApbHandle* self, ApbHandle* other, T_ARRAY_STD_INT* absent_in_other, T_ARRAY_STD_INT* absent_in_this, T_ARRAY_STD_INT* same)
    {
        // All comparison work and the filling of the three output arrays happen in xnz.
        xnz(self, other, absent_in_other, absent_in_this, same);
        return;
    }

    /// <summary>
    /// The target is emptied first and takes over the source's element count at offset 8 before xks
    /// runs. memcpy then copies count*4 bytes of element pointers from buffer to buffer; for
    /// example 3 elements copy 12 bytes.
    /// </summary>
    internal static void AssignSet(ApbHandle* self, ApbHandle* ka)
    {
        ResetVector((AozHandle*)self);
        *(int*)((byte*)self + 8) = *(int*)((byte*)ka + 8);
        xks((AozHandle*)self);
        memcpy((void*)*(int*)((byte*)self + 4), (void*)*(int*)((byte*)ka + 4), (uint)(*(int*)((byte*)self + 8) * 4));
        // The int at offset 24 is compared between the two sets; when the values differ, xil is
        // called with self's own value.
        if (*(int*)((byte*)self + 24) != *(int*)((byte*)ka + 24))
        {
            xil(self, (uint)(*(int*)((byte*)self + 24)));
        }

        return;
    }

    /// <summary>
    /// xik turns the key into an index, which is written to index only when the caller passed a
    /// non-null pointer. The element at that index is then fetched with xjh.
    /// </summary>
    internal static EXPORT_FORMAT* FindSetElement(ApbHandle* self, void* key, int* index)
    {
        int I;
        I = xik(self, key, 1, 0);
        if (index != null)
        {
            *index = I;
        }

        EXPORT_FORMAT* result = xjh((ApaHandle*)self, I);
        return result;
    }

    internal static void ReserveSetSlot(ApbHandle* self, EXPORT_FORMAT* first, EXPORT_FORMAT* second)
    {
        return;
    }

    internal static void RemoveSetSlot(ApbHandle* self, EXPORT_FORMAT* element)
    {
        return;
    }

    internal static void EraseSetSlot(ApbHandle* self, EXPORT_FORMAT* element)
    {
        return;
    }

    /// <summary>
    /// The comparer lives inside the set, 28 bytes from its start, so the returned pointer is valid
    /// only as long as the set is.
    /// </summary>
    internal static apf* GetSetComparer(ApbHandle* self)
    {
        apf* result = (apf*)((byte*)self + 28);
        return result;
    }

    /// <summary>
    /// Bit 32768 of type marks descending order. It is removed with the mask 4294934527, which
    /// clears only that bit, before the key type is passed on. el1 and el2 point to slots that hold
    /// element addresses, so each is dereferenced once. Example: type 32769 becomes key type 1, and
    /// a raw comparison of 1 is returned as -1.
    /// </summary>
    internal static int CompareSetKeys(void* el1, void* el2, void* p_key_func, uint type)
    {
        int inverted;
        int signedResult;
        apf* keyFunc;
        int compared;
        void* key;
        bool descending;
        if ((type & 32768) != 0)
        {
            inverted = 1;
        }
        else
        {
            inverted = 0;
        }

        int comparison;
        descending = inverted != 0;
        type = type & 4294934527;
        keyFunc = (apf*)p_key_func;
        // The key is taken from el1's element through the head part of the comparer, then compared
        // against el2's element through its tail part.
        key = FindEntryInTable(keyFunc, (EXPORT_FORMAT*)*(int*)el1, type);
        comparison = CompareKeyToElem(key, el2, (void*)keyFunc, type);
        if (descending)
        {
            signedResult = -comparison;
        }
        else
        {
            signedResult = comparison;
        }

        compared = signedResult;
        return compared;
    }

    internal static int CompareKeyToElem(void* key, void* el, void* p_key_func, uint type)
    {
        int compared;
        // el holds the address of the element pointer, so one dereference is needed to reach the
        // EXPORT_FORMAT itself.
        compared = FindKeyInEntries((apf*)p_key_func, (EXPORT_FORMAT*)*(int*)el, key, type);
        return compared;
    }

    internal static void* GetElemKey(EXPORT_FORMAT* el, uint key_type)
    {
        // yxw reads the key of the given type, with the element treated as a KEY_ELEM.
        void* result = yxw((KEY_ELEM*)el, key_type);
        return result;
    }

    /// <summary>
    /// Sets up the two halves of the comparer: the head at offset 0 and the tail at offset 8, each
    /// two zeroed ints.
    /// </summary>
    internal static apf* InitSetPair(apf* self)
    {
        InitSrutilHead((srutil.atq*)self);
        InitSrutilTail((srutil.atp*)((byte*)self + 8));
        return self;
    }

    /// <summary>
    /// After xjk runs, the flag at offset 20 is copied, and MoveVector takes the element storage,
    /// leaving other empty.
    /// </summary>
    internal static void AssignSetFrom(ApaHandle* self, ApaHandle* other)
    {
        xjk(self);
        *(int*)((byte*)self + 20) = *(int*)((byte*)other + 20);
        MoveVector((AozHandle*)self, (AozHandle*)other);
        return;
    }

    internal static void SetSetFlags(ApaHandle* self, int on)
    {
        *(int*)((byte*)self + 20) = on;
        return;
    }

    /// <summary>
    /// The end iterator holds the element count as its index; for example a vector of 4 elements
    /// gives index 4.
    /// </summary>
    internal static AozHandle.Iter* GetVectorEndIter(AozHandle* self, AozHandle.Iter* iter)
    {
        InitVectorIter(iter, self, GetVectorSize(self));
        var result = iter;
        return result;
    }

    internal static AozHandle.Iter* GetVectorBeginIter(AozHandle* self, AozHandle.Iter* iter)
    {
        InitVectorIter(iter, self, 0);
        var result = iter;
        return result;
    }

    /// <summary>
    /// Ownership of the buffer, count and the int at offset 12 passes to self. Zeroing them in
    /// other afterwards keeps both objects from referring to the same storage.
    /// </summary>
    internal static void MoveVector(AozHandle* self, AozHandle* other)
    {
        ResetVector(self);
        *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12);
        *(int*)((byte*)other + 4) = 0;
        *(int*)((byte*)other + 8) = 0;
        *(int*)((byte*)other + 12) = 0;
        return;
    }

    /// <summary>
    /// xjx is called with num_elems and returns the destination, into which num_elems*4 bytes of
    /// pointers are copied. The source must hold at least num_elems entries.
    /// </summary>
    internal static void CopyFromArray(AozHandle* self, EXPORT_FORMAT** src_array, int num_elems)
    {
        memcpy((void*)xjx(self, num_elems, 0), (void*)src_array, (uint)(num_elems * 4));
        return;
    }

    /// <summary>
    /// The target is reset and sized through xjx, then each 4-byte entry is copied one by one
    /// through xkf. The source size is read again on every pass.
    /// </summary>
    internal static void CopyVector(AozHandle* self, AozHandle* src_arr)
    {
        int I;
        int tmp;
        ResetVector(self);
        xjx(self, GetVectorSize(src_arr), 0);
        I = 0;
        for (;I < GetVectorSize(src_arr); ++I)
        {
            tmp = *(int*)xkf(src_arr, I);
            *(int*)xkf(self, I) = tmp;
        }

        return;
    }

    /// <summary>
    /// Only the pointer slots are zeroed, count*4 bytes in all. The count stays the same, and
    /// nothing happens when no buffer is attached.
    /// </summary>
    internal static void ClearVectorMemory(AozHandle* self)
    {
        EXPORT_FORMAT** data;
        data = GetVectorData(self);
        if (data != null)
        {
            memset((void*)data, 0, (uint)(*(int*)((byte*)self + 8) * 4));
        }

        return;
    }

    /// <summary>
    /// The buffer address is stored as an int at offset 4; the count is at offset 8.
    /// </summary>
    internal static EXPORT_FORMAT** GetVectorData(AozHandle* self)
    {
        EXPORT_FORMAT** result = (EXPORT_FORMAT**)*(int*)((byte*)self + 4);
        return result;
    }

    internal static EXPORT_FORMAT** GetVectorElemAt(AozHandle* self, int ind)
    {
        EXPORT_FORMAT** result = xkf(self, ind);
        return result;
    }

    /// <summary>
    /// The count is zeroed before xks runs, so xks sees an empty vector.
    /// </summary>
    internal static void ResetVector(AozHandle* self)
    {
        *(int*)((byte*)self + 8) = 0;
        xks(self);
        return;
    }

    /// <summary>
    /// xki is called with position 0, and the returned index is always 0.
    /// </summary>
    internal static int InsertFirstElem(AozHandle* self, EXPORT_FORMAT* what)
    {
        xki(self, 0, what);
        return 0;
    }

    /// <summary>
    /// xkj is called with index -1, and the return value is count-1 taken afterwards. For example,
    /// when the count becomes 5 after the call, 4 is returned.
    /// </summary>
    internal static int AppendVectorElem(AozHandle* self, EXPORT_FORMAT* what)
    {
        xkj(self, -1, what);
        int result = *(int*)((byte*)self + 8) - 1;
        return result;
    }

    internal static int GetVectorSize(AozHandle* self)
    {
        int result = *(int*)((byte*)self + 8);
        return result;
    }

    /// <summary>
    /// Sets up an empty vector: no buffer at offset 4, a count of 0 at offset 8, 0 at offset 12,
    /// and 1024 at offset 16.
    /// </summary>
    internal static void InitVector(AozHandle* self)
    {
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 16) = 1024;
        return;
    }

    /// <summary>
    /// Unlike CopyVector, the source count is read once and reused for sizing and for the loop.
    /// Self is returned so calls can be chained.
    /// </summary>
    internal static AozHandle* CloneVector(AozHandle* self, AozHandle* src)
    {
        int I, count;
        ResetVector(self);
        count = GetVectorSize(src);
        xjx(self, count, 0);
        I = 0;
        for (;I < count; ++I)
        {
            var element = *(int*)xkf(src, I);
            *(int*)xkf(self, I) = element;
        }

        AozHandle* result = self;
        return result;
    }

    internal static sbyte* GetStringBuffer(std.gp* _Str)
    {
        // mar does the lookup, with the argument passed as std.qn.
        sbyte* result = mar((std.qn*)_Str);
        return result;
    }

    /// <summary>
    /// The iterator is a pair: the vector's address at offset 0 and an element index at offset 4.
    /// Both are zeroed before they are set.
    /// </summary>
    internal static AozHandle.Iter* InitVectorIter(AozHandle.Iter* self, AozHandle* obj, int ind)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)obj;
        *(int*)((byte*)self + 4) = ind;
        return self;
    }

    internal static void ResetNodeHead(std.ListNode* self)
    {
        xmh(self);
        return;
    }

    internal static void ResetNodeTail(std.ListBase* self)
    {
        xmk(self);
        return;
    }

    /// <summary>
    /// Byte distance from first to last shifted right by 2, one count per 4-byte pointer; for
    /// example 16 bytes give 4.
    /// </summary>
    internal static uint GetDequeCount(std.apg* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 2);
        return result;
    }

    /// <summary>
    /// The pointer goes through EmplaceExportFormatAtEnd, which places it after the current last
    /// element.
    /// </summary>
    internal static void AssignDequeElems(std.apg* self, EXPORT_FORMAT** _Val)
    {
        EmplaceExportFormatAtEnd(self, _Val);
        return;
    }

    internal static void ClearDeque(std.apg* self)
    {
        ClearNodeList(self);
        return;
    }

    /// <summary>
    /// Reads the status byte at offset 4; any non-zero value means ok.
    /// </summary>
    internal static bool IsSentryOk(std.lu.sentry* self)
    {
        var result = *(byte*)((byte*)self + 4) != 0;
        return result;
    }

    /// <summary>
    /// The pointer is returned through PassThroughSbyte.
    /// </summary>
    internal static sbyte* ToNativeString(sbyte* _Val)
    {
        sbyte* result = PassThroughSbyte(_Val);
        return result;
    }

    /// <summary>
    /// ValidateCzv is called first; equality then depends only on the stored element addresses.
    /// </summary>
    internal static bool IsEqualCzv(std.czv* self, std.czv* _Right)
    {
        int equal;
        ValidateCzv(self, _Right);
        if (*(int*)self == *(int*)_Right)
        {
            equal = 1;
        }
        else
        {
            equal = 0;
        }

        var result = equal != 0;
        return result;
    }

    /// <summary>
    /// The record address goes into the first int before ncz attaches the container.
    /// </summary>
    internal static std.czv* InitFindIter(std.czv* self, _WIN32_FIND_DATAW* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        ncz((std._Iterator_base0*)self, (void*)_Pvector);
        return self;
    }

    /// <summary>
    /// Pending output is written only when bit 1 of the flags at offset 60 is set. The write ends
    /// at zfo's pointer when zfs returns non-null, otherwise at zfr's. It starts at zfu's pointer
    /// and goes to the object at offset 64.
    /// </summary>
    internal static void FlushOutputBuffer(std.czw* self)
    {
        if ((*(int*)((byte*)self + 60) & 1) != 0)
        {
            sbyte* data;
            sbyte* end;
            int count;
            if (zfs((std.me*)self) != null)
            {
                end = zfo((std.me*)self);
            }
            else
            {
                end = zfr((std.me*)self);
            }

            count = (int)((byte*)end - (byte*)zfu((std.me*)self));
            data = ToNativeString(zfu((std.me*)self));
            mbv((std.rg*)((byte*)self + 64), data, (uint)count);
        }

        // Runs whether or not anything was written: both buffer ranges are set to null, the int at
        // offset 56 is zeroed and flag bit 1 is cleared, so a second flush writes nothing.
        zfp((std.me*)self, null, null, null);
        zfn((std.me*)self, null, null);
        *(int*)((byte*)self + 56) = 0;
        *(int*)((byte*)self + 60) = *(int*)((byte*)self + 60) & -2;
        return;
    }

    /// <summary>
    /// lnp runs before the storage is touched. Records are destroyed from first to last, and then
    /// the whole capacity, (end - first) / 592 records, is freed. The three pointers are zeroed, so
    /// calling it again on an empty vector does nothing.
    /// </summary>
    internal static void ClearFindVector(std.czx* self)
    {
        _WIN32_FIND_DATAW** _First;
        _WIN32_FIND_DATAW** _Last;
        _WIN32_FIND_DATAW** _End;
        std.dae* _Al;
        _Al = GetFindAllocator(self);
        _First = (_WIN32_FIND_DATAW**)self;
        _Last = (_WIN32_FIND_DATAW**)((byte*)self + 4);
        _End = (_WIN32_FIND_DATAW**)((byte*)self + 8);
        lnp((std._Container_base0*)self);
        if (*(int*)_First != 0)
        {
            DestroyFindDataRange((_WIN32_FIND_DATAW*)*(int*)_First, (_WIN32_FIND_DATAW*)*(int*)_Last, _Al);
            FreeFindData(_Al, (_WIN32_FIND_DATAW*)*(int*)_First, (uint)((*(int*)_End - *(int*)_First) / 592));
            *(int*)_First = 0;
            *(int*)_Last = 0;
            *(int*)_End = 0;
        }

        return;
    }

    /// <summary>
    /// Zeroes the two ints of the tail part; HasTailSlots later tests the second one.
    /// </summary>
    internal static srutil.atp* InitSrutilTail(srutil.atp* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static srutil.atq* InitSrutilHead(srutil.atq* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// The tail part sits 8 bytes into the comparer; the result is true when its second int is
    /// non-zero.
    /// </summary>
    internal static bool HasTailEntries(apf* self)
    {
        int found;
        if (HasTailSlots((srutil.atp*)((byte*)self + 8)))
        {
            found = 1;
        }
        else
        {
            found = 0;
        }

        var result = found != 0;
        return result;
    }

    /// <summary>
    /// Checks the head part at offset 0 through HasHeadSlots.
    /// </summary>
    internal static bool HasHeadEntries(apf* self)
    {
        int found;
        if (HasHeadSlots((srutil.atq*)self))
        {
            found = 1;
        }
        else
        {
            found = 0;
        }

        var result = found != 0;
        return result;
    }

    /// <summary>
    /// The descending bit 32768 is masked out again here, so the comparer never sees it, even when
    /// a caller passes the raw type.
    /// </summary>
    internal static int FindKeyInEntries(apf* self, EXPORT_FORMAT* el, void* key, uint key_type)
    {
        int compared;
        compared = xmz((srutil.atp*)((byte*)self + 8), el, key, key_type & 4294934527);
        return compared;
    }

    /// <summary>
    /// The key type is masked the same way before the head part at offset 0 is searched by xnb.
    /// </summary>
    internal static void* FindEntryInTable(apf* self, EXPORT_FORMAT* el, uint key_type)
    {
        void* result = xnb((srutil.atq*)self, el, key_type & 4294934527);
        return result;
    }

    /// <summary>
    /// The length is read as the int at offset 16.
    /// </summary>
    internal static uint GetStringLength(std.gp* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 16));
        return result;
    }

    /// <summary>
    /// By default the characters start at self itself. When mbq reports true, mcy is applied to the
    /// first int and its result is returned instead.
    /// </summary>
    internal static sbyte* GetCStr(std.qn* self)
    {
        sbyte* text = (sbyte*)self;
        if (mbq(self))
        {
            text = mcy(*(int*)self);
        }

        var result = text;
        return result;
    }

    /// <summary>
    /// -1 is the end-of-file marker used by every helper below.
    /// </summary>
    internal static int GetEofMeta()
    {
        var result = -1;
        return result;
    }

    /// <summary>
    /// Ordinary values pass through unchanged. -1 becomes 0, since the EOF marker is not 0 and the
    /// inner test therefore picks 0. Callers can tell success from the EOF marker this way.
    /// </summary>
    internal static int ToMeta(int _Meta)
    {
        int meta;
        int notEof;
        if (_Meta != GetEofMeta())
        {
            meta = _Meta;
        }
        else
        {
            if (GetEofMeta() == 0)
            {
                notEof = 1;
            }
            else
            {
                notEof = 0;
            }

            meta = notEof;
        }

        var result = meta;
        return result;
    }

    internal static bool IsSameInt(int _Left, int _Right)
    {
        int same;
        if (_Left == _Right)
        {
            same = 1;
        }
        else
        {
            same = 0;
        }

        var result = same != 0;
        return result;
    }

    /// <summary>
    /// Maps a signed char to 0..255; for example -56 becomes 200.
    /// </summary>
    internal static int ToUnsignedChar(sbyte _Ch)
    {
        var result = (int)(byte)_Ch;
        return result;
    }

    /// <summary>
    /// Keeps only the low 8 bits; for example 200 becomes -56 and -1 stays -1.
    /// </summary>
    internal static sbyte ToSignedChar(int _Meta)
    {
        var result = (sbyte)_Meta;
        return result;
    }

    internal static bool IsSameChar(sbyte _Left, sbyte _Right)
    {
        int same;
        if (_Left == _Right)
        {
            same = 1;
        }
        else
        {
            same = 0;
        }

        var result = same != 0;
        return result;
    }

    /// <summary>
    /// The head pointer is the int stored 36 bytes into the node; SetNodeHead writes the same slot.
    /// </summary>
    internal static std.avf* GetNodeHead(std.ListNode* self)
    {
        std.avf* result = (std.avf*)*(int*)((byte*)self + unchecked(4 * 9));
        return result;
    }

    internal static bool IsNodeHeadNull(std.ListNode* self)
    {
        int isNull;
        if (GetNodeHead(self) == null)
        {
            isNull = 1;
        }
        else
        {
            isNull = 0;
        }

        var result = isNull != 0;
        return result;
    }

    /// <summary>
    /// The tail pointer uses the same 36-byte offset as the node head, in the list base record.
    /// </summary>
    internal static std.avg* GetNodeTail(std.ListBase* self)
    {
        std.avg* result = (std.avg*)*(int*)((byte*)self + unchecked(4 * 9));
        return result;
    }

    internal static bool IsNodeTailNull(std.ListBase* self)
    {
        int isNull;
        if (GetNodeTail(self) == null)
        {
            isNull = 1;
        }
        else
        {
            isNull = 0;
        }

        var result = isNull != 0;
        return result;
    }

    /// <summary>
    /// Only the tail pointer at offset 36 is cleared; no other field is touched.
    /// </summary>
    internal static std.ListBase* InitNodeList(std.ListBase* self)
    {
        SetNodeTail(self, null);
        return self;
    }

    /// <summary>
    /// nfv does the lookup, with the record passed as std.AvyHandle.
    /// </summary>
    internal static std.ExportFormatAllocator* GetNodeAlloc(std.apg* self)
    {
        std.ExportFormatAllocator* result = nfv((std.AvyHandle*)self);
        return result;
    }

    /// <summary>
    /// Same steps as ClearFindVector, with 4-byte pointer elements: lnp, destroy the range, free
    /// (end - first) &gt;&gt; 2 slots through nfw, then zero all three pointers.
    /// </summary>
    internal static void ClearNodeList(std.apg* self)
    {
        EXPORT_FORMAT*** _First;
        EXPORT_FORMAT*** _Last;
        EXPORT_FORMAT*** _End;
        std.ExportFormatAllocator* _Al;
        _Al = GetNodeAlloc(self);
        _First = (EXPORT_FORMAT***)self;
        _Last = (EXPORT_FORMAT***)((byte*)self + 4);
        _End = (EXPORT_FORMAT***)((byte*)self + 8);
        lnp((std._Container_base0*)self);
        if (*(int*)_First != 0)
        {
            DestroyFormatRange((EXPORT_FORMAT**)*(int*)_First, (EXPORT_FORMAT**)*(int*)_Last, _Al);
            nfw(_Al, (EXPORT_FORMAT**)*(int*)_First, (uint)(*(int*)_End - *(int*)_First >> 2));
            *(int*)_First = 0;
            *(int*)_Last = 0;
            *(int*)_End = 0;
        }

        return;
    }

    internal static void ValidateCzv(std.czv* self, std.czv* _Right)
    {
        return;
    }

    /// <summary>
    /// Each input bit maps to one output bit: a clear 1 sets 4, a clear 2 sets 2, a set 8 gives 8
    /// and a set 4 gives 16. Examples: 0 gives 6, 3 gives 0, and 12 gives 30.
    /// </summary>
    internal static int MapOpenMode(int _Mode)
    {
        int mode;
        mode = 0;
        if ((_Mode & 1) == 0)
        {
            mode = mode | 4;
        }

        if ((_Mode & 2) == 0)
        {
            mode = mode | 2;
        }

        if ((_Mode & 8) != 0)
        {
            mode = mode | 8;
        }

        if ((_Mode & 4) != 0)
        {
            mode = mode | 16;
        }

        var result = mode;
        return result;
    }

    internal static std.dae* GetFindAllocator(std.czx* self)
    {
        std.dae* result = CastFindAllocator((std.daf*)self);
        return result;
    }

    /// <summary>
    /// The count is in records, so it is multiplied back by 592 to get the byte size passed to mdb.
    /// </summary>
    internal static void FreeFindData(std.dae* self, _WIN32_FIND_DATAW* _Ptr, uint _Count)
    {
        mdb((void*)_Ptr, _Count * 592);
        return;
    }

    /// <summary>
    /// True when the second int, at offset 4, is non-zero; the first int is not read.
    /// </summary>
    internal static bool HasTailSlots(srutil.atp* self)
    {
        int hasSlots;
        if (*(int*)((byte*)self + 4) != 0)
        {
            hasSlots = 1;
        }
        else
        {
            hasSlots = 0;
        }

        var result = hasSlots != 0;
        return result;
    }

    /// <summary>
    /// Same test as HasTailSlots, applied to the head part.
    /// </summary>
    internal static bool HasHeadSlots(srutil.atq* self)
    {
        int hasSlots;
        if (*(int*)((byte*)self + 4) != 0)
        {
            hasSlots = 1;
        }
        else
        {
            hasSlots = 0;
        }

        var result = hasSlots != 0;
        return result;
    }

    internal static std.rg* PassThroughRg(std.rg* self)
    {
        return self;
    }

    /// <summary>
    /// memmove gives a correct result even when the two ranges overlap; the destination is
    /// returned.
    /// </summary>
    internal static sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        memmove((void*)_First1, (void*)_First2, _Count);
        var result = _First1;
        return result;
    }

    internal static void SetNodeHead(std.ListNode* self, std.avf* _Ptr)
    {
        *(int*)((byte*)self + unchecked(4 * 9)) = (int)_Ptr;
        return;
    }

    /// <summary>
    /// True when the head slot at offset 36 points back at the node itself.
    /// </summary>
    internal static bool IsNodeHeadSelf(std.ListNode* self)
    {
        int isSelf;
        if ((void*)GetNodeHead(self) == (void*)self)
        {
            isSelf = 1;
        }
        else
        {
            isSelf = 0;
        }

        var result = isSelf != 0;
        return result;
    }

    internal static void SetNodeTail(std.ListBase* self, std.avg* _Ptr)
    {
        *(int*)((byte*)self + unchecked(4 * 9)) = (int)_Ptr;
        return;
    }

    /// <summary>
    /// True when the tail slot at offset 36 points back at the list base itself.
    /// </summary>
    internal static bool IsNodeTailSelf(std.ListBase* self)
    {
        int isSelf;
        if ((void*)GetNodeTail(self) == (void*)self)
        {
            isSelf = 1;
        }
        else
        {
            isSelf = 0;
        }

        var result = isSelf != 0;
        return result;
    }

    /// <summary>
    /// Only the pointer type changes; the address stays the same.
    /// </summary>
    internal static std.dae* CastFindAllocator(std.daf* self)
    {
        var result = (std.dae*)self;
        return result;
    }

    internal static void DisposeAotIface(DJinFS.DjinBufferB* iface)
    {
        zgd(iface);
        return;
    }

    /// <summary>
    /// The length comes from offset 16 and the characters from GetGpCharPointer, so exactly that
    /// many characters are written by xoy. The stream xoy returns is passed back for chaining.
    /// </summary>
    internal static std.lu* WriteStringToStream(std.lu* _Ostr, std.gp* _Str)
    {
        uint _Count;
        sbyte* _Ptr;
        _Count = GetStringLength(_Str);
        _Ptr = GetGpCharPointer(_Str);
        std.lu* result = xoy(_Ostr, _Ptr, _Count);
        return result;
    }

    internal static void DisposeBaeIface(DJinFS.DjinBufferA* iface)
    {
        zgb(iface);
        return;
    }

    /// <summary>
    /// The record address comes from GetFindDataPointer.
    /// </summary>
    internal static _WIN32_FIND_DATAW* GetFindDataFromIter(std.czy* _It)
    {
        _WIN32_FIND_DATAW* result = GetFindDataPointer(_It);
        return result;
    }
}
