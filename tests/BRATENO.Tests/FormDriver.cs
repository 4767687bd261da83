using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace BRATENO.Tests
{
    /// <summary>
    /// Drives forms under Xvfb: private members, the message loop, the boxes the program shows,
    /// and the window manager's part in a minimise (Xvfb runs none).
    /// </summary>
    internal static class FormDriver
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        /// <summary>
        /// Calls a private method of the form, e.g. a handler with (null, EventArgs.Empty).
        /// </summary>
        public static object Call(object owner, string name, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(name, Members).Invoke(owner, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Runs the message loop of this thread for a while, so Shown, timers and X events arrive.
        /// </summary>
        public static void Pump(int milliseconds = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (DateTime.Now < end);
        }

        /// <summary>
        /// Answers the next modal box (Mono's MessageBox is a form) with the given result and
        /// returns the texts the box showed, once <paramref name="action"/> has returned.
        /// </summary>
        public static List<string> AnswerBoxes(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            List<Form> before = new List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                before.Add(f);
            }
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form f in new List<Form>(OpenForms()))
                    {
                        if (!before.Contains(f) && f.Modal && f.Visible)
                        {
                            texts.Add(f.Text + "|" + AllText(f));
                            f.DialogResult = answer;
                        }
                    }
                };
                timer.Start();
                action();
                timer.Stop();
            }
            return texts;
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms)
            {
                yield return f;
            }
        }

        private static string AllText(System.Windows.Forms.Control control)
        {
            // Mono's MessageBox paints its message; it keeps it in a private field.
            FieldInfo msg = control.GetType().GetField("msgbox_text", Members);
            string text = msg == null ? string.Empty : (msg.GetValue(control) as string ?? string.Empty);
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                text += "|" + child.Text;
            }
            return text;
        }

        #region window manager stand-in

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11")]
        private static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, IntPtr[] data, int count);

        [DllImport("libX11")]
        private static extern int XDeleteProperty(IntPtr display, IntPtr window, IntPtr property);

        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);

        private static IntPtr display;

        /// <summary>
        /// What a window manager does when the user minimises a window: it marks the top-level
        /// window _NET_WM_STATE_HIDDEN, and Mono reports the form as Minimized (SizeChanged).
        /// Without a window manager, setting WindowState does nothing under Xvfb.
        /// </summary>
        public static void Minimise(Form form)
        {
            IntPtr[] hidden = { XInternAtom(Display(), "_NET_WM_STATE_HIDDEN", false) };
            // 4 = XA_ATOM, 0 = PropModeReplace
            XChangeProperty(Display(), TopLevel(form), XInternAtom(Display(), "_NET_WM_STATE", false), (IntPtr)4, 32, 0, hidden, 1);
            XFlush(Display());
            Pump();
        }

        /// <summary>
        /// The window manager's side of a restore: the hidden mark goes.
        /// </summary>
        public static void ClearMinimised(Form form)
        {
            XDeleteProperty(Display(), TopLevel(form), XInternAtom(Display(), "_NET_WM_STATE", false));
            XFlush(Display());
            Pump();
        }

        private static IntPtr Display()
        {
            if (display == IntPtr.Zero)
            {
                display = XOpenDisplay(IntPtr.Zero);
            }
            return display;
        }

        private static IntPtr TopLevel(Form form)
        {
            Type hwndType = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd");
            object hwnd = hwndType.GetMethod("ObjectFromHandle", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(null, new object[] { form.Handle });
            return (IntPtr)hwndType.GetField("whole_window", Members).GetValue(hwnd);
        }

        #endregion
    }
}
