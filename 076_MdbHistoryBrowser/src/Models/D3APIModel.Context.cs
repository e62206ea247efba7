using System.Data.Objects;
using System.Data.EntityClient;

namespace MdbHistoryBrowser.Models
{
    #region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    internal class Entities : ObjectContext
    {
        #region Constructors
    
        /// <summary>
        /// Initializes a new Entities object using the connection string found in the 'Entities' section of the application configuration file.
        /// </summary>
        public Entities() : base(ConnectionString, ContainerName)
        {
            // Lazy loading is switched on in every constructor so navigation properties load on
            // first access.
            ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new Entities object.
        /// </summary>
        public Entities(string connectionString) : base(connectionString, ContainerName)
        {
            ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new Entities object.
        /// </summary>
        public Entities(EntityConnection connection) : base(connection, ContainerName)
        {
            ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion
    	#region Constants

        /// <summary>
        /// The connection string
        /// </summary>
	    public const string ConnectionString = "name=Entities";
        
        /// <summary>
        /// The container name
        /// </summary>
        public const string ContainerName = "Entities";

        #endregion
        #region ObjectSet Properties
    
        /// <summary>
        /// Attribs values
        /// </summary>	    
        public ObjectSet<ATTRIB_VALS> ATTRIB_VALS
        {
            get
            {
                // Each object set is created on first access and then reused for the life of this
                // context.
                return _aTTRIB_VALS  ?? (_aTTRIB_VALS = CreateObjectSet<ATTRIB_VALS>("ATTRIB_VALS"));
            }
        }
        private ObjectSet<ATTRIB_VALS> _aTTRIB_VALS;
    	
        /// <summary>
        /// Attribs names
        /// </summary>	    
        public ObjectSet<ATTRIBS> ATTRIBS
        {
            get
            {
                return _aTTRIBS  ?? (_aTTRIBS = CreateObjectSet<ATTRIBS>("ATTRIBS"));
            }
        }
        private ObjectSet<ATTRIBS> _aTTRIBS;
    	
        /// <summary>
        /// Table versions
        /// </summary>	    
        public ObjectSet<components> components
        {
            get
            {
                return _components  ?? (_components = CreateObjectSet<components>("components"));
            }
        }
        private ObjectSet<components> _components;
    	
        /// <summary>
        /// History table
        /// </summary>	    
        public ObjectSet<PH_HISTORY> PH_HISTORY
        {
            get
            {
                return _pH_HISTORY  ?? (_pH_HISTORY = CreateObjectSet<PH_HISTORY>("PH_HISTORY"));
            }
        }
        private ObjectSet<PH_HISTORY> _pH_HISTORY;
    	
        /// <summary>
        /// Table ph
        /// </summary>	    
        public ObjectSet<PH> PHSet
        {
            get
            {
                return _pHSet  ?? (_pHSet = CreateObjectSet<PH>("PHSet"));
            }
        }
        private ObjectSet<PH> _pHSet;

        #endregion
    }

    #endregion
}
