using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace D3API.PropertyGrid
{
    /// <summary>
    /// Property-grid editor of a long text (e.g. an SQL script): a dialog with a multi-line box;
    /// OK gives the new text, Cancel keeps the old one.
    /// </summary>
    public class TextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (var form = new Form { Text = context?.PropertyDescriptor?.DisplayName ?? "", Width = 640, Height = 480, StartPosition = FormStartPosition.CenterParent })
            {
                var text = new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = value as string ?? "" };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(text);
                form.Controls.Add(buttons);
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? text.Text : value;
            }
        }
    }
}
