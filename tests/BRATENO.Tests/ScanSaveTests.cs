/*
 * Checks that ClsScanDataControl.update fills a scan's type and subtype from the resources and
 * settings, and that insertScanInfo refuses a repeated barcode only while
 * ClsGlobal.isBarcodeRepeat is false. The expected return values are 0 when the scan is stored and
 * 1 when it is refused.
 */
using System;
using System.Data;
using Control.STK;
using DBAccess.EAI;
using Entity.STK;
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

            // The flag is global state shared with other tests, so it is saved here and restored
            // in finally even if an assertion fails.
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
            // Two rows are expected: the first insert and the one made once repeats were allowed.
            Assert.Equal(2, rows.Rows.Count);
            // The receive time must read back in exactly this text form.
            Assert.Equal("2026-12-01 10:00:00", rows.Rows[0]["dtReceive"].ToString());
        }
    }
}
