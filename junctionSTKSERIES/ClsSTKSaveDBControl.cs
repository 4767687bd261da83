/*
 * Writes scan records into the tblscaninfo table through the shared ClsGlobal.objDataConnect
 * connection, either one record at a time or a whole DataTable inside one transaction. Each save
 * path builds the same five-column insert, passing each value through ClsCommon.GetSqlString, from
 * a DataRow's SubType, Barcode, Batch, Amount and Receive columns or from a ClsScanInfo object's
 * fields. Single-record saves log failures and return false, while the table save rolls back, logs
 * and rethrows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRATENO.Properties;
using DBAccess.EAI;
using Entity.STK;

namespace junctionSTKSERIES
{
    public class ClsSTKSaveDBControl : ISTKSaveDBInterface
    {
        public bool SaveDB(object[] args)
        {
            return false;
        }

        /// <summary>
        /// A null row returns false before any SQL runs. A row missing any of the five columns
        /// throws in the indexer, and the catch below logs it and returns false.
        /// </summary>
        public bool SaveDB(DataRow row)
        {
            if (row == null)
            {
                return false;
            }

            string strSqlIns = "";

            try
            {
                strSqlIns = "Insert into tblscaninfo(trans_no,barcode,ComLot,check_qty,oper_date) ";
                strSqlIns += "values ( ";
                strSqlIns += ClsCommon.GetSqlString(row["SubType"].ToString()) + ", ";
                strSqlIns += ClsCommon.GetSqlString(row["Barcode"].ToString()) + ", ";
                strSqlIns += ClsCommon.GetSqlString(row["Batch"].ToString()) + ", ";
                strSqlIns += ClsCommon.GetSqlString(row["Amount"].ToString()) + ", ";
                strSqlIns += ClsCommon.GetSqlString(row["Receive"].ToString());
                strSqlIns += ")";

                return ClsGlobal.objDataConnect.DataExecute(strSqlIns);
            }
            catch (Exception ex)
            {
                ClsGlobal.objErrorControl.WriteErrorLog(CommResource.rsSaveFailLogNo, CommResource.rsOPFail, ex.Message, ClsGlobal.ConfigTypeName);
                return false;
            }
        }

        public bool SaveDB(DataTable dtData)
        {
            if (dtData == null)
            {
                return false;
            }

            //开启事务
            ClsGlobal.objDataConnect.BeginTrans();
            string strSqlIns = "";

            try
            {
                // DataExecute's result is not checked inside this loop, so the rollback below runs
                // only when an insert throws.
                foreach (DataRow row in dtData.Rows)
                {
                    strSqlIns = "Insert into tblscaninfo(trans_no,barcode,ComLot,check_qty,oper_date) ";
                    strSqlIns += "values ( ";
                    strSqlIns += ClsCommon.GetSqlString(row["SubType"].ToString()) + ", ";
                    strSqlIns += ClsCommon.GetSqlString(row["Barcode"].ToString()) + ", ";
                    strSqlIns += ClsCommon.GetSqlString(row["Batch"].ToString()) + ", ";
                    strSqlIns += ClsCommon.GetSqlString(row["Amount"].ToString()) + ", ";
                    strSqlIns += ClsCommon.GetSqlString(row["Receive"].ToString());
                    strSqlIns += ")";

                    ClsGlobal.objDataConnect.DataExecute(strSqlIns);
                }

                ClsGlobal.objDataConnect.CommitTrans();   //提交 
            }
            catch (Exception ex)
            {
                ClsGlobal.objDataConnect.RollBackTrans();
                ClsGlobal.objErrorControl.WriteErrorLog(CommResource.rsSaveFailLogNo, CommResource.rsOPFail, ex.Message, ClsGlobal.ConfigTypeName);
                // The new Exception carries only the original message, so callers lose the
                // original type and stack trace.
                throw new Exception(ex.Message);
            }

            // An empty table still begins and commits a transaction with no inserts, and returns
            // true.
            return true;
        }

        public bool insertData(Object objData)
        {
            try
            {
                // A null or non-ClsScanInfo argument throws here or at the first field read, and
                // the catch logs it and returns false.
                ClsScanInfo scanInfo = (ClsScanInfo)objData;

                string strSqlIns = "Insert into tblscaninfo(trans_no,barcode,ComLot,check_qty,oper_date) ";
                strSqlIns += "values ( ";
                strSqlIns += ClsCommon.GetSqlString(scanInfo.nSubType) + ", ";
                strSqlIns += ClsCommon.GetSqlString(scanInfo.cBarcode) + ", ";
                strSqlIns += ClsCommon.GetSqlString(scanInfo.cBatch) + ", ";
                strSqlIns += ClsCommon.GetSqlString(scanInfo.nAmount) + ", ";
                // Unlike the DataRow paths, which use Receive's default ToString text, this path
                // formats the date with ClsGlobal.dtFormat.
                strSqlIns += ClsCommon.GetSqlString(scanInfo.dtReceive.ToString(ClsGlobal.dtFormat));
                strSqlIns += ")";

                return ClsGlobal.objDataConnect.DataExecute(strSqlIns);
            }
            catch (Exception ex)
            {
                ClsGlobal.objErrorControl.WriteErrorLog(CommResource.rsSaveFailLogNo, CommResource.rsOPFail, ex.Message, ClsGlobal.ConfigTypeName);
                return false;
            }
        }
    }
}
