/*
 * Reads one switch from the export format settings each time it is accessed, and turns the stored
 * display value into a yes/no flag. Every failure along the way counts as no.
 */
using System;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 文件格式参数：导出文件格式（FileFormat 表 ctype 为 "EXPORTOUT" 的设置行）中的开关。
    /// </summary>
    public static class ClsParameterFileFormatControl
    {
        /// <summary>
        /// 导出格式的设置类型（ClsFileFormatControl.FILEEXPORT + "OUT"）。
        /// </summary>
        private const string EXPORTFORMATTYPE = "EXPORTOUT";

        /// <summary>
        /// 允许空文件的设置项（ClsFileFormatControl.ALLOWNULL）。
        /// </summary>
        private const string ALLOWNULLFIELD = "ALLOWNULL";

        /// <summary>
        /// 没有数据时是否照样导出（生成只有标题行的空文件）：导出格式的 ALLOWNULL 设置为 "Y" 时为 true；
        /// 没有这一设置行或读不到时为 false，没有数据就提示而不导出。每次读取都取当前设置。
        /// </summary>
        public static bool sisAllowEmpty
        {
            get
            {
                try
                {
                    // Without the temporary data connection there is nothing to query, so the
                    // switch counts as off instead of throwing.
                    if (ClsGlobal.objTempDataConnect == null)
                    {
                        return false;
                    }
                    // The two constants follow the SQL and fill its two placeholders in order:
                    // ctype first, then cfieldName.
                    DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(
                        "select cdisplayName from FileFormat where ctype=? and cfieldName=?", EXPORTFORMATTYPE, ALLOWNULLFIELD);
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        return false;
                    }
                    // Only the first row counts if the setting appears more than once, and
                    // surrounding spaces and case are ignored. So " y " is on, while "YES" or an
                    // empty value is off.
                    return dt.Rows[0][0].ToString().Trim().Equals("Y", StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception ex)
                {
                    // Any error is logged and read as off.
                    ClsFormInfo.LogError(ex);
                    return false;
                }
            }
        }
    }
}
