using System;

namespace Control.STK
{
    /// <summary>
    /// dBase（DBF）文件的常量和结构，供 clsDBFParser 使用
    /// Layout of a dBase III file: a 32-byte table header (DBTable), one 32-byte descriptor per
    /// field (DBColumn), a 0x0D terminator, the fixed-length records (one deletion-flag byte, then
    /// the fields' text), and a 0x1A end-of-file byte.
    /// </summary>
    public static class DBGlobal
    {
        /// <summary>
        /// 最多字段数（dBase III）
        /// </summary>
        public const int MAX_FIELDS = 128;

        /// <summary>
        /// 字段名最大字节数（不含结尾的0）
        /// </summary>
        public const int FIELD_NAME_LEN = 10;

        /// <summary>
        /// 字符字段最大宽度
        /// </summary>
        public const int MAX_CHAR_WIDTH = 254;

        /// <summary>
        /// 文本代码页：GB2312（936）
        /// </summary>
        public const int CODE_PAGE = 936;

        /// <summary>
        /// Language driver byte (header offset 29) that marks code page 936.
        /// </summary>
        public const byte LANGUAGE_DRIVER_936 = 0x7A;

        /// <summary>
        /// 文件版本字节：dBase III，无备注文件
        /// </summary>
        public const byte DBASE3_VERSION = 0x03;

        public const int HEADER_SIZE = 32;
        public const int FIELD_DESCRIPTOR_SIZE = 32;
        public const byte HEADER_TERMINATOR = 0x0D;
        public const byte END_OF_FILE = 0x1A;
        public const byte RECORD_VALID = 0x20;

        /// <summary>
        /// 表头信息（文件头32字节）
        /// </summary>
        public class DBTable
        {
            /// <summary>
            /// 字段类型：值为文件中字段描述的类型字符
            /// </summary>
            public enum COLUMN_TYPE
            {
                /// <summary>字符型 C</summary>
                COL_TYPE_CHAR = 'C',
                /// <summary>数值型 N</summary>
                COL_TYPE_NUMERIC = 'N',
                /// <summary>浮点型 F</summary>
                COL_TYPE_FLOAT = 'F',
                /// <summary>日期型 D（yyyyMMdd）</summary>
                COL_TYPE_DATE = 'D',
                /// <summary>逻辑型 L</summary>
                COL_TYPE_LOGICAL = 'L',
                /// <summary>备注型 M（只读出块号）</summary>
                COL_TYPE_MEMO = 'M'
            }

            /// <summary>
            /// 版本字节
            /// </summary>
            public byte version = DBASE3_VERSION;

            /// <summary>
            /// 最后修改日期
            /// </summary>
            public DateTime lastUpdate = DateTime.Today;

            /// <summary>
            /// 记录数
            /// </summary>
            public int reCord;

            /// <summary>
            /// 文件头长度（含字段描述和0x0D），即第一条记录的位置
            /// </summary>
            public int headerLen;

            /// <summary>
            /// 每条记录的长度（含删除标志字节）
            /// </summary>
            public int recordLen;

            /// <summary>
            /// 字段数
            /// </summary>
            public int fieldCount;

            /// <summary>
            /// Language driver byte as read from or written to the header.
            /// </summary>
            public byte languageDriver = LANGUAGE_DRIVER_936;
        }

        /// <summary>
        /// 字段描述和当前记录中该字段的值
        /// </summary>
        public struct DBColumn
        {
            /// <summary>
            /// 字段名（最多10个字节，GB2312编码）
            /// </summary>
            public string name;

            /// <summary>
            /// 字段类型
            /// </summary>
            public DBTable.COLUMN_TYPE type;

            /// <summary>
            /// 字段宽度（字节）
            /// </summary>
            public byte width;

            /// <summary>
            /// 小数位数（数值型）
            /// </summary>
            public byte decimals;

            /// <summary>
            /// 当前记录中的值（读出时去掉填充空格）
            /// </summary>
            public string value;

            /// <summary>
            /// 字段在记录中的位置（删除标志为第0字节）
            /// </summary>
            public int offset;
        }
    }
}
