namespace D23API.Fields
{
    /// <summary>
    /// Information is the default value (0).
    /// </summary>
    public enum FieldPurposes
    {
        /// <summary>
        /// Поле предназначено для отображения произвольной информации
        /// </summary>
        Information,

        /// <summary>
        /// Поле-фильтр, данные из такого поля будут использованны в качестве фильтра для соответствующих запросов
        /// </summary>
        Filtering,

        /// <summary>
        /// Поле варианта (рекламного текста), предлагаемого для позиции расписания (060)
        /// </summary>
        VariantItem
    }
}
