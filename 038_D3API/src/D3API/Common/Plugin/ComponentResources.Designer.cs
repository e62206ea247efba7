namespace D3API.Common.Plugin
{
    /// <summary>
    /// Default icon and group name of a plug-in component (ComponentResources.resx).
    /// </summary>
    internal class ComponentResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("D3API.Common.Plugin.ComponentResources", typeof(ComponentResources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap ComponentD2Icon => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ComponentD2Icon");

        internal static string Txt_Miscellaneous => ResourceManager.GetString("Txt_Miscellaneous");
    }
}
