/*
 * Provides pointer-level helpers over 32-bit native container layouts, where each pointer field is
 * 4 bytes. The pointer vectors for schedule, map, database, clock and similar element pointers
 * hold a begin pointer at offset 0, a current pointer at offset 4 and an allocator at offset 8. An
 * Init call sets both pointers to a destination, each Append constructs one element at the current
 * pointer and moves it 4 bytes on, and Destroy hands the whole range with its allocator to a
 * release routine. A 12-byte ItemSelectInfo vector, a vector of 44-byte Value elements and a bit
 * vector share a first/last/end layout, which is torn down by freeing the whole allocation and
 * nulling all three pointers. Bit iterators pair a word pointer with a bit offset kept in 0–31,
 * and every move renormalises the offset into whole 4-byte word steps. A few managed helpers
 * handle forced garbage collection, file sizes, field UID matching and ordering ItemSelectInfo
 * entries.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming
internal partial class Module1 {
    /// <summary>
    /// Copies the current pointer at offset 4 over the field at offset 0 and returns that pointer,
    /// so afterwards both fields hold the same value; the layout is the one InitSchOrderVector
    /// writes.
    /// </summary>
    internal static unsafe SCH_ORDER_ELEM** ReadSchOrderBegin(std.byh* self) {
        *(int*)self = *(int*)((nint)self + 4);
        SCH_ORDER_ELEM** first = *(SCH_ORDER_ELEM***)((nint)self + 4);
        return first;
    }

    /// <summary>
    /// Passes the range from the pointer at offset 0 to the pointer at offset 4, plus the allocator
    /// at offset 8, to ReleaseSchOrderElemRange; it relies on InitSchOrderVector having set all
    /// three fields.
    /// </summary>
    internal static unsafe void DestroySchOrderRange(std.byh* self) {
        ReleaseSchOrderElemRange(*(SCH_ORDER_ELEM***)self, *(SCH_ORDER_ELEM***)((nint)self + 4), *(std.buq**)((nint)self + 8));
    }

    /// <summary>
    /// Both pointers start at _Dest, so the range is empty until AppendSchOrder moves offset 4
    /// forward; the allocator stored at offset 8 is read later by the append and destroy helpers.
    /// </summary>
    internal static unsafe std.byh* InitSchOrderVector(std.byh* self, SCH_ORDER_ELEM** _Dest, std.buq* _Al_) {
        *(SCH_ORDER_ELEM***)self = _Dest;
        *(SCH_ORDER_ELEM***)((nint)self + 4) = _Dest;
        *(std.buq**)((nint)self + 8) = _Al_;
        return self;
    }

    /// <summary>
    /// Same field copy as ReadSchOrderBegin, applied to the DB_STRUCT_ITEM pointer layout.
    /// </summary>
    internal static unsafe DB_STRUCT_ITEM** ReadDbStructItemBegin(std.byi* self) {
        *(int*)self = *(int*)((nint)self + 4);
        DB_STRUCT_ITEM** first = *(DB_STRUCT_ITEM***)((nint)self + 4);
        return first;
    }

    /// <summary>
    /// Releases the offset 0 to offset 4 range with the allocator at offset 8, mirroring
    /// DestroySchOrderRange.
    /// </summary>
    internal static unsafe void DestroyDbStructItemRange(std.byi* self) {
        ReleaseDbStructItemRange(*(DB_STRUCT_ITEM***)self, *(DB_STRUCT_ITEM***)((nint)self + 4), *(std.bun**)((nint)self + 8));
    }

    /// <summary>
    /// Starts an empty DB_STRUCT_ITEM range at _Dest; AppendDbStructItem grows it from offset 4.
    /// </summary>
    internal static unsafe std.byi* InitDbStructItemVector(std.byi* self, DB_STRUCT_ITEM** _Dest, std.bun* _Al_) {
        *(DB_STRUCT_ITEM***)self = _Dest;
        *(DB_STRUCT_ITEM***)((nint)self + 4) = _Dest;
        *(std.bun**)((nint)self + 8) = _Al_;
        return self;
    }

    /// <summary>
    /// Same field copy as ReadSchOrderBegin, applied to the MAP_BASE pointer layout.
    /// </summary>
    internal static unsafe MAP_BASE** ReadMapBaseBegin(std.byj* self) {
        *(int*)self = *(int*)((nint)self + 4);
        MAP_BASE** first = *(MAP_BASE***)((nint)self + 4);
        return first;
    }

    /// <summary>
    /// Releases the MAP_BASE range between offsets 0 and 4 with the allocator at offset 8.
    /// </summary>
    internal static unsafe void DestroyMapBaseRange(std.byj* self) {
        ReleaseMapBaseRange(*(MAP_BASE***)self, *(MAP_BASE***)((nint)self + 4), *(std.buj**)((nint)self + 8));
    }

    /// <summary>
    /// Starts an empty MAP_BASE range at _Dest, with the allocator at offset 8 for later appends.
    /// </summary>
    internal static unsafe std.byj* InitMapBaseVector(std.byj* self, MAP_BASE** _Dest, std.buj* _Al_) {
        *(MAP_BASE***)self = _Dest;
        *(MAP_BASE***)((nint)self + 4) = _Dest;
        *(std.buj**)((nint)self + 8) = _Al_;
        return self;
    }

    /// <summary>
    /// Gets raw memory from mgo, sized by ComputeByteSize4(_Count); nothing here writes the slots,
    /// and the caller owns the block. The Allocate helpers that follow use the same pattern for
    /// other element pointer types.
    /// </summary>
    internal static unsafe MAP_BASE** AllocateMapBaseBuffer(std.buj* allocator, uint _Count) {
        MAP_BASE** buffer = (MAP_BASE**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe DB_STRUCT_ITEM** AllocateDbStructItemBuffer(std.bun* allocator, uint _Count) {
        DB_STRUCT_ITEM** buffer = (DB_STRUCT_ITEM**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe SCH_ORDER_ELEM** AllocateSchOrderBuffer(std.buq* allocator, uint _Count) {
        SCH_ORDER_ELEM** buffer = (SCH_ORDER_ELEM**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe tDB_PhElem** AllocatePhElemBuffer(std.but* allocator, uint _Count) {
        tDB_PhElem** buffer = (tDB_PhElem**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe tDB_AttrValElem** AllocateAttrValElemBuffer(std.buw* allocator, uint _Count) {
        tDB_AttrValElem** buffer = (tDB_AttrValElem**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe tDB_JBtnElem** AllocateJBtnElemBuffer(std.buz* allocator, uint _Count) {
        tDB_JBtnElem** buffer = (tDB_JBtnElem**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe tDB_AttribElem** AllocateAttribElemBuffer(std.bvc* allocator, uint _Count) {
        tDB_AttribElem** buffer = (tDB_AttribElem**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe SCHEDULE** AllocateScheduleBuffer(std.bvf* allocator, uint _Count) {
        SCHEDULE** buffer = (SCHEDULE**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe NETWORK** AllocateNetworkBuffer(std.bvi* allocator, uint _Count) {
        NETWORK** buffer = (NETWORK**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    internal static unsafe CLOCK_ELEM** AllocateClockElemBuffer(std.bvl* allocator, uint _Count) {
        CLOCK_ELEM** buffer = (CLOCK_ELEM**)mgo(ComputeByteSize4(_Count));
        return buffer;
    }

    /// <summary>
    /// Identity pass-through; the Append and Construct helpers route each value through
    /// pass-throughs like this before copying it.
    /// </summary>
    internal static unsafe MAP_BASE** ForwardMapBaseValue(MAP_BASE** _Val) {
        return _Val;
    }

    internal static unsafe MAP_BASE** ForwardMapBaseArg(MAP_BASE** _Arg) {
        return _Arg;
    }

    internal static unsafe MAP_BASE** DereferenceMapBase(MAP_BASE*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Builds the new element in the slot at the current pointer (offset 4) through
    /// ConstructMapBaseElement, then adds 4 to that pointer, which is one pointer slot in this
    /// layout; for example, a current pointer of 0x1000 becomes 0x1004. Capacity is not checked, so
    /// the caller must make sure room exists past the current pointer.
    /// </summary>
    internal static unsafe void AppendMapBase(std.byj* self, MAP_BASE** value) {
        MAP_BASE** source;
        MAP_BASE** slot;
        
        source = PassThroughNode3(value);
        // The int casts on self assume 4-byte addresses, which matches the 4-byte step used after
        // construction.
        slot = uct(*(MAP_BASE***)((int)self + 4));
        ConstructMapBaseElement(*(std.buj**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe DB_STRUCT_ITEM** ForwardDbStructItemValue(DB_STRUCT_ITEM** _Val) {
        return _Val;
    }

    internal static unsafe DB_STRUCT_ITEM** ForwardDbStructItemArg(DB_STRUCT_ITEM** _Arg) {
        return _Arg;
    }

    internal static unsafe DB_STRUCT_ITEM** DereferenceDbStructItem(DB_STRUCT_ITEM*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence as AppendMapBase for DB_STRUCT_ITEM pointers, with the
    /// allocator read from offset 8.
    /// </summary>
    internal static unsafe void AppendDbStructItem(std.byi* self, DB_STRUCT_ITEM** value) {
        DB_STRUCT_ITEM** source;
        DB_STRUCT_ITEM** slot;
        
        source = PassThroughNode7(value);
        slot = ucz(*(DB_STRUCT_ITEM***)((int)self + 4));
        ConstructDbStructItemElement(*(std.bun**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe SCH_ORDER_ELEM** ForwardSchOrderValue(SCH_ORDER_ELEM** _Val) {
        return _Val;
    }

    internal static unsafe SCH_ORDER_ELEM** ForwardSchOrderArg(SCH_ORDER_ELEM** _Arg) {
        return _Arg;
    }

    internal static unsafe SCH_ORDER_ELEM** DereferenceSchOrder(SCH_ORDER_ELEM*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for SCH_ORDER_ELEM pointers; this is the step that
    /// makes the range set up by InitSchOrderVector non-empty.
    /// </summary>
    internal static unsafe void AppendSchOrder(std.byh* self, SCH_ORDER_ELEM** value) {
        SCH_ORDER_ELEM** source;
        SCH_ORDER_ELEM** slot;
        
        source = PassThroughNode10(value);
        slot = udf(*(SCH_ORDER_ELEM***)((int)self + 4));
        ConstructSchOrderElement(*(std.buq**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe tDB_PhElem** ForwardPhElemValue(tDB_PhElem** _Val) {
        return _Val;
    }

    internal static unsafe tDB_PhElem** ForwardPhElemArg(tDB_PhElem** _Arg) {
        return _Arg;
    }

    internal static unsafe tDB_PhElem** DereferencePhElem(tDB_PhElem*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for tDB_PhElem pointers in the byg layout.
    /// </summary>
    internal static unsafe void AppendPhElem(std.byg* self, tDB_PhElem** value) {
        tDB_PhElem** source;
        tDB_PhElem** slot;
        
        source = PassThroughNode13(value);
        slot = udl(*(tDB_PhElem***)((int)self + 4));
        ConstructPhElemElement(*(std.but**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe tDB_AttrValElem** ForwardAttrValElemValue(tDB_AttrValElem** _Val) {
        return _Val;
    }

    internal static unsafe tDB_AttrValElem** ForwardAttrValElemArg(tDB_AttrValElem** _Arg) {
        return _Arg;
    }

    internal static unsafe tDB_AttrValElem** DereferenceAttrValElem(tDB_AttrValElem*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for tDB_AttrValElem pointers in the byf layout.
    /// </summary>
    internal static unsafe void AppendAttrValElem(std.byf* self, tDB_AttrValElem** value) {
        tDB_AttrValElem** source;
        tDB_AttrValElem** slot;
        
        source = PassThroughNode16(value);
        slot = udr(*(tDB_AttrValElem***)((int)self + 4));
        ConstructAttrValElemElement(*(std.buw**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe tDB_JBtnElem** ForwardJBtnElemValue(tDB_JBtnElem** _Val) {
        return _Val;
    }

    internal static unsafe tDB_JBtnElem** ForwardJBtnElemArg(tDB_JBtnElem** _Arg) {
        return _Arg;
    }

    internal static unsafe tDB_JBtnElem** DereferenceJBtnElem(tDB_JBtnElem*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for tDB_JBtnElem pointers in the bye layout.
    /// </summary>
    internal static unsafe void AppendJBtnElem(std.bye* self, tDB_JBtnElem** value) {
        tDB_JBtnElem** source;
        tDB_JBtnElem** slot;
        
        source = PassThroughNode19(value);
        slot = udx(*(tDB_JBtnElem***)((int)self + 4));
        ConstructJBtnElemElement(*(std.buz**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe tDB_AttribElem** ForwardAttribElemValue(tDB_AttribElem** _Val) {
        return _Val;
    }

    internal static unsafe tDB_AttribElem** ForwardAttribElemArg(tDB_AttribElem** _Arg) {
        return _Arg;
    }

    internal static unsafe tDB_AttribElem** DereferenceAttribElem(tDB_AttribElem*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for tDB_AttribElem pointers in the byd layout.
    /// </summary>
    internal static unsafe void AppendAttribElem(std.byd* self, tDB_AttribElem** value) {
        tDB_AttribElem** source;
        tDB_AttribElem** slot;
        
        source = PassThroughNode22(value);
        slot = ued(*(tDB_AttribElem***)((int)self + 4));
        ConstructAttribElemElement(*(std.bvc**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe SCHEDULE** ForwardScheduleValue(SCHEDULE** _Val) {
        return _Val;
    }

    internal static unsafe SCHEDULE** ForwardScheduleArg(SCHEDULE** _Arg) {
        return _Arg;
    }

    internal static unsafe SCHEDULE** DereferenceSchedule(SCHEDULE*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for SCHEDULE pointers, passing the value through
    /// IdentityScheduleRef.
    /// </summary>
    internal static unsafe void AppendSchedule(std.byc* self, SCHEDULE** value) {
        SCHEDULE** source;
        SCHEDULE** slot;
        
        source = IdentityScheduleRef(value);
        slot = uej(*(SCHEDULE***)((int)self + 4));
        ConstructScheduleElement(*(std.bvf**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe NETWORK** ForwardNetworkValue(NETWORK** _Val) {
        return _Val;
    }

    internal static unsafe NETWORK** ForwardNetworkArg(NETWORK** _Arg) {
        return _Arg;
    }

    internal static unsafe NETWORK** DereferenceNetwork(NETWORK*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for NETWORK pointers, passing the value through
    /// IdentityNetworkRef.
    /// </summary>
    internal static unsafe void AppendNetwork(std.byb* self, NETWORK** value) {
        NETWORK** source;
        NETWORK** slot;
        
        source = IdentityNetworkRef(value);
        slot = uep(*(NETWORK***)((int)self + 4));
        ConstructNetworkElement(*(std.bvi**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    internal static unsafe CLOCK_ELEM** ForwardClockElemValue(CLOCK_ELEM** _Val) {
        return _Val;
    }

    internal static unsafe CLOCK_ELEM** ForwardClockElemArg(CLOCK_ELEM** _Arg) {
        return _Arg;
    }

    internal static unsafe CLOCK_ELEM** DereferenceClockElem(CLOCK_ELEM*** _Val) {
        return *_Val;
    }

    /// <summary>
    /// Same construct-then-advance sequence for CLOCK_ELEM pointers, passing the value through
    /// IdentityClockElemRef.
    /// </summary>
    internal static unsafe void AppendClockElem(std.bya* self, CLOCK_ELEM** value) {
        CLOCK_ELEM** source;
        CLOCK_ELEM** slot;
        
        source = IdentityClockElemRef(value);
        slot = uev(*(CLOCK_ELEM***)((int)self + 4));
        ConstructClockElemElement(*(std.bvl**)((int)self + 8),slot,source);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    /// <summary>
    /// Clears the iterator link by passing null to SetAqxLink and returns the same pointer; the Aqy
    /// and Aqz versions below do the same.
    /// </summary>
    internal static unsafe std.aqx* ResetAqxIterator(std.aqx* self) {
        SetAqxLink(self,null);
        return self;
    }

    internal static unsafe std.aqy* ResetAqyIterator(std.aqy* self) {
        SetAqyLink(self,null);
        return self;
    }

    internal static unsafe std.aqz* ResetAqzIterator(std.aqz* self) {
        SetAqzLink(self,null);
        return self;
    }

    internal static unsafe void ConstructMapBaseElement(std.buj* allocator, MAP_BASE** _Ptr, MAP_BASE** value) {
        MAP_BASE** target;
        MAP_BASE** source;
        
        source = PassThroughNode3(value);
        target = (MAP_BASE**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for DB_STRUCT_ITEM.
    /// </summary>
    internal static unsafe void ConstructDbStructItemElement(std.bun* allocator, DB_STRUCT_ITEM** _Ptr, DB_STRUCT_ITEM** value) {
        DB_STRUCT_ITEM** target;
        DB_STRUCT_ITEM** source;
        
        source = PassThroughNode7(value);
        target = (DB_STRUCT_ITEM**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for SCH_ORDER_ELEM.
    /// </summary>
    internal static unsafe void ConstructSchOrderElement(std.buq* allocator, SCH_ORDER_ELEM** _Ptr, SCH_ORDER_ELEM** value) {
        SCH_ORDER_ELEM** target;
        SCH_ORDER_ELEM** source;
        
        source = PassThroughNode10(value);
        target = (SCH_ORDER_ELEM**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for tDB_PhElem.
    /// </summary>
    internal static unsafe void ConstructPhElemElement(std.but* allocator, tDB_PhElem** _Ptr, tDB_PhElem** value) {
        tDB_PhElem** target;
        tDB_PhElem** source;
        
        source = PassThroughNode13(value);
        target = (tDB_PhElem**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for tDB_AttrValElem.
    /// </summary>
    internal static unsafe void ConstructAttrValElemElement(std.buw* allocator, tDB_AttrValElem** _Ptr, tDB_AttrValElem** value) {
        tDB_AttrValElem** target;
        tDB_AttrValElem** source;
        
        source = PassThroughNode16(value);
        target = (tDB_AttrValElem**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for tDB_JBtnElem.
    /// </summary>
    internal static unsafe void ConstructJBtnElemElement(std.buz* allocator, tDB_JBtnElem** _Ptr, tDB_JBtnElem** value) {
        tDB_JBtnElem** target;
        tDB_JBtnElem** source;
        
        source = PassThroughNode19(value);
        target = (tDB_JBtnElem**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for tDB_AttribElem.
    /// </summary>
    internal static unsafe void ConstructAttribElemElement(std.bvc* allocator, tDB_AttribElem** _Ptr, tDB_AttribElem** value) {
        tDB_AttribElem** target;
        tDB_AttribElem** source;
        
        source = PassThroughNode22(value);
        target = (tDB_AttribElem**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for SCHEDULE.
    /// </summary>
    internal static unsafe void ConstructScheduleElement(std.bvf* allocator, SCHEDULE** _Ptr, SCHEDULE** value) {
        SCHEDULE** target;
        SCHEDULE** source;
        
        source = IdentityScheduleRef(value);
        target = (SCHEDULE**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for NETWORK.
    /// </summary>
    internal static unsafe void ConstructNetworkElement(std.bvi* allocator, NETWORK** _Ptr, NETWORK** value) {
        NETWORK** target;
        NETWORK** source;
        
        source = IdentityNetworkRef(value);
        target = (NETWORK**)@new(4,_Ptr);
        *target = *source;
    }

    /// <summary>
    /// Same single pointer copy into the slot at _Ptr, for CLOCK_ELEM.
    /// </summary>
    internal static unsafe void ConstructClockElemElement(std.bvl* allocator, CLOCK_ELEM** _Ptr, CLOCK_ELEM** value) {
        CLOCK_ELEM** target;
        CLOCK_ELEM** source;
        
        source = IdentityClockElemRef(value);
        target = (CLOCK_ELEM**)@new(4,_Ptr);
        *target = *source;
    }

    internal static unsafe std.bxz* ForwardBxzArg(std.bxz* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Frees the block at offset 4 only when that field is non-zero, so running this after
    /// InitBuffer, which leaves the field zero, does nothing.
    /// </summary>
    internal static unsafe void ReleaseBuffer(std.byo* self) {
        if (*(int*)((int)self + 4) != 0) {
            DeallocateBuffer(*(std.btz**)self,*(std.bwo**)((int)self + 4),1);
        }
    }

    /// <summary>
    /// Zeroes offset 4 and then overwrites it with a fresh one-element block from AllocateBwo. Any
    /// block already stored there is not released, so ReleaseBuffer has to run first if one exists.
    /// </summary>
    internal static unsafe void ClearBuffer(std.byo* self) {
        *(int*)((nint)self + 4) = 0;
        *(std.bwo**)((nint)self + 4) = AllocateBwo(*(std.btz**)self,1);
    }

    /// <summary>
    /// Stores the allocator at offset 0 and zeroes offset 4, the state that ReleaseBuffer treats as
    /// holding nothing to free.
    /// </summary>
    internal static unsafe std.byo* InitBuffer(std.byo* self, std.btz* _Al_) {
        *(std.btz**)self = _Al_;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Frees _Count entries of 0x18 (24) bytes each through mdb; with the count of 1 that
    /// ReleaseBuffer passes, that is 24 bytes.
    /// </summary>
    internal static unsafe void DeallocateBuffer(std.btz* allocator, std.bwo* _Ptr, uint _Count) {
        mdb(_Ptr,_Count * 0x18);
    }

    internal static unsafe void ConstructBwoElement(std.bwo** _Obj, std.bwo** value) {
        std.bwo** target;
        std.bwo** source;
        
        source = ForwardBwoArg(value);
        target = (std.bwo**)@new(4,uez(_Obj));
        *target = *source;
    }

    /// <summary>
    /// Stores the pointer read from *_New_val into *_Val and returns the value it replaced; the
    /// read and the write are two separate steps.
    /// </summary>
    internal static unsafe std.bwo* ExchangeBwoPointer(std.bwo** _Val, void** _New_val) {
        std.bwo* previous = *_Val;
        *_Val = *(std.bwo**)_New_val;
        return previous;
    }

    /// <summary>
    /// Copies both 4-byte fields of other into self and returns self, so the result can be used in
    /// chained assignments.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.bxz* AssignBxzValue(std.bxz* self, std.bxz* other) {
        *(int*)self = *(int*)other;
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        return self;
    }

    internal static unsafe std.bwo** ForwardBwoArg(std.bwo** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Returns _Where unchanged and ignores size; the caller constructs into memory it already
    /// owns.
    /// </summary>
    internal static unsafe void* PlacementNew(uint size, void* _Where, au.__clr_placement_new_t tag) {
        return _Where;
    }

    internal static unsafe ImportFormatExtension.EnsureCleanupClrHeap* ForwardCleanupHeap(ImportFormatExtension.EnsureCleanupClrHeap* heap) {
        return heap;
    }

    /// <summary>
    /// GC.Collect queues unreachable objects that have finalizers, and WaitForPendingFinalizers
    /// then blocks until those finalizers have run; the order matters, because waiting first would
    /// miss objects found by this collection.
    /// </summary>
    internal static unsafe void CollectGarbage(ImportFormatExtension.EnsureCleanupClrHeap* heap) {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// Builds a managed string from the characters that yqu returns and reads FileInfo.Length,
    /// which throws FileNotFoundException when no file exists at that path.
    /// </summary>
    internal static unsafe long GetFileSizeFromPath(AtlStringData* file_path) {
        FileInfo fileInfo = null;
        fileInfo = new FileInfo(new string(yqu((AtlStringCharBuffer*)file_path)));
        return fileInfo.Length;
    }

    /// <summary>
    /// Same pass-through as the other PlacementNew overload; the tag type picks which overload is
    /// called.
    /// </summary>
    internal static unsafe void* PlacementNew(uint size, void* _Where, aw.__clr_placement_new_t tag) {
        return _Where;
    }

    /// <summary>
    /// Has no body, so storage placed with PlacementNew is not released here.
    /// </summary>
    internal static unsafe void PlacementDelete(void* pointer, void* place, aw.__clr_placement_new_t tag) {
    }

    /// <summary>
    /// Always returns null, so AssignBitPosition passes a null container to InitBitPosition.
    /// </summary>
    internal static unsafe std._Container_base0* GetContainerBase(std._Iterator_base0* self) {
        return null;
    }

    /// <summary>
    /// Converts the Value to an object and casts it to FieldDescription, which throws
    /// InvalidCastException for any other type; the result is true only when UID equals "3"
    /// exactly.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MatchFieldUid(bi.__l2.cbc* self, Value* field) {
        D23API.Fields.FieldDescription description = (D23API.Fields.FieldDescription)ValueToObject(field);
        return description.UID == "3";
    }

    /// <summary>
    /// Negates negative inputs; int.MinValue negates to itself in unchecked arithmetic, so that one
    /// input comes back negative.
    /// </summary>
    internal static int AbsoluteValue(int runt_diff) {
        int result = runt_diff < 0 ? -runt_diff : runt_diff;
        return result;
    }

    /// <summary>
    /// Orders entries by the absolute value of the int at offset 8, breaking ties with the int at
    /// offset 4. Example: offset 8 values of -3 and 2 give 3 against 2, so the result is false;
    /// with -5 and 5, offset 4 values of 1 and 7 decide it and the result is true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareItemSelectInfo(ItemSelectInfo* self, ItemSelectInfo* other) {
        int selfDiff = AbsoluteValue(*(int*)((int)self + 8));
        int otherDiff = AbsoluteValue(*(int*)((int)other + 8));
        return selfDiff != otherDiff ? selfDiff < otherDiff : *(int*)((int)self + 4) < *(int*)((int)other + 4);
    }

    /// <summary>
    /// Indexes from the first pointer in 12-byte steps, so _Pos 3 lands 36 bytes in; _Pos is not
    /// checked against the count, so the caller must keep it in range.
    /// </summary>
    internal static unsafe ItemSelectInfo* GetItemSelectInfoAt(std.cby* self, uint _Pos) {
        return (ItemSelectInfo*)(*(byte**)self + _Pos * 12);
    }

    /// <summary>
    /// Builds an iterator positioned at the pointer at offset 4 of the vector and tied to that
    /// vector as its container.
    /// </summary>
    internal static unsafe std.cbj* CreateItemSelectInfoForward(std.cby* self, std.cbj* result) {
        std.cdb* vector;
        ItemSelectInfo* position;
        
        vector = ForwardItemSelectInfoVector((std.cdb*)self);
        position = *(ItemSelectInfo**)((int)self + 4);
        ConstructItemSelectInfoIterator(result,position,(std._Container_base0*)vector);
        return result;
    }

    /// <summary>
    /// Builds an iterator positioned at the pointer at offset 0 of the vector and tied to that
    /// vector.
    /// </summary>
    internal static unsafe std.cbj* CreateItemSelectInfoBackward(std.cby* self, std.cbj* result) {
        std.cdb* vector;
        ItemSelectInfo* position;
        
        vector = ForwardItemSelectInfoVector((std.cdb*)self);
        position = *(ItemSelectInfo**)self;
        ConstructItemSelectInfoIterator(result,position,(std._Container_base0*)vector);
        return result;
    }

    /// <summary>
    /// Delegates to InsertItemSelectInfo, which chooses between the uuv path and the in-place
    /// append.
    /// </summary>
    internal static unsafe void PushItemSelectInfo(std.cby* self, ItemSelectInfo* _Val) {
        InsertItemSelectInfo(self,ForwardItemSelectInfoArg(_Val));
    }

    /// <summary>
    /// Frees the whole allocation and leaves the vector empty, with all three pointers null.
    /// </summary>
    internal static unsafe void ClearItemSelectInfos(std.cby* self) {
        ResetItemSelectInfoVector(self);
    }

    /// <summary>
    /// Non-zero when the bit chosen by the iterator's offset is set in the word it points at.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TestBitSetBit(std.cca* self) {
        return (*GetBitWordPointer(self) & GetBitMask(self)) != 0;
    }

    internal static unsafe P_BLOCK* ReadBlockBegin(std.ccb* self) {
        return *(P_BLOCK**)self;
    }

    internal static unsafe P_BLOCK* ReadBlockEnd(std.ccb* self) {
        return *(P_BLOCK**)self;
    }

    /// <summary>
    /// Calls urz with the int at offset 0 only when that field is non-zero, so a zeroed block set
    /// is skipped.
    /// </summary>
    internal static unsafe void ReleaseBlocks(std.ccb* self) {
        if (*(int*)self != 0) {
            urz(CastToBitBlock((std.ccl*)self),*(int*)self);
        }
    }

    /// <summary>
    /// Word distance is the byte difference shifted right by 2 (subtraction binds before &gt;&gt;),
    /// times 32, plus the difference in bit offsets. Example: self 8 bytes ahead at bit 3, _Right
    /// at bit 30 gives 2*32 + 3 - 30 = 37.
    /// </summary>
    internal static unsafe int BitIteratorDistance(std.ccc* self, std.ccc* _Right) {
        ValidateBitIterator(self,_Right);
        return (*(int*)self - *(int*)_Right >> 2) * 32 + *(int*)((int)self + 4) - *(int*)((int)_Right + 4);
    }

    /// <summary>
    /// Returns the element pointer stored at offset 0 of the iterator.
    /// </summary>
    internal static unsafe Value* ReadValueIterator(std.cbd* iterator) {
        return ReadValuePointer((std.bdh*)iterator);
    }

    /// <summary>
    /// Compares only the element pointers at offset 0; ValidateValueIterator has no body, so
    /// iterators from different containers are not detected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BitIteratorEquals(std.bdh* self, std.bdh* _Right) {
        ValidateValueIterator(self,_Right);
        return *(int*)self == *(int*)_Right;
    }

    /// <summary>
    /// Builds a Value iterator at the pointer at offset 4, tied to the same vector.
    /// </summary>
    internal static unsafe std.cbd* CreateValueForward(std.bdg* self, std.cbd* result) {
        StdVectorBase* vector;
        Value* position;
        
        vector = PassBdlThrough((StdVectorBase*)self);
        position = *(Value**)((int)self + 4);
        ConstructValueIterator(result,position,(std._Container_base0*)vector);
        return result;
    }

    /// <summary>
    /// Builds a Value iterator at the pointer at offset 0, tied to the same vector.
    /// </summary>
    internal static unsafe std.cbd* CreateValueBackward(std.bdg* self, std.cbd* result) {
        StdVectorBase* vector;
        Value* position;
        
        vector = PassBdlThrough((StdVectorBase*)self);
        position = *(Value**)self;
        ConstructValueIterator(result,position,(std._Container_base0*)vector);
        return result;
    }

    /// <summary>
    /// Passes the value through GetValueRef and then to InsertAtEnd.
    /// </summary>
    internal static unsafe void PushValue(std.bdg* self, Value* _Val) {
        InsertAtEnd(self,GetValueRef(_Val));
    }

    /// <summary>
    /// Starts a bit iterator at bit 0 of the first storage word, with the bit vector itself as its
    /// container.
    /// </summary>
    internal static unsafe std.cbe* CreateBitForward(std.cbw* self, std.cbe* result) {
        ConstructBitIterator(result,GetBitStorage((std.ccr*)self),(std._Container_base0*)self);
        return result;
    }

    /// <summary>
    /// Frees the bit words through ResetBitStorage, which leads to ReleaseBitStorage.
    /// </summary>
    internal static unsafe void ClearBitSet(std.cbw* self) {
        ResetBitStorage((std.ccs*)self);
    }

    /// <summary>
    /// Thin wrapper that lets ConstructItemSelectInfoRange fill the iterator and returns self.
    /// </summary>
    internal static unsafe std.cbj* ConstructItemSelectInfoIterator(std.cbj* self, ItemSelectInfo* _Parg, std._Container_base0* _Pvector) {
        ConstructItemSelectInfoRange((std.cch*)self,_Parg,_Pvector);
        return self;
    }

    internal static unsafe std.cbd* ConstructValueIterator(std.cbd* self, Value* _Parg, std._Container_base0* _Pvector) {
        ConstructValueIteratorAt((std.bdh*)self,_Parg,_Pvector);
        return self;
    }

    internal static unsafe std.cbe* ConstructBitIterator(std.cbe* self, uint* _Ptr, std._Container_base0* _Mypvbool) {
        ConstructBitIteratorAt((std.ccc*)self,_Ptr,_Mypvbool);
        return self;
    }

    /// <summary>
    /// Stores the element pointer at offset 0 first, then registers the iterator with the container
    /// through ncz.
    /// </summary>
    internal static unsafe std.cch* ConstructItemSelectInfoRange(std.cch* self, ItemSelectInfo* _Parg, std._Container_base0* _Pvector) {
        *(ItemSelectInfo**)self = _Parg;
        ncz((std._Iterator_base0*)self,_Pvector);
        return self;
    }

    /// <summary>
    /// Offsets 0, 4 and 8 hold first, last and end. The range first..last is destroyed, and then
    /// the full first..end allocation is freed.
    /// </summary>
    internal static unsafe void ResetItemSelectInfoVector(std.cby* self) {
        std.cdb* vector;
        ItemSelectInfo** first;
        ItemSelectInfo** end;
        ItemSelectInfo** last;
        
        vector = (std.cdb*)self;
        std.cct* allocator = GetItemSelectInfoAllocator(self);
        first = (ItemSelectInfo**)vector;
        last = (ItemSelectInfo**)((int)vector + 4);
        end = (ItemSelectInfo**)((int)vector + 8);
        // lnp runs on the container before any memory is released, whether or not the vector is
        // empty.
        lnp((std._Container_base0*)vector);
        // A null first pointer means nothing was allocated, so an empty or already-reset vector
        // skips the free, and calling this twice is harmless.
        if (*first != null) {
            DestroyRange(*first,*last,allocator);
            // The element count is the byte span from first to end divided by 12; 36 bytes gives 3
            // entries, which DeallocateItemSelectInfos turns back into 36 bytes for mdb.
            DeallocateItemSelectInfos(allocator,*first,(uint)(*(int*)end - *(int*)first) / 0xc);
            *first = null;
            *last = null;
            *end = null;
        }
    }

    /// <summary>
    /// The offset is kept in 0–31 by the position helpers, so the shift always picks one bit of a
    /// 32-bit word; offset 5 gives mask 0x20.
    /// </summary>
    internal static unsafe uint GetBitMask(std.cca* self) {
        return 1u << *(int*)((nint)self + 4);
    }

    internal static unsafe uint* GetBitWordPointer(std.cca* self) {
        return *(uint**)self;
    }

    internal static unsafe std.ccm* CastToBitBlock(std.ccl* self) {
        return (std.ccm*)self;
    }

    /// <summary>
    /// Copies the word pointer and bit offset from the iterator into result through
    /// AssignBitPosition.
    /// </summary>
    internal static unsafe std.cca* CreateBitSetFromIterator(std.cbe* self, std.cca* result) {
        AssignBitPosition(result,(std.ccn*)self);
        return result;
    }

    /// <summary>
    /// Has no body, so BitIteratorDistance trusts that both iterators share storage.
    /// </summary>
    internal static unsafe void ValidateBitIterator(std.ccc* self, std.ccc* _Right) {
    }

    /// <summary>
    /// New bit iterators always start at bit offset 0 of the given word.
    /// </summary>
    internal static unsafe std.ccc* ConstructBitIteratorAt(std.ccc* self, uint* _Ptr, std._Container_base0* _Mypvbool) {
        InitBitPosition((std.ccn*)self,_Ptr,0,_Mypvbool);
        return self;
    }

    /// <summary>
    /// Adds _Off to the bit offset, moves the word pointer forward by offset/32 words of 4 bytes
    /// each, and keeps offset &amp; 31. Example: bit 30 plus 5 is 35, so the pointer moves 4 bytes
    /// on and the offset becomes 3.
    /// </summary>
    internal static unsafe void AdvanceBitPosition(std.ccn* self, uint _Off) {
        *(uint*)((nint)self + 4) = *(uint*)((int)self + 4) + _Off;
        *(int*)self = *(int*)self + (int)(*(uint*)((int)self + 4) / 0x20) * 4;
        *(uint*)((nint)self + 4) = *(uint*)((int)self + 4) & 0x1f;
    }

    internal static unsafe void ValidateValueIterator(std.bdh* self, std.bdh* _Right) {
    }

    internal static unsafe Value* ReadValuePointer(std.bdh* self) {
        return *(Value**)self;
    }

    internal static unsafe std.bdh* ConstructValueIteratorAt(std.bdh* self, Value* _Parg, std._Container_base0* _Pvector) {
        *(Value**)self = _Parg;
        ncz((std._Iterator_base0*)self,_Pvector);
        return self;
    }

    /// <summary>
    /// Byte distance between the pointers at offsets 8 and 0 divided by 44 (0x2c), the size of one
    /// Value entry; 88 bytes gives 2.
    /// </summary>
    internal static unsafe uint GetValueVectorCount(std.bdg* self) {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self) / 0x2c;
    }

    internal static unsafe uint* GetBitStorage(std.ccr* self) {
        return PassUintPointer(*(uint**)self);
    }

    internal static unsafe void ResetBitStorage(std.ccs* self) {
        ClearBitStorageContents((std.ccr*)self);
    }

    internal static unsafe std.cct* GetItemSelectInfoAllocator(std.cby* self) {
        return CastToBitAllocator((std.ccw*)self);
    }

    internal static unsafe void DeallocateItemSelectInfos(std.cct* allocator, ItemSelectInfo* _Ptr, uint _Count) {
        mdb(_Ptr,_Count * 0xc);
    }

    internal static unsafe std.cck* CastToBitCounter(std.ccu* self) {
        return (std.cck*)self;
    }

    /// <summary>
    /// Copies the word pointer and bit offset from _Right; GetContainerBase returns null, so the
    /// new position is registered with a null container.
    /// </summary>
    internal static unsafe std.cca* AssignBitPosition(std.cca* self, std.ccn* _Right) {
        std._Container_base0* container = GetContainerBase((std._Iterator_base0*)_Right);
        InitBitPosition((std.ccn*)self,*(uint**)_Right,*(uint*)((nint)_Right + 4),container);
        return self;
    }

    /// <summary>
    /// Moves the iterator by a signed bit count through OffsetBitIteratorPosition and returns self.
    /// </summary>
    internal static unsafe std.cbe* OffsetBitIterator(std.cbe* self, int _Off) {
        OffsetBitIteratorPosition((std.ccc*)self,_Off);
        return self;
    }

    /// <summary>
    /// Writes the word pointer and bit offset before ncz registers the iterator, so the position is
    /// already valid during registration.
    /// </summary>
    internal static unsafe std.ccn* InitBitPosition(std.ccn* self, uint* _Ptr, uint _Off, std._Container_base0* _Mypvbool) {
        *(uint**)self = _Ptr;
        *(uint*)((nint)self + 4) = _Off;
        ncz((std._Iterator_base0*)self,_Mypvbool);
        return self;
    }

    internal static unsafe std.bdj* GetValueAllocator(std.bdg* self) {
        return CastToValueAllocator((std.bdk*)self);
    }

    /// <summary>
    /// Returns a fixed constant whatever the argument, so every key gets the same seed.
    /// </summary>
    internal static unsafe uint GetValueHashSeed(std.bdj* _Keyval) {
        return 97612893u;
    }

    internal static unsafe void ClearBitStorageContents(std.ccr* self) {
        ReleaseBitStorage(self);
    }

    internal static unsafe std.cct* CastToBitAllocator(std.ccw* self) {
        return (std.cct*)self;
    }

    /// <summary>
    /// Moves a word-pointer and bit-offset pair by a signed bit count while keeping the offset in
    /// 0–31.
    /// </summary>
    internal static unsafe std.ccc* OffsetBitIteratorPosition(std.ccc* self, int _Off) {
        // The first branch covers forward moves and backward moves that stay in the current word;
        // since the offset is at most 31, the word step there is 0 or positive. The second branch
        // handles crossing backwards: the offset wraps as unsigned, and (0xffffffff - wrapped)/32
        // + 1 words are stepped back. Example: bit 2 moved by -5 wraps to 0xFFFFFFFD, steps back
        // 2/32 + 1 = 1 word and leaves bit 29; moved by -40 instead, it steps back 2 words to bit
        // 26.
        if (_Off >= 0 || *(uint*)((nint)self + 4) >= (uint)-_Off) {
            *(uint*)((nint)self + 4) = *(uint*)((int)self + 4) + (uint)_Off;
            *(int*)self = *(int*)self + (int)(*(uint*)((int)self + 4) / 0x20) * 4;
            *(uint*)((nint)self + 4) = *(uint*)((int)self + 4) & 0x1f;
        }
        else {
            *(uint*)((nint)self + 4) = *(uint*)((int)self + 4) + (uint)_Off;
            *(int*)self = *(int*)self - (int)((0xffffffff - *(uint*)((nint)self + 4)) / 0x20 + 1) * 4;
            *(uint*)((nint)self + 4) = *(uint*)((int)self + 4) & 0x1f;
        }
        return self;
    }

    internal static unsafe std.bdj* CastToValueAllocator(std.bdk* self) {
        return (std.bdj*)self;
    }

    /// <summary>
    /// Same teardown as ResetItemSelectInfoVector, for 4-byte bit words at offsets 0, 4 and 8.
    /// </summary>
    internal static unsafe void ReleaseBitStorage(std.ccr* self) {
        uint** first;
        uint** last;
        uint** end;
        
        std.ccx* allocator = GetBitStorageAllocator(self);
        first = (uint**)self;
        last = (uint**)((int)self + 4);
        end = (uint**)((int)self + 8);
        // lnp runs on the container before the storage check, so it happens even when nothing is
        // allocated.
        lnp((std._Container_base0*)self);
        if (*first != null) {
            DestroyUintRange(*first,*last,allocator);
            // The word count is the first-to-end byte span shifted right by 2; a 16-byte span
            // gives 4 words, which DeallocateBitWords turns back into 16 bytes.
            DeallocateBitWords(allocator,*first,(uint)((nint)(*end) - (nint)(*first) >> 2));
            *first = null;
            *last = null;
            *end = null;
        }
    }

    internal static unsafe std.ccx* GetBitStorageAllocator(std.ccr* self) {
        return CastToBitWordAllocator((std.ccy*)self);
    }

    /// <summary>
    /// Frees _Count 4-byte words through mdb.
    /// </summary>
    internal static unsafe void DeallocateBitWords(std.ccx* allocator, uint* _Ptr, uint _Count) {
        mdb(_Ptr,_Count * 4);
    }

    internal static unsafe std.ccx* CastToBitWordAllocator(std.ccy* self) {
        return (std.ccx*)self;
    }

    /// <summary>
    /// Both the target and source readers return the element that ReadElementAt gives for the same
    /// iterator.
    /// </summary>
    internal static unsafe Value* ReadValueIteratorTarget(std.cbd* _It) {
        return ReadElementAt(_It);
    }

    internal static unsafe Value* ReadValueIteratorSource(std.cbd* _It) {
        return ReadElementAt(_It);
    }

    internal static unsafe std.cbf* ForwardValueRangeIterator(std.cbf* _It) {
        return _It;
    }

    internal static unsafe std.cbf* ForwardValueRangeArg(std.cbf* _It) {
        return _It;
    }

    internal static unsafe std.cdb* ForwardItemSelectInfoVector(std.cdb* _Val) {
        return _Val;
    }

    internal static unsafe ItemSelectInfo* ForwardItemSelectInfoArg(ItemSelectInfo* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// When the pointer at offset 4 equals the one at offset 8, no spare slot remains, and the
    /// value goes to uuv along with the offset 4 position; otherwise AppendSelectInfo places it in
    /// the existing capacity.
    /// </summary>
    internal static unsafe ItemSelectInfo* InsertItemSelectInfo(std.cby* self, ItemSelectInfo* value) {
        std.cdb* vector;
        
        vector = (std.cdb*)self;
        if (*(ItemSelectInfo**)((int)vector + 4) == *(ItemSelectInfo**)((int)vector + 8)) {
            return uuv(self,*(int*)((int)vector + 4),PassSelectInfoThrough(value));
        }
        return AppendSelectInfo(self,PassSelectInfoThrough(value));
    }

    /// <summary>
    /// Clears the vector fields through ResetFields before passing the same address through
    /// PassCctThrough, so the vector starts out empty.
    /// </summary>
    internal static unsafe std.ccw* InitItemSelectInfoAllocator(std.ccw* self, std._Zero_then_variadic_args_t tag) {
        ResetFields((std.cdb*)self);
        PassCctThrough((std.cct*)self);
        return self;
    }
}
