using System;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl;
using RouterManualControl.CommonForms;
using RouterManualControl.CustomForms;
using RouterManualControl.Properties;
using Solrovan;
using Solrovan.Plugins;
using Xunit;
using static RouterControl.Tests.RouterFixture;

namespace RouterControl.Tests
{
    /// <summary>
    /// The schedule templates window, opened from the manual control's Settings menu, over the
    /// matrix (stand-in).
    /// </summary>
    public class ScheduleTemplatesTests : IDisposable
    {
        private const string Manual = "[RouterManual] RouterManualControl.RouterManualControlPlugin, RouterManualControl";
        private readonly RouterFixture _router = new RouterFixture();

        public void Dispose()
        {
            _router.Dispose();
        }

        private static DataGridView Templates(Form form)
        {
            return Find<DataGridView>(form, "TemplatesGrid");
        }

        private static DataGridView Schedule(Form form)
        {
            return Find<DataGridView>(form, "ScheduleGrid");
        }

        private static bool Select(ComboBox box, string name)
        {
            box.SelectedItem = box.Items.Cast<MatrixPin>().Single(p => p.UserName == name);
            return true;
        }

        /// <summary>
        /// The manual control window, once it has the matrix's pins.
        /// </summary>
        private RouterManualControlPlugin ShowManual()
        {
            _router.Start();
            var window = _router.Show<RouterManualControlPlugin>(Manual);
            Assert.True(PumpUntil(() => _router.Matrix1.GetOutputPins().Count() == 3));
            return window;
        }

        /// <summary>
        /// The manual control window, with the template "Morning" routing REC from Mic 2 at this
        /// time from now (and PGM from Mic 2 at the other time, if given).
        /// </summary>
        private RouterManualControlPlugin ShowWithTemplate(TimeSpan fromNow, out DateTime time, TimeSpan? otherFromNow = null)
        {
            var window = ShowManual();
            time = DateTime.Now.Add(fromNow);
            var template = new ScheduleTemplate { Id = "T1", UserName = "Morning", IsActive = true, State = ItemState.Creating };
            template.Actions.Add(new CommutationAction { Id = "A1", StartTime = time.TimeOfDay, OutputPin = new MatrixPin { Id = "OUT2" }, InputPin = new MatrixPin { Id = "IN2" }, Action = MixAction.Connect });
            if (otherFromNow.HasValue)
                template.Actions.Add(new CommutationAction { Id = "A2", StartTime = DateTime.Now.Add(otherFromNow.Value).TimeOfDay, OutputPin = new MatrixPin { Id = "OUT1" }, InputPin = new MatrixPin { Id = "IN2" }, Action = MixAction.Connect });
            using (var save = new AsyncRequestForm(_router.Matrix1.TemplateManager, AsyncEventType.SaveData, template))
                Assert.Equal(DialogResult.OK, save.ShowDialog());
            return window;
        }

        [Fact]
        public void TemplateCreatedAndExecutedReachesTheMatrixComesBackInItsListAndIsRemovedAfterAsking()
        {
            _router.Start();
            var window = _router.Show<RouterManualControlPlugin>(Manual);
            var preset = new PresetItem { Id = "P1", UserName = "Studio", State = ItemState.Creating };
            preset.CommutationList.Add(new Commutation { OutputPin = new MatrixPin { Id = "OUT2" }, InputPin = new MatrixPin { Id = "IN2" } });
            using (var save = new AsyncRequestForm(_router.Matrix1.PresetManager, AsyncEventType.SaveData, preset))
                Assert.Equal(DialogResult.OK, save.ShowDialog());

            Script(() => Click(window, "TemplatesMenuItem"),
                f => f is ScheduleTemplates && Press(f, "AddTemplateButton"),
                f => f is TemplateEdit && Press(f, "OKButton"),
                f => Answer(f, Resources.RequestToSpecifyTemplateName, "OK"),
                f =>
                {
                    if (!(f is TemplateEdit))
                        return false;
                    Find<TextBox>(f, "NameBox").Text = "Morning";
                    Find<CheckBox>(f, "ActiveBox").Checked = true;
                    return Press(f, "AddPresetButton");
                },
                f =>
                {
                    var select = f as SelectValueForm;
                    if (select == null)
                        return false;
                    select.SelectedObject = _router.Matrix1.PresetManager.Find("P1");
                    select.AcceptButton.PerformClick();
                    return true;
                },
                f => f is TemplateEdit && Press(f, "OKButton"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Templates(f).Rows.Count != 1)
                        return false;
                    Templates(f).Rows[0].Selected = true;
                    return Press(f, "ExecuteTemplateButton");
                },
                f => f is ScheduleTemplates && Close(f));

