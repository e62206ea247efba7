namespace Solrovan.Practices.Prism.Extender.View
{
    /// <summary>
    /// Интерфейс вида
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Объект контекста данных
        /// </summary>
        object DataContext { get; set; }
    }
}
