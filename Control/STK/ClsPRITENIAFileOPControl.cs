using System;
using System.Data;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// PRITENIA 文件操作
    /// </summary>
    public class ClsPRITENIAFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导入商品资料（Excel）
        /// Columns by position: 0 goods ID, 1 barcode, 2 name, 3 spec, 4 unit, 5 sale price. The
        /// sheet has no quantity: ClsPRITENIAScanDataControl.updateGoodsQty fills it afterwards.
        /// A workbook with several sheets asks which one to read; cancelling returns false. Rows
        /// with neither ID nor barcode are skipped. Returns false when the file cannot be read or
        /// any row is not saved (the rows before it stay in GOODS).
        /// </summary>
        /// <param name="filename">文件</param>
        /// <param name="hastitle">第一行是否为标题行</param>
        public bool ImportExcel(string filename, bool hastitle)
        {
            int nError = 0;
            string strSql = "Insert into Goods (cID,cgoodsID,cbarcode,cgoodsname,cspec,cunits,finprice,foutprice_1,foutprice_2,famount,cremark) "
                + "values ('',?,?,?,?,?,0,?,0,0,'')";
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
                    string strID = ClsNPOIControl.GetCell(dr, 0);
                    string strBarcode = ClsNPOIControl.GetCell(dr, 1);
                    if (strID.Length == 0 && strBarcode.Length == 0)
                    {
                        continue;
                    }
                    if (ClsGlobal.objTempDataConnect.DataExecute(strSql, strID, strBarcode,
                        ClsNPOIControl.GetCell(dr, 2).Replace("\r", "").Replace("\n", ""),
                        ClsNPOIControl.GetCell(dr, 3), ClsNPOIControl.GetCell(dr, 4),
                        ClsNPOIControl.GetNumber(ClsNPOIControl.GetCell(dr, 5))) < 0)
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
