/*
 * Entity Framework ObjectContext for the configuration model, exposing the five entity sets and
 * enabling lazy loading in every constructor. The parameterless constructor reads the named
 * ConfigurationManagerEFContainer connection string from configuration, the string one takes a
 * full entity connection string, and the third uses an existing EntityConnection. Each ObjectSet
 * is created on first access and cached in its field, so repeated reads return the same set.
 */
using System;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;

namespace Solrovan.ConfigurationManager
{
    public class ConfigurationManagerEFContainer : ObjectContext
    {
        public const string ConnectionString = "name=ConfigurationManagerEFContainer";
        public const string ContainerName = "ConfigurationManagerEFContainer";

        #region Constructors
    
        public ConfigurationManagerEFContainer()
            : base(ConnectionString, ContainerName)
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public ConfigurationManagerEFContainer(string connectionString)
            : base(connectionString, ContainerName)
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public ConfigurationManagerEFContainer(EntityConnection connection)
            : base(connection, ContainerName)
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion
        #region Object sets
        
        public ObjectSet<Computer> Computers
        {
            // The argument is the entity set name, such as "Computers", which must match the
            // model's container; CheckEntityStateInContext in the plugin uses the same names.
            get { return _computers  ?? (_computers = CreateObjectSet<Computer>("Computers")); }
        }
        private ObjectSet<Computer> _computers;

        public ObjectSet<Profile> Profiles
        {
            get { return _profiles  ?? (_profiles = CreateObjectSet<Profile>("Profiles")); }
        }
        private ObjectSet<Profile> _profiles;

        public ObjectSet<Application> Applications
        {
            get { return _applications  ?? (_applications = CreateObjectSet<Application>("Applications")); }
        }
        private ObjectSet<Application> _applications;

        public ObjectSet<Component> Components
        {
            get { return _components  ?? (_components = CreateObjectSet<Component>("Components")); }
        }
        private ObjectSet<Component> _components;

        public ObjectSet<ComponentParameter> ComponentParameters
        {
            get { return _componentParameters  ?? (_componentParameters = CreateObjectSet<ComponentParameter>("ComponentParameters")); }
        }
        private ObjectSet<ComponentParameter> _componentParameters;

        #endregion
    }
}
