/*
 * Matrix type names; Matrix.Load compares the stored type against Synapse.
 */
namespace MatrixTypes
{
    public class Constants
    {
        public static readonly string Axia = "Axia";
        public static readonly string Synapse = "Synapse";
    }
}
