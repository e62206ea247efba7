namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Метод расстановки роликов
    /// </summary>
    public class PlacementMethod
    {
        /// <summary>
        /// Инициализирует метод расстановки
        /// </summary>
        /// <param name="method">Метод</param>
        /// <param name="name">Название</param>
        public PlacementMethod(TrailerPlacementMethod method, string name)
        {
            // Both values are stored as given; there is no check on the name.
            Method = method;
            Name = name;
        }
        /// <summary>
        /// Метод расстановки роликов
        /// </summary>
        public TrailerPlacementMethod Method { get; set; }
        /// <summary>
        /// Название метода расстановки
        /// </summary>
        public string Name { get; set; }
    }
}
