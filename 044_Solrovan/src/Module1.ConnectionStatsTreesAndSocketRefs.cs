/*
 * Provides raw-memory helpers for connection sources, tree and vector containers, strings and
 * error throttling, all through fixed byte offsets in a 32-bit pointer layout. Source records
 * expose embedded stats and state at set offsets and are torn down by Destroy methods that free
 * the block only when flag bit 0 is set. Trees use a head sentinel plus a count, and vectors use a
 * first/last/end pointer triple; the Clear methods free the storage and restore the empty form.
 * Single-node buffers and pointer ranges own memory until they are cleared or advanced, so their
 * Init methods must run before the Free, Append or Destroy calls. ErrorExist records occurrences
 * against GetTickCount and raises a one-shot flag once per interval.
 */
using NativeText;

static unsafe partial class Module1
{
	/// <summary>
	/// Copies exactly 24 bytes as three 64-bit words and returns target so calls can chain; bytes
	/// beyond offset 24 of either record are never touched.
	/// </summary>
	internal static ConnectStat* CopyConnectionStats(ConnectStat* target, ConnectStat* source)
	{
		*(long*)target = *(long*)source;
		*(long*)((byte*)target + 8) = *(long*)((byte*)source + 8);
		*(long*)((byte*)target + 16) = *(long*)((byte*)source + 16);
		ConnectStat* result = target;
		return result;
	}

	/// <summary>
	/// The connection info goes into the field embedded at byte 148 of the metadata record and the
	/// stream info into the one at byte 280, through zeq and zet respectively.
	/// </summary>
	internal static void AssignSourceConnections(SourceMeta* sourceMeta, ConnectInfo* connectInfo, StreamConnectInfo* streamInfo)
	{
		zeq((ConnectInfo*)((byte*)sourceMeta + 148), connectInfo);
		zet((StreamConnectInfo*)((byte*)sourceMeta + 280), streamInfo);
	}

	/// <summary>
	/// wtl always runs first on the record's contents, and the 528-byte block is freed only when
	/// bit 0 of flags is set; for example flags 3 frees it and flags 2 does not. The same address
	/// is returned either way, so after a freeing call it must not be dereferenced.
	/// </summary>
	internal static void* DestroySourceMetadata(SourceMeta* sourceMeta, uint flags)
	{
		wtl(sourceMeta);
		if ((flags & 1u) != 0u)
		{
			delete((void*)sourceMeta, 528u);
		}
		void* result = (void*)sourceMeta;
		return result;
	}

	/// <summary>
	/// Returns an interior pointer to the stats embedded at byte 128, so it stays valid only while
	/// the session itself is alive.
	/// </summary>
	internal static ConnectStat* GetSourceStats(SourceCast* source)
	{
		ConnectStat* result = (ConnectStat*)((byte*)source + 128);
		return result;
	}

