/*
 * Tests the Control layer's import, export, frame-check, look-up and terminal-file routines
 * against the shared test database that TestEnv.Init prepares. Each test seeds rows in GOODS or
 * ScanInfo through ClsGlobal.objTempDataConnect, calls the routine, and compares its result, the
 * written text or the exact file bytes with expected values. Cleanup of the seeded rows runs in
 * finally blocks, so a failed assertion still removes them. Byte expectations are built with the
 * Hex and Concat helpers, and every output file goes to its own new folder from TempFile.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Boundary.BRATANIA;
using Control.STK;
using DBAccess.EAI;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The Control layer's rules that no screen test reaches: fixed-width goods import, text export
    /// quoting and decimals, the serial and WiFi frame checks, the not-found look-up, the goods file
    /// for a terminal.
    /// </summary>
    public class ControlTests
    {
        public ControlTests()
        {
            // xUnit creates a new instance for every test, so this setup runs before each one.
            TestEnv.Init();
        }

        /// <summary>
        /// Splits on spaces and parses each token as base 16; "FD  FA" gives {0xFD, 0xFA}, because
        /// RemoveEmptyEntries drops the empty token between the two spaces.
        /// </summary>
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
            // A GUID-named folder per call keeps files of different tests apart; the folders are
            // left in place afterwards.
            string dir = Path.Combine(ClsGlobal.xmlConfigPath, "control-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        private static DataRow GoodsRow(string goodsID)
        {
            DataTable rows = ClsGlobal.objTempDataConnect.DataQuery(
                "select * from GOODS where cgoodsID=" + ClsCommon.GetSqlString(goodsID));
            // Exactly one row is required, so a duplicate code row fails the test here.
            Assert.Equal(1, rows.Rows.Count);
            return rows.Rows[0];
        }

        // ---- 1. goods import (GOODSIN settings, GOODS import columns 1..13) ----

        private static string Import(string fileType, string separator, string file)
        {
            // The GOODSIN settings are shared, so the current FILETYPE and SEPARATER values are
            // read first and written back in finally, even when importdata throws.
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
        public void GoodsFileIsImportedFromFixedWidthText()
        {
            string ok = BRATENO.Properties.CommResource.rsImportSuccess;
            string[] title = { "code", "barcode", "name", "spec", "unit", "qty", "in", "out", "out2", "lot", "made", "expires", "remark" };
            try
            {
                // TXT with fixed-width fields cut by the GOODS nimportLen widths.
                int[] widths = { 20, 20, 40, 20, 10, 12, 12, 12, 12, 20, 10, 10, 40 };
                // Each value is padded to its column width; for example, "IMPT1" becomes 20
                // characters and the empty remark becomes 40 spaces.
                string[] values = { "IMPT1", "6900000000028", "Tea", "500ML", "BTL", "3", "1", "2", "1.8", "T7", "2024-02-01", "2025-02-01", "" };
                string txt = TempFile("goods.txt");
                File.WriteAllLines(txt, new[]
                {
                    string.Concat(title.Select((t, i) => t.PadRight(widths[i]))),
                    string.Concat(values.Select((v, i) => v.PadRight(widths[i])))
                }, Encoding.Default);
                // Success is recognised by the message text, which is compared with the
                // rsImportSuccess resource.
                Assert.Equal(ok, Import("TXT", "Fixed", txt));
                DataRow row = GoodsRow("IMPT1");
                Assert.Equal("Tea", row["cgoodsname"].ToString());
                Assert.Equal("BTL", row["cunits"].ToString());
                // "1.8" is the ninth field, so this checks that columns past the unit land in the
                // right place.
                Assert.Equal(1.8, Convert.ToDouble(row["foutprice_2"]));
                Assert.Equal("T7", row["cBatch"].ToString());
            }
            finally
            {
                // Deletes every code beginning with IMP, not only IMPT1.
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID like 'IMP%'");
            }
        }

        // ---- 2. scan export (EXPORT columns, EXPORTOUT settings) ----

        [Fact]
        public void ScansAreExportedToTextQuotedWithExportOutDecimals()
        {
            const string barcode = "6907777000012";
            // The remark "R1, x" contains a comma so that the quoting path of the export is
            // reached.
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
                // The expected lines below are joined with ",", so the stored EXPORTOUT separator
                // must resolve to a comma.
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
                // The first 17 values are written bare; only the remark, which holds the
                // separator, is wrapped in quotes.
                Assert.Equal(string.Join(",", values.Take(17)) + ",\"R1, x\"", lines[1]);

                // EncodingType.UTF8 writes UTF-8.
                string utf8 = TempFile("scans-utf8.csv");
                Assert.True(export.ExportText(utf8, hasTitle, separator, scans, "EXPORT", EncodingType.UTF8));
                // GetString keeps a leading byte-order mark as the character U+FEFF, so this
                // assertion proves the UTF-8 file was written with a BOM.
                Assert.StartsWith("\uFEFF" + string.Join(",", titles), new UTF8Encoding(false).GetString(File.ReadAllBytes(utf8)));
            }
            finally
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo where cBarcode='" + barcode + "'");
            }
        }

        // ---- 3. serial frames ----

        /// <summary>FD FA posID L body checksum(hi, lo): L is the checksum's index, the sum covers bytes 2..L-1.</summary>
        private static byte[] SerialFrame(byte posID, byte[] body)
        {
            // For posID 3 and this test's 75-byte body, L is 79: the four head bytes take indices
            // 0 to 3, the body takes 4 to 78, and the checksum takes 79 and 80.
            byte[] head = { 0xFD, 0xFA, posID, (byte)(4 + body.Length) };
            // Skip(2) leaves FD FA out of the sum; posID, L and every body byte are added.
            int sum = head.Skip(2).Sum(b => b) + body.Sum(b => b);
            // The high byte is (sum mod 65536) / 256 and the low byte is sum mod 256; a sum of 300
            // gives 01 2C.
            return Concat(head, body, new[] { (byte)((sum % 65536) / 256), (byte)(sum % 256) });
        }

        [Fact]
        public void SerialFrameIsCheckedByChecksumAndLength()
        {
            byte[] text = Encoding.ASCII.GetBytes("6901234567892" + "A001" + "L1\t2024-01-01\t2025-01-01\tR2" + "PD001" + "M1");
            byte[] frame = SerialFrame(3, Concat(
                Hex("01 02 0D 04 1B 05 02 00 00 01 24 05 06 07 08 09 00 00 04 D2 00 00 00 C8"), text));

            // 0x41 means the frame is accepted.
            Assert.Equal(0x41, ClsRealTimeControl.CheckData(frame, frame.Length));
            byte[] bad = (byte[])frame.Clone();
            // Index 30 is the third text byte (4 head + 24 binary body bytes come first); flipping
            // its low bit changes the sum by one, giving 0xFE.
            bad[30] ^= 1;
            Assert.Equal(0xFE, ClsRealTimeControl.CheckData(bad, bad.Length));
            // 80 of the 81 bytes no longer match what L promises, giving 0xF5.
            Assert.Equal(0xF5, ClsRealTimeControl.CheckData(frame, frame.Length - 1));
        }

        [Fact]
        public void GoodsLookUpOfAnUnknownBarcodeAnswersNotFound()
        {
            ClsDataQueryControl lookup = new ClsDataQueryControl();
            string missing = "", spec = "", unit = "";
            double stock = 0, inprice = 0, outprice = 0;
            // -1 means not found, and the name argument receives the rsQueryNotFind text.
            Assert.Equal(-1, lookup.getGoodsInfo(true, "0000000000000", "", "", ref missing, ref spec, ref unit, ref stock, ref inprice, ref outprice));
            Assert.Equal(BRATENO.Properties.Resources.rsQueryNotFind, missing);
        }

        // ---- 4. goods file for a terminal ----

        [Fact]
        public void GoodsFileIndexAndLotFileAreWrittenForTheTerminal()
        {
            // The files hold every GOODS row, so the table holds only this test's rows here.
            ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS");
            // A001 appears twice, with lot L2 inserted before L1, to show the lot file sorts lots;
            // B02 has no lot fields.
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
                // The count is the three GOODS rows, although the DLF holds one record per goods,
                // two here.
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

                // Goods without a stock amount get stock 0, not the amount of the record before them.
                ClsGlobal.objTempDataConnect.DataExecute("update GOODS set famount = null where cgoodsID = 'A001'");
                new ClsDataQueryControl().getGoodsFileIndex3(true, dlf, idx, lotFile);
                // 0x37 is 55, the offset of the A001 record: the B02 record is 28 fixed bytes plus
                // 27 string bytes (9+4+4+10). Offset +24 skips four length bytes and five 4-byte
                // fields, reaching stock.
                Assert.Equal(Hex("00 00 00 00"), File.ReadAllBytes(dlf).Skip(0x37 + 24).Take(4).ToArray());
            }
            finally
            {
                // The delete at the start of the test cleared GOODS, and rows removed there are
                // not restored.
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cgoodsID in ('A001', 'B02')");
            }
        }

        // ---- 5. WiFi frame check ----

        [Fact]
        public void WifiFrameIsCheckedByLengthAndChecksum()
        {
            // Byte 2 is the posID (5), byte 3 the serial (1), and bytes 4 to 5 the big-endian
            // length 0x003C (60), which equals the array length.
            byte[] scan = Hex("FD FA 05 01 00 3C 01 01 03 05 01 0D 00 00 05 00 00 02 00 00 00 01 24 05 06 07 08 09 A1 00 " +
                              "00 00 04 D2 00 00 00 C8 36 39 30 31 32 33 34 35 36 37 38 39 32 50 44 30 30 31 4D 31 07 39");
            int length = 0, serial = 0, posID = 0;
            Assert.Equal(0x01, ClsWIFIRealTimeControl.CheckWIFIData(scan, scan.Length, ref length, ref serial, ref posID));
            Assert.Equal(new[] { 60, 1, 5 }, new[] { length, serial, posID });

            byte[] heartbeat = Hex("FD FA 05 03 00 09 60 00 71");
            // For an accepted frame the result is byte 6; the sum 05+03+00+09+60+00 = 0x71 matches
            // the last two bytes 00 71.
            Assert.Equal(0x60, ClsWIFIRealTimeControl.CheckWIFIData(heartbeat, heartbeat.Length, ref length, ref serial, ref posID));
            // The ref arguments are rewritten by each call, so serial now holds the heartbeat's 3.
            Assert.Equal(3, serial);

            byte[] bad = (byte[])scan.Clone();
            // Index 40 lies in the ASCII barcode, which starts at index 38, so only the checksum
            // disagrees and the result is 254.
            bad[40] ^= 1;
            Assert.Equal(254, ClsWIFIRealTimeControl.CheckWIFIData(bad, bad.Length, ref length, ref serial, ref posID));
            Assert.Equal(245, ClsWIFIRealTimeControl.CheckWIFIData(scan, 59, ref length, ref serial, ref posID));
            // Length 9 and checksum 0x16 (5+3+9+5) both match, yet 05 in byte 6 is refused with
            // the same 245 code as a short frame.
            Assert.Equal(245, ClsWIFIRealTimeControl.CheckWIFIData(Hex("FD FA 05 03 00 09 05 00 16"), 9, ref length, ref serial, ref posID));
        }
    }
}
