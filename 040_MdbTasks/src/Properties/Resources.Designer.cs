namespace MdbTasks.Properties
{
    /// <summary>
    /// The part's strings (Properties/Resources.resx): page name, messages of the category check
    /// and the names of the task actions.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("MdbTasks.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}
