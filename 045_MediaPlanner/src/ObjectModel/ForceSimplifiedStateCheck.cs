/*
 * Whether state checks follow the common settings or are forced to simplified or full.
 */
namespace MediaPlanner.ObjectModel
{
    public enum ForceSimplifiedStateCheck
    {
        FromCommonSettings,
        ForceSimplifiedStateCheck,
        ForceFullStateCheck
    }
}
