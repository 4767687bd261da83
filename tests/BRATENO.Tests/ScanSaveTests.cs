using System;
using System.Data;
using System.IO;
using Control.STK;
using DBAccess.EAI;
using Entity.STK;
using Mono.Data.Sqlite;
using Xunit;

namespace BRATENO.Tests
{
    public class ScanSaveTests
    {
        public ScanSaveTests()
        {
            TestEnv.Init();
        }

        private static ClsScanInfo NewScan(string barcode)
        {
            ClsScanInfo scan = new ClsScanInfo();
            scan.nOrginType = 2;
            scan.cBarcode = barcode;
            scan.nAmount = 3;
            scan.nChannel = 1;
            scan.dtReceive = new DateTime(2026, 12, 1, 10, 0, 0);
            return scan;
        }

        [Fact]
        public void ScanFilledFromSettingsIsSavedOnceUnlessRepeatsAllowed()
        {
            ClsScanDataControl control = new ClsScanDataControl();
            ClsScanInfo scan = NewScan("6901234567890");
            control.update(scan);
            Assert.Equal(BRATENO.Properties.CommResource.rsTakeStockName, scan.nType);
            Assert.Equal(BRATENO.Properties.Settings.Default.ssTSBillType, scan.nSubType);

            bool repeat = ClsGlobal.isBarcodeRepeat;
            try
            {
                ClsGlobal.isBarcodeRepeat = false;
                Assert.Equal(0, control.insertScanInfo(scan));
                Assert.Equal(1, control.insertScanInfo(scan));
                ClsGlobal.isBarcodeRepeat = true;
                Assert.Equal(0, control.insertScanInfo(scan));
            }
            finally
            {
                ClsGlobal.isBarcodeRepeat = repeat;
            }
            DataTable rows = ClsGlobal.objTempDataConnect.DataQuery(
                "select nType, nAmount, dtReceive from ScanInfo where cBarcode='6901234567890'");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("2026-12-01 10:00:00", rows.Rows[0]["dtReceive"].ToString());
        }

        [Fact]
        public void ScanIsInsertedIntoBusinessDatabaseThroughOdbc()
        {
            string file = Path.Combine(ClsGlobal.xmlConfigPath, "business.db3");
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "businessdb.sql"));
                cmd.ExecuteNonQuery();
            }
            string dbType = ClsGlobal.DBType;
            try
            {
                ClsGlobal.DBType = "ODBC";
                ClsParameterControl.SaveConnection("Driver=SQLite3;Database=" + file);
                ClsGlobal.objDataConnect = new ClsODBCDataConnect();
                ClsGlobal.objDataConnect.OpenConnection();

                ClsScanDataControl control = new ClsScanDataControl();
                ClsScanInfo scan = NewScan("4006381333931");
                control.update(scan);
                Assert.Equal(0, control.insertDB(scan));

                DataSet saved = ClsGlobal.objDataConnect.DataQuery("select Barcode, Amount from STK_ScanData");
                Assert.Equal("4006381333931", saved.Tables[0].Rows[0]["Barcode"].ToString());
                Assert.Equal(3.0, Convert.ToDouble(saved.Tables[0].Rows[0]["Amount"]));
            }
            finally
            {
                ClsGlobal.DBType = dbType;
            }
        }
    }
}
