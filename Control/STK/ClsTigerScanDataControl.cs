/*
 * Handles scanned data. It maps an origin type code from 0 to 3 to a display name and a bill code.
 * It builds a query for origin-type-1 barcodes that have no origin-type-2 record under the same
 * filters. It finishes a bill or stock-take list through a stored procedure chosen by origin type.
 * It also checks and stores a registration number and reads a system value through database
 * functions. ScanInfo queries use ClsGlobal.objTempDataConnect, while stored procedures,
 * registration and system values use ClsGlobal.objDataConnect.
 */
using System;
using System.Data;
using System.Data.OleDb;

using DBAccess.EAI;
using BRATENO.Properties;
using Entity.STK;
using Boundary.BRATANIA;
using System.Windows.Forms;


namespace Control.STK
{
    /// <summary>
    /// 扫描数据控制
    /// </summary>
    public class ClsTigerScanDataControl
    {
        #region 扫描数据相关函数
        /// <summary>
        /// 取类型名
        /// </summary>
        /// <param name="nOrginType"></param>
        /// <returns></returns>
        public static string getTypeName(int nOrginType)
        {
                string strtype = string.Empty;
                // Codes outside 0 to 3 return an empty string. Codes 1 and 3 share the same name.
                switch (nOrginType)
                {
                    case 0: //特殊操作
                        strtype = CommResource.rsInputName;
                        break;
                    case 1: //X7远程盘点
                        strtype = "通用采集";
                        break;
                    case 2:
                        strtype = CommResource.rsTakeStockName;
                        break;
                    case 3:
                        strtype = "通用采集";
                        break;
                }
                return strtype;
            }
            

        /// <summary>
        /// 采集数据上传的类型名
        /// </summary>
        /// <param name="nOrginType"></param>
        /// <returns></returns>
        public static string getBillName(int nOrginType)
        {
            string strtype = string.Empty;
            // For example, 2 gives "TS". Codes 1 and 3 both give "SC", and any other code gives an
            // empty string.
            switch (nOrginType)
            {
                case 0: //特殊操作
                    strtype = "IN";
                    break;
                case 1: //X7远程盘点
                    strtype = "SC";
                    break;
                case 2:
                    strtype = "TS";
                    break;
                case 3:
                    strtype = "SC";
                    break;
            }
            return strtype;
        }
        /// <summary>
        /// 修改名称
        /// </summary>
        /// <param name="Aobj">ScanInfo数据行</param>
        public static void update(ClsScanInfo Aobj)
        {
            //类型名
            int nOrginType = Aobj.nOrginType;
            // Both nType and nSubType are overwritten from nOrginType, so nOrginType must be set
            // before calling this.
            Aobj.nType = getTypeName(nOrginType);
            //订单名
            Aobj.nSubType = getBillName(nOrginType);
        }
        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strStock"></param>
        /// <returns></returns>
        public static DataTable GetDiffQueryData(string strFrom, string strTo, string strBarcode,string strbatch,  string strOPer,string strBillno, string strStock,bool isAccurate)
        {
            // The outer query only returns origin-type-1 rows.
            string strSql = "select * from ScanInfo " +
                "where nOrginType =1 ";

            string strCodition = string.Empty;
            // An empty barcode or "*" adds no barcode filter. isAccurate chooses exact equality or
            // a LIKE match with % on both sides, so "123" also matches "A1234".
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strCodition += " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                }
                else
                {
                    strCodition += " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
                }
            }
            // "*" means any stock. Any other value is trimmed and compared with cSelfID.
            if (!strStock.Equals("*"))
            {
                strCodition += " and cSelfID = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                // The from day is widened to 00:00:00 and the to day to 23:59:59, so both end days
                // are included in full.
                strCodition += " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
            }
            if (!strTo.Equals("*"))
            {
                strCodition += " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
            }

            strSql +=strCodition;
            // The same condition string is reused in the subquery, so barcodes are excluded only
            // when a type-2 row matches the same barcode, stock and date filters.
            strSql += " and cBarcode not in (select distinct cBarcode from ScanInfo " +
                "where nOrginType =2 " +
                strCodition + " )";

