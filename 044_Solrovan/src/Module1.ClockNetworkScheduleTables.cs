/*
 * Provides copy, dispose and lookup helpers for clock, network, schedule and attribute tables,
 * plus count readers and a locked client list. Each table pairs a key list (m_key_keys) with a
 * pointer vector. A lookup first decides between a unique-key search and a plain search, then
 * fetches the element at the index found. The four pointer vectors (BpfHandle, BpcHandle,
 * BozHandle, AttribPtrVector) share one layout of m_array, m_size, m_bufSize and m_fixedBufSize,
 * and each has a matching set of init, append, move, clone and zero routines. Dispose routines run
 * a cleanup call and free the object only when bit 0 of their flag is set, while client-list
 * queries take the m_cs lock around each read.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

unsafe partial class Module1 {
    
    /// <summary>
    /// Runs rca on the network, then frees it with a size of 20 only when bit 0 of _ia is set. For
    /// example, _ia=3 frees it and _ia=2 does not. The same pointer value is returned in both
    /// cases.
    /// </summary>
    internal static void* DisposeNetwork(NETWORK* _this, uint _ia) {
        rca(_this);
        if((_ia&1u) != 0) {
            delete(_this, 
                    20u);
        }
        void* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Hands the whole assignment to zbc and returns _this so calls can be chained.
    /// </summary>
    internal static NETWORKS* AssignNetworks(NETWORKS* _this, NETWORKS* From) {
        zbc(_this, From);
        NETWORKS* _r = _this;
        return _r;
    }
    
    internal static void ReleaseNetworkList(NetworkListBase* _this) {
        rhr(_this, 1);
    }
    
    /// <summary>
    /// Same pattern as DisposeNetwork, but the cleanup call is rcg and the freed size is 60.
    /// </summary>
    internal static void* DisposeNetworks(NETWORKS* _this, uint _ia) {
        rcg(_this);
        if((_ia&1u) != 0) {
            delete(_this, 
                    60u);
        }
        void* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Copies the base part through ywr, start_time by plain assignment and val_dur_rest through
    /// ypp, then returns _this. Fields not named here are not written by this method.
    /// </summary>
    internal static CLOCK_ELEM* CopyClockElement(CLOCK_ELEM* _this, CLOCK_ELEM* From) {
        ywr(& _this->_base, & From->_base);
        _this->start_time = From->start_time;
        ypp(& _this->val_dur_rest, & From->val_dur_rest);
        CLOCK_ELEM* _r = _this;
        return _r;
    }

    /// <summary>
    /// Takes exactly the same steps as CopyClockElement, field for field.
    /// </summary>
    internal static CLOCK_ELEM* AssignClockElement (CLOCK_ELEM* _this, CLOCK_ELEM* From)
    {
        ywr(& _this->_base, & From->_base);
        _this->start_time = From->start_time;
        ypp(& _this->val_dur_rest, & From->val_dur_rest);
        CLOCK_ELEM* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Bit 0 of _ia decides whether the element is freed with size 12 after rcn runs. When the bit
    /// is clear, the memory stays allocated.
    /// </summary>
    internal static void* DisposeClockElement(CLOCK_ELEM* _this, uint _ia) {
        rcn(_this);
        if((_ia&1u) != 0) {
            delete(_this, 
                    12u);
        }
        void* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Passes 1 as the second argument to rev.
    /// </summary>
    internal static void ReleaseClockList(ClockListBase* _this) {
        rev(_this, 1);
    }
    
    /// <summary>
    /// Runs rct as cleanup, then frees 64 bytes only if bit 0 of _ia is set.
    /// </summary>
    internal static void* DisposeClockArray(CLOCK_ARR* _this, uint _ia) {
        rct(_this);
        if((_ia&1u) != 0) {
            delete(_this, 
                    64u);
        }
        void* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Two devices match when ndw reports equal driver_type and equal dev_name, and their port_id
    /// values are equal. show_device_sn, sync, create_time and m_Extra play no part. The &amp;&amp;
    /// chain stops at the first mismatch, so dev_name is not compared when driver_type differs. ndw
    /// receives device's field first and _this's second.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool VideoDeviceEquals(VIDEO_DEVICE* _this, VIDEO_DEVICE* device) {
        int _r;
        if((((ndw(&device->driver_type, & _this->driver_type)&& ndw(& device->dev_name, & _this->dev_name))
                    && (device->port_id == _this->port_id)))) {
            _r = 1;
        }
        else {
            _r = 0;
        }
        bool _r0 = (_r != 0);
        return _r0;
    }

    /// <summary>
    /// Copies all seven listed fields: driver_type, dev_name, create_time and m_Extra through ypp,
    /// and port_id, show_device_sn and sync by plain assignment.
    /// </summary>
    internal static VIDEO_DEVICE* CopyVideoDevice(VIDEO_DEVICE* _this, VIDEO_DEVICE* From)
    {
        ypp(& _this->driver_type, & From->driver_type);
        ypp(& _this->dev_name, & From->dev_name);
        _this->port_id = From->port_id;
        _this->show_device_sn = From->show_device_sn;
        _this->sync = From->sync;
        ypp(& _this->create_time, & From->create_time);
        ypp(& _this->m_Extra, & From->m_Extra);
        VIDEO_DEVICE* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Only m_mdb_ques is initialised, through ypm. m_key_insts is not written here.
    /// </summary>
    internal static MEDIA_PLAN* ConstructMediaPlan(MEDIA_PLAN* _this) {
        ypm(& _this->m_mdb_ques);
        return _this;
    }
    
    /// <summary>
    /// Passes m_mdb_ques to ypl. m_key_insts is not touched.
    /// </summary>
    internal static void DestroyMediaPlan(MEDIA_PLAN* _this) {
        ypl(& _this->m_mdb_ques);
    }

    /// <summary>
    /// Copies m_key_insts by value and hands m_mdb_ques to the two-argument ypm.
    /// CopyMediaPlanValues does exactly the same.
    /// </summary>
    [SpecialName]
    internal static MEDIA_PLAN* AssignMediaPlan (MEDIA_PLAN* _this, MEDIA_PLAN* From)
    {
        _this->m_key_insts = From->m_key_insts;
        ypm(& _this->m_mdb_ques, & From->m_mdb_ques);
        return _this;
    }
    
    internal static MEDIA_PLAN* CopyMediaPlanValues(MEDIA_PLAN* _this, MEDIA_PLAN* From) {
        _this->m_key_insts = From->m_key_insts;
        ypm(& _this->m_mdb_ques, & From->m_mdb_ques);
        return _this;
    }
    
    /// <summary>
    /// Differs from AssignMediaPlan only in using ypk instead of ypm for m_mdb_ques.
    /// CloneMediaPlanInto is identical to this method.
    /// </summary>
    internal static MEDIA_PLAN* CopyMediaPlan (MEDIA_PLAN* _this, MEDIA_PLAN* From)
    {
        _this->m_key_insts = From->m_key_insts;
        ypk(& _this->m_mdb_ques, & From->m_mdb_ques);
        MEDIA_PLAN* _r = _this;
        return _r;
    }
    
    internal static MEDIA_PLAN* CloneMediaPlanInto(MEDIA_PLAN* _this, MEDIA_PLAN* From) {
        _this->m_key_insts = From->m_key_insts;
        ypk(& _this->m_mdb_ques, & From->m_mdb_ques);
        MEDIA_PLAN* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Initialises nothing and returns the pointer unchanged.
    /// </summary>
    internal static MEDIA_PLAN_MANAGER* ConstructMediaPlanManager(MEDIA_PLAN_MANAGER* _this) {
        return _this;
    }
    
    /// <summary>
    /// Neither this method nor CopyMediaPlanManager reads From. Both return _this without writing
    /// any field.
    /// </summary>
    internal static MEDIA_PLAN_MANAGER* AssignMediaPlanManager(MEDIA_PLAN_MANAGER* _this, MEDIA_PLAN_MANAGER* From) {
        MEDIA_PLAN_MANAGER* _r = _this;
        return _r;
    }

    internal static MEDIA_PLAN_MANAGER* CopyMediaPlanManager(MEDIA_PLAN_MANAGER* _this, MEDIA_PLAN_MANAGER* From)
    {
        MEDIA_PLAN_MANAGER* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Returns true exactly when _Myhead is non-null. PointerHolderGet returns that same pointer,
    /// so this test tells a caller whether it will get a null list.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PointerHolderHasValue(PointerHolder* _this) {
        byte _r;
        if((_this->_Myhead != null)) {
            _r = 1;
        }
        else {
            _r = 0;
        }
        bool _r0 = (_r != 0);
        return _r0;
    }
    
    internal static P_LIST* PointerHolderGet(PointerHolder* _this) {
        P_LIST* _r = _this->_Myhead;
        return _r;
    }
    
    /// <summary>
    /// Does nothing when _Myhead is null. Otherwise it views the holder as a HolderNode through
    /// CastBttToBtu and passes that view, together with the head, to szj.
    /// </summary>
    internal static void ReleasePointerHolder(PointerHolder* _bk) {
        if((_bk->_Myhead != null)) {
            HolderNode* _t = CastBttToBtu((HolderBase*)_bk);
            var _wc = _bk->_Myhead;
            szj(_t, _wc);
        }
    }
    
    /// <summary>
    /// Clears the destination with rfb, then appends each element pointer of _right in order. The
    /// CLOCK_ELEM objects themselves are not copied, so both tables end up holding the same
    /// pointers. An empty _right leaves _this empty.
    /// </summary>
    internal static void CopyClockTable(ClockTable* _this, ClockTable* _right) {
        rfb(& _this->m_clocks);
        int _size = GetClockVectorCount(& _right->m_clocks.m_list);
        for(int _n = 0; (_n<_size); _n++) {
            AddClockElement(& _this->m_clocks.m_list, *GetClockVectorSlot(& _right->m_clocks.m_list, _n));
        }
    }
    
    /// <summary>
    /// Gets the index from rdw and stores it in *index only when index is non-null. It then fetches
    /// the element at that index with rey.
    /// </summary>
    internal static CLOCK_ELEM* FindClockElement(ClockTable* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = rdw(_this, t_key_arr);
        if((index != null)) {
            (*index) = _f;
        }
        CLOCK_ELEM* _r = rey(& _this->m_clocks, _f);
        return _r;
    }
    
    /// <summary>
    /// Works like FindClockElement, but searches with rdx, passing 1 and 0.
    /// </summary>
    internal static CLOCK_ELEM* FindUniqueClockElement(ClockTable* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = rdx(_this, t_key_arr, 1, 0);
        if((index != null)) {
            (*index) = _f;
        }
        CLOCK_ELEM* _r = rey(& _this->m_clocks, _f);
        return _r;
    }
    
    /// <summary>
    /// Lets FindClockIndex choose the search. The result matches FindUniqueClockElement when
    /// ContainsClockKey reports the key as unique, and FindClockElement otherwise.
    /// </summary>
    internal static CLOCK_ELEM* LookupClockElement(ClockTable* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = FindClockIndex(_this, t_key_arr);
        if((index != null)) {
            (*index) = _f;
        }
        CLOCK_ELEM* _r = rey(& _this->m_clocks, _f);
        return _r;
    }
    
    /// <summary>
    /// Chooses the search by calling ContainsClockKey with unique=true. A true answer routes to
    /// rdx(…, 1, 0) and a false one to rdw. FindNetworkIndex and FindScheduleIndex make the same
    /// two-way choice.
    /// </summary>
    internal static int FindClockIndex(ClockTable* _this, T_KEY_ARRAY* t_key_arr) {
        int _n;
        if((ContainsClockKey(_this, t_key_arr, true))) {
            _n = rdx(_this, t_key_arr, 1, 0);
        }
        else {
            _n = rdw(_this, t_key_arr);
        }
        return _n;
    }
    
    /// <summary>
    /// Forwards m_key_keys, the key array and the unique flag to oby and returns its answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ContainsClockKey(ClockTable* _this, T_KEY_ARRAY* t_key_arr, [MarshalAs(UnmanagedType.U1)] bool unique) {
        bool _r = oby(& _this->m_key_keys, t_key_arr, unique);
        return _r;
    }
    
    /// <summary>
    /// Reads the key of the given type from the element's base through yxw. GetNetworkKey and
    /// GetScheduleKey do the same for their own element types.
    /// </summary>
    internal static void* GetClockElementKey(CLOCK_ELEM* el, uint key_type) {
        void* _r = yxw(& el->_base, key_type);
        return _r;
    }
    
    /// <summary>
    /// True only if m_key_keys holds exactly one entry and that entry equals key cast to int.
    /// Entries [5] with key 5 give true. Entries [5, 7] give false because the count is 2, and [6]
    /// with key 5 gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasSingleClockKey(ClockTable* _this, uint key) {
        int _r;
        if(((ptp(& _this->m_key_keys)==1)
                    && (((int)key)==*ptl(& _this->m_key_keys, 0)))) {
            _r = 1;
        }
        else {
            _r = 0;
        }
        bool _r0 = (_r != 0);
        return _r0;
    }
    
    /// <summary>
    /// Resets m_clocks through ResetBlg and m_key_inst through ResetBlh, then returns _this.
    /// </summary>
    internal static SrutilPairA* ClearSrutilPairA(SrutilPairA* _this) {
        ResetBlg(& _this->m_clocks);
        ResetBlh(& _this->m_key_inst);
        return _this;
    }
    
    /// <summary>
    /// Empties _this with rfb, copies m_type, then moves other's buffer across, so other ends with
    /// no array and size 0. Unlike CopyClockTable, nothing is duplicated.
    /// </summary>
    internal static void AssignClockList(ClockListBase* _this, ClockListBase* other) {
        rfb(_this);
        _this->m_type = other->m_type;
        MoveClockVector(& _this->m_list, & other->m_list);
    }
    
    /// <summary>
    /// Stores the int in m_type as given, with no range check.
    /// </summary>
    internal static void SetClockListFlag(ClockListBase* _this, int on) {
        _this->m_type = on;
    }
    
    /// <summary>
    /// Positions the iterator at index m_size, one past the last element.
    /// GetClockVectorIteratorStart positions it at 0 instead.
    /// </summary>
    internal static BpfHandle.Iter* GetClockVectorIterator(BpfHandle* _this, BpfHandle.Iter* t) {
        InitBpfIter(t, _this, GetClockVectorCount(_this));
        BpfHandle.Iter* _wc = t;
        return _wc;
    }
    
    internal static BpfHandle.Iter* GetClockVectorIteratorStart(BpfHandle* _this, BpfHandle.Iter* t) {
        InitBpfIter(t, _this, 0);
        BpfHandle.Iter* _r = t;
        return _r;
    }
    
    /// <summary>
    /// Transfers the buffer from other to _this. _this is reset first, so its own size is zeroed
    /// and rgj runs before its array pointer is overwritten. other is then left with a null array,
    /// size 0 and capacity 0, so only _this holds the buffer. m_fixedBufSize is not moved.
    /// </summary>
    internal static void MoveClockVector(BpfHandle* _this, BpfHandle* other) {
        ResetClockVector(_this);
        _this->m_array = other->m_array;
        _this->m_size = other->m_size;
        _this->m_bufSize = other->m_bufSize;
        other->m_array = null;
        other->m_size = 0;
        other->m_bufSize = 0;
    }
    
    /// <summary>
    /// Asks rfo for room for num_elems entries and copies num_elems*4 raw bytes of pointers into
    /// the area it returns. For example, 3 elements copy 12 bytes.
    /// </summary>
    internal static void AppendClockElements(BpfHandle* _this, CLOCK_ELEM** src_array, int num_elems) {
        memcpy(rfo(_this, num_elems, 0), src_array, ((uint)(num_elems*4)));
    }
    
    /// <summary>
    /// Resets _this, has rfo size it to the source count, then copies the slot pointers one by one.
    /// CloneClockVector does the same and also returns _this.
    /// </summary>
    internal static void AssignClockVector(BpfHandle* _this, BpfHandle* src_arr) {
        ResetClockVector(_this);
        rfo(_this, GetClockVectorCount(src_arr), 0);
        int _size = GetClockVectorCount(src_arr);
        for(int _n = 0; (_n<_size); _n++) {
            CLOCK_ELEM** _tmp = rfw(src_arr, _n);
            *rfw(_this, _n) = *_tmp;
        }
    }
    
    /// <summary>
    /// Leaves a vector with no array alone. Otherwise it clears m_size*4 bytes, so 10 slots clear
    /// 40 bytes. m_size itself is unchanged, so the vector still reports the same count, now
    /// holding null entries.
    /// </summary>
    internal static void ZeroClockVector(BpfHandle* _this) {
        CLOCK_ELEM** a_ptr = GetClockVectorData(_this);
        if((a_ptr == null)) {
            return ;
        }
        memset(a_ptr, 0, (((uint)(_this->m_size*4))));
    }
    
    internal static CLOCK_ELEM** GetClockVectorData(BpfHandle* _this) {
        CLOCK_ELEM** _r = _this->m_array;
        return _r;
    }
    
    /// <summary>
    /// Returns the address of slot ind from rfw, so a caller can both read and overwrite the
    /// element pointer stored there.
    /// </summary>
    internal static CLOCK_ELEM** GetClockVectorSlot(BpfHandle* _this, int ind) {
        CLOCK_ELEM** _r = rfw(_this, ind);
        return _r;
    }
    
    /// <summary>
    /// Sets m_size to 0 before calling rgj. m_array and m_bufSize are not written here.
    /// </summary>
    internal static void ResetClockVector(BpfHandle* _this) {
        _this->m_size = 0;
        rgj(_this);
    }
    
    /// <summary>
    /// Inserts at position 0 through rfz and always returns 0.
    /// </summary>
    internal static int PushFrontClockElement(BpfHandle* _this, CLOCK_ELEM* what) {
        rfz(_this, 0, what);
        int _r = 0;
        return _r;
    }
    
    /// <summary>
    /// Inserts through rga at position -1 and reports m_size-1 as the new index. If the vector
    /// holds 4 entries afterwards, 3 is returned.
    /// </summary>
    internal static int AddClockElement(BpfHandle* _this, CLOCK_ELEM* what) {
        rga(_this, -1, what);
        int _r = (_this->m_size-1);
        return _r;
    }

    internal static int GetClockVectorCount (BpfHandle* _this)
    {
        int _r = _this->m_size;
        return _r;
    }
    
    /// <summary>
    /// Starts an empty vector: no array, zero size and capacity, and m_fixedBufSize set to 1024.
    /// The other three vector types use the same starting values.
    /// </summary>
    internal static void InitClockVector(BpfHandle* _this) {
        _this->m_size = 0;
        _this->m_bufSize = 0;
        _this->m_array = null;
        _this->m_fixedBufSize = 1024;
    }
    
    internal static BpfHandle* CloneClockVector(BpfHandle* _this, BpfHandle* src) {
        ResetClockVector(_this);
        int _size = GetClockVectorCount(src);
        rfo(_this, _size, 0);
        for(int _n = 0; (_n<_size); _n++) {
            CLOCK_ELEM** _tmp = rfw(src, _n);
            *rfw(_this, _n) = *_tmp;
        }
        BpfHandle* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Network counterpart of CopyClockTable. rhx empties _this, then every NETWORK pointer of src
    /// is appended in order through AddNetwork, so both tables share the pointed-to objects.
    /// </summary>
    internal static void AssignNetworkTable(NetworkTable* _this, NetworkTable* src) {
        rhx((NetworkListBase*)_this);
        int _size = GetNetworkVectorCount((BpcHandle*)src);
        for(int _n = 0; (_n<_size); _n++) {
            AddNetwork((BpcHandle*)_this, *GetNetworkVectorSlot((BpcHandle*)src, _n));
        }
    }
    
    /// <summary>
    /// Runs the plain search with rgv, fills *index if index is given, and fetches the element
    /// through rhu.
    /// </summary>
    internal static NETWORK* FindNetwork(NetworkTable* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = rgv(_this, t_key_arr);
        if((index != null)) {
            (*index) = _f;
        }
        NETWORK* _r = rhu((NetworkListBase*)_this, _f);
        return _r;
    }
    
    /// <summary>
    /// Runs the unique search with rgw, passing 1 and 0.
    /// </summary>
    internal static NETWORK* FindUniqueNetwork(NetworkTable* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = rgw(_this, t_key_arr, 1, 0);
        if((index != null)) {
            (*index) = _f;
        }
        NETWORK* _r = rhu((NetworkListBase*)_this, _f);
        return _r;
    }
    
    internal static NETWORK* LookupNetwork(NetworkTable* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = FindNetworkIndex(_this, t_key_arr);
        if((index != null)) {
            (*index) = _f;
        }
        NETWORK* _r = rhu((NetworkListBase*)_this, _f);
        return _r;
    }
    
    /// <summary>
    /// Makes the same choice as FindClockIndex: a true ContainsNetworkKey(…, true) selects rgw,
    /// otherwise rgv is used.
    /// </summary>
    internal static int FindNetworkIndex(NetworkTable* _this, T_KEY_ARRAY* t_key_arr) {
        int _n;
        if((ContainsNetworkKey(_this, t_key_arr, true))) {
            _n = rgw(_this, t_key_arr, 1, 0);
        }
        else {
            _n = rgv(_this, t_key_arr);
        }
        return _n;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ContainsNetworkKey(NetworkTable* _this, T_KEY_ARRAY* t_key_arr, [MarshalAs(UnmanagedType.U1)] bool unique) {
        bool _r = oby(& _this->m_key_keys, t_key_arr, unique);
        return _r;
    }
    
    internal static void* GetNetworkKey(NETWORK* el, uint key_type) {
        void* _r = yxw(& el->_base, key_type);
        return _r;
    }
    
    /// <summary>
    /// Applies the same single-key test as HasSingleClockKey to the network key list.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasSingleNetworkKey(NetworkTable* _this, uint key) {
        int _r;
        if(((ptp(& _this->m_key_keys)==1)
                    && (((int)key)==*ptl(& _this->m_key_keys, 0)))) {
            _r = 1;
        }
        else {
            _r = 0;
        }
        bool _r0 = (_r != 0);
        return _r0;
    }
    
    /// <summary>
    /// Resets m_clocks with ResetBli and m_key_inst with ResetBlj.
    /// </summary>
    internal static SrutilPairB* ClearSrutilPairB(SrutilPairB* _this) {
        ResetBli(& _this->m_clocks);
        ResetBlj(& _this->m_key_inst);
        return _this;
    }
    
    /// <summary>
    /// Empties _this with rhx, copies m_type, then takes other's vector through MoveNetworkVector.
    /// </summary>
    internal static void AssignNetworkList(NetworkListBase* _this, NetworkListBase* other) {
        rhx(_this);
        _this->m_type = other->m_type;
        MoveNetworkVector(& _this->m_list, & other->m_list);
    }
    
    internal static void SetNetworkListFlag(NetworkListBase* _this, int on) {
        _this->m_type = on;
    }
    
    internal static BpcHandle.Iter* GetNetworkVectorIterator(BpcHandle* _this, BpcHandle.Iter* t) {
        InitBpcIter(t, _this, GetNetworkVectorCount(_this));
        BpcHandle.Iter* _wc = t;
        return _wc;
    }

    internal static BpcHandle.Iter* GetNetworkVectorIteratorStart (BpcHandle* _this, BpcHandle.Iter* t)
    {
        InitBpcIter(t, _this, 0);
        BpcHandle.Iter* _r = t;
        return _r;
    }

    /// <summary>
    /// Makes the same ownership transfer as MoveClockVector: other ends with a null array and zero
    /// size and capacity.
    /// </summary>
    internal static void MoveNetworkVector (BpcHandle* _this, BpcHandle* other)
    {
        ResetNetworkVector(_this);
        _this->m_array = other->m_array;
        _this->m_size = other->m_size;
        _this->m_bufSize = other->m_bufSize;
        other->m_array = null;
        other->m_size = 0;
        other->m_bufSize = 0;
    }
    
    /// <summary>
    /// Copies num_elems*4 bytes of pointers into the space rik provides.
    /// </summary>
    internal static void AppendNetworks(BpcHandle* _this, NETWORK** src_array, int num_elems) {
        memcpy(rik(_this, num_elems, 0), src_array, ((uint)(num_elems*4)));
    }

    internal static void AssignNetworkVector (BpcHandle* _this, BpcHandle* src_arr)
    {
        ResetNetworkVector(_this);
        int _size = GetNetworkVectorCount(src_arr);
        rik(_this, _size, 0);
        for(int _n = 0; (_n<_size); _n++) {
            NETWORK** _tmp = ris(src_arr, _n);
            *ris(_this, _n) = *_tmp;
        }
    }
    
    /// <summary>
    /// Returns early when there is no array. Otherwise it zeroes m_size*4 bytes and keeps m_size.
    /// </summary>
    internal static void ZeroNetworkVector(BpcHandle* _this) {
        NETWORK** a_ptr = GetNetworkVectorData(_this);
        if((a_ptr == null)) {
            return ;
        }
        memset(a_ptr, 0, (((uint)(_this->m_size*4))));
    }
    
    internal static NETWORK** GetNetworkVectorData(BpcHandle* _this) {
        NETWORK** _r = _this->m_array;
        return _r;
    }
    
    internal static NETWORK** GetNetworkVectorSlot(BpcHandle* _this, int ind) {
        NETWORK** _r = ris(_this, ind);
        return _r;
    }
    
    /// <summary>
    /// Zeroes m_size, then calls rjf.
    /// </summary>
    internal static void ResetNetworkVector(BpcHandle* _this) {
        _this->m_size = 0;
        rjf(_this);
    }
    
    internal static int PushFrontNetwork(BpcHandle* _this, NETWORK* what) {
        riv(_this, 0, what);
        int _r = 0;
        return _r;
    }
    
    /// <summary>
    /// Returns m_size-1 after riw inserts at -1. PushFrontNetwork instead always returns 0.
    /// </summary>
    internal static int AddNetwork(BpcHandle* _this, NETWORK* what) {
        riw(_this, -1, what);
        int _r = (_this->m_size-1);
        return _r;
    }
    
    internal static int GetNetworkVectorCount(BpcHandle* _this) {
        int _r = _this->m_size;
        return _r;
    }
    
    /// <summary>
    /// Sets the same starting state as InitClockVector, including the 1024 value.
    /// </summary>
    internal static void InitNetworkVector(BpcHandle* _this) {
        _this->m_size = 0;
        _this->m_bufSize = 0;
        _this->m_array = null;
        _this->m_fixedBufSize = 1024;
    }
    
    internal static BpcHandle* CloneNetworkVector(BpcHandle* _this, BpcHandle* src) {
        ResetNetworkVector(_this);
        int _size = GetNetworkVectorCount(src);
        rik(_this, _size, 0);
        for(int _n = 0; (_n<_size); _n++) {
            NETWORK** _tmp = ris(src, _n);
            *ris(_this, _n) = *_tmp;
        }
        BpcHandle* _r = _this;
        return _r;
    }

    /// <summary>
    /// Schedule counterpart of CopyClockTable. rkt empties _this through its PaHandle view, then
    /// each SCHEDULE pointer of src is appended through the BozHandle view.
    /// </summary>
    internal static void AssignScheduleTable (PbHandle* _this, PbHandle* src)
    {
        rkt((PaHandle*)_this);
        int _size = GetScheduleVectorCount((BozHandle*)src);
        for(int _n = 0; (_n<_size); _n++) {
            AddSchedule((BozHandle*)_this, *GetScheduleVectorSlot((BozHandle*)src, _n));
        }
    }

    /// <summary>
    /// Runs the plain search with rjr, fills the optional index, and fetches the element from rkq.
    /// </summary>
    internal static SCHEDULE* FindSchedule (PbHandle* _this, T_KEY_ARRAY* t_key_arr, int* index)
    {
        int _f = rjr(_this, t_key_arr);
        if((index != null)) {
            (*index) = _f;
        }
        SCHEDULE* _r = rkq((PaHandle*)_this, _f);
        return _r;
    }
    
    internal static SCHEDULE* FindUniqueSchedule(PbHandle* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = rjs(_this, t_key_arr, 1, 0);
        if((index != null)) {
            (*index) = _f;
        }
        SCHEDULE* _r = rkq((PaHandle*)_this, _f);
        return _r;
    }
    
    internal static SCHEDULE* LookupSchedule(PbHandle* _this, T_KEY_ARRAY* t_key_arr, int* index) {
        int _f = FindScheduleIndex(_this, t_key_arr);
        if((index != null)) {
            (*index) = _f;
        }
        SCHEDULE* _r = rkq((PaHandle*)_this, _f);
        return _r;
    }
    
    /// <summary>
    /// A true ContainsScheduleKey(…, true) routes to rjs with 1 and 0. Otherwise rjr is used.
    /// </summary>
    internal static int FindScheduleIndex(PbHandle* _this, T_KEY_ARRAY* t_key_arr) {
        int _n;
        if((ContainsScheduleKey(_this, t_key_arr, true))) {
            _n = rjs(_this, t_key_arr, 1, 0);
        }
        else {
            _n = rjr(_this, t_key_arr);
        }
        return _n;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ContainsScheduleKey(PbHandle* _this, T_KEY_ARRAY* t_key_arr, [MarshalAs(UnmanagedType.U1)] bool unique) {
        bool _r = oby(& _this->m_key_keys, t_key_arr, unique);
        return _r;
    }
    
    internal static void* GetScheduleKey(SCHEDULE* el, uint key_type) {
        void* _r = yxw(& el->_base, key_type);
        return _r;
    }
    
    /// <summary>
    /// Gives true only when m_key_keys holds exactly one key and that key equals key.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasSingleScheduleKey(PbHandle* _this, uint key) {
        int _r;
        if(((ptp(& _this->m_key_keys)==1)
                    && (((int)key)==*ptl(& _this->m_key_keys, 0)))) {
            _r = 1;
        }
        else {
            _r = 0;
        }
        bool _r0 = (_r != 0);
        return _r0;
    }
    
    /// <summary>
    /// Resets m_clocks through ResetBll and m_key_inst through ResetBlm.
    /// </summary>
    internal static SrutilRangePair* ClearScheduleRangePair(SrutilRangePair* _this) {
        ResetBll(& _this->m_clocks);
        ResetBlm(& _this->m_key_inst);
        return _this;
    }
    
    /// <summary>
    /// rkt empties _this, m_type is copied, and the schedule vector is moved, leaving other's
    /// vector empty.
    /// </summary>
    internal static void AssignScheduleList(PaHandle* _this, PaHandle* other) {
        rkt(_this);
        _this->m_type = other->m_type;
        MoveScheduleVector(& _this->m_list, & other->m_list);
    }
    
    internal static void SetScheduleListFlag(PaHandle* _this, int on) {
        _this->m_type = on;
    }
    
    internal static BozHandle.Iter* GetScheduleVectorIterator(BozHandle* _this, BozHandle.Iter* t) {
        InitBozIter(t, _this, GetScheduleVectorCount(_this));
        BozHandle.Iter* _wc = t;
        return _wc;
    }
    
    internal static BozHandle.Iter* GetScheduleVectorIteratorStart(BozHandle* _this, BozHandle.Iter* t) {
        InitBozIter(t, _this, 0);
        BozHandle.Iter* _r = t;
        return _r;
    }
    
    /// <summary>
    /// _this is reset before the overwrite, then other hands its array, size and capacity to _this.
    /// </summary>
    internal static void MoveScheduleVector(BozHandle* _this, BozHandle* other) {
        ResetScheduleVector(_this);
        _this->m_array = other->m_array;
        _this->m_size = other->m_size;
        _this->m_bufSize = other->m_bufSize;
        other->m_array = null;
        other->m_size = 0;
        other->m_bufSize = 0;
    }
    
    /// <summary>
    /// rlg reserves num_elems slots, and the pointers are copied in as num_elems*4 bytes.
    /// </summary>
    internal static void AppendSchedules(BozHandle* _this, SCHEDULE** src_array, int num_elems) {
        memcpy(rlg(_this, num_elems, 0), src_array, ((uint)(num_elems*4)));
    }
    
    /// <summary>
    /// Resets _this, sizes it with rlg, then copies the slot pointers one at a time through rlo.
    /// </summary>
    internal static void AssignScheduleVector(BozHandle* _this, BozHandle* src_arr) {
        ResetScheduleVector(_this);
        rlg(_this, GetScheduleVectorCount(src_arr), 0);
        int _size = GetScheduleVectorCount(src_arr);
        for(int _n = 0; (_n<_size); _n++) {
            SCHEDULE** _tmp = rlo(src_arr, _n);
            *rlo(_this, _n) = *_tmp;
        }
    }
    
    /// <summary>
    /// Zeroes the slot bytes only when an array exists. m_size stays as it was.
    /// </summary>
    internal static void ZeroScheduleVector(BozHandle* _this) {
        SCHEDULE** a_ptr = GetScheduleVectorData(_this);
        if((a_ptr == null)) {
            return ;
        }
        memset(a_ptr, 0, (((uint)(_this->m_size*4))));
    }
    
    internal static SCHEDULE** GetScheduleVectorData(BozHandle* _this) {
        SCHEDULE** _r = _this->m_array;
        return _r;
    }
    
    internal static SCHEDULE** GetScheduleVectorSlot(BozHandle* _this, int ind) {
        SCHEDULE** _r = rlo(_this, ind);
        return _r;
    }
    
    internal static void ResetScheduleVector(BozHandle* _this) {
        _this->m_size = 0;
        rmb(_this);
    }
    
    internal static int PushFrontSchedule(BozHandle* _this, SCHEDULE* what) {
        rlr(_this, 0, what);
        int _r = 0;
        return _r;
    }
    
    /// <summary>
    /// Inserts through rls at position -1 and returns m_size-1.
    /// </summary>
    internal static int AddSchedule(BozHandle* _this, SCHEDULE* what) {
        rls(_this, -1, what);
        int _r = (_this->m_size-1);
        return _r;
    }
    
    internal static int GetScheduleVectorCount(BozHandle* _this) {
        int _r = _this->m_size;
        return _r;
    }
    
    internal static void InitScheduleVector(BozHandle* _this) {
        _this->m_size = 0;
        _this->m_bufSize = 0;
        _this->m_array = null;
        _this->m_fixedBufSize = 1024;
    }
    
    internal static BozHandle* CloneScheduleVector(BozHandle* _this, BozHandle* src) {
        ResetScheduleVector(_this);
        int _size = GetScheduleVectorCount(src);
        rlg(_this, _size, 0);
        for(int _n = 0; (_n<_size); _n++) {
            SCHEDULE** _tmp = rlo(src, _n);
            *rlo(_this, _n) = *_tmp;
        }
        BozHandle* _r = _this;
        return _r;
    }

    /// <summary>
    /// Does nothing when _Myhead is null. Otherwise it casts through CastBtvToBtw and passes the
    /// node view and the head to taj, just as ReleasePointerHolder does with szj.
    /// </summary>
    internal static void ReleaseListHolder (ListHolder* _this)
    {
        if((_this->_Myhead != null)) {
            ListHolderNode* _t = CastBtvToBtw((ListHolderBase*)_this);
            var _wc = _this->_Myhead;
            taj(_t, _wc);
        }
    }
    
    /// <summary>
    /// rmo empties _this, m_type is copied, and the attribute vector is moved out of other.
    /// </summary>
    internal static void AssignAttribList (AttribListBase* _this, AttribListBase* other)
    {
        rmo(_this);
        _this->m_type = other->m_type;
        MoveAttribVector(& _this->m_list, & other->m_list);
    }
    
    internal static void SetAttribListFlag(AttribListBase* _this, int on) {
        _this->m_type = on;
    }
    
    internal static AttribPtrVector.Iter* GetAttribVectorIterator(AttribPtrVector* _this, AttribPtrVector.Iter* t) {
        InitBovIter(t, _this, GetAttribVectorCount(_this));
        AttribPtrVector.Iter* _wc = t;
        return _wc;
    }
    
    internal static AttribPtrVector.Iter* GetAttribVectorIteratorStart(AttribPtrVector* _this, AttribPtrVector.Iter* t) {
        InitBovIter(t, _this, 0);
        AttribPtrVector.Iter* _r = t;
        return _r;
    }
    
    /// <summary>
    /// Makes the same transfer as the other Move routines: other ends with a null array, size 0 and
    /// capacity 0.
    /// </summary>
    internal static void MoveAttribVector(AttribPtrVector* _this, AttribPtrVector* other) {
        ResetAttribVector(_this);
        _this->m_array = other->m_array;
        _this->m_size = other->m_size;
        _this->m_bufSize = other->m_bufSize;
        other->m_array = null;
        other->m_size = 0;
        other->m_bufSize = 0;
    }
    
    /// <summary>
    /// rnb makes room, then num_elems*4 bytes of pointers are copied in.
    /// </summary>
    internal static void AppendAttribElements(AttribPtrVector* _this, tDB_AttribElem** src_array, int num_elems) {
        memcpy(rnb(_this, num_elems, 0), src_array, ((uint)(num_elems*4)));
    }
    
    internal static void AssignAttribVector(AttribPtrVector* _this, AttribPtrVector* src_arr) {
        ResetAttribVector(_this);
        rnb(_this, GetAttribVectorCount(src_arr), 0);
        int _size = GetAttribVectorCount(src_arr);
        for(int _n = 0; (_n<_size); _n++) {
            tDB_AttribElem** _tmp = rnj(src_arr, _n);
            *rnj(_this, _n) = *_tmp;
        }
    }
    
    /// <summary>
    /// Does nothing when there is no array. Otherwise it zeroes m_size*4 bytes and keeps m_size.
    /// </summary>
    internal static void ZeroAttribVector(AttribPtrVector* _this) {
        tDB_AttribElem** a_ptr = GetAttribVectorData(_this);
        if((a_ptr == null)) {
            return ;
        }
        memset(a_ptr, 0, (((uint)(_this->m_size*4))));
    }
    
    internal static tDB_AttribElem** GetAttribVectorData(AttribPtrVector* _this) {
        tDB_AttribElem** _r = _this->m_array;
        return _r;
    }
    
    internal static tDB_AttribElem** GetAttribVectorSlot(AttribPtrVector* _this, int ind) {
        tDB_AttribElem** _r = rnj(_this, ind);
        return _r;
    }
    
    internal static void ResetAttribVector(AttribPtrVector* _this) {
        _this->m_size = 0;
        rnw(_this);
    }
    
    internal static int PushFrontAttribElement(AttribPtrVector* _this, tDB_AttribElem* what) {
        rnm(_this, 0, what);
        int _r = 0;
        return _r;
    }
    
    /// <summary>
    /// rnn inserts at -1 and m_size-1 is returned. PushFrontAttribElement returns 0 after rnm
    /// inserts at 0.
    /// </summary>
    internal static int AddAttribElement(AttribPtrVector* _this, tDB_AttribElem* what) {
        rnn(_this, -1, what);
        int _r = (_this->m_size-1);
        return _r;
    }
    
    internal static int GetAttribVectorCount(AttribPtrVector* _this) {
        int _r = _this->m_size;
        return _r;
    }
    
    /// <summary>
    /// Sets the same starting state as the other vectors: empty, a null array, and 1024 in
    /// m_fixedBufSize.
    /// </summary>
    internal static void InitAttribVector(AttribPtrVector* _this) {
        _this->m_size = 0;
        _this->m_bufSize = 0;
        _this->m_array = null;
        _this->m_fixedBufSize = 1024;
    }
    
    internal static AttribPtrVector* CloneAttribVector(AttribPtrVector* _this, AttribPtrVector* src) {
        ResetAttribVector(_this);
        int _size = GetAttribVectorCount(src);
        rnb(_this, _size, 0);
        for(int _n = 0; (_n<_size); _n++) {
            tDB_AttribElem** _tmp = rnj(src, _n);
            *rnj(_this, _n) = *_tmp;
        }
        AttribPtrVector* _r = _this;
        return _r;
    }
    
    /// <summary>
    /// Each of the four count readers returns its structure's _Mysize directly, without taking any
    /// lock.
    /// </summary>
    internal static int GetPendingCount(ChangeArrayA* _this) {
        int _r = _this->_Mysize;
        return _r;
    }
    
    internal static int GetActiveCount(ActiveCounter* _this) {
        int _r = _this->_Mysize;
        return _r;
    }
    
    internal static int GetReadyCount(ChangeArrayC* _this) {
        int _r = _this->_Mysize;
        return _r;
    }
    
    internal static int GetClosedCount(ChangeArrayD* _this) {
        int _r = _this->_Mysize;
        return _r;
    }
    
    /// <summary>
    /// Passes the m_cs member to zae. LockClients and UnlockClients also work on this member.
    /// </summary>
    internal static void DeleteClientLock(ClientGuard* _this) {
        zae(& _this->m_cs);
    }
    
    /// <summary>
    /// Under the lock, yields 1 only if the last element is non-null and differs from the first
    /// element. An empty list gives 0, and so does a list whose first and last elements are the
    /// same. The result is kept in a local so the lock is released before returning.
    /// </summary>
    internal static int HasClients(ClientGuard* _this) {
        LockClients(_this);
        int _r = (((GetLastClientElem(& _this->m_clients)!=null)
                    && (GetLastClientElem(& _this->m_clients)
                        !=GetFirstClientElem(& _this->m_clients))) ? 1 : 0);
        UnlockClients(_this);
        int _r0 = _r;
        return _r0;
    }
    
    /// <summary>
    /// Takes the lock, reads the count from m_clientBase through zaf cast to int, then unlocks.
    /// </summary>
    internal static int CountClients(ClientGuard* _this) {
        LockClients(_this);
        int _r = ((int)zaf(& _this->m_clients.m_clientBase));
        UnlockClients(_this);
        int _r0 = _r;
        return _r0;
    }
    
    /// <summary>
    /// Returns 1 when GetLastClientElem gives null, reading it under the lock.
    /// </summary>
    internal static int IsClientListEmpty(ClientGuard* _this) {
        LockClients(_this);
        int _r = ((GetLastClientElem(& _this->m_clients)==null) ? 1 : 0);
        UnlockClients(_this);
        int _r0 = _r;
        return _r0;
    }
    
    internal static void UnlockClients(ClientGuard* _this) {
        yyg(& _this->m_cs);
    }
    
    /// <summary>
    /// Calls yyf on m_cs with uint.MaxValue as its second argument. Each query method here pairs
    /// this call with UnlockClients.
    /// </summary>
    internal static void LockClients(ClientGuard* _this) {
        yyf(& _this->m_cs, 4294967295u);
    }
    
    internal static void ClearClientList(ClientList* _this) {
        yzt(& _this->m_clientBase);
    }
    
    internal static void DestroyClientList(ClientList* _this) {
        yzr(& _this->m_clientBase);
    }
    
    /// <summary>
    /// FindClientElement, FindClientElementByKey and RemoveClientElement cast the element to
    /// CList2ElBs, call yzs, yzq or yzp respectively, and cast the result back to tDB_ClientElem*.
    /// They act on ClientList directly and take no ClientGuard lock.
    /// </summary>
    internal static tDB_ClientElem* FindClientElement(ClientList* _this, tDB_ClientElem* what) {
        tDB_ClientElem* _r = ((tDB_ClientElem*)yzs(& _this->m_clientBase, (CList2ElBs*)what));
        return _r;
    }
    
    internal static tDB_ClientElem* FindClientElementByKey(ClientList* _this, tDB_ClientElem* what) {
        tDB_ClientElem* _r = ((tDB_ClientElem*)yzq(& _this->m_clientBase, (CList2ElBs*)what));
        return _r;
    }

    internal static tDB_ClientElem* RemoveClientElement(ClientList* _this, tDB_ClientElem* what)
    {
        tDB_ClientElem* _r = ((tDB_ClientElem*)yzp(& _this->m_clientBase, (CList2ElBs*)what));
        return _r;
    }

    /// <summary>
    /// Passes 0 and the element to yzn, then returns the list so calls can be chained.
    /// </summary>
    internal static ClientList* AddClientElement(ClientList* _this, tDB_ClientElem* e) {
        yzn(& _this->m_clientBase, 0, (CList2ElBs*)e);
        ClientList* _r = _this;
        return _r;
    }
}
