using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using storm.controls;
using Xunit;

namespace StormControls.Tests
{
    /// <summary>
    /// 065: the colour pickers as the media planner's options and plan forms use them.
    /// </summary>
    public class ColorComboBoxTests
    {
        private static ComboBox Inner(Control picker) => (ComboBox)picker.Controls.Find("comboBox", false).Single();

        [Fact]
        public void PickerOffersDefaultNamedAndOneCustomColourAndTheExtendedOneOnlyItsOwn()
        {
            using (var picker = new ColorComboBox { DefaultColor = SystemColors.WindowText, DefaultColorRepr = Color.Black })
            {
                Assert.Equal(14, Inner(picker).Items.Count);
                picker.Color = SystemColors.WindowText;
                Assert.Equal((0, Color.Black), (Inner(picker).SelectedIndex, picker.Color));
                picker.Color = Color.Red;
                Assert.Equal(Color.Red, picker.Color);

                picker.Color = Color.FromArgb(1, 2, 3);
                picker.Color = Color.FromArgb(4, 5, 6);
                Assert.Equal(15, Inner(picker).Items.Count);
                Assert.Equal((14, Color.FromArgb(4, 5, 6)), (Inner(picker).SelectedIndex, picker.Color));
            }

            using (var links = new ColorComboBoxEx())
            {
                Assert.Equal(0, links.ItemCount);
                int changes = 0;
                links.OnValueChanged += (s, e) => changes++;
                links.AddColor("", Color.Empty);
                links.AddColor("First in block", Color.Green, 1);
                links.AddColor("Last in block", Color.Red, 4);

                links.SelectedTag = 4;
                Assert.Equal((2, Color.Red), (links.SelectedIndex, links.Color));
                links.SelectedTag = 7;
                Assert.Equal(-1, links.SelectedIndex);
                Assert.Equal(2, changes);
            }
        }
    }
}
