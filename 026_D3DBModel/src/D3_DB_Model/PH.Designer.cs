using System;

[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("D3_DB_Model", "FK__PH_TO_ATT__ph_id__778AC167", "PH", global::System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(global::D3_DB_Model.PH), "PH_TO_ATTRVALS", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::D3_DB_Model.PH_TO_ATTRVALS), true)]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("D3_DB_Model", "FK_ph_to_ph_link", "PH", global::System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(global::D3_DB_Model.PH), "ph_to_ph", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::D3_DB_Model.ph_to_ph), true)]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("D3_DB_Model", "FK_ph_val_reflection_ph_id", "PH", global::System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(global::D3_DB_Model.PH), "ph_val_reflection", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::D3_DB_Model.ph_val_reflection), true)]

namespace D3_DB_Model
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="D3_DB_Model", Name="PH")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class PH : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PH object.
        /// </summary>
        /// <param name="id">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="name">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="fileName">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="duration">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="type">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="fadeIn">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="fadeOut">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="startNext">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="ph_Start">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="ph_Stop">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="cmd">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="freq">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="smplSize">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="radioID">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="remoteCmd">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="addDate">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="lastPlayTime">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="modifyDate">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="deleted">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="jM_pos">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="maxLvl">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="maxLvlOk">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="gain">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="cDTrackId">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="dDB_ID">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="cRC32">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="mood">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="activateDate">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="tEMPO_END">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="tEXTURE_END">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="startThis">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="archive">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="userModifyTime">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="readyOnAir">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="tmStamp">Es wurde noch keine Beschreibung definiert.</param>
        /// <param name="introData">Es wurde noch keine Beschreibung definiert.</param>
        public static PH CreatePH(int id, string name, string fileName, int duration, int type, int fadeIn, int fadeOut, int startNext, int ph_Start, int ph_Stop, int cmd, int freq, int smplSize, int radioID, int remoteCmd, global::System.DateTime addDate, global::System.DateTime lastPlayTime, global::System.DateTime modifyDate, int deleted, int jM_pos, float maxLvl, int maxLvlOk, float gain, int cDTrackId, int dDB_ID, int cRC32, int mood, global::System.DateTime activateDate, int tEMPO_END, int tEXTURE_END, int startThis, int archive, global::System.DateTime userModifyTime, int readyOnAir, byte[] tmStamp, global::D3_DB_Model.IntroDataType introData)
        {
            PH pH = new PH();
            pH.id = id;
            pH.Name = name;
            pH.FileName = fileName;
            pH.Duration = duration;
            pH.Type = type;
            pH.FadeIn = fadeIn;
            pH.FadeOut = fadeOut;
            pH.StartNext = startNext;
            pH.Ph_Start = ph_Start;
            pH.Ph_Stop = ph_Stop;
            pH.Cmd = cmd;
            pH.Freq = freq;
            pH.SmplSize = smplSize;
            pH.RadioID = radioID;
            pH.RemoteCmd = remoteCmd;
            pH.AddDate = addDate;
            pH.LastPlayTime = lastPlayTime;
            pH.ModifyDate = modifyDate;
            pH.Deleted = deleted;
            pH.JM_pos = jM_pos;
            pH.MaxLvl = maxLvl;
            pH.MaxLvlOk = maxLvlOk;
            pH.Gain = gain;
            pH.CDTrackId = cDTrackId;
            pH.DDB_ID = dDB_ID;
            pH.CRC32 = cRC32;
            pH.Mood = mood;
            pH.ActivateDate = activateDate;
            pH.TEMPO_END = tEMPO_END;
            pH.TEXTURE_END = tEXTURE_END;
            pH.StartThis = startThis;
            pH.Archive = archive;
            pH.UserModifyTime = userModifyTime;
            pH.ReadyOnAir = readyOnAir;
            pH.TmStamp = tmStamp;
            pH.IntroData = global::System.Data.Objects.DataClasses.StructuralObject.VerifyComplexObjectIsNotNull(introData, "IntroData");
            return pH;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    OnidChanging(value);
                    ReportPropertyChanging("id");
                    _id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("id");
                    OnidChanged();
                }
            }
        }
        private int _id;
        partial void OnidChanging(int value);
        partial void OnidChanged();
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                OnFileNameChanging(value);
                ReportPropertyChanging("FileName");
                _FileName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FileName");
                OnFileNameChanged();
            }
        }
        private string _FileName;
        partial void OnFileNameChanging(string value);
        partial void OnFileNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                OnDurationChanging(value);
                ReportPropertyChanging("Duration");
                _Duration = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Duration");
                OnDurationChanged();
            }
        }
        private int _Duration;
        partial void OnDurationChanging(int value);
        partial void OnDurationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Type
        {
            get
            {
                return _Type;
            }
            set
            {
                OnTypeChanging(value);
                ReportPropertyChanging("Type");
                _Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Type");
                OnTypeChanged();
            }
        }
        private int _Type;
        partial void OnTypeChanging(int value);
        partial void OnTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FadeIn
        {
            get
            {
                return _FadeIn;
            }
            set
            {
                OnFadeInChanging(value);
                ReportPropertyChanging("FadeIn");
                _FadeIn = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FadeIn");
                OnFadeInChanged();
            }
        }
        private int _FadeIn;
        partial void OnFadeInChanging(int value);
        partial void OnFadeInChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FadeOut
        {
            get
            {
                return _FadeOut;
            }
            set
            {
                OnFadeOutChanging(value);
                ReportPropertyChanging("FadeOut");
                _FadeOut = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FadeOut");
                OnFadeOutChanged();
            }
        }
        private int _FadeOut;
        partial void OnFadeOutChanging(int value);
        partial void OnFadeOutChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StartNext
        {
            get
            {
                return _StartNext;
            }
            set
            {
                OnStartNextChanging(value);
                ReportPropertyChanging("StartNext");
                _StartNext = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StartNext");
                OnStartNextChanged();
            }
        }
        private int _StartNext;
        partial void OnStartNextChanging(int value);
        partial void OnStartNextChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Ph_Start
        {
            get
            {
                return _Ph_Start;
            }
            set
            {
                OnPh_StartChanging(value);
                ReportPropertyChanging("Ph_Start");
                _Ph_Start = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Ph_Start");
                OnPh_StartChanged();
            }
        }
        private int _Ph_Start;
        partial void OnPh_StartChanging(int value);
        partial void OnPh_StartChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Ph_Stop
        {
            get
            {
                return _Ph_Stop;
            }
            set
            {
                OnPh_StopChanging(value);
                ReportPropertyChanging("Ph_Stop");
                _Ph_Stop = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Ph_Stop");
                OnPh_StopChanged();
            }
        }
        private int _Ph_Stop;
        partial void OnPh_StopChanging(int value);
        partial void OnPh_StopChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Cmd
        {
            get
            {
                return _Cmd;
            }
            set
            {
                OnCmdChanging(value);
                ReportPropertyChanging("Cmd");
                _Cmd = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Cmd");
                OnCmdChanged();
            }
        }
        private int _Cmd;
        partial void OnCmdChanging(int value);
        partial void OnCmdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Freq
        {
            get
            {
                return _Freq;
            }
            set
            {
                OnFreqChanging(value);
                ReportPropertyChanging("Freq");
                _Freq = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Freq");
                OnFreqChanged();
            }
        }
        private int _Freq;
        partial void OnFreqChanging(int value);
        partial void OnFreqChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SmplSize
        {
            get
            {
                return _SmplSize;
            }
            set
            {
                OnSmplSizeChanging(value);
                ReportPropertyChanging("SmplSize");
                _SmplSize = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SmplSize");
                OnSmplSizeChanged();
            }
        }
        private int _SmplSize;
        partial void OnSmplSizeChanging(int value);
        partial void OnSmplSizeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RadioID
        {
            get
            {
                return _RadioID;
            }
            set
            {
                OnRadioIDChanging(value);
                ReportPropertyChanging("RadioID");
                _RadioID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RadioID");
                OnRadioIDChanged();
            }
        }
        private int _RadioID;
        partial void OnRadioIDChanging(int value);
        partial void OnRadioIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RemoteCmd
        {
            get
            {
                return _RemoteCmd;
            }
            set
            {
                OnRemoteCmdChanging(value);
                ReportPropertyChanging("RemoteCmd");
                _RemoteCmd = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RemoteCmd");
                OnRemoteCmdChanged();
            }
        }
        private int _RemoteCmd;
        partial void OnRemoteCmdChanging(int value);
        partial void OnRemoteCmdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime AddDate
        {
            get
            {
                return _AddDate;
            }
            set
            {
                OnAddDateChanging(value);
                ReportPropertyChanging("AddDate");
                _AddDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AddDate");
                OnAddDateChanged();
            }
        }
        private global::System.DateTime _AddDate;
        partial void OnAddDateChanging(global::System.DateTime value);
        partial void OnAddDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastPlayTime
        {
            get
            {
                return _LastPlayTime;
            }
            set
            {
                OnLastPlayTimeChanging(value);
                ReportPropertyChanging("LastPlayTime");
                _LastPlayTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastPlayTime");
                OnLastPlayTimeChanged();
            }
        }
        private global::System.DateTime _LastPlayTime;
        partial void OnLastPlayTimeChanging(global::System.DateTime value);
        partial void OnLastPlayTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime ModifyDate
        {
            get
            {
                return _ModifyDate;
            }
            set
            {
                OnModifyDateChanging(value);
                ReportPropertyChanging("ModifyDate");
                _ModifyDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifyDate");
                OnModifyDateChanged();
            }
        }
        private global::System.DateTime _ModifyDate;
        partial void OnModifyDateChanging(global::System.DateTime value);
        partial void OnModifyDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                OnDeletedChanging(value);
                ReportPropertyChanging("Deleted");
                _Deleted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Deleted");
                OnDeletedChanged();
            }
        }
        private int _Deleted;
        partial void OnDeletedChanging(int value);
        partial void OnDeletedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int JM_pos
        {
            get
            {
                return _JM_pos;
            }
            set
            {
                OnJM_posChanging(value);
                ReportPropertyChanging("JM_pos");
                _JM_pos = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("JM_pos");
                OnJM_posChanged();
            }
        }
        private int _JM_pos;
        partial void OnJM_posChanging(int value);
        partial void OnJM_posChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ID_Number
        {
            get
            {
                return _ID_Number;
            }
            set
            {
                OnID_NumberChanging(value);
                ReportPropertyChanging("ID_Number");
                _ID_Number = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ID_Number");
                OnID_NumberChanged();
            }
        }
        private string _ID_Number;
        partial void OnID_NumberChanging(string value);
        partial void OnID_NumberChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string EndCode
        {
            get
            {
                return _EndCode;
            }
            set
            {
                OnEndCodeChanging(value);
                ReportPropertyChanging("EndCode");
                _EndCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EndCode");
                OnEndCodeChanged();
            }
        }
        private string _EndCode;
        partial void OnEndCodeChanging(string value);
        partial void OnEndCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstReportLine
        {
            get
            {
                return _FirstReportLine;
            }
            set
            {
                OnFirstReportLineChanging(value);
                ReportPropertyChanging("FirstReportLine");
                _FirstReportLine = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FirstReportLine");
                OnFirstReportLineChanged();
            }
        }
        private string _FirstReportLine;
        partial void OnFirstReportLineChanging(string value);
        partial void OnFirstReportLineChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LastReportLine
        {
            get
            {
                return _LastReportLine;
            }
            set
            {
                OnLastReportLineChanging(value);
                ReportPropertyChanging("LastReportLine");
                _LastReportLine = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LastReportLine");
                OnLastReportLineChanged();
            }
        }
        private string _LastReportLine;
        partial void OnLastReportLineChanging(string value);
        partial void OnLastReportLineChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public float MaxLvl
        {
            get
            {
                return _MaxLvl;
            }
            set
            {
                OnMaxLvlChanging(value);
                ReportPropertyChanging("MaxLvl");
                _MaxLvl = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxLvl");
                OnMaxLvlChanged();
            }
        }
        private float _MaxLvl;
        partial void OnMaxLvlChanging(float value);
        partial void OnMaxLvlChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxLvlOk
        {
            get
            {
                return _MaxLvlOk;
            }
            set
            {
                OnMaxLvlOkChanging(value);
                ReportPropertyChanging("MaxLvlOk");
                _MaxLvlOk = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxLvlOk");
                OnMaxLvlOkChanged();
            }
        }
        private int _MaxLvlOk;
        partial void OnMaxLvlOkChanging(int value);
        partial void OnMaxLvlOkChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public float Gain
        {
            get
            {
                return _Gain;
            }
            set
            {
                OnGainChanging(value);
                ReportPropertyChanging("Gain");
                _Gain = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Gain");
                OnGainChanged();
            }
        }
        private float _Gain;
        partial void OnGainChanging(float value);
        partial void OnGainChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CDId
        {
            get
            {
                return _CDId;
            }
            set
            {
                OnCDIdChanging(value);
                ReportPropertyChanging("CDId");
                _CDId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CDId");
                OnCDIdChanged();
            }
        }
        private string _CDId;
        partial void OnCDIdChanging(string value);
        partial void OnCDIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CDTrackId
        {
            get
            {
                return _CDTrackId;
            }
            set
            {
                OnCDTrackIdChanging(value);
                ReportPropertyChanging("CDTrackId");
                _CDTrackId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CDTrackId");
                OnCDTrackIdChanged();
            }
        }
        private int _CDTrackId;
        partial void OnCDTrackIdChanging(int value);
        partial void OnCDTrackIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Album
        {
            get
            {
                return _Album;
            }
            set
            {
                OnAlbumChanging(value);
                ReportPropertyChanging("Album");
                _Album = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Album");
                OnAlbumChanged();
            }
        }
        private string _Album;
        partial void OnAlbumChanging(string value);
        partial void OnAlbumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> SongYear
        {
            get
            {
                return _SongYear;
            }
            set
            {
                OnSongYearChanging(value);
                ReportPropertyChanging("SongYear");
                _SongYear = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SongYear");
                OnSongYearChanged();
            }
        }
        private Nullable<int> _SongYear;
        partial void OnSongYearChanging(Nullable<int> value);
        partial void OnSongYearChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<long> ModifyFT
        {
            get
            {
                return _ModifyFT;
            }
            set
            {
                OnModifyFTChanging(value);
                ReportPropertyChanging("ModifyFT");
                _ModifyFT = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifyFT");
                OnModifyFTChanged();
            }
        }
        private Nullable<long> _ModifyFT;
        partial void OnModifyFTChanging(Nullable<long> value);
        partial void OnModifyFTChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RmtList
        {
            get
            {
                return _RmtList;
            }
            set
            {
                OnRmtListChanging(value);
                ReportPropertyChanging("RmtList");
                _RmtList = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RmtList");
                OnRmtListChanged();
            }
        }
        private string _RmtList;
        partial void OnRmtListChanging(string value);
        partial void OnRmtListChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DDB_Owner
        {
            get
            {
                return _DDB_Owner;
            }
            set
            {
                OnDDB_OwnerChanging(value);
                ReportPropertyChanging("DDB_Owner");
                _DDB_Owner = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DDB_Owner");
                OnDDB_OwnerChanged();
            }
        }
        private string _DDB_Owner;
        partial void OnDDB_OwnerChanging(string value);
        partial void OnDDB_OwnerChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Version
        {
            get
            {
                return _Version;
            }
            set
            {
                OnVersionChanging(value);
                ReportPropertyChanging("Version");
                _Version = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Version");
                OnVersionChanged();
            }
        }
        private Nullable<int> _Version;
        partial void OnVersionChanging(Nullable<int> value);
        partial void OnVersionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DDB_ID
        {
            get
            {
                return _DDB_ID;
            }
            set
            {
                OnDDB_IDChanging(value);
                ReportPropertyChanging("DDB_ID");
                _DDB_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DDB_ID");
                OnDDB_IDChanged();
            }
        }
        private int _DDB_ID;
        partial void OnDDB_IDChanging(int value);
        partial void OnDDB_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CRC32
        {
            get
            {
                return _CRC32;
            }
            set
            {
                OnCRC32Changing(value);
                ReportPropertyChanging("CRC32");
                _CRC32 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CRC32");
                OnCRC32Changed();
            }
        }
        private int _CRC32;
        partial void OnCRC32Changing(int value);
        partial void OnCRC32Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> SCH_UsedCount
        {
            get
            {
                return _SCH_UsedCount;
            }
            set
            {
                OnSCH_UsedCountChanging(value);
                ReportPropertyChanging("SCH_UsedCount");
                _SCH_UsedCount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SCH_UsedCount");
                OnSCH_UsedCountChanged();
            }
        }
        private Nullable<int> _SCH_UsedCount;
        partial void OnSCH_UsedCountChanging(Nullable<int> value);
        partial void OnSCH_UsedCountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                OnCommentChanging(value);
                ReportPropertyChanging("Comment");
                _Comment = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Comment");
                OnCommentChanged();
            }
        }
        private string _Comment;
        partial void OnCommentChanging(string value);
        partial void OnCommentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> FadeInType
        {
            get
            {
                return _FadeInType;
            }
            set
            {
                OnFadeInTypeChanging(value);
                ReportPropertyChanging("FadeInType");
                _FadeInType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FadeInType");
                OnFadeInTypeChanged();
            }
        }
        private Nullable<int> _FadeInType;
        partial void OnFadeInTypeChanging(Nullable<int> value);
        partial void OnFadeInTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> FadeOutType
        {
            get
            {
                return _FadeOutType;
            }
            set
            {
                OnFadeOutTypeChanging(value);
                ReportPropertyChanging("FadeOutType");
                _FadeOutType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FadeOutType");
                OnFadeOutTypeChanged();
            }
        }
        private Nullable<int> _FadeOutType;
        partial void OnFadeOutTypeChanging(Nullable<int> value);
        partial void OnFadeOutTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Mood
        {
            get
            {
                return _Mood;
            }
            set
            {
                OnMoodChanging(value);
                ReportPropertyChanging("Mood");
                _Mood = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Mood");
                OnMoodChanged();
            }
        }
        private int _Mood;
        partial void OnMoodChanging(int value);
        partial void OnMoodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime ActivateDate
        {
            get
            {
                return _ActivateDate;
            }
            set
            {
                OnActivateDateChanging(value);
                ReportPropertyChanging("ActivateDate");
                _ActivateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ActivateDate");
                OnActivateDateChanged();
            }
        }
        private global::System.DateTime _ActivateDate;
        partial void OnActivateDateChanging(global::System.DateTime value);
        partial void OnActivateDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ENERGY
        {
            get
            {
                return _ENERGY;
            }
            set
            {
                OnENERGYChanging(value);
                ReportPropertyChanging("ENERGY");
                _ENERGY = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ENERGY");
                OnENERGYChanged();
            }
        }
        private Nullable<int> _ENERGY;
        partial void OnENERGYChanging(Nullable<int> value);
        partial void OnENERGYChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> TEMPO
        {
            get
            {
                return _TEMPO;
            }
            set
            {
                OnTEMPOChanging(value);
                ReportPropertyChanging("TEMPO");
                _TEMPO = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TEMPO");
                OnTEMPOChanged();
            }
        }
        private Nullable<int> _TEMPO;
        partial void OnTEMPOChanging(Nullable<int> value);
        partial void OnTEMPOChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> TEXTURE
        {
            get
            {
                return _TEXTURE;
            }
            set
            {
                OnTEXTUREChanging(value);
                ReportPropertyChanging("TEXTURE");
                _TEXTURE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TEXTURE");
                OnTEXTUREChanged();
            }
        }
        private Nullable<int> _TEXTURE;
        partial void OnTEXTUREChanging(Nullable<int> value);
        partial void OnTEXTUREChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TEMPO_END
        {
            get
            {
                return _TEMPO_END;
            }
            set
            {
                OnTEMPO_ENDChanging(value);
                ReportPropertyChanging("TEMPO_END");
                _TEMPO_END = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TEMPO_END");
                OnTEMPO_ENDChanged();
            }
        }
        private int _TEMPO_END;
        partial void OnTEMPO_ENDChanging(int value);
        partial void OnTEMPO_ENDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TEXTURE_END
        {
            get
            {
                return _TEXTURE_END;
            }
            set
            {
                OnTEXTURE_ENDChanging(value);
                ReportPropertyChanging("TEXTURE_END");
                _TEXTURE_END = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TEXTURE_END");
                OnTEXTURE_ENDChanged();
            }
        }
        private int _TEXTURE_END;
        partial void OnTEXTURE_ENDChanging(int value);
        partial void OnTEXTURE_ENDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StartThis
        {
            get
            {
                return _StartThis;
            }
            set
            {
                OnStartThisChanging(value);
                ReportPropertyChanging("StartThis");
                _StartThis = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StartThis");
                OnStartThisChanged();
            }
        }
        private int _StartThis;
        partial void OnStartThisChanging(int value);
        partial void OnStartThisChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Archive
        {
            get
            {
                return _Archive;
            }
            set
            {
                OnArchiveChanging(value);
                ReportPropertyChanging("Archive");
                _Archive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Archive");
                OnArchiveChanged();
            }
        }
        private int _Archive;
        partial void OnArchiveChanging(int value);
        partial void OnArchiveChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> NextPlayTime
        {
            get
            {
                return _NextPlayTime;
            }
            set
            {
                OnNextPlayTimeChanging(value);
                ReportPropertyChanging("NextPlayTime");
                _NextPlayTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NextPlayTime");
                OnNextPlayTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _NextPlayTime;
        partial void OnNextPlayTimeChanging(Nullable<global::System.DateTime> value);
        partial void OnNextPlayTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime UserModifyTime
        {
            get
            {
                return _UserModifyTime;
            }
            set
            {
                OnUserModifyTimeChanging(value);
                ReportPropertyChanging("UserModifyTime");
                _UserModifyTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserModifyTime");
                OnUserModifyTimeChanged();
            }
        }
        private global::System.DateTime _UserModifyTime;
        partial void OnUserModifyTimeChanging(global::System.DateTime value);
        partial void OnUserModifyTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] DayRestrictions
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_DayRestrictions);
            }
            set
            {
                OnDayRestrictionsChanging(value);
                ReportPropertyChanging("DayRestrictions");
                _DayRestrictions = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DayRestrictions");
                OnDayRestrictionsChanged();
            }
        }
        private byte[] _DayRestrictions;
        partial void OnDayRestrictionsChanging(byte[] value);
        partial void OnDayRestrictionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ReadyOnAir
        {
            get
            {
                return _ReadyOnAir;
            }
            set
            {
                OnReadyOnAirChanging(value);
                ReportPropertyChanging("ReadyOnAir");
                _ReadyOnAir = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ReadyOnAir");
                OnReadyOnAirChanged();
            }
        }
        private int _ReadyOnAir;
        partial void OnReadyOnAirChanging(int value);
        partial void OnReadyOnAirChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Headline
        {
            get
            {
                return _Headline;
            }
            set
            {
                OnHeadlineChanging(value);
                ReportPropertyChanging("Headline");
                _Headline = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Headline");
                OnHeadlineChanged();
            }
        }
        private string _Headline;
        partial void OnHeadlineChanging(string value);
        partial void OnHeadlineChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> CasseteStartFPS
        {
            get
            {
                return _CasseteStartFPS;
            }
            set
            {
                OnCasseteStartFPSChanging(value);
                ReportPropertyChanging("CasseteStartFPS");
                _CasseteStartFPS = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CasseteStartFPS");
                OnCasseteStartFPSChanged();
            }
        }
        private Nullable<int> _CasseteStartFPS;
        partial void OnCasseteStartFPSChanging(Nullable<int> value);
        partial void OnCasseteStartFPSChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> CasseteLengthFPS
        {
            get
            {
                return _CasseteLengthFPS;
            }
            set
            {
                OnCasseteLengthFPSChanging(value);
                ReportPropertyChanging("CasseteLengthFPS");
                _CasseteLengthFPS = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CasseteLengthFPS");
                OnCasseteLengthFPSChanged();
            }
        }
        private Nullable<int> _CasseteLengthFPS;
        partial void OnCasseteLengthFPSChanging(Nullable<int> value);
        partial void OnCasseteLengthFPSChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BackupTapeName
        {
            get
            {
                return _BackupTapeName;
            }
            set
            {
                OnBackupTapeNameChanging(value);
                ReportPropertyChanging("BackupTapeName");
                _BackupTapeName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("BackupTapeName");
                OnBackupTapeNameChanged();
            }
        }
        private string _BackupTapeName;
        partial void OnBackupTapeNameChanging(string value);
        partial void OnBackupTapeNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> BackupTimeCode
        {
            get
            {
                return _BackupTimeCode;
            }
            set
            {
                OnBackupTimeCodeChanging(value);
                ReportPropertyChanging("BackupTimeCode");
                _BackupTimeCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BackupTimeCode");
                OnBackupTimeCodeChanged();
            }
        }
        private Nullable<int> _BackupTimeCode;
        partial void OnBackupTimeCodeChanging(Nullable<int> value);
        partial void OnBackupTimeCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> KeyFrame
        {
            get
            {
                return _KeyFrame;
            }
            set
            {
                OnKeyFrameChanging(value);
                ReportPropertyChanging("KeyFrame");
                _KeyFrame = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KeyFrame");
                OnKeyFrameChanged();
            }
        }
        private Nullable<int> _KeyFrame;
        partial void OnKeyFrameChanging(Nullable<int> value);
        partial void OnKeyFrameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] KeyIcon
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_KeyIcon);
            }
            set
            {
                OnKeyIconChanging(value);
                ReportPropertyChanging("KeyIcon");
                _KeyIcon = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KeyIcon");
                OnKeyIconChanged();
            }
        }
        private byte[] _KeyIcon;
        partial void OnKeyIconChanging(byte[] value);
        partial void OnKeyIconChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] TmStamp
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_TmStamp);
            }
            set
            {
                OnTmStampChanging(value);
                ReportPropertyChanging("TmStamp");
                _TmStamp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TmStamp");
                OnTmStampChanged();
            }
        }
        private byte[] _TmStamp;
        partial void OnTmStampChanging(byte[] value);
        partial void OnTmStampChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> BackupLength
        {
            get
            {
                return _BackupLength;
            }
            set
            {
                OnBackupLengthChanging(value);
                ReportPropertyChanging("BackupLength");
                _BackupLength = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BackupLength");
                OnBackupLengthChanged();
            }
        }
        private Nullable<int> _BackupLength;
        partial void OnBackupLengthChanging(Nullable<int> value);
        partial void OnBackupLengthChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ProtyagFirst
        {
            get
            {
                return _ProtyagFirst;
            }
            set
            {
                OnProtyagFirstChanging(value);
                ReportPropertyChanging("ProtyagFirst");
                _ProtyagFirst = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ProtyagFirst");
                OnProtyagFirstChanged();
            }
        }
        private Nullable<int> _ProtyagFirst;
        partial void OnProtyagFirstChanging(Nullable<int> value);
        partial void OnProtyagFirstChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ProtyagLast
        {
            get
            {
                return _ProtyagLast;
            }
            set
            {
                OnProtyagLastChanging(value);
                ReportPropertyChanging("ProtyagLast");
                _ProtyagLast = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ProtyagLast");
                OnProtyagLastChanged();
            }
        }
        private Nullable<int> _ProtyagLast;
        partial void OnProtyagLastChanging(Nullable<int> value);
        partial void OnProtyagLastChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> LeftRightCh
        {
            get
            {
                return _LeftRightCh;
            }
            set
            {
                OnLeftRightChChanging(value);
                ReportPropertyChanging("LeftRightCh");
                _LeftRightCh = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LeftRightCh");
                OnLeftRightChChanged();
            }
        }
        private Nullable<int> _LeftRightCh;
        partial void OnLeftRightChChanging(Nullable<int> value);
        partial void OnLeftRightChChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LcCode
        {
            get
            {
                return _LcCode;
            }
            set
            {
                OnLcCodeChanging(value);
                ReportPropertyChanging("LcCode");
                _LcCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LcCode");
                OnLcCodeChanged();
            }
        }
        private string _LcCode;
        partial void OnLcCodeChanging(string value);
        partial void OnLcCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Publisher
        {
            get
            {
                return _Publisher;
            }
            set
            {
                OnPublisherChanging(value);
                ReportPropertyChanging("Publisher");
                _Publisher = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Publisher");
                OnPublisherChanged();
            }
        }
        private string _Publisher;
        partial void OnPublisherChanging(string value);
        partial void OnPublisherChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Rds
        {
            get
            {
                return _Rds;
            }
            set
            {
                OnRdsChanging(value);
                ReportPropertyChanging("Rds");
                _Rds = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Rds");
                OnRdsChanged();
            }
        }
        private string _Rds;
        partial void OnRdsChanging(string value);
        partial void OnRdsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Cmd2
        {
            get
            {
                return _Cmd2;
            }
            set
            {
                OnCmd2Changing(value);
                ReportPropertyChanging("Cmd2");
                _Cmd2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Cmd2");
                OnCmd2Changed();
            }
        }
        private Nullable<int> _Cmd2;
        partial void OnCmd2Changing(Nullable<int> value);
        partial void OnCmd2Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> TextSizeMs
        {
            get
            {
                return _TextSizeMs;
            }
            set
            {
                OnTextSizeMsChanging(value);
                ReportPropertyChanging("TextSizeMs");
                _TextSizeMs = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TextSizeMs");
                OnTextSizeMsChanged();
            }
        }
        private Nullable<int> _TextSizeMs;
        partial void OnTextSizeMsChanging(Nullable<int> value);
        partial void OnTextSizeMsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> PhonoType
        {
            get
            {
                return _PhonoType;
            }
            set
            {
                OnPhonoTypeChanging(value);
                ReportPropertyChanging("PhonoType");
                _PhonoType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PhonoType");
                OnPhonoTypeChanged();
            }
        }
        private Nullable<int> _PhonoType;
        partial void OnPhonoTypeChanging(Nullable<int> value);
        partial void OnPhonoTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OwnerName
        {
            get
            {
                return _OwnerName;
            }
            set
            {
                OnOwnerNameChanging(value);
                ReportPropertyChanging("OwnerName");
                _OwnerName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("OwnerName");
                OnOwnerNameChanged();
            }
        }
        private string _OwnerName;
        partial void OnOwnerNameChanging(string value);
        partial void OnOwnerNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<long> DdbTmStamp
        {
            get
            {
                return _DdbTmStamp;
            }
            set
            {
                OnDdbTmStampChanging(value);
                ReportPropertyChanging("DdbTmStamp");
                _DdbTmStamp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DdbTmStamp");
                OnDdbTmStampChanged();
            }
        }
        private Nullable<long> _DdbTmStamp;
        partial void OnDdbTmStampChanging(Nullable<long> value);
        partial void OnDdbTmStampChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string nc_root
        {
            get
            {
                return _nc_root;
            }
            set
            {
                Onnc_rootChanging(value);
                ReportPropertyChanging("nc_root");
                _nc_root = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("nc_root");
                Onnc_rootChanged();
            }
        }
        private string _nc_root;
        partial void Onnc_rootChanging(string value);
        partial void Onnc_rootChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string nc_root_md5
        {
            get
            {
                return _nc_root_md5;
            }
            set
            {
                Onnc_root_md5Changing(value);
                ReportPropertyChanging("nc_root_md5");
                _nc_root_md5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("nc_root_md5");
                Onnc_root_md5Changed();
            }
        }
        private string _nc_root_md5;
        partial void Onnc_root_md5Changing(string value);
        partial void Onnc_root_md5Changed();
    
        #endregion

        #region Complex Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmComplexPropertyAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.Xml.Serialization.XmlElement(IsNullable=true)]
        [global::System.Xml.Serialization.SoapElement(IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::D3_DB_Model.IntroDataType IntroData
        {
            get
            {
                _IntroData = GetValidValue(_IntroData, "IntroData", false, _IntroDataInitialized);
                _IntroDataInitialized = true;
                return _IntroData;
            }
            set
            {
                OnIntroDataChanging(value);
                ReportPropertyChanging("IntroData");
                _IntroData = SetValidValue(_IntroData, value, "IntroData");
                _IntroDataInitialized = true;
                ReportPropertyChanged("IntroData");
                OnIntroDataChanged();
            }
        }
        private global::D3_DB_Model.IntroDataType _IntroData;
        private bool _IntroDataInitialized;
        partial void OnIntroDataChanging(global::D3_DB_Model.IntroDataType value);
        partial void OnIntroDataChanged();
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK__PH_TO_ATT__ph_id__778AC167", "PH_TO_ATTRVALS")]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::D3_DB_Model.PH_TO_ATTRVALS> PH_TO_ATTRVALS
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::D3_DB_Model.PH_TO_ATTRVALS>("D3_DB_Model.FK__PH_TO_ATT__ph_id__778AC167", "PH_TO_ATTRVALS");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::D3_DB_Model.PH_TO_ATTRVALS>("D3_DB_Model.FK__PH_TO_ATT__ph_id__778AC167", "PH_TO_ATTRVALS", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK_ph_to_ph_link", "ph_to_ph")]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::D3_DB_Model.ph_to_ph> ph_to_ph_link
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::D3_DB_Model.ph_to_ph>("D3_DB_Model.FK_ph_to_ph_link", "ph_to_ph");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::D3_DB_Model.ph_to_ph>("D3_DB_Model.FK_ph_to_ph_link", "ph_to_ph", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK_ph_val_reflection_ph_id", "ph_val_reflection")]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::D3_DB_Model.ph_val_reflection> ph_val_reflection
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::D3_DB_Model.ph_val_reflection>("D3_DB_Model.FK_ph_val_reflection_ph_id", "ph_val_reflection");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::D3_DB_Model.ph_val_reflection>("D3_DB_Model.FK_ph_val_reflection_ph_id", "ph_val_reflection", value);
                }
            }
        }

        #endregion

    }
    
    #endregion

}
