/*
 * Gives the whole process one SQLite connection to the local database and runs Access-style SQL on
 * it. Every public call takes the static lock, gets the connection from GetConnection (which opens
 * it and, when the file is missing, runs the schema script), and builds its command through
 * CreateCommand, where RewriteSql turns isnull( outside quotes into acc_isnull(. Failures are
 * logged and returned as null or -1 rather than thrown. The static constructor registers the
 * Access function classes before any connection can open. BeginTrans and CommitTrans send raw
 * BEGIN and COMMIT on the shared connection and track them in a static flag, so statements from
 * any thread between the two calls run inside that transaction.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Boundary.BRATANIA;
using Mono.Data.Sqlite;

namespace DBAccess.EAI
{
    /// <summary>
    /// 本地数据库（扫描数据、商品、单据、基础资料、文件格式设置、保存的查询）的访问类。
    /// Mono 适配：Mono 没有 OLE DB，本地库改为 SQLite（Mono.Data.Sqlite），程序里的 Access SQL 原样执行：
    /// 注册 Access 函数 Mid、Len、UCase、Switch、CDate 和 IsNull（IsNull 是 SQLite 关键字，语句里的
    /// isnull( 在执行前改写为 acc_isnull(），IIf 由 SQLite 自带。
    /// 整个进程共用一条连接，所有调用经同一把锁按顺序执行；事务属于这条连接，
    /// 因此 WiFi 接收时一个事务开着，各接收线程的插入都在这个事务里。
    /// 数据库文件为程序目录下的 BRATENO.db3，第一次启动时用随程序发布的 LocalDB.sql 建表并写入初始数据。
    /// </summary>
    public class ClsOleDataHepler
    {
        /// <summary>
        /// 本地数据库文件名（在 ClsGlobal.xmlConfigPath 下）。
        /// </summary>
        public const string DBFILENAME = "BRATENO.db3";

        /// <summary>
        /// 建库脚本（表结构和初始数据），随程序放在程序目录下。
        /// </summary>
        public const string SCHEMAFILENAME = "LocalDB.sql";

        /// <summary>
        /// One lock for every instance and the static helpers. The connection and the transaction
        /// flag are static, so any code that touches objConnection or isTransaction must hold this
        /// lock.
        /// </summary>
        private static readonly object objLock = new object();
        /// <summary>
        /// The shared connection. GetConnection replaces it whenever it is not Open.
        /// </summary>
        private static SqliteConnection objConnection;
        /// <summary>
        /// True only between a successful BEGIN and the next CommitTrans. GetConnection also resets
        /// it when it reopens, because a new connection has no open transaction.
        /// </summary>
        private static bool isTransaction;
        /// <summary>
        /// The \b before isnull means a word character just before it blocks the match. acc_isnull
        /// and myisnull are left alone, so text that is already rewritten is not prefixed twice.
        /// Spaces before the parenthesis are matched and dropped: "isnull (x)" becomes
        /// "acc_isnull(x)".
        /// </summary>
        private static readonly Regex regIsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        /// <summary>
        /// ExecuteSP takes any whitespace character as the sign that its argument is an SQL
        /// statement rather than a query name.
        /// </summary>
        private static readonly Regex regWhiteSpace = new Regex(@"\s");
        /// <summary>
        /// Shared empty array for the overloads without parameters, so CreateCommand adds no
        /// parameters.
        /// </summary>
        private static readonly object[] NOVALUES = new object[0];

        static ClsOleDataHepler()
        {
            // 函数须在连接打开之前注册。
            SqliteFunction.RegisterFunction(typeof(AccMid));
            SqliteFunction.RegisterFunction(typeof(AccLen));
            SqliteFunction.RegisterFunction(typeof(AccUCase));
            SqliteFunction.RegisterFunction(typeof(AccSwitch));
            SqliteFunction.RegisterFunction(typeof(AccCDate));
            // AccIsNull registers under the name acc_isnull, which is the exact name RewriteSql
            // writes into the statements.
            SqliteFunction.RegisterFunction(typeof(AccIsNull));
        }

        /// <summary>
        /// 打开（或沿用）进程共用的本地数据库连接；数据库文件不存在时先建库。
        /// </summary>
        public ClsOleDataHepler()
        {
            // Opening runs under the lock because GetConnection may replace the shared connection
            // or build the database. A failure is only logged, so construction never throws; the
            // next query or update calls GetConnection again and reports its own failure.
            lock (objLock)
            {
                try
                {
                    GetConnection();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
            }
        }

        #region 查询与更新

        /// <summary>
        /// 执行查询，返回结果表；出错时记录日志并返回 null。
        /// </summary>
        public DataTable DataQuery(string sql)
        {
            // An empty value array, so any ? in sql stays unbound.
            return DataQuery(sql, NOVALUES);
        }

        /// <summary>
        /// 执行带参数的查询：语句中的 ? 依次取 values 的值（字符串为文本，数字为数字，null 为 NULL）。
        /// 返回结果表；出错时记录日志（语句和参数值）并返回 null。
        /// </summary>
        public DataTable DataQuery(string sql, params object[] values)
        {
            lock (objLock)
            {
                try
                {
                    // Values bind by position, so their count and order must follow the ? marks in
                    // sql.
                    using (SqliteCommand command = CreateCommand(sql, values))
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        // The whole result is read into a table named "Table" before the using
                        // blocks dispose the reader and the command. No reader stays open on the
                        // shared connection after the lock is released.
                        return ClsCommon.ReadDataTable(reader, "Table");
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    // Logs the statement with its values. For example, "select * from Goods where
                    // cgoodsID=?" with {"A1", 2.5} is logged as "select * from Goods where
                    // cgoodsID=? [A1, 2.5]". Callers must tell this null apart from an empty
                    // table.
                    ClsFormInfo.LogInfo(SqlWithValues(sql, values));
                    return null;
                }
            }
        }

        /// <summary>
        /// 执行更新语句，返回条件匹配（被更新、插入或删除）的行数；出错时记录日志并返回 -1。
        /// </summary>
        public int DataExecute(string sql)
        {
            return DataExecute(sql, NOVALUES);
        }

        /// <summary>
        /// 执行带参数的更新语句：语句中的 ? 依次取 values 的值（字符串为文本，数字为数字，null 为 NULL）。
        /// 返回条件匹配的行数；出错时记录日志（语句和参数值）并返回 -1。
        /// </summary>
        public int DataExecute(string sql, params object[] values)
        {
            lock (objLock)
            {
                try
                {
                    using (SqliteCommand command = CreateCommand(sql, values))
                    {
                        return command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(SqlWithValues(sql, values));
                    // -1 means failure only; a successful statement that touches no rows returns
                    // 0.
                    return -1;
                }
            }
        }

        /// <summary>
        /// 在共用连接上建立命令：语句经 RewriteSql 改写，values 按顺序作为 ? 的参数。须在锁内调用。
        /// </summary>
        private static SqliteCommand CreateCommand(string sql, object[] values)
        {
            // The connection is fetched again for every command, so one that was found closed is
            // reopened here. Commands need no Transaction object, because the transaction is a raw
            // BEGIN on the same connection.
            SqliteCommand command = GetConnection().CreateCommand();
            command.CommandText = RewriteSql(sql);
            // A caller can pass null explicitly for the params array; in that case no parameters
            // are added.
            if (values != null)
            {
                foreach (object value in values)
                {
                    // A C# null is sent as DBNull.Value so that it binds as SQL NULL.
                    command.Parameters.Add(new SqliteParameter { Value = value ?? DBNull.Value });
                }
            }
            return command;
        }

        /// <summary>
        /// 日志用：语句后面附上参数值。
        /// </summary>
        private static string SqlWithValues(string sql, object[] values)
        {
            if (values == null || values.Length == 0)
            {
                return sql;
            }
            string[] texts = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // ToText formats numbers with the invariant culture, so 1.5 is logged as "1.5" in
                // every locale. Both null and DBNull are written as NULL.
                texts[i] = values[i] == null || values[i] is DBNull ? "NULL" : ToText(values[i]);
            }
            return sql + " [" + string.Join(", ", texts) + "]";
        }

        /// <summary>
        /// 执行保存的查询：参数是查询名时，从 StoredQuery 表取出它的 SQL 执行；参数含空白时按 SQL 语句直接执行。
        /// 出错时记录日志。
        /// </summary>
        public void ExecuteSP(string nameOrSql)
        {
            // A null or blank argument is ignored without a log entry.
            string text = (nameOrSql ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                return;
            }
            // A query name never contains whitespace. "select 1" goes straight to DataExecute,
            // while a single word such as MyQuery is looked up in StoredQuery.
            if (regWhiteSpace.IsMatch(text))
            {
                DataExecute(text);
                return;
            }
            string sql = null;
            lock (objLock)
            {
                try
                {
                    using (SqliteCommand command = GetConnection().CreateCommand())
                    {
                        // This lookup uses a named parameter, not the positional ? form of
                        // CreateCommand, and it is not passed through RewriteSql.
                        command.CommandText = "select cSql from StoredQuery where cName=@name";
                        command.Parameters.Add(new SqliteParameter("@name", text));
                        object value = command.ExecuteScalar();
                        // ExecuteScalar gives null when no row matches and DBNull when cSql is
                        // NULL. Both leave sql null, and the check below logs that the query does
                        // not exist.
                        if (value != null && !(value is DBNull))
                        {
                            sql = value.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(text);
                    return;
                }
            }
            if (string.IsNullOrEmpty(sql))
            {
                ClsFormInfo.LogInfo("保存的查询不存在: " + text);
                return;
            }
            // Runs after the lock is released; DataExecute takes it again itself. Its row count is
            // discarded, and a failure only shows in the log.
            DataExecute(sql);
        }

        #endregion 查询与更新

        #region 事务

        /// <summary>
        /// 在共用连接上开始事务（已在事务中时不再开始）。之后所有线程经本类执行的语句都在这个事务里。
        /// </summary>
        public void BeginTrans()
        {
            lock (objLock)
            {
                // The check is made under the lock, so two threads cannot both send BEGIN. Calls
                // are not counted, so the first CommitTrans ends the transaction for every caller.
                if (isTransaction)
                {
                    return;
                }
                try
                {
                    ExecuteText(GetConnection(), "BEGIN");
                    // The flag is set only after BEGIN succeeds. If BEGIN fails, the error is
                    // logged and later statements run in autocommit.
                    isTransaction = true;
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
            }
        }

        /// <summary>
        /// 提交 BeginTrans 开始的事务（没有事务时不做任何事）。
        /// </summary>
        public void CommitTrans()
        {
            lock (objLock)
            {
                if (!isTransaction)
                {
                    return;
                }
                try
                {
                    ExecuteText(GetConnection(), "COMMIT");
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
                finally
                {
                    // The flag is cleared even when COMMIT throws, so the next BeginTrans sends
                    // BEGIN again.
                    isTransaction = false;
                }
            }
        }

        #endregion 事务

        #region 连接与建库

        /// <summary>
        /// 返回打开的共用连接；第一次调用时打开，数据库文件不存在时执行建库脚本。须在锁内调用。
        /// </summary>
        private static SqliteConnection GetConnection()
        {
            if (objConnection != null && objConnection.State == ConnectionState.Open)
            {
                return objConnection;
            }
            // A connection that exists but is not open is disposed and replaced. Any transaction
            // it held is given up, so the flag is cleared with it.
            if (objConnection != null)
            {
                objConnection.Dispose();
                objConnection = null;
                isTransaction = false;
            }

            // The database lives under ClsGlobal.xmlConfigPath, while CreateDatabase reads its
            // script from the program directory; these are two separate locations.
            string dbFile = Path.Combine(ClsGlobal.xmlConfigPath, DBFILENAME);
            // Checked before Open, because opening creates an empty file, after which a new
            // database could no longer be told apart from an existing one.
            bool isNew = !File.Exists(dbFile);

            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = dbFile;
            SqliteConnection connection = new SqliteConnection(builder.ConnectionString);
            connection.Open();
            // busy_timeout is in milliseconds. Instead of failing at once, a statement waits up to
            // 5 seconds while another connection holds a lock on the file.
            ExecuteText(connection, "PRAGMA busy_timeout=5000");
            if (isNew)
            {
                CreateDatabase(connection);
            }
            // Stored only after the schema step returns, so an exception from CreateDatabase
            // leaves objConnection as it was and reaches the caller's catch.
            objConnection = connection;
            return objConnection;
        }

        /// <summary>
        /// 执行随程序发布的建库脚本（一个事务内执行完，失败时整体回滚）。
        /// </summary>
        private static void CreateDatabase(SqliteConnection connection)
        {
            string scriptFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SCHEMAFILENAME);
            if (!File.Exists(scriptFile))
            {
                throw new FileNotFoundException("本地数据库的建库脚本不存在", scriptFile);
            }
            // The whole script is read as UTF-8 and sent as a single command text holding all of
            // its statements.
            string script = File.ReadAllText(scriptFile, Encoding.UTF8);
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = script;
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        private static void ExecuteText(SqliteConnection connection, string sql)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 把引号外的 isnull( 改写为 acc_isnull(（isnull 是 SQLite 关键字，不能作函数名）。
        /// </summary>
        private static string RewriteSql(string sql)
        {
            // Fast path: if "isnull" does not appear in any case, the statement is returned
            // unchanged without a scan.
            if (string.IsNullOrEmpty(sql) || sql.IndexOf("isnull", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return sql;
            }
            // Text outside quotes is collected from start up to the next quote and run through
            // regIsNull. Quoted literals are copied without change, so an isnull( inside a string
            // value is not rewritten.
            StringBuilder result = new StringBuilder(sql.Length + 16);
            int start = 0;
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                // Either quote character opens a literal, and only the same character closes it.
                if (c == '\'' || c == '"')
                {
                    result.Append(regIsNull.Replace(sql.Substring(start, i - start), "acc_isnull("));
                    int end = i + 1;
                    while (end < sql.Length)
                    {
                        if (sql[end] == c)
                        {
                            // A doubled quote inside a literal is an escaped quote, not the end,
                            // so both characters are skipped. Example: in "select 'it''s isnull(',
                            // isnull(a,0)" the literal is kept whole and only the second isnull(
                            // becomes acc_isnull(.
                            if (end + 1 < sql.Length && sql[end + 1] == c)
                            {
                                end += 2;
                                continue;
                            }
                            break;
                        }
                        end++;
                    }
                    // For an unclosed literal, end reaches sql.Length, and Min keeps the copy
                    // within bounds. The rest of the statement is then copied as literal text.
                    end = Math.Min(end + 1, sql.Length);
                    result.Append(sql, i, end - i);
                    start = end;
                    i = end;
                    continue;
                }
                i++;
            }
            // Rewrites the text after the last literal, or the whole statement if it has no
            // quotes.
            result.Append(regIsNull.Replace(sql.Substring(start), "acc_isnull("));
            return result.ToString();
        }

        #endregion 连接与建库

        #region Access 函数

        /// <summary>
        /// Treats a C# null and DBNull the same way, so the functions below give NULL results for
        /// either.
        /// </summary>
        private static bool IsNull(object value)
        {
            return value == null || value is DBNull;
        }

        /// <summary>
        /// Uses the invariant culture for numbers, so a REAL 2.5 becomes "2.5", never "2,5".
        /// </summary>
        private static string ToText(object value)
        {
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        /// <summary>
        /// Mid(s, start[, len])：从第 start 个字符（从 1 起）取 len 个字符，省略 len 时取到末尾。
        /// </summary>
        [SqliteFunction(Name = "mid", Arguments = -1, FuncType = FunctionType.Scalar)]
        internal sealed class AccMid : SqliteFunction
        {
            /// <summary>
            /// Registered with Arguments = -1, so SQLite accepts any argument count, and the count
            /// is checked here. Example: mid('ABCDEF', 2, 3) gives start 1 and length min(3, 5) =
            /// 3, which returns "BCD". A start of 0 or less is treated as 1. A start past the end
            /// gives "", and a NULL len gives NULL.
            /// </summary>
            public override object Invoke(object[] args)
            {
                if (args.Length < 2 || IsNull(args[0]) || IsNull(args[1]))
                {
                    return DBNull.Value;
                }
                string text = ToText(args[0]);
                int start = Math.Max(Convert.ToInt32(args[1], CultureInfo.InvariantCulture), 1) - 1;
                if (start >= text.Length)
                {
                    return string.Empty;
                }
                int length = text.Length - start;
                if (args.Length > 2)
                {
                    if (IsNull(args[2]))
                    {
                        return DBNull.Value;
                    }
                    // A negative length is clamped to 0, which gives an empty string, and a length
                    // past the end is cut to the rest of the text.
                    length = Math.Max(Math.Min(Convert.ToInt32(args[2], CultureInfo.InvariantCulture), length), 0);
                }
                return text.Substring(start, length);
            }
        }

        /// <summary>
        /// Len(s)：字符数。
        /// </summary>
        [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal sealed class AccLen : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]))
                {
                    return DBNull.Value;
                }
                // Returned as long, the .NET type used for SQLite integers.
                return (long)ToText(args[0]).Length;
            }
        }

        /// <summary>
        /// UCase(s)：转大写。
        /// </summary>
        [SqliteFunction(Name = "ucase", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal sealed class AccUCase : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]))
                {
                    return DBNull.Value;
                }
                // Converts with invariant rules, so the result does not depend on the current
                // culture.
                return ToText(args[0]).ToUpperInvariant();
            }
        }

        /// <summary>
        /// Switch(条件1, 值1, 条件2, 值2, ...)：返回第一个成立（非空且不为 0）的条件对应的值；都不成立时为 NULL。
        /// </summary>
        [SqliteFunction(Name = "switch", Arguments = -1, FuncType = FunctionType.Scalar)]
        internal sealed class AccSwitch : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Reads the arguments in condition/value pairs. An odd last argument is ignored
                // because i + 1 must stay in range, and the chosen value is returned as it is.
                for (int i = 0; i + 1 < args.Length; i += 2)
                {
                    if (IsTrue(args[i]))
                    {
                        return args[i + 1] ?? DBNull.Value;
                    }
                }
                return DBNull.Value;
            }

            /// <summary>
            /// Integers and reals are true when they are not zero. Other values are parsed as
            /// invariant numbers, so '0' is false and '2' is true. Any text that is not a number is
            /// true only when it equals "true" ignoring case, so 'yes' is false.
            /// </summary>
            private static bool IsTrue(object value)
            {
                if (IsNull(value))
                {
                    return false;
                }
                if (value is long)
                {
                    return (long)value != 0;
                }
                if (value is double)
                {
                    return (double)value != 0;
                }
                double number;
                if (double.TryParse(ToText(value), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return number != 0;
                }
                return ToText(value).Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// CDate(s)：转成日期时间，结果为 'yyyy-MM-dd HH:mm:ss' 文本（与库中日期的保存格式相同，可直接比较）；
        /// 数值按 Access 的日期序号换算；无法转换时为 NULL。
        /// </summary>
        [SqliteFunction(Name = "cdate", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal sealed class AccCDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                object value = args[0];
                if (IsNull(value))
                {
                    return DBNull.Value;
                }
                DateTime date;
                // Numbers are read as OLE Automation dates. FromOADate throws ArgumentException
                // for values outside its range, and that case becomes NULL.
                if (value is long || value is double)
                {
                    try
                    {
                        date = DateTime.FromOADate(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    }
                    catch (ArgumentException)
                    {
                        return DBNull.Value;
                    }
                }
                else if (!DateTime.TryParse(ToText(value), CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                    && !DateTime.TryParse(ToText(value), CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                {
                    return DBNull.Value;
                }
                // The result is text, so comparisons with stored date text are string comparisons
                // in that format.
                return date.ToString(ClsCommon.SQLDATETIMEFORMAT, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Access 的 IsNull(x)：x 为 NULL 时为真（1），否则为假（0）。SQL 里写作 isnull(，执行前改写为 acc_isnull(。
        /// </summary>
        [SqliteFunction(Name = "acc_isnull", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal sealed class AccIsNull : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Returns integer 1 or 0, so the result works directly in WHERE clauses and IIf.
                return IsNull(args[0]) ? 1L : 0L;
            }
        }

        #endregion Access 函数
    }
}
