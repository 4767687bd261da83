using System.Text;

namespace Control.STK
{
    /// <summary>
    /// 定长字段处理和数据显示
    /// Field widths are counted in bytes of Encoding.Default, as the fixed-width files and the
    /// terminal frames are. GetAsciiString is ClsWIFIDataControl's own and is handed over to it.
    /// FillString does what ClsWIFIDataControl.FillString does, except that it pads to any width:
    /// that copy pads from a 52-space literal, and the fixed-width exports have 100-byte columns.
    /// </summary>
    public static class ClsBitDataControl
    {
        /// <summary>
        /// 右补空格到指定字节长度（左对齐）
        /// </summary>
        public static string FillString(string inputstr, int len)
        {
            inputstr = (inputstr ?? string.Empty).Replace(".0000", ".00");
            return inputstr + new string(' ', PadLength(inputstr, len));
        }

        /// <summary>
        /// 左补空格到指定字节长度（右对齐）
        /// </summary>
        public static string FillStringLeft(string inputstr, int len)
        {
            inputstr = (inputstr ?? string.Empty).Replace(".0000", ".00");
            return new string(' ', PadLength(inputstr, len)) + inputstr;
        }

        /// <summary>
        /// Spaces needed to reach len bytes. Four-decimal numbers have been cut to two
        /// ("12.0000" gives "12.00"); text already at or over len bytes is kept whole, not cut.
        /// </summary>
        private static int PadLength(string inputstr, int len)
        {
            int dLen = Encoding.Default.GetByteCount(inputstr);
            return dLen >= len ? 0 : len - dLen;
        }

        /// <summary>
        /// 按字节位置取子串：从第 startIndex 个字节起取 length 个字节。
        /// 记录比字段短时（行尾字段被截短）只取到末尾，起点超出时返回空串。
        /// </summary>
        public static string getSubString(string strData, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(strData) || startIndex < 0 || length <= 0)
            {
                return string.Empty;
            }
            Encoding enc = Encoding.Default;
            byte[] data = enc.GetBytes(strData);
            if (startIndex >= data.Length)
            {
                return string.Empty;
            }
            if (startIndex + length > data.Length)
            {
                length = data.Length - startIndex;
            }
            return enc.GetString(data, startIndex, length);
        }

        /// <summary>
        /// 以十六进制显示收发的数据（" 0x.." 每字节）
        /// </summary>
        public static string GetAsciiString(byte[] b2, int length)
        {
            return ClsWIFIDataControl.GetAsciiString(b2, length);
        }
    }
}
