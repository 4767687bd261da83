using System;
using System.Data;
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
        /// </summary>
        /// <param name="filename">文件</param>
        /// <param name="hastitle">第一行是否为标题行</param>
        public bool ImportExcel(string filename, bool hastitle)
        {
            int nError = 0;
            string strSql = "Insert into Goods (cID,cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,finprice,foutprice_1,foutprice_2,cremark) "
                + "values ('',?,?,?,?,?,?,?,?,0,'')";
            try
            {
                DataTable dtData = ClsNPOIControl.ReadSelectedSheet(filename, hastitle);
                if (dtData == null)
                {
                    return false;
                }
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dtData.Rows[i];
                    string strBarcode = ClsNPOIControl.GetCell(dr, 0);
                    if (strBarcode.Length == 0)
                    {
                        continue;
                    }
                    string strID = ClsNPOIControl.GetCell(dr, 1);
                    if (strID.Length == 0)
                    {
                        strID = strBarcode;
                    }
                    if (ClsGlobal.objTempDataConnect.DataExecute(strSql, strID, strBarcode,
                        ClsNPOIControl.GetCell(dr, 2).Replace("\r", "").Replace("\n", ""),
                        ClsNPOIControl.GetCell(dr, 3), ClsNPOIControl.GetCell(dr, 4),
                        ClsNPOIControl.GetNumber(ClsNPOIControl.GetCell(dr, 5)),
                        ClsNPOIControl.GetNumber(ClsNPOIControl.GetCell(dr, 6)),
                        ClsNPOIControl.GetNumber(ClsNPOIControl.GetCell(dr, 7))) < 0)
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
    }
}
