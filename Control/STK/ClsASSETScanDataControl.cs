/*
 * Reads and writes the ScanInfo scan table through ClsGlobal.objTempDataConnect, and fills the
 * MachineSheet table through ClsGlobal.objDataConnect. Every SQL statement is built by string
 * concatenation. A scan record is prepared by update and stored by insertScanInfo. Later,
 * updateNullScanDataAsset finds rows whose bUpdateFlag is 'N', adds goods details to each and
 * passes it to UpdateNullScanInfoAsset, which sets the flag to 'Y'. The query methods return
 * scanned rows together with goods rows whose barcode was never scanned; DeleteQueryData and
 * UpdateQueryData use similar filters to delete or flag rows, and in all of them a filter argument
 * of "*" means no restriction.
 */
using System;
using System.Data;
using DBAccess.EAI;
using Boundary.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// 媒质层，提供对数据对象操作的方法。
    /// </summary>
    public class ClsASSETScanDataControl : ClsScanDataControl
    {        
        /// <summary>
        /// Maps an nOrginType code to its display name. Codes 0 to 5 each have a name; any other
        /// value, including a negative one, yields an empty string. update stores this name in
        /// nType, so nType holds text rather than the number.
        /// </summary>
        public static string getTypeName(Int32 nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0:  str = "无单收货"; break;
                case 1: str = "按单收货"; break;
                case 2: str = "盘点"; break;
                case 3: str = "XX"; break;
                case 4: str = "要货"; break;
                case 5: str = "价签收集"; break;
            }
            return str;
        }
        /// <summary>
        /// Returns the two-letter bill code for the same 0 to 5 nOrginType codes that getTypeName
        /// uses, or an empty string for any other code.
        /// </summary>
        public static string getBillName(Int32 nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0: str = "PI"; break;
                case 1: str = "SO"; break;
                case 2: str = "CR"; break;
                case 3: str = "RO"; break;
                case 4: str = "MO"; break;
                case 5: str = "TP"; break;
            }
            return str;
        }
        /// <summary>
        /// Prepares a scan record before it is stored. The bill number is copied into cRemark3,
        /// nType gets the text from getTypeName, and bUseFlag starts as 'N' for code 5 and as 'X'
        /// for every other code. For example, nOrginType 1 gives the by-order receiving name and
        /// bUseFlag 'X'. UpdateQueryData can later set bUseFlag to 'Y', and UpdateNullScanInfoAsset
        /// overwrites cRemark3 with the inprice text, so the bill copy lasts only until the row
        /// gets its goods details.
        /// </summary>
        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            Aobj.cRemark3 = Aobj.cBill;
            Aobj.nType = getTypeName(Aobj.nOrginType);
            if (Aobj.nOrginType == 5)
            {
                Aobj.bUseFlag = "N";
            }
            else
            {
                Aobj.bUseFlag = "X";
            }            
        }

        /// <summary>
        /// Lists every value used either as a bill number in ScanInfo or as a stock code in Goods,
        /// sorted. The UNION already merges values that appear in both sources.
        /// </summary>
        public DataTable getAddress()
        {
            string cmdText = "select distinct Bill from (select distinct  cBill as Bill from ScanInfo UNION  select cStock as  Bill from Goods) order by Bill";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }


        /// <summary>
        /// Writes one ScanInfo row. The 24 column names and the 24 values below must stay in the
        /// same order, so a new column has to be added at the matching position in both lists. Only
        /// an exception produces 2, after the error and the SQL are logged; the boolean from
        /// DataExecute is not checked here, unlike in insertDB.
        /// </summary>
        public static Int32 insertScanInfo(Entity.STK.ClsScanInfo Aobj)
        {
            string strSql = string.Empty;
            try
            {
                strSql = "Insert into ScanInfo (nType,cBarcode,cBatch,cProductDate,cExpireDate,cSelfID,nAmount,nPrice,dtReceive,nChannel,nPort,nSubType,cBill,cComrade,cOperator,cStock,cOPtime,nOrginType,cRemark1,cRemark2,cRemark3,cMachineNo,bUseFlag,cScanner) ";
                strSql += "values ( ";
                strSql += ClsCommon.GetSqlString(Aobj.nType) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cBarcode) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cBatch) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cProductDate) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cExpireDate) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cSelfID) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.nAmount) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.nPrice) + ", ";
                // dtReceive goes into the statement as year-month-day text with a 24-hour time and
                // seconds, not as a DateTime value.
                strSql += ClsCommon.GetSqlString(Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss")) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.nChannel) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.nPort) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.nSubType) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cOperator) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.nOrginType) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cRemark1) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cRemark2) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cRemark3) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cMachineNo) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.bUseFlag) + ", ";
                strSql += ClsCommon.GetSqlString(Aobj.cScanner);
                strSql += ")";
                ClsGlobal.objTempDataConnect.DataExecute(strSql);
            }
            catch (Exception e)
            {
                // If the exception is thrown while the statement is being built, strSql holds only
                // the part built so far, and that partial text is what gets logged.
                ClsFormInfo.LogError(e);
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Empties MachineSheet completely on objDataConnect, not on the temporary connection used
        /// for ScanInfo; insertDB adds rows to the same table. Returns 0 when DataExecute reports
        /// success, and 2 when it reports failure or throws.
        /// </summary>
        public static Int32 DeleteDB()
        {
            string strSql = string.Empty;
            try
            {
                strSql = "delete from  MachineSheet";
                if (ClsGlobal.objDataConnect.DataExecute(strSql))
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
        }

        /// <summary>
        /// Copies one scan record into MachineSheet on objDataConnect, pairing each value with a
        /// column by position. cBill becomes ID, cStock becomes StoreID, cSelfID becomes GoodsID,
        /// cRemark1 becomes ToStoreID, nOrginType becomes Type, cComrade becomes VendorID, nType
        /// becomes Memo and nSerial becomes SN, continuing in this way down to cOPTime as
        /// OrderDate. Return codes match DeleteDB: 0 on success, and 2 on a false result or an
        /// exception.
        /// </summary>
        public static Int32 insertDB(Entity.STK.ClsScanInfo Aobj)
        {
            string strSql = string.Empty;
            try
            {
                strSql = "INSERT INTO MachineSheet(ID,StoreID,GoodsID,ToStoreID,Type,VendorID,Memo,SN,Qty,Price,Flag,CounterNo,IsNewOrder,SheetType,OrderDate) VALUES (";
                strSql += ClsCommon.GetSqlString(Aobj.cBill) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.cStock) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.cRemark1) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.nOrginType) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.cComrade) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.nType) + ",";
                // nSerial is cast to long before it is passed to GetSqlString.
                strSql += ClsCommon.GetSqlString((long)Aobj.nSerial) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.nPrice) + ",";
                // Flag is written as the literal 0 for every inserted row.
                strSql += "0,";
                strSql += ClsCommon.GetSqlString(Aobj.cRemark2) + ",";
                // nStartFlag fills IsNewOrder and nEndFlag fills SheetType; these column names do
                // not follow the field names, so check this pairing when either side changes.
                strSql += ClsCommon.GetSqlString(Aobj.nStartFlag) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.nEndFlag) + ",";
                strSql += ClsCommon.GetSqlString(Aobj.cOPTime) + ")";
                if (ClsGlobal.objDataConnect.DataExecute(strSql))
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
        }
        

        /// <summary>
        /// Selects the scan rows still waiting for goods details, those whose bUpdateFlag is 'N'.
        /// Only the key and the two identifiers used for the look-up are returned.
        /// </summary>
        public DataTable GetNullScanInfoDataAsset()
        {
            string cmdText = " select ID, cSelfID,cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// For each waiting row, looks up goods data by cSelfID and barcode: with getGoodsinfoData2
        /// when isLocal is true, and with getDBGoodsinfoData otherwise. It then writes the first
        /// match back through UpdateNullScanInfoAsset. A row with no match is still written, with
        /// empty text and zero numbers, which sets bUpdateFlag to 'Y' so that row is not looked up
        /// again; only a null look-up result leaves it at 'N'. The method returns true in every
        /// case, including when no rows were waiting.
        /// </summary>
        public bool updateNullScanDataAsset(bool isLocal)
        {            
            DataTable dtNullScan = GetNullScanInfoDataAsset();
            if (dtNullScan.Rows.Count > 0)
            {
                // These locals are declared once, outside the loop, so each branch below must
                // assign every value it passes on. The no-match branch resets all of them so that
                // one row's goods data cannot carry over to the next row.
                DataTable dt;
                string barcode, spec, unit, taxFlag, selfID, goodsname, cunits, remark, Amount;
                double stockqty;
                string stock = string.Empty;
                string corigin = string.Empty;
                string cProductDate = string.Empty;
                string cvender = string.Empty;
                string cBatch = string.Empty;
                string cExpireDate = string.Empty;
                Double finPrice = 0;
                Double foutPirce1 = 0;
                Double foutPrice2 = 0;
                string id;
                foreach (DataRow dr in dtNullScan.Rows)
                {
                    id = dr["ID"].ToString();
                    barcode = dr["cBarcode"].ToString();
                    selfID = dr["cSelfID"].ToString();


                    if (isLocal)
                    {
                        dt = getGoodsinfoData2(selfID, barcode);
                    }
                    else
                    {
                        dt = getDBGoodsinfoData(selfID, barcode);
                    }
                    // A failed business-database look-up leaves the row for the next update.
                    if (dt == null)
                    {
                        continue;
                    }
                    // When the look-up returns several rows, only the first is used.
                    if (dt.Rows.Count > 0)
                    {
                        
                        taxFlag = dt.Rows[0]["cgoodsID"].ToString(); //goodsid
                        goodsname = dt.Rows[0]["cgoodsname"].ToString();
                        barcode = dt.Rows[0]["cbarcode"].ToString();
                        spec = dt.Rows[0]["cspec"].ToString();
                        unit = dt.Rows[0]["cunits"].ToString();
                        cvender = dt.Rows[0]["cvender"].ToString();
                        cBatch = dt.Rows[0]["cBatch"].ToString();
                        remark = dt.Rows[0]["cremark"].ToString();
                        Amount = dt.Rows[0]["famount"].ToString();
                        // Each numeric column is parsed with Double.Parse under the current
                        // culture. An empty or malformed value falls back to 0 instead of stopping
                        // the loop; a DBNull cell, for example, becomes an empty string and
                        // therefore 0.
                        try
                        {
                            stockqty = Double.Parse(Amount);
                        }
                        catch
                        {
                            stockqty = 0;
                        }
                        // Amount is reused as a scratch string for each price column in turn.
                        Amount = dt.Rows[0]["finprice"].ToString();
                        try
                        {
                            finPrice = Double.Parse(Amount);
                        }
                        catch
                        {
                            finPrice = 0;
                        }
                        Amount = dt.Rows[0]["foutprice_1"].ToString();
                        try
                        {
                            foutPirce1 = Double.Parse(Amount);
                        }
                        catch
                        {
                            foutPirce1 = 0;
                        }
                        Amount = dt.Rows[0]["foutprice_2"].ToString();
                        try
                        {
                            foutPrice2 = Double.Parse(Amount);
                        }
                        catch
                        {
                            foutPrice2 = 0;
                        }
                        stock = dt.Rows[0]["cstock"].ToString();
                        corigin = dt.Rows[0]["corigin"].ToString();
                        cunits = dt.Rows[0]["cunits"].ToString();
                        cProductDate = dt.Rows[0]["cProductDate"].ToString();
                        cExpireDate = dt.Rows[0]["cExpireDate"].ToString();
                    }
                    else
                    {
                        // No goods row was found, so the scan is still marked as processed, with
                        // blank details and zero prices and stock.
                        taxFlag = string.Empty;
                        goodsname = string.Empty;
                        spec = string.Empty;
                        unit = string.Empty;
                        stockqty = 0;
                        stock = string.Empty;
                        corigin = string.Empty;
                        cvender = string.Empty;
                        cunits = string.Empty;
                        
                        cProductDate = string.Empty;
                        cvender = string.Empty;
                        cBatch = string.Empty;
                        remark = string.Empty;
                        cExpireDate = string.Empty;
                        finPrice = 0;
                        foutPirce1 = 0;
                        foutPrice2 = 0;
                    }
                   
                        // Called for matched and unmatched rows alike; its boolean result is not
                        // checked.
                        UpdateNullScanInfoAsset(id, goodsname, spec, unit, stockqty,stock, corigin,
                            cunits, cProductDate,  cvender,cBatch,finPrice, foutPirce1,foutPrice2, cExpireDate, remark);
                   
                }
            }
            return true;
        }

        /// <summary>
        /// Fills the goods columns of one ScanInfo row and sets bUpdateFlag to 'Y' in the same
        /// statement. The columns do not match the parameter names. outprice1 goes to nPrice,
        /// replacing the scanned price; vendor goes to cComrade, corigin to cComradeName, remark to
        /// cremark1 and stockqty to nSumAmount. outprice2 and inprice are stored as text in
        /// cremark2 and cremark3. GetQueryData5 and GetQueryData2 read these back as outprice2,
        /// inPrice and stockqty. Returns true whatever DataExecute reports.
        /// </summary>
        public bool UpdateNullScanInfoAsset(string id, string goodsname, string spec, string unit, double stockqty,
          string stock, string corigin, string cunits, string cProductDate, string vendor, string cBatch, double inprice,
          double outprice1, double outprice2, string cExpireDate, string remark)
        {
            string strSql = " update  ScanInfo set bUpdateFlag='Y',cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit)
                             + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + ", nPrice=" + ClsCommon.GetSqlString(outprice1) + ", cStock=" + ClsCommon.GetSqlString(stock) + ", cBatch=" + ClsCommon.GetSqlString(cBatch)
                           + ", cComrade=" + ClsCommon.GetSqlString(vendor) + ", cComradeName=" + ClsCommon.GetSqlString(corigin) + ", cremark1=" + ClsCommon.GetSqlString(remark) + ", cExpireDate=" + ClsCommon.GetSqlString(cExpireDate)
                           + ", cProductDate=" + ClsCommon.GetSqlString(cProductDate) + ", cremark2=" + ClsCommon.GetSqlString(outprice2.ToString()) + ", cremark3=" + ClsCommon.GetSqlString(inprice.ToString());
            // id is the ID value read by GetNullScanInfoDataAsset, and it is appended as it
            // stands, without going through GetSqlString.
            strSql += " where ID= " + id;
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }        

        /// <summary>
        /// Returns one row per ScanInfo record, plus goods rows whose barcode never appears in
        /// ScanInfo. These goods-only rows carry FID 0, OrginType -1, and empty Type, Receive,
        /// OPTime, MachineNo and Operator. The stock and range filters in strSql1 are applied
        /// inside both halves, since both tables have cStock, cunits and cProductDate. The barcode,
        /// batch, operator and time filters are applied to the aliased columns of the combined
        /// result.
        /// </summary>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strStock, Int32 originType, Boolean isAccurate, 
            string struseflag,string strBuyFrom,string strBuyTo,string strUseFrom,string strUseTo)
        {
            // strBuyFrom and strBuyTo bound cunits, and strUseFrom and strUseTo bound
            // cProductDate, all as text comparisons. Each bound is separate, so one side can be
            // "*" while the other still applies.
            string strSql1 = string.Empty;
            if (!strStock.Equals("*"))
            {
                strSql1 = strSql1 + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strBuyFrom.Equals("*"))
            {
                strSql1 = strSql1 + " and cunits>=" + ClsCommon.GetSqlString(strBuyFrom);
            }
            if (!strBuyTo.Equals("*"))
            {
                strSql1 = strSql1 + " and cunits<=" + ClsCommon.GetSqlString(strBuyTo);
            }
            if (!strUseFrom.Equals("*"))
            {
                strSql1 = strSql1 + " and cProductDate>=" + ClsCommon.GetSqlString(strUseFrom);
            }
            if (!strUseTo.Equals("*"))
            {
                strSql1 = strSql1 + " and cProductDate<=" + ClsCommon.GetSqlString(strUseTo);
            }
            
            // In the scan half, batch and Address both come from cComradeName. In the goods half,
            // batch comes from corigin, and Address and flagname both come from cBatch. A batch
            // filter therefore matches different source columns in the two halves. UNION also
            // merges rows that come out identical.
            string strSql = " select ID AS FID, nOrginType AS OrginType, nType AS Type, cSelfID AS SelfID, "
            + "cBarcode AS Barcode, cComradeName AS batch,nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime,"
            + " cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo, cStock AS Stock, cgoodsname AS goodsname,"
            + " cspec AS spec, cunits AS units,cComrade as vender,cComradeName as Address,cBatch as flagname,cOperator as Operator  from ScanInfo  " 
            + "where 1=1  " + strSql1
            + " UNION select 0 AS FID, -1 AS OrginType, '' AS Type,  cgoodsID AS SelfID, "
            + "cBarcode AS Barcode, corigin AS batch,0 AS Amount, foutprice_2 AS Price, '' AS Receive, '' AS OPTime,"
            + " cProductDate AS ProductDate, cExpireDate AS ExpireDate, '' AS MachineNo, cStock AS Stock, cgoodsname AS goodsname,"
            + " cspec AS spec, cunits AS units,cvender as vender,cBatch as Address,cBatch as flagname,'' as Operator   from goods  g "
            + "where 1=1   " + strSql1 + " and g.cbarcode not in (select cbarcode from ScanInfo ) ";
            // Wrapping the union as the derived table aa lets the conditions below use the aliases
            // Barcode, SelfID, batch, Operator and OPtime. The 1=1 lets each condition start with
            // " and ".
            strSql = "select * from (" + strSql + ") aa where 1=1  ";
            // An empty barcode is treated like "*". With isAccurate, the text must equal Barcode
            // or SelfID exactly; otherwise it is wrapped in % and matched as a substring of
            // either, so "123" also finds "A1234".
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or SelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    strSql = strSql + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or SelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and batch = " + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    strSql = strSql + " and batch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }
            // Unlike barcode and batch, an empty operator string is not skipped; it filters for an
            // empty Operator, which the goods-only rows have.
            if (!strOPer.Equals("*"))
            {
                strSql = strSql + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            // Each day bound is widened to a whole day by appending midnight or the last second,
            // then compared as text with OPtime. Goods-only rows have an empty OPtime, which sorts
            // before any lower bound, so a from-day removes them, while a to-day on its own keeps
            // them.
            if (!strFrom.Equals("*"))
            {
                strSql = strSql + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                strSql = strSql + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            strSql += "  order by Barcode "; 
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }


        /// <summary>
        /// Works like GetQueryData, but scanned rows are grouped by bill, origin type, type name,
        /// self ID and barcode. nAmount is summed and each other column takes its maximum. Each row
        /// also shows the goods details written by UpdateNullScanInfoAsset as remark, inPrice,
        /// outprice2 and stockqty. Goods-only rows use cStock as their Bill. Example: two scans of
        /// one barcode on one bill with amounts 3 and 4 give a single row with Amount 7, whose FID
        /// is the larger of the two IDs.
        /// </summary>
        public DataTable GetQueryData5(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strStock, string billno, Int32 originType, Boolean isAccurate,
            string struseflag, string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            string strSql1 = string.Empty;
            if (!strStock.Equals("*"))
            {
                strSql1 = strSql1 + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strBuyFrom.Equals("*"))
            {
                strSql1 = strSql1 + " and cunits>=" + ClsCommon.GetSqlString(strBuyFrom);
            }
            if (!strBuyTo.Equals("*"))
            {
                strSql1 = strSql1 + " and cunits<=" + ClsCommon.GetSqlString(strBuyTo);
            }
            if (!strUseFrom.Equals("*"))
            {
                strSql1 = strSql1 + " and cProductDate>=" + ClsCommon.GetSqlString(strUseFrom);
            }
            if (!strUseTo.Equals("*"))
            {
                strSql1 = strSql1 + " and cProductDate<=" + ClsCommon.GetSqlString(strUseTo);
            }

            // max() is taken column by column, so in a grouped row the ProductDate and the
            // ExpireDate can come from different scans.
            string strSql = " select cBill as Bill, max(ID) AS FID, nOrginType AS OrginType, nType AS Type, cSelfID AS SelfID, "
            + "cBarcode AS Barcode, max(cbatch) AS batch,sum(nAmount) AS Amount, max(nPrice) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime,"
            + " max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, "
            +" max(cStock) AS Stock, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units,max(cComrade) as vender,max(cComradeName) as OPer,max(cremark1) as remark ,max(cremark3) as inPrice, max(cremark2) as outprice2,max(nSumAmount) as stockqty from ScanInfo  "
            + "where 1=1  " + strSql1
            + " group by   nOrginType, nType , cSelfID , cBarcode,cBill "
            + " UNION select cStock as Bill, 0 AS FID, -1 AS OrginType, '' AS Type,  cgoodsID AS SelfID, " 
            + "cBarcode AS Barcode, cbatch AS batch,0 AS Amount, foutprice_1 AS Price, '' AS Receive, '' AS OPTime, "
            + " cProductDate AS ProductDate, cExpireDate AS ExpireDate, '' AS MachineNo, cStock AS Stock, cgoodsname AS goodsname,"
            + " cspec AS spec, cunits AS units,cvender as vender,corigin as OPer,cremark as remark ,finprice as inPrice, foutprice_2 as outprice2,fAmount as stockqty   from goods  g "
            + "where 1=1   " + strSql1 + " and g.cbarcode not in (select cbarcode from ScanInfo ) ";
            strSql = "select * from (" + strSql + ") aa where 1=1  ";
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or SelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    strSql = strSql + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or SelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and batch = " + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    strSql = strSql + " and batch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }
            if (!strOPer.Equals("*"))
            {
                strSql = strSql + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            // The bill number must match exactly; there is no substring mode. A goods-only row
            // matches when its stock code equals the bill number.
            if (!billno.Equals("*"))
            {
                strSql = strSql + " and Bill = " + ClsCommon.GetSqlString(billno.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                strSql = strSql + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                strSql = strSql + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            strSql += "  order by Barcode ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// Groups the same way as GetQueryData5 but without cBill, so scans of one product under
        /// different bills become one row, and there is no bill filter. Example: amount 3 on one
        /// bill and amount 4 on another give one row with Amount 7, where GetQueryData5 would
        /// return two rows.
        /// </summary>
        public DataTable GetQueryData2(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strStock, Int32 originType, Boolean isAccurate,
            string struseflag, string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            string strSql1 = string.Empty;
            if (!strStock.Equals("*"))
            {
                strSql1 = strSql1 + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strBuyFrom.Equals("*"))
            {
                strSql1 = strSql1 + " and cunits>=" + ClsCommon.GetSqlString(strBuyFrom);
            }
            if (!strBuyTo.Equals("*"))
            {
                strSql1 = strSql1 + " and cunits<=" + ClsCommon.GetSqlString(strBuyTo);
            }
            if (!strUseFrom.Equals("*"))
            {
                strSql1 = strSql1 + " and cProductDate>=" + ClsCommon.GetSqlString(strUseFrom);
            }
            if (!strUseTo.Equals("*"))
            {
                strSql1 = strSql1 + " and cProductDate<=" + ClsCommon.GetSqlString(strUseTo);
            }

            string strSql = " select max(ID) AS FID, nOrginType AS OrginType, nType AS Type, cSelfID AS SelfID, "
            + "cBarcode AS Barcode, max(cbatch) AS batch,sum(nAmount) AS Amount, max(nPrice) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime,"
            + " max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, "
            + " max(cStock) AS Stock, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units,max(cComrade) as vender,max(cComradeName) as OPer,max(cremark1) as remark ,max(cremark3) as inPrice, max(cremark2) as outprice2,max(nSumAmount) as stockqty from ScanInfo  "
            + "where 1=1  " + strSql1
            + " group by   nOrginType, nType , cSelfID , cBarcode "
            + " UNION select 0 AS FID, -1 AS OrginType, '' AS Type,  cgoodsID AS SelfID, "
            + "cBarcode AS Barcode, cbatch AS batch,0 AS Amount, foutprice_1 AS Price, '' AS Receive, '' AS OPTime, "
            + " cProductDate AS ProductDate, cExpireDate AS ExpireDate, '' AS MachineNo, cStock AS Stock, cgoodsname AS goodsname,"
            + " cspec AS spec, cunits AS units,cvender as vender,corigin as OPer,cremark as remark ,finprice as inPrice, foutprice_2 as outprice2,fAmount as stockqty   from goods  g "
            + "where 1=1   " + strSql1 + " and g.cbarcode not in (select cbarcode from ScanInfo ) ";
            strSql = "select * from (" + strSql + ") aa where 1=1  ";
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or SelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    strSql = strSql + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or SelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and batch = " + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    strSql = strSql + " and batch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }
            if (!strOPer.Equals("*"))
            {
                strSql = strSql + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                strSql = strSql + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                strSql = strSql + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            strSql += "  order by Barcode ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// Deletes the ScanInfo rows that match the filters. The filters use the table's own
        /// columns directly, since there is no derived table. An originType of 0 or below means any
        /// type; a positive value selects code originType - 1, so 3 deletes rows with nOrginType 2.
        /// With originType 0, an empty or "*" barcode and batch, and "*" for every other text
        /// argument, the condition is only 1=1 and every ScanInfo row is removed. Any exception
        /// from DataExecute reaches the caller; otherwise the method returns true.
        /// </summary>
        public bool DeleteQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strStock, Int32 originType, Boolean isAccurate,
            string struseflag, string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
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
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and cbatch = " + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    strSql = strSql + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }
            if (!strOPer.Equals("*"))
            {
                strSql = strSql + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strStock.Equals("*"))
            {
                strSql = strSql + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                strSql = strSql + " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                strSql = strSql + " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!strBuyFrom.Equals("*"))
            {
                strSql = strSql + " and cunits>=" + ClsCommon.GetSqlString(strBuyFrom);
            }
            if (!strBuyTo.Equals("*"))
            {
                strSql = strSql + " and cunits<=" + ClsCommon.GetSqlString(strBuyTo);
            }
            if (!strUseFrom.Equals("*"))
            {
                strSql = strSql + " and cProductDate>=" + ClsCommon.GetSqlString(strUseFrom);
            }
            if (!strUseTo.Equals("*"))
            {
                strSql = strSql + " and cProductDate<=" + ClsCommon.GetSqlString(strUseTo);
            }
            // struseflag filters on bUseFlag; for example, 'Y' selects rows already marked by
            // UpdateQueryData.
            if (!struseflag.Equals("*"))
            {
                strSql = strSql + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        /// <summary>
        /// Sets bUseFlag to 'Y' on the matching ScanInfo rows. It uses the same origin, barcode,
        /// batch, operator, stock, day and use-flag filters as DeleteQueryData, but not the cunits
        /// or cProductDate ranges. Example: originType 6 with struseflag "N" marks the code-5 rows
        /// that update left at 'N'. Matching rows that are already 'Y' are set again, and the
        /// method returns true whatever DataExecute reports.
        /// </summary>
        public bool UpdateQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strStock, Int32 originType, Boolean isAccurate,
            string struseflag, string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            string strSql = "update  ScanInfo set bUseFlag='Y'  where 1=1 ";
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
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql = strSql + " and cbatch = " + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    strSql = strSql + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }
            if (!strOPer.Equals("*"))
            {
                strSql = strSql + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strStock.Equals("*"))
            {
                strSql = strSql + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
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
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }
    }
}
