using MediaPlanner.ObjectModel;
namespace MediaPlanner.Collections
{
    /// <summary>
    /// Класс таблицы для хранения объектов рекламно выходных граней
    /// </summary>
    public class BaseCostsTable: Table<int, Day, BaseCost>
    {        
    }
}
