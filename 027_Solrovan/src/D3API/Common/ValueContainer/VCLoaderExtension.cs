using Solrovan;

namespace D3API.Common.ValueContainer
{
    /// <summary>
    /// VCLoader's reads with a default as methods of the container: container.Load("Key", 0).
    /// </summary>
    public static class VCLoaderExtension
    {
        public static bool Load(this IValueContainer cont, string path, bool def)
        {
            return VCLoader.Load(cont, path, def);
        }

        public static int Load(this IValueContainer cont, string path, int def)
        {
            return VCLoader.Load(cont, path, def);
        }

        public static double Load(this IValueContainer cont, string path, double def)
        {
            return VCLoader.Load(cont, path, def);
        }

        public static string Load(this IValueContainer cont, string path, string def)
        {
            return VCLoader.Load(cont, path, def);
        }

        public static T LoadEnum<T>(this IValueContainer cont, string path, T def) where T : struct
        {
            return VCLoader.LoadEnum(cont, path, def);
        }
    }
}
