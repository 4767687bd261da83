/*
 * Maps scan records into the database. Numeric origin codes 0 to 3 become two text labels, and
 * goods IDs are filled in from barcodes. Scans are written either into the flat tblscaninfo table
 * or into the header and detail tables of a stock-in or pick-out document. The static insertDB
 * finds or creates a header keyed by the current date plus the bill number, then appends one
 * detail line numbered after the ones already stored under that header. The database methods
 * return 0 for success and 2 for failure; when they catch an exception they log it together with
 * SQL text.
 */
using System;
using System.Data;

using System.Data;
using System.Data.OleDb;


using Boundary.BRATANIA;
using Entity.STK;
using ClsCommon = DBAccess.EAI.ClsCommon;
namespace Control.STK
{
    public class ClsCYTATROScanDataControl
    {
        /// <summary>
        /// Turns an origin code into its type label. Codes 0 to 3 each have a fixed label, and any
        /// other value, negative or larger, returns the empty string.
        /// </summary>
        public static string getMIVOVEXTypeName(int nOrginType)
        {
            string newType = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    newType = "无线枪";
                    break;
                case 1:
                    newType = "收货";
                    break;
                case 2:
                    newType = "盘点";
                    break;
                case 3:
                    newType = "发货";
                    break;
            }
            return newType;
        }
        /// <summary>
        /// Uses the same codes as getMIVOVEXTypeName but returns the document label. Unknown codes
        /// give an empty string.
        /// </summary>
        public static string getBillName(int nOrginType)
        {
            string cbill = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    cbill = "SCAN";
                    break;
                case 1:
                    cbill = "入库";
                    break;
                case 2:
                    cbill = "盘点";
                    break;
                case 3:
                    cbill = "出库";
                    break;
            }
            return cbill;
        }
        /// <summary>
        /// Fills cgoodsID in every goods row whose barcode has at least 12 characters, taking the
        /// four characters that start at the 9th position (mid is 1-based). For example, barcode
        /// 690123456789 gives 6789. The length test guarantees positions 9 to 12 exist. This method
        /// runs on objTempDataConnect, not on objDataConnect like the other writers.
        /// </summary>
        public static int updategoodsID()
        {
            string cSqlString = string.Empty;
            try
            {
                cSqlString = "UPDATE goods SET cgoodsID = mid(cBarcode,9,4) WHERE len(cBarcode)>=12 ";
                DBAccess.EAI.ClsGlobal.objTempDataConnect.DataExecute(cSqlString);
            }
            catch (Exception exp)
            {
                ClsFormInfo.LogError(exp);
                ClsFormInfo.LogInfo(cSqlString);
                // The return value of DataExecute is not checked here, so only an exception
                // produces 2.
                return 2;//操作失败
            }
            return 0;
        }
        /// <summary>
        /// Sets both label fields of the scan in place from its origin code, so the record must not
        /// be null. A code outside 0 to 3 sets both fields to empty strings.
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {

            Aobj.nType = getMIVOVEXTypeName(Aobj.nOrginType);
            Aobj.nSubType = getBillName(Aobj.nOrginType);

        }
        /// <summary>
        /// Removes every row from tblscaninfo. It returns 0 when DataExecute reports success and 2
        /// when it reports failure or throws; the exception and SQL text are logged in the throwing
        /// case.
        /// </summary>
        public int DeleteDB()
        {
            string cSqlString = string.Empty;
            try
            {
                cSqlString = "delete from  tblscaninfo";
                if (DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(cSqlString))
                {
                    return 0;
                }
                else
                {
                    return 2;//操作失败
                }
            }
            catch (Exception exp)
            {
                ClsFormInfo.LogError(exp);
                ClsFormInfo.LogInfo(cSqlString);
                return 2;//操作失败
            }
        }
        /// <summary>
        /// Stores one scan as a detail line of a stock-in document (origin code 1) or a pick-out
        /// document (origin code 3). When no header exists yet for today's key, the header row is
        /// inserted first and the detail line is added only if that insert succeeds.
        /// </summary>
        public static int insertDB(ClsScanInfo Aobj)
        {
            string strSql = string.Empty;
            string strSql1 = string.Empty;
            string strSql2 = string.Empty;
            string strSql3 = string.Empty;
            string strSql4 = string.Empty;
            string tableName = string.Empty;
            string tableChildName = string.Empty;
            string keyName = string.Empty;
            string keyChildName = string.Empty;

            string FInQty = string.Empty;
            string FInDate = string.Empty;
            string Note = string.Empty;
           
            // nstatus starts as the origin code only to drive the switch. Every completed path
            // below replaces it with 0 or 2, or returns 2 directly.
            int nstatus = Aobj.nOrginType;
            // Both document kinds share one insert shape. Only the table names, the header key
            // column, the quantity and date column names, and the note text differ, so later SQL
            // is built from these variables.
            switch (nstatus)
	        {
                case 1:
                    tableName = "tblWMSStockIn";
                    tableChildName = "tblWMSStockInElem";
                    keyName = "FStockIn";
                    keyChildName = "FStocking";
                    FInQty = "FInQty";
                    FInDate = "FInDate";
                    Note = "销退";
                    break;
                case 3:
                    tableName = "tblWMSPickOut";
                    tableChildName = "tblWMSPickOutElem";
                    keyName = "FPickOut";
                    keyChildName = "FPicking";
                    FInQty = "FOutQty";
                    FInDate = "FOutDate";
                    Note = "普通";
                    break;
                default:
                    break;
	        }

            // The header key is today's date as eight digits followed by cBill. For example, bill
            // A01 gives the eight date digits then A01, so the same bill on a different day gets a
            // separate header.
            strSql = " select * from " + tableName + " where FID =" + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill);

            // Computes the next detail line number under this header. isnull turns "no lines yet"
            // into 0, so the first line gets 1; if the highest existing FID is 4, the new line
            // gets 5.
            strSql2 = " select isnull((select MAX(FID) from " + tableChildName + " where " + keyName + " =" + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + "),0) + 1";

            DataSet ds = new DataSet();


            // An existing header means only the detail line is needed. Otherwise the else branch
            // must create the header first, so that the detail's key column refers to a stored
            // header.
            if (DBAccess.EAI.ClsGlobal.objDataConnect.DataQuery(strSql).Tables[0].Rows.Count > 0)
            {
                // The next line number is read as text and placed into the insert without quotes,
                // so it goes in as a number.
                strSql4 = DBAccess.EAI.ClsGlobal.objDataConnect.DataQuery(strSql2).Tables[0].Rows[0][0].ToString();
                try
                {
                    //导入明细条目
                    strSql3 = " insert into " + tableChildName + "( FID,FComLotType,FComkey,FComLot," + FInQty + "," + keyName + "," + FInDate + ",FCollaborator,FBDate) VALUES (";
                    strSql3 = strSql3 + strSql4 + ",";
                    strSql3 = strSql3 + "1,";
                    strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cBarcode) + ",";
                    strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                    strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                    strSql3 = strSql3 + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + ",";
                    strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cOPTime) + ",";
                    strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cBill) + ",";
                    strSql3 = strSql3 + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
                    if (DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSql3))
                    {
                        nstatus = 0;
                    }
                    else
                    {
                        nstatus = 2; //操作失败
                    }

                }
                catch (Exception exp)
                {
                    ClsFormInfo.LogError(exp);
                    ClsFormInfo.LogInfo(strSql);
                    nstatus = 2; //操作失败
                }
            }
            else
            {
               
                // Header values in order: the key, the note text (into the column named by
                // keyChildName), empty FRefNo and FNote, cBill as collaborator, zero amounts,
                // builder '1001', FClose '0', and the current timestamp.
                strSql1 = " Insert into " + tableName + " (FID,"+keyChildName+",FRefNo, FNote,FCollaborator,FfreepayAmount,FpayAmount,FBuilder,FClose, FBDate) values (";
                strSql1 = strSql1 + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + ",";
                strSql1 = strSql1 + ClsCommon.GetSqlString(Note ?? "") + ",";
                strSql1 = strSql1 + "'',";
                strSql1 = strSql1 + "'',";
                strSql1 = strSql1 + ClsCommon.GetSqlString(Aobj.cBill) + ",";
                strSql1 = strSql1 + "0,";
                strSql1 = strSql1 + "0,";
                strSql1 = strSql1 + "'1001',";
                strSql1 = strSql1 + "'0',";
                strSql1 = strSql1 + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
                // If the header insert fails, the method returns 2 at once and no detail line is
                // written.
                if (DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSql1))
                {
                    // The line number is queried only after the header insert, and for a new
                    // header it comes out as 1.
                    strSql4 = DBAccess.EAI.ClsGlobal.objDataConnect.DataQuery(strSql2).Tables[0].Rows[0][0].ToString();
                    try
                    {
                        //导入明细条目
                        strSql3 = " insert into " + tableChildName + "( FID,FComLotType,FComkey,FComLot," + FInQty + "," + keyName + "," + FInDate + ",FCollaborator,FBDate) VALUES (";
                        strSql3 = strSql3 + strSql4 + ",";
                        strSql3 = strSql3 + "1,";
                        strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cBarcode) + ",";
                        strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                        strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                        strSql3 = strSql3 + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + ",";
                        strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cOPTime) + ",";
                        strSql3 = strSql3 + ClsCommon.GetSqlString(Aobj.cBill) + ",";
                        strSql3 = strSql3 + ClsCommon.GetSqlString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
                        if (DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSql3))
                        {
                            nstatus = 0;
                        }
                        else
                        {
                            nstatus = 2; //操作失败
                        }
                    }
                    catch (Exception exp)
                    {
                        ClsFormInfo.LogError(exp);
                        ClsFormInfo.LogInfo(strSql);
                        nstatus = 2; //操作失败
                    }

                }
                else
                {
                    return 2;//操作失败
                }
            }
            
            return nstatus;
        }

        /// <summary>
        /// Copies one row into tblscaninfo, mapping SubType, Barcode, SelfID, Amount, Bill and
        /// OPTime to trans_no, barcode, ComLot, check_qty, bill_no and oper_date. A missing column
        /// or an Amount that cannot be converted to double throws inside the try and gives 2.
        /// </summary>
        public int insertDB(System.Data.DataRow valuerow)
        {
            string cSqlString = string.Empty;
            try
            {
                cSqlString = " insert into tblscaninfo( trans_no,barcode,ComLot,check_qty,bill_no,oper_date) VALUES (";
                cSqlString = cSqlString + ClsCommon.GetSqlString(valuerow["SubType"].ToString()) + ",";
                cSqlString = cSqlString + ClsCommon.GetSqlString(valuerow["Barcode"].ToString()) + ",";
                cSqlString = cSqlString + ClsCommon.GetSqlString(valuerow["SelfID"].ToString()) + ",";
                // Amount is written unquoted in invariant culture, so the decimal separator is
                // always a dot whatever the machine's locale. For example, 2.5 is written as 2.5,
                // never as 2,5.
                cSqlString = cSqlString + Convert.ToDouble(valuerow["Amount"]).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
                cSqlString = cSqlString + ClsCommon.GetSqlString(valuerow["Bill"].ToString()) + ",";
                cSqlString = cSqlString + ClsCommon.GetSqlString(valuerow["OPTime"].ToString()) + ")";
                if (DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(cSqlString))
                {
                    return 0;
                }
                else
                {
                    return 2;//操作失败
                }
            }
            catch (Exception exp)
            {
                ClsFormInfo.LogError(exp);
                ClsFormInfo.LogInfo(cSqlString);
                return 2;//操作失败
            }
        }
    }
}
