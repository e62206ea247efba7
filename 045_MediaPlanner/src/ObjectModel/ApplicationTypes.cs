/*
 * Four application kinds: iexplorer, excel, word and excel2007.
 */
namespace MediaPlanner.ObjectModel
{
    public enum ApplicationTypes
    {
        iexplorer,
        excel,
        word,
        excel2007
    }
}
