using System;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Заказчик
    /// </summary>
    public class Covenantee: BusinessEntity, ICloneable
    {
        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public Covenantee(){}
        /// <summary>
        /// Инициализирует экземпляр класса с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификатор</param>
        public Covenantee(int id): base(id){}

        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Контактные данные
        /// </summary>
        public string Contacts { get; set; }
        /// <summary>
        /// Рекламное агентсво
        /// </summary>
        public string Agency { get; set; }
        /// <summary>
        /// Ответственный менеджер
        /// </summary>
        public User ResponsibleManager { get; set; }
        /// <summary>
        /// В каком времени был создан заказчик
        /// </summary>
        public DateTime InsertionTime { get; set; }
        /// <summary>
        /// В каком времени был изменен заказчик
        /// </summary>
        public DateTime ModificationTime { get; set; }
        /// <summary>
        /// Стратегия применения скидки заказчика
        /// </summary>
        public DiscountApplyType DiscountType { get; set; }
        /// <summary>
        /// Размер скидки заказчика
        /// </summary>
        public double DiscountValue { get; set; }
        /// <summary>
        /// Использовать или нет скидку для данного заказчика
        /// </summary>
        public bool UseDiscount { get; set; }
        /// <summary>
        /// Not copied by Clone.
        /// </summary>
        public string ID_number { get; set; }

        /// <summary>
        /// Строка с именем заказчика
        /// </summary>
        /// <returns>Имя заказчика</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Создает копию объекта заказчика
        /// </summary>
        /// <returns>Копия заказчика</returns>
        public object Clone()
        {
            // Keeps the same Id; ResponsibleManager is shared by reference, and ID_number is left
            // unset on the copy.
            return new Covenantee(this.Id) { Name = Name, Contacts = Contacts, Agency = Agency, InsertionTime = InsertionTime, ModificationTime = ModificationTime, ResponsibleManager = ResponsibleManager, DiscountType = DiscountType, DiscountValue = DiscountValue, UseDiscount = UseDiscount };
        }
    }
}
