/*
 * Raw-memory helpers for several pointer-based containers, followed by rectangle and window
 * wrappers and three property-page methods. Every stored pointer is read and written as a 32-bit
 * int at a fixed offset. The buffer helpers share one layout: offset 0 holds the start of the
 * constructed range, offset 4 its current end, and offset 8 the allocator. The Init methods set
 * both pointers to the destination, PushBack constructs at the end and then advances it, Free
 * destroys the range from start to end, and Begin moves start up to end. Attribute property
 * records are 32 bytes: three 4-byte text handles at offsets 0, 4 and 8, then five ints. The
 * deleting-destructor methods always run teardown and release memory only when bit 0 of flags is
 * set.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// The body is empty, so FreeFormats, which passes the start, end and allocator of a format
	/// buffer here, ends up releasing nothing for that range.
	/// </summary>
	internal static unsafe void DestroyFormatRange(EXPORT_FORMAT** _First, EXPORT_FORMAT** _Last, std.ExportFormatAllocator* _Al)
	{
	}

	/// <summary>
	/// Copies one 32-byte attribute record into another and returns self, so assignments can be
	/// chained.
	/// </summary>
	internal static unsafe UserAttribProp* CopyAttribProp(UserAttribProp* self, UserAttribProp* other)
	{
		UserAttribProp* result = default;

		// The first three fields are text handles, so each one goes through AssignText rather than
		// a raw 4-byte copy.
		AssignText((NativeText.NativeBlockKt*)(UserAttribProp*)self, (NativeText.NativeBlockKt*)(UserAttribProp*)other);

		// Offsets 4 and 8 are the second and third text handles, copied the same way as the field
		// at offset 0.
		AssignText((NativeText.NativeBlockKt*)((nint)(UserAttribProp*)self + 4), (NativeText.NativeBlockKt*)((nint)(UserAttribProp*)other + 4));

		AssignText((NativeText.NativeBlockKt*)((nint)(UserAttribProp*)self + 8), (NativeText.NativeBlockKt*)((nint)(UserAttribProp*)other + 8));

		*(int*)((nint)(UserAttribProp*)self + 12) = *(int*)((nint)(UserAttribProp*)other + 12);

		*(int*)((nint)(UserAttribProp*)self + 16) = *(int*)((nint)(UserAttribProp*)other + 16);

		*(int*)((nint)(UserAttribProp*)self + 20) = *(int*)((nint)(UserAttribProp*)other + 20);

		*(int*)((nint)(UserAttribProp*)self + 24) = *(int*)((nint)(UserAttribProp*)other + 24);

		*(int*)((nint)(UserAttribProp*)self + 28) = *(int*)((nint)(UserAttribProp*)other + 28);

		// The five ints at offsets 12 to 28 are plain values and have already been copied as raw
		// 4-byte words above.
		result = (UserAttribProp*)self;

		return result;
	}

	/// <summary>
	/// Runs the record's teardown first, then frees its 32 bytes only when bit 0 of flags is set.
	/// For example, flags 1 destroys and frees, while flags 0 only destroys and leaves the memory
	/// to whoever owns it.
	/// </summary>
	internal static unsafe void* DeleteAttribProp(UserAttribProp* self, uint flags)
	{
		void* result = default;

		DestructAttribProp((UserAttribProp*)self);

		// Taking flags modulo 2 tests the low bit alone, so other bits such as 2 or 4 have no
		// effect here.
		if ((nuint)flags % 2 != 0)
		{
			delete((UserAttribProp*)self, 32U);
		}

		// The pointer is returned even after delete has released it, so a caller that passed an
		// odd flags value must not dereference the result.
		result = (UserAttribProp*)self;

		return result;
	}

	/// <summary>
	/// Both allocator assignment operators copy nothing from other and just return self.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ChanInfoAllocator* AssignAllocator(std.ChanInfoAllocator* self, std.ChanInfoAllocator* other)
	{
		return (std.ChanInfoAllocator*)self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ExportFormatAllocator* AssignHeapAllocator(std.ExportFormatAllocator* self, std.ExportFormatAllocator* other)
	{
		return (std.ExportFormatAllocator*)self;
	}

	/// <summary>
	/// These As methods return their argument unchanged, typed as the same allocator pointer.
	/// </summary>
	internal static unsafe std.ChanInfoAllocator* AsAllocator(std.ChanInfoAllocator* self)
	{
		return (std.ChanInfoAllocator*)self;
	}

	internal static unsafe std.ExportFormatAllocator* AsHeapAllocator(std.ExportFormatAllocator* self)
	{
		return (std.ExportFormatAllocator*)self;
	}

	internal static unsafe std.AllocatorProxy* AsAttribAllocator(std.AllocatorProxy* self)
	{
		return (std.AllocatorProxy*)self;
	}

	/// <summary>
	/// Converts the node count to bytes with ComputeBlockByteSize and takes that many bytes from
	/// AllocateBytes. The holder argument itself is never read.
	/// </summary>
	internal static unsafe std.BlockNode* AllocateBlocks(std.AllocatorHolder* self, uint _Count)
	{
		std.BlockNode* result = default;

		// The block allocated here is released by DeallocateBlocks or DeallocateBlockRange, which
		// both free 24 bytes per node.
		result = (std.BlockNode*)AllocateBytes(ComputeBlockByteSize(_Count));

		return result;
	}

	/// <summary>
	/// Works out a new capacity for the string from three inputs: the requested size, the current
	/// capacity and the string's maximum size.
	/// </summary>
	internal static unsafe uint ClampRequestedSize(std.NativeString* self, uint _Requested)
	{
		uint result = default;

		uint maxSize = default;
		uint capacity = default;

		maxSize = MaxStringSize((std.NativeString*)self);

		// The current capacity is read from the int at offset 20 of the string object.
		capacity = (uint)(*(int*)((nint)(std.NativeString*)self + 20));

		// The result is whatever CalculateGrowth returns for the requested size, the current
		// capacity and the limit from MaxStringSize, so any clamping happens there.
		result = CalculateGrowth((uint)_Requested, capacity, (uint)maxSize);

		return result;
	}

	/// <summary>
	/// Both release methods drop one reference through the shared base counter, whichever
	/// control-block type they are given.
	/// </summary>
	internal static unsafe void ReleaseControlBlock(std.ControlBlock* self)
	{
		DecrementRefCount((std._Ref_count_base*)self);
	}

	internal static unsafe void ReleaseSharedControl(std.SharedControlBlock* self)
	{
		DecrementRefCount((std._Ref_count_base*)self);
	}

	/// <summary>
	/// 1073741823 is 2^30 - 1, the largest count whose 4-byte size still fits in a uint: 1073741823
	/// * 4 = 4294967292. ComputeByteSize4 uses the same guard.
	/// </summary>
	internal static unsafe uint MaxElementCount(std.StringAllocator* allocator)
	{
		return 1073741823U;
	}

	/// <summary>
	/// Builds the holder in place at self.
	/// </summary>
	internal static unsafe std.AueView* ConstructOneValue(std.AueView* self, std._One_then_variadic_args_t __unnamed000, std.AllocatorHolder* _Val1)
	{
		std.AueView* result = default;

		// The result of this identity call is discarded, so _Val1 is never stored, and only
		// InitAudHolder initialises self.
		IdentityAllocBlock((std.AllocatorHolder*)_Val1);

		InitAudHolder((std.AudHolder*)(std.AueView*)self);

		result = (std.AueView*)self;

		return result;
	}

	/// <summary>
	/// Takes the zero-argument path: the same initialisation as ConstructOneValue, but with no
	/// allocator argument at all.
	/// </summary>
	internal static unsafe std.AueView* ConstructEmpty(std.AueView* self, std._Zero_then_variadic_args_t tag)
	{
		std.AueView* result = default;

		IdentityAlloc((std.AllocatorHolder*)(std.AueView*)self);

		InitAudHolder((std.AudHolder*)(std.AueView*)self);

		result = (std.AueView*)self;

		return result;
	}

	internal static unsafe uint* CopyUIntPointer(uint* _Arg)
	{
		return (uint*)_Arg;
	}

	/// <summary>
	/// These iterator ranges need no teardown, so both Destroy methods for cursors and handles are
	/// empty.
	/// </summary>
	internal static unsafe void DestroyIterators(std.AttribPropCursor* _First, std.AttribPropCursor* _Last)
	{
	}

	/// <summary>
	/// Linear search over records laid out 32 bytes apart. It returns the first record for which
	/// HasUserAttrib matches _Val, or _Last if no record matches.
	/// </summary>
	internal static unsafe UserAttribProp* FindAttribProp(UserAttribProp* _First, UserAttribProp* _Last, NativeText.NativeBlockKt* _Val)
	{
		UserAttribProp* result = default;

		while (true)
		{
			// An empty range (_First equal to _Last) breaks out at once and returns _Last without
			// calling HasUserAttrib.
			if ((nint)(UserAttribProp*)_First != (nint)(UserAttribProp*)_Last)
			{
				if (!HasUserAttrib((UserAttribProp*)_First, (NativeText.NativeBlockKt*)_Val))
				{
					// The 32-byte stride matches the record size that CopyAttribProp and
					// DeleteAttribProp use. For example, records at 0x1000, 0x1020 and 0x1040 with
					// a match on the second return 0x1020.
					_First = (UserAttribProp*)((nint)(UserAttribProp*)_First + 32);

					continue;
				}
			}

			break;
		}

		// On a match, the loop breaks before _First advances, so the matching record's own address
		// is returned.
		result = (UserAttribProp*)_First;

		return result;
	}

	/// <summary>
	/// Loads the record pointer stored at _UIt and points the cursor at it through
	/// AssignAttribPropIterator.
	/// </summary>
	internal static unsafe void SetIteratorFromPointer(std.AttribPropCursor* _It, UserAttribProp** _UIt)
	{
		UserAttribProp* current = default;

		// The identity call only passes _UIt through. The pointer itself is read as a 32-bit int
		// at that address.
		current = (UserAttribProp*)*(int*)IdentityAttribPropHandle((UserAttribProp**)_UIt);

		AssignAttribPropIterator((std.AttribPropCursor*)_It, (UserAttribProp*)current);
	}

	internal static unsafe void DestroyConstIterators(std.AttribPropHandle* _First, std.AttribPropHandle* _Last)
	{
	}

	/// <summary>
	/// Same scan and same result as FindAttribProp: the first record at or after _First that
	/// matches, or _Last.
	/// </summary>
	internal static unsafe UserAttribProp* SearchAttribProp(UserAttribProp* _First, UserAttribProp* _Last, NativeText.NativeBlockKt* _Val)
	{
		UserAttribProp* result = default;

		while (true)
		{
			if ((nint)(UserAttribProp*)_First != (nint)(UserAttribProp*)_Last)
			{
				if (!HasUserAttrib((UserAttribProp*)_First, (NativeText.NativeBlockKt*)_Val))
				{
					_First = (UserAttribProp*)((nint)(UserAttribProp*)_First + 32);

					continue;
				}
			}

			break;
		}

		result = (UserAttribProp*)_First;

		return result;
	}

	/// <summary>
	/// The const-handle variant: the handle is reinterpreted as a cursor so that the same
	/// AssignAttribPropIterator can set it.
	/// </summary>
	internal static unsafe void SetConstIteratorFromPointer(std.AttribPropHandle* _It, UserAttribProp** _UIt)
	{
		UserAttribProp* current = default;

		current = (UserAttribProp*)*(int*)IdentityAttribPropSlot((UserAttribProp**)_UIt);

		AssignAttribPropIterator((std.AttribPropCursor*)(std.AttribPropHandle*)_It, (UserAttribProp*)current);
	}

	internal static unsafe UserAttribProp* IdentityAttribProp(UserAttribProp* _Arg)
	{
		return (UserAttribProp*)_Arg;
	}

	internal static unsafe UserAttribProp* IdentityAttribPropPtr(UserAttribProp* _Arg)
	{
		return (UserAttribProp*)_Arg;
	}

	internal static unsafe std.AllocatorHolder* IdentityAllocBlock(std.AllocatorHolder* _Arg)
	{
		return (std.AllocatorHolder*)_Arg;
	}

	internal static unsafe NativeText.NativeBlockKt** IdentityValuePtr(NativeText.NativeBlockKt** _Arg)
	{
		return (NativeText.NativeBlockKt**)_Arg;
	}

	/// <summary>
	/// Loads the text pointer stored at _It. The Dereference methods further down do the same for
	/// their own element types.
	/// </summary>
	internal static unsafe NativeText.NativeBlockKt* DereferenceValue(NativeText.NativeBlockKt** _It)
	{
		NativeText.NativeBlockKt* result = default;

		result = (NativeText.NativeBlockKt*)*(int*)_It;

		return result;
	}

	/// <summary>
	/// Copies _Count text handles from _First to _Dest using AssignText, and returns _Dest advanced
	/// past the last slot written.
	/// </summary>
	internal static unsafe NativeText.NativeBlockKt* CopyValues(NativeText.NativeBlockKt* _First, uint _Count, NativeText.NativeBlockKt* _Dest)
	{
		while (true)
		{
			// When _Count is 0, nothing is written and _Dest comes back unchanged.
			if (_Count != 0)
			{
				AssignText((NativeText.NativeBlockKt*)_Dest, (NativeText.NativeBlockKt*)_First);

				_Dest = (NativeText.NativeBlockKt*)((nint)(NativeText.NativeBlockKt*)_Dest + 4);

				_First = (NativeText.NativeBlockKt*)((nint)(NativeText.NativeBlockKt*)_First + 4);

				// Each pass moves both pointers by 4 bytes, one handle. For example, a count of 3
				// returns _Dest + 12.
				_Count = unchecked(_Count - 1);

				continue;
			}

			break;
		}

		// The returned pointer marks one past the last written slot, so a caller can continue
		// filling from there.
		return (NativeText.NativeBlockKt*)_Dest;
	}

	internal static unsafe RETR_CHAN_INFO** IdentityChanInfoPtr(RETR_CHAN_INFO** _Arg)
	{
		return (RETR_CHAN_INFO**)_Arg;
	}

	internal static unsafe std.ChanInfoAllocator* IdentityAllocator(std.ChanInfoAllocator* _Arg)
	{
		return (std.ChanInfoAllocator*)_Arg;
	}

	internal static unsafe RETR_CHAN_INFO*** IdentityChanInfoPtrPtr(RETR_CHAN_INFO*** _Arg)
	{
		return (RETR_CHAN_INFO***)_Arg;
	}

	internal static unsafe EXPORT_FORMAT** IdentityFormatPtr(EXPORT_FORMAT** _Arg)
	{
		return (EXPORT_FORMAT**)_Arg;
	}

	internal static unsafe std.ExportFormatAllocator* IdentityHeapAllocator(std.ExportFormatAllocator* _Arg)
	{
		return (std.ExportFormatAllocator*)_Arg;
	}

	internal static unsafe EXPORT_FORMAT*** IdentityFormatPtrPtr(EXPORT_FORMAT*** _Arg)
	{
		return (EXPORT_FORMAT***)_Arg;
	}

	internal static unsafe std.AufHolder* IdentityAufPtr(std.AufHolder* _Arg)
	{
		return (std.AufHolder*)_Arg;
	}

	internal static unsafe std.AufHolder* IdentityAufPtrAlt(std.AufHolder* _Arg)
	{
		return (std.AufHolder*)_Arg;
	}

	internal static unsafe std._Zero_then_variadic_args_t* IdentityZeroTag(std._Zero_then_variadic_args_t* _Arg)
	{
		return (std._Zero_then_variadic_args_t*)_Arg;
	}

	internal static unsafe std.AurHolder* IdentityAur(std.AurHolder* _Arg)
	{
		return (std.AurHolder*)_Arg;
	}

	internal static unsafe NativeText.NativeBlockKt* IdentityValue(NativeText.NativeBlockKt* _Ptr)
	{
		return (NativeText.NativeBlockKt*)_Ptr;
	}

	/// <summary>
	/// The allocator argument is not used. Only the text at _Ptr is passed to DestroyText, with
	/// flags 0.
	/// </summary>
	internal static unsafe void DestroyValue(std.StringAllocator* __unnamed000, NativeText.NativeBlockKt* _Ptr)
	{
		DestroyText((NativeText.NativeBlockKt*)_Ptr, 0U);
	}

	internal static unsafe void ConstructBlockPtr(std.BlockNode** _Obj, std.BlockNode** source)
	{
		std.BlockNode** slot = default;

		std.BlockNode** value = default;

		slot = IdentityBlockSlot((std.BlockNode**)_Obj);

		value = IdentityBlockSlotAlt((std.BlockNode**)source);

		*(int*)@new(4U, (std.BlockNode**)slot) = *(int*)value;
	}

	/// <summary>
	/// Stores the pointer held at _New_val into _Val and returns the previous one. _New_val is left
	/// as it was. For example, with *_Val = A and *_New_val = B, it returns A, and both slots then
	/// hold B.
	/// </summary>
	internal static unsafe std.BlockNode* SwapBlockPtr(std.BlockNode** _Val, std.BlockNode** _New_val)
	{
		std.BlockNode* result = default;

		std.BlockNode* _Result = default;

		// The old value has to be read before the overwrite below, or the method could not return
		// it.
		_Result = (std.BlockNode*)*(int*)_Val;

		*(int*)_Val = *(int*)_New_val;

		result = _Result;

		return result;
	}

	internal static unsafe std.BlockNode** IdentityBlockPtr(std.BlockNode** _Arg)
	{
		return (std.BlockNode**)_Arg;
	}

	/// <summary>
	/// The same exchange as SwapBlockPtr, for description-node pointers.
	/// </summary>
	internal static unsafe std.DescNode* SwapDescPtr(std.DescNode** _Val, std.DescNode** _New_val)
	{
		std.DescNode* result = default;

		std.DescNode* _Result = default;

		_Result = (std.DescNode*)*(int*)_Val;

		*(int*)_Val = *(int*)_New_val;

		result = _Result;

		return result;
	}

	internal static unsafe UserAttribProp* IdentityAttribPropValue(UserAttribProp* _Ptr)
	{
		return (UserAttribProp*)_Ptr;
	}

	internal static unsafe std.AudHolder* IdentityAudPtr(std.AudHolder* _Val)
	{
		return (std.AudHolder*)_Val;
	}

	/// <summary>
	/// Converts a count of 32-byte records to bytes, refusing counts whose product would not fit in
	/// a uint.
	/// </summary>
	internal static unsafe uint ComputeByteSize32(uint _Count)
	{
		uint result = default;

		const uint maxCount = 134217727;

		// 134217727 * 32 = 4294967264, which still fits. 134217728 * 32 would wrap to 0, so larger
		// counts go to ThrowLengthError.
		if (_Count > maxCount)
		{
			ThrowLengthError();
		}

		// Any count that reaches this line passed the guard, so the product cannot overflow.
		result = _Count * 32;

		return result;
	}

	/// <summary>
	/// The count is passed by pointer and read once, then sized at 4 bytes per handle by
	/// AllocateValueBlock.
	/// </summary>
	internal static unsafe NativeText.NativeBlockKt* AllocateValues(std.StringAllocator* _Al, uint* _Count)
	{
		NativeText.NativeBlockKt* result = default;

		result = AllocateValueBlock(_Al, (uint)(*(int*)((uint*)_Count)));

		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.AuqHolder* AssignAuq(std.AuqHolder* self, std.AuqHolder* other)
	{
		return (std.AuqHolder*)self;
	}

	/// <summary>
	/// Returns the current end and moves start up to it. After this call, FreeBuffer sees an empty
	/// range and destroys nothing, so the elements constructed so far stay alive and belong to the
	/// caller.
	/// </summary>
	internal static unsafe NativeText.NativeBlockKt* BeginIterator(std.ValueBuffer* self)
	{
		NativeText.NativeBlockKt* result = default;

		NativeText.NativeBlockKt* _Result = default;

		// The end pointer at offset 4 marks one past the last element PushBackValue constructed.
		_Result = (NativeText.NativeBlockKt*)*(int*)((nint)self + 4);

		*(int*)self = *(int*)((nint)self + 4);

		result = _Result;

		return result;
	}

	/// <summary>
	/// Destroys the texts from start (offset 0) up to end (offset 4) with the allocator stored at
	/// offset 8. The memory block itself is not released here.
	/// </summary>
	internal static unsafe void FreeBuffer(std.ValueBuffer* self)
	{
		DestroyTextRange((NativeText.NativeBlockKt*)(*(int*)self), (NativeText.NativeBlockKt*)*(int*)((nint)self + 4), (std.StringAllocator*)*(int*)((nint)self + 8));
	}

	/// <summary>
	/// Start and end both begin at _Dest, so a fresh buffer holds an empty range, and FreeBuffer on
	/// it destroys nothing.
	/// </summary>
	internal static unsafe std.ValueBuffer* InitBuffer(std.ValueBuffer* self, NativeText.NativeBlockKt* _Dest, std.StringAllocator* _Al_)
	{
		*(int*)self = (int)_Dest;

		*(int*)((nint)self + 4) = (int)_Dest;

		*(int*)((nint)self + 8) = (int)_Al_;

		return (std.ValueBuffer*)self;
	}

	/// <summary>
	/// Frees 24 bytes per node. For example, a count of 1 frees 24 bytes, and a count of 3 frees
	/// 72. The allocator argument is not used.
	/// </summary>
	internal static unsafe void DeallocateBlocks(std.AllocatorHolder* _Al, std.BlockNode* _Ptr, uint _Count)
	{
		DeallocateBytes((std.BlockNode*)_Ptr, _Count * 24);
	}

	internal static unsafe std.AllocatorHolder* IdentityAlloc(std.AllocatorHolder* self)
	{
		return (std.AllocatorHolder*)self;
	}

	/// <summary>
	/// Same size rule as DeallocateBlocks, applied to description nodes.
	/// </summary>
	internal static unsafe void DeallocateDescs(std.AujBase* _Al, std.DescNode* _Ptr, uint _Count)
	{
		DeallocateBytes((std.DescNode*)_Ptr, _Count * 24);
	}

	/// <summary>
	/// Sizes the block at 4 bytes per handle through ComputeByteSize4. For example, a count of 5
	/// gives 20 bytes, and a count above 1073741823 goes to ThrowLengthError.
	/// </summary>
	internal static unsafe NativeText.NativeBlockKt* AllocateValueBlock(std.StringAllocator* self, uint _Count)
	{
		NativeText.NativeBlockKt* result = default;

		result = (NativeText.NativeBlockKt*)AllocateBytes(ComputeByteSize4((uint)_Count));

		return result;
	}

	/// <summary>
	/// These limits mirror the guards in ComputeByteSize4 and ComputeByteSize32: 1073741823 for
	/// 4-byte elements and 134217727 for 32-byte records.
	/// </summary>
	internal static unsafe uint MaxAllocatorSize(std.ChanInfoAllocator* allocator)
	{
		return 1073741823U;
	}

	internal static unsafe uint MaxHeapSize(std.ExportFormatAllocator* allocator)
	{
		return 1073741823U;
	}

	/// <summary>
	/// 134217727 is the largest count of 32-byte records whose byte size fits in a uint.
	/// </summary>
	internal static unsafe uint MaxAttribPropSize(std.AllocatorProxy* allocator)
	{
		return 134217727U;
	}

	/// <summary>
	/// These CastTo methods reinterpret the holder's address as its allocator. No field is read.
	/// </summary>
	internal static unsafe std.ChanInfoAllocator* CastToAllocator(std.AvxHandle* self)
	{
		std.ChanInfoAllocator* result = default;

		result = (std.ChanInfoAllocator*)(std.AvxHandle*)self;

		return result;
	}

	internal static unsafe std.ExportFormatAllocator* CastToHeapAllocator(std.AvyHandle* self)
	{
		std.ExportFormatAllocator* result = default;

		result = (std.ExportFormatAllocator*)(std.AvyHandle*)self;

		return result;
	}

	internal static unsafe std.AllocatorProxy* CastToAttribAllocator(std.AttribVectorHolder* self)
	{
		std.AllocatorProxy* result = default;

		result = (std.AllocatorProxy*)(std.AttribVectorHolder*)self;

		return result;
	}

	internal static unsafe UserAttribProp** IdentityAttribPropHandle(UserAttribProp** _Arg)
	{
		return (UserAttribProp**)_Arg;
	}

	internal static unsafe UserAttribProp** IdentityAttribPropSlot(UserAttribProp** _Arg)
	{
		return (UserAttribProp**)_Arg;
	}

	/// <summary>
	/// Copy-constructs a 32-byte record at _Ptr from source. The allocator argument is unused.
	/// </summary>
	internal static unsafe void ConstructAttribProp(std.AllocatorProxy* __unnamed000, UserAttribProp* _Ptr, UserAttribProp* source)
	{
		CopyConstructAttribProp((UserAttribProp*)@new(32U, (UserAttribProp*)_Ptr), (UserAttribProp*)IdentityAttribPropPtr((UserAttribProp*)source));
	}

	/// <summary>
	/// For example, *_Count = 4 asks AllocateAttribPropBlock for 4 * 32 = 128 bytes.
	/// </summary>
	internal static unsafe UserAttribProp* AllocateAttribProps(std.AllocatorProxy* _Al, uint* _Count)
	{
		UserAttribProp* result = default;

		result = AllocateAttribPropBlock(_Al, (uint)(*(int*)((uint*)_Count)));

		return result;
	}

	/// <summary>
	/// Loads the record pointer stored at _It. The Alt variant below is identical.
	/// </summary>
	internal static unsafe UserAttribProp* DereferenceAttribProp(UserAttribProp** _It)
	{
		UserAttribProp* result = default;

		result = (UserAttribProp*)*(int*)_It;

		return result;
	}

	internal static unsafe UserAttribProp* DereferenceAttribPropAlt(UserAttribProp** _It)
	{
		UserAttribProp* result = default;

		result = (UserAttribProp*)*(int*)_It;

		return result;
	}

	/// <summary>
	/// Both pointer-slot destroy methods are empty, since a stored raw pointer needs no teardown.
	/// </summary>
	internal static unsafe void DestroyBlockPtr(std.BlockNode** _Obj)
	{
	}

	internal static unsafe void DestroyDescPtr(std.DescNode** _Obj)
	{
	}

	/// <summary>
	/// Appends one text to the buffer: it constructs the text at the current end, then advances the
	/// end by 4 bytes.
	/// </summary>
	internal static unsafe void PushBackValue(std.ValueBuffer* self, NativeText.NativeBlockKt* value)
	{
		NativeText.NativeBlockKt* slot = default;

		NativeText.NativeBlockKt* forwarded = default;

		// The value passes through ForwardText before construction, so ConstructValue receives
		// what ForwardText returns rather than the raw argument.
		forwarded = ForwardText((NativeText.NativeBlockKt*)value);

		slot = IdentityValue((NativeText.NativeBlockKt*)*(int*)((nint)self + 4));

		// The allocator stored at offset 8 is passed along, but ConstructValue ignores it.
		ConstructValue((std.StringAllocator*)*(int*)((nint)self + 8), (NativeText.NativeBlockKt*)slot, (NativeText.NativeBlockKt*)forwarded);

		*(int*)((nint)self + 4) += 4;
	}

	/// <summary>
	/// Writes a copy of the channel-info pointer at source into a new 4-byte slot at _Obj. The
	/// format version at ConstructFormat does the same for format pointers.
	/// </summary>
	internal static unsafe void ConstructChanInfo(RETR_CHAN_INFO** _Obj, RETR_CHAN_INFO** source)
	{
		RETR_CHAN_INFO** slot = default;

		RETR_CHAN_INFO** value = default;

		slot = IdentityChanInfoSlot((RETR_CHAN_INFO**)_Obj);

		value = IdentityChanInfoPtr((RETR_CHAN_INFO**)source);

		*(int*)@new(4U, (RETR_CHAN_INFO**)slot) = *(int*)value;
	}

	/// <summary>
	/// Reads the count through the pointer and allocates 4 bytes per channel-info pointer via
	/// AllocateChanInfoBlock and ComputeByteSize4.
	/// </summary>
	internal static unsafe RETR_CHAN_INFO** AllocateChanInfos(std.ChanInfoAllocator* _Al, uint* _Count)
	{
		RETR_CHAN_INFO** result = default;

		result = AllocateChanInfoBlock(_Al, (uint)(*(int*)((uint*)_Count)));

		return result;
	}

	internal static unsafe RETR_CHAN_INFO** IdentityChanInfoHandle(RETR_CHAN_INFO** _Ptr)
	{
		return (RETR_CHAN_INFO**)_Ptr;
	}

	/// <summary>
	/// Uses _Ptr directly as the slot, with no identity call. The allocator argument is unused.
	/// </summary>
	internal static unsafe void ConstructChanInfoAt(std.ChanInfoAllocator* __unnamed000, RETR_CHAN_INFO** _Ptr, RETR_CHAN_INFO** source)
	{
		RETR_CHAN_INFO** slot = default;

		RETR_CHAN_INFO** value = default;

		slot = (RETR_CHAN_INFO**)_Ptr;

		value = IdentityChanInfoPtr((RETR_CHAN_INFO**)source);

		*(int*)@new(4U, (RETR_CHAN_INFO**)slot) = *(int*)value;
	}

	internal static unsafe RETR_CHAN_INFO** DereferenceChanInfo(RETR_CHAN_INFO*** _It)
	{
		RETR_CHAN_INFO** result = default;

		result = (RETR_CHAN_INFO**)*(int*)_It;

		return result;
	}

	internal static unsafe void ConstructFormat(EXPORT_FORMAT** _Obj, EXPORT_FORMAT** source)
	{
		EXPORT_FORMAT** slot = default;

		EXPORT_FORMAT** value = default;

		slot = IdentityFormatSlot((EXPORT_FORMAT**)_Obj);

		value = IdentityFormatPtr((EXPORT_FORMAT**)source);

		*(int*)@new(4U, (EXPORT_FORMAT**)slot) = *(int*)value;
	}

	internal static unsafe EXPORT_FORMAT** AllocateFormats(std.ExportFormatAllocator* _Al, uint* _Count)
	{
		EXPORT_FORMAT** result = default;

		result = AllocateFormatBlock(_Al, (uint)(*(int*)((uint*)_Count)));

		return result;
	}

	internal static unsafe EXPORT_FORMAT** IdentityFormatHandle(EXPORT_FORMAT** _Ptr)
	{
		return (EXPORT_FORMAT**)_Ptr;
	}

	internal static unsafe void ConstructFormatAt(std.ExportFormatAllocator* __unnamed000, EXPORT_FORMAT** _Ptr, EXPORT_FORMAT** source)
	{
		EXPORT_FORMAT** slot = default;

		EXPORT_FORMAT** value = default;

		slot = (EXPORT_FORMAT**)_Ptr;

		value = IdentityFormatPtr((EXPORT_FORMAT**)source);

		*(int*)@new(4U, (EXPORT_FORMAT**)slot) = *(int*)value;
	}

	internal static unsafe EXPORT_FORMAT** DereferenceFormat(EXPORT_FORMAT*** _It)
	{
		EXPORT_FORMAT** result = default;

		result = (EXPORT_FORMAT**)*(int*)_It;

		return result;
	}

	internal static unsafe std.BlockNode** IdentityBlockSlot(std.BlockNode** _Val)
	{
		return (std.BlockNode**)_Val;
	}

	internal static unsafe std.BlockNode** IdentityBlockSlotAlt(std.BlockNode** _Arg)
	{
		return (std.BlockNode**)_Arg;
	}

	internal static unsafe std.AymHolder* IdentityAymPtr(std.AymHolder* _Val)
	{
		return (std.AymHolder*)_Val;
	}

	internal static unsafe void DestroyAym(std.AllocatorHolder* __unnamed000, std.AymHolder* _Ptr)
	{
	}

	internal static unsafe std.AynHolder* IdentityAynPtr(std.AynHolder* _Val)
	{
		return (std.AynHolder*)_Val;
	}

	internal static unsafe void DeallocateAyn(std.AujBase* __unnamed000, std.AynHolder* _Ptr)
	{
		DeleteAyn((std.AynHolder*)_Ptr, 0U);
	}

	internal static unsafe UserAttribProp* IdentityAttribPropPointer(UserAttribProp* _Ptr)
	{
		return (UserAttribProp*)_Ptr;
	}

	/// <summary>
	/// Converts a count of 4-byte elements to bytes, refusing counts whose product would not fit in
	/// a uint.
	/// </summary>
	internal static uint ComputeByteSize4(uint _Count)
	{
		uint result = default;

		const uint maxCount = 1073741823;

		// 1073741823 * 4 = 4294967292 still fits. 1073741824 * 4 would wrap to 0, so it goes to
		// ThrowLengthError.
		if (_Count > maxCount)
		{
			ThrowLengthError();
		}

		result = _Count * 4;

		return result;
	}

	/// <summary>
	/// Same deleting-destructor pattern as DeleteAttribProp, but for an 8-byte object: teardown
	/// always runs, and the 8 bytes are freed only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteAyn(std.AynHolder* self, uint flags)
	{
		void* result = default;

		DestructAyn((std.AynHolder*)self);

		if ((nuint)flags % 2 != 0)
		{
			delete((std.AynHolder*)self, 8U);
		}

		result = (std.AynHolder*)self;

		return result;
	}

	/// <summary>
	/// Same release step as BeginIterator: start moves up to end, so FreeFormats afterwards covers
	/// an empty range.
	/// </summary>
	internal static unsafe EXPORT_FORMAT** BeginFormatIterator(std.FormatBuffer* self)
	{
		EXPORT_FORMAT** result = default;

		EXPORT_FORMAT** _Result = default;

		_Result = (EXPORT_FORMAT**)*(int*)((nint)self + 4);

		*(int*)self = *(int*)((nint)self + 4);

		result = _Result;

		return result;
	}

	/// <summary>
	/// Passes the start, end and allocator to DestroyFormatRange, whose empty body makes this call
	/// release nothing.
	/// </summary>
	internal static unsafe void FreeFormats(std.FormatBuffer* self)
	{
		DestroyFormatRange((EXPORT_FORMAT**)(*(int*)self), (EXPORT_FORMAT**)*(int*)((nint)self + 4), (std.ExportFormatAllocator*)*(int*)((nint)self + 8));
	}

	/// <summary>
	/// Start and end both begin at _Dest, and the allocator goes to offset 8, matching the layout
	/// InitBuffer sets up for texts.
	/// </summary>
	internal static unsafe std.FormatBuffer* InitFormatBuffer(std.FormatBuffer* self, EXPORT_FORMAT** _Dest, std.ExportFormatAllocator* _Al_)
	{
		*(int*)self = (int)_Dest;

		*(int*)((nint)self + 4) = (int)_Dest;

		*(int*)((nint)self + 8) = (int)_Al_;

		return (std.FormatBuffer*)self;
	}

	/// <summary>
	/// The release step for channel-info buffers: it returns the end and sets start equal to it.
	/// </summary>
	internal static unsafe RETR_CHAN_INFO** BeginChanInfoIterator(std.ChanInfoBuffer* self)
	{
		RETR_CHAN_INFO** result = default;

		RETR_CHAN_INFO** _Result = default;

		_Result = (RETR_CHAN_INFO**)*(int*)((nint)self + 4);

		*(int*)self = *(int*)((nint)self + 4);

		result = _Result;

		return result;
	}

	/// <summary>
	/// Destroys the channel-info range from start to end with the allocator stored at offset 8.
	/// </summary>
	internal static unsafe void FreeChanInfos(std.ChanInfoBuffer* self)
	{
		DestroyChanInfoRange((RETR_CHAN_INFO**)(*(int*)self), (RETR_CHAN_INFO**)*(int*)((nint)self + 4), (std.ChanInfoAllocator*)*(int*)((nint)self + 8));
	}

	internal static unsafe std.ChanInfoBuffer* InitChanInfoBuffer(std.ChanInfoBuffer* self, RETR_CHAN_INFO** _Dest, std.ChanInfoAllocator* _Al_)
	{
		*(int*)self = (int)_Dest;

		*(int*)((nint)self + 4) = (int)_Dest;

		*(int*)((nint)self + 8) = (int)_Al_;

		return (std.ChanInfoBuffer*)self;
	}

	/// <summary>
	/// The release step for attribute-record buffers. The returned pointer is one past the last
	/// constructed record.
	/// </summary>
	internal static unsafe UserAttribProp* BeginAttribPropIterator(std.AttribPropBuffer* self)
	{
		UserAttribProp* result = default;

		UserAttribProp* _Result = default;

		_Result = (UserAttribProp*)*(int*)((nint)self + 4);

		*(int*)self = *(int*)((nint)self + 4);

		result = _Result;

		return result;
	}

	/// <summary>
	/// Destroys the records from start to end with the allocator stored at offset 8. The range is
	/// empty after BeginAttribPropIterator.
	/// </summary>
	internal static unsafe void FreeAttribProps(std.AttribPropBuffer* self)
	{
		DestroyAttribPropRange((UserAttribProp*)(*(int*)self), (UserAttribProp*)*(int*)((nint)self + 4), (std.AllocatorProxy*)*(int*)((nint)self + 8));
	}

	internal static unsafe std.AttribPropBuffer* InitAttribPropBuffer(std.AttribPropBuffer* self, UserAttribProp* _Dest, std.AllocatorProxy* _Al_)
	{
		*(int*)self = (int)_Dest;

		*(int*)((nint)self + 4) = (int)_Dest;

		*(int*)((nint)self + 8) = (int)_Al_;

		return (std.AttribPropBuffer*)self;
	}

	/// <summary>
	/// Both pointer-block allocators size their requests at 4 bytes per element through
	/// ComputeByteSize4.
	/// </summary>
	internal static unsafe RETR_CHAN_INFO** AllocateChanInfoBlock(std.ChanInfoAllocator* self, uint _Count)
	{
		RETR_CHAN_INFO** result = default;

		result = (RETR_CHAN_INFO**)AllocateBytes(ComputeByteSize4((uint)_Count));

		return result;
	}

	internal static unsafe EXPORT_FORMAT** AllocateFormatBlock(std.ExportFormatAllocator* self, uint _Count)
	{
		EXPORT_FORMAT** result = default;

		result = (EXPORT_FORMAT**)AllocateBytes(ComputeByteSize4((uint)_Count));

		return result;
	}

	/// <summary>
	/// Uses the 32-byte guard, so counts above 134217727 go to ThrowLengthError before any
	/// allocation.
	/// </summary>
	internal static unsafe UserAttribProp* AllocateAttribPropBlock(std.AllocatorProxy* self, uint _Count)
	{
		UserAttribProp* result = default;

		result = (UserAttribProp*)AllocateBytes(ComputeByteSize32((uint)_Count));

		return result;
	}

	internal static unsafe UserAttribProp** IdentityAttribPropSlotAlt(UserAttribProp** _Arg)
	{
		return (UserAttribProp**)_Arg;
	}

	/// <summary>
	/// Copy-appends a record: CopyConstructAttribProp (through ConstructAttribPropFromArg) builds
	/// it at the end slot, then the end advances by 32.
	/// </summary>
	internal static unsafe void PushBackAttribProp(std.AttribPropBuffer* self, UserAttribProp* value)
	{
		UserAttribProp* slot = default;

		UserAttribProp* forwarded = default;

		forwarded = IdentityAttribPropArg((UserAttribProp*)value);

		slot = IdentityAttribPropAddress((UserAttribProp*)*(int*)((nint)self + 4));

		ConstructAttribPropFromArg((std.AllocatorProxy*)*(int*)((nint)self + 8), (UserAttribProp*)slot, (UserAttribProp*)forwarded);

		*(int*)((nint)self + 4) += 32;
	}

	/// <summary>
	/// Construction here goes through ConstructAttribPropAt, which calls MoveConstructAttribProp.
	/// PushBackAttribProp is the method that calls CopyConstructAttribProp.
	/// </summary>
	internal static unsafe void PushBackAttribPropCopy(std.AttribPropBuffer* self, UserAttribProp* value)
	{
		UserAttribProp* slot = default;

		UserAttribProp* forwarded = default;

		forwarded = IdentityAttribPropArgAlt((UserAttribProp*)value);

		slot = IdentityAttribPropAddress((UserAttribProp*)*(int*)((nint)self + 4));

		// The end pointer advances only after construction returns, so a record that throws while
		// being built stays outside the range that FreeAttribProps destroys.
		ConstructAttribPropAt((std.AllocatorProxy*)*(int*)((nint)self + 8), (UserAttribProp*)slot, (UserAttribProp*)forwarded);

		*(int*)((nint)self + 4) += 32;
	}

	/// <summary>
	/// Copy-constructs a text handle at _Ptr from the forwarded source. The allocator is not used.
	/// </summary>
	internal static unsafe void ConstructValue(std.StringAllocator* __unnamed000, NativeText.NativeBlockKt* _Ptr, NativeText.NativeBlockKt* source)
	{
		CopyConstructText((NativeText.NativeBlockKt*)@new(4U, (NativeText.NativeBlockKt*)_Ptr), (NativeText.NativeBlockKt*)ForwardText((NativeText.NativeBlockKt*)source));
	}

	internal static unsafe RETR_CHAN_INFO** IdentityChanInfoSlot(RETR_CHAN_INFO** _Val)
	{
		return (RETR_CHAN_INFO**)_Val;
	}

	internal static unsafe RETR_CHAN_INFO** IdentityChanInfoSlotAlt(RETR_CHAN_INFO** _Arg)
	{
		return (RETR_CHAN_INFO**)_Arg;
	}

	internal static unsafe RETR_CHAN_INFO** DereferenceChanInfoSlot(RETR_CHAN_INFO*** _Val)
	{
		RETR_CHAN_INFO** result = default;

		result = (RETR_CHAN_INFO**)*(int*)_Val;

		return result;
	}

	/// <summary>
	/// Appends one channel-info pointer at the end slot and then moves the end 4 bytes forward. The
	/// format version at PushBackFormat works the same way.
	/// </summary>
	internal static unsafe void PushBackChanInfo(std.ChanInfoBuffer* self, RETR_CHAN_INFO** value)
	{
		RETR_CHAN_INFO** slot = default;

		RETR_CHAN_INFO** forwarded = default;

		forwarded = ForwardChanInfo((RETR_CHAN_INFO**)value);

		slot = IdentityChanInfoHandle((RETR_CHAN_INFO**)*(int*)((nint)self + 4));

		ConstructChanInfoSlot((std.ChanInfoAllocator*)*(int*)((nint)self + 8), (RETR_CHAN_INFO**)slot, (RETR_CHAN_INFO**)forwarded);

		*(int*)((nint)self + 4) += 4;
	}

	internal static unsafe EXPORT_FORMAT** IdentityFormatSlot(EXPORT_FORMAT** _Val)
	{
		return (EXPORT_FORMAT**)_Val;
	}

	internal static unsafe EXPORT_FORMAT** IdentityFormatSlotAlt(EXPORT_FORMAT** _Arg)
	{
		return (EXPORT_FORMAT**)_Arg;
	}

	internal static unsafe EXPORT_FORMAT** DereferenceFormatSlot(EXPORT_FORMAT*** _Val)
	{
		EXPORT_FORMAT** result = default;

		result = (EXPORT_FORMAT**)*(int*)_Val;

		return result;
	}

	/// <summary>
	/// The format pointer is forwarded, written into the end slot by ConstructFormatSlot, and only
	/// then does the end advance.
	/// </summary>
	internal static unsafe void PushBackFormat(std.FormatBuffer* self, EXPORT_FORMAT** value)
	{
		EXPORT_FORMAT** slot = default;

		EXPORT_FORMAT** forwarded = default;

		forwarded = ForwardFormat((EXPORT_FORMAT**)value);

		slot = IdentityFormatHandle((EXPORT_FORMAT**)*(int*)((nint)self + 4));

		ConstructFormatSlot((std.ExportFormatAllocator*)*(int*)((nint)self + 8), (EXPORT_FORMAT**)slot, (EXPORT_FORMAT**)forwarded);

		*(int*)((nint)self + 4) += 4;
	}

	/// <summary>
	/// CopyAuj and AssignAuj copy nothing and return self.
	/// </summary>
	internal static unsafe std.AujBase* CopyAuj(std.AujBase* self, std.AujBase* _Al)
	{
		return (std.AujBase*)self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.AujBase* AssignAuj(std.AujBase* self, std.AujBase* other)
	{
		return (std.AujBase*)self;
	}

	internal static unsafe std.AujBase* CastToAuj(std.AujHandle* self)
	{
		std.AujBase* result = default;

		result = (std.AujBase*)(std.AujHandle*)self;

		return result;
	}

	internal static unsafe UserAttribProp* IdentityAttribPropArg(UserAttribProp* _Arg)
	{
		return (UserAttribProp*)_Arg;
	}

	/// <summary>
	/// Copy path: a 32-byte record is constructed at _Ptr by CopyConstructAttribProp.
	/// </summary>
	internal static unsafe void ConstructAttribPropFromArg(std.AllocatorProxy* __unnamed000, UserAttribProp* _Ptr, UserAttribProp* source)
	{
		CopyConstructAttribProp((UserAttribProp*)@new(32U, (UserAttribProp*)_Ptr), (UserAttribProp*)IdentityAttribPropArg((UserAttribProp*)source));
	}

	internal static unsafe UserAttribProp* IdentityAttribPropArgAlt(UserAttribProp* _Arg)
	{
		return (UserAttribProp*)_Arg;
	}

	/// <summary>
	/// Move path: a 32-byte record is constructed at _Ptr by MoveConstructAttribProp from the same
	/// kind of source pointer.
	/// </summary>
	internal static unsafe void ConstructAttribPropAt(std.AllocatorProxy* __unnamed000, UserAttribProp* _Ptr, UserAttribProp* source)
	{
		MoveConstructAttribProp((UserAttribProp*)@new(32U, (UserAttribProp*)_Ptr), (UserAttribProp*)IdentityAttribPropArgAlt((UserAttribProp*)source));
	}

	/// <summary>
	/// Writes the forwarded channel-info pointer into the slot at _Ptr. The allocator argument is
	/// unused.
	/// </summary>
	internal static unsafe void ConstructChanInfoSlot(std.ChanInfoAllocator* __unnamed000, RETR_CHAN_INFO** _Ptr, RETR_CHAN_INFO** source)
	{
		RETR_CHAN_INFO** slot = default;

		RETR_CHAN_INFO** value = default;

		slot = (RETR_CHAN_INFO**)_Ptr;

		value = ForwardChanInfo((RETR_CHAN_INFO**)source);

		*(int*)@new(4U, (RETR_CHAN_INFO**)slot) = *(int*)value;
	}

	internal static unsafe void ConstructFormatSlot(std.ExportFormatAllocator* __unnamed000, EXPORT_FORMAT** _Ptr, EXPORT_FORMAT** source)
	{
		EXPORT_FORMAT** slot = default;

		EXPORT_FORMAT** value = default;

		slot = (EXPORT_FORMAT**)_Ptr;

		value = ForwardFormat((EXPORT_FORMAT**)source);

		*(int*)@new(4U, (EXPORT_FORMAT**)slot) = *(int*)value;
	}

	internal static unsafe std.AymHolder* IdentityAymArg(std.AymHolder* _Arg)
	{
		return (std.AymHolder*)_Arg;
	}

	/// <summary>
	/// Releases the single node only if one was allocated. InitVector leaves offset 4 at zero, so a
	/// vector that never allocated skips DeallocateBlockRange.
	/// </summary>
	internal static unsafe void FreeVector(std.BlockVector* self)
	{
		// Offset 4 holds the node pointer, and offset 0 holds the allocator passed to
		// DeallocateBlockRange.
		if (*(int*)((nint)self + 4) != 0)
		{
			DeallocateBlockRange((std.AllocatorHolder*)(*(int*)self), (std.BlockNode*)*(int*)((nint)self + 4), 1U);
		}
	}

	/// <summary>
	/// Allocates exactly one node for the vector, using the allocator stored at offset 0.
	/// </summary>
	internal static unsafe void AllocateVectorStorage(std.BlockVector* self)
	{
		std.AllocatorHolder* allocator = default;

		*(int*)((nint)self + 4) = default;

		// Offset 4 was cleared just before this line, so if AllocateBlocks throws, the slot still
		// reads zero and FreeVector skips it.
		allocator = (std.AllocatorHolder*)*(int*)self;

		*(int*)((nint)self + 4) = (int)AllocateBlocks((std.AllocatorHolder*)allocator, 1U);
	}

	/// <summary>
	/// Stores the allocator at offset 0 and clears the node pointer, leaving the vector with no
	/// storage yet.
	/// </summary>
	internal static unsafe std.BlockVector* InitVector(std.BlockVector* self, std.AllocatorHolder* _Al_)
	{
		*(int*)self = (int)_Al_;

		*(int*)((nint)self + 4) = default;

		return (std.BlockVector*)self;
	}

	/// <summary>
	/// A count of 1, as FreeVector passes, frees 24 bytes.
	/// </summary>
	internal static unsafe void DeallocateBlockRange(std.AllocatorHolder* self, std.BlockNode* _Ptr, uint _Count)
	{
		DeallocateBytes((std.BlockNode*)_Ptr, _Count * 24);
	}

	internal static unsafe std.AurHolder* CastToAur(std.CompressedPair* self)
	{
		std.AurHolder* result = default;

		result = (std.AurHolder*)(std.CompressedPair*)self;

		return result;
	}

	internal static unsafe void ConstructBlockSlot(std.BlockNode** _Obj, std.BlockNode** source)
	{
		std.BlockNode** slot = default;

		std.BlockNode** value = default;

		slot = IdentityBlockSlot((std.BlockNode**)_Obj);

		value = IdentityBlockHandle((std.BlockNode**)source);

		*(int*)@new(4U, (std.BlockNode**)slot) = *(int*)value;
	}

	internal static unsafe std.AujBase* IdentityAuj(std.AujBase* _Arg)
	{
		return (std.AujBase*)_Arg;
	}

	/// <summary>
	/// Constructs the pair in place at self. Despite the name, nothing is appended.
	/// </summary>
	internal static unsafe std.CompressedPair* EmplaceBack(std.CompressedPair* self, std._One_then_variadic_args_t __unnamed000, std.AurHolder* _Val1, std._One_then_variadic_args_t* innerTag, std.AujBase* innerValue)
	{
		std.CompressedPair* result = default;

		std.AujBase* allocator = default;

		// The identity result is discarded, so _Val1 is never stored in the pair.
		IdentityAur((std.AurHolder*)_Val1);

		allocator = IdentityAuj((std.AujBase*)innerValue);

		// innerValue is forwarded as the allocator, and innerTag is read through
		// ForwardOneThenTag. Only ConstructDesc writes to self.
		ConstructDesc((std.AujHandle*)(std.CompressedPair*)self, (std._One_then_variadic_args_t)*ForwardOneThenTag((std._One_then_variadic_args_t*)innerTag), (std.AujBase*)allocator);

		result = (std.CompressedPair*)self;

		return result;
	}

	/// <summary>
	/// Replaces the block pointer at _Val with the one stored at _New_val and returns the previous
	/// block pointer.
	/// </summary>
	internal static unsafe std.BlockNode* SwapBlockVoid(std.BlockNode** _Val, void** _New_val)
	{
		std.BlockNode* result = default;

		std.BlockNode* _Result = default;

		_Result = (std.BlockNode*)*(int*)_Val;

		*(int*)_Val = *(int*)_New_val;

		result = _Result;

		return result;
	}

	/// <summary>
	/// Copies two 4-byte words, eight bytes in total, from other into self, and returns self.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.AymHolder* AssignAym(std.AymHolder* self, std.AymHolder* other)
	{
		*(int*)self = *(int*)other;

		*(int*)((nint)self + 4) = *(int*)((nint)other + 4);

		return (std.AymHolder*)self;
	}

	/// <summary>
	/// Uses the same ComputeBlockByteSize sizing as AllocateBlocks. The block is freed at 24 bytes
	/// per node by DeallocateDescs or DeallocateDescRange.
	/// </summary>
	internal static unsafe std.DescNode* AllocateDescBlock(std.AujBase* self, uint _Count)
	{
		std.DescNode* result = default;

		result = (std.DescNode*)AllocateBytes(ComputeBlockByteSize((uint)_Count));

		return result;
	}

	/// <summary>
	/// _Val1 passes through an identity call whose result is dropped. Only InitAuiHolder
	/// initialises self.
	/// </summary>
	internal static unsafe std.AujHandle* ConstructDesc(std.AujHandle* self, std._One_then_variadic_args_t __unnamed000, std.AujBase* _Val1)
	{
		std.AujHandle* result = default;

		IdentityAuj((std.AujBase*)_Val1);

		InitAuiHolder((std.AuiHolder*)(std.AujHandle*)self);

		result = (std.AujHandle*)self;

		return result;
	}

	internal static unsafe std.BlockNode** IdentityBlockHandle(std.BlockNode** _Arg)
	{
		return (std.BlockNode**)_Arg;
	}

	internal static unsafe void ConstructDescSlot(std.DescNode** _Obj, std.DescNode** source)
	{
		std.DescNode** slot = default;

		std.DescNode** value = default;

		slot = IdentityDescSlot((std.DescNode**)_Obj);

		value = IdentityDescSlotAlt((std.DescNode**)source);

		*(int*)@new(4U, (std.DescNode**)slot) = *(int*)value;
	}

	internal static unsafe std.AuiHolder* IdentityAui(std.AuiHolder* _Val)
	{
		return (std.AuiHolder*)_Val;
	}

	internal static unsafe std.DescNode** IdentityDescSlot(std.DescNode** _Val)
	{
		return (std.DescNode**)_Val;
	}

	internal static unsafe std.DescNode** IdentityDescSlotAlt(std.DescNode** _Arg)
	{
		return (std.DescNode**)_Arg;
	}

	internal static unsafe std.AynHolder* IdentityAynArg(std.AynHolder* _Arg)
	{
		return (std.AynHolder*)_Arg;
	}

	/// <summary>
	/// Frees the single description node only when offset 4 is non-zero, matching FreeVector.
	/// </summary>
	internal static unsafe void FreeVectorW(std.DescVector* self)
	{
		if (*(int*)((nint)self + 4) != 0)
		{
			DeallocateDescRange((std.AujBase*)(*(int*)self), (std.DescNode*)*(int*)((nint)self + 4), 1U);
		}
	}

	/// <summary>
	/// Offset 4 is cleared before allocation, so a failed AllocateDescBlock leaves nothing for
	/// FreeVectorW to release.
	/// </summary>
	internal static unsafe void AllocateVectorWStorage(std.DescVector* self)
	{
		std.AujBase* allocator = default;

		*(int*)((nint)self + 4) = default;

		allocator = (std.AujBase*)*(int*)self;

		*(int*)((nint)self + 4) = (int)AllocateDescBlock((std.AujBase*)allocator, 1U);
	}

	/// <summary>
	/// Stores the allocator at offset 0 and clears the node pointer at offset 4.
	/// </summary>
	internal static unsafe std.DescVector* InitVectorW(std.DescVector* self, std.AujBase* _Al_)
	{
		*(int*)self = (int)_Al_;

		*(int*)((nint)self + 4) = default;

		return (std.DescVector*)self;
	}

	internal static unsafe void DeallocateDescRange(std.AujBase* self, std.DescNode* _Ptr, uint _Count)
	{
		DeallocateBytes((std.DescNode*)_Ptr, _Count * 24);
	}

	/// <summary>
	/// Constructs an 8-byte object at _Ptr from source. Despite the name, no end pointer is
	/// advanced. The allocator argument is unused.
	/// </summary>
	internal static unsafe void PushBackAyn(std.AujBase* __unnamed000, std.AynHolder* _Ptr, std.AynHolder* source)
	{
		ConstructAyn((std.AynHolder*)@new(8U, (std.AynHolder*)_Ptr), (std.AynHolder*)IdentityAynArg((std.AynHolder*)source));
	}

	internal static unsafe void ConstructDescPtr(std.DescNode** _Obj, std.DescNode** source)
	{
		std.DescNode** slot = default;

		std.DescNode** value = default;

		slot = IdentityDescSlot((std.DescNode**)_Obj);

		value = IdentityDescPtrArg((std.DescNode**)source);

		*(int*)@new(4U, (std.DescNode**)slot) = *(int*)value;
	}

	internal static unsafe std.DescNode* SwapDescVoid(std.DescNode** _Val, void** _New_val)
	{
		std.DescNode* result = default;

		std.DescNode* _Result = default;

		_Result = (std.DescNode*)*(int*)_Val;

		*(int*)_Val = *(int*)_New_val;

		result = _Result;

		return result;
	}

	internal static unsafe std.DescNode** IdentityDescPtrArg(std.DescNode** _Arg)
	{
		return (std.DescNode**)_Arg;
	}

	/// <summary>
	/// Both PlacementNew overloads return _Where unchanged. The size and tag arguments are ignored.
	/// </summary>
	internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, NativeTextPlacement.__clr_placement_new_t __unnamed002)
	{
		return (void*)_Where;
	}

	/// <summary>
	/// Zeroes both 4-byte words at offsets 4 and 0, clearing all 8 bytes.
	/// </summary>
	internal static unsafe std.BanHolder* ZeroInitBan(std.BanHolder* self)
	{
		*(int*)((nint)self + 4) = default;

		*(int*)self = default;

		return (std.BanHolder*)self;
	}

	/// <summary>
	/// Teardown always runs, and 8 bytes are freed only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteDjinBufferA(DJinFS.DjinBufferA* self, uint flags)
	{
		void* result = default;

		DestructDjinBufferA((DJinFS.DjinBufferA*)self);

		if ((nuint)flags % 2 != 0)
		{
			delete((DJinFS.DjinBufferA*)self, 8U);
		}

		result = (DJinFS.DjinBufferA*)self;

		return result;
	}

	/// <summary>
	/// Same as DeleteDjinBufferA: teardown always runs, and 8 bytes are freed when bit 0 is set.
	/// </summary>
	internal static unsafe void* DeleteDjinBufferB(DJinFS.DjinBufferB* self, uint flags)
	{
		void* result = default;

		DestructDjinBufferB((DJinFS.DjinBufferB*)self);

		if ((nuint)flags % 2 != 0)
		{
			delete((DJinFS.DjinBufferB*)self, 8U);
		}

		result = (DJinFS.DjinBufferB*)self;

		return result;
	}

	/// <summary>
	/// The same pattern for a 4-byte object.
	/// </summary>
	internal static unsafe void* DeleteFsPointer(DJinFS.FsPointer* self, uint flags)
	{
		void* result = default;

		DestructFsPointer((DJinFS.FsPointer*)self);

		if ((nuint)flags % 2 != 0)
		{
			delete((DJinFS.FsPointer*)self, 4U);
		}

		result = (DJinFS.FsPointer*)self;

		return result;
	}

	internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, DjinFsPlacement.__clr_placement_new_t __unnamed002)
	{
		return (void*)_Where;
	}

	/// <summary>
	/// Zeroes the four ints at offsets 0, 4, 8 and 12. These line up with the Win32 RECT fields
	/// left, top, right and bottom, which AsTagRect relies on.
	/// </summary>
	internal static unsafe CRect* ZeroRect(CRect* self)
	{
		*(int*)self = default;

		*(int*)((nint)self + 4) = default;

		*(int*)((nint)self + 8) = default;

		*(int*)((nint)self + 12) = default;

		return (CRect*)self;
	}

	/// <summary>
	/// Right minus left. For example, left 10 and right 110 give 100. The result is negative if
	/// right is less than left.
	/// </summary>
	internal static unsafe int RectWidth(CRect* self)
	{
		return *(int*)((nint)self + 8) - *(int*)self;
	}

	/// <summary>
	/// Bottom minus top. For example, top 20 and bottom 70 give 50.
	/// </summary>
	internal static unsafe int RectHeight(CRect* self)
	{
		return *(int*)((nint)self + 12) - *(int*)((nint)self + 4);
	}

	/// <summary>
	/// A plain reinterpret cast, which works because the first 16 bytes already have the RECT
	/// layout.
	/// </summary>
	internal static unsafe tagRECT* AsTagRect(CRect* self)
	{
		return (tagRECT*)self;
	}

	/// <summary>
	/// SerializeObject, AssertValidObject and DumpObject are all empty, so calls to them have no
	/// effect.
	/// </summary>
	internal static unsafe void SerializeObject(CObject* self, CArchive* ar)
	{
	}

	/// <summary>
	/// Frees the pointer through unsized delete. DeleteExtenderPage uses this when bit 2 of its
	/// flags is clear.
	/// </summary>
	internal static unsafe void FreeMemory(void* p)
	{
		delete((void*)p);
	}

	internal static unsafe void AssertValidObject(CObject* self)
	{
	}

	internal static unsafe void DumpObject(CObject* self, CDumpContext* dc)
	{
	}

	/// <summary>
	/// The window handle sits as an int at offset 32 of the window object. It is passed to the
	/// Win32 GetClientRect, and that call's return value is dropped.
	/// </summary>
	internal static unsafe void GetWindowClientRect(CWnd* self, tagRECT* lpRect)
	{
		GetClientRect(*(int*)((nint)self + 32), (tagRECT*)lpRect);
	}

	internal static unsafe void ExchangeWindowData(CWnd* self, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Passing 0 to the Win32 EnableWindow disables input to the window held at offset 32.
	/// </summary>
	internal static unsafe void DisableWindow(CWnd* self)
	{
		EnableWindow(*(int*)((nint)self + 32), 0);
	}

	/// <summary>
	/// Passing 1 to EnableWindow re-enables the same window handle.
	/// </summary>
	internal static unsafe void EnableWindowHandle(CWnd* self)
	{
		EnableWindow(*(int*)((nint)self + 32), 1);
	}

	/// <summary>
	/// The template id is cut to 16 bits before use. For example, 0x10065 becomes 0x0065.
	/// </summary>
	internal static unsafe int CreateDialogFromId(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
	{
		return CreateDialogFromTemplate(self, (ushort)nIDTemplate, pParentWnd);
	}

	/// <summary>
	/// Tears the page down, then frees it only when bit 0 of flags is set. With bit 2 clear it uses
	/// FreeMemory; with bit 2 set it uses sized delete of 288 bytes. For example, flags 1 uses
	/// FreeMemory, flags 5 uses delete, and flags 0 or 4 free nothing.
	/// </summary>
	internal static unsafe void* DeleteExtenderPage(ExtenderPlugPage* self, uint flags)
	{
		void* result = default;

		DestructExtenderPage((ExtenderPlugPage*)self);

		if ((nuint)flags % 2 != 0)
		{
			// Bit 2 only matters once bit 0 has been checked, because it just picks which release
			// call is made.
			if ((flags & 4) == 0)
			{
				FreeMemory((ExtenderPlugPage*)self);
			}

			else
			{
				delete((ExtenderPlugPage*)self, 288U);
			}
		}

		result = (ExtenderPlugPage*)self;

		return result;
	}

	/// <summary>
	/// Reads the values from the GUI into the object: it returns 1 when GuiToObject reports success
	/// and 0 when it does not.
	/// </summary>
	internal static unsafe int ReadPropertyFromGui(ExtenderPlugPage* self)
	{
		int result = default;

		Solrovan.Plugins.IPropertyWnd propertyWnd = default;

		// The property window is the managed value at offset 236 of the page, and the edited
		// object is the one at offset 192. All three property methods use these same offsets.
		propertyWnd = ((Solrovan.Plugins.IPropertyWnd)ValueToObject<Solrovan.Plugins.IPropertyWnd>((Value*)((nint)self + 236)));

		// GuiToObject receives the object from offset 192, and its bool result decides the int
		// returned.
		if (!(propertyWnd).GuiToObject(ValueToObject((Value*)((nint)self + 192))))
		{
			result = 0;
		}

		else
		{
			result = 1;
		}

		return result;
	}

	/// <summary>
	/// Pushes the object at offset 192 into the property window with ObjectToGui. The from argument
	/// is not read.
	/// </summary>
	internal static unsafe void WritePropertyToGui(ExtenderPlugPage* self, uint from)
	{
		Solrovan.Plugins.IPropertyWnd propertyWnd = default;

		propertyWnd = ((Solrovan.Plugins.IPropertyWnd)ValueToObject<Solrovan.Plugins.IPropertyWnd>((Value*)((nint)self + 236)));

		(propertyWnd).ObjectToGui(ValueToObject((Value*)((nint)self + 192)));
	}

	/// <summary>
	/// Returns the result of ValidateObject for the object at offset 192, marshalled as a one-byte
	/// bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ValidatePropertyValue(ExtenderPlugPage* self)
	{
		bool result = default;

		Solrovan.Plugins.IPropertyWnd propertyWnd = default;

		propertyWnd = ((Solrovan.Plugins.IPropertyWnd)ValueToObject<Solrovan.Plugins.IPropertyWnd>((Value*)((nint)self + 236)));

		if (!(propertyWnd).ValidateObject(ValueToObject((Value*)((nint)self + 192))))
		{
			result = false;
		}

		else
		{
			result = true;
		}

		return result;
	}
}
