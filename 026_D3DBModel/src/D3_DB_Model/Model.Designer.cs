namespace D3_DB_Model {
    using System;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="D3_DB_Model", Name="ATTRIB_VALS")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ATTRIB_VALS : EntityObject {
        /// <summary>
        /// Create a new ATTRIB_VALS object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        /// <param name="attr_id">Initial value of the attr_id property.</param>
        /// <param name="deleted">Initial value of the Deleted property.</param>
        /// <param name="modifyDate">Initial value of the ModifyDate property.</param>
        /// <param name="radioID">Initial value of the RadioID property.</param>
        /// <param name="fILE_PATH">Initial value of the FILE_PATH property.</param>
        /// <param name="jM_pos">Initial value of the JM_pos property.</param>
        /// <param name="dDB_Allowed">Initial value of the DDB_Allowed property.</param>
        /// <param name="dDB_ID">Initial value of the DDB_ID property.</param>
        /// <param name="color">Initial value of the Color property.</param>
        /// <param name="activateDate">Initial value of the ActivateDate property.</param>
        /// <param name="tmStamp">Initial value of the TmStamp property.</param>
        public static ATTRIB_VALS CreateATTRIB_VALS(int id, string name, int type, int attr_id, int deleted, global::System.DateTime modifyDate, int radioID, string fILE_PATH, int jM_pos, int dDB_Allowed, int dDB_ID, int color, global::System.DateTime activateDate, byte[] tmStamp) {
            ATTRIB_VALS aTTRIB_VALS = new ATTRIB_VALS();
            aTTRIB_VALS.id = id;
            aTTRIB_VALS.Name = name;
            aTTRIB_VALS.Type = type;
            aTTRIB_VALS.attr_id = attr_id;
            aTTRIB_VALS.Deleted = deleted;
            aTTRIB_VALS.ModifyDate = modifyDate;
            aTTRIB_VALS.RadioID = radioID;
            aTTRIB_VALS.FILE_PATH = fILE_PATH;
            aTTRIB_VALS.JM_pos = jM_pos;
            aTTRIB_VALS.DDB_Allowed = dDB_Allowed;
            aTTRIB_VALS.DDB_ID = dDB_ID;
            aTTRIB_VALS.Color = color;
            aTTRIB_VALS.ActivateDate = activateDate;
            aTTRIB_VALS.TmStamp = tmStamp;
            return aTTRIB_VALS;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int id {
            get {
                return this._id;
            }
            set {
                if ((this._id != value)) {
                    this.OnidChanging(value);
                    this.ReportPropertyChanging("id");
                    this._id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("id");
                    this.OnidChanged();
                }
            }
        }
        private int _id;
        partial void OnidChanging(int value);
        partial void OnidChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return this._Name;
            }
            set {
                this.OnNameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Type {
            get {
                return this._Type;
            }
            set {
                this.OnTypeChanging(value);
                this.ReportPropertyChanging("Type");
                this._Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Type");
                this.OnTypeChanged();
            }
        }
        private int _Type;
        partial void OnTypeChanging(int value);
        partial void OnTypeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int attr_id {
            get {
                return this._attr_id;
            }
            set {
                this.Onattr_idChanging(value);
                this.ReportPropertyChanging("attr_id");
                this._attr_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("attr_id");
                this.Onattr_idChanged();
            }
        }
        private int _attr_id;
        partial void Onattr_idChanging(int value);
        partial void Onattr_idChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Deleted {
            get {
                return this._Deleted;
            }
            set {
                this.OnDeletedChanging(value);
                this.ReportPropertyChanging("Deleted");
                this._Deleted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Deleted");
                this.OnDeletedChanged();
            }
        }
        private int _Deleted;
        partial void OnDeletedChanging(int value);
        partial void OnDeletedChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime ModifyDate {
            get {
                return this._ModifyDate;
            }
            set {
                this.OnModifyDateChanging(value);
                this.ReportPropertyChanging("ModifyDate");
                this._ModifyDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ModifyDate");
                this.OnModifyDateChanged();
            }
        }
        private global::System.DateTime _ModifyDate;
        partial void OnModifyDateChanging(global::System.DateTime value);
        partial void OnModifyDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int RadioID {
            get {
                return this._RadioID;
            }
            set {
                this.OnRadioIDChanging(value);
                this.ReportPropertyChanging("RadioID");
                this._RadioID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("RadioID");
                this.OnRadioIDChanged();
            }
        }
        private int _RadioID;
        partial void OnRadioIDChanging(int value);
        partial void OnRadioIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string FILE_PATH {
            get {
                return this._FILE_PATH;
            }
            set {
                this.OnFILE_PATHChanging(value);
                this.ReportPropertyChanging("FILE_PATH");
                this._FILE_PATH = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("FILE_PATH");
                this.OnFILE_PATHChanged();
            }
        }
        private string _FILE_PATH;
        partial void OnFILE_PATHChanging(string value);
        partial void OnFILE_PATHChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int JM_pos {
            get {
                return this._JM_pos;
            }
            set {
                this.OnJM_posChanging(value);
                this.ReportPropertyChanging("JM_pos");
                this._JM_pos = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("JM_pos");
                this.OnJM_posChanged();
            }
        }
        private int _JM_pos;
        partial void OnJM_posChanging(int value);
        partial void OnJM_posChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DDB_Owner {
            get {
                return this._DDB_Owner;
            }
            set {
                this.OnDDB_OwnerChanging(value);
                this.ReportPropertyChanging("DDB_Owner");
                this._DDB_Owner = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DDB_Owner");
                this.OnDDB_OwnerChanged();
            }
        }
        private string _DDB_Owner;
        partial void OnDDB_OwnerChanging(string value);
        partial void OnDDB_OwnerChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int DDB_Allowed {
            get {
                return this._DDB_Allowed;
            }
            set {
                this.OnDDB_AllowedChanging(value);
                this.ReportPropertyChanging("DDB_Allowed");
                this._DDB_Allowed = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DDB_Allowed");
                this.OnDDB_AllowedChanged();
            }
        }
        private int _DDB_Allowed;
        partial void OnDDB_AllowedChanging(int value);
        partial void OnDDB_AllowedChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int DDB_ID {
            get {
                return this._DDB_ID;
            }
            set {
                this.OnDDB_IDChanging(value);
                this.ReportPropertyChanging("DDB_ID");
                this._DDB_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DDB_ID");
                this.OnDDB_IDChanged();
            }
        }
        private int _DDB_ID;
        partial void OnDDB_IDChanging(int value);
        partial void OnDDB_IDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Color {
            get {
                return this._Color;
            }
            set {
                this.OnColorChanging(value);
                this.ReportPropertyChanging("Color");
                this._Color = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Color");
                this.OnColorChanged();
            }
        }
        private int _Color;
        partial void OnColorChanging(int value);
        partial void OnColorChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime ActivateDate {
            get {
                return this._ActivateDate;
            }
            set {
                this.OnActivateDateChanging(value);
                this.ReportPropertyChanging("ActivateDate");
                this._ActivateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ActivateDate");
                this.OnActivateDateChanged();
            }
        }
        private global::System.DateTime _ActivateDate;
        partial void OnActivateDateChanging(global::System.DateTime value);
        partial void OnActivateDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> ForNewsBrowser {
            get {
                return this._ForNewsBrowser;
            }
            set {
                this.OnForNewsBrowserChanging(value);
                this.ReportPropertyChanging("ForNewsBrowser");
                this._ForNewsBrowser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ForNewsBrowser");
                this.OnForNewsBrowserChanged();
            }
        }
        private Nullable<int> _ForNewsBrowser;
        partial void OnForNewsBrowserChanging(Nullable<int> value);
        partial void OnForNewsBrowserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> SearchDepth {
            get {
                return this._SearchDepth;
            }
            set {
                this.OnSearchDepthChanging(value);
                this.ReportPropertyChanging("SearchDepth");
                this._SearchDepth = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SearchDepth");
                this.OnSearchDepthChanged();
            }
        }
        private Nullable<int> _SearchDepth;
        partial void OnSearchDepthChanging(Nullable<int> value);
        partial void OnSearchDepthChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte[] TmStamp {
            get {
                return StructuralObject.GetValidValue(this._TmStamp);
            }
            set {
                this.OnTmStampChanging(value);
                this.ReportPropertyChanging("TmStamp");
                this._TmStamp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("TmStamp");
                this.OnTmStampChanged();
            }
        }
        private byte[] _TmStamp;
        partial void OnTmStampChanging(byte[] value);
        partial void OnTmStampChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK__PH_TO_ATT__attrv__76969D2E", "PH_TO_ATTRVALS")]
        public EntityCollection<PH_TO_ATTRVALS> PH_TO_ATTRVALS {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PH_TO_ATTRVALS>("D3_DB_Model.FK__PH_TO_ATT__attrv__76969D2E", "PH_TO_ATTRVALS");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PH_TO_ATTRVALS>("D3_DB_Model.FK__PH_TO_ATT__attrv__76969D2E", "PH_TO_ATTRVALS", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIBS")]
        public ATTRIBS ATTRIBS {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ATTRIBS>("D3_DB_Model.FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIBS").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ATTRIBS>("D3_DB_Model.FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIBS").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ATTRIBS> ATTRIBSReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ATTRIBS>("D3_DB_Model.FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIBS");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<ATTRIBS>("D3_DB_Model.FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIBS", value);
                }
            }
        }
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="D3_DB_Model", Name="ATTRIBS")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ATTRIBS : EntityObject {
        /// <summary>
        /// Create a new ATTRIBS object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        /// <param name="radioID">Initial value of the RadioID property.</param>
        /// <param name="dDB_ID">Initial value of the DDB_ID property.</param>
        /// <param name="modifyDate">Initial value of the ModifyDate property.</param>
        /// <param name="tmStamp">Initial value of the TmStamp property.</param>
        public static ATTRIBS CreateATTRIBS(int id, string name, int type, int radioID, int dDB_ID, global::System.DateTime modifyDate, byte[] tmStamp) {
            ATTRIBS aTTRIBS = new ATTRIBS();
            aTTRIBS.id = id;
            aTTRIBS.Name = name;
            aTTRIBS.Type = type;
            aTTRIBS.RadioID = radioID;
            aTTRIBS.DDB_ID = dDB_ID;
            aTTRIBS.ModifyDate = modifyDate;
            aTTRIBS.TmStamp = tmStamp;
            return aTTRIBS;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int id {
            get {
                return this._id;
            }
            set {
                if ((this._id != value)) {
                    this.OnidChanging(value);
                    this.ReportPropertyChanging("id");
                    this._id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("id");
                    this.OnidChanged();
                }
            }
        }
        private int _id;
        partial void OnidChanging(int value);
        partial void OnidChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return this._Name;
            }
            set {
                this.OnNameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Type {
            get {
                return this._Type;
            }
            set {
                this.OnTypeChanging(value);
                this.ReportPropertyChanging("Type");
                this._Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Type");
                this.OnTypeChanged();
            }
        }
        private int _Type;
        partial void OnTypeChanging(int value);
        partial void OnTypeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int RadioID {
            get {
                return this._RadioID;
            }
            set {
                this.OnRadioIDChanging(value);
                this.ReportPropertyChanging("RadioID");
                this._RadioID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("RadioID");
                this.OnRadioIDChanged();
            }
        }
        private int _RadioID;
        partial void OnRadioIDChanging(int value);
        partial void OnRadioIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DDB_Owner {
            get {
                return this._DDB_Owner;
            }
            set {
                this.OnDDB_OwnerChanging(value);
                this.ReportPropertyChanging("DDB_Owner");
                this._DDB_Owner = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("DDB_Owner");
                this.OnDDB_OwnerChanged();
            }
        }
        private string _DDB_Owner;
        partial void OnDDB_OwnerChanging(string value);
        partial void OnDDB_OwnerChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int DDB_ID {
            get {
                return this._DDB_ID;
            }
            set {
                this.OnDDB_IDChanging(value);
                this.ReportPropertyChanging("DDB_ID");
                this._DDB_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DDB_ID");
                this.OnDDB_IDChanged();
            }
        }
        private int _DDB_ID;
        partial void OnDDB_IDChanging(int value);
        partial void OnDDB_IDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime ModifyDate {
            get {
                return this._ModifyDate;
            }
            set {
                this.OnModifyDateChanging(value);
                this.ReportPropertyChanging("ModifyDate");
                this._ModifyDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ModifyDate");
                this.OnModifyDateChanged();
            }
        }
        private global::System.DateTime _ModifyDate;
        partial void OnModifyDateChanging(global::System.DateTime value);
        partial void OnModifyDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> ForNewsBrowser {
            get {
                return this._ForNewsBrowser;
            }
            set {
                this.OnForNewsBrowserChanging(value);
                this.ReportPropertyChanging("ForNewsBrowser");
                this._ForNewsBrowser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ForNewsBrowser");
                this.OnForNewsBrowserChanged();
            }
        }
        private Nullable<int> _ForNewsBrowser;
        partial void OnForNewsBrowserChanging(Nullable<int> value);
        partial void OnForNewsBrowserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> ToolBar {
            get {
                return this._ToolBar;
            }
            set {
                this.OnToolBarChanging(value);
                this.ReportPropertyChanging("ToolBar");
                this._ToolBar = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ToolBar");
                this.OnToolBarChanged();
            }
        }
        private Nullable<int> _ToolBar;
        partial void OnToolBarChanging(Nullable<int> value);
        partial void OnToolBarChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NICK {
            get {
                return this._NICK;
            }
            set {
                this.OnNICKChanging(value);
                this.ReportPropertyChanging("NICK");
                this._NICK = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("NICK");
                this.OnNICKChanged();
            }
        }
        private string _NICK;
        partial void OnNICKChanging(string value);
        partial void OnNICKChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte[] TmStamp {
            get {
                return StructuralObject.GetValidValue(this._TmStamp);
            }
            set {
                this.OnTmStampChanging(value);
                this.ReportPropertyChanging("TmStamp");
                this._TmStamp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("TmStamp");
                this.OnTmStampChanged();
            }
        }
        private byte[] _TmStamp;
        partial void OnTmStampChanging(byte[] value);
        partial void OnTmStampChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIB_VALS")]
        public EntityCollection<D3_DB_Model.ATTRIB_VALS> ATTRIB_VALS {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<D3_DB_Model.ATTRIB_VALS>("D3_DB_Model.FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIB_VALS");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<D3_DB_Model.ATTRIB_VALS>("D3_DB_Model.FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIB_VALS", value);
                }
            }
        }
    }
}
