/*
 * Stores this process's computer, application, profile and components in the configuration
 * database and answers queries over registered components. Registration runs as a chain:
 * RegisterComputer, RegisterApplication, RegisterProfile and RegisterComponent each need the
 * previous Current entity, look for an existing row, and add or update one. Database work runs
 * under _sync against a context created on demand. Outside batch mode each save also disposes the
 * context, so the next call builds a fresh one and reattaches the Current entities.
 * BeginRegistration and EndRegistration bracket a batch whose changes are saved together.
 */
using D3API.Common.Plugin;
using Solrovan.Plugins;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Linq;

namespace Solrovan.ConfigurationManager
{
    [Extender("KernelPlugins")]
    public partial class ConfigurationManagerPlugin : BasePlugin, IConfigurationManagerPlugin
    {
        private string _connectionString;
        internal ConfigurationManagerEFContainer _dbContext;
        /// <summary>
        /// True between BeginRegistration and EndRegistration; while set, SaveChanges neither saves
        /// nor disposes the context.
        /// </summary>
        private bool _isMultipleContext;
        private readonly object _sync = new object();

        #region Private methods

        protected override void OnCreate()
        {
            base.OnCreate();
        }

        protected override void OnShutdown()
        {
            // Inside a batch this save does nothing, so only EndRegistration writes a batch's
            // changes.
            lock (_sync)
            {
                SaveChanges();
            }
            base.OnShutdown();
        }



        private string ConnectionString
        {
            get
            {
                if (_connectionString == null)
                {
                    var entityBuilder = new EntityConnectionStringBuilder();

                    entityBuilder.Provider = "System.Data.SqlClient";
                    entityBuilder.Metadata = String.Format("res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl", @"ConfigurationManagerEF");
                    entityBuilder.ProviderConnectionString = Sys.MdbEngine.GetDbConnectionString(Sys.DB_STR_TYPE.CONFIG);
                    _connectionString = entityBuilder.ToString();
                }
                return _connectionString;
            }
        }

        internal ConfigurationManagerEFContainer DbContext
        {
            // Created on first use and set back to null after each save and dispose, so every call
            // gets a usable context.
            get
            {
                if (_dbContext == null)
                {
                    _dbContext = new ConfigurationManagerEFContainer(ConnectionString);
                }
                return _dbContext;
            }

        }

        #endregion

        #region Public methods

        public void BeginRegistration()
        {
            _isMultipleContext = true;
        }

        /// <summary>
        /// Saves, disposes and clears the field inside the lock, so the next access builds a new
        /// context.
        /// </summary>
        public void EndRegistration()
        {
            lock (_sync)
            {
                DbContext.SaveChanges();
                DbContext.Dispose();
                _dbContext = null;
                _isMultipleContext = false;
            }
        }

        private void SaveChanges()
        {
            // No context means nothing was loaded or changed, so there is nothing to save.
            if (_isMultipleContext || _dbContext == null)
            {
                return;
            }

            DbContext.SaveChanges();
            DbContext.Dispose();
            _dbContext = null;

        }

        public Computer CurrentComputer { get; private set; }

        public void RegisterComputer(Computer comp)
        {
            if (CurrentComputer != null)
            {
                DigiException.AssertAndLog("Current computer is already registered");
                return;
            }

            lock (_sync)
            {
                // The assignment stores the matching row or null. Names compare
                // case-insensitively, and SingleOrDefault throws if more than one computer has the
                // name. Only when nothing matches is comp itself added and saved.
                if ((CurrentComputer = this.DbContext.Computers.SingleOrDefault(o => o.Name.ToUpper() == comp.Name.ToUpper())) == null)
                {
                    CurrentComputer = comp;
                    DbContext.Computers.AddObject(comp);
                    SaveChanges();
                }
            }
        }

        /// <summary>
        /// Puts an entity held over from a disposed context into the current one. In batch mode one
        /// never saved (key 0) is added; a saved one, or any outside a batch, is attached as
        /// unchanged, so existing rows are not inserted twice.
        /// </summary>
        private void CheckEntityStateInContext(string entitySetName, object entity)
        {
            ObjectStateEntry state_entry;
            if (!DbContext.ObjectStateManager.TryGetObjectStateEntry(entity, out state_entry))
            {
                if (_isMultipleContext && DbContext.CreateEntityKey(entitySetName, entity).EntityKeyValues[0].Value.Equals(0))
                {
                    DbContext.AddObject(entitySetName, entity);
                }
                else
                {
                    //It needs for run run-time mode, in any cases,  Otherwise - An object with a null primary key value that is not marked as transient cannot be associated with an object
                    DbContext.AttachTo(entitySetName, entity);
                }
            }
        }

        public Application CurrentAplication { get; private set; }

