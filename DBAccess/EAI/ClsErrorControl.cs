using System;
using System.IO;
using System.Text;

namespace DBAccess.EAI
{
    /// <summary>
    /// 错误日志：把错误追加写入程序目录下 Log 文件夹中的日志文件，每行带日期时间。
    /// </summary>
    public class ClsErrorControl
    {
        /// <summary>
        /// 日志文件夹名，位于 ClsGlobal.xmlConfigPath 之下。
        /// </summary>
        private const string LogFolderName = "Log";

        private static readonly object logLock = new object();

        /// <summary>
        /// 写错误日志。
        /// </summary>
        /// <param name="logNo">错误编号，例如 "EU0005001"</param>
        /// <param name="title">错误标题</param>
        /// <param name="message">错误内容</param>
        /// <param name="configTypeName">配置类型名，决定日志文件名(一般为 ClsGlobal.ConfigTypeName)</param>
        public void WriteErrorLog(string logNo, string title, string message, string configTypeName)
        {
            // Callers log from inside their own catch blocks, so writing the log never throws.
            try
            {
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t"
                    + Clean(logNo) + "\t" + Clean(title) + "\t" + Clean(message);
                lock (logLock)
                {
                    string logFile = GetLogFileName(configTypeName);
                    Directory.CreateDirectory(Path.GetDirectoryName(logFile));
                    File.AppendAllText(logFile, line + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 日志文件的完整路径：xmlConfigPath/Log/&lt;配置类型名&gt;Error.log。
        /// </summary>
        private static string GetLogFileName(string configTypeName)
        {
            return Path.Combine(Path.Combine(ClsGlobal.xmlConfigPath, LogFolderName), configTypeName + "Error.log");
        }

        /// <summary>
        /// One entry stays on one line: line breaks and tabs inside the texts become spaces.
        /// </summary>
        private static string Clean(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            return text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
        }
    }
}
