using System;
using System.Linq;
using System.Windows.Forms;

namespace Scheduler
{
	/// <summary>
	/// Editor of one task: its title, its steps (action, parameters, condition for the next step,
	/// order), its settings and e-mail notices, and the triggers that start it. It works on a copy
	/// of the task's settings; OK puts the copy and the chosen triggers into the task.
	/// </summary>
	internal class TaskEditForm : Form
	{
		private readonly ScheduledTask _task;
		private readonly TaskSettings _settings;
		private readonly TextBox _title = new TextBox { Dock = DockStyle.Top };
		private readonly DataGridView _steps = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
		private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
		private readonly CheckedListBox _triggers = new CheckedListBox { Dock = DockStyle.Bottom, Height = 130, CheckOnClick = true, FormattingEnabled = true };

		private TaskEditForm(ScheduledTask task)
		{
			_task = task;
			_settings = (TaskSettings)task.TunableSettings;
			Text = task.Title;
			Width = 900;
			Height = 560;
			StartPosition = FormStartPosition.CenterParent;
			_title.Text = task.Title;

			_steps.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Title", HeaderText = Properties.Scheduler.col_Title });
			_steps.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Type", HeaderText = Properties.Scheduler.col_TriggerType, ReadOnly = true });
			_steps.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = "StepCondition", HeaderText = Properties.Scheduler.col_StepCondition, DataSource = Enum.GetValues(typeof(NextStepCondition)).Cast<NextStepCondition>().Distinct().ToList() });
			_steps.DataSource = _settings.Steps;

			var step_buttons = Buttons(DockStyle.Bottom, FlowDirection.LeftToRight,
				Button(Properties.Scheduler.btn_Add, AddStep),
				Button(Properties.Scheduler.btn_Parameters, EditParameters),
				Button(Properties.Scheduler.btn_Up, () => Move(-1)),
				Button(Properties.Scheduler.btn_Down, () => Move(1)),
				Button(Properties.Scheduler.btn_Delete, () => { if (CurrentStep != null) _settings.DeleteStep(CurrentStep); }));
			var left = new Panel { Dock = DockStyle.Fill };
			left.Controls.Add(_steps);
			left.Controls.Add(step_buttons);
			left.Controls.Add(new Label { Text = Properties.Scheduler.col_Steps, Dock = DockStyle.Top });

			_grid.SelectedObject = _settings;
			foreach (var trigger in TaskSchedulerManager.Manager.Triggers)
				_triggers.Items.Add(trigger, task.GetBindedTriggers().Contains(trigger));
			_triggers.Format += (s, e) => e.Value = ((TriggerInfo)e.ListItem).Title + ": " + ((TriggerInfo)e.ListItem).Description;
			var right = new Panel { Dock = DockStyle.Right, Width = 380 };
			right.Controls.Add(_grid);
			right.Controls.Add(Buttons(DockStyle.Bottom, FlowDirection.LeftToRight,
				Button(Properties.Scheduler.btn_Notices, () => { using (var wnd = new NotifySettingsWnd(_settings)) wnd.ShowDialog(this); _grid.Refresh(); }),
				Button(Properties.Scheduler.btn_NewTrigger, NewTrigger),
				Button(Properties.Scheduler.btn_Triggers, EditTrigger)));
			right.Controls.Add(_triggers);

			var ok = Button(Properties.Scheduler.btn_OK, Accept);
			var cancel = new Button { Text = Properties.Scheduler.btn_Cancel, DialogResult = DialogResult.Cancel };
			Controls.Add(left);
			Controls.Add(right);
			Controls.Add(_title);
			Controls.Add(Buttons(DockStyle.Bottom, FlowDirection.RightToLeft, cancel, ok));
			CancelButton = cancel;
		}

		private ActionStep CurrentStep
		{
			get { return _steps.CurrentRow == null ? null : (ActionStep)_steps.CurrentRow.DataBoundItem; }
		}

		private static Button Button(string text, Action click)
		{
			var button = new Button { Text = text, AutoSize = true };
			button.Click += (s, e) => click();
			return button;
		}

		private static FlowLayoutPanel Buttons(DockStyle dock, FlowDirection direction, params Button[] buttons)
		{
			var panel = new FlowLayoutPanel { Dock = dock, FlowDirection = direction, Height = 34 };
			panel.Controls.AddRange(buttons);
			return panel;
		}

		private void AddStep()
		{
			var action = SelectListForm<ActionInfo>.SelectSingle(TaskSchedulerManager.Manager.Actions);
			if (action == null)
				return;
			object args = action.CreateArgObject();
			if (args != null)
			{
				args = TunableEditForm.Edit(this, action.Title, args);
				if (args == null)
					return;
			}
			_settings.AddStep(CurrentStep, action, args, action.Title);
		}

		private void EditParameters()
		{
			var step = CurrentStep;
			if (step == null || step.Action.Arguments == null)
				return;
			var args = TunableEditForm.Edit(this, step.Title, ((ICloneable)step.Action.Arguments).Clone());
			if (args != null)
				step.Action = new ActionWithArgs(step.Action.Action, args);
		}

		private void Move(int direction)
		{
			var step = CurrentStep;
			if (step == null)
				return;
			if (direction < 0)
				_settings.StepUp(step);
			else
				_settings.StepDown(step);
			var row = _steps.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.DataBoundItem == step);
			if (row != null)
				_steps.CurrentCell = row.Cells[0];
		}

		private void NewTrigger()
		{
			var factory = SelectListForm<TriggerFactoryInfo>.SelectSingle(TaskSchedulerManager.Manager.Factories.Select(f => new TriggerFactoryInfo(f)).ToList());
			if (factory == null)
				return;
			var settings = TunableEditForm.Edit(this, factory.Title, factory.Factory.CreateTrigger(Guid.NewGuid().ToString()).TunableSettings);
			if (settings == null)
				return;
			var info = TaskSchedulerManager.Manager.AddTrigger(factory.Factory, settings, factory.Title);
			_triggers.Items.Add(info, true);
		}

		private void EditTrigger()
		{
			var info = _triggers.SelectedItem as TriggerInfo;
			if (info == null)
				return;
			var settings = TunableEditForm.Edit(this, info.Title, info.Trigger.TunableSettings);
			if (settings != null)
				info.Trigger.TunableSettings = settings;
			_triggers.Refresh();
		}

		private void Accept()
		{
			_steps.EndEdit();
			_task.Title = _title.Text;
			_task.TunableSettings = _settings;
			_task.SetTriggers(_triggers.CheckedItems.Cast<TriggerInfo>().ToList());
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// True when the user changed the task.
		/// </summary>
		internal static bool Edit(IWin32Window owner, ScheduledTask task)
		{
			using (var form = new TaskEditForm(task))
				return form.ShowDialog(owner) == DialogResult.OK;
		}
	}
}
