/*
 * Turns scanned records into rows in the management system's tables. The static helpers map a
 * record's numeric origin code to two display names, and update fills those names and a default
 * item number into a ClsScanInfo before it is stored. insertDB uses the origin code to pick a
 * receiving, stock-check or return path. Each path finds or creates a master bill, then adds the
 * scanned quantity to an existing detail line or inserts a new one. DeleteDB clears the collected
 * scan table. The database methods return 0 for success and 2 for failure.
 */
using System;
using System.Data;
using System.Windows;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    /// <summary>
    /// The class keeps no state of its own; every method works through the shared connection in
    /// ClsGlobal.objDataConnect and logs through ClsFormInfo.
    /// </summary>
    public class ClsAK9800ScanDataControl
    {
        /// <summary>
        /// 获取单据类别
        /// </summary>
        public static string getJBLLTypeName(int nOrginType)
        {
            string strTypeName = string.Empty;
            // Only codes 0 to 3 are mapped; any other value, including negatives, returns an empty
            // string.
            switch (nOrginType)
            {
                case 0:
                    strTypeName = "无线枪";
                    break;
                case 1:
                    strTypeName = "收货";
                    break;
                case 2:
                    strTypeName = "盘点";
                    break;
                case 3:
                    strTypeName = "发货";
                    break;
            }
            return strTypeName;
        }
        /// <summary>
        /// Uses the same origin codes as getJBLLTypeName but returns the bill label; codes 1 and 3
        /// get different words than the type names, and code 2 gets the same word.
        /// </summary>
        public static string getBillName(int nOrginType)
        {
            string strTypeName = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    strTypeName = "SCAN";
                    break;
                case 1:
                    strTypeName = "入库";
                    break;
                case 2:
                    strTypeName = "盘点";
                    break;
                case 3:
                    strTypeName = "出库";
                    break;
            }
            return strTypeName;
        }
        public static void update(ClsScanInfo Aobj)
        {
            // Both fields are overwritten with strings derived from nOrginType, so an unmapped
            // code leaves them empty.
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
            Aobj.nSubType = getBillName(Aobj.nOrginType);

            // cSelfID must not be null, because reading Length on null throws; an empty item
            // number falls back to the scanned barcode.
            if (Aobj.cSelfID.Length == 0)
            {
                Aobj.cSelfID = Aobj.cBarcode;   //没有条码枪编码就=条码
            }
        }
        /// <summary>
        /// 删除采集的所有数据
        /// </summary>
        public int DeleteDB()
        {
            string strSql=string.Empty;
            try
            {
                // The statement has no where clause, so it removes every row of tblscaninfo.
                strSql = "delete from  tblscaninfo";
                // A false result and an exception both give 2, so callers cannot tell a rejected
                // statement from a thrown error.
                if (ClsGlobal.objDataConnect.DataExecute(strSql))
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            catch (Exception err)
            {
                ClsFormInfo.LogError(err);
                // strSql is logged so the failing statement can be seen next to the exception.
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
            
        }

        /// <summary>
        /// 插入管理系统表
        /// </summary>
        public static int insertDB(ClsScanInfo Aobj)
        {
            // Returns 2 when the detail insert fails or anything throws, and 0 otherwise. Results
            // of master, log and detail update statements are not checked before moving on.
            string strSql = string.Empty;
            string strTmp = string.Empty;
            // The host name is written to the operator log as the computer that saved the bill.
            string strComputer = System.Net.Dns.GetHostName();      //主机名
            DateTime dt = System.DateTime.Now;
            // One timestamp is shared by all rows in this call; Substring(0, 10) on it later
            // yields the yyyy-MM-dd date part.
            string strCurDate = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // The valid date is 30 days after now, in the same string format.
            dt = dt.AddDays(30);
            string strValidDate = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string strBill = string.Empty;
            DataSet ds = null;
            // bNewBill means the master was created in this call, so no detail line can exist yet
            // and the update attempt is skipped.
            bool bNewBill = false; //新单据
            // canRet is true once an existing detail line has taken the quantity; while false, a
            // new detail line is inserted.
            bool canRet = false;  //是否能部分退货

            string strSaleBill;
            try
            {
                // Codes 1, 2 and 3 are handled; any other code, including 0, does no database work
                // and returns 0.
                switch (Aobj.nOrginType)
                {
                    case 1:     // 采购收货
                        // The bill number is "PI", then today's date as eight digits, then cBill;
                        // for cBill "A7" it ends in "A7". A new number therefore starts each day
                        // even for the same cBill.
                        strBill = "PI"+ System.DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
                        strSql = " select * from t_pm_sheet_master where sheet_no =" + ClsCommon.GetSqlString(strBill);
                        ds = ClsGlobal.objDataConnect.DataQuery(strSql);
                        // A null result or an empty first table means no master exists for today's
                        // bill, so one is created.
                        if (ds == null || ds.Tables[0].Rows.Count <= 0)
                        {
                            strTmp = " INSERT INTO t_pm_sheet_master ( sheet_no, supcust_no, oper_id, valid_date, oper_date,"
                                + " work_date, trans_no, db_no, order_status, branch_no, sale_way, approve_flag,"
                                + " pay_date, sheet_amt )"
                                + " VALUES ( " + ClsCommon.GetSqlString(strBill) + "," + ClsCommon.GetSqlString(Aobj.cBill) + ",'1001',"
                                + ClsCommon.GetSqlString(strValidDate) + "," + ClsCommon.GetSqlString(strCurDate) + ","
                                + ClsCommon.GetSqlString(strCurDate.Substring(0, 10)) + ", 'PI', '+', '0'," + ClsCommon.GetSqlString(Aobj.cStock) + ", 'A', '0',"
                                + ClsCommon.GetSqlString(strValidDate) + ", 0.0000 )";
                            // The master row stores cBill as supcust_no and cStock as branch_no,
                            // with trans_no 'PI' and db_no '+'.
                            ClsGlobal.objDataConnect.DataExecute(strTmp);

                            strTmp = "INSERT INTO t_sys_operator_log ( oper_date , oper_id , computer_name , trans_no , description , memo )"
                                + " VALUES ( " + ClsCommon.GetSqlString(strCurDate) + ",'1001'," + ClsCommon.GetSqlString(strComputer)
                                + ",'采购管理' , '采集保存：采购收货单' ," + ClsCommon.GetSqlString(strBill) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strTmp);
                            bNewBill = true;
                        }

                        if (bNewBill)
                        {
                            canRet = false;
                        }
                        else
                        {
                            // The scanned quantity is added to both real_qty and large_qty of the
                            // line that matches this bill and item number.
                            strTmp = "update t_pm_sheet_detail set real_qty=real_qty+" + ClsCommon.GetSqlString(Aobj.nAmount)
                                + ", large_qty=large_qty+" + ClsCommon.GetSqlString(Aobj.nAmount);
                            strTmp += " where sheet_no=" + ClsCommon.GetSqlString(strBill);
                            strTmp += " and  item_no=" + ClsCommon.GetSqlString(Aobj.cSelfID);
                            canRet = ClsGlobal.objDataConnect.DataExecute(strTmp);
                        }
                        // Reached for a new master or when DataExecute reports false for the
                        // update; the insert result then decides the return code.
                        if (!canRet)//说明没有部分返回过
                        {
                            // A new line gets zero prices and amounts, tax 0.17, and the scanned
                            // quantity in both real_qty and large_qty.
                            strSql = "INSERT INTO t_pm_sheet_detail ( sheet_no, item_no, orgi_price, valid_price, order_qty,"
                                + " real_qty, sub_amt, tax, other2, valid_date, large_qty, num3, num2, discount )"
                                + " VALUES ( " + ClsCommon.GetSqlString(strBill) + "," + ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000, 0.0000, 0.0000,"
                                + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.1700, "+ClsCommon.GetSqlString(strCurDate.Substring(0,10))+", "
                                + ClsCommon.GetSqlString(strCurDate) + ","+ClsCommon.GetSqlString(Aobj.nAmount) +", 0.0000, 0.0000, 1) ";
                            if (ClsGlobal.objDataConnect.DataExecute(strSql))
                            {
                                return 0;
                            }
                            else
                            {
                                return 2;//失败
                            }
                        }
                        // Falling out here means the update took the quantity, and the method
                        // returns 0 at its end.
                        break;
                    case 2:     // 盘点单
                        // For cBill "A7" the check number is "PD00A7" and the default sheet number
                        // is "CK00A7". Replace changes every "PD", so a cBill containing "PD" is
                        // changed too.
                        strBill = "PD00" + Aobj.cBill;
                        strSaleBill = strBill.Replace("PD", "CK");
                        strSql = " select * from t_im_check_master where check_no =" + ClsCommon.GetSqlString(strBill);
                        ds = ClsGlobal.objDataConnect.DataQuery(strSql);
                        // An existing check master supplies the stored sheet_no, and that value
                        // replaces the derived default.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)//看是否有出库单号
                        {
                            strSaleBill = ds.Tables[0].Rows[0]["sheet_no"].ToString();
                        }
                        else//新建
                        {
                            // The new check master records both the check number and the derived
                            // sheet number, with trans_no 'CR'.
                            strTmp = " INSERT INTO t_im_check_master ( check_no, sheet_no, trans_no, oper_id,"
                                + " oper_date, branch_no, approve_flag, other3, oper_range, dup_process, check_cls, sheet_amt )"
                                + " VALUES ("
                                + ClsCommon.GetSqlString(strBill) + "," + ClsCommon.GetSqlString(strSaleBill) + ","
                                + "'CR','1001'," + ClsCommon.GetSqlString(strCurDate) + ","
                                + ClsCommon.GetSqlString(Aobj.cStock) + ",  '0', 0.0000, '0','1','',0.0000 )";
                            ClsGlobal.objDataConnect.DataExecute(strTmp);

                            strTmp = "INSERT INTO t_sys_operator_log ( oper_date , oper_id , computer_name , trans_no , description , memo )"
                                + " VALUES ( " + ClsCommon.GetSqlString(strCurDate) + ",'1001'," + ClsCommon.GetSqlString(strComputer)
                                + ",'仓库管理' , '采集保存：存货盘点单' ," + ClsCommon.GetSqlString(strBill) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strTmp);
                            bNewBill = true;
                        }
                        if (bNewBill)
                        {
                            canRet = false;
                        }
                        else//查询是否有重复货号，有则更新盘点数和复盘数
                        {
                            strTmp = "update t_im_check_detail set real_qty=real_qty+" + ClsCommon.GetSqlString(Aobj.nAmount)
                                    + ", recheck_qty=recheck_qty+" + ClsCommon.GetSqlString(Aobj.nAmount);
                            // Detail lines are matched on the sheet number, not the check number,
                            // so the value read from the master decides which lines are found.
                            strTmp += " where sheet_no=" + ClsCommon.GetSqlString(strSaleBill);
                            strTmp += " and  item_no=" + ClsCommon.GetSqlString(Aobj.cSelfID);
                            canRet = ClsGlobal.objDataConnect.DataExecute(strTmp);
                        }
                        if (!canRet)
                        {
                            // Both real_qty and recheck_qty start at the scanned quantity, and
                            // nPrice is stored in other3.
                            strSql = "INSERT INTO t_im_check_detail ( item_no, real_qty, recheck_qty, in_price, sale_price, sheet_no,"
                                + " other3 ) VALUES ( " + ClsCommon.GetSqlString(Aobj.cSelfID) + ","
                                + ClsCommon.GetSqlString(Aobj.nAmount) + "," + ClsCommon.GetSqlString(Aobj.nAmount)
                                + ", 0.0000, 0.1700, " + ClsCommon.GetSqlString(strSaleBill) + "," + ClsCommon.GetSqlString(Aobj.nPrice) + ") ";
                            if (ClsGlobal.objDataConnect.DataExecute(strSql))
                            {
                                return 0;
                            }
                            else
                            {
                                return 2;//失败
                            }
                        }
                        break;
                    case 3:     // 采购退货
                        // The return bill number follows the same pattern as receiving, with the
                        // prefix "RO".
                        strBill = "RO" + System.DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
                        strSql = " select * from t_pm_sheet_master where sheet_no =" + ClsCommon.GetSqlString(strBill);
                        ds = ClsGlobal.objDataConnect.DataQuery(strSql);
                        if (ds == null || ds.Tables[0].Rows.Count <= 0)
                        {
                            // Unlike receiving, this master row has no work_date, db_no is '-',
                            // and pay_date holds only the date part of the valid date.
                            strTmp = " INSERT INTO t_pm_sheet_master ( sheet_no, supcust_no, oper_id, valid_date, oper_date,"
                            + " trans_no, db_no, order_status, branch_no, sale_way, approve_flag,"
                            + " pay_date, sheet_amt )"
                            + " VALUES ( " + ClsCommon.GetSqlString(strBill) + "," + ClsCommon.GetSqlString(Aobj.cBill) + ",'1001',"
                            + ClsCommon.GetSqlString(strValidDate) + "," + ClsCommon.GetSqlString(strCurDate) + ", 'RO', '-', '0',"
                            + ClsCommon.GetSqlString(Aobj.cStock) + ", 'A', '0'," + ClsCommon.GetSqlString(strValidDate.Substring(0, 10)) + ", 0.0000 )";
                            ClsGlobal.objDataConnect.DataExecute(strTmp);

                            // The log memo is the fixed value 'S' rather than the bill number used
                            // by the other two paths.
                            strTmp = "INSERT INTO t_sys_operator_log ( oper_date , oper_id , computer_name , trans_no , description , memo )"
                            + " VALUES ( " + ClsCommon.GetSqlString(strCurDate) + ",'1001'," + ClsCommon.GetSqlString(strComputer)
                            + ", '采购管理' , '采集保存：采购退货单' , 'S')";
                            ClsGlobal.objDataConnect.DataExecute(strTmp);
                            bNewBill = true;
                        }

                        if (bNewBill)
                        {
                            canRet = false;
                        }
                        else
                        {
                            strTmp = "update t_pm_sheet_detail set real_qty=real_qty+" + ClsCommon.GetSqlString(Aobj.nAmount)
                                    + ", large_qty=large_qty+" + ClsCommon.GetSqlString(Aobj.nAmount);
                            strTmp += " where sheet_no=" + ClsCommon.GetSqlString(strBill);
                            strTmp += " and  item_no=" + ClsCommon.GetSqlString(Aobj.cSelfID);
                            canRet = ClsGlobal.objDataConnect.DataExecute(strTmp);
                        }
                        if (!canRet)
                        {
                            // This insert omits other2 and valid_date, which the receiving path
                            // fills.
                            strSql = "INSERT INTO t_pm_sheet_detail ( sheet_no, item_no, orgi_price, valid_price, order_qty,"
                                + " real_qty, sub_amt, tax, large_qty, num3, num2, discount ) "
                                + " VALUES ( " + ClsCommon.GetSqlString(strBill) + "," + ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000, 0.0000, 0.0000,"
                                + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.1700, "
                                + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.0000, 1) ";
                            if (ClsGlobal.objDataConnect.DataExecute(strSql))
                            {
                                return 0;
                            }
                            else
                            {
                                return 2;//失败
                            }
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                ClsFormInfo.LogError(err);
                // strSql holds the last select or detail insert assigned. When a statement built
                // in strTmp throws, the log shows that earlier query instead of the failing
                // statement.
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
            // Reached for unhandled origin codes and when an existing detail line was updated.
            return 0;
        }

    }
}
