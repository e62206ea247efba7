// Stand-in for the Office core types (Microsoft.Office.Core, office.dll) that Excel through COM
// takes, which are not to be had here: only what 052 passes.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoFalse = 0,
        msoCTrue = 1,
    }
}
