using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The exports show modal windows, and one thread runs them all.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlashbackDLL.Tests
{
    static class Host
    {
        // Makes the call as the game would. While its windows are open, a timer answers each
        // message box with its first button, keeping the box's title, and hands the first other window to act, then closes it.
        public static List<string> Drive(Action call, Action<Form> act = null)
        {
            var boxes = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            boxes.Add(form.Text);
                            form.Controls.OfType<Button>().First().PerformClick();
                        }
                        else if (act != null)
                        {
                            Action<Form> steps = act;
                            act = null;
                            steps(form);
                            form.Close();
                        }
                    }
                };
                timer.Start();
                call();
            }
            return boxes;
        }

        public static T Item<T>(Form form, string name) where T : ToolStripItem
        {
            return (T)form.Controls.OfType<ToolStrip>().Single().Items[name];
        }
    }
}
