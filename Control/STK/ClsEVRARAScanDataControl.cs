/*
 * Holds static helpers for the ScanInfo table, all run through ClsGlobal.objTempDataConnect. Two
 * mappers turn an origin code into label text, and update writes both labels onto a scan record.
 * Two lookups return the sorted distinct cSelfID and nPrice values. GetQueryData builds a filtered
 * SELECT in which "*" (or a negative or zero number) switches a filter off. It then wraps that
 * query as a derived table and either renames the columns or groups them, depending on
 * statisticType. DeleteQueryData builds the same WHERE clause and deletes the matching rows
 * instead.
 */
using System;
using System.Data;
using DBAccess.EAI;


namespace Control.STK
{
    /// <summary>
    /// 数据控制类.
    /// </summary>
    public class ClsEVRARAScanDataControl
    {
           
        #region 静态函数
        /// <summary>
        /// Maps an origin code to a label: 0 gives "Statistics", and 1, 2 and 3 give the inbound,
        /// stocktake and outbound labels. Any other code, including a negative one, falls to
        /// default and returns an empty string.
        /// </summary>
        public static string getJBLLTypeName(int nOrginType)
        {
            string strFun = string.Empty;

            switch (nOrginType)
            {
                case 0:

                    strFun = "Statistics";
                    break;
                case 1:
                    strFun = "入库";
                    break;
                case 2:
                    strFun = "盘点";
                    break;
                case 3:
                    strFun = "出库";
                    break;
                default:
                    break;
            }

            return strFun;
        }

        /// <summary>
        /// Gives the same labels as getJBLLTypeName for codes 1 to 3 and an empty string for
        /// unknown codes, so the two mappers differ only for code 0, which gives "St" here.
        /// </summary>
        public static string getBillName(int nOrginType)
        {
            string strFun = string.Empty;

            switch (nOrginType)
            {
                case 0:
                    strFun = "St";
                    break;
                case 1:
                    strFun = "入库";
                    break;
                case 2:
                    strFun = "盘点";
                    break;
                case 3:
                    strFun = "出库";
                    break;
                default:
                    break;
            }

            return strFun;
        }

        /// <summary>
        /// Overwrites both nType and nSubType from nOrginType, so a record with an unknown origin
        /// code ends up with two empty strings.
        /// </summary>
        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
            Aobj.nSubType = getBillName(Aobj.nOrginType);
        }

