using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Boundary.BRATANIA;
using Control.STK;
using DBAccess.EAI;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The Control layer's jobs (issue 3): goods import, scan export, the serial and WiFi frames,
    /// the goods file for a terminal.
    /// </summary>
    public class ControlTests
    {
        public ControlTests()
        {
            TestEnv.Init();
        }

        private static byte[] Hex(string text)
        {
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Convert.ToByte(s, 16)).ToArray();
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        private static string TempFile(string name)
        {
            string dir = Path.Combine(ClsGlobal.xmlConfigPath, "control-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        private static DataRow GoodsRow(string goodsID)
        {
            DataTable rows = ClsGlobal.objTempDataConnect.DataQuery(
                "select * from GOODS where cgoodsID=" + ClsCommon.GetSqlString(goodsID));
            Assert.Equal(1, rows.Rows.Count);
            return rows.Rows[0];
        }

        // ---- 1. goods import (GOODSIN settings, GOODS import columns 1..13) ----

        private static string Import(string fileType, string separator, string file)
        {
            ClsFileFormatControl format = new ClsFileFormatControl();
            string savedType = format.getFileFormatValue("GOODSIN", "FILETYPE");
            string savedSeparator = format.getFileFormatValue("GOODSIN", "SEPARATER");
            try
            {
                format.updateFileFormatValue("GOODSIN", "FILETYPE", fileType);
                format.updateFileFormatValue("GOODSIN", "SEPARATER", separator);
                return new ClsDataControl().importdata("GOODS", file);
            }
            finally
            {
                format.updateFileFormatValue("GOODSIN", "FILETYPE", savedType);
                format.updateFileFormatValue("GOODSIN", "SEPARATER", savedSeparator);
            }
        }

        [Fact]
        public void GoodsFileIsImportedFromCsvFixedTextExcelAndDbf()
        {
            string ok = BRATENO.Properties.CommResource.rsImportSuccess;
            string[] title = { "code", "barcode", "name", "spec", "unit", "qty", "in", "out", "out2", "lot", "made", "expires", "remark" };
            try
            {
                // CSV, comma, title row skipped; a missing number becomes 0.
                string csv = TempFile("goods.csv");
                File.WriteAllLines(csv, new[]
                {
                    string.Join(",", title),
                    "IMPC1,6900000000011,Cola,330ML,CAN,24,1.5,2.5,,L1,2024-01-01,2025-01-01,r"
                }, Encoding.Default);
                Assert.Equal(ok, Import("CSV", ",", csv));
                DataRow row = GoodsRow("IMPC1");
                Assert.Equal("6900000000011", row["cbarcode"].ToString());
                Assert.Equal(24.0, Convert.ToDouble(row["famount"]));
                Assert.Equal(2.5, Convert.ToDouble(row["foutprice_1"]));
                Assert.Equal(0.0, Convert.ToDouble(row["foutprice_2"]));
                Assert.Equal("2025-01-01", row["cExpireDate"].ToString());

                // TXT with fixed-width fields cut by the GOODS nimportLen widths.
                int[] widths = { 20, 20, 40, 20, 10, 12, 12, 12, 12, 20, 10, 10, 40 };
                string[] values = { "IMPT1", "6900000000028", "Tea", "500ML", "BTL", "3", "1", "2", "1.8", "T7", "2024-02-01", "2025-02-01", "" };
                string txt = TempFile("goods.txt");
                File.WriteAllLines(txt, new[]
                {
                    string.Concat(title.Select((t, i) => t.PadRight(widths[i]))),
                    string.Concat(values.Select((v, i) => v.PadRight(widths[i])))
                }, Encoding.Default);
                Assert.Equal(ok, Import("TXT", "Fixed", txt));
                row = GoodsRow("IMPT1");
                Assert.Equal("Tea", row["cgoodsname"].ToString());
                Assert.Equal("BTL", row["cunits"].ToString());
                Assert.Equal(1.8, Convert.ToDouble(row["foutprice_2"]));
                Assert.Equal("T7", row["cBatch"].ToString());

                // xls: numbers as numeric cells, a date cell, the title row skipped.
                string xls = TempFile("goods.xls");
                HSSFWorkbook book = new HSSFWorkbook();
                ISheet sheet = book.CreateSheet("goods");
                IRow head = sheet.CreateRow(0);
                for (int i = 0; i < title.Length; i++)
                {
                    head.CreateCell(i).SetCellValue(title[i]);
                }
                IRow data = sheet.CreateRow(1);
                data.CreateCell(0).SetCellValue("IMPX1");
                data.CreateCell(1).SetCellValue(6900000000035d);
                data.CreateCell(2).SetCellValue("可乐");
                data.CreateCell(5).SetCellValue(12);
                data.CreateCell(6).SetCellValue(0.75);
                ICell made = data.CreateCell(10);
                made.SetCellValue(new DateTime(2024, 3, 1));
                ICellStyle dateStyle = book.CreateCellStyle();
                dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd");
                made.CellStyle = dateStyle;
                using (FileStream fs = File.Create(xls))
                {
                    book.Write(fs);
                }
                Assert.Equal(ok, Import("MS Excel", ",", xls));
                row = GoodsRow("IMPX1");
                Assert.Equal("6900000000035", row["cbarcode"].ToString());
                Assert.Equal("可乐", row["cgoodsname"].ToString());
                Assert.Equal(12.0, Convert.ToDouble(row["famount"]));
                Assert.Equal(0.75, Convert.ToDouble(row["finprice"]));
                Assert.Equal("2024-03-01", row["cProductDate"].ToString());

                // dbf (GB2312 text), field k read as GOODS column with nimportIndex k+1.
                string dbf = TempFile("goods.dbf");
                clsDBFParser writer = new clsDBFParser();
                for (int i = 0; i < title.Length; i++)
                {
                    bool number = i >= 5 && i <= 8;
                    writer.dbf[i].name = title[i];
                    writer.dbf[i].type = number ? DBGlobal.DBTable.COLUMN_TYPE.COL_TYPE_NUMERIC : DBGlobal.DBTable.COLUMN_TYPE.COL_TYPE_CHAR;
                    writer.dbf[i].width = 20;
                    writer.dbf[i].decimals = (byte)(number ? 2 : 0);
                }
                writer.creatdbf(dbf, title.Length, ref writer.dbf);
                writer.opendbf(dbf);
                writer.clear_dbfvalues();
                writer.dbf[0].value = "IMPD1";
                writer.dbf[1].value = "6900000000042";
                writer.dbf[2].value = "矿泉水";
                writer.dbf[5].value = "6";
                writer.dbf[7].value = "3.2";
                writer.dbf[9].value = "D9";
                writer.add_record();
                writer.close();
                Assert.Equal(ok, Import("DBF", ",", dbf));
                row = GoodsRow("IMPD1");
                Assert.Equal("矿泉水", row["cgoodsname"].ToString());
                Assert.Equal(6.0, Convert.ToDouble(row["famount"]));
                Assert.Equal(3.2, Convert.ToDouble(row["foutprice_1"]));
                Assert.Equal(0.0, Convert.ToDouble(row["finprice"]));
                Assert.Equal("D9", row["cBatch"].ToString());
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID like 'IMP%'");
            }
        }

        // ---- 2. scan export (EXPORT columns, EXPORTOUT settings) ----

        [Fact]
        public void ScansAreExportedToExcelTextAndXmlFollowingExportOut()
        {
            const string barcode = "6907777000012";
            ClsGlobal.objTempDataConnect.DataExecute(
                "insert into ScanInfo (nType, nOrginType, cBill, cSelfID, cBarcode, cgoodsname, cspec, cunits, cBatch, " +
                "cProductDate, cExpireDate, nAmount, nPrice, cComrade, cOperator, cStock, cOPTime, cMachineNo, cRemark1) values " +
                "('盘点', 2, 'PD001', 'A001', '" + barcode + "', '可乐', '330ML', '罐', 'L1', '2024-01-01', '2025-01-01', 2, 12.34, " +
                "'C1', 'OP1', 'S1', '2024-05-06 07:08:09', 'M1', 'R1, x')");
            try
            {
                DataTable scans = new ClsScanDataControl().GetQueryData("*", "*", barcode, "*", "*", 1, "*", "*", "*", 0, "*", "*", 0, true, 1, "*");
                Assert.Equal(1, scans.Rows.Count);

                ClsFileFormatControl format = new ClsFileFormatControl();
                bool hasTitle = format.getFileFormatValue("EXPORTOUT", "HASTITLE").Equals("Y");
                char separator = format.getSeparator(format.getFileFormatValue("EXPORTOUT", "SEPARATER"));
                ClsFileOPControl export = new ClsFileOPControl();
                string[] titles = { "类型", "单号", "商品编码", "条码", "品名", "规格", "单位", "批号", "生产日期", "有效期", "数量", "单价", "往来单位", "操作员", "仓库", "扫描时间", "机器号", "备注1" };
                string[] values = { "盘点", "PD001", "A001", barcode, "可乐", "330ML", "罐", "L1", "2024-01-01", "2025-01-01", "2.00", "12.34", "C1", "OP1", "S1", "2024-05-06 07:08:09", "M1", "R1, x" };

                // csv/txt as the query screen writes it (EncodingType.GB2312); a value holding the
                // separator is quoted, numbers get NUMBERDIGIT (2) decimals.
                string csv = TempFile("scans.csv");
                Assert.True(export.ExportText(csv, hasTitle, separator, scans, "EXPORT", EncodingType.GB2312));
                string[] lines = File.ReadAllLines(csv, Encoding.GetEncoding("GB2312"));
                Assert.Equal(2, lines.Length);
                Assert.Equal(string.Join(",", titles), lines[0]);
                Assert.Equal(string.Join(",", values.Take(17)) + ",\"R1, x\"", lines[1]);

                string xls = TempFile("scans.xls");
                Assert.True(export.ExportExcel(xls, hasTitle, scans, "EXPORT"));
                using (FileStream fs = File.OpenRead(xls))
                {
                    ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                    Assert.Equal(titles, sheet.GetRow(0).Cells.Select(c => c.StringCellValue).ToArray());
                    Assert.Equal(values, sheet.GetRow(1).Cells.Select(c => c.StringCellValue).ToArray());
                }

                string xml = TempFile("scans.xml");
                Assert.True(export.ExportXML(xml, scans, "EXPORT"));
                XmlDocument doc = new XmlDocument();
                doc.Load(xml);
                XmlNodeList records = doc.SelectNodes("/ROOT/scaninfo");
                Assert.Equal(1, records.Count);
                Assert.Equal(18, records[0].ChildNodes.Count);
                Assert.Equal(barcode, records[0]["Barcode"].InnerText);
                Assert.Equal("2.00", records[0]["Amount"].InnerText);
                Assert.Equal("R1, x", records[0]["Remark1"].InnerText);
                Assert.Equal("2024-05-06 07:08:09", records[0]["Optime"].InnerText);
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo where cBarcode='" + barcode + "'");
            }
        }

        // ---- 3. serial frames (devices.md §1.3-1.6) ----

        /// <summary>FD FA posID L body checksum(hi, lo): L is the checksum's index, the sum covers bytes 2..L-1.</summary>
        private static byte[] SerialFrame(byte posID, byte[] body)
        {
            byte[] head = { 0xFD, 0xFA, posID, (byte)(4 + body.Length) };
            int sum = head.Skip(2).Sum(b => b) + body.Sum(b => b);
            return Concat(head, body, new[] { (byte)((sum % 65536) / 256), (byte)(sum % 256) });
        }

        [Fact]
        public void SerialScanFrameIsCheckedAndParsed()
        {
            byte[] text = Encoding.ASCII.GetBytes("6901234567892" + "A001" + "L1\t2024-01-01\t2025-01-01\tR2" + "PD001" + "M1");
            byte[] frame = SerialFrame(3, Concat(
                Hex("01 02 0D 04 1B 05 02 00 00 01 24 05 06 07 08 09 00 00 04 D2 00 00 00 C8"), text));

            Assert.Equal(0x41, ClsRealTimeControl.CheckData(frame, frame.Length));
            byte[] bad = (byte[])frame.Clone();
            bad[30] ^= 1;
            Assert.Equal(0xFE, ClsRealTimeControl.CheckData(bad, bad.Length));
            Assert.Equal(0xF5, ClsRealTimeControl.CheckData(frame, frame.Length - 1));

            byte[] ack = new byte[4];
            string barcode = "", lot = "", made = "", expires = "", selfID = "", bill = "", machine = "", time = "", remark2 = "";
            double qty = 0, price = 0;
            int type = 0, channel = 0, start = 0, end = 0;
            uint serial = 0;
            Assert.True(ClsRealTimeControl.AnalyseData2(frame, frame.Length, false, ack, ref barcode, ref lot, ref made, ref expires,
                ref selfID, ref bill, ref qty, ref price, ref type, ref channel, ref serial, ref time, ref machine, ref start, ref end, ref remark2));
            Assert.Equal(Hex("FD FA 03 01"), ack);
            Assert.Equal("6901234567892", barcode);
            Assert.Equal("A001", selfID);
            Assert.Equal(new[] { "L1", "2024-01-01", "2025-01-01", "R2" }, new[] { lot, made, expires, remark2 });
            Assert.Equal("PD001", bill);
            Assert.Equal("M1", machine);
            Assert.Equal(2, type);
            Assert.Equal(3, channel);
            Assert.Equal(1u, serial);
            Assert.Equal("2024-05-06 07:08:09", time);
            Assert.Equal(12.34, price, 6);
            Assert.Equal(2.0, qty, 6);
        }

        [Fact]
        public void SerialGoodsQueryIsAnsweredFromGoods()
        {
            const string barcode = "6901234567892";
            ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cbarcode='" + barcode + "'");
            ClsGlobal.objTempDataConnect.DataExecute(
                "insert into GOODS (cgoodsID, cbarcode, cgoodsname, cspec, cunits, famount, finprice, foutprice_1) " +
                "values ('A001', '" + barcode + "', 'COLA', '330ML', 'CAN', 24, 1.5, 2.5)");
            try
            {
                // Goods info query (type 0x10), serial 7, barcode only: devices.md §1.8.
                byte[] query = Hex("FD FA 01 18 02 10 07 00 0D 00 00 36 39 30 31 32 33 34 35 36 37 38 39 32 02 ED");
                Assert.Equal(0x42, ClsRealTimeControl.CheckData(query, query.Length));

                byte[] reply = new byte[128];
                string code = "", lot = "", selfID = "", start = "", end = "", bill = "";
                int type = 0, dataType = 0, channel = 0, blur = 0;
                uint serial = 0;
                int len = ClsRealTimeControl.AnalyseQueryData3(query, query.Length, reply, ref code, ref lot, ref selfID,
                    ref type, ref dataType, ref channel, ref serial, ref start, ref end, ref bill, ref blur);
                Assert.Equal(4, len);
                Assert.Equal(0x10, type);
                Assert.Equal(7u, serial);
                Assert.Equal(barcode, code);

                ClsDataQueryControl lookup = new ClsDataQueryControl();
                string name = "", spec = "", unit = "";
                double stock = 0, inprice = 0, outprice = 0;
                Assert.Equal(0, lookup.getGoodsInfo(true, code, selfID, lot, ref name, ref spec, ref unit, ref stock, ref inprice, ref outprice));
                len = ClsRealTimeControl.ReturnGoodsInfo(reply, len, name, spec, unit, stock, inprice, outprice);
                Assert.Equal(Hex("FD FA 01 02 0C 04 00 00 00 96 00 00 00 FA 00 00 09 60 43 4F 4C 41 20 07 33 33 30 4D 4C 00 43 41 4E 00"),
                    reply.Take(len).ToArray());

                string missing = "";
                Assert.Equal(-1, lookup.getGoodsInfo(true, "0000000000000", "", "", ref missing, ref spec, ref unit, ref stock, ref inprice, ref outprice));
                Assert.Equal(BRATENO.Properties.Resources.rsQueryNotFind, missing);
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cbarcode='" + barcode + "'");
            }
        }

        // ---- 4. goods file for a terminal ----

        [Fact]
        public void GoodsFileIndexAndLotFileAreWrittenForTheTerminal()
        {
            // The files hold every GOODS row, so the table holds only this test's rows here.
            ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS");
            ClsGlobal.objTempDataConnect.DataExecute(
                "insert into GOODS (cgoodsID, cbarcode, cgoodsname, cspec, cunits, famount, finprice, foutprice_1, foutprice_2, cBatch, cProductDate, cExpireDate) values " +
                "('A001', '6901234567892', 'COLA', '330ML', 'CAN', 12, 1.5, 2.5, 2, 'L2', '2024-02-01', '2025-02-01'), " +
                "('A001', '6901234567892', 'COLA', '330ML', 'CAN', 12, 1.5, 2.5, 2, 'L1', '2024-01-01', '2025-01-01'), " +
                "('B02', '12345678', 'TEA', '500ML', 'BTL', 3, 1, 2, 0, null, null, null)");
            try
            {
                string dlf = TempFile("GOODS.DLF");
                string idx = Path.Combine(Path.GetDirectoryName(dlf), "GOODS.IDX");
                string lotFile = Path.Combine(Path.GetDirectoryName(dlf), "GOODS.LOT");
                Assert.Equal(3, new ClsDataQueryControl().getGoodsFileIndex3(true, dlf, idx, lotFile));

                // One record per goods, shorter barcode first: [0x80^(code+1)][barcode+1][name+1]
                // [spec\tunit+1][record no][offset of the barcode's first record][in][out][out2][stock], all x100.
                Assert.Equal(Concat(
                    Hex("84 09 04 0A 00 00 00 01 00 00 00 00 00 00 00 64 00 00 00 C8 00 00 00 00 00 00 01 2C"),
                    Encoding.ASCII.GetBytes("12345678\0B02\0TEA\0500ML\tBTL\0"),
                    Hex("85 0E 05 0A 00 00 00 02 00 00 00 37 00 00 00 96 00 00 00 FA 00 00 00 C8 00 00 04 B0"),
                    Encoding.ASCII.GetBytes("6901234567892\0A001\0COLA\0330ML\tCAN\0")), File.ReadAllBytes(dlf));

                // Index by code (shorter code first): [0xC0^(code+1)][count] code\0 record offsets.
                Assert.Equal(Concat(
                    Hex("C4 01"), Encoding.ASCII.GetBytes("B02\0"), Hex("00 00 00 00"),
                    Hex("C5 01"), Encoding.ASCII.GetBytes("A001\0"), Hex("00 00 00 37")), File.ReadAllBytes(idx));

                // Lots sorted per record: D0 [text len][record no][offset of the record's first lot][stock x100] lot\tmade\texpires\0.
                Assert.Equal(Concat(
                    Hex("D0 19 00 00 00 02 00 00 00 00 00 00 04 B0"), Encoding.ASCII.GetBytes("L1\t2024-01-01\t2025-01-01\0"),
                    Hex("D0 19 00 00 00 02 00 00 00 00 00 00 04 B0"), Encoding.ASCII.GetBytes("L2\t2024-02-01\t2025-02-01\0")),
                    File.ReadAllBytes(lotFile));
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID in ('A001', 'B02')");
            }
        }

        // ---- 5. WiFi frame check (devices.md §2.2, §2.5) ----

        [Fact]
        public void WifiFrameIsCheckedByLengthAndChecksum()
        {
            byte[] scan = Hex("FD FA 05 01 00 3C 01 01 03 05 01 0D 00 00 05 00 00 02 00 00 00 01 24 05 06 07 08 09 A1 00 " +
                              "00 00 04 D2 00 00 00 C8 36 39 30 31 32 33 34 35 36 37 38 39 32 50 44 30 30 31 4D 31 07 39");
            int length = 0, serial = 0, posID = 0;
            Assert.Equal(0x01, ClsWIFIRealTimeControl.CheckWIFIData(scan, scan.Length, ref length, ref serial, ref posID));
            Assert.Equal(new[] { 60, 1, 5 }, new[] { length, serial, posID });

            byte[] heartbeat = Hex("FD FA 05 03 00 09 60 00 71");
            Assert.Equal(0x60, ClsWIFIRealTimeControl.CheckWIFIData(heartbeat, heartbeat.Length, ref length, ref serial, ref posID));
            Assert.Equal(3, serial);

            byte[] bad = (byte[])scan.Clone();
            bad[40] ^= 1;
            Assert.Equal(254, ClsWIFIRealTimeControl.CheckWIFIData(bad, bad.Length, ref length, ref serial, ref posID));
            Assert.Equal(245, ClsWIFIRealTimeControl.CheckWIFIData(scan, 59, ref length, ref serial, ref posID));
            Assert.Equal(245, ClsWIFIRealTimeControl.CheckWIFIData(Hex("FD FA 05 03 00 09 05 00 16"), 9, ref length, ref serial, ref posID));
        }
    }
}