        public void RegisterApplication(Application app)
        {
            if (CurrentComputer == null)
            {
                DigiException.AssertAndLog("Current Computer not be a null, please register your Computer");
                return;
            }
            if (CurrentAplication != null)
            {
                DigiException.AssertAndLog("Current Application is already registered");
                return;
            }
            lock (_sync)
            {
                // CurrentComputer may come from a context disposed by an earlier save, so it is
                // put into the current one before its ID or collection is used.
                CheckEntityStateInContext("Computers", CurrentComputer);
                // An application is identified by its computer and ApplicationType. A match is
                // updated from app and saved only if TrySetValue reports a change.
                if ((CurrentAplication = DbContext.Applications.SingleOrDefault(o => o.Computer.ID == CurrentComputer.ID && o.ApplicationType == app.ApplicationType)) == null)
                {
                    CurrentAplication = app;
                    // The new application is never added to an object set directly; it reaches the
                    // context only through the tracked computer's collection, whose fixup links
                    // the two.
                    CurrentComputer.ApplicationsCollection.Add(app);
                    SaveChanges();
                }
                else
                {
                    if (CurrentAplication.TrySetValue(app))
                    {
                        SaveChanges();
                    }
                }

            }
        }

        public Profile CurrentProfile { get; private set; }

        public void RegisterProfile(Profile profile)
        {
            if (CurrentAplication == null)
            {
                DigiException.AssertAndLog("Current Application not be a null, please register your Application");
                return;
            }
            if (CurrentProfile != null)
            {
                DigiException.AssertAndLog("Current Profile is already registered");
                return;
            }
            lock (_sync)
            {
                CheckEntityStateInContext("Applications", CurrentAplication);
                // Profiles match by application and name, case-insensitively; an existing profile
                // is only reused, never updated from profile.
                if ((CurrentProfile = DbContext.Profiles.SingleOrDefault(o => o.Application.ID == CurrentAplication.ID && o.Name.ToUpper() == profile.Name.ToUpper())) == null)
                {
                    CurrentProfile = profile;
                    CurrentAplication.ProfilesCollection.Add(profile);
                    SaveChanges();
                }
            }
        }

        public void RegisterComponent(Component comp)
        {
            if (CurrentProfile == null)
            {
                DigiException.AssertAndLog("CurrentProfile not be a null, please register Profile");
                return;
            }
            lock (_sync)
            {
                CheckEntityStateInContext("Profiles", CurrentProfile);
                Component tmpCom;
                // Components match by profile and ModuleName; Include loads ComponentParameters
                // with the match so TrySetValue can merge them by name.
                if ((tmpCom = DbContext.Components.Include("ComponentParameters").SingleOrDefault(o => o.Profile.ID == CurrentProfile.ID && o.ModuleName == comp.ModuleName)) == null)
                {
                    tmpCom = comp;
                    if (tmpCom.ComponentType == Component.WCFComTypeProperty)
                    {
                        // Called only for a new component of the WCF type, before it is added to
                        // the profile.
                        this.GetAvailablePort(tmpCom);
                    }
                    CurrentProfile.ComponentsCollection.Add(comp);
                    SaveChanges();
                }
                else
                {
                    if (tmpCom.TrySetValue(comp))
                    {
                        SaveChanges();
                    }
                }
            }

        }

        public void UnregisterComponent(string module_name)
        {
            lock (_sync)
            {
                ObjectStateEntry state_entry;
                // Attaches CurrentProfile if the context does not track it, as after a save
                // outside batch mode; the save runs only when a matching component is deleted.
                if (!DbContext.ObjectStateManager.TryGetObjectStateEntry(CurrentProfile, out state_entry))
                {
                    DbContext.Profiles.Attach(CurrentProfile);
                }
                Component component;
                if ((component = DbContext.Components.SingleOrDefault(o => o.Profile.ID == CurrentProfile.ID && o.ModuleName == module_name)) != null)
                {
                    DbContext.Components.DeleteObject(component);
                    SaveChanges();
                }
            }
        }

        public IEnumerable<Component> QueryComponents(string component_type = null, string app_type = null, string host_name = null, string computer = null)
        {
            IEnumerable<Component> ret;
            lock (_sync)
            {
                // DbContext.Components is held as IEnumerable, so each filter below runs in memory
                // over components as they are read. The host and component type filters are
                // case-sensitive; the computer and application type filters ignore case. ToArray
                // inside the lock reads everything before the lock is released.
                ret = DbContext.Components;
                if (!String.IsNullOrEmpty(computer))
                {
                    ret = ret.Where(o => (o.Profile.Application.Computer.Name.Equals(computer, StringComparison.InvariantCultureIgnoreCase)));
                }
                if (!String.IsNullOrEmpty(app_type))
                {
                    ret = ret.Where(o => (o.Profile.Application.ApplicationType.Equals(app_type, StringComparison.InvariantCultureIgnoreCase)));
                }
                if (!String.IsNullOrEmpty(host_name))
                {
                    ret = ret.Where(o => (o.Profile.Application.HostName == host_name));
                }
                if (!String.IsNullOrEmpty(component_type))
                {
                    ret = ret.Where(o => (o.ComponentType == component_type));
                }
                ret = ret.ToArray();
            }
            return ret;
        }
        #endregion
    }
}
