using System.ComponentModel;
using Solrovan.Helpers;
using MediaIntegration.Properties;
using MediaIntegration.Utils;

namespace MediaIntegration.BL.Models
{
    /// <summary>
    /// Текст из ТЗ для МедиаПлана:
    /// 
    /// Три значения:
    /// 
    ///     Все ролики (рекламные, новостийные, музыкальные)
    ///     Только привязанные ролики (не учитываются программные, новостийные и т.д.)
    ///     Блокированы (никакие ролики не учитываются)
    /// </summary>
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum AllowedBlocks
    {
        /// <summary>
        /// Values are implicit from 0, so reordering members changes any stored or serialized
        /// number.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AllowedBlocks_Blocked), typeof(Resources))]
        Blocked,
        [LocalizedDescription(nameof(Resources.AllowedBlocks_OnlyLinked), typeof(Resources))]
        OnlyLinked,
        [LocalizedDescription(nameof(Resources.AllowedBlocks_AllMedia), typeof(Resources))]
        AllMedia,
        /// <summary>
        /// The summary lists three choices but there are four members; All and AllMedia are
        /// distinct values.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AllowedBlocks_All), typeof(Resources))]
        All
    }
}
