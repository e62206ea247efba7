using System;
using System.Text;
using System.Windows.Forms;

namespace WorkstationManager.LicenceView
{
    /// <summary>
    /// Shows a workstation's licence file (the LICENCE_FILE column) as it is stored, in hex. No
    /// decoder of licence files is in the program, so the licence info and system licence files
    /// the caller gives are not read and the file is shown undecoded.
    /// </summary>
    public class LicenceViewForm : Form
    {
        private readonly TextBox _licenceText;

        public LicenceViewForm(byte[] xml_licence_info_file, byte[] system_licence_file, byte[] licence_file)
        {
            Text = "Licence";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(600, 400);
            _licenceText = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f),
                Text = ToHex(licence_file)
            };
            Controls.Add(_licenceText);
        }

        private static string ToHex(byte[] bytes)
        {
            if (bytes == null)
                return string.Empty;
            var text = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                text.Append(bytes[i].ToString("X2"));
                text.Append(i % 16 == 15 ? Environment.NewLine : " ");
            }
            return text.ToString();
        }
    }
}
