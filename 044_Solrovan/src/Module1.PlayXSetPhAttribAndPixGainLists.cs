/*
 * Typed adapters over one shared intrusive list and node core, plus a few standalone helpers. The
 * list containers here (PlayXSet, NativeBlockAnw, PhAttributeValueList, NativeBlockAnq) keep their
 * CList2Base at byte offset 4. Each wrapper casts that base, or a node-set struct itself, to the
 * untyped List* or Node* routine and casts the result back to the element type, so every typed
 * family runs on the same code. A vector of 32-byte UserAttribProp elements is read through its
 * raw begin and end words. An object table guarded by a critical section grows in steps of 1000
 * entries and hands out references by index.
 */
using System.Runtime.InteropServices;
using std;

internal unsafe partial class Module1
{
	/// <summary>
	/// Each P_ELEM has its list node 713 bytes past its start. The element is shifted forward by
	/// 713 to reach the node the core walks, and the node returned is shifted back by 713 to
	/// recover its element. A null element is passed as a null node rather than as address 713, and
	/// a null result stays null instead of becoming an address 713 bytes below zero.
	/// </summary>
	internal static P_ELEM* NextElement(ElementList* a, P_ELEM* e)
	{
		CList2ElBs* result = NodeNext((CList2ElBs*)a, e == null ? null : (CList2ElBs*)((byte*)e + 713));
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	/// <summary>
	/// Mirror of NextElement for the backward step, with the same 713-byte shift both ways and the
	/// same null handling.
	/// </summary>
	internal static P_ELEM* PreviousElement(ElementList* a, P_ELEM* p)
	{
		CList2ElBs* result = NodePrevious((CList2ElBs*)a, p == null ? null : (CList2ElBs*)((byte*)p + 713));
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	/// <summary>
	/// c is not an element, so it is passed unshifted to NodeBegin, and only the found node is
	/// mapped back. For example, a node at 0x2000 is returned as the element at 0x2000 - 713 =
	/// 0x1D37.
	/// </summary>
	internal static P_ELEM* ElementAtOrAfter(ElementList* a, uint c)
	{
		CList2ElBs* result = NodeBegin((CList2ElBs*)a, c);
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	/// <summary>
	/// Same as ElementAtOrAfter, but the lookup goes through NodeEnd with c.
	/// </summary>
	internal static P_ELEM* ElementAtOrBefore(ElementList* a, uint c)
	{
		CList2ElBs* result = NodeEnd((CList2ElBs*)a, c);
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	/// <summary>
	/// FirstElement and LastElement use the argument-free NodeBegin and NodeEnd overloads, and
	/// convert each result by the same 713-byte shift unless it is null.
	/// </summary>
	internal static P_ELEM* FirstElement(ElementList* a)
	{
		CList2ElBs* result = NodeBegin((CList2ElBs*)a);
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	internal static P_ELEM* LastElement(ElementList* a)
	{
		CList2ElBs* result = NodeEnd((CList2ElBs*)a);
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	/// <summary>
	/// RootElement and SentinelElement convert the NodeHead and NodeTail results in the same way,
	/// so callers always get element pointers, never raw nodes.
	/// </summary>
	internal static P_ELEM* RootElement(ElementList* a)
	{
		CList2ElBs* result = NodeHead((CList2ElBs*)a);
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	internal static P_ELEM* SentinelElement(ElementList* a)
	{
		CList2ElBs* result = NodeTail((CList2ElBs*)a);
		return result == null ? null : (P_ELEM*)((byte*)result - 713);
	}

	/// <summary>
	/// Seats the reverse iterator at null and returns the same buffer b so the call can be used
	/// inline. The set a is not read.
	/// </summary>
	internal static PlayXSet.RIter* InitReverseIterator(PlayXSet* a, PlayXSet.RIter* b)
	{
		SetPlayXSetReverseIterator(b, null);
		PlayXSet.RIter* result = b;
		return result;
	}

	/// <summary>
	/// A reverse walk ends at the set's first element, so the at-end reverse iterator is seated on
	/// PlayXSetFirstElement. The forward at-end form below uses the last element instead.
	/// </summary>
	internal static PlayXSet.RIter* InitReverseIteratorAtEnd(PlayXSet* a, PlayXSet.RIter* b)
	{
		SetPlayXSetReverseIterator(b, PlayXSetFirstElement(a));
		PlayXSet.RIter* result = b;
		return result;
	}

	internal static PlayXSet.Iter* InitIterator(PlayXSet* a, PlayXSet.Iter* b)
	{
		SetPlayXSetIterator(b, null);
		PlayXSet.Iter* result = b;
		return result;
	}

	/// <summary>
	/// The forward at-end iterator is seated on the set's last element.
	/// </summary>
	internal static PlayXSet.Iter* InitIteratorAtEnd(PlayXSet* a, PlayXSet.Iter* b)
	{
		SetPlayXSetIterator(b, PlayXSetLastElement(a));
		PlayXSet.Iter* result = b;
		return result;
	}

	/// <summary>
	/// PlayXSet keeps its list core at byte offset 4, and every list-level PlayXSet wrapper that
	/// follows uses that same offset. Moving the core inside the struct would mean changing all of
	/// these offsets together.
	/// </summary>
	internal static void ResetPlayXSet(PlayXSet* a)
	{
		ListReset((CList2Base*)((byte*)a + 4));
	}

	internal static void ReleasePlayXSet(PlayXSet* a)
	{
		ListRelease((CList2Base*)((byte*)a + 4));
	}

	/// <summary>
	/// The element is cast straight to CList2ElBs with no offset, so each PLAY_X_SET_ELEM must
	/// begin with its list node, unlike P_ELEM, whose node sits 713 bytes in.
	/// </summary>
	internal static PLAY_X_SET_ELEM* FindPlayXSetElement(PlayXSet* a, PLAY_X_SET_ELEM* what)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListFind((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// The probe element is passed unchanged to the core's lower-bound search, and the core's
	/// answer is cast back to the element type.
	/// </summary>
	internal static PLAY_X_SET_ELEM* LowerBoundPlayXSetElement(PlayXSet* a, PLAY_X_SET_ELEM* what)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListLowerBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	internal static PLAY_X_SET_ELEM* UpperBoundPlayXSetElement(PlayXSet* a, PLAY_X_SET_ELEM* what)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListUpperBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// Appending is ListInsertAt with a null position. The inserted element is not returned; the
	/// set a is, so appends can be chained.
	/// </summary>
	internal static PlayXSet* AppendPlayXSetElement(PlayXSet* a, PLAY_X_SET_ELEM* e)
	{
		ListInsertAt((CList2Base*)((byte*)a + 4), null, (CList2ElBs*)e);
		return a;
	}

	/// <summary>
	/// The Before and At wrappers pass the same arguments to two different core insert routines,
	/// and each returns whatever the core returns, cast back.
	/// </summary>
	internal static PLAY_X_SET_ELEM* InsertPlayXSetElementBefore(PlayXSet* a, PLAY_X_SET_ELEM* @where, PLAY_X_SET_ELEM* what)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListInsertBefore((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	internal static PLAY_X_SET_ELEM* InsertPlayXSetElementAt(PlayXSet* a, PLAY_X_SET_ELEM* @where, PLAY_X_SET_ELEM* what)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListInsertAt((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// c is passed straight through with no check here.
	/// </summary>
	internal static PLAY_X_SET_ELEM* PlayXSetElementAt(PlayXSet* a, uint c)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListElementAt((CList2Base*)((byte*)a + 4), c);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetElementAtOrAfter(PlayXSet* a, uint c)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListElementAtOrAfter((CList2Base*)((byte*)a + 4), c);
		return result;
	}

	/// <summary>
	/// The iterator set-up routines above use this and PlayXSetLastElement to seat their at-end
	/// forms.
	/// </summary>
	internal static PLAY_X_SET_ELEM* PlayXSetFirstElement(PlayXSet* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListFirst((CList2Base*)((byte*)a + 4));
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetLastElement(PlayXSet* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListLast((CList2Base*)((byte*)a + 4));
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetRootElement(PlayXSet* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)ListRoot((CList2Base*)((byte*)a + 4));
		return result;
	}

	/// <summary>
	/// The node-set wrappers cast the PlayXSetNodes struct itself, not an inner field, to
	/// CList2ElBs. The node view therefore starts at offset 0, in contrast to the offset-4 list
	/// view used above.
	/// </summary>
	internal static PLAY_X_SET_ELEM* FindPlayXSetNode(PlayXSetNodes* a, PLAY_X_SET_ELEM* h)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeFind((CList2ElBs*)a, (CList2ElBs*)h);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodeFirst(PlayXSetNodes* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeFirst((CList2ElBs*)a);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodeLast(PlayXSetNodes* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeLast((CList2ElBs*)a);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodeRoot(PlayXSetNodes* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeRoot((CList2ElBs*)a);
		return result;
	}

	/// <summary>
	/// Returns NodeInsert's result rather than e, so callers see whatever node the core reports.
	/// </summary>
	internal static PLAY_X_SET_ELEM* PlayXSetNodeInsert(PlayXSetNodes* a, PLAY_X_SET_ELEM* e)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeInsert((CList2ElBs*)a, (CList2ElBs*)e);
		return result;
	}

	/// <summary>
	/// Elements are passed unshifted here, because PLAY_X_SET_ELEM starts with its node.
	/// </summary>
	internal static PLAY_X_SET_ELEM* PlayXSetNodeNext(PlayXSetNodes* a, PLAY_X_SET_ELEM* e)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeNext((CList2ElBs*)a, (CList2ElBs*)e);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodePrevious(PlayXSetNodes* a, PLAY_X_SET_ELEM* p)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodePrevious((CList2ElBs*)a, (CList2ElBs*)p);
		return result;
	}

	/// <summary>
	/// AtOrAfter maps to NodeBegin with c, and AtOrBefore maps to NodeEnd with c. The argument-free
	/// overloads further down give the plain begin and end.
	/// </summary>
	internal static PLAY_X_SET_ELEM* PlayXSetNodeAtOrAfter(PlayXSetNodes* a, uint c)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeBegin((CList2ElBs*)a, c);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodeAtOrBefore(PlayXSetNodes* a, uint c)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeEnd((CList2ElBs*)a, c);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodeBegin(PlayXSetNodes* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeBegin((CList2ElBs*)a);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodeEnd(PlayXSetNodes* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeEnd((CList2ElBs*)a);
		return result;
	}

	/// <summary>
	/// Head and tail come from NodeHead and NodeTail, the same calls RootElement and
	/// SentinelElement shift by 713 for P_ELEM.
	/// </summary>
	internal static PLAY_X_SET_ELEM* PlayXSetNodeHead(PlayXSetNodes* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeHead((CList2ElBs*)a);
		return result;
	}

	internal static PLAY_X_SET_ELEM* PlayXSetNodeTail(PlayXSetNodes* a)
	{
		PLAY_X_SET_ELEM* result = (PLAY_X_SET_ELEM*)NodeTail((CList2ElBs*)a);
		return result;
	}

	/// <summary>
	/// Reads the const handle as a cursor, which relies on both types holding the element pointer
	/// in their first word.
	/// </summary>
	internal static UserAttribProp* ConstIteratorToValue(std.AttribPropHandle* a)
	{
		UserAttribProp* result = IteratorValue((std.AttribPropCursor*)a);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IteratorsNotEqual(std.AttribPropCursor* a, std.AttribPropCursor* _Right)
	{
		bool result = !IteratorsEqual(a, _Right);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IteratorsEqual(std.AttribPropCursor* a, std.AttribPropCursor* _Right)
	{
		VerifyIteratorsCompatible(a, _Right);
		bool result = *(int*)a == *(int*)_Right;
		return result;
	}

	/// <summary>
	/// The cursor's first word is the element pointer, so one dereference yields the
	/// UserAttribProp, with no bounds check.
	/// </summary>
	internal static UserAttribProp* IteratorValue(std.AttribPropCursor* a)
	{
		UserAttribProp* result = *(UserAttribProp**)a;
		return result;
	}

	/// <summary>
	/// The vector base holds the first-element address at offset 0 and the one-past-last address at
	/// offset 4. Elements are 32 bytes, so the count is their difference shifted right by 5. With
	/// first 0x1000 and last 0x1060, the difference is 96 and the count is 3. Position 2 returns
	/// 0x1040, and position 3 reaches ThrowOutOfRange.
	/// </summary>
	internal static UserAttribProp* VectorElementAt(std.AttribVector* a, uint _Pos)
	{
		std.AttribVectorBase* list = (std.AttribVectorBase*)a;
		if ((uint)(*(int*)((byte*)list + 4) - *(int*)list >> 5) <= _Pos)
		{
			ThrowOutOfRange();
		}
		// This line is reached only for _Pos below the count, so the address stays inside the
		// occupied range.
		UserAttribProp* result = (UserAttribProp*)(*(byte**)list + _Pos * 32u);
		return result;
	}

	/// <summary>
	/// Same address arithmetic as VectorElementAt without the count check, so the caller must keep
	/// _Pos below VectorSize.
	/// </summary>
	internal static UserAttribProp* VectorElementUnchecked(std.AttribVector* a, uint _Pos)
	{
		std.AttribVectorBase* attrPropL = (std.AttribVectorBase*)a;
		UserAttribProp* result = (UserAttribProp*)(*(byte**)attrPropL + _Pos * 32u);
		return result;
	}

	/// <summary>
	/// Uses the same (last - first) &gt;&gt; 5 count as VectorElementAt. An empty vector, whose two
	/// words are equal, gives 0.
	/// </summary>
	internal static uint VectorSize(std.AttribVector* a)
	{
		std.AttribVectorBase* attrPropL = (std.AttribVectorBase*)a;
		uint result = (uint)(*(int*)((byte*)attrPropL + 4) - *(int*)attrPropL >> 5);
		return result;
	}

	/// <summary>
	/// The cursor is built from the owner that GetIteratorOwner reports plus a position word from
	/// the vector. The const variants use GetConstIteratorOwner and InitHandle but read the same
	/// words.
	/// </summary>
	internal static std.AttribPropCursor* VectorBeginIterator(std.AttribVector* a, std.AttribPropCursor* b)
	{
		std.AttribVectorBase* attrPropL = (std.AttribVectorBase*)a;
		std.AttribVectorBase* owner = GetIteratorOwner(attrPropL);
		// This cursor is positioned from the word at offset 0, the first element.
		int position = *(int*)attrPropL;
		InitCursor(b, position, (std._Container_base0*)owner);
		std.AttribPropCursor* result = b;
		return result;
	}

	internal static std.AttribPropHandle* VectorBeginConstIterator(std.AttribVector* a, std.AttribPropHandle* b)
	{
		std.AttribVectorBase* attrPropL = (std.AttribVectorBase*)a;
		std.AttribVectorBase* owner = GetConstIteratorOwner(attrPropL);
		int position = *(int*)attrPropL;
		InitHandle(b, position, (std._Container_base0*)owner);
		std.AttribPropHandle* result = b;
		return result;
	}

	/// <summary>
	/// Together with VectorBeginIterator, this gives the half-open range whose length is
	/// VectorSize.
	/// </summary>
	internal static std.AttribPropCursor* VectorEndIterator(std.AttribVector* a, std.AttribPropCursor* b)
	{
		std.AttribVectorBase* attrPropL = (std.AttribVectorBase*)a;
		std.AttribVectorBase* owner = GetIteratorOwner(attrPropL);
		// This cursor is positioned from the word at offset 4, one past the last element.
		int position = *(int*)((byte*)attrPropL + 4);
		InitCursor(b, position, (std._Container_base0*)owner);
		std.AttribPropCursor* result = b;
		return result;
	}

	internal static std.AttribPropHandle* VectorEndConstIterator(std.AttribVector* a, std.AttribPropHandle* b)
	{
		std.AttribVectorBase* attrPropL = (std.AttribVectorBase*)a;
		std.AttribVectorBase* owner = GetConstIteratorOwner(attrPropL);
		int position = *(int*)((byte*)attrPropL + 4);
		InitHandle(b, position, (std._Container_base0*)owner);
		std.AttribPropHandle* result = b;
		return result;
	}

	/// <summary>
	/// Empties the vector in place. When first and last differ, it detaches outstanding iterators,
	/// destroys the elements from first to last with the vector's allocator, and moves last back to
	/// first. Only the end word changes, and first keeps pointing at the same block. An already
	/// empty vector is left alone, and its iterators are not orphaned.
	/// </summary>
	internal static void VectorShrinkToFit(std.AttribVector* a)
	{
		std.AttribVectorBase* list = (std.AttribVectorBase*)a;
		UserAttribProp** first = (UserAttribProp**)list;
		UserAttribProp** last = (UserAttribProp**)((byte*)list + 4);
		if (*(int*)first != *(int*)last)
		{
			// Iterators are orphaned before destruction so that none is left referring to a
			// destroyed element.
			OrphanIterators((std._Container_base0*)list);
			std.AllocatorProxy* allocator = GetAllocatorProxy(a);
			int end = *(int*)last;
			// end is read before last is overwritten, because the destroy range needs the old end.
			DestroyRange(*(int*)first, end, allocator);
			*(int*)last = *(int*)first;
		}
	}

	internal static void VectorPushBack(std.AttribVector* a, UserAttribProp* _Val)
	{
		AppendAttribProp(a, _Val);
	}

	/// <summary>
	/// Clearing goes through ClearVectorStorage, a separate path from the destroy step in
	/// VectorShrinkToFit.
	/// </summary>
	internal static void VectorClear(std.AttribVector* a)
	{
		ClearVectorStorage(a);
	}

	/// <summary>
	/// Grows the table by 1000 entries under the table lock. Capacity is at offset 8 and the table
	/// pointer at offset 4, held as a 32-bit word, with 8-byte entries. On success, the old entries
	/// are copied, the new ones are zeroed, the old block is freed and 1 is returned. On allocation
	/// failure, both words are left unchanged and 0 is returned.
	/// </summary>
	internal static int GrowObjectTable(NativeBlockAnh* a)
	{
		EnterObjectTableLock(a);
		NativeBlockAnh.ObjNode* p;
		uint c = (uint)(*(int*)((byte*)a + 8) + 1000);
		uint size;
		// 536870911 is the largest count whose size in bytes still fits in a uint (536870911 * 8 =
		// 4294967288). Above that, the size is pinned to uint.MaxValue rather than wrapping to a
		// small value the copy below would overrun.
		if (c <= 536870911u)
		{
			size = c * 8u;
		}
		else
		{
			size = uint.MaxValue;
		}
		p = (NativeBlockAnh.ObjNode*)AllocateMemory(size);
		if (p != null)
		{
			// With a count of 2000, the new block holds 3000 entries (24000 bytes). This copies
			// 16000 bytes, and the memset then clears the 8000 bytes of the 1000 new entries
			// starting at byte 16000.
			if (*(int*)((byte*)a + 8) != 0)
			{
				memcpy((void*)p, (void*)*(int*)((byte*)a + 4), (uint)(*(int*)((byte*)a + 8) * 8));
			}
			memset((void*)((byte*)p + *(int*)((byte*)a + 8) * 8), 0, 8000u);
			// The old block is freed only after its contents are copied, and only if a block
			// existed.
			if (*(int*)((byte*)a + 4) != 0)
			{
				FreeMemory((void*)*(int*)((byte*)a + 4));
			}
			*(int*)((byte*)a + 8) = *(int*)((byte*)a + 8) + 1000;
			*(int*)((byte*)a + 4) = (int)p;
		}
		// The lock is released on both paths before the result is formed from p.
		ExitObjectTableLock(a);
		int result = p == null ? 0 : 1;
		return result;
	}

	/// <summary>
	/// Takes a reference on entry h only if h is below the current count and the entry's word at
	/// offset 4 is nonzero, and returns 1 in that case, otherwise 0. A zero word, as in every slot
	/// GrowObjectTable has just cleared, is never raised from zero here.
	/// </summary>
	internal static int TryAddObjectRef(NativeBlockAnh* a, uint h)
	{
		int o = 0;
		EnterObjectTableLock(a);
		// The count and the entry address are read under the same lock GrowObjectTable holds while
		// it swaps the table pointer, so h cannot be checked against one table and read from
		// another.
		if (h < (uint)(*(int*)((byte*)a + 8)))
		{
			NativeBlockAnh.ObjNode* node = (NativeBlockAnh.ObjNode*)(*(byte**)((byte*)a + 4) + h * 8u);
			if (*(int*)((byte*)node + 4) != 0)
			{
				*(int*)((byte*)node + 4) = *(int*)((byte*)node + 4) + 1;
				o = 1;
			}
		}
		ExitObjectTableLock(a);
		int result = o;
		return result;
	}

	/// <summary>
	/// Both lock helpers use the critical section at offset 16 of the block. Each table routine
	/// above enters and exits it within a single call.
	/// </summary>
	internal static void ExitObjectTableLock(NativeBlockAnh* a)
	{
		CRIT_SEC* crit = (CRIT_SEC*)((byte*)a + 16);
		UnlockCriticalSection(crit);
	}

	internal static void EnterObjectTableLock(NativeBlockAnh* a)
	{
		CRIT_SEC* crit = (CRIT_SEC*)((byte*)a + 16);
		// uint.MaxValue is passed as the wait argument.
		LockCriticalSection(crit, uint.MaxValue);
	}

	internal static void ClearAssignable(std.NativeBlockAod* a)
	{
		ClearContainerCore((std.ContainerCore*)a);
	}

	/// <summary>
	/// a is reset before MoveAssignTable runs, so the move lands in a reset core. _Right is reached
	/// through GetContainerCore rather than a direct cast. a is returned for chaining.
	/// </summary>
	internal static std.NativeBlockAod* AssignContainer(std.NativeBlockAod* a, std.NativeBlockAod* _Right)
	{
		ResetAoe((std.ContainerCore*)a);
		MoveAssignTable((std.ContainerCore*)a, (std.ContainerCore*)GetContainerCore(_Right));
		return a;
	}

	/// <summary>
	/// The PhAttribute iterators follow the PlayXSet scheme: null for a fresh iterator, the first
	/// element for the reverse at-end form, and the last element for the forward one.
	/// </summary>
	internal static NativeBlockAnw.RIter* InitPhAttributeReverseIterator(NativeBlockAnw* a, NativeBlockAnw.RIter* b)
	{
		SetPhAttributeReverseIterator(b, null);
		NativeBlockAnw.RIter* result = b;
		return result;
	}

	/// <summary>
	/// The reverse at-end iterator is seated on the first attribute, where a reverse walk ends.
	/// </summary>
	internal static NativeBlockAnw.RIter* InitPhAttributeReverseIteratorAtEnd(NativeBlockAnw* a, NativeBlockAnw.RIter* b)
	{
		SetPhAttributeReverseIterator(b, PhAttributeFirst(a));
		NativeBlockAnw.RIter* result = b;
		return result;
	}

	internal static NativeBlockAnw.Iter* InitPhAttributeIterator(NativeBlockAnw* a, NativeBlockAnw.Iter* b)
	{
		SetPhAttributeIterator(b, null);
		NativeBlockAnw.Iter* result = b;
		return result;
	}

	internal static NativeBlockAnw.Iter* InitPhAttributeIteratorAtEnd(NativeBlockAnw* a, NativeBlockAnw.Iter* b)
	{
		SetPhAttributeIterator(b, PhAttributeLast(a));
		NativeBlockAnw.Iter* result = b;
		return result;
	}

	/// <summary>
	/// NativeBlockAnw also keeps its list core at offset 4, which every PhAttribute list wrapper
	/// below relies on.
	/// </summary>
	internal static void ResetPhAttributeList(NativeBlockAnw* a)
	{
		ListReset((CList2Base*)((byte*)a + 4));
	}

	internal static void ReleasePhAttributeList(NativeBlockAnw* a)
	{
		ListRelease((CList2Base*)((byte*)a + 4));
	}

	/// <summary>
	/// PH_ATTRIB is cast to CList2ElBs with no offset, so it must begin with its list node.
	/// </summary>
	internal static PH_ATTRIB* FindPhAttribute(NativeBlockAnw* a, PH_ATTRIB* what)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListFind((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	internal static PH_ATTRIB* LowerBoundPhAttribute(NativeBlockAnw* a, PH_ATTRIB* what)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListLowerBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	internal static PH_ATTRIB* UpperBoundPhAttribute(NativeBlockAnw* a, PH_ATTRIB* what)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListUpperBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// Appends through a null insert position and returns the list itself for chaining, not the
	/// element.
	/// </summary>
	internal static NativeBlockAnw* AppendPhAttribute(NativeBlockAnw* a, PH_ATTRIB* e)
	{
		ListInsertAt((CList2Base*)((byte*)a + 4), null, (CList2ElBs*)e);
		return a;
	}

	/// <summary>
	/// Both insert wrappers pass where and what unchanged to the core and return its result, cast
	/// back.
	/// </summary>
	internal static PH_ATTRIB* InsertPhAttributeBefore(NativeBlockAnw* a, PH_ATTRIB* @where, PH_ATTRIB* what)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListInsertBefore((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	internal static PH_ATTRIB* InsertPhAttributeAt(NativeBlockAnw* a, PH_ATTRIB* @where, PH_ATTRIB* what)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListInsertAt((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// The index c is passed to the core unchecked.
	/// </summary>
	internal static PH_ATTRIB* PhAttributeAt(NativeBlockAnw* a, uint c)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListElementAt((CList2Base*)((byte*)a + 4), c);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeAtOrAfter(NativeBlockAnw* a, uint c)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListElementAtOrAfter((CList2Base*)((byte*)a + 4), c);
		return result;
	}

	/// <summary>
	/// PhAttributeFirst and PhAttributeLast also seat the at-end iterators above.
	/// </summary>
	internal static PH_ATTRIB* PhAttributeFirst(NativeBlockAnw* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListFirst((CList2Base*)((byte*)a + 4));
		return result;
	}

	internal static PH_ATTRIB* PhAttributeLast(NativeBlockAnw* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListLast((CList2Base*)((byte*)a + 4));
		return result;
	}

	internal static PH_ATTRIB* PhAttributeRoot(NativeBlockAnw* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)ListRoot((CList2Base*)((byte*)a + 4));
		return result;
	}

	/// <summary>
	/// PhAttributeValueList's list core likewise sits at offset 4.
	/// </summary>
	internal static void ResetPhAttributeValues(PhAttributeValueList* a)
	{
		ListReset((CList2Base*)((byte*)a + 4));
	}

	internal static void ReleasePhAttributeValues(PhAttributeValueList* a)
	{
		ListRelease((CList2Base*)((byte*)a + 4));
	}

	/// <summary>
	/// PH_ATTRIB_VAL must begin with its list node, because it is cast without an offset.
	/// </summary>
	internal static PH_ATTRIB_VAL* FindPhAttributeValue(PhAttributeValueList* a, PH_ATTRIB_VAL* what)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)ListFind((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	internal static PH_ATTRIB_VAL* LowerBoundPhAttributeValue(PhAttributeValueList* a, PH_ATTRIB_VAL* what)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)ListLowerBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	internal static PH_ATTRIB_VAL* UpperBoundPhAttributeValue(PhAttributeValueList* a, PH_ATTRIB_VAL* what)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)ListUpperBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// Same null-position append as the other lists, returning the list for chaining.
	/// </summary>
	internal static PhAttributeValueList* AppendPhAttributeValue(PhAttributeValueList* a, PH_ATTRIB_VAL* e)
	{
		ListInsertAt((CList2Base*)((byte*)a + 4), null, (CList2ElBs*)e);
		return a;
	}

	internal static PH_ATTRIB_VAL* InsertPhAttributeValueBefore(PhAttributeValueList* a, PH_ATTRIB_VAL* @where, PH_ATTRIB_VAL* what)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)ListInsertBefore((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	internal static PH_ATTRIB_VAL* InsertPhAttributeValueAt(PhAttributeValueList* a, PH_ATTRIB_VAL* @where, PH_ATTRIB_VAL* what)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)ListInsertAt((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// The root comes from ListRoot on the offset-4 core.
	/// </summary>
	internal static PH_ATTRIB_VAL* PhAttributeValueRoot(PhAttributeValueList* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)ListRoot((CList2Base*)((byte*)a + 4));
		return result;
	}

	/// <summary>
	/// NativeBlockAnu is itself viewed as the node set, at offset 0, with PH_ATTRIB passed
	/// unshifted.
	/// </summary>
	internal static PH_ATTRIB* FindPhAttributeNode(NativeBlockAnu* a, PH_ATTRIB* h)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeFind((CList2ElBs*)a, (CList2ElBs*)h);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeFirst(NativeBlockAnu* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeFirst((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeLast(NativeBlockAnu* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeLast((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeRoot(NativeBlockAnu* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeRoot((CList2ElBs*)a);
		return result;
	}

	/// <summary>
	/// Returns NodeInsert's result rather than e.
	/// </summary>
	internal static PH_ATTRIB* PhAttributeNodeInsert(NativeBlockAnu* a, PH_ATTRIB* e)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeInsert((CList2ElBs*)a, (CList2ElBs*)e);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeNext(NativeBlockAnu* a, PH_ATTRIB* e)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeNext((CList2ElBs*)a, (CList2ElBs*)e);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodePrevious(NativeBlockAnu* a, PH_ATTRIB* p)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodePrevious((CList2ElBs*)a, (CList2ElBs*)p);
		return result;
	}

	/// <summary>
	/// AtOrAfter and AtOrBefore map to NodeBegin and NodeEnd with c.
	/// </summary>
	internal static PH_ATTRIB* PhAttributeNodeAtOrAfter(NativeBlockAnu* a, uint c)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeBegin((CList2ElBs*)a, c);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeAtOrBefore(NativeBlockAnu* a, uint c)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeEnd((CList2ElBs*)a, c);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeBegin(NativeBlockAnu* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeBegin((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeEnd(NativeBlockAnu* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeEnd((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeHead(NativeBlockAnu* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeHead((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB* PhAttributeNodeTail(NativeBlockAnu* a)
	{
		PH_ATTRIB* result = (PH_ATTRIB*)NodeTail((CList2ElBs*)a);
		return result;
	}

	/// <summary>
	/// NativeBlockAnt is viewed as a node set at offset 0, like NativeBlockAnu, for PH_ATTRIB_VAL
	/// elements.
	/// </summary>
	internal static PH_ATTRIB_VAL* FindPhAttributeValueNode(NativeBlockAnt* a, PH_ATTRIB_VAL* h)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeFind((CList2ElBs*)a, (CList2ElBs*)h);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeFirst(NativeBlockAnt* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeFirst((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeLast(NativeBlockAnt* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeLast((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeRoot(NativeBlockAnt* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeRoot((CList2ElBs*)a);
		return result;
	}

	/// <summary>
	/// The inserted node reported by the core is returned, cast back.
	/// </summary>
	internal static PH_ATTRIB_VAL* PhAttributeValueNodeInsert(NativeBlockAnt* a, PH_ATTRIB_VAL* e)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeInsert((CList2ElBs*)a, (CList2ElBs*)e);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeNext(NativeBlockAnt* a, PH_ATTRIB_VAL* e)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeNext((CList2ElBs*)a, (CList2ElBs*)e);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodePrevious(NativeBlockAnt* a, PH_ATTRIB_VAL* p)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodePrevious((CList2ElBs*)a, (CList2ElBs*)p);
		return result;
	}

	/// <summary>
	/// The index lookups use NodeBegin and NodeEnd with c, and the plain Begin and End below use
	/// their argument-free overloads.
	/// </summary>
	internal static PH_ATTRIB_VAL* PhAttributeValueNodeAtOrAfter(NativeBlockAnt* a, uint c)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeBegin((CList2ElBs*)a, c);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeAtOrBefore(NativeBlockAnt* a, uint c)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeEnd((CList2ElBs*)a, c);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeBegin(NativeBlockAnt* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeBegin((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeEnd(NativeBlockAnt* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeEnd((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeHead(NativeBlockAnt* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeHead((CList2ElBs*)a);
		return result;
	}

	internal static PH_ATTRIB_VAL* PhAttributeValueNodeTail(NativeBlockAnt* a)
	{
		PH_ATTRIB_VAL* result = (PH_ATTRIB_VAL*)NodeTail((CList2ElBs*)a);
		return result;
	}

	/// <summary>
	/// The pixel gain iterators follow the same scheme: null for a fresh iterator, the first
	/// element for the reverse at-end form, and the last element for the forward one.
	/// </summary>
	internal static NativeBlockAnq.RIter* InitPixGainReverseIterator(NativeBlockAnq* a, NativeBlockAnq.RIter* b)
	{
		SetPixGainReverseIterator(b, null);
		NativeBlockAnq.RIter* result = b;
		return result;
	}

	/// <summary>
	/// The reverse at-end form is seated on the first gain element.
	/// </summary>
	internal static NativeBlockAnq.RIter* InitPixGainReverseIteratorAtEnd(NativeBlockAnq* a, NativeBlockAnq.RIter* b)
	{
		SetPixGainReverseIterator(b, PixGainElementFirst(a));
		NativeBlockAnq.RIter* result = b;
		return result;
	}

	internal static NativeBlockAnq.Iter* InitPixGainIterator(NativeBlockAnq* a, NativeBlockAnq.Iter* b)
	{
		SetPixGainIterator(b, null);
		NativeBlockAnq.Iter* result = b;
		return result;
	}

	internal static NativeBlockAnq.Iter* InitPixGainIteratorAtEnd(NativeBlockAnq* a, NativeBlockAnq.Iter* b)
	{
		SetPixGainIterator(b, PixGainElementLast(a));
		NativeBlockAnq.Iter* result = b;
		return result;
	}

	/// <summary>
	/// NativeBlockAnq keeps its list core at offset 4 as well.
	/// </summary>
	internal static void ResetPixGainList(NativeBlockAnq* a)
	{
		ListReset((CList2Base*)((byte*)a + 4));
	}

	internal static void ReleasePixGainList(NativeBlockAnq* a)
	{
		ListRelease((CList2Base*)((byte*)a + 4));
	}

	/// <summary>
	/// PIX_GAIN_ELEM is cast without an offset, so its list node must come first.
	/// </summary>
	internal static PIX_GAIN_ELEM* FindPixGainElement(NativeBlockAnq* a, PIX_GAIN_ELEM* what)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListFind((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	internal static PIX_GAIN_ELEM* LowerBoundPixGainElement(NativeBlockAnq* a, PIX_GAIN_ELEM* what)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListLowerBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	internal static PIX_GAIN_ELEM* UpperBoundPixGainElement(NativeBlockAnq* a, PIX_GAIN_ELEM* what)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListUpperBound((CList2Base*)((byte*)a + 4), (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// Appends with a null position and returns the list for chaining.
	/// </summary>
	internal static NativeBlockAnq* AppendPixGainElement(NativeBlockAnq* a, PIX_GAIN_ELEM* e)
	{
		ListInsertAt((CList2Base*)((byte*)a + 4), null, (CList2ElBs*)e);
		return a;
	}

	internal static PIX_GAIN_ELEM* InsertPixGainElementBefore(NativeBlockAnq* a, PIX_GAIN_ELEM* @where, PIX_GAIN_ELEM* what)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListInsertBefore((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	internal static PIX_GAIN_ELEM* InsertPixGainElementAt(NativeBlockAnq* a, PIX_GAIN_ELEM* @where, PIX_GAIN_ELEM* what)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListInsertAt((CList2Base*)((byte*)a + 4), (CList2ElBs*)@where, (CList2ElBs*)what);
		return result;
	}

	/// <summary>
	/// The index c reaches ListElementAt unchecked.
	/// </summary>
	internal static PIX_GAIN_ELEM* PixGainElementAt(NativeBlockAnq* a, uint c)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListElementAt((CList2Base*)((byte*)a + 4), c);
		return result;
	}

	internal static PIX_GAIN_ELEM* PixGainElementAtOrAfter(NativeBlockAnq* a, uint c)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListElementAtOrAfter((CList2Base*)((byte*)a + 4), c);
		return result;
	}

	/// <summary>
	/// Used by InitPixGainReverseIteratorAtEnd. PixGainElementLast serves the forward at-end form.
	/// </summary>
	internal static PIX_GAIN_ELEM* PixGainElementFirst(NativeBlockAnq* a)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListFirst((CList2Base*)((byte*)a + 4));
		return result;
	}

	internal static PIX_GAIN_ELEM* PixGainElementLast(NativeBlockAnq* a)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListLast((CList2Base*)((byte*)a + 4));
		return result;
	}

	internal static PIX_GAIN_ELEM* PixGainElementRoot(NativeBlockAnq* a)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)ListRoot((CList2Base*)((byte*)a + 4));
		return result;
	}

	/// <summary>
	/// NativeBlockAnp is viewed as a node set at offset 0, with elements passed unshifted.
	/// </summary>
	internal static PIX_GAIN_ELEM* FindPixGainNode(NativeBlockAnp* a, PIX_GAIN_ELEM* h)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)NodeFind((CList2ElBs*)a, (CList2ElBs*)h);
		return result;
	}

	/// <summary>
	/// NodeFirst's result is cast back to PIX_GAIN_ELEM.
	/// </summary>
	internal static PIX_GAIN_ELEM* PixGainNodeFirst(NativeBlockAnp* a)
	{
		PIX_GAIN_ELEM* result = (PIX_GAIN_ELEM*)NodeFirst((CList2ElBs*)a);
		return result;
	}
}
