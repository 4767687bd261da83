/*
 * Maps scan origin type codes (0 to 4) to Chinese type and bill names, clears the tblscaninfo
 * table, and posts each scanned item into the matching document tables of the business database.
 * insertDB(DataRow) parses a row into a ClsScanInfo and passes it to insertDB(ClsScanInfo), which
 * picks a table family by nOrginType: receiving and returns share t_pm_sheet_master/detail,
 * stocktake uses t_im_check_master/detail, and wholesale uses t_wm_sheet_master/detail. Each
 * branch looks up the header by a derived document number. If it is missing, the branch creates it
 * with an operator log row; otherwise it adds the scan onto the existing detail line. It inserts a
 * detail line whenever no detail update succeeded. Statements run through
 * ClsGlobal.objDataConnect, and DeleteDB and insertDB return 0 for success and 2 for failure.
 */
using System;
using System.Net;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    /// <summary>
    /// 类 名：ClsAK9800ScanDataControl<br />
    /// 描 述：扫描枪业务逻辑类<br />
    /// 版 本：Ver 1.0<br />
    /// </summary>
    public class ClsAK9800ScanDataControl
    {
        #region  将原始单据类型转换成业务单据名称方法

        /// <summary>
        /// 描述：将原始单据类型转换成业务类型名称
        /// </summary>
        /// <returns>业务类型名称，未知类型返回空字符串</returns>
        public static string getJBLLTypeName(int nOrginType)
        {
            // The codes here are the same nOrginType values that insertDB switches on, so a new
            // origin type needs a case here, in getBillName and in insertDB.
            string cRet = string.Empty;
            switch (nOrginType) //0 无线枪 1收货 2盘点 3退货 4批发
            {
                case 0:
                    cRet = "无线枪";
                    break;
                case 1:
                    cRet = "收货";
                    break;
                case 2:
                    cRet = "盘点";
                    break;
                case 3:
                    cRet = "退货";
                    break;
                case 4:
                    cRet = "批发";
                    break;
            }
            return cRet;
        }

        /// <summary>
        /// 描述：将原始单据类型转换成业务单据名称
        /// </summary>
        /// <returns>业务单据名称，未知类型返回空字符串</returns>
        public static string getBillName(int nOrginType)
        {
            // Unlike getJBLLTypeName, the names follow stock direction: 1 (receiving) gives 入库 and
            // 3 (return) gives 出库, while 2 and 4 give the same text in both methods and 0 gives
            // "SCAN".
            string cRet = string.Empty;
            switch (nOrginType) //0 无线枪 1收货 2盘点 3退货 4批发
            {
                case 0:
                    cRet = "SCAN";
                    break;
                case 1:
                    cRet = "入库";
                    break;
                case 2:
                    cRet = "盘点";
                    break;
                case 3:
                    cRet = "出库";
                    break;
                case 4:
                    cRet = "批发";
                    break;
            }
            return cRet;
        }

        public static void update(ClsScanInfo Aobj)
        {
            // nOrginType must already be set; for example nOrginType 3 stores "退货" and an unknown
            // code such as 7 stores an empty string.
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
        }
        #endregion

        /// <summary>
        /// 描述：删除全部扫描枪数据
        /// </summary>
        /// <returns></returns>
        public int DeleteDB()
        {
            // Declared outside the try so the catch block can still log the statement text.
            string strSQL = string.Empty;
            try
            {
                // No WHERE clause: every row of tblscaninfo is removed in one statement.
                strSQL = "delete from  tblscaninfo";
                // DataExecute's boolean result decides the code: true gives 0, false gives 2, and
                // an exception also gives 2 after the error and the SQL are logged.
                if (ClsGlobal.objDataConnect.DataExecute(strSQL))
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            catch (Exception espError)
            {
                ClsFormInfo.LogError(espError);
                ClsFormInfo.LogInfo(strSQL);
                return 2;
            }
        }


        #region 更新业务数据

        /// <summary>
        /// 描述：更新业务数据
        /// </summary>
        public static int insertDB(ClsScanInfo Aobj)
        {
            string strSQL = string.Empty;
            string strSQLP = string.Empty;
            // The machine name goes into the computer_name column of each operator log row this
            // method writes.
            string strPC = Dns.GetHostName();
            DateTime crrDate = DateTime.Now;
            // The millisecond format is used for oper_date; Substring(0, 10) on this string later
            // keeps only the yyyy-MM-dd part for date-only columns.
            string nowDate = crrDate.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // crrDate is shifted 30 days ahead here, so later code takes DateTime.Now again for
            // the document-number date instead of reusing crrDate.
            crrDate = crrDate.AddDays(30);
            // The 30-day-later timestamp fills valid_date and pay_date on the headers, either
            // whole or cut to its date part.
            string nowDateExp = crrDate.ToString("yyyy-MM-dd HH:mm:ss.fff");

            string strBill = string.Empty;
            System.Data.DataSet dst = null;
            // Set when this call created the header, meaning the document has no detail lines yet
            // and the detail UPDATE can be skipped.
            bool bCreateMaster = false;
            // Holds DataExecute's result for the detail UPDATE; while false, the branch falls
            // through to the detail INSERT.
            bool bUpdateDetail = false;
            try
            {
                switch (Aobj.nOrginType) //0 无线枪 1收货 2盘点 3退货 4批发
                {
                    case 1: //收货
                        // Document number is "PI", today's yyyyMMdd, then cBill; for cBill "A1"
                        // scans on the same day share one receiving document, while the next day
                        // starts another.
                        strBill = "PI" + DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
                        //先插入头表
                        strSQL = " select * from t_pm_sheet_master where sheet_no ="
                                + ClsCommon.GetSqlString(strBill);
                        dst = ClsGlobal.objDataConnect.DataQuery(strSQL);
                        // A null DataSet or an empty first table both count as a missing header; a
                        // non-null result is expected to contain at least one table.
                        if (dst == null || dst.Tables[0].Rows.Count <= 0)
                        {   //单据不存在，则新建单据头表
                            // The first scan seeds the header: supcust_no gets cBill, branch_no
                            // gets cStock, work_date the date part of now, and sheet_amt starts at
                            // nPrice * nAmount for this scan.
                            strSQLP = " INSERT INTO t_pm_sheet_master " +
                                    "( sheet_no, supcust_no, oper_id, valid_date, " +
                                    "oper_date, work_date, trans_no, db_no, " +
                                    "order_status, branch_no, sale_way, approve_flag," +
                                    "pay_date, sheet_amt ) VALUES ( " +
                                    ClsCommon.GetSqlString(strBill) + "," +
                                    ClsCommon.GetSqlString(Aobj.cBill) + "," +
                                    "'1001'," + ClsCommon.GetSqlString(nowDateExp) + "," +
                                    ClsCommon.GetSqlString(nowDate) + "," +
                                    ClsCommon.GetSqlString(nowDate.Substring(0, 10)) +
                                    ", 'PI', '+', '0'," +
                                    ClsCommon.GetSqlString(Aobj.cStock) + ", 'A', '0'," +
                                    ClsCommon.GetSqlString(nowDateExp) + ", " +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            ClsFormInfo.LogInfo(strSQLP);
                            //插入日志
                            strSQLP = "INSERT INTO t_sys_operator_log " +
                                    "( oper_date , oper_id , computer_name , " +
                                    "trans_no , description , memo ) VALUES ( " +
                                    ClsCommon.GetSqlString(nowDate) + ",'1001'," +
                                    ClsCommon.GetSqlString(strPC) +
                                    ",'采购管理' , '采集保存：采购收货单' ," +
                                    ClsCommon.GetSqlString(strBill) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            bCreateMaster = true;
                        }

                        // A header created in this call cannot have detail lines yet, so the
                        // UPDATE is skipped and the INSERT below runs.
                        if (bCreateMaster)
                            bUpdateDetail = false;
                        else
                        {
                            //更新商品数据
                            strSQLP = "update t_pm_sheet_detail set real_qty=real_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount) +
                                    ", large_qty=large_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", sub_amt=sub_amt+" +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
                            strSQLP = strSQLP + " where sheet_no=" +
                                    ClsCommon.GetSqlString(strBill);
                            strSQLP = strSQLP + " and  item_no=" +
                                    ClsCommon.GetSqlString(Aobj.cSelfID);
                            bUpdateDetail = ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            //汇总头表金额
                            strSQLP = "update t_pm_sheet_master set  sheet_amt=sheet_amt+" +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
                            strSQLP = strSQLP + " where sheet_no=" +
                                    ClsCommon.GetSqlString(strBill);
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            ClsFormInfo.LogInfo(strSQLP);
                        }
                        // Reached for a new header or when the detail UPDATE did not report
                        // success; the method then returns from the INSERT result instead of
                        // breaking out of the switch.
                        if (!bUpdateDetail)
                        {
                            //商品不存在，则插入到明细表
                            strSQL = "INSERT INTO t_pm_sheet_detail ( sheet_no, item_no, " +
                                    "orgi_price, valid_price, order_qty, real_qty, " +
                                    "sub_amt, tax, other2, valid_date, large_qty," +
                                    " num3, num2, discount ) VALUES ( " +
                                    ClsCommon.GetSqlString(strBill) + "," +
                                    ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000," +
                                    ClsCommon.GetSqlString(Aobj.nPrice) + ", 0.0000," +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + "," +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) +
                                    ", 0.1700, " + ClsCommon.GetSqlString(nowDate.Substring(0, 10)) +
                                    ", " +
                                    ClsCommon.GetSqlString(nowDate) + "," +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.0000, 1)" +
                                    " ";
                            // 0 when the INSERT succeeds, 2 otherwise.
                            return !ClsGlobal.objDataConnect.DataExecute(strSQL) ? 2 : 0;
                        }
                        break;
                    case 2: //盘点
                        // No date part here, so every stocktake scan with the same cBill, on any
                        // day, lands in one check document.
                        strBill = "PD" + Aobj.cBill;
                        // String.Replace changes every "PD" in the string, including any inside
                        // cBill; for cBill "7" this gives check_no "PD7" and sheet_no "CK7".
                        string strShtBill = strBill.Replace("PD", "CK");
                        //先插入头表
                        strSQL = " select * from t_im_check_master where check_no ="
                                + ClsCommon.GetSqlString(strBill);
                        dst = ClsGlobal.objDataConnect.DataQuery(strSQL);
                        // The opposite test form of the other branches: a found header sets
                        // strShtBill, and a missing one goes to the else block.
                        if (dst != null && dst.Tables[0].Rows.Count > 0)
                        {
                            // An existing header's stored sheet_no replaces the derived value, so
                            // the detail rows below use the number actually on the header.
                            strShtBill = dst.Tables[0].Rows[0]["sheet_no"].ToString();
                        }
                        else
                        {
                            //单据不存在，则新建单据头表
                            strSQLP = " INSERT INTO t_im_check_master ( " +
                                        "check_no, sheet_no, trans_no, oper_id, " +
                                        "oper_date, branch_no, approve_flag, other3, oper_range," +
                                        " dup_process, check_cls, sheet_amt ) VALUES ( " +
                                        ClsCommon.GetSqlString(strBill) + "," +
                                        ClsCommon.GetSqlString(strShtBill) + ",'CR','1001'," +
                                        ClsCommon.GetSqlString(nowDate) + "," +
                                        ClsCommon.GetSqlString(Aobj.cStock) + ","+
                                        "  '0', 0.0000, '0','1','',0.0000 )";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            //插入日志
                            strSQLP = "INSERT INTO t_sys_operator_log " +
                                    "( oper_date , oper_id , computer_name , " +
                                    "trans_no , description , memo ) VALUES ( " +
                                    ClsCommon.GetSqlString(nowDate) + ",'1001'," +
                                    ClsCommon.GetSqlString(strPC) + ",'仓库管理' , '采集保存：存货盘点单' ," +
                                    ClsCommon.GetSqlString(strBill) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            bCreateMaster = true;
                        }

                        // New check header: go straight to the detail INSERT.
                        if (bCreateMaster)
                            bUpdateDetail = false;
                        else
                        {
                            //更新商品数据
                            strSQLP = "update t_im_check_detail set real_qty=real_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", recheck_qty=recheck_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount);
                            strSQLP = strSQLP + " where sheet_no=" +
                                    ClsCommon.GetSqlString(strShtBill);
                            strSQLP = strSQLP + " and  item_no=" +
                                    ClsCommon.GetSqlString(Aobj.cSelfID);
                            bUpdateDetail = ClsGlobal.objDataConnect.DataExecute(strSQLP);
                        }
                        // Also reached when the UPDATE did not report success; the INSERT result
                        // decides the return code.
                        if (!bUpdateDetail)
                        {
                            //商品不存在，则插入到明细表
                            strSQL = "INSERT INTO t_im_check_detail ( item_no, real_qty, " +
                                    "recheck_qty, in_price, sale_price, sheet_no, other3 )" +
                                    " VALUES ( " +
                                    ClsCommon.GetSqlString(Aobj.cSelfID) + "," +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + "," +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.1700, " +
                                    ClsCommon.GetSqlString(strShtBill) + "," +
                                    ClsCommon.GetSqlString(Aobj.nPrice) + ") " +
                                    " ";
                            return !ClsGlobal.objDataConnect.DataExecute(strSQL) ? 2 : 0;
                        }
                        break;
                    case 3:  //退货
                        // Returns reuse the receiving tables, told apart by the "RO" prefix plus
                        // today's yyyyMMdd and cBill.
                        strBill = "RO" + DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
                        //先插入头表
                        strSQL = " select * from t_pm_sheet_master where sheet_no ="
                                + ClsCommon.GetSqlString(strBill);
                        dst = ClsGlobal.objDataConnect.DataQuery(strSQL);
                        // Same header test as receiving: a null DataSet or no rows means the
                        // header is created here.
                        if (dst == null || dst.Tables[0].Rows.Count <= 0)
                        {
                            //单据不存在，则新建单据头表
                            strSQLP = " INSERT INTO t_pm_sheet_master " +
                                    "( sheet_no, supcust_no, oper_id, valid_date, " +
                                    "oper_date, trans_no, db_no, " +
                                    "order_status, branch_no, sale_way, approve_flag," +
                                    "pay_date, sheet_amt ) VALUES ( " +
                                    ClsCommon.GetSqlString(strBill) + "," +
                                    ClsCommon.GetSqlString(Aobj.cBill) + "," +
                                    "'1001'," + ClsCommon.GetSqlString(nowDateExp) + "," +
                                    ClsCommon.GetSqlString(nowDate) + ", 'RO', '-', '0'," +
                                    ClsCommon.GetSqlString(Aobj.cStock) + ", 'A', '0'," +
                                    ClsCommon.GetSqlString(nowDateExp.Substring(0, 10)) + "," +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            //插入日志
                            strSQLP = "INSERT INTO t_sys_operator_log " +
                                    "( oper_date , oper_id , computer_name , " +
                                    "trans_no , description , memo ) VALUES ( " +
                                    ClsCommon.GetSqlString(nowDate) + ",'1001'," +
                                    ClsCommon.GetSqlString(strPC) + ", '采购管理' , '采集保存：采购退货单' , " +
                                    ClsCommon.GetSqlString(strBill) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            bCreateMaster = true;
                        }

                        // A return header created in this call has no lines, so only the INSERT
                        // path runs.
                        if (bCreateMaster)
                            bUpdateDetail = false;
                        else
                        {
                            //更新商品数据
                            strSQLP = "update t_pm_sheet_detail set real_qty=real_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", large_qty=large_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", sub_amt=sub_amt+" +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
                            strSQLP = strSQLP + " where sheet_no=" +
                                    ClsCommon.GetSqlString(strBill);
                            strSQLP = strSQLP + " and  item_no=" +
                                    ClsCommon.GetSqlString(Aobj.cSelfID);
                            bUpdateDetail = ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            //汇总头表金额
                            strSQLP = "update t_pm_sheet_master set  sheet_amt=sheet_amt+" +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
                            strSQLP = strSQLP + " where sheet_no=" +
                                    ClsCommon.GetSqlString(strBill);
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                        }
                        // The INSERT runs for a new header or a detail UPDATE that did not report
                        // success.
                        if (!bUpdateDetail)
                        {
                            //商品不存在，则插入到明细表
                            strSQL = "INSERT INTO t_pm_sheet_detail ( sheet_no, item_no, " +
                                    "orgi_price, valid_price, order_qty, real_qty, " +
                                    "sub_amt, tax, large_qty, num3, num2, discount ) " +
                                    "VALUES ( " +
                                    ClsCommon.GetSqlString(strBill) + "," +
                                    ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000," +
                                    ClsCommon.GetSqlString(Aobj.nPrice) + ", 0.0000," +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + "," +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) +
                                    ", 0.1700, " + ClsCommon.GetSqlString(Aobj.nAmount) +
                                    ", 0.0000, 0.0000, 1) " +
                                    " ";
                            // 0 when the INSERT succeeds, 2 otherwise.
                            return !ClsGlobal.objDataConnect.DataExecute(strSQL) ? 2 : 0;
                        }
                        break;
                    case 4:  //批发销售
                        // Wholesale documents use "SO", today's yyyyMMdd and cBill, in the t_wm
                        // tables.
                        strBill = "SO" + DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
                        //先插入头表
                        strSQL = " select * from t_wm_sheet_master where sheet_no ="
                                + ClsCommon.GetSqlString(strBill);
                        dst = ClsGlobal.objDataConnect.DataQuery(strSQL);
                        // A null DataSet or an empty first table means the wholesale header is
                        // created here.
                        if (dst == null || dst.Tables[0].Rows.Count <= 0)
                        {
                            //单据不存在，则新建单据头表
                            strSQLP = " INSERT INTO t_wm_sheet_master " +
                                    "( sheet_no, supcust_no, order_man, oper_id, valid_date, " +
                                    "oper_date, trans_no, db_no, " +
                                    "order_status, branch_no, sale_way, approve_flag," +
                                    "pay_date, sheet_amt , all_s_pay, now_s_pay," +
                                    " credit_amt, paid_amt) VALUES ( " +
                                    ClsCommon.GetSqlString(strBill) + "," +
                                    ClsCommon.GetSqlString(Aobj.cBill) + ",''," +
                                    "'1001'," + ClsCommon.GetSqlString(nowDateExp) + "," +
                                    ClsCommon.GetSqlString(nowDate) + "," +
                                    "  'SO', '-', '0'," + ClsCommon.GetSqlString(Aobj.cStock) +
                                    ", 'A', '0'," + ClsCommon.GetSqlString(nowDateExp.Substring(0, 10)) +
                                    "," + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ",0.0000 ,0.0000,0.0000 , 0.00)";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            //插入日志
                            strSQLP = "INSERT INTO t_sys_operator_log " +
                                    "( oper_date , oper_id , computer_name , " +
                                    "trans_no , description , memo ) VALUES ( " +
                                    ClsCommon.GetSqlString(nowDate) + ",'1001'," +
                                    ClsCommon.GetSqlString(strPC) + ", '批发管理' , '保存：批发销售单',"+ ClsCommon.GetSqlString(strBill) + ")";
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            bCreateMaster = true;
                        }
                        // A wholesale header created in this call has no lines, so the UPDATE is
                        // skipped.
                        if (bCreateMaster)
                            bUpdateDetail = false;
                        else
                        {
                            //更新商品数据
                            strSQLP = "update t_wm_sheet_detail set real_qty=real_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", large_qty=large_qty+" +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", sub_amt=sub_amt+" +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
                            strSQLP = strSQLP + " where sheet_no=" +
                                    ClsCommon.GetSqlString(strBill);
                            strSQLP = strSQLP + " and  item_no=" +
                                    ClsCommon.GetSqlString(Aobj.cSelfID);
                            bUpdateDetail = ClsGlobal.objDataConnect.DataExecute(strSQLP);
                            //汇总头表金额
                            strSQLP = "update t_wm_sheet_master set  sheet_amt=sheet_amt+" +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
                            strSQLP = strSQLP + " where sheet_no=" +
                                    ClsCommon.GetSqlString(strBill);
                            ClsGlobal.objDataConnect.DataExecute(strSQLP);
                        }
                        // Reached for a new header or a detail UPDATE that did not report success.
                        if (!bUpdateDetail)
                        {
                            //商品不存在，则插入到明细表
                            strSQL = "INSERT INTO t_wm_sheet_detail ( sheet_no, item_no, " +
                                    "order_qty, real_qty, num3, orgi_price, valid_price, " +
                                    "tax, other3, large_qty, cost_price, num2, sale_discount," +
                                    " sub_amt ) VALUES ( " +
                                    ClsCommon.GetSqlString(strBill) + "," +
                                    ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000," +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000,0.0000," +
                                    ClsCommon.GetSqlString(Aobj.nPrice) +
                                    ", 0.1700, " + ClsCommon.GetSqlString(nowDate.Substring(0, 10)) +
                                    ", " +
                                    ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000," +
                                    ClsCommon.GetSqlString(Aobj.nPrice) + ",1," +
                                    ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ")";
                            // 0 when the INSERT succeeds, 2 otherwise.
                            return !ClsGlobal.objDataConnect.DataExecute(strSQL) ? 2 : 0;
                        }
                        break;
                    // Code 0 and any code outside 1 to 4 return success without touching the
                    // database.
                    default: //0无线枪
                        return 0;
                }
                // Reached when a branch breaks out of the switch, which happens only after its
                // detail UPDATE reported success.
                return 0;
            }
            catch (Exception espError)
            {
                // Only strSQL is logged, which holds the last header lookup or detail INSERT; the
                // header, log and UPDATE statements built in strSQLP do not appear here.
                ClsFormInfo.LogError(espError);
                ClsFormInfo.LogInfo(strSQL);
                return 2;
            }
        }
        /// <summary>
        /// 描述：更新业务数据
        /// </summary>
        public static int insertDB(System.Data.DataRow row)
        {

            // Column names must match exactly, and the parsing happens before insertDB's try
            // block, so a non-numeric or DBNull OrginType, Price or Amount throws to the caller
            // instead of returning 2; double.Parse uses the current culture.
            return insertDB(new ClsScanInfo()
            {
                nOrginType = int.Parse(row["OrginType"].ToString()),
                cBill = row["Bill"].ToString(),
                cSelfID = row["SelfID"].ToString(),
                cBarcode = row["Barcode"].ToString(),
                cStock = row["Stock"].ToString(),
                nPrice = double.Parse(row["Price"].ToString()),
                nAmount = double.Parse(row["Amount"].ToString())
            });
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 类的构造函数
        /// </summary>
        public ClsAK9800ScanDataControl()
        {
        }
        #endregion  构造函数
    }
}
