using System;

namespace NetHelpers
{
    /// <summary>
    /// Базовый интерфейс для создания своих глобальных и локальных событий в очередях
    /// 
    /// Смысл его размещения в NetHelpers, а не Badger.Common — в унификации обработки очередей.
    /// Да и не только их - подписка на события далеко не всегда происходит сразу
    /// 
    /// </summary>
    public interface IEventContainer
    {
        /// <summary>
        /// Typed access to Arguments.
        /// </summary>
        T GetArgument<T>();

        object Arguments { get; }

        object Sender { get; }
    }

    // Абстракция EventQueue для вставления в EventsProxy и для отогрузки не EventQueue
    public interface IEventsQueue : IDisposable
    {
        // назначение обработчика
        object Handler { get; }

        // самый главный метод
        void EnqueueEvent( IEventContainer item );

        /// <summary>
        /// Runs the handlers for the events queued so far.
        /// </summary>
        void CallHandlers();
    }

}
