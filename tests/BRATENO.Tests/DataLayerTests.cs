/*
 * Checks that ClsCommon.GetSqlString doubles single quotes inside quoted strings and writes
 * numbers culture-invariantly, followed by one space.
 */
using System.Globalization;
using System.Threading;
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
            // German uses a comma as decimal separator, so "1.5 " shows the culture is ignored.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("'O''Neil'", ClsCommon.GetSqlString("O'Neil"));
                Assert.Equal("1.5 ", ClsCommon.GetSqlString(1.5));
                // The trailing space keeps a number apart from the next SQL keyword.
                Assert.Equal("nOrginType=2 and", "nOrginType=" + ClsCommon.GetSqlString(2) + "and");
            }
            finally
            {
                // Restored so later tests on this thread keep their culture.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
