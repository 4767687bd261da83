using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Text;
using Boundary.BRATANIA;

namespace Boundary.STK
{
    /// <summary>
    /// 数据库连接设置窗口（FrmTigerDBConnect、FrmACTBIZDBConnect、FrmCYDBConnect）共用的连接串处理：
    /// 读出连接串中的服务器、数据库、用户名、密码，把这四项写回连接串（其余各项保持不变），测试连接。
    /// OLE DB 连接串用 Data Source/Initial Catalog/User ID/Password，ODBC 连接串用 Server/Database/Uid/Pwd。
    /// </summary>
    internal static class ClsDBConnectSetting
    {
        /// <summary>
        /// 新建 OLE DB 连接串时使用的提供程序（SQL Server）。
        /// </summary>
        internal const string OleDbProvider = "SQLOLEDB.1";

        /// <summary>
        /// 新建 ODBC 连接串时使用的驱动程序（SQL Server）。
        /// </summary>
        internal const string OdbcDriver = "{SQL Server}";

        // Mono 适配：Mono 没有 OLE DB（构造 OleDbConnection 即抛出异常，且其终结器会终止进程）。
        private static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// The four items the dialogs edit, in the order server, database, user, password. Each
        /// row holds the OLE DB key, then the ODBC key; both spellings are read.
        /// </summary>
        private static readonly string[][] itemKeys = new string[][]
        {
            new string[] { "Data Source", "Server" },
            new string[] { "Initial Catalog", "Database" },
            new string[] { "User ID", "Uid" },
            new string[] { "Password", "Pwd" }
        };

