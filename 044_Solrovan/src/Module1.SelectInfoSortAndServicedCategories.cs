/*
 * Provides the low-level storage helpers behind two contiguous buffers, one of 44-byte Value
 * records and one of 12-byte ItemSelectInfo records, along with word/bit iterator, bit-counting
 * and sorting helpers and field accessors for the auto-service category settings. Each buffer
 * header holds three 32-bit addresses: first at offset 0, last at offset 4 and end at offset 8.
 * Append helpers construct a record at last and only then bump last by one record size, while
 * ReplaceStorage and ReplaceSelectStorage tear down the old block and install a new one. Builder
 * holders (bdn, cec) keep first, current and allocator words, so a partly built range can either
 * be destroyed or handed off through ResetToEnd or ReadSelectFromHolder. Settings objects are read
 * and written at fixed byte offsets, and their category list is a buffer of 8-byte entries with
 * the same first/last layout.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Swaps the 32-bit word at _Val for the word at _New_val and returns the old word. It is a
	/// plain read followed by a write, not an atomic exchange. Throughout this file pointers are
	/// stored and read as 4-byte ints.
	/// </summary>
	internal static unsafe P_BLOCK* ExchangePointer(
		P_BLOCK** _Val,
		void** _New_val)
	{
		P_BLOCK* _Result;
		P_BLOCK* _Old;
		_Old = (P_BLOCK*)*(int*)_Val;
		*(int*)_Val = *(int*)_New_val;
		_Result = _Old;
		return (_Result);
	}

	/// <summary>
	/// This is one of many identity helpers in this file: it returns its argument unchanged and
	/// exists only so that calls have a typed hop.
	/// </summary>
	internal static unsafe std.StdVectorBase* PassBdlThrough(
		std.StdVectorBase* _Val)
	{
		std.StdVectorBase* _Result = _Val;
		return (_Result);
	}

	/// <summary>
	/// Compares last (offset 4) with end (offset 8). If spare capacity remains, it constructs in
	/// place through AppendElement. If the buffer is full (last == end), it hands the current last
	/// address and the element to uvb instead. Either way it returns the pointer that the chosen
	/// path yields.
	/// </summary>
	internal static unsafe Value* InsertAtEnd(
		std.bdg* _This,
		Value* _Wherenode)
	{
		Value* _Result;
		std.StdVectorBase* _VectorVal = (std.StdVectorBase*)_This;
		if (*(int*)((nint)_VectorVal + 4) != *(int*)((nint)_VectorVal + 8))
		{
			_Result = AppendElement(_This, GetValueAlias(_Wherenode));
		}

		else
		{
			Value* _Pnode = GetValueAlias(_Wherenode);
			Value* _Pnextnode;
			_Pnextnode = *(Value**)((nint)_VectorVal + 4);
			_Result = uvb(_This, _Pnextnode, _Pnode);
		}

		return (_Result);
	}

	/// <summary>
	/// The body is empty, so ReplaceSelectStorage and ClearSelectHolder do no per-record work
	/// before freeing.
	/// </summary>
	internal static unsafe void DestroyRange(
		ItemSelectInfo* _First,
		ItemSelectInfo* _Last,
		std.cct* _Al)
	{
	}

	internal static unsafe std.cci* PassCciThrough(
		std.cci* _Val)
	{
		std.cci* _Result = _Val;
		return (_Result);
	}

	internal static unsafe std.cbe* PassCbeThrough(
		std.cbe* _Arg)
	{
		std.cbe* _Result = _Arg;
		return (_Result);
	}

	internal static unsafe uint* PassUintPointer(
		uint* _Ptr)
	{
		uint* _Result = _Ptr;
		return (_Result);
	}

	internal static unsafe void DestroyUintRange(
		uint* _First,
		uint* _Last,
		std.ccx* _Al)
	{
	}

	/// <summary>
	/// Fills _Result through zcg from the two bounds and returns _Result so that calls can chain.
	/// </summary>
	internal static unsafe std.cdf* InitFromRange(
		std.cdf* _Result,
		std.ccj* _First1,
		std.cci* _Last1)
	{
		zcg((std.cdg*)_Result, _First1, _Last1);
		return (_Result);
	}

	/// <summary>
	/// Zeroes first, last and end, which leaves an empty header with no block. A later
	/// ReplaceSelectStorage then skips its free step because first is zero.
	/// </summary>
	internal static unsafe std.cdb* ResetFields(
		std.cdb* _This)
	{
		*(int*)_This = 0;
		*(int*)((nint)_This + 4) = 0;
		*(int*)((nint)_This + 8) = 0;
		return (_This);
	}

	internal static unsafe std.cct* PassCctThrough(
		std.cct* _Al)
	{
		return (_Al);
	}

	/// <summary>
	/// Reads the Value pointer held in the iterator's first word.
	/// </summary>
	internal static unsafe Value* ReadElementAt(
		std.cbd* _Hedit)
	{
		Value* _Result = PassElementPointer(*(Value**)_Hedit);
		return (_Result);
	}

	internal static unsafe std.bdj* GetBaseAdapter(
		std.bdg* _This)
	{
		std.bdj* _Result = CastToBaseAdapter((std.bdk*)_This);
		return (_Result);
	}

	/// <summary>
	/// Calls lnp on the header first. If a block exists, it destroys [first, last) and frees the
	/// whole block, then installs _Newvec as the new buffer. Example: _Newsize 3 and _Newcapacity 5
	/// at address A give last = A+132 and end = A+220. _Newvec becomes owned by the header, and any
	/// old record pointers are dead after this call.
	/// </summary>
	internal static unsafe void ReplaceStorage(
		std.bdg* _This,
		Value* _Newvec,
		uint _Newsize,
		uint _Newcapacity)
	{
		Value** _VecPtr;
		std.StdVectorBase* _VectorVal = (std.StdVectorBase*)_This;
		_VecPtr = (Value**)_VectorVal;
		Value** _VecLastPtr;
		Value** _VecEndPtr;
		std.bdj* _Al = GetBaseAdapter(_This);
		lnp((std._Container_base0*)_VectorVal);
		_VecLastPtr = (Value**)((nint)_VectorVal + 4);
		_VecEndPtr = (Value**)((nint)_VectorVal + 8);
		if (*(int*)_VecPtr != 0)
		{
			DestroyElements(*_VecPtr, *_VecLastPtr, _Al);
			// The free count comes from the end - first span, not from the size, so the
			// unconstructed tail is released too.
			DeallocateElements(_Al, *_VecPtr, (uint)((*(int*)_VecEndPtr - *(int*)_VecPtr) / 44));
		}

		*(int*)_VecPtr = (int)_Newvec;
		*(int*)_VecLastPtr = (int)((nint)_Newvec + (int)_Newsize * 44);
		*(int*)_VecEndPtr = (int)((nint)_Newvec + (int)_Newcapacity * 44);
	}

	/// <summary>
	/// Frees _Count × 44 bytes through mdb; _Al is not consulted.
	/// </summary>
	internal static unsafe void DeallocateElements(
		std.bdj* _Al,
		Value* _Ptr,
		uint _Count)
	{
		mdb(_Ptr, _Count * 44);
	}

	internal static unsafe std.bdj* CastToBaseAdapter(
		std.bdk* _Left)
	{
		std.bdj* _Result = (std.bdj*)_Left;
		return (_Result);
	}

	internal static unsafe int* PassIntPointer(
		int* _Arg)
	{
		int* _Result = _Arg;
		return (_Result);
	}

	internal static unsafe void DestroyEmptySelectRange(
		std.cbd* _First,
		std.cbd* _Last)
	{
	}

	/// <summary>
	/// Stores the Value pointer read from *_Type into the iterator's first word.
	/// </summary>
	internal static unsafe void AssignFromIterator(
		std.cbd* _This,
		Value** _Type)
	{
		AssignElementIter((std.bdh*)_This, *PassElementPointerPtr(_Type));
	}

	internal static unsafe void DestroyEmptyCbeRange(
		std.cbe* _First,
		std.cbe* _Last)
	{
	}

	internal static unsafe void DestroyEmptyCbfRange(
		std.cbf* _First,
		std.cbf* _Last)
	{
	}

	/// <summary>
	/// Copies the P_BLOCK pointer at *_Args into the first word of _Result. The tag argument only
	/// selects this overload.
	/// </summary>
	internal static unsafe std.ccl* InitFromZeroArgs(
		std.ccl* _Result,
		std._Zero_then_variadic_args_t _Zero_then,
		P_BLOCK** _Args)
	{
		*(int*)_Result = *(int*)PassBlockPointerPtr(_Args);
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* GetSelectInfoFromIter(
		std.cbj* _Hedit)
	{
		ItemSelectInfo* _Result = GetSelectInfoPointer(_Hedit);
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* PassSelectInfoThrough(
		ItemSelectInfo* _RetType)
	{
		ItemSelectInfo* _Result = _RetType;
		return (_Result);
	}

	/// <summary>
	/// Builds the new 12-byte record at the current last address through uwr, then returns that
	/// address. Nothing here checks last against end, so the caller must make sure capacity
	/// remains.
	/// </summary>
	internal static unsafe ItemSelectInfo* AppendSelectInfo(
		std.cby* _This,
		ItemSelectInfo* _Wherenode)
	{
		ItemSelectInfo* _Result;
		std.cdb* _VectorVal = (std.cdb*)_This;
		ItemSelectInfo** _Vec;
		_Vec = (ItemSelectInfo**)((nint)_VectorVal + 4);
		ItemSelectInfo* _Pnode;
		ItemSelectInfo* tmp1 = PassSelectInfoThrough(_Wherenode);
		uwr(*_Vec, tmp1);
		NoOpSelectRange(_This, *_Vec, *_Vec);
		_Pnode = *_Vec;
		*(int*)_Vec = *(int*)_Vec + 12;
		_Result = _Pnode;
		return (_Result);
	}

	internal static unsafe std.ccj* ExchangeCcjPointer(
		std.ccj** _Val,
		std.ccj** _New_val)
	{
		std.ccj* _Result;
		std.ccj* _Old;
		_Old = (std.ccj*)*(int*)_Val;
		*(int*)_Val = *(int*)_New_val;
		_Result = _Old;
		return (_Result);
	}

	/// <summary>
	/// Reads the count as an int, reinterprets it as uint and forwards it to AllocateRaw.
	/// </summary>
	internal static unsafe Value* AllocateElements(
		std.bdj* _Al,
		uint* _Count)
	{
		Value* _Result = AllocateRaw(_Al, (uint)(*(int*)_Count));
		return (_Result);
	}

	internal static unsafe Value* DerefElementIter(
		Value** _Ptr)
	{
		Value* _Result = *_Ptr;
		return (_Result);
	}

	/// <summary>
	/// Same pattern as AppendSelectInfo for the 44-byte Value records. It constructs at last
	/// through ConstructElementAt, then advances last by one record and returns the new record's
	/// address.
	/// </summary>
	internal static unsafe Value* AppendElement(
		std.bdg* _This,
		Value* _Wherenode)
	{
		Value* _Result;
		std.StdVectorBase* _VectorVal = (std.StdVectorBase*)_This;
		Value** _Vec;
		_Vec = (Value**)((nint)_VectorVal + 4);
		Value* _Pnode;
		Value* tmp2 = GetValueAlias(_Wherenode);
		Value* tmp3 = PassElementThrough(*_Vec);
		ConstructElementAt(GetBaseAdapter(_This), tmp3, tmp2);
		NoOpElementRange(_This, *_Vec, *_Vec);
		Value* tmp4 = *_Vec;
		*(int*)_Vec = *(int*)_Vec + 44;
		_Pnode = tmp4;
		_Result = _Pnode;
		return (_Result);
	}

	internal static unsafe Value* PassElementPointer(
		Value* _Ptr)
	{
		Value* _Result = _Ptr;
		return (_Result);
	}

	/// <summary>
	/// Walks [_First, _Last) in 44-byte steps, calling ResetElement on each record; equal bounds do
	/// nothing. The span must be a multiple of 44, because the loop ends only on exact equality.
	/// </summary>
	internal static unsafe void DestroyElements(
		Value* _First,
		Value* _Last,
		std.bdj* _Al)
	{
		while (_First != _Last)
		{
			ResetElement(_Al, PassElementThrough(_First));
			_First = (Value*)((nint)_First + 44);
		}
	}

	/// <summary>
	/// Sets first to current and returns current. After this, DestroyHolder sees an empty range, so
	/// the records built so far survive the holder's cleanup and pass to whoever took the returned
	/// end.
	/// </summary>
	internal static unsafe Value* ResetToEnd(
		std.bdn* _This)
	{
		*(int*)_This = *(int*)((nint)_This + 4);
		Value* _Result = *(Value**)((nint)_This + 4);
		return (_Result);
	}

	/// <summary>
	/// Destroys the records built so far, [first, current), with the allocator stored at offset 8.
	/// </summary>
	internal static unsafe void DestroyHolder(
		std.bdn* _This)
	{
		DestroyElements(*(Value**)_This, *(Value**)((nint)_This + 4), *(std.bdj**)((nint)_This + 8));
	}

	/// <summary>
	/// Starts first and current both at _Dest, so the holder owns nothing until an append advances
	/// current.
	/// </summary>
	internal static unsafe std.bdn* InitHolder(
		std.bdn* _This,
		Value* _Dest,
		std.bdj* _Al_)
	{
		*(int*)_This = (int)_Dest;
		*(int*)((nint)_This + 4) = (int)_Dest;
		*(int*)((nint)_This + 8) = (int)_Al_;
		return (_This);
	}

	internal static unsafe int* PassIntPointerValue(
		int* _Val)
	{
		int* _Result = _Val;
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* GetSelectInfoPointer(
		std.cbj* _This)
	{
		ItemSelectInfo* _Result = PassSelectInfoArg(*(ItemSelectInfo**)_This);
		return (_Result);
	}

	internal static unsafe void NoOpSelectRange(
		std.cby* _This,
		ItemSelectInfo* _Ptr,
		ItemSelectInfo* _PtrSelect)
	{
	}

	/// <summary>
	/// Mirrors ReplaceStorage for 12-byte records. The old block is freed by its end - first span,
	/// and DestroyRange adds no per-record work. Example: _Newsize 2 and _Newcapacity 4 at address
	/// A give last = A+24 and end = A+48.
	/// </summary>
	internal static unsafe void ReplaceSelectStorage(
		std.cby* _This,
		ItemSelectInfo* _Newvec,
		uint _Newsize,
		uint _Newcapacity)
	{
		ItemSelectInfo** _VecPtr;
		std.cdb* _VectorVal = (std.cdb*)_This;
		_VecPtr = (ItemSelectInfo**)_VectorVal;
		ItemSelectInfo** _VecLastPtr;
		ItemSelectInfo** _VecEndPtr;
		std.cct* _Al = GetItemSelectInfoAllocator(_This);
		lnp((std._Container_base0*)_VectorVal);
		_VecLastPtr = (ItemSelectInfo**)((nint)_VectorVal + 4);
		_VecEndPtr = (ItemSelectInfo**)((nint)_VectorVal + 8);
		if (*(int*)_VecPtr != 0)
		{
			DestroyRange(*_VecPtr, *_VecLastPtr, _Al);
			DeallocateItemSelectInfos(_Al, *_VecPtr, (uint)((*(int*)_VecEndPtr - *(int*)_VecPtr) / 12));
		}

		*(int*)_VecPtr = (int)_Newvec;
		*(int*)_VecLastPtr = (int)((nint)_Newvec + (int)_Newsize * 12);
		*(int*)_VecEndPtr = (int)((nint)_Newvec + (int)_Newcapacity * 12);
	}

	/// <summary>
	/// Grows by half again and falls back to _Newsize when that is larger. Example: with capacity
	/// 10, a request for 12 gets 15, and a request for 20 gets 20. When old &gt; max - old/2, it
	/// returns max, so old + old/2 is never computed past the limit. The old capacity comes from
	/// GetSelectCount, which measures end - first.
	/// </summary>
	internal static unsafe uint GrowSelectCapacity(
		std.cby* _This,
		uint _Newsize)
	{
		uint _Result;
		uint _Oldcapacity = GetSelectCount(_This);
		uint _Geometric;
		uint _Maxsize = uvo(_This);
		if (_Oldcapacity > _Maxsize - _Oldcapacity / 2)
		{
			_Result = _Maxsize;
		}

		else
		{
			_Geometric = _Oldcapacity + _Oldcapacity / 2;
			if (_Geometric < _Newsize)
			{
				_Result = _Newsize;
			}

			else
			{
				_Result = _Geometric;
			}
		}

		return (_Result);
	}

	/// <summary>
	/// Runs CleanupStorage on the same object viewed as cbe and returns it.
	/// </summary>
	internal static unsafe std.cbf* FinalizeIter(
		std.cbf* _This)
	{
		CleanupStorage((std.cbe*)_This);
		std.cbf* _Result = _This;
		return (_Result);
	}

	/// <summary>
	/// After ValidateBitIterator, reports equal only when the first word and the second word both
	/// match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreEqual(
		std.ccc* _This,
		std.ccc* _Right)
	{
		ValidateBitIterator(_This, _Right);
		bool _Result;
		if (*(int*)_This == *(int*)_Right && *(int*)((nint)_This + 4) == *(int*)((nint)_Right + 4))
		{
			_Result = true;
		}

		else
		{
			_Result = false;
		}

		return (_Result);
	}

	internal static unsafe void AssignElementIter(
		std.bdh* _This,
		Value* _Ptr)
	{
		*(int*)_This = (int)PassElementArg(_Ptr);
	}

	internal static unsafe void NoOpElementRange(
		std.bdg* _This,
		Value* _PtrFirst,
		Value* _PtrLast)
	{
	}

	/// <summary>
	/// The same growth rule as GrowSelectCapacity, for the Value buffer, with usl supplying the
	/// maximum.
	/// </summary>
	internal static unsafe uint GrowElementCapacity(
		std.bdg* _This,
		uint _Newsize)
	{
		uint _Result;
		uint _Oldcapacity = GetValueVectorCount(_This);
		uint _Geometric;
		uint _Maxsize = usl(_This);
		if (_Oldcapacity > _Maxsize - _Oldcapacity / 2)
		{
			_Result = _Maxsize;
		}

		else
		{
			_Geometric = _Oldcapacity + _Oldcapacity / 2;
			if (_Geometric < _Newsize)
			{
				_Result = _Newsize;
			}

			else
			{
				_Result = _Geometric;
			}
		}

		return (_Result);
	}

	/// <summary>
	/// Gets the byte size from ComputeParamByteSize and the memory from mgo; no records are
	/// constructed.
	/// </summary>
	internal static unsafe Value* AllocateRaw(
		std.bdj* _This,
		uint _Count)
	{
		Value* _Result = (Value*)mgo(ComputeParamByteSize(_Count));
		return (_Result);
	}

	internal static unsafe void ReleaseHolder(
		std.cdu* _This)
	{
		ReleaseBuffer((std.cdm*)_This);
	}

	/// <summary>
	/// Frees one 20-byte block at offset 4 through the allocator word at offset 0, but only when
	/// the pointer is nonzero.
	/// </summary>
	internal static unsafe void ReleaseBuffer(
		std.cdm* _This)
	{
		if (*(int*)((nint)_This + 4) != 0)
		{
			FreeBlocks(*(std.cck**)_This, *(std.ccj**)((nint)_This + 4), 1);
		}
	}

	internal static unsafe std.cct* GetCctBase(
		std.cby* _This)
	{
		std.cct* _Result = CastToCct((std.ccw*)_This);
		return (_Result);
	}

	/// <summary>
	/// Returns (end - first) / 12, the capacity in records rather than the filled size. Example: a
	/// 48-byte span gives 4.
	/// </summary>
	internal static unsafe uint GetSelectCount(
		std.cby* _Left)
	{
		std.cdb* _Tmp = (std.cdb*)_Left;
		uint _Result = (uint)((*(int*)((nint)_Tmp + 8) - *(int*)_Tmp) / 12);
		return (_Result);
	}

	/// <summary>
	/// Returns a fixed cap and ignores _Al. It is the same bound that ComputeSelectAllocSize
	/// checks.
	/// </summary>
	internal static unsafe uint MaxSelectCount(
		std.cct* _Al)
	{
		uint _Result = 357913941;
		return (_Result);
	}

	internal static unsafe std.cbe* CleanupStorage(
		std.cbe* _This)
	{
		ReleaseRefHolder((std.ccc*)_This);
		std.cbe* _Result = _This;
		return (_Result);
	}

	internal static unsafe std.cct* CastToCct(
		std.ccw* _Left)
	{
		std.cct* _Result = (std.cct*)_Left;
		return (_Result);
	}

	/// <summary>
	/// Returns a fixed cap regardless of _Al.
	/// </summary>
	internal static unsafe uint MaxElementCount(
		std.cck* _Al)
	{
		uint _Result = 214748364;
		return (_Result);
	}

	/// <summary>
	/// Frees _Count blocks of 20 bytes each through mdb.
	/// </summary>
	internal static unsafe void FreeBlocks(
		std.cck* _Al,
		std.ccj* _Ptr,
		uint _Count)
	{
		mdb(_Ptr, _Count * 20);
	}

	internal static unsafe std.ccc* ReleaseRefHolder(
		std.ccc* _This)
	{
		DecrementRefFlag(_This);
		std.ccc* _Result = _This;
		return (_Result);
	}

	internal static unsafe std.cck* CastToCck(
		std.ccu* _Left)
	{
		std.cck* _Result = (std.cck*)_Left;
		return (_Result);
	}

	/// <summary>
	/// Offset 0 holds a word address and offset 4 a bit index. This steps one bit back, borrowing a
	/// word when the index is zero. Examples: (P, 5) becomes (P, 4), and (P, 0) becomes (P - 4,
	/// 31).
	/// </summary>
	internal static unsafe void DecrementRefFlag(
		std.ccc* _This)
	{
		if (*(int*)((nint)_This + 4) != 0)
		{
			*(int*)((nint)_This + 4) = *(int*)((nint)_This + 4) - 1;
		}

		else
		{
			*(int*)((nint)_This + 4) = 31;
			*(int*)_This = *(int*)_This - 4;
		}
	}

	internal static unsafe bool* PassBoolPointer(
		bool* _Arg)
	{
		bool* _Result = _Arg;
		return (_Result);
	}

	internal static unsafe Value** PassElementPointerPtr(
		Value** _Arg)
	{
		Value** _Result = _Arg;
		return (_Result);
	}

	internal static int GetLeadingBitIndex(
		uint _Val)
	{
		int _Result = GetLeadingBitIndexImpl(_Val);
		return (_Result);
	}

	/// <summary>
	/// Views both arguments as cbe and returns AreCccEqual, which yields true when the two word
	/// pairs differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreIteratorsEqual(
		std.cbf* _Left,
		std.cbf* _Right)
	{
		std.cbe* tmp5 = CastCbfToCbe(_Left);
		std.cbe* tmp6 = CastCbfToCbe(_Right);
		bool _Result = AreCccEqual((std.ccc*)tmp5, (std.ccc*)tmp6);
		return (_Result);
	}

	internal static unsafe std.cbf* PassCbfThrough(
		std.cbf* _Arg)
	{
		std.cbf* _Result = _Arg;
		return (_Result);
	}

	internal static unsafe P_BLOCK** PassBlockPointerPtr(
		P_BLOCK** _Arg)
	{
		P_BLOCK** _Result = _Arg;
		return (_Result);
	}

	/// <summary>
	/// Packs a 4-byte pointer at offset 0 and a single bool byte at offset 4. MakePairFromCcj does
	/// the same through the other pass-through helper.
	/// </summary>
	internal static unsafe std.cdk* MakePairCcjBool(
		std.cdk* _This,
		std.ccj** _Val1,
		bool* _Val2)
	{
		*(int*)_This = *(int*)PassCcjPointerPtr(_Val1);
		*(byte*)((nint)_This + 4) = *(byte*)PassBoolArg(_Val2);
		return (_This);
	}

	internal static unsafe int* PassIntRef(
		int* _Arg)
	{
		int* _Result = _Arg;
		return (_Result);
	}

	internal static unsafe std.cdk* MakePairFromCcj(
		std.cdk* _This,
		std.ccj** _Val1,
		bool* _Val2)
	{
		*(int*)_This = *(int*)PassCcjPointerPtrAlt(_Val1);
		*(byte*)((nint)_This + 4) = *(byte*)PassBoolArg(_Val2);
		return (_This);
	}

	internal static unsafe std.cdf* PassCdfThrough(
		std.cdf* _Arg)
	{
		std.cdf* _Result = _Arg;
		return (_Result);
	}

	internal static unsafe void NoOpCbjRange(
		std.cbj* _First,
		std.cbj* _Last)
	{
	}

	internal static unsafe ItemSelectInfo* AllocateSelect(
		std.cct* _Al,
		uint* _Count)
	{
		ItemSelectInfo* _Result = AllocateSelectRaw(_Al, (uint)(*(int*)_Count));
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* PassSelectPointer(
		ItemSelectInfo* _Ptr)
	{
		ItemSelectInfo* _Result = _Ptr;
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* DerefSelectIter(
		ItemSelectInfo** _Ptr)
	{
		ItemSelectInfo* _Result = *_Ptr;
		return (_Result);
	}

	internal static unsafe int* PassIntValue(
		int* _Val)
	{
		int* _Result = _Val;
		return (_Result);
	}

	internal static unsafe void NoOpCckDealloc(
		std.cck* _Al,
		int* _Ptr)
	{
	}

	/// <summary>
	/// Constructs a record at current from GetValueCopy(_Val), then advances current by 44. Because
	/// current moves only after construction, DestroyHolder never visits an unbuilt slot.
	/// </summary>
	internal static unsafe void AppendElementValue(
		std.bdn* _This,
		Value* _Val)
	{
		Value* _Pnode = GetValueCopy(_Val);
		Value* tmp7 = PassElementThrough(*(Value**)((nint)_This + 4));
		ConstructElementFromSelect(*(std.bdj**)((nint)_This + 8), tmp7, _Pnode);
		*(int*)((nint)_This + 4) = *(int*)((nint)_This + 4) + 44;
	}

	internal static unsafe Value* PassElementThrough(
		Value* _Ptr)
	{
		Value* _Result = _Ptr;
		return (_Result);
	}

	internal static unsafe void ConstructElementAt(
		std.bdj* _Al,
		Value* _Ptr,
		Value* _Val)
	{
		yqn((Value*)@new(44, _Ptr), GetValueAlias(_Val));
	}

	internal static unsafe Value* DerefElementIter2(
		Value** _Ptr)
	{
		Value* _Result = *_Ptr;
		return (_Result);
	}

	internal static unsafe bool* PassBoolArg(
		bool* _Arg)
	{
		bool* _Result = _Arg;
		return (_Result);
	}

	/// <summary>
	/// Tears down one record through DestroyValue with a second argument of 0; _Al is not used.
	/// </summary>
	internal static unsafe void ResetElement(
		std.bdj* _Al,
		Value* _Ptr)
	{
		DestroyValue(_Ptr, 0);
	}

	internal static unsafe void NoOpCcjRelease(
		std.ccj** _Obj)
	{
	}

	internal static unsafe std.ccj* ExchangeCcjVoidPointer(
		std.ccj** _Val,
		void** _New_val)
	{
		std.ccj* _Result;
		std.ccj* _Old;
		_Old = (std.ccj*)*(int*)_Val;
		*(int*)_Val = *(int*)_New_val;
		_Result = _Old;
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* PassSelectInfoArg(
		ItemSelectInfo* _Ptr)
	{
		ItemSelectInfo* _Result = _Ptr;
		return (_Result);
	}

	internal static unsafe Value* PassElementArg(
		Value* _Ptr)
	{
		Value* _Result = _Ptr;
		return (_Result);
	}

	/// <summary>
	/// The cec counterpart of ResetToEnd: it sets first to current and returns current, so
	/// ClearSelectHolder then covers an empty range.
	/// </summary>
	internal static unsafe ItemSelectInfo* ReadSelectFromHolder(
		std.cec* _This)
	{
		*(int*)_This = *(int*)((nint)_This + 4);
		ItemSelectInfo* _Result = *(ItemSelectInfo**)((nint)_This + 4);
		return (_Result);
	}

	/// <summary>
	/// Passes [first, current) to DestroyRange, whose body is empty.
	/// </summary>
	internal static unsafe void ClearSelectHolder(
		std.cec* _This)
	{
		DestroyRange(*(ItemSelectInfo**)_This, *(ItemSelectInfo**)((nint)_This + 4), *(std.cct**)((nint)_This + 8));
	}

	/// <summary>
	/// Starts first and current at _Dest and stores the allocator at offset 8.
	/// </summary>
	internal static unsafe std.cec* InitSelectHolder(
		std.cec* _This,
		ItemSelectInfo* _Dest,
		std.cct* _Al_)
	{
		*(int*)_This = (int)_Dest;
		*(int*)((nint)_This + 4) = (int)_Dest;
		*(int*)((nint)_This + 8) = (int)_Al_;
		return (_This);
	}

	/// <summary>
	/// Sizes the request through ComputeSelectAllocSize and gets the memory from mgo.
	/// </summary>
	internal static unsafe ItemSelectInfo* AllocateSelectRaw(
		std.cct* _Al,
		uint _Count)
	{
		ItemSelectInfo* _Result = (ItemSelectInfo*)mgo(ComputeSelectAllocSize(_Count));
		return (_Result);
	}

	/// <summary>
	/// A strict less-than that ignores _Pred: equal values give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LessThanInts(
		std.ValueNode2* _Pred,
		int* _Left,
		int* _Right)
	{
		bool _Result;
		if (*_Left < *_Right)
		{
			_Result = true;
		}

		else
		{
			_Result = false;
		}

		return (_Result);
	}

	internal static unsafe void DeallocateCck(
		std.cck* _Al,
		std.ccj* _Ptr,
		uint _Count)
	{
		mdb(_Ptr, _Count * 20);
	}

	internal static unsafe std.cbe* CastCbfToCbe(
		std.cbf* _This)
	{
		std.cbe* _Result = (std.cbe*)_This;
		return (_Result);
	}

	/// <summary>
	/// Returns the negation of AreEqual, so it is true when either word differs.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreCccEqual(
		std.ccc* _Left,
		std.ccc* _Right)
	{
		bool _Result;
		if (!AreEqual(_Left, _Right))
		{
			_Result = true;
		}

		else
		{
			_Result = false;
		}

		return (_Result);
	}

	/// <summary>
	/// Clears the word at offset 4, then stores a fresh single-block allocation there. A block
	/// already held is not freed here, so call ReleaseBuffer first if one exists.
	/// </summary>
	internal static unsafe void ResetCdm(
		std.cdm* _This)
	{
		*(int*)((nint)_This + 4) = 0;
		std.cck* _Al = *(std.cck**)_This;
		*(int*)((nint)_This + 4) = (int)AllocateCcj(_Al, 1);
	}

	/// <summary>
	/// Records the allocator at offset 0 and starts with no block at offset 4.
	/// </summary>
	internal static unsafe std.cdm* InitCdm(
		std.cdm* _This,
		std.cck* _Al_)
	{
		*(int*)_This = (int)_Al_;
		*(int*)((nint)_This + 4) = 0;
		return (_This);
	}

	internal static unsafe std.ValueNode2* CastCefToCed(
		std.cef* _This)
	{
		std.ValueNode2* _Result = (std.ValueNode2*)_This;
		return (_Result);
	}

	/// <summary>
	/// mgq turns _Count into the request size, and mgo supplies the memory.
	/// </summary>
	internal static unsafe std.ccj* AllocateCcj(
		std.cck* _Al,
		uint _Count)
	{
		std.ccj* _Result = (std.ccj*)mgo(mgq(_Count));
		return (_Result);
	}

	/// <summary>
	/// Picks zch when __isa_available is at least 5 and zci otherwise; both receive the same value.
	/// </summary>
	internal static int GetLeadingBitIndexImpl(
		uint _Val)
	{
		int _Result;
		if (__isa_available >= 5)
		{
			_Result = zch(_Val);
		}

		else
		{
			_Result = zci(_Val);
		}

		return (_Result);
	}

	/// <summary>
	/// ~v &amp; (v - 1) keeps only the bits below the lowest set bit, so 32 minus that mask's
	/// leading-zero count is the number of trailing zero bits. Examples: v = 8 gives mask 7, the
	/// loop returns 29, and the result is 3. v = 0 gives an all-ones mask and a result of 32.
	/// </summary>
	internal static int CountLeadingZeros(
		uint _Val)
	{
		int _Result;
		_Result = 32 - CountLeadingZerosLoop(~_Val & _Val - 1);
		return (_Result);
	}

	internal static unsafe std.ccj** PassCcjPointerPtr(
		std.ccj** _Arg)
	{
		std.ccj** _Result = _Arg;
		return (_Result);
	}

	internal static unsafe void WriteIntAt(
		std.cck* _Al,
		int* _Ptr, int* _Val)
	{
		*(int*)@new(4, _Ptr) = *PassIntRef(_Val);
	}

	internal static unsafe void WriteCcjAt(
		std.ccj** _Obj,
		std.ccj** _New_pref)
	{
		*(int*)@new(4, PassCcjPointerVal(_Obj)) = *(int*)PassCcjPointerPtr(_New_pref);
	}

	internal static unsafe std.ccj** PassCcjPointerPtrAlt(
		std.ccj** _Arg)
	{
		std.ccj** _Result = _Arg;
		return (_Result);
	}

	/// <summary>
	/// Calls uyt on the whole range, then drops the last record, repeating while two or more
	/// records remain. Example: 4 records lead to calls on spans of 4, 3 and 2.
	/// </summary>
	internal static unsafe void SortLoop(
		ItemSelectInfo* _First,
		ItemSelectInfo* _Last,
		std.AllocatorHandle _Pred)
	{
		while (((nint)_Last - (nint)_First) / 12 >= 2)
		{
			uyt(_First, _Last, _Pred);
			_Last = (ItemSelectInfo*)((nint)_Last - 12);
		}
	}

	internal static unsafe ItemSelectInfo* PassSelectValue(
		ItemSelectInfo* _Val)
	{
		ItemSelectInfo* _Result = _Val;
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* DerefSelectPointer(
		ItemSelectInfo** _Val)
	{
		ItemSelectInfo* _Result = *_Val;
		return (_Result);
	}

	/// <summary>
	/// Constructs the record at current through uwu, using the allocator at offset 8, then advances
	/// current by 12.
	/// </summary>
	internal static unsafe void AppendSelectAt(
		std.cec* _This,
		ItemSelectInfo* _Val)
	{
		ItemSelectInfo* tmp8 = PassSelectInfoThrough(_Val);
		ItemSelectInfo* tmp9 = PassSelectPointer(*(ItemSelectInfo**)((nint)_This + 4));
		uwu(*(std.cct**)((nint)_This + 8), tmp9, tmp8);
		*(int*)((nint)_This + 4) = *(int*)((nint)_This + 4) + 12;
	}

	/// <summary>
	/// Same as ConstructElementAt, except that the source comes from GetValueCopy instead of
	/// GetValueAlias.
	/// </summary>
	internal static unsafe void ConstructElementFromSelect(
		std.bdj* _Al,
		Value* _Ptr,
		Value* _Val)
	{
		yqn((Value*)@new(44, _Ptr), GetValueCopy(_Val));
	}

	internal static unsafe void AppendElementAt(
		std.bdn* _This,
		Value* _Val)
	{
		Value* _Pnode = GetValueAlias(_Val);
		Value* tmp10 = PassElementThrough(*(Value**)((nint)_This + 4));
		ConstructElementAt(*(std.bdj**)((nint)_This + 8), tmp10, _Pnode);
		*(int*)((nint)_This + 4) = *(int*)((nint)_This + 4) + 44;
	}

	/// <summary>
	/// Counts above 357913941 call lnm before the multiply. Up to that bound the product fits a
	/// uint, since 357913941 × 12 = 4294967292.
	/// </summary>
	internal static uint ComputeSelectAllocSize(
		uint _Count)
	{
		uint _Result;
		if (_Count > 357913941)
		{
			lnm();
		}

		_Result = _Count * 12;
		return (_Result);
	}

	internal static unsafe std.cci* PassCciArg(
		std.cci* _Val)
	{
		std.cci* _Result = _Val;
		return (_Result);
	}

	/// <summary>
	/// Binary search over halves, quarters and so on. Example for 7: shifts 16, 8 and 4 give 0;
	/// shift 2 gives 1, so Ans becomes 30 and Val becomes 1; shift 1 gives 0. The result is 30 - 1
	/// = 29. Zero input returns 32.
	/// </summary>
	internal static int CountLeadingZerosLoop(
		uint _Val)
	{
		int _Result;
		uint _Tmp = 0;
		uint _Ans;
		uint _Shift;
		_Ans = 32;
		_Shift = 16;
		do
		{
			_Tmp = _Val >> (int)_Shift;
			if (_Tmp != 0)
			{
				_Ans -= _Shift;
				_Val = _Tmp;
			}

			_Shift >>= 1;
		}
		while (_Shift != 0);
		// At this point Val is 0 or 1, so subtracting it accounts for the final bit.
		_Result = (int)(_Ans - _Val);
		return (_Result);
	}

	internal static unsafe std.ccj** PassCcjPointerVal(
		std.ccj** _Obj)
	{
		std.ccj** _Result = _Obj;
		return (_Result);
	}

	/// <summary>
	/// Ignores _Pred and delegates the ordering to CompareItemSelectInfo.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LessSelect(
		std.AllocatorHandle* _Pred,
		ItemSelectInfo* _Left,
		ItemSelectInfo* _Right)
	{
		bool _Result = CompareItemSelectInfo(_Left, _Right);
		return (_Result);
	}

	internal static unsafe ItemSelectInfo* MoveRangeSelect(
		ItemSelectInfo* _First,
		ItemSelectInfo* _Last,
		ItemSelectInfo* _Dest)
	{
		ItemSelectInfo* _Result = uyz(_First, _Last, _Dest);
		return (_Result);
	}

	/// <summary>
	/// Steps back exactly one 12-byte record; IncrementSelectIter steps forward by the same amount.
	/// </summary>
	internal static unsafe ItemSelectInfo* DecrementSelectIter(
		ItemSelectInfo* _First)
	{
		_First = (ItemSelectInfo*)((nint)_First - 12);
		ItemSelectInfo* _Result = _First;
		return (_Result);
	}

	/// <summary>
	/// For more than 40 records, it runs uzc on three spread triples and then on their middles.
	/// Example: count 100 gives step 12 and double 24, so the triples are (first, first+12,
	/// first+24), (mid-12, mid, mid+12), (last-24, last-12, last), and finally (first+12, mid,
	/// last-12), all counted in records. Here _Last is used as a record position, not past the end.
	/// Smaller ranges get a single uzc on first, mid and last.
	/// </summary>
	internal static unsafe void MedianOfThree(
		ItemSelectInfo* _First,
		ItemSelectInfo* _Mid,
		ItemSelectInfo* _Last,
		std.AllocatorHandle _Pred)
	{
		int _Count = (int)(((nint)_Last - (nint)_First) / 12);
		int _Count_div_8;
		int _Count_div_8_x2;
		if (40 < _Count)
		{
			_Count_div_8 = _Count + 1 >> 3;
			_Count_div_8_x2 = _Count_div_8 << 1;
			uzc(_First, (ItemSelectInfo*)((nint)_First + _Count_div_8 * 12), (ItemSelectInfo*)((nint)_First + _Count_div_8_x2 * 12), _Pred);
			uzc((ItemSelectInfo*)((nint)_Mid - _Count_div_8 * 12), _Mid, (ItemSelectInfo*)((nint)_Mid + _Count_div_8 * 12), _Pred);
			uzc((ItemSelectInfo*)((nint)_Last - _Count_div_8_x2 * 12), (ItemSelectInfo*)((nint)_Last - _Count_div_8 * 12), _Last, _Pred);
			uzc((ItemSelectInfo*)((nint)_First + _Count_div_8 * 12), _Mid, (ItemSelectInfo*)((nint)_Last - _Count_div_8 * 12), _Pred);
		}

		else
		{
			uzc(_First, _Mid, _Last, _Pred);
		}
	}

	internal static unsafe ItemSelectInfo* IncrementSelectIter(
		ItemSelectInfo* _First)
	{
		_First = (ItemSelectInfo*)((nint)_First + 12);
		ItemSelectInfo* _Result = _First;
		return (_Result);
	}

	/// <summary>
	/// Stores the two ItemSelectInfo pointers at offsets 0 and 4.
	/// </summary>
	internal static unsafe std.ceg* MakePairSelect(
		std.ceg* _This,
		ItemSelectInfo** _Val1,
		ItemSelectInfo** _Val2)
	{
		*(int*)_This = *(int*)PassSelectPointerPtr(_Val1);
		*(int*)((nint)_This + 4) = *(int*)PassSelectPointerPtr(_Val2);
		return (_This);
	}

	internal static unsafe ItemSelectInfo** PassSelectPointerPtr(
		ItemSelectInfo** _Arg)
	{
		ItemSelectInfo** _Result = _Arg;
		return (_Result);
	}

	/// <summary>
	/// Returns _Where untouched: no allocation happens, and _Size and _Tag are ignored.
	/// </summary>
	internal static unsafe void* PlacementNew(
		uint _Size,
		void* _Where,
		z.__clr_placement_new_t _Tag)
	{
		void* _Result = _Where;
		return (_Result);
	}

	internal static unsafe void* PlacementNew(
		uint _Size,
		void* _Where,
		ay.__clr_placement_new_t _Tag)
	{
		void* _Result = _Where;
		return (_Result);
	}

	/// <summary>
	/// This matching placement delete has an empty body.
	/// </summary>
	internal static unsafe void delete(
		void* _Ptr,
		void* _Where,
		ay.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// CategorySettings keeps an id at offset 4, a kind at offset 8 and an options string at offset
	/// 12. Writing the options goes through aali.
	/// </summary>
	internal static unsafe void SetCategoryId(
		MdbAutoService.CategorySettings* _this, uint v) =>
		*(int*)((nint)_this + 4) = (int)v;

	internal static unsafe MDB_TYPE GetCategoryKind(
		MdbAutoService.CategorySettings* _this) =>
		(MDB_TYPE)(*(int*)((nint)_this + 8));

	internal static unsafe void SetCategoryKind(
		MdbAutoService.CategorySettings* _this, MDB_TYPE v) =>
		*(int*)((nint)_this + 8) = (int)v;

	internal static unsafe std.NativeString* GetCategoryOptions(
		MdbAutoService.CategorySettings* _this) =>
		(std.NativeString*)((nint)_this + 12);

	internal static unsafe void SetCategoryOptions(
		MdbAutoService.CategorySettings* _this, std.NativeString* v) =>
		aali((std.NativeString*)((nint)_this + 12), v);

	/// <summary>
	/// CategoryDeleteSettings keeps two 64-bit limits at offsets 64 and 72 and a 32-bit action code
	/// at offset 80.
	/// </summary>
	internal static unsafe ulong GetDeleteSizeLimit(
		MdbAutoService.CategoryDeleteSettings* _this) =>
		(ulong)(*(long*)((nint)_this + 64));

	internal static unsafe void SetDeleteSizeLimit(
		MdbAutoService.CategoryDeleteSettings* _this, ulong v) =>
		*(long*)((nint)_this + 64) = (long)v;

	internal static unsafe ulong GetDeleteAgeLimit(
		MdbAutoService.CategoryDeleteSettings* _this) =>
		(ulong)(*(long*)((nint)_this + 72));

	internal static unsafe void SetDeleteAgeLimit(
		MdbAutoService.CategoryDeleteSettings* _this, ulong v) =>
		*(long*)((nint)_this + 72) = (long)v;

	internal static unsafe MdbAutoService.ActionTypes GetDeleteAction(
		MdbAutoService.CategoryDeleteSettings* _this) =>
		(MdbAutoService.ActionTypes)(*(int*)((nint)_this + 80));

	internal static unsafe void SetDeleteAction(
		MdbAutoService.CategoryDeleteSettings* _this, MdbAutoService.ActionTypes v) =>
		*(int*)((nint)_this + 80) = (int)v;

	/// <summary>
	/// Settings begins with its category list, so the pointer is read directly as the list header.
	/// </summary>
	internal static unsafe uint GetServicedCount(
		MdbAutoService.Settings* _this) =>
		CountServicedCategories((std.chb*)_this);

	internal static unsafe MdbAutoService.ServicedCategories_t* AsServicedCategories(
		MdbAutoService.Settings* _this) =>
		(MdbAutoService.ServicedCategories_t*)_this;

	/// <summary>
	/// Copy-assigns by treating both Settings objects as their leading category lists and
	/// delegating to vgo.
	/// </summary>
	[SpecialName]
	internal static unsafe MdbAutoService.Settings* CopyAssignSettings(
		MdbAutoService.Settings* _this, MdbAutoService.Settings* _0)
	{
		CopyAssignCategories((MdbAutoService.ServicedCategories_t*)_this, (MdbAutoService.ServicedCategories_t*)_0);
		return _this;
	}

	[SpecialName]
	internal static unsafe MdbAutoService.ServicedCategories_t* CopyAssignCategories(
		MdbAutoService.ServicedCategories_t* _this, MdbAutoService.ServicedCategories_t* _0)
	{
		vgo((std.chb*)_this, (std.chb*)_0);
		return _this;
	}

	internal static unsafe MdbAutoService.Settings* AssignSettings(
		MdbAutoService.Settings* _this, MdbAutoService.Settings* _0)
	{
		AssignCategoriesChain((MdbAutoService.ServicedCategories_t*)_this, (MdbAutoService.ServicedCategories_t*)_0);
		return _this;
	}

	internal static unsafe MdbAutoService.ServicedCategories_t* AssignCategoriesChain(
		MdbAutoService.ServicedCategories_t* _this, MdbAutoService.ServicedCategories_t* _0)
	{
		AssignServicedCategories((std.chb*)_this, (std.chb*)_0);
		return _this;
	}

	internal static unsafe void ClearServicedCategories(
		MdbAutoService.ServicedCategories_t* _this) =>
		ClearCategoriesImpl((std.chb*)_this);

	/// <summary>
	/// Counts 16-bit units up to the first zero unit. Example: "ab" followed by a zero gives 2, and
	/// an immediate zero gives 0. The input must contain a zero unit.
	/// </summary>
	internal static unsafe uint MeasureWideString(char* _First)
	{
		char* _Next = _First;
		while (*(short*)_Next != 0)
		{
			_Next = (char*)((nint)_Next + 2);
		}

		uint _Result = (uint)(int)((nint)_Next - (nint)_First >> 1);
		return (_Result);
	}

	internal static unsafe MdbAutoService.ServicedCategories_t* ResetCategories(
		MdbAutoService.ServicedCategories_t* _this)
	{
		// The one-argument vgo overload is applied to the list.
		vgo((std.chb*)_this);
		return _this;
	}

	/// <summary>
	/// Calls AdvanceIterator on the cgz view and returns the same pointer.
	/// </summary>
	internal static unsafe std.cgy* ResetCategoryStorage(
		std.cgy* _This)
	{
		AdvanceIterator((std.cgz*)_This);
		std.cgy* _Result = _This;
		return (_Result);
	}

	internal static unsafe std.cgu* GetCategoryRange(
		std.cgy* _This)
	{
		std.cgu* _Result = GetIteratorTarget((std.cgz*)_This);
		return (_Result);
	}

	/// <summary>
	/// Negates AreIteratorsEqual, which itself returns true when the pairs differ, so this is true
	/// when the two pairs match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreCategoriesDifferent(
		std.cgz* _This,
		std.cgz* _Right)
	{
		bool _Result;
		if (!AreIteratorsEqual(_This, _Right))
		{
			_Result = true;
		}

		else
		{
			_Result = false;
		}

		return (_Result);
	}

	internal static unsafe void DisposeCategoryIter(
		std.cgu* _This)
	{
		ReleaseBufferIfAllocated((std.cha*)_This);
	}

	/// <summary>
	/// Zeroes both words before CopyPairState copies the state from _0.
	/// </summary>
	[SpecialName]
	internal static unsafe std.cgu* AssignCategoryIter(
		std.cgu* _This,
		std.cgu* _0)
	{
		ResetCategoryHandle((std.cha*)_This);
		CopyPairState((std.cha*)_This, _0);
		return (_This);
	}

	internal static unsafe MdbAutoService.CategorySettings* GetFirstCategory(
		std.cha* _This)
	{
		// Reads the CategorySettings pointer held in the first word.
		MdbAutoService.CategorySettings* _Result = *(MdbAutoService.CategorySettings**)_This;
		return (_Result);
	}

	/// <summary>
	/// Returns first + _Pos × 8 with no bounds check, so _Pos must stay below
	/// CountServicedCategories. Example: _Pos 3 gives first+24. GetCategoryAtPosition computes the
	/// same value.
	/// </summary>
	internal static unsafe std.cgu* GetCategoryAt(
		std.chb* _Temp, uint _Pos)
	{
		std.chg* _Mypair = (std.chg*)_Temp;
		std.cgu* _Result = (std.cgu*)(*(int*)_Mypair + (int)(_Pos * 8));
		return (_Result);
	}

	internal static unsafe std.cgu* GetCategoryAtPosition(
		std.chb* _Val, uint _Off)
	{
		std.chg* _Mypair = (std.chg*)_Val;
		std.cgu* _Result = (std.cgu*)(*(int*)_Mypair + (int)(_Off * 8));
		return (_Result);
	}

	/// <summary>
	/// Shifting the last - first span right by 3 divides by the 8-byte entry size. Example: a
	/// 24-byte span gives 3.
	/// </summary>
	internal static unsafe uint CountServicedCategories(
		std.chb* _This)
	{
		std.chg* _Mypair = (std.chg*)_This;
		uint _Result = (uint)(*(int*)((nint)_Mypair + 4) - *(int*)_Mypair >> 3);
		return (_Result);
	}

	/// <summary>
	/// Builds an iterator at last, one past the final entry, tied to the list through InitIterator.
	/// </summary>
	internal static unsafe std.cgy* AppendCategory(
		std.chb* _This,
		std.cgy* _Ret)
	{
		std.chg* _Mypair = (std.chg*)_This;
		std.cgy* _Result;
		std.cgu* _Ret_1;
		std.chg* tmp11 = IdentityContainerBase(_Mypair);
		_Ret_1 = *(std.cgu**)((nint)_Mypair + 4);
		InitIterator(_Ret, _Ret_1, (std._Container_base0*)tmp11);
		_Result = _Ret;
		return (_Result);
	}

	/// <summary>
	/// Builds an iterator at first, tied to the list the same way.
	/// </summary>
	internal static unsafe std.cgy* PrependCategory(
		std.chb* _This,
		std.cgy* _Ret)
	{
		std.chg* _Mypair = (std.chg*)_This;
		std.cgy* _Result;
		std.cgu* _Ret_1;
		std.chg* tmp12 = IdentityContainerBase(_Mypair);
		_Ret_1 = *(std.cgu**)_Mypair;
		InitIterator(_Ret, _Ret_1, (std._Container_base0*)tmp12);
		_Result = _Ret;
		return (_Result);
	}

	/// <summary>
	/// Self-assignment returns at once. Otherwise it runs NoOpAllocatorMove on both allocator
	/// proxies, then passes the source's first pointer and entry count to vhk. Example: a 40-byte
	/// source span gives 5 entries.
	/// </summary>
	internal static unsafe std.chb* AssignServicedCategories(
		std.chb* _This, std.chb* _Right)
	{
		std.chg* _Mypair;
		std.chb* _Result;
		if ((nint)_This == (nint)IdentityBuffer(_Right))
		{
			_Result = _This;
		}

		else
		{
			std.chd* tmp13 = GetProxyAllocator(_This);
			std.chd* tmp14 = GetAllocatorProxy(_Right);
			NoOpAllocatorMove(tmp13, tmp14);
			_Mypair = (std.chg*)_Right;
			vhk(_This, *(std.cgu**)_Mypair, (uint)(*(int*)((nint)_Mypair + 4) - *(int*)_Mypair >> 3));
			_Result = _This;
		}

		return (_Result);
	}

	/// <summary>
	/// Clearing is delegated entirely to ReleaseVectorStorage.
	/// </summary>
	internal static unsafe void ClearCategoriesImpl(
		std.chb* _This) =>
		ReleaseVectorStorage(_This);

	/// <summary>
	/// Zeroes both words, leaving the handle empty.
	/// </summary>
	internal static unsafe std.cha* ResetCategoryHandle(
		std.cha* _This)
	{
		*(int*)_This = 0;
		*(int*)((nint)_This + 4) = 0;
		return (_This);
	}
}
