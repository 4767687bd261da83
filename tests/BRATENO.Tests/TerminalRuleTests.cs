using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;
using DBAccess.EAI;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The rules the terminal links rest on, through the main window's own receive path: repeated record
    /// serials, the quantity carried at the end of a barcode, the paging of long look-up answers, and a
    /// USB job without a terminal in the cradle.
    /// </summary>
    public class TerminalRuleTests
    {
        public TerminalRuleTests()
        {
            TestEnv.Init();
        }

        /// <summary>
        /// A stored scan as the USB cradle uploads it (the serial scan frame shifted down by one byte):
        /// channel, type 2, lengths, record serial, BCD time, price and quantity in hundredths, barcode.
        /// </summary>
        private static byte[] UsbRecord(int channel, int serial, DateTime time, string barcode, double qty)
        {
            byte[] code = Encoding.ASCII.GetBytes(barcode);
            List<byte> record = new List<byte> { 0x01, 0, 0x03, (byte)channel, 0x02, (byte)code.Length, 0, 0, 0, 0, 0 };
            record.Add((byte)(serial >> 8));
            record.Add((byte)serial);
            foreach (int part in new[] { time.Year % 100, time.Month, time.Day, time.Hour, time.Minute, time.Second })
            {
                record.Add((byte)(((part / 10) << 4) | (part % 10)));
            }
            record.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(0)));
            record.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)Math.Round(qty * 100))));
            record.AddRange(code);
            record[1] = (byte)record.Count;
            return record.ToArray();
        }

        private static void Receive(MainWindow window, byte[] record)
        {
            window.Call("receivedata", record, record.Length);
        }

        private static DataTable Saved(string barcodeLike)
        {
            return ClsGlobal.objTempDataConnect.DataQuery(
                "select cBarcode, nAmount from ScanInfo where cBarcode like '" + barcodeLike + "' order by cBarcode, nAmount");
        }

        [Fact]
        public void ARecordIsDroppedOnlyWhenItRepeatsTheLastSerialAndTimeOfItsChannel()
        {
            using (MainWindow window = new MainWindow())
            {
                DateTime first = new DateTime(2024, 5, 6, 7, 8, 9);
                DateTime later = first.AddMinutes(1);

                Receive(window, UsbRecord(4, 5, first, "2000000000127A", 1));
                Receive(window, UsbRecord(4, 5, first, "2000000000127A", 1));   // resent: dropped
                Receive(window, UsbRecord(4, 5, later, "2000000000127B", 1));   // same serial, other time
                Receive(window, UsbRecord(6, 5, later, "2000000000127C", 1));   // same serial and time, other channel
                Receive(window, UsbRecord(4, 6, later, "2000000000127D", 1));
                Receive(window, UsbRecord(4, 5, first, "2000000000127A", 1));   // not the last one of channel 4 any more

                DataTable rows = Saved("2000000000127_");
                List<string> barcodes = new List<string>();
                foreach (DataRow row in rows.Rows)
                {
                    barcodes.Add(row["cBarcode"].ToString());
                }
                Assert.Equal(new[] { "2000000000127A", "2000000000127A", "2000000000127B", "2000000000127C", "2000000000127D" }, barcodes);
            }
        }

        [Fact]
        public void TheEndOfABarcodeIsTheQuantityWhenTheTerminalSendsOne()
        {
            using (MainWindow window = new MainWindow())
            {
                ClsGlobal.defaultNumber = 4;
                DateTime time = new DateTime(2024, 5, 6, 7, 8, 9);

                Receive(window, UsbRecord(8, 1, time, "20000000001340012", 1));
                Receive(window, UsbRecord(8, 2, time, "20000000001410005", 3));   // a quantity was counted: kept
                Receive(window, UsbRecord(8, 3, time, "200000000015800X1", 1));   // no number at the end: kept
                Receive(window, UsbRecord(8, 4, time, "20000000001720012\0\0", 1));   // NUL padding is not part of the tail

                DataTable rows = Saved("2000000000%");
                Dictionary<string, double> amounts = new Dictionary<string, double>();
                foreach (DataRow row in rows.Rows)
                {
                    amounts[row["cBarcode"].ToString()] = Convert.ToDouble(row["nAmount"]);
                }
                Assert.Equal(12.0, amounts["2000000000134"]);
                Assert.Equal(3.0, amounts["20000000001410005"]);
                Assert.Equal(1.0, amounts["200000000015800X1"]);
                Assert.Equal(12.0, amounts["2000000000172"]);
                Assert.False(amounts.ContainsKey("20000000001340012"));
            }
        }

        [Fact]
        public void ALongLookUpAnswerIsSentIn52BytePackagesOnePerRequest()
        {
            using (MainWindow window = new MainWindow())
            {
                ClsGlobal.objTempDataConnect.DataExecute("delete from GOODS where cbarcode='2000000000165'");
                foreach (string code in new[] { "P1", "P2", "P3" })
                {
                    ClsGlobal.objTempDataConnect.DataExecute(
                        "insert into GOODS (cgoodsID, cbarcode, cgoodsname, cspec, cunits, famount, finprice, foutprice_1) "
                        + "values ('" + code + "', '2000000000165', 'PAGEGOODS" + code + "', '330ML', 'CAN', 5, 1, 2)");
                }
                using (SerialStandIn radio = new SerialStandIn("--query 2:9:list:2000000000165"))
                {
                    ClsGlobal.defaultComPort = radio.Port;

                    window.Click("tsbtnOpen_Click");
                    Assert.True(window.PumpUntil(() => radio.Done, 30), string.Join("\n", radio.Log()));
                    window.Click("tsbtnClose_Click");

                    // Three entries of 60 bytes: 180 bytes in packages 1..4 of 4 (flag = total << 4 | number,
                    // 52 bytes each but the last); a request after the last one gets no answer.
                    string answer = radio.Line("\"kind\": \"list\"");
                    Assert.Contains("\"packages\": [65, 66, 67, 68], \"sizes\": [52, 52, 52, 24], \"bytes\": 180", answer);
                    Assert.Contains("\"name\": \"PAGEGOODSP3\"", answer);
                    Assert.Contains("\"after_last\": 0", answer);
                }
            }
        }

        [Fact]
        public void AUsbJobStopsWhenNoTerminalIsInTheCradle()
        {
            using (UsbTerminal terminal = new UsbTerminal())
            using (MainWindow window = new MainWindow())
            {
                terminal.TakeOut();

                window.Click("tsbtnReceiveUSB_Click");

                Assert.Contains(window.Rows(), row => row.Contains(BRATENO.Properties.Resources.rsOpenUSBFail));
                Assert.True(window.Get<System.Windows.Forms.ToolStripButton>("tsbtnReceiveUSB").Enabled);
            }
        }
    }
}
