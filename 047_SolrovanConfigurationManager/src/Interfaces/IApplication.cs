/*
 * A read view of an application: its type, install location, host, port and profiles.
 */
using System.Collections.Generic;

namespace Solrovan.ConfigurationManager.Interfaces
{
    public interface IApplication : IMetaData, IModification
    {
        string ApplicationType { get; }
        string InstallationPath { get; set; }
        string HostName { get; }
        int Port { get; set; }
        IEnumerable<IProfile> Profiles { get; }

    }
}
