/*
 * Dialog for one service's port, connection name and host; button1 closes with OK and button2 or
 * Escape with Cancel.
 */
using System;
using System.Windows.Forms;

namespace WpfHost.Extenders
{
    public partial class SetPropertyToService : Form
    {
        public SetPropertyToService()
        {           
            InitializeComponent();
        }

        public int TextBoxPort
        {
            // int.Parse throws for an empty box or a value too large for int.
            get { return int.Parse(textBox1.Text); }
            set { textBox1.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public string TextBoxConnName
        {
            get { return textBox2.Text; }
            set { textBox2.Text = value; }
        }

        public string TextBoxHost
        {
            get{return textBox3.Text;}
            set { textBox3.Text = value; }
        }

        /// <summary>
        /// Only digits and control characters such as Backspace are accepted as typed input.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {           
            e.Handled = !(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar));
        }         
    }
}
