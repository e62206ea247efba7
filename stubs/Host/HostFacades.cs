// Stand-ins for the native host's facades: configuration and licence (always "not licensed"),
// users and rights (administration off, the machine's user), and e-mail through the program's
// own EmailSender with the SMTP node of the shared settings.
using System;
using System.Globalization;
using System.IO;
using Solrovan;
using Solrovan.AirSchedule;
using Solrovan.Email;
using Solrovan.Sys;

namespace Host
{
    public static class HostFacades
    {
        public static void Install(PluginHost host)
        {
            SolrovanEnvironment.PluginManagerImpl = host;
            SolrovanEnvironment.ConfigurationImpl = new HostConfiguration(host);
            SolrovanEnvironment.AdministrationImpl = new HostAdministration();
            SolrovanEnvironment.EmailSenderImpl = new Solrovan.Plugins.EmailSender.EmailSender(new MailSenderParamReader());
            SolrovanEnvironment.ScheduleManagerImpl = new HostScheduleManager(host);
            SolrovanEnvironment.DigiChronosImpl = new HostChronos(host);
            SolrovanEnvironment.MdbEngineImpl = host.MdbEngine;
            SolrovanEnvironment.DmManagerImpl = new HostDmManager();
            SolrovanEnvironment.RemoteDeviceManager = new HostRemoteDeviceManager();
            HostScheduledTasks.Install(host);
        }
    }

    public class HostConfiguration : IConfiguration, ISpfConfiguration
    {
        private readonly PluginHost _host;

        public HostConfiguration(PluginHost host)
        {
            _host = host;
        }

        // No edition is licensed here.
        public bool IsDJinLite() { return false; }
        public bool IsDJinLiteLite() { return false; }
        public bool IsDJinSynergy() { return false; }

        /// <summary>
        /// The host has no licence: every licence asked for counts 0.
        /// </summary>
        public int CheckLicense(string license)
        {
            return 0;
        }

        public int GetCurrentCulture()
        {
            return CultureInfo.CurrentUICulture.LCID;
        }

        public string GetCurrentRootPath()
        {
            return _host.RootPath;
        }

        public string GetSystemPath()
        {
            return Path.Combine(_host.RootPath, "SYSTEM");
        }

        public void SavePrivateParameters()
        {
            _host.SaveSettings();
        }

        public ISpfConfiguration GetSharedSettings()
        {
            return this;
        }

        IValueContainer ISpfConfiguration.GetSharedSettings()
        {
            return _host.Settings.Node("Shared");
        }

        public IScheduleInfo GetScheduleInfoById(uint id)
        {
            return null;
        }

        public IValueContainer GetSettingsNode(Type settings_type)
        {
            return _host.Settings.Node("Types\\" + settings_type.FullName);
        }

        public IValueContainerXmlSerialize CreateValueContainer(string name)
        {
            return new ValueNode(name);
        }
    }

    /// <summary>
    /// Administration is off: the machine's user is logged on and has every right.
    /// </summary>
    public class HostAdministration : IAdministration
    {
        private readonly HostUser _user = new HostUser { Login = Environment.UserName, FullName = Environment.UserName };

        public bool TurnedOn => false;
        public IUser CurrentUser => _user;
        public bool WindowsAuthentication => false;

        public bool Logon(string user_name, string password)
        {
            return false;
        }

        public bool CheckPermission(RIGHTS operationCode, string resource_id, string resource_type)
        {
            return true;
        }

        public bool CheckDbPermission(RIGHTS operationCode, IMediaElem target_elem)
        {
            return true;
        }
    }

    public class HostUser : IUser
    {
        public string Login { get; set; }
        public string FullName { get; set; }
        public string Description { get; set; }
        public int DbId { get; set; }
        public bool Disabled { get; set; }
    }
}
