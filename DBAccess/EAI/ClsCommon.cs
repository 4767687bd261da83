/*
 * Builds SQL literal text from strings, integers, doubles and dates, computes a 16-digit MD5 hex
 * digest, and copies the current result set of a data reader into a DataTable. ReadDataTable works
 * in three passes. It records each field's declared type, then buffers every row as an object
 * array, switching a field to text reading the first time GetValue throws on it. Last, it picks
 * column types, adds uniquely named columns, and converts the buffered values before loading them.
 * CommonValueType, ReadAsText and ConvertValue exist only for that method, and SQLDATETIMEFORMAT
 * is shared by the date literal and by the conversion of DateTime cells to text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace DBAccess.EAI
{
    /// <summary>
    /// 数据访问公共方法：SQL 常量文本的生成、MD5 摘要，以及把数据读取器读成 DataTable。
    /// </summary>
    public static class ClsCommon
    {
        /// <summary>
        /// 日期时间常量的格式，与 ScanInfo.dtReceive、cOPTime 的保存格式一致（按字符串比较即按时间先后）。
        /// </summary>
        public const string SQLDATETIMEFORMAT = "yyyy-MM-dd HH:mm:ss";

        #region SQL 常量

        /// <summary>
        /// 字符串常量：去掉首尾空格，加单引号，内部单引号写成两个。null 视为空字符串。
        /// （只含一个空格的值要原样保存时，调用方自己拼 "' '"。）
        /// </summary>
        public static string GetSqlString(string value)
        {
            // A null becomes the empty literal '' rather than NULL, so a null value is stored as
            // an empty string.
            if (value == null)
            {
                return "''";
            }
            // Trimming happens before quoting, so "  ab " becomes 'ab' and a single space becomes
            // ''. Doubling each quote keeps the value inside the literal: O'Brien becomes
            // 'O''Brien'.
            return "'" + value.Trim().Replace("'", "''") + "'";
        }

        /// <summary>
        /// 整数常量：不加引号，固定区域格式，后面带一个空格（调用方会直接接上 and、order by 等关键字）。
        /// </summary>
        public static string GetSqlString(int value)
        {
            // The invariant culture keeps the sign and digits independent of regional settings: -5
            // becomes "-5 ".
            return value.ToString(CultureInfo.InvariantCulture) + " ";
        }

        /// <summary>
        /// 长整数常量：不加引号，固定区域格式，后面带一个空格。
        /// </summary>
        public static string GetSqlString(long value)
        {
            // Same rule as the int overload, for values beyond the int range.
            return value.ToString(CultureInfo.InvariantCulture) + " ";
        }

        /// <summary>
        /// 浮点数常量：不加引号，固定区域格式（小数点为 "."），后面带一个空格。
        /// </summary>
        public static string GetSqlString(double value)
        {
            // With the invariant culture 1.5 is written "1.5 " even where the regional decimal
            // separator is a comma, which inside SQL would read as two values.
            return value.ToString(CultureInfo.InvariantCulture) + " ";
        }

        /// <summary>
        /// 日期时间常量：'yyyy-MM-dd HH:mm:ss'，与扫描数据中日期的保存格式相同。
        /// </summary>
        public static string GetSqlString(DateTime value)
        {
            // The value is quoted like a string, so it compares as text against columns stored in
            // this same fixed format, whatever the machine's regional settings are.
            return "'" + value.ToString(SQLDATETIMEFORMAT, CultureInfo.InvariantCulture) + "'";
        }

        #endregion SQL 常量

        /// <summary>
        /// 16 位 MD5：32 位十六进制摘要（UTF-8 编码，大写）的第 9 到 24 位。
        /// </summary>
        public static string EncryptMD5Hash16(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Null is hashed as the empty string, so null and "" give the same digest.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
                // MD5 yields 16 bytes. Bytes 4 to 11 are the middle eight, which BitConverter
                // writes as "0A-1B-…" and become 16 upper-case hex digits once the dashes are
                // removed.
                return BitConverter.ToString(hash, 4, 8).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// 把读取器的当前结果集读成 DataTable（各数据库帮助类共用）。
        /// 列类型取数据库声明的类型；没有声明类型的表达式列（SQLite 按值定类型）取各行值的共同类型：
        /// 整数与小数并存时为 Double，混有文本时为 String，全为空时为 String。
        /// 某格按声明类型读不出来时（例如 SQLite 的 DATETIME 列里存了不合格式的文本），该列改按文本读取。
        /// 同名列按 DataAdapter 的方式改名为 name1、name2…；列都可写，不设主键。
        /// </summary>
        internal static DataTable ReadDataTable(IDataReader reader, string tableName)
        {
            // Pass one: decide, per field, whether the provider gives a usable declared type; null
            // in declaredTypes means the type will come from the values.
            int fieldCount = reader.FieldCount;
            Type[] declaredTypes = new Type[fieldCount];
            bool[] asText = new bool[fieldCount];
            for (int i = 0; i < fieldCount; i++)
            {
                string typeName = string.Empty;
                // A failing or empty type name counts as no declared type, so GetFieldType is not
                // consulted for that field.
                try
                {
                    typeName = reader.GetDataTypeName(i);
                }
                catch (Exception)
                {
                    typeName = string.Empty;
                }
                Type fieldType = null;
                if (!string.IsNullOrEmpty(typeName))
                {
                    try
                    {
                        fieldType = reader.GetFieldType(i);
                    }
                    catch (Exception)
                    {
                        fieldType = null;
                    }
                }
                // A field reported as object carries no useful type, so it is handled like an
                // undeclared one.
                if (fieldType == typeof(object))
                {
                    fieldType = null;
                }
                declaredTypes[i] = fieldType;
            }

            // Rows are buffered before any column exists because undeclared types and the switch
            // to text are only known after the last row.
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[fieldCount];
                for (int i = 0; i < fieldCount; i++)
                {
                    object value;
                    // Once a field has failed, all later rows read it as text. Earlier rows keep
                    // the typed values already read, and ConvertValue turns those into strings
                    // when the column ends up as String.
                    if (asText[i])
                    {
                        value = ReadAsText(reader, i);
                    }
                    else
                    {
                        try
                        {
                            value = reader.GetValue(i);
                        }
                        catch (Exception)
                        {
                            asText[i] = true;
                            value = ReadAsText(reader, i);
                        }
                    }
                    // Null becomes DBNull.Value so DataRow accepts it.
                    values[i] = value ?? DBNull.Value;
                }
                rows.Add(values);
            }

            DataTable table = new DataTable(tableName);
            Type[] columnTypes = new Type[fieldCount];
            for (int i = 0; i < fieldCount; i++)
            {
                Type columnType;
                // Priority: a field that ever failed is String, then the declared type, then the
                // common type of its values.
                if (asText[i])
                {
                    columnType = typeof(string);
                }
                else if (declaredTypes[i] != null)
                {
                    columnType = declaredTypes[i];
                }
                else
                {
                    columnType = CommonValueType(rows, i);
                }
                columnTypes[i] = columnType;

                string baseName = reader.GetName(i);
                // A column without a name is called "Column".
                if (string.IsNullOrEmpty(baseName))
                {
                    baseName = "Column";
                }
                string columnName = baseName;
                int suffix = 1;
                // With three columns named qty, the second becomes qty1 and the third qty2; if a
                // qty1 already exists, the suffix keeps counting.
                while (table.Columns.Contains(columnName))
                {
                    columnName = baseName + suffix.ToString(CultureInfo.InvariantCulture);
                    suffix++;
                }
                table.Columns.Add(columnName, columnType);
            }

            // BeginLoadData suspends notifications, index maintenance and constraints while the
            // buffered rows are added.
            table.BeginLoadData();
            foreach (object[] values in rows)
            {
                for (int i = 0; i < fieldCount; i++)
                {
                    // Values are converted in place, reusing the buffered arrays as the row item
                    // arrays.
                    values[i] = ConvertValue(values[i], columnTypes[i]);
                }
                table.Rows.Add(values);
            }
            table.EndLoadData();
            // Every loaded row becomes Unchanged, so the table shows no pending inserts.
            table.AcceptChanges();
            return table;
        }

        private static object ReadAsText(IDataReader reader, int i)
        {
            // NULL is checked first so that it returns DBNull instead of reaching GetString.
            if (reader.IsDBNull(i))
            {
                return DBNull.Value;
            }
            try
            {
                return reader.GetString(i);
            }
            catch (Exception)
            {
                // A cell that cannot be read even as text becomes DBNull, so one bad cell does not
                // stop the whole query.
                return DBNull.Value;
            }
        }

        private static Type CommonValueType(List<object[]> rows, int i)
        {
            Type found = null;
            foreach (object[] values in rows)
            {
                object value = values[i];
                // Nulls are skipped, so they never decide a column's type.
                if (value == null || value is DBNull)
                {
                    continue;
                }
                Type current = value.GetType();
                // Trace: long, long, double gives Double; once Double, further longs keep Double.
                // long then string returns String at once.
                if (found == null || found == current)
                {
                    found = current;
                }
                else if (IsNumber(found) && IsNumber(current))
                {
                    found = typeof(double);
                }
                else
                {
                    return typeof(string);
                }
            }
            // A column with no non-null values is String.
            return found ?? typeof(string);
        }

        private static bool IsNumber(Type type)
        {
            // Only these six types count as numbers; byte, for example, does not, so byte mixed
            // with long gives String.
            return type == typeof(long) || type == typeof(int) || type == typeof(short)
                || type == typeof(double) || type == typeof(float) || type == typeof(decimal);
        }

        private static object ConvertValue(object value, Type columnType)
        {
            // Nulls, DBNull and values already of the column type pass through unchanged.
            if (value == null || value is DBNull || value.GetType() == columnType)
            {
                return value;
            }
            if (columnType == typeof(string))
            {
                if (value is DateTime)
                {
                    // DateTime cells in a text column use the same format as the stored text
                    // dates, so both forms read alike.
                    return ((DateTime)value).ToString(SQLDATETIMEFORMAT, CultureInfo.InvariantCulture);
                }
                IFormattable formattable = value as IFormattable;
                // Formattable values use the invariant culture, so a double 1.5 becomes "1.5".
                return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
            }
            if (columnType == typeof(object))
            {
                return value;
            }
            // For example, a long 3 in a Double column becomes 3.0. A value that cannot be
            // converted throws out of ReadDataTable, and DataQuery then logs the error and returns
            // null.
            return Convert.ChangeType(value, columnType, CultureInfo.InvariantCulture);
        }
    }
}
