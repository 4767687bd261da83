using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Boundary.STK;
using DBAccess.EAI;

namespace BRATENO.Tests
{
    /// <summary>
    /// The program's main window as Program.Main starts it (frmMain1, shown, so its Load runs), driven
    /// through its own handlers. Every modal window it opens (message box, file dialog) is answered with
    /// the result given (UiHelper), so no path can hang the test. The settings in ClsGlobal that Load and
    /// the test change are put back on Dispose.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        private readonly Dictionary<FieldInfo, object> savedGlobals = new Dictionary<FieldInfo, object>();
        private readonly CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo savedUICulture = Thread.CurrentThread.CurrentUICulture;
        private readonly CultureInfo savedResourcesCulture = BRATENO.Properties.Resources.Culture;
        private readonly CultureInfo savedCommResourceCulture = BRATENO.Properties.CommResource.Culture;

        private readonly UiHelper modals;

        public readonly frmMain1 Form;

        public MainWindow(DialogResult answer = DialogResult.OK)
        {
            TestEnv.Init();
            foreach (FieldInfo field in typeof(ClsGlobal).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!field.IsInitOnly && !field.IsLiteral)
                {
                    savedGlobals[field] = field.GetValue(null);
                }
            }
            modals = UiHelper.Answer(answer);
            Form = new frmMain1();
            Form.Show();
            Application.DoEvents();
            // Every scan is kept: the local check that stores a barcode only once is not what these tests look at.
            ClsGlobal.isBarcodeRepeat = true;
        }

        /// <summary>Runs one of the window's event handlers, as a click on its button or menu item does.</summary>
        public void Click(string handler)
        {
            MethodInfo method = typeof(frmMain1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            method.Invoke(Form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Calls one of the window's private methods.</summary>
        public object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(frmMain1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return method.Invoke(Form, args);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(frmMain1).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>Keeps the window's messages flowing (other threads hand their work to it) until done
        /// holds or the time is up; whether done held.</summary>
        public bool PumpUntil(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                if (done())
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            Application.DoEvents();
            return done();
        }

        /// <summary>The texts of the list rows: barcode (or message) column first, then the whole row.</summary>
        public List<string> Rows()
        {
            List<string> rows = new List<string>();
            foreach (ListViewItem item in Get<ListView>("listView2").Items)
            {
                List<string> cells = new List<string>();
                foreach (ListViewItem.ListViewSubItem cell in item.SubItems)
                {
                    cells.Add(cell.Text);
                }
                rows.Add(string.Join("|", cells));
            }
            return rows;
        }

        /// <summary>The texts of the modal windows answered so far (message boxes: their message).</summary>
        public List<string> Messages
        {
            get { return modals.Messages; }
        }

        public string Status
        {
            get { return Get<ToolStripStatusLabel>("toolStripStatusLabel3").Text; }
        }

        public void Dispose()
        {
            // A receive session that a failed test left open is closed first (a WiFi session is one
            // transaction of the shared local database).
            if (Get<ToolStripButton>("tsbtnClose").Enabled)
            {
                Click("tsbtnClose_Click");
            }
            Form.Dispose();
            modals.Dispose();
            Application.DoEvents();
            foreach (KeyValuePair<FieldInfo, object> saved in savedGlobals)
            {
                saved.Key.SetValue(null, saved.Value);
            }
            Thread.CurrentThread.CurrentCulture = savedCulture;
            Thread.CurrentThread.CurrentUICulture = savedUICulture;
            BRATENO.Properties.Resources.Culture = savedResourcesCulture;
            BRATENO.Properties.CommResource.Culture = savedCommResourceCulture;
        }
    }
}
