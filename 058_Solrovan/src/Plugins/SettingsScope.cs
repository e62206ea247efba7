namespace Solrovan.Plugins
{
    /// <summary>
    /// Which settings node a site gives. Parts name the same scope in several ways; each spelling
    /// is a member with the value of its scope.
    /// </summary>
    public enum SettingsScope
    {
        // Settings of this plug-in instance
        Plugin = 0,
        PluginInstance = Plugin,
        Configuration = Plugin,
        ssConfigurationScope = Plugin,
        Session = Plugin,

        // Settings shared by all instances of the plug-in's class
        PluginType = 1,

        // Settings of the logged-on user
        User = 2,
        CURRENT_LOGIN = User,
        StaticUserSettings = User,
        UserMachine = User,

        // Settings of this machine
        MachineSettings = 3,
        Client = MachineSettings,

        // Settings shared by every machine and user
        GlobalSettings = 4,
        Kernel = GlobalSettings,

        // The site's own node, not divided per plug-in
        MID = 5,
    }
}
