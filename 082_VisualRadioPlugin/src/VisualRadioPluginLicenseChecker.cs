using Solrovan.Sys;

namespace VisualRadioPlugin
{
    /// <summary>
    /// The plug-in's licences, asked of the host at each read: a feature runs only where the
    /// host counts its licence above zero.
    /// </summary>
    public static class VisualRadioPluginLicenseChecker
    {
        public static bool HasVmixDriverLicense => Has("component:VisualRadioPlugin.VmixDriver");

        public static bool HasSceneManagerLicense => Has("component:VisualRadioPlugin.SceneManager");

        public static bool HasCameraControlLicense => Has("component:VisualRadioPlugin.CameraControl");

        public static bool HasActionManagerLicense => Has("component:VisualRadioPlugin.ActionManager");

        private static bool Has(string license)
        {
            return Solrovan.SolrovanEnvironment.ConfigurationImpl != null && Configuration.CheckLicense(license) > 0;
        }
    }
}
