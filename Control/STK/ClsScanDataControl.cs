/*
 * Reads and writes scan records in the ScanInfo table of the store reached through
 * ClsGlobal.objTempDataConnect, and sends records and goods look-ups through
 * ClsGlobal.objDataConnect using SQL that ClsFileFormatControl builds. A record is first filled
 * with per-type defaults by update or update787, then stored by insertScanInfo, which can refuse
 * repeats and reports 0, 1 or 2. Rows whose bUpdateFlag is 'N' count as pending: the
 * updateNullScanData* passes look each pending self ID and barcode up in Goods, locally or
 * remotely, write goods details back and set the flag to 'Y', and ClearUpdateFlag makes every row
 * pending again. The query, update and delete methods share one filter scheme in which '*' means
 * no filter and originType counts from 1, and GetQueryData can also group and total the matches at
 * several levels. All SQL is assembled as text, with values passed through ClsCommon.GetSqlString
 * or GetSqlNumber.
 */
namespace Control.STK
{
    using DBAccess.EAI;
    using Boundary.BRATANIA;
    using Entity.STK;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Its only state is objFileFormatControl; every other method works through the shared
    /// ClsGlobal connections, so calls on different instances act on the same tables.
    /// </summary>
    public class ClsScanDataControl
    {
        /// <summary>
        /// Builds SQL for the connection in ClsGlobal.objDataConnect and is shared by insertDB2,
        /// DeleteDB and insertDB; the getDBGoodsinfoData overloads create their own
        /// ClsFileFormatControl on each call instead.
        /// </summary>
        protected ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();

        /// <summary>
        /// Turns free text into an integer literal for numeric columns. Null becomes empty,
        /// surrounding spaces are trimmed, and int.TryParse leaves 0 when parsing fails. So " 12 "
        /// gives 12, while "abc", "1.5" or a number beyond the int range gives 0, and the resulting
        /// condition then matches rows holding 0 instead of raising an error.
        /// </summary>
        private static string GetSqlNumber(string value)
        {
            int number;
            int.TryParse((value ?? string.Empty).Trim(), out number);
            return ClsCommon.GetSqlString(number);
        }

        /// <summary>
        /// Maps an origin type code to its display text from the resource members rsInputName,
        /// rsOutputName, rsTakeStockName, rsBadName and rsFillName, for codes 0 to 4 in that order.
        /// Any other code, including a negative one, falls through to the empty string held in str.
        /// </summary>
        public string getTypeName(int nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    return BRATENO.Properties.CommResource.rsInputName;

                case 1:
                    return BRATENO.Properties.CommResource.rsOutputName;

                case 2:
                    return BRATENO.Properties.CommResource.rsTakeStockName;

                case 3:
                    return BRATENO.Properties.CommResource.rsBadName;

                case 4:
                    return BRATENO.Properties.CommResource.rsFillName;
            }
            return str;
        }

        /// <summary>
        /// Fills a scan record with the configured defaults for its nOrginType before it is stored.
        /// nType gets the same text that getTypeName returns for that code. nSubType, cComrade,
        /// cOperator, cStock, cRemark1 and cRemark3 are always overwritten from the settings for
        /// that type. An nOrginType outside 0 to 4 leaves the record unchanged.
        /// </summary>
        public void update(ClsScanInfo Aobj)
        {
            switch (Aobj.nOrginType)
            {
                case 0:
                    Aobj.nType = BRATENO.Properties.CommResource.rsInputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssINBillType;

                    // An empty or null bill number takes the configured default for this type, but
                    // a bill number the caller already set is kept; the same rule applies in every
                    // case below.
                    if (Aobj.cBill == null || Aobj.cBill.Length == 0)
                        Aobj.cBill =BRATENO.Properties.Settings.Default.ssINID;

                    Aobj.cComrade = BRATENO.Properties.Settings.Default.ssINColl;
                    Aobj.cOperator =BRATENO.Properties.Settings.Default.ssINOPer;
                    Aobj.cStock = BRATENO.Properties.Settings.Default.ssINStock;
                   Aobj.cRemark1 =BRATENO.Properties.Settings.Default.ssINRemark1;

                    // cRemark2 follows the same keep-if-set rule as cBill, unlike cRemark1 and
                    // cRemark3, which are replaced every time.
                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssINRemark2;

                    Aobj.cRemark3 =BRATENO.Properties.Settings.Default.ssINRemark3;
                    break;

                case 1:
                    Aobj.nType = BRATENO.Properties.CommResource.rsOutputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssOUTBillType;

                    if (Aobj.cBill == null || Aobj.cBill.Length == 0)
                        Aobj.cBill = BRATENO.Properties.Settings.Default.ssOUTID;

                    Aobj.cComrade = BRATENO.Properties.Settings.Default.ssOUTColl;
                    Aobj.cOperator =BRATENO.Properties.Settings.Default.ssOUTOPer;
                    Aobj.cStock =BRATENO.Properties.Settings.Default.ssOUTStock;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssOUTRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 =BRATENO.Properties.Settings.Default.ssOUTRemark2;

                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssOUTRemark3;
                    break;

                case 2:
                    Aobj.nType = BRATENO.Properties.CommResource.rsTakeStockName;
                    Aobj.nSubType =BRATENO.Properties.Settings.Default.ssTSBillType;

                    if (Aobj.cBill == null || Aobj.cBill.Length == 0)
                        Aobj.cBill = BRATENO.Properties.Settings.Default.ssTSID;

                    Aobj.cComrade =BRATENO.Properties.Settings.Default.ssTSColl;
                    Aobj.cOperator = BRATENO.Properties.Settings.Default.ssTSOPer;
                    Aobj.cStock = BRATENO.Properties.Settings.Default.ssTSStock;
                    Aobj.cRemark1 =BRATENO.Properties.Settings.Default.ssTSRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 =BRATENO.Properties.Settings.Default.ssTSRemark2;

                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssTSRemark3;
                    break;

                case 3:
                    Aobj.nType = BRATENO.Properties.CommResource.rsBadName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssBADBillType;

                    if (Aobj.cBill == null || Aobj.cBill.Length == 0)
                        Aobj.cBill =BRATENO.Properties.Settings.Default.ssBADID;

                    Aobj.cComrade = BRATENO.Properties.Settings.Default.ssBADColl;
                    Aobj.cOperator = BRATENO.Properties.Settings.Default.ssBADOPer;
                    Aobj.cStock = BRATENO.Properties.Settings.Default.ssBADStock;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssBADRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssBADRemark2;

                    Aobj.cRemark3 =BRATENO.Properties.Settings.Default.ssBADRemark3;
                    break;

                case 4:
                    Aobj.nType = BRATENO.Properties.CommResource.rsFillName;
                    Aobj.nSubType =BRATENO.Properties.Settings.Default.ssFILLBillType;

                    if (Aobj.cBill == null || Aobj.cBill.Length == 0)
                        Aobj.cBill = BRATENO.Properties.Settings.Default.ssFILLID;

                    Aobj.cComrade = BRATENO.Properties.Settings.Default.ssFILLColl;
                    Aobj.cOperator =BRATENO.Properties.Settings.Default.ssFILLOPer;
                    Aobj.cStock =BRATENO.Properties.Settings.Default.ssFILLStock;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssFILLRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssFILLRemark2;

                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssFILLRemark3;
                    break;
            }
        }

        /// <summary>
        /// Applies the same per-type defaults as update, but touches only nType, nSubType and the
        /// three remarks. cBill, cComrade, cOperator and cStock keep whatever the caller put in
        /// them, empty or not. cRemark2 is again filled only when it is null or empty, and an
        /// unknown nOrginType changes nothing.
        /// </summary>
        public void update787(ClsScanInfo Aobj)
        {
            switch (Aobj.nOrginType)
            {
                case 0:
                    Aobj.nType = BRATENO.Properties.CommResource.rsInputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssINBillType;

                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssINRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssINRemark2;

                    Aobj.cRemark3 =BRATENO.Properties.Settings.Default.ssINRemark3;
                    break;

                case 1:
                    Aobj.nType = BRATENO.Properties.CommResource.rsOutputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssOUTBillType;

                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssOUTRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 =BRATENO.Properties.Settings.Default.ssOUTRemark2;

                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssOUTRemark3;
                    break;

                case 2:
                    Aobj.nType = BRATENO.Properties.CommResource.rsTakeStockName;
                    Aobj.nSubType =BRATENO.Properties.Settings.Default.ssTSBillType;

                    Aobj.cRemark1 =BRATENO.Properties.Settings.Default.ssTSRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 =BRATENO.Properties.Settings.Default.ssTSRemark2;

                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssTSRemark3;
                    break;

                case 3:
                    Aobj.nType = BRATENO.Properties.CommResource.rsBadName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssBADBillType;

                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssBADRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssBADRemark2;

                    Aobj.cRemark3 =BRATENO.Properties.Settings.Default.ssBADRemark3;
                    break;

                case 4:
                    Aobj.nType = BRATENO.Properties.CommResource.rsFillName;
                    Aobj.nSubType =BRATENO.Properties.Settings.Default.ssFILLBillType;

                    Aobj.cRemark1 =BRATENO.Properties.Settings.Default.ssFILLRemark1;

                    if (Aobj.cRemark2 == null || Aobj.cRemark2.Length == 0)
                        Aobj.cRemark2 =BRATENO.Properties.Settings.Default.ssFILLRemark2;

                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssFILLRemark3;
                    break;
            }
        }

