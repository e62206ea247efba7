/*
 * Gives Entity Framework access to seven entity sets of one model container through an
 * ObjectContext. Each set property builds its ObjectSet on first read and caches it in a private
 * field, so later reads return the same instance for the context's lifetime. The AddTo methods
 * queue a new entity under the same set name its property uses, and nothing reaches the database
 * until the context saves. Every constructor names the container "DBModelEntities" and switches
 * lazy loading on.
 */
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.EntityClient;

namespace D3_DB_Model
{
    public class DBModelEntities : ObjectContext
    {
        /// <summary>
        /// Uses the "name=" form, which reads a named connection string from the application
        /// configuration instead of taking one directly.
        /// </summary>
        public DBModelEntities()
            : base("name=DBModelEntities", "DBModelEntities")
        {
            // With lazy loading on, navigation properties of loaded entities are fetched from the
            // database on first access instead of staying empty until loaded explicitly.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Expects a full entity connection string with model metadata and provider parts, such as
        /// the one DBEngineBase builds, not a plain SQL Server string.
        /// </summary>
        public DBModelEntities(string connectionString)
            : base(connectionString, "DBModelEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Reuses an existing EntityConnection, which carries its own metadata and provider
        /// settings.
        /// </summary>
        public DBModelEntities(EntityConnection connection)
            : base(connection, "DBModelEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        #region ObjectSet Properties

        /// <summary>
        /// Null until ATTRIB_VALS is first read; the same lazy caching pattern backs every set
        /// property below.
        /// </summary>
        private ObjectSet<ATTRIB_VALS> _ATTRIB_VALS;
        public ObjectSet<ATTRIB_VALS> ATTRIB_VALS
        {
            get
            {
                if ((_ATTRIB_VALS == null))
                {
                    // The string must match an entity set name in the container's model, or
                    // CreateObjectSet fails.
                    _ATTRIB_VALS = base.CreateObjectSet<ATTRIB_VALS>("ATTRIB_VALS");
                }
                return _ATTRIB_VALS;
            }
        }

        private ObjectSet<PH> _PH;
        public ObjectSet<PH> PH
        {
            get
            {
                if ((_PH == null))
                {
                    _PH = base.CreateObjectSet<PH>("PH");
                }
                return _PH;
            }
        }

        private ObjectSet<ph_link_types> _ph_link_types;
        public ObjectSet<ph_link_types> ph_link_types
        {
            get
            {
                if ((_ph_link_types == null))
                {
                    _ph_link_types = base.CreateObjectSet<ph_link_types>("ph_link_types");
                }
                return _ph_link_types;
            }
        }

        private ObjectSet<PH_TO_ATTRVALS> _PH_TO_ATTRVALS;
        public ObjectSet<PH_TO_ATTRVALS> PH_TO_ATTRVALS
        {
            get
            {
                if ((_PH_TO_ATTRVALS == null))
                {
                    _PH_TO_ATTRVALS = base.CreateObjectSet<PH_TO_ATTRVALS>("PH_TO_ATTRVALS");
                }
                return _PH_TO_ATTRVALS;
            }
        }

        private ObjectSet<ph_to_ph> _ph_to_ph;
        public ObjectSet<ph_to_ph> ph_to_ph
        {
            get
            {
                if ((_ph_to_ph == null))
                {
                    _ph_to_ph = base.CreateObjectSet<ph_to_ph>("ph_to_ph");
                }
                return _ph_to_ph;
            }
        }

        private ObjectSet<ph_val_reflection> _ph_val_reflection;
        public ObjectSet<ph_val_reflection> ph_val_reflection
        {
            get
            {
                if ((_ph_val_reflection == null))
                {
                    _ph_val_reflection = base.CreateObjectSet<ph_val_reflection>("ph_val_reflection");
                }
                return _ph_val_reflection;
            }
        }

        private ObjectSet<ATTRIBS> _ATTRIBS;
        public ObjectSet<ATTRIBS> ATTRIBS
        {
            get
            {
                if ((_ATTRIBS == null))
                {
                    _ATTRIBS = base.CreateObjectSet<ATTRIBS>("ATTRIBS");
                }
                return _ATTRIBS;
            }
        }
        #endregion

        #region AddTo Methods

        /// <summary>
        /// AddObject attaches the entity in the Added state under the named set; the insert happens
        /// only when the context saves its changes.
        /// </summary>
        public void AddToATTRIB_VALS(ATTRIB_VALS aTTRIB_VALS)
        {
            base.AddObject("ATTRIB_VALS", aTTRIB_VALS);
        }

        public void AddToPH(PH pH)
        {
            base.AddObject("PH", pH);
        }

        public void AddToph_link_types(ph_link_types ph_link_types)
        {
            base.AddObject("ph_link_types", ph_link_types);
        }

        public void AddToPH_TO_ATTRVALS(PH_TO_ATTRVALS pH_TO_ATTRVALS)
        {
            base.AddObject("PH_TO_ATTRVALS", pH_TO_ATTRVALS);
        }

        public void AddToph_to_ph(ph_to_ph ph_to_ph)
        {
            base.AddObject("ph_to_ph", ph_to_ph);
        }

        public void AddToph_val_reflection(ph_val_reflection ph_val_reflection)
        {
            base.AddObject("ph_val_reflection", ph_val_reflection);
        }

        public void AddToATTRIBS(ATTRIBS aTTRIBS)
        {
            base.AddObject("ATTRIBS", aTTRIBS);
        }

        #endregion

    }
}
