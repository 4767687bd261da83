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
        public void AccessIIfIsNullQueryRunsOnLocalDatabase()
        {
            // The goods/count difference query of ClsDataOPControl (IIf, IsNull, a saved view).
            ClsGlobal.objTempDataConnect.DataExecute(
                "insert into GOODS (cgoodsID, cbarcode, cgoodsname, famount) values ('IIF1', '990001', 'iif', 10)");
            DataTable table = ClsGlobal.objTempDataConnect.DataQuery(
                new ClsDataOPControl().getDatasinfoSQL("GOODS") + " where g.cgoodsID = 'IIF1'");
            Assert.Equal(0.0, System.Convert.ToDouble(table.Rows[0]["pdqty"]));
            Assert.Equal(10.0, System.Convert.ToDouble(table.Rows[0]["diffqty"]));
        }
    }
}
