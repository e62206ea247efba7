namespace Solrovan.Plugins
{
    /// <summary>
    /// Takes the plug-in's config lines one by one: [0] is the key, the rest are its values.
    /// False rejects the line.
    /// </summary>
    public interface IConfigMember
    {
        bool ProcessConfig(string[] key_value);
    }
}
