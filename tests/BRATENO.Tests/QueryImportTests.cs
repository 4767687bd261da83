/*
 * Drives the program's import, scan-query, export, delete and save-to-business-database jobs end
 * to end through the real main window, then checks the rules under them directly. Each window test
 * seeds the local database (goods, bills or ScanInfo rows) and opens frmMain1 through
 * ProgramWindow. It then presses a menu item or toolbar button inside a Screens run, whose timer
 * answers the dialogs the job opens. It asserts on the window's last message, the message boxes
 * answered and the resulting local or SQLite business-database rows. ProgramWindow and FormatValue
 * restore the settings, globals and file-format values they change, and every finally block
 * deletes the seeded rows by key or barcode prefix, because all tests share the local connection
 * held in ClsGlobal. The last group calls ClsScanDataControl and the save plug-ins without a
 * window, against a fresh SQLite file built from businessdb.sql.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Boundary.STK;
using Control.STK;
using DBAccess.EAI;
using Entity.STK;
using Mono.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The import, query, export and save-to-business-database screens as the main window opens
    /// them: goods, bills, sizes and colours from files; the scan query with its export,
    /// delete and save to the business database through the junctiondefault plug-in; the goods
    /// and difference queries. Then the rules they rest on: each plug-in's mapping into the
    /// business-database stand-in and the summary/detail query SQL.
    /// </summary>
    public class QueryImportTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so TestEnv.Init runs before
        /// each test, not once for the class.
        /// </summary>
        public QueryImportTests()
        {
            TestEnv.Init();
        }

        // ---- the main window, as Program.Main makes it ----

        /// <summary>
        /// frmMain1 shown as Program.Main shows it; on Dispose the window goes and the settings
        /// file, the globals its Load set and the business-database connection are put back.
        /// </summary>
        private sealed class ProgramWindow : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so these snapshots are taken
            /// before beforeStart or the window's Load can change them; Dispose writes each one
            /// back.
            /// </summary>
            private readonly string parameterFile = Path.Combine(ClsGlobal.xmlConfigPath, "Parameter.xml");
            private readonly string savedParameters;
            private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            private readonly CultureInfo appCulture = ClsGlobal.AppCultureInfo;
            private readonly CultureInfo resourceCulture = BRATENO.Properties.Resources.Culture;
            private readonly int languagetype = ClsGlobal.languagetype;
            private readonly string systemNo = ClsGlobal.defaultSystemNo;
            private readonly string customer = ClsGlobal.defaultCustomer;
            private readonly ClsDataConnect dataConnect = ClsGlobal.objDataConnect;
            private readonly ClsOleDataHepler localData = ClsGlobal.objTempDataConnect;

            /// <summary>
            /// The window under test; tests pass it to DialogScript.Call and read its private
            /// fields through it.
            /// </summary>
            public readonly frmMain1 Form;

            /// <param name="beforeStart">settings written before the program starts</param>
            public ProgramWindow(Action beforeStart = null)
            {
                ClsParameterControl.initValues();
                // The file text is copied after initValues and before beforeStart, so Dispose
                // restores the file as it stood before the test saved its own settings.
                savedParameters = File.ReadAllText(parameterFile);
                if (beforeStart != null)
                {
                    // Runs before frmMain1 is built, so whatever it saves (as
                    // BusinessDatabaseSettings does) is what the window reads while it starts.
                    beforeStart();
                }
                Form = new frmMain1();
                // Show is not modal; DoEvents then processes the queued messages, so the window
                // has loaded before the test presses anything.
                Form.Show();
                Application.DoEvents();
            }

            public void Dispose()
            {
                // The window goes first. The file is then written back and reloaded through
                // initValues and FreshGlobalValues. The snapshots are assigned last so they win
                // over whatever that reload sets.
                Form.Dispose();
                File.WriteAllText(parameterFile, savedParameters);
                ClsParameterControl.initValues();
                ClsParameterControl.FreshGlobalValues();
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                ClsGlobal.AppCultureInfo = appCulture;
                BRATENO.Properties.Resources.Culture = resourceCulture;
                ClsGlobal.languagetype = languagetype;
                ClsGlobal.defaultSystemNo = systemNo;
                ClsGlobal.defaultCustomer = customer;
                // The connection objects themselves are put back, so a test that set
                // objDataConnect to null or to an ODBC connection leaves the earlier one for the
                // next test.
                ClsGlobal.objDataConnect = dataConnect;
                ClsGlobal.objTempDataConnect = localData;
            }

            /// <summary>
            /// Runs a menu item or toolbar button of the main window with the script driving the
            /// dialogs it opens.
            /// </summary>
            public void Press(string item, Screens script)
            {
                // The click runs inside Screens.Run, whose timer keeps ticking while a modal
                // dialog opened by the click blocks this call.
                script.Run(() => Click(Form, item));
            }

            public bool Shown(string item)
            {
                // Available is false when the window's set-up hid the item, even though its field
                // and handler exist.
                return DialogScript.Field<ToolStripItem>(Form, item).Available;
            }

            /// <summary>
            /// The last message the main window wrote into its list.
            /// </summary>
            public string LastMessage()
            {
                ListView list = DialogScript.Field<ListView>(Form, "listView2");
                // Reads the fourth column (SubItems[3]) of the list's last row; with an empty list
                // the index is -1 and the call throws.
                return list.Items[list.Items.Count - 1].SubItems[3].Text;
            }
        }


        /// <summary>
        /// Drives the dialogs a job opens, as a user would: each dialog of a scripted type gets
        /// its script queued on its own message loop once shown (so the script can press buttons
        /// that open further dialogs), every message box is answered OK and its text kept, any
        /// other dialog is cancelled. Unlike DialogScript, a dialog shown again is driven again:
        /// a file dialog is one form that each ShowDialog shows anew. A watchdog closes what is
        /// still open after a while, so a test never hangs under Xvfb.
        /// </summary>
        private sealed class Screens
        {
            /// <summary>
            /// Keyed by exact form type; registering the same type twice keeps only the later
            /// script.
            /// </summary>
            private readonly Dictionary<Type, Action<Form>> scripts = new Dictionary<Type, Action<Form>>();
            /// <summary>
            /// Forms already visible when Run starts; they are never driven.
            /// </summary>
            private readonly List<Form> initial = new List<Form>();
            /// <summary>
            /// Forms handled during their current showing. Tick drops a form once it is hidden or
            /// closed, so its next showing is handled anew.
            /// </summary>
            private readonly HashSet<Form> driven = new HashSet<Form>();
            /// <summary>
            /// Only the first exception from a script or the watchdog is kept; Run rethrows it
            /// after the action returns.
            /// </summary>
            private Exception failure;

            /// <summary>
            /// Texts of the message boxes answered, in order.
            /// </summary>
            public readonly List<string> Boxes = new List<string>();

            /// <summary>
            /// The dialogs (not message boxes) shown, once per showing, in order.
            /// </summary>
            public readonly List<Form> Dialogs = new List<Form>();

            public Screens On<T>(Action<T> script) where T : Form
            {
                // The typed script is wrapped in a cast so Tick can call it with the Form it
                // finds; a form matched through a base type is at least of that type.
                scripts[typeof(T)] = f => script((T)f);
                // Returns the same instance so registrations chain, as in new
                // Screens().On<frmQuery>(...).On<Form>(...).
                return this;
            }

            public void Run(Action action)
            {
                // The windows already on screen (the main window); a hidden dialog left from an
                // earlier use is driven when it shows again.
                initial.Clear();
                // Both sets are cleared so one instance can run again, as the append-import test
                // does for three presses. Boxes and Dialogs are not cleared and keep growing
                // across runs.
                driven.Clear();
                // Mono's file dialogs open in the folder its settings file (~/.mono/mwf_config)
                // remembers from any earlier program; a virtual one ("Desktop://") ignores a typed
                // path. They open in the test folder instead.
                typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig")
                    .GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { "FileDialog", "LastFolder", ClsGlobal.xmlConfigPath });
                // Taken after the folder is set and before the action, so only forms the action
                // opens are driven.
                initial.AddRange(Application.OpenForms.Cast<Form>().Where(f => f.Visible));
                // One deadline for the whole action; after it every dialog still open is cancelled
                // on each tick.
                DateTime deadline = DateTime.Now.AddSeconds(60);
                // A Windows Forms timer raises Tick on the UI thread from whatever message loop is
                // running, including the modal loop of ShowDialog, so dialogs are driven while
                // action is blocked.
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
                {
                    // 50 ms between checks: a newly shown dialog waits about that long before its
                    // script is queued.
                    timer.Interval = 50;
                    timer.Tick += delegate { Tick(deadline); };
                    timer.Start();
                    try
                    {
                        action();
                    }
                    finally
                    {
                        // Stopped in finally, so a throwing action leaves no timer firing into
                        // later tests; the using block then disposes it.
                        timer.Stop();
                    }
                }
                // A failed script cancels its dialog so the action can return, and the failure
                // surfaces only here, wrapped with the original as inner exception.
                if (failure != null)
                {
                    throw new InvalidOperationException("dialog script failed: " + failure.Message, failure);
                }
            }

            private void Tick(DateTime deadline)
            {
                // A snapshot list, because closing a dialog while the loop runs changes OpenForms.
                List<Form> open = Application.OpenForms.Cast<Form>().ToList();
                // A dialog closed (hidden, or gone from the open forms) is driven again when shown again.
                driven.RemoveWhere(f => !f.Visible || !open.Contains(f));
                foreach (Form f in open)
                {
                    // The main window and any form not on screen are skipped; a hidden dialog can
                    // stay in OpenForms until it is shown again.
                    if (initial.Contains(f) || !f.Visible)
                    {
                        continue;
                    }
                    // Past the deadline every remaining dialog is cancelled on each tick until all
                    // are closed; the first one found still open is named in the timeout.
                    if (DateTime.Now > deadline)
                    {
                        failure = failure ?? new TimeoutException(f.GetType().Name + " was still open");
                        f.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    // HashSet.Add returns false for a form already driven in this showing, so a
                    // script is queued once per showing, not once per tick.
                    if (!driven.Add(f))
                    {
                        continue;
                    }
                    // Mono's message box is matched by its nested type name. Its text is read from
                    // the private msgbox_text field and it is closed with OK, so every
                    // confirmation is accepted.
                    if (f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                    {
                        Boxes.Add(DialogScript.Field<string>(f, "msgbox_text"));
                        f.DialogResult = DialogResult.OK;
                        continue;
                    }
                    // Message boxes never reach this list; every other dialog does, scripted or
                    // not.
                    Dialogs.Add(f);
                    Action<Form> script = null;
                    // Walks from the dialog's own type up through its base types and stops at the
                    // first registered one, so a frmQuery script wins over a catch-all Form
                    // script.
                    for (Type t = f.GetType(); t != null && script == null; t = t.BaseType)
                    {
                        scripts.TryGetValue(t, out script);
                    }
                    Form form = f;
                    // A dialog with no script anywhere in its type chain is cancelled at once.
                    if (script == null)
                    {
                        form.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    // The script is queued, not run inside Tick, so the dialog's own loop runs it.
                    // A button it presses can open a further modal dialog, which later ticks
                    // drive.
                    form.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            script(form);
                        }
                        catch (Exception ex)
                        {
                            // Cancelling lets the dialog's ShowDialog return, so the action can
                            // finish and Run can rethrow the failure.
                            failure = failure ?? ex;
                            form.DialogResult = DialogResult.Cancel;
                        }
                    });
                }
            }
        }

        // ---- helpers ----

        private static T Get<T>(object form, string name)
        {
            // Reads a private field of a form by name through DialogScript.Field, so tests reach
            // the designer controls as the form holds them.
            return DialogScript.Field<T>(form, name);
        }

        /// <summary>
        /// Clicks a toolbar button or menu item (a private designer field) as a user does.
        /// </summary>
        private static void Click(object form, string item)
        {
            // PerformClick raises the item's Click event and runs the same handler a user's click
            // runs; the item must exist under that field name.
            DialogScript.Field<ToolStripItem>(form, item).PerformClick();
        }

        /// <summary>
        /// A file dialog (Mono's own open/save form): types the path into the file name box and
        /// presses Open/Save.
        /// </summary>
        private static void ChooseFile(Form dialog, string path)
        {
            // The file name box is the one ComboBox whose style is not DropDownList. Single throws
            // unless exactly one such box exists, so a change in the dialog's layout fails at
            // once.
            ComboBox name = AllControls(dialog).OfType<ComboBox>().Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
            // A folder selected in the list would be opened instead of the typed file.
            foreach (ListView list in AllControls(dialog).OfType<ListView>())
            {
                list.SelectedItems.Clear();
            }
            name.Text = path;
            // AcceptButton is the dialog's Open or Save button, so pressing it accepts the typed
            // path as Enter would.
            dialog.AcceptButton.PerformClick();
        }

        /// <summary>
        /// Depth-first, each control before its children, through nested iterators, so the dialog's
        /// boxes are found however deeply they are nested.
        /// </summary>
        private static IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control parent)
        {
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                yield return child;
                foreach (System.Windows.Forms.Control inner in AllControls(child))
                {
                    yield return inner;
                }
            }
        }

        private static DataTable Grid(Form form)
        {
            // The grid's DataSource is cast to DataTable: a screen that binds anything else makes
            // this throw, and an unbound grid gives null.
            return (DataTable)Get<DataGridView>(form, "dgvData").DataSource;
        }

        private static void Select(ComboBox combo, string item)
        {
            // IndexOf compares by the items' equality, so channels are looked up as the strings
            // the combo holds. A missing item fails the assert, which names the combo, before
            // SelectedIndex is set.
            int index = combo.Items.IndexOf(item);
            Assert.True(index >= 0, item + " is not in " + combo.Name);
            combo.SelectedIndex = index;
        }

        private static string TempFile(string name)
        {
            // Each call makes a new GUID-named folder under the configuration path, so tests can
            // reuse file names such as goods.xls without meeting each other's files.
            string dir = Path.Combine(ClsGlobal.xmlConfigPath, "query-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Each inner array is one row from row 0 on, so the first array is the title row. A double
        /// becomes a numeric cell and any other value is cast to string, so an int would throw
        /// InvalidCastException; hence 10d in the goods row.
        /// </summary>
        private static string Workbook(string name, params object[][] rows)
        {
            string file = TempFile(name);
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is double)
                    {
                        row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    }
                    else
                    {
                        row.CreateCell(c).SetCellValue((string)rows[r][c]);
                    }
                }
            }
            using (FileStream fs = File.Create(file))
            {
                book.Write(fs);
            }
            return file;
        }

        private static DataTable Local(string sql)
        {
            // Queries the local database held in ClsGlobal.objTempDataConnect, the same one the
            // screens read and write.
            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        /// <summary>
        /// Sets a FileFormat value for the test and puts it back on Dispose.
        /// </summary>
        private sealed class FormatValue : IDisposable
        {
            /// <summary>
            /// The value in force before the test is read before the new one is written, and
            /// Dispose writes that value back even if Set changed it in between.
            /// </summary>
            private readonly ClsFileFormatControl format = new ClsFileFormatControl();
            private readonly string type;
            private readonly string field;
            private readonly string saved;

            public FormatValue(string type, string field, string value)
            {
                this.type = type;
                this.field = field;
                saved = format.getFileFormatValue(type, field);
                format.updateFileFormatValue(type, field, value);
            }

            /// <summary>
            /// Changes the value while the window is open, so the screen's next job reads the new
            /// one, as the export test does for each file type.
            /// </summary>
            public void Set(string value)
            {
                format.updateFileFormatValue(type, field, value);
            }

            public void Dispose()
            {
                format.updateFileFormatValue(type, field, saved);
            }
        }

        /// <summary>
        /// One scan row in the local ScanInfo table, as a receive session leaves it.
        /// </summary>
        private static void Scan(string barcode, string selfID, string batch, double amount, int channel, string received, string machine = "01", string opTime = null)
        {
            // The eleven ? placeholders take the arguments in order: type name, sub type, code,
            // barcode, batch, amount, receive time, channel, bill PD01, operation time and
            // machine. Origin 2, price 1.5 and port COM1 are fixed in the SQL. With opTime null,
            // cOPTime gets the receive time too.
            ClsGlobal.objTempDataConnect.DataExecute(
                "insert into ScanInfo (nType, nSubType, nOrginType, cSelfID, cBarcode, cBatch, nAmount, nPrice, dtReceive, nChannel, nPort, cBill, cOPTime, cMachineNo) values (?, ?, 2, ?, ?, ?, ?, 1.5, ?, ?, 'COM1', ?, ?, ?)",
                BRATENO.Properties.CommResource.rsTakeStockName, "盘点单", selfID, barcode, batch, amount, received, channel, "PD01", opTime ?? received, machine);
        }

        private static void DeleteScans(string barcodePrefix)
        {
            // Deletes by barcode prefix. Each test scans under its own prefix, such as 690661 or
            // 6906630, so cleanup touches only that test's rows.
            ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo where cBarcode like ?", barcodePrefix + "%");
        }

        // ---- the business-database stand-in (README: sqlite3 file < stubs/businessdb/schema.sql) ----

        private static string NewBusinessDb(bool withSchema = true)
        {
            // Opening a SQLite connection on a missing file creates it, and the schema file runs
            // as one command. With withSchema false the database stays empty, so every insert or
            // look-up fails; the failure tests rely on that.
            string file = TempFile("business.db3");
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
            {
                conn.Open();
                if (withSchema)
                {
                    SqliteCommand cmd = conn.CreateCommand();
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "businessdb.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
            return file;
        }

        private static DataTable Business(string file, string sql)
        {
            // A new connection per call; DataTable.Load reads every row before the reader and
            // connection close, so the table stays usable afterwards.
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                DataTable table = new DataTable();
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    table.Load(reader);
                }
                return table;
            }
        }

        // ==== the jobs, from the main window ====

        private static readonly string[] GoodsTitle = { "编码", "条码", "品名", "规格", "单位", "数量", "进价", "售价", "售价2", "批号", "生产日期", "有效期", "备注" };

        /// <summary>
        /// QOLD1 shows the replace: it is inserted first and must be gone after the import, leaving
        /// only QG1 and QG2.
        /// </summary>
        [Fact]
        public void ImportGoodsReplacesTheGoodsTableWithTheFile()
        {
            ClsGlobal.objTempDataConnect.DataExecute("insert into GOODS (cgoodsID, cbarcode, cgoodsname) values ('QOLD1', '6906600000019', 'old')");
            string csv = TempFile("goods.csv");
            // The title row plus two goods. The second leaves the second sale price and the dates
            // empty, and the import stores 0 for that price.
            File.WriteAllLines(csv, new[]
            {
                string.Join(",", GoodsTitle),
                "QG1,6906600000026,绿茶,500ML,瓶,8,2,3.5,3.2,T1,2026-03-01,2027-03-01,csv",
                "QG2,6906600000033,红茶,500ML,瓶,4,2,3.5,,T2,,,"
            }, Encoding.Default);
            try
            {
                // GOODSIN/FILETYPE chooses how the import reads the file; FormatValue puts the
                // configured value back afterwards.
                using (new FormatValue("GOODSIN", "FILETYPE", "CSV"))
                using (ProgramWindow main = new ProgramWindow())
                {
                    Assert.True(main.Shown("tsmiImportFile"));
                    // The catch-all Form script answers the open-file dialog by typing the CSV
                    // path.
                    Screens script = new Screens().On<Form>(dlg => ChooseFile(dlg, csv));
                    main.Press("tsmiImportFile", script);

                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, main.LastMessage());
                    DataTable goods = Local("select cgoodsID, cbarcode, cgoodsname, famount, foutprice_1, foutprice_2, cExpireDate from GOODS order by cgoodsID");
                    Assert.Equal(new[] { "QG1", "QG2" }, goods.Rows.Cast<DataRow>().Select(r => r["cgoodsID"].ToString()));
                    Assert.Equal("绿茶", goods.Rows[0]["cgoodsname"].ToString());
                    Assert.Equal(8.0, Convert.ToDouble(goods.Rows[0]["famount"]));
                    Assert.Equal("2027-03-01", goods.Rows[0]["cExpireDate"].ToString());
                    Assert.Equal(0.0, Convert.ToDouble(goods.Rows[1]["foutprice_2"]));
                }
            }
            finally
            {
                // Empties GOODS whatever the asserts did, so later tests start with no goods.
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS");
            }
        }

        /// <summary>
        /// QOLD2 must survive all three imports, which is what separates appending from the
        /// replacing import.
        /// </summary>
        [Fact]
        public void AppendImportAddsGoodsFromExcelAndDbfAndAnEmptyFileChangesNothing()
        {
            ClsGlobal.objTempDataConnect.DataExecute("insert into GOODS (cgoodsID, cbarcode, cgoodsname) values ('QOLD2', '6906600000040', 'old')");
            // 10d and the prices are doubles, so they land in numeric cells; the other cells are
            // strings.
            string xls = Workbook("goods.xls",
                GoodsTitle,
                new object[] { "QX1", "6906600000057", "可乐", "330ML", "罐", 10d, 1.5, 2.5, 2.4, "L1", "2026-01-01", "2027-01-01", "x" });
            string dbf = TempFile("goods.dbf");
            clsDBFParser writer = new clsDBFParser();
            for (int i = 0; i < GoodsTitle.Length; i++)
            {
                // Thirteen character columns F0 to F12, each 20 wide, one per title. Only the
                // order counts: index 0 is the code, 1 the barcode, 2 the name and 5 the amount.
                writer.dbf[i].name = "F" + i;
                writer.dbf[i].type = DBGlobal.DBTable.COLUMN_TYPE.COL_TYPE_CHAR;
                writer.dbf[i].width = 20;
            }
            // The file is created with its columns, then opened. Its record buffer is cleared and
            // filled, one record is added, and the file is closed before the import reads it.
            writer.creatdbf(dbf, GoodsTitle.Length, ref writer.dbf);
            writer.opendbf(dbf);
            writer.clear_dbfvalues();
            writer.dbf[0].value = "QD1";
            writer.dbf[1].value = "6906600000064";
            writer.dbf[2].value = "矿泉水";
            writer.dbf[5].value = "6";
            writer.add_record();
            writer.close();
            string empty = TempFile("empty.xls");
            File.WriteAllBytes(empty, new byte[0]);
            try
            {
                using (FormatValue fileType = new FormatValue("GOODSIN", "FILETYPE", "MS Excel"))
                using (ProgramWindow main = new ProgramWindow())
                {
                    // The script's lambda captures this local, so assigning file before each press
                    // changes the path typed into the next file dialog.
                    string file = xls;
                    Screens script = new Screens().On<Form>(dlg => ChooseFile(dlg, file));
                    main.Press("tsmiImportFileAdd", script);
                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, main.LastMessage());

                    // The same window and script are reused; only the file type and the captured
                    // path change.
                    fileType.Set("DBF");
                    file = dbf;
                    main.Press("tsmiImportFileAdd", script);
                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, main.LastMessage());

                    // An empty file picked by mistake is not a workbook: the import fails and the
                    // table is left as it was.
                    fileType.Set("MS Excel");
                    file = empty;
                    main.Press("tsmiImportFileAdd", script);
                    Assert.Equal(BRATENO.Properties.CommResource.rsImportFail, main.LastMessage());

                    DataTable goods = Local("select cgoodsID, cgoodsname, famount from GOODS order by cgoodsID");
                    // Ordered by code: QD1 from the DBF, QOLD2 kept, QX1 from the workbook, and
                    // nothing from the empty file.
                    Assert.Equal(new[] { "QD1", "QOLD2", "QX1" }, goods.Rows.Cast<DataRow>().Select(r => r["cgoodsID"].ToString()));
                    Assert.Equal("矿泉水", goods.Rows[0]["cgoodsname"].ToString());
                    // Row 2 is QX1, whose amount came from the numeric cell 10d.
                    Assert.Equal(10.0, Convert.ToDouble(goods.Rows[2]["famount"]));
                }
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS");
            }
        }

        /// <summary>
        /// BILLS is replaced the same way: QOLDBILL's row must be gone, leaving the two RK001
        /// lines.
        /// </summary>
        [Fact]
        public void ImportBillsReplacesTheBillsTable()
        {
            ClsGlobal.objTempDataConnect.DataExecute("insert into BILLS (cBillNo, cgoodsID) values ('QOLDBILL', 'X')");
            // Every cell here is a string, the quantities 20 and 12 included.
            string xls = Workbook("bills.xls",
                new object[] { "单号", "编码", "条码", "品名", "规格", "单位", "数量", "进价", "售价", "售价2", "批号", "生产日期", "有效期", "备注" },
                new object[] { "RK001", "QB1", "6906600000071", "可乐", "330ML", "罐", "20", "1.5", "2.5", "", "L1", "", "", "" },
                new object[] { "RK001", "QB2", "6906600000088", "雪碧", "500ML", "瓶", "12", "2", "3", "", "L2", "", "", "" });
            try
            {
                using (ProgramWindow main = new ProgramWindow())
                {
                    // The shipped edition shows bill import only for 767 with bills configured;
                    // the menu item's handler is the job.
                    Assert.False(main.Shown("tsmiImportFileBills"));
                    // The item is hidden, so Press is not used: Run drives the dialog while the
                    // handler is called directly with a null sender.
                    Screens script = new Screens().On<Form>(dlg => ChooseFile(dlg, xls));
                    script.Run(() => DialogScript.Call(main.Form, "tsmiImportFileBills_Click", null, EventArgs.Empty));

                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, main.LastMessage());
                    DataTable bills = Local("select cBillNo, cgoodsID, famount from BILLS order by cgoodsID");
                    Assert.Equal(new[] { "QB1", "QB2" }, bills.Rows.Cast<DataRow>().Select(r => r["cgoodsID"].ToString()));
                    Assert.Equal("RK001", bills.Rows[1]["cBillNo"].ToString());
                    // Ordered by code, row 1 is QB2, whose quantity 12 came in as text.
                    Assert.Equal(12.0, Convert.ToDouble(bills.Rows[1]["famount"]));
                }
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from BILLS");
            }
        }

        [Fact]
        public void ImportSizesAndColoursReplacesTheirTables()
        {
            ClsGlobal.objTempDataConnect.DataExecute("insert into Cize (csizeID, csizename) values ('XXL', 'old')");
            string sizes = Workbook("size.xls", new object[] { "尺码编码", "尺码名称" }, new object[] { "S", "小号" }, new object[] { "M", "中号" });
            string colours = Workbook("color.xls", new object[] { "颜色编码", "颜色名称" }, new object[] { "01", "红" });
            try
            {
                using (ProgramWindow main = new ProgramWindow())
                {
                    // Size and colour imports share one window, each press with its own script;
                    // the XXL row inserted first must be gone after the size import.
                    main.Press("tsmiImportFileSize", new Screens().On<Form>(dlg => ChooseFile(dlg, sizes)));
                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, main.LastMessage());
                    main.Press("tsmiImportFileColor", new Screens().On<Form>(dlg => ChooseFile(dlg, colours)));
                    Assert.Equal(BRATENO.Properties.CommResource.rsImportSuccess, main.LastMessage());
                }
                // Checked after the window closes, by joining code and name in SQL: M and S
                // replace XXL, and 01 is the only colour.
                Assert.Equal(new[] { "M中号", "S小号" }, Local("select csizeID || csizename from Cize order by csizeID").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                Assert.Equal(new[] { "01红" }, Local("select ccolorID || ccolorname from Color").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from Cize");
                ClsGlobal.objTempDataConnect.DataExecute("delete from Color");
            }
        }

        [Fact]
        public void QueryScreenListsScansByDateBarcodeAndChannelInSummaryAndDetail()
        {
            // Barcode ...11 has two channel-7 scans, amounts 2 and 3; ...28 has two channel-8
            // scans, amounts 5 and 1, the last received at 23:59 on the third day.
            Scan("6906610000011", "QA", "L1", 2, 7, "2020-03-01 10:00:00");
            Scan("6906610000011", "QA", "L1", 3, 7, "2020-03-01 11:00:00");
            Scan("6906610000028", "QB", "L2", 5, 8, "2020-03-02 09:00:00");
            Scan("6906610000028", "QB", "L2", 1, 8, "2020-03-03 23:59:00");
            try
            {
                using (ProgramWindow main = new ProgramWindow())
                {
                    List<string> summary = null, byChannel = null, byDate = null;
                    Screens script = new Screens().On<frmQuery>(query =>
                    {
                        // The six-digit part matches both barcodes. The summary (type 0) gives one
                        // row per barcode, 2+3 = 5 and 5+1 = 6, and the status label counts 2
                        // rows.
                        Get<TextBox>(query, "txtBarcode").Text = "690661";
                        Get<ComboBox>(query, "cmbStatisticType").SelectedIndex = 0;
                        Click(query, "tsBtnQuery");
                        summary = Grid(query).Rows.Cast<DataRow>().Select(r => r["Barcode"] + "=" + r["Amount"]).ToList();
                        Assert.Equal("2", Get<ToolStripStatusLabel>(query, "toolStripStatusLabel3").Text);

                        // Detail (type 1) on channel 8 lists the two ...28 scans separately; they
                        // are read back by receive time.
                        Get<ComboBox>(query, "cmbStatisticType").SelectedIndex = 1;
                        Select(Get<ComboBox>(query, "cmbChannel"), "8");
                        Click(query, "tsBtnQuery");
                        byChannel = Grid(query).Rows.Cast<DataRow>().Select(r => r["Receive"].ToString()).ToList();

                        // All channels, from the first day to the second: the scans at 10:00 (2)
                        // and 11:00 (3) on the first day and at 09:00 (5) on the second. The third
                        // day's scan falls outside.
                        Select(Get<ComboBox>(query, "cmbChannel"), "*");
                        Get<CheckBox>(query, "ckbFrom").Checked = true;
                        Get<DateTimePicker>(query, "dtpFrom").Value = new DateTime(2020, 3, 1);
                        Get<CheckBox>(query, "ckbTo").Checked = true;
                        Get<DateTimePicker>(query, "dtpTo").Value = new DateTime(2020, 3, 2);
                        Click(query, "tsBtnQuery");
                        byDate = Grid(query).Rows.Cast<DataRow>().Select(r => r["Amount"].ToString()).ToList();
                        // Closing the query screen ends its ShowDialog, so Press returns and the
                        // lists can be checked.
                        Click(query, "tsbtnExit");
                    });
                    main.Press("tsBtnQuery", script);

                    Assert.Equal(new[] { "6906610000011=5", "6906610000028=6" }, summary);
                    Assert.Equal(new[] { "2020-03-02 09:00:00", "2020-03-03 23:59:00" }, byChannel);
                    Assert.Equal(new[] { "2", "3", "5" }, byDate);
                    // None of these queries shows a message box.
                    Assert.Empty(script.Boxes);
                }
            }
            finally
            {
                DeleteScans("690661");
            }
        }

        [Fact]
        public void QuerySetupOpensThePluginsDatabaseSetupAndASaveReloadsTheChannelsAndQueriesAgain()
        {
            try
            {
                // The goods-database table name and condition are set for the plug-in's setup
                // dialog. Setup must reload the channels and query again with no query click.
                using (new FormatValue("GOODSDB", "TABLENAME", "STK_Goods"))
                using (new FormatValue("GOODSDB", "CONDITION", "1=1"))
                using (ProgramWindow main = new ProgramWindow())
                {
                    bool channelBefore = true;
                    List<string> channels = null, rows = null;
                    Screens script = new Screens()
                        .On<frmQuery>(query =>
                        {
                            // A scan on a new channel arrives while the screen is open.
                            Scan("6906680000014", "QS", "S1", 2, 97, "2020-09-01 10:00:00");
                            // Read before setup: channel 97 is not in the list loaded when the
                            // screen opened.
                            channelBefore = Get<ComboBox>(query, "cmbChannel").Items.Contains("97");
                            Click(query, "tsBtnSetup");
                            // Read after setup returns, with no further query click, so both the
                            // channel list and the grid come from setup's reload.
                            channels = Get<ComboBox>(query, "cmbChannel").Items.Cast<object>().Select(i => i.ToString()).ToList();
                            rows = Grid(query).Rows.Cast<DataRow>().Select(r => r["Barcode"].ToString()).ToList();
                            Click(query, "tsbtnExit");
                        })
                        .On<Boundary.BRATANIA.FrmParameterDB>(dlg =>
                        {
                            // The script is registered for the base type and reached through the
                            // type chain; the assert checks that the dialog is the default
                            // plug-in's own subclass.
                            Assert.IsType<junctiondefault.FrmParameterDB>(dlg);
                            DialogScript.Press(dlg, "button4");
                            DialogScript.Press(dlg, "button3");
                        });
                    main.Press("tsBtnQuery", script);

                    Assert.False(channelBefore);
                    Assert.Contains("97", channels);
                    Assert.Contains("6906680000014", rows);
                    // Setup's only message box is its success message.
                    Assert.Equal(new[] { BRATENO.Properties.Resources.rsSetupSucess }, script.Boxes);
                }
            }
            finally
            {
                DeleteScans("6906680");
            }
        }

        [Fact]
        public void QueryScreenExportsToExcelTextXmlAndTheClipboardButNotAnEmptyResult()
        {
            Scan("6906620000010", "QE", "E1", 4, 1, "2020-04-01 10:00:00");
            // Enough scans for a clipboard text of more than 4096 characters.
            string[] many = Enumerable.Range(1000, 100).Select(n => "690662000" + n).ToArray();
            // With the first scan there are 101 scans under 6906620; the other hundred run from
            // 6906620001000 to 6906620001099.
            foreach (string barcode in many)
            {
                Scan(barcode, "QE", "E1", 1, 1, "2020-04-01 10:00:00");
            }
            string xls = TempFile("scans.xls");
            string csv = TempFile("scans.csv");
            string txt = TempFile("scans.txt");
            string xml = TempFile("scans.xml");
            try
            {
                using (FormatValue fileType = new FormatValue("EXPORTOUT", "FILETYPE", "MS Excel"))
                using (ProgramWindow main = new ProgramWindow())
                {
                    // Read by the catch-all Form script when a save dialog shows, so each export
                    // goes to the file assigned just before its click.
                    string target = null;
                    string clipboard = null;
                    Screens script = new Screens()
                        .On<frmQuery>(query =>
                        {
                            // The four file exports use the exact barcode, so each holds only the
                            // amount-4 scan.
                            Get<TextBox>(query, "txtBarcode").Text = "6906620000010";
                            target = xls;
                            Click(query, "tsbtnExport");
                            // Set between clicks, because each export reads the file type when it
                            // runs.
                            fileType.Set("CSV");
                            target = csv;
                            Click(query, "tsbtnExport");
                            fileType.Set("TXT");
                            target = txt;
                            Click(query, "tsbtnExport");
                            fileType.Set("XML");
                            target = xml;
                            Click(query, "tsbtnExport");
                            fileType.Set("Clipboard");
                            // Cleared first, so the text read afterwards can only come from this
                            // export; the filter is widened to 6906620 to take in all 101 scans.
                            Clipboard.Clear();
                            Get<TextBox>(query, "txtBarcode").Text = "6906620";
                            Click(query, "tsbtnExport");
                            clipboard = Clipboard.GetText();
                            // A filter that matches nothing: the screen says so and writes nothing.
                            Get<TextBox>(query, "txtBarcode").Text = "NO-SUCH-SCAN";
                            // CSV again would need a save dialog, yet with no rows only the
                            // no-data box appears.
                            fileType.Set("CSV");
                            Click(query, "tsbtnExport");
                            Click(query, "tsbtnExit");
                        })
                        .On<Form>(dlg => ChooseFile(dlg, target));
                    main.Press("tsBtnQuery", script);

                    string ok = BRATENO.Properties.CommResource.rsExportSuccess;
                    // One success box per file export and none for the clipboard; the last box is
                    // the no-data message.
                    Assert.Equal(new[] { ok, ok, ok, ok, BRATENO.Properties.CommResource.rsNoData }, script.Boxes);
                    // The query screen and the four save dialogs; no dialog for the clipboard or the empty result.
                    Assert.Equal(5, script.Dialogs.Count);
                    using (FileStream fs = File.OpenRead(xls))
                    {
                        ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                        // Row 0 of the sheet is the title row; the scan's barcode sits in column 3
                        // of row 1.
                        Assert.Equal("6906620000010", sheet.GetRow(1).GetCell(3).StringCellValue);
                    }
                    Encoding gb2312 = Encoding.GetEncoding("GB2312");
                    Assert.Contains(",QE,6906620000010,", File.ReadAllLines(csv, gb2312)[1]);
                    Assert.Contains(",QE,6906620000010,", File.ReadAllLines(txt, gb2312)[1]);
                    XmlDocument doc = new XmlDocument();
                    doc.Load(xml);
                    // The amount 4 is written with two decimals.
                    Assert.Equal("4.00", doc.SelectSingleNode("/ROOT/scaninfo/Amount").InnerText);
                    Assert.Contains(",QE,6906620000010,", clipboard);
                    // Each barcode must appear between commas, so none of the hundred extra scans
                    // is missing from the clipboard text.
                    Assert.All(many, barcode => Assert.Contains("," + barcode + ",", clipboard));
                }
            }
            finally
            {
                DeleteScans("6906620");
            }
        }

        [Fact]
        public void QueryScreenDeletesTheSelectedRowsAndEverythingTheFilterMatches()
        {
            // Four scans: channel 5 holds ...19 and ...26, channel 6 holds ...33 and ...40.
            Scan("6906630000019", "QD", "D1", 1, 5, "2020-05-01 10:00:00");
            Scan("6906630000026", "QD", "D2", 2, 5, "2020-05-01 10:01:00");
            Scan("6906630000033", "QD", "D3", 3, 6, "2020-05-01 10:02:00");
            Scan("6906630000040", "QD", "D4", 4, 6, "2020-05-01 10:03:00");
            try
            {
                using (ProgramWindow main = new ProgramWindow())
                {
                    Screens script = new Screens().On<frmQuery>(query =>
                    {
                        // The 11-character part matches all four barcodes, and detail mode lists
                        // one row per scan.
                        Get<TextBox>(query, "txtBarcode").Text = "69066300000";
                        Get<ComboBox>(query, "cmbStatisticType").SelectedIndex = 1;
                        Click(query, "tsBtnQuery");
                        DataGridView grid = Get<DataGridView>(query, "dgvData");
                        // The grid's right-click menu is contextMenuStrip2, the one holding
                        // tsmiDelete.
                        Assert.Same(Get<ContextMenuStrip>(query, "contextMenuStrip2"), grid.ContextMenuStrip);
                        grid.ClearSelection();
                        // Only grid row 1 is selected. With detail rows in ID order that is ...26,
                        // which tsmiDelete removes after its confirmation.
                        grid.Rows[1].Selected = true;
                        Click(query, "tsmiDelete");

                        Select(Get<ComboBox>(query, "cmbChannel"), "6");
                        // Channel 6 narrows the filter to ...33 and ...40, and the toolbar delete
                        // removes every row the filter matches, after its own confirmation.
                        Click(query, "tsbtnDelete");
                        Click(query, "tsbtnExit");
                    });
                    main.Press("tsBtnQuery", script);

                    // Each delete shows its confirmation and then its success message, in this
                    // order.
                    Assert.Equal(new[]
                    {
                        BRATENO.Properties.CommResource.rsDeleteSelect, BRATENO.Properties.CommResource.rsDeleteSuccess,
                        BRATENO.Properties.Resources.rsDeleteQueryData, BRATENO.Properties.Resources.rsDeleteSuccess
                    }, script.Boxes);
                }
                // Checked after the window closes: only ...19, neither selected nor matched by the
                // channel-6 filter, is left.
                Assert.Equal(new[] { "6906630000019" }, Local("select cBarcode from ScanInfo where cBarcode like '6906630%'").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            }
            finally
            {
                DeleteScans("6906630");
            }
        }

        /// <summary>
        /// The settings a user makes in system setup for a business database reached through
        /// ODBC (the stand-in), read by the program at its start.
        /// </summary>
        private static Action BusinessDatabaseSettings(string file)
        {
            // Returned as an action for ProgramWindow to run before frmMain1 is built, so the
            // window reads these values while it starts.
            return () =>
            {
                // With isInsertSoftwareDB true and DBType ODBC, the save test expects the query
                // screen to show tsBtnSaveDB.
                ClsParameterControl.savevalue("isInsertSoftwareDB", "true");
                ClsParameterControl.savevalue("DBType", "ODBC");
                // The SQLite3 ODBC driver string points at the given file. Each test using it
                // keeps the earlier string from ClsDataConnect.GetConnection and saves it back in
                // finally.
                ClsParameterControl.SaveConnection("Driver=SQLite3;Database=" + file);
                // No connection is open yet: the query screen opens the stored one.
                ClsGlobal.objDataConnect = null;
            };
        }

        [Fact]
        public void SaveToDatabaseWritesThroughThePluginAndRemovesTheSavedLocalRows()
        {
            string file = NewBusinessDb();
            string connection = ClsDataConnect.GetConnection();
            // Scans: ...18 twice on channel 3 (2 and 3), ...25 once on channel 3 (7) and ...32
            // once on channel 4 (1).
            Scan("6906640000018", "QS1", "S1", 2, 3, "2020-06-01 10:00:00");
            Scan("6906640000018", "QS1", "S1", 3, 3, "2020-06-01 10:05:00");
            Scan("6906640000025", "QS2", "S2", 7, 3, "2020-06-02 10:00:00");
            Scan("6906640000032", "QS3", "S3", 1, 4, "2020-06-03 10:00:00");
            try
            {
                using (ProgramWindow main = new ProgramWindow(BusinessDatabaseSettings(file)))
                {
                    Screens script = new Screens().On<frmQuery>(query =>
                    {
                        Assert.True(Get<ToolStripButton>(query, "tsBtnSaveDB").Available);
                        // Summary rows of barcodes ...18 and ...25 (channel 3).
                        Get<TextBox>(query, "txtBarcode").Text = "690664";
                        Select(Get<ComboBox>(query, "cmbChannel"), "3");
                        Click(query, "tsBtnQuery");
                        // Saving the two summary rows writes one business row for each and removes
                        // the saved local scans, so the re-queried grid is empty.
                        Click(query, "tsBtnSaveDB");
                        Assert.Empty(Grid(query).Rows);
                        // The detail row of channel 4.
                        Get<ComboBox>(query, "cmbStatisticType").SelectedIndex = 1;
                        Select(Get<ComboBox>(query, "cmbChannel"), "4");
                        Click(query, "tsBtnQuery");
                        Click(query, "tsBtnSaveDB");
                        Click(query, "tsbtnExit");
                    });
                    main.Press("tsBtnQuery", script);

                    string confirm = BRATENO.Properties.Resources.rsisSaveSoftwareDB;
                    string saved = BRATENO.Properties.CommResource.rsSaveDBSuccess;
                    // Every save asks for confirmation before its result message.
                    Assert.Equal(new[] { confirm, saved, confirm, saved }, script.Boxes);
                }
                DataTable rows = Business(file, "select SelfID, Barcode, Batch, Amount, Channel, Receive, MachineNo from STK_ScanData order by Barcode");
                // The ...18 summary row is saved with the summed amount 2+3 = 5 and the later
                // receive time, 10:05.
                Assert.Equal(new[] { "QS1|S1|5|3|2020-06-01 10:05:00", "QS2|S2|7|3|2020-06-02 10:00:00", "QS3|S3|1|4|2020-06-03 10:00:00" },
                    rows.Rows.Cast<DataRow>().Select(r => r["SelfID"] + "|" + r["Batch"] + "|" + Convert.ToDouble(r["Amount"]) + "|" + r["Channel"] + "|" + r["Receive"]));
                // All four local scans are gone once their rows are saved.
                Assert.Empty(Local("select ID from ScanInfo where cBarcode like '690664%'").Rows);
            }
            finally
            {
                DeleteScans("690664");
                ClsParameterControl.SaveConnection(connection);
            }
        }

        [Fact]
        public void SaveToDatabaseKeepsTheLocalRowsWhenTheBusinessDatabaseRefusesThem()
        {
            // A business database without the scan table: every insert fails.
            string file = NewBusinessDb(false);
            string connection = ClsDataConnect.GetConnection();
            // Two channel-2 scans, both matched by the 690665 part.
            Scan("6906650000017", "QF1", "F1", 2, 2, "2020-07-01 10:00:00");
            Scan("6906650000024", "QF2", "F2", 3, 2, "2020-07-01 10:01:00");
            try
            {
                using (ProgramWindow main = new ProgramWindow(BusinessDatabaseSettings(file)))
                {
                    string failed = null;
                    Screens script = new Screens().On<frmQuery>(query =>
                    {
                        Get<TextBox>(query, "txtBarcode").Text = "690665";
                        Click(query, "tsBtnQuery");
                        Click(query, "tsBtnSaveDB");
                        // Read before exit: the label shows 2, one for each row the insert
                        // refused.
                        failed = Get<ToolStripStatusLabel>(query, "toolStripStatusLabel4").Text;
                        Click(query, "tsbtnExit");
                    });
                    main.Press("tsBtnQuery", script);

                    Assert.Equal(new[] { BRATENO.Properties.Resources.rsisSaveSoftwareDB, BRATENO.Properties.CommResource.rsSaveDBFail }, script.Boxes);
                    Assert.Equal("2", failed);
                }
                // Both local scans remain, since neither was saved.
                Assert.Equal(2, Local("select ID from ScanInfo where cBarcode like '690665%'").Rows.Count);
            }
            finally
            {
                DeleteScans("690665");
                ClsParameterControl.SaveConnection(connection);
            }
        }

        [Fact]
        public void AbexQuerySaveToDatabaseMarksUsedOnlyTheRowsItsFiltersRead()
        {
            string file = NewBusinessDb();
            string connection = ClsDataConnect.GetConnection();
            // This screen lists the scans with no partner and no warehouse.
            foreach (string scan in new[] { "'6906730000016', 1.5", "'6906730000023', 2.5" })
            {
                // Each scan's barcode and price fill the cBarcode and nPrice slots: ...16 at 1.5
                // and ...23 at 2.5. Both have amount 1, an empty bill, partner and warehouse, and
                // channel 1.
                ClsGlobal.objTempDataConnect.DataExecute("insert into ScanInfo (nType, nOrginType, nAmount, cBarcode, nPrice, cBill, cComrade, cStock, nChannel, nPort) values ('盘点', 2, 1, " + scan + ", '', '', '', 1, 'COM1')");
            }
            try
            {
                using (ProgramWindow main = new ProgramWindow(BusinessDatabaseSettings(file)))
                {
                    // Set after the window opened. The query button is then expected to open
                    // frmABEXQuery, the one type scripted here, and Dispose puts the earlier
                    // customer back.
                    ClsGlobal.defaultCustomer = "AB8800EX";
                    Screens script = new Screens().On<Boundary.BRATANIA.frmABEXQuery>(query =>
                    {
                        Get<TextBox>(query, "txtBarcode").Text = "690673";
                        // Choosing 1.5 in cmbQuality narrows the query to ...16, the scan priced
                        // 1.5.
                        Select(Get<ComboBox>(query, "cmbQuality"), "1.5");
                        Click(query, "tsBtnQuery");
                        Click(query, "tsBtnSaveDB");
                        Click(query, "tsbtnExit");
                    });
                    main.Press("tsBtnQuery", script);
                    Assert.Equal(new[] { BRATENO.Properties.Resources.rsisSaveSoftwareDB, BRATENO.Properties.CommResource.rsSaveDBSuccess }, script.Boxes);
                }
                // Only the filtered scan reaches the business table.
                Assert.Equal(new[] { "6906730000016" }, Business(file, "select Barcode from STK_ScanData").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                // Locally the saved scan is kept and marked Y while the other stays N, where the
                // default query screen deletes its saved rows.
                Assert.Equal(new[] { "6906730000016|Y", "6906730000023|N" },
                    Local("select cBarcode, bUseFlag from ScanInfo where cBarcode like '690673%' order by cBarcode").Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            }
            finally
            {
                DeleteScans("690673");
                ClsParameterControl.SaveConnection(connection);
            }
        }

        [Fact]
        public void GoodsQueryListsTheLocalGoodsAndSaysWhenNothingMatches()
        {
            // QGQ1 has amount 12 and batch Y1; QGQ2 has amount 6 and batch Y2.
            ClsGlobal.objTempDataConnect.DataExecute("insert into GOODS (cgoodsID, cbarcode, cgoodsname, famount, cBatch) values ('QGQ1', '6906660000016', '酸奶', 12, 'Y1')");
            ClsGlobal.objTempDataConnect.DataExecute("insert into GOODS (cgoodsID, cbarcode, cgoodsname, famount, cBatch) values ('QGQ2', '6906660000023', '牛奶', 6, 'Y2')");
            try
            {
                using (ProgramWindow main = new ProgramWindow())
                {
                    List<string> byBarcode = null, byBatch = null;
                    string count = null;
                    Screens script = new Screens().On<frmGoodsQuery2>(query =>
                    {
                        // A full barcode finds QGQ2 alone, read as name=amount, and the status
                        // label counts 1.
                        Get<TextBox>(query, "txtBarcode").Text = "6906660000023";
                        Click(query, "tsBtnQuery");
                        byBarcode = Grid(query).Rows.Cast<DataRow>().Select(r => r["cgoodsname"] + "=" + r["famount"]).ToList();
                        count = Get<ToolStripStatusLabel>(query, "toolStripStatusLabel1").Text;
                        // The code typed into the barcode box, plus batch Y1, finds QGQ1.
                        Get<TextBox>(query, "txtBarcode").Text = "QGQ1";
                        Get<TextBox>(query, "txtBatch").Text = "Y1";
                        Click(query, "tsBtnQuery");
                        byBatch = Grid(query).Rows.Cast<DataRow>().Select(r => r["cgoodsID"].ToString()).ToList();
                        // Batch Y9 matches nothing and gives the no-data box, the only box this
                        // test sees.
                        Get<TextBox>(query, "txtBatch").Text = "Y9";
                        Click(query, "tsBtnQuery");
                        Click(query, "tsbtnExit");
                    });
                    main.Press("tsmiGoodsQuery", script);

                    Assert.Equal(new[] { "牛奶=6" }, byBarcode);
                    Assert.Equal("1", count);
                    Assert.Equal(new[] { "QGQ1" }, byBatch);
                    Assert.Equal(new[] { BRATENO.Properties.CommResource.rsNoData }, script.Boxes);
                }
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID like 'QGQ%'");
            }
        }

        [Fact]
        public void DifferenceQueryComparesStockWithTheCountAndExportsTheDifferences()
        {
            // Stock: QDF1 holds 12 and QDF2 holds 4.
            ClsGlobal.objTempDataConnect.DataExecute("insert into GOODS (cgoodsID, cbarcode, cgoodsname, famount, cBatch) values ('QDF1', '6906670000015', '酸奶', 12, 'Y1')");
            ClsGlobal.objTempDataConnect.DataExecute("insert into GOODS (cgoodsID, cbarcode, cgoodsname, famount, cBatch) values ('QDF2', '6906670000022', '牛奶', 4, 'Y2')");
            // Saved as a receive saves them: the goods code is filled in from GOODS later.
            Scan("6906670000015", "", "Y1", 2, 1, "2020-08-01 10:00:00");
            // Counted: ...15 twice (2 and 3, so 5) and ...22 once (4), all with empty codes.
            Scan("6906670000015", "", "Y1", 3, 1, "2020-08-01 10:01:00");
            Scan("6906670000022", "", "Y2", 4, 1, "2020-08-01 10:02:00");
            string xls = TempFile("diff.xls");
            try
            {
                using (ProgramWindow main = new ProgramWindow())
                {
                    List<string> partial = null, exact = null, all = null, onlyDiff = null;
                    Screens script = new Screens()
                        .On<frmXSLDiffQuery>(query =>
                        {
                            // Nine digits from the middle of QDF1's barcode: a part that is not a
                            // prefix still finds it.
                            Get<TextBox>(query, "txtBarcode").Text = "670000015";
                            Click(query, "tsBtnQuery");
                            partial = Grid(query).Rows.Cast<DataRow>().Select(r => r["SelfID"].ToString()).ToList();
                            Get<TextBox>(query, "txtBarcode").Text = "QDF2";
                            // With the accurate box ticked, the code QDF2 finds only its own row.
                            Get<CheckBox>(query, "ckbAccurate").Checked = true;
                            Click(query, "tsBtnQuery");
                            exact = Grid(query).Rows.Cast<DataRow>().Select(r => r["SelfID"].ToString()).ToList();
                            // An empty filter lists every goods row; rows not starting with QDF
                            // are dropped. stock/check/difference: QDF1 12/5/-7 (5-12) and QDF2
                            // 4/4/0.
                            Get<TextBox>(query, "txtBarcode").Text = "";
                            Click(query, "tsBtnQuery");
                            all = Grid(query).Rows.Cast<DataRow>().Where(r => r["SelfID"].ToString().StartsWith("QDF"))
                                .Select(r => r["SelfID"] + ":" + r["stockqty"] + "/" + r["checkqty"] + "/" + r["diffqty"]).ToList();
                            // With differences only, QDF2's zero drops out and leaves QDF1, and
                            // the export writes this filtered result.
                            Get<CheckBox>(query, "ckbOnlyDiff").Checked = true;
                            Click(query, "tsBtnQuery");
                            onlyDiff = Grid(query).Rows.Cast<DataRow>().Select(r => r["SelfID"].ToString()).Where(id => id.StartsWith("QDF")).ToList();
                            Click(query, "tsbtnExport");
                            Click(query, "tsbtnExit");
                        })
                        .On<Form>(dlg => ChooseFile(dlg, xls));
                    main.Press("tsmiDiffQuery", script);

                    // A barcode part finds the goods holding it; an exact code only its own.
                    Assert.Equal(new[] { "QDF1" }, partial);
                    Assert.Equal(new[] { "QDF2" }, exact);
                    Assert.Equal(new[] { "QDF1:12/5/-7", "QDF2:4/4/0" }, all);
                    Assert.Equal(new[] { "QDF1" }, onlyDiff);
                    Assert.Equal(new[] { BRATENO.Properties.CommResource.rsExportSuccess }, script.Boxes);
                    using (FileStream fs = File.OpenRead(xls))
                    {
                        ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                        // Columns are looked up by their title text, so the check does not depend
                        // on column order; row 1 is QDF1 with -7.
                        List<string> title = sheet.GetRow(0).Cells.Select(c => c.ToString()).ToList();
                        List<string> row = sheet.GetRow(1).Cells.Select(c => c.ToString()).ToList();
                        Assert.Equal("QDF1", row[title.IndexOf("商品编码")]);
                        Assert.Equal("-7", row[title.IndexOf("差异数量")]);
                    }
                }
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID like 'QDF%'");
                DeleteScans("6906670");
            }
        }

        // ==== the rules the jobs rest on ====

        /// <summary>
        /// Loads the plug-in of the given business software as the query screen does, with the
        /// business-database stand-in as the program's connection.
        /// </summary>
        private static void WithPlugin(string software, string file, Action<ISTKSaveDBInterface> action)
        {
            // The software name and connection are saved and put back in finally, so a failing
            // assert inside action does not carry the plug-in choice or the SQLite connection into
            // later tests.
            string savedSoftware = ClsGlobal.defaultUsedSoftware;
            ClsDataConnect savedConnection = ClsGlobal.objDataConnect;
            try
            {
                ClsGlobal.defaultUsedSoftware = software;
                ClsGlobal.objDataConnect = new ClsODBCDataConnect("Driver=SQLite3;Database=" + file);
                // The plug-in is created from defaultUsedSoftware as set above. Its assembly is
                // named "junction" plus that name, so "default" gives junctiondefault.
                ISTKSaveDBInterface plugin = DataAccess.CreateSTKSaveDBInterface();
                Assert.NotNull(plugin);
                Assert.Equal("junction" + software, plugin.GetType().Assembly.GetName().Name);
                action(plugin);
            }
            finally
            {
                ClsGlobal.defaultUsedSoftware = savedSoftware;
                ClsGlobal.objDataConnect = savedConnection;
            }
        }

        /// <summary>
        /// Two scans with empty codes; every look-up that would fill them fails, because the
        /// business database has no tables.
        /// </summary>
        [Fact]
        public void ScansKeepTheirGoodsDetailsToFillWhenTheBusinessDatabaseLookUpFails()
        {
            // Without the goods table every look-up of the business database fails.
            string file = NewBusinessDb(false);
            // The global connection is replaced for updateNullScanData and restored in finally.
            ClsDataConnect savedConnection = ClsGlobal.objDataConnect;
            Scan("6906740000015", "", "L1", 1, 1, "2020-10-01 10:00:00");
            Scan("6906740000022", "", "L2", 1, 1, "2020-10-01 10:01:00");
            try
            {
                ClsGlobal.objDataConnect = new ClsODBCDataConnect("Driver=SQLite3;Database=" + file);
                // The update reports true even though every look-up fails.
                Assert.True(new ClsScanDataControl().updateNullScanData(false));
                // Both scans keep bUpdateFlag N, so a later update can still fill them.
                Assert.Equal(2, Local("select ID from ScanInfo where cBarcode like '690674%' and bUpdateFlag='N'").Rows.Count);
            }
            finally
            {
                ClsGlobal.objDataConnect = savedConnection;
                DeleteScans("690674");
            }
        }

        /// <summary>
        /// A detail row of the query screen (GetQueryData, statistic type 1) for one scan.
        /// </summary>
        private static DataRow QueryRow(string barcode)
        {
            // The argument positions follow from the tests below: the date bounds first, the
            // barcode third, summary (0) or detail (1) sixth, the boolean for an exact match, and
            // the saved state last, * for any. Exactly one row must come back.
            DataTable rows = new ClsScanDataControl().GetQueryData("*", "*", barcode, "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, true, 1, "*");
            Assert.Equal(1, rows.Rows.Count);
            return rows.Rows[0];
        }

        /// <summary>
        /// A scan built in memory, the form insertData takes: origin 1, a fixed sub type, batch B7,
        /// amount 6 and a fixed receive time. Only the barcode and machine vary.
        /// </summary>
        private static ClsScanInfo ScanInfo(string barcode, string machine)
        {
            ClsScanInfo scan = new ClsScanInfo();
            scan.nOrginType = 1;
            scan.nSubType = "出库单";
            scan.cBarcode = barcode;
            scan.cBatch = "B7";
            scan.nAmount = 6;
            scan.cMachineNo = machine;
            scan.dtReceive = new DateTime(2020, 9, 2, 8, 30, 0);
            return scan;
        }

        [Fact]
        public void DefaultPluginSavesARowAndAScanThroughTheExportDbLayout()
        {
            // Saves one query row and one in-memory scan through the default plug-in into
            // STK_ScanData, and refuses the wrong kinds of argument.
            string file = NewBusinessDb();
            Scan("6906680000014", "QP1", "P1", 2.5, 9, "2020-09-01 10:00:00", "07");
            try
            {
                WithPlugin("default", file, plugin =>
                {
                    Assert.True(plugin.SaveDB(QueryRow("6906680000014")));
                    Assert.True(plugin.insertData(ScanInfo("6906680000021", "08")));
                    // An object array and a table with no rows both return false rather than
                    // throwing.
                    Assert.False(plugin.SaveDB(new object[] { "a", "b" }));
                    Assert.False(plugin.SaveDB(new DataTable()));
                });
                // Ordered by barcode, the query row's ...14 comes before the in-memory ...21.
                DataTable rows = Business(file, "select Type, SubType, Bill, SelfID, Barcode, Batch, Amount, Price, Receive, Channel, Port, MachineNo from STK_ScanData order by Barcode");
                Assert.Equal(2, rows.Rows.Count);
                DataRow row = rows.Rows[0];
                // Every column of the Scan helper's row reaches the business row, including the
                // fixed bill PD01, price 1.5 and port COM1, and machine 07.
                Assert.Equal(BRATENO.Properties.CommResource.rsTakeStockName + "|盘点单|PD01|QP1|6906680000014|P1|2.5|1.5|2020-09-01 10:00:00|9|COM1|07",
                    string.Join("|", row["Type"], row["SubType"], row["Bill"], row["SelfID"], row["Barcode"], row["Batch"], Convert.ToDouble(row["Amount"]), Convert.ToDouble(row["Price"]), row["Receive"], row["Channel"], row["Port"], row["MachineNo"]));
                row = rows.Rows[1];
                Assert.Equal("出库单|6906680000021|B7|6|2020-09-02 08:30:00|08",
                    string.Join("|", row["SubType"], row["Barcode"], row["Batch"], Convert.ToDouble(row["Amount"]), row["Receive"], row["MachineNo"]));
            }
            finally
            {
                DeleteScans("6906680");
            }
        }

        [Fact]
        public void ZennebexPluginWritesBillBarcodeLotQuantityAndTimeAndSavesATableWhole()
        {
            string file = NewBusinessDb();
            Scan("6906690000013", "QZ1", "Z1", 4, 1, "2020-09-03 10:00:00");
            try
            {
                WithPlugin("ZENNEBEX", file, plugin =>
                {
                    Assert.True(plugin.SaveDB(QueryRow("6906690000013")));
                    Assert.True(plugin.insertData(ScanInfo("6906690000020", "01")));
                    // An empty array and a null row both return false.
                    Assert.False(plugin.SaveDB(new object[0]));
                    Assert.False(plugin.SaveDB((DataRow)null));

                    // A table is saved in one transaction: a row that cannot be read stops it and
                    // none of its rows stay.
                    DataTable table = QueryRow("6906690000013").Table.Copy();
                    // The copied table holds the good row plus an empty one. Without the Receive
                    // column the save throws, and the final check finds only the two rows saved
                    // earlier, so nothing from this table stays.
                    DataRow bad = table.NewRow();
                    table.Rows.Add(bad);
                    table.Columns.Remove("Receive");
                    Assert.ThrowsAny<Exception>(() => plugin.SaveDB(table));
                });
                // trans_no takes the sub type: the Scan helper's for the query row, the fixed one
                // for the in-memory scan.
                DataTable rows = Business(file, "select trans_no, barcode, lotno, check_qty, oper_date from xt_scaninfo order by barcode");
                Assert.Equal(new[] { "盘点单|6906690000013|Z1|4|2020-09-03 10:00:00", "出库单|6906690000020|B7|6|2020-09-02 08:30:00" },
                    rows.Rows.Cast<DataRow>().Select(r => string.Join("|", r["trans_no"], r["barcode"], r["lotno"], Convert.ToDouble(r["check_qty"]), r["oper_date"])));
            }
            finally
            {
                DeleteScans("6906690");
            }
        }

        [Fact]
        public void MivorioPluginPrefixesTheMachineNumberWithACheckDigit()
        {
            string file = NewBusinessDb();
            // Machine 34 with a barcode ending in 12.
            Scan("6906700000112", "QM1", "M1", 3, 1, "2020-09-04 10:00:00", "34");
            try
            {
                WithPlugin("MIVORIO", file, plugin =>
                {
                    // Each overload adds the digits of the last two barcode and machine
                    // characters: 1+2+3+4 = 10, check digit 0.
                    Assert.True(plugin.SaveDB(QueryRow("6906700000112")));
                    // The in-memory scan also ends in 12 with machine 34, so its dt_no is 034 as
                    // well.
                    Assert.True(plugin.insertData(ScanInfo("6906700000212", "34")));
                    DataTable table = new DataTable();
                    table.Columns.Add("Barcode");
                    table.Columns.Add("machineNo");
                    table.Columns.Add("nOrginType");
                    table.Columns.Add("Amount");
                    table.Columns.Add("Receive");
                    // A plain table of strings: barcode ending 15 and machine 9 give 1+5+9 = 15,
                    // check digit 5 and dt_no 59; origin 0 becomes scan_type 0.
                    table.Rows.Add("6906700000315", "9", "0", "2", "2020-09-05 11:00:00");
                    Assert.True(plugin.SaveDB(table));
                    Assert.False(plugin.SaveDB(new object[0]));
                });
                // scan_type follows the origin: 2 from the Scan helper, 1 from the in-memory scan,
                // 0 from the table.
                DataTable rows = Business(file, "select dt_no, scan_type, itemsub_no, item_qty, scan_date from ic_t_dataterminal_flow order by itemsub_no");
                Assert.Equal(new[]
                {
                    "034|2|6906700000112|3|2020-09-04 10:00:00",
                    "034|1|6906700000212|6|2020-09-02 08:30:00",
                    "59|0|6906700000315|2|2020-09-05 11:00:00"
                }, rows.Rows.Cast<DataRow>().Select(r => string.Join("|", r["dt_no"], r["scan_type"], r["itemsub_no"], Convert.ToDouble(r["item_qty"]), r["scan_date"])));
            }
            finally
            {
                DeleteScans("6906700");
            }
        }

        [Fact]
        public void StkseriesPluginWritesBillBarcodeLotQuantityAndTime()
        {
            string file = NewBusinessDb();
            Scan("6906710000011", "QT1", "T1", 8, 1, "2020-09-06 10:00:00");
            try
            {
                WithPlugin("STKSERIES", file, plugin =>
                {
                    Assert.True(plugin.SaveDB(QueryRow("6906710000011")));
                    Assert.True(plugin.insertData(ScanInfo("6906710000028", "01")));
                    // Saving the same query row again as a table writes a second identical row;
                    // nothing is merged.
                    Assert.True(plugin.SaveDB(QueryRow("6906710000011").Table));
                    // A value that is not a scan is refused with false.
                    Assert.False(plugin.insertData("not a scan"));
                    Assert.False(plugin.SaveDB(new object[0]));
                });
                DataTable rows = Business(file, "select trans_no, barcode, ComLot, check_qty, oper_date from tblscaninfo order by barcode, trans_no");
                Assert.Equal(new[]
                {
                    "盘点单|6906710000011|T1|8|2020-09-06 10:00:00",
                    "盘点单|6906710000011|T1|8|2020-09-06 10:00:00",
                    "出库单|6906710000028|B7|6|2020-09-02 08:30:00"
                }, rows.Rows.Cast<DataRow>().Select(r => string.Join("|", r["trans_no"], r["barcode"], r["ComLot"], Convert.ToDouble(r["check_qty"]), r["oper_date"])));
            }
            finally
            {
                DeleteScans("6906710");
            }
        }

        [Fact]
        public void SummaryQuerySumsAlikeScansAndDetailQueryKeepsEachScanWithItsId()
        {
            // Alike: same type, origin, code, barcode, channel, batch, scanner flag, machine, price and bill.
            // Scanned (cOPTime) the day before any was received.
            const string scanned = "2020-09-30 12:00:00";
            // Barcode ...10 gets five scans. The first two are alike; the third differs in batch,
            // the fourth in channel, the fifth in machine. That gives four summary rows; ...27
            // gets one scan.
            Scan("6906720000010", "QQ1", "A", 1.004, 1, "2020-10-01 00:00:00", "01", scanned);
            Scan("6906720000010", "QQ1", "A", 2.003, 1, "2020-10-02 23:59:59", "01", scanned);
            Scan("6906720000010", "QQ1", "B", 1, 1, "2020-10-02 12:00:00", "01", scanned);
            Scan("6906720000010", "QQ1", "A", 1, 2, "2020-10-02 12:00:00", "01", scanned);
            Scan("6906720000010", "QQ1", "A", 1, 1, "2020-10-02 12:00:00", "02", scanned);
            Scan("6906720000027", "QQ1", "A", 4, 1, "2020-10-03 00:00:00", "01", scanned);
            ClsScanDataControl control = new ClsScanDataControl();
            try
            {
                DataTable summary = control.GetQueryData("*", "*", "6906720000010", "*", "*", 0, "*", "*", "*", 0, "*", "*", -1, true, 1, "*");
                Assert.Equal(4, summary.Rows.Count);
                // The one summary row for the first two scans: 1.004 + 2.003 = 3.007.
                DataRow first = summary.Rows.Cast<DataRow>().Single(r => r["batch"].ToString() == "A" && r["Channel"].ToString() == "1" && r["MachineNo"].ToString() == "01");
                // Summed, rounded to defaultNumberUpQty (2) places; the latest receive time and highest ID.
                Assert.Equal(3.01, Convert.ToDouble(first["Amount"]));
                // The receive time is the later of the two.
                Assert.Equal("2020-10-02 23:59:59", first["Receive"].ToString());

                DataTable detail = control.GetQueryData("*", "*", "6906720000010", "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, true, 1, "*");
                Assert.Equal(5, detail.Rows.Count);
                // Detail gives one row per scan, in ascending FID order.
                List<int> ids = detail.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FID"])).ToList();
                Assert.Equal(ids.OrderBy(i => i), ids);
                // The summary row takes the higher ID of its two scans, that of the second one
                // inserted.
                Assert.Equal(ids[1], Convert.ToInt32(first["FID"]));

                // The code matches as well as the barcode; an exact match does not take parts,
                // a partial one does.
                Assert.Equal(6, control.GetQueryData("*", "*", "QQ1", "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, true, 1, "*").Rows.Count);
                // 690672000001 is one digit short of ...10. An exact match finds nothing, while a
                // partial one finds the five ...10 scans but not ...27, which differs at that
                // digit.
                Assert.Empty(control.GetQueryData("*", "*", "690672000001", "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, true, 1, "*").Rows);
                Assert.Equal(5, control.GetQueryData("*", "*", "690672000001", "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, false, 1, "*").Rows.Count);

                // The shipped system (747) filters on the receive time, whole days at both ends.
                Assert.Equal("747", ClsGlobal.defaultSystemNo);
                // Received from the start of the first day to the end of the second: the five
                // ...10 scans, the one at 23:59:59 included. ...27, received at midnight of the
                // third day, is out. A filter on cOPTime, a day earlier, would find none.
                DataTable days = control.GetQueryData("2020-10-01", "2020-10-02", "690672", "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, false, 1, "*");
                Assert.Equal(5, days.Rows.Count);

                // The saved state (the screen's export-state choice): a scan marked saved is left
                // out of the unsaved ones and is the only saved one.
                control.UpdateUseFlagbyID(ids[0].ToString());
                // N leaves out the marked scan: 5 of the 6 under this prefix.
                Assert.Equal(5, control.GetQueryData("*", "*", "690672", "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, false, 1, "N").Rows.Count);
                DataTable saved = control.GetQueryData("*", "*", "690672", "*", "*", 1, "*", "*", "*", 0, "*", "*", -1, false, 1, "Y");
                // Y returns exactly that scan.
                Assert.Equal(ids[0], Convert.ToInt32(saved.Rows.Cast<DataRow>().Single()["FID"]));
            }
            finally
            {
                DeleteScans("6906720");
            }
        }
    }
}
