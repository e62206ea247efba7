using System;
using System.Linq;
using System.Windows.Forms;

namespace MdbTasks.Tests
{
    /// <summary>
    /// Plays the user in the dialogs a click opens: every 100 ms the step gets the newest open
    /// form, until it returns true.
    /// </summary>
    internal static class FormScript
    {
        public static void Run(Action click, Func<Form, bool> step)
        {
            bool done = false;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault();
                    if (!done && form != null)
                        done = step(form);
                };
                timer.Start();
                click();
                timer.Stop();
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
