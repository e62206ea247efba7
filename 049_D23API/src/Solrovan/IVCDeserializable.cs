namespace Solrovan
{
    /// <summary>
    /// Counterpart of IVCSerializable.SaveTo.
    /// </summary>
    public interface IVCDeserializable
    {
        /// <summary>
        /// загружает данные из контейнера
        /// </summary>
        /// <param name="src">Исходный контейнер</param>

        void LoadFrom(IValueContainer src);
    }
}
