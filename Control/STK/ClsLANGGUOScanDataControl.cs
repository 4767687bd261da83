using System;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    /// <summary>
    /// 装箱（LANGGUO）扫描数据处理
    /// A scan is one packing line: cSelfID is the box number ("箱编号"), cBarcode the part number
    /// ("料号"), cBatch the source bill number ("源单单号") and nAmount the packed quantity
    /// ("装箱数量"), the titles the main list shows for this edition.
    /// </summary>
    public class ClsLANGGUOScanDataControl
    {
        /// <summary>
        /// 修改类型名称
        /// The source bill becomes the bill of the record when the terminal sent none, so that
        /// the business-database insert (EXPORTDB "Bill") carries it; the rest follows the 9800
        /// family (type name, bill type, partner, operator, storage and remarks from the settings).
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {
            if ((Aobj.cBill == null || Aobj.cBill.Trim().Length == 0) && Aobj.cBatch != null)
            {
                Aobj.cBill = Aobj.cBatch.Trim();
            }
            Cls9800ScanDataControl.update(Aobj);
        }

        /// <summary>
        /// 保存装箱记录到本机数据库
        /// A box holds one line per part and source bill: a repeated scan of the same part for
        /// the same box and bill adds its quantity to that line instead of adding a line. Other
        /// scans are saved as new lines (ClsScanDataControl.insertScanInfo, which also applies the
        /// duplicate-barcode setting). The outcome is appended to strInfo with the texts the
        /// main list uses for local saves.
        /// </summary>
        /// <param name="Aobj">扫描记录</param>
        /// <param name="strInfo">状态说明</param>
        public static void insertDB(ClsScanInfo Aobj, ref string strInfo)
        {
            string strSql = string.Empty;
            try
            {
                string strWhere = " where nOrginType=? and cSelfID=? and cBarcode=? and cBatch=?";
                string strSelfID = (Aobj.cSelfID ?? string.Empty).Trim();
                string strBarcode = (Aobj.cBarcode ?? string.Empty).Trim();
                string strBatch = (Aobj.cBatch ?? string.Empty).Trim();
                strSql = "select count(*) from ScanInfo " + strWhere;
                DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strSql, Aobj.nOrginType, strSelfID, strBarcode, strBatch);
                int nLines = 0;
                if (dt != null && dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value)
                {
                    nLines = Convert.ToInt32(dt.Rows[0][0]);
                }

                if (nLines > 0)
                {
                    strSql = "update ScanInfo set nAmount=nAmount+?, cOPTime=?, dtReceive=?, bUseFlag=?" + strWhere;
                    if (ClsGlobal.objTempDataConnect.DataExecute(strSql, Aobj.nAmount, (Aobj.cOPTime ?? string.Empty).Trim(),
                        Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss"), (Aobj.bUseFlag ?? string.Empty).Trim(),
                        Aobj.nOrginType, strSelfID, strBarcode, strBatch) >= 0)
                    {
                        strInfo = strInfo + BRATENO.Properties.Resources.rsSaveLocal;
                    }
                    else
                    {
                        strInfo = strInfo + BRATENO.Properties.Resources.rsSaveLocalFail;
                    }
                    return;
                }

                switch (new ClsScanDataControl().insertScanInfo(Aobj))
                {
                    case 0:
                        strInfo = strInfo + BRATENO.Properties.Resources.rsSaveLocal;
                        break;
                    case 1:
                        strInfo = strInfo + BRATENO.Properties.Resources.rsSaveRepeat;
                        break;
                    default:
                        strInfo = strInfo + BRATENO.Properties.Resources.rsSaveLocalFail;
                        break;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
                strInfo = strInfo + BRATENO.Properties.Resources.rsSaveLocalFail;
            }
        }
    }
}
