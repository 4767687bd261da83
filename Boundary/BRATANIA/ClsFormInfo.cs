using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BRATENO.Properties;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 提示信息和日志
    /// Message boxes shown by the forms (owned by the form when one is given) and the program log.
    /// The log is a dated text file in the "log" folder under ClsGlobal.xmlConfigPath.
    /// </summary>
    public static class ClsFormInfo
    {
        /// <summary>
        /// Serialises writers: scans are logged from socket and serial threads at the same time.
        /// </summary>
        private static readonly object logLock = new object();

        #region 提示框

        /// <summary>
        /// 错误提示
        /// </summary>
        public static void ShowError(Form owner, string message)
        {
            ShowMessage(owner, message, Resources.rsError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 错误提示，同时记录异常；异常信息附在提示后面
        /// </summary>
        public static void ShowError(Form owner, string message, Exception ex)
        {
            LogError(ex);
            ShowMessage(owner, AppendException(message, ex), Resources.rsError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 信息提示
        /// </summary>
        public static void ShowInformation(Form owner, string message)
        {
            ShowMessage(owner, message, Resources.rsInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 警告提示
        /// </summary>
        public static void ShowWarning(Form owner, string message)
        {
            ShowMessage(owner, message, Resources.rsWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 确认提示：确定返回 DialogResult.OK，取消返回 DialogResult.Cancel
        /// </summary>
        public static DialogResult ShowConfirm(Form owner, string message)
        {
            return ShowMessage(owner, message, Resources.rsConfirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// 保存失败（参数保存或扫描数据保存），同时记录异常
        /// </summary>
        public static void ShowSaveFail(Form owner, Exception ex)
        {
            ShowError(owner, Resources.rsOPFail, ex);
        }

        /// <summary>
        /// 参数修改成功
        /// </summary>
        public static void ShowEditSuccess(Form owner)
        {
            ShowInformation(owner, Resources.rsSetupSucess);
        }

        /// <summary>
        /// 删除失败，同时记录异常
        /// </summary>
        public static void ShowDeleteFail(Form owner, Exception ex)
        {
            ShowError(owner, Resources.rsOPFail, ex);
        }

        /// <summary>
        /// 删除成功
        /// </summary>
        public static void ShowDeleteSuccess(Form owner)
        {
            ShowInformation(owner, Resources.rsDeleteSuccess);
        }

        /// <summary>
        /// 操作成功
        /// </summary>
        public static void ShowOPSuccess(Form owner)
        {
            ShowInformation(owner, Resources.rsOPSuccess);
        }

        /// <summary>
        /// Shows the box owned by the form. Callers on socket or serial threads pass their form
        /// (or null), so the call is moved onto the form's thread when needed; a form that is
        /// gone or has no window yet is not used as owner.
        /// </summary>
        private static DialogResult ShowMessage(Form owner, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (owner == null || owner.IsDisposed || !owner.IsHandleCreated)
            {
                return MessageBox.Show(message, caption, buttons, icon);
            }
            if (owner.InvokeRequired)
            {
                return (DialogResult)owner.Invoke(new Func<DialogResult>(() => MessageBox.Show(owner, message, caption, buttons, icon)));
            }
            return MessageBox.Show(owner, message, caption, buttons, icon);
        }

        private static string AppendException(string message, Exception ex)
        {
            if (ex == null)
            {
                return message;
            }
            return message + Environment.NewLine + ex.Message;
        }

        #endregion 提示框

        #region 日志

        /// <summary>
        /// 记录异常（写入日志文件，不抛出异常）
        /// </summary>
        public static void LogError(Exception ex)
        {
            WriteLog("ERROR", ex == null ? string.Empty : ex.ToString());
        }

        /// <summary>
        /// 记录信息（写入日志文件，不抛出异常）
        /// </summary>
        public static void LogInfo(string message)
        {
            WriteLog("INFO", message);
        }

        /// <summary>
        /// Appends one entry to log\yyyyMMdd.log under the program's folder. Logging is called
        /// from catch blocks, so it never throws: a failure to write is dropped.
        /// </summary>
        private static void WriteLog(string level, string message)
        {
            try
            {
                string logDir = Path.Combine(GetBasePath(), "log");
                string logFile = Path.Combine(logDir, DateTime.Now.ToString("yyyyMMdd") + ".log");
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine;
                lock (logLock)
                {
                    Directory.CreateDirectory(logDir);
                    System.IO.File.AppendAllText(logFile, line, Encoding.UTF8);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// ClsGlobal.xmlConfigPath, or the program's folder while the settings are not available.
        /// </summary>
        private static string GetBasePath()
        {
            string basePath = null;
            try
            {
                basePath = DBAccess.EAI.ClsGlobal.xmlConfigPath;
            }
            catch
            {
            }
            if (string.IsNullOrEmpty(basePath))
            {
                basePath = AppDomain.CurrentDomain.BaseDirectory;
            }
            return basePath;
        }

        #endregion 日志
    }
}
