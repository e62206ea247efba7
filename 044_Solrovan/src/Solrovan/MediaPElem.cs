/*
 * Exposes one native P_ELEM media element as IMediaElem. Most properties read or write struct
 * fields directly; others go through Module1 helpers after casting the same pointer to FONO_INFO
 * or FONO_LABEL_INFO. String getters copy native buffers into new managed strings, and attribute
 * lists are built by walking native linked nodes into Attribute or AttributeValue objects. Most
 * native reads end with GC.KeepAlive(this), so the wrapper and its finalizer stay alive until the
 * pointer is no longer used. Cloning, import, saving and file-info loading hand the pointer to
 * Module1, and disposal chains into NcNodeVC.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using NativeText;
namespace Solrovan
{
/*----------------------------------------------------------------------------*/

 internal partial class MediaPElem : NcNodeVC, IMediaElem
 {
  /// <summary>
  /// Every member reads or writes through this pointer. DynamicData is the only member that tests
  /// it for null first.
  /// </summary>
  private unsafe P_ELEM* PElem;
  private bool Destroy;
  /*--------------------------------------------------------------------------*/
  internal unsafe P_ELEM*              GetPElem(){return PElem;}

  /*--------------------------------------------------------------------------*/
  internal unsafe void ToManagedAttribVal(PH_ATTRIB_VAL* src, AttributeValue dst)
  {
   // Copies the name, database id, position and order of one native value node into a
   // caller-supplied AttributeValue; dst is written without a null check.
   dst.Name=new string(Module1.GetCharBufferChars((AtlStringCharBuffer*)Module1.GetAttribValueNameW(src)));
   dst.DbId=Module1.GetAttribId(src);
   dst.JMPosition=Module1.GetAttribPosition(src);
   dst.SchOrder=Module1.GetAttribOrder(src);
   GC.KeepAlive(this);
  }

  public virtual unsafe MediaType      Type        {set{PElem->TYPE_MEDIA=(int)value;}}
  /// <summary>
  /// The native field is an int, so under default unchecked conversion the casts wrap: a stored -1
  /// reads as 4294967295, and a value above int.MaxValue is stored as a negative number; the other
  /// uint properties over int fields behave the same way.
  /// </summary>
  public virtual unsafe uint           DbId        {get{return (uint)PElem->ID_SQL;}set{PElem->ID_SQL=(int)value;}}
  public virtual unsafe long           ModifyFT    {get{return PElem->MODIFY_FT;}set{PElem->MODIFY_FT=value;}}
  public virtual unsafe uint           SamplingFrequency  {get {uint val=Module1.GetSamplingFrequency((FONO_LABEL_INFO*)PElem);GC.KeepAlive(this);return val;}}
  public virtual unsafe string         Name         {get {string val=new string(Module1.GetCharBufferChars((AtlStringCharBuffer*)Module1.GetTitleW(&PElem->FONOSTR)));GC.KeepAlive(this); return val;}}
  public virtual unsafe string         Comment      {get {string val=new string(Module1.GetCharBufferChars((AtlStringCharBuffer*)Module1.GetCommentW(&PElem->FONOSTR)));GC.KeepAlive(this); return val;}}
  public virtual unsafe string         FileName     {get {string val=new string(Module1.GetCharBufferChars((AtlStringCharBuffer*)Module1.GetFileNameW((FONO_INFO*)PElem)));GC.KeepAlive(this); return val;}}
  public virtual unsafe string         IdNumber     {get {string val=new string(Module1.GetStringBufferChars(&PElem->NID.IDNUM));GC.KeepAlive(this); return val;}}
  public virtual unsafe uint           IdInScheduleBlock  {get {uint val=(uint)(PElem->N_PLAN_SHED);return val;}}
  public virtual unsafe PhonoTypes     PhonoType    {set{Module1.SetPhonoType((FONO_INFO*)PElem,(uint)value);GC.KeepAlive(this);}}

  public virtual unsafe uint           RemoteCmd  {get{return (uint)PElem->REMOTE_CMD;}set{PElem->REMOTE_CMD=(int)value;}}
  public virtual unsafe string         DecroId      {get {string val=new string(Module1.GetCharBufferChars(&PElem->NDECRO_ID));GC.KeepAlive(this); return val;}}
  public virtual unsafe TypeCmd        Cmd          {set{PElem->CMD=(int)value;}}
  public virtual unsafe TypeCmd2       Cmd2         {set{PElem->CMD2=(int)value;}}
  public virtual unsafe float          MaxLvl       {get{return PElem->MAX_LVL;}set{PElem->MAX_LVL=value;}}
  /// <summary>
  /// Any nonzero native flag reads as true; writing stores exactly 1 or 0.
  /// </summary>
  public virtual unsafe bool           MaxLvlOk     {get{return PElem->MAX_LVL_OK==0?false:true;}set{PElem->MAX_LVL_OK=value?1:0;}}
  public virtual unsafe float          Gain         {get{float val=Module1.GetGain((FONO_INFO*)PElem);GC.KeepAlive(this); return val;}set{Module1.SetGain((FONO_INFO*)PElem,value);GC.KeepAlive(this);}}
  public virtual unsafe float          Loudness     {get{return PElem->ANDNOVA_LOUDNESS;}set{PElem->ANDNOVA_LOUDNESS=value;}}
  public virtual unsafe uint           RadioID      {get{return (uint)PElem->RADIO_ID;}set{PElem->RADIO_ID=(int)value;}}
  public virtual unsafe string         Rds          {get {string val=new string(Module1.GetStringBufferChars(&PElem->RDS));GC.KeepAlive(this); return val;}}
  public virtual unsafe string         LcCode       {get {string val=new string(Module1.GetStringBufferChars(&PElem->LC_CODE));GC.KeepAlive(this); return val;}}
  public virtual unsafe string         Publisher    {get {string val=new string(Module1.GetStringBufferChars(&PElem->PUBLISHER));GC.KeepAlive(this); return val;}}
  public virtual unsafe string         CDId         {get {string val=new string(Module1.GetStringBufferChars(&PElem->CD_ID));GC.KeepAlive(this); return val;}}  
  public virtual unsafe uint           CDTrackId    {get {return (uint)PElem->CD_TRACK_ID;}set{PElem->CD_TRACK_ID=(int)value;}}
  public virtual unsafe string         FullMediaId  {get {string val=new string(Module1.GetFullMediaId((FONO_INFO*)PElem));GC.KeepAlive(this); return val;}}    

  public virtual unsafe uint           DDB_ID       {get{return (uint)PElem->DDB_ID;}set{PElem->DDB_ID=(int)value;}}
  public virtual unsafe long           DdbTmStamp   {get{return PElem->DDB_TMSTAMP;}set{PElem->DDB_TMSTAMP=value;}}
  public virtual unsafe string         DDB_Owner    {get {string val=new string(Module1.GetStringBufferChars(&PElem->DDB_OWNER));GC.KeepAlive(this); return val;}}
  public virtual unsafe string         OwnerName    {get {string val=new string(Module1.GetStringBufferChars(&PElem->OWNER_NAME));GC.KeepAlive(this); return val;}}

  public virtual unsafe Mood           Mood         {set{PElem->MOOD=(int)value;}}
  public virtual unsafe int            Energy       {get{return PElem->ENERGY;}set{PElem->ENERGY=value;}}
  public virtual unsafe Tempo          TempoStart   {set{PElem->TEMPO_START=(int)value;}}
  public virtual unsafe Tempo          TempoEnd     {set{PElem->TEMPO_END=(int)value;}}
  public virtual unsafe int            TextureStart {get{return PElem->TEXTURE_START;}set{PElem->TEXTURE_START=value;}}
  public virtual unsafe int            TextureEnd   {get{return PElem->TEXTURE_END;}set{PElem->TEXTURE_END=value;}}
  /// <summary>
  /// Reading and writing go through separate Module1 helpers on the FONO_LABEL_INFO view of the
  /// element.
  /// </summary>
  public virtual unsafe int            FadeIn       {get{int val=Module1.GetLabelValue68((FONO_LABEL_INFO*)PElem);GC.KeepAlive(this);return val;}set{Module1.SetFadeInTime((FONO_LABEL_INFO*)PElem,value);GC.KeepAlive(this);}}
  public virtual unsafe int            FadeOut      {get{int val=Module1.GetLabelValue48((FONO_LABEL_INFO*)PElem);GC.KeepAlive(this);return val;}set{Module1.SetFadeOutTime((FONO_LABEL_INFO*)PElem,value);GC.KeepAlive(this);}}
  public virtual unsafe int            StartNext    {get{int val=Module1.GetLabelStart((FONO_LABEL_INFO*)PElem);GC.KeepAlive(this);return val;}set{Module1.SetLabelStart((FONO_LABEL_INFO*)PElem,value,0);GC.KeepAlive(this);}}
  public virtual unsafe int            StartThis    {get{int val=Module1.GetLabelTimeOffset((FONO_LABEL_INFO*)PElem);GC.KeepAlive(this);return val;}set{Module1.SetLabelPosition((FONO_LABEL_INFO*)PElem,value);GC.KeepAlive(this);}}
  public virtual unsafe int            StartTime    {get{return PElem->START_TIME;}set{PElem->START_TIME=value;}}
  public virtual unsafe int            PlanStartTime{get{return PElem->N_START_PLAN;}set{PElem->N_START_PLAN=value;}}
  public virtual unsafe int            PlanSize     {get{int val=Module1.GetPlanSize((FONO_INFO*)PElem);GC.KeepAlive(this);return val;}set{Module1.SetPlanSize((FONO_INFO*)PElem,value);GC.KeepAlive(this);}}
  public virtual unsafe int            RealSize     {get{int val=Module1.GetRealSize((FONO_INFO*)PElem);GC.KeepAlive(this);return val;}}
  public virtual unsafe int            Runtime      {get{int val=Module1.GetRuntime((FONO_INFO*)PElem);GC.KeepAlive(this);return val;}}
  public virtual unsafe double         BPM          {get {double val=Module1.GetBpm(PElem);GC.KeepAlive(this); return val;}set{Module1.SetBpm(PElem,value);GC.KeepAlive(this);}}

  /// <summary>
  /// Returns null when NullableIsEmpty reports nonzero; otherwise returns the stored value cast to
  /// int.
  /// </summary>
  public virtual unsafe int?            Version  {get{ if(Module1.NullableIsEmpty(&PElem->VERSION)!=0){GC.KeepAlive(this);int? empty=null;return empty;}else {int? version=(int)Module1.NullableGetValue(&PElem->VERSION);GC.KeepAlive(this);return version;}}}


  /// <summary>
  /// Walks the value chain of one native attribute, converting each node with ToManagedAttribVal
  /// and stepping with PhAttributeValueNodeEnd. It returns null, not an empty list, when attrib is
  /// null or has no first value, so Category, Artist, Author and GetAttibuteValues can all return
  /// null.
  /// </summary>
  protected unsafe List<AttributeValue>    GetAttribValues(PH_ATTRIB* attrib)
   {
    PH_ATTRIB_VAL* attrib_val=null;
    AttributeValue value=null;
    List<AttributeValue> val=null;
    if((attrib!=null) && (Module1.GetFirstAttribValue(attrib)!=null))
     {
      val=new List<AttributeValue>();
      attrib_val=Module1.GetFirstAttribValue(attrib);
      while(attrib_val!=null)
       {
        value=new AttributeValue();
        ToManagedAttribVal(attrib_val,value);
        val.Add(value);
        // Steps to the next node; the loop ends when the helper returns null.
        attrib_val=Module1.PhAttributeValueNodeEnd((NativeBlockAnt*)attrib_val);
       }
      GC.KeepAlive(this);
      }else {GC.KeepAlive(this);val=null;}
    return val;
   }

  /// <summary>
  /// The getter reads the category attribute of FONOSTR. The setter instead builds an Attribute
  /// with a fixed id and passes the list to SetAttribValues, the same path SetAttibuteValues uses.
  /// </summary>
  public virtual unsafe List<AttributeValue>          Category{get{List<AttributeValue> val=GetAttribValues(Module1.GetCategoryAttrib(&PElem->FONOSTR));GC.KeepAlive(this);return val;}set{SetAttribValues(new Attribute(1),value);}}
  public virtual unsafe List<AttributeValue>          Artist  {get{List<AttributeValue> val=GetAttribValues(Module1.GetArtistAttrib(&PElem->FONOSTR));GC.KeepAlive(this);return val;}set{SetAttribValues(new Attribute(2),value);}}
  public virtual unsafe List<AttributeValue>          Author{get{List<AttributeValue> val=GetAttribValues(Module1.GetAuthorAttrib(&PElem->FONOSTR));GC.KeepAlive(this);return val;}set{SetAttribValues(new Attribute(3),value);}}

  /// <summary>
  /// Always returns a list, which is empty when the attribute set has no nodes. The walk starts at
  /// the node PhAttributeLast returns and follows PhAttributeNodeEnd, so list order follows that
  /// native chain; each entry carries DB_ID and the native name.
  /// </summary>
  public virtual unsafe List<Attribute>               GetAttibutes()
   {
    PH_ATTRIB* attrib=null;
    Attribute  attribute=null;
    List<Attribute> val=null;
    val=new List<Attribute>();
    attrib=Module1.PhAttributeLast((NativeBlockAnw*)&PElem->ATRIBS_SET);
    while(attrib!=null)
     {
      attribute=new Attribute((uint)attrib->DB_ID);
      attribute.Name=new string(Module1.GetCharBufferChars((AtlStringCharBuffer*)Module1.GetAttribNameW(attrib)));
      val.Add(attribute);
      attrib=Module1.PhAttributeNodeEnd((NativeBlockAnu*)attrib);
     }
    GC.KeepAlive(this);
    return val;
   }

  /// <summary>
  /// Looks the attribute up by DbId in the element's set. Yields null when nothing is found or the
  /// attribute has no values, and throws NullReferenceException if attrib is null.
  /// </summary>
  public virtual unsafe List<AttributeValue>         GetAttibuteValues(Attribute attrib)
   {
    PH_ATTRIBS* attribs=&PElem->ATRIBS_SET;
    List<AttributeValue> val=GetAttribValues(Module1.FindAttrib(attribs,attrib.DbId));
    GC.KeepAlive(this);
    return val;
   }

  public virtual void SetAttibuteValues(Attribute attribute, List<AttributeValue> attib_values)
                                  {
                                   SetAttribValues(attribute,attib_values);
                                  }

  public virtual unsafe Markup         CurrentMarkup{get {Markup val=Module1.BuildMarkupFromFono((FONO_INFO*)PElem);GC.KeepAlive(this);return val;}}

  /// <summary>
  /// Maps the flat TIME_RESTRICT array to seven rows of 24 flags at index day*24+hour; for example,
  /// day 2, hour 5 is element 53. Each read builds a fresh array, so edits to it reach the element
  /// only when the array is assigned back.
  /// </summary>
  public virtual unsafe bool[][]        DayTimeRestriction
                                  {
                                   get
                                    {
                                     bool[][] val=null;bool[] week=null;
                                     val=new bool[7][];
                                     for(int i=0;i<7;i++)
                                      {
                                       week=new bool[24];
                                       val[i]=week;
                                       for(int j=0;j<24;j++){week[j]=PElem->TIME_RESTRICT[i*24+j]!=0?true:false;}
                                      }
                                    return val;
                                   }
                                   set
                                   {
                                   // Indexes value[i][j] without checks, so value needs at least 7
                                   // rows of at least 24 entries; otherwise an exception is thrown
                                   // and the entries already written stay written.
                                   for(int i=0;i<7;i++)for(int j=0;j<24;j++)PElem->TIME_RESTRICT[i*24+j]=(sbyte)(value[i][j]==true?1:0);
                                  }
  }
  /// <summary>
  /// Each read copies RLIM into a new RotationDateLimit. Setting copies both dates back and stores
  /// the year flag as 1 or 0, so later edits to a returned object do not change the element.
  /// </summary>
  public virtual unsafe RotationDateLimit RotationLimit{get{RotationDateLimit val=null;val=new RotationDateLimit(); val.DateAllow=PElem->RLIM.BEGIN;val.DateDisable=PElem->RLIM.END;val.UseYear=PElem->RLIM.YEAR!=0?true:false;GC.KeepAlive(this);return val;}set{int year_flg=0;long date=value.DateAllow;PElem->RLIM.BEGIN=date;date=value.DateDisable;PElem->RLIM.END=date;year_flg=value.UseYear==true?1:0;PElem->RLIM.YEAR=(byte)year_flg;GC.KeepAlive(this);}}
  /// <summary>
  /// Tests the time against whatever range the RotationLimit setter last stored in RLIM.
  /// </summary>
  public virtual unsafe bool          IsInRotation(long time){bool val=Module1.IsInRotationLimit(&PElem->RLIM,time);GC.KeepAlive(this);return val;}

  /*IDisposible=============================================================*/
  
  public virtual unsafe              object Clone()
   {
    // Wraps a native copy of the element in a new MediaPElem, passing true to the constructor.
    MediaPElem val=new MediaPElem(Module1.CloneElement(PElem),true);GC.KeepAlive(this);return val;
   }
  /*-----------------------------------------------------------------------*/
  public virtual unsafe bool         LoadFileInfo(){int val=Module1.LoadElementFileInfo(PElem,0,0,1,1,0,false)!=0?1:0;GC.KeepAlive(this);return val!=0;}

  public virtual unsafe void         SaveTo(IValueContainer dst, Solrovan.ISerializeOptions options)
  {
   Module1.SaveElementTo(PElem,dst,options);GC.KeepAlive(this);
  }
  public virtual unsafe void         ImportFrom(IMediaElem mediaElem, bool audio_marks)
  {
  MediaPElem ma=null;
  // The cast throws InvalidCastException for any IMediaElem that is not a MediaPElem, and a null
  // argument fails at ma.GetPElem().
  ma=(MediaPElem)mediaElem;
  Module1.ImportElement(PElem,ma.GetPElem(),audio_marks);GC.KeepAlive(this);
  }
  /// <summary>
  /// Returns null when there is no native element. Otherwise it converts the native dynamic data to
  /// an object and casts it, which throws InvalidCastException if the result is not an
  /// IExtPropertyContainer.
  /// </summary>
  public virtual unsafe Solrovan.ExtProperty.IExtPropertyContainer       DynamicData{get{if(PElem==null)return null; else {Solrovan.ExtProperty.IExtPropertyContainer val=(Solrovan.ExtProperty.IExtPropertyContainer)Module1.ValueToObject(Module1.GetDynamicData(PElem));GC.KeepAlive(this);return val;}}}
  /*IDisposible=============================================================*/  
  [HandleProcessCorruptedStateExceptions]protected override void Dispose(bool Destr)
  {
   // Same order as in EventImpl: this class's cleanup first, then NcNodeVC's in finally, so the
   // base still cleans up if this class's cleanup throws.
   if(Destr==true)
    {
     try{DisposeFromManaged();}
     finally{base.Dispose(true);}
    }
   else
    {
     try{DisposeFromUnmanaged();}
     finally{base.Dispose(false);}
    }
  }

 }
//----------------------------------------------------------------------------
}
