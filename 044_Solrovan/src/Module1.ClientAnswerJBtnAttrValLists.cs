/*
 * Wrappers that work on lists, pointer arrays and keyed maps by reading and writing fields at
 * fixed byte offsets. The client and answer list wrappers pass the list base at offset 4. The
 * element-list wrappers pass the list pointer itself. The JBtn, AttrVal and Attrib wrappers
 * convert between an entry and the list node stored 24 or 112 bytes inside it, and a null pointer
 * stays null in both directions. BomHandle and AttrValBuffer share one layout: a data pointer at
 * offset 4, an element count at offset 8, another int at 12 and an int at 16 that is set at init,
 * with each element taking 4 bytes. Copy routines reset the destination first and then size it and
 * fill it; move routines hand the three fields to the destination and zero them in the source.
 */
using System;
partial class Module1 {
/// <summary>
/// The client list wrappers pass the list base at offset 4 of ClientList to the list routines and
/// cast the element directly, so a tDB_ClientElem is used as the node itself with no offset
/// adjustment.
/// </summary>
internal static unsafe tDB_ClientElem* InsertClientBefore(ClientList* a, tDB_ClientElem* where, tDB_ClientElem* what){tDB_ClientElem* ret=(tDB_ClientElem*)yzo(((CList2Base*)((IntPtr)a+4)), ((CList2ElBs*)where), ((CList2ElBs*)what));return ret;}
internal static unsafe tDB_ClientElem* InsertClientAfter(ClientList* a, tDB_ClientElem* where, tDB_ClientElem* what){tDB_ClientElem* ret=(tDB_ClientElem*)yzn(((CList2Base*)((IntPtr)a+4)), ((CList2ElBs*)where), ((CList2ElBs*)what));return ret;}
internal static unsafe tDB_ClientElem* ClientListTail(ClientList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yzk(((CList2Base*)((IntPtr)a+4)));return ret;}
internal static unsafe void ClearBuffer(ClearableBuffer* a)
{
tbd(a);
}

/// <summary>
/// Reads the entry count of the list base at offset 76 (72 plus 4) between LockBoqSection and
/// EnterBoqSection. The value is returned only after the second call, so the count is the one taken
/// between the pair.
/// </summary>
internal static unsafe int CountClientTable(ClientData* a)
{int ret;
LockBoqSection(a);
int num=(int)(zaf(((CList2Base*)((IntPtr)a+72+4))));
EnterBoqSection(a);

ret=num;return ret;}
/// <summary>
/// Passes offset 72, viewed as an AnswerList2, to GetLastAnswerElem inside the same
/// LockBoqSection/EnterBoqSection pair that CountClientTable uses. Returns 1 when that call yields
/// null and 0 otherwise.
/// </summary>
internal static unsafe int IsClientTableEmpty(ClientData* a)
{int ret;
LockBoqSection(a);
tDB_AnswerElem* el=GetLastAnswerElem((AnswerList2*)((IntPtr)a+72));
EnterBoqSection(a);

ret= ( ( el  ==  null  ) ? 1 : 0 );
return ret;}
internal static unsafe void ClearAnswers(AnswerList2* a)
{
yzt(((CList2Base*)((IntPtr)a+4)));
}

internal static unsafe void ClearAnswerIndex(AnswerList2* a)
{
yzr(((CList2Base*)((IntPtr)a+4)));

}

internal static unsafe tDB_AnswerElem* RemoveAnswer(AnswerList2* a, tDB_AnswerElem* what){tDB_AnswerElem* ret=(tDB_AnswerElem*)yzs(((CList2Base*)((IntPtr)a+4)), ((CList2ElBs*)what));return ret;}
internal static unsafe tDB_AnswerElem* FindAnswer(AnswerList2* a, tDB_AnswerElem* what){tDB_AnswerElem* ret=(tDB_AnswerElem*)yzq(((CList2Base*)((IntPtr)a+4)), ((CList2ElBs*)what));return ret;}
internal static unsafe tDB_AnswerElem* FindAnswerNode(AnswerList2* a, tDB_AnswerElem* what){tDB_AnswerElem* ret=(tDB_AnswerElem*)yzp(((CList2Base*)((IntPtr)a+4)), ((CList2ElBs*)what));return ret;}
/// <summary>
/// Appends by calling yzn with a null position, the same routine InsertAnswerAfter uses. It returns
/// the list pointer instead of the element so calls can be chained, and the element pointer from
/// yzn is dropped.
/// </summary>
internal static unsafe AnswerList2* AddAnswer(AnswerList2* a, tDB_AnswerElem* e){yzn(((CList2Base*)((IntPtr)a+4)), null, ((CList2ElBs*)e));AnswerList2* ret = a;return ret;}
internal static unsafe tDB_AnswerElem* InsertAnswerBefore(AnswerList2* a, tDB_AnswerElem* where, tDB_AnswerElem* what){tDB_AnswerElem* ret=(tDB_AnswerElem*)yzo(((CList2Base*)((IntPtr)a+4)), ((CList2ElBs*)where), ((CList2ElBs*)what));return ret;}
internal static unsafe tDB_AnswerElem* InsertAnswerAfter(AnswerList2* a, tDB_AnswerElem* where, tDB_AnswerElem* what){tDB_AnswerElem* ret=(tDB_AnswerElem*)yzn(((CList2Base*)((IntPtr)a+4)), ((CList2ElBs*)where), ((CList2ElBs*)what));return ret;}
internal static unsafe tDB_AnswerElem* AnswerListTail(AnswerList2* a){tDB_AnswerElem* ret=(tDB_AnswerElem*)yzk(((CList2Base*)((IntPtr)a+4)));return ret;}
/// <summary>
/// The element-list wrappers cast the ClientElementList pointer itself, with no offset, and pass
/// the element straight through as a node.
/// </summary>
internal static unsafe tDB_ClientElem* FindClientElement(ClientElementList* a, tDB_ClientElem* el){tDB_ClientElem* ret=(tDB_ClientElem*)yyz(((CList2ElBs*)a), ((CList2ElBs*)el));return ret;}
internal static unsafe tDB_ClientElem* FirstClientElement(ClientElementList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yyx(((CList2ElBs*)a));return ret;}
internal static unsafe tDB_ClientElem* LastClientElement(ClientElementList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yyw(((CList2ElBs*)a));return ret;}
internal static unsafe tDB_ClientElem* RootClientElement(ClientElementList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yyy(((CList2ElBs*)a));return ret;}
internal static unsafe tDB_ClientElem* InsertClientElement(ClientElementList* a, tDB_ClientElem* p){tDB_ClientElem* ret=(tDB_ClientElem*)yyv(((CList2ElBs*)a), ((CList2ElBs*)p));return ret;}
internal static unsafe tDB_ClientElem* RemoveClientElement(ClientElementList* a, tDB_ClientElem* el){tDB_ClientElem* ret=(tDB_ClientElem*)yyu(((CList2ElBs*)a), ((CList2ElBs*)el));return ret;}
internal static unsafe tDB_ClientElem* ClientElementPrevious(ClientElementList* a, tDB_ClientElem* el){tDB_ClientElem* ret=(tDB_ClientElem*)yyt(((CList2ElBs*)a), ((CList2ElBs*)el));return ret;}
/// <summary>
/// ClientElementAt and ClientElementFirstIndex reach yvs with and without an index;
/// ClientElementAtOrNext and ClientElementLastIndex do the same with yvr.
/// </summary>
internal static unsafe tDB_ClientElem* ClientElementAt(ClientElementList* a, uint num){tDB_ClientElem* ret=(tDB_ClientElem*)yvs(((CList2ElBs*)a), num);return ret;}
internal static unsafe tDB_ClientElem* ClientElementAtOrNext(ClientElementList* a, uint num){tDB_ClientElem* ret=(tDB_ClientElem*)yvr(((CList2ElBs*)a), num);return ret;}
internal static unsafe tDB_ClientElem* ClientElementFirstIndex(ClientElementList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yvs(((CList2ElBs*)a));return ret;}
internal static unsafe tDB_ClientElem* ClientElementLastIndex(ClientElementList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yvr(((CList2ElBs*)a));return ret;}
internal static unsafe tDB_ClientElem* ClientElementNextSibling(ClientElementList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yys(((CList2ElBs*)a));return ret;}
internal static unsafe tDB_ClientElem* ClientElementParent(ClientElementList* a){tDB_ClientElem* ret=(tDB_ClientElem*)yyr(((CList2ElBs*)a));return ret;}
/// <summary>
/// A JBtn entry holds its list node 24 bytes in. A non-null entry is moved forward by 24 before the
/// call, a null entry goes in as a null node, and a non-null result node is moved back by 24. For
/// example, an entry at 0x1000 goes in as node 0x1018, and node 0x1018 comes back as entry 0x1000.
/// A null result stays null.
/// </summary>
internal static unsafe tDB_JBtnArray* FindJBtnEntry(JBtnList* a, tDB_JBtnArray* el) {CList2ElBs* node=yyz(((CList2ElBs*)a),(el!=null)?((CList2ElBs*)((IntPtr)el+24)):((CList2ElBs*)0));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* FirstJBtnEntry(JBtnList* a) {CList2ElBs* node=yyx(((CList2ElBs*)a));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* LastJBtnEntry(JBtnList* a) {CList2ElBs* node=yyw(((CList2ElBs*)a));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* RootJBtnEntry(JBtnList* a) {CList2ElBs* node=yyy(((CList2ElBs*)a));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* InsertJBtnBefore(JBtnList* a, tDB_JBtnArray* p) {CList2ElBs* node=yyv(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+24)):((CList2ElBs*)0));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* InsertJBtnAfter(JBtnList* a, tDB_JBtnArray* p) {CList2ElBs* node=yyu(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+24)):((CList2ElBs*)0));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* RemoveJBtnEntry(JBtnList* a, tDB_JBtnArray* p) {CList2ElBs* node=yyt(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+24)):((CList2ElBs*)0));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* JBtnEntryAt(JBtnList* a, uint num) {CList2ElBs* node=yvs(((CList2ElBs*)a), num);tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* JBtnEntryAtOrNext(JBtnList* a, uint num) {CList2ElBs* node=yvr(((CList2ElBs*)a), num);tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* FirstJBtnIndex(JBtnList* a) {CList2ElBs* node=yvs(((CList2ElBs*)a));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* LastJBtnIndex(JBtnList* a) {CList2ElBs* node=yvr(((CList2ElBs*)a));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* NextJBtnEntry(JBtnList* a) {CList2ElBs* node=yys(((CList2ElBs*)a));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
internal static unsafe tDB_JBtnArray* PreviousJBtnEntry(JBtnList* a) {CList2ElBs* node=yyr(((CList2ElBs*)a));tDB_JBtnArray* ret=(node!=null)?(tDB_JBtnArray*)((IntPtr)node-24):null;return ret;}
/// <summary>
/// Calls rrs on the destination and copies the int at offset 20. It then moves the array fields
/// across with MoveJBtnArrayFrom, which leaves other with a zero data pointer and a zero count.
/// </summary>
internal static unsafe void CopyArrayHolder(ArrayHolder* a, ArrayHolder* other) 
{
rrs(a);
*(int*)((IntPtr)a+20)=*(int*)((IntPtr)other+20);
MoveJBtnArrayFrom((BomHandle*)a, (BomHandle*)other);

}

/// <summary>
/// Writes only the int at offset 20, the field CopyArrayHolder copies; the array count at offset 8
/// is not touched.
/// </summary>
internal static unsafe void SetHolderCount(ArrayHolder* a, int on) 
{
*(int*)((IntPtr)a+20)=on;

}

/// <summary>
/// Fills the caller's iterator with the current count as its bound and returns the same pointer.
/// BeginEmptyJBtnIteration passes 0 instead.
/// </summary>
internal static unsafe BomHandle.Iter* BeginJBtnIteration(BomHandle* a , BomHandle.Iter* ret)
{InitBomIter( ret , a , JBtnCount(a) );return ret;}
internal static unsafe BomHandle.Iter* BeginEmptyJBtnIteration(BomHandle* a , BomHandle.Iter* ret)
{InitBomIter( ret , a , 0 );return ret;}
/// <summary>
/// Resets a first, then takes the data pointer, the count and the int at offset 12 from other and
/// zeroes them there. Afterwards JBtnCount(other) is 0 and JBtnArrayData(other) is null, while a
/// holds what other held. The int at offset 16 is not moved.
/// </summary>
internal static unsafe void MoveJBtnArrayFrom(BomHandle* a, BomHandle* other) 
{
ResetJBtnArray(a);
*(int*)((IntPtr)a+4)=*(int*)((IntPtr)other+4);
*(int*)((IntPtr)a+8)=*(int*)((IntPtr)other+8);
*(int*)((IntPtr)a+12)=*(int*)((IntPtr)other+12);
*(int*)((IntPtr)other+4)=0;
*(int*)((IntPtr)other+8)=0;
*(int*)((IntPtr)other+12)=0;

}

/// <summary>
/// Copies num_elems 4-byte slots to the address rsf returns for a, so that address must have room
/// for that many slots; with num_elems 3, 12 bytes are copied.
/// </summary>
internal static unsafe void AppendJBtnElements(BomHandle* a, tDB_JBtnElem** src_array, int num_elems) 
{
memcpy( (void*)rsf( a, num_elems , 0 ), (void*)src_array, (uint)(num_elems * 4));

}

/// <summary>
/// Resets a and passes src's count to rsf. It then copies each 4-byte slot one at a time through
/// rsn on both arrays, reading the count from src again for the loop bound.
/// </summary>
internal static unsafe void CopyJBtnArray(BomHandle* a, BomHandle* src_arr) 
{
ResetJBtnArray(a);
rsf( a, JBtnCount(src_arr) , 0 );
{{int i=0; int num=JBtnCount(src_arr);for(;i<num;++i){
*((int*)rsn( a, i )) =(*((int*)rsn( src_arr, i )));}}}

}

/// <summary>
/// When the data pointer is non-null, zeroes count times 4 bytes of the data, so 5 elements clear
/// 20 bytes. The count and the pointer keep their values, and an empty array clears nothing.
/// </summary>
internal static unsafe void ReleaseJBtnArray(BomHandle* a) 
{
tDB_JBtnElem** ptr = JBtnArrayData(a);
if ( ptr != null  ) {
memset( (void*)ptr , 0 , (uint)((*((int*)((IntPtr)a+8))) * 4));}

}

/// <summary>
/// Reads the data pointer from the 32-bit int at offset 4.
/// </summary>
internal static unsafe tDB_JBtnElem** JBtnArrayData(BomHandle* a) {tDB_JBtnElem** ret=((tDB_JBtnElem**)(*(int*)((IntPtr)a+4)));return ret;}
internal static unsafe tDB_JBtnElem** JBtnElementAt(BomHandle* a, int ind)
{
tDB_JBtnElem** ret_ = rsn( a, ind );
return ret_;
}

/// <summary>
/// The count is set to 0 before rta is called, so rta sees an empty array.
/// </summary>
internal static unsafe void ResetJBtnArray(BomHandle* a) 
{
((int*)((IntPtr)a+8))[0] =(0);

rta(a);

}

/// <summary>
/// Calls rsq with position 0 and returns 0 in every case.
/// </summary>
internal static unsafe int AddJBtnElement(BomHandle* a, tDB_JBtnElem* what)
{int ret_;
rsq( a, 0 , what );
ret_ = 0;
return ret_;}
/// <summary>
/// Calls rsr with position -1, then returns the count minus one as read after that call. A count of
/// 3 gives 2, and a count of 0 gives -1.
/// </summary>
internal static unsafe int IndexOfJBtnElement(BomHandle* a, tDB_JBtnElem* what)
{int ret_;
rsr( a, -1 , what );
ret_ = (*(int*)((IntPtr)a+8))-1;
return ret_;}
internal static unsafe int JBtnCount(BomHandle* a) {int ret=(*(int*)((IntPtr)a+8));return ret;}
/// <summary>
/// Zeroes the count, the int at offset 12 and the data pointer, and sets offset 16 to 256.
/// InitAttrValBuffer sets the same fields but uses 8192.
/// </summary>
internal static unsafe void InitJBtnArray(BomHandle* a) 
{
*(int*)((IntPtr)a+8)=0;
*(int*)((IntPtr)a+12)=0;
*(int*)((IntPtr)a+4)=0;
*(int*)((IntPtr)a+16)=256;

}

/// <summary>
/// Does the same steps as CopyJBtnArray but reads the count once, and returns a so calls can be
/// chained.
/// </summary>
internal static unsafe BomHandle* CloneJBtnArray(BomHandle* a, BomHandle* src)
{BomHandle* ret_;

ResetJBtnArray(a);
int num=JBtnCount(src);
rsf( a, num , 0 );
{{int i=0; int n=num;for(;i<n;++i){
*((int*)rsn( a, i )) =(*((int*)rsn( src, i )));}}}
ret_ = a;
return ret_;
}

/// <summary>
/// AttrVal entries use the same node conversion as JBtn entries, but the node sits 112 bytes in, so
/// entry 0x2000 maps to node 0x2070.
/// </summary>
internal static unsafe tDB_AttrValArray* FindAttrValEntry(AttrValEntryList* a, tDB_AttrValArray* p) {CList2ElBs* node=yyz(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* FirstAttrValEntry(AttrValEntryList* a) {CList2ElBs* node=yyx(((CList2ElBs*)a));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* LastAttrValEntry(AttrValEntryList* a) {CList2ElBs* node=yyw(((CList2ElBs*)a));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* RootAttrValEntry(AttrValEntryList* a) {CList2ElBs* node=yyy(((CList2ElBs*)a));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* InsertAttrValEntryBefore(AttrValEntryList* a, tDB_AttrValArray* p) {CList2ElBs* node=yyv(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* InsertAttrValEntryAfter(AttrValEntryList* a, tDB_AttrValArray* p) {CList2ElBs* node=yyu(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* RemoveAttrValEntry(AttrValEntryList* a, tDB_AttrValArray* p) {CList2ElBs* node=yyt(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* AttrValEntryAt(AttrValEntryList* a, uint num) {CList2ElBs* node=yvs(((CList2ElBs*)a), num);tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* AttrValEntryAtOrNext(AttrValEntryList* a, uint num) {CList2ElBs* node=yvr(((CList2ElBs*)a), num);tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* FirstAttrValEntryIndex(AttrValEntryList* a) {CList2ElBs* node=yvs(((CList2ElBs*)a));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* LastAttrValEntryIndex(AttrValEntryList* a) {CList2ElBs* node=yvr(((CList2ElBs*)a));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* NextAttrValEntry(AttrValEntryList* a) {CList2ElBs* node=yys(((CList2ElBs*)a));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttrValArray* PreviousAttrValEntry(AttrValEntryList* a) {CList2ElBs* node=yyr(((CList2ElBs*)a));tDB_AttrValArray* ret=(node!=null)?(tDB_AttrValArray*)((IntPtr)node-112):null;return ret;}
/// <summary>
/// Writes the int at offset 20 through SetAttrValSetCount.
/// </summary>
internal static unsafe void SetAttrValCounter(AttrValCounter* a, int on) {
SetAttrValSetCount( (AttrValSet*)a, on );

}

/// <summary>
/// Returns AttrValCount, which reads offset 8 and not the offset-20 field that SetAttrValCounter
/// writes.
/// </summary>
internal static unsafe int GetAttrValCounter(AttrValCounter* a) {int ret_=AttrValCount((AttrValBuffer*)a);return ret_;}
/// <summary>
/// Passes both maps and the three result arrays to tqw unchanged.
/// </summary>
internal static unsafe void CompareAttrValMaps(AttrValMap* a, AttrValMap* other, T_ARRAY_STD_INT* absent_in_other, T_ARRAY_STD_INT* absent_in_this, T_ARRAY_STD_INT* same) 
{
tqw( a, other , absent_in_other , absent_in_this , same );

}

/// <summary>
/// Resets a, copies ka's count into it and calls rxh again with that count in place. It then copies
/// count times 4 bytes from ka's data to a's data. The count must be set before the memcpy because
/// the length is taken from a: 6 entries copy 24 bytes. rva runs only when the ints at offset 24
/// differ, and it gets ka's value.
/// </summary>
internal static unsafe void CopyAttrValMap(AttrValMap* a, AttrValMap* ka)
{
ResetAttrValBuffer((AttrValBuffer*)a);
*(int*)((IntPtr)a+8)=*(int*)((IntPtr)ka+8);
rxh( (AttrValBuffer*)a );
memcpy( (void*)(*(int*)((IntPtr)a+4)),(void*)(*(int*)((IntPtr)ka+4)), (uint)((*((int*)((IntPtr)a+8))) * 4));
if ( *(int*)((IntPtr)a+24) != *(int*)((IntPtr)ka+24) ) {
rva( a, (uint)(*(int*)((IntPtr)ka+24)) );}
}

/// <summary>
/// Gets an index from ruz using the key and the fixed arguments 1 and 0. It stores that index
/// through index when the pointer is non-null, then returns rvw's element for that index.
/// </summary>
internal static unsafe tDB_AttrValElem* FindAttrValElement(AttrValMap* a, void* key, int* index)
{
int save_i=ruz( a, key , 1 , 0 );
if ( index != null ) {*(index) = save_i;}
tDB_AttrValElem* ret = rvw( (AttrValSet*)a, save_i );
return ret;
}

internal static unsafe void OnAttrValInserted(AttrValMap* a, tDB_AttrValElem* inserted, tDB_AttrValElem* position) 
{

}

internal static unsafe void OnAttrValRemoved(AttrValMap* a, tDB_AttrValElem* removed) 
{

}

internal static unsafe void OnAttrValChanged(AttrValMap* a, tDB_AttrValElem* changed) 
{

}

/// <summary>
/// Returns the address of the comparer stored at offset 28 inside the map itself.
/// </summary>
internal static unsafe KeyComparer* AttrValKeyComparer(AttrValMap* a) {KeyComparer* ret=(KeyComparer*)((IntPtr)a+28);return ret;}
/// <summary>
/// el1 and el2 point to 4-byte slots that hold element pointers. Bit 32768 of type marks descending
/// order and is cleared before type is passed on. The key of el1 is compared with el2, and the sign
/// of the result is flipped if the bit was set. For example, type 32771 becomes type 3 and a result
/// of 1 becomes -1.
/// </summary>
internal static unsafe int CompareAttrValKeys ( void* el1 , void* el2,  void* p_key_func , uint type )
{int ret;

int descending=(int)(type&32768u);
type=type&~32768u;

KeyComparer* func = (KeyComparer*)p_key_func;
void* key1 = FindAttrValValue(func, (tDB_AttrValElem*)(*((int*)(el1))), type);
int res = CompareKeyToElement(key1, el2, (void*)func, type);

ret = ( ( ( descending  == 0 ) ? +1 : -1 ) * res );

return ret;}
/// <summary>
/// Reads the element pointer from the slot el and returns FindAttrValSlot's result unchanged; only
/// CompareAttrValKeys applies the descending flag.
/// </summary>
internal static unsafe int CompareKeyToElement ( void* key , void* el,  void* p_key_func , uint type )
{int ret;
KeyComparer* func = (KeyComparer*)p_key_func;
int res = FindAttrValSlot(func, (tDB_AttrValElem*)(*((int*)(el))), key, type);
ret = res;
return ret;}
/// <summary>
/// Passes the element to yxw as a KEY_ELEM, along with the key type.
/// </summary>
internal static unsafe void* GetAttrValKey(tDB_AttrValElem* el, uint key_type) {void* ret=yxw(((KEY_ELEM*)el),key_type);return ret;}
/// <summary>
/// Resets the start of the comparer with ResetBlt and the part at offset 8 with ResetBlu, then
/// returns a for chaining.
/// </summary>
internal static unsafe KeyComparer* ResetKeyComparer(KeyComparer* a) 
{
ResetBlt( (TreeNodeBase*)a );
ResetBlu( (TreeNodeRoot*)((IntPtr)a+8) );
return a;
}

/// <summary>
/// Works like CopyArrayHolder: calls rvz on a, copies the int at offset 20, then moves the buffer,
/// which zeroes other's data pointer, count and offset-12 int.
/// </summary>
internal static unsafe void CopyAttrValSet(AttrValSet* a, AttrValSet* other) 
{
rvz(a);
*(int*)((IntPtr)a+20)=*(int*)((IntPtr)other+20);
MoveAttrValBufferFrom((AttrValBuffer*)a, (AttrValBuffer*)other);

}

internal static unsafe void SetAttrValSetCount(AttrValSet* a, int on) 
{
*(int*)((IntPtr)a+20)=on;

}

/// <summary>
/// Works like the JBtn iterator helpers, but through InitBohIter.
/// </summary>
internal static unsafe AttrValBuffer.Iter* BeginAttrValIteration(AttrValBuffer* a , AttrValBuffer.Iter* ret)
{InitBohIter( ret , a , AttrValCount(a) );return ret;}
internal static unsafe AttrValBuffer.Iter* BeginEmptyAttrValIteration(AttrValBuffer* a , AttrValBuffer.Iter* ret)
{InitBohIter( ret , a , 0 );return ret;}
/// <summary>
/// Does the same handover as MoveJBtnArrayFrom on the AttrValBuffer layout.
/// </summary>
internal static unsafe void MoveAttrValBufferFrom(AttrValBuffer* a, AttrValBuffer* other) 
{
ResetAttrValBuffer(a);
*(int*)((IntPtr)a+4)=*(int*)((IntPtr)other+4);
*(int*)((IntPtr)a+8)=*(int*)((IntPtr)other+8);
*(int*)((IntPtr)a+12)=*(int*)((IntPtr)other+12);
*(int*)((IntPtr)other+4)=0;
*(int*)((IntPtr)other+8)=0;
*(int*)((IntPtr)other+12)=0;

}

/// <summary>
/// Copies num_elems 4-byte slots to the address rwm returns, which must have room for them.
/// </summary>
internal static unsafe void AppendAttrValElements(AttrValBuffer* a, tDB_AttrValElem** src_array, int num_elems) 
{
memcpy( (void*)rwm( a, num_elems , 0 ), (void*)src_array, (uint)(num_elems * 4));

}

internal static unsafe void CopyAttrValBuffer(AttrValBuffer* a, AttrValBuffer* src_arr) 
{
ResetAttrValBuffer(a);
rwm( a, AttrValCount(src_arr) , 0 );
{{int i=0; int num=AttrValCount(src_arr);for(;i<num;++i){
*((int*)rwu( a, i )) =(*((int*)rwu( src_arr, i )));}}}

}

/// <summary>
/// Clears count times 4 bytes of data and leaves the count and the pointer unchanged.
/// </summary>
internal static unsafe void ReleaseAttrValBuffer(AttrValBuffer* a) 
{
tDB_AttrValElem** ptr = AttrValBufferData(a);
if ( ptr != null  ) {
memset( (void*)ptr , 0 , (uint)((*((int*)((IntPtr)a+8))) * 4));}

}

internal static unsafe tDB_AttrValElem** AttrValBufferData(AttrValBuffer* a) {tDB_AttrValElem** ret=((tDB_AttrValElem**)(*(int*)((IntPtr)a+4)));return ret;}
internal static unsafe tDB_AttrValElem** AttrValElementAt(AttrValBuffer* a, int ind)
{
tDB_AttrValElem** ret_ = rwu( a, ind );
return ret_;
}

/// <summary>
/// The count is zeroed before rxh runs. CopyAttrValMap calls rxh a second time after it sets a new
/// count.
/// </summary>
internal static unsafe void ResetAttrValBuffer(AttrValBuffer* a) 
{
((int*)((IntPtr)a+8))[0] =(0);

rxh(a);

}

/// <summary>
/// Calls rwx with position 0 and returns 0 in every case.
/// </summary>
internal static unsafe int AddAttrValElement(AttrValBuffer* a, tDB_AttrValElem* what)
{int ret_;
rwx( a, 0 , what );
ret_ = 0;
return ret_;}
/// <summary>
/// Returns the count minus one after rwy, the same way IndexOfJBtnElement does.
/// </summary>
internal static unsafe int IndexOfAttrValElement(AttrValBuffer* a, tDB_AttrValElem* what)
{int ret_;
rwy( a, -1 , what );
ret_ = (*(int*)((IntPtr)a+8))-1;
return ret_;}
internal static unsafe int AttrValCount(AttrValBuffer* a) {int ret=(*(int*)((IntPtr)a+8));return ret;}
/// <summary>
/// Sets the same fields as InitJBtnArray, except that offset 16 becomes 8192.
/// </summary>
internal static unsafe void InitAttrValBuffer(AttrValBuffer* a) 
{
*(int*)((IntPtr)a+8)=0;
*(int*)((IntPtr)a+12)=0;
*(int*)((IntPtr)a+4)=0;
*(int*)((IntPtr)a+16)=8192;

}

/// <summary>
/// Sizes a to src's count with rwm, copies src one slot at a time, and returns a.
/// </summary>
internal static unsafe AttrValBuffer* CloneAttrValBuffer(AttrValBuffer* a, AttrValBuffer* src)
{AttrValBuffer* ret_;

ResetAttrValBuffer(a);
int num=AttrValCount(src);
rwm( a, num , 0 );
{{int i=0; int n=num;for(;i<n;++i){
*((int*)rwu( a, i )) =(*((int*)rwu( src, i )));}}}
ret_ = a;
return ret_;
}

/// <summary>
/// Attrib entries convert to and from their node at offset 112, as AttrVal entries do.
/// </summary>
internal static unsafe tDB_AttribArray* FindAttribEntry(AttribEntryList* a, tDB_AttribArray* p) {CList2ElBs* node=yyz(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* FirstAttribEntry(AttribEntryList* a) {CList2ElBs* node=yyx(((CList2ElBs*)a));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* LastAttribEntry(AttribEntryList* a) {CList2ElBs* node=yyw(((CList2ElBs*)a));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* RootAttribEntry(AttribEntryList* a) {CList2ElBs* node=yyy(((CList2ElBs*)a));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* InsertAttribEntryBefore(AttribEntryList* a, tDB_AttribArray* p) {CList2ElBs* node=yyv(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* InsertAttribEntryAfter(AttribEntryList* a, tDB_AttribArray* p) {CList2ElBs* node=yyu(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* RemoveAttribEntry(AttribEntryList* a, tDB_AttribArray* p) {CList2ElBs* node=yyt(((CList2ElBs*)a),(p!=null)?((CList2ElBs*)((IntPtr)p+112)):((CList2ElBs*)0));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* AttribEntryAt(AttribEntryList* a, uint num) {CList2ElBs* node=yvs(((CList2ElBs*)a), num);tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* AttribEntryAtOrNext(AttribEntryList* a, uint num) {CList2ElBs* node=yvr(((CList2ElBs*)a), num);tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* FirstAttribEntryIndex(AttribEntryList* a) {CList2ElBs* node=yvs(((CList2ElBs*)a));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* LastAttribEntryIndex(AttribEntryList* a) {CList2ElBs* node=yvr(((CList2ElBs*)a));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* NextAttribEntry(AttribEntryList* a) {CList2ElBs* node=yys(((CList2ElBs*)a));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
internal static unsafe tDB_AttribArray* PreviousAttribEntry(AttribEntryList* a) {CList2ElBs* node=yyr(((CList2ElBs*)a));tDB_AttribArray* ret=(node!=null)?(tDB_AttribArray*)((IntPtr)node-112):null;return ret;}
/// <summary>
/// Passes the counter to SetAttribNodeCount, viewed as an AttribStore.
/// </summary>
internal static unsafe void SetAttribCount(AttribCounter* a, int on) {
SetAttribNodeCount( (AttribStore*)a, on );

}

/// <summary>
/// The argument is cast to AttribRoot, so this calls that overload of GetAttribCount rather than
/// itself.
/// </summary>
internal static unsafe int GetAttribCount(AttribCounter* a) {int ret_=GetAttribCount((AttribRoot*)a);return ret_;}
}
