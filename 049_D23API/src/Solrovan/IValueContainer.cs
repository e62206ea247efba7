using System.Collections;

namespace Solrovan
{
    /// <summary>
    /// This is a basic interface, providing root of values storage tree.
    /// All implementation of this interface is propably already thread-safe,
    /// so any locks is not required during access,
    /// except functions marked as no-thread save.
    /// </summary>
    public interface IValueContainer : IEnumerable
    {
        #region Properties
		/// <summary>
        /// Get name of the container node (without full path)
		/// </summary>
        string ContainerName { get; }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Устанавливает значение в контейнере,
        /// если значения с таким именем в контейнере не было, то добавляет его в контейнер
        /// </summary>
        /// <param name="path">
        /// Имя пременной в путе.
        ///</param>
        /// <param name="value">Значение переменной. 
        /// Если <paramref name="value">value</paramref> не задано или равно null,
        /// то <paramref name="path">value</paramref> удаляется из контейнера.
        /// </param>
        void SetValue(string path, object value);

        /// <summary>
        /// Возвращает значение по ключу <c>name</c>
        /// </summary>
        /// <param name="path">
        /// Имя пременной в пути.
        /// </param>
        /// <returns>
        /// Если ключ не найден, то возвращает null.
        /// </returns>
        object GetValue(string path);

        /// <summary>
        /// Создает в дочерний узел container_node c именем <c>name</c>
        /// </summary>
        /// <param name="path">
        /// Имя пременной в пути.
        /// </param>
        /// <param name="name_for_user">
        /// Имя контейнера для пользователя.
        /// Если контейнер был создан в этом вызове - имя задается сразу.
        /// Если контейнр уже существует - изменяется. Если установить имя, то контейнер будет ассоциироватьсян с Профилем.
        /// </param>
        /// <returns>
        /// Если узел существует, то функция возвращает новый container_node
        /// Если узел не существует, то функция создает его и возвращает container_node.
        /// </returns>
        IValueContainer CreateNode(string path, string name_for_user);

        /// <summary>
        /// Находит дочерний узел container_node c именем <c>name</c>
        /// </summary>
        /// <param name="path">
        /// Имя пременной в пути.
        /// </param>
        /// <returns>
        /// Если узел существует, то функция возвращает новый container_node
        /// Если узел не существует, то функция возвращает null.
        /// </returns>
        IValueContainer FindNode(string path);

        #endregion //Methods

        #region IEnumerable

        /// <summary>
        /// Returns snapshot of current collection of values in container.
        /// </summary>
        IEnumerable Values
        {
            // Snapshot of the current values, so the container may change while a caller iterates
            // it. SetValue with a null value removes the entry instead of storing null. GetValue
            // and FindNode return null when the path is missing.
            get;
        }
        #endregion //IEnumerable

    }
}
