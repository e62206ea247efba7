/*
 * Keeps managed objects reachable from native-layout structs by storing GCHandle values in their
 * ptr field. It also wraps native destroy, construct, allocate and release routines behind typed
 * helpers. Handle slots follow a fixed order: an Alloc helper fills ptr, Get and Set helpers read
 * or replace the target, and a Free helper releases the handle and nulls ptr. Delete helpers run a
 * clear routine first and free storage only when bit 0 of the flags is set, and most item Destroy
 * helpers call them with flags 0. Pointer and dct sequences grow through a first/last range that
 * tracks what has been built. The plugin entry points drive PluginManager through start-up and
 * shutdown, each reporting true.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;

internal partial class Module1
{
	/// <summary>
	/// Reads the ImScheduled held by the GCHandle in ptr, and returns null for an empty handle. ptr
	/// must hold a live handle, because converting a zero IntPtr to GCHandle throws
	/// InvalidOperationException.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ImScheduled GetScheduledTarget(ddl* _Pthis)
	{
		ImScheduled result;
		GCHandle target =
			(GCHandle)(IntPtr)_Pthis->ptr;
		result = (ImScheduled)(target.Target);
		return result;
	}
	/// <summary>
	/// Copies the object held by _Pthis into the handle already stored in _Pnew, so both handles
	/// then keep the same object alive. Nothing is allocated here, so _Pnew-&gt;ptr must already
	/// hold a live handle, for example from AllocEmptyHandle.
	/// </summary>
	internal static unsafe ddl* SetScheduledTarget(ddl* _Pnew, ddl* _Pthis)
	{
		ImScheduled value;
		value = GetScheduledTarget(_Pthis);
	    {
	        GCHandle target = (GCHandle)(IntPtr)_Pnew->ptr;
	        target.Target = value;
	    }
	    return _Pnew;
	}
	/// <summary>
	/// Releases the handle so its object can be collected, then nulls ptr. After this, Get helpers
	/// throw on this slot and a second Free throws too, so each Alloc pairs with one Free.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeScheduledHandle(ddl* _Ph)
	{
		GCHandle target =
			(GCHandle)(IntPtr)_Ph->ptr;
		target.Free();
		_Ph->ptr = null;
	}
	/// <summary>
	/// Gives _Pnew its own new handle to the object held by _Pthat, so the two slots can be freed
	/// independently. _Pnew-&gt;ptr is written without being read, so it should hold no live handle
	/// beforehand.
	/// </summary>
	[SpecialName]
	internal static unsafe ddl* CopyHandleTarget(ddl* _Pnew, ddl* _Pthat)
	{
		GCHandle source =
			(GCHandle)(IntPtr)_Pthat->ptr;
		IntPtr handle;
		handle = (IntPtr)GCHandle.Alloc(source.Target);
		_Pnew->ptr = handle.ToPointer();
		return _Pnew;
	}
	/// <summary>
	/// GCHandle.Alloc makes a Normal handle that keeps t alive until FreeScheduledHandle; the
	/// handle's IntPtr is stored as a raw pointer in ptr.
	/// </summary>
	internal static unsafe ddl* AllocScheduledHandle(ddl* _Pthis, ImScheduled t)
	{
		IntPtr handle;
		handle = (IntPtr)GCHandle.Alloc(t);
		_Pthis->ptr = handle.ToPointer();
		return _Pthis;
	}
	/// <summary>
	/// Allocates a handle whose target is null, so the slot is already valid for
	/// GetScheduledTarget, which returns null, and for SetScheduledTarget before any object exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ddl* AllocEmptyHandle(ddl* _Pthis)
	{
		IntPtr handle;
		handle = (IntPtr)GCHandle.Alloc(default(ImScheduled));
		_Pthis->ptr = handle.ToPointer();
		return _Pthis;
	}
	/// <summary>
	/// Same lookup as GetScheduledTarget, for dea slots; the cast throws InvalidCastException if
	/// the target is not an IEventEndPoint.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IEventEndPoint GetEndPointFromHandle(dea* _Pthis)
	{
		IEventEndPoint result;
		GCHandle target =
			(GCHandle)(IntPtr)_Pthis->ptr;
		result = (IEventEndPoint)(target.Target);
		return result;
	}
	/// <summary>
	/// Identical lookup to GetEndPointFromHandle; both read the target without changing the handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IEventEndPoint ReadEndPointHandle(dea* _Pthis)
	{
		IEventEndPoint result;
		GCHandle target =
			(GCHandle)(IntPtr)_Pthis->ptr;
		result = (IEventEndPoint)(target.Target);
		return result;
	}
	/// <summary>
	/// Replaces the target inside the existing handle instead of allocating, so the handle must be
	/// live, and the previous target is no longer kept alive by this slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe dea* SetEndPointTarget(dea* _Pthis, IEventEndPoint t)
	{
		dea* result;

	    {
	        GCHandle target =
		        (GCHandle)(IntPtr)_Pthis->ptr;
	        target.Target = t;
	    }

	    result = _Pthis;
		return result;
	}
	/// <summary>
	/// Same release rule as FreeScheduledHandle: free once, then ptr is null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeEndPointHandle(dea* _Ph)
	{
		GCHandle target = (GCHandle)(IntPtr)_Ph->ptr;
		target.Free();
		_Ph->ptr = null;
	}
	/// <summary>
	/// Empty endpoint handle, ready for SetEndPointTarget.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe dea* AllocEmptyEndPointHandle(dea* _Pthis)
	{
		IntPtr handle;
		handle = (IntPtr)GCHandle.Alloc(default(IEventEndPoint));
		_Pthis->ptr = handle.ToPointer();
		return _Pthis;
	}
	/// <summary>
	/// Reinterprets the ddw as a dhd and forwards both arguments to zmu, returning the same address
	/// for chaining.
	/// </summary>
	internal static unsafe std.ddw* ConstructWithArgs(std.ddw* _Pthis, std.dgs* _Arg1, std.dgt* _Arg2)
	{
		zmu((std.dhd*)_Pthis, _Arg1, _Arg2);
		return _Pthis;
	}
	internal static unsafe void DestroyDeqContainer(std.deq* _Pthis)
	{
		zmt((std.dhb*)_Pthis);
	}
	internal static unsafe void DestroyDerContainer(std.der* _Pthis)
	{
		zms((std.dha*)_Pthis);
	}
	internal static unsafe void DestroyDewContainer(std.dew* _Pthis)
	{
		zmr((std.dgz*)_Pthis);
	}
	/// <summary>
	/// Runs yab first; bit 0 of _Flags then decides whether the 100-byte storage is also released,
	/// so flags 0 destroys in place and flags 1 destroys and frees.
	/// </summary>
	internal static unsafe void* DeleteUserGroup(ACC_USER_GROUP* _Pthis, uint _Flags)
	{
		yab(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 100u);
		return _Pthis;
	}
	/// <summary>
	/// Bit 0 requests freeing and the value 4 chooses the route. _Flags 1 goes to FreeMemory,
	/// _Flags 5 goes to delete with 880 bytes, and _Flags 0 or 4 only run zhw.
	/// </summary>
	internal static unsafe void* DeleteDciObject(dci* _Pthis, uint _Flags)
	{
		zhw(_Pthis);
		if ((_Flags & 1) != 0)
		{
			if ((_Flags & 4) == 0) FreeMemory(_Pthis);
			else delete((void*)_Pthis, 880u);
		}
		return _Pthis;
	}
	/// <summary>
	/// Same flag handling as DeleteDciObject, with zhv as the clear step and the same 880-byte
	/// size.
	/// </summary>
	internal static unsafe void* DeleteDchObject(dch* _Pthis, uint _Flags)
	{
		zhv(_Pthis);
		if ((_Flags & 1) != 0)
		{
			if ((_Flags & 4) == 0) FreeMemory(_Pthis);
			else delete((void*)_Pthis, 880u);
		}
		return _Pthis;
	}
	internal static unsafe void DestroyDgpContainer(std.dgp* _Pthis)
	{
		zmq((std.dgy*)_Pthis);
	}
	internal static unsafe void DestroyDgqContainer(std.dgq* _Pthis)
	{
		zmp((std.dgx*)_Pthis);
	}
	/// <summary>
	/// Clears the ByteBuffer through pkg, then frees its 20 bytes only when bit 0 is set.
	/// </summary>
	internal static unsafe void* DeleteBhcObject(ByteBuffer* _Pthis, uint _Flags)
	{
		pkg(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 20u);
		return _Pthis;
	}
	/// <summary>
	/// An eu is treated as a qa at the same address, so resetting it means resetting that qa, which
	/// runs zmv on it viewed as a qz.
	/// </summary>
	internal static unsafe std.eu* ResetEuContainer(std.eu* _Pthis)
	{
		ResetQaContainer((std.qa*)_Pthis);
		return _Pthis;
	}
	internal static unsafe std.qa* ResetQaContainer(std.qa* _Pthis)
	{
		zmv((std.qz*)_Pthis);
		return _Pthis;
	}
	/// <summary>
	/// Same chain for et: it becomes a qb, and that qb is passed to zmw as an ra.
	/// </summary>
	internal static unsafe std.et* ResetEtContainer(std.et* _Pthis)
	{
		ResetQbContainer((std.qb*)_Pthis);
		return _Pthis;
	}
	internal static unsafe std.qb* ResetQbContainer(std.qb* _Pthis)
	{
		zmw((std.ra*)_Pthis);
		return _Pthis;
	}
	internal static unsafe std.ddx* ForwardDdxPointer(std.ddx* _Val)
	{
		std.ddx* result = ReturnDdxPointer(_Val);

		return result;
	}
	/// <summary>
	/// zif clears the scope; its 48 bytes are freed only when bit 0 is set.
	/// </summary>
	internal static unsafe void* DeleteRightScope(ACC_RIGHT_SCOPE* _Pthis, uint _Flags)
	{
		zif(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 48u);
		return _Pthis;
	}
	/// <summary>
	/// ClearGroupStrId clears the text field at offset 4 before the 8-byte object is optionally
	/// freed.
	/// </summary>
	internal static unsafe void* DeleteGroupStrId(GROUP_STR_ID* _Pthis, uint _Flags)
	{
		ClearGroupStrId(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 8u);
		return _Pthis;
	}
	/// <summary>
	/// Construction follows the same et to qb to ra chain as ResetEtContainer, passing both
	/// arguments through unchanged.
	/// </summary>
	internal static unsafe std.et* ConstructEtContainer(std.et* _Pthis, std.dia* _Arg1, std.dib* _Arg2)
	{
		ConstructQbContainer((std.qb*)_Pthis, _Arg1, _Arg2);
		return _Pthis;
	}
	internal static unsafe std.eu* ConstructEuContainer(std.eu* _Pthis, std.dic* _Arg1, std.did* _Arg2)
	{
		ConstructQaContainer((std.qa*)_Pthis, _Arg1, _Arg2);
		return _Pthis;
	}
	/// <summary>
	/// The NativeBlockKt field lives 4 bytes into GROUP_STR_ID; only that field is passed to ypq.
	/// </summary>
	internal static unsafe void ClearGroupStrId(GROUP_STR_ID* _Pthis)
	{
		ypq((NativeText.NativeBlockKt*)((byte*)_Pthis + 4));
	}
	internal static unsafe std.qb* ConstructQbContainer(std.qb* _Pthis, std.dia* _Arg1, std.dib* _Arg2)
	{
		zmw((std.ra*)_Pthis, _Arg1, _Arg2);
		return _Pthis;
	}
	internal static unsafe std.qa* ConstructQaContainer(std.qa* _Pthis, std.dic* _Arg1, std.did* _Arg2)
	{
		zmv((std.qz*)_Pthis, _Arg1, _Arg2);
		return _Pthis;
	}
	internal static unsafe std.dhx* ForwardDhxPointer(std.dhx* _Val)
	{
		std.dhx* result = ReturnDhxPointer(_Val);

		return result;
	}
	internal static unsafe std.dhw* ForwardDhwPointer(std.dhw* _Val)
	{
		std.dhw* result = ReturnDhwPointer(_Val);

		return result;
	}
	/// <summary>
	/// Converts an item count into bytes at 32 bytes per DATA_TREE_ITEM, the size
	/// DeleteDataTreeItem frees, so 3 items pass 96 to mdb; _Al is not used.
	/// </summary>
	internal static unsafe void DeallocDataTreeItems(std.dim* _Al, DATA_TREE_ITEM* _Ptr, uint _Count)
	{
		mdb(_Ptr, _Count * 32);
	}
	internal static unsafe std.dhr* CastToDhr(std.dir* _Arg)
	{

		return (std.dhr*)_Arg;
	}
	internal static unsafe std.dhu* CastToDhu(std.dis* _Arg)
	{
		return (std.dhu*) _Arg;
	}
	/// <summary>
	/// Each AtlStringData takes 4 bytes here, so 5 items pass 20 bytes.
	/// </summary>
	internal static unsafe void DeallocAtlItems(std.dil* _Al, NativeText.AtlStringData* _Ptr, uint _Count)
	{
		mdb(_Ptr, _Count * 4);
	}
	internal static unsafe std.dil* CastToDil(std.dit* _Arg)
	{
		return (std.dil*) _Arg;
	}
	internal static unsafe std.dim* CastToDim(std.diu* _Arg)
	{
		return (std.dim*) _Arg;
	}
	internal static unsafe NativeText.AtlStringData* ForwardAtlPointer(NativeText.AtlStringData* _Ptr)
	{
		NativeText.AtlStringData* result = _Ptr;

		return result;
	}
	internal static unsafe std.diw* ForwardDiwPointer(std.diw* _Val)
	{
		std.diw* result = _Val;

		return result;
	}
	internal static unsafe dct* ForwardDctPointer(dct* _Arg)
	{
		return _Arg;
	}
	/// <summary>
	/// ReturnDimPointer has no effect; the work is znd on the same address viewed as a diz.
	/// </summary>
	internal static unsafe std.diu* ZeroInitDiu(std.diu* _Pthis, std._Zero_then_variadic_args_t _Tag)
	{
		ReturnDimPointer((std.dim*)_Pthis);
		znd((std.diz*)_Pthis);
		return _Pthis;
	}
	/// <summary>
	/// Same pattern: ReturnAuwPointer is a no-op, and zne runs on the address viewed as a dja.
	/// </summary>
	internal static unsafe std.AuwHandle* ZeroInitAvw(std.AuwHandle* _Pthis, std._Zero_then_variadic_args_t _Tag)
	{
		ReturnAuwPointer((std.StringAllocator*)_Pthis);
		zne((std.dja*)_Pthis);
		return _Pthis;
	}
	internal static unsafe std.dcq* ForwardDcqPointer(std.dcq* _Arg)
	{
		return _Arg;
	}
	internal static unsafe std.dcr* ForwardDcrPointer(std.dcr* _Arg)
	{
		return _Arg;
	}
	internal static unsafe std.bga* ForwardBgaPointer(std.bga* _Arg)
	{
		return _Arg;
	}
	internal static unsafe REMOTE_PATH_ELEM** ForwardRemotePathElem(REMOTE_PATH_ELEM** _Arg)
	{
		return _Arg;
	}
	internal static unsafe DBE_RADIO** ForwardDbeRadio(DBE_RADIO** _Arg)
	{
		return _Arg;
	}
	internal static unsafe CBookMark** ForwardBookMark(CBookMark** _Arg)
	{
		return _Arg;
	}
	internal static unsafe CTrack** ForwardTrack(CTrack** _Arg)
	{
		return _Arg;
	}
	internal static unsafe RMT_ELEM** ForwardRmtElem(RMT_ELEM** _Arg)
	{
		return _Arg;
	}
	internal static unsafe std.ddx* ReturnDdxPointer(std.ddx* _Val)
	{
		return _Val;
	}
	/// <summary>
	/// Walks the half-open range [_First, _Last) one element at a time, so an empty range does
	/// nothing; each element goes to DestroyAtlItem, which passes flags 0 to zgk.
	/// </summary>
	internal static unsafe void DestroyAtlRange(NativeText.AtlStringData* _First, NativeText.AtlStringData* _Last, std.dil* _Al)
	{
		for(; _First != _Last; _First += 1) DestroyAtlItem(_Al, ReturnAtlPointer(_First));
	}
	internal static unsafe std.dgt* ForwardDgtPointer(std.dgt* _Val)
	{
		return _Val;
	}
	/// <summary>
	/// Destroys each item in place through DeleteDataTreeItem with flags 0, so the 32-byte slots
	/// are not freed here; DeallocDataTreeItems releases the block.
	/// </summary>
	internal static unsafe void DestroyDataTreeRange(DATA_TREE_ITEM* _First, DATA_TREE_ITEM* _Last, std.dim* _Al)
	{
		for(; _First != _Last; _First += 1) DestroyDataTreeItem(_Al, ReturnDataTreeItem(_First));
	}
	internal static unsafe std.dhq* ForwardDhqPointer(std.dhq* _Val)
	{
		return _Val;
	}
	internal static unsafe std.dgv* ForwardDgvPointer(std.dgv* _Val)
	{
		return _Val;
	}
	internal static unsafe std.asz* ForwardAszPointer(std.asz* _Val)
	{
		return _Val;
	}
	internal static unsafe std.dhx* ReturnDhxPointer(std.dhx* _Val)
	{
		return _Val;
	}
	internal static unsafe std.dhw* ReturnDhwPointer(std.dhw* _Val)
	{
		return _Val;
	}
	internal static unsafe std.dib* ForwardDibPointer(std.dib* _Val)
	{
		return _Val;
	}
	internal static unsafe std.did* ForwardDidPointer(std.did* _Val)
	{
		return _Val;
	}
	internal static unsafe std.dfi* ForwardDfiPointer(std.dfi* _Arg)
	{
		return _Arg;
	}
	internal static unsafe std.dfj* ForwardDfjPointer(std.dfj* _Arg)
	{
		return _Arg;
	}
	internal static unsafe std.dim* ReturnDimPointer(std.dim* _Pthis)
	{
		return _Pthis;
	}
	/// <summary>
	/// _Pthis is not used; the answer comes from znm on the two descriptions, and MarshalAs U1
	/// passes the bool to native callers as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareFieldDescriptions(std.axw* _Pthis, CFieldDescription* _Left, CFieldDescription* _Right)
	{
		bool result = znm(_Left, _Right);

		return result;
	}
	internal static unsafe std.StringAllocator* ReturnAuwPointer(std.StringAllocator* _Pthis)
	{
		return _Pthis;
	}
	internal static unsafe std.axw* CastToAxw(std.ayh* _Arg)
	{
		return (std.axw*)_Arg;
	}
	/// <summary>
	/// The only state set is _Myproxy, cleared to null.
	/// </summary>
	internal static unsafe std.ccl* ZeroInitCcl(std.ccl* _Pthis, std._Zero_then_variadic_args_t _Tag)
	{
		_Pthis->_Myproxy = null;
		return _Pthis;
	}
	internal static unsafe std.ccm* ForwardCcmPointer(std.ccm* _Arg)
	{
		return _Arg;
	}
	internal static unsafe bg.__l19.ddq* ForwardDdqPointer(bg.__l19.ddq* _Arg)
	{
		return _Arg;
	}
	internal static unsafe bg.__l19.ddr* ForwardDdrPointer(bg.__l19.ddr* _Arg)
	{
		return _Arg;
	}
	internal static unsafe TCO_COMMAND** ForwardTcoCommand(TCO_COMMAND** _Arg)
	{
		return _Arg;
	}
	internal static unsafe dct* ForwardDctValue(dct* _Arg)
	{
		return _Arg;
	}
	internal static unsafe NativeText.AtlStringData* ReturnAtlPointer(NativeText.AtlStringData* _Ptr)
	{
		return _Ptr;
	}
	internal static unsafe void DestroyAtlItem(std.dil* _Al, NativeText.AtlStringData* _Ptr)
	{
		zgk(_Ptr, 0u);
	}
	internal static unsafe DATA_TREE_ITEM* ReturnDataTreeItem(DATA_TREE_ITEM* _Ptr)
	{
		return _Ptr;
	}
	internal static unsafe void DestroyDataTreeItem(std.dim* _Al, DATA_TREE_ITEM* _Ptr)
	{
		DeleteDataTreeItem(_Ptr, 0u);
	}
	/// <summary>
	/// Returns the old *_Val and stores *_New_val in its place, leaving *_New_val unchanged. For
	/// example, *_Val = A and *_New_val = B give result A, with both locations then holding B.
	/// </summary>
	internal static unsafe std.diq* ExchangeDiqPointer(std.diq** _Val, std.diq** _New_val)
	{
		std.diq* result;
		result = *_Val;

		*_Val = *_New_val;
		return result;
	}
	internal static unsafe ACC_RESOURCE* ReturnAccResource(ACC_RESOURCE* _Val)
	{
		return _Val;
	}
	/// <summary>
	/// Flags 0 runs zib only, so the 12-byte storage is not freed.
	/// </summary>
	internal static unsafe void DestroyAccResource(std.dhr* _Al, ACC_RESOURCE* _Ptr)
	{
		DeleteAccResource(_Ptr, 0u);
	}
	/// <summary>
	/// Same exchange as ExchangeDiqPointer, for P_BLOCK pointers.
	/// </summary>
	internal static unsafe P_BLOCK* ExchangePBlock(P_BLOCK** _Val, P_BLOCK** _New_val)
	{
		P_BLOCK* result;
		result = *_Val;
	    *_Val = *_New_val;
		return result;
	}
	/// <summary>
	/// zit clears the item, then its 32 bytes are freed only for odd flags; DestroyDataTreeItem
	/// passes 0.
	/// </summary>
	internal static unsafe void* DeleteDataTreeItem(DATA_TREE_ITEM* _Pthis, uint _Flags)
	{
		zit(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 32u);
		return _Pthis;
	}
	internal static unsafe void* DeleteAccResource(ACC_RESOURCE* _Pthis, uint _Flags)
	{
		zib(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 12u);
		return _Pthis;
	}
	/// <summary>
	/// Each slot is one 4-byte pointer, so 10 commands pass 40 bytes; the TCO_COMMAND objects
	/// themselves are not touched.
	/// </summary>
	internal static unsafe void DeallocTcoCommands(std.djo* _Al, TCO_COMMAND** _Ptr, uint _Count)
	{
		mdb(_Ptr, _Count * 4);
	}
	internal static unsafe void DeallocDctItems(std.djp* _Al, dct* _Ptr, uint _Count)
	{
		mdb(_Ptr, _Count * 4);
	}
	/// <summary>
	/// 28 bytes per diq, so 2 items pass 56.
	/// </summary>
	internal static unsafe void DeallocDiqItems(std.dhr* _Al, std.diq* _Ptr, uint _Count)
	{
		mdb(_Ptr, _Count * 28);
	}
	/// <summary>
	/// 40 bytes per dgu, so 3 items pass 120.
	/// </summary>
	internal static unsafe void DeallocDguItems(std.dhu* _Al, std.dgu* _Ptr, uint _Count)
	{
		mdb(_Ptr, _Count * 40);
	}
	internal static unsafe void* DeleteDjjObject(std.djj* _Pthis, uint _Flags)
	{
		ClearDjjObject(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 8u);
		return _Pthis;
	}
	internal static unsafe void* DeleteDjkObject(std.djk* _Pthis, uint _Flags)
	{
		ClearDjkObject(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 8u);
		return _Pthis;
	}
	/// <summary>
	/// The ddr member sits at offset 4 and is handed to ReleaseDdr; the first 4 bytes are not
	/// touched by this method.
	/// </summary>
	internal static unsafe void ClearDjjObject(std.djj* _Pthis)
	{
		ReleaseDdr((bg.__l19.ddr*)((byte*)_Pthis + 4));
	}
	internal static unsafe void ClearDjkObject(std.djk* _Pthis)
	{
		ReleaseDdq((bg.__l19.ddq*)((byte*)_Pthis + 4));
	}
	internal static unsafe std.djo* CastToDjo(std.dju* _Arg)
	{
		return (std.djo*) _Arg;
	}
	/// <summary>
	/// The limit does not depend on _Al. At 4 bytes per pointer slot, 1073741823 slots need
	/// 4294967292 bytes, which still fits in a uint such as DeallocTcoCommands' Count * 4.
	/// </summary>
	internal static unsafe uint MaxDjoSize(std.djo* _Al)
	{
		uint result = 1073741823u;
		return result;
	}
	internal static unsafe std.djp* CastToDjp(std.djw* _Arg)
	{
		return (std.djp*) _Arg;
	}
	/// <summary>
	/// Same limit for 4-byte dct slots, matching DeallocDctItems' Count * 4.
	/// </summary>
	internal static unsafe uint MaxDjpSize(std.djp* _Al)
	{
		uint result = 1073741823u;
		return result;
	}
	internal static unsafe std.djo* CastToDjoAlt(std.dju* _Arg)
	{
		return (std.djo*) _Arg;
	}
	internal static unsafe std.djp* CastToDjpAlt(std.djw* _Arg)
	{
		return (std.djp*) _Arg;
	}
	/// <summary>
	/// Writes the pointer held in *_Val into the 4-byte slot _Obj; only the pointer is copied, and
	/// the TCO_COMMAND it names is shared, not duplicated.
	/// </summary>
	internal static unsafe void ConstructTcoCommand(TCO_COMMAND** _Obj, TCO_COMMAND** _Val)
	{
		*(TCO_COMMAND**)@new(4u, (void*)ReturnTcoValue(_Obj)) = *ForwardTcoCommand(_Val);
	}
	/// <summary>
	/// _Count is read through a pointer and not changed; the block comes from AllocTcoBlock.
	/// </summary>
	internal static unsafe TCO_COMMAND** AllocTcoCommands(std.djo* _Al, uint* _Count)
	{
		TCO_COMMAND** result = AllocTcoBlock(_Al, *_Count);
		return result;
	}
	internal static unsafe TCO_COMMAND** ReturnTcoPointer(TCO_COMMAND** _Ptr)
	{
		return _Ptr;
	}
	internal static unsafe void UninitCopyTcoCommand(std.djo* _Al, TCO_COMMAND** _Ptr, TCO_COMMAND** _Val)
	{
		*(TCO_COMMAND**)@new(4u, (void*)_Ptr) = *ForwardTcoCommand(_Val);
	}
	internal static unsafe TCO_COMMAND** DereferenceTcoIterator(TCO_COMMAND*** _It)
	{
		TCO_COMMAND** result;
		result = *_It;

		return result;
	}

	/// <summary>
	/// The elements are raw pointers, so nothing runs on them: the range is left untouched and the
	/// commands they point to stay alive, which means DestroyDkaRange destroys nothing.
	/// </summary>
	internal static unsafe void DestroyTcoRange(
		TCO_COMMAND** _First, TCO_COMMAND** _Last, std.djo* _Al)
	{
	}

	internal static unsafe dct* ReturnDctPointer(dct* _Ptr)
	{
		return _Ptr;
	}
	/// <summary>
	/// Builds a dct in the raw slot _Ptr by assigning from _Val through AssignDctValue.
	/// </summary>
	internal static unsafe void ConstructDctValue(std.djp* _Al, dct* _Ptr, dct* _Val)
	{
		AssignDctValue((dct*)@new(4u, (void*)_Ptr), ForwardDctValue(_Val));
	}
	internal static unsafe dct* AllocDctItems(std.djp* _Al, uint* _Count)
	{
		dct* result = AllocDctBlock(_Al, *_Count);
		return result;
	}
	internal static unsafe dct* DereferenceDctIterator(dct** _It)
	{
		dct* result = *_It;
		return result;
	}
	internal static unsafe dct* DereferenceDctIteratorAlt(dct** _It)
	{
		dct* result = *_It;
		return result;
	}
	/// <summary>
	/// Each dct in [_First, _Last) goes through DeleteDctObject with flags 0, which runs zis
	/// without freeing its 4 bytes.
	/// </summary>
	internal static unsafe void DestroyDctRange(dct* _First, dct* _Last, std.djp* _Al)
	{
		for(; _First != _Last; _First += 1) DestroyDctItem(_Al, ReturnDctPointer(_First));
	}
	/// <summary>
	/// Destroying a slot that holds a diq pointer does nothing to the object it points to.
	/// </summary>
	internal static unsafe void NoOpDiqDestroy(std.diq** _Obj)
	{
	}
	internal static unsafe std.dgu* ExchangeDguPointer(std.dgu** _Val, std.dgu** _New_val)
	{
		std.dgu* result = *_Val;

	    *_Val = *_New_val;
		return result;
	}
	internal static unsafe void NoOpDguDestroy(std.dgu** _Obj)
	{
	}


	internal static unsafe bg.__l19.ddr* ReturnDdrPointer(bg.__l19.ddr* _Val)
	{
		return _Val;
	}
	internal static unsafe P_ELEM* ReturnPElem(P_ELEM* _Arg)
	{
		return _Arg;
	}


	/// <summary>
	/// All three arguments go straight to TryWriteValue, and its result is returned as a one-byte
	/// bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InvokeDdrComparison(bg.__l19.ddr* _Obj, P_ELEM* _Arg1, Value* _Arg2)
	{
		bool result = TryWriteValue(_Obj, _Arg1, _Arg2);

		return result;
	}


	internal static unsafe bg.__l19.ddq* ReturnDdqPointer(bg.__l19.ddq* _Val)
	{
		return _Val;
	}
	internal static unsafe P_ELEM* ReturnPElemAlt(P_ELEM* _Arg)
	{
		return _Arg;
	}
	/// <summary>
	/// Both dct values are viewed as RefPtr and passed to ziq; the left side is returned for
	/// chaining.
	/// </summary>
	internal static unsafe dct* AssignDctValue(dct* _Pthis, dct* _Val)
	{
		ziq((RefPtr*)_Pthis, (RefPtr*)_Val);

		return _Pthis;
	}
	/// <summary>
	/// Moving _Myfirst up to _Mylast empties the tracked range, so a later DestroyDjzRange destroys
	/// nothing and the built elements stay alive. For example, first = p and last = p+3 become
	/// first = last = p+3, and p+3 is returned.
	/// </summary>
	internal static unsafe dct* ResetDjzBegin(std.djz* _Pthis)
	{
		_Pthis->_Myfirst = _Pthis->_Mylast;
		dct* result = _Pthis->_Mylast;

		return result;
	}


	/// <summary>
	/// Destroys only the elements in [_Myfirst, _Mylast): those pushed since InitDjzRange and not
	/// yet released by ResetDjzBegin.
	/// </summary>
	internal static unsafe void DestroyDjzRange(std.djz* _Pthis)
	{
		DestroyDctRange(_Pthis->_Myfirst, _Pthis->_Mylast, _Pthis->_Al_);
	}


	/// <summary>
	/// Starts an empty range at _Dest. The push helpers build at _Mylast and then advance it, so
	/// the range covers exactly the dct values built and still owned. _Dest needs a raw slot for
	/// every push.
	/// </summary>
	internal static unsafe std.djz* InitDjzRange(std.djz* _Pthis, dct* _Dest, std.djp* _Al_)
	{
		_Pthis->_Myfirst = _Dest;
		_Pthis->_Mylast = _Dest;
		_Pthis->_Al_ = _Al_;

		return _Pthis;
	}


	/// <summary>
	/// Same release step as ResetDjzBegin, for TCO_COMMAND pointer slots.
	/// </summary>
	internal static unsafe TCO_COMMAND** ResetDkaBegin(std.dka* _Pthis)
	{
		_Pthis->_Myfirst = _Pthis->_Mylast;
		TCO_COMMAND** result = _Pthis->_Mylast;

		return result;
	}


	internal static unsafe void DestroyDkaRange(std.dka* _Pthis)
	{
		DestroyTcoRange(_Pthis->_Myfirst, _Pthis->_Mylast, _Pthis->_Al_);
	}


	internal static unsafe std.dka* InitDkaRange(std.dka* _Pthis, TCO_COMMAND** _Dest, std.djo* _Al_)
	{
		_Pthis->_Myfirst = _Dest;
		_Pthis->_Mylast = _Dest;

		_Pthis->_Al_ = _Al_;

		return _Pthis;
	}


	/// <summary>
	/// The byte size comes from ComputeByteSize4(_Count) and the memory from mgo; _Al_ is not used,
	/// and the slots are left unwritten.
	/// </summary>
	internal static unsafe TCO_COMMAND** AllocTcoBlock(std.djo* _Al_, uint _Count)
	{
		TCO_COMMAND** result = (TCO_COMMAND**)mgo(ComputeByteSize4(_Count));
		return result;
	}


	internal static unsafe dct* AllocDctBlock(std.djp* _Al_, uint _Count)
	{
		dct* result = (dct*)mgo(ComputeByteSize4(_Count));
		return result;
	}


	internal static unsafe TCO_COMMAND** ReturnTcoValue(TCO_COMMAND** _Val)
	{
		return _Val;
	}


	internal static unsafe TCO_COMMAND** ReturnTcoArg(TCO_COMMAND** _Arg)
	{
		return _Arg;
	}


	internal static unsafe TCO_COMMAND** DereferenceTcoIteratorAlt(TCO_COMMAND*** _It)
	{
		TCO_COMMAND** result = *_It;

		return result;
	}


	/// <summary>
	/// _Mylast moves only after the slot is written, so [_Myfirst, _Mylast) never includes an
	/// unwritten slot. There is no bound check, so the block must have room.
	/// </summary>
	internal static unsafe void PushBackTcoCommand(std.dka* _Pthis, TCO_COMMAND** _Arg)
	{
		TCO_COMMAND** dest;
		TCO_COMMAND** value = ReturnTcoArgAlt(_Arg);
	
	    dest = ReturnTcoPointer(_Pthis->_Mylast);
	    UninitCopyTcoArg(_Pthis->_Al_, dest, value);
		_Pthis->_Mylast = _Pthis->_Mylast + 1;
	}


	internal static unsafe dct** ReturnDctDoublePointer(dct** _Arg)
	{
		return _Arg;
	}
	/// <summary>
	/// Same order as PushBackTcoCommand, but the dct is built through aaxw via ConstructDctArg.
	/// </summary>
	internal static unsafe void PushBackDct(std.djz* _Pthis, dct* _Arg)
	{
		dct* dest;
		dct* value = ReturnDctArg(_Arg);

	    dest = ReturnDctPointer(_Pthis->_Mylast);
	    ConstructDctArg(_Pthis->_Al_, dest, value);
		_Pthis->_Mylast = _Pthis->_Mylast + 1;
	}
	/// <summary>
	/// Differs from PushBackDct only in building through ConstructDctValue, which uses
	/// AssignDctValue instead of aaxw.
	/// </summary>
	internal static unsafe void PushBackDctValue(std.djz* _Pthis, dct* _Val)
	{
		dct* dest;
		dct* value = ForwardDctValue(_Val);

	    dest = ReturnDctPointer(_Pthis->_Mylast);
	    ConstructDctValue(_Pthis->_Al_, dest, value);
		_Pthis->_Mylast = _Pthis->_Mylast + 1;
	}
	internal static unsafe void DestroyDctItem(std.djp* _Al, dct* _Ptr)
	{
		DeleteDctObject(_Ptr, 0u);
	}
	internal static unsafe ACC_RIGHT* ReturnAccRight(ACC_RIGHT* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Flags 0 runs zic only and leaves the 24 bytes allocated.
	/// </summary>
	internal static unsafe void DestroyAccRight(std.dhu* _Al, ACC_RIGHT* _Ptr)
	{
		DeleteAccRight(_Ptr, 0u);
	}

	internal static unsafe bg.__l19.ddr* ReturnDdrArg(bg.__l19.ddr* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bg.__l19.ddq* ReturnDdqArg(bg.__l19.ddq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.dio* ReturnDioPointer(std.dio* _Pthis)
	{
		return _Pthis;
	}


	/// <summary>
	/// Both ddq values are reinterpreted as AtlStringData and passed to ypm; AssignDdrRange and the
	/// two operator forms below use the same call.
	/// </summary>
	internal static unsafe bg.__l19.ddq* AssignDdqRange(bg.__l19.ddq* _This, bg.__l19.ddq* _Right)
	{
		ypm((NativeText.AtlStringData*)_This, (NativeText.AtlStringData*)_Right);
		return _This;
	}


	internal static unsafe std.din* ReturnDinPointer(std.din* _Pthis)
	{
		return _Pthis;
	}


	internal static unsafe bg.__l19.ddr* AssignDdrRange(bg.__l19.ddr* _This, bg.__l19.ddr* _Right)
	{
		ypm((NativeText.AtlStringData*)_This, (NativeText.AtlStringData*)_Right);
		return _This;
	}


	/// <summary>
	/// zis clears the dct; its 4 bytes are freed only when bit 0 is set.
	/// </summary>
	internal static unsafe void* DeleteDctObject(dct* _Pthis, uint _Flags)
	{
		zis(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 4u);
		return _Pthis;
	}


	/// <summary>
	/// zic clears the right; its 24 bytes are freed only when bit 0 is set.
	/// </summary>
	internal static unsafe void* DeleteAccRight(ACC_RIGHT* _Pthis, uint _Flags)
	{
		zic(_Pthis);
		if ((_Flags & 1) != 0) delete((void*)_Pthis, 24u);
		return _Pthis;
	}


	[SpecialName]
	internal static unsafe bg.__l19.ddr* AssignDdrOperator(bg.__l19.ddr* _Left, bg.__l19.ddr* _Right)
	{
		ypm((NativeText.AtlStringData*)_Left, (NativeText.AtlStringData*)_Right);
		return _Left;
	}


	[SpecialName]
	internal static unsafe bg.__l19.ddq* AssignDdqOperator(bg.__l19.ddq* _Left, bg.__l19.ddq* _Right)
	{
		ypm((NativeText.AtlStringData*)_Left, (NativeText.AtlStringData*)_Right);
		return _Left;
	}
	internal static unsafe TCO_COMMAND** ReturnTcoArgAlt(TCO_COMMAND** _Arg)
	{
		return _Arg;
	}


	internal static unsafe void UninitCopyTcoArg(std.djo* _Al, TCO_COMMAND** _Ptr, TCO_COMMAND** _Val)
	{
		*(TCO_COMMAND**)@new(4u, (void*)_Ptr) = *ReturnTcoArgAlt(_Val);
	}


	internal static unsafe dct* ReturnDctArg(dct* _Arg)
	{
		return _Arg;
	}


	internal static unsafe void ConstructDctArg(std.djp* _Al, dct* _Ptr, dct* _Val)
	{
		aaxw((dct*)@new(4u, (void*)_Ptr), ReturnDctArg(_Val));
	}

	/// <summary>
	/// Placement form: no memory is obtained, _Where comes back unchanged, and _Size and _Tag are
	/// ignored.
	/// </summary>
	internal static unsafe void* PlacementNew(uint _Size, void* _Where, ax.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	/// <summary>
	/// The matching placement delete does nothing, since placement construction obtained no memory.
	/// </summary>
	internal static unsafe void delete(void* _Ptr, void* _Where, ax.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// Hands a null IPluginSite to the field 4 bytes into the object, then a null IBasePlugin to
	/// the field at offset 8.
	/// </summary>
	internal static unsafe void DetachNativePlugin(NativePluginObject* _Pthis)
	{
		IBasePlugin plugin = null;
		IPluginSite site = null;

		yjo((dma*)((byte*)_Pthis + 4), site);
		yjk((dlz*)((byte*)_Pthis + 8), plugin);
	}

	/// <summary>
	/// With no m_pPlugin, the method logs an assert-type event, raises a debug assertion with the
	/// same message, and detaches nothing; otherwise the inner plugin object is detached.
	/// </summary>
	internal static unsafe void DetachWindowlessPlugin(NativeWindowlessPlugin* _Pthis)
	{

	    if (_Pthis->m_pPlugin == null)
	    {
		    DebugLog.DoDbgLog("ERR_MSG",
			    "ASSERT",
			    "D:\\Runner\\builds\\ac37d55f\\0\\developers\\solrovan\\DLLS\\CMN\\PluginManager.cpp Line:" +
			    1932 + " " + "NativeWindowlessPlugin::DetachPlugin falied. No plugin object.",
			    EVT_LOG_TYPE.EVT_LOG_TYPE_ASSERT);
		    DebugLog.Assert(false,
			    "D:\\Runner\\builds\\ac37d55f\\0\\developers\\solrovan\\DLLS\\CMN\\PluginManager.cpp Line:" +
			    1932,
			    "NativeWindowlessPlugin::DetachPlugin falied. No plugin object.");
	    }
	    else
	    {
		    DetachNativePlugin(_Pthis->m_pPlugin);
	    }
	}

	/// <summary>
	/// Each lifecycle wrapper calls one PluginManager step and then reports true as a one-byte
	/// bool; exceptions from PluginManager are not caught here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool SysPluginManagerInitializer()
	{
		PluginManager.SysInialize();
		return true;
	}

	/// <summary>
	/// Calls PluginManager.Inialize and reports true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool PluginManagerInitializer()
	{
		PluginManager.Inialize();
		return true;
	}

	/// <summary>
	/// Calls PluginManager.EndInit and reports true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool PluginsEndInit()
	{
		PluginManager.EndInit();
		return true;
	}

	/// <summary>
	/// GC.Collect forces a full collection right after Shutdown, so managed objects no longer
	/// referenced are reclaimed at this point.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool PluginsShutdown()
	{
		PluginManager.Shutdown();

		GC.Collect();
		return true;
	}

	/// <summary>
	/// No system-level shutdown step runs; the method only reports true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool SysPluginsShutdown()
	{
		return true;
	}

	/// <summary>
	/// Checks two cases in order. When zvy holds, mxc gets yra's result; otherwise, when zvz holds,
	/// zwa's result is read as a ddl, the GCHandle slot type used by GetScheduledTarget, and passed
	/// to mxc. Any other Value gives null.
	/// </summary>
	internal static unsafe object ValueToObjectDirect(Value* src)
	{
		object result;
		if (zvy(src))
		{
			result = mxc(yra(src));
		}
		else if (zvz(src))
		{
			result = mxc(*(ddl*)zwa(src));
		}
		else
		{
			result = null;
		}
		return result;
	}
}
