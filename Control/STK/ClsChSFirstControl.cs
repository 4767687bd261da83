/*
 * Builds an uppercase initials code from a name. ASCII letters and digits are kept in upper case,
 * and full-width ones are first folded to ASCII. Each first-level GB2312 character becomes its
 * pinyin initial by looking up its two-byte code in the table of start codes. Every other
 * character is dropped.
 */
using System;
using System.Text;

namespace Control.STK
{
    /// <summary>
    /// 汉字拼音首字母（助记码）：商品、仓库、供应商、客户名称的拼音缩写，例如“可口可乐”得到“KKKL”。
    /// 取字的 GB2312 区位码，按一级汉字（按拼音排序，B0A1–D7F9）各声母的起始码查出首字母。
    /// </summary>
    public static class ClsChSFirstControl
    {
        /// <summary>
        /// 一级汉字各首字母第一个字的 GB2312 码（高字节×256+低字节），与 letters 一一对应；
        /// 最后一项是一级汉字之后的第一个码。拼音没有以 I、U、V 开头的音节。
        /// </summary>
        private static readonly int[] areaCodes =
        {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7,
            0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6,
            0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA
        };

        /// <summary>
        /// letters[i] is the initial for codes from areaCodes[i] up to just below areaCodes[i+1];
        /// with 23 letters and 24 codes, the last code only bounds Z.
        /// </summary>
        private const string letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        private static Encoding gb2312;

        /// <summary>
        /// The encoding is fetched on first use and reused for every later character.
        /// </summary>
        private static Encoding GB2312
        {
            get
            {
                if (gb2312 == null)
                {
                    gb2312 = Encoding.GetEncoding("GB2312");
                }
                return gb2312;
            }
        }

        /// <summary>
        /// 取拼音首字母串：一级汉字换成大写首字母，英文字母转大写、数字照抄（全角的先转半角），
        /// 其他字符（空格、标点、二级汉字和 GB2312 以外的字）不输出。
        /// </summary>
        /// <param name="text">名称</param>
        /// <returns>首字母串，名称为空时返回空字符串</returns>
        public static string GetChineseSpell(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            StringBuilder spell = new StringBuilder(text.Length);
            foreach (char ch in text)
            {
                char c = ch;
                // Full-width letters and digits (U+FF01..U+FF5E) are the ASCII ones shifted up.
                if (c >= '\uFF01' && c <= '\uFF5E')
                {
                    // For example, full-width 'Ａ' (U+FF21) minus 0xFEE0 gives U+0041 'A', and
                    // full-width '１' becomes '1'.
                    c = (char)(c - 0xFEE0);
                }
                if (c < 0x80)
                {
                    // ASCII spaces and punctuation are skipped here and never reach the GB2312
                    // lookup.
                    if (char.IsLetterOrDigit(c))
                    {
                        spell.Append(char.ToUpperInvariant(c));
                    }
                    continue;
                }
                char first = GetFirstLetter(c);
                if (first != '\0')
                {
                    spell.Append(first);
                }
            }
            return spell.ToString();
        }

        /// <summary>
        /// 一个汉字的拼音首字母；不是一级汉字时返回 '\0'。
        /// </summary>
        private static char GetFirstLetter(char c)
        {
            byte[] bytes = GB2312.GetBytes(new char[] { c });
            // A character GB2312 cannot encode comes back as a single replacement byte, so
            // anything not encoded as two bytes gets no initial.
            if (bytes.Length != 2)
            {
                return '\0';
            }
            int code = bytes[0] * 256 + bytes[1];
            // Codes below the first start or at or above the end marker lie outside the
            // first-level block, so second-level characters and symbols give '\0'.
            if (code < areaCodes[0] || code >= areaCodes[areaCodes.Length - 1])
            {
                return '\0';
            }
            // Scanning downward returns the letter of the highest start code that is not above the
            // code. For example, 0xB0A1 fails every higher start and matches index 0, giving 'A'.
            for (int i = letters.Length - 1; i >= 0; i--)
            {
                if (code >= areaCodes[i])
                {
                    return letters[i];
                }
            }
            return '\0';
        }
    }
}
