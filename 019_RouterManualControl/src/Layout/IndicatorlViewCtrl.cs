using System;
using System.Drawing;
using System.Windows.Forms;
using ControlSettings.Controls;
using D3API.Common;
using Peakmeter;
using Solrovan;

namespace RouterManualControl.Layout
{
    /// <summary>
    /// One level indicator of a meters group: its title (with the prelisten mark) over a stereo
    /// peak meter. The matrix's meter values are turned into bar and peak levels by MeterData with
    /// the matrix-wide meter settings; the meter's look comes from the matrix-wide indicator view
    /// settings (TunableSettings: ICommonIndicatorSettings). The title uses the indicator's own
    /// font and colour where it overrides the group's.
    /// </summary>
    public class IndicatorlViewCtrl : UserControl, ITunable
    {
        private readonly IIndicatorData indicatorData;
        private readonly Label titleLabel = new Label();
        private readonly PictureBox pflImage = new PictureBox();
        // Typed apart from the WPF meter, so the class loads where WPF is missing (Mono) and only
        // building a meter needs it.
        private readonly Control meterHost;
        private readonly object meter;
        private readonly MeterData meterData = new MeterData();
        private ICommonIndicatorSettings settings;

        public IndicatorlViewCtrl(int titleHeight, IIndicatorData data, IIndicatorGroupSettings groupSettings)
        {
            indicatorData = data;

            Panel titlePanel = new Panel { Dock = DockStyle.Top, Height = titleHeight };
            pflImage.Dock = DockStyle.Right;
            pflImage.Width = 16;
            pflImage.SizeMode = PictureBoxSizeMode.CenterImage;
            pflImage.Image = Properties.Resources.pfl_off;
            titleLabel.Dock = DockStyle.Fill;
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            titleLabel.Text = data.UserName;
            if (data.IndicatorSettings.OverrideCmnSettings)
            {
                titleLabel.Font = data.IndicatorSettings.TextFont;
                titleLabel.ForeColor = data.IndicatorSettings.TextColor;
            }
            else if (groupSettings != null)
            {
                titleLabel.Font = groupSettings.TextFont;
                titleLabel.ForeColor = groupSettings.TextColor;
            }
            titlePanel.Controls.Add(titleLabel);
            titlePanel.Controls.Add(pflImage);

            meterHost = CreateMeterHost(out meter);
            meterHost.Dock = DockStyle.Fill;
            Controls.Add(meterHost);
            Controls.Add(titlePanel);

            indicatorData.OnUpdateValuesEvent += OnUpdateValues;
            indicatorData.OnUpdatePflEvent += OnUpdatePfl;
        }

        /// <summary>
        /// The matrix-wide ICommonIndicatorSettings; null keeps the meter's defaults.
        /// </summary>
        public object TunableSettings
        {
            get { return settings; }
            set
            {
                settings = value as ICommonIndicatorSettings;
                if (settings == null)
                    return;
                ((ITunable)meterHost).TunableSettings = settings.IndicatorLayoutSettings.Settings;
                meterData.SetParams((MeterDataSettings)settings.IndicatorMeterSettings.Settings);
            }
        }

        /// <summary>
        /// Meter values come on the protocol's thread; the meter is drawn on the window's.
        /// </summary>
        private void OnUpdateValues(IIndicatorData data)
        {
            IMeterItem item = data.MeterItem;
            if (item == null || !IsHandleCreated)
                return;
            float left, right, leftPeak, rightPeak;
            lock (meterData)
            {
                meterData.NewPeaks(item.Left, item.Right);
                left = meterData.LeftChannel.Bar;
                right = meterData.RightChannel.Bar;
                leftPeak = meterData.LeftChannel.Peak;
                rightPeak = meterData.RightChannel.Peak;
            }
            BeginInvoke(new Action(() => SetLevels(left, leftPeak, right, rightPeak)));
        }

        private static Control CreateMeterHost(out object meterControl)
        {
            PeakMeterStereoControl stereoMeter = new PeakMeterStereoControl();
            meterControl = stereoMeter;
            return new PeakMeterStereoElementHost { Child = stereoMeter };
        }

        private void SetLevels(float left, float leftPeak, float right, float rightPeak)
        {
            PeakMeterStereoControl stereoMeter = (PeakMeterStereoControl)meter;
            stereoMeter.SetLevel(0, left, leftPeak);
            stereoMeter.SetLevel(1, right, rightPeak);
        }

        private void OnUpdatePfl(bool active)
        {
            if (!IsHandleCreated)
                return;
            BeginInvoke(new Action(() => pflImage.Image = active ? Properties.Resources.pfl_on : Properties.Resources.pfl_off));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                indicatorData.OnUpdateValuesEvent -= OnUpdateValues;
                indicatorData.OnUpdatePflEvent -= OnUpdatePfl;
            }
            base.Dispose(disposing);
        }
    }
}
