namespace Solrovan
{
    /// <summary>
    /// This interface extends the basic interface, providing root of values storage tree.
    /// All implementation of this interface is propably already thread-safe,
    /// so any locks is not required during access,
    /// except functions marked as no-thread save.
    /// </summary>
    public interface IValueContainer2 : IValueContainer
    {
        #region Methods
        /// <summary>
        /// Добавляет новое значение value с именем name в контейнер.
        /// Если значение с таким именем уже есть - то заменяет на новое. Такой метод быстрее, чем <see cref="SetValue"/>
        /// </summary>
        /// <param name="name">
        /// Имя переменной
        ///</param>
        /// <param name="value">Значение переменной. 
        /// Если <paramref name="value">value</paramref> пусто или равно null, то обрабатывается исключительная ситуация.
        /// </param>
        void AddValue(string name, object value);

        /// <summary>
        /// Добавляет дочерний узел container_node c именем <c>name</c> в текущий контейнер.
        /// Если логический дубликат был найден, то вернет ссылку на этот контейнер. Такой метод быстрее, чем <see cref="IValueContainer.CreateNode"/>
        /// </summary>
        /// <param name="name">
        /// Имя переменной
        /// </param>
        /// <returns>
        /// Возвращает новый container_node
        /// </returns>
        IValueContainer2 AddNode(string name);
        #endregion //Methods
    }
}