            // The outer select renames the fields without their prefixes, for example cBarcode AS
            // Barcode. FinishFlowid(DataRow) reads these aliases, such as Bill, MachineNo and
            // OrginType.
            strSql = " SELECT ID AS FID, nOrginType AS OrginType, nType AS Type, nSubType AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, " +
                    " cbatch AS batch, cScanner AS Scanner, nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime, nChannel AS Channel, " +
                    " nPort AS Port,  cBill AS Bill, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo, cComrade AS Comrade, " +
      "     cOperator AS Operator, cStock AS Stock,cComradeName AS ComradeName, cOperatorName AS OperatorName, cStockName AS StockName,  cRemark1 AS Remark1, " +
      "cRemark2 AS Remark2, cRemark3 AS Remark3, cQbarcode AS Qbarcode,cgoodsname  AS goodsname,cspec AS spec,cunits AS units, nSumAmount AS SumAmount, bUseFlag AS UseFlag, bUpdateFlag AS UpdateFlag " +
                    " from ( " + strSql + ") a " ;
            strSql += "  order by nType,cSelfID,cBarcode ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// 完结单据或盘点册
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static int FinishFlowid(DataRow  row,ref string strmsgerr)
        {
            int nOrginType = 0;
            try
            {
                // If OrginType is missing or does not parse, the row is treated as type 0 and goes
                // to pr_pdj_sheet_pi.
                nOrginType = int.Parse(row["OrginType"].ToString());
            }
            catch
            {
                nOrginType = 0;
            }
            //参数
            OleDbParameter[] myParams = null;
            // The type-1 procedure takes only the flow number and machine number. Every other type
            // also gets a third, output parameter of up to 25 characters for the created sheet
            // number.
            if (nOrginType == 1)
            {
                myParams = new OleDbParameter[2];
            }
            else
            {
                myParams = new OleDbParameter[3];
            }
            OleDbParameter param = new OleDbParameter("@flow_no", OleDbType.VarChar, 20);
            param.Direction = ParameterDirection.Input;
            param.Value = row["Bill"].ToString();
            myParams[0] = param;
            param = new OleDbParameter("@machine_no", OleDbType.VarChar, 20);
            param.Direction = ParameterDirection.Input;
            param.Value = row["MachineNo"].ToString();
            myParams[1] = param;
            if (nOrginType != 1)
            {
                param = new OleDbParameter("@out_sheet_no", OleDbType.VarChar, 25);
                param.Direction = ParameterDirection.Output;
                param.Value = 1;
                myParams[2] = param;
            }

            //SP执行
            try
            {
                // Type 3, or any code outside 0 to 2, calls no procedure and leaves strmsgerr as
                // the caller passed it.
                switch (nOrginType)
                {
                    case 0://特殊操作                    
                        strmsgerr = ClsGlobal.objDataConnect.CallSQLSP("pr_pdj_sheet_pi", CommandType.StoredProcedure, myParams);
                        break;
                    case 1://X7远程盘点
                        strmsgerr = ClsGlobal.objDataConnect.CallSQLSP("pr_pdj_save_pd", CommandType.StoredProcedure, myParams);
                        break;
                    case 2:
                        strmsgerr = ClsGlobal.objDataConnect.CallSQLSP("pr_pdj_sheet_pd", CommandType.StoredProcedure, myParams);
                        break;
                    case 3:
                        break;
                }
            }
            catch (Exception errmsg)
            {
                // If the call throws, its message goes to strmsgerr, the error is logged and 2 is
                // returned.
                strmsgerr = errmsg.Message;
                ClsFormInfo.LogError(errmsg);
                return 2;
            }
            //2010 1.18

            if (strmsgerr.Equals("ERROR"))
            {
                strmsgerr = "";
                return 2;
            }
            if (nOrginType == 1)
            {
                strmsgerr = string.Empty;
            }
            else
            {
                // On success, types other than 1 return 0 with strmsgerr set to the sheet-number
                // label followed by the output parameter's value.
                strmsgerr = "单号:" + myParams[2].Value.ToString();
            }
            return 0;
        }


