/*
 * Helpers that work on native objects through raw pointers and fixed byte offsets, assuming 4-byte
 * pointers and 32-bit handle slots. ReplaceVectorStorage treats offsets 0, 4 and 8 of a vector as
 * its first, last and end pointers, and the push-back helpers build each new element in place at
 * the last slot before advancing it. Managed objects are reached from native blocks through a
 * GCHandle whose value sits in the block's first 32-bit int. An Init overload must fill that slot
 * before the Get, Assign or Free helpers use it, and Free sets it back to zero. The Destroy
 * methods that take flags share one shape: release the contents, delete the block with its fixed
 * byte size only when bit 0 is set, and return the same pointer.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Points the vector at a new buffer after releasing the old one. Pointer arithmetic on
    /// ElementPtr* counts in elements, so with _Newsize 3 and _Newcapacity 8 the vector ends up
    /// with last = _Newvec + 3 and end = _Newvec + 8. The caller hands over _Newvec, and the vector
    /// owns it from then on.
    /// </summary>
    internal unsafe static void ReplaceVectorStorage(std.VectorStorage* vector, std.ElementPtr* _Newvec, uint _Newsize, uint _Newcapacity)
    {
        std.AllocatorBase* _Alty = aamf(vector);
        std.VectorHeader* header = (std.VectorHeader*)vector;
        std.ElementPtr** _Pvoid = (std.ElementPtr**)header;
        // The offsets 4 and 8 only match a layout with 4-byte pointers, where last and end follow
        // first directly.
        std.ElementPtr** _Plast = (std.ElementPtr**)((byte*)header + 4);
        std.ElementPtr** _Pend = (std.ElementPtr**)((byte*)header + 8);
        // lnp runs on the header before any pointer is changed.
        lnp((std._Container_base0*)header);
        // A vector that never had storage has a null first pointer, so there is nothing to pass to
        // mrb or mqs.
        if (*_Pvoid != null)
        {
            // mrb gets the range [first, last), which is the constructed elements only, not the
            // whole capacity.
            mrb(*_Pvoid, *_Plast, _Alty);
            // The count is the capacity in elements (end - first), not a byte size. It has to be
            // read before the pointers are overwritten below.
            mqs(_Alty, *_Pvoid, (uint)(*_Pend - *_Pvoid));
        }
        *_Pvoid = _Newvec;
        *_Plast = _Newvec + _Newsize;
        *_Pend = _Newvec + _Newcapacity;
    }

    /// <summary>
    /// The byte size comes from ComputeAllocationSize, so a count above its limit reaches lnm
    /// before mgo is called. The allocator argument plays no part in the result.
    /// </summary>
    internal unsafe static std.ElementPtr* AllocateElements(std.AllocatorBase* allocator, uint _Count)
    {
        std.ElementPtr* result = (std.ElementPtr*)mgo(ComputeAllocationSize(_Count));
        return result;
    }

    /// <summary>
    /// Appends a copy of value at the slot that last points to, then moves last forward by one
    /// element. The caller must make sure there is room between last and end, because this method
    /// reads no capacity and checks none. Here last is read at offset 4 and the allocator pointer
    /// at offset 8 of the handle.
    /// </summary>
    internal unsafe static void PushBackCopy(std.VectorHandle* vector, std.ElementPtr* value)
    {
        std.ElementPtr* forwarded = ForwardElement(value);
        std.ElementPtr** last = (std.ElementPtr**)((byte*)vector + 4);
        std.AllocatorBase* allocator = *(std.AllocatorBase**)((byte*)vector + 8);
        std.ElementPtr* target = msu(*last);
        // Last is advanced only after the element is constructed, so last never covers a slot that
        // holds no element.
        ConstructElementForwarded(allocator, target, forwarded);
        *last = *last + 1;
    }

    internal unsafe static void ConstructAtAddress(std.ElementPtr* _Obj, std.ElementPtr* value)
    {
        msk((std.ElementPtr*)@new(8u, AddressOfElement(_Obj)), mta(value));
    }

    internal unsafe static void ConstructElement(std.AllocatorBase* allocator, std.ElementPtr* _Ptr, std.ElementPtr* value)
    {
        msk((std.ElementPtr*)@new(8u, _Ptr), mta(value));
    }

    /// <summary>
    /// Reads the element pointer that the iterator slot holds. The slot itself is left unchanged.
    /// </summary>
    internal unsafe static std.ElementPtr* DereferenceIterator(std.ElementPtr** _It)
    {
        std.ElementPtr* result = *_It;
        return result;
    }

    /// <summary>
    /// Returns its argument unchanged; no callback is called or copied.
    /// </summary>
    internal unsafe static NativeProgressCallback** IdentityProgressCallback(NativeProgressCallback** _Arg)
    {
        NativeProgressCallback** result = _Arg;
        return result;
    }

    /// <summary>
    /// Turns an element count into a byte count at 8 bytes per element. The limit 536870911 is
    /// uint.MaxValue / 8, the largest count whose product still fits in 32 bits: 536870911 * 8 =
    /// 4294967288, while 536870912 * 8 would wrap to 0.
    /// </summary>
    internal static uint ComputeAllocationSize(uint _Count)
    {
        if (_Count > 536870911u)
        {
            // lnm is reached only for a count that would overflow the multiplication below.
            lnm();
        }
        uint size = _Count * 8u;
        return size;
    }

    /// <summary>
    /// ForwardElement, AddressOfElement and MoveElement each return the same pointer they are
    /// given. Callers use them for their call shape; no value is copied.
    /// </summary>
    internal unsafe static std.ElementPtr* ForwardElement(std.ElementPtr* _Arg)
    {
        std.ElementPtr* result = _Arg;
        return result;
    }

    /// <summary>
    /// Same as ConstructElement, except the value goes through ForwardElement rather than mta.
    /// </summary>
    internal unsafe static void ConstructElementForwarded(std.AllocatorBase* allocator, std.ElementPtr* _Ptr, std.ElementPtr* value)
    {
        msk((std.ElementPtr*)@new(8u, _Ptr), ForwardElement(value));
    }

    internal unsafe static std.ElementPtr* AddressOfElement(std.ElementPtr* _Val)
    {
        std.ElementPtr* result = _Val;
        return result;
    }

    internal unsafe static std.ElementPtr* MoveElement(std.ElementPtr* _Arg)
    {
        std.ElementPtr* result = _Arg;
        return result;
    }

    /// <summary>
    /// The move counterpart of PushBackCopy, with the same layout and the same need for spare
    /// capacity. It differs only in building the element through ConstructElementMoved, which
    /// empties the source.
    /// </summary>
    internal unsafe static void PushBackMove(std.VectorHandle* vector, std.ElementPtr* value)
    {
        std.ElementPtr* forwarded = ForwardElementRvalue(value);
        std.ElementPtr** last = (std.ElementPtr**)((byte*)vector + 4);
        std.AllocatorBase* allocator = *(std.AllocatorBase**)((byte*)vector + 8);
        std.ElementPtr* target = msu(*last);
        ConstructElementMoved(allocator, target, forwarded);
        *last = *last + 1;
    }

    /// <summary>
    /// Returns _Arg unchanged.
    /// </summary>
    internal unsafe static std.ElementPtr* ForwardElementRvalue(std.ElementPtr* _Arg)
    {
        std.ElementPtr* result = _Arg;
        return result;
    }

    internal unsafe static void ConstructElementMoved(std.AllocatorBase* allocator, std.ElementPtr* _Ptr, std.ElementPtr* value)
    {
        MoveConstructElement((std.ElementPtr*)@new(8u, _Ptr), ForwardElementRvalue(value));
    }

    /// <summary>
    /// mrk first prepares the target as a PairStorage. TakePairStorage then moves both 32-bit
    /// fields over. The method returns target so that callers can chain calls.
    /// </summary>
    internal unsafe static std.ElementPtr* MoveConstructElement(std.ElementPtr* target, std.ElementPtr* _Right)
    {
        mrk((std.PairStorage*)target);
        TakePairStorage((std.PairStorage*)target, (std.PairStorage*)MoveElement(_Right));
        return target;
    }

    /// <summary>
    /// Copies the two 32-bit fields at offsets 0 and 4 into target, then zeroes them in _Right. For
    /// a source {5, 9} the target becomes {5, 9} and the source becomes {0, 0}, so the two no
    /// longer hold the same pair. The zeroing must come after the reads.
    /// </summary>
    internal unsafe static void TakePairStorage(std.PairStorage* target, std.PairStorage* _Right)
    {
        *((int*)target) = *((int*)_Right);
        *((int*)((byte*)target + 4)) = *((int*)((byte*)_Right + 4));
        *((int*)_Right) = 0;
        *((int*)((byte*)_Right + 4)) = 0;
    }

    /// <summary>
    /// Ignores size and tag and returns _Where unchanged, so construction happens in memory the
    /// caller already owns.
    /// </summary>
    internal unsafe static void* PlacementNew(uint size, void* _Where, bd.__clr_placement_new_t tag)
    {
        void* result = _Where;
        return result;
    }

    /// <summary>
    /// Does nothing, because PlacementNew allocated nothing that could be freed here.
    /// </summary>
    internal unsafe static void PlacementDelete(void* pointer, void* place, bd.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Fills the 64-bit time slot with the value returned by _time64(null), the CRT's current time
    /// in seconds since the Unix epoch.
    /// </summary>
    internal unsafe static NativeText.CTime* InitCurrentTime(NativeText.CTime* time)
    {
        InitTime(time, _time64(null));
        NativeText.CTime* result = time;
        return result;
    }

    /// <summary>
    /// A CTime here is a single 64-bit value in its first 8 bytes. This overload sets it to zero.
    /// </summary>
    internal unsafe static NativeText.CTime* InitTime(NativeText.CTime* time)
    {
        *((long*)time) = 0L;
        return time;
    }

    internal unsafe static NativeText.CTime* InitTime(NativeText.CTime* time, long value)
    {
        *((long*)time) = value;
        return time;
    }

    /// <summary>
    /// Returns the raw 64-bit value that InitTime stored.
    /// </summary>
    internal unsafe static long GetTime(NativeText.CTime* time)
    {
        long result = *((long*)time);
        return result;
    }

    /// <summary>
    /// Compares the type data found at offset 4 of each type_info. __std_type_info_compare returns
    /// 0 for equal types, and the int-to-bool steps below turn that into true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TypeInfoEquals(type_info* info, type_info* _Other)
    {
        int compare;
        if (__std_type_info_compare((__std_type_info_data*)((byte*)info + 4), (__std_type_info_data*)((byte*)_Other + 4)) == 0)
        {
            compare = 1;
        }
        else
        {
            compare = 0;
        }
        bool result = compare != 0;
        return result;
    }

    /// <summary>
    /// CTime_U is reinterpreted as a CTime, so the two InitUTime overloads write the same 64-bit
    /// slot as InitTime.
    /// </summary>
    internal unsafe static CTime_U* InitUTime(CTime_U* time)
    {
        InitTime((NativeText.CTime*)time);
        return time;
    }

    internal unsafe static CTime_U* InitUTime(CTime_U* time, long value)
    {
        InitTime((NativeText.CTime*)time, value);
        return time;
    }

    /// <summary>
    /// Passes the ComId fields at offset 4 of both interfaces to yqt, then returns target so that
    /// assignments can be chained.
    /// </summary>
    internal unsafe static INTERF_BASE* AssignInterface(INTERF_BASE* target, INTERF_BASE* src)
    {
        yqt((ComId*)((byte*)target + 4), (ComId*)((byte*)src + 4));
        INTERF_BASE* result = target;
        return result;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the 32-bit value in the root's first int and returns its target.
    /// The explicit IntPtr-to-GCHandle conversion throws InvalidOperationException when the slot is
    /// zero, for example after FreeGcRoot.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static object GetGcRootTarget(NativeBlockAhl* root)
    {
        IntPtr pointer = new IntPtr(*((int*)root));
        GCHandle handle = (GCHandle)pointer;
        object target = handle.Target;
        return target;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. A second call on the same root therefore finds zero,
    /// and the conversion throws.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeGcRoot(NativeBlockAhl* root)
    {
        IntPtr pointer = new IntPtr(*((int*)root));
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *((int*)root) = 0;
    }

    /// <summary>
    /// Copy-constructs a root by allocating a second Normal handle to the same target as r. Each
    /// root then owns its own handle and must be freed on its own.
    /// </summary>
    [SpecialName]
    internal unsafe static NativeBlockAhl* InitGcRoot(NativeBlockAhl* root, NativeBlockAhl* r)
    {
        IntPtr sourcePointer = new IntPtr(*((int*)r));
        GCHandle source = (GCHandle)sourcePointer;
        IntPtr handle = (IntPtr)GCHandle.Alloc(source.Target);
        *((int*)root) = handle.ToInt32();
        return root;
    }

    /// <summary>
    /// Creates a Normal handle to t, which keeps t alive until FreeGcRoot runs.
    /// </summary>
    internal unsafe static NativeBlockAhl* InitGcRoot(NativeBlockAhl* root, object t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *((int*)root) = handle.ToInt32();
        return root;
    }

    /// <summary>
    /// Passes the ComId field at offset 4 to yqs.
    /// </summary>
    internal unsafe static void ReleaseInterface(INTERF_BASE* iface)
    {
        yqs((ComId*)((byte*)iface + 4));
    }

    /// <summary>
    /// GetStringManager and GetStringManagerAlt both return what AfxGetStringManager returns.
    /// </summary>
    internal unsafe static NativeText.IAtlStringMgr* GetStringManager()
    {
        NativeText.IAtlStringMgr* manager = AfxGetStringManager();
        return manager;
    }

    internal unsafe static NativeText.IAtlStringMgr* GetStringManagerAlt()
    {
        NativeText.IAtlStringMgr* manager = AfxGetStringManager();
        return manager;
    }

    /// <summary>
    /// Always frees the handle first. The 4-byte block itself is deleted only when bit 0 of flags
    /// is set: flags 1 frees both, while flags 0 leaves the memory to the caller.
    /// </summary>
    internal unsafe static void* DestroyGcRoot(NativeBlockAhl* root, uint flags)
    {
        FreeGcRoot(root);
        if ((flags & 1u) != 0u)
        {
            delete((void*)root, 4u);
        }
        void* result = root;
        return result;
    }

    /// <summary>
    /// Retargets the handle that root already holds to r's current target. No new handle is
    /// allocated, so root must already hold a live handle, and r's handle is left as it was.
    /// </summary>
    internal unsafe static NativeBlockAhl* AssignGcRoot(NativeBlockAhl* root, NativeBlockAhl* r)
    {
        object target = null;
        target = GetGcRootTarget(r);
        NativeBlockAhl* result;
        IntPtr pointer = new IntPtr(*((int*)root));
        GCHandle handle = (GCHandle)pointer;
        handle.Target = target;
        result = root;
        return result;
    }

    /// <summary>
    /// Same pass-through as the other PlacementNew overloads: it returns _Where.
    /// </summary>
    internal unsafe static void* PlacementNew(uint size, void* _Where, ai.__clr_placement_new_t tag)
    {
        void* result = _Where;
        return result;
    }

    /// <summary>
    /// Converts a character count to bytes at 2 bytes per char, so copying 5 chars moves 10 bytes.
    /// Like memcpy, it requires that the two regions do not overlap.
    /// </summary>
    internal unsafe static char* wmemcpy(char* _S1, char* _S2, uint _N)
    {
        char* result = (char*)memcpy(_S1, _S2, _N * 2u);
        return result;
    }

    /// <summary>
    /// ypk first assigns strw into the string at offset 4. Only then does yqu read that string's
    /// buffer and pass it to ypp with the target, so the order of these steps matters.
    /// </summary>
    internal unsafe static UStr* AssignUnicodeString(UStr* target, NativeText.AtlStringData* strw)
    {
        ypk((NativeText.AtlStringData*)((byte*)target + 4), strw);
        ypp((NativeText.NativeBlockKt*)target, yqu((NativeText.AtlStringCharBuffer*)((byte*)target + 4)));
        UStr* result = target;
        return result;
    }

    /// <summary>
    /// Copies the Value at offset 4 with yqq and the string at offset 48 with ypk, then returns
    /// target.
    /// </summary>
    internal unsafe static ExpressionI64* CopyExpression(ExpressionI64* target, ExpressionI64* source)
    {
        yqq((Value*)((byte*)target + 4), (Value*)((byte*)source + 4));
        ypk((NativeText.AtlStringData*)((byte*)target + 48), (NativeText.AtlStringData*)((byte*)source + 48));
        ExpressionI64* result = target;
        return result;
    }

    /// <summary>
    /// Calls nag on the expression, then deletes its 52 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyExpression(ExpressionI64* expression, uint flags)
    {
        nag(expression);
        if ((flags & 1u) != 0u)
        {
            delete((void*)expression, 52u);
        }
        void* result = expression;
        return result;
    }

    /// <summary>
    /// Copies the string including its terminator. For "ab", wcslen gives 2, so count is 3 and
    /// calloc returns 6 zeroed bytes. A null result from calloc leads to yri.
    /// </summary>
    internal unsafe static char* DuplicateWideString(char* _Ptr)
    {
        uint count = wcslen(_Ptr) + 1u;
        char* copy = (char*)calloc(count, 2u);
        if (copy == null)
        {
            yri();
        }
        // count already includes the terminator, so the copy ends with the terminator in place.
        wmemcpy(copy, _Ptr, count);
        char* result = copy;
        return result;
    }

    /// <summary>
    /// Copies nothing and returns target unchanged.
    /// </summary>
    internal unsafe static std.AllocatorRef* CopyAllocatorRef(std.AllocatorRef* target, std.AllocatorRef* _Al)
    {
        std.AllocatorRef* result = target;
        return result;
    }

    /// <summary>
    /// The byte version of DuplicateWideString: it allocates strlen + 1 bytes and copies them one
    /// at a time, terminator included. For "abc" it allocates and copies 4 bytes.
    /// </summary>
    internal unsafe static sbyte* DuplicateString(sbyte* _Ptr, sbyte* unusedName, CvtVector* unusedConversion)
    {
        uint count = strlen(_Ptr) + 1u;
        sbyte* target;
        sbyte* copy = (sbyte*)calloc(count, 1u);
        if (copy == null)
        {
            yri();
        }
        target = copy;
        // The loop moves target and _Ptr forward together, and copy keeps the start of the new
        // buffer to return.
        while (0u < count)
        {
            *target = *_Ptr;
            count--;
            target++;
            _Ptr++;
        }
        sbyte* result = copy;
        return result;
    }

    /// <summary>
    /// Returns _Where unchanged.
    /// </summary>
    internal unsafe static void* PlacementNew(uint size, void* _Where, bf.__clr_placement_new_t tag)
    {
        void* result = _Where;
        return result;
    }

    internal unsafe static void PlacementDelete(void* pointer, void* place, bf.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Passes the path to SetCurrentDirectoryW and returns its Win32 result, which is nonzero on
    /// success.
    /// </summary>
    internal unsafe static int SetCurrentDirectory(char* lpPathName)
    {
        int result = SetCurrentDirectoryW(lpPathName);
        return result;
    }

    /// <summary>
    /// Does nothing for either argument.
    /// </summary>
    internal unsafe static void AdoptIterator(std._Iterator_base0* iterator, void* parent)
    {
    }

    /// <summary>
    /// Hands the format pointer to ysv as an EntrySource.
    /// </summary>
    internal unsafe static void DestroyMediaFormatPtr(NMedia.CONST_MEDIA_FORMAT_PTR* format)
    {
        ysv((std.EntrySource*)format);
    }

    /// <summary>
    /// Calls yrw on the block, then deletes its 8 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyMediaBlock(NMedia.MediaBlock* block, uint flags)
    {
        yrw(block);
        if ((flags & 1u) != 0u)
        {
            delete((void*)block, 8u);
        }
        void* result = block;
        return result;
    }

    /// <summary>
    /// The copy and assignment forms pass the EntrySource to aare and to pti respectively, and both
    /// return target.
    /// </summary>
    internal unsafe static NMedia.CONST_MEDIA_FORMAT_PTR* CopyMediaFormatPtr(NMedia.CONST_MEDIA_FORMAT_PTR* target, NMedia.CONST_MEDIA_FORMAT_PTR* source)
    {
        aare((std.EntrySource*)target, (std.EntrySource*)source);
        return target;
    }

    [SpecialName]
    internal unsafe static NMedia.CONST_MEDIA_FORMAT_PTR* AssignMediaFormatPtr(NMedia.CONST_MEDIA_FORMAT_PTR* target, NMedia.CONST_MEDIA_FORMAT_PTR* source)
    {
        pti((std.EntrySource*)target, (std.EntrySource*)source);
        return target;
    }

    /// <summary>
    /// Releases the helper's device handle through ReleaseSndProcHelper, then deletes the 4-byte
    /// helper only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroySndProcHelper(Solrovan.SolrovanMedia.DmDeviceSndProcHelper* helper, uint flags)
    {
        ReleaseSndProcHelper(helper);
        if ((flags & 1u) != 0u)
        {
            delete((void*)helper, 4u);
        }
        void* result = helper;
        return result;
    }

    /// <summary>
    /// The helper is treated as a DmHandle, so its first int is the GCHandle slot that
    /// FreeDeviceHandle frees and zeroes.
    /// </summary>
    internal unsafe static void ReleaseSndProcHelper(Solrovan.SolrovanMedia.DmDeviceSndProcHelper* helper)
    {
        FreeDeviceHandle((DmHandle*)helper);
    }

    /// <summary>
    /// Bridges a native sound callback to managed code. It reads the helper pointer at offset 8 of
    /// snd_proc_data, resolves the DmDeviceImpl through the helper's handle, and passes the int at
    /// offset 0 to SndProc. The helper must still hold a live handle, which stops being true after
    /// ReleaseSndProcHelper.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool InvokeSndProc(ADEV_CALLBACKS.SndProcData* snd_proc_data)
    {
        bool handled;
        int value;
        Solrovan.SolrovanMedia.DmDeviceSndProcHelper* helper = *(Solrovan.SolrovanMedia.DmDeviceSndProcHelper**)((byte*)snd_proc_data + 8);
        Solrovan.SolrovanMedia.DmDeviceImpl device = GetDeviceTarget((DmHandle*)helper);
        value = *((int*)snd_proc_data);
        // A null handle target leaves device null, and this call would then throw
        // NullReferenceException.
        handled = device.SndProc(value);
        return handled;
    }

    /// <summary>
    /// Calls yty, then deletes the 12-byte reference only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroySoundFileRef(CSoundFileRef* fileRef, uint flags)
    {
        yty(fileRef);
        if ((flags & 1u) != 0u)
        {
            delete((void*)fileRef, 12u);
        }
        void* result = fileRef;
        return result;
    }

    /// <summary>
    /// Calls ysh, then deletes the 8-byte block only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyNativeBlockAlv(std.NativeBlockAlv* block, uint flags)
    {
        ysh(block);
        if ((flags & 1u) != 0u)
        {
            delete((void*)block, 8u);
        }
        void* result = block;
        return result;
    }

    /// <summary>
    /// Same as GetGcRootTarget, but casts the target to DmDeviceImpl. Any other type throws
    /// InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Solrovan.SolrovanMedia.DmDeviceImpl GetDeviceTarget(DmHandle* handle)
    {
        IntPtr pointer = new IntPtr(*((int*)handle));
        GCHandle gcHandle = (GCHandle)pointer;
        Solrovan.SolrovanMedia.DmDeviceImpl device = (Solrovan.SolrovanMedia.DmDeviceImpl)gcHandle.Target;
        return device;
    }

    /// <summary>
    /// Retargets handle's existing GCHandle to r's device without allocating a new handle. handle
    /// must therefore have been set up by one of the InitDeviceHandle overloads.
    /// </summary>
    internal unsafe static DmHandle* AssignDeviceHandle(DmHandle* handle, DmHandle* r)
    {
        Solrovan.SolrovanMedia.DmDeviceImpl device = null;
        device = GetDeviceTargetAlt(r);
        DmHandle* result;
        IntPtr pointer = new IntPtr(*((int*)handle));
        GCHandle gcHandle = (GCHandle)pointer;
        gcHandle.Target = device;
        result = handle;
        return result;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, just as FreeGcRoot does for roots.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeDeviceHandle(DmHandle* handle)
    {
        IntPtr pointer = new IntPtr(*((int*)handle));
        GCHandle gcHandle = (GCHandle)pointer;
        gcHandle.Free();
        *((int*)handle) = 0;
    }

    /// <summary>
    /// Gives handle its own new Normal handle to r's target, so the two handles are freed
    /// separately.
    /// </summary>
    [SpecialName]
    internal unsafe static DmHandle* InitDeviceHandle(DmHandle* handle, DmHandle* r)
    {
        IntPtr sourcePointer = new IntPtr(*((int*)r));
        GCHandle source = (GCHandle)sourcePointer;
        IntPtr pointer = (IntPtr)GCHandle.Alloc(source.Target);
        *((int*)handle) = pointer.ToInt32();
        return handle;
    }

    internal unsafe static DmHandle* InitDeviceHandle(DmHandle* handle, Solrovan.SolrovanMedia.DmDeviceImpl t)
    {
        IntPtr pointer = (IntPtr)GCHandle.Alloc(t);
        *((int*)handle) = pointer.ToInt32();
        return handle;
    }

    /// <summary>
    /// Allocates a handle whose target is null. This gives the slot a live handle that
    /// AssignDeviceHandle can retarget later.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static DmHandle* InitDeviceHandle(DmHandle* handle)
    {
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *((int*)handle) = pointer.ToInt32();
        return handle;
    }

    /// <summary>
    /// Stores a Normal handle to the callback in the block's first int, so the callback stays alive
    /// until that handle is freed.
    /// </summary>
    internal unsafe static NativeBlockAdc* AllocProgressCallback(NativeBlockAdc* block, Solrovan.Actions.IProgressCallback t)
    {
        IntPtr pointer = (IntPtr)GCHandle.Alloc(t);
        *((int*)block) = pointer.ToInt32();
        return block;
    }

    /// <summary>
    /// Copies _Right into target unless the two are the same object. When they are, the
    /// self-assignment check returns target untouched, so the string is never copied onto itself.
    /// </summary>
    internal unsafe static std.NativeString* AssignNativeString(std.NativeString* target, std.NativeString* _Right)
    {
        std.NativeString* result;
        if (target == AddressOfNativeString(_Right))
        {
            result = target;
        }
        else
        {
            char* chars;
            uint length;
            std.AllocatorRef* sourceAllocator;
            std.AllocatorRef* targetAllocator = mai(target);
            sourceAllocator = aalr(_Right);
            // PropagateAllocatorRef does nothing, so the target keeps its own allocator.
            PropagateAllocatorRef(targetAllocator, sourceAllocator);
            // The length is read from the int at offset 16 of _Right, and the characters come from
            // mms. nfh then receives both.
            length = (uint)*((int*)((byte*)_Right + 16));
            chars = mms((std.CStringView*)_Right);
            nfh(target, chars, length);
            result = target;
        }
        return result;
    }

    /// <summary>
    /// Returns true when ysw, given str1 and ypu of str2's buffer, returns 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringsEqual(NativeText.NativeBlockKt* str1, NativeText.NativeBlockKt* str2)
    {
        int compare;
        if (ysw(str1, ypu((NativeText.AtlStringBuffer*)str2)) == 0)
        {
            compare = 1;
        }
        else
        {
            compare = 0;
        }
        bool result = compare != 0;
        return result;
    }

    /// <summary>
    /// Zeroes both 32-bit fields at offsets 0 and 4. ResetParamPair, ResetParamPairAlt,
    /// InitResetPairA and the four Reset*Table methods below do the same to their types.
    /// </summary>
    internal unsafe static std.PairHolder* ResetPairHolder(std.PairHolder* holder)
    {
        *((int*)holder) = 0;
        *((int*)((byte*)holder + 4)) = 0;
        return holder;
    }

    /// <summary>
    /// Runs ResetTable, then deletes the 44-byte handle only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyApbHandle(ApbHandle* handle, uint flags)
    {
        ResetTable(handle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)handle, 44u);
        }
        void* result = handle;
        return result;
    }

    /// <summary>
    /// Passes the vector to ResetNodeTail as a ListBase; ResetPairVector passes its vector to
    /// ResetNodeHead as a ListNode.
    /// </summary>
    internal unsafe static void ResetPtrVector(std.PtrVector* vector)
    {
        ResetNodeTail((std.ListBase*)vector);
    }

    internal unsafe static void ResetPairVector(std.PairVector* vector)
    {
        ResetNodeHead((std.ListNode*)vector);
    }

    /// <summary>
    /// Calls xjq, then deletes the 24-byte handle only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyApaHandle(ApaHandle* handle, uint flags)
    {
        xjq(handle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)handle, 24u);
        }
        void* result = handle;
        return result;
    }

    /// <summary>
    /// Calls xkl, then deletes the 20-byte handle only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyAozHandle(AozHandle* handle, uint flags)
    {
        xkl(handle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)handle, 20u);
        }
        void* result = handle;
        return result;
    }

    /// <summary>
    /// The Reset methods for the list, array, sorted array and range list types each forward to one
    /// base routine: sun, suk, suh or sue.
    /// </summary>
    internal unsafe static void ResetNodeList(std.NodeList* list)
    {
        sun((std.NodeListBase*)list);
    }

    /// <summary>
    /// Passes the handle, prop and container on to pxr, then returns the handle.
    /// </summary>
    internal unsafe static std.AttribPropHandle* InitAttribPropHandle(std.AttribPropHandle* handle, UserAttribProp* prop, std._Container_base0* container)
    {
        pxr((std.AttribPropCursor*)handle, prop, container);
        return handle;
    }

    internal unsafe static void ResetArrayHolder(std.ArrayHolder* holder)
    {
        suk((std.ArrayBase*)holder);
    }

    internal unsafe static void ResetSortedArray(std.SortedArray* array)
    {
        suh((std.SortedArrayBase*)array);
    }

    internal unsafe static void ResetRangeList(std.RangeList* list)
    {
        sue((std.RangeListBase*)list);
    }

    internal unsafe static std.ParamPair* ResetParamPair(std.ParamPair* pair)
    {
        *((int*)pair) = 0;
        *((int*)((byte*)pair + 4)) = 0;
        return pair;
    }

    internal unsafe static std.ParamPairAlt* ResetParamPairAlt(std.ParamPairAlt* pair)
    {
        *((int*)pair) = 0;
        *((int*)((byte*)pair + 4)) = 0;
        return pair;
    }

    /// <summary>
    /// ResetStrList calls yta and ResetStrListHolder calls ysy, each on the matching base type.
    /// </summary>
    internal unsafe static void ResetStrList(std.StrList* list)
    {
        yta((std.StrListBase*)list);
    }

    internal unsafe static void ResetStrListHolder(std.StrListHolder* holder)
    {
        ysy((std.StrListBaseAlt*)holder);
    }

    /// <summary>
    /// Calls ysm, then deletes 24 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyNativeBlockAmy(NativeBlockAmy* block, uint flags)
    {
        ysm(block);
        if ((flags & 1u) != 0u)
        {
            delete((void*)block, 24u);
        }
        void* result = block;
        return result;
    }

    /// <summary>
    /// Calls ysn, then deletes 20 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyNativeBlockAmx(NativeBlockAmx* block, uint flags)
    {
        ysn(block);
        if ((flags & 1u) != 0u)
        {
            delete((void*)block, 20u);
        }
        void* result = block;
        return result;
    }

    /// <summary>
    /// Passes the holder to ysx as a SetBase.
    /// </summary>
    internal unsafe static void ResetSetHolder(std.SetHolder* holder)
    {
        ysx((std.SetBase*)holder);
    }

    internal unsafe static std.ResetPairA* InitResetPairA(std.ResetPairA* pair)
    {
        *((int*)pair) = 0;
        *((int*)((byte*)pair + 4)) = 0;
        return pair;
    }

    internal unsafe static std.RecordTable* ResetRecordTable(std.RecordTable* table)
    {
        *((int*)table) = 0;
        *((int*)((byte*)table + 4)) = 0;
        return table;
    }

    internal unsafe static std.CursorTable* ResetCursorTable(std.CursorTable* table)
    {
        *((int*)table) = 0;
        *((int*)((byte*)table + 4)) = 0;
        return table;
    }

    internal unsafe static std.BufferTable* ResetBufferTable(std.BufferTable* table)
    {
        *((int*)table) = 0;
        *((int*)((byte*)table + 4)) = 0;
        return table;
    }

    internal unsafe static std.HandleTable* ResetHandleTable(std.HandleTable* table)
    {
        *((int*)table) = 0;
        *((int*)((byte*)table + 4)) = 0;
        return table;
    }

    /// <summary>
    /// Has the same body as GetDeviceTarget; AssignDeviceHandle calls this form.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Solrovan.SolrovanMedia.DmDeviceImpl GetDeviceTargetAlt(DmHandle* handle)
    {
        IntPtr pointer = new IntPtr(*((int*)handle));
        GCHandle gcHandle = (GCHandle)pointer;
        Solrovan.SolrovanMedia.DmDeviceImpl device = (Solrovan.SolrovanMedia.DmDeviceImpl)gcHandle.Target;
        return device;
    }

    /// <summary>
    /// Like CopyAllocatorRef, this copies nothing and returns target.
    /// </summary>
    internal unsafe static std.AllocatorHolder* CopyAllocatorHolder(std.AllocatorHolder* target, std.AllocatorHolder* _Al)
    {
        std.AllocatorHolder* result = target;
        return result;
    }

    /// <summary>
    /// Starts with the view's own address as the character pointer. When mbk(view) is true, it
    /// instead reads the pointer stored in the view's first bytes and uses mmu of that pointer.
    /// </summary>
    internal unsafe static char* GetStringPointer(std.CStringView* view)
    {
        char* chars = (char*)view;
        if (mbk(view))
        {
            chars = mmu(*(char**)view);
        }
        char* result = chars;
        return result;
    }

    /// <summary>
    /// Releases the info's contents, then deletes its 56 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DestroyCatSyncInfo(CAT_SYNC_INFO* info, uint flags)
    {
        ReleaseCatSyncInfo(info);
        if ((flags & 1u) != 0u)
        {
            delete((void*)info, 56u);
        }
        void* result = info;
        return result;
    }

    /// <summary>
    /// Assigns nothing and returns target.
    /// </summary>
    [SpecialName]
    internal unsafe static std.AllocatorHolder* AssignAllocatorHolder(std.AllocatorHolder* target, std.AllocatorHolder* source)
    {
        return target;
    }

    /// <summary>
    /// Runs ClearApp on the CatSyncBase at offset 4.
    /// </summary>
    internal unsafe static void ReleaseCatSyncInfo(CAT_SYNC_INFO* info)
    {
        ClearApp((CatSyncBase*)((byte*)info + 4));
    }

    /// <summary>
    /// Returns the holder reinterpreted as its allocator, at the same address. The other
    /// Get*Allocator and Get*Holder casts below work the same way.
    /// </summary>
    internal unsafe static std.AllocatorProxy* GetAttribAllocator(std.AttribVectorHolder* holder)
    {
        std.AllocatorProxy* result = (std.AllocatorProxy*)holder;
        return result;
    }

    /// <summary>
    /// Releases memory through mdb at 32 bytes per UserAttribProp, so 3 props come to 96 bytes.
    /// </summary>
    internal unsafe static void DeallocateAttribProps(std.AllocatorProxy* allocator, UserAttribProp* _Ptr, uint _Count)
    {
        mdb((void*)_Ptr, _Count * 32u);
    }

    internal unsafe static std.AllocatorHolder* GetAllocatorHolder(std.AueView* view)
    {
        std.AllocatorHolder* result = (std.AllocatorHolder*)view;
        return result;
    }

    internal unsafe static std.AllocatorHolder* GetAllocatorHolderAlt(std.AueView* view)
    {
        std.AllocatorHolder* result = (std.AllocatorHolder*)view;
        return result;
    }

    internal unsafe static std.AujBase* GetAujBase(std.AujHandle* handle)
    {
        std.AujBase* result = (std.AujBase*)handle;
        return result;
    }

    internal unsafe static std.StringAllocator* GetStringAllocator(std.AuwHandle* handle)
    {
        std.StringAllocator* result = (std.StringAllocator*)handle;
        return result;
    }

    internal unsafe static std.StringAllocator* GetStringAllocatorAlt(std.AuwHandle* handle)
    {
        std.StringAllocator* result = (std.StringAllocator*)handle;
        return result;
    }

    /// <summary>
    /// Releases memory at 4 bytes per NativeBlockKt, so 10 items come to 40 bytes.
    /// </summary>
    internal unsafe static void DeallocateStrings(std.StringAllocator* allocator, NativeText.NativeBlockKt* _Ptr, uint _Count)
    {
        mdb((void*)_Ptr, _Count * 4u);
    }

    /// <summary>
    /// Uses memmove, so unlike wmemcpy the source and destination may overlap. The count is in
    /// chars, so 4 chars move 8 bytes.
    /// </summary>
    internal unsafe static char* MoveChars(char* _First1, char* _First2, uint _Count)
    {
        memmove(_First1, _First2, _Count * 2u);
        char* result = _First1;
        return result;
    }

    internal unsafe static std.ChanInfoAllocator* GetChanInfoAllocator(std.AvxHandle* handle)
    {
        std.ChanInfoAllocator* result = (std.ChanInfoAllocator*)handle;
        return result;
    }

    /// <summary>
    /// Each element is a 4-byte pointer, so _Count pointers are released as _Count * 4 bytes.
    /// </summary>
    internal unsafe static void DeallocateChanInfos(std.ChanInfoAllocator* allocator, RETR_CHAN_INFO** _Ptr, uint _Count)
    {
        mdb((void*)_Ptr, _Count * 4u);
    }

    internal unsafe static std.ExportFormatAllocator* GetExportFormatAllocator(std.AvyHandle* handle)
    {
        std.ExportFormatAllocator* result = (std.ExportFormatAllocator*)handle;
        return result;
    }

    /// <summary>
    /// Same sizing as DeallocateChanInfos, for an array of EXPORT_FORMAT pointers.
    /// </summary>
    internal unsafe static void DeallocateExportFormats(std.ExportFormatAllocator* allocator, EXPORT_FORMAT** _Ptr, uint _Count)
    {
        mdb((void*)_Ptr, _Count * 4u);
    }

    internal unsafe static std.AufHolder* GetAufHolder(std.AwaHandle* handle)
    {
        std.AufHolder* result = (std.AufHolder*)handle;
        return result;
    }

    internal unsafe static std.AufHolder* GetAufHolderAlt(std.AwaHandle* handle)
    {
        std.AufHolder* result = (std.AufHolder*)handle;
        return result;
    }

    /// <summary>
    /// GetCursorAttribProp and its Alt form both return AllocateAttribPropCursor(_It), while
    /// GetAttribProp and its Alt form both return AllocateAttribProp(_It).
    /// </summary>
    internal unsafe static UserAttribProp* GetCursorAttribProp(std.AttribPropCursor* _It)
    {
        UserAttribProp* result = AllocateAttribPropCursor(_It);
        return result;
    }

    internal unsafe static UserAttribProp* GetCursorAttribPropAlt(std.AttribPropCursor* _It)
    {
        UserAttribProp* result = AllocateAttribPropCursor(_It);
        return result;
    }

    internal unsafe static UserAttribProp* GetAttribProp(std.AttribPropHandle* _It)
    {
        UserAttribProp* result = AllocateAttribProp(_It);
        return result;
    }

    internal unsafe static UserAttribProp* GetAttribPropAlt(std.AttribPropHandle* _It)
    {
        UserAttribProp* result = AllocateAttribProp(_It);
        return result;
    }

    internal unsafe static std.NativeBlockAlv* ForwardNativeBlockAlv(std.NativeBlockAlv* _Arg)
    {
        std.NativeBlockAlv* result = _Arg;
        return result;
    }

    internal unsafe static std.AttribVectorBase* IdentityAttribVector(std.AttribVectorBase* _Val)
    {
        std.AttribVectorBase* result = _Val;
        return result;
    }

    internal unsafe static std.AttribVectorBase* IdentityAttribVectorAlt(std.AttribVectorBase* _Val)
    {
        std.AttribVectorBase* result = _Val;
        return result;
    }

    /// <summary>
    /// Visits each element of [_First, _Last) once and passes it to DeleteAttribProp with 0 as the
    /// second argument. An empty range, where _First equals _Last, does nothing.
    /// </summary>
    internal unsafe static void DestroyAttribPropRange(UserAttribProp* _First, UserAttribProp* _Last, std.AllocatorProxy* _Al)
    {
        while (_First != _Last)
        {
            DestroyAttribPropAt(_Al, UnfancyAttribProp(_First));
            _First++;
        }
    }

    /// <summary>
    /// Copies element by element and returns the end of the written range. Copying 2 props to d
    /// returns d + 2, which is where the next write would go.
    /// </summary>
    internal unsafe static UserAttribProp* CopyAttribPropRange(UserAttribProp* _First, UserAttribProp* _Last, UserAttribProp* _Dest)
    {
        while (_First != _Last)
        {
            CopyAttribProp(_Dest, IdentityAttribProp(_First));
            _Dest++;
            _First++;
        }
        UserAttribProp* result = _Dest;
        return result;
    }

    internal unsafe static UserAttribProp* UnfancyAttribProp(UserAttribProp* _Ptr)
    {
        UserAttribProp* result = _Ptr;
        return result;
    }

    /// <summary>
    /// Passes 0 as DeleteAttribProp's second argument; the allocator plays no part.
    /// </summary>
    internal unsafe static void DestroyAttribPropAt(std.AllocatorProxy* allocator, UserAttribProp* _Ptr)
    {
        DeleteAttribProp(_Ptr, 0u);
    }

    /// <summary>
    /// Prepares the holder as its allocator, then resets the attribute vector at the same address.
    /// </summary>
    internal unsafe static std.AttribVectorHolder* InitAttribVectorHolder(std.AttribVectorHolder* holder, std._Zero_then_variadic_args_t tag)
    {
        AsAttribAllocator((std.AllocatorProxy*)holder);
        ResetAttribPropVector((std.AttribVectorBase*)holder);
        return holder;
    }

    internal unsafe static std.AokHolder* ForwardAokHolder(std.AokHolder* _Arg)
    {
        std.AokHolder* result = _Arg;
        return result;
    }

    internal unsafe static std.NativeBlockAod* ForwardNativeBlockAod(std.NativeBlockAod* _Arg)
    {
        std.NativeBlockAod* result = _Arg;
        return result;
    }

    internal unsafe static std.AsmHolder* IdentityAsmHolder(std.AsmHolder* _Val)
    {
        std.AsmHolder* result = _Val;
        return result;
    }

    /// <summary>
    /// Exchanges nothing between the two allocators.
    /// </summary>
    internal unsafe static void SwapStringAllocator(std.StringAllocator* _Left, std.StringAllocator* _Right)
    {
    }

    internal unsafe static std.EntrySource* ForwardEntrySource(std.EntrySource* _Arg)
    {
        std.EntrySource* result = _Arg;
        return result;
    }

    internal unsafe static std.NativeString* AddressOfNativeString(std.NativeString* _Val)
    {
        std.NativeString* result = _Val;
        return result;
    }

    /// <summary>
    /// Does nothing, so AssignNativeString keeps each string's own allocator.
    /// </summary>
    internal unsafe static void PropagateAllocatorRef(std.AllocatorRef* _Left, std.AllocatorRef* _Right)
    {
    }

    internal unsafe static ADEV_INFO** ForwardDeviceInfos(ADEV_INFO** _Arg)
    {
        ADEV_INFO** result = _Arg;
        return result;
    }

    internal unsafe static RETR_CHAN_INFO** ForwardChanInfos(RETR_CHAN_INFO** _Arg)
    {
        RETR_CHAN_INFO** result = _Arg;
        return result;
    }

    internal unsafe static std.StrList* ForwardStrList(std.StrList* _Arg)
    {
        std.StrList* result = _Arg;
        return result;
    }

    internal unsafe static std.ChanInfoAllocator* ForwardChanInfoAllocator(std.ChanInfoAllocator* _Arg)
    {
        std.ChanInfoAllocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// Stores the new pointer in *_Val and returns the one it replaced. The old value is read
    /// first, so it survives the overwrite.
    /// </summary>
    internal unsafe static RETR_CHAN_INFO** ExchangeChanInfoPtr(RETR_CHAN_INFO*** _Val, void** _New_val)
    {
        RETR_CHAN_INFO** result;
        RETR_CHAN_INFO** previous = *_Val;
        *_Val = (RETR_CHAN_INFO**)*_New_val;
        result = previous;
        return result;
    }

    /// <summary>
    /// Loads end, last and first from the three pointer slots and hands them to ytb as the vector's
    /// range.
    /// </summary>
    internal unsafe static std.AvxHandle* InitChanInfoVector(std.AvxHandle* vector, std._One_then_variadic_args_t tag, std.ChanInfoAllocator* _Val1, RETR_CHAN_INFO*** firstPtr, RETR_CHAN_INFO*** lastPtr, RETR_CHAN_INFO*** endPtr)
    {
        IdentityAllocator(_Val1);
        RETR_CHAN_INFO** first;
        RETR_CHAN_INFO** last;
        RETR_CHAN_INFO** end = *IdentityChanInfoPtrPtr(endPtr);
        last = *IdentityChanInfoPtrPtr(lastPtr);
        first = *IdentityChanInfoPtrPtr(firstPtr);
        ytb((std.AwyBase*)vector, first, last, end);
        return vector;
    }

    /// <summary>
    /// The zero-argument form sets up the allocator at the vector's address, then calls ytb with no
    /// range.
    /// </summary>
    internal unsafe static std.AvxHandle* InitChanInfoVector(std.AvxHandle* vector, std._Zero_then_variadic_args_t tag)
    {
        AsAllocator((std.ChanInfoAllocator*)vector);
        ytb((std.AwyBase*)vector);
        return vector;
    }

    internal unsafe static GAIN_ELEM** ForwardGainElems(GAIN_ELEM** _Arg)
    {
        GAIN_ELEM** result = _Arg;
        return result;
    }

    internal unsafe static PIX_GAIN_ELEM** ForwardPixGainElems(PIX_GAIN_ELEM** _Arg)
    {
        PIX_GAIN_ELEM** result = _Arg;
        return result;
    }

    internal unsafe static PH_ATTRIB** ForwardAttribs(PH_ATTRIB** _Arg)
    {
        PH_ATTRIB** result = _Arg;
        return result;
    }

    internal unsafe static PLAY_X_SET_ELEM** ForwardPlaySetElems(PLAY_X_SET_ELEM** _Arg)
    {
        PLAY_X_SET_ELEM** result = _Arg;
        return result;
    }

    internal unsafe static EXPORT_FORMAT** ForwardExportFormats(EXPORT_FORMAT** _Arg)
    {
        EXPORT_FORMAT** result = _Arg;
        return result;
    }

    internal unsafe static std.PtrVector* ForwardPtrVector(std.PtrVector* _Arg)
    {
        std.PtrVector* result = _Arg;
        return result;
    }

    internal unsafe static std.ExportFormatAllocator* ForwardExportFormatAllocator(std.ExportFormatAllocator* _Arg)
    {
        std.ExportFormatAllocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// Same exchange as ExchangeChanInfoPtr: it writes the new pointer and returns the previous
    /// one.
    /// </summary>
    internal unsafe static EXPORT_FORMAT** ExchangeExportFormatPtr(EXPORT_FORMAT*** _Val, void** _New_val)
    {
        EXPORT_FORMAT** result;
        EXPORT_FORMAT** previous = *_Val;
        *_Val = (EXPORT_FORMAT**)*_New_val;
        result = previous;
        return result;
    }

    /// <summary>
    /// Loads end, last and first from the given slots and hands them to SetExportVectorRange.
    /// </summary>
    internal unsafe static std.AvyHandle* InitExportFormatVector(std.AvyHandle* vector, std._One_then_variadic_args_t tag, std.ExportFormatAllocator* _Val1, EXPORT_FORMAT*** firstPtr, EXPORT_FORMAT*** lastPtr, EXPORT_FORMAT*** endPtr)
    {
        IdentityHeapAllocator(_Val1);
        EXPORT_FORMAT** first;
        EXPORT_FORMAT** last;
        EXPORT_FORMAT** end = *IdentityFormatPtrPtr(endPtr);
        last = *IdentityFormatPtrPtr(lastPtr);
        first = *IdentityFormatPtrPtr(firstPtr);
        SetExportVectorRange((std.AwzBase*)vector, first, last, end);
        return vector;
    }

    /// <summary>
    /// Prepares the allocator at the vector's address, then resets the export vector to its empty
    /// state through ResetExportVector.
    /// </summary>
    internal unsafe static std.AvyHandle* InitExportFormatVector(std.AvyHandle* vector, std._Zero_then_variadic_args_t tag)
    {
        AsHeapAllocator((std.ExportFormatAllocator*)vector);
        ResetExportVector((std.AwzBase*)vector);
        return vector;
    }

    internal unsafe static std.AudHolder* IdentityAudHolder(std.AudHolder* _Val)
    {
        std.AudHolder* result = _Val;
        return result;
    }

    internal unsafe static std.AqoHolder* IdentityAqoHolder(std.AqoHolder* _Val)
    {
        std.AqoHolder* result = _Val;
        return result;
    }

    /// <summary>
    /// Exchanges nothing between the two holders.
    /// </summary>
    internal unsafe static void SwapAllocatorHolders(std.AllocatorHolder* _Left, std.AllocatorHolder* _Right)
    {
    }

    internal unsafe static std.AqoHolder* IdentityAqoHolderAlt(std.AqoHolder* _Val)
    {
        std.AqoHolder* result = _Val;
        return result;
    }

    /// <summary>
    /// Only forwards _Right; nothing is moved into _Left.
    /// </summary>
    internal unsafe static void MoveAllocatorHolder(std.AllocatorHolder* _Left, std.AllocatorHolder* _Right)
    {
        ForwardAllocatorHolder(_Right);
    }

    internal unsafe static std.AllocatorHolder* ForwardAllocatorHolder(std.AllocatorHolder* _Arg)
    {
        std.AllocatorHolder* result = _Arg;
        return result;
    }

    /// <summary>
    /// Builds the AueView part of the handle from the value in args and the allocator holder,
    /// through ConstructOneValue.
    /// </summary>
    internal unsafe static std.AwaHandle* InitAwaHandle(std.AwaHandle* handle, std._One_then_variadic_args_t tag, std.AufHolder* _Val1, std._One_then_variadic_args_t* args, std.AllocatorHolder* allocator)
    {
        IdentityAufPtr(_Val1);
        std.AllocatorHolder* value = IdentityAllocBlock(allocator);
        ConstructOneValue((std.AueView*)handle, *mfs(args), value);
        return handle;
    }

    /// <summary>
    /// Builds the AueView part with no value, passing the zero tag from args to ConstructEmpty.
    /// </summary>
    internal unsafe static std.AwaHandle* InitAwaHandle(std.AwaHandle* handle, std._One_then_variadic_args_t tag, std.AufHolder* _Val1, std._Zero_then_variadic_args_t* args)
    {
        IdentityAufPtrAlt(_Val1);
        ConstructEmpty((std.AueView*)handle, *IdentityZeroTag(args));
        return handle;
    }

    internal unsafe static std.AuiHolder* IdentityAuiHolder(std.AuiHolder* _Val)
    {
        std.AuiHolder* result = _Val;
        return result;
    }

    /// <summary>
    /// Passes each NativeBlockKt in [_First, _Last) to DestroyValue in order. An empty range does
    /// nothing.
    /// </summary>
    internal unsafe static void DestroyValueRange(NativeText.NativeBlockKt* _First, NativeText.NativeBlockKt* _Last, std.StringAllocator* _Al)
    {
        while (_First != _Last)
        {
            DestroyValue(_Al, IdentityValue(_First));
            _First++;
        }
    }

    /// <summary>
    /// The elements are raw RETR_CHAN_INFO pointers, and the body runs nothing for any element of
    /// the range.
    /// </summary>
    internal unsafe static void DestroyChanInfoRange(RETR_CHAN_INFO** _First, RETR_CHAN_INFO** _Last, std.ChanInfoAllocator* _Al)
    {
    }
}