        /// <summary>
        /// Stores one scan record in ScanInfo and reports the outcome: 0 for inserted, 1 for
        /// refused as a repeat, and 2 for an exception, which is logged together with the SQL built
        /// so far. The fields are written exactly as found, so nType, nSubType, cBill and the rest
        /// must already be filled, for example by update or update787.
        /// </summary>
        public int insertScanInfo(ClsScanInfo Aobj)
        {
            string cmdText = string.Empty;
            try
            {
                // The repeat check runs only when ClsGlobal.isBarcodeRepeat is false; when it is
                // true, every record goes straight to the insert.
                if (!ClsGlobal.isBarcodeRepeat)
                {
                    // Totals nAmount over stored rows with the same origin type, barcode, batch
                    // and self ID; only a match on all four counts as the same item here.
                    cmdText = "select sum(nAmount) from ScanInfo ";
                    cmdText = (((cmdText + " where nOrginType=" + ClsCommon.GetSqlString(Aobj.nOrginType)) + " and cBarcode=" + ClsCommon.GetSqlString(Aobj.cBarcode)) + " and cBatch=" + ClsCommon.GetSqlString(Aobj.cBatch)) + " and cSelfID=" + ClsCommon.GetSqlString(Aobj.cSelfID);
                    DataTable table = ClsGlobal.objTempDataConnect.DataQuery(cmdText);
                    // A sum over no rows comes back as a database null whose text is empty, so the
                    // first scan of an item passes. Otherwise the stored total is multiplied by
                    // the new amount, and a product of at least 1 refuses the insert. A total of 3
                    // with a new amount of 1 gives 3 and returns 1, while a total of 3 with a new
                    // amount of -1 gives -3 and the row is inserted. A total that double.Parse
                    // cannot read throws and ends in the catch with 2.
                    if (((table.Rows.Count > 0) && (table.Rows[0][0] != null)) && ((table.Rows[0][0].ToString().Length > 0) && ((double.Parse(table.Rows[0][0].ToString()) * Aobj.nAmount) >= 1.0)))
                    {
                        return 1;
                    }
                }

                // The 24 column names here and the 24 values appended below must stay in the same
                // order; adding a column means adding its value at the same position in the
                // sequence.
                cmdText = "Insert into ScanInfo (nType,cBarcode,cBatch,cProductDate,cExpireDate,cSelfID,nAmount,nPrice,dtReceive,nChannel,nPort,nSubType,cBill,cComrade,cOperator,cStock,cOPtime,nOrginType,cRemark1,cRemark2,cRemark3,cMachineNo,bUseFlag,cScanner) ";
                cmdText = cmdText + "values ( ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.nType) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cBarcode) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cBatch) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cProductDate) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cExpireDate) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cSelfID) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.nAmount) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.nPrice) + ", ";
                // dtReceive is sent as text formatted with the pattern yyyy-MM-dd HH:mm:ss, using
                // 24-hour hours, and not as a DateTime parameter.
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss")) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.nChannel) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.nPort) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.nSubType) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cOperator) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.nOrginType) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cRemark1) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cRemark2) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cRemark3) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cMachineNo) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.bUseFlag) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(Aobj.cScanner);
                cmdText += ")";
                // Whatever DataExecute reports is not checked here; only an exception changes the
                // result to 2.
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                ClsFormInfo.LogInfo(cmdText);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Sets bUseFlag to 'N' on every ScanInfo row that has the record's cBill and nOrginType
        /// and whose bUseFlag still equals the record's bUseFlag. Rows holding a different flag are
        /// left alone, so a call with bUseFlag 'N' changes nothing. Returns 0 once the statement
        /// has been sent, or 2 after logging the exception and the SQL.
        /// </summary>
        public int updateScanInfoEnd(ClsScanInfo Aobj)
        {
            string cmdText = string.Empty;
            try
            {
                
                cmdText = "update  ScanInfo set bUseFlag='N' ";
                cmdText = (((cmdText + " where 1=1 ") + " and cBill = " + ClsCommon.GetSqlString(Aobj.cBill)) + " and nOrginType = " + ClsCommon.GetSqlString(Aobj.nOrginType)) + " and bUseFlag = " + ClsCommon.GetSqlString(Aobj.bUseFlag);

                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                  return 0;
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                ClsFormInfo.LogInfo(cmdText);
                return 2;
            }
        }

        /// <summary>
        /// Sends one data row to the database behind ClsGlobal.objDataConnect, using the INSERT
        /// text that objFileFormatControl builds from it. Returns 0 when DataExecute reports
        /// success and 2 when it reports failure or throws; only the throw is logged. The command
        /// is built before the try, so an exception from the builder reaches the caller instead of
        /// becoming 2.
        /// </summary>
        public int insertDB2(DataRow row)
        {
            string iNSERTSQLCommand = this.objFileFormatControl.getINSERTSQLCommand2(row);
            try
            {
                if (!ClsGlobal.objDataConnect.DataExecute(iNSERTSQLCommand))
                {
                    return 2;
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Runs the DELETE statement that objFileFormatControl supplies against
        /// ClsGlobal.objDataConnect. The boolean from DataExecute is ignored, so 0 means only that
        /// nothing threw; an exception is logged and gives 2.
        /// </summary>
        public int DeleteDB()
        {
            string deleteSQLCommand = this.objFileFormatControl.getDeleteSQLCommand();
            try
            {
                ClsGlobal.objDataConnect.DataExecute(deleteSQLCommand);
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Works like insertDB2 but builds the INSERT from a ClsScanInfo record inside the try, so
        /// a failure while building is also logged and returned as 2. On an exception the SQL text
        /// is logged as well; if the builder itself threw, that text is still empty.
        /// </summary>
        public int insertDB(ClsScanInfo Aobj)
        {
            string iNSERTSQLCommand = string.Empty;
            try
            {
                iNSERTSQLCommand = this.objFileFormatControl.getINSERTSQLCommand(Aobj);
                if (ClsGlobal.objDataConnect.DataExecute(iNSERTSQLCommand))
                {
                    return 0;
                }
                return 2;
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                ClsFormInfo.LogInfo(iNSERTSQLCommand);
                return 2;
            }
        }

        /// <summary>
        /// This method and the five after it each return the distinct values of one ScanInfo column
        /// in ascending order, taken over all rows regardless of flags.
        /// </summary>
        public DataTable getComPort()
        {
            string cmdText = "select distinct nPort from ScanInfo ";
            cmdText = cmdText + " order by nPort ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        public DataTable getChannel()
        {
            string cmdText = "select distinct nChannel from ScanInfo ";
            cmdText = cmdText + " order by nChannel ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        public DataTable getOperator()
        {
            string cmdText = "select distinct cOperator from ScanInfo ";
            cmdText = cmdText + " order by cOperator ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        public DataTable getComrade()
        {
            string cmdText = "select distinct cComrade from ScanInfo ";
            cmdText = cmdText + " order by cComrade";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        public DataTable getStock()
        {
            string cmdText = "select distinct cStock from ScanInfo ";
            cmdText = cmdText + " order by cStock";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        public DataTable getBill()
        {
            string cmdText = "select distinct cBill from ScanInfo ";
            cmdText = cmdText + " order by cBill";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Returns the rows of one origin type in detail form with renamed columns (statisticType
        /// 1), unfiltered otherwise, in the order ordertype asks for. orgintype follows the filter
        /// convention: 0 means all types, and n means stored type n-1. savetype -1 skips the
        /// scanner condition. The call resolves to the 16-argument GetQueryData, which leaves zero
        /// amounts in.
        /// </summary>
        public DataTable GetAllData(int orgintype, int ordertype)
        {
            return this.GetQueryData("*", "*", "*", "*", "*", 1, "*", "*", "*", orgintype, "*", "*", -1, false, ordertype, "*");
        }

        /// <summary>
        /// Forwards to the next overload with the bUseFlag filter switched off by '*'.
        /// </summary>
        public DataTable GetQueryData_New(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, int statisticType, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, int ordertype)
        {
            return this.GetQueryData_New(strFrom, strTo, strBarcode, strbatch, strOPer, statisticType, strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, ordertype, "*");
        }

        /// <summary>
        /// Builds a filtered query against qryScanInfoDetail, qryScanInfoSum or qryScanInfoSum2
        /// instead of the raw table, so its conditions name those objects' output columns
        /// (OrginType, Barcode, Operator and so on) rather than ScanInfo's prefixed ones. Every
        /// string filter must be non-null. '*' means no condition, and for barcode and batch an
        /// empty string means none as well. statisticType 1 picks the detail object, 0 the first
        /// summary, and any other value the second.
        /// </summary>
        public DataTable GetQueryData_New(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, int statisticType, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, int ordertype, string struseflag)
        {
            // Starting with a condition that is always true lets each filter below be appended as
            // ' and ...' without checking whether it is the first.
            string cmdText = "  where 1=1 ";
            if (originType > 0)
            {
                // originType counts from 1 so that 0 can mean all types. originType 1 selects
                // stored type 0 and originType 5 selects stored type 4; 0 or a negative value adds
                // no condition.
                cmdText = cmdText + " and OrginType = " + ClsCommon.GetSqlString(originType - 1);
            }
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                // Exact mode compares barcode and self ID for equality. Otherwise the trimmed text
                // is wrapped in % wildcards, so 'AB' also matches 'XABY'. Either way, a match on
                // the barcode or on the self ID is enough.
                if (isAccurate)
                {
                    cmdText = ((cmdText + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim())) + " or SelfID=" + ClsCommon.GetSqlString(strBarcode.Trim())) + ")";
                }
                else
                {
                    cmdText = ((cmdText + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + " or SelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + ")";
                }
            }
            if ((strbatch.Length > 0) && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = cmdText + " and batch = " + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    cmdText = cmdText + " and batch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }
            // Operator, bill, comrade and stock are exact matches after trimming. Unlike barcode
            // and batch, an empty string here is not ignored; it adds a condition for an empty
            // value.
            if (!strOPer.Equals("*"))
            {
                cmdText = cmdText + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                cmdText = cmdText + " and Bill = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                cmdText = cmdText + " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                cmdText = cmdText + " and Stock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strChannel.Equals("*"))
            {
                // Channel goes through GetSqlNumber, so text that is not an integer filters on
                // channel 0; the port is passed as a trimmed string through
                // ClsCommon.GetSqlString.
                cmdText = cmdText + " and Channel = " + GetSqlNumber(strChannel);
            }
            if (!strComport.Equals("*"))
            {
                cmdText = cmdText + " and Port = " + ClsCommon.GetSqlString(strComport.Trim());
            }
            // When ClsGlobal.defaultSystemNo is one of the two listed values, OPtime bounds the
            // date range; otherwise Receive does. Each bound covers a whole day: strFrom gets '
            // 00:00:00' and strTo gets ' 23:59:59', so equal From and To select that single day.
            if (ClsGlobal.defaultSystemNo.Equals("767") || ClsGlobal.defaultSystemNo.Equals("757"))
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
                }
            }
            else
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and Receive>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and Receive<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
                }
            }
            // struseflag keeps only rows with that flag value; '*' keeps every row.
            if (!struseflag.Equals("*"))
            {
                cmdText = cmdText + " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            // savetype 1 keeps rows whose scanner flag is 'N' and savetype 2 keeps those with 'Y';
            // 0, negative values and anything above 2 add no condition.
            if (savetype > 0)
            {
                if (savetype == 1)
                {
                    cmdText = cmdText + " and Scanner ='N' ";
                }
                if (savetype == 2)
                {
                    cmdText = cmdText + " and Scanner ='Y' ";
                }
            }
            // The text built so far is only the WHERE part; the source object and the ORDER BY are
            // chosen here and wrapped around it.
            if (statisticType == 1)
            {
                cmdText = "select * from qryScanInfoDetail  a  " + cmdText;
                // ordertype 1 sorts by FID; any other value sorts by type, barcode, channel and
                // port.
                if (ordertype == 1)
                {
                    cmdText = cmdText + "  order by FID ";
                }
                else
                {
                    cmdText = cmdText + "  order by Type,Barcode,Channel,Port ";
                }
            }
            else if (statisticType == 0)
            {
                // The two summary objects always use their fixed ordering; ordertype is ignored
                // for them.
                cmdText = " select * from qryScanInfoSum  a " + cmdText + "  order by Type,OrginType,SelfID,Barcode,Channel,Port,batch ";
            }
            else
            {
                cmdText = " select * from qryScanInfoSum2  a " + cmdText + "  order by  Type,OrginType,SelfID,Barcode,batch ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Passes '*' for the bUseFlag filter and continues in the 16-argument overload, which in
        /// turn leaves the non-zero amount filter off.
        /// </summary>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, int statisticType, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, int ordertype)
        {
            return this.GetQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, statisticType, strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, ordertype, "*");
        }

        /// <summary>
        /// Main query builder over the raw ScanInfo table. It first builds 'select * from ScanInfo
        /// where ...' with the same filter rules as GetQueryData_New, but on the prefixed column
        /// names. Depending on statisticType, it then wraps that text as a subquery named a and
        /// either renames its columns (1) or groups and totals it at one of six levels (0 and 2 to
        /// 6). Any other statisticType returns the filtered raw rows in no set order. All string
        /// filters must be non-null.
        /// </summary>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, int statisticType, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, bool ckbNum, int ordertype, string struseflag)
        {
            string cmdText = "select * from ScanInfo ";
            cmdText += " where 1=1 ";
            // Uses the same origin-type offset as GetQueryData_New: 0 means every type, and n
            // selects stored type n-1.
            if (originType > 0)
            {
                cmdText = cmdText + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);
            }
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = ((cmdText + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim())) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim())) + ")";
                }
                else
                {
                    cmdText = ((cmdText + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + ")";
                }
            }
            if ((strbatch.Length > 0) && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = cmdText + " and cbatch = " + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    cmdText = cmdText + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }
            // As in GetQueryData_New, an empty operator, bill, comrade or stock string is still a
            // filter, matching only rows where that value is empty.
            if (!strOPer.Equals("*"))
            {
                cmdText = cmdText + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                cmdText = cmdText + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                cmdText = cmdText + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                cmdText = cmdText + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strChannel.Equals("*"))
            {
                cmdText = cmdText + " and nChannel = " + GetSqlNumber(strChannel);
            }
            if (!strComport.Equals("*"))
            {
                cmdText = cmdText + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());
            }
            // The column test here differs from the one in GetQueryData_New. dtReceive is used
            // when ClsGlobal.defaultSystemNo is one of two other listed values or
            // ClsGlobal.defaultCustomer equals one listed name; otherwise cOPtime is used.
            // UpdateQueryData and DeleteQueryData repeat this test, so the three select the same
            // rows for the same filters only while the tests stay identical.
            if (ClsGlobal.defaultSystemNo.Equals("737") || ClsGlobal.defaultSystemNo.Equals("747") || ClsGlobal.defaultCustomer.Equals("TELDAREL"))
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
                }
            }
            else
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
                }
            }
            if (!struseflag.Equals("*"))
            {
                cmdText = cmdText + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (savetype > 0)
            {
                if (savetype == 1)
                {
                    cmdText = cmdText + " and cScanner ='N' ";
                }
                if (savetype == 2)
                {
                    cmdText = cmdText + " and cScanner ='Y' ";
                }
            }
           
            // With ckbNum set, single rows of zero amount are dropped before any grouping, and the
            // grouped cases below also drop groups whose total is zero. Rows of +5 and -5 for the
            // same key both pass this test, but they sum to 0 and are removed by the HAVING
            // clause.
            if (ckbNum)
            {
                cmdText += " and nAmount <> 0 ";
            }
            switch (statisticType)
            {
                case 1:
                    // Detail mode keeps one output row per stored row and only renames columns: ID
                    // becomes FID and the prefixed names lose their prefixes, giving the same
                    // column names as the grouped modes. The filtered inner SELECT is embedded
                    // unchanged as subquery a.
                    cmdText = " SELECT ID AS FID, nOrginType AS OrginType, nType AS Type, nSubType AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime, nChannel AS Channel, nPort AS Port,  cBill AS Bill, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo, cComrade AS Comrade, cOperator AS Operator, cStock AS Stock,cComradeName AS ComradeName, cOperatorName AS OperatorName, cStockName AS StockName,  cRemark1 AS Remark1, cRemark2 AS Remark2, cRemark3 AS Remark3, cQbarcode AS Qbarcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units, nSumAmount AS SumAmount, bUseFlag AS UseFlag, bUpdateFlag AS UpdateFlag  from ( " + cmdText + ") a  ";
                    if (ordertype == 1)
                    {
                        // For one specific configured customer, ordertype 1 sorts by the self ID
                        // padded on the left with zeros to ten characters. '42' becomes
                        // '0000000042' and '9' becomes '0000000009', so shorter numeric IDs come
                        // first instead of sorting by their first character. IDs longer than ten
                        // characters are compared by their last ten. Every other customer gets ID
                        // order.
                        if (ClsGlobal.defaultCustomer.Equals("BRIBEDEX"))
                        {
                            cmdText = cmdText + "  order by Right('0000000000'+cSelfID,10)  ";
                        }
                        else
                        {
                            cmdText = cmdText + "  order by ID ";
                        }
                    }
                    else
                    {
                        // Any ordertype other than 1 sorts the detail rows by type, barcode,
                        // channel and port.
                        cmdText = cmdText + "  order by nType,cBarcode,nChannel,nPort ";
                    }
                    break;

                case 0:
                    // statisticType 0 groups by type, origin type, self ID, barcode, channel,
                    // batch, scanner flag, machine, price and bill, so scans differing in any of
                    // these stay separate. Other columns are reduced with max, and Remark3 is
                    // always blank. Amount is sum(nAmount) rounded to ClsGlobal.defaultNumberUpQty
                    // decimals, and Price is rounded to defaultNumberUpPrice decimals; each falls
                    // back to 2 when its setting is 0 or negative. With a setting of 3, amounts
                    // 1.2 and 2.0004 total 3.2004 and show as 3.2.
                    cmdText = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, round(sum(nAmount)," + ((ClsGlobal.defaultNumberUpQty <= 0) ? "2" : ClsGlobal.defaultNumberUpQty.ToString()) + ") AS Amount, round(nPrice," + ((ClsGlobal.defaultNumberUpPrice <= 0) ? "2" : ClsGlobal.defaultNumberUpPrice.ToString()) + ") AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, nChannel AS Channel, max(nPort) AS Port,  cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, cMachineNo AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, '' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cmdText + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, nChannel,  cbatch, cScanner, cMachineNo, nPrice, cBill ";
                    if (ckbNum)
                    {
                        cmdText = cmdText + " having sum(nAmount) <> 0 ";
                    }
                    cmdText = cmdText + " order by nType,nOrginType,cSelfID,cBarcode,nChannel,cbatch  ";
                    break;

                case 2:
                    // statisticType 2 drops channel, scanner flag, machine and price from the key.
                    // The same item, batch and bill scanned on different channels or at different
                    // prices therefore merge into one line, whose price is the rounded average of
                    // the merged rows.
                    cmdText = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount)," + ((ClsGlobal.defaultNumberUpQty <= 0) ? "2" : ClsGlobal.defaultNumberUpQty.ToString()) + ") AS Amount, round(avg(nPrice)," + ((ClsGlobal.defaultNumberUpPrice <= 0) ? "2" : ClsGlobal.defaultNumberUpPrice.ToString()) + ") AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, '' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cmdText + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, cbatch, cBill ";
                    if (ckbNum)
                    {
                        cmdText = cmdText + " having sum(nAmount) <> 0 ";
                    }
                    cmdText = cmdText + "  order by  nType,nOrginType,cSelfID,cBarcode,cbatch ";
                    break;

                case 3:
                    // statisticType 3 also drops the self ID, so rows sharing barcode, batch and
                    // bill merge even when their self IDs differ, and SelfID shows the largest of
                    // them.
                    cmdText = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, max(cSelfID) AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount)," + ((ClsGlobal.defaultNumberUpQty <= 0) ? "2" : ClsGlobal.defaultNumberUpQty.ToString()) + ") AS Amount, round(avg(nPrice)," + ((ClsGlobal.defaultNumberUpPrice <= 0) ? "2" : ClsGlobal.defaultNumberUpPrice.ToString()) + ") AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,   max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, '' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cmdText + ") a GROUP BY nType, nOrginType,  cBarcode, cbatch, cBill ";
                    if (ckbNum)
                    {
                        cmdText = cmdText + " having sum(nAmount) <> 0 ";
                    }
                    cmdText = cmdText + "  order by  nType,nOrginType,cBarcode,cbatch ";
                    break;

                case 4:
                    // statisticType 4 keys on the self ID instead of the barcode, so different
                    // barcodes under one self ID, batch and bill merge, and Barcode shows their
                    // max.
                    cmdText = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, max(cBarcode) AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount)," + ((ClsGlobal.defaultNumberUpQty <= 0) ? "2" : ClsGlobal.defaultNumberUpQty.ToString()) + ") AS Amount, round(avg(nPrice)," + ((ClsGlobal.defaultNumberUpPrice <= 0) ? "2" : ClsGlobal.defaultNumberUpPrice.ToString()) + ") AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2,'' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cmdText + ") a GROUP BY nType, nOrginType, cSelfID,  cbatch, cBill ";
                    if (ckbNum)
                    {
                        cmdText = cmdText + " having sum(nAmount) <> 0 ";
                    }
                    cmdText = cmdText + "  order by  nType,nOrginType,cSelfID,cbatch ";
                    break;

                case 5:
                    // statisticType 5 groups by barcode and batch across all bills; Bill becomes
                    // the largest bill number among the merged rows.
                    cmdText = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, max(cSelfID) AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount)," + ((ClsGlobal.defaultNumberUpQty <= 0) ? "2" : ClsGlobal.defaultNumberUpQty.ToString()) + ") AS Amount, round(avg(nPrice)," + ((ClsGlobal.defaultNumberUpPrice <= 0) ? "2" : ClsGlobal.defaultNumberUpPrice.ToString()) + ") AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   max(cBill) AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,   max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, '' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cmdText + ") a GROUP BY nType, nOrginType,  cBarcode, cbatch ";
                    if (ckbNum)
                    {
                        cmdText = cmdText + " having sum(nAmount) <> 0 ";
                    }
                    cmdText = cmdText + "  order by  nType,nOrginType,cBarcode,cbatch ";
                    break;