        /// <summary>
        /// Reads the whole table with no filter, so the list holds each distinct cSelfID once,
        /// sorted ascending.
        /// </summary>
        public static DataTable getName()
        {
            string strSql = "select distinct cSelfID from ScanInfo  order by cSelfID";
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// Returns each distinct nPrice once, sorted ascending; these are the values GetQueryData's
        /// Quality argument is compared against.
        /// </summary>
        public static DataTable getQuality()
        {
            string strSql = "select distinct nPrice from ScanInfo  order by nPrice";
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }
        /// <summary>
        /// 获取查询数据.
        /// </summary>
        /// <param name="strFrom">开始.</param>
        /// <param name="strTo">结束.</param>
        /// <param name="strBarcode">条码.</param>
        /// <param name="strOPer">操作员.</param>
        /// <param name="statisticType">统计方式.</param>
        /// <param name="strBillno">单号.</param>
        /// <param name="strColl">仓库.</param>
        /// <param name="strStock">仓位.</param>
        /// <param name="originType">单据类型.</param>
        /// <param name="strChannel">端口.</param>
        /// <param name="strComport">串口.</param>
        /// <param name="savetype">保存状态.</param>
        /// <param name="isAccurate">精确查询.</param>
        /// <param name="ckbNum">不显示0数量.</param>
        /// <param name="ordertype">排序方式.</param>
        /// <param name="struseflag">导出状态.</param>
        /// <returns>返回查询结果集.</returns>
        public static DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strOPer, int statisticType, string strBillno,
            string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, bool ckbNum, int ordertype, string struseflag, double Quality, string Name)
        {
            // The constant "1=1" lets every filter below be appended as " and ..." without
            // checking whether it is the first condition.
            string strSql = "select * from ScanInfo  where 1=1 ";
            // originType is shifted down by one: 0 applies no type filter, 1 selects nOrginType 0,
            // and 4 selects nOrginType 3.
            if (originType > 0)
            {
                strSql = strSql + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);

            }
            // The barcode text is matched against cBarcode or cSelfID; an empty string or "*"
            // skips this filter.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                // In accurate mode both columns must equal the trimmed text. Otherwise the text is
                // wrapped in % for a substring LIKE, so "123" also matches "A1234".
                if (isAccurate)
                {
                    strSql = strSql + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    strSql = strSql + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            // For this and every later text filter, "*" means no filter and any other value is
            // trimmed and compared for equality. A null argument throws NullReferenceException at
            // the Equals call, so callers must pass "*" rather than null.
            if (!Name.Equals("*"))
            {
                strSql = strSql + " and cSelfID = " + ClsCommon.GetSqlString(Name.Trim());

            }
            if (!strOPer.Equals("*"))
            {
                strSql = strSql + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());

            }
            if (!strBillno.Equals("*"))
            {
                strSql = strSql + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());

            }
            if (!strColl.Equals("*"))
            {
                strSql = strSql + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());

            }
            if (!strStock.Equals("*"))
            {
                strSql = strSql + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());

            }
            // The channel must parse as an integer. Text such as "A" appends 1=0 instead, so no
            // row matches at all rather than the filter being ignored.
            if (!strChannel.Equals("*"))
            {
                int nChannel;
                if (int.TryParse(strChannel.Trim(), out nChannel))
                {
                    strSql = strSql + " and nChannel = " + nChannel;
                }
                else
                {
                    strSql = strSql + " and 1=0 ";
                }

            }
            if (!strComport.Equals("*"))
            {
                strSql = strSql + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());

            }
            // A start-of-day time is appended to the From value and an end-of-day time to the To
            // value, so both boundary days are included in full; From and To set to the same day
            // cover that whole day.
            if (!strFrom.Equals("*"))
            {
                strSql = strSql + " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");

            }
            if (!strTo.Equals("*"))
            {
                strSql = strSql + " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");

            }
            if (!struseflag.Equals("*"))
            {
                strSql = strSql + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());

            }
            
            // savetype 1 keeps rows with cScanner 'N' and 2 keeps rows with 'Y'; 0 or any other
            // value applies no scanner filter.
            if (savetype > 0)
            {
                if (savetype == 1)
                {
                    strSql += " and cScanner ='N' ";

                }
                if (savetype == 2)
                {
                    strSql += " and cScanner ='Y' ";

                }
            }
            // This drops single rows whose amount is zero. The grouped modes below also add a
            // HAVING clause on the summed amount.
            if (ckbNum)
            {
                strSql += " and nAmount <> 0 ";
            }
            // A negative Quality such as -1 switches the price filter off; zero or any positive
            // value requires nPrice to equal it exactly.
            if (Quality >= 0.0)
            {
                strSql = strSql + " and nPrice = " + ClsCommon.GetSqlString(Quality);
            }
            // The filtered query becomes derived table "a", and statisticType picks the column
            // shape and grouping. A value outside 0–4 hits default and returns the raw select *
            // with the original column names and no ORDER BY.
            switch (statisticType)
            {
                // Detail mode returns one row per stored row, with each column renamed to its
                // alias, for example ID becomes FID.
                case 1:
                    strSql = " SELECT ID AS FID, nOrginType AS OrginType, nType AS Type, nSubType AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime, nChannel AS Channel, nPort AS Port,  cBill AS Bill, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo, cComrade AS Comrade, cOperator AS Operator, cStock AS Stock,cComradeName AS ComradeName, cOperatorName AS OperatorName, cStockName AS StockName,  cRemark1 AS Remark1, cRemark2 AS Remark2, cRemark3 AS Remark3, cQbarcode AS Qbarcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units, nSumAmount AS SumAmount, bUseFlag AS UseFlag, bUpdateFlag AS UpdateFlag  from ( " + strSql + ") a  ";
                    // ordertype is read only in this mode: 1 sorts by ID, and any other value
                    // sorts by nType, cBarcode, nChannel and nPort.
                    if (ordertype == 1)
                    {
                        strSql += "  order by ID ";
                    }
                    else
                    {
                        strSql += "  order by nType,cBarcode,nChannel,nPort ";
                    }
                    break;
                // This is the finest grouping. Rows merge only when type, origin, cSelfID,
                // barcode, channel, batch, scanner flag, machine, price and bill all match.
                // Amounts are summed and rounded to two decimals, and other columns take max, so a
                // merged group reports the highest ID as FID and the latest OPTime.
                case 0:
                    strSql = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, round(sum(nAmount),2) AS Amount, round(nPrice,2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, nChannel AS Channel, max(nPort) AS Port,  cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, cMachineNo AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSql + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, nChannel,  cbatch, cScanner, cMachineNo, nPrice, cBill ";
                    // The HAVING clause removes groups whose amounts cancel out. Rows of 5 and -5
                    // each pass the row-level nAmount filter, but they sum to 0 and the group is
                    // dropped.
                    if (ckbNum)
                    {
                       strSql += " having sum(nAmount) <> 0 ";
                    }
                    strSql += " order by nType,nOrginType,cSelfID,cBarcode,nChannel,cbatch  ";
                   
                    break;
                // Like mode 0, but channel, scanner, machine and price no longer split groups.
                // Price becomes the rounded average, so rows priced 10 and 11 report 10.5.
                case 2:
                    strSql = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSql + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, cbatch, cBill ";
                    if (ckbNum)
                    {
                        strSql += " having sum(nAmount) <> 0 ";
                    }
                    strSql += "  order by  nType,nOrginType,cSelfID,cBarcode,cbatch ";
                   
                    break;
                // Groups one row per barcode within type, origin, batch and bill. cSelfID is
                // reduced to max, so different SelfIDs sharing a barcode merge into one line.
                case 3:
                    strSql = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, max(cSelfID) AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,   max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSql + ") a GROUP BY nType, nOrginType,  cBarcode, cbatch, cBill ";
                    if (ckbNum)
                    {
                        strSql += " having sum(nAmount) <> 0 ";
                    }
                    strSql += "  order by  nType,nOrginType,cBarcode,cbatch ";
                   
                    break;
                // Mirrors mode 3 with the roles swapped: one row per cSelfID within type, origin,
                // batch and bill, with the barcode reduced to max.
                case 4:
                    strSql = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, max(cBarcode) AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSql + ") a GROUP BY nType, nOrginType, cSelfID,  cbatch, cBill ";
                    if (ckbNum)
                    {
                        strSql += " having sum(nAmount) <> 0 ";
                    }
                    strSql += "  order by  nType,nOrginType,cSelfID,cbatch ";
                   
                    break;
                default:
                    break;
            }
                
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }
        /// <summary>
        /// 删除查询对应的数据.
        /// </summary>
        /// <param name="strBarcode">条码.</param>
        /// <param name="strOPer">操作员.</param>
        /// <returns>返回查询结果集.</returns>
        public static Boolean DeleteQueryData(string strFrom, string strTo, string strBarcode, string strOPer, int statisticType, string strBillno,
          string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, bool ckbNum, int ordertype, string struseflag, double Quality, string Name)
        {
            // Builds exactly the WHERE clause that GetQueryData builds, so the rows removed are
            // the ones its detail mode lists for the same arguments. With every text filter "*",
            // originType 0, savetype 0, ckbNum false and a negative Quality, every row in ScanInfo
            // is deleted.
            string strSql = "delete from ScanInfo  where 1=1 ";
            if (originType > 0)
            {
                strSql = strSql + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);

            }
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    strSql = strSql + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            if (!Name.Equals("*"))
            {
                strSql = strSql + " and cSelfID = " + ClsCommon.GetSqlString(Name.Trim());

            }
            if (!strOPer.Equals("*"))
            {
                strSql = strSql + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());

            }
            if (!strBillno.Equals("*"))
            {
                strSql = strSql + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());

            }
            if (!strColl.Equals("*"))
            {
                strSql = strSql + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());

            }
            if (!strStock.Equals("*"))
            {
                strSql = strSql + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());

            }
            // A non-numeric channel appends 1=0, so the delete removes nothing instead of ignoring
            // the channel filter.
            if (!strChannel.Equals("*"))
            {
                int nChannel;
                if (int.TryParse(strChannel.Trim(), out nChannel))
                {
                    strSql = strSql + " and nChannel = " + nChannel;
                }
                else
                {
                    strSql = strSql + " and 1=0 ";
                }

            }
            if (!strComport.Equals("*"))
            {
                strSql = strSql + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());

            }
            if (!strFrom.Equals("*"))
            {
                strSql = strSql + " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");

            }
            if (!strTo.Equals("*"))
            {
                strSql = strSql + " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");

            }
            if (!struseflag.Equals("*"))
            {
                strSql = strSql + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());

            }
            
            if (savetype > 0)
            {
                if (savetype == 1)
                {
                    strSql += " and cScanner ='N' ";

                }
                if (savetype == 2)
                {
                    strSql += " and cScanner ='Y' ";

                }
            }
            if (ckbNum)
            {
                strSql += " and nAmount <> 0 ";
            }
            if (Quality >= 0.0)
            {
                strSql = strSql + " and nPrice = " + ClsCommon.GetSqlString(Quality);
            }


            // The result is true whether the statement removed many rows or none.
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }
        #endregion

    }
}
