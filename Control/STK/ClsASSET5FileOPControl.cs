using System;
using System.Data;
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
            DataTable dtData = ClsNPOIControl.ReadSelectedSheet(filename, hastitle);
            if (dtData == null)
            {
                return false;
            }

            int nError = 0;
            string strSql = "Insert into " + filetype + " (cID,cgoodsID,cbarcode,cgoodsname,cspec,cunits,cstock,corigin,cBatch,cvender,cProductDate,cExpireDate,famount,finprice,foutprice_1,foutprice_2,cremark) "
                + "values ('',?,?,?,?,?,?,?,?,?,?,'',?,0,?,0,?)";
            try
            {
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dtData.Rows[i];
                    string strCode = ClsNPOIControl.GetCell(dr, 0);
                    if (strCode.Length == 0)
                    {
                        continue;
                    }
                    string strAmount = ClsNPOIControl.GetCell(dr, 9);
                    double famount = strAmount.Length == 0 ? 1 : ClsNPOIControl.GetNumber(strAmount);

                    if (ClsGlobal.objTempDataConnect.DataExecute(strSql, strCode, strCode,
                        ClsNPOIControl.GetCell(dr, 1).Replace("\r", "").Replace("\n", ""),
                        ClsNPOIControl.GetCell(dr, 2), ClsNPOIControl.GetCell(dr, 3), ClsNPOIControl.GetCell(dr, 4),
                        ClsNPOIControl.GetCell(dr, 5), ClsNPOIControl.GetCell(dr, 6), ClsNPOIControl.GetCell(dr, 7),
                        getDate(ClsNPOIControl.GetCell(dr, 8)), famount,
                        ClsNPOIControl.GetNumber(ClsNPOIControl.GetCell(dr, 10)), ClsNPOIControl.GetCell(dr, 11)) < 0)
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

            DataTable dtData = ClsNPOIControl.ReadSelectedSheet(filename, hastitle);
            if (dtData == null)
            {
                return false;
            }

            int nError = 0;
            string strSql = "Insert into " + filetype + " (" + strFields + ") values (?,?,?)";
            try
            {
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dtData.Rows[i];
                    string strCode = ClsNPOIControl.GetCell(dr, 0);
                    if (strCode.Length == 0)
                    {
                        continue;
                    }
                    string strName = ClsNPOIControl.GetCell(dr, 1);
                    if (ClsGlobal.objTempDataConnect.DataExecute(strSql, strCode, strName, ClsChSFirstControl.GetChineseSpell(strName)) < 0)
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
