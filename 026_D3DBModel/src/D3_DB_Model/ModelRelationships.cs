// The relationships that the navigation properties of ATTRIB_VALS, ATTRIBS, PH_TO_ATTRVALS and
// ph_to_ph name (Model.Designer.cs, Model1.Designer.cs), declared like those in PH.Designer.cs, so
// Entity Framework finds them when it loads the classes against D3_DB_Model.csdl. EdmSchemaAttribute
// marks the assembly as one whose entity classes are found by these attributes.
[assembly: global::System.Data.Objects.DataClasses.EdmSchemaAttribute()]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("D3_DB_Model", "FK__PH_TO_ATT__attrv__76969D2E", "ATTRIB_VALS", global::System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(global::D3_DB_Model.ATTRIB_VALS), "PH_TO_ATTRVALS", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::D3_DB_Model.PH_TO_ATTRVALS), true)]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("D3_DB_Model", "FK__ATTRIB_VA__attr___70DDC3D8", "ATTRIBS", global::System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(global::D3_DB_Model.ATTRIBS), "ATTRIB_VALS", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::D3_DB_Model.ATTRIB_VALS), true)]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("D3_DB_Model", "FK_ph_to_ph_link_type", "ph_link_types", global::System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(global::D3_DB_Model.ph_link_types), "ph_to_ph", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::D3_DB_Model.ph_to_ph), true)]
