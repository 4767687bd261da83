/*
 * Builds the stock-check comparison: every Goods row that passes the barcode or goods ID filter,
 * left-joined to scanned quantities summed from ScanInfo rows of origin type 2. flag is 1 for
 * goods that have scans and 0 for the rest. The SQL uses Access-style iif, isnull and * wildcards.
 */
using System;
using System.Data;

using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 扫描统计控制程序
    /// </summary>
    public class ClsPELROREXScanDataControl
    {
        // 库存盘点
        public static DataTable GetDiffQueryData(string strFrom, string strTo, string strBarcode, string strbatch,
            string strOPer, string strBillno,string strStock, bool isAccurate)
        {
            string sqlWhere = string.Empty;
            // An empty or "*" barcode means no goods filter. Exact mode matches barcode or goods
            // ID, and otherwise both are matched with like '*text*'.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate == true)
                {
                    sqlWhere = sqlWhere + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                    sqlWhere = sqlWhere + " or cgoodsID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")"; 
                }
                else
                {
                    sqlWhere = sqlWhere + " and (cBarcode like " + ClsCommon.GetSqlString("*" + strBarcode.Trim() + "*");
                    sqlWhere = sqlWhere + " or cgoodsID like " + ClsCommon.GetSqlString("*" + strBarcode.Trim() + "*")+")";
                }
            }

            // ScanInfo names the goods ID cSelfID, so the same filter is reused with the column
            // renamed. Only the scan side also gets the date range, running from the start of
            // strFrom to the last second of strTo.
            string sqlWhere1 = sqlWhere.Replace("cgoodsID","cSelfID");
            if (!strFrom.Equals("*"))
            {
                sqlWhere1 = sqlWhere1 + " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00")+")";
            }

            if (!strTo.Equals("*"))
            {
                sqlWhere1 = sqlWhere1 + " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
            }

            string sql = @" select a.*,b.checkqty,iif(isnull(b.checkqty),0,1) as flag 
            from (select  cgoodsID AS SelfID, cBarcode AS Barcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units,"
                + "cbatch AS batch, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cremark,"
                + "famount AS stockqty,finprice as inprice,foutprice_1 as outprice   from Goods where 1=1 ";
            sql = sql + sqlWhere + " ) a left join ";
            sql = sql + @"(select  cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, sum(namount) as checkqty      
from ScanInfo 
where nOrginType =2 ";
            // Scans join on barcode and batch. They also need either an equal SelfID, or a goods
            // row without SelfID matched by a scan whose SelfID is null or equals its barcode.
            // Scanned goods sort first.
            sql = sql + sqlWhere1 + " group by  cSelfID , cBarcode , cbatch  ) b on (b.SelfID=a.SelfID or (b.SelfID is null or b.SelfID=b.Barcode) and a.SelfID is null) and b.Barcode=a.Barcode and b.batch=a.batch order by iif(isnull(b.checkqty),0,1) desc,a.SelfID,a.Barcode,a.batch ";

            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

 
    }

}
