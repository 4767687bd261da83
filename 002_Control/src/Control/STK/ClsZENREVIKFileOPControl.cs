using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// ZENREVIK 文件操作
    /// </summary>
    public class ClsZENREVIKFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导入商品资料（Excel）
        /// Columns by position: 0 barcode, 1 goods ID, 2 name, 3 spec, 4 unit, 5 stock quantity,
        /// 6 cost price, 7 sale price; a missing goods ID takes the barcode. A workbook with
        /// several sheets asks which one to read; cancelling returns false. Rows without a barcode
        /// are skipped. Returns false when the file cannot be read or any row is not saved (the
        /// rows before it stay in GOODS).
        /// <param name="filename">文件</param>
        /// <param name="hastitle">第一行是否为标题行</param>
        public bool ImportExcel(string filename, bool hastitle)
        {
            int nError = 0;
            string strSql = string.Empty;
            try
            {
                DataTable dtSheets = ClsNPOIControl.getExcelSheets(filename);
                if (dtSheets == null || dtSheets.Rows.Count == 0)
                {
                    return false;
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
                        return false;
                    }
                    strSheet = frmSelect.selectvalue;
                }

                DataTable dtData = ClsNPOIControl.ExcelToDataTable(filename, strSheet, hastitle);
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dtData.Rows[i];
                    string strBarcode = getCell(dr, 0);
                    if (strBarcode.Length == 0)
                    {
                        continue;
                    }
                    string strID = getCell(dr, 1);
                    if (strID.Length == 0)
                    {
                        strID = strBarcode;
                    }
                    strSql = "Insert into Goods (cID,cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,finprice,foutprice_1,foutprice_2,cremark) ";
                    strSql += "values (''";
                    strSql += "," + ClsCommon.GetSqlString(strID);
                    strSql += "," + ClsCommon.GetSqlString(strBarcode);
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 2).Replace("\r", "").Replace("\n", ""));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 3));
                    strSql += "," + ClsCommon.GetSqlString(getCell(dr, 4));
                    strSql += "," + ClsCommon.GetSqlString(getNumber(getCell(dr, 5)));
                    strSql += "," + ClsCommon.GetSqlString(getNumber(getCell(dr, 6)));
                    strSql += "," + ClsCommon.GetSqlString(getNumber(getCell(dr, 7)));
                    strSql += ",0,'')";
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
    }
}
