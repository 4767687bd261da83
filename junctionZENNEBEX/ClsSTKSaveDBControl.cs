/*
 * Writes scan records into the xt_scaninfo table through the shared connection in
 * DBAccess.EAI.ClsGlobal. The DataRow and DataTable overloads build the same five-column INSERT
 * from the row fields SubType, Barcode, batch, Amount and Receive. The table overload runs all its
 * row inserts inside one transaction on that shared connection. insertData builds the INSERT from
 * a ClsScanInfo object instead, and it logs failures and returns false, where the row and table
 * overloads rethrow.
 */
using System;
using System.Data;

namespace junctionZENNEBEX
{
    /// <summary>
    /// 存储数据库控制类。
    /// </summary>
    public class ClsSTKSaveDBControl : DBAccess.EAI.ISTKSaveDBInterface
    {
        #region ISTKSaveDBInterface 成员

        /// <summary>
        /// 向数据库中存储信息
        /// </summary>
        /// <param name="args">需要存储的信息</param>
        /// <returns>True:存储成功，False:存储失败</returns>
        public bool SaveDB(object[] args)
        {
            return false;
        }

        /// <summary>
        /// 向数据库中存储信息
        /// </summary>
        /// <param name="row">数据表的一行</param>
        /// <returns>True:存储成功，False:存储失败</returns>
        public bool SaveDB(DataRow row)
        {
            // A null row yields false rather than an exception, so a caller cannot tell it apart
            // from an insert that DataExecute reports as failed.
            if (row == null)
            {
                return false;
            }

            try
            {
                // The order of the column list must match the order of the appended values:
                // SubType fills trans_no, batch fills lotno, Amount fills check_qty and Receive
                // fills oper_date. If the row lacks one of these columns, the indexer throws and
                // the exception reaches the catch.
                string strSql = "Insert into xt_scaninfo(trans_no,barcode,lotno,check_qty,oper_date) ";
                strSql += "values ( ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["SubType"].ToString()) + ", ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["Barcode"].ToString()) + ", ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["batch"].ToString()) + ", ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["Amount"].ToString()) + ", ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["Receive"].ToString());
                strSql += ")";

                // The result is whatever DataExecute reports for this single statement.
                return DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSql);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 向数据库中存储信息
        /// </summary>
        /// <param name="dtData">需要存储的信息</param>
        /// <returns>True:存储成功，False:存储失败</returns>
        public bool SaveDB(DataTable dtData)
        {
            // Null gives false. An empty table still opens and commits a transaction and returns
            // true.
            if (dtData == null)
            {
                return false;
            }
            // The transaction begins before the try, so the rollback in the catch only runs once
            // BeginTrans has succeeded.
            DBAccess.EAI.ClsGlobal.objDataConnect.BeginTrans();
            try
            {
                string strSql;
                foreach (DataRow row in dtData.Rows)
                {
                    strSql = "Insert into xt_scaninfo(trans_no,barcode,lotno,check_qty,oper_date) ";
                    strSql += "values ( ";
                    strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["SubType"].ToString()) + ", ";
                    strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["Barcode"].ToString()) + ", ";
                    strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["batch"].ToString()) + ", ";
                    strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["Amount"].ToString()) + ", ";
                    strSql += DBAccess.EAI.ClsCommon.GetSqlString(row["Receive"].ToString());
                    strSql += ")";

                    // Only an exception aborts the batch. A false result from DataExecute does not
                    // stop the loop.
                    DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSql);
                }
                DBAccess.EAI.ClsGlobal.objDataConnect.CommitTrans();
                return true;
            }
            catch (Exception ex)
            {
                // Rolling back removes the rows inserted earlier in the loop, so the table is
                // stored either whole or not at all.
                DBAccess.EAI.ClsGlobal.objDataConnect.RollBackTrans();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 向数据库中存储信息
        /// </summary>
        /// <returns>True:存储成功，False:存储失败</returns>
        public bool insertData(object objData)
        {
            try
            {
                // If objData is null or of another type, the cast or the field reads throw, and
                // the catch turns that into false.
                Entity.STK.ClsScanInfo scanInfo = (Entity.STK.ClsScanInfo)objData;
                string strSql = "Insert into xt_scaninfo(trans_no,barcode,lotno,check_qty,oper_date) ";
                strSql += "values ( ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(scanInfo.nSubType) + ", ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(scanInfo.cBarcode) + ", ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(scanInfo.cBatch) + ", ";
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(scanInfo.nAmount) + ", ";
                // The receive time is formatted with ClsGlobal.dtFormat before it is added to the
                // statement.
                strSql += DBAccess.EAI.ClsCommon.GetSqlString(scanInfo.dtReceive.ToString(DBAccess.EAI.ClsGlobal.dtFormat));
                strSql += ")";

                return DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSql);
            }
            catch (Exception ex)
            {
                // The error goes to the log with resource texts and the configured type name
                // instead of being rethrown.
                DBAccess.EAI.ClsGlobal.objErrorControl.WriteErrorLog(BRATENO.Properties.CommResource.rsSaveFailLogNo,
                    BRATENO.Properties.CommResource.rsOPFail,
                    ex.Message,
                    DBAccess.EAI.ClsGlobal.ConfigTypeName);
                return false;
            }
        }

        #endregion
    }
}
