using System.Data.Common;
using System.Data.Odbc;

namespace DBAccess.EAI
{
    /// <summary>
    /// 经 ODBC（System.Data.Odbc）连接用户业务数据库，ClsGlobal.DBType 为 "ODBC" 时使用。
    /// 连接串与 ClsDataConnect 相同，保存在配置的 "connectionstring" 中，为 ODBC 连接串，
    /// 例如 "Driver=SQLite3;Database=/path/file.db3" 或 "DSN=名称;UID=用户;PWD=密码"。
    /// </summary>
    public class ClsODBCDataConnect : ClsDataConnect
    {
        /// <summary>
        /// 读取配置中保存的连接串并打开连接。
        /// </summary>
        public ClsODBCDataConnect()
            : base()
        {
        }

        /// <summary>
        /// 按 ODBC 连接串或配置键名连接：参数含 "=" 时是连接串本身，否则是 appSettings 中保存加密连接串的键名。
        /// </summary>
        /// <param name="connection">连接串或配置键名</param>
        public ClsODBCDataConnect(string connection)
            : base(connection)
        {
        }

        /// <summary>
        /// 建立 ODBC 连接。
        /// </summary>
        /// <param name="connectionString">ODBC 连接串</param>
        protected override DbConnection CreateConnection(string connectionString)
        {
            return new OdbcConnection(connectionString);
        }
    }
}
