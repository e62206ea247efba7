using Solrovan.Plugins;

namespace RouterManualControl
{
    /// <summary>
    /// The host plug-in that owns the router's matrix connections: it loads the router settings
    /// (the main and reserve matrix addresses, the prelisten destination, the request timeout) and
    /// connects to both matrices. The manual control and meter windows depend on it and reach the
    /// matrix in charge through MatrixManager.
    /// </summary>
    public class RouterMatrixManager : IBasePlugin
    {
        private MatrixManager matrixManager;

        public static MatrixManager MatrixManager { get; private set; }

        public static IRouterSettingsManager SettingsManager { get; private set; }

        public void SetSite(IPluginSite site)
        {
            RouterSettingsManager settingsManager = new RouterSettingsManager(site as IPluginSitePersist);
            settingsManager.Load();
            SettingsManager = settingsManager;

            matrixManager = new MatrixManager(settingsManager.Settings);
            MatrixManager = matrixManager;
            matrixManager.Activate();
        }

        public void Shutdown()
        {
            if (matrixManager != null)
                matrixManager.Deactivate();
            matrixManager = null;
        }
    }
}
