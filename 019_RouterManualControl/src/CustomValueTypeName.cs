/*
 * Provides fixed string names for kinds of stored custom values through static properties; the
 * private constructor keeps the class from being instantiated.
 */
namespace RouterManualControl
{
	public class CustomValueTypeName
	{
        private CustomValueTypeName()
        {

        }

        /// <summary>
        /// LayoutItem uses this value as its LocationId, as the prefix of its LocationPath, and as
        /// the prefix it strips from deleted ids on Load, so changing it changes how stored layout
        /// ids are built and read.
        /// </summary>
        public static string Layout
        {
            get { return "layout"; }
        }

        public static string MatrixLayout
        {
            get { return "matrix_layout"; }
        }

        public static string Configuration
        {
            get { return "configuration"; }
        }

        public static string IndicatorSettings
        {
            get { return "cmn_indicator_settings"; }
        }

        public static string PresetSettings
        {
            get { return "preset_settings"; }
        }

        public static string MacrosSettings
        {
            get { return "macros_settings"; }
        }

        public static string TemplateSettings
        {
            get { return "template_settings"; }
        }

        public static string MeterSettings
        {
            get { return "meter_settings"; }
        }

        public static string ScheduleItemValues
        {
            get { return "schedule_item_values"; }
        }
	}
}