                case 6:
                    // statisticType 6 is the coarsest level: one line per type, origin type and
                    // barcode, with batch and bill reduced to their max values.
                    cmdText = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, max(cSelfID) AS SelfID, cBarcode AS Barcode, max(cbatch) AS batch,  max(cScanner) AS Scanner, round(sum(nAmount)," + ((ClsGlobal.defaultNumberUpQty <= 0) ? "2" : ClsGlobal.defaultNumberUpQty.ToString()) + ") AS Amount, round(avg(nPrice)," + ((ClsGlobal.defaultNumberUpPrice <= 0) ? "2" : ClsGlobal.defaultNumberUpPrice.ToString()) + ") AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   max(cBill) AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,   max(cRemark1) AS Remark1, max(cRemark2) AS Remark2,'' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + cmdText + ") a GROUP BY nType, nOrginType,  cBarcode ";
                    if (ckbNum)
                    {
                        cmdText = cmdText + " having sum(nAmount) <> 0 ";
                    }
                    cmdText = cmdText + "  order by  nType,nOrginType,cBarcode ";
                    break;
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }
        /// <summary>
        /// Adds ckbNum false, so zero amounts are kept, and forwards to the full overload;
        /// GetAllData reaches the builder through this overload.
        /// </summary>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, int statisticType, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, int ordertype, string struseflag)
        {
            return this.GetQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, statisticType, strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, false, ordertype, struseflag);
        }

        public bool DeleteFlaseData()
        {
            string cmdText = "delete from ScanInfo ";
            cmdText = cmdText + " where 1>1 ";
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }
        /// <summary>
        /// Deletes every ScanInfo row. All filters are '*', originType 0 covers all types, and
        /// savetype -1 skips the scanner condition, leaving only the always-true WHERE.
        /// </summary>
        public bool DeleteAllData()
        {
            return this.DeleteQueryData("*", "*", "*", "*", "*", "*", "*", "*", 0, "*", "*", -1, false, "*");
        }
        /// <summary>
        /// Forwards with '*' for the bUseFlag filter.
        /// </summary>
        public bool DeleteQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate)
        {
            return this.DeleteQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, "*");
        }

        /// <summary>
        /// Sets bUseFlag to 'Y' on every ScanInfo row matching the same filter set that
        /// DeleteQueryData uses, and returns true without looking at the outcome. Passing
        /// struseflag 'N' limits the change to rows still flagged 'N'. With every filter '*' and
        /// originType 0, the whole table is marked.
        /// </summary>
        public bool UpdateQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, string struseflag)
        {
            string cmdText = "update  ScanInfo set bUseFlag='Y' ";
            cmdText += " where 1=1 ";
            if (originType > 0)
            {
                cmdText = cmdText + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);
            }
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = ((cmdText + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim())) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim())) + ")";
                }
                else
                {
                    cmdText = ((cmdText + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + ")";
                }
            }
            // Batch is matched as a substring here even in exact mode, so 'B1' also matches 'B10';
            // isAccurate affects only the barcode and self ID test.
            if ((strbatch.Length > 0) && !strbatch.Equals("*"))
            {
                cmdText = cmdText + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            }
            if (!strOPer.Equals("*"))
            {
                // 操作员
                cmdText = cmdText + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                cmdText = cmdText + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                cmdText = cmdText + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                cmdText = cmdText + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strChannel.Equals("*"))
            {
                cmdText = cmdText + " and nChannel = " + GetSqlNumber(strChannel);
            }
            if (!strComport.Equals("*"))
            {
                cmdText = cmdText + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());
            }
            // Uses the same dtReceive or cOPtime choice as GetQueryData, so an update with the
            // same filters hits the rows a query showed only while both tests agree.
            if (ClsGlobal.defaultSystemNo.Equals("737") || ClsGlobal.defaultSystemNo.Equals("747") || ClsGlobal.defaultCustomer.Equals("TELDAREL"))
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
                }
            }
            else
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
                }
            }
            if (!struseflag.Equals("*"))
            {
                cmdText = cmdText + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (savetype > 0)
            {
                if (savetype == 1)
                {
                    cmdText = cmdText + " and cScanner ='N' ";
                }
                if (savetype == 2)
                {
                    cmdText = cmdText + " and cScanner ='Y' ";
                }
            }
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Deletes the ScanInfo rows matched by the shared filters and returns true; exceptions
        /// from the connection are not caught here. With all filters '*', originType 0 and savetype
        /// 0 or below, the WHERE clause is just 1=1 and the whole table is emptied; DeleteAllData
        /// works this way.
        /// </summary>
        public bool DeleteQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, string struseflag)
        {
            string cmdText = "delete from ScanInfo ";
            cmdText = cmdText + " where 1=1 ";
            if (originType > 0)
            {
                cmdText = cmdText + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);
            }
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = ((cmdText + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim())) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim())) + ")";
                }
                else
                {
                    cmdText = ((cmdText + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")) + ")";
                }
            }
            // Batch is a substring match regardless of isAccurate, as in UpdateQueryData.
            if ((strbatch.Length > 0) && !strbatch.Equals("*"))
            {
                cmdText = cmdText + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            }
            if (!strOPer.Equals("*"))
            {
                cmdText = cmdText + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                cmdText = cmdText + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                cmdText = cmdText + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                cmdText = cmdText + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strChannel.Equals("*"))
            {
                cmdText = cmdText + " and nChannel = " + GetSqlNumber(strChannel);
            }
            if (!strComport.Equals("*"))
            {
                cmdText = cmdText + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());
            }
            // Same column choice as in GetQueryData and UpdateQueryData; if one of the three tests
            // changes, the same filters select different rows for query and delete.
            if (ClsGlobal.defaultSystemNo.Equals("737") || ClsGlobal.defaultSystemNo.Equals("747") || ClsGlobal.defaultCustomer.Equals("TELDAREL"))
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
                }
            }
            else
            {
                if (!strFrom.Equals("*"))
                {
                    cmdText = cmdText + " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                }
                if (!strTo.Equals("*"))
                {
                    cmdText = cmdText + " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
                }
            }
            if (!struseflag.Equals("*"))
            {
                cmdText = cmdText + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (savetype > 0)
            {
                if (savetype == 1)
                {
                    cmdText = cmdText + " and cScanner ='N' ";
                }
                if (savetype == 2)
                {
                    cmdText = cmdText + " and cScanner ='Y' ";
                }
            }
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Removes the row with the given ID. The text goes through GetSqlNumber, so an ID that is
        /// not an integer becomes 0 and the statement targets ID 0.
        /// </summary>
        public bool DeleteDatabyID(string ID)
        {
            string cmdText = "delete from ScanInfo ";
            cmdText = cmdText + " where ID =" + GetSqlNumber(ID);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }
        /// <summary>
        /// Overwrites all three remarks of one row at once, so a remark that should stay must be
        /// passed with its current value. The ID is parsed as in DeleteDatabyID.
        /// </summary>
        public bool UpdateRemakbyID(string ID, string remark1, string remark2, string remark3)
        {
            string cmdText = "update ScanInfo set cRemark1=" + ClsCommon.GetSqlString(remark1) + ",cRemark2=" + ClsCommon.GetSqlString(remark2) + ",cRemark3=" + ClsCommon.GetSqlString(remark3) + "  where ID =" + GetSqlNumber(ID);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Lists distinct port and barcode pairs among rows with bUpdateFlag 'N', with nPort
        /// renamed to cid; updateNullScanData8848 uses that value as a Goods cID.
        /// </summary>
        public DataTable GetNullScanInfoData8848()
        {
            string cmdText = " select distinct nPort as cid,cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Returns the distinct self ID and barcode pairs among rows with bUpdateFlag 'N'.
        /// updateNullScanData, updateNullScanData767, updateNullScanData9800 and
        /// updateNullScanData747 look each pair up once, even when many rows share it.
        /// </summary>
        public DataTable GetNullScanInfoData2()
        {
            string cmdText = " select distinct cSelfID,cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Adds the batch to each pair, so updateNullScanData767byLot can look goods up per batch.
        /// </summary>
        public DataTable GetNullScanInfoDataLot()
        {
            string cmdText = " select distinct cSelfID,cBarcode,cBatch  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Looks up goods in the local Goods table, matching the text against either cbarcode or
        /// cgoodsID. An empty argument adds no condition and returns every Goods row.
        /// </summary>
        public DataTable getGoodsinfoData2(string barcode)
        {
            string cmdText = "select  cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,foutprice_1,foutprice_2 from Goods where 1=1 ";
            if (barcode.Length > 0)
            {
                cmdText = cmdText + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }

            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        public DataTable getGoodsinfoData2(string selfid, string barcode)
        {
            return this.getGoodsinfoData2(selfid, barcode, string.Empty);
        }

        /// <summary>
        /// Finds local Goods rows for a self ID and barcode pair, optionally narrowed by batch.
        /// When both are given and equal, either column may match. When both are given but differ,
        /// the rules in the next branch apply. With only a self ID, cgoodsID must match. In every
        /// other case, including both empty, only cbarcode is compared with the barcode.
        /// </summary>
        public DataTable getGoodsinfoData2(string selfid, string barcode, string lotno)
        {
            string cmdText = "select  cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,finprice,foutprice_1,foutprice_2,cBatch,cProductDate,cExpireDate,cvender,cstock,corigin,cremark from Goods where 1=1 ";
            if ((barcode.Length > 0) && (selfid.Length > 0))
            {
                if (barcode.Equals(selfid))
                {
                    cmdText = cmdText + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(selfid) + ") ";
                }
                else
                {
                    // A row matches when its barcode equals the barcode and its goods ID is null,
                    // empty or the self ID, or the other way round. For self ID 'S1' and barcode
                    // '111', a row with barcode '111' and no goods ID matches. A row with barcode
                    // '111' and goods ID 'S2' does not, and neither does goods ID 'S1' with
                    // barcode '222'.
                    cmdText = (cmdText + "and ((cbarcode=" + ClsCommon.GetSqlString(barcode) + " and (cgoodsID is null or cgoodsID='' or cgoodsID=" + ClsCommon.GetSqlString(selfid) + ") )") + "or (cgoodsID=" + ClsCommon.GetSqlString(selfid) + " and (cbarcode is null or cbarcode='' or cbarcode=" + ClsCommon.GetSqlString(barcode) + ") ) )";
                }
            }
            else if ((selfid.Length > 0) && (barcode.Length == 0))
            {
                cmdText = cmdText + "and cgoodsID=" + ClsCommon.GetSqlString(selfid);
            }
            else
            {
                cmdText = cmdText + "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            // An empty lotno adds no batch condition; the two-argument overload relies on this.
            if (lotno.Length > 0)
            {
                cmdText = cmdText + "and cBatch=" + ClsCommon.GetSqlString(lotno);
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// With an id, the Goods row is chosen by its numeric cID, parsed through GetSqlNumber, and
        /// the barcode is ignored. Without one, the barcode is compared with both cbarcode and
        /// cgoodsID.
        /// </summary>
        public DataTable getGoodsinfoData8848(string id, string barcode)
        {
            string cmdText = "select cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,foutprice_1,foutprice_2 from Goods where 1=1 ";
            if (id.Length > 0)
            {
                cmdText = cmdText + "and cID=" + GetSqlNumber(id);
            }
            else
            {
                cmdText = cmdText + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Marks every ScanInfo row as pending again, so the next updateNullScanData* pass looks
        /// all of them up and rewrites their goods fields, not only rows added since the last pass.
        /// </summary>
        public bool ClearUpdateFlag()
        {
            string cmdText = " update  ScanInfo set bUpdateFlag='N' ";
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }
        /// <summary>
        /// Writes goods details for one self ID and barcode pair into every pending row of that
        /// pair and flags those rows 'Y', so later passes skip them. cSelfID is filled with sefid
        /// only where it is null or empty. cQbarcode, cgoodsname, cspec, cunits, nSumAmount and the
        /// first two remarks are overwritten. When querybarcode and queryselfid are both empty, no
        /// statement runs, yet the method returns true and the rows stay pending.
        /// </summary>
        public bool UpdateNullScanInfo(string querybarcode, string queryselfid, string Qbarcode, string sefid, string goodsname, string spec, string unit, double stockqty, string remark1, string remark2)
        {
            string cmdText = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) " + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode) + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + ", cremark1=" + ClsCommon.GetSqlString(remark1) + ", cremark2=" + ClsCommon.GetSqlString(remark2);
            if (querybarcode.Length > 0)
            {
                // With a barcode, rows must have that barcode and a self ID that is null or equal
                // to queryselfid. A row whose self ID is an empty string rather than null matches
                // only when queryselfid is empty too.
                cmdText = cmdText + " where bUpdateFlag='N' and cBarcode=" + ClsCommon.GetSqlString(querybarcode) + "and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            else if (queryselfid.Length > 0)
            {
                // Without a barcode, the self ID alone selects the rows, and rows whose cSelfID is
                // null are taken too, whatever their barcode.
                cmdText = (cmdText + " where bUpdateFlag='N' and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ");
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            return true;
        }

        /// <summary>
        /// Works like UpdateNullScanInfo but leaves the remarks alone. In the barcode case it also
        /// requires cBatch to equal lotno, so each batch of an item receives the goods data found
        /// for that batch. The self-ID-only case has no batch condition and updates every pending
        /// batch of that self ID.
        /// </summary>
        public bool UpdateNullScanInfobyLot(string querybarcode, string queryselfid, string Qbarcode, string sefid, string goodsname, string spec, string unit, double stockqty, string lotno)
        {
            string cmdText = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) " + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode) + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty);
            if (querybarcode.Length > 0)
            {
                cmdText = cmdText + " where bUpdateFlag='N' and cBarcode=" + ClsCommon.GetSqlString(querybarcode) + "and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ")    and  cBatch= " + ClsCommon.GetSqlString(lotno);
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            else if (queryselfid.Length > 0)
            {
                cmdText = (cmdText + " where bUpdateFlag='N' and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ");
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            return true;
        }

        /// <summary>
        /// Works like UpdateNullScanInfo, but instead of remarks it overwrites cBatch, cProductDate
        /// and cExpireDate with the given values. An empty barcode falls back to the self-ID
        /// condition, and the statement runs even when both keys are empty.
        /// </summary>
        public bool UpdateNullScanInfo9800(string querybarcode, string queryselfid, string Qbarcode, string sefid, string goodsname, string spec, string unit, double stockqty, string batch, string productdate, string expiredate)
        {
            string cmdText;
            if (querybarcode.Length > 0)
            {
                cmdText = (" update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) " + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode) + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + ",cBatch=" + ClsCommon.GetSqlString(batch) + ",cProductDate=" + ClsCommon.GetSqlString(productdate) + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate)) + " where bUpdateFlag='N' and cBarcode=" + ClsCommon.GetSqlString(querybarcode) + "and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            else
            {
                cmdText = (" update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) " + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode) + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + ",cBatch=" + ClsCommon.GetSqlString(batch) + ",cProductDate=" + ClsCommon.GetSqlString(productdate) + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate)) + " where bUpdateFlag='N' and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Works the same as UpdateNullScanInfo9800 and also replaces nPrice of the matched pending
        /// rows with foutprice_1.
        /// </summary>
        public bool UpdateNullScanInfo747(string querybarcode, string queryselfid, string Qbarcode, string sefid, string goodsname, string spec, string unit, double stockqty, double foutprice_1, string batch, string productdate, string expiredate)
        {
            string cmdText;
            if (querybarcode.Length > 0)
            {
                cmdText = (" update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) " + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode) + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + ", nPrice=" + ClsCommon.GetSqlString(foutprice_1) + ",cBatch=" + ClsCommon.GetSqlString(batch) + ",cProductDate=" + ClsCommon.GetSqlString(productdate) + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate)) + " where bUpdateFlag='N' and cBarcode=" + ClsCommon.GetSqlString(querybarcode) + "and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            else
            {
                cmdText = (" update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) " + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode) + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + ", nPrice=" + ClsCommon.GetSqlString(foutprice_1) + ",cBatch=" + ClsCommon.GetSqlString(batch) + ",cProductDate=" + ClsCommon.GetSqlString(productdate) + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate)) + " where bUpdateFlag='N' and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Unlike the other UpdateNullScanInfo variants, this one sets cSelfID to sefid
        /// unconditionally. With a queryid, pending rows are chosen by nPort. Otherwise
        /// querybarcode is compared with both cbarcode and cSelfID.
        /// </summary>
        public bool UpdateNullScanInfo8848(string querybarcode, string queryid, string Qbarcode, string sefid, string goodsname, string spec, string unit, double stockqty)
        {
            string cmdText = " update  ScanInfo set bUpdateFlag='Y', cSelfID=" + ClsCommon.GetSqlString(sefid) + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode) + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ",cspec=" + ClsCommon.GetSqlString(spec) + ",cunits=" + ClsCommon.GetSqlString(unit) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + " where bUpdateFlag='N' ";
            if (queryid.Length > 0)
            {
                cmdText = cmdText + "and nPort=" + ClsCommon.GetSqlString(queryid);
            }
            else
            {
                cmdText = cmdText + "and (cbarcode=" + ClsCommon.GetSqlString(querybarcode) + " or cSelfID=" + ClsCommon.GetSqlString(querybarcode) + ") ";
            }
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Sets bUseFlag 'Y' on one row; the ID is parsed through GetSqlNumber as in
        /// DeleteDatabyID.
        /// </summary>
        public bool UpdateUseFlagbyID(string ID)
        {
            string cmdText = "update  ScanInfo set bUseFlag='Y'  where ID =" + GetSqlNumber(ID);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Asks the database behind ClsGlobal.objDataConnect for goods data, using the command
        /// ClsFileFormatControl builds from the barcode with empty self ID and batch. Returns null
        /// when DataQuery gives no DataSet; the updateNullScanData* loops skip the row in that
        /// case. Otherwise it returns the first table of the set.
        /// </summary>
        public DataTable getDBGoodsinfoData(string barcode)
        {
            ClsFileFormatControl control = new ClsFileFormatControl();
            string cmdText = control.getGOODSSQLCommand(barcode, string.Empty, string.Empty);
            DataSet set = ClsGlobal.objDataConnect.DataQuery(cmdText);
            if (set == null)
            {
                return null;
            }
            return set.Tables[0];
        }

        /// <summary>
        /// Same as the single-argument overload, with the self ID passed to the builder as well.
        /// </summary>
        public DataTable getDBGoodsinfoData(string selfid, string barcode)
        {
            ClsFileFormatControl control = new ClsFileFormatControl();
            string cmdText = control.getGOODSSQLCommand(barcode, selfid, string.Empty);
            DataSet set = ClsGlobal.objDataConnect.DataQuery(cmdText);
            if (set == null)
            {
                return null;
            }
            return set.Tables[0];
        }

        /// <summary>
        /// Same again with a batch; the builder takes the barcode first, then the self ID and the
        /// batch, an order that differs from this method's parameters.
        /// </summary>
        public DataTable getDBGoodsinfoData(string selfid, string barcode, string lotno)
        {
            ClsFileFormatControl control = new ClsFileFormatControl();
            string cmdText = control.getGOODSSQLCommand(barcode, selfid, lotno);
            DataSet set = ClsGlobal.objDataConnect.DataQuery(cmdText);
            if (set == null)
            {
                return null;
            }
            return set.Tables[0];
        }

        /// <summary>
        /// Fills goods details into pending scan rows, one distinct self ID and barcode pair at a
        /// time. When isLocal is true it reads the local Goods table; otherwise it reads the
        /// business database. Found values go through UpdateNullScanInfo with two empty remarks,
        /// which blanks cremark1 and cremark2 on the updated rows. Always returns true.
        /// </summary>
        public bool updateNullScanData(bool isLocal)
        {
            DataTable nullScanInfoData = this.GetNullScanInfoData2();
            if (nullScanInfoData.Rows.Count > 0)
            {
                foreach (DataRow row in nullScanInfoData.Rows)
                {
                    string querybarcode = row["cBarcode"].ToString();
                    // A row scanned with only a self ID is looked up by that ID, and
                    // getGoodsinfoData2 compares the key with both cbarcode and cgoodsID.
                    if (querybarcode.Length == 0)
                    {
                        querybarcode = row["cSelfID"].ToString();
                    }
                    string selfid = row["cSelfID"].ToString();
                    string barcode = string.Empty;
                    string goodsid = string.Empty;
                    string goodsname = string.Empty;
                    string units = string.Empty;
                    string spec = string.Empty;
                    double famount = 0.0;
                    DataTable goodsinfoData;
                    if (isLocal)
                    {
                        goodsinfoData = this.getGoodsinfoData2(querybarcode);
                    }
                    else
                    {
                        goodsinfoData = this.getDBGoodsinfoData(querybarcode);
                    }
                    // A failed business-database look-up leaves the row for the next update.
                    if (goodsinfoData == null)
                    {
                        continue;
                    }
                    // When several goods rows match, only the first is used.
                    if (goodsinfoData.Rows.Count > 0)
                    {
                        goodsid = goodsinfoData.Rows[0]["cgoodsID"].ToString();
                        goodsname = goodsinfoData.Rows[0]["cgoodsname"].ToString();
                        barcode = goodsinfoData.Rows[0]["cbarcode"].ToString();
                        spec = goodsinfoData.Rows[0]["cspec"].ToString();
                        units = goodsinfoData.Rows[0]["cunits"].ToString();
                        try
                        {
                            // A missing or non-numeric stock amount becomes 0 instead of stopping
                            // the pass.
                            famount = double.Parse(goodsinfoData.Rows[0]["famount"].ToString());
                        }
                        catch
                        {
                            famount = 0.0;
                        }
                        // An empty goods ID or barcode in the goods record falls back to the
                        // look-up key, so a half-filled record still yields both values.
                        if (goodsid.Length == 0)
                        {
                            goodsid = querybarcode;
                        }
                        if (barcode.Length == 0)
                        {
                            barcode = querybarcode;
                        }
                    }
                    else
                    {
                        // When no goods record is found, the key stands in for goods ID and
                        // barcode, and the descriptive fields become empty. The rows are still
                        // flagged 'Y', so these passes do not look them up again until
                        // ClearUpdateFlag runs.
                        goodsid = querybarcode;
                        barcode = querybarcode;
                        goodsname = "";
                        spec = "";
                        units = "";
                        famount = 0.0;
                    }
                    // The row's original cBarcode, possibly empty, selects the rows to update, not
                    // the look-up key; an empty one makes UpdateNullScanInfo fall back to the
                    // self-ID condition.
                    this.UpdateNullScanInfo(row["cBarcode"].ToString(), selfid, barcode, goodsid, goodsname, spec, units, famount, "", "");
                }
            }
            return true;
        }

        /// <summary>
        /// A variant of updateNullScanData that looks goods up by the pair of a possibly shortened
        /// self ID and the barcode, and stores the goods record's in price and first out price as
        /// text in cremark1 and cremark2. Unlike updateNullScanData, an empty barcode is not
        /// replaced by the self ID before the look-up, and an empty goods ID in a found record is
        /// passed on unchanged.
        /// </summary>
        public bool updateNullScanData767(bool isLocal)
        {
            DataTable nullScanInfoData = this.GetNullScanInfoData2();
            if (nullScanInfoData.Rows.Count > 0)
            {
                string querybarcode;
                string barcode;
                string goodsid;
                string units;
                string selfid;
                string spec;
                string fieldvalue;
                string goodsname;
                string goodsinfoselfidsub;
                double famount;
                double inprice;
                double outprice;
                foreach (DataRow row in nullScanInfoData.Rows)
                {
                    querybarcode = row["cBarcode"].ToString();
                    selfid = row["cSelfID"].ToString();
                    goodsinfoselfidsub = selfid;
                    // When defaultUnionBarcodeRightCutNum is positive, that many characters are
                    // cut from the right of the self ID, so with 3 the ID 'ABC12345' is looked up
                    // as 'ABC12'. Otherwise a positive defaultUnionBarcodeLeftUseNum keeps that
                    // many leading characters, giving 'ABC1' with 4. IDs not longer than the
                    // setting are used whole. A positive right-cut setting disables the left rule
                    // even when it cut nothing.
                    if (ClsGlobal.defaultUnionBarcodeRightCutNum > 0)
                    {
                        if (selfid.Length > ClsGlobal.defaultUnionBarcodeRightCutNum)
                        {
                            goodsinfoselfidsub = selfid.Substring(0, selfid.Length - ClsGlobal.defaultUnionBarcodeRightCutNum);
                        }
                    }
                    else if ((ClsGlobal.defaultUnionBarcodeLeftUseNum > 0) && (selfid.Length > ClsGlobal.defaultUnionBarcodeLeftUseNum))
                    {
                        goodsinfoselfidsub = selfid.Substring(0, ClsGlobal.defaultUnionBarcodeLeftUseNum);
                    }
                    DataTable goodsinfoData;
                    if (isLocal)
                    {
                        // The shortened ID is used only for the look-up; UpdateNullScanInfo later
                        // matches rows by the full selfid.
                        goodsinfoData = this.getGoodsinfoData2(goodsinfoselfidsub, querybarcode);
                    }
                    else
                    {
                        goodsinfoData = this.getDBGoodsinfoData(goodsinfoselfidsub, querybarcode);
                    }

                    // A failed business-database look-up leaves the row for the next update.
                    if (goodsinfoData == null)
                    {
                        continue;
                    }
                    if (goodsinfoData.Rows.Count > 0)
                    {
                        goodsid = goodsinfoData.Rows[0]["cgoodsID"].ToString();
                        goodsname = goodsinfoData.Rows[0]["cgoodsname"].ToString();
                        barcode = goodsinfoData.Rows[0]["cbarcode"].ToString();
                        spec = goodsinfoData.Rows[0]["cspec"].ToString();
                        units = goodsinfoData.Rows[0]["cunits"].ToString();
                        fieldvalue = goodsinfoData.Rows[0]["famount"].ToString();
                        try
                        {
                            famount = double.Parse(fieldvalue);
                        }
                        catch
                        {
                            famount = 0.0;
                        }
                        fieldvalue = goodsinfoData.Rows[0]["finprice"].ToString();
                        try
                        {
                            inprice = double.Parse(fieldvalue);
                        }
                        catch
                        {
                            inprice = 0.0;
                        }
                        fieldvalue = goodsinfoData.Rows[0]["foutprice_1"].ToString();
                        try
                        {
                            outprice = double.Parse(fieldvalue);
                        }
                        catch
                        {
                            outprice = 0.0;
                        }
                        if (barcode.Length == 0)
                        {
                            barcode = querybarcode;
                        }
                    }
                    else
                    {
                        goodsid = querybarcode;
                        barcode = querybarcode;
                        goodsname = string.Empty;
                        spec = string.Empty;
                        units = string.Empty;
                        famount = 0.0;
                        inprice = 0.0;
                        outprice = 0.0;
                    }

                    // The prices are turned into text with double.ToString and land in cremark1
                    // and cremark2 of the updated rows; both are "0" when no goods record was
                    // found.
                    this.UpdateNullScanInfo(row["cBarcode"].ToString(), selfid, barcode, goodsid, goodsname, spec, units, famount, inprice.ToString(), outprice.ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// A per-batch variant: distinct self ID, barcode and batch triples are looked up with the
        /// batch as an extra condition and written back through UpdateNullScanInfobyLot, which
        /// leaves the remarks untouched. Self IDs are shortened by the same two settings as in
        /// updateNullScanData767, and an empty batch adds no batch condition to the local look-up.
        /// </summary>
        public bool updateNullScanData767byLot(bool isLocal)
        {
            DataTable nullScanInfoDataLot = this.GetNullScanInfoDataLot();
            if (nullScanInfoDataLot.Rows.Count > 0)
            {
                string querybarcode;
                string barcode;
                string goodsid;
                string units;
                string lotno;
                string goodsname;
                string selfid;
                string spec;
                string fieldvalue;
                string goodsinfoselfidsub;
                double famount;
                foreach (DataRow row in nullScanInfoDataLot.Rows)
                {
                    querybarcode = row["cBarcode"].ToString();
                    selfid = row["cSelfID"].ToString();
                    lotno = row["cBatch"].ToString();
                    goodsinfoselfidsub = selfid;
                    if (ClsGlobal.defaultUnionBarcodeRightCutNum > 0)
                    {
                        if (selfid.Length > ClsGlobal.defaultUnionBarcodeRightCutNum)
                        {
                            goodsinfoselfidsub = selfid.Substring(0, selfid.Length - ClsGlobal.defaultUnionBarcodeRightCutNum);
                        }
                    }
                    else if ((ClsGlobal.defaultUnionBarcodeLeftUseNum > 0) && (selfid.Length > ClsGlobal.defaultUnionBarcodeLeftUseNum))
                    {
                        goodsinfoselfidsub = selfid.Substring(0, ClsGlobal.defaultUnionBarcodeLeftUseNum);
                    }
                    DataTable goodsinfoData;
                    if (isLocal)
                    {
                        goodsinfoData = this.getGoodsinfoData2(goodsinfoselfidsub, querybarcode, lotno);
                    }
                    else
                    {
                        goodsinfoData = this.getDBGoodsinfoData(goodsinfoselfidsub, querybarcode, lotno);
                    }

                    // A failed business-database look-up leaves the row for the next update.
                    if (goodsinfoData == null)
                    {
                        continue;
                    }
                    if (goodsinfoData.Rows.Count > 0)
                    {
                        goodsid = goodsinfoData.Rows[0]["cgoodsID"].ToString();
                        goodsname = goodsinfoData.Rows[0]["cgoodsname"].ToString();
                        barcode = goodsinfoData.Rows[0]["cbarcode"].ToString();
                        spec = goodsinfoData.Rows[0]["cspec"].ToString();
                        units = goodsinfoData.Rows[0]["cunits"].ToString();
                        fieldvalue = goodsinfoData.Rows[0]["famount"].ToString();
                        try
                        {
                            famount = double.Parse(fieldvalue);
                        }
                        catch
                        {
                            famount = 0.0;
                        }
                    }
                    else
                    {
                        goodsid = querybarcode;
                        barcode = querybarcode;
                        goodsname = string.Empty;
                        spec = string.Empty;
                        units = string.Empty;
                        famount = 0.0;
                    }
                    // A found record's barcode is passed as is, even when empty; this variant has
                    // no fallback to the key for found records.
                    this.UpdateNullScanInfobyLot(row["cBarcode"].ToString(), selfid, barcode, goodsid, goodsname, spec, units, famount, lotno);
                }
            }
            return true;
        }

        /// <summary>
        /// A variant that also copies batch, production date and expiry date from the goods record
        /// into the scan rows through UpdateNullScanInfo9800, replacing any batch the scan carried.
        /// Self IDs are shortened as in updateNullScanData767. An empty goods ID or barcode in a
        /// found record falls back to the row's barcode, which may itself be empty.
        /// </summary>
        public bool updateNullScanData9800(bool isLocal)
        {
            DataTable nullScanInfoData = this.GetNullScanInfoData2();
            if (nullScanInfoData.Rows.Count > 0)
            {
                string querybarcode;
                string barcode;
                string goodsid;
                string goodsname;
                string selfid;
                string spec;
                string units;
                string goodsinfoselfidsub;
                double famount;
                string famountvalue;
                string batch;
                string productdate;
                string expiredate;
                foreach (DataRow row in nullScanInfoData.Rows)
                {
                    querybarcode = row["cBarcode"].ToString();
                    selfid = row["cSelfID"].ToString();
                    goodsinfoselfidsub = selfid;
                    if (ClsGlobal.defaultUnionBarcodeRightCutNum > 0)
                    {
                        if (selfid.Length > ClsGlobal.defaultUnionBarcodeRightCutNum)
                        {
                            goodsinfoselfidsub = selfid.Substring(0, selfid.Length - ClsGlobal.defaultUnionBarcodeRightCutNum);
                        }
                    }
                    else if ((ClsGlobal.defaultUnionBarcodeLeftUseNum > 0) && (selfid.Length > ClsGlobal.defaultUnionBarcodeLeftUseNum))
                    {
                        goodsinfoselfidsub = selfid.Substring(0, ClsGlobal.defaultUnionBarcodeLeftUseNum);
                    }
                    DataTable goodsinfoData;
                    if (isLocal)
                    {
                        goodsinfoData = this.getGoodsinfoData2(goodsinfoselfidsub, querybarcode);
                    }
                    else
                    {
                        goodsinfoData = this.getDBGoodsinfoData(goodsinfoselfidsub, querybarcode);
                    }

                    // A failed business-database look-up leaves the row for the next update.
                    if (goodsinfoData == null)
                    {
                        continue;
                    }
                    if (goodsinfoData.Rows.Count > 0)
                    {
                        goodsid = goodsinfoData.Rows[0]["cgoodsID"].ToString();
                        goodsname = goodsinfoData.Rows[0]["cgoodsname"].ToString();
                        barcode = goodsinfoData.Rows[0]["cbarcode"].ToString();
                        spec = goodsinfoData.Rows[0]["cspec"].ToString();
                        units = goodsinfoData.Rows[0]["cunits"].ToString();
                        famountvalue = goodsinfoData.Rows[0]["famount"].ToString();
                        batch = goodsinfoData.Rows[0]["cBatch"].ToString();
                        productdate = goodsinfoData.Rows[0]["cProductDate"].ToString();
                        expiredate = goodsinfoData.Rows[0]["cExpireDate"].ToString();
                        try
                        {
                            famount = double.Parse(famountvalue);
                        }
                        catch
                        {
                            famount = 0.0;
                        }
                        if (goodsid.Length == 0)
                        {
                            goodsid = querybarcode;
                        }
                        if (barcode.Length == 0)
                        {
                            barcode = querybarcode;
                        }
                    }
                    else
                    {
                        // Without a goods record, the batch and both dates are written as empty
                        // strings, clearing whatever the scan rows held.
                        goodsid = querybarcode;
                        barcode = querybarcode;
                        goodsname = string.Empty;
                        spec = string.Empty;
                        units = string.Empty;
                        batch = string.Empty;
                        productdate = string.Empty;
                        expiredate = string.Empty;
                        famount = 0.0;
                    }

                    this.UpdateNullScanInfo9800(row["cBarcode"].ToString(), selfid, barcode, goodsid, goodsname, spec, units, famount, batch, productdate, expiredate);
                }
            }
            return true;
        }

        /// <summary>
        /// A variant that uses the self ID unshortened, copies batch and dates like
        /// updateNullScanData9800, and also replaces nPrice with the goods record's foutprice_1, or
        /// with 0 when no record is found or the value does not parse.
        /// </summary>
        public bool updateNullScanData747(bool isLocal)
        {
            DataTable nullScanInfoData = this.GetNullScanInfoData2();
            if (nullScanInfoData.Rows.Count > 0)
            {
                foreach (DataRow row in nullScanInfoData.Rows)
                {
                    string querybarcode = row["cBarcode"].ToString();
                    string selfid = row["cSelfID"].ToString();
                    string barcode = string.Empty;
                    string goodsid = string.Empty;
                    string goodsname = string.Empty;
                    string spec = string.Empty;
                    string units = string.Empty;
                    double famount = 0.0;
                    double outprice = 0.0;
                    string famountvalue = string.Empty;
                    string outpricevalue = string.Empty;
                    string batch = string.Empty;
                    string productdate = string.Empty;
                    string expiredate = string.Empty;
                    DataTable goodsinfoData;
                    if (isLocal)
                    {
                        goodsinfoData = this.getGoodsinfoData2(selfid, querybarcode);
                    }
                    else
                    {
                        goodsinfoData = this.getDBGoodsinfoData(selfid, querybarcode);
                    }

                    // A failed business-database look-up leaves the row for the next update.
                    if (goodsinfoData == null)
                    {
                        continue;
                    }
                    if (goodsinfoData.Rows.Count > 0)
                    {
                        goodsid = goodsinfoData.Rows[0]["cgoodsID"].ToString();
                        goodsname = goodsinfoData.Rows[0]["cgoodsname"].ToString();
                        barcode = goodsinfoData.Rows[0]["cbarcode"].ToString();
                        spec = goodsinfoData.Rows[0]["cspec"].ToString();
                        units = goodsinfoData.Rows[0]["cunits"].ToString();
                        famountvalue = goodsinfoData.Rows[0]["famount"].ToString();
                        batch = goodsinfoData.Rows[0]["cBatch"].ToString();
                        productdate = goodsinfoData.Rows[0]["cProductDate"].ToString();
                        expiredate = goodsinfoData.Rows[0]["cExpireDate"].ToString();
                        outpricevalue = goodsinfoData.Rows[0]["foutprice_1"].ToString();
                        try
                        {
                            famount = double.Parse(famountvalue);
                        }
                        catch
                        {
                            famount = 0.0;
                        }
                        try
                        {
                            outprice = double.Parse(outpricevalue);
                        }
                        catch
                        {
                            outprice = 0.0;
                        }
                        if (goodsid.Length == 0)
                        {
                            goodsid = querybarcode;
                        }
                        if (barcode.Length == 0)
                        {
                            barcode = querybarcode;
                        }
                    }
                    else
                    {
                        goodsid = querybarcode;
                        barcode = querybarcode;
                        goodsname = string.Empty;
                        spec = string.Empty;
                        units = string.Empty;
                        batch = string.Empty;
                        productdate = string.Empty;
                        expiredate = string.Empty;
                        famount = 0.0;
                        outprice = 0.0;
                    }
                    this.UpdateNullScanInfo747(row["cBarcode"].ToString(), selfid, barcode, goodsid, goodsname, spec, units, famount, outprice, batch, productdate, expiredate);
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up goods for each pending port and barcode pair in the local store: by Goods cID
        /// when the port value is non-empty, and by barcode otherwise. The barcode of the found
        /// record, not the row's own, is passed as the barcode key to UpdateNullScanInfo8848, which
        /// uses it only when the port value is empty.
        /// </summary>
        public bool updateNullScanData8848()
        {
            DataTable nullScanInfoData8848 = this.GetNullScanInfoData8848();
            if (nullScanInfoData8848.Rows.Count > 0)
            {
                foreach (DataRow row in nullScanInfoData8848.Rows)
                {
                    string querybarcode = row["cBarcode"].ToString();
                    string queryid = row["cid"].ToString();
                    string goodsid;
                    string goodsname;
                    string barcode;
                    string spec;
                    string units;
                    double famount;
                    DataTable goodsinfoData8848 = this.getGoodsinfoData8848(queryid, querybarcode);
                    if (goodsinfoData8848.Rows.Count > 0)
                    {
                        goodsid = goodsinfoData8848.Rows[0]["cgoodsID"].ToString();
                        goodsname = goodsinfoData8848.Rows[0]["cgoodsname"].ToString();
                        barcode = goodsinfoData8848.Rows[0]["cbarcode"].ToString();
                        spec = goodsinfoData8848.Rows[0]["cspec"].ToString();
                        units = goodsinfoData8848.Rows[0]["cunits"].ToString();
                        string famountvalue = goodsinfoData8848.Rows[0]["famount"].ToString();
                        try
                        {
                            famount = double.Parse(famountvalue);
                        }
                        catch
                        {
                            famount = 0.0;
                        }
                        if (goodsid.Length == 0)
                        {
                            goodsid = querybarcode;
                        }
                        if (barcode.Length == 0)
                        {
                            barcode = querybarcode;
                        }
                    }
                    else
                    {
                        goodsid = querybarcode;
                        barcode = querybarcode;
                        goodsname = string.Empty;
                        spec = string.Empty;
                        units = string.Empty;
                        famount = 0.0;
                    }
                    this.UpdateNullScanInfo8848(barcode, queryid, barcode, goodsid, goodsname, spec, units, famount);
                }
            }
            return true;
        }


        /// <summary>
        /// Fills a name column from a code column on pending rows. Each distinct non-empty value of
        /// codefieldname among rows with bUpdateFlag 'N' is looked up through
        /// ClsDataOPControl.getDatas, and the first result's sourcenamefield is written into
        /// namefieldname of every pending row with that code. Both field names are pasted into the
        /// SQL as column names, so they must be real ScanInfo columns. Codes with no result keep
        /// their old name, and bUpdateFlag is not changed.
        /// </summary>
        public bool updateScanData(bool isLocal, string filetype, string sourcecodefield, string sourcenamefield, string codefieldname, string namefieldname)
        {
            string cmdText = " select distinct " + codefieldname + "  from ScanInfo  where bUpdateFlag='N' and " + codefieldname + " is not null and "+codefieldname+"<>''";

            DataTable nullScanInfoData = ClsGlobal.objTempDataConnect.DataQuery(cmdText);
            ClsDataOPControl control = new ClsDataOPControl();
            if (nullScanInfoData.Rows.Count > 0)
            {
                foreach (DataRow row in nullScanInfoData.Rows)
                {
                    string codevalue = row[codefieldname].ToString();
                    DataTable datas = control.getDatas(filetype, isLocal, sourcecodefield, codevalue);
                    if ((datas != null) && (datas.Rows.Count > 0))
                    {
                        string namevalue = datas.Rows[0][sourcenamefield].ToString();
                        cmdText = " update ScanInfo set  " + namefieldname + "=" + ClsCommon.GetSqlString(namevalue) + " where bUpdateFlag='N' and " + codefieldname + "= " + ClsCommon.GetSqlString(codevalue);
                        ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Works like updateScanData for one code and name column pair, but the look-up source
        /// depends on each row's origin type. Type 0 codes are resolved through VENDOR with
        /// cvendorID and cvendorname, and type 1 codes through CUSTOMER with ccustomerID and
        /// ccustomername; rows of other types are skipped. Each update is limited to the same
        /// origin type, so one code can receive different names on type 0 and type 1 rows.
        /// </summary>
        public bool updateScanDataComrade(bool isLocal, string codefieldname, string namefieldname)
        {
            // Ordering by nOrginType keeps the codes of one type together, so the switch below
            // runs only when the type changes; SubType is the constant 1 in this query.
            string cmdText = " select distinct nOrginType as  DataType,1 as SubType, " + codefieldname + "  from ScanInfo  where bUpdateFlag='N' and " + codefieldname + " is not null  and " + codefieldname + " <>'' order by nOrginType ";
            DataTable table = null;
            DataTable nullScanInfoData = ClsGlobal.objTempDataConnect.DataQuery(cmdText);
            ClsDataOPControl control = new ClsDataOPControl();
            if ((nullScanInfoData != null) && (nullScanInfoData.Rows.Count > 0))
            {
                int lastDataType = -1;
                int lastSubType = -1;
                string namevalue = string.Empty;
                string filetype = string.Empty;
                string sourcecodefield = string.Empty;
                string sourcenamefield = string.Empty;
                foreach (DataRow row in nullScanInfoData.Rows)
                {
                    string codevalue = row[codefieldname].ToString();
                    int dataType = int.Parse(row["DataType"].ToString());
                    int subType = int.Parse(row["SubType"].ToString());
                    // lastDataType starts at -1, so the first row always sets up its look-up
                    // source. A skipped type never updates lastDataType, so each of its rows
                    // re-enters the switch and is skipped again.
                    if ((dataType != lastDataType) || (subType != lastSubType))
                    {
                        filetype = string.Empty;
                        switch (dataType)
                        {
                            case 0:
                                filetype = "VENDOR";
                                sourcecodefield = "cvendorID";
                                sourcenamefield = "cvendorname";
                                break;

                            case 1:
                                filetype = "CUSTOMER";
                                sourcecodefield = "ccustomerID";
                                sourcenamefield = "ccustomername";
                                break;

                            default:
                                continue;
                        }
                        lastDataType = dataType;
                        lastSubType = subType;
                    }
                    table = control.getDatas(filetype, isLocal, sourcecodefield, codevalue);
                    if ((table != null) && (table.Rows.Count > 0))
                    {
                        namevalue = table.Rows[0][sourcenamefield].ToString();
                        cmdText = " update ScanInfo set  " + namefieldname + "=" + ClsCommon.GetSqlString(namevalue) + " where bUpdateFlag='N' and nOrginType=" + ClsCommon.GetSqlString(dataType) + "  and " + codefieldname + "= " + ClsCommon.GetSqlString(codevalue);
                        ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                    }
                }
            }
            return true;
        }

        public DataTable getqryTakeStock()
        {
            string cmdText = "select * from qryTakeStock ";
            cmdText = cmdText + " order by OrginType,SelfID,Barcode,batch ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Cuts a fixed-width record into fields. fieldlen gives each field's width in order; each
        /// piece is taken by ClsBitDataControl.getSubString at the running offset, trimmed, and
        /// stored in a new values array of the same length. With widths {3, 5} and 'AB 12345', the
        /// pieces start at 0 and 3 and give 'AB' and '12345'. Returns the number of fields, or 0
        /// without touching values when the data or the width list is empty.
        /// </summary>
        public int GetDataFormatDatas(int[] fieldlen, string strData, ref string[] values)
        {
            if ((strData == null) || (strData.Length == 0))
            {
                return 0;
            }
            if (fieldlen.Length == 0)
            {
                return 0;
            }
            values = new string[fieldlen.Length];
            int index = 0;
            int length = 0;
            int startIndex = 0;
            index = 0;
            startIndex = 0;
            for (int i = 0; i < fieldlen.Length; i++)
            {
                length = fieldlen[i];
                string subString = ClsBitDataControl.getSubString(strData, startIndex, length);
                subString = subString.Trim();
                values[index] = subString;
                startIndex += length;
                index++;
            }
            return index;
        }

        /// <summary>
        /// Empties the local Goods table that the isLocal look-ups read from.
        /// </summary>
        public bool DeleteGoods()
        {
            string cmdText = "delete from Goods ";
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }
        /// <summary>
        /// Returns amounts per self ID, barcode and batch, with the average price rounded to two
        /// decimals, filtered by barcode (on cBarcode only, not the self ID) and by cgoodsname,
        /// either exactly or as a substring. Both filters must be non-null; '*' or an empty string
        /// disables a filter.
        /// </summary>
        public DataTable GetQueryData(string strBarcode, string strName, bool isAccurate)
        {
            string cmdText = " select cSelfID as SelfID,max(cBarcode) as Barcode,cbatch as batch,sum(nAmount) as Amount,round(avg(nPrice),2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime, max(cgoodsname) as goodsname,max(cspec) as spec ,max(nSumAmount) as SumAmount ";
            cmdText += "from ScanInfo  where 1=1 ";

            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = cmdText + " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                }
                else
                {
                    cmdText = cmdText + " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
                }
            }
            if ((strName.Length > 0) && !strName.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = cmdText + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                }
                else
                {
                    cmdText = cmdText + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
                }
            }

            cmdText += "   group by cSelfID,cBarcode,cbatch ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Totals every row per self ID alone, with Barcode and batch as empty placeholders, so the
        /// result has the same columns as the three-argument GetQueryData.
        /// </summary>
        public DataTable GetQuerySelfIDGroupData()
        {
            string cmdText = " select cSelfID as SelfID,'' as Barcode,''as batch,sum(nAmount) as Amount,round(avg(nPrice),2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime, max(cgoodsname) as goodsname,max(cspec) as spec ,max(nSumAmount) as SumAmount ";
            cmdText += "from ScanInfo  where 1=1 ";
            cmdText += "   group by cSelfID ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }
        /// <summary>
        /// Deletes with the same barcode and goods-name filters as the three-argument GetQueryData;
        /// with both filters '*' or empty, it deletes every ScanInfo row.
        /// </summary>
        public bool DeleteQueryData(string strBarcode, string strName, bool isAccurate)
        {
            string cmdText = " delete from ScanInfo  where 1=1 ";
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = cmdText + " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                }
                else
                {
                    cmdText = cmdText + " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
                }
            }
            if ((strName.Length > 0) && !strName.Equals("*"))
            {
                if (isAccurate)
                {
                    cmdText = cmdText + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                }
                else
                {
                    cmdText = cmdText + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
                }
            }
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Returns the distinct barcodes of pending rows, without self IDs.
        /// </summary>
        public DataTable GetNullScanInfoData()
        {
            string cmdText = " select distinct  cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// A Goods look-up on cbarcode alone, without units and without the cgoodsID alternative
        /// that getGoodsinfoData2 offers; an empty barcode returns the whole table.
        /// </summary>
        public DataTable getGoodsinfoData(string barcode)
        {
            string cmdText = "select cgoodsID,cbarcode,cgoodsname,cspec,famount,foutprice_1,foutprice_2 from Goods where 1=1 ";
            if (barcode.Length > 0)
            {
                cmdText = cmdText + "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Inserts one row taken from a DataRow, either into the local Scaninfo table (isLocal) or
        /// into a Scaninfo table with plainer column names on the database behind
        /// ClsGlobal.objDataConnect. endippos goes into the channel column in both modes, and
        /// nPackSerial goes into nPort only locally. Returns 0 on success, or 2 after logging
        /// through ClsFormInfo2 when parsing or executing throws.
        /// </summary>
        public int insertScanInfo(DataRow row, bool isLocal, string endippos, string nPackSerial)
        {
            ClsScanInfo info = new ClsScanInfo();
            string cmdText = string.Empty;
            string insertHead = string.Empty;
            // The remote column list has 19 entries and the local one 22. The values below are
            // appended in one sequence, with three extra values only in local mode, so both lists
            // depend on that exact order.
            insertHead = "Insert into  Scaninfo(DataType, Channel, Billno, stock, comrade, oper, selfID, barcode, qty, price, Optime, receivetime, lotno, productDate, expireDate, Memo, machine, Serial, InsertFlag) ";
            if (isLocal)
            {
                insertHead = "Insert into  Scaninfo(nOrginType,nSubType,nType,nPort,nChannel,cBill,cStock,cComrade,cOperator,cSelfID, cBarcode,nAmount,nPrice,cOPtime,dtReceive, cBatch,cProductDate,cExpireDate,cRemark1,cMachineNo,cRemark2,cScanner) ";
            }
            try
            {
                cmdText = insertHead;
                cmdText = cmdText + "values ( ";
                // DataType must hold integer text; it is written first in both modes, as DataType
                // or nOrginType.
                cmdText = cmdText + ClsCommon.GetSqlString(int.Parse(row["DataType"].ToString())) + ", ";
                if (isLocal)
                {
                    info.nOrginType = int.Parse(row["DataType"].ToString());
                    ClsX7ScanDataControl.updateX7(info);
                    // Locally, nSubType and nType are read from the ClsScanInfo after it has been
                    // passed to ClsX7ScanDataControl.updateX7 with nOrginType set from DataType.
                    // They fill the second and third positions, and nPackSerial fills the fourth,
                    // nPort.
                    cmdText = (cmdText + ClsCommon.GetSqlString(info.nSubType) + ", ") + ClsCommon.GetSqlString(info.nType) + ", ";
                    cmdText = cmdText + ClsCommon.GetSqlString(nPackSerial) + ", ";
                }
                // From here both modes line up: endippos fills the channel column, followed by
                // bill, stock, comrade, operator, self ID, barcode, quantity and price. Locally,
                // Memo lands in cRemark1, machine in cMachineNo, Serial in cRemark2 and the
                // trailing 0 in cScanner; remotely, the 0 goes into InsertFlag.
                cmdText = cmdText + ClsCommon.GetSqlString(endippos) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(row["Billno"].ToString()) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(row["stock"].ToString()) + ", ";
                cmdText = cmdText + ClsCommon.GetSqlString(row["comrade"].ToString()) + ", ";
                cmdText = (cmdText + ClsCommon.GetSqlString(row["oper"].ToString()) + ", ") + ClsCommon.GetSqlString(row["selfID"].ToString()) + ", ";
                // qty must parse as a double; a blank or non-numeric quantity throws, and the row
                // ends with 2.
                cmdText = (cmdText + ClsCommon.GetSqlString(row["barcode"].ToString()) + ", ") + ClsCommon.GetSqlString(double.Parse(row["qty"].ToString())) + ", ";
                // An empty price is written as 0 instead of failing in double.Parse.
                if ((row["price"] == null) || (row["price"].ToString().Length == 0))
                {
                    cmdText = cmdText + "0,";
                }
                else
                {
                    cmdText = cmdText + ClsCommon.GetSqlString(double.Parse(row["price"].ToString())) + ", ";
                }
                cmdText = cmdText + ClsCommon.GetSqlString(row["Optime"].ToString()) + ", ";
                cmdText = (cmdText + ClsCommon.GetSqlString(row["receivetime"].ToString()) + ", ") + ClsCommon.GetSqlString(row["lotno"].ToString()) + ", ";
                cmdText = (cmdText + ClsCommon.GetSqlString(row["productDate"].ToString()) + ", ") + ClsCommon.GetSqlString(row["expireDate"].ToString()) + ", ";
                cmdText = (cmdText + ClsCommon.GetSqlString(row["Memo"].ToString()) + ", ") + ClsCommon.GetSqlString(row["machine"].ToString()) + ", ";
                // Serial must be integer text; otherwise int.Parse throws and the method returns
                // 2.
                cmdText = (cmdText + ClsCommon.GetSqlString(int.Parse(row["Serial"].ToString())) + ", ") + ClsCommon.GetSqlString(0);
                cmdText += ")";
                // Local rows go to the temp connection and remote rows to
                // ClsGlobal.objDataConnect; neither DataExecute result is checked here.
                if (isLocal)
                {
                    ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                }
                else
                {
                    ClsGlobal.objDataConnect.DataExecute(cmdText);
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo2.LogError(exception);
                ClsFormInfo2.LogInfo(cmdText);
                return 2;
            }
            return 0;
        }
   

    }
}
