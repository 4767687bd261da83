/*
 * Reads item master data through ClsGlobal.objDataConnect and writes to the Goods and ScanInfo
 * tables through ClsGlobal.objTempDataConnect. Two static methods copy item numbers onto Goods
 * rows matched by barcode, and only for items that have exactly one barcode row. GetQueryData
 * builds a filtered ScanInfo query in which "*" means "no filter". It then wraps that query in an
 * outer select that lists, groups or totals the rows, runs it on the temp connection and returns
 * the table.
 */
using System;
using System.Data;
using DBAccess.EAI;
using Boundary.BRATANIA;
using Entity.STK;
using System.Runtime.Remoting;


namespace Control.STK
{
    public class ClsACTScanDataControl : ClsScanDataControl
    {
         /// <summary>
         /// 导出之前更新货号与货主编码
         /// </summary>
        public static void updategoodsinfo()
        {
            // Grouping by item_no with count(*)<2 keeps only items that have a single barcode row,
            // so max(item_barcode) is that one barcode; items with two or more barcodes get no
            // update.
            string strSQL = " select item_no,max(item_barcode) item_barcode,count(*) qty from t_bd_item_barcode group by item_no having count(*)<2";
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(strSQL);
            // When the query returns null or no table, the method returns without touching Goods.
            if (ds == null || ds.Tables.Count == 0) return;
            string cSQL;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Each kept item updates every Goods row whose cBarcode equals its barcode; this
                // can match zero, one or several rows.
                cSQL = "update Goods set cgoodsID=" + ClsCommon.GetSqlString(row["item_no"].ToString())
                    + "  where cBarcode=" + ClsCommon.GetSqlString(row["item_barcode"].ToString());
                // The read comes from objDataConnect, but the update goes through
                // objTempDataConnect, a separate connection.
                ClsGlobal.objTempDataConnect.DataExecute(cSQL);
            }
        }

