/*
 * Queries, deletes and fills data in two tables: ScanInfo, which holds scanned records, and Goods,
 * which holds goods information. The three ScanInfo methods build their filters the same way,
 * where an empty value or "*" means no filter and isAccurate chooses between exact equality and a
 * %value% LIKE match. UpdateNullScanInfo copies goods details onto scan rows still flagged 'N'.
 * The two file importers read fixed-width text lines through GetDataFormatDatas and pass each
 * parsed line to insertGoodsInfo or updateGoodsInfo. Both importers count failures from the
 * numeric return codes of those methods. Every statement runs through
 * ClsGlobal.objTempDataConnect.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;

using DBAccess.EAI;
using Utilities.EAI;
using Boundary.BRATANIA;
using NPOI.HSSF.UserModel;

namespace Control.STK
{
    public class ClsCCDTHYDataControl : ClsScanDataControl
    {

        /// <summary>
        /// These are public static, reassignable fields holding bare file names with no directory
        /// part.
        /// </summary>
        public static string FILEPDSTYLE = "pdstyle.txt";
        public static string FILEPDUPC = "PDUPC.TXT";
        public static string FILEPDPOSIN = "PDPOSIN.TXT";



        #region 数据库读写操作
        /// <summary>
        /// Returns one row per cSelfID, ordered by cSelfID: the nAmount total, the average nPrice
        /// rounded to 2 places, and the maximum of each other column.
        /// </summary>
        public DataTable GetQueryDataHY(string strBarcode, string strName, bool isAccurate)
        {
            //查询语句
            string strMatch = " select cSelfID as SelfID"+
	                             ",max(cBarcode) as Barcode"+
	                             ",max(cbatch) as batch"+
	                            ",sum(nAmount) as Amount"+
	                            ",round(avg(nPrice),2) as Price"+
	                            ",max(dtReceive) as Receive"+
	                            ",max(cOPTime) as OPTime"+
	                            ", max(cgoodsname) as goodsname"+
	                            ",max(cspec) as spec "+
                                ",max(nSumAmount) as SumAmount "+ 
                                "from ScanInfo " + 
                                " where 1=1 ";
            //条码查询
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                // The length check happens before Trim. A value of only spaces therefore trims to
                // empty: exact mode compares against an empty value, and fuzzy mode becomes '%%',
                // which matches every non-null cSelfID.
                if (isAccurate)
                    strMatch = strMatch + " and cSelfID = " + ClsCommon.GetSqlString(strBarcode.Trim());
                else
                    strMatch = strMatch + " and cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
            }
            //名称查询
            if (strName.Length > 0 && !strName.Equals("*"))
            {
                if (isAccurate)
                    strMatch = strMatch + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                else
                    strMatch = strMatch + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
            }
            // Grouping only by cSelfID merges batches and bills, so batch and Barcode show the
            // largest value in each group.
            strMatch += " GROUP by  cSelfID order by  cSelfID ";
            System.Data.DataTable temResult = ClsGlobal.objTempDataConnect.DataQuery(strMatch);

            return temResult;
        }


        /// <summary>
        /// Uses the same filter rules as GetQueryDataHY. When both arguments are empty or "*",
        /// every ScanInfo row is deleted.
        /// </summary>
        public bool DeleteQueryDataHY(string strBarcode, string strName, bool isAccurate)
        {
            //查询语句
            string strMatch = " delete from ScanInfo " +
                                " where 1=1 ";
            //条码查询
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                    strMatch = strMatch + " and cSelfID = " + ClsCommon.GetSqlString(strBarcode.Trim());
                else
                    strMatch = strMatch + " and cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
            }
            //名称查询
            if (strName.Length > 0 && !strName.Equals("*"))
            {
                if (isAccurate)
                    strMatch = strMatch + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                else
                    strMatch = strMatch + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
            }
           
            // The result of DataExecute is not checked, so the method returns true whenever no
            // exception is thrown.
            ClsGlobal.objTempDataConnect.DataExecute(strMatch);

            return true;
        }
        /// <summary>
        /// Groups more finely than GetQueryDataHY, by type, origin type, cSelfID, batch and bill.
        /// It sums nAmount rounded to 3 places and takes max(ID) as FID.
        /// </summary>
        public System.Data.DataTable GetQueryData(string strBarcode,string strName, bool isAccurate)
        {
            string strMatch = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) "+
		                    "AS SubType, cSelfID AS SelfID, max(cBarcode) AS Barcode, cbatch AS batch,  " +
		                     "max(cScanner) AS Scanner, round(sum(nAmount),3) AS Amount, round(avg(nPrice),2) AS Price, " +
		                     "max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) "+
		                     "AS Port,   " +
		                    "cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, "+
		                    "max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, "+
		                   "max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, "+
		                    "max(cStockName) AS StockName,  " +
		                    "max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, "+
		                    "max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, " +
		                    "max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, " +
		                    "max(bUpdateFlag) AS UpdateFlag  " +
		                    " from ScanInfo " +
                            " where 1=1 ";

            //条码查询
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                    strMatch = strMatch + " and cSelfID = " + ClsCommon.GetSqlString(strBarcode.Trim());
                else
                    strMatch = strMatch + " and cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
            }
            //名称查询
            if (strName.Length > 0 && !strName.Equals("*"))
            {
                if (isAccurate)
                    strMatch = strMatch + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                else
                    strMatch = strMatch + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
            }
            strMatch += "    GROUP BY nType, nOrginType, cSelfID,  cbatch, cBill order by nType, nOrginType, cSelfID";
            System.Data.DataTable dtResult = ClsGlobal.objTempDataConnect.DataQuery(strMatch);

            return dtResult;
        }


        /// <summary>
        /// 更新未匹配的数据
        /// </summary>
        public bool UpdateNullScanInfo(string barcode, string sefid, string goodsname, double stockqty)
        {
            // Only rows with this cBarcode and bUpdateFlag 'N' are touched, and each one is
            // switched to 'Y', so a row is filled at most once. IIf keeps an existing non-empty
            // cSelfID. cgoodsname and nSumAmount are always overwritten.
            string strsql = " update  ScanInfo " +
                            "set bUpdateFlag='Y', " +
                            "cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) " +
                            ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + 
                            ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) +
                            " where cBarcode= " + ClsCommon.GetSqlString(barcode) +
                            " and bUpdateFlag='N'";
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            return true;
        }


        /// <summary>
        /// 向物品表增加记录
        /// </summary>
        public int insertGoodsInfo(string[] values)
        {
            if (values.Length == 0)
                return 1;
            string strSql = string.Empty;
            
            try
            {
                double temdouble;
                // The inner catches turn a missing or non-numeric values[3] or values[4] into 0. A
                // missing values[1] or values[2] instead reaches the outer catch. For example, the
                // array ["A","B"] gets both amounts as 0, then fails on values[2] and returns 2.
                try
                {
                    temdouble = double.Parse(values[3]);

                }
                catch
                {
                    temdouble = 0;
                }
                double inputprice;
                try
                {
                    inputprice = double.Parse(values[4]);
                }
                catch
                {
                    inputprice = 0;
                }

                strSql = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,cspec,famount,foutprice_1) ";
                strSql = strSql + "values ( " + ClsCommon.GetSqlString(values[0]) +
                        "," + ClsCommon.GetSqlString(values[0]) +
                        "," + ClsCommon.GetSqlString(values[1]) +
                        "," + ClsCommon.GetSqlString(values[2]) +
                        "," + ClsCommon.GetSqlString(temdouble) +
                        ","+ ClsCommon.GetSqlString(inputprice)+ ")";
                // A negative result from DataExecute counts as a failure, just like an exception
                // does.
                if (ClsGlobal.objTempDataConnect.DataExecute(strSql) < 0)
                {
                    return 2;
                }
            }
            catch (Exception ex_3)
            {
                ClsFormInfo.LogError(ex_3);
                // The SQL text is logged next to the error. It is empty if the failure happened
                // before the statement was built.
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
            return 0;
        }



        /// <summary>
        /// 按条码对照向物品表增加记录
        /// </summary>
        public int updateGoodsInfo(string[] values)
        {
            if (values.Length == 0)
                return 1;

            string strSql = string.Empty;
            string selfid,barcode,anotherbarcode;
             

            // These indexes are read before the try, so an array with only one element throws to
            // the caller instead of returning 2.
            barcode = values[1];
            selfid = values[0];
            try
            {
                string goodsname;
                double inputprice;
                double outprice;
                string spec;
                DataTable dtworkdata = getGoodsinfoData(barcode);
                //如果存在
                if (dtworkdata.Rows.Count > 0)
                {
                    //如果设备编号等于条码，则不需处理。
                    if (barcode.Equals(selfid))
                        return 0;

                    goodsname = dtworkdata.Rows[0]["cgoodsname"].ToString();
                    string strvalue = (dtworkdata.Rows[0]["famount"].ToString());
                    spec = dtworkdata.Rows[0]["cspec"].ToString();
                    // An empty or non-numeric stored value becomes 0 rather than aborting the
                    // insert.
                    try
                    {
                        inputprice = double.Parse(strvalue);
                    }
                    catch
                    {
                        inputprice = 0;
                    }
                    strvalue = (dtworkdata.Rows[0]["foutprice_1"].ToString());
                    try
                    {
                        outprice = double.Parse(strvalue);
                    }
                    catch
                    {
                        outprice = 0;
                    }
                    if(barcode.Length==0)
                         barcode = selfid;
                }
                else
                {
                    // With no match, an empty barcode falls back to the self ID, and the remaining
                    // fields are empty or 0.
                    if (barcode.Length == 0)
                        barcode = selfid;
                    goodsname = string.Empty;
                    spec = string.Empty;
                    inputprice = 0;
                    outprice = 0;

                }

                // The lookup barcode becomes cgoodsID and the self ID becomes cbarcode. The result
                // of DataExecute is not checked here.
                strSql = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,cspec,famount,foutprice_1) ";
                strSql = strSql + "values ( " + ClsCommon.GetSqlString(barcode) +
                        "," + ClsCommon.GetSqlString(selfid) +
                        "," + ClsCommon.GetSqlString(goodsname) +
                        "," + ClsCommon.GetSqlString(spec) +
                        "," + ClsCommon.GetSqlString(inputprice) +
                        "," + ClsCommon.GetSqlString(outprice) + ")";
                ClsGlobal.objTempDataConnect.DataExecute(strSql);
            }
            catch (Exception ex_3)
            {
                ClsFormInfo.LogError(ex_3);
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
            return 0;
        }
        #endregion

        #region 文件读写操作

        /// <summary>
        /// Each line is split by the fixed widths below, which total 78 characters, and passed to
        /// insertGoodsInfo. The method returns false if the file cannot be opened, if any exception
        /// occurs, or if any insert reports a nonzero code.
        /// </summary>
        public bool ImportTextpdstyle(string filename)
        { 
            Encoding encoding = Encoding.Default;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filename, encoding);
            }
            catch
            {
                return false;
            }
            int[] arrCow = new int[] { 13, 20, 12, 7,7,8,10,1 };
            string strInput = string.Empty;
            string[] strValues = new string[1] ;
            int iresult = 0;
            int iccanGet = 0;
            int iscanCount = 0;
            strInput = sr.ReadLine();
            try
            {
                // Reading stops at end of file or at the first empty line, so lines after a blank
                // line are never imported.
                while (strInput != null && strInput.Length > 0)
                {
                    // Because iscanCount starts at 0, DoEvents runs before the first line and then
                    // every 100 lines.
                    if (iscanCount % 100 == 0)
                        Application.DoEvents();
                    // Lines for which GetDataFormatDatas returns zero or less are skipped and
                    // counted neither as failures nor as successes.
                    if (GetDataFormatDatas(arrCow, strInput, ref strValues) > 0)
                    {
                        if (insertGoodsInfo(strValues) > 0)
                            iresult++;
                        else
                            iccanGet++; 
                    }
                    iscanCount++;
                    strInput = sr.ReadLine();
                }
            }
            catch (Exception ex_4)
            {
                ClsFormInfo.LogError(ex_4);
                return false;
            }
            finally
            {
                // The reader is closed whether the loop finishes or throws.
                sr.Close();
            }

            // A single failed insert makes the result false, but rows that did insert are kept.
            if (iresult > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same loop as ImportTextpdstyle, with widths 13, 13 and 1, and sends each parsed
        /// line to updateGoodsInfo, which takes the self ID first and the barcode second.
        /// </summary>
        public bool ImportTextpdupc(string filename)
        { 
            Encoding encoding = Encoding.Default;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filename, encoding);
            }
            catch
            {
                return false;
            }
            int[] arrCow = new int[] { 13,13,1 };
            string strInput = string.Empty;
            string[] strValues = new string[1];
            int iresult = 0;
            int iccanGet = 0;
            int iscanCount = 0;
            strInput = sr.ReadLine();
            try
            {
                while (strInput != null && strInput.Length > 0)
                {
                    if (iscanCount % 100 == 0)
                        Application.DoEvents();
                    if (GetDataFormatDatas(arrCow, strInput, ref strValues) > 0)
                    {
                        // An exception thrown by updateGoodsInfo itself, for example when a line
                        // yields fewer than two values, is caught below and ends the import with
                        // false.
                        if (updateGoodsInfo(strValues) > 0)
                            iresult++;
                        else
                            iccanGet++; 
                    }
                    iscanCount++;
                    strInput = sr.ReadLine();
                }
            }
            catch (Exception ex_5)
            {
                ClsFormInfo.LogError(ex_5);
                return false;
            }
            finally
            {
                sr.Close();
            }

            if (iresult > 0)
            {
                return false;
            }
            return true;
        }


        #endregion
    }
}
