using System;
using MediaPlanner.Properties;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Метод применения скидок
    /// </summary>
    public class DiscountApplyMethod
    {
        #region Defined values

        /// <summary>
        /// Получить распространенные стратегии применения скидок
        /// </summary>
        public static DiscountApplyMethod Auto, Manual, NotApply;

        /// <summary>
        /// Values 0, 1 and 2 must stay in step with the switch in FromValue.
        /// </summary>
        static DiscountApplyMethod()
        {
            Auto = new DiscountApplyMethod(0, Resources.Str_DiscountApplyMethod_Auto);
            Manual = new DiscountApplyMethod(1, Resources.Str_DiscountApplyMethod_Manual);
            NotApply = new DiscountApplyMethod(2, Resources.Str_DiscountApplyMethod_NotApply);
        }
        #endregion

        private readonly string title;
        private readonly int value;
        
        private DiscountApplyMethod(int value, string title)
        {
            this.value = value;
            this.title = title;
        }
        
        /// <summary>
        /// Числовой эквивалент стратегии применения
        /// </summary>
        public int Value { get { return value; } }
        /// <summary>
        /// Наименование стратегии применения скидки
        /// </summary>
        public string Title { get { return title; } }
        /// <summary>
        /// Метод применения скидки определенный по указанному идентификатору
        /// </summary>
        /// <param name="value">Идентификатор - числовой эквивалент метода</param>
        /// <returns>Метод применения скидок</returns>
        public static DiscountApplyMethod FromValue(int value)
        {
            switch (value)
            {
                case 0: return Auto;
                case 1: return Manual;
                case 2: return NotApply;
                // Any value other than 0, 1 or 2 throws.
                default: throw new ArgumentException();
            }
        }
        /// <summary>
        /// Стратегия применения в виде строки
        /// </summary>
        /// <returns>Стратегия применения в виде строки</returns>
        public override string ToString()
        {
            return title;
        }
    }
}
