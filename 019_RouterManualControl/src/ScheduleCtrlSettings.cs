using System;
using System.Xml.Serialization;

using Solrovan;
using Solrovan.Plugins;

using D3API.Common;
using D3API.Common.ValueContainer;

namespace RouterManualControl
{
    /// <summary>
    /// Класс управляет сохранением/загрузкой настроек для контроллеров:
    ///  - ScheduleModifierDlgCtrl
    /// </summary>
    public class ScheduleCtrlSettings
    {
        #region --- Fields ---
        /// <summary>
        /// Имя корневой ноды
        /// </summary>
        private const string SettingsRootNodeName = "RouterScheduleControlPluginSettings";

        /// <summary>
        /// Имя ноды с данными о вида
        /// </summary>
        private const string ViewSettingsNodeName = "ViewSettings";
        #endregion

        #region --- Properties ---
        /// <summary>
        /// Cмещение для следующей задачи в %
        /// </summary>
        public int NextActionPositionOffset = 5;
        /// <summary>
        /// За сколько секунд до начала задачи включать автоматически просмотр 
        /// </summary>
        public int AutoWatchAfterIdle = 30;
        /// <summary>
        /// Включен/выключен режим автоматического просмотра задачи до её выполнения
        /// </summary>
        public bool EnableAutoWatchMode = true;
        #endregion

        #region --- Public methods ---
        /// <summary>
        /// Загружаем настройки из хоста
        /// </summary>
        public void LoadSettings(IPluginSitePersist sitePersist)
        {
            // Reads from the user-scope settings tree; a missing root node leaves the field
            // defaults (true, 5, 30) in place.
            IValueContainer rootSettingsNode = sitePersist.GetSettingsNode(Solrovan.Plugins.SettingsScope.User).FindNode(SettingsRootNodeName);
            if (rootSettingsNode == null)
            {
                // Nothing was ever saved for this user, so the initializer values stay as they
                // are.
                return;
            }

            // Чтение данных о виде
            EnableAutoWatchMode        = VCLoader.Load(rootSettingsNode, ViewSettingsNodeName + @"\EnableAutoWatchMode", true);
            // Each default passed to VCLoader matches the field initializer, so a partly written
            // node gives the same result as a missing one.
            NextActionPositionOffset   = VCLoader.Load(rootSettingsNode, ViewSettingsNodeName + @"\NextActionPositionOffset", 5);
            AutoWatchAfterIdle         = VCLoader.Load(rootSettingsNode, ViewSettingsNodeName + @"\AutoWatchAfterIdle", 30);
        }

        /// <summary>
        /// Сохраняем настройки в хост
        /// </summary>
        public void SaveSettings(IPluginSitePersist sitePersist)
        {
            // Save writes to the same user-scope node that LoadSettings reads, so the two stay
            // symmetric.
            IValueContainer rootSettingsNode = sitePersist.GetSettingsNode(Solrovan.Plugins.SettingsScope.User);
            IValueContainer selfRootSettingsNode = rootSettingsNode.FindNode(SettingsRootNodeName);
            if (selfRootSettingsNode == null)
            {
                // The root node is created on first save so that later SetValue calls always have
                // a parent.
                selfRootSettingsNode = rootSettingsNode.CreateNode(SettingsRootNodeName, SettingsRootNodeName);
            }
            
            // Сохранение данных о виде
            selfRootSettingsNode.SetValue(ViewSettingsNodeName + @"\EnableAutoWatchMode"       , Convert.ToInt32(EnableAutoWatchMode));
            // The bool above is stored as 0/1 through Convert.ToInt32, and LoadSettings reads it
            // back as a bool.
            selfRootSettingsNode.SetValue(ViewSettingsNodeName + @"\NextActionPositionOffset"  , Convert.ToInt32(NextActionPositionOffset));
            selfRootSettingsNode.SetValue(ViewSettingsNodeName + @"\AutoWatchAfterIdle"        , Convert.ToInt32(AutoWatchAfterIdle));
        }
        #endregion
    }
}
