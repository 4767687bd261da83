using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace BRATENO.Tests
{
    /// <summary>
    /// Drives the modal dialogs a handler opens, the way a user would: each dialog of a scripted
    /// type gets its script queued on its own message loop once it is shown (so the script can
    /// press buttons that open further dialogs), every message box is answered and its text kept,
    /// and any other dialog is cancelled. A watchdog closes everything that is still open after
    /// a while, so a test never hangs on a dialog under Xvfb.
    /// </summary>
    internal sealed class DialogScript
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly Dictionary<Type, Action<Form>> scripts = new Dictionary<Type, Action<Form>>();
        private readonly List<Form> initial = new List<Form>();
        private readonly List<Form> seen = new List<Form>();
        private Exception failure;

        /// <summary>
        /// Texts of the message boxes answered, in order.
        /// </summary>
        public readonly List<string> Boxes = new List<string>();

        /// <summary>
        /// The dialogs (not message boxes) that were shown, in order.
        /// </summary>
        public readonly List<Form> Dialogs = new List<Form>();

        /// <summary>
        /// The answer given to message boxes.
        /// </summary>
        public DialogResult BoxAnswer = DialogResult.OK;

        public int TimeoutSeconds = 30;

        public DialogScript On<T>(Action<T> script) where T : Form
        {
            scripts[typeof(T)] = f => script((T)f);
            return this;
        }

        /// <summary>
        /// Runs <paramref name="action"/> (a handler that shows dialogs) with the script driving
        /// whatever it opens; rethrows what a script threw.
        /// </summary>
        public void Run(Action action)
        {
            foreach (Form f in OpenForms())
            {
                initial.Add(f);
                seen.Add(f);
            }
            DateTime deadline = DateTime.Now.AddSeconds(TimeoutSeconds);
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate { Tick(deadline); };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    timer.Stop();
                }
            }
            if (failure != null)
            {
                throw new InvalidOperationException("dialog script failed: " + failure.Message, failure);
            }
        }

        private void Tick(DateTime deadline)
        {
            foreach (Form f in OpenForms())
            {
                if (DateTime.Now > deadline && !initial.Contains(f))
                {
                    failure = failure ?? new TimeoutException(f.GetType().Name + " was still open");
                    f.DialogResult = DialogResult.Cancel;
                    continue;
                }
                if (seen.Contains(f) || !f.Visible)
                {
                    continue;
                }
                seen.Add(f);
                if (f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", Members);
                    Boxes.Add(text == null ? f.Text : text.GetValue(f) as string);
                    f.DialogResult = BoxAnswer;
                    continue;
                }
                Dialogs.Add(f);
                Action<Form> script = ScriptFor(f.GetType());
                Form form = f;
                if (script == null)
                {
                    form.DialogResult = DialogResult.Cancel;
                    continue;
                }
                form.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        script(form);
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? (ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                        form.DialogResult = DialogResult.Cancel;
                    }
                });
            }
        }

        private Action<Form> ScriptFor(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                Action<Form> script;
                if (scripts.TryGetValue(t, out script))
                {
                    return script;
                }
            }
            return null;
        }

        private static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                forms.Add(f);
            }
            return forms;
        }

        /// <summary>
        /// A private field of a form (its controls are private designer fields).
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Calls a private method, e.g. a click handler with (null, EventArgs.Empty).
        /// </summary>
        public static object Call(object owner, string name, params object[] args)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(owner, args);
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw ex.InnerException;
                    }
                }
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Presses a button of the form (a private designer field) as a user click does.
        /// </summary>
        public static void Press(object owner, string button)
        {
            Field<Button>(owner, button).PerformClick();
        }
    }
}
