using System.Collections.Generic;

namespace Solrovan.ConfigurationManager
{
    public interface IConfigurationManagerPlugin
    {
        /// <summary>
        /// Starts a batch in which saves are held until EndRegistration.
        /// </summary>
        void BeginRegistration();
        /// <summary>
        /// Saves the batch and disposes the context.
        /// </summary>
        void EndRegistration();

        /// <summary>
        /// Текущий компьютер
        /// </summary>
        Computer CurrentComputer { get; }
        /// <summary>
        /// Иницииует регистрацию компьютер
        /// </summary>
        /// <param name="comp"></param>
        void RegisterComputer(Computer comp);

        /// <summary>
        /// Текущая регистрируемая аппликация
        /// </summary>
        Application CurrentAplication { get; }
        /// <summary>
        /// Иницииует регистрацию аппликации
        /// </summary>
        /// <param name="app">регистрируемая аппликация</param>
        void RegisterApplication(Application app);

        /// <summary>
        /// Текущий профиль
        /// </summary>
        Profile CurrentProfile { get; }
        /// <summary>
        /// Иницииует регистрацию профиля
        /// </summary>
        /// <param name="profile">регистриуемый профиль</param>
        void RegisterProfile(Profile profile);

        /// <summary>
        /// Иницииует регистрацию компонента
        /// </summary>
        /// <param name="comp">регистриуемый компонент</param>
        void RegisterComponent(Component comp);

        /// <summary>
        /// Снимает регистарцию компонента
        /// </summary>
        /// <param name="module_name"></param>
        void UnregisterComponent(string module_name);

        /// <summary>
        /// Запрашивает список компонентов
        /// </summary>
        /// <param name="component_type">тот компонента. Если указан, - список вернет компоненты только этого типа, если нет - вернутся все компоненты</param>
        /// <param name="app_type">тип аппликейшена</param>
        /// <param name="host_name">имя хоста</param>
        /// <param name="computer">имя компьютера</param>
        /// <returns>Список компонентов</returns>
        IEnumerable<Component> QueryComponents(string component_type = null, string app_type = null, string host_name = null, string computer = null);
    }
}