        /// <summary>
         /// 导出之前更新货号与货主编码
         /// </summary>
        public static void updategoodsinfobysubno()
        {
            // The inner join means items with no barcode row are left out; count(*) counts joined
            // barcode rows, so the having clause again keeps items with exactly one barcode.
            string strSQL =" select i.item_no,max(i.item_subno) item_subno,max(item_barcode) item_barcode,count(*) qty from t_bd_item_info i,t_bd_item_barcode b"+
                " where i.item_no=b.item_no " +
                " group by i.item_no having count(*)<2";
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(strSQL);
            if (ds == null || ds.Tables.Count == 0) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // cgoodsID receives item_subno, and cremark keeps item_no so the next statement
                // can fall back to it.
                strSQL = "update Goods set cgoodsID=" + ClsCommon.GetSqlString(row["item_subno"].ToString())
                    + ",cremark=" + ClsCommon.GetSqlString(row["item_no"].ToString()) + "   where cBarcode=" + ClsCommon.GetSqlString(row["item_barcode"].ToString());
                ClsGlobal.objTempDataConnect.DataExecute(strSQL);
            }
            // Runs once after the loop: any Goods row whose cgoodsID is the text '0' takes its
            // cremark value, including rows the loop did not touch. For example, an item with
            // subno '0' ends with cgoodsID equal to its item_no.
            strSQL = "update Goods set cgoodsID=cremark  where cgoodsID='0'";
            ClsGlobal.objTempDataConnect.DataExecute(strSQL);
        }
        /// <summary>
        /// 得到查询数据
        /// </summary>
        /// <param name="strFrom">开始日期</param>
        /// <param name="strTo">结束日期</param>
        /// <param name="strBarcode">条码</param>
        /// <param name="strbatch">批次号</param>
        /// <param name="strOPer">操作员</param>
        /// <param name="statisticType">1不统计，0按货号统计，其他按商品统计</param>
        /// <param name="strBillno">单据号</param>
        /// <param name="strColl">采集器编号</param>
        /// <param name="strStock">仓库</param>
        /// <param name="originType">作业类型</param>
        /// <param name="strChannel">串口类型id</param>
        /// <param name="savetype">查询保存类型 0 全部  1 未保存  2 保存 </param>
        /// <param name="strComport">串口</param>
        /// <param name="isAccurate">是否精确搜索</param>
        /// <param name="ckbNum">是否排除零数</param>
         public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,
          int statisticType, string strBillno, string strColl, string strStock, int originType, string strChannel,
         string strComport, int savetype, bool isAccurate, bool ckbNum, int ordertype, string struseflag)
         {
             // The "1=1" condition lets every optional filter below be appended as " and ...",
             // whichever filters are active.
             string cSQL = "select * from ScanInfo " + " where 1=1 ";

             if (originType > 0)
             {
                 // originType 0 means all types; otherwise the stored code is one less, so
                 // originType 3 filters nOrginType = 2.
                 cSQL += " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);
             }
             // The length is checked before Trim, so a barcode of only spaces passes this test and
             // becomes an empty comparison. Matches are looked for in either cBarcode or cSelfID.
             if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
             {
                 if (isAccurate)
                 {
                     cSQL += " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID="
                         + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                 }
                 else
                 {
                     // The non-exact mode wraps the trimmed text in % on both sides, so "123"
                     // matches any barcode or self ID that contains 123.
                     cSQL += " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")
                         + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                 }
             }
             if (strbatch.Length > 0 && !strbatch.Equals("*"))
             {
                 if (isAccurate)
                 {
                     cSQL += " and cbatch = " + ClsCommon.GetSqlString(strbatch.Trim());
                 }
                 else
                 {
                     cSQL += " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                 }
             }
             // These filters are skipped only for "*"; an empty string still adds a filter for an
             // empty value.
             if (!strOPer.Equals("*"))
             {
                 cSQL += " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
             }
             if (!strBillno.Equals("*"))
             {
                 cSQL += " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());
             }
             if (!strColl.Equals("*"))
             {
                 cSQL += " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());
             }
             if (!strStock.Equals("*"))
             {
                 cSQL += " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
             }
             if (!strChannel.Equals("*"))
             {
                 int channel;
                 // A numeric channel goes into the SQL unquoted; any other text is passed through
                 // GetSqlString.
                 if (int.TryParse(strChannel.Trim(), out channel))
                 {
                     cSQL += " and nChannel = " + channel;
                 }
                 else
                 {
                     cSQL += " and nChannel = " + ClsCommon.GetSqlString(strChannel.Trim());
                 }
             }
           
             if (!strComport.Equals("*"))
             {
                 cSQL += " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());
             }
             // For system numbers 767 and 757, the date range uses cOPtime compared against text.
             // Other systems compare dtReceive against CDATE-converted text. Either way the bounds
             // cover whole days: from D 00:00:00 to D 23:59:59.
             if (ClsGlobal.defaultSystemNo.Equals("767") || ClsGlobal.defaultSystemNo.Equals("757"))
             {
                 if (!strFrom.Equals("*"))
                 {
                     cSQL += " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                 }
                 if (!strTo.Equals("*"))
                 {
                     cSQL += " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
                 }
             }
             else
             {

                 if (!strFrom.Equals("*"))
                 {
                     cSQL += " and dtReceive>=CDATE(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
                 }
                 if (!strTo.Equals("*"))
                 {
                     cSQL += " and dtReceive<=CDATE(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
                 }
             }
             // struseflag filters bUseFlag unless it is "*".
             if (!struseflag.Equals("*"))
             {
                 cSQL += " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
             }
             // savetype 1 keeps cScanner 'N' and 2 keeps cScanner 'Y'; 0 and any other value add
             // no filter.
             if (savetype > 0)
             {
                 if (savetype == 1)
                 {
                     cSQL += " and cScanner ='N' ";
                 }
                 if (savetype == 2)
                 {
                     cSQL += " and cScanner ='Y' ";
                 }
             }

             // When ckbNum is set, rows with a zero nAmount are left out.
             if (ckbNum)
             {
                 cSQL +=" and nAmount <> 0 ";
             }
             
             
             // Mode 1 returns the filtered rows one by one, with renamed columns. ordertype 1
             // sorts them by ID; any other ordertype sorts by type, barcode, channel and port.
             if (statisticType == 1)//按数据统计
             {
                 cSQL = " SELECT ID AS FID, nOrginType AS OrginType, nType AS Type, nSubType AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime, nChannel AS Channel, nPort AS Port,  cBill AS Bill, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo, cComrade AS Comrade, cOperator AS Operator, cStock AS Stock,  cRemark1 AS Remark1, cRemark2 AS Remark2, cRemark3 AS Remark3, cQbarcode AS Qbarcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units, nSumAmount AS SumAmount, bUseFlag AS UseFlag, bUpdateFlag AS UpdateFlag  from ( " + cSQL + ") a  ";
                 if (ordertype == 1)
                 {
                     cSQL+= "  order by ID ";
                 }
                 else
                 {
                     cSQL+="  order by nType,cBarcode,nChannel,nPort ";
                 }
             }
             else if (statisticType == 0)//按货号统计
             {
                 // Mode 0 groups on type, origin, self ID, barcode, channel, port, batch, scanner,
                 // machine, price and bill. Amount is the sum rounded to 2 places, and most other
                 // columns take max. For example, two rows with the same keys and amounts 1.5 and
                 // 2 give Amount 3.5 and the larger ID as FID.
                 cSQL = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, round(sum(nAmount),2) AS Amount, round(nPrice,2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, nChannel AS Channel, nPort AS Port,  cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, cMachineNo AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cSQL + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, nChannel, nPort, cbatch, cScanner, cMachineNo, nPrice, cBill ";
                 cSQL+=" order by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch  ";
             }
             else//按商品统计
             {
                 // Every other mode groups more coarsely, on type, origin, self ID, barcode, batch
                 // and bill. Price becomes the rounded average, so prices 10 and 12 give 11;
                 // channel, port, scanner and machine fall back to max.
                 cSQL = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cSQL + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, cbatch, cBill ";
                 cSQL += "  order by  nType,nOrginType,cSelfID,cBarcode,cbatch ";
             }
             // The composed query runs on the temp connection, and its result is returned
             // unchanged.
             return ClsGlobal.objTempDataConnect.DataQuery(cSQL);
         }

    }
}
