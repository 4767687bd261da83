/*
 * Writes data-collector scan records into ic_t_dataterminal_flow, one insert per record, through
 * the shared connection in DBAccess.EAI.ClsGlobal. The single-row SaveDB, the DataTable SaveDB and
 * insertData all build the same five-column insert: a one-digit check value prefixed to the
 * machine number, then the document type, the barcode, the quantity and the scan time. The check
 * value is the sum of the last two digits of the barcode and of the machine number, modulo 10. The
 * single-record paths log failures and return false, while the DataTable path wraps all rows in
 * one transaction and rethrows.
 */
using System;
using System.Data;

namespace junctionMIVORIO
{
    /// <summary>
    /// 数据采集器 保存数据库控制
    /// </summary>
    public  class ClsSTKSaveDBControl: DBAccess.EAI.ISTKSaveDBInterface
    {
        #region
        /// <summary>
        /// 保存数据库（其它单据）
        /// </summary>
        /// <param name="args">需要保存的数据</param>
        public bool SaveDB(object[] args)
        {
            // The object-array overload saves nothing and always reports failure.
            return false;
        }
        /// <summary>
        /// 保存数据库（单条数据） 入库
        /// </summary>
        /// <param name="row">需要保存的单条数据</param>
        public bool SaveDB(System.Data.DataRow row)
        {

            // A null row returns false before any database work or logging.
            if (row == null)
                return false;
            
            string strSQL;
            int  iVerifyCount=0;            
            int iCharLen=0;
            try
            {
                iVerifyCount=0;

                // A missing "Barcode" column throws inside the try and ends as a logged false; a
                // DBNull value becomes an empty string, which adds nothing to the check sum.
                string BarCode=row["Barcode"].ToString();                
				iCharLen = BarCode.Length;
				// Only the last two characters of each string feed the check sum; a one-character
				// string contributes its single character and an empty one contributes nothing.
				if(iCharLen>=2)
				{
					// Only digit values count, as in the other two methods, and any other
					// character counts as 0.
					iVerifyCount+=DigitValue(BarCode[iCharLen- 2]);
					iVerifyCount+=DigitValue(BarCode[iCharLen- 1]);
				}
				else if(iCharLen==1)
				{
					iVerifyCount+=DigitValue(BarCode[iCharLen- 1]);
                }
                string MachineNo=row["machineNo"].ToString();                
				iCharLen = MachineNo.Length;
				if(iCharLen>=2)
				{
					iVerifyCount+=DigitValue(MachineNo[iCharLen- 2]);
					iVerifyCount+=DigitValue(MachineNo[iCharLen- 1]);
				}
				else if(iCharLen==1)
				{
					iVerifyCount+=DigitValue(MachineNo[iCharLen- 1]);
				}
                // Example: barcode "6901234567892" gives 9+2=11 and machine number "A17" gives
                // 1+7=8, so 19 % 10 = 9 and dt_no becomes "9A17".
                iVerifyCount%=10;
                strSQL = @"insert into ic_t_dataterminal_flow "
                    + "(dt_no,scan_type,itemsub_no,item_qty,scan_date) values( ";

                // dt_no is the check digit followed by the whole machine number, so it is always
                // one character longer than MachineNo.
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(iVerifyCount.ToString() + MachineNo) + ", ";
                // This overload reads the document type from the "OrginType" column.
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(row["OrginType"].ToString()) + ", ";

                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(BarCode) + ", ";
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(row["Amount"].ToString()) + ", ";
                // The scan time is inserted as whatever ToString yields for the stored value, with
                // no explicit date format, unlike insertData.
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(row["Receive"].ToString());
                strSQL += ")";
  
                // The result is whatever DataExecute reports for this single statement.
                return DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSQL);
            }
            catch (System.Exception Err)
            {
                // Any exception, whether a bad column name or a database error, is written through
                // the shared error control and turned into false instead of being rethrown.
                DBAccess.EAI.ClsGlobal.objErrorControl.WriteErrorLog(BRATENO.Properties.CommResource.rsSaveFailLogNo, BRATENO.Properties.CommResource.rsOPFail, Err.Message,
                    DBAccess.EAI.ClsGlobal.ConfigTypeName);
                return false;
            }
        }
        /// <summary>
        /// 保存数据库（数据集）
        /// </summary>
        /// <param name="dtData">需要保存的数据集</param>
        public bool SaveDB(System.Data.DataTable dtData)
        {
            // A null table returns false before a transaction is opened.
            if (dtData == null)
                return false;
            

            string strSQL;
            int  iVerifyCount=0;
            int iCharLen=0;
            
            //开始事务
            DBAccess.EAI.ClsGlobal.objDataConnect.BeginTrans();
            // The transaction is opened before this try, so the catch can always roll it back; an
            // empty table still commits and returns true.
            try
            {
                foreach (DataRow row in dtData.Rows)

                {
                    
                    // The check sum is reset for each row so one row's digits never carry into the
                    // next.
                    iVerifyCount=0;

                    string BarCode=row["Barcode"].ToString();                
				    iCharLen = BarCode.Length;

				    if(iCharLen>=2)
				    {

                        int strNum=0;
                        try
                        {
                            // Converting a one-character string throws for anything but a digit,
                            // and the catch turns that into 0, giving the same value DigitValue
                            // would.
                            strNum=System.Convert.ToInt32(BarCode[iCharLen- 2].ToString());
                        }
                        catch
                        {
                            strNum=0;
                        }
					    iVerifyCount+=strNum;

                        try
                        {
                            strNum=System.Convert.ToInt32(BarCode[iCharLen- 1].ToString());
                        }
                        catch
                        {
                            strNum=0;
                        }
					    iVerifyCount+=strNum;
				    }
				    else if(iCharLen==1)
				    {
                        int strNum=0;
                        try
                        {
                            strNum=System.Convert.ToInt32(BarCode[iCharLen- 1].ToString());
                        }
                        catch
                        {
                            strNum=0;
                        }
                        iVerifyCount+=strNum;
				    }

                    string MachineNo=row["machineNo"].ToString();                
				    iCharLen = MachineNo.Length;
				    if(iCharLen>=2)
				    {

                        int strNum=0;
                        try
                        {
                            strNum=System.Convert.ToInt32(MachineNo[iCharLen- 2].ToString());
                        }
                        catch
                        {
                            strNum=0;
                        }
					    iVerifyCount+=strNum;

                        try
                        {
                            strNum=System.Convert.ToInt32(MachineNo[iCharLen- 1].ToString());
                        }
                        catch
                        {
                            strNum=0;
                        }
					    iVerifyCount+=strNum;
				    }
				    else if(iCharLen==1)
				    {
                        int strNum=0;
                        try
                        {
                            strNum=System.Convert.ToInt32(MachineNo[iCharLen- 1].ToString());
                        }
                        catch
                        {
                            strNum=0;
                        }
					    iVerifyCount+=strNum;
				    }
                    // Same check digit rule as the single-row overload, so identical data yields
                    // the same dt_no.
                    iVerifyCount%=10;

                    strSQL = @"insert into ic_t_dataterminal_flow "
                        + "(dt_no,scan_type,itemsub_no,item_qty,scan_date) values( ";
                    strSQL += DBAccess.EAI.ClsCommon.GetSqlString(iVerifyCount.ToString() + MachineNo) + ", ";
                    // This overload reads the document type from the "nOrginType" column instead.
                    strSQL += DBAccess.EAI.ClsCommon.GetSqlString(row["nOrginType"].ToString()) + ", ";

                    strSQL += DBAccess.EAI.ClsCommon.GetSqlString(BarCode) + ", ";
                    strSQL += DBAccess.EAI.ClsCommon.GetSqlString(row["Amount"].ToString()) + ", ";
                    strSQL += DBAccess.EAI.ClsCommon.GetSqlString(row["Receive"].ToString());
                    strSQL += ")";
                    // Each row is a separate insert inside the one open transaction.
                    DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSQL);
                }
                //提交保存操作
                DBAccess.EAI.ClsGlobal.objDataConnect.CommitTrans();
            }
            catch (System.Exception Err)
            {
                // On any failure every row inserted so far is rolled back, and the caller receives
                // a new exception carrying only the original message.
                DBAccess.EAI.ClsGlobal.objDataConnect.RollBackTrans();
                throw new Exception(Err.Message);
            }
            // Reached only after the commit, so true means every row went in under the same
            // transaction.
            return true;
        }
        /// <summary>
        /// Subtracting '0' turns '7' into 7; the range check limits the conversion to ASCII digits.
        /// </summary>
        private static int DigitValue(char c)
        {
            return (c >= '0' && c <= '9') ? c - '0' : 0;
        }
        #endregion
    /* 保存单条数据 
         * */  
        //dt_no设备编号=1位校验+设备编号；		
        //scan_type单据类型；
        //itemsub_no物品扫描码
        //item_qty物品数量
        //scan_date物品扫描时间
        public bool insertData(object objData)
        {
            // bFlag stays false unless the insert runs and DataExecute reports success.
            bool bFlag =false;
            try
            {
                // A non-ClsScanInfo argument throws an InvalidCastException here; a null argument
                // passes the cast and fails at the first cBarcode access; both end in the logged
                // false below.
                Entity.STK.ClsScanInfo objScan = (Entity.STK.ClsScanInfo)objData;
                int iVerifyCount=0;

                int iCharLen=0;
            
                // A null cBarcode or cMachineNo throws here and likewise ends as a logged false.
                iCharLen = objScan.cBarcode.Length;
                if(iCharLen>=2)
                {
                    int strNum=0;
                    try
                    {
                        strNum=System.Convert.ToInt32(objScan.cBarcode[iCharLen- 2].ToString());
                    }
                    catch
                    {
                        strNum=0;
                    }
                    iVerifyCount+=strNum;

                    try
                    {
                        strNum=System.Convert.ToInt32(objScan.cBarcode[iCharLen- 1].ToString());
                    }
                    catch
                    {
                        strNum=0;
                    }
                    iVerifyCount+=strNum;
                }
                else if(iCharLen==1)
                {
                    int strNum=0;
                    try
                    {
                        strNum=System.Convert.ToInt32(objScan.cBarcode[iCharLen- 1].ToString());
                    }
                    catch
                    {
                        strNum=0;
                    }
                    iVerifyCount+=strNum;
                }
                iCharLen = objScan.cMachineNo.Length;
                if(iCharLen>=2)
                {

                    int strNum=0;
                    try
                    {
                        strNum=System.Convert.ToInt32(objScan.cMachineNo[iCharLen- 2].ToString());
                    }
                    catch
                    {
                        strNum=0;
                    }
                    iVerifyCount+=strNum;

                    try
                    {
                        strNum=System.Convert.ToInt32(objScan.cMachineNo[iCharLen- 1].ToString());
                    }
                    catch
                    {
                        strNum=0;
                    }
                    iVerifyCount+=strNum;
                }
                else if(iCharLen==1)
                {
                    int strNum=0;
                    try
                    {
                        strNum=System.Convert.ToInt32(objScan.cMachineNo[iCharLen- 1].ToString());
                    }
                    catch
                    {
                        strNum=0;
                    }
                    iVerifyCount+=strNum;
                }
                // Same check digit as the SaveDB overloads, so the same scan produces the same
                // dt_no whichever entry point saves it.
                iVerifyCount%=10;

                string strSQL = @"insert into ic_t_dataterminal_flow "
                    + "(dt_no,scan_type,itemsub_no,item_qty,scan_date) values(";
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(iVerifyCount.ToString() + objScan.cMachineNo) + ", ";
                // Document type and quantity come straight from the scan object's fields rather
                // than from named row columns.
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(objScan.nOrginType) + ", ";
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(objScan.cBarcode) + ", ";
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(objScan.nAmount) + ", ";

                // The scan time is formatted explicitly with the shared ClsGlobal.dtFormat pattern
                // before being quoted.
                strSQL += DBAccess.EAI.ClsCommon.GetSqlString(objScan.dtReceive.ToString(DBAccess.EAI.ClsGlobal.dtFormat));
                strSQL += ")";

                bFlag = DBAccess.EAI.ClsGlobal.objDataConnect.DataExecute(strSQL);
            }
            catch (System.Exception Err)
            {
                // Failures are logged with the same resource codes as the single-row SaveDB and
                // reported as false, never rethrown.
                DBAccess.EAI.ClsGlobal.objErrorControl.WriteErrorLog(BRATENO.Properties.CommResource.rsSaveFailLogNo, BRATENO.Properties.CommResource.rsOPFail, Err.Message,
                    DBAccess.EAI.ClsGlobal.ConfigTypeName);
                bFlag = false;
            }
            return bFlag;
        }
    }
}
