/*
 * Drives the program's setup dialogs through the real main window and checks what each one saves
 * and what later code reads back from it. Each test builds a MainWindow, which records the
 * settings file and the globals before it opens frmMain1 and puts them back on Dispose. The modal
 * dialogs are then scripted with DialogScript: handlers registered with On<T> run when a dialog of
 * that type opens, and Run records the dialogs and message boxes that appeared. Results are
 * checked through the window's menus, the ClsGlobal values, and Parameter.xml or the .config file
 * read directly. LayoutBackup lets the layout tests edit the layout tables safely, and
 * BusinessConnection builds an SQLite business database once per process for the ODBC tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Boundary.BRATANIA;
using Boundary.STK;
using Control.STK;
using DBAccess.EAI;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The setup dialogs as the main window opens them: system setup with its
    /// database-connection and 433 buttons, the file layouts, the business-database mapping.
    /// </summary>
    public class SetupDialogTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so TestEnv.Init runs before each one.
        /// </summary>
        public SetupDialogTests()
        {
            TestEnv.Init();
        }

        // ---- the main window, as Program.Main makes it ----

        /// <summary>
        /// frmMain1 shown as Program.Main shows it (its Load reads the settings file and sets the
        /// menus); on Dispose the window goes and the settings file, the globals it set, the
        /// culture and the business-database connection are put back.
        /// </summary>
        private sealed class MainWindow : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so every value below is captured
            /// before initValues or beforeStart can change anything.
            /// </summary>
            private readonly string parameterFile = Path.Combine(ClsGlobal.xmlConfigPath, "Parameter.xml");
            /// <summary>
            /// Assigned in the constructor; Dispose writes this copy back, and Restart keeps it, so
            /// the file always returns to what it was before the first Open.
            /// </summary>
            private readonly string savedParameters;
            /// <summary>
            /// Each captured value is reassigned in Dispose, so a test may change the language,
            /// edition or connections freely inside the using block.
            /// </summary>
            private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            private readonly CultureInfo appCulture = ClsGlobal.AppCultureInfo;
            private readonly CultureInfo resourceCulture = BRATENO.Properties.Resources.Culture;
            private readonly int languagetype = ClsGlobal.languagetype;
            private readonly string systemNo = ClsGlobal.defaultSystemNo;
            private readonly string customer = ClsGlobal.defaultCustomer;
            private readonly ClsDataConnect dataConnect = ClsGlobal.objDataConnect;
            private readonly ClsOleDataHepler localData = ClsGlobal.objTempDataConnect;

            /// <summary>
            /// Replaced on every Restart, so callers must read it again after a restart rather than
            /// keep the old reference.
            /// </summary>
            public frmMain1 Form;

            /// <param name="beforeStart">what is set up (settings file, stored connection) before the program starts</param>
            public MainWindow(Action beforeStart = null)
            {
                // Called before the file is copied, so the saved copy is whatever stands on disk
                // after it.
                ClsParameterControl.initValues();
                savedParameters = File.ReadAllText(parameterFile);
                // beforeStart runs after the snapshot, so anything it writes to the settings file
                // or the connection is undone by Dispose; it runs before Open, so frmMain1's Load
                // already sees it.
                if (beforeStart != null)
                {
                    beforeStart();
                }
                Open();
            }

            /// <summary>
            /// Closes the window and starts the program again (a new frmMain1 reading the
            /// settings file).
            /// </summary>
            public void Restart()
            {
                // The old form is disposed before the new one exists, so only one main window
                // holds the menus and globals at a time.
                Form.Dispose();
                // Mirrors the constructor's order: values reset, then a new frmMain1 reads the
                // settings file that the previous window saved.
                ClsParameterControl.initValues();
                Open();
            }

            /// <summary>
            /// Show rather than ShowDialog keeps control in the test; Load is raised while the form
            /// is shown, and DoEvents then handles the messages queued meanwhile.
            /// </summary>
            private void Open()
            {
                Form = new frmMain1();
                Form.Show();
                Application.DoEvents();
            }

            public void Dispose()
            {
                // The form goes first, then the file is written back, then initValues and
                // FreshGlobalValues reload from that restored file.
                Form.Dispose();
                File.WriteAllText(parameterFile, savedParameters);
                ClsParameterControl.initValues();
                ClsParameterControl.FreshGlobalValues();
                // The captured globals are set after FreshGlobalValues, so they win over whatever
                // the reload assigned.
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                ClsGlobal.AppCultureInfo = appCulture;
                BRATENO.Properties.Resources.Culture = resourceCulture;
                ClsGlobal.languagetype = languagetype;
                ClsGlobal.defaultSystemNo = systemNo;
                ClsGlobal.defaultCustomer = customer;
                ClsGlobal.objDataConnect = dataConnect;
                ClsGlobal.objTempDataConnect = localData;
            }

            /// <summary>
            /// Clicks a toolbar button or menu item of the main window.
            /// </summary>
            public void Press(string item)
            {
                // PerformClick raises Click just as a user click would, so every handler behind
                // the item runs, including any modal dialog it opens.
                DialogScript.Field<ToolStripItem>(Form, item).PerformClick();
            }

            /// <summary>
            /// Whether a menu item or toolbar button is shown (set visible) on the main window.
            /// </summary>
            public bool Shown(string item)
            {
                // Available is used rather than Visible because Visible reports false whenever the
                // owning strip is not on screen, while Available reports only whether the item is
                // set to show.
                return DialogScript.Field<ToolStripItem>(Form, item).Available;
            }
        }

        /// <summary>
        /// Shorthand for reading a named control or field of a dialog.
        /// </summary>
        private static T Get<T>(Form form, string name)
        {
            return DialogScript.Field<T>(form, name);
        }

        private static void Select(ComboBox combo, string item)
        {
            // IndexOf matches items with Equals, so the text must match an entry exactly; the
            // assertion names the combo when it does not.
            int index = combo.Items.IndexOf(item);
            Assert.True(index >= 0, item + " is not in " + combo.Name);
            // Setting SelectedIndex raises SelectedIndexChanged as a user's choice would, so the
            // dialog's own handlers run.
            combo.SelectedIndex = index;
        }

        // ---- system setup: FrmParameter ----

        [Fact]
        public void SystemSetupSavesPortBackupBusinessDatabaseAndSoftwareForTheMenusAndTheNextStart()
        {
            // The dialog lists only ports the machine reports, so the test needs at least one and
            // uses the first.
            string[] ports = SerialPort.GetPortNames();
            Assert.True(ports.Length > 0, "the settings dialog lists the machine's serial ports; this machine has none");
            string port = ports[0];
            using (MainWindow main = new MainWindow())
            {
                // The starting menus: file import is shown and business-database download is
                // hidden until the insert option is saved.
                Assert.True(main.Shown("tsmiImportFile"));
                Assert.False(main.Shown("tsmiDownloadDB"));

                DialogScript script = new DialogScript().On<FrmParameter>(dlg =>
                {
                    // The stored port (COM1) is not on this machine: the user picks a listed one.
                    ComboBox portList = Get<ComboBox>(dlg, "cmbdefaultComPort");
                    Select(portList, port);
                    Get<CheckBox>(dlg, "ckbisLocalBackup").Checked = false;
                    Get<CheckBox>(dlg, "ckbisInsertSoftwareDB").Checked = true;
                    Get<CheckBox>(dlg, "ckbisLocalQuery").Checked = false;
                    ComboBox software = Get<ComboBox>(dlg, "cmbdefaultUsedSoftware");
                    // The visible software list and the hidden flag list share positions, so the
                    // index of the value in the flag list selects the matching display entry.
                    software.SelectedIndex = Get<ComboBox>(dlg, "cmbdefaultUsedSoftwareFlag").Items.IndexOf("ZENNEBEX");
                    // button4 saves; the dialog then closes with OK, as the assertions below
                    // require.
                    DialogScript.Press(dlg, "button4");
                });
                // Run presses the toolbar button; the dialog opens modally and the handler above
                // runs inside it.
                script.Run(() => main.Press("tsbtnSystemSetup"));

                // Exactly one message box appeared, and it was the setup-success text.
                Assert.Equal(new[] { BRATENO.Properties.Resources.rsSetupSucess }, script.Boxes);
                Assert.Equal(DialogResult.OK, script.Dialogs.Single().DialogResult);
                // The menus follow: business-database goods download instead of file import.
                Assert.True(main.Shown("tsmiDownloadDB"));
                Assert.False(main.Shown("tsmiImportFile"));
                Assert.False(main.Shown("tsmiDownloadLocal"));
                Assert.Equal("ZENNEBEX", ClsGlobal.defaultUsedSoftware);
                // Backslashes are turned into slashes so the comparison holds whichever separator
                // the send directory was built with.
                Assert.Equal(Path.Combine(ClsGlobal.xmlConfigPath, "ZENNEBEX"), ClsGlobal.ssFileSendDir.Replace('\\', '/'));
                Assert.True(Directory.Exists(ClsGlobal.ssFileSendDir));

                // The file is read directly, so the test checks what is on disk and not only the
                // globals.
                XmlDocument file = new XmlDocument();
                file.Load(Path.Combine(ClsGlobal.xmlConfigPath, "Parameter.xml"));
                Assert.Equal(port, file.DocumentElement["defaultComPort"].InnerText);
                // Booleans are stored as lowercase text.
                Assert.Equal("false", file.DocumentElement["isLocalBackup"].InnerText);
                Assert.Equal("true", file.DocumentElement["isInsertSoftwareDB"].InnerText);
                Assert.Equal("ZENNEBEX", file.DocumentElement["defaultUsedSoftware"].InnerText);

                // The next start reads them back into the window and the dialog.
                main.Restart();
                Assert.True(main.Shown("tsmiDownloadDB"));
                Assert.Equal(port, ClsGlobal.defaultComPort);
                Assert.False(ClsGlobal.isLocalBackup);
                // Filled inside the handler while Run is still executing, then checked once the
                // dialog has closed.
                string[] shown = null;
                script = new DialogScript().On<FrmParameter>(dlg =>
                {
                    shown = new[]
                    {
                        Get<ComboBox>(dlg, "cmbdefaultComPort").Text,
                        Get<CheckBox>(dlg, "ckbisLocalBackup").Checked.ToString(),
                        Get<CheckBox>(dlg, "ckbisInsertSoftwareDB").Checked.ToString(),
                        Get<ComboBox>(dlg, "cmbdefaultUsedSoftware").Text
                    };
                    // button3 closes the dialog without saving, so this pass only reads what it
                    // shows.
                    DialogScript.Press(dlg, "button3");
                });
                script.Run(() => main.Press("tsbtnSystemSetup"));
                // Checked.ToString yields "False" and "True" with capitals, unlike the file's
                // lowercase text.
                Assert.Equal(new[] { port, "False", "True", "ZENNEBEX" }, shown);
            }
        }

        /// <summary>
        /// The separator value is written before start, so the dialog loads with a value that none
        /// of its lists hold.
        /// </summary>
        [Fact]
        public void SystemSetupRefusesToSaveWhileASeparatorIsUnselected()
        {
            // A keyboard-output separator the lists do not hold leaves the combo unselected; the
            // dialog refuses the save until one is chosen, and nothing is written.
            using (MainWindow main = new MainWindow(() => ClsParameterControl.savevalue("defaultBarcodeSeparate", "Space")))
            {
                // Snapshot used to prove that the refused save wrote nothing.
                string before = File.ReadAllText(Path.Combine(ClsGlobal.xmlConfigPath, "Parameter.xml"));
                DialogScript script = new DialogScript().On<FrmParameter>(dlg =>
                {
                    // An unknown value leaves the combo with no selection (-1), which is the state
                    // the save refuses.
                    Assert.Equal(-1, Get<ComboBox>(dlg, "cmbBarcodeSeparate").SelectedIndex);
                    Get<CheckBox>(dlg, "ckbisInsertSoftwareDB").Checked = true;
                    Get<CheckBox>(dlg, "ckbisLocalQuery").Checked = false;
                    // The save fails and the dialog stays open; only then does button3 close it.
                    DialogScript.Press(dlg, "button4");
                    Assert.True(dlg.Visible);
                    DialogScript.Press(dlg, "button3");
                });
                script.Run(() => main.Press("tsbtnSystemSetup"));

                // StartsWith, because further text follows the failure prefix in the box.
                Assert.StartsWith(BRATENO.Properties.Resources.rsOPFail, script.Boxes.Single());
                Assert.NotEqual(DialogResult.OK, script.Dialogs.Single().DialogResult);
                Assert.Equal(before, File.ReadAllText(Path.Combine(ClsGlobal.xmlConfigPath, "Parameter.xml")));
                // The checkbox was ticked, but the refused save never reached the global or the
                // menus.
                Assert.False(ClsGlobal.isInsertSoftwareDB);
                Assert.False(main.Shown("tsmiDownloadDB"));
            }
        }

        // ---- the business-database stand-in (README: sqlite3 file < stubs/businessdb/schema.sql) ----

        private static string businessDb;

        /// <summary>
        /// Creates the database file on first use only; the static field keeps it for every later
        /// test in the process.
        /// </summary>
        private static string BusinessConnection()
        {
            if (businessDb == null)
            {
                string file = Path.Combine(ClsGlobal.xmlConfigPath, "setup-business.db3");
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "businessdb.sql"));
                // Runs the sqlite3 command-line program with the file as its argument and feeds it
                // SQL through standard input, so sqlite3 must be findable on the search path.
                ProcessStartInfo start = new ProcessStartInfo("sqlite3", "\"" + file + "\"");
                start.UseShellExecute = false;
                start.RedirectStandardInput = true;
                using (Process sqlite = Process.Start(start))
                {
                    sqlite.StandardInput.WriteLine(schema);
                    // Two rows with stock 5 and -1; a condition such as StockQty>=0 keeps only
                    // DB1, which the mapping test relies on.
                    sqlite.StandardInput.WriteLine("insert into STK_Goods (GoodsID, Barcode, GoodsName, StockQty, Remark, Origin) values ('DB1', '6954321000017', 'Green tea', 5, 'shelf 3', 'Yunnan');");
                    sqlite.StandardInput.WriteLine("insert into STK_Goods (GoodsID, Barcode, GoodsName, StockQty, Remark, Origin) values ('DB2', '6954321000024', 'Black tea', -1, 'returned', 'Fujian');");
                    // Closing input ends sqlite3's script; without it, WaitForExit would wait
                    // forever.
                    sqlite.StandardInput.Close();
                    sqlite.WaitForExit();
                    // A nonzero exit code means the schema or an insert failed.
                    Assert.Equal(0, sqlite.ExitCode);
                }
                businessDb = file;
            }
            // Every caller gets the same connection string, for example "Driver=SQLite3;Database="
            // followed by the file path.
            return "Driver=SQLite3;Database=" + businessDb;
        }

        /// <summary>
        /// The connection string as it stands in the program's .config file.
        /// </summary>
        private static string StoredConnection()
        {
            // Reads the config file from disk rather than through the configuration API, so the
            // value is exactly what was written.
            XmlDocument config = new XmlDocument();
            config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            XmlElement entry = (XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='connectionstring']");
            // Null when there is no connectionstring entry.
            return entry == null ? null : entry.GetAttribute("value");
        }

        [Fact]
        public void DatabaseConnectionButtonStoresTheStringEncryptedAndReachesTheBusinessDatabaseThroughOdbc()
        {
            // The current stored connection is kept and written back in finally, so the test
            // leaves the config file as it found it.
            string connection = BusinessConnection();
            string saved = ClsDataConnect.GetConnection();
            try
            {
                using (MainWindow main = new MainWindow())
                {
                    // Precondition: the connection dialog here goes through ODBC.
                    Assert.Equal("ODBC", ClsGlobal.DBType);
                    DialogScript script = new DialogScript()
                        .On<FrmParameter>(dlg =>
                        {
                            // btnSetDBString opens FrmDBConnect modally; its handler runs nested
                            // inside this one, and only after it closes does button3 close the
                            // setup dialog.
                            DialogScript.Press(dlg, "btnSetDBString");
                            DialogScript.Press(dlg, "button3");
                        })
                        .On<FrmDBConnect>(dlg =>
                        {
                            TextBox text = Get<TextBox>(dlg, "txtConnection");
                            // An empty string is refused with the empty-data box, and the dialog
                            // stays open.
                            text.Text = "";
                            DialogScript.Press(dlg, "btnOK");
                            Assert.True(dlg.Visible);
                            text.Text = connection;
                            // btnTest connects and shows the success box; btnOK then stores the
                            // string and closes.
                            DialogScript.Press(dlg, "btnTest");
                            DialogScript.Press(dlg, "btnOK");
                        });
                    script.Run(() => main.Press("tsbtnSystemSetup"));

                    // The dialogs are listed in the order they opened.
                    Assert.Equal(new[] { "FrmParameter", "FrmDBConnect" }, script.Dialogs.Select(d => d.GetType().Name));
                    Assert.Equal(new[] { BRATENO.Properties.CommResource.rsEmptyData, BRATENO.Properties.Resources.rsConnectDBSuccess }, script.Boxes);
                    string stored = StoredConnection();
                    // The stored value does not hold the plain driver text, yet decrypting it
                    // gives back the exact string that was typed.
                    Assert.DoesNotContain("SQLite3", stored);
                    Assert.Equal(connection, ClsEncryption.Decrypt(stored));

                    // Storing the connection also opened ClsGlobal.objDataConnect on the business
                    // database, so a query reads the seeded row.
                    Assert.True(ClsGlobal.objDataConnect.opstate);
                    DataSet goods = ClsGlobal.objDataConnect.DataQuery("select GoodsName from STK_Goods where GoodsID='DB1'");
                    Assert.Equal("Green tea", goods.Tables[0].Rows[0][0].ToString());
                }
            }
            finally
            {
                ClsParameterControl.SaveConnection(saved);
            }
        }

        // ---- 433 setup button: Frm433Setup ----

        [Fact]
        public void RadioBaseSetupButtonOpensTheBaseStationDialogWhichReportsAPortThatCannotOpen()
        {
            // A path under the config folder that no serial port has, so opening it must fail.
            string missing = Path.Combine(ClsGlobal.xmlConfigPath, "no-radio-base");
            // Written before start, so both the setup dialog and the 433 dialog load this port.
            using (MainWindow main = new MainWindow(() => ClsParameterControl.savevalue("defaultComPort", missing)))
            {
                string result = null;
                DialogScript script = new DialogScript()
                    .On<FrmParameter>(dlg =>
                    {
                        DialogScript.Press(dlg, "btnSetup");
                        DialogScript.Press(dlg, "button3");
                    })
                    .On<Frm433Setup>(dlg =>
                    {
                        // The dialog offers the configured port even when the machine does not list it.
                        Assert.Equal(missing, Get<ComboBox>(dlg, "cmbComPort").Text);
                        // Index 1 picks the second setting, so btnSet has something to send.
                        Get<ComboBox>(dlg, "cmbSetting").SelectedIndex = 1;
                        // btnSet tries to open the port; the failure shows both in lblResult and
                        // in a message box.
                        DialogScript.Press(dlg, "btnSet");
                        result = Get<Label>(dlg, "lblResult").Text;
                        DialogScript.Press(dlg, "btnClose");
                    });
                script.Run(() => main.Press("tsbtnSystemSetup"));

                Assert.Equal(new[] { "FrmParameter", "Frm433Setup" }, script.Dialogs.Select(d => d.GetType().Name));
                Assert.Equal(BRATENO.Properties.Resources.rsOpenComError2, result);
                // StartsWith, because the box adds text after the error.
                Assert.StartsWith(BRATENO.Properties.Resources.rsOpenComError2, script.Boxes.Single());
            }
        }

        // ---- rule: the dialog tsbtnSystemSetup_Click opens for each edition ----

        [Fact]
        public void SystemSetupOpensTheDialogOfTheEditionFirstMatchWinning()
        {
            // KMSOFT's FrmParameterVer makes an OLE DB connection in its designer: Windows only.
            string[][] editions =
            {
                new[] { "default", "747", "FrmParameter" },
                new[] { "HAOSHUNC", "9800", "FrmParameterCYTATRO" },
                new[] { "AK9800", "747", "FrmParameterCYTATRO" },
                new[] { "LANGGUO", "747", "FrmParameterSampleLG" },
                new[] { "ACTSISS", "747", "FrmACTParameterSample" },
                new[] { "PRIRAZO", "747", "FrmPRIRAZOParameterSample" },
                new[] { "BJHY", "747", "FrmParameterSample" },
                new[] { "default", "9800", "FrmParameterSample" },
                new[] { "LYB005", "9800", "FrmParameter" },
                new[] { "ZMSOFT", "747", "FrmParameterSampleZM" },
                new[] { "ZMSOFT", "9900", "FrmParameterSample" },
                new[] { "EVLETIA", "747", "FrmParameterSampleEVLETIA" },
                new[] { "CYSOFT", "747", "FrmFZParameterSample" },
            };
            // The rows pin down which dialog each customer and system-number pair opens, including
            // pairs that overlap, such as default and LYB005 with 9800.
            using (MainWindow main = new MainWindow())
            {
                foreach (string[] edition in editions)
                {
                    // Set directly rather than through the file; MainWindow's Dispose puts both
                    // back.
                    ClsGlobal.defaultCustomer = edition[0];
                    ClsGlobal.defaultSystemNo = edition[1];
                    DialogScript script = new DialogScript();
                    script.Run(() => main.Press("tsbtnSystemSetup"));
                    // The key is joined into both sides so that a failure names its row; joining
                    // every opened dialog also shows when none, or more than one, appeared.
                    Assert.Equal(edition[0] + "/" + edition[1] + " " + edition[2],
                        edition[0] + "/" + edition[1] + " " + string.Join(",", script.Dialogs.Select(d => d.GetType().Name)));
                }
            }
        }

        // ---- file layouts: FrmParameterFile2 ----

        /// <summary>
        /// Keeps the layout tables as they are and puts them back afterwards (other tests read the
        /// shipped layouts).
        /// </summary>
        private sealed class LayoutBackup : IDisposable
        {
            /// <summary>
            /// The four layout tables, all saved and restored together.
            /// </summary>
            private static readonly string[] Tables = { "FileFormat", "FileFormat_en", "FileFormat_zhCHT", "FileFormat_es" };

            public LayoutBackup()
            {
                foreach (string table in Tables)
                {
                    // Dropping first keeps a backup left by an aborted run from making create
                    // fail.
                    ClsGlobal.objTempDataConnect.DataExecute("drop table if exists bak_" + table);
                    ClsGlobal.objTempDataConnect.DataExecute("create table bak_" + table + " as select * from " + table);
                }
            }

            public void Dispose()
            {
                foreach (string table in Tables)
                {
                    // delete and insert replace only the rows, so the table keeps its own schema;
                    // the backup is dropped afterwards.
                    ClsGlobal.objTempDataConnect.DataExecute("delete from " + table);
                    ClsGlobal.objTempDataConnect.DataExecute("insert into " + table + " select * from bak_" + table);
                    ClsGlobal.objTempDataConnect.DataExecute("drop table bak_" + table);
                }
            }
        }

        private static void SelectLayout(FrmParameterFile2 dlg, string fileType)
        {
            // The display list and cmbFileTypeParams share positions; a value that is not listed
            // gives -1 and clears the selection.
            Get<ComboBox>(dlg, "cmbFileType").SelectedIndex = Get<ComboBox>(dlg, "cmbFileTypeParams").Items.IndexOf(fileType);
        }

        private static void SelectFileKind(FrmParameterFile2 dlg, string kind)
        {
            // The private list fileKindValues holds the values behind cmbFileKind in the same
            // order.
            Get<ComboBox>(dlg, "cmbFileKind").SelectedIndex = Get<List<string>>(dlg, "fileKindValues").IndexOf(kind);
        }

        /// <summary>
        /// The grid row of a field, edited as the grid commits a cell edit.
        /// </summary>
        private static DataRowView Field(FrmParameterFile2 dlg, string fieldName)
        {
            // Setting a field on the DataRowView changes the bound row just as a committed cell
            // edit would; Single throws when a field is missing or appears twice.
            DataView rows = (DataView)Get<DataGridView>(dlg, "dgFields").DataSource;
            return rows.Cast<DataRowView>().Single(r => r["cfieldName"].ToString() == fieldName);
        }

        private static string TempFile(string name)
        {
            // A new folder per call, so files from different tests never collide.
            string dir = Path.Combine(ClsGlobal.xmlConfigPath, "setup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        private static string[] ExportScans(string barcode)
        {
            // Reads the scan records of the given barcode, with the other arguments passed as
            // shown.
            DataTable scans = new ClsScanDataControl().GetQueryData("*", "*", barcode, "*", "*", 1, "*", "*", "*", 0, "*", "*", 0, true, 1, "*");
            ClsFileFormatControl format = new ClsFileFormatControl();
            // Reads the export settings the export screen uses: HASTITLE "Y" means a title row,
            // and getSeparator maps the stored value to a character.
            bool hasTitle = format.getFileFormatValue("EXPORTOUT", "HASTITLE").Equals("Y");
            char separator = format.getSeparator(format.getFileFormatValue("EXPORTOUT", "SEPARATER"));
            string file = TempFile("scans.csv");
            // Written as GB2312 and read back with that encoding, so the Chinese titles compare
            // correctly.
            Assert.True(new ClsFileOPControl().ExportText(file, hasTitle, separator, scans, "EXPORT", EncodingType.GB2312));
            return File.ReadAllLines(file, Encoding.GetEncoding("GB2312"));
        }

        [Fact]
        public void FileFormatDialogChangesTheImportSeparatorAndAnExportTitleThatImportAndExportFollow()
        {
            const string barcode = "6958888000013";
            using (new LayoutBackup())
            using (MainWindow main = new MainWindow())
            {
                try
                {
                    DialogScript script = new DialogScript().On<FrmParameterFile2>(dlg =>
                    {
                        // Goods import: a CSV file separated by ';'.
                        Assert.Equal("GOODS", Get<ComboBox>(dlg, "cmbFileTypeParams").Items[Get<ComboBox>(dlg, "cmbFileType").SelectedIndex]);
                        SelectFileKind(dlg, "CSV");
                        // ';' as the goods separator, so a comma inside a name stays part of that
                        // field.
                        Get<ComboBox>(dlg, "cmbSeparater").Text = ";";
                        // One save per layout; the two success boxes below match these two
                        // presses.
                        DialogScript.Press(dlg, "button4");
                        // Scan export: the barcode column gets a new title.
                        SelectLayout(dlg, "EXPORT");
                        // The barcode column's export title changes, and the export header below
                        // must show it.
                        Field(dlg, "Barcode")["ctitle"] = "EAN-13";
                        SelectFileKind(dlg, "CSV");
                        DialogScript.Press(dlg, "button4");
                        DialogScript.Press(dlg, "button3");
                    });
                    script.Run(() => main.Press("tsmiFileFormat"));
                    Assert.Equal(new[] { BRATENO.Properties.Resources.rsSetupSucess, BRATENO.Properties.Resources.rsSetupSucess }, script.Boxes);

                    string goods = TempFile("goods.csv");
                    // A title row and one record whose name contains a comma; split at ';', the
                    // name stays "Tea, green" and 7 lands in famount.
                    File.WriteAllLines(goods, new[]
                    {
                        "code;barcode;name;spec;unit;qty;in;out",
                        "SEMI1;6901234567892;Tea, green;500ML;BTL;7;1.2;2.4"
                    }, Encoding.Default);
                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, new ClsDataControl().importdata("GOODS", goods));
                    DataTable row = ClsGlobal.objTempDataConnect.DataQuery("select cgoodsname, famount from GOODS where cgoodsID='SEMI1'");
                    Assert.Equal("Tea, green", row.Rows[0]["cgoodsname"].ToString());
                    Assert.Equal(7.0, Convert.ToDouble(row.Rows[0]["famount"]));

                    // One scan row for the barcode, so the export has a title line and a record
                    // line.
                    ClsGlobal.objTempDataConnect.DataExecute(
                        "insert into ScanInfo (nType, nOrginType, cSelfID, cBarcode, nAmount, cOPTime) values ('盘点', 2, 'SEMI1', '" + barcode + "', 3, '2026-12-01 10:00:00')");
                    string[] lines = ExportScans(barcode);
                    // The first five titles of the header; the fourth is the barcode title set
                    // above.
                    Assert.Equal("类型,单号,商品编码,EAN-13,品名", string.Join(",", lines[0].Split(',').Take(5)));
                    // The record line carries the barcode in that same fourth column.
                    Assert.Equal(barcode, lines[1].Split(',')[3]);
                }
                finally
                {
                    // Removes the rows added here even when an assertion fails.
                    ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID='SEMI1'");
                    ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo where cBarcode='" + barcode + "'");
                }
            }
        }

        // ---- rules: what the file-layout dialog saves and how the builders read it ----

        [Fact]
        public void ExportLayoutFromTheQueryScreenListsOnlyExportsAndKeepsTitlesPerLanguage()
        {
            const string barcode = "6958888000020";
            using (new LayoutBackup())
            using (MainWindow main = new MainWindow())
            {
                try
                {
                    ClsGlobal.objTempDataConnect.DataExecute(
                        "insert into ScanInfo (nType, nOrginType, cSelfID, cBarcode, nAmount, cOPTime) values ('盘点', 2, 'A1', '" + barcode + "', 1, '2026-12-01 10:00:00')");
                    // Switching to English makes the dialog and the export use the English layout
                    // table.
                    main.Press("tsmiEnglish");
                    string[] layouts = null;
                    DialogScript script = new DialogScript()
                        .On<frmQuery>(query =>
                        {
                            // The query screen's own layout button opens FrmParameterFile2 nested
                            // inside frmQuery; exit then closes the query screen.
                            DialogScript.Field<ToolStripItem>(query, "tsBtnSetupFile").PerformClick();
                            DialogScript.Field<ToolStripItem>(query, "tsbtnExit").PerformClick();
                        })
                        .On<FrmParameterFile2>(dlg =>
                        {
                            // Opened from the query screen, the dialog lists only the export
                            // layouts.
                            layouts = Get<ComboBox>(dlg, "cmbFileTypeParams").Items.Cast<object>().Select(i => i.ToString()).ToArray();
                            // The English table starts with "Barcode", so the change to "Code" is
                            // visible.
                            Assert.Equal("Barcode", Field(dlg, "Barcode")["ctitle"].ToString());
                            Field(dlg, "Barcode")["ctitle"] = "Code";
                            DialogScript.Press(dlg, "button4");
                            DialogScript.Press(dlg, "button3");
                        });
                    script.Run(() => main.Press("tsBtnQuery"));

                    Assert.Equal(new[] { "EXPORT", "EXPORT_2" }, layouts);
                    Assert.Equal(new[] { "frmQuery", "FrmParameterFile2" }, script.Dialogs.Select(d => d.GetType().Name));
                    // The title went into the English layout table: an English export shows it,
                    // a Chinese one keeps its own.
                    Assert.Equal("Code", ExportScans(barcode)[0].Split(',')[3]);
                    // languagetype 0 selects the other table, whose title was not touched; Dispose
                    // restores the original language.
                    ClsGlobal.languagetype = 0;
                    Assert.Equal("条码", ExportScans(barcode)[0].Split(',')[3]);
                }
                finally
                {
                    ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo where cBarcode='" + barcode + "'");
                }
            }
        }

        [Fact]
        public void ImportLayoutIsRefusedUntilTheImportCanReadItThenTabAndNoTitleRowAreRead()
        {
            using (new LayoutBackup())
            using (MainWindow main = new MainWindow())
            {
                ClsFileFormatControl format = new ClsFileFormatControl();
                // The stored separator, used to prove that refused saves change nothing.
                string separator = format.getFileFormatValue("GOODSIN", "SEPARATER");
                try
                {
                    DialogScript script = new DialogScript().On<FrmParameterFile2>(dlg =>
                    {
                        // A text file needs a separator.
                        SelectFileKind(dlg, "TXT");
                        // A text file with an empty separator is refused with the first box, and
                        // the stored value stays the same.
                        Get<ComboBox>(dlg, "cmbSeparater").Text = "";
                        DialogScript.Press(dlg, "button4");
                        Assert.Equal(separator, format.getFileFormatValue("GOODSIN", "SEPARATER"));
                        // A used field needs its column (counted from 1).
                        Get<ComboBox>(dlg, "cmbSeparater").Text = "Tab";
                        // Column 0 is refused with the second box, because import columns count
                        // from 1.
                        Field(dlg, "cgoodsID")["nimportIndex"] = 0;
                        DialogScript.Press(dlg, "button4");
                        Assert.Equal(separator, format.getFileFormatValue("GOODSIN", "SEPARATER"));
                        // With a valid column and no title row, the third press saves and shows
                        // success.
                        Field(dlg, "cgoodsID")["nimportIndex"] = 1;
                        Get<CheckBox>(dlg, "ckbHasTitle").Checked = false;
                        DialogScript.Press(dlg, "button4");
                        DialogScript.Press(dlg, "button3");
                    });
                    script.Run(() => main.Press("tsmiFileFormat"));
                    // Three presses give three boxes: two refusals and one success.
                    Assert.Equal(3, script.Boxes.Count);
                    Assert.Equal("请选择分隔符！", script.Boxes[0]);
                    Assert.Equal("cgoodsID：导入列号必须大于 0！", script.Boxes[1]);
                    Assert.Equal(BRATENO.Properties.Resources.rsSetupSucess, script.Boxes[2]);

                    // Without a title row the first line is a record; fields are split at tabs.
                    string goods = TempFile("goods.txt");
                    // No title row, so the first line is already a record; the comma and semicolon
                    // inside the names survive because fields split only at tabs.
                    File.WriteAllLines(goods, new[] { "TAB1\t6901234567908\tTea, red\t250G", "TAB2\t6901234567915\tTea; white\t100G" }, Encoding.Default);
                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, new ClsDataControl().importdata("GOODS", goods));
                    DataTable rows = ClsGlobal.objTempDataConnect.DataQuery("select cgoodsname from GOODS where cgoodsID like 'TAB%' order by cgoodsID");
                    Assert.Equal(new[] { "Tea, red", "Tea; white" }, rows.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                }
                finally
                {
                    // Removes both imported rows even when an assertion fails.
                    ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID like 'TAB%'");
                }
            }
        }

        // ---- business-database mapping: FrmParameterDB ----

        [Fact]
        public void DatabaseSetupConnectsAndSavesTheTableConditionAndFieldMappingTheQueriesUse()
        {
            string connection = BusinessConnection();
            string saved = ClsDataConnect.GetConnection();
            try
            {
                using (new LayoutBackup())
                using (MainWindow main = new MainWindow(() =>
                {
                    // Saved before start: the business software, the insert option and the
                    // connection; the cleared objDataConnect makes the starting window connect on
                    // its own.
                    ClsParameterControl.savevalue("defaultUsedSoftware", "ZENNEBEX");
                    ClsParameterControl.savevalue("isInsertSoftwareDB", "true");
                    ClsParameterControl.SaveConnection(connection);
                    ClsGlobal.objDataConnect = null;
                }))
                {
                    DialogScript script = new DialogScript().On<FrmParameterDB>(dlg =>
                    {
                        // The dialog opens with the goods table already named.
                        Assert.Equal("STK_Goods", Get<TextBox>(dlg, "txtTableName").Text);
                        // The condition drops DB2, whose stock is -1.
                        Get<TextBox>(dlg, "txtCondition").Text = "StockQty>=0";
                        DataView rows = (DataView)Get<DataGridView>(dlg, "dgFields").DataSource;
                        // Maps the cremark field to the Origin column.
                        rows.Cast<DataRowView>().Single(r => r["cfieldName"].ToString() == "cremark")["cCustField"] = "Origin";
                        // button4 saves the mapping; btnTest builds the query and shows it in the
                        // second box; button3 closes with OK.
                        DialogScript.Press(dlg, "button4");
                        DialogScript.Press(dlg, "btnTest");
                        DialogScript.Press(dlg, "button3");
                    });
                    // tsBtnSetup opens FrmParameterDB.
                    script.Run(() => main.Press("tsBtnSetup"));

                    // The business database was connected (through ODBC) before the dialog opened.
                    Assert.IsType<ClsODBCDataConnect>(ClsGlobal.objDataConnect);
                    Assert.Equal(BRATENO.Properties.Resources.rsConnectDBSuccess, DialogScript.Field<ToolStripStatusLabel>(main.Form, "toolStripStatusLabel3").Text);
                    Assert.Equal(DialogResult.OK, script.Dialogs.Single().DialogResult);
                    Assert.Equal(2, script.Boxes.Count);
                    Assert.Equal(BRATENO.Properties.Resources.rsSetupSucess, script.Boxes[0]);
                    // The test box starts with the success prefix, contains the mapped column and
                    // ends with the condition.
                    Assert.StartsWith(BRATENO.Properties.Resources.rsOPSuccess, script.Boxes[1]);
                    Assert.Contains("Origin as cremark", script.Boxes[1]);
                    Assert.EndsWith("where StockQty>=0", script.Boxes[1]);

                    // The goods query built from the mapping reads the business database.
                    string sql = new ClsFileFormatControl().getSQLCommand("GOODS", false);
                    DataTable goods = ClsGlobal.objDataConnect.DataQuery(sql).Tables[0];
                    // Single fails if DB2 came back, which proves the condition was applied;
                    // cremark carries the Origin value "Yunnan".
                    Assert.Equal("DB1", goods.Rows.Cast<DataRow>().Single()["cgoodsID"].ToString());
                    Assert.Equal("Yunnan", goods.Rows[0]["cremark"].ToString());
                }
            }
            finally
            {
                // Writes back the connection kept at the start, whatever happened above.
                ClsParameterControl.SaveConnection(saved);
            }
        }
    }
}
