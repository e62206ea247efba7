namespace D3API.Properties
{
    /// <summary>
    /// Strings of the host API (D3API/Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("D3API.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}
