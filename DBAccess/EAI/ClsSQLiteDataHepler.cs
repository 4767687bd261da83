/*
 * Gives each instance its own SQLite connection to the file named at construction, opened the
 * first time it is used. DataExecute and DataQuery both take the instance lock, get the connection
 * from GetConnection, and run the SQL exactly as given, with no parameters and no rewriting. A
 * failure is logged together with the statement and returned as -1 or null instead of being
 * thrown.
 */
using System;
using System.Data;
using Boundary.BRATANIA;
using Mono.Data.Sqlite;

namespace DBAccess.EAI
{
    /// <summary>
    /// POS 用 SQLite 数据库的访问类（Mono.Data.Sqlite）。
    /// 每个对象一条连接，第一次使用时打开；同一对象的调用按顺序执行。
    /// </summary>
    public class ClsSQLiteDataHepler
    {
        /// <summary>
        /// The lock belongs to each instance, so two instances on the same file are not serialized
        /// against each other; only the busy timeout makes one wait for the other.
        /// </summary>
        private readonly object objLock = new object();
        private readonly string strDBFile;
        /// <summary>
        /// Created once and reopened by GetConnection whenever it is not open.
        /// </summary>
        private SqliteConnection objConnection;

        /// <summary>
        /// 指定 SQLite 数据库文件（文件不存在时由 SQLite 新建）。
        /// </summary>
        /// <param name="dbFile">数据库文件的路径</param>
        public ClsSQLiteDataHepler(string dbFile)
        {
            strDBFile = dbFile;
        }

        /// <summary>
        /// 执行更新语句，返回影响的行数；出错时记录日志并返回 -1。
        /// </summary>
        public int DataExecute(string sql)
        {
            lock (objLock)
            {
                try
                {
                    using (SqliteCommand command = GetConnection().CreateCommand())
                    {
                        command.CommandText = sql;
                        return command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(sql);
                    // -1 means failure only; a statement that touches no rows returns 0.
                    return -1;
                }
            }
        }

        /// <summary>
        /// 执行查询，返回结果表；出错时记录日志并返回 null。
        /// </summary>
        public DataTable DataQuery(string sql)
        {
            lock (objLock)
            {
                try
                {
                    using (SqliteCommand command = GetConnection().CreateCommand())
                    {
                        command.CommandText = sql;
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            // The result is read into a table before the reader and command are
                            // disposed, so no reader outlives the lock.
                            return ClsCommon.ReadDataTable(reader, "Table");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(sql);
                    return null;
                }
            }
        }

        private SqliteConnection GetConnection()
        {
            if (objConnection == null)
            {
                SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
                builder.DataSource = strDBFile;
                objConnection = new SqliteConnection(builder.ConnectionString);
            }
            if (objConnection.State != ConnectionState.Open)
            {
                objConnection.Open();
                using (SqliteCommand command = objConnection.CreateCommand())
                {
                    command.CommandText = "PRAGMA busy_timeout=5000";
                    command.ExecuteNonQuery();
                }
            }
            return objConnection;
        }
    }
}
