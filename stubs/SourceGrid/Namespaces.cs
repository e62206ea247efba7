// Stands in for the SourceGrid library (not served): namespaces that 045 imports without calling anything in them.
namespace SourceGrid.Cells.Virtual
{
    /// <summary>Named only by a using alias in 045.</summary>
    public class VirtualColumn
    {
    }
}

namespace SourceGrid.Cells.Editors
{
    /// <summary>Holds the namespace that 045 imports; no cell is edited in place.</summary>
    public static class EditorsNamespace
    {
    }
}

namespace SourceGrid.Cells.Models
{
    /// <summary>Holds the namespace that 045 imports; a cell keeps its own value.</summary>
    public static class ModelsNamespace
    {
    }
}
