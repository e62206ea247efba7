using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RouterManualControl;
using Xunit;

namespace RouterControl.Tests
{
    public class PlaceholderImageTests
    {
        [Fact]
        public void ImageOnlyButtonsOfThePresetsDialogShowTheirPlaceholder()
        {
            using (var router = new RouterFixture())
            {
                router.Start();
                using (var dialog = new PresetSettings(new UserControl(), router.Matrix1))
                {
                    var add = ((ToolStrip)dialog.Controls.Find("toolStrip1", true).Single()).Items["AddPresetToolStripButton"];
                    var image = (Bitmap)add.Image;

                    Assert.Equal(ToolStripItemDisplayStyle.Image, add.DisplayStyle);
                    Assert.Contains(Enumerable.Range(0, image.Width * image.Height), i => image.GetPixel(i % image.Width, i / image.Width).A > 0);
                }
            }
        }
    }
}
