/*
 * Starts the program: enables visual styles and GDI+ text rendering for controls, then runs
 * frmMain1 as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace BRATENO
{
    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：运行本版本的主窗口 frmMain1。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Boundary.STK.frmMain1());
        }
    }
}
