using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Boundary.STK;
using Control.STK;
using DBAccess.EAI;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The jobs of the other versions' main windows: frmASSETMain (asset count) and FrmCYMain,
    /// through the window itself or the classes it creates, as it creates them. The USB transfer itself
    /// is left out: the records are handed to the window's own receivedata, as its upload loop does.
    /// </summary>
    public class OtherMainWindowTests
    {
        public OtherMainWindowTests()
        {
            TestEnv.Init();
        }

        // ---- helpers ----

        private static byte[] Hex(string text)
        {
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Convert.ToByte(s, 16)).ToArray();
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        private static string TempDir()
        {
            string dir = Path.Combine(ClsGlobal.xmlConfigPath, "other-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Calls a form's private handler or method, rethrowing what it throws.</summary>
        private static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Assert.NotNull(method);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static string Workbook(string dir, params string[][] rows)
        {
            string file = Path.Combine(dir, "list.xls");
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("list");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    row.CreateCell(c).SetCellValue(rows[r][c]);
                }
            }
            using (FileStream fs = File.Create(file))
            {
                book.Write(fs);
            }
            return file;
        }

        private static DataTable Query(string sql)
        {
            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        /// <summary>
        /// The windows' Load handlers set the edition, the UI culture and, through setShowMenu, every
        /// setting from the parameter file; this puts all of it back when a test ends.
        /// </summary>
        private sealed class GlobalState : IDisposable
        {
            private readonly List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
            private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            private readonly CultureInfo resourceCulture = BRATENO.Properties.Resources.Culture;
            private readonly CultureInfo commCulture = BRATENO.Properties.CommResource.Culture;

            public GlobalState()
            {
                foreach (Type type in new[] { typeof(ClsGlobal), typeof(ClsParameterControl) })
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (!field.IsInitOnly && !field.IsLiteral)
                        {
                            fields.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                        }
                    }
                }
            }

            public void Dispose()
            {
                foreach (KeyValuePair<FieldInfo, object> field in fields)
                {
                    field.Key.SetValue(null, field.Value);
                }
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                BRATENO.Properties.Resources.Culture = resourceCulture;
                BRATENO.Properties.CommResource.Culture = commCulture;
            }
        }

        // ---- frmASSETMain: USB upload ----

        /// <summary>
        /// An asset USB record as ListenerPOS(buf, 8) hands it to frmASSETMain.receivedata:
        /// 01 [len = 22 + strings] 03 [terminal] [type] [barcode len] [asset no. len] [bill len] [serial hi lo]
        /// [BCD time YY MM DD hh mm ss] [price x100] [qty x100], then barcode, asset no. and bill (UTF-8).
        /// </summary>
        private static byte[] AssetRecord(byte terminal, byte type, byte serial, string barcode, string selfID, string bill, int qtyX100)
        {
            byte[] b = Encoding.UTF8.GetBytes(barcode), s = Encoding.UTF8.GetBytes(selfID), l = Encoding.UTF8.GetBytes(bill);
            byte[] head = { 0x01, (byte)(22 + b.Length + s.Length + l.Length), 0x03, terminal, type, (byte)b.Length, (byte)s.Length, (byte)l.Length,
                0x00, serial, 0x24, 0x05, 0x06, 0x07, 0x08, 0x09, 0, 0, 0, 0,
                (byte)(qtyX100 >> 24), (byte)(qtyX100 >> 16), (byte)(qtyX100 >> 8), (byte)qtyX100 };
            return Concat(head, b, s, l);
        }

        [Fact]
        public void AssetWindowSavesUploadedAssetScansLocally()
        {
            Query("delete from ScanInfo");
            using (new GlobalState())
            using (frmASSETMain form = new frmASSETMain())
            {
                Call(form, "frmMain_Load", form, EventArgs.Empty);
                Assert.False(ClsGlobal.isInsertDB);
                ClsGlobal.isLocalBackup = true;
                ClsGlobal.defaultNumber = 0;

                byte[] record = AssetRecord(5, 2, 7, "ZC0001", "SN001", "A-101", 100);
                Call(form, "receivedata", record, record.Length);
                // The terminal resends a record it got no answer for: same terminal, serial and time.
                Call(form, "receivedata", record, record.Length);

                DataTable rows = Query("select nType, cBarcode, cSelfID, cBill, cRemark3, nAmount, nChannel, nPort, cOPTime, bUseFlag from ScanInfo");
                Assert.Equal(1, rows.Rows.Count);
                DataRow row = rows.Rows[0];
                Assert.Equal(ClsASSETScanDataControl.getTypeName(2), row["nType"].ToString());
                Assert.Equal(new[] { "ZC0001", "SN001", "A-101", "A-101" },
                    new[] { row["cBarcode"].ToString(), row["cSelfID"].ToString(), row["cBill"].ToString(), row["cRemark3"].ToString() });
                Assert.Equal(1.0, Convert.ToDouble(row["nAmount"]));
                Assert.Equal(5, Convert.ToInt32(row["nChannel"]));
                Assert.Equal("USB", row["nPort"].ToString());
                Assert.Equal("2024-05-06 07:08:09", row["cOPTime"].ToString());
                // Not saved to the business database (this version never does), so not flagged as saved.
                Assert.Equal("N", row["bUseFlag"].ToString());

                ListView list = Field<ListView>(form, "listView2");
                Assert.Equal(1, list.Items.Count);
                Assert.Equal("ZC0001", list.Items[0].SubItems[3].Text);
                Assert.StartsWith(BRATENO.Properties.Resources.rsSaveLocal, list.Items[0].SubItems[8].Text);
            }
            Query("delete from ScanInfo");
        }

        [Fact]
        public void AssetRecordWhoseLengthByteDisagreesIsRefused()
        {
            byte[] record = AssetRecord(4, 2, 8, "ZC0002", "SN002", "", 100);
            record[1]++;
            byte[] ack = new byte[4];
            string barcode = "", selfID = "", bill = "", time = "";
            double qty = 0;
            int type = 0, channel = 0;
            uint serial = 0;
            Assert.False(new ClsASSETRealTimeControl().AnalyseData(record, record.Length, true, ack, ref barcode, ref selfID, ref bill, ref qty,
                ref type, ref channel, ref serial, ref time));
            Assert.Equal(new[] { "", "" }, new[] { barcode, selfID });
            // The answer for the terminal is filled in all the same.
            Assert.Equal(Hex("FD FA 04 01"), ack);
        }

        // ---- frmASSETMain: asset list import and the terminal's file ----

        [Fact]
        public void AssetListIsImportedAndWrittenToTheTerminalFile()
        {
            string dir = TempDir();
            string xls = Workbook(dir,
                new[] { "SN", "code", "name", "model", "qty", "department", "user", "bought", "issued", "state" },
                new[] { "SN001", "ZC0001", "Laptop", "T480", "1", "IT", "Wang", "2023-01-05", "2023-02-01", "ok" });

            // tsmiDownloadLocal_Click (ASSETTWO): clear the list, import the sheet.
            ClsASSETFileOPControl fileControl = new ClsASSETFileOPControl();
            fileControl.DeleteData("GOODS");
            Assert.True(fileControl.ImportExcel("GOODS", xls, true));
            DataTable goods = Query("select cgoodsID, cbarcode, cgoodsname, cspec, cunits, cstock, corigin, cBatch, cExpireDate, cProductDate, famount from GOODS");
            Assert.Equal(1, goods.Rows.Count);
            // The purchase date goes into both cunits and cExpireDate, the issue date into cProductDate.
            Assert.Equal(new[] { "SN001", "ZC0001", "Laptop", "T480", "2023-01-05", "IT", "Wang", "ok", "2023-01-05", "2023-02-01", "1" },
                goods.Rows[0].ItemArray.Select(v => v.ToString()).ToArray());

            // DownloadGoods: the window's ClsASSETRealTimeControl builds GOODS.DLF and GOODS.IDX in ssFileSendDir.
            string sendDir = Path.Combine(dir, "send");
            int count = new ClsASSETRealTimeControl().getGoodsFileIndex(sendDir, sendDir + "\\GOODS.DLF", sendDir + "\\GOODS.IDX");
            Assert.Equal(1, count);
            // [0x80^(no.+1)][barcode+1][name+1][model+1][state+1][cunits+1][cProductDate+1][cExpireDate+1]
            // [offset of the barcode's first record], in price, out price and quantity x100, then the strings.
            Assert.Equal(Concat(
                Hex("86 07 07 05 03 0B 0B 0B 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 64"),
                Encoding.ASCII.GetBytes("ZC0001\0SN001\0Laptop\0T480\0ok\02023-01-05\02023-02-01\02023-01-05\0")),
                File.ReadAllBytes(Path.Combine(sendDir, "GOODS.DLF")));
            Assert.Equal(Concat(Hex("C6 01"), Encoding.ASCII.GetBytes("SN001\0"), Hex("00 00 00 00")),
                File.ReadAllBytes(Path.Combine(sendDir, "GOODS.IDX")));
            Query("delete from GOODS");
        }

        private static string[] GoodsRow(params string[] columns)
        {
            DataTable goods = Query("select " + string.Join(", ", columns) + " from GOODS");
            Assert.Equal(1, goods.Rows.Count);
            return goods.Rows[0].ItemArray.Select(v => v.ToString()).ToArray();
        }

        [Fact]
        public void AssetListLayoutsOfTheOtherAssetEditions()
        {
            string dir = TempDir();
            string[] columns = { "cgoodsID", "cbarcode", "cgoodsname", "cspec", "cunits", "cstock", "corigin", "cBatch", "cvender", "cProductDate", "cExpireDate", "famount", "foutprice_1", "cremark" };

            // ASSET3/ASSET4, the layout their query exports (ClsASSET3FileOPControl.ExportExcel): code, department,
            // location, name, user, maker, colour (expiry), spec, unit, quantity, book value, issue date.
            ClsASSET3FileOPControl asset3 = new ClsASSET3FileOPControl();
            asset3.DeleteData("GOODS");
            Assert.True(asset3.ImportExcel("GOODS", Workbook(dir,
                new[] { "code", "department", "location", "name", "user", "maker", "colour", "spec", "unit", "qty", "value", "issued" },
                new[] { "ZC3001", "HR", "R101", "Desk", "Li", "ACME", "grey", "1.2M", "PCS", "2", "250.5", "2023-03-01" }), true));
            Assert.Equal(new[] { "", "ZC3001", "Desk", "1.2M", "PCS", "HR", "Li", "R101", "ACME", "2023-03-01", "grey", "2", "250.5", "" },
                GoodsRow(columns));

            // ASSET5: code (also the goods ID), name, spec, unit, department, location, user, supplier, bought,
            // quantity (empty counts as 1), book value, remark.
            ClsASSET5FileOPControl asset5 = new ClsASSET5FileOPControl();
            asset5.DeleteData("GOODS");
            Assert.True(asset5.ImportExcel("GOODS", Workbook(dir,
                new[] { "code", "name", "spec", "unit", "department", "location", "user", "supplier", "bought", "qty", "value", "remark" },
                new[] { "ZC5001", "Chair", "C2", "PCS", "IT", "L01", "Zhao", "ACME", "2022-07-08", "", "80", "new" }), true));
            Assert.Equal(new[] { "ZC5001", "ZC5001", "Chair", "C2", "PCS", "IT", "L01", "Zhao", "ACME", "2022-07-08", "", "1", "80", "new" },
                GoodsRow(columns));
            Query("delete from GOODS");
        }

        [Fact]
        public void StorageLocationsAreImportedAndWrittenToTheTerminalFile()
        {
            string dir = TempDir();
            string xls = Workbook(dir, new[] { "code", "name" }, new[] { "L01", "Store A" }, new[] { "L02", "Store B" });

            // tsmiDownloadLocalVender_Click (ASSET5): the locations go into VENDOR, then into VENDOR.DLF.
            ClsASSET5FileOPControl fileControl = new ClsASSET5FileOPControl();
            fileControl.DeleteData("VENDOR");
            Assert.True(fileControl.ImportExcelBase("VENDOR", xls, true));
            DataTable vendors = Query("select cvendorID, cvendorname from VENDOR order by cvendorID");
            Assert.Equal(new[] { "L01", "Store A", "L02", "Store B" },
                vendors.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray).Select(v => v.ToString()).ToArray());

            string sendDir = Path.Combine(dir, "send");
            string file = sendDir + "\\VENDOR.DLF";
            Assert.Equal(2, new Cls787DataQueryControl().get_BaseFile(0x9D, "VENDOR", true, sendDir, file));
            // 99 99 99 9D [count], one 8-byte entry per location ([offset] 9D [mnemonic, code, name lengths]),
            // then mnemonic (the name's initials), code and name.
            Assert.Equal(Concat(
                Hex("99 99 99 9D 00 00 00 02 00 00 00 18 9D 06 03 07 00 00 00 28 9D 06 03 07"),
                Encoding.ASCII.GetBytes("STOREAL01Store ASTOREBL02Store B")), File.ReadAllBytes(Path.Combine(sendDir, "VENDOR.DLF")));
            Query("delete from VENDOR");
        }

        // ---- frmASSETMain: asset query ----

        [Fact]
        public void AssetQueryListsScannedAssetsWithTheirDetailsAndTheMissingOnes()
        {
            Query("delete from ScanInfo");
            Query("delete from GOODS");
            Query("insert into GOODS (cID, cgoodsID, cbarcode, cgoodsname, cspec, cunits, cstock, corigin, cBatch, famount) values " +
                  "('', 'SN001', 'ZC0001', 'Laptop', 'T480', '2023-01-05', 'IT', 'Wang', 'ok', 1), " +
                  "('', 'SN002', 'ZC0002', 'Desk', 'D1', '2022-06-01', 'HR', 'Li', 'ok', 2)");
            Entity.STK.ClsScanInfo scan = new Entity.STK.ClsScanInfo();
            scan.nOrginType = 2;
            scan.cBarcode = "ZC0001";
            scan.cSelfID = "SN001";
            scan.nAmount = 1;
            ClsASSETScanDataControl.update(scan);
            Assert.Equal(0, ClsASSETScanDataControl.insertScanInfo(scan));

            // tsBtnQuery_Click of the default edition opens frmASSETQuery; its Query button fills the grid.
            using (new GlobalState())
            using (frmASSETQuery form = new frmASSETQuery())
            {
                ClsGlobal.isLocalQuery = true;
                Call(form, "frmASSETQuery_Load", form, EventArgs.Empty);
                Call(form, "tsBtnQuery_Click", form, EventArgs.Empty);

                DataTable data = Field<DataTable>(form, "dtData");
                Assert.Equal(new[] { "ZC0001", "ZC0002" }, data.Rows.Cast<DataRow>().Select(r => r["Barcode"].ToString()).ToArray());
                // The scanned asset, completed from the list: name, department, user.
                DataRow scanned = data.Rows[0];
                Assert.Equal(new[] { "2", "Laptop", "IT", "Wang" },
                    new[] { scanned["OrginType"].ToString(), scanned["goodsname"].ToString(), scanned["Stock"].ToString(), scanned["Address"].ToString() });
                // The asset not found by the count.
                Assert.Equal(new[] { "-1", "Desk", "HR" },
                    new[] { data.Rows[1]["OrginType"].ToString(), data.Rows[1]["goodsname"].ToString(), data.Rows[1]["Stock"].ToString() });
                Assert.Equal("2", Field<ToolStripStatusLabel>(form, "toolStripStatusLabel2").Text);
            }
            Query("delete from ScanInfo");
            Query("delete from GOODS");
        }

        // ---- FrmCYMain: upload saved locally and written to the export files ----

        /// <summary>
        /// A USB record as listener2 hands it to FrmCYMain.receivedata:
        /// 01 [len] 03 [terminal] [type] [barcode len] [self ID len] [lot len] [bill len] [machine len] [flags]
        /// [serial hi lo] [BCD time] [price x100] [qty x100], then barcode, self ID, lot, bill and machine.
        /// </summary>
        private static byte[] UsbRecord(byte type, byte serial, string barcode, string selfID, string bill, int qtyX100)
        {
            byte[] b = Encoding.ASCII.GetBytes(barcode), s = Encoding.ASCII.GetBytes(selfID), l = Encoding.ASCII.GetBytes(bill);
            byte[] head = { 0x01, (byte)(27 + b.Length + s.Length + l.Length), 0x03, 0x01, type, (byte)b.Length, (byte)s.Length, 0, (byte)l.Length, 0, 0,
                0x00, serial, 0x24, 0x05, 0x06, 0x07, 0x08, 0x09, 0, 0, 0, 0,
                (byte)(qtyX100 >> 24), (byte)(qtyX100 >> 16), (byte)(qtyX100 >> 8), (byte)qtyX100 };
            return Concat(head, b, s, l);
        }

        private static string[] Lines(string dir, string file)
        {
            return File.ReadAllLines(Path.Combine(dir, file));
        }

        [Fact]
        public void CyWindowSavesTheUploadAndWritesTheExportFiles()
        {
            Query("delete from ScanInfo");
            string saveDir = TempDir();
            using (new GlobalState())
            using (FrmCYMain form = new FrmCYMain())
            {
                Call(form, "FrmCYMain_Load", form, EventArgs.Empty);
                ClsGlobal.isLocalBackup = true;
                ClsGlobal.isBarcodeRepeat = true;
                ClsGlobal.defaultNumber = 0;
                ClsGlobal.defaultStatisticalType = 0;
                ClsParameterControl.isBarcodenum = false;
                ClsParameterControl.isSelfIDBarnum = false;
                ClsGlobal.ssFileSaveDir = saveDir;

                // What the upload loop hands over: goods in, two counts, one without a self ID.
                foreach (byte[] record in new[]
                {
                    UsbRecord(0, 1, "6901234567892", "A001", "PD001", 200),
                    UsbRecord(2, 2, "6901234567892", "A001", "", 300),
                    UsbRecord(2, 3, "12345678", "", "", 100)
                })
                {
                    Call(form, "receivedata", record, record.Length);
                }
                DataTable rows = Query("select nOrginType, cBarcode, nPort, bUseFlag from ScanInfo order by ID");
                Assert.Equal(3, rows.Rows.Count);
                Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Equal("USB", r["nPort"].ToString()));
                Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Equal("N", r["bUseFlag"].ToString()));

                // tsbtnReceiveUSB_Click then writes the text files: self ID (else the barcode), quantity.
                Assert.True(new ClsCYFileOPControl().ExportFile(false));
                Assert.Equal(new[] { "A001,2" }, Lines(saveDir, "in.txt"));
                Assert.Equal(new[] { "A001,3", "12345678,1" }, Lines(saveDir, "check.txt"));
                Assert.False(File.Exists(Path.Combine(saveDir, "out.txt")));

                // Exported rows are flagged, and the next export deletes them and writes nothing again.
                Assert.Equal(3, Query("select ID from ScanInfo where bUseFlag='Y'").Rows.Count);
                File.Delete(Path.Combine(saveDir, "in.txt"));
                Assert.True(new ClsCYFileOPControl().ExportFile(false));
                Assert.Equal(0, Query("select ID from ScanInfo").Rows.Count);
                Assert.False(File.Exists(Path.Combine(saveDir, "in.txt")));
            }
        }

        [Fact]
        public void CyExportLayoutsFollowTheSettings()
        {
            string saveDir = TempDir();
            using (new GlobalState())
            {
                ClsGlobal.ssFileSaveDir = saveDir;
                ClsScanDataControl control = new ClsScanDataControl();
                Action<string, string, string, double> scan = (bill, selfID, barcode, qty) =>
                {
                    Entity.STK.ClsScanInfo info = new Entity.STK.ClsScanInfo();
                    info.nOrginType = 2;
                    info.cBill = bill;
                    info.cSelfID = selfID;
                    info.cBarcode = barcode;
                    info.nAmount = qty;
                    control.update(info);
                    info.bUseFlag = "N";
                    ClsGlobal.isBarcodeRepeat = true;
                    Assert.Equal(0, control.insertScanInfo(info));
                };
                Func<bool, bool, int, bool, string[]> export = (barcodeNum, selfIDBarNum, statisticalType, isBill) =>
                {
                    Query("delete from ScanInfo");
                    scan("B1", "S1", "X1", 3);
                    scan("B1", "S1", "X1", 2);
                    scan("B2", "S2", "X2", 1.6);
                    ClsParameterControl.isBarcodenum = barcodeNum;
                    ClsParameterControl.isSelfIDBarnum = selfIDBarNum;
                    ClsGlobal.defaultStatisticalType = statisticalType;
                    File.Delete(Path.Combine(saveDir, "check.txt"));
                    Assert.True(new ClsCYFileOPControl().ExportFile(isBill));
                    return Lines(saveDir, "check.txt");
                };

                // Detail (type 0): one line per scan; the quantity is rounded to a whole number.
                Assert.Equal(new[] { "S1,3", "S1,2", "S2,2" }, export(false, false, 0, false));
                // Summary: summed per bill, self ID and barcode; with the bill first when asked (frmMain1 asks).
                Assert.Equal(new[] { "B1,S1,5", "B2,S2,2" }, export(false, false, 1, true));
                Assert.Equal(new[] { "X1,5", "X2,2" }, export(true, false, 1, false));
                // Bill, self ID, barcode: always summed.
                Assert.Equal(new[] { "B1,S1,X1,5", "B2,S2,X2,2" }, export(false, true, 0, false));
            }
            Query("delete from ScanInfo");
        }
    }
}
