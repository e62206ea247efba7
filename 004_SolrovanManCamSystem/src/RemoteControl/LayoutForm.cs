/*
 * Dialog that exposes the layout choices as typed properties over its controls: a maximum button
 * count typed as text and two view check boxes. Callers set the properties before showing it and
 * read them back after it closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Solrovan.ManCamSystem.RemoteControl
{
    public partial class LayoutForm : Form
    {
        public LayoutForm()
        {
            InitializeComponent();
        }

        public int MaxButtonsCount
        {
            get
            {
                // Blank or non-numeric text makes the conversion throw, so the getter falls back
                // to 4; " 6 " trims to 6.
                try
                {
                    return Convert.ToInt32(MaxButtonsCountTextBox.Text.Trim());
                }
                catch
                {
                    return 4;
                }
            }

            set
            {
                MaxButtonsCountTextBox.Text = value.ToString();
            }
        }

        public bool UseAutomaticView
        {
            get
            {
                return AutomaticViewCheckBox.Checked;
            }
            set
            {
                AutomaticViewCheckBox.Checked = value;
            }
        }

        public bool UseClipControlView
        {
            get
            {
                return ClipControlViewCheckBox.Checked;
            }
            set
            {
                ClipControlViewCheckBox.Checked = value;
            }
        }
    }
}
