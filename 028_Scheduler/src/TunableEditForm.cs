using System.Windows.Forms;
using D3API.Common.Tunable;
using Solrovan;

namespace Scheduler
{
	/// <summary>
	/// A dialog around the editor of a settings object: the control its [Editor] attribute names,
	/// or a property grid. OK keeps the edit only when the settings pass their own check
	/// (IValidable).
	/// </summary>
	internal class TunableEditForm : Form
	{
		private readonly ITunable _editor;

		private TunableEditForm(string title, object settings)
		{
			Text = title;
			StartPosition = FormStartPosition.CenterParent;
			_editor = TunableHelpers.CreateEditorForDataObject(settings) ?? new TunableGrid();
			var control = (Control)_editor;
			control.Dock = DockStyle.Fill;
			Width = System.Math.Max(control.Width + 20, 460);
			Height = System.Math.Max(control.Height + 80, 420);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			var cancel = new Button { Text = Properties.Scheduler.btn_Cancel, DialogResult = DialogResult.Cancel };
			var ok = new Button { Text = Properties.Scheduler.btn_OK };
			ok.Click += (s, e) => Accept();
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(control);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			_editor.TunableSettings = settings;
		}

		private void Accept()
		{
			string message;
			var valid = _editor.TunableSettings as IValidable;
			if (valid != null && !valid.Validate(out message))
			{
				MessageBox.Show(this, string.Format(Properties.Scheduler.msg_InvalidParameters, message), Text);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The edited settings, or null when the user cancels.
		/// </summary>
		internal static object Edit(IWin32Window owner, string title, object settings)
		{
			using (var form = new TunableEditForm(title, settings))
				return form.ShowDialog(owner) == DialogResult.OK ? form._editor.TunableSettings : null;
		}
	}
}
