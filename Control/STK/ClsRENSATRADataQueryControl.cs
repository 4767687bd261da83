/*
 * Builds the plan query from the file format settings and runs it against the software database,
 * handing back the first result table or null. The SQL comes from
 * ClsFileFormatControl.getDATASSQLCommand with only the PLAN type given. Every failure path
 * returns null, some after writing an error code and some after logging only.
 */
using System;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 计划数据：这一版本下载到终端的商品文件取自软件数据库中的计划，而不是商品表。
    /// 计划的表和字段与其他软件数据库资料一样由文件格式设置给出：FileFormat 中 ctype 为 "PLANDB" 的
    /// TABLENAME（表名）和 CONDITION（条件），以及 ctype 为 "PLAN" 的字段行（cfieldName 为商品文件的列名
    /// cgoodsID、cbarcode、cgoodsname、cspec、cunits、cbatch、cProductDate、cExpireDate、cremark、famount、
    /// finprice、foutprice_1、foutprice_2，cCustField 为计划表中的字段）。
    /// </summary>
    public static class ClsRENSATRADataQueryControl
    {
        /// <summary>
        /// 计划数据在文件格式设置中的类型名。
        /// </summary>
        public const string FILEPLAN = "PLAN";

        /// <summary>
        /// 从软件数据库取计划数据，列与商品表相同（见类说明）。
        /// 没有设置计划的表或字段、没有数据库连接或查询出错时返回 null（调用方按“无数据”处理）。
        /// </summary>
        public static DataTable get_PlanData()
        {
            try
            {
                ClsFileFormatControl fileFormat = new ClsFileFormatControl();
                // Only the type name is given; the remaining arguments are passed empty and zero.
                string sql = fileFormat.getDATASSQLCommand(FILEPLAN, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0);
                if (sql.Length == 0)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "get_PlanData发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                    return null;
                }
                // With no software-database connection the result is null without any error log,
                // unlike the empty-SQL and empty-result cases.
                if (ClsGlobal.objDataConnect == null)
                {
                    return null;
                }
                DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
                // A DataSet with no tables counts as a failed query. A table with zero rows is
                // still returned, so callers must check Rows.Count themselves.
                if (ds == null || ds.Tables.Count == 0)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0005002", "get_PlanData发生错误", "dt is null", ClsGlobal.ConfigTypeName);
                    return null;
                }
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                // Exceptions go to ClsFormInfo.LogError rather than the error-code log, and also
                // yield null.
                ClsFormInfo.LogError(ex);
                return null;
            }
        }
    }
}
