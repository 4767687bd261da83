/*
 * Drives the main window's three terminal links, USB cradle, serial radio base and WiFi, by
 * calling its click handlers by name through MainWindow.Click. Each test first seeds the shared
 * local database through ClsGlobal.objTempDataConnect and sets static ClsGlobal fields that pick
 * the link and its endpoints. It then checks the ScanInfo rows, the files that land in the
 * terminal's memory folder, the cradle log and the window's rows and messages. Links that answer
 * on other threads are awaited with window.PumpUntil and a limit, and every terminal and window
 * lives in a using block, so it is disposed when its test ends.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Control.STK;
using DBAccess.EAI;
using Mono.Data.Sqlite;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The main window's terminal links, each run through the window's own handlers against the stand-ins
    /// of stubs/ (USB cradle library, radio base on a pty pair, WiFi terminal), as the README starts them.
    /// </summary>
    public class TerminalLinkTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so TestEnv.Init runs before every test, ahead
        /// of any window or terminal.
        /// </summary>
        public TerminalLinkTests()
        {
            TestEnv.Init();
        }

        /// <summary>
        /// Reads through the same temp connection the window writes to, so rows the handlers just
        /// saved are visible here without reopening the file.
        /// </summary>
        private static DataTable Query(string sql)
        {
            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        /// <summary>
        /// Deletes by barcode before inserting, so a barcode reused across runs stays one row. The
        /// spec, unit, amount 24 and prices are fixed, and the arguments go straight into the SQL
        /// text, so they must hold no single quote.
        /// </summary>
        private static void AddGoods(string code, string barcode, string name)
        {
            ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cbarcode='" + barcode + "'");
            ClsGlobal.objTempDataConnect.DataExecute(
                "insert into GOODS (cgoodsID, cbarcode, cgoodsname, cspec, cunits, famount, finprice, foutprice_1, foutprice_2) "
                + "values ('" + code + "', '" + barcode + "', '" + name + "', '330ML', 'CAN', 24, 1.5, 2.5, 2.4)");
        }

        /// <summary>
        /// Decodes the whole buffer as UTF-8 and searches it as text, which is enough for the ASCII
        /// barcodes and names these tests look for.
        /// </summary>
        private static bool Contains(byte[] data, string text)
        {
            return Encoding.UTF8.GetString(data).Contains(text);
        }

        #region USB cradle

        [Fact]
        public void ReceiveUsbUploadsTheScansStoredInTheTerminal()
        {
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow())
            {
                // Traced through the asserts below: the first field lands in nChannel (3) and the
                // fourth in nAmount (5). In the longer scan the fields after the amount land as
                // nOrginType 0, nPrice 12.5 and cBill IN01.
                terminal.StoreScans("--scan 3:11:2000000000011:5 --scan 3:12:2000000000028:1:0:12.5:IN01");

                window.Click("tsbtnReceiveUSB_Click");

                // Ordering by cBarcode fixes row 0 as 2000000000011 and row 1 as 2000000000028,
                // which the indexed asserts rely on.
                DataTable rows = Query("select cBarcode, nAmount, nChannel, nPort, nOrginType, cBill, nPrice from ScanInfo "
                    + "where cBarcode in ('2000000000011', '2000000000028') order by cBarcode");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal(5.0, Convert.ToDouble(rows.Rows[0]["nAmount"]));
                // The cradle path stores the literal "USB" in nPort, while the serial path stores
                // the port name (see the serial session test).
                Assert.Equal("USB", rows.Rows[0]["nPort"].ToString());
                Assert.Equal(3, Convert.ToInt32(rows.Rows[0]["nChannel"]));
                Assert.Equal(0, Convert.ToInt32(rows.Rows[1]["nOrginType"]));
                Assert.Equal("IN01", rows.Rows[1]["cBill"].ToString());
                Assert.Equal(12.5, Convert.ToDouble(rows.Rows[1]["nPrice"]));
                Assert.Contains(window.Rows(), row => row.Contains("2000000000028"));
                Assert.Contains("upload finished", terminal.CradleLog());
            }
        }

        [Fact]
        public void ReceiveUsbOfTheAlletecEditionWritesABillsOutAndCountScansToFilesOfTheirOwn()
        {
            // A fresh folder named with a 32-hex-digit Guid keeps files from earlier runs out of
            // the *-B7.txt match below.
            string saveDir = Path.Combine(ClsGlobal.xmlConfigPath, "alletec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(saveDir);
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow())
            {
                // Both settings are changed after the window is built but before the click, so
                // only the handler's run sees them.
                ClsGlobal.defaultCustomer = "ALLETEC";
                ClsGlobal.ssFileSaveDir = saveDir;
                // Both scans carry bill B7, but their origin types are 1 and 2, so two files are
                // expected, each holding one barcode.
                terminal.StoreScans("--scan 3:21:2000000000301:2:1:0:B7 --scan 3:22:2000000000318:3:2:0:B7");

                window.Click("tsbtnReceiveUSB_Click");

                // One file per bill and origin type, holding the barcodes.
                string[] files = Directory.GetFiles(saveDir, "*-B7.txt").Select(f => File.ReadAllText(f).Trim()).OrderBy(t => t).ToArray();
                // The file contents are sorted before comparing, so the order in which the folder
                // lists the files does not matter.
                Assert.Equal(new[] { "2000000000301", "2000000000318" }, files);
            }
        }

        [Fact]
        public void DownloadGoodsSendsTheGoodsFilesBuiltFromTheLocalTable()
        {
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow())
            {
                AddGoods("U001", "2000000000035", "USBGOODS");

                window.Click("toolStripMenuItem1_Click");

                // Each of the three goods files built in ssFileSendDir must reach the terminal's
                // memory byte for byte.
                foreach (string name in new[] { "GOODS.DLF", "GOODS.IDX", "GOODS.LOT" })
                {
                    byte[] built = File.ReadAllBytes(Path.Combine(ClsGlobal.ssFileSendDir, name));
                    Assert.Equal(built, File.ReadAllBytes(Path.Combine(terminal.Memory, name)));
                }
                Assert.True(Contains(File.ReadAllBytes(Path.Combine(terminal.Memory, "GOODS.DLF")), "2000000000035"));
                // The trailing space in each pattern keeps a command code from also matching a
                // longer code that starts with the same digits.
                Assert.Contains("DownloadCMD 01 ", terminal.CradleLog());
                Assert.Contains("DownloadCMD 04 ", terminal.CradleLog());
                Assert.Contains("DownloadCMD 05 ", terminal.CradleLog());
                Assert.Contains(window.Rows(), row => row.Contains(BRATENO.Properties.Resources.rsDownloadGoddsFinished));
            }
        }

        [Fact]
        public void DownloadGoodsFromTheBusinessDatabaseSendsItsGoods()
        {
            string file = Path.Combine(ClsGlobal.xmlConfigPath, "business-goods.db3");
            // Starting from an empty file means the schema script and the single STK_Goods row
            // below are all the business database holds.
            File.Delete(file);
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "businessdb.sql"))
                    + "insert into STK_Goods (GoodsID, Barcode, GoodsName, Spec, Unit, StockQty, InPrice, OutPrice) "
                    + "values ('B001', '2000000000042', 'DBGOODS', '1L', 'BTL', 7, 3, 4);";
                cmd.ExecuteNonQuery();
            }
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow())
            {
                // These switch the goods source from the local table to the ODBC connection saved
                // just below.
                ClsGlobal.isInsertSoftwareDB = true;
                ClsGlobal.isLocalQuery = false;
                ClsGlobal.DBType = "ODBC";
                ClsGlobal.objDataConnect = null;
                ClsParameterControl.SaveConnection("Driver=SQLite3;Database=" + file + ";LoadExt="
                    + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libbusinessdb.so"));

                window.Click("ToolStripMenuItem7_Click");

                byte[] sent = File.ReadAllBytes(Path.Combine(terminal.Memory, "GOODS.DLF"));
                Assert.True(Contains(sent, "2000000000042"));
                // Barcode 2000000000035 belongs to the local-table goods. Its absence, with
                // 2000000000042 present, shows GOODS.DLF was built from STK_Goods.
                Assert.False(Contains(sent, "2000000000035"));
                Assert.Contains("Transferfile", terminal.CradleLog());
            }
        }

        [Fact]
        public void DownloadProgramAndLibrarySendTheChosenFile()
        {
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow())
            {
                // Both images are written first and the dialog is preset, so each handler picks
                // its file without user input.
                File.WriteAllText(Path.Combine(terminal.Folder, "update.bin"), "program image");
                File.WriteAllText(Path.Combine(terminal.Folder, "PDALib.bin"), "library image");
                OpenFileDialog dialog = window.Get<OpenFileDialog>("ofdProgram");
                dialog.InitialDirectory = terminal.Folder;
                dialog.FileName = "update.bin";

                // The program is sent from a worker thread, which opens the file dialog itself.
                window.Click("tsmiDownloadProgram_Click");
                // Waiting until update.bin arrives keeps the worker from seeing the FileName
                // changed to PDALib.bin for the library send.
                Assert.True(window.PumpUntil(() => File.Exists(Path.Combine(terminal.Memory, "update.bin")), 30));

                dialog.FileName = "PDALib.bin";
                window.Click("tsmiUpdateLIB_Click");

                Assert.Equal("program image", File.ReadAllText(Path.Combine(terminal.Memory, "update.bin")));
                Assert.Equal("library image", File.ReadAllText(Path.Combine(terminal.Memory, "PDALib.bin")));
                Assert.Contains("FIREDownloadCMD", terminal.CradleLog());
                Assert.Contains("DownloadCMD 92 ", terminal.CradleLog());
            }
        }

        [Fact]
        public void DownloadBillsSendsTheBillFileAndTheBillNumbers()
        {
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow())
            {
                // Both tables are emptied: BILLS holds the bill lines and Bill the bill numbers,
                // so only the rows inserted here are sent.
                ClsGlobal.objTempDataConnect.DataExecute("delete from BILLS");
                ClsGlobal.objTempDataConnect.DataExecute("delete from Bill");
                ClsGlobal.objTempDataConnect.DataExecute(
                    "insert into BILLS (cBillNo, cgoodsID, cbarcode, cgoodsname, famount) values ('PO2024001', 'G01', '2000000000059', 'BILLGOODS', 6)");
                ClsGlobal.objTempDataConnect.DataExecute("insert into Bill (BillNo) values ('PO2024001')");
                ClsGlobal.objTempDataConnect.DataExecute("insert into Bill (BillNo) values ('PO2024002')");

                // The first click sends the bill lines as Bill.DLF, and the second sends the
                // numbers as BILLNO.DAT.
                window.Click("tsmiDownloadLocalBill_Click");
                window.Click("tsmiDownloadBill_Click");

                byte[] bill = File.ReadAllBytes(Path.Combine(terminal.Memory, "Bill.DLF"));
                Assert.True(Contains(bill, "PO2024001"));
                Assert.Contains("DownloadCMD 2A ", terminal.CradleLog());
                byte[] numbers = File.ReadAllBytes(Path.Combine(terminal.Memory, "BILLNO.DAT"));
                // Each bill number is preceded by a tab with nothing after the last, so the two
                // rows give "\tPO2024001\tPO2024002" in insertion order.
                Assert.Equal(Encoding.ASCII.GetBytes("\u0009PO2024001\u0009PO2024002"), numbers);
            }
        }

        [Fact]
        public void DownloadUsersSendsTheStoredUsersWhenNoFileIsChosen()
        {
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow(DialogResult.Cancel))
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from USERS");
                ClsGlobal.objTempDataConnect.DataExecute("insert into USERS (cuserID, cusername, cuserpassword) values ('U07', 'OPERATOR7', '123')");

                window.Click("tsmiDownloadLocalUsers_Click");

                // Exactly one message is raised in this path.
                Assert.Single(window.Messages);
                Assert.True(Contains(File.ReadAllBytes(Path.Combine(terminal.Memory, "USERS.DLF")), "OPERATOR7"));
                Assert.Contains("DownloadCMD 9A ", terminal.CradleLog());
            }
        }

        #endregion

        #region Serial radio base

        [Fact]
        public void SerialSessionSavesEachScanOnceAndAnswersAGoodsLookUp()
        {
            using (MainWindow window = new MainWindow())
            {
                AddGoods("S001", "2000000000066", "SERIALGOODS");
                // The repeated scan is what the two-row assert below checks: the same scan sent
                // again must not add a row.
                using (SerialStandIn radio = new SerialStandIn(
                    "--scan 1:1:2000000000073:2 --repeat --scan 1:2:2000000000080:3 --query 1:7:goods:2000000000066"))
                {
                    ClsGlobal.defaultComPort = radio.Port;

                    window.Click("tsbtnOpen_Click");
                    // On a timeout the radio's log becomes the failure message.
                    Assert.True(window.PumpUntil(() => radio.Done, 30), string.Join("\n", radio.Log()));
                    window.Click("tsbtnClose_Click");
                    Assert.True(window.PumpUntil(() => radio.Ended, 10));

                    DataTable rows = Query("select cBarcode, nAmount, nChannel, nPort from ScanInfo "
                        + "where cBarcode in ('2000000000073', '2000000000080') order by cBarcode");
                    Assert.Equal(2, rows.Rows.Count);
                    Assert.Equal(2.0, Convert.ToDouble(rows.Rows[0]["nAmount"]));
                    // Unlike the cradle's "USB", nPort holds the port name of the link the scan
                    // came in on.
                    Assert.Equal(radio.Port, rows.Rows[0]["nPort"].ToString());
                    Assert.Equal(3.0, Convert.ToDouble(rows.Rows[1]["nAmount"]));
                    Assert.Contains("\"name\": \"SERIALGOODS\"", radio.Line("\"kind\": \"goods\""));
                    // 24.0 is the amount AddGoods gives every goods row, echoed back in the
                    // look-up answer.
                    Assert.Contains("\"stock\": 24.0", radio.Line("\"kind\": \"goods\""));
                    Assert.NotNull(radio.Line("\"event\": \"close\""));
                    Assert.Empty(window.Messages);
                    // After close the port must be released, and the radio must have seen a close
                    // event.
                    Assert.False(window.Get<System.IO.Ports.SerialPort>("serialPort1").IsOpen);
                }
            }
        }

        [Fact]
        public void SerialOpenWithoutAnswerSaysTheBaseDoesNotRespond()
        {
            using (MainWindow window = new MainWindow())
            using (SerialStandIn radio = new SerialStandIn("--mute"))
            {
                ClsGlobal.defaultComPort = radio.Port;

                window.Click("tsbtnOpen_Click");

                // A base that never answers yields only the rsRespond message, leaves the port
                // closed and re-enables the open button so the user can retry.
                Assert.Equal(new[] { BRATENO.Properties.Resources.rsRespond }, window.Messages);
                Assert.False(window.Get<System.IO.Ports.SerialPort>("serialPort1").IsOpen);
                Assert.True(window.Get<ToolStripButton>("tsbtnOpen").Enabled);
            }
        }

        #endregion

        #region WiFi terminal

        [Fact]
        public void WifiSessionCommitsScansAtCloseAnswersALookUpAndSendsTheGoodsFile()
        {
            using (MainWindow window = new MainWindow())
            {
                AddGoods("W001", "2000000000097", "WIFIGOODS");
                // FreePort gives a port for the window to listen on. The listener starts with the
                // open click before the terminal connects.
                int port = WifiStandIn.FreePort();
                ClsGlobal.COMMUType = ClsGlobal.COMMUTypeWIFI;
                ClsGlobal.defaultSocketIP = "127.0.0.1";
                ClsGlobal.defaultSocketPort = port;
                string dbFile = Path.Combine(ClsGlobal.xmlConfigPath, ClsOleDataHepler.DBFILENAME);

                window.Click("tsbtnOpen_Click");
                // Terminal 7 matches the channel in its scans and the per-terminal send folder "7"
                // checked below.
                using (WifiStandIn terminal = new WifiStandIn(port, 7,
                    "--scan 7:1:2000000000103:2 --repeat --scan 7:2:2000000000110:4:1 --query 7:3:list:2000000000097 --file goods"))
                {
                    Assert.True(window.PumpUntil(() => terminal.Done, 30), string.Join("\n", terminal.Log()));
                    // While the session is open, a second connection finds none of the scans, so
                    // they are held uncommitted until close.
                    Assert.Equal(0, SavedElsewhere(dbFile, "2000000000103", "2000000000110"));
                    Assert.Contains("\"name\": \"WIFIGOODS\"", terminal.Line("\"kind\": \"list\""));
                    byte[] built = File.ReadAllBytes(Path.Combine(ClsGlobal.ssFileSendDir, "7", "GOODS.DLF"));
                    Assert.Equal(built, File.ReadAllBytes(Path.Combine(terminal.Folder, "GOODS.DLF")));
                    Assert.True(Contains(built, "2000000000097"));
                }
                window.Click("tsbtnClose_Click");

                // After close both scans are committed and readable from the other connection.
                Assert.Equal(2, SavedElsewhere(dbFile, "2000000000103", "2000000000110"));
                Assert.Empty(window.Messages);
                DataTable rows = Query("select cBarcode, nAmount, nChannel from ScanInfo "
                    + "where cBarcode in ('2000000000103', '2000000000110') order by cBarcode");
                Assert.Equal(7, Convert.ToInt32(rows.Rows[0]["nChannel"]));
                // The second scan (7:2:2000000000110:4:1) gives nAmount 4, and row 0 carries
                // channel 7.
                Assert.Equal(4.0, Convert.ToDouble(rows.Rows[1]["nAmount"]));
            }
        }

        [Fact]
        public void WifiFrameThatFailsItsCheckIsDroppedAndTheLinkStillAnswers()
        {
            using (MainWindow window = new MainWindow())
            {
                int port = WifiStandIn.FreePort();
                ClsGlobal.COMMUType = ClsGlobal.COMMUTypeWIFI;
                ClsGlobal.defaultSocketIP = "127.0.0.1";
                ClsGlobal.defaultSocketPort = port;
                window.Click("tsbtnOpen_Click");
                using (TcpClient terminal = new TcpClient(new IPEndPoint(IPAddress.Parse("127.0.0.9"), 0)))
                {
                    terminal.Connect("127.0.0.1", port);
                    NetworkStream link = terminal.GetStream();
                    // Terminal 9's heartbeat with a wrong checksum, then with the right one.
                    byte[] bad = { 0xFD, 0xFA, 0x09, 0x02, 0x00, 0x09, 0x60, 0x00, 0x00 };
                    byte[] good = { 0xFD, 0xFA, 0x09, 0x03, 0x00, 0x09, 0x60, 0x00, 0x75 };
                    link.Write(bad, 0, bad.Length);
                    // The pause lets the bad frame be read on its own before the good one arrives.
                    System.Threading.Thread.Sleep(300);
                    link.Write(good, 0, good.Length);
                    // The link still answers after the dropped frame: a reply of at least eight
                    // bytes must arrive.
                    Assert.True(window.PumpUntil(() => terminal.Available >= 8, 10));
                    byte[] reply = new byte[terminal.Available];
                    link.Read(reply, 0, reply.Length);
                    // The reply's first four bytes match the header of the good frame that was
                    // sent.
                    Assert.Equal(new byte[] { 0xFD, 0xFA, 0x09, 0x03 }, reply.Take(4).ToArray());
                }
                window.Click("tsbtnClose_Click");
            }
        }

        /// <summary>
        /// How many of the barcodes another connection to the local database file finds in ScanInfo: it
        /// reads what is committed.
        /// </summary>
        private static int SavedElsewhere(string dbFile, params string[] barcodes)
        {
            // A separate connection sees only what the window's connection has committed, which is
            // how the WiFi test tells held scans from saved ones.
            using (SqliteConnection other = new SqliteConnection("Data Source=" + dbFile))
            {
                other.Open();
                SqliteCommand count = other.CreateCommand();
                // The barcodes are quoted and joined into one IN list, so they must hold no single
                // quote.
                count.CommandText = "select count(*) from ScanInfo where cBarcode in ('" + string.Join("', '", barcodes) + "')";
                return Convert.ToInt32(count.ExecuteScalar());
            }
        }

        #endregion
    }
}
