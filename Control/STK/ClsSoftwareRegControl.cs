/*
 * Keeps a fixed table of database versions, each tied to an OLE DB provider, and converts between
 * that table and connection strings. getSoftVer feeds the version list to a form. GetKeyValue maps
 * a chosen name to its code and pulls server, database and user back out of the saved connection
 * string. Connectionstr builds a new string from a code and those parts. Providers fall into three
 * kinds (Jet, ODBC and SQL Server), and the kind decides which connection-string keys hold which
 * part. FindVer and ProviderKind both index softVers directly, so its column order must stay code,
 * name, provider.
 */
using System;
using System.Data;
using System.Data.Common;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 软件数据库版本：参数设置窗体“按版本连接”时可选的软件数据库版本，及其 OLE DB 连接串的组成。
    /// 窗体列出版本名称（第 1 列），用户选版本、输入密码；服务器、数据库和用户沿用已保存的连接串。
    /// </summary>
    public static class ClsSoftwareRegControl
    {
        /// <summary>版本代码列（第 0 列）。</summary>
        public const string COLSOFTVER = "SoftVer";
        /// <summary>版本名称列（第 1 列，窗体显示并保存为 connectionsoftname）。</summary>
        public const string COLSOFTNAME = "SoftName";
        /// <summary>OLE DB 提供程序列（第 2 列）。</summary>
        public const string COLPROVIDER = "Provider";

        /// <summary>
        /// These two provider names also serve as the kind values returned by ProviderKind.
        /// Connectionstr compares against them with exact, case-sensitive Equals.
        /// </summary>
        private const string PROVIDERJET = "Microsoft.Jet.OLEDB.4.0";
        private const string PROVIDERODBC = "MSDASQL.1";

        /// <summary>
        /// 支持的版本：代码、名称、OLE DB 提供程序。
        /// SQL Server 各版本按服务器、数据库、用户、密码连接；Access 的“数据库”是 mdb 文件路径；
        /// ODBC 的“数据库”是数据源名（DSN）。
        /// </summary>
        private static readonly string[,] softVers =
        {
            { "SQL2000", "SQL Server 2000", "SQLOLEDB.1" },
            { "SQL2005", "SQL Server 2005", "SQLNCLI" },
            { "SQL2008", "SQL Server 2008", "SQLNCLI10" },
            { "SQL2012", "SQL Server 2012 及以上", "SQLNCLI11" },
            { "ACCESS", "Access 数据库", PROVIDERJET },
            { "ODBC", "ODBC 数据源", PROVIDERODBC }
        };

        /// <summary>
        /// 支持的软件数据库版本表：列 SoftVer（代码）、SoftName（名称）、Provider（OLE DB 提供程序）。
        /// </summary>
        public static DataTable getSoftVer()
        {
            // A new table is built on every call from softVers.
            DataTable dt = new DataTable("SoftVer");
            dt.Columns.Add(COLSOFTVER, typeof(string));
            dt.Columns.Add(COLSOFTNAME, typeof(string));
            dt.Columns.Add(COLPROVIDER, typeof(string));
            for (int i = 0; i < softVers.GetLength(0); i++)
            {
                dt.Rows.Add(softVers[i, 0], softVers[i, 1], softVers[i, 2]);
            }
            return dt;
        }

        /// <summary>
        /// 按版本名称（或代码）取连接的各项：版本代码，以及已保存连接串中的服务器、数据库和用户。
        /// 名称不在版本表中时版本代码为空；没有保存的连接串（或其提供程序属于另一类版本）时服务器、数据库、用户为空。
        /// </summary>
        /// <param name="softName">版本名称</param>
        /// <param name="softVer">版本代码</param>
        /// <param name="server">服务器</param>
        /// <param name="database">数据库（Access 为文件路径，ODBC 为数据源名）</param>
        /// <param name="user">用户</param>
        public static void GetKeyValue(string softName, ref string softVer, ref string server, ref string database, ref string user)
        {
            // All four outputs are cleared first, so every early return leaves empty strings
            // rather than the caller's old values.
            softVer = string.Empty;
            server = string.Empty;
            database = string.Empty;
            user = string.Empty;

            int index = FindVer(softName);
            if (index < 0)
            {
                return;
            }
            softVer = softVers[index, 0];

            // The saved string is parsed with the generic DbConnectionStringBuilder, which only
            // splits key=value pairs and knows no provider-specific synonyms. That is why GetValue
            // is given several key names for one part.
            string saved = ClsDataConnect.GetConnection();
            if (string.IsNullOrEmpty(saved))
            {
                return;
            }
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            try
            {
                // A malformed saved string throws ArgumentException here. It is logged and the
                // outputs stay cleared, except softVer, which is already set.
                builder.ConnectionString = saved;
            }
            catch (ArgumentException ex)
            {
                ClsFormInfo.LogError(ex);
                return;
            }
            string provider = GetValue(builder, "Provider");
            // Both sides are reduced to a kind before comparing. For example, choosing "SQL Server
            // 2005" (SQLNCLI) against a saved Provider=SQLOLEDB.1 gives SQLOLEDB.1 on both sides,
            // so the saved parts are read. A saved string with no Provider key is read as well.
            string kind = ProviderKind(softVers[index, 2]);
            // A saved connection of another kind (an Access file, say, when a SQL Server version is
            // chosen) says nothing about the chosen version's server and database.
            if (provider.Length > 0 && !ProviderKind(provider).Equals(kind))
            {
                return;
            }
            // Access and ODBC have no separate server: the file path or DSN is the database, so
            // server stays empty.
            if (kind.Equals(PROVIDERJET) || kind.Equals(PROVIDERODBC))
            {
                database = GetValue(builder, "Data Source", "DSN", "DBQ");
                user = GetValue(builder, "User ID", "UID");
            }
            else
            {
                // Keys are tried in the listed order, so Data Source wins over Server when both
                // are present.
                server = GetValue(builder, "Data Source", "Server", "Address", "Addr");
                database = GetValue(builder, "Initial Catalog", "Database");
                user = GetValue(builder, "User ID", "UID");
            }
        }

        /// <summary>
        /// 按版本代码组成 OLE DB 连接串。代码不在版本表中时按 SQL Server 2000（SQLOLEDB）组成。
        /// </summary>
        /// <param name="softVer">版本代码</param>
        /// <param name="server">服务器</param>
        /// <param name="database">数据库（Access 为文件路径，ODBC 为数据源名）</param>
        /// <param name="user">用户</param>
        /// <param name="password">密码（明文）</param>
        public static string Connectionstr(string softVer, string server, string database, string user, string password)
        {
            int index = FindVer(softVer);
            // FindVer also matches names and ignores case. So "sql2008" and "SQL Server 2008" both
            // give Provider=SQLNCLI10.
            string provider = index < 0 ? softVers[0, 2] : softVers[index, 2];
            server = (server ?? string.Empty).Trim();
            database = (database ?? string.Empty).Trim();
            user = (user ?? string.Empty).Trim();
            // The password is not trimmed, so leading or trailing spaces stay part of it; the
            // other parts are trimmed.
            password = password ?? string.Empty;

            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder["Provider"] = provider;
            if (provider.Equals(PROVIDERJET))
            {
                builder["Data Source"] = database;
                // For Jet, user and password are added only when non-empty, so an unprotected mdb
                // gets just Provider and Data Source.
                if (user.Length > 0)
                {
                    builder["User ID"] = user;
                }
                if (password.Length > 0)
                {
                    builder["Jet OLEDB:Database Password"] = password;
                }
            }
            else if (provider.Equals(PROVIDERODBC))
            {
                // ODBC and SQL Server strings always carry every key, empty or not.
                builder["Persist Security Info"] = "True";
                builder["Data Source"] = database;
                builder["User ID"] = user;
                builder["Password"] = password;
            }
            else
            {
                builder["Persist Security Info"] = "True";
                builder["Data Source"] = server;
                builder["Initial Catalog"] = database;
                builder["User ID"] = user;
                builder["Password"] = password;
            }
            // The builder quotes values that contain separators such as ';', so a path or password
            // with a semicolon does not break the string.
            return builder.ConnectionString;
        }

        /// <summary>
        /// 版本在表中的行号：按名称或代码查找（不区分大小写、去掉首尾空格），找不到时为 -1。
        /// </summary>
        private static int FindVer(string softVer)
        {
            // An empty or blank key never matches, so it returns -1 without scanning.
            string key = (softVer ?? string.Empty).Trim();
            if (key.Length == 0)
            {
                return -1;
            }
            for (int i = 0; i < softVers.GetLength(0); i++)
            {
                // Each row is checked by name and by code, and the first matching row wins.
                if (string.Equals(softVers[i, 1], key, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(softVers[i, 0], key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 提供程序的类别：Jet、ODBC，其余都算 SQL Server（返回 SQLOLEDB 的名称）。
        /// </summary>
        private static string ProviderKind(string provider)
        {
            string p = (provider ?? string.Empty).Trim();
            // ACE is grouped with Jet, so a saved ACE provider counts as the Access kind even
            // though Connectionstr only ever writes Jet.
            if (p.StartsWith("Microsoft.Jet.OLEDB", StringComparison.OrdinalIgnoreCase)
                || p.StartsWith("Microsoft.ACE.OLEDB", StringComparison.OrdinalIgnoreCase))
            {
                return PROVIDERJET;
            }
            if (p.StartsWith("MSDASQL", StringComparison.OrdinalIgnoreCase))
            {
                return PROVIDERODBC;
            }
            // Everything else, including an empty provider, is the SQL Server kind, named by row
            // 0's provider.
            return softVers[0, 2];
        }

        /// <summary>
        /// 连接串中第一个存在的键的值（键名不区分大小写），都没有时为空字符串。
        /// </summary>
        private static string GetValue(DbConnectionStringBuilder builder, params string[] keys)
        {
            object value;
            foreach (string key in keys)
            {
                // The builder matches keys without regard to case, so "data source" finds Data
                // Source. A key holding null is skipped like a missing one.
                if (builder.TryGetValue(key, out value) && value != null)
                {
                    return value.ToString().Trim();
                }
            }
            return string.Empty;
        }
    }
}
