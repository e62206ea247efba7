/*
 * Implements small helpers that work on raw unmanaged memory: placement construction, destructor
 * chains for exception types, COM string, variant, handle and registry-key assignment, Win32 heap
 * and critical-section wrappers, event-address comparisons, and bridges from native broadcast
 * structures to managed broadcast services. Each helper takes the object as a raw pointer in its
 * first argument and reads or writes fields at fixed byte offsets, so those offsets must match the
 * layout the callers use. Managed objects reach these structures only through GCHandle values kept
 * as 32-bit integers, which must be allocated, set, read and then freed in that order. Failure
 * codes are built with HRESULT_FROM_WIN32 and turned into exceptions by ThrowIfFailed.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using af;
using Broadcasts;
using D23API.Broadcasts.Managers;
using D23API.Broadcasts.Managers.BroadcastReleases;
using NativeText;
using std;

internal partial class Module1
{
    /// <summary>
    /// Placement form of allocation: allocates nothing and ignores the size, returning the caller's
    /// buffer so an object can be built in memory the caller already owns.
    /// </summary>
    internal unsafe static void* PlacementNew(uint _Size, void* _Where, __clr_placement_new_t _Ignored)
    {
        void* result = _Where;
        return result;
    }


    /// <summary>
    /// Matching release for the tagged placement form; it frees nothing because the memory belongs
    /// to the caller.
    /// </summary>
    internal unsafe static void delete(void* A_0, void* A_1, __clr_placement_new_t A_2)
    {
    }


    internal unsafe static void* PlacementNew(uint _Size, void* _Where)
    {
        void* result = _Where;
        return result;
    }


    /// <summary>
    /// Reports int.MaxValue as the allocation ceiling, so any size check against this value only
    /// rejects requests above 2147483647 bytes.
    /// </summary>
    internal static int MaxAllocationSize()
    {
        int result = 2147483647;
        return result;
    }


    internal unsafe static void DestroyBadAlloc(bad_alloc* A_0)
    {
        // Exception teardown runs through lmx on the common exception base; the other Destroy
        // helpers for exception types reduce to this same call.
        lmx((exception*)A_0);
    }


    internal unsafe static void DestroyBadArrayNewLength(bad_array_new_length* A_0)
    {
        // The bad_array_new_length teardown simply reuses the bad_alloc path, which in turn calls
        // lmx.
        DestroyBadAlloc((bad_alloc*)A_0);
    }


    internal unsafe static void DestroyExceptionPtr(exception_ptr* A_0)
    {
        __ExceptionPtrDestroy((void*)A_0);
    }


    [SpecialName]
    internal unsafe static exception_ptr* AssignExceptionPtr(exception_ptr* A_0, exception_ptr* _Rhs)
    {
        *(int*)A_0 = 0;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        __ExceptionPtrCopy((void*)A_0, (void*)_Rhs);
        return A_0;
    }


    internal unsafe static void DestroyBadVariantAccess(bad_variant_access* A_0)
    {
        lmx((exception*)A_0);
    }


    internal unsafe static void* AllocateBytes(uint _Bytes)
    {
        // Allocation goes through @new; this helper adds no size check or alignment of its own.
        void* result = @new(_Bytes);
        return result;
    }


    internal unsafe static void AdjustAlignedPointer(void** _Ptr, uint* _Bytes)
    {
        *_Bytes += 35;
        uint* ptr = (uint*)*_Ptr;
        // The 32-bit word just before the aligned pointer holds the address of the real block
        // start.
        uint num = ptr[-1];
        uint num3 = (uint)*_Ptr - num;
        // Accepts only a gap of 4 to 35 bytes between the stored start and the aligned pointer.
        // For example, a start of 0x1000 and an aligned pointer of 0x1020 give a gap of 32, which
        // passes; any other gap stops the program through _invalid_parameter_noinfo_noreturn.
        if (num3 < 4 || num3 > 35)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        *(int*)_Ptr = (int)num;
    }


    /// <summary>
    /// Container and allocator bookkeeping is empty here: these init, attach and proxy helpers
    /// accept the pointers and do nothing.
    /// </summary>
    internal unsafe static void InitContainerBase(_Container_base0* A_0)
    {
    }


    internal unsafe static void AttachContainerBase(_Container_base0* A_0, _Container_base0* A_1)
    {
    }


    internal unsafe static void AttachContainerAllocator(_Container_base0* A_0, _Fake_allocator* A_1)
    {
    }


    [SpecialName]
    internal unsafe static _Iterator_base12* AssignIteratorBase(_Iterator_base12* A_0, _Iterator_base12* _Right)
    {
        *(int*)A_0 = 0;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        CopyIteratorBase(A_0, _Right);
        return A_0;
    }


    internal unsafe static _Iterator_base12* CopyIteratorBase(_Iterator_base12* A_0, _Iterator_base12* _Right)
    {
        *(int*)A_0 = *(int*)_Right;
        _Iterator_base12* result = A_0;
        return result;
    }


    internal unsafe static _Fake_proxy_ptr_impl* InitFakeProxyPtr(_Fake_proxy_ptr_impl* A_0, _Fake_allocator* param_1, _Container_base0* param_2)
    {
        return A_0;
    }


    internal unsafe static void DestroyFakeProxyPtr(_Fake_proxy_ptr_impl* A_0)
    {
    }


    [SpecialName]
    internal unsafe static go* AssignGo(go* A_0, go* A_1)
    {
        return A_0;
    }


    internal unsafe static Broadcast* InitBroadcast(Broadcast* A_0)
    {
        *(int*)A_0 = 0;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        lzf((NativeString*)((nint)A_0 + 8));
        return A_0;
    }


    internal unsafe static Position* InitPosition(Position* A_0)
    {
        // Position begins with a Broadcast, so its construction and teardown reuse the Broadcast
        // helpers on the same address.
        InitBroadcast((Broadcast*)A_0);
        return A_0;
    }


    internal unsafe static void DestroyBroadcast(Broadcast* A_0)
    {
        lzd((NativeString*)((nint)A_0 + 8));
    }


    internal static int HRESULT_FROM_WIN32(uint x)
    {
        // Leaves zero and any value with the high bit set unchanged. Every other code keeps its
        // low 16 bits and gains the facility bits 0x70000 and the failure bit. For example, 5
        // becomes 0x80070005, which is -2147024891 as an int.
        uint num = ((int)x > 0) ? (x & 0x0000FFFF | 458752u | 2147483648u) : x;
        int result = (int)num;
        return result;
    }


    internal unsafe static int TryMultiplyUInt(uint* piResult, uint iLeft, uint iRight)
    {
        int result;
        checked
        {
            // The product is computed in 64 bits so it cannot wrap. For example, 70000 * 70000 =
            // 4900000000 exceeds uint.MaxValue, so the call returns the code built from 534 and
            // leaves *piResult unchanged, while 3 * 4 writes 12 and returns 0.
            ulong num = (ulong)iLeft * (ulong)iRight;
            if (num > uint.MaxValue)
            {
                result = HRESULT_FROM_WIN32(534u);
            }
            else
            {
                *piResult = (uint)num;
                result = 0;
            }
        }
        return result;
    }


    internal unsafe static int TryMultiplyUIntChecked(uint* piResult, uint iLeft, uint iRight)
    {
        int result;
        checked
        {
            // Same logic as TryMultiplyUInt: on overflow the output is left unchanged and a
            // negative code is returned.
            ulong num = (ulong)iLeft * (ulong)iRight;
            if (num > uint.MaxValue)
            {
                result = HRESULT_FROM_WIN32(534u);
            }
            else
            {
                *piResult = (uint)num;
                result = 0;
            }
        }
        return result;
    }


    /// <summary>
    /// Each of these string-trait constructors ignores the character pointer and returns the object
    /// untouched.
    /// </summary>
    internal unsafe static gt* InitMfcDllAnsiString(gt* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static gv* InitMfcDllWideString(gv* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static gx* InitMfcDllMfcWideString(gx* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static gz* InitSimpleAnsiString(gz* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hb* InitSimpleWideString(hb* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hd* InitNullTraitsAnsiString(hd* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hf* InitNullTraitsWideString(hf* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hh* InitWin32AnsiString(hh* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hj* InitWin32WideString(hj* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hl* InitOsAnsiString(hl* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hn* InitOsWideString(hn* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hp* InitMfcAnsiString(hp* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hs* InitMfcWideString(hs* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hu* InitMfcMfcDllWideString(hu* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hw* InitMfcDllAnsiStringAlt(hw* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static hy* InitMfcDllWideStringAlt(hy* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static ia* InitNullTraitsAnsiStringAlt(ia* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static ic* InitNullTraitsWideStringAlt(ic* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static ig* InitOsWideStringAlt(ig* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static ii* InitMfcMfcDllWideStringAlt(ii* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static ik* InitWin32AnsiStringAlt(ik* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static im* InitWin32WideStringAlt(im* A_0, char* A_1)
    {
        return A_0;
    }


    internal unsafe static ip* InitOsAnsiStringAlt(ip* A_0, char* A_1)
    {
        return A_0;
    }


    internal static void ThrowIfFailed(int hr)
    {
        // This one value is routed to AfxThrowMemoryException, and every other value goes to
        // AfxThrowOleException. There is no success check, so in the shown code it is called only
        // with failures: the fixed code in AssignBstr and the negative result in
        // SetVariantFromSource.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }


    internal unsafe static CComCriticalSection* InitCriticalSection(CComCriticalSection* A_0)
    {
        // Clears all 24 bytes of the critical-section wrapper so that it starts out in a known,
        // all-zero state.
        memset((void*)A_0, 0, 24u);
        return A_0;
    }


    internal unsafe static void DestroyCriticalSectionShell(CComCriticalSection* A_0)
    {
    }


    internal unsafe static int EnterCriticalSectionResult(CComCriticalSection* A_0)
    {
        int result = 0;
        // A zero return from ypf means failure; the thread's last Win32 error is then turned into
        // an HRESULT, and otherwise the result is 0.
        if (ypf((_RTL_CRITICAL_SECTION*)A_0, 0u, 0u) == 0)
        {
            result = HRESULT_FROM_WIN32(GetLastError());
        }
        return result;
    }


    internal unsafe static int DeleteCriticalSectionResult(CComCriticalSection* A_0)
    {
        // Always reports success because DeleteCriticalSection returns no status.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)A_0);
        int result = 0;
        return result;
    }


    internal unsafe static HINSTANCE__* GetModuleHandle(CAtlBaseModule* A_0)
    {
        // The module instance handle is the 32-bit value stored at offset 4.
        HINSTANCE__* result = (HINSTANCE__*)(*(int*)((byte*)(int)A_0 + 4));
        return result;
    }


    internal unsafe static void* HeapAllocate(CWin32Heap* A_0, uint nBytes)
    {
        // The heap handle lives at offset 4 of CWin32Heap; the allocation is made with no flags,
        // and HeapAlloc returns null on failure.
        void* result = HeapAlloc((void*)(*(int*)((byte*)(int)A_0 + 4)), 0u, nBytes);
        return result;
    }


    internal unsafe static void HeapRelease(CWin32Heap* A_0, void* A_1)
    {
        // A null block is skipped. The result of HeapFree is stored but not checked.
        if (A_1 != null)
        {
            void* lpMem = A_1;
            int num = HeapFree((void*)(*(int*)((byte*)(int)A_0 + 4)), 0u, lpMem);
        }
    }


    internal unsafe static uint HeapBlockSize(CWin32Heap* A_0, void* A_1)
    {
        uint result = HeapSize((void*)(*(int*)((byte*)(int)A_0 + 4)), 0u, A_1);
        return result;
    }


    [SpecialName]
    internal unsafe static ir* AssignComPointer(ir* A_0, ir* lp)
    {
        // The source's raw 32-bit pointer value is passed to lzc, which does the actual
        // assignment.
        lzc((pr*)A_0, *(int*)lp);
        return A_0;
    }


    [SpecialName]
    internal unsafe static it* AssignComPointerAlt(it* A_0, it* lp)
    {
        lyz((iu*)A_0, *(int*)lp);
        return A_0;
    }


    internal unsafe static void ReleaseComPointer(iu* A_0)
    {
        lza((pp*)A_0);
    }


    [SpecialName]
    internal unsafe static CComBSTR* AssignBstr(CComBSTR* A_0, CComBSTR* src)
    {
        *(char**)A_0 = CopyBstr(src);
        // A non-empty source that comes back empty means the copy could not be allocated, so this
        // throws through the memory path in ThrowIfFailed.
        if (!IsBstrEmpty(src) && IsBstrEmpty(A_0))
        {
            ThrowIfFailed(-2147024882);
        }
        CComBSTR* result = A_0;
        return result;
    }


    internal unsafe static char* CopyBstr(CComBSTR* A_0)
    {
        char* result;
        // An empty source yields null. Otherwise the string is copied by its byte length, so
        // embedded zero characters are kept.
        if (IsBstrEmpty(A_0))
        {
            result = null;
        }
        else
        {
            char* bstr = *(char**)A_0;
            if (bstr != null)
            {
                uint len = SysStringByteLen(bstr);
                result = SysAllocStringByteLen((sbyte*)bstr, len);
            }
            else
            {
                result = SysAllocStringByteLen(null, 0u);
            }
        }
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsBstrEmpty(CComBSTR* A_0)
    {
        int result;
        // A string counts as empty only when its pointer word is zero; an allocated string of
        // length 0 is not empty.
        if (*(int*)A_0 == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }


    internal unsafe static void FreeBstr(CComBSTR* A_0)
    {
        SysFreeString(*(char**)A_0);
    }


    [SpecialName]
    internal unsafe static CComVariant* AssignVariant(CComVariant* A_0, CComVariant* varSrc)
    {
        *(short*)A_0 = 0;
        SetVariantFromSource(A_0, (tagVARIANT*)varSrc);
        return A_0;
    }


    internal unsafe static int CopyVariant(CComVariant* A_0, tagVARIANT* pSrc)
    {
        int result = VariantCopy((tagVARIANT*)A_0, pSrc);
        return result;
    }


    internal unsafe static void SetVariantFromSource(CComVariant* A_0, tagVARIANT* pSrc)
    {
        int num = CopyVariant(A_0, pSrc);
        if (num < 0)
        {
            *(short*)A_0 = 10;
            *(int*)((byte*)(int)A_0 + 8) = num;
            ThrowIfFailed(num);
        }
    }


    internal unsafe static CNilStringData* InitNilStringData(CNilStringData* A_0)
    {
        *(int*)A_0 = 0;
        *(int*)((byte*)(int)A_0 + 12) = 2;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        *(int*)((byte*)(int)A_0 + 8) = 0;
        *(short*)((byte*)(int)A_0 + 16) = 0;
        *(short*)((byte*)(int)A_0 + 18) = 0;
        return A_0;
    }


    internal unsafe static void SetNilStringManager(CNilStringData* A_0, IAtlStringMgr* pMgr)
    {
        *(IAtlStringMgr**)A_0 = pMgr;
    }


    [SpecialName]
    internal unsafe static CFileTimeSpan* AssignFileTimeSpan(CFileTimeSpan* A_0, CFileTimeSpan* span)
    {
        *(long*)A_0 = *(long*)span;
        return A_0;
    }


    internal static int _AfxInitManaged()
    {
        int result = 0;
        return result;
    }


    [SpecialName]
    internal unsafe static CArchive* AssignArchive(CArchive* A_0, CArchive* arSrc)
    {
        // The source archive is ignored; the only step is ypm on the string data at offset 20 of
        // the destination.
        ypm((AtlStringData*)((byte*)(int)A_0 + 20));
        return A_0;
    }


    [SpecialName]
    internal unsafe static CDumpContext* AssignDumpContext(CDumpContext* A_0, CDumpContext* dcSrc)
    {
        return A_0;
    }


    [SpecialName]
    internal unsafe static CHandle* AssignHandle(CHandle* A_0, CHandle* h)
    {
        *(int*)A_0 = 0;
        SetHandleValue(A_0, DetachHandle(h));
        return A_0;
    }


    internal unsafe static void SetHandleValue(CHandle* A_0, void* h)
    {
        *(void**)A_0 = h;
    }


    internal unsafe static void* DetachHandle(CHandle* A_0)
    {
        void* result;
        // Reads the handle and then zeroes the field, so the detached object no longer refers to
        // it.
        void* num2 = (void*)(*(int*)A_0);
        *(int*)A_0 = 0;
        result = num2;
        return result;
    }


    internal unsafe static CAtlReleaseManagedClassFactories* ReturnReleaseFactories(CAtlReleaseManagedClassFactories* A_0)
    {
        return A_0;
    }


    [SpecialName]
    internal unsafe static CRegKey* AssignRegKey(CRegKey* A_0, CRegKey* key)
    {
        *(int*)A_0 = 0;
        // The source's fields at offsets 4 and 8 are saved before DetachRegKey zeroes them and
        // before AttachRegKey zeroes the destination's, and they are written back afterward.
        // Changing this order would lose them.
        uint num3 = *(uint*)((byte*)(int)key + 4);
        CAtlTransactionManager* num2 = (CAtlTransactionManager*)(*(int*)((byte*)(int)key + 8));
        AttachRegKey(A_0, DetachRegKey(key));
        *(int*)((byte*)(int)A_0 + 4) = (int)num3;
        *(int*)((byte*)(int)A_0 + 8) = (int)num2;
        return A_0;
    }


    internal unsafe static HKEY__* DetachRegKey(CRegKey* A_0)
    {
        HKEY__* result;
        // Returns the key handle and clears all three words, so the source no longer owns the key.
        HKEY__* num2 = (HKEY__*)(*(int*)A_0);
        *(int*)A_0 = 0;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        *(int*)((byte*)(int)A_0 + 8) = 0;
        result = num2;
        return result;
    }


    internal unsafe static void AttachRegKey(CRegKey* A_0, HKEY__* hKey)
    {
        *(HKEY__**)A_0 = hKey;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        *(int*)((byte*)(int)A_0 + 8) = 0;
    }


    internal unsafe static int UnregisterWindowClasses(_ATL_WIN_MODULE70* pWinModule, HINSTANCE__* hInst)
    {
        int result;
        // A null module or a first field other than 44 returns the same negative error code. A
        // first field of 0 means the module is already torn down, so a repeated call succeeds
        // without doing anything.
        if (pWinModule == null)
        {
            result = -2147024809;
        }
        else if (*(int*)pWinModule == 0)
        {
            result = 0;
        }
        else if (*(int*)pWinModule != 44)
        {
            result = -2147024809;
        }
        else
        {
            // Unregisters every class whose entry is in the list at offset 32, then empties the
            // list with lyw and deletes the critical section at offset 4.
            for (int i = 0; i < lyx((ph*)((byte*)(int)pWinModule + 32)); i++)
            {
                UnregisterClassW(*lyv((ph*)((byte*)(int)pWinModule + 32), i), hInst);
            }
            lyw((ph*)((byte*)(int)pWinModule + 32));
            DeleteCriticalSectionResult((CComCriticalSection*)((byte*)(int)pWinModule + 4));
            *(int*)pWinModule = 0;
            result = 0;
        }
        return result;
    }


    internal unsafe static int InitWinModule(_ATL_WIN_MODULE70* pWinModule)
    {
        int result2;
        if (pWinModule == null)
        {
            int result = -2147024809;
            result2 = result;
        }
        else if (*(int*)pWinModule != 44)
        {
            int result = -2147024809;
            result2 = result;
        }
        else
        {
            *(int*)((byte*)(int)pWinModule + 28) = 0;
            result2 = EnterCriticalSectionResult((CComCriticalSection*)((byte*)(int)pWinModule + 4));
        }
        return result2;
    }


    internal unsafe static CStringData* GetStringData(CAtlStringMgr* A_0)
    {
        // The string data block is embedded at offset 8 of the manager; lse acts on it before its
        // address is returned.
        lse((CStringData*)((byte*)(int)A_0 + 8));
        CStringData* result = (CStringData*)((byte*)(int)A_0 + 8);
        return result;
    }


    internal unsafe static IAtlStringMgr* GetStringMgrInterface(CAtlStringMgr* A_0)
    {
        // The interface pointer is the object's own address, which assumes the interface sits at
        // offset 0.
        IAtlStringMgr* result = (IAtlStringMgr*)A_0;
        return result;
    }


    internal unsafe static ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitStringMgrStatics(ATLImplementationDetails.CAtlStringMgrStaticInitializer* A_0)
    {
        lth();
        return A_0;
    }


    internal unsafe static void* GetStaticInitializerPointer(ATLImplementationDetails.CAtlStringMgrStaticInitializer* A_0)
    {
        void* result = (void*)A_0;
        return result;
    }


    [SpecialName]
    internal unsafe static ki* AssignConnectionPoint(ki* A_0, ki* cp)
    {
        lyu((oi*)A_0, (oi*)cp);
        return A_0;
    }


    internal unsafe static void FreeDispIdName(CComTypeInfoHolder.stringdispid* A_0)
    {
        // The dispatch-name entry begins with a BSTR, which is freed in place; the pointer field
        // itself is not cleared.
        FreeBstr((CComBSTR*)A_0);
    }


    internal unsafe static void DestroyBadCast(bad_cast* A_0)
    {
        lmx((exception*)A_0);
    }


    internal unsafe static void DestroyBadWeakPtr(bad_weak_ptr* A_0)
    {
        lmx((exception*)A_0);
    }


    internal unsafe static AtlStringData* AsAtlString(ZeroString* A_0)
    {
        AtlStringData* result = (AtlStringData*)A_0;
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsZeroStringEmpty(ZeroString* A_0)
    {
        // Returns the byte at offset 4 as a bool: any non-zero value gives true.
        bool result = *((byte*)(int)A_0 + 4) != 0;
        return result;
    }


    [SpecialName]
    internal unsafe static AutoAtoW* MoveAutoConvert(AutoAtoW* A_0, AutoAtoW* src)
    {
        *(int*)A_0 = 0;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        *(int*)((byte*)(int)A_0 + 8) = 0;
        *((sbyte*)(int)A_0 + 12) = 0;
        *(int*)A_0 = *(int*)src;
        *(int*)((byte*)(int)A_0 + 4) = *(int*)((byte*)(int)src + 4);
        *(int*)((byte*)(int)src + 4) = 0;
        *(int*)((byte*)(int)A_0 + 8) = *(int*)((byte*)(int)src + 8);
        return A_0;
    }


    internal unsafe static EVENT_CLIENT_TYPE GetClientType(EVENT_CLIENT_BASE* A_0)
    {
        // The base client reports type BASE, accepts every event and ignores what it receives.
        EVENT_CLIENT_TYPE result = EVENT_CLIENT_TYPE.BASE;
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AcceptEvent(EVENT_CLIENT_BASE* A_0, EVENT* A_1)
    {
        bool result = true;
        return result;
    }


    internal unsafe static void HandleEvent(EVENT_CLIENT_BASE* A_0, EVENT* A_1)
    {
    }


    internal unsafe static void* DeleteClientUser(EVENT_CLIENT_USER* A_0, uint A_1)
    {
        // Runs teardown through yqf, then releases the 8-byte object only when bit 0 of the flags
        // is set. The pointer is returned either way.
        yqf(A_0);
        if ((A_1 & 1u) != 0u)
        {
            delete((void*)A_0, 8u);
        }
        void* result = (void*)A_0;
        return result;
    }


    internal unsafe static EVENT_ADDRESS* AssignAddress(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        CopyAddress(A_0, A_1);
        EVENT_ADDRESS* result = A_0;
        return result;
    }


    internal unsafe static EVENT_ADDRESS* AssignAddress(EVENT_ADDRESS* A_0, sbyte* A_1)
    {
        lvg(A_0, A_1);
        EVENT_ADDRESS* result = A_0;
        return result;
    }


    internal unsafe static EVENT_ADDRESS* AssignAddress(EVENT_ADDRESS* A_0, NativeBlockKt* A_1)
    {
        lvg(A_0, ypu((AtlStringBuffer*)A_1));
        EVENT_ADDRESS* result = A_0;
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsAddressLess(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        int result;
        // The address comparisons all compare the strings at offset 4 with ypo and differ only in
        // the test on its sign: below zero for less, above zero for greater, zero for equal.
        if (ypo((NativeBlockKt*)((byte*)(int)A_0 + 4), ypu((AtlStringBuffer*)((byte*)(int)A_1 + 4))) < 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsAddressGreater(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        int result;
        if (ypo((NativeBlockKt*)((byte*)(int)A_0 + 4), ypu((AtlStringBuffer*)((byte*)(int)A_1 + 4))) > 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsAddressEqual(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        int result;
        if (ypo((NativeBlockKt*)((byte*)(int)A_0 + 4), ypu((AtlStringBuffer*)((byte*)(int)A_1 + 4))) == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsAddressNotEqual(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        int result;
        if (ypo((NativeBlockKt*)((byte*)(int)A_0 + 4), ypu((AtlStringBuffer*)((byte*)(int)A_1 + 4))) != 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }


    internal unsafe static void CopyAddress(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        // Copying an address copies only the string at offset 4.
        ypp((NativeBlockKt*)((byte*)(int)A_0 + 4), (NativeBlockKt*)((byte*)(int)A_1 + 4));
    }


    internal unsafe static sbyte* GetAddressString(EVENT_ADDRESS* A_0)
    {
        sbyte* result = ypu((AtlStringBuffer*)((byte*)(int)A_0 + 4));
        return result;
    }


    internal unsafe static void DestroyAddressString(EVENT_ADDRESS* A_0)
    {
        ypt((AtlStringBuffer*)((byte*)(int)A_0 + 4));
    }


    internal unsafe static void SetAddress(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        CopyAddress(A_0, A_1);
    }


    internal unsafe static int CompareAddress(EVENT_ADDRESS* A_0, EVENT_ADDRESS* A_1)
    {
        int result = ypo((NativeBlockKt*)((byte*)(int)A_0 + 4), ypu((AtlStringBuffer*)((byte*)(int)A_1 + 4)));
        return result;
    }


    internal unsafe static int CompareAddress(EVENT_ADDRESS* A_0, NativeBlockKt* A_1)
    {
        int result = ypo((NativeBlockKt*)((byte*)(int)A_0 + 4), ypu((AtlStringBuffer*)A_1));
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsAddressEmpty(EVENT_ADDRESS* A_0)
    {
        bool result = yps((AtlStringBuffer*)((byte*)(int)A_0 + 4));
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsAddressSlash(EVENT_ADDRESS* A_0)
    {
        int result;
        // Checks emptiness first, so character 0 is read only from a non-empty string. The result
        // is true only when that first character is 47, the '/' character.
        if (!yps((AtlStringBuffer*)((byte*)(int)A_0 + 4)) && ypv((AtlStringBuffer*)((byte*)(int)A_0 + 4), 0) == 47)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }


    internal unsafe static void* DeleteAddress(EVENT_ADDRESS* A_0, uint A_1)
    {
        ypw(A_0);
        if ((A_1 & 1u) != 0u)
        {
            // The address object is freed as 8 bytes; the server delete path below uses 280 bytes.
            delete((void*)A_0, 8u);
        }
        void* result = (void*)A_0;
        return result;
    }


    internal unsafe static la* InitListBase(la* A_0)
    {
        InitListNode((lb*)A_0);
        return A_0;
    }


    internal unsafe static lb* InitListNode(lb* A_0)
    {
        *(int*)A_0 = 0;
        *(int*)((byte*)(int)A_0 + 4) = 0;
        return A_0;
    }


    internal unsafe static EVENT* AssignEvent(EVENT* A_0, EVENT* A_1)
    {
        yqb(A_0, A_1);
        EVENT* result = A_0;
        return result;
    }


    internal unsafe static void SetEventOn(EVENT* A_0, [MarshalAs(UnmanagedType.U1)] bool on)
    {
        *(bool*)((byte*)(int)A_0 + 124) = on;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEventOn(EVENT* A_0)
    {
        bool result = *((byte*)(int)A_0 + 124) != 0;
        return result;
    }


    internal unsafe static uint GetPoolCount(EVENT_CLIENT_PROCESS_POOL* A_0)
    {
        // The process pool reports no entries here: the count is always 0.
        uint result = 0u;
        return result;
    }


    internal unsafe static EVENT_SERVER* GetServerInstance()
    {
        // Returns the static lmr, so every caller shares the same server object.
        EVENT_SERVER* result = lmr;
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsServerIdle(EVENT_SERVER* A_0)
    {
        int result;
        // The server counts as idle when ypn reports false for the buffer at offset 8.
        if (!ypn((AtlStringCharBuffer*)((byte*)(int)A_0 + 8)))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsServerRunning(EVENT_SERVER* A_0)
    {
        // The running flag is the byte at offset 92.
        bool result = *((byte*)(int)A_0 + 92) != 0;
        return result;
    }


    internal unsafe static void StopServer(EVENT_SERVER* A_0)
    {
        try
        {
            // Passes true to lvy; any exception it raises reaches the caller unchanged.
            lvy(A_0, true);
        }
        catch
        {
            throw;
        }
    }


    internal unsafe static void* DeleteServer(EVENT_SERVER* A_0, uint A_1)
    {
        yqc(A_0);
        if ((A_1 & 1u) != 0u)
        {
            delete((void*)A_0, 280u);
        }
        void* result = (void*)A_0;
        return result;
    }


    internal unsafe static void DestroyLc(lc* A_0)
    {
        lyj((mn*)A_0);
    }


    internal unsafe static void DestroyLd(ld* A_0)
    {
        lyh((mm*)A_0);
    }


    internal unsafe static void DestroyLe(le* A_0)
    {
        lyl((mo*)A_0);
    }


    internal unsafe static void DestroyRuntimeError(runtime_error* A_0)
    {
        lmx((exception*)A_0);
    }


    internal unsafe static void DestroyRangeError(range_error* A_0)
    {
        // Teardown of runtime_error subclasses chains upward: ios failure goes to system_error,
        // then to _System_error, then to runtime_error, and finally to lmx.
        DestroyRuntimeError((runtime_error*)A_0);
    }


    internal unsafe static void DestroySystemErrorBase(_System_error* A_0)
    {
        DestroyRuntimeError((runtime_error*)A_0);
    }


    internal unsafe static void DestroySystemError(system_error* A_0)
    {
        DestroySystemErrorBase((_System_error*)A_0);
    }


    internal unsafe static void DestroyIosFailure(ios_base.failure* A_0)
    {
        DestroySystemError((system_error*)A_0);
    }


    internal unsafe static void SetReleaseDate(ReleaseTracker* A_0, int network_id, long date)
    {
        // The tracker is held as a GCHandle in the field at offset 12 of the release tracker
        // structure.
        IBroadcastReleaseTracker tracker = GetReleaseTracker((lm*)((byte*)(int)A_0 + 12));
        // The value is read as a Windows file time (100-nanosecond ticks since 1601 UTC) and
        // converted to local time. Negative or out-of-range values make FromFileTime throw
        // ArgumentOutOfRangeException.
        DateTime dateTime = DateTime.FromFileTime(date);
        tracker.SetDate(network_id, dateTime);
    }


    internal unsafe static void DestroyPosition(Position* A_0)
    {
        DestroyBroadcast((Broadcast*)A_0);
    }


    internal unsafe static Position* AssignPosition(Position* A_0, Position* _Op)
    {
        AssignBroadcast((Broadcast*)A_0, (Broadcast*)_Op);
        return A_0;
    }


    internal unsafe static Broadcast* AssignBroadcast(Broadcast* A_0, Broadcast* _Op)
    {
        *(int*)A_0 = *(int*)_Op;
        *(int*)((byte*)(int)A_0 + 4) = *(int*)((byte*)(int)_Op + 4);
        // Copies the two header words directly, then assigns the string at offset 8 with aalj;
        // AssignBroadcastCopy does the same but uses lze for the string.
        aalj((NativeString*)((byte*)(int)A_0 + 8), (NativeString*)((byte*)(int)_Op + 8));
        return A_0;
    }


    internal unsafe static IBroadcastDataManager GetBroadcastDataManager(Manager* A_0)
    {
        // The Manager pointer is not used. The service is looked up by interface type through the
        // plugin manager's composite import, so a null result means no provider was found, and an
        // object of another type makes the cast throw.
        IBroadcastDataManager iBroadcastDataManager = null;
        Type typeFromHandle = typeof(IBroadcastDataManager);
        iBroadcastDataManager = (IBroadcastDataManager)Solrovan.SolrovanEnvironment.PluginManagerImpl.CompositeImport(typeFromHandle);
        IBroadcastDataManager result = iBroadcastDataManager;
        return result;
    }


    internal unsafe static void ShowBroadcastEditor(Manager* A_0, int owner_window, int network_id)
    {
        try
        {
            IBroadcastDataManager bDM = null;
            bDM = GetBroadcastDataManager(A_0);
            // With no data manager, the editor is not shown and the call returns without any
            // error.
            if ((object)bDM == null)
            {
                return;
            }
            // The owner window arrives as a 32-bit integer and is wrapped as a handle for the
            // managed API.
            IntPtr ownerWindowHandle = new IntPtr(owner_window);
            bDM.ShowBroadcastEditor(ownerWindowHandle, network_id);
        }
        catch
        {
            throw;
        }
    }


    internal unsafe static Broadcast* AssignBroadcastCopy(Broadcast* A_0, Broadcast* _Right)
    {
        *(int*)A_0 = *(int*)_Right;
        *(int*)((byte*)(int)A_0 + 4) = *(int*)((byte*)(int)_Right + 4);
        lze((NativeString*)((byte*)(int)A_0 + 8), (NativeString*)((byte*)(int)_Right + 8));
        Broadcast* result = A_0;
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool RefreshBroadcasts(Manager* A_0)
    {
        IBroadcastDataManager bDM = null;
        bDM = GetBroadcastDataManager(A_0);
        bool result;
        // Reports false when no data manager is available; otherwise it returns the result of the
        // cache refresh.
        if ((object)bDM != null)
        {
            bool value = bDM.RefreshBroadcastCache();
            result = value;
        }
        else
        {
            result = false;
        }
        return result;
    }


    [SecuritySafeCritical]
    internal unsafe static IBroadcastReleaseTracker GetReleaseTracker(lm* A_0)
    {
        // The field holds a GCHandle as a 32-bit integer; it is turned back into a handle, and its
        // target is cast to the tracker interface.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)A_0);
        IBroadcastReleaseTracker result = (IBroadcastReleaseTracker)gCHandle.Target;
        return result;
    }


    [SecuritySafeCritical]
    internal unsafe static IBroadcastReleaseTracker GetReleaseTrackerAlt(lm* A_0)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)A_0);
        IBroadcastReleaseTracker result = (IBroadcastReleaseTracker)gCHandle.Target;
        return result;
    }


    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static lm* SetReleaseTracker(lm* A_0, IBroadcastReleaseTracker t)
    {
        lm* result;
        // Replaces the target of the existing handle, so AllocateReleaseTrackerHandle must have
        // run first.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)A_0);
        gCHandle.Target = t;
        result = A_0;
        return result;
    }


    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeReleaseTrackerHandle(lm* A_0)
    {
        ((GCHandle)new IntPtr(*(int*)A_0)).Free();
        *(int*)A_0 = 0;
    }


    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static lm* AllocateReleaseTrackerHandle(lm* A_0)
    {
        // Allocates a normal handle with a null target, to be filled in later by
        // SetReleaseTracker. ToInt32 throws OverflowException if the handle value does not fit in
        // 32 bits.
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)A_0 = value.ToInt32();
        return A_0;
    }


    [SecuritySafeCritical]
    internal unsafe static EventHandler GetEventHandler(ln* A_0)
    {
        // Same pattern as the tracker handle: the integer field is turned back into a GCHandle,
        // and its target is cast to EventHandler.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)A_0);
        EventHandler result = (EventHandler)gCHandle.Target;
        return result;
    }


    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeEventHandlerHandle(ln* A_0)
    {
        ((GCHandle)new IntPtr(*(int*)A_0)).Free();
        *(int*)A_0 = 0;
    }
}
