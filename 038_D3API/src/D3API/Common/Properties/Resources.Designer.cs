namespace D3API.Common.Properties
{


    /// <summary>
    ///  Класс ресурса со строгой типизацией для поиска локализованных строк и др.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///  Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("D3API.Common.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///  Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///  обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Add.
        /// </summary>
        public static string Add
        {
            get
            {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Delete.
        /// </summary>
        public static string Delete
        {
            get
            {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Время удержания пиков сигнала.
        /// </summary>
        public static string SStrRes_PeakHoldTime_UserName
        {
            get
            {
                return ResourceManager.GetString("SStrRes_PeakHoldTime_UserName", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Скорость спадания уровня столбца, dB/s.
        /// </summary>
        public static string StrRes_BarFallDbSec
        {
            get
            {
                return ResourceManager.GetString("StrRes_BarFallDbSec", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Скорость спадания пиков, dB/s.
        /// </summary>
        public static string StrRes_BarFallDbSec_UserName
        {
            get
            {
                return ResourceManager.GetString("StrRes_BarFallDbSec_UserName", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Измерители сигнала.
        /// </summary>
        public static string StrRes_MeterDataCategoryName
        {
            get
            {
                return ResourceManager.GetString("StrRes_MeterDataCategoryName", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Имя.
        /// </summary>
        public static string StrRes_Name
        {
            get
            {
                return ResourceManager.GetString("StrRes_Name", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Скорость спадания уровня пиков, dB/s.
        /// </summary>
        public static string StrRes_PeakFallDbSec
        {
            get
            {
                return ResourceManager.GetString("StrRes_PeakFallDbSec", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Скорость спадания пиков сигнала, dB/s.
        /// </summary>
        public static string StrRes_PeakFallDbSec_UserName
        {
            get
            {
                return ResourceManager.GetString("StrRes_PeakFallDbSec_UserName", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Время удержания пиков, с.
        /// </summary>
        public static string StrRes_PeakHoldTime
        {
            get
            {
                return ResourceManager.GetString("StrRes_PeakHoldTime", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Система управления видеокамерами.
        /// </summary>
        public static string txt_Cameras_Management_System
        {
            get
            {
                return ResourceManager.GetString("txt_Cameras_Management_System", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Расписной процессинг.
        /// </summary>
        public static string txt_Category_Schedule_processing
        {
            get
            {
                return ResourceManager.GetString("txt_Category_Schedule_processing", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Автоматизация задач.
        /// </summary>
        public static string txt_Category_Task_automation
        {
            get
            {
                return ResourceManager.GetString("txt_Category_Task_automation", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Сервер значений.
        /// </summary>
        public static string txt_Category_Value_Server
        {
            get
            {
                return ResourceManager.GetString("txt_Category_Value_Server", resourceCulture);
            }
        }

        /// <summary>
        ///  Поиск локализованной строки, похожей на Имя столбеца со свойствами.
        /// </summary>
        public static string txt_PropertyColumnName
        {
            get
            {
                return ResourceManager.GetString("txt_PropertyColumnName", resourceCulture);
            }
        }
    }
}
