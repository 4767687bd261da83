using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 资产盘点（ASSET5）文件操作：导入资产清单和存放地点
    /// </summary>
    public class ClsASSET5FileOPControl : ClsDataControl
    {
        /// <summary>
        /// 导入资产清单（Excel）
        /// Columns by position: 0 asset code (barcode and goods ID), 1 asset name, 2 spec/model,
        /// 3 unit, 4 department (cstock), 5 storage location code (corigin; the locations
        /// themselves come from ImportExcelBase), 6 user (cBatch), 7 supplier (cvender),
        /// 8 purchase date (cProductDate), 9 quantity, 10 book value (foutprice_1), 11 remark.
        /// These are the goods columns ClsASSETScanDataControl fills the scans from. Dates are
        /// written yyyy-MM-dd when they parse as dates; an empty quantity counts as 1. Rows
        /// without an asset code are skipped. A workbook with several sheets asks which one to
        /// read; cancelling returns false. Returns false when the file cannot be read or any row
        /// is not saved (the rows before it stay in the table).
        /// </summary>
        /// <param name="filetype">表名（GOODS）</param>
        /// <param name="filename">文件</param>
        /// <param name="hastitle">第一行是否为标题行</param>
        public bool ImportExcel(string filetype, string filename, bool hastitle)
        {
            DataTable dtData = readSheet(filename, hastitle);
            if (dtData == null)
            {
                return false;
            }

            int nError = 0;
            string strSql = string.Empty;
            try
            {
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dtData.Rows[i];
                    string strCode = getCell(dr, 0);
                    if (strCode.Length == 0)
                    {
                        continue;
                    }
                    string strAmount = getCell(dr, 9);
                    double famount = strAmount.Length == 0 ? 1 : getNumber(strAmount);

                    strSql = "Insert into " + filetype + " (cID,cgoodsID,cbarcode,cgoodsname,cspec,cunits,cstock,corigin,cBatch,cvender,cProductDate,cExpireDate,famount,finprice,foutprice_1,foutprice_2,cremark) ";
                    strSql += "values (''";
                    strSql += "," + ClsCommon.GetSqlString(strCode);
                    strSql += "," + ClsCommon.GetSqlString(strCode);
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 1).Replace("\r", "").Replace("\n", ""));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 2));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 3));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 4));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 5));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 6));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 7));
                    strSql += "," + ClsCommon.GetSqlString(getDate(getCell(dr, 8)));
                    strSql += ",''";
                    strSql += "," + ClsCommon.GetSqlString(famount);
                    strSql += ",0," + ClsCommon.GetSqlString(getNumber(getCell(dr, 10)));
                    strSql += ",0," + ClsCommon.GetSqlString(getCell(dr, 11)) + ")";
                    if (ClsGlobal.objTempDataConnect.DataExecute(strSql) < 0)
                    {
                        nError++;
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
                return false;
            }
            return nError == 0;
        }

        /// <summary>
        /// 导入基础资料（Excel），如存放地点表 VENDOR
        /// Column 0 is the code and column 1 the name; the third column of the table (the
        /// mnemonic, czjf) is made from the first letters of the name's pinyin. The column names
        /// are the first three fields of the table's FileFormat layout (VENDOR: cvendorID,
        /// cvendorname, czjf). Rows without a code are skipped. Returns false as ImportExcel does.
        /// </summary>
        /// <param name="filetype">表名（VENDOR）</param>
        /// <param name="filename">文件</param>
        /// <param name="hastitle">第一行是否为标题行</param>
        public bool ImportExcelBase(string filetype, string filename, bool hastitle)
        {
            DataTable dtFormat = new ClsFileFormatControl().getFileFormat(filetype);
            if (dtFormat == null || dtFormat.Rows.Count < 3)
            {
                ClsFormInfo.LogInfo("FileFormat " + filetype);
                return false;
            }
            DataRow[] fields = dtFormat.Select(string.Empty, "nseqno");
            string strFields = fields[0]["cfieldName"].ToString() + "," + fields[1]["cfieldName"].ToString() + "," + fields[2]["cfieldName"].ToString();

            DataTable dtData = readSheet(filename, hastitle);
            if (dtData == null)
            {
                return false;
            }

            int nError = 0;
            string strSql = string.Empty;
            try
            {
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dtData.Rows[i];
                    string strCode = getCell(dr, 0);
                    if (strCode.Length == 0)
                    {
                        continue;
                    }
                    string strName = getCell(dr, 1);
                    strSql = "Insert into " + filetype + " (" + strFields + ") values ("
                        + ClsCommon.GetSqlString(strCode) + ","
                        + ClsCommon.GetSqlString(strName) + ","
                        + ClsCommon.GetSqlString(ClsChSFirstControl.GetChineseSpell(strName)) + ")";
                    if (ClsGlobal.objTempDataConnect.DataExecute(strSql) < 0)
                    {
                        nError++;
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
                return false;
            }
            return nError == 0;
        }

        /// <summary>
        /// 读取工作表（多个工作表时让用户选择）；取消或出错时返回 null
        /// </summary>
        private DataTable readSheet(string filename, bool hastitle)
        {
            try
            {
                DataTable dtSheets = ClsNPOIControl.getExcelSheets(filename);
                if (dtSheets == null || dtSheets.Rows.Count == 0)
                {
                    return null;
                }
                string strSheet;
                if (dtSheets.Rows.Count == 1)
                {
                    strSheet = dtSheets.Rows[0][0].ToString().Trim();
                }
                else
                {
                    FrmShowSelect frmSelect = new FrmShowSelect();
                    frmSelect.setData(dtSheets, 0);
                    frmSelect.ShowDialog();
                    if (frmSelect.DialogResult != DialogResult.OK)
                    {
                        return null;
                    }
                    strSheet = frmSelect.selectvalue;
                }
                return ClsNPOIControl.ExcelToDataTable(filename, strSheet, hastitle);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(filename);
                return null;
            }
        }

        /// <summary>
        /// 取单元格文本；列不存在时为空
        /// </summary>
        private static string getCell(DataRow dr, int index)
        {
            if (index >= dr.Table.Columns.Count || dr[index] == DBNull.Value)
            {
                return string.Empty;
            }
            return dr[index].ToString().Trim();
        }

        /// <summary>
        /// 数字单元格；空或不是数字时为 0
        /// </summary>
        private static double getNumber(string value)
        {
            double result;
            if (double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result)
                || double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// 日期单元格写成 yyyy-MM-dd；不是日期时原样保留
        /// </summary>
        private static string getDate(string value)
        {
            DateTime date;
            if (value.Length > 0 && DateTime.TryParse(value, out date))
            {
                return date.ToString("yyyy-MM-dd");
            }
            return value;
        }
    }
}
