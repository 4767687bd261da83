using System;
using System.Windows.Forms;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 提示信息和日志（POS/X7 数据处理使用）
    /// The same messages and log as ClsFormInfo under the name the POS and X7 data code calls;
    /// every member hands over to ClsFormInfo, so there is one log file.
    /// </summary>
    public static class ClsFormInfo2
    {
        /// <summary>
        /// 记录异常
        /// </summary>
        public static void LogError(Exception ex)
        {
            ClsFormInfo.LogError(ex);
        }

        /// <summary>
        /// 记录信息
        /// </summary>
        public static void LogInfo(string message)
        {
            ClsFormInfo.LogInfo(message);
        }

        /// <summary>
        /// 警告提示
        /// </summary>
        public static void ShowWarning(Form owner, string message)
        {
            ClsFormInfo.ShowWarning(owner, message);
        }
    }
}
