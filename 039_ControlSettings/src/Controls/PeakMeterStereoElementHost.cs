/*
 * Hosts a WPF peak meter in Windows Forms and exposes its appearance as an IndicatorSettings
 * object through TunableSettings. Reading builds a new settings object by copying same-named
 * control properties through reflection, turning WPF colors and brushes into System.Drawing
 * colors, keeping one side of each thickness and writing the labels array as a string. Writing
 * runs the same steps in reverse on the existing control. Both directions need Child to be a
 * PeakMeterStereoControl and throw otherwise.
 */
using ControlSettings.Helpers;
using D3API.Tunable;
using Peakmeter;
using Peakmeter.Converters;
using System;
using System.CodeDom;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using Solrovan;
using ControlSettings.Attributes;

namespace ControlSettings.Controls
{
    [TuneSettings(typeof(IndicatorSettings))]
    public class PeakMeterStereoElementHost : ElementHost, ITunable
    {
        /// <summary>
        /// Names that must exist on both the control and IndicatorSettings. Values are copied
        /// unconverted, so the two property types must match or reflection's SetValue throws.
        /// </summary>
        readonly string[] SettingNames = { nameof(PeakMeterStereoControl.ZeroLabeldBFS), nameof(PeakMeterStereoControl.Scale), nameof(PeakMeterStereoControl.PeakHeight), nameof(PeakMeterStereoControl.IsSimpleGradient), nameof(PeakMeterStereoControl.DbTop), nameof(PeakMeterStereoControl.DbBottom), nameof(PeakMeterStereoControl.TopZone), nameof(PeakMeterStereoControl.MidZone), nameof(PeakMeterStereoControl.GradientArea), nameof(PeakMeterStereoControl.OverloadHoldTime), nameof(PeakMeterStereoControl.LevelNotDefinedTimeout) };
        /// <summary>
        /// Color names hold a WPF Color on the control but a System.Drawing.Color on the settings,
        /// so each value passes through ColorHelper.
        /// </summary>
        readonly string[] SettingColorNames = { nameof(PeakMeterStereoControl.TopColor), nameof(PeakMeterStereoControl.MidColor), nameof(PeakMeterStereoControl.BotColor) };
        public PeakMeterStereoElementHost() : base() { }

