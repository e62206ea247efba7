internal partial class Module1
{
   /// <summary>
   /// Copying and assigning share one path: the work is done by AssignDbStructItems, and the
   /// destination pointer is returned so the result can be used directly in a chained expression.
   /// </summary>
   internal static unsafe DB_STRUCT_ITEMS* CopyDbStructItems(DB_STRUCT_ITEMS* a, DB_STRUCT_ITEMS* @ref)
   {
      AssignDbStructItems(a, @ref);
      DB_STRUCT_ITEMS* b = a;
      return b;
   }
   /// <summary>
   /// Destruction empties the tree through ClearDbStructTree with 1 as its second argument. The
   /// Reset helpers below call their Clear routines the same way.
   /// </summary>
   internal static unsafe void DestroyDbStructTree(DbStructTree* a)
   {
      ClearDbStructTree(a, 1);
   }
   /// <summary>
   /// Destroys the record first and frees its memory afterwards, so the members are released while
   /// the block still exists. The returned pointer is the same address whether or not it was freed,
   /// so callers that set bit 0 must not read through it afterwards.
   /// </summary>
   internal static unsafe void* DeleteDbStructItems(DB_STRUCT_ITEMS* a, uint A_0)
   {
      DestroyDbStructItems(a);
      // Only bit 0 of A_0 decides whether to free. For example, A_0 = 1 or 3 destroys and frees 60
      // bytes, while A_0 = 0 or 2 only destroys and leaves the memory to its owner. Other bits are
      // ignored here.
      if ((A_0 & 1u) != 0u)
      {
         // The 60 passed to delete is the byte size of the record. Each Delete helper in this file
         // passes the size of its own type in the same way.
         delete((void*)a, 60u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Zero-fills exactly 26 bytes. That is the same span CopyBindParam copies: its last 32-bit
   /// field starts at offset 22 and ends at 26.
   /// </summary>
   internal static unsafe BIND_PARAM* InitBindParam(BIND_PARAM* a)
   {
      memset((void*)a, 0, 26u);
      return a;
   }
   /// <summary>
   /// Copies the record field by field with a packed layout: 16-bit values at offsets 0, 2 and 8,
   /// and 32-bit values at 4, 10, 14, 18 and 22, covering all 26 bytes. The ints at 10 and later
   /// are not 4-byte aligned, so the offsets must not be rounded if a field is added or moved.
   /// </summary>
   internal static unsafe BIND_PARAM* CopyBindParam(BIND_PARAM* a, BIND_PARAM* A_0)
   {
      *(short*)a = *(short*)A_0;
      *(short*)((nint)a + 2) = *(short*)((nint)A_0 + 2);
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(short*)((nint)a + 8) = *(short*)((nint)A_0 + 8);
      *(int*)((nint)a + 10) = *(int*)((nint)A_0 + 10);
      *(int*)((nint)a + 14) = *(int*)((nint)A_0 + 14);
      *(int*)((nint)a + 18) = *(int*)((nint)A_0 + 18);
      *(int*)((nint)a + 22) = *(int*)((nint)A_0 + 22);
      BIND_PARAM* b = a;
      return b;
   }
   /// <summary>
   /// The name is stored as a 32-bit integer at offset 4 and converted to a char pointer on each
   /// read. No string is copied, so the result lives only as long as the record's own storage.
   /// </summary>
   internal static unsafe sbyte* GetSelectName(SQL_SELECT_DATA* a)
   {
      sbyte* b = (sbyte*)*(int*)((nint)a + 4);
      return b;
   }
   /// <summary>
   /// Orders by name without regard to letter case through strcmpi, with the caller's key as the
   /// first operand. The result is negative when the key sorts before the record's name, zero when
   /// they match, and positive otherwise; "abc" against "ABC" gives 0. key_type is not used.
   /// </summary>
   internal static unsafe int CompareSelectKey(SQL_SELECT_DATA* a, void* key, uint key_type)
   {
      int b = strcmpi((sbyte*)key, GetSelectName(a));
      return b;
   }
   /// <summary>
   /// The lookup key is the same name pointer that CompareSelectKey compares against, so keys
   /// handed out and keys compared always agree. key_type is not used.
   /// </summary>
   internal static unsafe void* GetSelectKey(SQL_SELECT_DATA* a, uint key_type)
   {
      void* b = (void*)GetSelectName(a);
      return b;
   }
   /// <summary>
   /// Same destroy-then-optionally-free pattern as above, with a block size of 114 bytes.
   /// </summary>
   internal static unsafe void* DeleteSqlSelectData(SQL_SELECT_DATA* a, uint A_0)
   {
      DestroySqlSelectData(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 114u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// The cast shows that an AnswerList starts with the CList2ElBs list layout, so destruction is
   /// handed entirely to the shared list routine.
   /// </summary>
   internal static unsafe void DestroyAnswerList(AnswerList* a)
   {
      DestroyListElement((CList2ElBs*)a);
   }
   /// <summary>
   /// The copy and assignment forms below have identical bodies. Both delegate to AssignListElement
   /// on the shared list layout.
   /// </summary>
   internal static unsafe AnswerList* CopyAnswerList(AnswerList* a, AnswerList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      AnswerList* b = a;
      return b;
   }
   internal static unsafe AnswerList* AssignAnswerList(AnswerList* a, AnswerList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      AnswerList* b = a;
      return b;
   }
   /// <summary>
   /// The base list part is assigned first, then the ints at 12 and 16, then the 8-byte pair at 20.
   /// This ends at byte 28, matching the 28-byte block freed by DeleteAnswerElem. The Av, Att and
   /// Ph variants further down build on this method.
   /// </summary>
   internal static unsafe tDB_AnswerElem* AssignAnswerElem(tDB_AnswerElem* a, tDB_AnswerElem* A_0)
   {
      AssignAnswerList((AnswerList*)a, (AnswerList*)A_0);
      *(int*)((nint)a + 12) = *(int*)((nint)A_0 + 12);
      *(int*)((nint)a + 16) = *(int*)((nint)A_0 + 16);
      AssignStdPairInt((std.StdPairInt*)((nint)a + 20), (std.StdPairInt*)((nint)A_0 + 20));
      tDB_AnswerElem* b = a;
      return b;
   }
   internal static unsafe void* DeleteAnswerElem(tDB_AnswerElem* a, uint A_0)
   {
      DestroyAnswerElem(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 28u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// The pair is zeroed by viewing it as a StdPairIntZero. Both of its 32-bit halves, at offsets 0
   /// and 4, become 0.
   /// </summary>
   internal static unsafe std.StdPairInt* InitStdPairInt(std.StdPairInt* a)
   {
      InitStdPairIntZero((std.StdPairIntZero*)a);
      return a;
   }
   internal static unsafe std.StdPairIntZero* InitStdPairIntZero(std.StdPairIntZero* a)
   {
      *(int*)a = 0;
      *(int*)((nint)a + 4) = 0;
      return a;
   }
   /// <summary>
   /// The 12-byte block size is shared by every list wrapper deleted in this file. It matches the
   /// CList2ElBs layout they all cast to.
   /// </summary>
   internal static unsafe void* DeleteAnswerList(AnswerList* a, uint A_0)
   {
      DestroyAnswerList(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 12u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Marks the database by storing 1 in the byte at offset 128. No method in this file sets it
   /// back to 0.
   /// </summary>
   internal static unsafe void SetDbModified(tDB* a)
   {
      *(sbyte*)((nint)a + 128) = 1;
   }
   /// <summary>
   /// Plain read of the 32-bit value at offset 16. The companion getter below reads offset 20.
   /// </summary>
   internal static unsafe int GetDbFirstValue(tDB* a)
   {
      int b = *(int*)((nint)a + 16);
      return b;
   }
   internal static unsafe int GetDbSecondValue(tDB* a)
   {
      int b = *(int*)((nint)a + 20);
      return b;
   }
   /// <summary>
   /// Destruction passes down a chain of layouts, ATTRIB_ARR to AttribBase to AttribCore. Each type
   /// therefore starts with the next one's layout at offset 0.
   /// </summary>
   internal static unsafe void DestroyAttribArr(ATTRIB_ARR* a)
   {
      DestroyAttribBase((AttribBase*)a);
   }
   internal static unsafe void DestroyAttribBase(AttribBase* a)
   {
      DestroyAttribCore((AttribCore*)a);
   }
   internal static unsafe void* DeleteSchOrderElem(SCH_ORDER_ELEM* a, uint A_0)
   {
      DestroySchOrderElem(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 60u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Empties the list through ClearListBaseF with 1 as the second argument, the same convention
   /// the other Reset helpers use.
   /// </summary>
   internal static unsafe void ResetListBaseF(ListBaseF* a)
   {
      ClearListBaseF(a, 1);
   }
   internal static unsafe void DestroyListWrapperF(ListWrapperF* a)
   {
      DestroyListBaseF((ListBaseF*)a);
   }
   /// <summary>
   /// Same destroy-then-optionally-free pattern, with a block size of 44 bytes.
   /// </summary>
   internal static unsafe void* DeleteSchOrderArray(SCH_ORDER_ARRAY* a, uint A_0)
   {
      DestroySchOrderArray(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 44u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// The default form zeroes both 32-bit fields, giving the pair (0, 0).
   /// </summary>
   internal static unsafe SchGenPhElem* InitSchGenPhElem(SchGenPhElem* a)
   {
      *(int*)a = 0;
      *(int*)((nint)a + 4) = 0;
      return a;
   }
   /// <summary>
   /// pelem_id goes to offset 0 and cat_id to offset 4. IsLessSchGenPhElem compares these two slots
   /// in the opposite order.
   /// </summary>
   internal static unsafe SchGenPhElem* InitSchGenPhElem(SchGenPhElem* a, uint pelem_id, uint cat_id)
   {
      *(int*)a = (int)pelem_id;
      *(int*)((nint)a + 4) = (int)cat_id;
      return a;
   }
   /// <summary>
   /// Strict ordering on (cat_id at 4, pelem_id at 0), both compared as unsigned. For example,
   /// (pelem 5, cat 1) is less than (pelem 2, cat 2) because 1 &lt; 2. (3, 2) is less than (4, 2)
   /// because the cats tie and 3 &lt; 4. Equal pairs give false. A stored -1 counts as the largest
   /// value, 0xFFFFFFFF.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool IsLessSchGenPhElem(SchGenPhElem* a, SchGenPhElem* other)
   {
      int b = 1;
      // The result starts as true and is cleared only when a's cat is not smaller and either the
      // cats differ or a's pelem_id is not smaller.
      if ((uint)(*(int*)((nint)a + 4)) >= (uint)(*(int*)((nint)other + 4)))
      {
         if (*(int*)((nint)a + 4) != *(int*)((nint)other + 4) || (uint)(*(int*)a) >= (uint)(*(int*)other))
         {
            b = 0;
         }
      }
      bool c = b != 0;
      return c;
   }
   /// <summary>
   /// Both fields are copied, so the destination takes the source's exact position in the
   /// IsLessSchGenPhElem order.
   /// </summary>
   internal static unsafe SchGenPhElem* AssignSchGenPhElem(SchGenPhElem* a, SchGenPhElem* A_0)
   {
      *(int*)a = *(int*)A_0;
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      SchGenPhElem* b = a;
      return b;
   }
   /// <summary>
   /// Resets a fixed set of fields near the end of the 1079-byte record at unaligned offsets. The
   /// int at 1051 becomes 1, the int at 1059 becomes -1, and the longs at 1019, 1027 and 1035, the
   /// ints at 1043, 1047 and 1055, and the float at 1075 become 0. Bytes before 1019 and between
   /// 1063 and 1074 keep their values.
   /// </summary>
   internal static unsafe void ResetPhElem(tDB_PhElem* a)
   {
      *(int*)((nint)a + 1043) = 0;
      *(int*)((nint)a + 1047) = 0;
      *(int*)((nint)a + 1051) = 1;
      *(long*)((nint)a + 1019) = 0L;
      *(long*)((nint)a + 1027) = 0L;
      *(float*)((nint)a + 1075) = 0f;
      *(long*)((nint)a + 1035) = 0L;
      *(int*)((nint)a + 1055) = 0;
      *(int*)((nint)a + 1059) = -1;
   }
   /// <summary>
   /// Returns the address 4 bytes before the one passed in, with the same pointer type. For
   /// example, a at 0x1004 gives 0x1000. Nothing is read or written.
   /// </summary>
   internal static unsafe tDB_PhElem* GetPhElemBase(tDB_PhElem* a)
   {
      tDB_PhElem* b = (tDB_PhElem*)((nint)a - 4);
      return b;
   }
   /// <summary>
   /// The 1079 freed here is the full record size. It ends just after the float that ResetPhElem
   /// writes at 1075.
   /// </summary>
   internal static unsafe void* DeletePhElem(tDB_PhElem* a, uint A_0)
   {
      DestroyPhElem(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 1079u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// The wide getter, the narrow getter and both setters all act on the single UStr at offset 4.
   /// Which form is returned or accepted depends only on the UStr routine called.
   /// </summary>
   internal static unsafe NativeText.AtlStringData* GetAttribNameW(tDB_AttribElem* a)
   {
      NativeText.AtlStringData* b = GetStringData((UStr*)((nint)a + 4));
      return b;
   }
   /// <summary>
   /// Assignment goes through AssignUnicodeString, so how the old value is released and the new one
   /// stored is handled entirely by that routine.
   /// </summary>
   internal static unsafe void SetAttribNameW(tDB_AttribElem* a, NativeText.AtlStringData* name_w)
   {
      AssignUnicodeString((UStr*)((nint)a + 4), name_w);
   }
   internal static unsafe NativeText.NativeBlockKt* GetAttribNameA(tDB_AttribElem* a)
   {
      NativeText.NativeBlockKt* b = GetStringBase((UStr*)((nint)a + 4));
      return b;
   }
   internal static unsafe void SetAttribNameA(tDB_AttribElem* a, NativeText.NativeBlockKt* name_a)
   {
      AssignUnicodeString((UStr*)((nint)a + 4), name_a);
   }
   /// <summary>
   /// Same destroy-then-optionally-free pattern, with a block size of 60 bytes.
   /// </summary>
   internal static unsafe void* DeleteAttribElem(tDB_AttribElem* a, uint A_0)
   {
      DestroyAttribElem(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 60u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Same arrangement as the attribute name accessors above: one UStr at offset 4 serves the wide
   /// and narrow forms.
   /// </summary>
   internal static unsafe NativeText.AtlStringData* GetAttrValNameW(tDB_AttrValElem* a)
   {
      NativeText.AtlStringData* b = GetStringData((UStr*)((nint)a + 4));
      return b;
   }
   internal static unsafe void SetAttrValNameW(tDB_AttrValElem* a, NativeText.AtlStringData* name_w)
   {
      AssignUnicodeString((UStr*)((nint)a + 4), name_w);
   }
   internal static unsafe NativeText.NativeBlockKt* GetAttrValNameA(tDB_AttrValElem* a)
   {
      NativeText.NativeBlockKt* b = GetStringBase((UStr*)((nint)a + 4));
      return b;
   }
   internal static unsafe void SetAttrValNameA(tDB_AttrValElem* a, NativeText.NativeBlockKt* name_a)
   {
      AssignUnicodeString((UStr*)((nint)a + 4), name_a);
   }
   /// <summary>
   /// Empties the list through ClearListBaseG with 1 as the second argument.
   /// </summary>
   internal static unsafe void ResetListBaseG(ListBaseG* a)
   {
      ClearListBaseG(a, 1);
   }
   internal static unsafe void DestroyListWrapperG(ListWrapperG* a)
   {
      DestroyListBaseG((ListBaseG*)a);
   }
   /// <summary>
   /// Clears by resizing to a count of 0, passing 1 as the third argument. ResetAttribCounter and
   /// ResetAttrValCounter use the same form.
   /// </summary>
   internal static unsafe void ResetListBaseH(ListBaseH* a)
   {
      ResizeListBaseH(a, 0u, 1);
   }
   /// <summary>
   /// ListBaseA shares the CList2ElBs layout, so destroy, copy and assign all delegate to the
   /// shared list routines. Copy and assign have identical bodies.
   /// </summary>
   internal static unsafe void DestroyListBaseA(ListBaseA* a)
   {
      DestroyListElement((CList2ElBs*)a);
   }
   internal static unsafe ListBaseA* CopyListBaseA(ListBaseA* a, ListBaseA* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      ListBaseA* b = a;
      return b;
   }
   internal static unsafe ListBaseA* AssignListBaseA(ListBaseA* a, ListBaseA* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      ListBaseA* b = a;
      return b;
   }
   internal static unsafe void* DeleteListBaseA(ListBaseA* a, uint A_0)
   {
      DestroyListBaseA(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 12u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Empties the store through ClearAttribStore with 1 as the second argument. DestroyListWrapperI
   /// below reaches the same store by casting the wrapper.
   /// </summary>
   internal static unsafe void ResetAttribStore(AttribStore* a)
   {
      ClearAttribStore(a, 1);
   }
   internal static unsafe void DestroyListWrapperI(ListWrapperI* a)
   {
      DestroyAttribStore((AttribStore*)a);
   }
   internal static unsafe void ResetAttribCounter(AttribCounter* a)
   {
      ResizeAttribCounter(a, 0u, 1);
   }
   internal static unsafe void DestroyAttribEntryList(AttribEntryList* a)
   {
      DestroyListElement((CList2ElBs*)a);
   }
   internal static unsafe AttribEntryList* CopyAttribEntryList(AttribEntryList* a, AttribEntryList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      AttribEntryList* b = a;
      return b;
   }
   internal static unsafe AttribEntryList* AssignAttribEntryList(AttribEntryList* a, AttribEntryList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      AttribEntryList* b = a;
      return b;
   }
   /// <summary>
   /// Same destroy-then-optionally-free pattern, with a block size of 128 bytes. The
   /// attribute-value array below uses the same size.
   /// </summary>
   internal static unsafe void* DeleteDbAttribArray(tDB_AttribArray* a, uint A_0)
   {
      DestroyDbAttribArray(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 128u);
      }
      void* b = (void*)a;
      return b;
   }
   internal static unsafe void* DeleteAttribEntryList(AttribEntryList* a, uint A_0)
   {
      DestroyAttribEntryList(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 12u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Empties the set through ClearAttrValSet with 1 as the second argument.
   /// </summary>
   internal static unsafe void ResetAttrValSet(AttrValSet* a)
   {
      ClearAttrValSet(a, 1);
   }
   internal static unsafe void DestroyAttrValMap(AttrValMap* a)
   {
      DestroyAttrValSet((AttrValSet*)a);
   }
   internal static unsafe void ResetAttrValCounter(AttrValCounter* a)
   {
      ResizeAttrValCounter(a, 0u, 1);
   }
   internal static unsafe void DestroyAttrValEntryList(AttrValEntryList* a)
   {
      DestroyListElement((CList2ElBs*)a);
   }
   internal static unsafe AttrValEntryList* CopyAttrValEntryList(AttrValEntryList* a, AttrValEntryList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      AttrValEntryList* b = a;
      return b;
   }
   internal static unsafe AttrValEntryList* AssignAttrValEntryList(AttrValEntryList* a, AttrValEntryList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      AttrValEntryList* b = a;
      return b;
   }
   internal static unsafe void* DeleteDbAttrValArray(tDB_AttrValArray* a, uint A_0)
   {
      DestroyDbAttrValArray(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 128u);
      }
      void* b = (void*)a;
      return b;
   }
   internal static unsafe void* DeleteAttrValEntryList(AttrValEntryList* a, uint A_0)
   {
      DestroyAttrValEntryList(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 12u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Copies only the four 32-bit fields at offsets 4 to 16. The destination's first 4 bytes are
   /// left as they were. The element is 20 bytes in total, matching DeleteJBtnElem.
   /// </summary>
   internal static unsafe tDB_JBtnElem* AssignJBtnElem(tDB_JBtnElem* a, tDB_JBtnElem* other)
   {
      *(int*)((nint)a + 4) = *(int*)((nint)other + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)other + 8);
      *(int*)((nint)a + 12) = *(int*)((nint)other + 12);
      *(int*)((nint)a + 16) = *(int*)((nint)other + 16);
      tDB_JBtnElem* b = a;
      return b;
   }
   internal static unsafe void* DeleteJBtnElem(tDB_JBtnElem* a, uint A_0)
   {
      DestroyJBtnElem(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 20u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Empties the holder through ClearArrayHolder with 1 as the second argument.
   /// </summary>
   internal static unsafe void ResetArrayHolder(ArrayHolder* a)
   {
      ClearArrayHolder(a, 1);
   }
   internal static unsafe void DestroyJBtnList(JBtnList* a)
   {
      DestroyListElement((CList2ElBs*)a);
   }
   internal static unsafe JBtnList* CopyJBtnList(JBtnList* a, JBtnList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      JBtnList* b = a;
      return b;
   }
   internal static unsafe JBtnList* AssignJBtnList(JBtnList* a, JBtnList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      JBtnList* b = a;
      return b;
   }
   /// <summary>
   /// Same destroy-then-optionally-free pattern, with a block size of 104 bytes.
   /// </summary>
   internal static unsafe void* DeleteJBtnArray(tDB_JBtnArray* a, uint A_0)
   {
      DestroyJBtnArray(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 104u);
      }
      void* b = (void*)a;
      return b;
   }
   internal static unsafe void* DeleteJBtnList(JBtnList* a, uint A_0)
   {
      DestroyJBtnList(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 12u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Client element lists share the CList2ElBs layout. Copy and assign both delegate to
   /// AssignListElement.
   /// </summary>
   internal static unsafe void DestroyClientElementList(ClientElementList* a)
   {
      DestroyListElement((CList2ElBs*)a);
   }
   internal static unsafe ClientElementList* CopyClientElementList(ClientElementList* a, ClientElementList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      ClientElementList* b = a;
      return b;
   }
   internal static unsafe ClientElementList* AssignClientElementList(ClientElementList* a, ClientElementList* A_0)
   {
      AssignListElement((CList2ElBs*)a, (CList2ElBs*)A_0);
      ClientElementList* b = a;
      return b;
   }
   /// <summary>
   /// Copies in layout order: the list part at 0 (12 bytes), the int at 12, and the ClientData at
   /// 16, which runs to 103 because the next field is at 104. Then come the ints 104 to 120, the
   /// native block at 124, the ints 128 to 144, and the StdClientBase at 152. The element is 192
   /// bytes overall.
   /// </summary>
   internal static unsafe tDB_ClientElem* AssignClientElem(tDB_ClientElem* a, tDB_ClientElem* A_0)
   {
      AssignClientElementList((ClientElementList*)a, (ClientElementList*)A_0);
      *(int*)((nint)a + 12) = *(int*)((nint)A_0 + 12);
      AssignClientData((ClientData*)((nint)a + 16), (ClientData*)((nint)A_0 + 16));
      *(int*)((nint)a + 104) = *(int*)((nint)A_0 + 104);
      *(int*)((nint)a + 108) = *(int*)((nint)A_0 + 108);
      *(int*)((nint)a + 112) = *(int*)((nint)A_0 + 112);
      *(int*)((nint)a + 116) = *(int*)((nint)A_0 + 116);
      *(int*)((nint)a + 120) = *(int*)((nint)A_0 + 120);
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 124), (NativeText.NativeBlockKt*)((nint)A_0 + 124));
      *(int*)((nint)a + 128) = *(int*)((nint)A_0 + 128);
      *(int*)((nint)a + 132) = *(int*)((nint)A_0 + 132);
      *(int*)((nint)a + 136) = *(int*)((nint)A_0 + 136);
      *(int*)((nint)a + 140) = *(int*)((nint)A_0 + 140);
      *(int*)((nint)a + 144) = *(int*)((nint)A_0 + 144);
      AssignStdClientBase((std.StdClientBase*)((nint)a + 152), (std.StdClientBase*)((nint)A_0 + 152));
      tDB_ClientElem* b = a;
      return b;
   }
   /// <summary>
   /// Assigns the CRIT_SEC at 8 and then the AnswerList2 at 72. The first 8 bytes are not copied.
   /// This arrangement matches ClientGuard, which also spans 88 bytes, the same width ClientData
   /// takes inside a client element.
   /// </summary>
   internal static unsafe ClientData* AssignClientData(ClientData* a, ClientData* A_0)
   {
      AssignCritSec((CRIT_SEC*)((nint)a + 8), (CRIT_SEC*)((nint)A_0 + 8));
      AssignAnswerList2((AnswerList2*)((nint)a + 72), (AnswerList2*)((nint)A_0 + 72));
      ClientData* b = a;
      return b;
   }
   internal static unsafe void* DeleteClientElem(tDB_ClientElem* a, uint A_0)
   {
      DestroyClientElem(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 192u);
      }
      void* b = (void*)a;
      return b;
   }
   internal static unsafe void* DeleteClientElementList(ClientElementList* a, uint A_0)
   {
      DestroyClientElementList(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 12u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Destruction of the base is just clearing its buffer through the ClearableBuffer view at
   /// offset 0.
   /// </summary>
   internal static unsafe void DestroyStdClientBase(std.StdClientBase* a)
   {
      ClearBuffer((std.ClearableBuffer*)a);
   }
   /// <summary>
   /// The list base inside an AnswerList2 starts at offset 4, not at 0. DestroyClientList below
   /// uses the same offset.
   /// </summary>
   internal static unsafe void DestroyAnswerList2(AnswerList2* a)
   {
      DestroyListBase((CList2Base*)((nint)a + 4));
   }
   /// <summary>
   /// Mirrors AssignClientData: the CRIT_SEC at 8 is assigned, then the ClientList at 72. The first
   /// 8 bytes are left unchanged.
   /// </summary>
   internal static unsafe ClientGuard* AssignClientGuard(ClientGuard* a, ClientGuard* A_0)
   {
      AssignCritSec((CRIT_SEC*)((nint)a + 8), (CRIT_SEC*)((nint)A_0 + 8));
      AssignClientList((ClientList*)((nint)a + 72), (ClientList*)((nint)A_0 + 72));
      ClientGuard* b = a;
      return b;
   }
   /// <summary>
   /// A tDB_ClientList is an 88-byte ClientGuard followed by one int at 88, which gives the 96-byte
   /// block used by DeleteDbClientList.
   /// </summary>
   internal static unsafe void DestroyDbClientList(tDB_ClientList* a)
   {
      DestroyClientGuard((ClientGuard*)a);
   }
   /// <summary>
   /// The copy and assignment forms are identical: the guard part is assigned, then the trailing
   /// int at 88.
   /// </summary>
   internal static unsafe tDB_ClientList* CopyDbClientList(tDB_ClientList* a, tDB_ClientList* A_0)
   {
      AssignClientGuard((ClientGuard*)a, (ClientGuard*)A_0);
      *(int*)((nint)a + 88) = *(int*)((nint)A_0 + 88);
      tDB_ClientList* b = a;
      return b;
   }
   internal static unsafe tDB_ClientList* AssignDbClientList(tDB_ClientList* a, tDB_ClientList* A_0)
   {
      AssignClientGuard((ClientGuard*)a, (ClientGuard*)A_0);
      *(int*)((nint)a + 88) = *(int*)((nint)A_0 + 88);
      tDB_ClientList* b = a;
      return b;
   }
   internal static unsafe void* DeleteDbClientList(tDB_ClientList* a, uint A_0)
   {
      DestroyDbClientList(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 96u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Freeing a bare ClientGuard uses 88 bytes, the guard alone without the extra int that
   /// tDB_ClientList adds.
   /// </summary>
   internal static unsafe void* DeleteClientGuard(ClientGuard* a, uint A_0)
   {
      DestroyClientGuard(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 88u);
      }
      void* b = (void*)a;
      return b;
   }
   internal static unsafe void DestroyClientList(ClientList* a)
   {
      DestroyListBase((CList2Base*)((nint)a + 4));
   }
   /// <summary>
   /// Returns 1 if any of five counters is above zero. They are checked in this order: closed (0),
   /// ready (24), active (96), active (48), pending (72). Evaluation stops at the first positive
   /// count. For example, all zeros give 0, and a ready count of 3 gives 1 without reading the
   /// rest. Negative counts count as no changes.
   /// </summary>
   internal static unsafe int HasChanges(tDB_ChngArrays* a)
   {
      int b;
      if (GetClosedCount((ChangeArrayD*)a) <= 0 && GetReadyCount((ChangeArrayC*)((nint)a + 24)) <= 0 && GetActiveCount((ActiveCounter*)((nint)a + 48)) <= 0 && GetActiveCount((ActiveCounter*)((nint)a + 96)) <= 0 && GetPendingCount((ChangeArrayA*)((nint)a + 72)) <= 0)
      {
         b = 0;
      }
      else
      {
         b = 1;
      }
      int c = b;
      return c;
   }
   /// <summary>
   /// Empties the list through ClearAttribListBase with 1 as the second argument.
   /// </summary>
   internal static unsafe void ResetAttribListBase(AttribListBase* a)
   {
      ClearAttribListBase(a, 1);
   }
   internal static unsafe void DestroyAttribArray(ATTRIB_ARRAY* a)
   {
      DestroyAttribListBase((AttribListBase*)a);
   }
   /// <summary>
   /// Empties the array by setting its size to 0, rather than destroying it. The array can be
   /// reused afterwards.
   /// </summary>
   internal static unsafe void RemoveAllAttribs(ATTRIB_ARRAY* a)
   {
      SetAttribArraySize(a, 0);
   }
   /// <summary>
   /// Same destroy-then-optionally-free pattern, with a block size of 24 bytes.
   /// </summary>
   internal static unsafe void* DeleteAttribArray(ATTRIB_ARRAY* a, uint A_0)
   {
      DestroyAttribArray(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 24u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// The id at offset 8 is compared as unsigned, so any nonzero bit pattern counts as present,
   /// including values that would be negative as int. Only 0 means absent.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool HasQueryId(QueryProp* a)
   {
      int c;
      if ((uint)(*(int*)((nint)a + 8)) > 0u)
      {
         c = 1;
      }
      else
      {
         c = 0;
      }
      bool b = c != 0;
      return b;
   }
   /// <summary>
   /// True only when the strings at 20 and 24 are both non-empty. The check stops after the first
   /// one if it is empty. The string at 12 plays no part.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool HasBothQueryStrings(QueryProp* a)
   {
      int b;
      if (!IsStringEmpty((NativeText.AtlStringCharBuffer*)((nint)a + 20)) && !IsStringEmpty((NativeText.AtlStringCharBuffer*)((nint)a + 24)))
      {
         b = 1;
      }
      else
      {
         b = 0;
      }
      bool c = b != 0;
      return c;
   }
   /// <summary>
   /// Copies the ints at 0, 4 and 8, the string at 12, the byte at 16, and the strings at 20 and
   /// 24. Bytes 17 to 19 are not copied. AssignQueryProp below has the same body.
   /// </summary>
   internal static unsafe QueryProp* CopyQueryProp(QueryProp* a, QueryProp* A_0)
   {
      *(int*)a = *(int*)A_0;
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 12), (NativeText.AtlStringData*)((nint)A_0 + 12));
      *(byte*)((nint)a + 16) = *(byte*)((nint)A_0 + 16);
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 20), (NativeText.AtlStringData*)((nint)A_0 + 20));
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 24), (NativeText.AtlStringData*)((nint)A_0 + 24));
      QueryProp* b = a;
      return b;
   }
   internal static unsafe QueryProp* AssignQueryProp(QueryProp* a, QueryProp* A_0)
   {
      *(int*)a = *(int*)A_0;
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 12), (NativeText.AtlStringData*)((nint)A_0 + 12));
      *(byte*)((nint)a + 16) = *(byte*)((nint)A_0 + 16);
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 20), (NativeText.AtlStringData*)((nint)A_0 + 20));
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 24), (NativeText.AtlStringData*)((nint)A_0 + 24));
      QueryProp* b = a;
      return b;
   }
   /// <summary>
   /// The three leading ints are zeroed, and the string at 12 is initialized in place.
   /// DestroyMoveToCategory must later release that string.
   /// </summary>
   internal static unsafe MoveToCategory* InitMoveToCategory(MoveToCategory* a)
   {
      *(int*)a = 0;
      *(int*)((nint)a + 4) = 0;
      *(int*)((nint)a + 8) = 0;
      InitAtlString((NativeText.AtlStringData*)((nint)a + 12));
      return a;
   }
   internal static unsafe void DestroyMoveToCategory(MoveToCategory* a)
   {
      DestroyAtlString((NativeText.AtlStringData*)((nint)a + 12));
   }
   /// <summary>
   /// The two-argument form copies the three ints and initializes the string at 12 from the
   /// source's string. It is meant for uninitialized memory, where no prior string exists to
   /// release.
   /// </summary>
   [System.Runtime.CompilerServices.SpecialName]
   internal static unsafe MoveToCategory* InitMoveToCategory(MoveToCategory* a, MoveToCategory* A_0)
   {
      *(int*)a = *(int*)A_0;
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      InitAtlString((NativeText.AtlStringData*)((nint)a + 12), (NativeText.AtlStringData*)((nint)A_0 + 12));
      return a;
   }
   /// <summary>
   /// Unlike the constructor above, the string at 12 is assigned rather than initialized, so a
   /// string already held by the record is handled by the string's own assignment.
   /// </summary>
   internal static unsafe MoveToCategory* CopyMoveToCategory(MoveToCategory* a, MoveToCategory* A_0)
   {
      *(int*)a = *(int*)A_0;
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 12), (NativeText.AtlStringData*)((nint)A_0 + 12));
      return a;
   }
   /// <summary>
   /// Same body as CopyMoveToCategory: the ints are copied and the string is assigned.
   /// ReplaceMoveToCategory below is identical as well.
   /// </summary>
   internal static unsafe MoveToCategory* AssignMoveToCategory(MoveToCategory* a, MoveToCategory* A_0)
   {
      *(int*)a = *(int*)A_0;
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 12), (NativeText.AtlStringData*)((nint)A_0 + 12));
      MoveToCategory* b = a;
      return b;
   }
   internal static unsafe MoveToCategory* ReplaceMoveToCategory(MoveToCategory* a, MoveToCategory* A_0)
   {
      *(int*)a = *(int*)A_0;
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      AssignAtlString((NativeText.AtlStringData*)((nint)a + 12), (NativeText.AtlStringData*)((nint)A_0 + 12));
      MoveToCategory* b = a;
      return b;
   }
   /// <summary>
   /// Assigns the common 28-byte answer element first, then the one extra int at 28, for a total of
   /// 32 bytes. The Att and Ph variants below follow the same layout and size.
   /// </summary>
   internal static unsafe tDB_AnswerElemAv* AssignAnswerElemAv(tDB_AnswerElemAv* a, tDB_AnswerElemAv* A_0)
   {
      AssignAnswerElem((tDB_AnswerElem*)a, (tDB_AnswerElem*)A_0);
      *(int*)((nint)a + 28) = *(int*)((nint)A_0 + 28);
      tDB_AnswerElemAv* b = a;
      return b;
   }
   internal static unsafe void* DeleteAnswerElemAv(tDB_AnswerElemAv* a, uint A_0)
   {
      DestroyAnswerElemAv(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 32u);
      }
      void* b = (void*)a;
      return b;
   }
   internal static unsafe tDB_AnswerElemAtt* AssignAnswerElemAtt(tDB_AnswerElemAtt* a, tDB_AnswerElemAtt* A_0)
   {
      AssignAnswerElem((tDB_AnswerElem*)a, (tDB_AnswerElem*)A_0);
      *(int*)((nint)a + 28) = *(int*)((nint)A_0 + 28);
      tDB_AnswerElemAtt* b = a;
      return b;
   }
   internal static unsafe void* DeleteAnswerElemAtt(tDB_AnswerElemAtt* a, uint A_0)
   {
      DestroyAnswerElemAtt(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 32u);
      }
      void* b = (void*)a;
      return b;
   }
   internal static unsafe tDB_AnswerElemPh* AssignAnswerElemPh(tDB_AnswerElemPh* a, tDB_AnswerElemPh* A_0)
   {
      AssignAnswerElem((tDB_AnswerElem*)a, (tDB_AnswerElem*)A_0);
      *(int*)((nint)a + 28) = *(int*)((nint)A_0 + 28);
      tDB_AnswerElemPh* b = a;
      return b;
   }
   internal static unsafe void* DeleteAnswerElemPh(tDB_AnswerElemPh* a, uint A_0)
   {
      DestroyAnswerElemPh(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 32u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Only the ints at 4 and 8 are copied, and the first 4 bytes are left alone. The engine is 12
   /// bytes in total, matching DeleteRotatorEngine.
   /// </summary>
   internal static unsafe ROTATOR_ENGINE* AssignRotatorEngine(ROTATOR_ENGINE* a, ROTATOR_ENGINE* A_0)
   {
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      ROTATOR_ENGINE* b = a;
      return b;
   }
   internal static unsafe void* DeleteRotatorEngine(ROTATOR_ENGINE* a, uint A_0)
   {
      DestroyRotatorEngine(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 12u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Destruction consists only of releasing the list holder at offset 8.
   /// </summary>
   internal static unsafe void DestroyRotatorEngineIntegration(RotatorEngineIntegration* a)
   {
      ReleaseListHolder((std.ListHolder*)((nint)a + 8));
   }
   /// <summary>
   /// The state at offset 4 is written as 0 here and as 1 by SetRowDataState. CopyRowDataSrc and
   /// AssignRowDataSrc carry it across together with the identity at 8.
   /// </summary>
   internal static unsafe void ResetRowDataState(ROW_DATA_SRC* a)
   {
      *(int*)((nint)a + 4) = 0;
   }
   internal static unsafe void SetRowDataState(ROW_DATA_SRC* a)
   {
      *(int*)((nint)a + 4) = 1;
   }
   /// <summary>
   /// Stores the identity as a 32-bit value at offset 8 of the row data. Values above 0x7FFFFFFF
   /// keep their bits but read back negative as int.
   /// </summary>
   internal static unsafe void SetRowDataIdentity(ROW_DATA_SRC* a, uint identity)
   {
      *(int*)((nint)a + 8) = (int)identity;
   }
   /// <summary>
   /// The target address works out to a + 8 (a - 4 + 12). For example, with a at 0x1004 the
   /// identity lands at 0x100C. SetNetworkIdentity computes the same offset.
   /// </summary>
   internal static unsafe void SetScheduleIdentity(SCHEDULE* a, uint identity)
   {
      *(int*)((nint)a - 4 + 12) = (int)identity;
   }
   /// <summary>
   /// Copies in layout order: the key element at 0, the 12-byte row data at 4, native blocks at 16,
   /// 20 and 24, the int at 28, blocks at 32 and 36, ints at 40 and 44, the NC_NODE at 48 (through
   /// 67), and ints at 68 and 72. That ends at byte 76, the size DeleteSchedule frees.
   /// </summary>
   internal static unsafe SCHEDULE* CopySchedule(SCHEDULE* a, SCHEDULE* A_0)
   {
      AssignKeyElem((KEY_ELEM*)a, (KEY_ELEM*)A_0);
      CopyRowDataSrc((ROW_DATA_SRC*)((nint)a + 4), (ROW_DATA_SRC*)((nint)A_0 + 4));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 16), (NativeText.NativeBlockKt*)((nint)A_0 + 16));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 20), (NativeText.NativeBlockKt*)((nint)A_0 + 20));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 24), (NativeText.NativeBlockKt*)((nint)A_0 + 24));
      *(int*)((nint)a + 28) = *(int*)((nint)A_0 + 28);
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 32), (NativeText.NativeBlockKt*)((nint)A_0 + 32));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 36), (NativeText.NativeBlockKt*)((nint)A_0 + 36));
      *(int*)((nint)a + 40) = *(int*)((nint)A_0 + 40);
      *(int*)((nint)a + 44) = *(int*)((nint)A_0 + 44);
      AssignNcNode((NC_NODE*)((nint)a + 48), (NC_NODE*)((nint)A_0 + 48));
      *(int*)((nint)a + 68) = *(int*)((nint)A_0 + 68);
      *(int*)((nint)a + 72) = *(int*)((nint)A_0 + 72);
      SCHEDULE* b = a;
      return b;
   }
   /// <summary>
   /// Copies the state at 4 and the identity at 8. The first 4 bytes of the row data are not
   /// copied. AssignRowDataSrc has the same body.
   /// </summary>
   internal static unsafe ROW_DATA_SRC* CopyRowDataSrc(ROW_DATA_SRC* a, ROW_DATA_SRC* A_0)
   {
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      ROW_DATA_SRC* b = a;
      return b;
   }
   /// <summary>
   /// Same sequence as CopySchedule, except that the row data goes through AssignRowDataSrc. The
   /// two row-data helpers have identical bodies, so the result is the same.
   /// </summary>
   internal static unsafe SCHEDULE* AssignSchedule(SCHEDULE* a, SCHEDULE* A_0)
   {
      AssignKeyElem((KEY_ELEM*)a, (KEY_ELEM*)A_0);
      AssignRowDataSrc((ROW_DATA_SRC*)((nint)a + 4), (ROW_DATA_SRC*)((nint)A_0 + 4));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 16), (NativeText.NativeBlockKt*)((nint)A_0 + 16));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 20), (NativeText.NativeBlockKt*)((nint)A_0 + 20));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 24), (NativeText.NativeBlockKt*)((nint)A_0 + 24));
      *(int*)((nint)a + 28) = *(int*)((nint)A_0 + 28);
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 32), (NativeText.NativeBlockKt*)((nint)A_0 + 32));
      AssignNativeBlock((NativeText.NativeBlockKt*)((nint)a + 36), (NativeText.NativeBlockKt*)((nint)A_0 + 36));
      *(int*)((nint)a + 40) = *(int*)((nint)A_0 + 40);
      *(int*)((nint)a + 44) = *(int*)((nint)A_0 + 44);
      AssignNcNode((NC_NODE*)((nint)a + 48), (NC_NODE*)((nint)A_0 + 48));
      *(int*)((nint)a + 68) = *(int*)((nint)A_0 + 68);
      *(int*)((nint)a + 72) = *(int*)((nint)A_0 + 72);
      SCHEDULE* b = a;
      return b;
   }
   internal static unsafe ROW_DATA_SRC* AssignRowDataSrc(ROW_DATA_SRC* a, ROW_DATA_SRC* A_0)
   {
      *(int*)((nint)a + 4) = *(int*)((nint)A_0 + 4);
      *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
      ROW_DATA_SRC* b = a;
      return b;
   }
   internal static unsafe void* DeleteSchedule(SCHEDULE* a, uint A_0)
   {
      DestroySchedule(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 76u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Empties the handle through ClearPaHandle with 1 as the second argument.
   /// </summary>
   internal static unsafe void ResetPaHandle(PaHandle* a)
   {
      ClearPaHandle(a, 1);
   }
   internal static unsafe void* DeleteSchedules(SCHEDULES* a, uint A_0)
   {
      DestroySchedules(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 128u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// A SCHEDULES_SAVE is handled through its SCHEDULES view. Both types are freed as 128-byte
   /// blocks, so the save form adds nothing beyond that layout for copying.
   /// </summary>
   internal static unsafe SCHEDULES_SAVE* CopySchedulesSave(SCHEDULES_SAVE* a, SCHEDULES_SAVE* A_0)
   {
      AssignSchedules((SCHEDULES*)a, (SCHEDULES*)A_0);
      SCHEDULES_SAVE* b = a;
      return b;
   }
   internal static unsafe void* DeleteSchedulesSave(SCHEDULES_SAVE* a, uint A_0)
   {
      DestroySchedulesSave(a);
      if ((A_0 & 1u) != 0u)
      {
         delete((void*)a, 128u);
      }
      void* b = (void*)a;
      return b;
   }
   /// <summary>
   /// Copying delegates entirely to AssignNetwork and returns the destination for chaining.
   /// </summary>
   internal static unsafe NETWORK* CopyNetwork(NETWORK* a, NETWORK* @ref)
   {
      AssignNetwork(a, @ref);
      NETWORK* b = a;
      return b;
   }
   /// <summary>
   /// Same offset calculation as SetScheduleIdentity: the identity is written at a + 8.
   /// </summary>
   internal static unsafe void SetNetworkIdentity(NETWORK* a, uint identity)
   {
      *(int*)((nint)a - 4 + 12) = (int)identity;
   }
}
