namespace Solrovan
{
    public static class ValueContainerExtension
    {
        /// <summary>
        /// CreateNode without a name for the user.
        /// </summary>
        public static IValueContainer CreateNode(this IValueContainer container, string path)
        {
            return container.CreateNode(path, "");
        }
    }
}
