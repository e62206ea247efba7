/*
 * Low-level helpers for native-style vectors stored as three pointers (first, last and end of
 * storage at byte offsets 0, 4 and 8): one vector holds 592-byte find-data records, the other
 * holds EXPORT_FORMAT pointers. An append builds the element in place while last differs from end;
 * otherwise it passes the insertion point to a reallocating path. The growth helpers pick a
 * capacity of about 1.5 times the old one, and the reallocate helpers free the old block and
 * install the new pointers. Other helpers copy FONO label data to and from Solrovan.Markup, check
 * int/long/uint loading from a value container, and reach managed schedulers through GCHandle
 * slots that must be allocated before they are read and freed only once.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using D3API.Common.ValueContainer;

internal partial class Module1
{
    /// <summary>
    /// Size in bytes of one find-data record; every pointer step, size and byte count below uses it
    /// rather than sizeof.
    /// </summary>
    private const int FindDataSize = 592;
    /// <summary>
    /// Largest element count ComputeByteCount accepts: 7255012 × 592 = 4294967104 still fits a
    /// uint, while 7255013 × 592 would not.
    /// </summary>
    private const uint MaxFindDataCount = 7255012u;

    /// <summary>
    /// Returns right when the char left points at is smaller than the one right points at,
    /// otherwise left, so ties give left; the result points at the larger of the two values.
    /// </summary>
    internal static unsafe sbyte** SelectSmallerPointer(sbyte** left, sbyte** right)
    {
        return *left < *right ? right : left;
    }

    internal static unsafe std.FindDataVectorBase* PassThroughCzw(std.FindDataVectorBase* value)
    {
        return value;
    }

    internal static unsafe std.FindDataVectorData* PassThroughDag(std.FindDataVectorData* value)
    {
        return value;
    }

    /// <summary>
    /// Appends a copy of value at the end of the find-data vector and returns the new element's
    /// address.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* EmplaceFindDataAtEnd(std.FindDataVector* vector, _WIN32_FIND_DATAW* value)
    {
        std.FindDataVectorData* data = (std.FindDataVectorData*)vector;
        _WIN32_FIND_DATAW** last = (_WIN32_FIND_DATAW**)((byte*)data + 4);
        // Room remains when last (offset 4) hasn't reached end of storage (offset 8); then the
        // element is built in place without reallocating.
        if (*last != *(_WIN32_FIND_DATAW**)((byte*)data + 8))
        {
            return AppendFindData2(vector, PassThroughFindData(value));
        }
        _WIN32_FIND_DATAW* argument = PassThroughFindData(value);
        // Storage is full: the current last is passed as the insertion point to the reallocating
        // path.
        return EmplaceFindDataReallocate(vector, *last, argument);
    }

    /// <summary>
    /// Initialises the pair as an empty vector: the allocator part keeps no state, and ResetDag
    /// nulls all three pointers.
    /// </summary>
    internal static unsafe std.FindDataCompressedPair* InitDafFromZeroArgs(std.FindDataCompressedPair* pair, std._Zero_then_variadic_args_t tag)
    {
        PassThroughDae((std.FindDataAllocator*)pair);
        ResetDag((std.FindDataVectorData*)pair);
        return pair;
    }

    /// <summary>
    /// Sets up the string pair by initialising its value part; the allocator part keeps no state.
    /// </summary>
    internal static unsafe std.StringCompressedPair* InitQhFromZeroArgs(std.StringCompressedPair* pair, std._Zero_then_variadic_args_t tag)
    {
        PassThroughRg((std.StringAllocator*)pair);
        InitStringValue((std.StringValue*)pair);
        return pair;
    }

    /// <summary>
    /// Same append scheme as EmplaceFindDataAtEnd, but the elements are EXPORT_FORMAT pointers, so
    /// last advances by one pointer rather than by 592 bytes.
    /// </summary>
    internal static unsafe EXPORT_FORMAT** EmplaceExportFormatAtEnd(std.ExportFormatVector* vector, EXPORT_FORMAT** value)
    {
        std.AwzBase* data = (std.AwzBase*)vector;
        EXPORT_FORMAT*** last = (EXPORT_FORMAT***)((byte*)data + 4);
        if (*last != *(EXPORT_FORMAT***)((byte*)data + 8))
        {
            return AppendExportFormat(vector, IdentityFormatPtr(value));
        }
        EXPORT_FORMAT** argument = IdentityFormatPtr(value);
        return EmplaceExportFormatReallocate(vector, *last, argument);
    }

    internal static unsafe sbyte* PassThroughSbyte(sbyte* value)
    {
        return value;
    }

    /// <summary>
    /// Has an empty body, so destroying find-data records leaves their bytes untouched; releasing
    /// the memory is done separately by FreeFindData in ReallocateFindDataVector.
    /// </summary>
    internal static unsafe void DestroyFindDataRange(_WIN32_FIND_DATAW* first, _WIN32_FIND_DATAW* last, std.FindDataAllocator* allocator)
    {
    }

    /// <summary>
    /// Initialises the holder's element allocator part through InitCwfZeroArgs and returns the same
    /// holder pointer.
    /// </summary>
    internal static unsafe std.ValueAllocatorHolder* BuildCwvFromValue(std.ValueAllocatorHolder* holder, std._One_then_variadic_args_t tag, std.ValueNode2* value, std._Zero_then_variadic_args_t* rest)
    {
        PassThroughCed(value);
        InitCwfZeroArgs((std.ElementAllocator*)holder, *IdentityZeroTag(rest));
        return holder;
    }

    internal static unsafe std.StringCompressedPair* BuildQhFromRg(std.StringCompressedPair* pair, std._One_then_variadic_args_t tag, std.StringAllocator* allocator)
    {
        PassThroughRg2(allocator);
        InitStringValue((std.StringValue*)pair);
        return pair;
    }

    /// <summary>
    /// Writes the three vector pointers; last and end should lie at or after first, because sizes
    /// are computed as plain pointer differences.
    /// </summary>
    internal static unsafe std.AwzBase* SetExportVectorRange(std.AwzBase* data, EXPORT_FORMAT** first, EXPORT_FORMAT** last, EXPORT_FORMAT** end)
    {
        *(EXPORT_FORMAT***)data = first;
        *(EXPORT_FORMAT***)((byte*)data + 4) = last;
        *(EXPORT_FORMAT***)((byte*)data + 8) = end;
        return data;
    }

    /// <summary>
    /// Nulls all three pointers, which gives an empty vector with no storage;
    /// ReallocateExportVector treats a null first as nothing to free.
    /// </summary>
    internal static unsafe std.AwzBase* ResetExportVector(std.AwzBase* data)
    {
        *(EXPORT_FORMAT***)data = null;
        *(EXPORT_FORMAT***)((byte*)data + 4) = null;
        *(EXPORT_FORMAT***)((byte*)data + 8) = null;
        return data;
    }

    /// <summary>
    /// Reads the record pointer stored at offset 0 of the iterator.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* GetFindDataPointer(std.FindDataIterator* iterator)
    {
        return PassThroughFindPointer(*(_WIN32_FIND_DATAW**)iterator);
    }

    internal static unsafe std.FindDataVectorData* ResetDag(std.FindDataVectorData* data)
    {
        *(_WIN32_FIND_DATAW**)data = null;
        *(_WIN32_FIND_DATAW**)((byte*)data + 4) = null;
        *(_WIN32_FIND_DATAW**)((byte*)data + 8) = null;
        return data;
    }

    internal static unsafe std.FindDataAllocator* PassThroughDae(std.FindDataAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Throws through ThrowOutOfRange when the proxy's iterator node equals the node pointer stored
    /// at offset 4 of its container base; otherwise it returns normally.
    /// </summary>
    internal static unsafe void ThrowIfAtEnd(std.ContainerProxy* proxy)
    {
        if ((void*)GetIteratorNode(proxy) == *(void**)((byte*)GetContainerBase(proxy) + 4))
        {
            ThrowOutOfRange();
        }
    }

    /// <summary>
    /// Reads the reserved capacity at byte offset 20 of the string and the string's max size, then
    /// lets the three-argument overload pick the new capacity for requested.
    /// </summary>
    internal static unsafe uint ComputeGrowCapacity(std.NativeString* text, uint requested)
    {
        uint maxSize = StringMaxSize(text);
        uint reserved = *(uint*)((byte*)text + 20);
        return ComputeGrowCapacity(requested, reserved, maxSize);
    }

    internal static unsafe sbyte* GetGpCharPointer(std.NativeString* text)
    {
        return GetStringPointer((std.StringValue*)text);
    }

    /// <summary>
    /// Returns a fixed element limit whatever vector is passed.
    /// </summary>
    internal static unsafe uint ConstantMaxSize(std.ElementVector* vector)
    {
        return 107374182u;
    }

    internal static unsafe std.ElementAllocator* InitCwfZeroArgs(std.ElementAllocator* allocator, std._Zero_then_variadic_args_t tag)
    {
        PassThroughCvw((std.ElementVector*)allocator);
        ResetPairHolder((std.PairHolder3*)allocator);
        return allocator;
    }

    internal static unsafe int* CastToIntPointer(std.ElementKey* key)
    {
        return (int*)key;
    }

    internal static unsafe void NoOpDestroyCzy(std.FindDataIterator* first, std.FindDataIterator* last)
    {
    }

    internal static unsafe _WIN32_FIND_DATAW* PassThroughFindData(_WIN32_FIND_DATAW* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copy-constructs value into the slot at last, then moves last forward by FindDataSize. The
    /// caller must ensure last &lt; end beforehand, as EmplaceFindDataAtEnd does. Returns the
    /// slot's address as it was before the advance.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* AppendFindData2(std.FindDataVector* vector, _WIN32_FIND_DATAW* value)
    {
        std.FindDataVectorData* data = (std.FindDataVectorData*)vector;
        _WIN32_FIND_DATAW** last = (_WIN32_FIND_DATAW**)((byte*)data + 4);
        _WIN32_FIND_DATAW* argument = PassThroughFindData(value);
        ConstructFindData(*last, argument);
        NoOpFindDataCopy(vector, *last, *last);
        _WIN32_FIND_DATAW* result = *last;
        *last = (_WIN32_FIND_DATAW*)((byte*)*last + FindDataSize);
        return result;
    }

    internal static unsafe std.EmptyTuple* PassThroughGo(std.EmptyTuple* tuple)
    {
        return tuple;
    }

    /// <summary>
    /// Returns true only when the byte at offset 13 of bound is zero and LessThanInts reports false
    /// for key against the int key at offset 16 of bound; a nonzero flag byte always yields false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CheckBoundKeyMatch(std.ContainerProxy* proxy, std.ElementPointer* bound, int* key)
    {
        if (*((sbyte*)bound + 13) == 0)
        {
            std.ValueNode2* node = GetValueNode(proxy);
            int* boundKey = CastToIntPointer((std.ElementKey*)((byte*)bound + 16));
            if (!LessThanInts(node, key, boundKey))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fills an insert result with the node pointer at offset 0 and the inserted flag at offset 4.
    /// </summary>
    internal static unsafe std.InsertResult* InitCwnFromValues(std.InsertResult* result, std.ElementPointer** node, bool* inserted)
    {
        *(std.ElementPointer**)result = *ForwardElementPointerAlias(node);
        *(bool*)((byte*)result + 4) = *PassBoolArg(inserted);
        return result;
    }

    internal static unsafe int* PassThroughIntPointer(int* argument)
    {
        return argument;
    }

    internal static unsafe std.IntRefTuple* InitCwzFromInt(std.IntRefTuple* tuple, int* value)
    {
        InitCwzFromExactArgs(tuple, PassThroughIntPointer(value));
        return tuple;
    }

    /// <summary>
    /// Same layout as InitCwnFromValues; only the pass-through used for the node differs.
    /// </summary>
    internal static unsafe std.InsertResult* InitCwnFromRefValues(std.InsertResult* result, std.ElementPointer** node, bool* inserted)
    {
        *(std.ElementPointer**)result = *PassThroughCwePointer(node);
        *(bool*)((byte*)result + 4) = *PassBoolArg(inserted);
        return result;
    }

    /// <summary>
    /// Stores value at last and steps last on by one element. Like AppendFindData2, it assumes
    /// there is spare capacity, and it returns the slot it filled.
    /// </summary>
    internal static unsafe EXPORT_FORMAT** AppendExportFormat(std.ExportFormatVector* vector, EXPORT_FORMAT** value)
    {
        std.AwzBase* data = (std.AwzBase*)vector;
        EXPORT_FORMAT*** last = (EXPORT_FORMAT***)((byte*)data + 4);
        EXPORT_FORMAT** argument = IdentityFormatPtr(value);
        ConstructFormat(*last, argument);
        NoOpExportRange(vector, *last, *last);
        EXPORT_FORMAT** result = *last;
        *last = *last + 1;
        return result;
    }

    internal static unsafe std.ValueNode2* PassThroughCed(std.ValueNode2* argument)
    {
        return argument;
    }

    internal static unsafe std.StringAllocator* PassThroughRg2(std.StringAllocator* argument)
    {
        return argument;
    }

    internal static unsafe _WIN32_FIND_DATAW* PassThroughFindPointer(_WIN32_FIND_DATAW* pointer)
    {
        return pointer;
    }

    internal static unsafe void NoOpExportRange(std.ExportFormatVector* vector, EXPORT_FORMAT** first, EXPORT_FORMAT** last)
    {
    }

    /// <summary>
    /// Replaces the export vector's storage with newVector, which must already hold newSize
    /// elements out of newCapacity.
    /// </summary>
    internal static unsafe void ReallocateExportVector(std.ExportFormatVector* vector, EXPORT_FORMAT** newVector, uint newSize, uint newCapacity)
    {
        std.ExportFormatAllocator* allocator = GetNodeAlloc(vector);
        std.AwzBase* data = (std.AwzBase*)vector;
        EXPORT_FORMAT*** first = (EXPORT_FORMAT***)data;
        EXPORT_FORMAT*** last = (EXPORT_FORMAT***)((byte*)data + 4);
        EXPORT_FORMAT*** end = (EXPORT_FORMAT***)((byte*)data + 8);
        // Iterators into the old storage are orphaned first, because the block they point into is
        // freed below.
        OrphanAllIterators((std._Container_base0*)data);
        // A null first means the vector never had storage, so there is nothing to destroy or free.
        if (*first != null)
        {
            DestroyFormatRange(*first, *last, allocator);
            // The block is freed by its capacity, end minus first, rather than by its size.
            FreeExportFormats(allocator, *first, (uint)(*end - *first));
        }
        *first = newVector;
        *last = newVector + newSize;
        *end = newVector + newCapacity;
    }

    /// <summary>
    /// Chooses a capacity for at least newSize elements: 1.5 times the current capacity, but never
    /// below newSize and never above the max size. For example, capacity 10 with newSize 11 gives
    /// 15, and capacity 10 with newSize 20 gives 20.
    /// </summary>
    internal static unsafe uint ComputeExportGrowth(std.ExportFormatVector* vector, uint newSize)
    {
        uint oldCapacity = ExportVectorSize(vector);
        uint maxSize = ExportVectorMaxSize(vector);
        // Tests whether old + old/2 would exceed max without computing the sum, so the uint
        // addition can't overflow; in that case the max size is returned.
        if (oldCapacity > maxSize - oldCapacity / 2u)
        {
            return maxSize;
        }
        uint geometric = oldCapacity + oldCapacity / 2u;
        return geometric < newSize ? newSize : geometric;
    }

    internal static unsafe void NoOpFindDataCopy(std.FindDataVector* vector, _WIN32_FIND_DATAW* first, _WIN32_FIND_DATAW* last)
    {
    }

    /// <summary>
    /// Find-data counterpart of ReallocateExportVector. Pointer arithmetic is in bytes with each
    /// element FindDataSize wide, so newSize 3 puts last 1776 bytes past newVector.
    /// </summary>
    internal static unsafe void ReallocateFindDataVector(std.FindDataVector* vector, _WIN32_FIND_DATAW* newVector, uint newSize, uint newCapacity)
    {
        std.FindDataAllocator* allocator = GetFindAllocator(vector);
        std.FindDataVectorData* data = (std.FindDataVectorData*)vector;
        _WIN32_FIND_DATAW** first = (_WIN32_FIND_DATAW**)data;
        _WIN32_FIND_DATAW** last = (_WIN32_FIND_DATAW**)((byte*)data + 4);
        _WIN32_FIND_DATAW** end = (_WIN32_FIND_DATAW**)((byte*)data + 8);
        OrphanAllIterators((std._Container_base0*)data);
        if (*first != null)
        {
            DestroyFindDataRange(*first, *last, allocator);
            // The capacity in elements is the byte span from first to end divided by 592.
            FreeFindData(allocator, *first, (uint)(((byte*)*end - (byte*)*first) / FindDataSize));
        }
        *first = newVector;
        *last = (_WIN32_FIND_DATAW*)((byte*)newVector + newSize * FindDataSize);
        *end = (_WIN32_FIND_DATAW*)((byte*)newVector + newCapacity * FindDataSize);
    }

    /// <summary>
    /// Applies the same growth rule as ComputeExportGrowth to the find-data capacity.
    /// </summary>
    internal static unsafe uint ComputeFindDataGrowth(std.FindDataVector* vector, uint newSize)
    {
        uint oldCapacity = FindDataVectorSize(vector);
        uint maxSize = FindDataVectorMaxSize(vector);
        if (oldCapacity > maxSize - oldCapacity / 2u)
        {
            return maxSize;
        }
        uint geometric = oldCapacity + oldCapacity / 2u;
        return geometric < newSize ? newSize : geometric;
    }

    internal static unsafe std.ElementVector* PassThroughCvw(std.ElementVector* vector)
    {
        return vector;
    }

    internal static unsafe std.ExportFormatAllocator* GetExportAllocator(std.ExportFormatVector* vector)
    {
        return CastToHeapAllocator((std.AvyHandle*)vector);
    }

    /// <summary>
    /// Returns end minus first, which is the capacity in elements, not the count up to last;
    /// ComputeExportGrowth uses it as the old capacity.
    /// </summary>
    internal static unsafe uint ExportVectorSize(std.ExportFormatVector* vector)
    {
        std.AwzBase* data = (std.AwzBase*)vector;
        return (uint)(*(EXPORT_FORMAT***)((byte*)data + 8) - *(EXPORT_FORMAT***)data);
    }

    internal static unsafe std.FindDataAllocator* GetFindDataAllocator(std.FindDataVector* vector)
    {
        return CastToDae((std.FindDataCompressedPair*)vector);
    }

    /// <summary>
    /// Divides the byte distance from first to end of storage by FindDataSize to get the capacity
    /// in records; for example, a 5920-byte span gives 10.
    /// </summary>
    internal static unsafe uint FindDataVectorSize(std.FindDataVector* vector)
    {
        std.FindDataVectorData* data = (std.FindDataVectorData*)vector;
        byte* first = *(byte**)data;
        byte* end = *(byte**)((byte*)data + 8);
        return (uint)((end - first) / FindDataSize);
    }

    /// <summary>
    /// Returns MaxFindDataCount whatever allocator is passed; this is the same bound
    /// ComputeByteCount enforces.
    /// </summary>
    internal static unsafe uint ConstantHashSeed(std.FindDataAllocator* allocator)
    {
        return MaxFindDataCount;
    }

    internal static unsafe std.FindDataAllocator* CastToDae(std.FindDataCompressedPair* pair)
    {
        return (std.FindDataAllocator*)pair;
    }

    /// <summary>
    /// Allocates room for *count records through AllocateFindDataBlock.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* AllocateFindData(std.FindDataAllocator* allocator, uint* count)
    {
        return AllocateFindDataBlock(allocator, *count);
    }

    internal static unsafe _WIN32_FIND_DATAW* PassThroughFindDataPointer(_WIN32_FIND_DATAW* pointer)
    {
        return pointer;
    }

    internal static unsafe _WIN32_FIND_DATAW* DerefFindDataIterator(_WIN32_FIND_DATAW** iterator)
    {
        return *iterator;
    }

    internal static unsafe std.piecewise_construct_t* PassThroughPiecewise(std.piecewise_construct_t* argument)
    {
        return argument;
    }

    internal static unsafe std.EmptyTuple* PassThroughGoPointer(std.EmptyTuple* argument)
    {
        return argument;
    }

    internal static unsafe std.IntRefTuple* InitCwzFromExactArgs(std.IntRefTuple* tuple, int* value)
    {
        InitCwzWithExact(tuple, default(std._Exact_args_t), value);
        return tuple;
    }

    internal static unsafe std.IntRefTuple* PassThroughCwz(std.IntRefTuple* argument)
    {
        return argument;
    }

    internal static unsafe std.ElementPointer** PassThroughCwePointer(std.ElementPointer** argument)
    {
        return argument;
    }

    /// <summary>
    /// Marks the backout range as empty by moving first up to last, so a later DestroyDamRange
    /// destroys nothing. Returns that last pointer, which is the end of the records built so far.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* ResetDamFirst(std.FindDataBackout* backout)
    {
        _WIN32_FIND_DATAW** last = (_WIN32_FIND_DATAW**)((byte*)backout + 4);
        *(_WIN32_FIND_DATAW**)backout = *last;
        return *last;
    }

    /// <summary>
    /// Destroys the records between the backout's first and last, using the allocator stored at
    /// offset 8.
    /// </summary>
    internal static unsafe void DestroyDamRange(std.FindDataBackout* backout)
    {
        DestroyFindDataRange(
            *(_WIN32_FIND_DATAW**)backout,
            *(_WIN32_FIND_DATAW**)((byte*)backout + 4),
            *(std.FindDataAllocator**)((byte*)backout + 8));
    }

    /// <summary>
    /// Starts a backout range at destination with first and last equal, so the range is empty, and
    /// keeps the allocator at offset 8.
    /// </summary>
    internal static unsafe std.FindDataBackout* InitDamPointers(std.FindDataBackout* backout, _WIN32_FIND_DATAW* destination, std.FindDataAllocator* allocator)
    {
        *(_WIN32_FIND_DATAW**)backout = destination;
        *(_WIN32_FIND_DATAW**)((byte*)backout + 4) = destination;
        *(std.FindDataAllocator**)((byte*)backout + 8) = allocator;
        return backout;
    }

    /// <summary>
    /// Converts the count to bytes, which throws for counts above MaxFindDataCount, and allocates
    /// that many bytes.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* AllocateFindDataBlock(std.FindDataAllocator* allocator, uint count)
    {
        return (_WIN32_FIND_DATAW*)AllocateBytes(ComputeByteCount(count));
    }

    internal static unsafe _WIN32_FIND_DATAW* PassThroughFindDataArg(_WIN32_FIND_DATAW* argument)
    {
        return argument;
    }

    /// <summary>
    /// Copies the records in [first, last) to destination and returns whatever CopyFindDataMemory
    /// returns.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* CopyFindDataRange(_WIN32_FIND_DATAW* first, _WIN32_FIND_DATAW* last, _WIN32_FIND_DATAW* destination)
    {
        return CopyFindDataMemory(first, last, destination);
    }

    /// <summary>
    /// Steps back by one record, 592 bytes.
    /// </summary>
    internal static unsafe _WIN32_FIND_DATAW* StepFindDataBack(_WIN32_FIND_DATAW* first)
    {
        return (_WIN32_FIND_DATAW*)((byte*)first - FindDataSize);
    }

    internal static unsafe _WIN32_FIND_DATAW* StepFindDataForward(_WIN32_FIND_DATAW* first)
    {
        return (_WIN32_FIND_DATAW*)((byte*)first + FindDataSize);
    }

    /// <summary>
    /// Stores two record pointers at offsets 0 and 4.
    /// </summary>
    internal static unsafe std.FindDataPointerPair* InitDalFromPointers(std.FindDataPointerPair* pair, _WIN32_FIND_DATAW** first, _WIN32_FIND_DATAW** second)
    {
        *(_WIN32_FIND_DATAW**)pair = *PassThroughFindDataPtrPtr(first);
        *(_WIN32_FIND_DATAW**)((byte*)pair + 4) = *PassThroughFindDataPtrPtr(second);
        return pair;
    }

    internal static unsafe _WIN32_FIND_DATAW* PassThroughFindDataVal(_WIN32_FIND_DATAW* value)
    {
        return value;
    }

    internal static unsafe _WIN32_FIND_DATAW* DerefFindDataPointer(_WIN32_FIND_DATAW** value)
    {
        return *value;
    }

    /// <summary>
    /// Constructs a copy of value at the backout's last using its allocator, then advances last by
    /// one record, so the range covers every record built so far. The slot must lie inside
    /// allocated storage.
    /// </summary>
    internal static unsafe void AppendFindDataToDam(std.FindDataBackout* backout, _WIN32_FIND_DATAW* value)
    {
        _WIN32_FIND_DATAW** last = (_WIN32_FIND_DATAW**)((byte*)backout + 4);
        _WIN32_FIND_DATAW* source = PassThroughFindDataRef(value);
        _WIN32_FIND_DATAW* destination = PassThroughFindDataPointer(*last);
        ConstructFindDataWith(*(std.FindDataAllocator**)((byte*)backout + 8), destination, source);
        *last = (_WIN32_FIND_DATAW*)((byte*)*last + FindDataSize);
    }

    internal static unsafe std.IntRefTuple* InitCwzWithExact(std.IntRefTuple* tuple, std._Exact_args_t tag, int* value)
    {
        PassThroughGoExact((std.EmptyTuple*)tuple, tag);
        InitCxdFromInt((std.IntRefHolder*)tuple, PassThroughIntPointer(value));
        return tuple;
    }

    /// <summary>
    /// Returns count × FindDataSize bytes; for example, 3 records give 1776. Counts above
    /// MaxFindDataCount go to ThrowBadArrayLength first, which keeps the uint product from
    /// wrapping.
    /// </summary>
    internal static uint ComputeByteCount(uint count)
    {
        if (count > MaxFindDataCount)
        {
            ThrowBadArrayLength();
        }
        return count * (uint)FindDataSize;
    }

    internal static unsafe _WIN32_FIND_DATAW* PassThroughFindDataRef(_WIN32_FIND_DATAW* argument)
    {
        return argument;
    }

    internal static unsafe _WIN32_FIND_DATAW** PassThroughFindDataPtrPtr(_WIN32_FIND_DATAW** argument)
    {
        return argument;
    }

    internal static unsafe std.EmptyTuple* PassThroughGoExact(std.EmptyTuple* tuple, std._Exact_args_t tag)
    {
        return tuple;
    }

    internal static unsafe std.IntRefHolder* InitCxdFromInt(std.IntRefHolder* holder, int* value)
    {
        *(int**)holder = PassThroughIntPointer(value);
        return holder;
    }

    /// <summary>
    /// Builds a key from piecewise arguments: the int that keyArgs refers to goes to offset 0, and
    /// an ErrorExist is created in place at offset 4.
    /// </summary>
    internal static unsafe std.ElementKey* InitCwxFromCwz(std.ElementKey* key, std.IntRefTuple* keyArgs, std.EmptyTuple* valueArgs, std.KeyIndexSequence keyIndices, std.ValueIndexSequence valueIndices)
    {
        *(int*)key = *GetTupleIntPointer(PassThroughCwz2(keyArgs));
        CreateErrorExist((ErrorExist*)((byte*)key + 4));
        return key;
    }

    /// <summary>
    /// The tuple holds a pointer to an int at offset 0; this returns that pointer.
    /// </summary>
    internal static unsafe int* GetTupleIntPointer(std.IntRefTuple* tuple)
    {
        return *(int**)tuple;
    }

    internal static unsafe std.IntRefTuple* PassThroughCwz2(std.IntRefTuple* argument)
    {
        return argument;
    }

    /// <summary>
    /// Placement form: returns where without allocating, so construction happens in memory the
    /// caller supplies.
    /// </summary>
    internal static unsafe void* PlacementNew(uint size, void* where, CrtImplementationDetails.__clr_placement_new_t tag)
    {
        return where;
    }

    /// <summary>
    /// Matching placement delete; it releases nothing.
    /// </summary>
    internal static unsafe void PlacementDelete(void* pointer, void* where, CrtImplementationDetails.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Forwards to the Win32 MessageBoxW, so text and caption are UTF-16 strings and the result is
    /// its button code.
    /// </summary>
    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }

    /// <summary>
    /// Writes left, top, right and bottom as four consecutive ints at offsets 0, 4, 8 and 12.
    /// </summary>
    internal static unsafe CRect* SetCRect(CRect* rect, int l, int t, int r, int b)
    {
        *(int*)rect = l;
        *(int*)((byte*)rect + 4) = t;
        *(int*)((byte*)rect + 8) = r;
        *(int*)((byte*)rect + 12) = b;
        return rect;
    }

    /// <summary>
    /// Copies a FONO label block into a new Markup. A null fi yields a Markup from the
    /// parameterless constructor instead of failing.
    /// </summary>
    internal static unsafe Solrovan.Markup BuildMarkupFromFono(FONO_INFO* fi)
    {
        if (fi == null)
        {
            return new Solrovan.Markup();
        }
        FONO_LABEL_INFO* label = (FONO_LABEL_INFO*)fi;
        // The Markup is constructed from the label header value, then the total size and ten marks
        // are copied one by one.
        Solrovan.Markup markup = new Solrovan.Markup((int)GetLabelHeaderValue(label));
        markup.SmplTotalSize = (int)GetLabelTotalSize(label);
        markup.SetMark(Solrovan.Markup.LabelId.RollIn, GetLabelValue64(label));
        markup.SetMark(Solrovan.Markup.LabelId.RollOut, GetLabelValue44(label));
        markup.SetMark(Solrovan.Markup.LabelId.Position, GetLabelTimeOffset(label));
        markup.SetMark(Solrovan.Markup.LabelId.Start, GetLabelStart(label));
        markup.SetMark(Solrovan.Markup.LabelId.FadeIn, GetLabelValue68(label));
        markup.SetMark(Solrovan.Markup.LabelId.FadeOut, GetLabelValue48(label));
        markup.SetMark(Solrovan.Markup.LabelId.IntroTime, GetLabelOffsetA(label));
        markup.SetMark(Solrovan.Markup.LabelId.IntroSpan, GetLabelOffsetB(label));
        markup.SetMark(Solrovan.Markup.LabelId.IntroDelay, GetLabelOffsetC(label));
        markup.SetMark(Solrovan.Markup.LabelId.Outro, GetLabelValue52(label));
        return markup;
    }

    /// <summary>
    /// Writes a Markup back into a FONO label block, the reverse of BuildMarkupFromFono. fi is
    /// dereferenced without a null check, so it must be valid. The header value read by
    /// BuildMarkupFromFono isn't written back.
    /// </summary>
    internal static unsafe void ApplyMarkupToFono(Solrovan.Markup m, FONO_INFO* fi)
    {
        FONO_LABEL_INFO* label = (FONO_LABEL_INFO*)fi;
        SetLabelTotalSize(label, m.SmplTotalSize);
        SetRollInClamped(label, m.GetMark(Solrovan.Markup.LabelId.RollIn));
        SetRollOutTime(label, m.GetMark(Solrovan.Markup.LabelId.RollOut));
        SetLabelPosition(label, m.GetMark(Solrovan.Markup.LabelId.Position));
        // The start mark goes through a setter that takes a second argument, given as 0 here.
        SetLabelStart(label, m.GetMark(Solrovan.Markup.LabelId.Start), 0);
        SetFadeInTime(label, m.GetMark(Solrovan.Markup.LabelId.FadeIn));
        SetFadeOutTime(label, m.GetMark(Solrovan.Markup.LabelId.FadeOut));
        SetIntroLabelTime(label, m.GetMark(Solrovan.Markup.LabelId.IntroTime));
        SetIntroLabelSpan(label, m.GetMark(Solrovan.Markup.LabelId.IntroSpan));
        SetIntroLabelDelay(label, m.GetMark(Solrovan.Markup.LabelId.IntroDelay));
        SetOutroTime(label, m.GetMark(Solrovan.Markup.LabelId.Outro));
    }

    /// <summary>
    /// Zeroes the three int fields of the result.
    /// </summary>
    internal static unsafe MdbAutoService.DeleteExpiredResult* ResetDeleteExpiredResult(MdbAutoService.DeleteExpiredResult* result)
    {
        *(int*)result = 0;
        *(int*)((byte*)result + 4) = 0;
        *(int*)((byte*)result + 8) = 0;
        return result;
    }

    /// <summary>
    /// Builds a managed string from the native start path pointer.
    /// </summary>
    internal static unsafe string GetStartPathString()
    {
        return new string(GetStartPath());
    }

    /// <summary>
    /// Releases the ATL string that starts at byte offset 4 of the parameters.
    /// </summary>
    internal static unsafe void ReleaseStretchParams(native.StretchParams* parameters)
    {
        ReleaseAtlString((NativeText.AtlStringData*)((byte*)parameters + 4));
    }

    /// <summary>
    /// Empty callback: whether the time was reached on time has no effect here.
    /// </summary>
    internal static unsafe void OnTimeReached(Solrovan.Sys.ManagedScheduler.ManagedScheduled* scheduled, [MarshalAs(UnmanagedType.U1)] bool onTime)
    {
    }

    /// <summary>
    /// Reads the managed scheduled object through the GCHandle slot at byte offset 88, converts its
    /// Time to a Windows file time with ToFileTimeUtc, and stores the result in time.
    /// </summary>
    internal static unsafe CTimeInt64* GetScheduledFileTime(Solrovan.Sys.ManagedScheduler.ManagedScheduled* scheduled, CTimeInt64* time)
    {
        DateTime scheduledTime = GetScheduledFromHandle((ScheduledHandle*)((byte*)scheduled + 88)).Time;
        SetFromFileTime(time, scheduledTime.ToFileTimeUtc());
        return time;
    }

    /// <summary>
    /// The reference counts live in the ref-counted object at offset 8 of the scheduled struct.
    /// </summary>
    internal static unsafe int GetScheduledRefCount(Solrovan.Sys.ManagedScheduler.ManagedScheduled* scheduled)
    {
        return GetRefCount((REF_COUNTED_OBJ*)((byte*)scheduled + 8));
    }

    internal static unsafe int GetScheduledWeakCount(Solrovan.Sys.ManagedScheduler.ManagedScheduled* scheduled)
    {
        return GetWeakRefCount((REF_COUNTED_OBJ*)((byte*)scheduled + 8));
    }

    /// <summary>
    /// Puts a new DigiChronosImpl into the chronos GCHandle slot at offset 92, then passes it to
    /// OnInclude on the managed scheduler found through the slot at offset 88.
    /// </summary>
    internal static unsafe void InitScheduler(Solrovan.Sys.ManagedScheduler* scheduler, IChronos* chronos)
    {
        ChronosHandle* chronosHandle = (ChronosHandle*)((byte*)scheduler + 92);
        // SetChronosTarget reuses the handle already in the slot, so AllocChronosHandle must have
        // run first.
        SetChronosTarget(chronosHandle, new Solrovan.Sys.DigiChronosImpl());
        Solrovan.Sys.ImScheduler managedScheduler = GetSchedulerFromHandle((SchedulerHandle*)((byte*)scheduler + 88));
        Solrovan.Sys.DigiChronosImpl chronosImpl = GetChronosImpl(chronosHandle);
        managedScheduler.OnInclude((Solrovan.Sys.ImChronos)chronosImpl);
    }

    internal static unsafe void ExcludeScheduler(Solrovan.Sys.ManagedScheduler* scheduler)
    {
        // Calls OnExclude on the managed scheduler held in the GCHandle slot at offset 88.
        GetSchedulerFromHandle((SchedulerHandle*)((byte*)scheduler + 88)).OnExclude();
    }

    internal static unsafe int GetManagerRefCount(Solrovan.Sys.ManagedScheduler* scheduler)
    {
        return GetRefCount((REF_COUNTED_OBJ*)((byte*)scheduler + 8));
    }

    internal static unsafe int GetManagerWeakCount(Solrovan.Sys.ManagedScheduler* scheduler)
    {
        return GetWeakRefCount((REF_COUNTED_OBJ*)((byte*)scheduler + 8));
    }

    /// <summary>
    /// Assigns source to target through AssignRefPtrValue and returns target for chaining.
    /// </summary>
    internal static unsafe RefPtrHolder* AssignRefPtr(RefPtrHolder* target, RefPtrHolder* source)
    {
        AssignRefPtrValue((RefPtr*)target, (RefPtr*)source);
        return target;
    }

    /// <summary>
    /// Turns the native Value into a managed object and disposes it when it implements IDisposable;
    /// any other object, or null, is left alone.
    /// </summary>
    internal static unsafe void DisposeValue(Value* obj)
    {
        object value = ValueToObject(obj);
        IDisposable disposable = value as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }
    }

    internal static unsafe ValueWriting.Local.TextHolder* AssignJaToDdq(ValueWriting.Local.TextHolder* target, NativeText.AtlStringData* source)
    {
        AssignAtlString((NativeText.AtlStringData*)target, source);
        return target;
    }

    /// <summary>
    /// Writes value for obj into the writer, whose memory is treated as an ATL string; the result
    /// is true whenever WriteValue returns.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryWriteValue(ValueWriting.Local.WriterState* writer, P_ELEM* obj, Value* value)
    {
        WriteValue(obj, value, (NativeText.AtlStringData*)writer);
        return true;
    }

    internal static unsafe ValueWriting.Local.WriterState* AssignJaToDdr(ValueWriting.Local.WriterState* target, NativeText.AtlStringData* source)
    {
        AssignAtlString((NativeText.AtlStringData*)target, source);
        return target;
    }

    internal static unsafe void ReleaseDdr(ValueWriting.Local.WriterState* writer)
    {
        ReleaseAtlString((NativeText.AtlStringData*)writer);
    }

    internal static unsafe void ReleaseDdq(ValueWriting.Local.TextHolder* holder)
    {
        ReleaseAtlString((NativeText.AtlStringData*)holder);
    }

    /// <summary>
    /// Clears the assignable block that the holder starts with.
    /// </summary>
    internal static unsafe void ReleaseDds(NativeBlockHolder* holder)
    {
        ClearAssignable((std.NativeBlockAod*)holder);
    }

    /// <summary>
    /// Uses static object.Equals: true when both are null, false when only one is, otherwise the
    /// result of a.Equals(b).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreManagedObjectEquals(object a, object b)
    {
        return object.Equals(a, b);
    }

    /// <summary>
    /// Checks that each test key loads back from src as the expected int, long and uint. Returns 0
    /// when all match, or otherwise a distinct nonzero code naming the type that failed first.
    /// </summary>
    internal static uint VerifyInt64Values(Solrovan.IValueContainer src)
    {
        // Each case lists a key with its expected int, long and uint results. For uint32_1 the int
        // is -1, the long is 4294967295 and the uint is uint.MaxValue: the same 32 bits read three
        // ways.
        Solrovan.ValRes[] cases = new Solrovan.ValRes[]
        {
            new Solrovan.ValRes("uint32_1", -1, 4294967295L, uint.MaxValue),
            new Solrovan.ValRes("uint32_2", int.MaxValue, 2147483647L, 2147483647u),
            new Solrovan.ValRes("uint32_3", int.MinValue, 2147483648L, 2147483648u),
            new Solrovan.ValRes("int64_1", -1, -1L, uint.MaxValue),
            new Solrovan.ValRes("int64_2", -1, 4294967295L, uint.MaxValue),
            new Solrovan.ValRes("int64_3", int.MaxValue, 2147483647L, 2147483647u),
            new Solrovan.ValRes("int64_4", int.MinValue, 2147483648L, 2147483648u)
        };
        foreach (Solrovan.ValRes item in cases)
        {
            // The literals 0, 0L and 0u select the int, long and uint overloads of VCLoader.Load.
            int intValue = VCLoader.Load(src, item.Key, 0);
            if (intValue != item.Res1)
            {
                return 4485u;
            }
            long longValue = VCLoader.Load(src, item.Key, 0L);
            if (longValue != item.Res2)
            {
                return 4488u;
            }
            uint uintValue = VCLoader.Load(src, item.Key, 0u);
            if (uintValue != item.Res3)
            {
                return 4491u;
            }
        }
        // The extreme keys are checked only as long, since their values don't fit the narrower
        // types.
        if (VCLoader.Load(src, "int64_5", 0L) != long.MaxValue)
        {
            return 4495u;
        }
        if (VCLoader.Load(src, "int64_6", 0L) != long.MinValue)
        {
            return 4498u;
        }
        return 0u;
    }

    /// <summary>
    /// The slot holds a GCHandle converted to a pointer. This rebuilds the handle and casts its
    /// target, which stays null until SetChronosTarget replaces the null target given by
    /// AllocChronosHandle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Solrovan.Sys.DigiChronosImpl GetChronosImpl(ChronosHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        return (Solrovan.Sys.DigiChronosImpl)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot; no new handle is allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ChronosHandle* SetChronosTarget(ChronosHandle* handle, Solrovan.Sys.DigiChronosImpl target)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        gcHandle.Target = target;
        return handle;
    }

    /// <summary>
    /// Frees the handle and nulls the slot; a second call would pass a zero IntPtr to
    /// GCHandle.FromIntPtr, which throws.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeChronosHandle(ChronosHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        gcHandle.Free();
        *(void**)handle = null;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores it in the slot, ready for
    /// SetChronosTarget.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe ChronosHandle* AllocChronosHandle(ChronosHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(void**)handle = pointer.ToPointer();
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe Solrovan.Sys.ImScheduler GetSchedulerFromHandle(SchedulerHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        return (Solrovan.Sys.ImScheduler)gcHandle.Target;
    }

    /// <summary>
    /// Frees the scheduler handle and nulls the slot, in the same way as FreeChronosHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeSchedulerHandle(SchedulerHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        gcHandle.Free();
        *(void**)handle = null;
    }

    /// <summary>
    /// Allocates a second, independent GCHandle to the same scheduler, so source and copy each own
    /// a handle that must be freed.
    /// </summary>
    internal static unsafe SchedulerHandle* CopySchedulerHandle(SchedulerHandle* handle, SchedulerHandle* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)source));
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(sourceHandle.Target));
        *(void**)handle = pointer.ToPointer();
        return handle;
    }

    /// <summary>
    /// Allocates a new GCHandle for target and stores it in the slot; it must later be released
    /// with FreeSchedulerHandle.
    /// </summary>
    internal static unsafe SchedulerHandle* SetSchedulerHandle(SchedulerHandle* handle, Solrovan.Sys.ImScheduler target)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        *(void**)handle = pointer.ToPointer();
        return handle;
    }

    /// <summary>
    /// Rebuilds the GCHandle stored in the slot and casts its target to ImScheduled.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Solrovan.Sys.ImScheduled GetScheduledFromHandle(ScheduledHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        return (Solrovan.Sys.ImScheduled)gcHandle.Target;
    }
}
