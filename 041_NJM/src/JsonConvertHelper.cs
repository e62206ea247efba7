using Newtonsoft.Json;
using NJM.Model;
using System;

namespace NJM
{
    public static class JsonConvertHelper
    {
        /// <summary>
        /// Десериализует данные из JSON в IActivitySchedule
        /// </summary>
        /// <returns>Объект для настройки активности или null, если данные повреждены</returns>
        public static CommonActivitySchedule DeserializeActivityIntervals(String json)
        {
            // Null input yields null rather than an exception.
            if (json == null)
                return null;
            // Any parse failure is swallowed and reported as null, so callers cannot tell corrupt
            // JSON from a null literal.
            try
            {
                return JsonConvert.DeserializeObject<CommonActivitySchedule>(json);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Сериализует данные 
        /// </summary>
        /// <param name="value">Данные для настройки активности</param>
        /// <returns>Строка в формате JSON</returns>
        public static String SerializeActivityIntervals(IActivitySchedule value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
