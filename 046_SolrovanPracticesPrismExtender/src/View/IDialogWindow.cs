namespace Solrovan.Practices.Prism.Extender.View
{
    /// <summary>
    /// Интерфейс дилгового окна
    /// </summary>
    public interface IDialogWindow : IView
    {
        /// <summary>
        /// Метод открытия дилогового окна
        /// </summary>
        void Show();

        /// <summary>
        /// Метод вызова диалогового окна
        /// </summary>
        /// <param name="owner"> Родительский объект</param>
        void ShowDialog(object owner);

        /// <summary>
        /// Событие закрытия диалогового окна
        /// </summary>
        event System.EventHandler Closed;

        /// <summary>
        /// Метод завершения диалогового окна
        /// </summary>
        void Close();
    }
}
