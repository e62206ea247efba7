/*
 * Modal dialog for entering one string. Apply trims the text and asks any subscribed validator to
 * approve it; on rejection it shows a warning and stays open, otherwise it closes with OK.
 */
using System;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Properties;

namespace Solrovan.ManCamSystem.CmnForms
{
	public delegate bool CheckString(IEditStringItem editStringItem);

	public partial class EditStringItemForm : Form, IEditStringItem
	{
		public  event CheckString OnCheckString;

		public string StringValue
		{
			get { return NameTextBox.Text; }
			set { NameTextBox.Text = value; }
		}
		
		public string LabelText
		{
			get { return ValueLabel.Text; }
			set { ValueLabel.Text = value; }
		}

		private string checkStringText = String.Empty;
		/// <summary>
		/// Text of the warning shown when OnCheckString rejects the value; it is empty unless a
		/// caller sets it.
		/// </summary>
		public string CheckStringText
		{
			get { return checkStringText; }
			set { this.checkStringText = value; }
		}
		
		public EditStringItemForm()
		{
			this.InitializeComponent();

			this.StringValue = String.Empty;
		}

		public EditStringItemForm(string itemName)
		{
			this.InitializeComponent();

			this.StringValue = itemName;
		}

		void ApplyButton_Click(object sender, EventArgs e)
		{
			// Trimming writes back to the text box, so the validator and the caller both read the
			// trimmed value: "  cam1 " becomes "cam1".
			this.StringValue = this.StringValue.Trim();

			if ( this.OnCheckString != null &&
				 !this.OnCheckString(this) )
			{
				// DialogResult is left unset here, so the dialog stays open for correction.
				MessageBox.Show(this.checkStringText, Resources.Str_Warning,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
