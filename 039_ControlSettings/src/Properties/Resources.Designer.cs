namespace ControlSettings.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ControlSettings.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Background.
        /// </summary>
        internal static string Indicator_Background {
            get {
                return ResourceManager.GetString("Indicator_Background", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Background color of the indicator.
        /// </summary>
        internal static string Indicator_Background_Desc {
            get {
                return ResourceManager.GetString("Indicator_Background_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Border.
        /// </summary>
        internal static string Indicator_Border {
            get {
                return ResourceManager.GetString("Indicator_Border", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Border color of the indicator.
        /// </summary>
        internal static string Indicator_Border_Desc {
            get {
                return ResourceManager.GetString("Indicator_Border_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Bottom level.
        /// </summary>
        internal static string Indicator_BottomLevel {
            get {
                return ResourceManager.GetString("Indicator_BottomLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Bottom level in dBFS.
        /// </summary>
        internal static string Indicator_BottomLevel_Desc {
            get {
                return ResourceManager.GetString("Indicator_BottomLevel_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Bottom zone.
        /// </summary>
        internal static string Indicator_BottomZone {
            get {
                return ResourceManager.GetString("Indicator_BottomZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Indicator color for the bottom zone.
        /// </summary>
        internal static string Indicator_BottomZoneColor_Desc {
            get {
                return ResourceManager.GetString("Indicator_BottomZoneColor_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Indicator colors.
        /// </summary>
        internal static string Indicator_CategoryColors {
            get {
                return ResourceManager.GetString("Indicator_CategoryColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Other.
        /// </summary>
        internal static string Indicator_CategoryOther {
            get {
                return ResourceManager.GetString("Indicator_CategoryOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Scale.
        /// </summary>
        internal static string Indicator_CategoryScale {
            get {
                return ResourceManager.GetString("Indicator_CategoryScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Timers.
        /// </summary>
        internal static string Indicator_CategoryTimers {
            get {
                return ResourceManager.GetString("Indicator_CategoryTimers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Indicator background.
        /// </summary>
        internal static string Indicator_IndBackground {
            get {
                return ResourceManager.GetString("Indicator_IndBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Background color of the indicator.
        /// </summary>
        internal static string Indicator_IndBackground_Desc {
            get {
                return ResourceManager.GetString("Indicator_IndBackground_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Scale labels.
        /// </summary>
        internal static string Indicator_Labels {
            get {
                return ResourceManager.GetString("Indicator_Labels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Custom label, separated by commas.
        /// </summary>
        internal static string Indicator_Labels_Desc {
            get {
                return ResourceManager.GetString("Indicator_Labels_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Margin.
        /// </summary>
        internal static string Indicator_Margin {
            get {
                return ResourceManager.GetString("Indicator_Margin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на The distance from the sides of the components to the inside of the indicator.
        /// </summary>
        internal static string Indicator_Margin_Desc {
            get {
                return ResourceManager.GetString("Indicator_Margin_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Middle zone.
        /// </summary>
        internal static string Indicator_MiddleZone {
            get {
                return ResourceManager.GetString("Indicator_MiddleZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Top-bottom scale indication area, as a percentage of the height of the indicator.
        /// </summary>
        internal static string Indicator_MiddleZone_Desc {
            get {
                return ResourceManager.GetString("Indicator_MiddleZone_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Indicator color for the middle zone.
        /// </summary>
        internal static string Indicator_MiddleZoneColor_Desc {
            get {
                return ResourceManager.GetString("Indicator_MiddleZoneColor_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Overload.
        /// </summary>
        internal static string Indicator_Overload {
            get {
                return ResourceManager.GetString("Indicator_Overload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Indicator hold time, after which it returns to its original color.
        /// </summary>
        internal static string Indicator_Overload_Desc {
            get {
                return ResourceManager.GetString("Indicator_Overload_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Scale.
        /// </summary>
        internal static string Indicator_Scale {
            get {
                return ResourceManager.GetString("Indicator_Scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Scale color.
        /// </summary>
        internal static string Indicator_ScaleColor_Desc {
            get {
                return ResourceManager.GetString("Indicator_ScaleColor_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Scale.
        /// </summary>
        internal static string Indicator_ScaleType {
            get {
                return ResourceManager.GetString("Indicator_ScaleType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Индикатор масштаба.
        /// </summary>
        internal static string Indicator_ScaleType_Desc {
            get {
                return ResourceManager.GetString("Indicator_ScaleType_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Simple gradient.
        /// </summary>
        internal static string Indicator_SimpleGradient {
            get {
                return ResourceManager.GetString("Indicator_SimpleGradient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Determines the type of gradient display.
        /// </summary>
        internal static string Indicator_SimpleGradient_Desc {
            get {
                return ResourceManager.GetString("Indicator_SimpleGradient_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Border thickness.
        /// </summary>
        internal static string Indicator_ThicknessBorder {
            get {
                return ResourceManager.GetString("Indicator_ThicknessBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Border thickness of the indicator.
        /// </summary>
        internal static string Indicator_ThicknessBorder_Desc {
            get {
                return ResourceManager.GetString("Indicator_ThicknessBorder_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Peaks height.
        /// </summary>
        internal static string Indicator_ThicknessPeaks {
            get {
                return ResourceManager.GetString("Indicator_ThicknessPeaks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Height of the peak overload indicator.
        /// </summary>
        internal static string Indicator_ThicknessPeaks_Desc {
            get {
                return ResourceManager.GetString("Indicator_ThicknessPeaks_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Top zone.
        /// </summary>
        internal static string Indicator_TopZone {
            get {
                return ResourceManager.GetString("Indicator_TopZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Top-bottom scale indication area, as a percentage of the height of the indicator.
        /// </summary>
        internal static string Indicator_TopZone_Desc {
            get {
                return ResourceManager.GetString("Indicator_TopZone_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Indicator color for the upper zone.
        /// </summary>
        internal static string Indicator_TopZoneColor_Desc {
            get {
                return ResourceManager.GetString("Indicator_TopZoneColor_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Transitional zone.
        /// </summary>
        internal static string Indicator_TransitionalZone {
            get {
                return ResourceManager.GetString("Indicator_TransitionalZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Area of color transition between zones. If the values of the upper and middle zones are equal, this parameter is not applicable.
        /// </summary>
        internal static string Indicator_TransitionalZone_Desc {
            get {
                return ResourceManager.GetString("Indicator_TransitionalZone_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Upper level.
        /// </summary>
        internal static string Indicator_UpperLevel {
            get {
                return ResourceManager.GetString("Indicator_UpperLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Upper level in dBFS.
        /// </summary>
        internal static string Indicator_UpperLevel_Desc {
            get {
                return ResourceManager.GetString("Indicator_UpperLevel_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Without Signal.
        /// </summary>
        internal static string Indicator_WithoutSignal {
            get {
                return ResourceManager.GetString("Indicator_WithoutSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Time after which, in the absence of a signal, the indicator switches to the specified mode.
        /// </summary>
        internal static string Indicator_WithoutSignal_Desc {
            get {
                return ResourceManager.GetString("Indicator_WithoutSignal_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Indicator color in the absence of a signal.
        /// </summary>
        internal static string Indicator_WithoutSignalColor_Desc {
            get {
                return ResourceManager.GetString("Indicator_WithoutSignalColor_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Zero Label.
        /// </summary>
        internal static string Indicator_ZeroLabel {
            get {
                return ResourceManager.GetString("Indicator_ZeroLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Displaying a 0dB label on the indicator scale is not automatic. To display a value other than 0dB on the scale, use this field.
        /// </summary>
        internal static string Indicator_ZeroLabel_Desc {
            get {
                return ResourceManager.GetString("Indicator_ZeroLabel_Desc", resourceCulture);
            }
        }
    }
}