            var created = _router.Next("create_template").Cast<IValueContainer>().Single(n => n.ContainerName == "template");
            Assert.Equal("Morning", created.GetValue("UserName"));
            Assert.Equal("P1", _router.Next("exec_preset").Cast<IValueContainer>().Single().GetValue("Id"));
            Assert.True(PumpUntil(() => _router.Matrix1.FindPin("OUT2", InputType.Output).MatrixMixId == "IN2"));

            // Opened again, the window shows the matrix's list: removing asks first, and Cancel keeps it.
            Script(() => Click(window, "TemplatesMenuItem"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Templates(f).Rows.Count != 1 || (string)Templates(f).Rows[0].Cells[0].Value != "Morning")
                        return false;
                    Templates(f).Rows[0].Selected = true;
                    return Press(f, "RemoveTemplateButton");
                },
                f => Answer(f, string.Format(Resources.RemoveTemplateQuest, "Morning"), "Cancel"),
                f => f is ScheduleTemplates && Templates(f).Rows.Count == 1 && Press(f, "RemoveTemplateButton"),
                f => Answer(f, string.Format(Resources.RemoveTemplateQuest, "Morning"), "OK"),
                f => f is ScheduleTemplates && Templates(f).Rows.Count == 0 && Close(f));

            Assert.Equal(created.GetValue("Id"), _router.Next("remove_templates").Cast<IValueContainer>().Single().GetValue("Id"));
        }

        [Fact]
        public void TemplateEditedInItsWindowIsSentAsAnUpdateAndCancelLeavesItAsItWas()
        {
            _router.Host.Settings.SetValue("Machine\\RouterControlSettings\\Timeout", 1);
            DateTime time;
            var window = ShowWithTemplate(TimeSpan.FromHours(1), out time);

            Script(() => Click(window, "TemplatesMenuItem"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Templates(f).Rows.Count != 1)
                        return false;
                    Templates(f).Rows[0].Selected = true;
                    return Press(f, "EditTemplateButton");
                },
                f =>
                {
                    if (!(f is TemplateEdit))
                        return false;
                    Find<TextBox>(f, "NameBox").Text = "Evening";
                    Find<ListBox>(f, "ActionsList").SelectedIndex = 0;
                    return Press(f, "RemoveActionButton");
                },
                f => Answer(f, Resources.RemoveActionQuest, "OK"),
                f =>
                {
                    if (!(f is TemplateEdit) || Find<ListBox>(f, "ActionsList").Items.Count != 0)
                        return false;
                    Select(Find<ComboBox>(f, "OutputBox"), "PGM");
                    Select(Find<ComboBox>(f, "InputBox"), "Mic 2");
                    Press(f, "AddRoutingButton");
                    return Press(f, "OKButton");
                },
                f =>
                {
                    if (!(f is ScheduleTemplates) || (string)Templates(f).Rows[0].Cells[0].Value != "Evening")
                        return false;
                    var action = (CommutationAction)((ScheduleTemplate)Templates(f).Rows[0].Tag).Actions.Single();
                    Assert.Equal("OUT1", action.OutputPin.Id);
                    Assert.Equal("IN2", action.InputPin.Id);
                    // The matrix stops answering: the next change is not saved, and Cancel leaves the
                    // window's template as it was.
                    _router.Host.Plugins.Select(p => p.Plugin).OfType<IBasePlugin>().Single(p => p.GetType().Name == "MatrixServerPlugin").Shutdown();
                    return Press(f, "EditTemplateButton");
                },
                f =>
                {
                    if (!(f is TemplateEdit))
                        return false;
                    Find<CheckBox>(f, DayType.Monday.ToString()).Checked = true;
                    Find<ComboBox>(f, "TypeBox").SelectedIndex = (int)TemplateType.Merged;
                    Find<DateTimePicker>(f, "EndDatePicker").Checked = true;
                    return Press(f, "OKButton");
                },
                f => Answer(f, string.Format(Resources.TimeoutWhen, Resources.ErrorWhenDataSaving), "OK"),
                f => f is TemplateEdit && Press(f, "CancelBtn"),
                f =>
                {
                    if (!(f is ScheduleTemplates))
                        return false;
                    var template = (ScheduleTemplate)Templates(f).Rows[0].Tag;
                    Assert.Equal(DayType.None, template.ActiveWeekDays);
                    Assert.Equal(TemplateType.Base, template.TemplateType);
                    Assert.Null(template.EndDate);
                    return Close(f);
                });

            var updated = _router.Next("update_template").Cast<IValueContainer>().Single(n => n.ContainerName == "template");
            Assert.Equal("T1", updated.GetValue("Id"));
            Assert.Equal("Evening", updated.GetValue("UserName"));
        }

        [Fact]
        public void TemplateLimitedToOneWeekDayIsInTheScheduleOfThatDayAndNotOfTheNext()
        {
            var window = ShowManual();
            var day = DateTime.Today.AddDays(1);
            var end = day.AddDays(14);

            Script(() => Click(window, "TemplatesMenuItem"),
                f => f is ScheduleTemplates && Press(f, "AddTemplateButton"),
                f =>
                {
                    if (!(f is TemplateEdit))
                        return false;
                    Find<TextBox>(f, "NameBox").Text = "Weekly";
                    Find<CheckBox>(f, "ActiveBox").Checked = true;
                    Find<CheckBox>(f, ((DayType)(1 << ((int)day.DayOfWeek + 6) % 7)).ToString()).Checked = true;
                    var endDate = Find<DateTimePicker>(f, "EndDatePicker");
                    endDate.Checked = true;
                    endDate.Value = end;
                    Select(Find<ComboBox>(f, "OutputBox"), "REC");
                    Select(Find<ComboBox>(f, "InputBox"), "Mic 2");
                    Press(f, "AddRoutingButton");
                    return Press(f, "OKButton");
                },
                f =>
                {
                    if (!(f is ScheduleTemplates) || Templates(f).Rows.Count != 1)
                        return false;
                    Find<DateTimePicker>(f, "DayPicker").Value = day;
                    return true;
                },
                f =>
                {
                    if (!(f is ScheduleTemplates) || Schedule(f).Rows.Count != 1 || (string)Schedule(f).Rows[0].Cells[1].Value != "Weekly")
                        return false;
                    Find<DateTimePicker>(f, "DayPicker").Value = day.AddDays(1);
                    return true;
                },
                f => f is ScheduleTemplates && Schedule(f).Rows.Count == 0 && Close(f));

            var created = _router.Next("create_template").Cast<IValueContainer>().Single(n => n.ContainerName == "template");
            Assert.Equal(end, new DateTime(Converter.FromFileTimeTicksToTicks(Convert.ToInt64(created.GetValue("EndDate")))));
        }

        /// <summary>
        /// Types a time into the Time cell of the schedule's first row, as the user does.
        /// </summary>
        private static bool TypeTime(Form form, string text)
        {
            form.BeginInvoke(new Action(() =>
            {
                var grid = Schedule(form);
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(true);
                grid.EditingControl.Text = text;
                grid.EndEdit();
            }));
            return true;
        }

        [Fact]
        public void ActionMovedToALaterTimeShowsThereAndRunsThenAndATimeOutsideTheDayIsRefused()
        {
            DateTime earlier;
            var window = ShowWithTemplate(TimeSpan.FromMinutes(-1), out earlier);
            var later = DateTime.Now.AddSeconds(3);
            later = later.AddTicks(-(later.Ticks % TimeSpan.TicksPerSecond));
            string shown = earlier.ToLongTimeString();

            Script(() => Click(window, "TemplatesMenuItem"),
                f => f is ScheduleTemplates && Schedule(f).Rows.Count == 1 && TypeTime(f, earlier.AddDays(1).ToString()),
                f => Answer(f, Resources.BadScheduleElemTime, "OK"),
                f => f is ScheduleTemplates && (string)Schedule(f).Rows[0].Cells[0].Value == shown && TypeTime(f, later.ToLongTimeString()),
                f => f is ScheduleTemplates && (string)Schedule(f).Rows[0].Cells[0].Value == later.ToLongTimeString()
                    && (string)Schedule(f).Rows[0].Cells[3].Value == Resources.Succeeded && Close(f));

            var modifier = _router.Next("create_schedule_modifier").Cast<IValueContainer>().Single();
            Assert.Equal("A1", modifier.GetValue("TemplateActionId"));
            Assert.Equal(later, new DateTime(Converter.FromFileTimeTicksToTicks(Convert.ToInt64(modifier.GetValue("StartTime")))));
            Assert.Equal("IN2", _router.Matrix1.FindPin("OUT2", InputType.Output).MatrixMixId);
            Assert.True(DateTime.Now >= later);
        }

        [Fact]
        public void ScheduleUpdateWhileATimeIsTypedSendsNothingAndTheRowStaysCurrent()
        {
            DateTime later;
            var window = ShowWithTemplate(TimeSpan.FromMinutes(10), out later, TimeSpan.FromSeconds(3));
            DataGridView grid = null;

            // The user types "10:3" into the later action's time; the other action runs meanwhile,
            // and the matrix sends the day's schedule again.
            Script(() => Click(window, "TemplatesMenuItem"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Schedule(f).Rows.Count != 2 || (string)Schedule(f).Rows[0].Cells[3].Value != Resources.Waiting)
                        return false;
                    grid = Schedule(f);
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "10:3";
                    return true;
                },
                f => _router.Matrix1.ScheduleManager.Items.Collections().OfType<ScheduleItem>().Any(i => i.ExecResult == ExecResult.Succeeded),
                f =>
                {
                    Assert.True(grid.IsCurrentCellInEditMode);
                    Assert.Equal(1, grid.CurrentCell.RowIndex);
                    grid.EditingControl.Text = "10:30:00";
                    grid.EndEdit();
                    return true;
                },
                f => f is ScheduleTemplates && Close(f));

            var modifier = _router.Next("create_schedule_modifier").Cast<IValueContainer>().Single();
            Assert.Equal("A1", modifier.GetValue("TemplateActionId"));
            Assert.Equal(later.Date.AddHours(10.5), new DateTime(Converter.FromFileTimeTicksToTicks(Convert.ToInt64(modifier.GetValue("StartTime")))));
        }

        private static string Result(Form form)
        {
            var grid = Schedule(form);
            return grid.Rows.Count == 1 ? (string)grid.Rows[0].Cells[3].Value : null;
        }

        [Fact]
        public void ScheduleOfTheDayShowsTheTemplatesActionCarriedOutAndAModifierDisablesIt()
        {
            DateTime time;
            var window = ShowWithTemplate(TimeSpan.FromSeconds(1), out time);

            Script(() => Click(window, "TemplatesMenuItem"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Result(f) != Resources.Succeeded)
                        return false;
                    Schedule(f).Rows[0].Selected = true;
                    return Press(f, "DisableActionButton");
                },
                f => Answer(f, Resources.DisableActionQuest, "OK"),
                f => f is ScheduleTemplates && Result(f) == "-" && Press(f, "EnableActionButton"),
                f => Answer(f, Resources.EnableActionQuest, "OK"),
                f => f is ScheduleTemplates && Result(f) == Resources.Succeeded && Close(f));

            Assert.Equal("IN2", _router.Matrix1.FindPin("OUT2", InputType.Output).MatrixMixId);
            var modifier = _router.Next("create_schedule_modifier").Cast<IValueContainer>().Single();
            Assert.Equal("A1", modifier.GetValue("TemplateActionId"));
            Assert.Empty(modifier.Cast<IValueContainer>());
            Assert.Equal(modifier.GetValue("Id"), _router.Next("remove_schedule_modifier").Cast<IValueContainer>().Single().GetValue("Id"));
        }

        [Fact]
        public void CopyOfATemplateKeepsItsEndDateTypeAndDeletedFlag()
        {
            var end = DateTime.Today.AddDays(3);
            var template = new ScheduleTemplate { Id = "T1", EndDate = end, TemplateType = TemplateType.Merged, Deleted = true };

            var copy = (ScheduleTemplate)template.Clone();

            Assert.Equal(end, copy.EndDate);
            Assert.Equal(TemplateType.Merged, copy.TemplateType);
            Assert.True(copy.Deleted);
        }
    }
}
