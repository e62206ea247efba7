/*
 * Holds the property name under which loudness components are stored.
 */
namespace LoudnessComponent
{
    public class Constants
    {
        internal const string LOUDNESS_COMPONENTS_PROP = "LoudnessComponents";
    }
}
