/*
 * Holds the value-container names shared by the code that writes check results and the code that
 * reads them: the DbReflection then AudioCheck path, and the ModifyFT, Result and Log entries
 * under it.
 */
namespace SchedulerMediaAnalyser.Plugin
{
    class ConstantsLib
    {
        internal static readonly string _dbReflectionProperty = "DbReflection";
        internal static readonly string _audioCheckProperty = "AudioCheck";

        internal static string[] _audioCheckPath = new string[]{ _dbReflectionProperty, _audioCheckProperty };

        internal static readonly string _modifyFTProperty = "ModifyFT";
        internal static readonly string _resultProperty = "Result";        
        internal static readonly string _logProperty = "Log";
    }
}
