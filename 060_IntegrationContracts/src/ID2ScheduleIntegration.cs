using D23API.Fields;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace IntegrationContracts
{
    /// <summary>
    /// Available field values come back as List&lt;object&gt;, so FieldValueWithTitle and its list
    /// have to be declared as known types, or the serializer will reject them in object-typed
    /// slots. SessionMode.Required below means every binding used with this contract must support
    /// sessions, as the client's NetTcpBinding does.
    /// </summary>
    [ServiceKnownType(typeof(FieldValueWithTitle))]
    [ServiceKnownType(typeof(List<FieldValueWithTitle>))]
    [ServiceKnownType(typeof(List<object>))]
    /// <summary>
    /// Опубликованный IntegrationService контракт. Для пользователя сервиса TrafficManager и C# класса-обертки для WCF
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example", SessionMode = SessionMode.Required)]
    public interface ID2ScheduleIntegration
    {                
        /// <summary>
        /// The client forwards every operation straight through its channel except
        /// GetAvailableValues. That one is answered from a cache shared by all clients of the same
        /// endpoint, so values changed on the service side are seen only after a reset.
        /// </summary>
        [OperationContract]
        List<int> GetIntegratedSchedules();

        /// <summary>
        /// Получить интегрированное с внешней системой расписание
        /// </summary>
        /// <param name="d2_schedule_id">Id расписания в D2</param>
        /// <param name="from">дата, начиная с которой нужно его отобразить</param>
        /// <param name="to">последняя дата, которую нужно отобразить</param>
        [OperationContract]
        List<byte[]> GetD2Schedule(int d2_schedule_id, DateTime from, DateTime to);        

        /// <summary>
        /// Получить список служебных полей, должных к заполнению для позиции или варианта
        /// </summary>
        /// <param name="d2_schedule_id">id расшары в D2</param>
        /// <param name="purpose">Назначение полей</param>
        /// <returns>Доступные поля - см. <see cref="D23API.Fields.FieldDescription"/></returns>
        [OperationContract]
        List<FieldDescription> GetAvailableFields(int d2_schedule_id, FieldPurposes purpose);

        /// <summary>
        /// Получить варианты доступных значений служебного поля
        /// </summary>
        /// <param name="d2_schedule_id">Id расшары в D2</param>
        /// <param name="field">Описание служебного поля, варианты которого нужно получить</param>
        /// <returns>Варианты возможных значений поля</returns>
        [OperationContract]
        List<object> GetAvailableValues(int d2_schedule_id, FieldDescription field);

        /// <summary>
        /// Получить доступные для интеграции рекламные тексты в заданной позиции
        /// </summary>
        /// <param name="d2_schedule_id">Id расшары в D2</param>
        /// <param name="pos_id">Id позиции расписания, в которой нужно вставить рекламный текст</param>
        /// <param name="time">ТАЙМКОД, где планируется позиция</param>
        /// <param name="max_result">Максимальное количество результатов</param>
        /// <param name="filter">Фильтр по служебным полям</param>
        /// <returns>Сериализованный список возможных рекламных обьявлений для запрошенной позиции</returns>
        [OperationContract]
        byte[] GetVariants(int d2_schedule_id, string pos_id, DateTime time, int max_result, List<FieldOperation> filter);

        /// <summary>
        /// Изменить расписание, сохранив результат
        /// </summary>
        /// <param name="d2_schedule_id">Id расшары в D2</param>
        /// <param name="pos_id">Id позиции расписания, которую нужно модифицировать</param>
        /// <param name="id_number">id_number варианта, которым нужно заменить текст позиции в pos_id</param>        
        /// <param name="partition">Индекс элемента в позиции, которую нужно изменить</param>  
        [OperationContract]
        void UpdateSchItem(int d2_schedule_id, string pos_id, string id_number, int partition);


        /// <summary>
        /// Вставить рекламу в расписании.
        /// </summary>  
        /// <param name="d2_schedule_id">Id расшары в D2</param>      
        /// <param name="pos_id">Запрошенная позиция для вставки. Если before_or_after, то рекламу нужно вставить До pos_id, иначе после pos_id</param>
        /// <param name="id_number">id_number варианта, который нужно вставить</param>        
        /// <param name="partition">Индекс элемента в позиции, в которую нужно вставлять позицию</param>  
        /// <param name="before_or_after">Чтобы реклама была вставлена в расписание До позиции - true, После позиции - false</param>
        /// <returns>ID позиции, которая вставлена в расписании</returns>
        [OperationContract]
        string AddSchItem(int d2_schedule_id, string pos_id, bool before_or_after, string id_number, int partition);


        /// <summary>
        /// Удалить позицию из расписания
        /// </summary>
        /// <param name="d2_schedule_id"></param>
        /// <param name="pos_id"></param>
        [OperationContract]
        void DelSchItem(int d2_schedule_id, string pos_id);
    }
}
