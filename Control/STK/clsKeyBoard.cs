using System;
using System.Text;
using System.Windows.Forms;
using Boundary.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// 模拟键盘输出（键盘楔）：把扫描数据作为按键送到当前获得焦点的窗口。
    /// 调用方把条码、数量和分隔符拼成文本传入："\r"、"\r\n" 和单独的 "\n" 按回车键送出，"\t" 按 Tab 键送出，
    /// 其余字符按原样输入。调用来自界面线程，也来自 WiFi 的接收线程。
    /// </summary>
    public static class clsKeyBoard
    {
        private static readonly object objLock = new object();

        /// <summary>
        /// 把文本作为按键送到当前焦点窗口，送完（目标窗口处理完）才返回。
        /// </summary>
        /// <param name="text">要输出的文本</param>
        public static void SetCharTokeyboard(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            string keys = ToSendKeys(text);
            if (keys.Length == 0)
            {
                return;
            }
            // Records typed from several receive threads must not interleave, so one text is sent
            // whole before the next.
            lock (objLock)
            {
                try
                {
                    SendKeys.SendWait(keys);
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                }
            }
        }

        /// <summary>
        /// 转成 SendKeys 的按键串：SendKeys 的控制符 + ^ % ~ ( ) { } [ ] 用花括号括起来按字面输入，
        /// 回车、Tab 写成 {ENTER}、{TAB}，其他控制字符不输出。
        /// </summary>
        private static string ToSendKeys(string text)
        {
            StringBuilder keys = new StringBuilder(text.Length + 8);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                switch (c)
                {
                    case '\r':
                        keys.Append("{ENTER}");
                        // "\r\n" is one line end, so it gives one Enter.
                        if (i + 1 < text.Length && text[i + 1] == '\n')
                        {
                            i++;
                        }
                        break;
                    case '\n':
                        keys.Append("{ENTER}");
                        break;
                    case '\t':
                        keys.Append("{TAB}");
                        break;
                    case '+':
                    case '^':
                    case '%':
                    case '~':
                    case '(':
                    case ')':
                    case '{':
                    case '}':
                    case '[':
                    case ']':
                        keys.Append('{').Append(c).Append('}');
                        break;
                    default:
                        if (!char.IsControl(c))
                        {
                            keys.Append(c);
                        }
                        break;
                }
            }
            return keys.ToString();
        }
    }
}
