using System;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl;
using RouterManualControl.CommonForms;
using RouterManualControl.CustomForms;
using RouterManualControl.Properties;
using Solrovan;
using Xunit;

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

        /// <summary>
        /// Plays the user: every 50 ms the newest open form goes to the current step, which acts on
        /// it and returns true to go on to the next step (or false to wait). A step that waits
        /// 10 s in vain closes the dialogs.
        /// </summary>
        private static void Script(Action click, params Func<Form, bool>[] steps)
        {
            int step = 0;
            var end = DateTime.Now.AddSeconds(10);
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (step < steps.Length && form != null && steps[step](form))
                    {
                        step++;
                        end = DateTime.Now.AddSeconds(10);
                    }
                    else if (DateTime.Now > end && form != null && form.Modal)
                        form.Close();
                };
                timer.Start();
                click();
                timer.Stop();
            }
            Assert.Equal(steps.Length, step);
        }

        private static bool IsMessage(Form form, string text)
        {
            return form.GetType().Name == "MessageBoxForm"
                && (string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form) == text;
        }

        private static bool Answer(Form form, string text, string button)
        {
            if (!IsMessage(form, text))
                return false;
            form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            return true;
        }

        private static bool Click(Form form, string handler)
        {
            form.BeginInvoke(new Action(() => RouterFixture.Click(form, handler)));
            return true;
        }

        private static bool Close(Form form)
        {
            form.BeginInvoke(new Action(form.Close));
            return true;
        }

        private static DataGridView Templates(Form form)
        {
            return RouterFixture.Field<DataGridView>(form, "templatesGrid");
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

            Script(() => RouterFixture.Click(window, "TemplatesMenuItem_Click"),
                f => f is ScheduleTemplates && Click(f, "AddButton_Click"),
                f => f is TemplateEdit && Click(f, "ApplyButton_Click"),
                f => Answer(f, Resources.RequestToSpecifyTemplateName, "OK"),
                f =>
                {
                    if (!(f is TemplateEdit))
                        return false;
                    RouterFixture.Field<TextBox>(f, "nameBox").Text = "Morning";
                    RouterFixture.Field<CheckBox>(f, "activeBox").Checked = true;
                    return Click(f, "AddPresetButton_Click");
                },
                f =>
                {
                    var select = f as SelectValueForm;
                    if (select == null)
                        return false;
                    select.SelectedObject = _router.Matrix1.PresetManager.Find("P1");
                    select.DialogResult = DialogResult.OK;
                    return true;
                },
                f => f is TemplateEdit && Click(f, "ApplyButton_Click"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Templates(f).Rows.Count != 1)
                        return false;
                    Templates(f).Rows[0].Selected = true;
                    return Click(f, "ExecuteButton_Click");
                },
                f => f is ScheduleTemplates && Close(f));

            var created = _router.Next("create_template").Cast<IValueContainer>().Single(n => n.ContainerName == "template");
            Assert.Equal("Morning", created.GetValue("UserName"));
            Assert.Equal("P1", _router.Next("exec_preset").Cast<IValueContainer>().Single().GetValue("Id"));
            Assert.True(RouterFixture.PumpUntil(() => _router.Matrix1.FindPin("OUT2", InputType.Output).MatrixMixId == "IN2"));

            // Opened again, the window shows the matrix's list: removing asks first, and Cancel keeps it.
            Script(() => RouterFixture.Click(window, "TemplatesMenuItem_Click"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Templates(f).Rows.Count != 1 || (string)Templates(f).Rows[0].Cells[0].Value != "Morning")
                        return false;
                    Templates(f).Rows[0].Selected = true;
                    return Click(f, "RemoveButton_Click");
                },
                f => Answer(f, string.Format(Resources.RemoveTemplateQuest, "Morning"), "Cancel"),
                f => f is ScheduleTemplates && Templates(f).Rows.Count == 1 && Click(f, "RemoveButton_Click"),
                f => Answer(f, string.Format(Resources.RemoveTemplateQuest, "Morning"), "OK"),
                f => f is ScheduleTemplates && Templates(f).Rows.Count == 0 && Close(f));

            Assert.Equal(created.GetValue("Id"), _router.Next("remove_templates").Cast<IValueContainer>().Single().GetValue("Id"));
        }

        private static string Result(Form form)
        {
            var grid = RouterFixture.Field<DataGridView>(form, "scheduleGrid");
            return grid.Rows.Count == 1 ? (string)grid.Rows[0].Cells[3].Value : null;
        }

        [Fact]
        public void ScheduleOfTheDayShowsTheTemplatesActionCarriedOutAndAModifierDisablesIt()
        {
            _router.Start();
            var window = _router.Show<RouterManualControlPlugin>(Manual);
            var template = new ScheduleTemplate { Id = "T1", UserName = "Now", IsActive = true, State = ItemState.Creating };
            template.Actions.Add(new CommutationAction { Id = "A1", StartTime = DateTime.Now.TimeOfDay.Add(TimeSpan.FromSeconds(1)), OutputPin = new MatrixPin { Id = "OUT2" }, InputPin = new MatrixPin { Id = "IN2" }, Action = MixAction.Connect });
            using (var save = new AsyncRequestForm(_router.Matrix1.TemplateManager, AsyncEventType.SaveData, template))
                Assert.Equal(DialogResult.OK, save.ShowDialog());

            Script(() => RouterFixture.Click(window, "TemplatesMenuItem_Click"),
                f =>
                {
                    if (!(f is ScheduleTemplates) || Result(f) != Resources.Succeeded)
                        return false;
                    RouterFixture.Field<DataGridView>(f, "scheduleGrid").Rows[0].Selected = true;
                    return Click(f, "DisableButton_Click");
                },
                f => Answer(f, Resources.DisableActionQuest, "OK"),
                f => f is ScheduleTemplates && Result(f) == "-" && Click(f, "EnableButton_Click"),
                f => Answer(f, Resources.EnableActionQuest, "OK"),
                f => f is ScheduleTemplates && Result(f) == Resources.Succeeded && Close(f));

            Assert.Equal("IN2", _router.Matrix1.FindPin("OUT2", InputType.Output).MatrixMixId);
            var modifier = _router.Next("create_schedule_modifier").Cast<IValueContainer>().Single();
            Assert.Equal("A1", modifier.GetValue("TemplateActionId"));
            Assert.Empty(modifier.Cast<IValueContainer>());
            Assert.Equal(modifier.GetValue("Id"), _router.Next("remove_schedule_modifier").Cast<IValueContainer>().Single().GetValue("Id"));
        }
    }
}
