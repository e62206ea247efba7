/*
 * Low-level helpers over 32-bit native layouts that the module drives through raw pointers. The
 * main piece is a growable array of 8-byte element pairs, with its first, last and end pointers at
 * offsets 0, 4 and 8. An append cursor builds elements into fresh storage. Small routines handle
 * POP3 parameter and header copies, counted holders, error details, events and remote-device
 * callbacks. The teardown paths all run in one order: destroy the elements in [first, last), free
 * the whole [first, end) block, then zero or replace the pointers. Managed RemoteDevice objects
 * are kept in native state as GCHandle values in a 32-bit slot, and are resolved back when
 * parameter-change notifications arrive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Reinterprets the storage as the iterator form that SetIteratorContainer fills, so the
	/// iterator starts at node and is tied to container. The same pointer comes back so calls can
	/// chain.
	/// </summary>
	internal static unsafe std.cgy* InitIterator(std.cgy* iterator, std.cgu* node, std._Container_base0* container)
	{
		SetIteratorContainer((std.cgz*)iterator, node, container);
		return iterator;
	}

	/// <summary>
	/// Equality looks only at the element pointer in each iterator's first word. Two iterators
	/// holding the same address therefore compare equal, whichever container they came from.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreIteratorsEqual(std.cgz* left, std.cgz* _Right)
	{
		ValidateIteratorPair(left, _Right);
		int equal;
		if (*(int*)left == *(int*)_Right)
		{
			equal = 1;
		}
		else
		{
			equal = 0;
		}
		bool result = equal != 0;
		return result;
	}

	/// <summary>
	/// Moves the stored element pointer forward by one 8-byte element and returns the same
	/// iterator; for example, 0x2000 becomes 0x2008. No bound is checked, so callers must stop at
	/// the end pointer themselves.
	/// </summary>
	internal static unsafe std.cgz* AdvanceIterator(std.cgz* iterator)
	{
		*(int*)iterator = *(int*)iterator + 8;
		std.cgz* result = iterator;
		return result;
	}

	/// <summary>
	/// Returns the element address held in the iterator's first word; the element itself is not
	/// read.
	/// </summary>
	internal static unsafe std.cgu* GetIteratorTarget(std.cgz* iterator)
	{
		std.cgu* result = (std.cgu*)*(int*)iterator;
		return result;
	}

	/// <summary>
	/// Writes the element address into the first word, then passes the iterator and the container
	/// to ncz. The return value is the iterator itself.
	/// </summary>
	internal static unsafe std.cgz* SetIteratorContainer(std.cgz* iterator, std.cgu* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)iterator = (int)_Parg;
		ncz((std._Iterator_base0*)iterator, (void*)_Pvector);
		return iterator;
	}

	/// <summary>
	/// The pair's second word, at offset 4, is tested before anything is called, so an empty or
	/// moved-from pair is skipped. ReleaseHandle makes the same test but calls luf instead of lug.
	/// </summary>
	internal static unsafe void ReleaseBufferIfAllocated(std.cha* handle)
	{
		if (*(int*)((nint)handle + 4) != 0)
		{
			lug(*(int*)((nint)handle + 4));
		}
	}

	/// <summary>
	/// Both allocator getters return the vector's own address under another type, so the allocator
	/// takes no storage of its own.
	/// </summary>
	internal static unsafe std.chd* GetAllocatorProxy(std.chb* vector)
	{
		std.chd* result = CastToAllocator((std.chf*)vector);
		return result;
	}

	internal static unsafe std.chd* GetProxyAllocator(std.chb* vector)
	{
		std.chd* result = CastToAllocatorProxy((std.chf*)vector);
		return result;
	}

	/// <summary>
	/// Takes the vector back to the empty state. lnp runs on the container first. Only when storage
	/// exists are the elements in [first, last) destroyed and the whole capacity block freed.
	/// Capacity is (end - first) &gt;&gt; 3: first 0x1000 and end 0x1040 give 8 elements, which is
	/// 64 bytes freed. The pointers are zeroed afterwards, so a second call or a later resize sees
	/// an empty vector instead of freed memory.
	/// </summary>
	internal static unsafe void ReleaseVectorStorage(std.chb* vector)
	{
		std.cgu** first;
		std.chg* data;
		std.cgu** end, last;
		std.chd* allocator = GetProxyAllocator(vector);
		data = (std.chg*)vector;
		first = (std.cgu**)data;
		last = (std.cgu**)((nint)data + 4);
		end = (std.cgu**)((nint)data + 8);
		lnp((std._Container_base0*)data);
		if (*(int*)first != 0)
		{
			DestroyRange((std.cgu*)*(int*)first, (std.cgu*)*(int*)last, allocator);
			DeallocateBuffer(allocator, (std.cgu*)*(int*)first,
				(uint)(*(int*)end - *(int*)first >> 3));
			*(int*)first = 0;
			*(int*)last = 0;
			*(int*)end = 0;
		}
	}

	/// <summary>
	/// Allocator copy and assignment carry no state; each just returns the target.
	/// </summary>
	internal static unsafe std.chd* CopyAllocator(std.chd* allocator, std.chd* _Al)
	{
		std.chd* result = allocator;
		return result;
	}

	[SpecialName]
	internal static unsafe std.chd* AssignAllocator(std.chd* allocator, std.chd* other)
	{
		return allocator;
	}

	internal static unsafe void ValidateIteratorPair(std.cgz* left, std.cgz* _Right)
	{
	}

	internal static unsafe std.chd* CastToAllocator(std.chf* pair)
	{
		std.chd* result = (std.chd*)pair;
		return result;
	}

	internal static unsafe std.chd* CastToAllocatorProxy(std.chf* pair)
	{
		std.chd* result = (std.chd*)pair;
		return result;
	}

	/// <summary>
	/// Frees _Count elements of 8 bytes each through mdb. The count must be the capacity the block
	/// was allocated with, which is why callers pass (end - first) &gt;&gt; 3 rather than the size.
	/// </summary>
	internal static unsafe void DeallocateBuffer(std.chd* allocator, std.cgu* _Ptr, uint _Count)
	{
		mdb((void*)_Ptr, _Count * 8u);
	}

	internal static unsafe MdbAutoService.ServicedCategories_t* IdentityServicedCategories(
		MdbAutoService.ServicedCategories_t* _Arg)
	{
		MdbAutoService.ServicedCategories_t* result = _Arg;
		return result;
	}

	/// <summary>
	/// Both words move as raw integers, so target ends up referring to the same object and counter
	/// as _Other.
	/// </summary>
	internal static unsafe void CopyPairState(std.cha* target, std.cgu* _Other)
	{
		ReleaseHandle((std.cha*)_Other);
		*(int*)target = *(int*)_Other;
		*(int*)((nint)target + 4) = *(int*)((nint)_Other + 4);
	}

	internal static unsafe std.chg* IdentityContainerBase(std.chg* _Val)
	{
		std.chg* result = _Val;
		return result;
	}

	/// <summary>
	/// Shrinking destroys the tail and moves last back. Growing within capacity builds the new
	/// elements with vig, starting at the old last. Growing past capacity hands the whole job to
	/// vif, and an equal size changes nothing. Sizes are pointer differences shifted right by 3:
	/// with first 0x1000 and last 0x1020 the size is 4, so a resize to 2 sets last to 0x1010 and
	/// destroys elements 2 and 3.
	/// </summary>
	internal static unsafe void ResizeVector(std.chb* vector, uint _Newsize, std._Value_init_tag* _Val)
	{
		std.cgu** last;
		std.cgu* newLast;
		uint oldSize;
		std.cgu** first;
		std.chg* data;
		std.cgu* oldLast;
		std.chd* allocator = GetProxyAllocator(vector);
		data = (std.chg*)vector;
		first = (std.cgu**)data;
		last = (std.cgu**)((nint)data + 4);
		oldSize = (uint)(*(int*)last - *(int*)first >> 3);
		if (_Newsize < oldSize)
		{
			newLast = (std.cgu*)(*(int*)first + (int)(_Newsize * 8u));
			ValidateRange(vector, newLast, (std.cgu*)*(int*)last);
			DestroyRange(newLast, (std.cgu*)*(int*)last, allocator);
			*(int*)last = (int)newLast;
		}
		else if (_Newsize > oldSize)
		{
			// Uses the same formula as CurrentCapacity, (end - first) >> 3.
			uint capacity = (uint)(*(int*)((nint)data + 8) - *(int*)first >> 3);
			if (_Newsize > capacity)
			{
				vif(vector, _Newsize, _Val);
			}
			else
			{
				// The old last is saved before it is replaced, so the start of the newly built
				// range stays known; vig returns the new last.
				oldLast = (std.cgu*)*(int*)last;
				*(int*)last = (int)vig(oldLast, _Newsize - oldSize, allocator);
				ValidateRange(vector, oldLast, oldLast);
			}
		}
	}

	internal static unsafe std.chb* IdentityBuffer(std.chb* _Val)
	{
		std.chb* result = _Val;
		return result;
	}

	internal static unsafe void NoOpAllocatorMove(std.chd* _Left, std.chd* _Right)
	{
	}

	/// <summary>
	/// Both constructors leave all three pointers zero, giving an empty vector. The allocator
	/// argument is only passed through, so no storage is taken until a later reserve or resize.
	/// </summary>
	internal static unsafe std.chf* ConstructWithValue(std.chf* pair, std._One_then_variadic_args_t tag,
		std.chd* _Val1)
	{
		IdentityAllocatorArg(_Val1);
		ResetVectorPointers((std.chg*)pair);
		return pair;
	}

	internal static unsafe std.chf* ConstructEmpty(std.chf* pair, std._Zero_then_variadic_args_t tag)
	{
		AllocatorIdentity((std.chd*)pair);
		ResetVectorPointers((std.chg*)pair);
		return pair;
	}

	/// <summary>
	/// Walks [_First, _Last) in 8-byte steps and destroys each element in place. The slots are not
	/// freed, because ReleaseElement passes flags 0. Equal bounds do nothing. The loop tests only
	/// for equality, so _Last must lie a whole number of elements past _First.
	/// </summary>
	internal static unsafe void DestroyRange(std.cgu* _First, std.cgu* _Last, std.chd* _Al)
	{
		for (; (nint)_First != (nint)_Last; _First = (std.cgu*)((nint)_First + 8))
		{
			ReleaseElement(_Al, IdentityPointer(_First));
		}
	}

	/// <summary>
	/// The holder's first word points at a vector, and zero means there is nothing to release. Only
	/// that vector's contents and storage are released, through ReleaseVectorStorage.
	/// </summary>
	internal static unsafe void ReleaseVectorIfAllocated(std.chh* holder)
	{
		if (*(int*)holder != 0)
		{
			ReleaseVectorStorage((std.chb*)*(int*)holder);
		}
	}

	internal static unsafe void SwapHandles(std.cgu* target, std.cgu* _Other)
	{
		SwapContainers((std.cha*)target, (std.cha*)_Other);
	}

	internal static unsafe void ReleaseHandle(std.cha* handle)
	{
		if (*(int*)((nint)handle + 4) != 0)
		{
			luf(*(int*)((nint)handle + 4));
		}
	}

	/// <summary>
	/// Zeroes first, last and end; the release routines here read a zero first as "no storage".
	/// </summary>
	internal static unsafe std.chg* ResetVectorPointers(std.chg* data)
	{
		*(int*)data = 0;
		*(int*)((nint)data + 4) = 0;
		*(int*)((nint)data + 8) = 0;
		return data;
	}

	internal static unsafe void ValidateRange(std.chb* vector, std.cgu* first, std.cgu* last)
	{
	}

	/// <summary>
	/// Makes two checks in order. A request above the vib limit calls vhy. Only a request above the
	/// current capacity then calls vhz, so asking for no more than is already held never
	/// reallocates.
	/// </summary>
	internal static unsafe void ReserveCapacity(std.chb* vector, uint _Newcapacity)
	{
		if (_Newcapacity > vib(vector))
		{
			vhy();
		}

		if (_Newcapacity > CurrentCapacity(vector))
		{
			vhz(vector, _Newcapacity);
		}
	}

	/// <summary>
	/// Discards every element and the old block, then requests fresh capacity; nothing in the
	/// vector survives.
	/// </summary>
	internal static unsafe void ClearAndResize(std.chb* vector, uint _Newsize)
	{
		std.cgu** first;
		std.chg* data;
		std.cgu** end, last;
		std.chd* allocator = GetProxyAllocator(vector);
		data = (std.chg*)vector;
		first = (std.cgu**)data;
		last = (std.cgu**)((nint)data + 4);
		end = (std.cgu**)((nint)data + 8);
		if (_Newsize > vib(vector))
		{
			vhy();
		}

		// Computed before the pointers are zeroed, because GrowthCapacity reads the current
		// capacity from them. After zeroing it would see 0 and simply return _Newsize.
		uint newCapacity = GrowthCapacity(vector, _Newsize);
		if (*(int*)first != 0)
		{
			DestroyRange((std.cgu*)*(int*)first, (std.cgu*)*(int*)last, allocator);
			DeallocateBuffer(allocator, (std.cgu*)*(int*)first,
				(uint)(*(int*)end - *(int*)first >> 3));
			*(int*)first = 0;
			*(int*)last = 0;
			*(int*)end = 0;
		}

		vhz(vector, newCapacity);
	}

	internal static unsafe std.chd* AllocatorIdentity(std.chd* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// Exchanges both words of the two pairs: the CategorySettings pointer through viq, and the
	/// counter pointer at offset 4 through mrj.
	/// </summary>
	internal static unsafe void SwapContainers(std.cha* target, std.cha* _Right)
	{
		viq((MdbAutoService.CategorySettings**)target, (MdbAutoService.CategorySettings**)_Right);
		mrj((std._Ref_count_base**)((nint)target + 4), (std._Ref_count_base**)((nint)_Right + 4));
	}

	/// <summary>
	/// Grows by half the current capacity, capped at the vib limit, and never below _Newsize. With
	/// a limit of 536870911, capacity 10 grows to 15: a request for 12 gets 15 and a request for 20
	/// gets 20. The test subtracts half the capacity from the limit instead of adding, so that
	/// oldCapacity + oldCapacity/2 cannot wrap a uint. A capacity of 400000000 exceeds 536870911 -
	/// 200000000, so it gets the limit itself.
	/// </summary>
	internal static unsafe uint GrowthCapacity(std.chb* vector, uint _Newsize)
	{
		uint result;
		uint oldCapacity = CurrentCapacity(vector);
		uint grown;
		uint maxSize = vib(vector);
		if (oldCapacity > maxSize - oldCapacity / 2u)
		{
			result = maxSize;
		}
		else
		{
			grown = oldCapacity + oldCapacity / 2u;
			if (grown < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = grown;
			}
		}

		return result;
	}

	/// <summary>
	/// Capacity in elements, computed as (end - first) &gt;&gt; 3; a vector whose pointers are zero
	/// gives 0.
	/// </summary>
	internal static unsafe uint CurrentCapacity(std.chb* vector)
	{
		std.chg* data = (std.chg*)vector;
		uint result = (uint)(*(int*)((nint)data + 8) - *(int*)data >> 3);
		return result;
	}

	/// <summary>
	/// Returns a fixed bound that does not depend on the allocator. At 8 bytes per element its byte
	/// size is 4294967288, which still fits in a uint.
	/// </summary>
	internal static unsafe uint MaxSizeLimit(std.chd* allocator)
	{
		uint result = 536870911u;
		return result;
	}

	internal static unsafe std.cgu** IdentityPointerIterator(std.cgu** _Arg)
	{
		std.cgu** result = _Arg;
		return result;
	}

	internal static unsafe std.cgu* DereferenceIterator(std.cgu** _It)
	{
		std.cgu* result = (std.cgu*)*(int*)_It;
		return result;
	}

	/// <summary>
	/// Copies _Count elements forward with vhr, one 8-byte slot at a time. It returns the slot just
	/// after the last one written, and a zero count returns _Dest unchanged.
	/// </summary>
	internal static unsafe std.cgu* CopyRange(std.cgu* _First, uint _Count, std.cgu* _Dest)
	{
		for (; _Count != 0u; _Count = _Count - 1u)
		{
			vhr(_Dest, _First);
			_Dest = (std.cgu*)((nint)_Dest + 8);
			_First = (std.cgu*)((nint)_First + 8);
		}

		std.cgu* result = _Dest;
		return result;
	}

	internal static unsafe std.chd* IdentityAllocatorArg(std.chd* _Arg)
	{
		std.chd* result = _Arg;
		return result;
	}

	internal static unsafe std.cgu** IdentityPointerArg(std.cgu** _Arg)
	{
		std.cgu** result = _Arg;
		return result;
	}

	internal static unsafe std.cgu* IdentityPointer(std.cgu* _Ptr)
	{
		std.cgu* result = _Ptr;
		return result;
	}

	/// <summary>
	/// Destroys without freeing. Flags 0 keeps DeallocateElement from deleting the slot, which
	/// belongs to the vector's block.
	/// </summary>
	internal static unsafe void ReleaseElement(std.chd* allocator, std.cgu* _Ptr)
	{
		DeallocateElement(_Ptr, 0u);
	}

	/// <summary>
	/// Reads the count through the pointer as an int and passes it unchanged to AllocateBuffer.
	/// </summary>
	internal static unsafe std.cgu* AllocateElements(std.chd* _Al, uint* _Count)
	{
		std.cgu* result = AllocateBuffer(_Al, (uint)(*(int*)_Count));
		return result;
	}

	/// <summary>
	/// DisposeCategoryIter always runs on the node. Bit 1 of flags also frees the node's 8 bytes.
	/// The node pointer is returned in both cases.
	/// </summary>
	internal static unsafe void* DeallocateElement(std.cgu* node, uint flags)
	{
		DisposeCategoryIter(node);
		if ((flags & 1u) != 0u)
		{
			delete((void*)node, 8u);
		}

		void* result = (void*)node;
		return result;
	}

	/// <summary>
	/// Commits what has been built so far: the start word takes the current position. A later
	/// DestroyBuffer then covers an empty range and leaves the built elements alive. The returned
	/// position is one past the last built element.
	/// </summary>
	internal static unsafe std.cgu* AdvanceBufferPointer(std.chi* buffer)
	{
		*(int*)buffer = *(int*)((nint)buffer + 4);
		std.cgu* result = (std.cgu*)*(int*)((nint)buffer + 4);
		return result;
	}

	/// <summary>
	/// Destroys only the elements between the start word and the current word, using the allocator
	/// held in the third word.
	/// </summary>
	internal static unsafe void DestroyBuffer(std.chi* buffer)
	{
		DestroyRange((std.cgu*)*(int*)buffer, (std.cgu*)*(int*)((nint)buffer + 4),
			(std.chd*)*(int*)((nint)buffer + 8));
	}

	/// <summary>
	/// Cursor layout: word 0 is the start of the range built so far, word 4 is the next free slot,
	/// and word 8 is the allocator. Start and position both begin at _Dest, so the built range
	/// starts out empty.
	/// </summary>
	internal static unsafe std.chi* InitBufferState(std.chi* buffer, std.cgu* _Dest, std.chd* _Al_)
	{
		*(int*)buffer = (int)_Dest;
		*(int*)((nint)buffer + 4) = (int)_Dest;
		*(int*)((nint)buffer + 8) = (int)_Al_;
		return buffer;
	}

	internal static unsafe std.chk* InitDeleteSettingsPointer(std.chk* holder,
		MdbAutoService.CategoryDeleteSettings* _Ptr_)
	{
		*(int*)holder = (int)_Ptr_;
		return holder;
	}

	/// <summary>
	/// Takes over _Newvec as the vector's storage. After lnp, the old contents are destroyed and
	/// freed. Then first, last and end are set from the counts: _Newvec 0x3000 with size 3 and
	/// capacity 6 gives last 0x3018 and end 0x3030. The block passed in must hold at least
	/// _Newcapacity elements.
	/// </summary>
	internal static unsafe void AssignBuffer(std.chb* vector, std.cgu* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		std.cgu** first;
		std.chg* data;
		std.cgu** end, last;
		std.chd* allocator = GetProxyAllocator(vector);
		data = (std.chg*)vector;
		first = (std.cgu**)data;
		last = (std.cgu**)((nint)data + 4);
		end = (std.cgu**)((nint)data + 8);
		lnp((std._Container_base0*)data);
		if (*(int*)first != 0)
		{
			DestroyRange((std.cgu*)*(int*)first, (std.cgu*)*(int*)last, allocator);
			DeallocateBuffer(allocator, (std.cgu*)*(int*)first,
				(uint)(*(int*)end - *(int*)first >> 3));
		}

		*(int*)first = (int)_Newvec;
		*(int*)last = (int)((nint)_Newvec + (int)_Newsize * 8);
		*(int*)end = (int)((nint)_Newvec + (int)_Newcapacity * 8);
	}

	/// <summary>
	/// The block comes from mgo, sized through mty. It is returned as an element pointer with
	/// nothing built in it.
	/// </summary>
	internal static unsafe std.cgu* AllocateBuffer(std.chd* allocator, uint _Count)
	{
		std.cgu* result = (std.cgu*)mgo(mty(_Count));
		return result;
	}

	internal static unsafe void ReleaseRefCount(std.chj* counter)
	{
		mpp((std._Ref_count_base*)counter);
	}

	/// <summary>
	/// Lays out an element pair as the object pointer in word 0 and the counter in word 4, the
	/// layout that the swap and move routines use. No count is changed here.
	/// </summary>
	internal static unsafe void InitSharedPointer(std.cgu* pointer,
		MdbAutoService.CategoryDeleteSettings* _Px, std._Ref_count_base* _Rx)
	{
		*(int*)pointer = (int)_Px;
		*(int*)((nint)pointer + 4) = (int)_Rx;
	}

	internal static unsafe std.cgu* DereferenceConstIterator(std.cgu** _It)
	{
		std.cgu* result = (std.cgu*)*(int*)_It;
		return result;
	}

	/// <summary>
	/// The three append routines share one shape. Each builds one element at the cursor's current
	/// slot, using the allocator from word 8, and then moves the slot forward by 8. The move
	/// happens only after construction returns, so an element that is not finished never falls
	/// inside the range DestroyBuffer covers. This routine builds through vjn, with no source
	/// value.
	/// </summary>
	internal static unsafe void PushBackElement(std.chi* buffer)
	{
		std.cgu* slot = IdentityPointer((std.cgu*)*(int*)((nint)buffer + 4));
		vjn((std.chd*)*(int*)((nint)buffer + 8), slot);
		*(int*)((nint)buffer + 4) = *(int*)((nint)buffer + 4) + 8;
	}

	/// <summary>
	/// Copies value into the slot through ConstructElementAt.
	/// </summary>
	internal static unsafe void EmplaceBackElement(std.chi* buffer, std.cgu* value)
	{
		std.cgu* slot;
		std.cgu* source = IdentityValue(value);
		slot = IdentityPointer((std.cgu*)*(int*)((nint)buffer + 4));
		ConstructElementAt((std.chd*)*(int*)((nint)buffer + 8), slot, source);
		*(int*)((nint)buffer + 4) = *(int*)((nint)buffer + 4) + 8;
	}

	internal static unsafe MdbAutoService.CategorySettings** IdentityCategoryArg(
		MdbAutoService.CategorySettings** _Arg)
	{
		MdbAutoService.CategorySettings** result = _Arg;
		return result;
	}

	internal static unsafe std.cgu* IdentityNode(std.cgu* _Arg)
	{
		std.cgu* result = _Arg;
		return result;
	}

	/// <summary>
	/// Moves value into the slot through ConstructSharedElement, which leaves the source pair
	/// zeroed.
	/// </summary>
	internal static unsafe void PushBackShared(std.chi* buffer, std.cgu* value)
	{
		std.cgu* slot;
		std.cgu* source = IdentityValueRight(value);
		slot = IdentityPointer((std.cgu*)*(int*)((nint)buffer + 4));
		ConstructSharedElement((std.chd*)*(int*)((nint)buffer + 8), slot, source);
		*(int*)((nint)buffer + 4) = *(int*)((nint)buffer + 4) + 8;
	}

	internal static unsafe std.cgu* IdentityValue(std.cgu* _Arg)
	{
		std.cgu* result = _Arg;
		return result;
	}

	internal static unsafe void ConstructElementAt(std.chd* allocator, std.cgu* _Ptr, std.cgu* value)
	{
		AssignCategoryIter((std.cgu*)@new(8u, (void*)_Ptr), IdentityValue(value));
	}

	internal static unsafe std.cgu* InitializeNode(std.cgu* node)
	{
		ResetCategoryHandle((std.cha*)node);
		return node;
	}

	internal static unsafe std.cgu* IdentityValueRight(std.cgu* _Arg)
	{
		std.cgu* result = _Arg;
		return result;
	}

	internal static unsafe void ConstructSharedElement(std.chd* allocator, std.cgu* _Ptr, std.cgu* value)
	{
		MoveConstructNode((std.cgu*)@new(8u, (void*)_Ptr), IdentityValueRight(value));
	}

	/// <summary>
	/// Resets the new node first so it starts empty; MoveHandleState then takes both words from
	/// _Right.
	/// </summary>
	internal static unsafe std.cgu* MoveConstructNode(std.cgu* node, std.cgu* _Right)
	{
		ResetCategoryHandle((std.cha*)node);
		MoveHandleState((std.cha*)node, (std.cha*)IdentityNode(_Right));
		return node;
	}

	/// <summary>
	/// Transfers ownership: target takes both words and _Right is zeroed, so only one holder later
	/// releases the object and its counter. The words target held before are not released here, so
	/// target is expected to be empty, as it is after ResetCategoryHandle.
	/// </summary>
	internal static unsafe void MoveHandleState(std.cha* target, std.cha* _Right)
	{
		*(int*)target = *(int*)_Right;
		*(int*)((nint)target + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	/// <summary>
	/// PlacementNew returns the place it was given without allocating. The matching delete forms do
	/// nothing, because the storage belongs to the caller.
	/// </summary>
	internal static unsafe void* PlacementNew(uint size, void* _Where, q.__clr_placement_new_t placement)
	{
		void* result = _Where;
		return result;
	}

	internal static unsafe void delete(void* pointer, void* place, q.__clr_placement_new_t placement)
	{
	}

	internal static unsafe LogRecordExtensionHelper* IdentityLogRecordHelper(LogRecordExtensionHelper* helper)
	{
		return helper;
	}

	internal static unsafe void NoOpLogRecordRelease(LogRecordExtensionHelper* helper)
	{
	}

	internal static unsafe void* PlacementNew(uint size, void* _Where, ab.__clr_placement_new_t placement)
	{
		void* result = _Where;
		return result;
	}

	/// <summary>
	/// Copies field by field. The strings at offsets 0, 8 and 12 go through ypk. The short at
	/// offset 4 and the byte at offset 6 are copied as raw values.
	/// </summary>
	internal static unsafe ReceiveMailEnvironment.Pop3Params* CopyPop3Params(
		ReceiveMailEnvironment.Pop3Params* target,
		ReceiveMailEnvironment.Pop3Params* source)
	{
		ypk((NativeText.AtlStringData*)target, (NativeText.AtlStringData*)source);
		*(short*)((nint)target + 4) = *(short*)((nint)source + 4);
		*(byte*)((nint)target + 6) = *(byte*)((nint)source + 6);
		ypk((NativeText.AtlStringData*)((nint)target + 8),
			(NativeText.AtlStringData*)((nint)source + 8));
		ypk((NativeText.AtlStringData*)((nint)target + 12),
			(NativeText.AtlStringData*)((nint)source + 12));
		ReceiveMailEnvironment.Pop3Params* result = target;
		return result;
	}

	/// <summary>
	/// Performs the same field copies as CopyPop3Params, in the same order.
	/// </summary>
	internal static unsafe ReceiveMailEnvironment.Pop3Params* CopyPop3ParamsAlt(
		ReceiveMailEnvironment.Pop3Params* target,
		ReceiveMailEnvironment.Pop3Params* source)
	{
		ypk((NativeText.AtlStringData*)target, (NativeText.AtlStringData*)source);
		*(short*)((nint)target + 4) = *(short*)((nint)source + 4);
		*(byte*)((nint)target + 6) = *(byte*)((nint)source + 6);
		ypk((NativeText.AtlStringData*)((nint)target + 8),
			(NativeText.AtlStringData*)((nint)source + 8));
		ypk((NativeText.AtlStringData*)((nint)target + 12),
			(NativeText.AtlStringData*)((nint)source + 12));
		ReceiveMailEnvironment.Pop3Params* result = target;
		return result;
	}

	/// <summary>
	/// Copies the three string fields at offsets 0, 4 and 8 through ypk, in that order.
	/// </summary>
	internal static unsafe ReceiveMailEnvironment.MsgHeaderSimple* CopyMsgHeader(
		ReceiveMailEnvironment.MsgHeaderSimple* target, ReceiveMailEnvironment.MsgHeaderSimple* source)
	{
		ypk((NativeText.AtlStringData*)target, (NativeText.AtlStringData*)source);
		ypk((NativeText.AtlStringData*)((nint)target + 4), (NativeText.AtlStringData*)((nint)source + 4));
		ypk((NativeText.AtlStringData*)((nint)target + 8), (NativeText.AtlStringData*)((nint)source + 8));
		ReceiveMailEnvironment.MsgHeaderSimple* result = target;
		return result;
	}

	internal static unsafe ReceiveMailEnvironment.MsgHeaderSimple* CopyMsgHeaderAlt(
		ReceiveMailEnvironment.MsgHeaderSimple* target,
		ReceiveMailEnvironment.MsgHeaderSimple* source)
	{
		ypk((NativeText.AtlStringData*)target, (NativeText.AtlStringData*)source);
		ypk((NativeText.AtlStringData*)((nint)target + 4),
			(NativeText.AtlStringData*)((nint)source + 4));
		ypk((NativeText.AtlStringData*)((nint)target + 8),
			(NativeText.AtlStringData*)((nint)source + 8));
		ReceiveMailEnvironment.MsgHeaderSimple* result = target;
		return result;
	}

	internal static unsafe ReceiveMailEnvironment.IPop3Client* IdentityPop3Client(
		ReceiveMailEnvironment.IPop3Client* client,
		ReceiveMailEnvironment.IPop3Client* other)
	{
		ReceiveMailEnvironment.IPop3Client* result = client;
		return result;
	}

	/// <summary>
	/// vpi always runs. Bit 1 of flags also frees the client's 4 bytes. The pointer is returned
	/// either way.
	/// </summary>
	internal static unsafe void* ReleasePop3Client(ReceiveMailEnvironment.IPop3Client* client, uint flags)
	{
		vpi(client);
		if ((flags & 1u) != 0u)
		{
			delete((void*)client, 4u);
		}

		void* result = (void*)client;
		return result;
	}

	/// <summary>
	/// Acts on the static Pop3ClientImpl.Client, not on the pointer passed in. When no client is
	/// set it does nothing.
	/// </summary>
	internal static unsafe void DisconnectPop3Client(ReceiveMailEnvironment.Pop3Client* client)
	{
		if ((object)ReceiveMailEnvironment.Pop3ClientImpl.Client != null)
		{
			ReceiveMailEnvironment.Pop3ClientImpl.Client.Disconnect();
		}
	}

	/// <summary>
	/// The first word is the held pointer, and zero means nothing is released. Otherwise the holder
	/// itself, under the control type, goes to vpz together with that pointer.
	/// </summary>
	internal static unsafe void ReleaseCountedArray(std.cjy* holder)
	{
		if (*(int*)holder != 0)
		{
			std.cka* control = CastToCountedControl((std.cjz*)holder);
			int pointer = *(int*)holder;
			vpz(control, pointer);
		}
	}

	/// <summary>
	/// Follows the same steps for the other holder type, ending in vqb.
	/// </summary>
	internal static unsafe void ReleaseCountedArrayAlt(std.cjx* holder)
	{
		if (*(int*)holder != 0)
		{
			std.ckc* control = CastToCountedControlAlt((std.ckb*)holder);
			int pointer = *(int*)holder;
			vqb(control, pointer);
		}
	}

	internal static unsafe std.cka* CastToCountedControl(std.cjz* holder)
	{
		std.cka* result = (std.cka*)holder;
		return result;
	}

	internal static unsafe std.ckc* CastToCountedControlAlt(std.ckb* holder)
	{
		std.ckc* result = (std.ckc*)holder;
		return result;
	}

	internal static unsafe std.cka* CastToCountedControlFromB(std.cjy* holder)
	{
		std.cka* result = CastToCountedControl((std.cjz*)holder);
		return result;
	}

	internal static unsafe ReceiveMailEnvironment.Pop3Params* IdentityPop3Params(
		ReceiveMailEnvironment.Pop3Params* _Arg)
	{
		ReceiveMailEnvironment.Pop3Params* result = _Arg;
		return result;
	}

	internal static unsafe int* IdentityIntPointer(int* _Arg)
	{
		int* result = _Arg;
		return result;
	}

	internal static unsafe std.cka* IdentityCountedControl(std.cka* _Arg)
	{
		std.cka* result = _Arg;
		return result;
	}

	/// <summary>
	/// The control argument has no effect on the pair; only the client pointer is stored, in the
	/// first word.
	/// </summary>
	internal static unsafe std.ckb* ConstructCountedWithValue(std.ckb* pair,
		std._One_then_variadic_args_t tag,
		std.cka* _Val1,
		ReceiveMailEnvironment.Pop3Client** client)
	{
		IdentityCountedAllocator((std.ckc*)pair, IdentityCountedControl(_Val1));
		*(int*)pair = *(int*)IdentityPop3ClientPointer(client);
		return pair;
	}

	/// <summary>
	/// Stores *_New_val into *_Val and returns the value that was there before.
	/// </summary>
	internal static unsafe ReceiveMailEnvironment.Pop3Client* ExchangePop3Client(
		ReceiveMailEnvironment.Pop3Client** _Val, void** _New_val)
	{
		ReceiveMailEnvironment.Pop3Client* result;
		ReceiveMailEnvironment.Pop3Client* previous = (ReceiveMailEnvironment.Pop3Client*)*(int*)_Val;
		*(int*)_Val = *(int*)_New_val;
		result = previous;
		return result;
	}

	internal static unsafe std.ckc* IdentityCountedAllocator(std.ckc* allocator, std.cka* control)
	{
		return allocator;
	}

	/// <summary>
	/// Stores the client pointer in the first word; no control object is involved.
	/// </summary>
	internal static unsafe std.cjz* ConstructZeroPop3Client(std.cjz* pair,
		std._Zero_then_variadic_args_t tag,
		ReceiveMailEnvironment.Pop3Client** client)
	{
		*(int*)pair = *(int*)IdentityPop3ClientPointerAlt(client);
		return pair;
	}

	internal static unsafe ReceiveMailEnvironment.Pop3Client** IdentityPop3ClientPointer(
		ReceiveMailEnvironment.Pop3Client** _Arg)
	{
		ReceiveMailEnvironment.Pop3Client** result = _Arg;
		return result;
	}

	internal static unsafe ReceiveMailEnvironment.Pop3Client** IdentityPop3ClientPointerAlt(
		ReceiveMailEnvironment.Pop3Client** _Arg)
	{
		ReceiveMailEnvironment.Pop3Client** result = _Arg;
		return result;
	}

	internal static unsafe void* PlacementNew(uint size, void* _Where, j.__clr_placement_new_t placement)
	{
		void* result = _Where;
		return result;
	}

	internal static unsafe void delete(void* pointer, void* place, j.__clr_placement_new_t placement)
	{
	}

	/// <summary>
	/// The error detail lives 32 bytes into the data reached through the wrapper at offset 4 of
	/// info. When there is no data the result is null, not an address 32 bytes past null.
	/// </summary>
	internal static unsafe std.cll* GetErrorDetailPointer(ErrInfo* info)
	{
		nint address;
		if (HasActiveRegistration((std.cmc*)((nint)info + 4)))
		{
			address = (nint)GetErrDataFromWrapper((std.cmc*)((nint)info + 4)) + 32;
		}
		else
		{
			address = 0;
		}

		std.cll* result = (std.cll*)address;
		return result;
	}

	internal static unsafe ErrInfo* IdentityErrInfo(ErrInfo* info)
	{
		ErrInfo* result = info;
		return result;
	}

	internal static unsafe ErrInfo* CreateErrInfoFromString(ErrInfo* info, std.pz* err_str)
	{
		ErrInfo* result = vtf(info, err_str);
		return result;
	}

	/// <summary>
	/// Both constructors end in vtf; this wide form first passes its string through PassThroughGq.
	/// </summary>
	internal static unsafe ErrInfo* CreateErrInfoFromWide(ErrInfo* info, std.NativeString* err_str)
	{
		ErrInfo* result = vtf(info, PassThroughGq(err_str));
		return result;
	}

	internal static unsafe ErrInfo* IdentityErrorInfo(ErrInfo* info)
	{
		ErrInfo* result = info;
		return result;
	}

	internal static unsafe WosStream* InitWosStream(WosStream* stream)
	{
		vve((std.clm*)stream, 1);
		return stream;
	}

	internal static unsafe void ReleaseWosStream(WosStream* stream)
	{
		ReleaseStreamState((std.clm*)stream);
	}

	/// <summary>
	/// Stream teardown touches only the member at offset 80: vvd runs on it before zdb.
	/// </summary>
	internal static unsafe void ReleaseStreamState(std.clm* state)
	{
		vvd((std.clm*)((nint)state + 80));
		zdb((std.lv*)((nint)state + 80));
	}

	/// <summary>
	/// Copies only the word at offset 4; target's first word keeps its value.
	/// </summary>
	internal static unsafe Sync.Event* CopyEventHandle(Sync.Event* target, Sync.Event* source)
	{
		*(int*)((nint)target + 4) = *(int*)((nint)source + 4);
		Sync.Event* result = target;
		return result;
	}

	/// <summary>
	/// Follows the same release shape as the client: vtm always runs, and bit 1 of flags also frees
	/// 8 bytes.
	/// </summary>
	internal static unsafe void* ReleaseEvent(Sync.Event* syncEvent, uint flags)
	{
		vtm(syncEvent);
		if ((flags & 1u) != 0u)
		{
			delete((void*)syncEvent, 8u);
		}

		void* result = (void*)syncEvent;
		return result;
	}

	internal static unsafe Sync.IEventListener* IdentityEventListener(Sync.IEventListener* listener,
		Sync.IEventListener* other)
	{
		Sync.IEventListener* result = listener;
		return result;
	}

	internal static unsafe Sync.IEventListener* IdentityEventListenerAlt(Sync.IEventListener* listener,
		Sync.IEventListener* other)
	{
		Sync.IEventListener* result = listener;
		return result;
	}

	internal static unsafe Sync.IEventSender* IdentityEventSender(Sync.IEventSender* sender,
		Sync.IEventSender* other)
	{
		Sync.IEventSender* result = sender;
		return result;
	}

	internal static unsafe Sync.IEventSender* IdentityEventSenderAlt(Sync.IEventSender* sender,
		Sync.IEventSender* other)
	{
		Sync.IEventSender* result = sender;
		return result;
	}

	/// <summary>
	/// The listener step has no effect, so the copy only returns queue.
	/// </summary>
	internal static unsafe Sync.IEventQueue* CopyEventQueue(Sync.IEventQueue* queue, Sync.IEventQueue* other)
	{
		IdentityEventListener((Sync.IEventListener*)queue, (Sync.IEventListener*)other);
		Sync.IEventQueue* result = queue;
		return result;
	}

	/// <summary>
	/// vtu always runs; bit 1 of flags also frees 4 bytes.
	/// </summary>
	internal static unsafe void* ReleaseEventQueue(Sync.IEventQueue* queue, uint flags)
	{
		vtu(queue);
		if ((flags & 1u) != 0u)
		{
			delete((void*)queue, 4u);
		}

		void* result = (void*)queue;
		return result;
	}

	internal static unsafe Sync.EventQueueFactory* IdentityEventQueueFactory(Sync.EventQueueFactory* factory,
		Sync.EventQueueFactory* other)
	{
		Sync.EventQueueFactory* result = factory;
		return result;
	}

	internal static unsafe Sync.EventQueueFactory* IdentityEventQueueFactoryAlt(Sync.EventQueueFactory* factory,
		Sync.EventQueueFactory* other)
	{
		Sync.EventQueueFactory* result = factory;
		return result;
	}

	/// <summary>
	/// The device set is reset before bit 1 of flags frees its 8 bytes.
	/// </summary>
	internal static unsafe void* ReleaseEventBuffer(std.clc* devices, uint flags)
	{
		ResetDeviceSet(devices);
		if ((flags & 1u) != 0u)
		{
			delete((void*)devices, 8u);
		}

		void* result = (void*)devices;
		return result;
	}

	/// <summary>
	/// Each call builds a new managed RemoteDeviceManager; no instance is shared between calls.
	/// </summary>
	internal static D3API.IRemoteDeviceManager CreateRemoteDeviceManager()
	{
		D3API.IRemoteDeviceManager manager = new D3API.RemoteDeviceManager();
		return manager;
	}

	/// <summary>
	/// Turns a native array of 8-byte entries into a managed list; the array's begin is at word 0
	/// and its end at word 4. Each entry holds two pointers to zero-terminated byte strings, the
	/// name at offset 0 and the value at offset 4, and both are copied into new strings. The list
	/// goes to the RemoteDevice found through the device's GCHandle. When begin equals end, the
	/// device still receives an empty list.
	/// </summary>
	internal static unsafe void NotifyMixerClientParamChanges(
		D3API.bn.__l2.clp* device, std.clq* notifications)
	{
		DU.NotifyParamChangedInfo* current;
		D3API.ParamChangeNotify change;
		List<D3API.ParamChangeNotify> changes = new List<D3API.ParamChangeNotify>();
		DU.NotifyParamChangedInfo* info;
		std.clq* source = notifications;
		current = GetNotifyBegin(source);
		DU.NotifyParamChangedInfo* end = GetNotifyEnd(source);
		for (; (nint)current != (nint)end; current = (DU.NotifyParamChangedInfo*)((nint)current + 8))
		{
			info = current;
			change = new D3API.ParamChangeNotify();
			change.Name = new string((sbyte*)*(int*)info);
			change.Value = new string((sbyte*)*(int*)((nint)info + 4));
			changes.Add(change);
		}

		ResolveRemoteDevice((clo*)device).OnMixerClientNotify(changes);
	}

	/// <summary>
	/// Gives handle its own GCHandle to the same device, so each copy frees its own handle.
	/// </summary>
	internal static unsafe D3API.bn.__l2.clp* AssignDeviceHandle(D3API.bn.__l2.clp* handle, clo* source)
	{
		CopyHandleFromHandle((clo*)handle, source);
		return handle;
	}

	internal static unsafe void ReleaseDeviceHandle(D3API.bn.__l2.clp* handle)
	{
		FreeGCHandle((clo*)handle);
	}

	internal static unsafe void ReleaseDeviceEntry(std.clr* entry)
	{
		ReleaseDeviceEntryInner((std.cls*)entry);
	}

	internal static unsafe void ReleaseDeviceEntryInner(std.cls* entry)
	{
		vvm(entry);
	}

	internal static unsafe DU.NotifyParamChangedInfo* GetNotifyEnd(std.clq* notifications)
	{
		DU.NotifyParamChangedInfo* result =
			PassThroughNotifyInfo((DU.NotifyParamChangedInfo*)*(int*)((nint)notifications + 4));
		return result;
	}

	internal static unsafe DU.NotifyParamChangedInfo* GetNotifyBegin(std.clq* notifications)
	{
		DU.NotifyParamChangedInfo* result = PassThroughNotifyInfo((DU.NotifyParamChangedInfo*)*(int*)notifications);
		return result;
	}

	/// <summary>
	/// A key matches when its 32-bit value equals the word at offset 40 of x.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MatchesDeviceKey(bj.__l2.cld* key, std.clu* x)
	{
		int matches;
		if (*(int*)((nint)x + 40) == *(int*)key)
		{
			matches = 1;
		}
		else
		{
			matches = 0;
		}

		bool result = matches != 0;
		return result;
	}

	internal static unsafe bj.__l2.cld* AssignDeviceKey(bj.__l2.cld* key, uint* value)
	{
		*(int*)key = *(int*)value;
		return key;
	}

	/// <summary>
	/// Turns the stored 32-bit value back into a GCHandle and returns its target. The cast throws
	/// InvalidCastException if the target is not a RemoteDevice.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe D3API.RemoteDevice ResolveRemoteDevice(clo* handle)
	{
		D3API.RemoteDevice result;
		nint pointer = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)pointer;
		result = (D3API.RemoteDevice)gcHandle.Target;
		return result;
	}

	/// <summary>
	/// Frees the GCHandle in the slot and writes 0, so the slot no longer names a freed handle.
	/// Each handle must be freed exactly once.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGCHandle(clo* handle)
	{
		nint pointer = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)pointer;
		gcHandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Allocates a second, independent normal handle to the source's target rather than copying the
	/// handle value. The source and the copy can then each be freed with FreeGCHandle.
	/// </summary>
	[SpecialName]
	internal static unsafe clo* CopyHandleFromHandle(clo* handle, clo* r)
	{
		nint sourcePointer = new IntPtr(*(int*)r);
		IntPtr copy;
		GCHandle sourceHandle = (GCHandle)sourcePointer;
		copy = (nint)GCHandle.Alloc(sourceHandle.Target);
		*(int*)handle = (int)copy.ToPointer();
		return handle;
	}

	/// <summary>
	/// Allocates a normal GCHandle, which keeps t reachable until FreeGCHandle frees it.
	/// </summary>
	internal static unsafe clo* AllocateHandleFor(clo* handle, D3API.RemoteDevice t)
	{
		IntPtr pointer = (nint)GCHandle.Alloc((object)t);
		*(int*)handle = (int)pointer.ToPointer();
		return handle;
	}

	/// <summary>
	/// A set counts as attached when its first word, the device pointer, is non-null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasDeviceAttached(std.clc* devices)
	{
		int attached;
		if (GetDevicePointer((std.clv*)devices) != null)
		{
			attached = 1;
		}
		else
		{
			attached = 0;
		}

		bool result = attached != 0;
		return result;
	}

	internal static unsafe void ResetDeviceSet(std.clc* devices)
	{
		ReleaseAllocatedBuffer((std.clv*)devices);
	}

	/// <summary>
	/// Both words are zeroed first, so MoveBufferFrom starts from an empty target. CopyDeviceSet
	/// does the same before CopyBufferFrom.
	/// </summary>
	internal static unsafe std.clc* AssignDeviceSet(std.clc* devices, std.clc* _Right)
	{
		ResetDeviceSetPointers((std.clv*)devices);
		MoveBufferFrom((std.clv*)devices, (std.clv*)PassThroughClc(_Right));
		return devices;
	}

	[SpecialName]
	internal static unsafe std.clc* CopyDeviceSet(std.clc* devices, std.clc* _Other)
	{
		ResetDeviceSetPointers((std.clv*)devices);
		CopyBufferFrom((std.clv*)devices, _Other);
		return devices;
	}

	internal static unsafe DU.IDevice* GetDevicePointer(std.clv* buffer)
	{
		DU.IDevice* result = (DU.IDevice*)*(int*)buffer;
		return result;
	}

	/// <summary>
	/// A wrapper is active when its err-data pointer is non-null; GetErrorDetailPointer uses this
	/// test before adding its 32-byte offset.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasActiveRegistration(std.cmc* wrapper)
	{
		int active;
		if (ReadErrDataPointer((std.cmi*)wrapper) != null)
		{
			active = 1;
		}
		else
		{
			active = 0;
		}

		bool result = active != 0;
		return result;
	}

	/// <summary>
	/// Steps the buffer back over one character. It acts only when the current position is non-null
	/// and above the position that zdo returns. A _Meta equal to GetMaxUShort always allows the
	/// step back. Any other character is allowed when it equals the character just before the
	/// position, or when the bit with value 2 in the word at offset 60 is clear. In that case the
	/// character is written over the earlier one. On success zdk moves the position back by one and
	/// NormalizeMetaChar(_Meta) is returned; otherwise the result is GetMaxUShort.
	/// </summary>
	internal static unsafe ushort ReadWideChar(std.cmd* buffer, ushort _Meta)
	{
		char* current = zdn((std.md*)buffer);
		ushort result;
		bool putBack = false;
		if (current != null && (nuint)(nint)current > (nuint)(nint)zdo((std.md*)buffer))
		{
			if (AreEqualUShorts(GetMaxUShort(), _Meta))
			{
				putBack = true;
			}
			else
			{
				ushort previous = *(ushort*)((nint)current - 2);
				ushort metaChar = UShortToChar(_Meta);
				if (AreEqualChars((char)metaChar, (char)previous) || (*(int*)((nint)buffer + 60) & 2) == 0)
				{
					putBack = true;
				}
			}
		}

		if (putBack)
		{
			zdk((std.md*)buffer, -1);
			if (!AreEqualUShorts(GetMaxUShort(), _Meta))
			{
				ushort restored = UShortToChar(_Meta);
				*(ushort*)zdn((std.md*)buffer) = restored;
			}

			result = NormalizeMetaChar(_Meta);
		}
		else
		{
			result = GetMaxUShort();
		}

		return result;
	}

	/// <summary>
	/// Keeps the pointer in word 0 and the length from MeasureCString in word 4; _Ntcts must be
	/// zero-terminated.
	/// </summary>
	internal static unsafe std.pz* InitNarrowString(std.pz* text, sbyte* _Ntcts)
	{
		*(int*)text = (int)_Ntcts;
		*(int*)((nint)text + 4) = (int)MeasureCString(_Ntcts);
		return text;
	}

	/// <summary>
	/// Zeroes both words, the state that HasDeviceAttached reads as no device.
	/// </summary>
	internal static unsafe std.clv* ResetDeviceSetPointers(std.clv* buffer)
	{
		*(int*)buffer = 0;
		*(int*)((nint)buffer + 4) = 0;
		return buffer;
	}
}
