using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Настройки для указанного атрибута пользователя
    /// </summary>
    [Serializable]
    public class UserAttributeSetting
    {
        public UserAttributeSetting()
        {
            // The defaults switch every conflict check off for a new setting.
            AttributeId = 0;
            CheckConflicts = false;
            DisallowConflicts = false;
            AdvertisingGridShowing = false;
        }
        /// <summary>
        /// Идентификатор атрибута
        /// </summary>
        public Int32 AttributeId { get; set; }

        /// <summary>
        /// Обозначает проверять или нет ролик на конфликт
        /// </summary>
        public Boolean CheckConflicts { get; set; }
        /// <summary>
        /// Обозначает выдавать ошибку при конфликте
        /// </summary>
        public Boolean DisallowConflicts { get; set; }

        /// <summary>
        /// Обозначает обязательное наличие ролика на конкуретнтной рекламной грани
        /// </summary>
        public Boolean AdvertisingGridShowing { get; set; }
    }
}
