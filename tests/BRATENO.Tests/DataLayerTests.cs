using System.Configuration;
using System.Data;
using System.Globalization;
using System.Threading;
using Control.STK;
using DBAccess.EAI;
using Xunit;

namespace BRATENO.Tests
{
    public class DataLayerTests
    {
        public DataLayerTests()
        {
            TestEnv.Init();
        }

        [Fact]
        public void SqlLiteralsAreQuotedAndNumbersInvariantWithTrailingSpace()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("'O''Neil'", ClsCommon.GetSqlString("O'Neil"));
                Assert.Equal("1.5 ", ClsCommon.GetSqlString(1.5));
                Assert.Equal("nOrginType=2 and", "nOrginType=" + ClsCommon.GetSqlString(2) + "and");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            string port = ClsParameterControl.defaultComPort;
            try
            {
                ClsParameterControl.defaultComPort = "COM7";
                ClsParameterControl.Savevalues();
                ClsParameterControl.defaultComPort = "COM1";
                ClsParameterControl.Freshvalues();
                ClsParameterControl.FreshGlobalValues();
                Assert.Equal("COM7", ClsParameterControl.defaultComPort);
                Assert.Equal("COM7", ClsGlobal.defaultComPort);
            }
            finally
            {
                ClsParameterControl.defaultComPort = port;
                ClsParameterControl.Savevalues();
            }
        }

        [Fact]
        public void StoredConnectionStringIsEncryptedAndReadBack()
        {
            const string conn = "Driver=SQLite3;Database=/tmp/none.db3";
            ClsParameterControl.SaveConnection(conn);
            Assert.NotEqual(conn, ConfigurationManager.AppSettings["connectionstring"]);
            Assert.Equal(conn, ClsDataConnect.GetConnection());
        }

        [Fact]
        public void AccessSwitchStatementRunsOnLocalDatabase()
        {
            // The EXPORTDB mapping update frmMain1 runs at start for one edition (frmMain1.2.cs).
            string sql = "UPDATE FileFormat SET cDisplayName = switch(cfieldName='TABLENAME','dm_PDJExportData',cfieldname='CONDITION','1=1',True,cDisplayName), cCustField = SWITCH(cfieldName='SubType','FListType',cfieldName='barcode','Stk_BarCode',cfieldName='SelfID','Stk_NoEx',cfieldName='goodsname','Stk_Name',cfieldName='Amount','QTY',cfieldName='Price','Price',cfieldName='Receive','ReceiveTime',cfieldName='Optime','ScanTime',True,'')\r\nWHERE ctype='EXPORT' or ctype='EXPORTDB';";
            Assert.True(ClsGlobal.objTempDataConnect.DataExecute(sql) > 0);
            DataTable table = ClsGlobal.objTempDataConnect.DataQuery(
                "select iif(isnull(cCustField),'-',cCustField) from FileFormat where ctype='EXPORT' and cfieldName='barcode'");
            Assert.Equal("Stk_BarCode", table.Rows[0][0].ToString());
        }
    }
}
