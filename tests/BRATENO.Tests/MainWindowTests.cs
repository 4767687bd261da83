/*
 * Starts frmMain1 as a real window, shown so its Load and Shown handlers run, against a fresh copy
 * of the shipped Parameter.xml. Each test then drives it through PerformClick on its menu items or
 * by calling private methods such as setShowMenu and changeLanguage, and checks captions, which
 * items are available, FileFormat rows and saved files. Per test, the constructor takes a
 * SavedState snapshot before copying the settings file, and Dispose restores it: the assignable
 * public static fields of ClsGlobal and ClsParameterControl, the thread cultures, both resource
 * cultures and the file's text. Each test closes its window in a finally block through Shut.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BRATENO.Properties;
using Boundary.STK;
using Control.STK;
using DBAccess.EAI;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The main window as Program.Main runs it: created, shown (Load and Shown run) and driven
    /// through its menu items and handlers, with the settings file the program ships.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Taken per test instance, so each test restores exactly what it found, whichever order
        /// the tests run in.
        /// </summary>
        private readonly SavedState saved;

        public MainWindowTests()
        {
            TestEnv.Init();
            // The snapshot comes before the copy below, so Restore writes back the file as it was
            // before the test (or deletes it), not the shipped one.
            saved = SavedState.Take();
            // Overwrites whatever an earlier start saved, such as the chosen language, so every
            // test begins from the shipped settings.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parameter.xml"), ParameterFile, true);
        }

        public void Dispose()
        {
            saved.Restore();
        }

        private static string ParameterFile
        {
            // The copy the window reads at start and writes a chosen language into (SavedLanguage
            // reads it back).
            get { return Path.Combine(ClsGlobal.xmlConfigPath, "Parameter.xml"); }
        }

        /// <summary>
        /// Show raises Load, and the pump afterwards lets the window settle before a test asserts
        /// on it.
        /// </summary>
        private static frmMain1 Start()
        {
            frmMain1 form = new frmMain1();
            form.Show();
            FormDriver.Pump();
            return form;
        }

        private static void Shut(Form form)
        {
            // A window closed by the test itself, as Exit with OK does, is already disposed and is
            // skipped.
            if (!form.IsDisposed)
            {
                // Disposal runs inside AnswerBoxes with OK, so a message box raised while closing
                // is answered instead of blocking the test.
                FormDriver.AnswerBoxes(DialogResult.OK, form.Dispose);
            }
        }

        private static ToolStripItem Item(frmMain1 form, string name)
        {
            return FormDriver.Field<ToolStripItem>(form, name);
        }

        private static void Click(frmMain1 form, string name)
        {
            Item(form, name).PerformClick();
            // PerformClick runs the handler at once; the pump afterwards handles the messages it
            // leaves queued.
            FormDriver.Pump(100);
        }

        private static ColumnHeader Column(frmMain1 form, string name)
        {
            return FormDriver.Field<ColumnHeader>(form, name);
        }

        private static void AssertShown(frmMain1 form, bool shown, params string[] names)
        {
            foreach (string name in names)
            {
                // Available is the item's own setting; Visible also needs its drop-down open.
                Assert.True(Item(form, name).Available == shown, name + (shown ? " should be shown" : " should be hidden"));
            }
        }

        private static string SavedLanguage()
        {
            // Takes the text between the defaultShowLanguage tags; with no match, Groups[1].Value
            // is an empty string, so a missing tag fails the caller's comparison rather than
            // throwing.
            return Regex.Match(File.ReadAllText(ParameterFile), "<defaultShowLanguage>(.*)</defaultShowLanguage>").Groups[1].Value;
        }

        private static string AssemblyText<T>(Func<T, string> text) where T : Attribute
        {
            // Indexing [0] assumes the assembly carries the attribute; without it this throws.
            return text((T)typeof(frmMain1).Assembly.GetCustomAttributes(typeof(T), false)[0]);
        }

        private static string Version
        {
            // Joined to the translated product name in the expected titles, e.g. "盤點機數據管理系統V"
            // followed by this version string.
            get { return typeof(frmMain1).Assembly.GetName().Version.ToString(); }
        }

        [Fact]
        public void StartOpensTheDefaultEditionReadyWithItsMenusAndUpdatesFileFormat()
        {
            // Two export types times three field names, so at most six rows; the test expects all
            // six to exist.
            const string exportNames = "select bdisplayFlag from FileFormat where ctype in ('EXPORT','EXPORT_2') and cfieldName in ('ComradeName','OperatorName','StockName')";
            // Keeps type, field and flag of each row so the finally block can put every flag back
            // as it was.
            DataTable before = ClsGlobal.objTempDataConnect.DataQuery(exportNames.Replace("select bdisplayFlag", "select ctype, cfieldName, bdisplayFlag"));
            // Every flag is forced to Y before the start, so an N afterwards can only come from
            // Load.
            ClsGlobal.objTempDataConnect.DataExecute(exportNames.Replace("select bdisplayFlag from FileFormat", "update FileFormat set bdisplayFlag='Y'"));
            frmMain1 form = Start();
            try
            {
                Assert.Equal(ClsGlobal.defaultCustomerDefault, ClsGlobal.defaultCustomer);
                Assert.Equal("747", ClsGlobal.defaultSystemNo);
                Assert.Equal(AssemblyText<AssemblyTitleAttribute>(a => a.Title), form.Text);
                Assert.Equal("ready", Item(form, "toolStripStatusLabel3").Text);
                Assert.True(Item(form, "tsbtnOpen").Enabled);
                Assert.False(Item(form, "tsbtnClose").Enabled);

                AssertShown(form, true, "tsbtnOpen", "tsbtnClose", "tsbtnDownload", "tsbtnReceiveUSB", "tsbtnSystemSetup",
                    "tsBtnSetup", "tsBtnQuery", "tsbtnClear", "tsbtnExport", "tsbtnExit",
                    "tsmiDownloadProgram", "tsmiFileFormat", "tsmiImportFile", "tsmiDownloadLocal", "tsmiImportFileAdd",
                    "tsmiGoodsQuery", "tsmiDiffQuery", "fileToolStripMenuItem", "tsmiLanguage");
                AssertShown(form, false, "helpToolStripMenuItem", "tsmiDownloadDB", "tsmiDownFile", "tsmiUpUSBData", "tsmiDownloadBill",
                    "tsmitestDownload", "tsmiDownloadGoods", "tsmiDownloadOrg", "tsmiUpdateLIB", "tsmiDownloadLocalBill",
                    "tsmiImportFileBills", "tsmiDownloadLocalUsers", "tsmiSToolDiffQuery", "tsmichooseview");

                DataTable flags = ClsGlobal.objTempDataConnect.DataQuery(exportNames);
                // All six rows must come back as N: Load hides these three name columns in both
                // export layouts.
                Assert.Equal(6, flags.Rows.Count);
                foreach (DataRow row in flags.Rows)
                {
                    Assert.Equal("N", row[0].ToString());
                }
            }
            finally
            {
                Shut(form);
                foreach (DataRow row in before.Rows)
                {
                    // The values are quoted through ClsCommon.GetSqlString, and rows are matched
                    // on type and field name.
                    ClsGlobal.objTempDataConnect.DataExecute("update FileFormat set bdisplayFlag=" + ClsCommon.GetSqlString(row[2].ToString())
                        + " where ctype=" + ClsCommon.GetSqlString(row[0].ToString()) + " and cfieldName=" + ClsCommon.GetSqlString(row[1].ToString()));
                }
            }
        }

        [Fact]
        public void SoftwareDatabaseSettingsChooseBetweenDatabaseAndLocalGoodsDownloads()
        {
            frmMain1 form = Start();
            try
            {
                // setShowMenu reads the globals each time it runs, so after changing them the test
                // calls it again rather than restarting the window.
                ClsGlobal.isInsertSoftwareDB = true;
                ClsGlobal.isLocalQuery = false;
                FormDriver.Call(form, "setShowMenu");
                AssertShown(form, true, "tsmiDownloadDB");
                AssertShown(form, false, "tsmiImportFile", "tsmiDownloadLocal", "tsmiImportFileAdd");

                // With local query on, the database download gives way to the three local import
                // items.
                ClsGlobal.isLocalQuery = true;
                FormDriver.Call(form, "setShowMenu");
                AssertShown(form, false, "tsmiDownloadDB");
                AssertShown(form, true, "tsmiImportFile", "tsmiDownloadLocal", "tsmiImportFileAdd");
            }
            finally
            {
                Shut(form);
            }
        }

        [Fact]
        public void OtherEditionsAndSystemNumbersChangeTheMenus()
        {
            frmMain1 form = Start();
            try
            {
                // Edition HXSOFT swaps the local import and query items for its own download items
                // and renames column 4 of the list.
                ClsGlobal.defaultCustomer = "HXSOFT";
                FormDriver.Call(form, "setShowMenu");
                AssertShown(form, true, "tsmiDownloadGoods", "tsmiDownloadPrices", "tsmiDownloadCollaborator", "tsmiDownloadPDS",
                    "tsmiDownloadOrders", "tsmiDownloadOrg");
                AssertShown(form, false, "tsmiLanguage", "tsBtnSetup", "tsBtnQuery", "tsmiGoodsQuery", "tsmiFileFormat",
                    "tsmiImportFile", "tsmiDownloadLocal", "tsmiDownloadDB", "tsmiDiffQuery");
                Assert.Equal("往来单位", FormDriver.Field<ListView>(form, "listView2").Columns[4].Text);

                // 757 and the 98xx family tie Open/Close to the WiFi connection; WiFi always shows system setup.
                ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerDefault;
                ClsGlobal.defaultSystemNo = "9800STOCK";
                // COM here, and WIFI below, shows that Open, Close and system setup follow the
                // connection type.
                ClsGlobal.COMMUType = "COM";
                FormDriver.Call(form, "setShowMenu");
                AssertShown(form, false, "tsbtnOpen", "tsbtnClose", "tsmiLanguage", "tsBtnSetup", "tsbtnSystemSetup");
                AssertShown(form, true, "tsmiUpdateLIB");

                ClsGlobal.defaultSystemNo = "757";
                ClsGlobal.COMMUType = ClsGlobal.COMMUTypeWIFI;
                FormDriver.Call(form, "setShowMenu");
                AssertShown(form, true, "tsbtnOpen", "tsbtnClose", "tsbtnSystemSetup", "tsmiLanguage", "tsBtnSetup");
                AssertShown(form, false, "tsmiUpdateLIB");
            }
            finally
            {
                Shut(form);
            }
        }

        [Fact]
        public void LanguageMenuSwitchesCaptionsAndMessagesAndIsRememberedAtTheNextStart()
        {
            frmMain1 form = Start();
            try
            {
                // English hides the setup button and difference query and saves "en" to the
                // settings file.
                Click(form, "tsmiEnglish");
                Assert.Equal(AssemblyText<AssemblyTrademarkAttribute>(a => a.Trademark), form.Text);
                Assert.Equal("&Language", Item(form, "tsmiLanguage").Text);
                Assert.Equal("Exit", Item(form, "tsbtnExit").Text);
                Assert.Equal("Barcode", Column(form, "chBarcode").Text);
                Assert.Equal("Exit the program?", CommResource.rsCloseSystem);
                Assert.Equal("Confirm", Resources.rsConfirmation);
                AssertShown(form, false, "tsBtnSetup", "tsmiDiffQuery");
                // The choice is written straight away, not only when the program exits.
                Assert.Equal("en", SavedLanguage());

                // Choosing Chinese again shows the two items that English hid.
                Click(form, "tsmiZHT");
                Assert.Equal("盤點機數據管理系統V" + Version, form.Text);
                Assert.Equal("語言(&L)", Item(form, "tsmiLanguage").Text);
                Assert.Equal("條碼", Column(form, "chBarcode").Text);
                Assert.Equal("確定要退出系統嗎？", CommResource.rsCloseSystem);
                AssertShown(form, true, "tsBtnSetup", "tsmiDiffQuery");
                Assert.Equal("zh-CHT", SavedLanguage());

                // Spanish hides the two items again and saves "es".
                Click(form, "tsmiSpain");
                Assert.Equal("Gestor de terminales de inventarioV" + Version, form.Text);
                Assert.Equal("Salir", Item(form, "tsbtnExit").Text);
                Assert.Equal("Código de barras", Column(form, "chBarcode").Text);
                Assert.Equal("Transmisión repetida", Resources.rsTransRepeat);
                AssertShown(form, false, "tsBtnSetup", "tsmiDiffQuery");
                Assert.Equal("es", SavedLanguage());
            }
            finally
            {
                Shut(form);
            }

            // A second start, without copying the settings file again, must read back the "es"
            // saved above.
            form = Start();
            try
            {
                Assert.Equal("&Idioma", Item(form, "tsmiLanguage").Text);
                Assert.Equal("¿Salir del programa?", CommResource.rsCloseSystem);

                // Simplified Chinese brings back the assembly's own title and saves "zh-cn".
                Click(form, "tsmiZHS");
                Assert.Equal(AssemblyText<AssemblyTitleAttribute>(a => a.Title), form.Text);
                Assert.Equal("语言(&L)", Item(form, "tsmiLanguage").Text);
                Assert.Equal("条码", Column(form, "chBarcode").Text);
                Assert.Equal("确定要退出系统吗？", CommResource.rsCloseSystem);
                AssertShown(form, true, "tsBtnSetup", "tsmiDiffQuery");
                Assert.Equal("zh-cn", SavedLanguage());
            }
            finally
            {
                Shut(form);
            }
        }

        [Fact]
        public void UnsetLanguageFollowsTheSystemAndLanguageNamesAreNormalised()
        {
            // Relies on the shipped file holding zh-cn; if it held anything else, Replace would
            // change nothing and the later check for "default" would fail.
            File.WriteAllText(ParameterFile, File.ReadAllText(ParameterFile).Replace("<defaultShowLanguage>zh-cn<", "<defaultShowLanguage>default<"));
            // With "default" in the file, the start takes the thread culture; es-MX must come out
            // as plain "es".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");
            frmMain1 form = Start();
            try
            {
                Assert.Equal("es", ClsGlobal.defaultShowLanguage);
                Assert.Equal("&Idioma", Item(form, "tsmiLanguage").Text);
                // The start applies the system's language without choosing it.
                Assert.Equal("default", SavedLanguage());

                // Each case is input name, stored name, languagetype; e.g. "fr-fr" matches no
                // supported language and falls back to "en" with type 1.
                string[,] cases = { { "zh-tw", "zh-CHT", "2" }, { "zh-chs", "zh-cn", "0" }, { "es-ar", "es", "3" }, { "fr-fr", "en", "1" } };
                for (int i = 0; i < cases.GetLength(0); i++)
                {
                    FormDriver.Call(form, "changeLanguage", cases[i, 0], false);
                    Assert.Equal(cases[i, 1], ClsGlobal.defaultShowLanguage);
                    Assert.Equal(int.Parse(cases[i, 2]), ClsGlobal.languagetype);
                }
            }
            finally
            {
                Shut(form);
            }
        }

        [Fact]
        public void ListSaveWritesTheTimestampedLogAndClearEmptiesTheList()
        {
            // A new machine: the save folder named after the used software does not exist yet.
            string saveDir = Path.Combine(ClsGlobal.xmlConfigPath, "default");
            // Deleted so the save has to create the folder itself.
            if (Directory.Exists(saveDir))
            {
                Directory.Delete(saveDir, true);
            }
            frmMain1 form = Start();
            try
            {
                ListView list = FormDriver.Field<ListView>(form, "listView2");
                FormDriver.Call(form, "ShowInfo", "first message");
                FormDriver.Call(form, "ShowInfo", "second message");
                // One second back, because the file name stores only whole seconds and a save in
                // the same second may be stamped a little earlier than now.
                DateTime from = DateTime.Now.AddSeconds(-1);

                // Empty means the save finished without showing any message box.
                Assert.Empty(FormDriver.AnswerBoxes(DialogResult.OK, () => Click(form, "tsmiSave")));

                Assert.Equal(saveDir, ClsGlobal.ssFileSaveDir);
                string file = Assert.Single(Directory.GetFiles(saveDir, "*listview.txt"));
                // Fourteen digits, the yyyyMMddHHmmss stamp parsed below, followed by the literal
                // suffix.
                Match name = Regex.Match(Path.GetFileName(file), @"^(\d{14})listview\.txt$");
                Assert.True(name.Success, file);
                DateTime stamp = DateTime.ParseExact(name.Groups[1].Value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                Assert.InRange(stamp, from, DateTime.Now);

                string[] lines = File.ReadAllLines(file, Encoding.UTF8);
                // A header line plus one line per list row; rows are numbered from 0 and fields
                // are separated by semicolons.
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("序号;业务类型;自编号;条码;", lines[0]);
                Assert.StartsWith("0;;;first message;", lines[1]);
                Assert.StartsWith("1;;;second message;", lines[2]);

                Click(form, "tsbtnClear");
                Assert.Empty(list.Items);
            }
            finally
            {
                Shut(form);
            }
        }

        [Fact]
        public void ListSaveFallsBackToTheProgramFolderWhenNoSaveFolderIsSet()
        {
            frmMain1 form = Start();
            try
            {
                // A blank directory counts as unset, so the log goes to the config folder;
                // comparing counts tolerates logs already there.
                ClsGlobal.ssFileSaveDir = " ";
                string[] old = Directory.GetFiles(ClsGlobal.xmlConfigPath, "*listview.txt");
                Click(form, "tsmiSave");
                Assert.Equal(old.Length + 1, Directory.GetFiles(ClsGlobal.xmlConfigPath, "*listview.txt").Length);
            }
            finally
            {
                Shut(form);
            }
        }

        [Fact]
        public void MinimiseHidesToTheTrayWhenAutoRunIsOnAndShowRestores()
        {
            frmMain1 form = Start();
            try
            {
                NotifyIcon tray = FormDriver.Field<NotifyIcon>(form, "notifyIcon1");

                // Without auto-run a minimised window stays a normal window.
                FormDriver.Minimise(form);
                // Without auto-run the window stays visible and the tray icon stays hidden.
                Assert.Equal(FormWindowState.Minimized, form.WindowState);
                Assert.True(form.Visible);
                Assert.False(tray.Visible);
                FormDriver.ClearMinimised(form);

                // With auto-run on, minimising hides the window and shows the tray icon instead.
                ClsGlobal.isAutoRunOnStart = true;
                FormDriver.Minimise(form);
                Assert.False(form.Visible);
                Assert.True(tray.Visible);
                FormDriver.ClearMinimised(form);

                // Show from the tray menu must bring back a normal, visible window and hide the
                // icon again.
                Click(form, "tsmiShow");
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.False(tray.Visible);
            }
            finally
            {
                Shut(form);
            }
        }

        [Fact]
        public void ExitAsksForConfirmationAndCancelKeepsTheWindow()
        {
            frmMain1 form = Start();
            bool closed = false;
            // Set by the window's own FormClosed event, so the test sees a real close rather than
            // a hidden window.
            form.FormClosed += delegate { closed = true; };
            try
            {
                // Cancel on the single confirmation box must leave the window open and visible.
                List<string> boxes = FormDriver.AnswerBoxes(DialogResult.Cancel, () => Click(form, "tsbtnExit"));
                Assert.Single(boxes);
                Assert.Contains(CommResource.rsCloseSystem, boxes[0]);
                Assert.False(closed);
                Assert.True(form.Visible);

                // The menu's Exit item asks the same question; OK closes the window, and closing
                // disposes it, so Shut then does nothing.
                boxes = FormDriver.AnswerBoxes(DialogResult.OK, () => Click(form, "exitToolStripMenuItem"));
                Assert.Single(boxes);
                Assert.True(closed);
            }
            finally
            {
                Shut(form);
            }
        }

        /// <summary>
        /// The settings, cultures and settings file a start of the main window changes.
        /// </summary>
        private sealed class SavedState
        {
            /// <summary>
            /// Keyed by FieldInfo, so a field is recorded once even though each class is scanned
            /// separately.
            /// </summary>
            private readonly Dictionary<FieldInfo, object> fields = new Dictionary<FieldInfo, object>();
            private CultureInfo culture;
            private CultureInfo uiCulture;
            private CultureInfo resourcesCulture;
            private CultureInfo commCulture;
            private string parameterFile;

            public static SavedState Take()
            {
                SavedState state = new SavedState();
                foreach (Type type in new[] { typeof(ClsGlobal), typeof(ClsParameterControl) })
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public))
                    {
                        // Only assignable fields are kept, because Restore writes each recorded
                        // value back with SetValue.
                        if (!field.IsInitOnly && !field.IsLiteral)
                        {
                            state.fields[field] = field.GetValue(null);
                        }
                    }
                }
                state.culture = Thread.CurrentThread.CurrentCulture;
                state.uiCulture = Thread.CurrentThread.CurrentUICulture;
                state.resourcesCulture = Resources.Culture;
                state.commCulture = CommResource.Culture;
                // Null marks a file that did not exist, which Restore deletes again after the
                // constructor's copy created it.
                state.parameterFile = File.Exists(ParameterFile) ? File.ReadAllText(ParameterFile) : null;
                return state;
            }

            public void Restore()
            {
                foreach (KeyValuePair<FieldInfo, object> field in fields)
                {
                    field.Key.SetValue(null, field.Value);
                }
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                Resources.Culture = resourcesCulture;
                CommResource.Culture = commCulture;
                if (parameterFile == null)
                {
                    // File.Delete does not throw when the file is missing, so a test that removed
                    // it still restores cleanly.
                    File.Delete(ParameterFile);
                }
                else
                {
                    File.WriteAllText(ParameterFile, parameterFile);
                }
            }
        }
    }
}
