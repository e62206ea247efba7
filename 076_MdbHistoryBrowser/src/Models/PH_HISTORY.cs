    /*
     * Holds one row of PH history, which records an operation on a PH item. Each row carries its
     * user and host, the modification time, an op code, the PH id, either a named property value
     * or an attribute value id, and a group id. The Prop constants spell out property names as
     * strings. PH_HISTORY_GROUP uses them as dictionary keys and as the skip list when it reads
     * these properties by reflection.
     */
    using System;
    using System.Runtime.Serialization;
    
namespace MdbHistoryBrowser.Models
{    
    [DataContract(Namespace = "http://solrovan.ru")]
    public class PH_HISTORY : IPH_HISTORY
    {
        /// <summary>
        /// These strings must match the property names exactly, because PH_HISTORY_GROUP compares
        /// them to PropertyInfo.Name. PHTitleProp names no property; it is used only as a
        /// dictionary key for a loaded title.
        /// </summary>
        internal const string UserNameProp = "UserName";
        internal const string HostNameProp = "HostName";
        internal const string ModifyDateProp = "ModifyDate";
        internal const string OP_CodeProp = "OP_Code";
        internal const string PHIDProp = "PH_ID";
        internal const string NameProp = "Name";
        internal const string ValueProp = "Value";
        internal const string AttrVal_IDProp = "AttrVal_ID";
        internal const string GroupIDProp = "GroupID";
        internal const string DeletedProp = "Deleted";
        internal const string PHTitleProp = "Ph_Title";
        
        public virtual int ID
        {
            get;
            set;
        }
    
        public virtual string UserName
        {
            get;
            set;
        }
    
        public virtual string HostName
        {
            get;
            set;
        }
    
        public virtual System.DateTime ModifyDate
        {
            get;
            set;
        }
    
        /// <summary>
        /// Kept as a byte here. PH_HISTORY_GROUP turns it into PH_HISTORY_ACTION through TryGetEnum
        /// before showing or comparing it.
        /// </summary>
        public virtual byte OP_Code
        {
            get;
            set;
        }
    
        public virtual int PH_ID
        {
            get;
            set;
        }
    
        public virtual string Name
        {
            get;
            set;
        }
    
        public virtual string Value
        {
            get;
            set;
        }
    
        /// <summary>
        /// When this has a value, PH_HISTORY_GROUP.Add treats the row as an attribute change keyed
        /// by this id. Otherwise the row is keyed by Name.
        /// </summary>
        public virtual Nullable<int> AttrVal_ID
        {
            get;
            set;
        }
    
        /// <summary>
        /// The PH_HISTORY_GROUP constructor casts this to int, so a row with no group id makes that
        /// constructor throw.
        /// </summary>
        public virtual Nullable<int> GroupID
        {
            get;
            set;
        }

       
    }
}
