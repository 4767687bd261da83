using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace BRATENO.Tests
{
    /// <summary>
    /// Answers the modal windows (message boxes, file dialogs) that a program path opens while a test runs
    /// it, so the test does not hang: a timer on the test's thread finds each open modal form and closes it
    /// with the wanted result (a dialog with an accept or cancel button through that button). Mono's
    /// MessageBox is a form; the texts of the boxes answered are kept in Messages.
    /// </summary>
    internal sealed class UiHelper : IDisposable
    {
        private readonly Timer timer = new Timer();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly DialogResult result;

        public readonly List<string> Messages = new List<string>();

        private UiHelper(DialogResult result)
        {
            this.result = result;
            timer.Interval = 100;
            timer.Tick += delegate { AnswerOpenModals(); };
            timer.Start();
        }

        /// <summary>Answers every modal window opened until Dispose with result.</summary>
        public static UiHelper Answer(DialogResult result)
        {
            return new UiHelper(result);
        }

        private void AnswerOpenModals()
        {
            List<Form> open = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                open.Add(form);
            }
            // A dialog object shows the same form each time it is opened: once closed it is answered anew.
            answered.RemoveWhere(form => !form.Visible || !open.Contains(form));
            foreach (Form form in open)
            {
                if (!form.Modal || !form.Visible || answered.Contains(form))
                {
                    continue;
                }
                answered.Add(form);
                FieldInfo textField = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(textField != null ? (string)textField.GetValue(form) : form.Text);
                Form target = form;
                // The form may belong to another thread (a dialog opened by a worker), so it is closed on
                // its own thread.
                target.BeginInvoke((MethodInvoker)delegate
                {
                    if (result == DialogResult.OK && target.AcceptButton != null)
                    {
                        target.AcceptButton.PerformClick();
                    }
                    else if (result == DialogResult.Cancel && target.CancelButton != null)
                    {
                        target.CancelButton.PerformClick();
                    }
                    else
                    {
                        target.DialogResult = result;
                    }
                });
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