        /// <summary>
        /// 读出连接串中的服务器、数据库、用户名、密码（依次为数组的 0 到 3 项，没有的项为空字符串）。
        /// </summary>
        /// <param name="connection">连接串</param>
        internal static string[] GetItems(string connection)
        {
            string[] values = new string[itemKeys.Length];
            List<KeyValuePair<string, string>> pairs = Split(connection);
            for (int i = 0; i < itemKeys.Length; i++)
            {
                values[i] = string.Empty;
                foreach (KeyValuePair<string, string> pair in pairs)
                {
                    if (IsKeyOf(pair.Key, i))
                    {
                        values[i] = Unquote(pair.Value);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// 把服务器、数据库、用户名、密码写入连接串：原有的这四项换成新值，空值的项去掉，其余各项保持原样。
        /// 连接串没有提供程序（OLE DB）或驱动程序/数据源名（ODBC）时加上 SQL Server 的。
        /// </summary>
        /// <param name="connection">原连接串</param>
        /// <param name="isOdbc">true 为 ODBC 连接串，false 为 OLE DB 连接串</param>
        /// <param name="server">服务器</param>
        /// <param name="database">数据库</param>
        /// <param name="user">用户名</param>
        /// <param name="password">密码</param>
        internal static string SetItems(string connection, bool isOdbc, string server, string database, string user, string password)
        {
            List<KeyValuePair<string, string>> pairs = Split(connection);
            bool hasSource = false;
            for (int index = pairs.Count - 1; index >= 0; index--)
            {
                string key = pairs[index].Key;
                bool isItem = false;
                for (int i = 0; i < itemKeys.Length; i++)
                {
                    isItem = isItem || IsKeyOf(key, i);
                }
                // The other kind's provider entry cannot stay: an ODBC string has no Provider, an
                // OLE DB string no Driver or DSN.
                bool isOtherKind = isOdbc
                    ? KeyEquals(key, "Provider")
                    : (KeyEquals(key, "Driver") || KeyEquals(key, "DSN"));
                if (isItem || isOtherKind)
                {
                    pairs.RemoveAt(index);
                }
                else if (isOdbc ? (KeyEquals(key, "Driver") || KeyEquals(key, "DSN")) : KeyEquals(key, "Provider"))
                {
                    hasSource = true;
                }
            }
            if (!hasSource)
            {
                pairs.Insert(0, isOdbc
                    ? new KeyValuePair<string, string>("Driver", OdbcDriver)
                    : new KeyValuePair<string, string>("Provider", OleDbProvider));
            }

            string[] values = new string[] { server, database, user, password };
            int column = isOdbc ? 1 : 0;
            for (int i = 0; i < itemKeys.Length; i++)
            {
                string value = values[i] ?? string.Empty;
                // An empty password is kept as long as a user is given ("sa" with no password).
                bool keep = value.Length > 0 || (i == 3 && (user ?? string.Empty).Length > 0);
                if (keep)
                {
                    pairs.Add(new KeyValuePair<string, string>(itemKeys[i][column], Quote(value, isOdbc)));
                }
            }

            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in pairs)
            {
                if (text.Length > 0)
                {
                    text.Append(';');
                }
                text.Append(pair.Key).Append('=').Append(pair.Value);
            }
            return text.ToString();
        }

        /// <summary>
        /// 测试连接：打开后立即关闭。失败时记录日志并在 message 中返回原因。
        /// </summary>
        /// <param name="connection">连接串</param>
        /// <param name="isOdbc">true 经 ODBC 连接，false 经 OLE DB 连接</param>
        /// <param name="message">失败原因</param>
        internal static bool TestConnection(string connection, bool isOdbc, out string message)
        {
            message = string.Empty;
            if (!isOdbc && isMono)
            {
                message = "OLE DB 在 Mono 下不可用：请在 Windows 上测试，或把数据库类型设为 ODBC。";
                return false;
            }
            DbConnection objConnection = null;
            try
            {
                objConnection = isOdbc ? (DbConnection)new OdbcConnection(connection) : CreateOleDbConnection(connection);
                objConnection.Open();
                return true;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                message = ex.Message;
                return false;
            }
            finally
            {
                if (objConnection != null)
                {
                    objConnection.Dispose();
                }
            }
        }

        /// <summary>
        /// Kept apart so the OLE DB type is only touched off Mono.
        /// </summary>
        private static DbConnection CreateOleDbConnection(string connection)
        {
            return new OleDbConnection(connection);
        }

        private static bool IsKeyOf(string key, int item)
        {
            return KeyEquals(key, itemKeys[item][0]) || KeyEquals(key, itemKeys[item][1]);
        }

        private static bool KeyEquals(string key, string name)
        {
            return string.Equals(key, name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Splits "key=value;key=value" into pairs. A value may be quoted with "..." or '...'
        /// (OLE DB, a doubled quote inside stands for one) or braced with {...} (ODBC, "}}" inside
        /// stands for "}"); values are kept as written, quotes included.
        /// </summary>
        private static List<KeyValuePair<string, string>> Split(string connection)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            string text = connection ?? string.Empty;
            int pos = 0;
            while (pos < text.Length)
            {
                while (pos < text.Length && (text[pos] == ';' || char.IsWhiteSpace(text[pos])))
                {
                    pos++;
                }
                if (pos >= text.Length)
                {
                    break;
                }
                int equal = text.IndexOf('=', pos);
                int semicolon = text.IndexOf(';', pos);
                if (equal < 0 || (semicolon >= 0 && semicolon < equal))
                {
                    // A part without "=" is not a setting; it is dropped.
                    pos = semicolon < 0 ? text.Length : semicolon + 1;
                    continue;
                }
                string key = text.Substring(pos, equal - pos).Trim();
                pos = equal + 1;
                while (pos < text.Length && text[pos] == ' ')
                {
                    pos++;
                }
                int start = pos;
                if (pos < text.Length && (text[pos] == '"' || text[pos] == '\'' || text[pos] == '{'))
                {
                    char close = text[pos] == '{' ? '}' : text[pos];
                    pos++;
                    while (pos < text.Length)
                    {
                        if (text[pos] == close)
                        {
                            if (pos + 1 < text.Length && text[pos + 1] == close)
                            {
                                pos += 2;
                                continue;
                            }
                            pos++;
                            break;
                        }
                        pos++;
                    }
                }
                int end = text.IndexOf(';', pos);
                if (end < 0)
                {
                    end = text.Length;
                }
                string value = text.Substring(start, end - start).Trim();
                pos = end + 1;
                if (key.Length > 0)
                {
                    pairs.Add(new KeyValuePair<string, string>(key, value));
                }
            }
            return pairs;
        }

        private static string Unquote(string value)
        {
            if (value.Length >= 2)
            {
                char first = value[0];
                char last = value[value.Length - 1];
                if (first == '{' && last == '}')
                {
                    return value.Substring(1, value.Length - 2).Replace("}}", "}");
                }
                if ((first == '"' || first == '\'') && last == first)
                {
                    string quote = first.ToString();
                    return value.Substring(1, value.Length - 2).Replace(quote + quote, quote);
                }
            }
            return value;
        }

        private static string Quote(string value, bool isOdbc)
        {
            bool needsQuote = value.IndexOf(';') >= 0 || value.Trim().Length != value.Length
                || (value.Length > 0 && (value[0] == '"' || value[0] == '\'' || value[0] == '{'));
            if (isOdbc)
            {
                needsQuote = needsQuote || value.IndexOf('}') >= 0 || value.IndexOf('=') >= 0;
                return needsQuote ? "{" + value.Replace("}", "}}") + "}" : value;
            }
            return needsQuote ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
