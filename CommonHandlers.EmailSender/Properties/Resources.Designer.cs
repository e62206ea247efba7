namespace CommonHandlers.Properties
{
    /// <summary>
    /// Strings of the mail sender (Properties/Resources.resx).
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("CommonHandlers.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        public static string EmailParamsConfig => ResourceManager.GetString("EmailParamsConfig");
    }
}
