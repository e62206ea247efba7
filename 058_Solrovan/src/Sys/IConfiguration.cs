using System;

namespace Solrovan.Sys
{
    /// <summary>
    /// The host's configuration: edition and licence checks, paths, culture and settings nodes.
    /// </summary>
    public interface IConfiguration : ID23Configuration
    {
        int GetCurrentCulture();
        int CheckLicense(string license);
        string GetCurrentRootPath();
        string GetSystemPath();
        void SavePrivateParameters();
        ISpfConfiguration GetSharedSettings();
        IValueContainer GetSettingsNode(Type settings_type);
        IValueContainerXmlSerialize CreateValueContainer(string name);
    }
}
