using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Flag values; 8 is unused and Undefined is bit 30, so types can be combined with bitwise OR.
    /// </summary>
    [Flags]
    public enum GridBlockType
    {
        /// <summary>
        /// Тайм для рекламных сюжетов
        /// </summary>
        Advertisement = 1,

        /// <summary>
        /// Тайм для новостных сюжетов
        /// </summary>
        News = 2,

        /// <summary>
        /// Тайм для шоу сюжетов
        /// </summary>
        Show = 4,

        /// <summary>
        /// Проект музыкальных списков
        /// </summary>
        Music = 16,

        /// <summary>
        /// Тип тайма не задан
        /// </summary>
        Undefined = 1 << 30
    }
}
