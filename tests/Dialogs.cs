using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Pos_Move.Tests
{
    /// <summary>Answers the modal windows (message boxes and dialogs) that open while an action runs, as a user would.</summary>
    public static class Dialogs
    {
        /// <summary>The text of each window answered, message boxes with their message.</summary>
        public static readonly List<string> Seen = new List<string>();

        /// <summary>Runs act; each modal window it opens is handed to answer (in order), which closes it, e.g. with a DialogResult.</summary>
        public static void Run(Action act, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (known.Contains(f) || !f.Visible || !f.Modal) continue;
                    known.Add(f);
                    Seen.Add(Text(f));
                    if (queue.Count > 0) queue.Dequeue()(f); else f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        public static Action<Form> Answer(DialogResult result)
        {
            return f => f.DialogResult = result;
        }

        static string Text(Form f)
        {
            FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return f.Text + ": " + (msg != null ? msg.GetValue(f) : string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
        }
    }
}