        /// <summary>
        /// 完结单据或盘点册
        /// </summary>
        /// <param name="Aobj"></param>
        /// <returns></returns>
        public static int FinishFlowid(ClsScanInfo Aobj,ref string strmsgerr)
        {
            //参数
            OleDbParameter[] myParams = null;
            // This follows the same steps as the DataRow overload but reads the origin type, bill
            // and machine number straight from ClsScanInfo, so no parsing fallback is needed.
            if (Aobj.nOrginType == 1)
            {
                myParams = new OleDbParameter[2];
            }
            else
            {
                myParams = new OleDbParameter[3];
            }
            OleDbParameter param = new OleDbParameter("@flow_no", OleDbType.VarChar, 20);
            param.Direction = ParameterDirection.Input;
            param.Value = Aobj.cBill;
            myParams[0] = param;
            param = new OleDbParameter("@machine_no", OleDbType.VarChar, 20);
            param.Direction = ParameterDirection.Input;
            param.Value = Aobj.cMachineNo;
            myParams[1] = param;
            if (Aobj.nOrginType != 1)
            {
                param = new OleDbParameter("@out_sheet_no", OleDbType.VarChar, 25);
                param.Direction = ParameterDirection.Output;
                param.Value = 1;
                myParams[2] = param;
            }

            //SP执行
            try
            {
                switch (Aobj.nOrginType)
                {
                    case 0://特殊操作                    
                        strmsgerr =ClsGlobal.objDataConnect.CallSQLSP("pr_pdj_sheet_pi", CommandType.StoredProcedure, myParams);
                        break;
                    case 1://X7远程盘点
                        strmsgerr = ClsGlobal.objDataConnect.CallSQLSP("pr_pdj_save_pd", CommandType.StoredProcedure, myParams);
                        break;
                    case 2:
                        strmsgerr = ClsGlobal.objDataConnect.CallSQLSP("pr_pdj_sheet_pd", CommandType.StoredProcedure, myParams);
                        break;

                    case 3:
                        break;
                }
           }
            catch (Exception errmsg)
            {
                strmsgerr = errmsg.Message;
                ClsFormInfo.LogError(errmsg);
                return 2;
            }
            //2010 1.18

            if (strmsgerr.Equals("ERROR"))
            {
                strmsgerr = "";
                return 2;
            }
            if (Aobj.nOrginType == 1)
            {
                strmsgerr = string.Empty;
            }
            else
            {
                strmsgerr = "单号:" + myParams[2].Value.ToString();
            }
            return 0;
        }

       //校验软件授权
        public static int check_register(string registerid,ref string strmsgerr)
        {
            // The registration id is passed to the scalar database function uf_pdj_check_register,
            // and its single result cell is parsed as the return code.
            string strsql= " select  dbo.uf_pdj_check_register("+ ClsCommon.GetSqlString(registerid) +")";   
            DataSet objDataSet = ClsGlobal.objDataConnect.DataQuery(strsql);

            // When the query fails and returns no data set or no table, strmsgerr is set and 100
            // is returned.
            if (objDataSet == null || objDataSet.Tables.Count == 0)
            {
                strmsgerr = "访问数据库失败!请看日志文件!";
                return 100;
            }
            return Int32.Parse(objDataSet.Tables[0].Rows[0][0].ToString());
        }

       //授权成功处理
        public static bool finish_register(string registerid)
        {
            // Deleting before inserting keeps a single reg_no_pdj_x7 row in sys_option, replacing
            // any earlier registration.
            string strsql = "delete sys_option where system_id = 'reg_no_pdj_x7'";   
            ClsGlobal.objDataConnect.DataExecute(strsql);

           strsql = "insert sys_option values('reg_no_pdj_x7','x7通讯软件注册号', " + ClsCommon.GetSqlString(registerid) + ", '000', '', null);";  
           ClsGlobal.objDataConnect.DataExecute(strsql);

           // Returns true whenever both statements run without throwing; the result of DataExecute
           // is not checked.
           return true;
        }

        //取参数 
        public static string get_systemvalue(string systemid, ref string strmsgerr)
        {
            // This follows the same pattern as check_register, but through uf_pdj_get_systemvalue,
            // and returns the first cell as text.
            string strsql = " select  dbo.uf_pdj_get_systemvalue(" + ClsCommon.GetSqlString(systemid) + ")";
            DataSet objDataSet = ClsGlobal.objDataConnect.DataQuery(strsql);

            if (objDataSet == null || objDataSet.Tables.Count == 0)
            {
                strmsgerr = "访问数据库失败!请看日志文件!";
                // On failure the method returns an empty string, so callers can tell it apart from
                // a stored empty value only by strmsgerr.
                return "";
            }
            return objDataSet.Tables[0].Rows[0][0].ToString();
        }


        #endregion
    }
}
