namespace Solrovan
{
    /// <summary>
    /// Интерфейс сериализации объекта
    /// </summary>
    public interface IVCSerializable
    {
        /// <summary>
        /// Сохраняет состояние объекта в контейнере
        /// </summary>
        /// <param name="dst">Контейнер-приёмник</param>
        /// <param name="options">Опции сериализации</param>
        void SaveTo(IValueContainer dst, ISerializeOptions options);
    }
}