	/// <summary>
	/// The int at byte 528 is cast to TcpState without any range check, so whatever value is stored
	/// comes back unchanged.
	/// </summary>
	internal static TcpState GetSourceTcpState(SourceCast* source)
	{
		TcpState result = (TcpState)(*(int*)((byte*)source + 528));
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static ErrorCounter* AssignErrorCounter(ErrorCounter* target, ErrorCounter* source)
	{
		// The counter is reinterpreted as a container holder, and wua does the assignment; target
		// is returned for chaining.
		wua((std.ContainerHolder*)target, (std.ContainerHolder*)source);
		return target;
	}

	/// <summary>
	/// Same teardown pattern as DestroySourceMetadata: zer handles the contents, and the 1160-byte
	/// block is freed only when flag bit 0 is set.
	/// </summary>
	internal static void* DestroySourceSession(SourceCast* source, uint flags)
	{
		zer(source);
		if ((flags & 1u) != 0u)
		{
			delete((void*)source, 1160u);
		}
		void* result = (void*)source;
		return result;
	}

	internal static void ClearContainerHolder(std.ContainerHolder* holder)
	{
		ResetContainerProxy((std.ContainerProxy*)holder);
	}

	/// <summary>
	/// Clearing passes down through three reinterpretations (counter, holder, proxy) to
	/// ResetContainerProxy; no step adds work of its own.
	/// </summary>
	internal static void ClearErrorCounter(ErrorCounter* counter)
	{
		ClearContainerHolder((std.ContainerHolder*)counter);
	}

	internal static void ResetContainerProxy(std.ContainerProxy* proxy)
	{
		// GetContainerBase and GetProxyAllocatorView both return the proxy's own address under
		// another type, so wvn receives the same address twice, once as the pair and once as the
		// allocator.
		std.PairHolder3* pair = GetContainerBase(proxy);
		wvn(pair, GetProxyAllocatorView(proxy));
	}

	internal static std.AssignableContainer* AssignContainer(std.AssignableContainer* target, std.AssignableContainer* source)
	{
		// Routes to CopyAssignTree, which first clears target and then hands both trees to
		// SwapTreeHeads.
		CopyAssignTree((std.TreeContainer*)target, (std.TreeContainer*)ForwardContainer(source));
		std.AssignableContainer* result = target;
		return result;
	}

	internal static std.AssignableContainer* AssignContainerCopy(std.AssignableContainer* target, std.AssignableContainer* right)
	{
		// Unlike AssignContainer, this hands the pair to wuq rather than to CopyAssignTree.
		wuq((std.TreeContainer*)target, (std.TreeContainer*)ForwardContainer(right));
		return target;
	}

	internal static std.AssignableContainer* MoveAssignTree(std.AssignableContainer* target, std.AssignableContainer* source)
	{
		MoveAssignTreeContents((std.TreeContainer*)target, (std.TreeContainer*)source);
		std.AssignableContainer* result = target;
		return result;
	}

	internal static void ClearTree(std.TreeContainer* tree)
	{
		std.NodePointer* head;
		// The head pair holds the sentinel head-node pointer at offset 0 and the element count at
		// offset 4; the sentinel's three link slots sit at node offsets 0, 4 and 8.
		std.TreeHead* pair = GetTreeHead(tree);
		ReleaseTreeHead(pair, null);
		head = *(std.NodePointer**)pair;
		std.NodeAllocator* allocator;
		// The link at head+4 must be read before the relinking below overwrites it, because it is
		// the node chain passed to wvq.
		std.NodePointer* root = *(std.NodePointer**)((byte*)head + 4);
		allocator = GetTreeAllocator(tree);
		// After wvq gets the allocator and that chain, all three sentinel links are pointed back
		// at the sentinel itself and the count is zeroed, so the tree reads as empty and no link
		// still refers to the handed-off nodes.
		wvq(pair, allocator, root);
		*(std.NodePointer**)((byte*)head + 4) = head;
		*(std.NodePointer**)head = head;
		*(std.NodePointer**)((byte*)head + 8) = head;
		*(int*)((byte*)pair + 4) = 0;
	}

	/// <summary>
	/// Hands the head pair and allocator to wvr but, unlike ClearTree, leaves the sentinel links
	/// and the count as they were.
	/// </summary>
	internal static void FreeTreeNodes(std.TreeContainer* tree)
	{
		std.TreeHead* pair = GetTreeHead(tree);
		wvr(pair, GetTreeAllocator(tree));
	}

	internal static void ClearVectorStorage(std.VectorBase* vector)
	{
		ClearVectorElements(vector);
	}

	internal static void ClearPointerVector(std.PointerVectorBase* vector)
	{
		ClearPointerVectorElements(vector);
	}

	internal static std.PairHolder3* GetContainerBase(std.ContainerProxy* proxy)
	{
		std.PairHolder3* result = ForwardPairHolder((std.PairHolder3*)proxy);
		return result;
	}

	internal static std.ElementVector* GetProxyAllocator(std.ContainerProxy* proxy)
	{
		std.ElementVector* result = AsContainerBase((std.ElementAllocator*)proxy);
		return result;
	}

	internal static std.ElementVector* GetProxyAllocatorView(std.ContainerProxy* proxy)
	{
		std.ElementVector* result = AsElementContainer((std.ElementAllocator*)proxy);
		return result;
	}

	/// <summary>
	/// The allocator argument is ignored; vector comes back unchanged.
	/// </summary>
	internal static std.ElementVector* ForwardNodeVector(std.ElementVector* vector, std.ElementVector* allocator)
	{
		std.ElementVector* result = vector;
		return result;
	}

	/// <summary>
	/// Has an empty body, so the call in ClearTree changes nothing.
	/// </summary>
	internal static void ReleaseTreeHead(std.TreeHead* head, std.NodePointer* pointer)
	{
	}

	internal static std.TreeHead* GetTreeHead(std.TreeContainer* tree)
	{
		std.TreeHead* result = ForwardTreeHead((std.TreeHead*)tree);
		return result;
	}

	/// <summary>
	/// Returns the tree's own address typed as a node allocator, the same value GetTreeAllocator
	/// yields.
	/// </summary>
	internal static std.NodeAllocator* GetTreeRoot(std.TreeContainer* tree)
	{
		std.NodeAllocator* result = AsTreeAllocator((std.NodeAllocatorBase*)tree);
		return result;
	}

	internal static std.NodeAllocator* GetTreeAllocator(std.TreeContainer* tree)
	{
		std.NodeAllocator* result = AsTreeAllocatorAlias((std.NodeAllocatorBase*)tree);
		return result;
	}

	internal static std.TreeContainer* MoveAssignTreeContents(std.TreeContainer* target, std.TreeContainer* source)
	{
		std.TreeContainer* result;
		// Self-assignment returns at once; without this check, ClearTree would empty the source
		// too before wvy ran.
		if (target == ForwardTree(source))
		{
			result = target;
		}
		else
		{
			std.NodeAllocator* sourceAllocator;
			std.NodeAllocator* targetAllocator = GetTreeAllocator(target);
			sourceAllocator = GetTreeRoot(source);
			// Target is emptied first so its old nodes go through wvq before wvy works on the
			// pair.
			ClearTree(target);
			// These three calls only reinterpret pointers or have empty bodies, and their results
			// are discarded, so wvy alone moves the contents.
			GetTreeValueHolder(source);
			GetTreeKeyHolder(target);
			NoOpAllocatorAssign(targetAllocator, sourceAllocator);
			wvy(target, source);
			result = target;
		}
		return result;
	}

	internal static std.TreeContainer* CopyAssignTree(std.TreeContainer* target, std.TreeContainer* right)
	{
		std.TreeContainer* result;
		// Same self-assignment guard as the move path: assigning a tree to itself returns target
		// untouched.
		if (target == ForwardTreeCopy(right))
		{
			result = target;
		}
		else
		{
			std.NodeAllocator* rightAllocator;
			std.NodeAllocator* targetAllocator = GetTreeAllocator(target);
			rightAllocator = GetTreeAllocator(right);
			ClearTree(target);
			GetTreeKeyHolder(right);
			GetTreeKeyHolder(target);
			// MoveAllocatorTo only forwards right and stores nothing into the target allocator.
			MoveAllocatorTo(targetAllocator, rightAllocator);
			// With target already cleared, both trees go to SwapTreeHeads, which passes their
			// head-pointer slots to wwh and their counts to nfy.
			SwapTreeHeads(target, right);
			result = target;
		}
		return result;
	}

	internal static std.NodeAllocator* ForwardAllocator(std.NodeAllocator* allocator, std.NodeAllocator* source)
	{
		std.NodeAllocator* result = allocator;
		return result;
	}

	internal static void ClearVectorElements(std.VectorBase* vector)
	{
		StreamConnectInfo** first;
		StreamConnectInfo** end;
		StreamConnectInfo** last;
		std.StreamAllocator* allocator = GetVectorAllocator(vector);
		std.StreamVector* data = (std.StreamVector*)vector;
		// The vector data is three pointers at offsets 0, 4 and 8: first element, end of the
		// constructed elements, and end of capacity.
		first = (StreamConnectInfo**)data;
		last = (StreamConnectInfo**)((byte*)data + 4);
		end = (StreamConnectInfo**)((byte*)data + 8);
		lnp((std._Container_base0*)data);
		// A null first means nothing was ever allocated, so the whole teardown is skipped;
		// otherwise the elements in [first, last) are destroyed, the full capacity is freed and
		// all three pointers are nulled so a second clear does nothing.
		if (*first != null)
		{
			DestroyStreamRange(*first, *last, allocator);
			// Capacity comes from the byte span over the 232-byte element size; for example a span
			// of 2320 bytes gives 10, and FreeStreamBuffer then passes 2320 bytes to mdb.
			FreeStreamBuffer(allocator, *first, (uint)(((byte*)*end - (byte*)*first) / 232));
			*first = null;
			*last = null;
			*end = null;
		}
	}

	internal static std.PointerAllocator* GetPointerVectorAllocator(std.PointerVectorBase* vector)
	{
		std.PointerAllocator* result = AsPointerAllocator((std.PointerAllocatorBase*)vector);
		return result;
	}

	/// <summary>
	/// Same first/last/end layout and teardown as ClearVectorElements, but with 12-byte elements; a
	/// 120-byte capacity span gives a count of 10.
	/// </summary>
	internal static void ClearPointerVectorElements(std.PointerVectorBase* vector)
	{
		TCP_SOCKET_REF** first;
		TCP_SOCKET_REF** end;
		TCP_SOCKET_REF** last;
		std.PointerAllocator* allocator = GetPointerAllocator(vector);
		std.PointerVectorData* data = (std.PointerVectorData*)vector;
		first = (TCP_SOCKET_REF**)data;
		last = (TCP_SOCKET_REF**)((byte*)data + 4);
		end = (TCP_SOCKET_REF**)((byte*)data + 8);
		lnp((std._Container_base0*)data);
		if (*first != null)
		{
			DestroyPointerRange(*first, *last, allocator);
			FreePointerBuffer(allocator, *first, (uint)(((byte*)*end - (byte*)*first) / 12));
			*first = null;
			*last = null;
			*end = null;
		}
	}

	internal static std.PointerAllocator* ForwardPointerAllocator(std.PointerAllocator* allocator, std.PointerAllocator* source)
	{
		std.PointerAllocator* result = allocator;
		return result;
	}

	internal static std.ElementVector* AsContainerBase(std.ElementAllocator* allocator)
	{
		std.ElementVector* result = (std.ElementVector*)allocator;
		return result;
	}

	internal static std.ElementVector* AsElementContainer(std.ElementAllocator* allocator)
	{
		std.ElementVector* result = (std.ElementVector*)allocator;
		return result;
	}

	internal static std.NodeAllocator* AsTreeAllocator(std.NodeAllocatorBase* allocator)
	{
		std.NodeAllocator* result = (std.NodeAllocator*)allocator;
		return result;
	}

	internal static std.NodeAllocator* AsTreeAllocatorAlias(std.NodeAllocatorBase* allocator)
	{
		std.NodeAllocator* result = (std.NodeAllocator*)allocator;
		return result;
	}

	internal static std.ValueHolder* GetTreeValueHolder(std.TreeContainer* tree)
	{
		std.ValueHolder* result = AsValueHolder((std.ValueAllocatorBase*)tree);
		return result;
	}

	internal static std.ValueHolder* GetTreeKeyHolder(std.TreeContainer* tree)
	{
		std.ValueHolder* result = CastValueHolder((std.ValueAllocatorBase*)tree);
		return result;
	}

	internal static std.ValueHolder* ReplaceTreeValue(std.TreeContainer* tree, std.ValueHolder* returnValue)
	{
		GetTreeValueHolder(tree);
		std.ValueHolder* result = returnValue;
		return result;
	}

	/// <summary>
	/// Both heads are reached at the tree's own address; the container base, the head-pointer slots
	/// at offset 0 and the counts at offset 4 are each passed as a pair to lnq, wwh and nfy.
	/// </summary>
	internal static void SwapTreeHeads(std.TreeContainer* tree, std.TreeContainer* right)
	{
		std.TreeHead* rightPair;
		std.TreeHead* thisPair = GetTreeHead(tree);
		rightPair = GetTreeHead(right);
		lnq((std._Container_base0*)thisPair, (std._Container_base0*)rightPair);
		wwh((std.NodePointer**)thisPair, (std.NodePointer**)rightPair);
		nfy((uint*)((byte*)thisPair + 4), (uint*)((byte*)rightPair + 4));
	}

	internal static std.StreamAllocator* GetVectorAllocator(std.VectorBase* vector)
	{
		std.StreamAllocator* result = AsStreamAllocator((std.StreamAllocatorHolder*)vector);
		return result;
	}

	/// <summary>
	/// The allocator is not used; the byte size is count times the 232-byte element size.
	/// </summary>
	internal static void FreeStreamBuffer(std.StreamAllocator* allocator, StreamConnectInfo* pointer, uint count)
	{
		mdb((void*)pointer, count * 232u);
	}

	internal static std.PointerAllocator* AsPointerAllocator(std.PointerAllocatorBase* allocator)
	{
		std.PointerAllocator* result = (std.PointerAllocator*)allocator;
		return result;
	}

	internal static std.PointerAllocator* GetPointerAllocator(std.PointerVectorBase* vector)
	{
		std.PointerAllocator* result = CastPointerAllocator((std.PointerAllocatorBase*)vector);
		return result;
	}

	/// <summary>
	/// The allocator is not used; the byte size is count times 12.
	/// </summary>
	internal static void FreePointerBuffer(std.PointerAllocator* allocator, TCP_SOCKET_REF* pointer, uint count)
	{
		mdb((void*)pointer, count * 12u);
	}

	internal static std.ValueHolder* AsValueHolder(std.ValueAllocatorBase* allocator)
	{
		std.ValueHolder* result = (std.ValueHolder*)allocator;
		return result;
	}

	internal static std.ValueHolder* CastValueHolder(std.ValueAllocatorBase* allocator)
	{
		std.ValueHolder* result = (std.ValueHolder*)allocator;
		return result;
	}

	internal static std.StreamAllocator* AsStreamAllocator(std.StreamAllocatorHolder* holder)
	{
		std.StreamAllocator* result = (std.StreamAllocator*)holder;
		return result;
	}

	internal static std.PointerAllocator* CastPointerAllocator(std.PointerAllocatorBase* allocator)
	{
		std.PointerAllocator* result = (std.PointerAllocator*)allocator;
		return result;
	}

	internal static void ReleasePairNode(std.PairHolder3* pair, std.ElementPointer* pointer)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool StringsEqual(std.NativeString* left, std.NativeString* right)
	{
		bool result = CompareStringHolders(left, right);
		return result;
	}

	internal static std.AssignableContainer* ForwardContainer(std.AssignableContainer* value)
	{
		std.AssignableContainer* result = value;
		return result;
	}

	/// <summary>
	/// Only the first/last/end triple at target is zeroed; the allocator argument is forwarded but
	/// never stored.
	/// </summary>
	internal static std.PointerAllocatorBase* ConstructPointerAllocator(std.PointerAllocatorBase* target, std._One_then_variadic_args_t tag, std.PointerAllocator* allocator)
	{
		ForwardPointerAllocatorRef(allocator);
		ResetPointerVectorData((std.PointerVectorData*)target);
		return target;
	}

	internal static std.PairHolder3* ForwardPairHolder(std.PairHolder3* value)
	{
		std.PairHolder3* result = value;
		return result;
	}

	internal static std.TreeHead* ForwardTreeHead(std.TreeHead* value)
	{
		std.TreeHead* result = value;
		return result;
	}

	internal static std.TreeContainer* ForwardTree(std.TreeContainer* value)
	{
		std.TreeContainer* result = value;
		return result;
	}

	internal static void NoOpAllocatorAssign(std.NodeAllocator* left, std.NodeAllocator* right)
	{
	}

	internal static std.TreeContainer* ForwardTreeCopy(std.TreeContainer* value)
	{
		std.TreeContainer* result = value;
		return result;
	}

	internal static void MoveAllocatorTo(std.NodeAllocator* left, std.NodeAllocator* right)
	{
		ForwardAllocatorRef(right);
	}

	internal static std.NodeAllocator* ForwardAllocatorRef(std.NodeAllocator* value)
	{
		std.NodeAllocator* result = value;
		return result;
	}

	/// <summary>
	/// mfx sees the value first, then the tree part of target is built, which zeroes its head
	/// pointer and count.
	/// </summary>
	internal static std.ValueAllocatorBase* ConstructValueHolder(std.ValueAllocatorBase* target, std._One_then_variadic_args_t tag, std.ValueHolder* value, std._One_then_variadic_args_t* otherTag, std.NodeAllocator* allocator)
	{
		mfx(value);
		std.NodeAllocator* forwarded = ForwardAllocatorAlias(allocator);
		ConstructTreeAllocator((std.NodeAllocatorBase*)target, *mfs(otherTag), forwarded);
		return target;
	}

	/// <summary>
	/// Same shape as ConstructValueHolder, but with no allocator; the tree part is still zeroed.
	/// </summary>
	internal static std.ValueAllocatorBase* ConstructEmptyValue(std.ValueAllocatorBase* target, std._One_then_variadic_args_t tag, std.ValueHolder* value, std._Zero_then_variadic_args_t* otherTag)
	{
		ForwardValueHolder(value);
		ConstructEmptyTreeAllocator((std.NodeAllocatorBase*)target, *IdentityZeroTag(otherTag));
		return target;
	}

	/// <summary>
	/// Steps in 232-byte strides and stops only on exact equality, so last must be first plus a
	/// whole multiple of 232; an equal pair destroys nothing.
	/// </summary>
	internal static void DestroyStreamRange(StreamConnectInfo* first, StreamConnectInfo* last, std.StreamAllocator* allocator)
	{
		for (; first != last; first = (StreamConnectInfo*)((byte*)first + 232))
		{
			DestroyStreamInfo(allocator, ForwardStreamInfo(first));
		}
	}

	/// <summary>
	/// Walks [first, last) in 12-byte strides, passing each element to wya; last must sit a whole
	/// number of strides past first.
	/// </summary>
	internal static void DestroyPointerRange(TCP_SOCKET_REF* first, TCP_SOCKET_REF* last, std.PointerAllocator* allocator)
	{
		for (; first != last; first = (TCP_SOCKET_REF*)((byte*)first + 12))
		{
			wya(allocator, ForwardSocketRef(first));
		}
	}

	/// <summary>
	/// The node's key sits at byte 16; it is released before the link slots and the 40-byte block
	/// are freed, since the key lives inside that block.
	/// </summary>
	internal static void DestroyElementNode(std.ElementVector* allocator, std.ElementPointer* pointer)
	{
		ReleaseElementKey(allocator, ForwardElementKey((std.ElementKey*)((byte*)pointer + 16)));
		FreeElementNodeLinks(allocator, pointer);
	}

	/// <summary>
	/// The holder's first field points at a pointer vector; a null field leaves nothing to clear.
	/// </summary>
	internal static void FreeNodeHolder(std.NodeHolder* holder)
	{
		if (*(std.PointerVectorBase**)holder != null)
		{
			ClearPointerVectorElements(*(std.PointerVectorBase**)holder);
		}
	}

	/// <summary>
	/// The buffer keeps its allocator at offset 0 and the owned tree head at offset 4; wvr runs
	/// only when that head is set.
	/// </summary>
	internal static void FreeBufferHolder(std.BufferHolder* holder)
	{
		if (*(std.TreeHead**)((byte*)holder + 4) != null)
		{
			wvr(*(std.TreeHead**)((byte*)holder + 4), *(std.NodeAllocator**)holder);
		}
	}

	/// <summary>
	/// Zeroing the owned slot gives up ownership, so a later FreeBufferHolder skips the release.
	/// </summary>
	internal static void ClearBufferHolder(std.BufferHolder* holder)
	{
		*(int*)((byte*)holder + 4) = 0;
	}

	/// <summary>
	/// Same ownership pattern as FreeBufferHolder: the pair at offset 4 goes to wvn with the
	/// allocator at offset 0, and only when it is set.
	/// </summary>
	internal static void FreeValueBuffer(std.ValueBuffer* buffer)
	{
		if (*(std.PairHolder3**)((byte*)buffer + 4) != null)
		{
			wvn(*(std.PairHolder3**)((byte*)buffer + 4), *(std.ElementVector**)buffer);
		}
	}

	/// <summary>
	/// Clears the owned slot so a following FreeValueBuffer does nothing.
	/// </summary>
	internal static void ClearValueBuffer(std.ValueBuffer* buffer)
	{
		*(int*)((byte*)buffer + 4) = 0;
	}

	internal static std.PairHolder3* CastContainerBase(std.ContainerProxy* proxy)
	{
		std.PairHolder3* result = ForwardPairHolderAlias((std.PairHolder3*)proxy);
		return result;
	}

	internal static std.ValueNode2* GetValueNode(std.ContainerProxy* proxy)
	{
		std.ValueNode2* result = AsValueNode((std.ValueAllocatorHolder*)proxy);
		return result;
	}

	/// <summary>
	/// The node view is computed and discarded; the result is always the returnValue passed in.
	/// </summary>
	internal static std.ValueNode2* ReplaceValueNode(std.ContainerProxy* proxy, std.ValueNode2* returnValue)
	{
		GetValueNode(proxy);
		std.ValueNode2* result = returnValue;
		return result;
	}

	internal static std.TreeHead* CastTreeHead(std.TreeContainer* tree)
	{
		std.TreeHead* result = ForwardTreeHeadAlias((std.TreeHead*)tree);
		return result;
	}

	/// <summary>
	/// The allocator is not consulted; mgn sizes the request and mgo supplies the memory.
	/// </summary>
	internal static std.NodePointer* AllocateNodes(std.NodeAllocator* allocator, uint count)
	{
		std.NodePointer* result = (std.NodePointer*)(mgo(mgn(count)));
		return result;
	}

	/// <summary>
	/// Zeroes all three pointer fields, the empty form that ClearPointerVectorElements and its null
	/// test rely on.
	/// </summary>
	internal static std.PointerVectorData* ResetPointerVectorData(std.PointerVectorData* data)
	{
		*(int*)data = 0;
		*(int*)((byte*)data + 4) = 0;
		*(int*)((byte*)data + 8) = 0;
		return data;
	}

	/// <summary>
	/// wxc is called only when the requested capacity exceeds what wxe reports, and wxd runs in
	/// both cases.
	/// </summary>
	internal static void ReservePointers(std.PointerVectorBase* vector, uint newCapacity)
	{
		if (newCapacity > wxe(vector))
		{
			wxc();
		}
		wxd(vector, newCapacity);
	}

	/// <summary>
	/// Each string's length is the int at byte 16, read as uint, and mms supplies its character
	/// pointer; the right side is read first, but the result depends only on the two length and
	/// content comparisons.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool CompareStringHolders(std.NativeString* text, std.NativeString* right)
	{
		char* rightChars;
		uint rightSize = (uint)(*(int*)((byte*)right + 16));
		rightChars = mms((std.CStringView*)right);
		uint leftSize = (uint)(*(int*)((byte*)text + 16));
		bool result = StringsMatch(mms((std.CStringView*)text), leftSize, rightChars, rightSize);
		return result;
	}

	/// <summary>
	/// Frees exactly one 40-byte element through the allocator at offset 0, and only when the slot
	/// at offset 4 is set.
	/// </summary>
	internal static void FreeSmallBuffer(std.SmallBuffer* buffer)
	{
		if (*(std.ElementPointer**)((byte*)buffer + 4) != null)
		{
			FreeElementBuffer(*(std.ElementVector**)buffer, *(std.ElementPointer**)((byte*)buffer + 4), 1u);
		}
	}

	internal static std.ValueNode2* AsValueNode(std.ValueAllocatorHolder* holder)
	{
		std.ValueNode2* result = (std.ValueNode2*)holder;
		return result;
	}

	internal static void FreeElementBuffer(std.ElementVector* allocator, std.ElementPointer* pointer, uint count)
	{
		mdb((void*)pointer, count * 40u);
	}

	/// <summary>
	/// A constant independent of the allocator; 357913941 × 12 = 4294967292 is the largest 12-byte
	/// total that fits in a uint, since one more element gives 4294967304.
	/// </summary>
	internal static uint MaxPointerCount(std.PointerAllocator* allocator)
	{
		return 357913941u;
	}

	/// <summary>
	/// The allocator is only forwarded; target's head pointer and count are zeroed, leaving an
	/// empty head.
	/// </summary>
	internal static std.NodeAllocatorBase* ConstructTreeAllocator(std.NodeAllocatorBase* target, std._One_then_variadic_args_t tag, std.NodeAllocator* allocator)
	{
		ForwardAllocatorAlias(allocator);
		ClearTreeHead((std.TreeHead*)target);
		return target;
	}

	internal static std.NodeAllocatorBase* ConstructEmptyTreeAllocator(std.NodeAllocatorBase* target, std._Zero_then_variadic_args_t tag)
	{
		ForwardNodeAllocatorView((std.NodeAllocator*)target);
		ClearTreeHead((std.TreeHead*)target);
		return target;
	}

	internal static std.ElementVector* ForwardElementVector(std.ElementVector* value)
	{
		std.ElementVector* result = value;
		return result;
	}

	/// <summary>
	/// Mirrors ConstructValueHolder for element containers: the allocator is forwarded and target's
	/// pair is zeroed through ConstructElementAllocator.
	/// </summary>
	internal static std.ValueAllocatorHolder* ConstructValueNode(std.ValueAllocatorHolder* target, std._One_then_variadic_args_t tag, std.ValueNode2* value, std._One_then_variadic_args_t* otherTag, std.ElementVector* allocator)
	{
		ForwardValueNode(value);
		std.ElementVector* forwarded = ForwardElementVector(allocator);
		ConstructElementAllocator((std.ElementAllocator*)target, *mfs(otherTag), forwarded);
		return target;
	}

	/// <summary>
	/// ReleaseElementPointer has an empty body, so the three link releases do nothing and only the
	/// 40-byte block is actually freed.
	/// </summary>
	internal static void FreeElementNodeLinks(std.ElementVector* allocator, std.ElementPointer* pointer)
	{
		ReleaseElementPointer((std.ElementPointer**)pointer);
		ReleaseElementPointer((std.ElementPointer**)((byte*)pointer + 4));
		ReleaseElementPointer((std.ElementPointer**)((byte*)pointer + 8));
		FreeElementBlock(allocator, pointer, 1u);
	}

	internal static std.NodeAllocator* ForwardAllocatorAlias(std.NodeAllocator* value)
	{
		std.NodeAllocator* result = value;
		return result;
	}

	/// <summary>
	/// Stores the new pointer and returns the previous one; for example, with *value = A and
	/// *newValue = B, the slot afterwards holds B and A is returned.
	/// </summary>
	internal static std.NodePointer* ExchangeNodePointer(std.NodePointer** value, std.NodePointer** newValue)
	{
		std.NodePointer* result;
		std.NodePointer* previous = *value;
		*value = *newValue;
		result = previous;
		return result;
	}

	/// <summary>
	/// Key data starts at byte 16 of a node; zem handles it before the links and the 24-byte block
	/// are released.
	/// </summary>
	internal static void DestroyTreeNode(std.NodeAllocator* allocator, std.NodePointer* pointer)
	{
		DestroyKeyHolder(allocator, ForwardKeyHolder((std.KeyHolder*)((byte*)pointer + 16)));
		FreeTreeNodeLinks(allocator, pointer);
	}

	/// <summary>
	/// The three link releases have empty bodies; only the 24-byte free has an effect.
	/// </summary>
	internal static void FreeTreeNodeLinks(std.NodeAllocator* allocator, std.NodePointer* pointer)
	{
		ReleaseNodePointer((std.NodePointer**)pointer);
		ReleaseNodePointer((std.NodePointer**)((byte*)pointer + 4));
		ReleaseNodePointer((std.NodePointer**)((byte*)pointer + 8));
		FreeTreeNodeBlock(allocator, pointer, 1u);
	}

	internal static std.PointerAllocator* ForwardPointerAllocatorRef(std.PointerAllocator* value)
	{
		std.PointerAllocator* result = value;
		return result;
	}

	internal static TCP_SOCKET_REF** ForwardSocketIterator(TCP_SOCKET_REF** value)
	{
		TCP_SOCKET_REF** result = value;
		return result;
	}

	/// <summary>
	/// Dereferences the iterator once, so iterator must point at a valid slot.
	/// </summary>
	internal static TCP_SOCKET_REF* GetSocketRef(TCP_SOCKET_REF** iterator)
	{
		TCP_SOCKET_REF* node = *iterator;
		TCP_SOCKET_REF* result = node;
		return result;
	}

	internal static std.ValueHolder* ForwardValueHolder(std.ValueHolder* value)
	{
		std.ValueHolder* result = value;
		return result;
	}

	internal static StreamConnectInfo* ForwardStreamInfo(StreamConnectInfo* pointer)
	{
		StreamConnectInfo* result = pointer;
		return result;
	}

	/// <summary>
	/// zek gets a zero flag, and the element's storage is not freed here; ClearVectorElements frees
	/// the whole buffer afterwards with one FreeStreamBuffer call.
	/// </summary>
	internal static void DestroyStreamInfo(std.StreamAllocator* allocator, StreamConnectInfo* pointer)
	{
		zek(pointer, 0u);
	}

	internal static TCP_SOCKET_REF* ForwardSocketRef(TCP_SOCKET_REF* pointer)
	{
		TCP_SOCKET_REF* result = pointer;
		return result;
	}

	internal static void AssignNodePointer(std.NodePointer** target, std.NodePointer** source)
	{
		*(std.NodePointer**)@new(4u, (void*)ForwardNodePointerRef(target)) = *ForwardNodePointerAlias(source);
	}

	internal static std.NodePointer** ForwardNodePointer(std.NodePointer** value)
	{
		std.NodePointer** result = value;
		return result;
	}

	internal static std.ElementPointer* ExchangeElementPointer(std.ElementPointer** value, std.ElementPointer** newValue)
	{
		std.ElementPointer* result;
		std.ElementPointer* previous = *value;
		*value = *newValue;
		result = previous;
		return result;
	}

	internal static std.ElementKey* ForwardElementKey(std.ElementKey* value)
	{
		std.ElementKey* result = value;
		return result;
	}

	internal static void ReleaseElementKey(std.ElementVector* allocator, std.ElementKey* pointer)
	{
	}

	internal static void ReleaseElementPointer(std.ElementPointer** pointer)
	{
	}

	/// <summary>
	/// Same exchange as ExchangeElementPointer, but the new value is read through an untyped
	/// pointer and cast.
	/// </summary>
	internal static std.ElementPointer* ExchangeElementRaw(std.ElementPointer** value, void** newValue)
	{
		std.ElementPointer* result;
		std.ElementPointer* previous = *value;
		*value = (std.ElementPointer*)*newValue;
		result = previous;
		return result;
	}

	internal static std.PairHolder3* ForwardPairHolderAlias(std.PairHolder3* value)
	{
		std.PairHolder3* result = value;
		return result;
	}

	internal static std.TreeHead* ForwardTreeHeadAlias(std.TreeHead* value)
	{
		std.TreeHead* result = value;
		return result;
	}

	/// <summary>
	/// Lengths are compared first, so strings of different lengths never reach the character scan;
	/// "ab" against "ac" has equal sizes, CompareChars returns -1, and the result is false.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool StringsMatch(char* left, uint leftSize, char* right, uint rightSize)
	{
		bool result;
		if (leftSize == rightSize && CompareChars(left, right, leftSize) == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Reads the requested count through the pointer and allocates that many 12-byte slots.
	/// </summary>
	internal static TCP_SOCKET_REF* AllocatePointerBuffer(std.PointerAllocator* allocator, uint* count)
	{
		TCP_SOCKET_REF* result = AllocatePointers(allocator, *count);
		return result;
	}

	/// <summary>
	/// Sets the range start to the current end and returns it; afterwards DestroyPointerRangeBuffer
	/// covers nothing, so the constructed elements are kept.
	/// </summary>
	internal static TCP_SOCKET_REF* AdvancePointerRange(std.PointerRange* range)
	{
		*(TCP_SOCKET_REF**)range = *(TCP_SOCKET_REF**)((byte*)range + 4);
		TCP_SOCKET_REF* result = *(TCP_SOCKET_REF**)((byte*)range + 4);
		return result;
	}

	/// <summary>
	/// Destroys [start, current) with the range's own allocator; after two appends from D, the
	/// elements at D and D+12 are destroyed.
	/// </summary>
	internal static void DestroyPointerRangeBuffer(std.PointerRange* range)
	{
		DestroyPointerRange(*(TCP_SOCKET_REF**)range, *(TCP_SOCKET_REF**)((byte*)range + 4), *(std.PointerAllocator**)((byte*)range + 8));
	}

	/// <summary>
	/// The range layout is start at offset 0, current at offset 4 and allocator at offset 8; start
	/// and current both begin at destination, so the range is empty.
	/// </summary>
	internal static std.PointerRange* InitPointerRange(std.PointerRange* range, TCP_SOCKET_REF* destination, std.PointerAllocator* allocator)
	{
		*(TCP_SOCKET_REF**)range = destination;
		*(TCP_SOCKET_REF**)((byte*)range + 4) = destination;
		*(std.PointerAllocator**)((byte*)range + 8) = allocator;
		return range;
	}

	internal static void FreeElementBlock(std.ElementVector* allocator, std.ElementPointer* pointer, uint count)
	{
		mdb((void*)pointer, count * 40u);
	}

	/// <summary>
	/// ComputeElementBytes checks the count against the uint limit before mgo is asked for memory.
	/// </summary>
	internal static std.ElementPointer* AllocateElements(std.ElementVector* allocator, uint count)
	{
		std.ElementPointer* result = (std.ElementPointer*)(mgo(ComputeElementBytes(count)));
		return result;
	}

	/// <summary>
	/// Zeroes the head pointer and the count, 8 bytes in all.
	/// </summary>
	internal static std.TreeHead* ClearTreeHead(std.TreeHead* head)
	{
		*(int*)head = 0;
		*(int*)((byte*)head + 4) = 0;
		return head;
	}

	internal static void FreeTreeNodeBlock(std.NodeAllocator* allocator, std.NodePointer* pointer, uint count)
	{
		mdb((void*)pointer, count * 24u);
	}

	internal static std.NodeAllocator* ForwardNodeAllocatorView(std.NodeAllocator* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// The allocator is unused; ComputeSelectAllocSize turns the count into a byte size for mgo.
	/// </summary>
	internal static TCP_SOCKET_REF* AllocatePointers(std.PointerAllocator* allocator, uint count)
	{
		TCP_SOCKET_REF* result = (TCP_SOCKET_REF*)(mgo(ComputeSelectAllocSize(count)));
		return result;
	}

	/// <summary>
	/// Compares UTF-16 code units as unsigned values and stops at the first difference, returning
	/// -1 or 1; for example 'a' (0x61) against 'b' (0x62) gives -1. A zero count, or count units
	/// that all match, returns 0.
	/// </summary>
	internal static int CompareChars(char* first1, char* first2, uint count)
	{
		int result;
		uint remaining = count;
		char* right = first2;
		char* left = first1;
		result = 0;
		ushort leftChar = 0;
		ushort rightChar = 0;
		while (remaining > 0u)
		{
			leftChar = *(ushort*)left;
			rightChar = *(ushort*)right;
			if (leftChar != rightChar)
			{
				if (leftChar < rightChar)
				{
					result = -1;
				}
				else
				{
					result = 1;
				}
				break;
			}
			remaining--;
			left++;
			right++;
		}
		return result;
	}

	/// <summary>
	/// The slot is zeroed before the allocation, so if allocation does not return normally the slot
	/// holds null rather than a stale pointer; the allocator must already be set by
	/// InitSmallBufferWithAllocator.
	/// </summary>
	internal static void InitSmallBuffer(std.SmallBuffer* buffer)
	{
		*(int*)((byte*)buffer + 4) = 0;
		std.ElementVector* allocator = *(std.ElementVector**)buffer;
		*(std.ElementPointer**)((byte*)buffer + 4) = AllocateElements(allocator, 1u);
	}

	/// <summary>
	/// Stores the allocator and marks the slot empty; this must run before InitSmallBuffer, which
	/// reads the allocator back from offset 0.
	/// </summary>
	internal static std.SmallBuffer* InitSmallBufferWithAllocator(std.SmallBuffer* buffer, std.ElementVector* allocator)
	{
		*(std.ElementVector**)buffer = allocator;
		*(int*)((byte*)buffer + 4) = 0;
		return buffer;
	}

	/// <summary>
	/// The allocator is only forwarded; target's pair is zeroed to its empty form.
	/// </summary>
	internal static std.ElementAllocator* ConstructElementAllocator(std.ElementAllocator* target, std._One_then_variadic_args_t tag, std.ElementVector* allocator)
	{
		ForwardElementVector(allocator);
		ResetPairHolder((std.PairHolder3*)target);
		return target;
	}

	internal static std.ElementPointer** ForwardElementPointer(std.ElementPointer** value)
	{
		std.ElementPointer** result = value;
		return result;
	}

	internal static std.ElementPointer** ForwardElementPointerAlias(std.ElementPointer** value)
	{
		std.ElementPointer** result = value;
		return result;
	}

	internal static void AssignElementPointer(std.ElementPointer** target, std.ElementPointer** source)
	{
		*(std.ElementPointer**)@new(4u, (void*)ForwardElementPointerRef(target)) = *ForwardElementPointer(source);
	}

	internal static std.ValueNode2* ForwardValueNode(std.ValueNode2* value)
	{
		std.ValueNode2* result = value;
		return result;
	}

	internal static std.KeyHolder* ForwardKeyHolder(std.KeyHolder* value)
	{
		std.KeyHolder* result = value;
		return result;
	}

	/// <summary>
	/// zem receives a zero flag; the node block holding the key is freed separately in
	/// FreeTreeNodeLinks.
	/// </summary>
	internal static void DestroyKeyHolder(std.NodeAllocator* allocator, std.KeyHolder* pointer)
	{
		zem(pointer, 0u);
	}

	internal static void ReleaseNodePointer(std.NodePointer** pointer)
	{
	}

	internal static TCP_SOCKET_REF** ForwardSocketPointer(TCP_SOCKET_REF** value)
	{
		TCP_SOCKET_REF** result = value;
		return result;
	}

	/// <summary>
	/// wzv builds the value at the current end using the range's allocator, and only then does
	/// current advance by 12, so a later destroy covers just what was actually constructed.
	/// </summary>
	internal static void AppendPointerRange(std.PointerRange* range, TCP_SOCKET_REF* value)
	{
		TCP_SOCKET_REF* destination;
		TCP_SOCKET_REF* source = ForwardSocketRefAlias(value);
		destination = ForwardSocketRef(*(TCP_SOCKET_REF**)((byte*)range + 4));
		wzv(*(std.PointerAllocator**)((byte*)range + 8), destination, source);
		*(TCP_SOCKET_REF**)((byte*)range + 4) = (TCP_SOCKET_REF*)((byte*)*(TCP_SOCKET_REF**)((byte*)range + 4) + 12);
	}

	internal static std.NodePointer* AllocateTreeNode(std.TreeContainer* tree, std.KeyHolder* key)
	{
		std.NodePointer* result = AllocateTreeNodeRaw(tree, key);
		return result;
	}

	internal static std.NodePointer** ForwardNodePointerRef(std.NodePointer** value)
	{
		std.NodePointer** result = value;
		return result;
	}

	internal static std.NodePointer** ForwardNodePointerAlias(std.NodePointer** value)
	{
		std.NodePointer** result = value;
		return result;
	}

	internal static void AssignElementPointerCopy(std.ElementPointer** target, std.ElementPointer** source)
	{
		*(std.ElementPointer**)@new(4u, (void*)ForwardElementPointerRef(target)) = *ForwardElementPointerAlias(source);
	}

	/// <summary>
	/// 107374182 × 40 = 4294967280 still fits in a uint, while one more element gives 4294967320,
	/// so lnm is called for any count that would wrap the multiply.
	/// </summary>
	internal static uint ComputeElementBytes(uint count)
	{
		if (count > 107374182u)
		{
			lnm();
		}
		uint byteCount = count * 40u;
		return byteCount;
	}

	/// <summary>
	/// Zeroes the two 4-byte fields of the pair: the head pointer and the count.
	/// </summary>
	internal static std.PairHolder3* ResetPairHolder(std.PairHolder3* pair)
	{
		*(int*)pair = 0;
		*(int*)((byte*)pair + 4) = 0;
		return pair;
	}

	internal static std.ElementPointer** ForwardElementPointerRef(std.ElementPointer** value)
	{
		std.ElementPointer** result = value;
		return result;
	}

	internal static std.ElementPointer* AllocateElementNode(std.ContainerProxy* proxy, std.ElementKey* key)
	{
		std.ElementPointer* result = AllocateElementNodeRaw(proxy, key);
		return result;
	}

	internal static TCP_SOCKET_REF* ForwardSocketRefAlias(TCP_SOCKET_REF* value)
	{
		TCP_SOCKET_REF* result = value;
		return result;
	}

	/// <summary>
	/// The tree's sentinel head pointer, its allocator and the forwarded key go together to wzz,
	/// which produces the new node.
	/// </summary>
	internal static std.NodePointer* AllocateTreeNodeRaw(std.TreeContainer* tree, std.KeyHolder* key)
	{
		std.NodePointer* result;
		std.KeyHolder* forwarded = ForwardKeyHolderAlias(key);
		std.NodePointer* head = *(std.NodePointer**)GetTreeHead(tree);
		result = wzz(GetTreeAllocator(tree), head, forwarded);
		return result;
	}

	/// <summary>
	/// Element counterpart of AllocateTreeNodeRaw: xag gets the allocator view, the head read from
	/// offset 0 of the proxy, and the key.
	/// </summary>
	internal static std.ElementPointer* AllocateElementNodeRaw(std.ContainerProxy* proxy, std.ElementKey* key)
	{
		std.ElementPointer* result;
		std.ElementKey* forwarded = ForwardElementKeyAlias(key);
		std.ElementPointer* head = *(std.ElementPointer**)GetContainerBase(proxy);
		result = xag(GetProxyAllocatorView(proxy), head, forwarded);
		return result;
	}

	internal static std.KeyHolder* ForwardKeyHolderAlias(std.KeyHolder* value)
	{
		std.KeyHolder* result = value;
		return result;
	}

	/// <summary>
	/// Frees one 24-byte node through the allocator at offset 0, and only when the slot at offset 4
	/// is set.
	/// </summary>
	internal static void FreeNodeBuffer(std.NodeBuffer* buffer)
	{
		if (*(std.NodePointer**)((byte*)buffer + 4) != null)
		{
			FreeNodeBlock(*(std.NodeAllocator**)buffer, *(std.NodePointer**)((byte*)buffer + 4), 1u);
		}
	}

	/// <summary>
	/// Same order as InitSmallBuffer: the slot is cleared, then filled with one node from the
	/// stored allocator, so InitNodeBufferWithAllocator must run first.
	/// </summary>
	internal static void InitNodeBuffer(std.NodeBuffer* buffer)
	{
		*(int*)((byte*)buffer + 4) = 0;
		std.NodeAllocator* allocator = *(std.NodeAllocator**)buffer;
		*(std.NodePointer**)((byte*)buffer + 4) = AllocateNodes(allocator, 1u);
	}

	internal static std.NodeBuffer* InitNodeBufferWithAllocator(std.NodeBuffer* buffer, std.NodeAllocator* allocator)
	{
		*(std.NodeAllocator**)buffer = allocator;
		*(int*)((byte*)buffer + 4) = 0;
		return buffer;
	}

	internal static void FreeNodeBlock(std.NodeAllocator* allocator, std.NodePointer* pointer, uint count)
	{
		mdb((void*)pointer, count * 24u);
	}

	internal static std.ElementKey* ForwardElementKeyAlias(std.ElementKey* value)
	{
		std.ElementKey* result = value;
		return result;
	}

	internal static void ConstructKeyHolder(std.NodeAllocator* allocator, std.KeyHolder* pointer, std.KeyHolder* source)
	{
		zen((std.KeyHolder*)@new(8u, (void*)pointer), ForwardKeyHolderAlias(source));
	}

	internal static void AssignNodePointerCopy(std.NodePointer** target, std.NodePointer** source)
	{
		*(std.NodePointer**)@new(4u, (void*)ForwardNodePointerRef(target)) = *ForwardNodePointerView(source);
	}

	internal static std.NodePointer* ExchangeNodePointerRaw(std.NodePointer** value, void** newValue)
	{
		std.NodePointer* result;
		std.NodePointer* previous = *value;
		*value = (std.NodePointer*)*newValue;
		result = previous;
		return result;
	}

	internal static std.NodePointer** ForwardNodePointerView(std.NodePointer** value)
	{
		std.NodePointer** result = value;
		return result;
	}

	/// <summary>
	/// Returns where unchanged; size and tag play no part.
	/// </summary>
	internal static void* PlacementNew(uint size, void* where, ClrPlacementV1.__clr_placement_new_t tag)
	{
		void* result = where;
		return result;
	}

	internal static void* PlacementNew(uint size, void* where, ClrPlacementV2.__clr_placement_new_t tag)
	{
		void* result = where;
		return result;
	}

	/// <summary>
	/// Has an empty body, so pairing it with the placement overloads releases nothing.
	/// </summary>
	internal static void delete(void* memory, void* place, ClrPlacementV2.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// The span is a single 64-bit value at offset 0, written as is and returned for chaining.
	/// </summary>
	internal static CTimeSpan* SetTimeSpanTicks(CTimeSpan* span, long time)
	{
		*(long*)span = time;
		return span;
	}

	internal static long GetTimeSpanTicks2(CTimeSpan* span)
	{
		long result = *(long*)span;
		return result;
	}

	/// <summary>
	/// mwl builds the time from the file time and nDST; the same pointer is returned.
	/// </summary>
	internal static CTime_U* InitTimeFromFileTime(CTime_U* time, _FILETIME* ft, int nDST)
	{
		mwl((CTime*)time, ft, nDST);
		return time;
	}

	/// <summary>
	/// time is passed by value; xfb writes the difference into returnValue, which is also the
	/// result.
	/// </summary>
	internal static CTimeSpan* SubtractTime(CTime_U* current, CTimeSpan* returnValue, CTime time)
	{
		xfb((CTime*)current, returnValue, time);
		CTimeSpan* result = returnValue;
		return result;
	}

	/// <summary>
	/// Every new ErrorExist goes through ResetErrorExist, so it starts with interval 1000, no start
	/// tick, zero counters and the flag clear.
	/// </summary>
	internal static ErrorExist* CreateErrorExist(ErrorExist* error)
	{
		ResetErrorExist(error);
		return error;
	}

	/// <summary>
	/// Layout: interval at offset 0 (ms), window start tick at 4, accumulated total at 8,
	/// occurrence count at 12, and the raised flag byte at 16.
	/// </summary>
	internal static void ResetErrorExist(ErrorExist* error)
	{
		*(int*)error = 1000;
		*(int*)((byte*)error + 4) = 0;
		*(int*)((byte*)error + 8) = 0;
		*(int*)((byte*)error + 12) = 0;
		*(byte*)((byte*)error + 16) = 0;
	}

	internal static void RecordErrorOccurrence(ErrorExist* error)
	{
		// elapsed uses unsigned subtraction, so a GetTickCount wraparound still gives the right
		// distance; it is computed before the zero test and ignored on the first occurrence.
		uint elapsed = GetTickCount() - (uint)(*(int*)((byte*)error + 4));
		*(int*)((byte*)error + 12) = *(int*)((byte*)error + 12) + 1;
		// A zero start tick means no window is open yet, so one is opened. Otherwise, once elapsed
		// reaches the interval, interval/1000 is added at offset 8, the window restarts and the
		// flag is raised; for example start 5000, now 6200 and interval 1000 give elapsed 1200,
		// which adds 1.
		if (*(int*)((byte*)error + 4) == 0)
		{
			*(int*)((byte*)error + 4) = (int)GetTickCount();
		}
		else if (elapsed >= (uint)(*(int*)error))
		{
			*(int*)((byte*)error + 8) = *(int*)((byte*)error + 8) + *(int*)error / 1000;
			*(int*)((byte*)error + 4) = (int)GetTickCount();
			*(byte*)((byte*)error + 16) = 1;
		}
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool ConsumeErrorFlag(ErrorExist* error)
	{
		// Reads and clears the flag in one call, so each window that crossed its interval is
		// reported only once.
		bool raised = *(byte*)((byte*)error + 16) != 0;
		if (raised)
		{
			*(byte*)((byte*)error + 16) = 0;
		}
		bool result = raised;
		return result;
	}
}
