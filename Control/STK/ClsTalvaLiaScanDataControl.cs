using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Text;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// TALVALIA 扫描数据处理
    /// The scans go into the business table dm_PDJExportData as they arrive (the start-up
    /// mapping of frmMain1). After a receive session the flows (bill number and machine) that
    /// reached the business database are finished there with the PDJ procedures, the same ones
    /// ClsTigerScanDataControl.FinishFlowid calls.
    /// </summary>
    public class ClsTalvaLiaScanDataControl
    {
        /// <summary>
        /// 本机记录已完结的标志（bUseFlag：Y 已入库，X 已完结）
        /// </summary>
        private const string FINISHEDFLAG = "X";

        /// <summary>
        /// 完结本次上传的单据
        /// Every flow with scans saved to the business database (local ScanInfo rows with
        /// bUseFlag 'Y' and a bill number) is finished once: type 0 with pr_pdj_sheet_pi, type 1
        /// with pr_pdj_save_pd, type 2 with pr_pdj_sheet_pd; types 0 and 2 return the new sheet
        /// number. Finished rows are flagged 'X' so that the next session does not finish them
        /// again; a flow whose procedure fails keeps 'Y' and is tried again next time. Other types
        /// have no procedure and are left as they are. info receives one line per flow.
        /// </summary>
        /// <param name="info">结果说明</param>
        public static void FinishFlowid(ref string info)
        {
            StringBuilder sbInfo = new StringBuilder();
            string strSql = "select distinct nOrginType as OrginType, cBill as Bill, cMachineNo as MachineNo from ScanInfo "
                + " where bUseFlag='Y' and nOrginType in (0,1,2) and cBill is not null and cBill<>'' "
                + " order by nOrginType, cBill ";
            try
            {
                DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strSql);
                if (dt == null)
                {
                    info = BRATENO.Properties.CommResource.rsOPFail;
                    return;
                }
                if (dt.Rows.Count == 0)
                {
                    info = BRATENO.Properties.CommResource.rsNoData;
                    return;
                }
                if (ClsGlobal.objDataConnect == null)
                {
                    info = BRATENO.Properties.CommResource.rsOPFail;
                    return;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    int nOrginType = Convert.ToInt32(dr["OrginType"]);
                    string strBill = dr["Bill"].ToString();
                    string strMachine = dr["MachineNo"] == DBNull.Value ? string.Empty : dr["MachineNo"].ToString();
                    string strMsg = string.Empty;

                    if (finishFlow(nOrginType, strBill, strMachine, ref strMsg))
                    {
                        string strUpdate = "update ScanInfo set bUseFlag=? where bUseFlag='Y' and nOrginType=? and cBill=? and "
                            + (strMachine.Length == 0 ? "(cMachineNo is null or cMachineNo=?)" : "cMachineNo=?");
                        ClsGlobal.objTempDataConnect.DataExecute(strUpdate, FINISHEDFLAG, nOrginType, strBill.Trim(), strMachine.Trim());
                        sbInfo.Append(strBill).Append(" 完结成功 ").Append(strMsg).Append(" ");
                    }
                    else
                    {
                        sbInfo.Append(strBill).Append(" 完结失败 ").Append(strMsg).Append(" ");
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
                sbInfo.Append(BRATENO.Properties.CommResource.rsOPFail);
            }
            info = sbInfo.ToString().Trim();
        }

        /// <summary>
        /// 调用存储过程完结一张单据
        /// </summary>
        /// <returns>成功返回 true；strMsg 为新单号说明或错误信息</returns>
        private static bool finishFlow(int nOrginType, string strBill, string strMachine, ref string strMsg)
        {
            string strProc;
            switch (nOrginType)
            {
                case 0://特殊操作
                    strProc = "pr_pdj_sheet_pi";
                    break;
                case 1://远程盘点
                    strProc = "pr_pdj_save_pd";
                    break;
                case 2://盘点
                    strProc = "pr_pdj_sheet_pd";
                    break;
                default:
                    return false;
            }

            bool hasSheetNo = nOrginType != 1;
            DbParameter[] myParams = new DbParameter[hasSheetNo ? 3 : 2];
            OdbcParameter param = new OdbcParameter("@flow_no", OdbcType.VarChar, 20);
            param.Direction = ParameterDirection.Input;
            param.Value = strBill;
            myParams[0] = param;
            param = new OdbcParameter("@machine_no", OdbcType.VarChar, 20);
            param.Direction = ParameterDirection.Input;
            param.Value = strMachine;
            myParams[1] = param;
            if (hasSheetNo)
            {
                param = new OdbcParameter("@out_sheet_no", OdbcType.VarChar, 25);
                param.Direction = ParameterDirection.Output;
                param.Value = string.Empty;
                myParams[2] = param;
            }

            string strRet = ClsGlobal.objDataConnect.CallSQLSP(strProc, CommandType.StoredProcedure, myParams);
            if (ClsDataConnect.SPERROR.Equals(strRet))
            {
                strMsg = string.Empty;
                return false;
            }
            if (hasSheetNo)
            {
                object sheetNo = myParams[2].Value;
                strMsg = "单号:" + (sheetNo == null || sheetNo == DBNull.Value ? string.Empty : sheetNo.ToString());
            }
            else
            {
                strMsg = string.Empty;
            }
            return true;
        }
    }
}
