using System;

namespace D3_DB_Model
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="D3_DB_Model", Name="ph_link_types")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ph_link_types : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ph_link_types object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="str_id">Initial value of the str_id property.</param>
        public static ph_link_types Createph_link_types(global::System.Int32 id, global::System.String str_id)
        {
            return new ph_link_types()
            {
                id = id,
                str_id = str_id,
            };
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return this._id;
            }
            set
            {
                if (this._id != value)
                {
                    this.OnidChanging(value);
                    this.ReportPropertyChanging("id");
                    this._id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("id");
                    this.OnidChanged();
                }
            }
        }
        private global::System.Int32 _id;
        partial void OnidChanging(global::System.Int32 value);
        partial void OnidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String str_id
        {
            get
            {
                return this._str_id;
            }
            set
            {
                this.Onstr_idChanging(value);
                this.ReportPropertyChanging("str_id");
                this._str_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("str_id");
                this.Onstr_idChanged();
            }
        }
        private global::System.String _str_id;
        partial void Onstr_idChanging(global::System.String value);
        partial void Onstr_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String name
        {
            get
            {
                return this._name;
            }
            set
            {
                this.OnnameChanging(value);
                this.ReportPropertyChanging("name");
                this._name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("name");
                this.OnnameChanged();
            }
        }
        private global::System.String _name;
        partial void OnnameChanging(global::System.String value);
        partial void OnnameChanged();

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK_ph_to_ph_link_type", "ph_to_ph")]
        public global::System.Data.Objects.DataClasses.EntityCollection<ph_to_ph> ph_to_ph
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ph_to_ph>("D3_DB_Model.FK_ph_to_ph_link_type", "ph_to_ph");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ph_to_ph>("D3_DB_Model.FK_ph_to_ph_link_type", "ph_to_ph", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="D3_DB_Model", Name="PH_TO_ATTRVALS")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class PH_TO_ATTRVALS : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PH_TO_ATTRVALS object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="ph_id">Initial value of the ph_id property.</param>
        /// <param name="attrval_id">Initial value of the attrval_id property.</param>
        /// <param name="jM_pos">Initial value of the JM_pos property.</param>
        /// <param name="creationTime">Initial value of the CreationTime property.</param>
        /// <param name="tmStamp">Initial value of the TmStamp property.</param>
        public static PH_TO_ATTRVALS CreatePH_TO_ATTRVALS(global::System.Int32 id, global::System.Int32 ph_id, global::System.Int32 attrval_id, global::System.Int32 jM_pos, global::System.DateTime creationTime, global::System.Byte[] tmStamp)
        {
            return new PH_TO_ATTRVALS()
            {
                id = id,
                ph_id = ph_id,
                attrval_id = attrval_id,
                JM_pos = jM_pos,
                CreationTime = creationTime,
                TmStamp = tmStamp,
            };
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return this._id;
            }
            set
            {
                if (this._id != value)
                {
                    this.OnidChanging(value);
                    this.ReportPropertyChanging("id");
                    this._id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("id");
                    this.OnidChanged();
                }
            }
        }
        private global::System.Int32 _id;
        partial void OnidChanging(global::System.Int32 value);
        partial void OnidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ph_id
        {
            get
            {
                return this._ph_id;
            }
            set
            {
                this.Onph_idChanging(value);
                this.ReportPropertyChanging("ph_id");
                this._ph_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ph_id");
                this.Onph_idChanged();
            }
        }
        private global::System.Int32 _ph_id;
        partial void Onph_idChanging(global::System.Int32 value);
        partial void Onph_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 attrval_id
        {
            get
            {
                return this._attrval_id;
            }
            set
            {
                this.Onattrval_idChanging(value);
                this.ReportPropertyChanging("attrval_id");
                this._attrval_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("attrval_id");
                this.Onattrval_idChanged();
            }
        }
        private global::System.Int32 _attrval_id;
        partial void Onattrval_idChanging(global::System.Int32 value);
        partial void Onattrval_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 JM_pos
        {
            get
            {
                return this._JM_pos;
            }
            set
            {
                this.OnJM_posChanging(value);
                this.ReportPropertyChanging("JM_pos");
                this._JM_pos = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("JM_pos");
                this.OnJM_posChanged();
            }
        }
        private global::System.Int32 _JM_pos;
        partial void OnJM_posChanging(global::System.Int32 value);
        partial void OnJM_posChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> SCH_ORDER
        {
            get
            {
                return this._SCH_ORDER;
            }
            set
            {
                this.OnSCH_ORDERChanging(value);
                this.ReportPropertyChanging("SCH_ORDER");
                this._SCH_ORDER = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SCH_ORDER");
                this.OnSCH_ORDERChanged();
            }
        }
        private Nullable<global::System.Int32> _SCH_ORDER;
        partial void OnSCH_ORDERChanging(Nullable<global::System.Int32> value);
        partial void OnSCH_ORDERChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationTime
        {
            get
            {
                return this._CreationTime;
            }
            set
            {
                this.OnCreationTimeChanging(value);
                this.ReportPropertyChanging("CreationTime");
                this._CreationTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreationTime");
                this.OnCreationTimeChanged();
            }
        }
        private global::System.DateTime _CreationTime;
        partial void OnCreationTimeChanging(global::System.DateTime value);
        partial void OnCreationTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte[] TmStamp
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(this._TmStamp);
            }
            set
            {
                this.OnTmStampChanging(value);
                this.ReportPropertyChanging("TmStamp");
                this._TmStamp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("TmStamp");
                this.OnTmStampChanged();
            }
        }
        private global::System.Byte[] _TmStamp;
        partial void OnTmStampChanging(global::System.Byte[] value);
        partial void OnTmStampChanged();
    
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK__PH_TO_ATT__attrv__76969D2E", "ATTRIB_VALS")]
        public D3_DB_Model.ATTRIB_VALS ATTRIB_VALS
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.ATTRIB_VALS>("D3_DB_Model.FK__PH_TO_ATT__attrv__76969D2E", "ATTRIB_VALS").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.ATTRIB_VALS>("D3_DB_Model.FK__PH_TO_ATT__attrv__76969D2E", "ATTRIB_VALS").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<D3_DB_Model.ATTRIB_VALS> ATTRIB_VALSReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.ATTRIB_VALS>("D3_DB_Model.FK__PH_TO_ATT__attrv__76969D2E", "ATTRIB_VALS");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<D3_DB_Model.ATTRIB_VALS>("D3_DB_Model.FK__PH_TO_ATT__attrv__76969D2E", "ATTRIB_VALS", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK__PH_TO_ATT__ph_id__778AC167", "PH")]
        public D3_DB_Model.PH PH
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK__PH_TO_ATT__ph_id__778AC167", "PH").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK__PH_TO_ATT__ph_id__778AC167", "PH").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<D3_DB_Model.PH> PHReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK__PH_TO_ATT__ph_id__778AC167", "PH");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK__PH_TO_ATT__ph_id__778AC167", "PH", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="D3_DB_Model", Name="ph_to_ph")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ph_to_ph : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ph_to_ph object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="ph_id">Initial value of the ph_id property.</param>
        /// <param name="ph_link_id">Initial value of the ph_link_id property.</param>
        /// <param name="order">Initial value of the order property.</param>
        public static ph_to_ph Createph_to_ph(global::System.Int32 id, global::System.Int32 ph_id, global::System.Int32 ph_link_id, global::System.Int32 order)
        {
            return new ph_to_ph()
            {
                id = id,
                ph_id = ph_id,
                ph_link_id = ph_link_id,
                order = order,
            };
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return this._id;
            }
            set
            {
                if (this._id != value)
                {
                    this.OnidChanging(value);
                    this.ReportPropertyChanging("id");
                    this._id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("id");
                    this.OnidChanged();
                }
            }
        }
        private global::System.Int32 _id;
        partial void OnidChanging(global::System.Int32 value);
        partial void OnidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ph_id
        {
            get
            {
                return this._ph_id;
            }
            set
            {
                this.Onph_idChanging(value);
                this.ReportPropertyChanging("ph_id");
                this._ph_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ph_id");
                this.Onph_idChanged();
            }
        }
        private global::System.Int32 _ph_id;
        partial void Onph_idChanging(global::System.Int32 value);
        partial void Onph_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ph_link_id
        {
            get
            {
                return this._ph_link_id;
            }
            set
            {
                this.Onph_link_idChanging(value);
                this.ReportPropertyChanging("ph_link_id");
                this._ph_link_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ph_link_id");
                this.Onph_link_idChanged();
            }
        }
        private global::System.Int32 _ph_link_id;
        partial void Onph_link_idChanging(global::System.Int32 value);
        partial void Onph_link_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> link_type_id
        {
            get
            {
                return this._link_type_id;
            }
            set
            {
                this.Onlink_type_idChanging(value);
                this.ReportPropertyChanging("link_type_id");
                this._link_type_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("link_type_id");
                this.Onlink_type_idChanged();
            }
        }
        private Nullable<global::System.Int32> _link_type_id;
        partial void Onlink_type_idChanging(Nullable<global::System.Int32> value);
        partial void Onlink_type_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 order
        {
            get
            {
                return this._order;
            }
            set
            {
                this.OnorderChanging(value);
                this.ReportPropertyChanging("order");
                this._order = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("order");
                this.OnorderChanged();
            }
        }
        private global::System.Int32 _order;
        partial void OnorderChanging(global::System.Int32 value);
        partial void OnorderChanged();

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK_ph_to_ph_link", "PH")]
        public D3_DB_Model.PH PH_Link
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_to_ph_link", "PH").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_to_ph_link", "PH").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<D3_DB_Model.PH> PH_LinkReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_to_ph_link", "PH");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_to_ph_link", "PH", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK_ph_to_ph_link_type", "ph_link_types")]
        public D3_DB_Model.ph_link_types ph_link_types
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.ph_link_types>("D3_DB_Model.FK_ph_to_ph_link_type", "ph_link_types").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.ph_link_types>("D3_DB_Model.FK_ph_to_ph_link_type", "ph_link_types").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<D3_DB_Model.ph_link_types> ph_link_typesReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.ph_link_types>("D3_DB_Model.FK_ph_to_ph_link_type", "ph_link_types");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<D3_DB_Model.ph_link_types>("D3_DB_Model.FK_ph_to_ph_link_type", "ph_link_types", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="D3_DB_Model", Name="ph_val_reflection")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ph_val_reflection : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ph_val_reflection object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="ph_id">Initial value of the ph_id property.</param>
        /// <param name="name">Initial value of the name property.</param>
        public static ph_val_reflection Createph_val_reflection(global::System.Int32 id, global::System.Int32 ph_id, global::System.String name)
        {
            return new ph_val_reflection()
            {
                id = id,
                ph_id = ph_id,
                name = name,
            };
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 id
        {
            get
            {
                return this._id;
            }
            set
            {
                if (this._id != value)
                {
                    this.OnidChanging(value);
                    this.ReportPropertyChanging("id");
                    this._id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("id");
                    this.OnidChanged();
                }
            }
        }
        private global::System.Int32 _id;
        partial void OnidChanging(global::System.Int32 value);
        partial void OnidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ph_id
        {
            get
            {
                return this._ph_id;
            }
            set
            {
                this.Onph_idChanging(value);
                this.ReportPropertyChanging("ph_id");
                this._ph_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ph_id");
                this.Onph_idChanged();
            }
        }
        private global::System.Int32 _ph_id;
        partial void Onph_idChanging(global::System.Int32 value);
        partial void Onph_idChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String name
        {
            get
            {
                return this._name;
            }
            set
            {
                this.OnnameChanging(value);
                this.ReportPropertyChanging("name");
                this._name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("name");
                this.OnnameChanged();
            }
        }
        private global::System.String _name;
        partial void OnnameChanging(global::System.String value);
        partial void OnnameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String val_str
        {
            get
            {
                return this._val_str;
            }
            set
            {
                this.Onval_strChanging(value);
                this.ReportPropertyChanging("val_str");
                this._val_str = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("val_str");
                this.Onval_strChanged();
            }
        }
        private global::System.String _val_str;
        partial void Onval_strChanging(global::System.String value);
        partial void Onval_strChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> val_int
        {
            get
            {
                return this._val_int;
            }
            set
            {
                this.Onval_intChanging(value);
                this.ReportPropertyChanging("val_int");
                this._val_int = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("val_int");
                this.Onval_intChanged();
            }
        }
        private Nullable<global::System.Int32> _val_int;
        partial void Onval_intChanging(Nullable<global::System.Int32> value);
        partial void Onval_intChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int64> val_int64
        {
            get
            {
                return this._val_int64;
            }
            set
            {
                this.Onval_int64Changing(value);
                this.ReportPropertyChanging("val_int64");
                this._val_int64 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("val_int64");
                this.Onval_int64Changed();
            }
        }
        private Nullable<global::System.Int64> _val_int64;
        partial void Onval_int64Changing(Nullable<global::System.Int64> value);
        partial void Onval_int64Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Double> val_float
        {
            get
            {
                return this._val_float;
            }
            set
            {
                this.Onval_floatChanging(value);
                this.ReportPropertyChanging("val_float");
                this._val_float = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("val_float");
                this.Onval_floatChanged();
            }
        }
        private Nullable<global::System.Double> _val_float;
        partial void Onval_floatChanging(Nullable<global::System.Double> value);
        partial void Onval_floatChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte[] val_binary
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(this._val_binary);
            }
            set
            {
                this.Onval_binaryChanging(value);
                this.ReportPropertyChanging("val_binary");
                this._val_binary = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("val_binary");
                this.Onval_binaryChanged();
            }
        }
        private global::System.Byte[] _val_binary;
        partial void Onval_binaryChanging(global::System.Byte[] value);
        partial void Onval_binaryChanged();

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("D3_DB_Model", "FK_ph_val_reflection_ph_id", "PH")]
        public D3_DB_Model.PH PH
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_val_reflection_ph_id", "PH").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_val_reflection_ph_id", "PH").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<D3_DB_Model.PH> PHReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_val_reflection_ph_id", "PH");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<D3_DB_Model.PH>("D3_DB_Model.FK_ph_val_reflection_ph_id", "PH", value);
                }
            }
        }

        #endregion

    }

    #endregion
    
    #region Complex Types
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="D3_DB_Model", Name="ComplexType1")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ComplexType1 : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private global::System.Int32 Intro
        {
            get
            {
                return this._Intro;
            }
            set
            {
                this.OnIntroChanging(value);
                this.ReportPropertyChanging("Intro");
                this._Intro = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Intro");
                this.OnIntroChanged();
            }
        }
        private global::System.Int32 _Intro;
        partial void OnIntroChanging(global::System.Int32 value);
        partial void OnIntroChanged();

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="D3_DB_Model", Name="IntroDataType")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class IntroDataType : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new IntroDataType object.
        /// </summary>
        /// <param name="outro">Initial value of the Outro property.</param>
        public static IntroDataType CreateIntroDataType(global::System.Int32 outro)
        {
            return new IntroDataType()
            {
                Outro = outro,
            };
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Outro
        {
            get
            {
                return this._Outro;
            }
            set
            {
                this.OnOutroChanging(value);
                this.ReportPropertyChanging("Outro");
                this._Outro = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Outro");
                this.OnOutroChanged();
            }
        }
        private global::System.Int32 _Outro;
        partial void OnOutroChanging(global::System.Int32 value);
        partial void OnOutroChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> Intro2
        {
            get
            {
                return this._Intro2;
            }
            set
            {
                this.OnIntro2Changing(value);
                this.ReportPropertyChanging("Intro2");
                this._Intro2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Intro2");
                this.OnIntro2Changed();
            }
        }
        private Nullable<global::System.Int32> _Intro2;
        partial void OnIntro2Changing(Nullable<global::System.Int32> value);
        partial void OnIntro2Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> Intro3
        {
            get
            {
                return this._Intro3;
            }
            set
            {
                this.OnIntro3Changing(value);
                this.ReportPropertyChanging("Intro3");
                this._Intro3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Intro3");
                this.OnIntro3Changed();
            }
        }
        private Nullable<global::System.Int32> _Intro3;
        partial void OnIntro3Changing(Nullable<global::System.Int32> value);
        partial void OnIntro3Changed();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private global::System.Int32 Intro
        {
            get
            {
                return this._Intro;
            }
            set
            {
                this.OnIntroChanging(value);
                this.ReportPropertyChanging("Intro");
                this._Intro = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Intro");
                this.OnIntroChanged();
            }
        }
        private global::System.Int32 _Intro;
        partial void OnIntroChanging(global::System.Int32 value);
        partial void OnIntroChanged();

        #endregion

    }

    #endregion
    
}