        /// <summary>
        /// Hidden from the property grid, so the designer never reads it and needs no child.
        /// </summary>
        [Browsable(false)]
        public object TunableSettings
        {
            get => GetSettings();
            set
            {
                // The type pattern also fails on null, so assigning null throws ArgumentException
                // rather than reaching SetSettings.
                if (!(value is IndicatorSettings settings))
                {
                    throw new ArgumentException($"{nameof(value)} is not type of {nameof(IndicatorSettings)}");
                }

                SetSettings(settings);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException both when Child is null and when it holds another control
        /// type.
        /// </summary>
        private void IsInit()
        {
            if (!(Child is PeakMeterStereoControl))
            {
                throw new ArgumentNullException($"PeakMeterStereoCtrl == null in {nameof(PeakMeterStereoElementHost)}");
            }
        }

        private IndicatorSettings GetSettings()
        {
            IsInit();
            var ctrl = Child as PeakMeterStereoControl;
            var controlType = ctrl.GetType();
            var settingsType = typeof(IndicatorSettings);
            var settings = new IndicatorSettings();
            foreach (var settingName in SettingNames)
            {
                // If either type lacks the name, the value is skipped silently, so a name added to
                // the array without matching properties has no effect.
                PropertyInfo ctrlProp = controlType.GetProperty(settingName);
                PropertyInfo settingProp = settingsType.GetProperty(settingName);
                if ((ctrlProp != null) && (settingProp != null))
                {
                    var value = ctrlProp.GetValue(ctrl, null);
                    settingProp.SetValue(settings, value, null);
                }
            }

            foreach (var settingColorName in SettingColorNames)
            {
                PropertyInfo ctrlProp = controlType.GetProperty(settingColorName);
                PropertyInfo settingProp = settingsType.GetProperty(settingColorName);
                if ((ctrlProp != null) && (settingProp != null))
                {
                    // Unboxes the WPF Color before converting it to a System.Drawing color.
                    var colorValue = (System.Windows.Media.Color)ctrlProp.GetValue(ctrl, null);
                    var color = ColorHelper.FromWPF(colorValue);
                    settingProp.SetValue(settings, color, null);
                }
            }

            // Brushes are reduced to a single color through ColorHelper.
            settings.LevelNotDefinedColor = ColorHelper.GetColorFromBrush(ctrl.LevelNotDefinedBrush);
            settings.BackgroundColor = ColorHelper.GetColorFromBrush(ctrl.Background);
            settings.ForegroundColor = ColorHelper.GetColorFromBrush(ctrl.Foreground);
            settings.BorderColor = ColorHelper.GetColorFromBrush(ctrl.BorderBrush);
            settings.IndicatorBackgroundColor = ColorHelper.GetColorFromBrush(ctrl.IndicatorBackground);

            // Only the left side is kept. For example, a thickness of (1,2,3,4) is saved as 1 and
            // restored by SetSettings as 1 on all four sides.
            settings.Padding = ctrl.Padding.Left;
            settings.BorderThickness = ctrl.BorderThickness.Left;

            // The labels array is stored as text and parsed back by the same converter in
            // SetSettings.
            settings.Labels = new DoubleArrayTypeConverter().ConvertToString(ctrl.Labels);
            return settings;
        }

        private void SetSettings(IndicatorSettings settings)
        {
            IsInit();
            var ctrl = Child as PeakMeterStereoControl;
            var controlType = ctrl.GetType();
            var settingsType = typeof(IndicatorSettings);

            foreach (var settingName in SettingNames)
            {
                PropertyInfo ctrlProp = controlType.GetProperty(settingName);
                PropertyInfo settingProp = settingsType.GetProperty(settingName);
                if ((ctrlProp != null) && (settingProp != null))
                {
                    var value = settingProp.GetValue(settings, null);
                    ctrlProp.SetValue(ctrl, value, null);
                }
            }

            foreach (var settingColorName in SettingColorNames)
            {
                PropertyInfo ctrlProp = controlType.GetProperty(settingColorName);
                PropertyInfo settingProp = settingsType.GetProperty(settingColorName);
                if ((ctrlProp != null) && (settingProp != null))
                {
                    // Unboxes the System.Drawing.Color stored in settings before converting it to
                    // a WPF Color for the control.
                    var colorValue = (System.Drawing.Color)settingProp.GetValue(settings, null);
                    var color = ColorHelper.FromWinForms(colorValue);
                    ctrlProp.SetValue(ctrl, color, null);
                }
            }

            // ColorHelper.GetBrush's result is cast to a WPF Brush before assignment.
            ctrl.LevelNotDefinedBrush = (Brush)ColorHelper.GetBrush(settings.LevelNotDefinedColor);
            ctrl.Background = (Brush)ColorHelper.GetBrush(settings.BackgroundColor);
            ctrl.Foreground = (Brush)ColorHelper.GetBrush(settings.ForegroundColor);
            ctrl.BorderBrush = (Brush)ColorHelper.GetBrush(settings.BorderColor);
            ctrl.IndicatorBackground = (Brush)ColorHelper.GetBrush(settings.IndicatorBackgroundColor);

            // A uniform thickness is built from the single stored value.
            ctrl.Padding = new System.Windows.Thickness(settings.Padding);
            ctrl.BorderThickness = new System.Windows.Thickness(settings.BorderThickness);

            // Converts the label text back to an array. The cast throws if the converter yields
            // any other type.
            ctrl.Labels = (double[])new DoubleArrayTypeConverter().ConvertFromString(settings.Labels);

        }
    }
}
