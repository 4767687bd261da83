/*
 * Wraps a single DbConnection to the business database. Constructors resolve a connection string,
 * either passed in or read from appSettings and decrypted with ClsEncryption.Decrypt, and try to
 * open it at once, logging rather than throwing on failure. Every public member takes the same
 * lock, calls EnsureOpen to create or reopen the connection, and builds commands that join
 * objTransaction whenever one is open. DataQuery passes each result set to
 * ClsCommon.ReadDataTable; DataExecute and CallSQLSP run non-query commands. A transaction runs
 * BeginTrans, then DataExecute or DataQuery calls, then CommitTrans or RollBackTrans; reopening
 * the connection drops the transaction reference.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Text;
using Boundary.BRATANIA;

namespace DBAccess.EAI
{
    /// <summary>
    /// 用户业务数据库（软件数据库）的连接类，ClsGlobal.objDataConnect 的类型。
    /// 连接串保存在配置文件 appSettings 的 "connectionstring" 中（ClsEncryption 加密）。
    /// 所有数据库操作经 System.Data.Common 的 DbConnection 进行，连接由虚方法 CreateConnection 建立：
    /// 本类按 OLE DB 连接串建立 OleDbConnection（ClsGlobal.DBType 为 "ODBC" 时建立 OdbcConnection），
    /// 派生类 ClsODBCDataConnect 总是经 System.Data.Odbc 连接。
    /// 同一对象的调用经一把锁按顺序执行；BeginTrans 之后 DataExecute、DataQuery 都在该事务内执行。
    /// </summary>
    public class ClsDataConnect
    {
        /// <summary>
        /// 配置文件中保存连接串的键名。
        /// </summary>
        public const string CONNECTIONSTRINGNAME = "connectionstring";

        /// <summary>
        /// ClsGlobal.DBType 取此值时经 ODBC 连接。
        /// </summary>
        public const string DBTYPEODBC = "ODBC";

        /// <summary>
        /// 存储过程执行失败时 CallSQLSP 的返回值。
        /// </summary>
        public const string SPERROR = "ERROR";

        // Mono 适配：Mono 没有 OLE DB（各 OleDb 构造函数抛出异常，且对象的终结器会终止进程），
        // 在 Mono 下不建立 OleDbConnection。
        private static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// 当前连接（未建立时为 null）。
        /// </summary>
        protected DbConnection objConnection;

        /// <summary>
        /// BeginTrans 开始、尚未提交或回滚的事务。
        /// </summary>
        protected DbTransaction objTransaction;

        /// <summary>
        /// 当前使用的连接串。
        /// </summary>
        protected string strConnectionString = string.Empty;

        /// <summary>
        /// One lock guards the connection and transaction fields, so calls on one instance run one
        /// at a time even from several threads.
        /// </summary>
        private readonly object objLock = new object();

        #region 构造

        /// <summary>
        /// 读取配置中保存的连接串并打开连接。
        /// </summary>
        public ClsDataConnect()
            : this(CONNECTIONSTRINGNAME)
        {
        }

        /// <summary>
        /// “设置数据库连接”按钮的调用：isSetting 为 true 时先打开连接设置窗口 FrmDBConnect（确定时加密保存连接串），
        /// 然后读取配置中保存的连接串并打开连接。
        /// </summary>
        /// <param name="isSetting">是否为设置连接的调用</param>
        public ClsDataConnect(bool isSetting)
            : this(ShowConnectionSetting(isSetting))
        {
        }

        /// <summary>
        /// Runs inside the constructor chain before the connection string is read, so a value saved
        /// in the dialog is used by this same construction. It always returns the key name.
        /// </summary>
        private static string ShowConnectionSetting(bool isSetting)
        {
            if (isSetting)
            {
                using (FrmDBConnect frmDBConnect = new FrmDBConnect())
                {
                    // The dialog result is not checked; the stored configuration is read either
                    // way.
                    frmDBConnect.ShowDialog();
                }
            }
            return CONNECTIONSTRINGNAME;
        }

        /// <summary>
        /// 按连接串或配置键名连接：参数含 "=" 时是连接串本身，否则是 appSettings 中保存加密连接串的键名。
        /// </summary>
        /// <param name="connection">连接串或配置键名</param>
        public ClsDataConnect(string connection)
        {
            connection = connection ?? string.Empty;
            // Any '=' marks a connection string: "DSN=x;UID=y" is used directly, while
            // "connectionstring" is looked up as an appSettings key.
            if (connection.IndexOf('=') >= 0)
            {
                strConnectionString = connection;
            }
            else
            {
                strConnectionString = ReadConnectionString(connection);
            }
            // Open failures are only logged here, so a new instance may be unconnected; opstate
            // shows whether it is connected.
            OpenConnection();
        }

        /// <summary>
        /// 使用调用方已建立的 OLE DB 连接（连接对象由调用方创建，本类不创建 OLE DB 对象）。
        /// </summary>
        /// <param name="connection">OLE DB 连接</param>
        public ClsDataConnect(OleDbConnection connection)
        {
            // With a null argument the string stays empty, so OpenConnection logs the "no
            // connection set" error.
            if (connection != null)
            {
                objConnection = connection;
                strConnectionString = connection.ConnectionString ?? string.Empty;
            }
            OpenConnection();
        }

        #endregion 构造

        #region 连接串

        /// <summary>
        /// 配置中保存的连接串（已解密）；没有时为空字符串。
        /// </summary>
        public static string GetConnection()
        {
            // Both accessors read the same key and return the same value.
            return ReadConnectionString(CONNECTIONSTRINGNAME);
        }

        /// <summary>
        /// 配置中保存的连接串（已解密）；没有时为空字符串。
        /// </summary>
        public static string getConnectionstring()
        {
            return ReadConnectionString(CONNECTIONSTRINGNAME);
        }

        private static string ReadConnectionString(string key)
        {
            // A null or empty key returns "" without touching the configuration.
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            try
            {
                // 连接设置窗口保存后重新读取，取到的是最新值。
                ConfigurationManager.RefreshSection("appSettings");
                string stored = ConfigurationManager.AppSettings[key];
                if (string.IsNullOrEmpty(stored))
                {
                    return string.Empty;
                }
                // Decrypt returns "" for text it cannot decrypt, so a corrupt stored value behaves
                // like a missing one.
                return ClsEncryption.Decrypt(stored) ?? string.Empty;
            }
            catch (Exception ex)
            {
                // On configuration errors the empty result makes EnsureOpen fail later with its
                // "no connection set" error.
                ClsFormInfo.LogError(ex);
                return string.Empty;
            }
        }

        #endregion 连接串

        #region 连接

        /// <summary>
        /// 连接是否已打开。
        /// </summary>
        public bool opstate
        {
            get
            {
                lock (objLock)
                {
                    return objConnection != null && objConnection.State == ConnectionState.Open;
                }
            }
        }

        /// <summary>
        /// 连接未打开时打开连接（可反复调用）；失败时记录日志。
        /// </summary>
        public void OpenConnection()
        {
            lock (objLock)
            {
                try
                {
                    // Safe to call repeatedly: EnsureOpen does nothing when the connection is
                    // already open.
                    EnsureOpen();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
            }
        }

        /// <summary>
        /// 改用新的连接串：关闭原连接，按新连接串打开。
        /// </summary>
        /// <param name="connection">新的连接串</param>
        public void XMLDataConnect(string connection)
        {
            lock (objLock)
            {
                // Closing first rolls back any open transaction, so its pending work is lost.
                CloseConnection();
                strConnectionString = connection ?? string.Empty;
                try
                {
                    // If Open fails, the newly created connection stays in objConnection, and the
                    // next EnsureOpen retries Open on it.
                    EnsureOpen();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
            }
        }

        /// <summary>
        /// 按连接串建立（未打开的）连接。本类建立 OLE DB 连接，ClsGlobal.DBType 为 "ODBC" 时建立 ODBC 连接。
        /// </summary>
        /// <param name="connectionString">连接串</param>
        protected virtual DbConnection CreateConnection(string connectionString)
        {
            // string.Equals is ordinal and case-sensitive, so "odbc" does not match and an OLE DB
            // connection is created.
            if (string.Equals(ClsGlobal.DBType, DBTYPEODBC))
            {
                return new OdbcConnection(connectionString);
            }
            // Throwing before any OleDbConnection exists means no OLE DB object is ever created on
            // Mono.
            if (isMono)
            {
                throw new NotSupportedException("OLE DB 在 Mono 下不可用：请把数据库类型设为 ODBC，并保存 ODBC 连接串。");
            }
            return new OleDbConnection(connectionString);
        }

        /// <summary>
        /// 确保连接已打开；失败时抛出异常。须在锁内调用。
        /// </summary>
        private void EnsureOpen()
        {
            // The connection object is created lazily and kept until CloseConnection sets it to
            // null.
            if (objConnection == null)
            {
                // A whitespace-only string counts as unset.
                if (strConnectionString.Trim().Length == 0)
                {
                    throw new InvalidOperationException("没有设置数据库连接。");
                }
                objConnection = CreateConnection(strConnectionString);
            }
            if (objConnection.State == ConnectionState.Broken)
            {
                // A Broken connection is closed first so that Open can be called again.
                objConnection.Close();
            }
            if (objConnection.State != ConnectionState.Open)
            {
                // A transaction from the previous connection cannot continue after the reconnect.
                // Clearing it means later commands run outside any transaction, and CommitTrans
                // then does nothing.
                objTransaction = null;
                objConnection.Open();
            }
        }

        private void CloseConnection()
        {
            // The transaction is rolled back before the connection closes, so uncommitted work is
            // discarded rather than left pending.
            if (objTransaction != null)
            {
                try
                {
                    objTransaction.Rollback();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
                objTransaction = null;
            }
            if (objConnection != null)
            {
                try
                {
                    objConnection.Close();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
                objConnection = null;
            }
        }

        /// <summary>
        /// 建立命令（在当前事务中）；values 按顺序作为语句中 ? 的参数（null 为 NULL）。
        /// </summary>
        private DbCommand CreateCommand(string sql, params object[] values)
        {
            // objConnection must already exist, so every caller runs EnsureOpen first.
            DbCommand command = objConnection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = objTransaction;
            // Parameters are unnamed and positional: for "select * from t where a=? and b=?" with
            // values 1 and "x", a gets 1 and b gets "x". A null array means no parameters.
            foreach (object value in values ?? new object[0])
            {
                DbParameter parameter = command.CreateParameter();
                parameter.Value = value ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        #endregion 连接

        #region 查询与更新

        /// <summary>
        /// 执行查询，结果表依次为 Table、Table1…；出错时记录日志并返回 null。
        /// </summary>
        public DataSet DataQuery(string sql)
        {
            // Passes an empty array, not null, so the command gets no parameters.
            return DataQuery(sql, new object[0]);
        }

        /// <summary>
        /// 执行带参数的查询：语句中的 ? 依次取 values 的值（OLE DB 与 ODBC 都按位置传参）。
        /// 结果表依次为 Table、Table1…；出错时记录日志并返回 null。
        /// </summary>
        public DataSet DataQuery(string sql, params object[] values)
        {
            lock (objLock)
            {
                try
                {
                    EnsureOpen();
                    using (DbCommand command = CreateCommand(sql, values))
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        DataSet dataSet = new DataSet();
                        // The do-while reads the first result set and every following one. Sets
                        // with no columns, such as those from update statements in a batch, are
                        // skipped without using up a table name.
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                // The suffix equals the number of tables already added: Table,
                                // Table1, Table2.
                                string tableName = dataSet.Tables.Count == 0 ? "Table" : "Table" + dataSet.Tables.Count;
                                dataSet.Tables.Add(ClsCommon.ReadDataTable(reader, tableName));
                            }
                        }
                        while (reader.NextResult());
                        return dataSet;
                    }
                }
                catch (Exception ex)
                {
                    // Returning null rather than an empty DataSet lets callers tell failure from
                    // an empty result. The SQL text is logged after the exception.
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(sql);
                    return null;
                }
            }
        }

        /// <summary>
        /// 执行更新语句：影响至少一行时返回 true；没有影响任何行时返回 false。
        /// 出错时记录日志：不在事务中时返回 false；在 BeginTrans 开始的事务中时抛出异常，由调用方回滚整个事务。
        /// </summary>
        public bool DataExecute(string sql)
        {
            lock (objLock)
            {
                try
                {
                    EnsureOpen();
                    using (DbCommand command = CreateCommand(sql))
                    {
                        // An update that matches no rows returns false, as a failure outside a
                        // transaction does.
                        return command.ExecuteNonQuery() > 0;
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(sql);
                    if (objTransaction != null)
                    {
                        // Rethrowing lets a caller inside a transaction know it must roll back;
                        // the same error outside a transaction only yields false.
                        throw;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// 执行存储过程（或其他命令）。参数按顺序传入，输出参数的值执行后写回 prms[i].Value。
        /// 成功时返回空字符串，失败时记录日志并返回 "ERROR"。
        /// </summary>
        /// <param name="name">存储过程名（或命令文本）</param>
        /// <param name="type">命令类型</param>
        /// <param name="prms">参数（任何数据提供程序的参数对象）</param>
        public string CallSQLSP(string name, CommandType type, DbParameter[] prms)
        {
            lock (objLock)
            {
                try
                {
                    EnsureOpen();
                    // A null prms array is treated as no parameters.
                    int count = prms == null ? 0 : prms.Length;
                    using (DbCommand command = objConnection.CreateCommand())
                    {
                        command.Transaction = objTransaction;
                        // Only for ODBC, and only when the name has no '{' yet. For example,
                        // "sp_save" with two parameters becomes "{call sp_save(?,?)}", and with
                        // none it becomes "{call sp_save}".
                        if (type == CommandType.StoredProcedure && objConnection is OdbcConnection && name.IndexOf('{') < 0)
                        {
                            // ODBC 用调用转义语法执行存储过程，参数按位置以 ? 传入。
                            StringBuilder text = new StringBuilder("{call ").Append(name);
                            if (count > 0)
                            {
                                text.Append('(');
                                for (int i = 0; i < count; i++)
                                {
                                    text.Append(i == 0 ? "?" : ",?");
                                }
                                text.Append(')');
                            }
                            command.CommandText = text.Append('}').ToString();
                            command.CommandType = CommandType.Text;
                        }
                        else
                        {
                            command.CommandText = name;
                            command.CommandType = type;
                        }

                        DbParameter[] used = new DbParameter[count];
                        for (int i = 0; i < count; i++)
                        {
                            DbParameter source = prms[i];
                            DbParameter parameter = command.CreateParameter();
                            // A parameter of this command's own provider type is added as is, so
                            // its output value lands directly in the caller's object.
                            if (parameter.GetType() == source.GetType())
                            {
                                parameter = source;
                            }
                            else
                            {
                                // 参数对象属于别的数据提供程序时，按名称、类型、方向、长度和值复制一份。
                                parameter.ParameterName = source.ParameterName;
                                // Only name, DbType, direction, size and value are copied;
                                // precision and scale are not.
                                parameter.DbType = source.DbType;
                                parameter.Direction = source.Direction;
                                parameter.Size = source.Size;
                                parameter.Value = source.Value ?? DBNull.Value;
                            }
                            used[i] = parameter;
                            command.Parameters.Add(parameter);
                        }

                        command.ExecuteNonQuery();

                        for (int i = 0; i < count; i++)
                        {
                            // Only copies write back, and only for non-input directions; a reused
                            // caller object already holds its output value.
                            if (!ReferenceEquals(used[i], prms[i]) && used[i].Direction != ParameterDirection.Input)
                            {
                                prms[i].Value = used[i].Value;
                            }
                        }
                        // Clearing releases the caller's parameter objects from this command, so
                        // they can be added to another command later.
                        command.Parameters.Clear();
                    }
                    // An empty string means success; callers compare against SPERROR.
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(name);
                    return SPERROR;
                }
            }
        }

        #endregion 查询与更新

        #region 事务

        /// <summary>
        /// 开始事务（已在事务中时不再开始）；失败时记录日志并抛出异常。
        /// </summary>
        public void BeginTrans()
        {
            lock (objLock)
            {
                // Calls do not nest: a second BeginTrans returns, and the first CommitTrans
                // commits all of the work.
                if (objTransaction != null)
                {
                    return;
                }
                try
                {
                    EnsureOpen();
                    // EnsureOpen runs first, so the transaction belongs to an open connection.
                    objTransaction = objConnection.BeginTransaction();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// 提交事务；失败时记录日志并抛出异常（事务保留，由调用方 RollBackTrans）。
        /// </summary>
        public void CommitTrans()
        {
            lock (objLock)
            {
                if (objTransaction == null)
                {
                    return;
                }
                try
                {
                    // If Commit throws, objTransaction stays set; until RollBackTrans clears it,
                    // later commands still join it.
                    objTransaction.Commit();
                    objTransaction.Dispose();
                    objTransaction = null;
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// 回滚事务（没有事务时不做任何事）；失败时记录日志。
        /// </summary>
        public void RollBackTrans()
        {
            lock (objLock)
            {
                if (objTransaction == null)
                {
                    return;
                }
                try
                {
                    objTransaction.Rollback();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
                finally
                {
                    // The finally block clears the transaction even when Rollback fails, so the
                    // next BeginTrans can start a new one.
                    objTransaction.Dispose();
                    objTransaction = null;
                }
            }
        }

        #endregion 事务
    }
}
