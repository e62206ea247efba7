namespace Solrovan.Plugins
{
    public enum PlugStatus
    {
        Enabled,
        UserDisabled,
        NotEnabled = UserDisabled,
        NoLicense,
        NoLicence = NoLicense,
    }
}
