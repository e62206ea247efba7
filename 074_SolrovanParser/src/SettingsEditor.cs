/*
 * Lets a user edit a LogAnalyserSettings object: the log directory in a text box with a folder
 * picker, and four expressions (exclude, error, warning, information) that share one multiline
 * text box chosen by a drop-down. Assigning Source copies the settings into a separate working
 * object, exposed as Data, and every edit goes there, so this control never changes Source itself.
 * The drop-down index ties the two together: its change handler loads the selected expression into
 * the text box, and the text box handler writes edits back to the same slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Solrovan.Parser
{
	public class SettingsEditor : UserControl 
	{
		private System.Windows.Forms.Button btnSetLogPath;
		private System.Windows.Forms.Label lblLogPath;
		private System.Windows.Forms.TextBox txtLogPath;
		private System.Windows.Forms.GroupBox grbExpressions;
		private System.Windows.Forms.Button btnForDefault;
		private System.Windows.Forms.TextBox txtExpression;
		private System.Windows.Forms.ComboBox cmbExpressionType;
		/// <summary>
		/// The working copy made by the Source setter; while it is null, the text box and default
		/// button handlers make no change.
		/// </summary>
		private LogAnalyserSettings data = null;
		private LogAnalyserSettings source = null;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SettingsEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grbExpressions = new System.Windows.Forms.GroupBox();
			this.btnForDefault = new System.Windows.Forms.Button();
			this.txtExpression = new System.Windows.Forms.TextBox();
			this.cmbExpressionType = new System.Windows.Forms.ComboBox();
			this.btnSetLogPath = new System.Windows.Forms.Button();
			this.lblLogPath = new System.Windows.Forms.Label();
			this.txtLogPath = new System.Windows.Forms.TextBox();
			this.grbExpressions.SuspendLayout();
			this.SuspendLayout();
			// 
			// grbExpressions
			// 
			this.grbExpressions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grbExpressions.Controls.Add(this.btnForDefault);
			this.grbExpressions.Controls.Add(this.txtExpression);
			this.grbExpressions.Controls.Add(this.cmbExpressionType);
			this.grbExpressions.Location = new System.Drawing.Point(0, 32);
			this.grbExpressions.Name = "grbExpressions";
			this.grbExpressions.Size = new System.Drawing.Size(774, 332);
			this.grbExpressions.TabIndex = 7;
			this.grbExpressions.TabStop = false;
			this.grbExpressions.Text = "Expressions";
			// 
			// btnForDefault
			// 
			this.btnForDefault.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnForDefault.Location = new System.Drawing.Point(693, 17);
			this.btnForDefault.Name = "btnForDefault";
			this.btnForDefault.Size = new System.Drawing.Size(75, 23);
			this.btnForDefault.TabIndex = 3;
			this.btnForDefault.Text = "For default";
			this.btnForDefault.UseVisualStyleBackColor = true;
			this.btnForDefault.Click += new System.EventHandler(this.btnForDefault_Click);
			// 
			// txtExpression
			// 
			this.txtExpression.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtExpression.Location = new System.Drawing.Point(6, 46);
			this.txtExpression.Multiline = true;
			this.txtExpression.Name = "txtExpression";
			this.txtExpression.Size = new System.Drawing.Size(762, 280);
			this.txtExpression.TabIndex = 4;
			this.txtExpression.TextChanged += new System.EventHandler(this.txtExpression_TextChanged);
			// 
			// cmbExpressionType
			// 
			this.cmbExpressionType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbExpressionType.FormattingEnabled = true;
			this.cmbExpressionType.Items.AddRange(new object[] {
            "Exclude",
            "Error",
            "Warning",
            "Information"});
			this.cmbExpressionType.Location = new System.Drawing.Point(6, 19);
			this.cmbExpressionType.Name = "cmbExpressionType";
			this.cmbExpressionType.Size = new System.Drawing.Size(202, 21);
			this.cmbExpressionType.TabIndex = 2;
			this.cmbExpressionType.SelectedIndexChanged += new System.EventHandler(this.cmbExpressionType_SelectedIndexChanged);
			// 
			// btnSetLogPath
			// 
			this.btnSetLogPath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSetLogPath.Location = new System.Drawing.Point(737, 3);
			this.btnSetLogPath.Name = "btnSetLogPath";
			this.btnSetLogPath.Size = new System.Drawing.Size(31, 23);
			this.btnSetLogPath.TabIndex = 8;
			this.btnSetLogPath.Text = "...";
			this.btnSetLogPath.UseVisualStyleBackColor = true;
			this.btnSetLogPath.Click += new System.EventHandler(this.btnSetLogPath_Click);
			// 
			// lblLogPath
			// 
			this.lblLogPath.AutoSize = true;
			this.lblLogPath.Location = new System.Drawing.Point(3, 8);
			this.lblLogPath.Name = "lblLogPath";
			this.lblLogPath.Size = new System.Drawing.Size(92, 13);
			this.lblLogPath.TabIndex = 10;
			this.lblLogPath.Text = "Log files directory:";
			// 
			// txtLogPath
			// 
			this.txtLogPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtLogPath.Location = new System.Drawing.Point(124, 5);
			this.txtLogPath.Name = "txtLogPath";
			this.txtLogPath.Size = new System.Drawing.Size(607, 20);
			this.txtLogPath.TabIndex = 9;
			this.txtLogPath.TextChanged += new System.EventHandler(this.txtLogPath_TextChanged);
			this.txtLogPath.Leave += new System.EventHandler(this.txtLogPath_Leave);
			// 
			// SettingsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnSetLogPath);
			this.Controls.Add(this.lblLogPath);
			this.Controls.Add(this.txtLogPath);
			this.Controls.Add(this.grbExpressions);
			this.Name = "SettingsEditor";
			this.Size = new System.Drawing.Size(774, 364);
			this.grbExpressions.ResumeLayout(false);
			this.grbExpressions.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public LogAnalyserSettings Source
		{
			get
			{
				return source;
			}
			set
			{
				// Assigning the same object again keeps the current edits; a different object
				// replaces the working copy.
				if(source != value)
				{
					source = value;

					if(value == null)
					{
						data = null;
					}
					else
					{
						data = new LogAnalyserSettings();
						data.LogFilesDirectory			= source.LogFilesDirectory; 
						data.ExcludeExpression			= source.ExcludeExpression; 
						data.ErrorExpression			= source.ErrorExpression; 
						data.WarningExpression			= source.WarningExpression; 
                        string sExp = source.InformationExpression;
                        if (sExp == null)
							data.InformationExpression		= string.Empty; 
                        else
                            data.InformationExpression = sExp; 

                        // Selecting index 0 fires SelectedIndexChanged, which loads the exclude
                        // expression into the text box; with index 0 already selected no event
                        // fires, so the handler is run directly.
                        if(cmbExpressionType.SelectedIndex == 0)
                            cmbExpressionType_SelectedIndexChanged(this, EventArgs.Empty);
                        else
                            cmbExpressionType.SelectedIndex = 0;
						// This assignment fires txtLogPath_TextChanged, which writes the same path
						// back into data.
						txtLogPath.Text = data.LogFilesDirectory;
					}
				}
			}
		}

		public LogAnalyserSettings Data
		{
			get
			{
				return data;
			}
		}

		/// <summary>
		/// After a Yes, the four expressions in data, but not the directory, are replaced with the
		/// defaults from Constants, and the text box is reloaded for the selected type.
		/// </summary>
		private void btnForDefault_Click(object sender, System.EventArgs e)
		{
			if(data == null)
				return;

			if(MessageBox.Show(this, "Set the logical conditions by default?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			data.ExcludeExpression		= Constants.SETTING_EXCLUDE_EXP_DEFAULT;
			data.ErrorExpression		= Constants.SETTING_ERROR_EXP_DEFAULT;
			data.WarningExpression		= Constants.SETTING_WARNING_EXP_DEFAULT;
			data.InformationExpression	= Constants.SETTING_INFORMATION_EXP_DEFAULT;

			if(cmbExpressionType.SelectedIndex != -1)
				cmbExpressionType_SelectedIndexChanged(sender, e);
		}

		private void txtExpression_TextChanged(object sender, System.EventArgs e)
		{
			if(data == null)
				return;

			// The index order matches the drop-down items: 0 exclude, 1 error, 2 warning, 3
			// information; with no selection nothing is stored. Loading text in
			// cmbExpressionType_SelectedIndexChanged also runs this, which stores the same value
			// back.
			switch(cmbExpressionType.SelectedIndex)
			{
				case 0:
					data.ExcludeExpression = txtExpression.Text;
					break;
				case 1:
					data.ErrorExpression = txtExpression.Text;
					break;
				case 2:
					data.WarningExpression = txtExpression.Text;
					break;
				case 3:
					data.InformationExpression = txtExpression.Text;
					break;
			}
		}

		/// <summary>
		/// Stores the text on every change without checking it; the directory is checked only on
		/// Leave.
		/// </summary>
		private void txtLogPath_TextChanged(object sender, System.EventArgs e)
		{
			if(data != null)
				data.LogFilesDirectory = txtLogPath.Text;
		}

		private void cmbExpressionType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(cmbExpressionType.SelectedIndex)
			{
				case 0:
					txtExpression.Text = data.ExcludeExpression;
					break;
				case 1:
					txtExpression.Text = data.ErrorExpression;
					break;
				case 2:
					txtExpression.Text = data.WarningExpression;
					break;
				case 3:
					txtExpression.Text = data.InformationExpression;
					break;
				default:
					txtExpression.Text = string.Empty;
					break;
			}
		}

		private void btnSetLogPath_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog fb = new FolderBrowserDialog();
			if(fb.ShowDialog(this) == DialogResult.OK)
			{
				// Setting the text stores the path in data through TextChanged.
				txtLogPath.Text = fb.SelectedPath;
			}
		}

		private void txtLogPath_Leave(object sender, System.EventArgs e)
		{
			// The check uses the trimmed path, while the untrimmed text is what gets stored. A
			// missing directory only brings a warning, because TextChanged has already put the
			// text into data.
			string s = txtLogPath.Text.Trim();
			if(s != string.Empty && !System.IO.Directory.Exists(s))
				MessageBox.Show(this, "Selected directory not found!", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else if(data != null)
				data.LogFilesDirectory = txtLogPath.Text;
		}
	}
}
