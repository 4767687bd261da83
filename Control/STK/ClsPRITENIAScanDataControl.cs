using System;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// PRITENIA 扫描数据处理
    /// </summary>
    public class ClsPRITENIAScanDataControl
    {
        /// <summary>
        /// 用已盘点数量更新商品数量
        /// Run after the goods list is imported again (ClsPRITENIAFileOPControl.ImportExcel has
        /// no quantity column): each goods row gets the quantity already counted for its barcode
        /// (sum of the stock-count scans, nOrginType 2, in local ScanInfo), 0 when it has none, so
        /// the goods file sent to the terminal shows what has been counted so far.
        /// </summary>
        public static void updateGoodsQty()
        {
            string strSql = "update GOODS set famount=(select sum(s.nAmount) from ScanInfo s where s.nOrginType=2 and s.cBarcode=GOODS.cbarcode) ";
            try
            {
                ClsGlobal.objTempDataConnect.DataExecute(strSql);
                strSql = "update GOODS set famount=0 where famount is null";
                ClsGlobal.objTempDataConnect.DataExecute(strSql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
            }
        }
    }
}
