/*
 * Converts the numeric origin type of a scan record into a short bill code and stamps it, with
 * fixed operator and remark values, onto a ClsScanInfo object. Separately, it sets bUseFlag to 'N'
 * on the ScanInfo rows of one bill.
 */
using System;
using Entity.STK;
using DBAccess.EAI;
using Boundary.BRATANIA;

namespace Control.STK
{
    public class ClsPRIRAZOScanDataControl
    {
        public  static string getBillName(int nOrginType)
        {
            string strName = string.Empty;
            // Origin types 0 to 5 map to fixed codes; any other value returns an empty string.
            switch (nOrginType)
            {
                case 0:
                    strName = "II";
                    break;
                case 1:
                    strName = "OS";
                    break;
                case 2:
                    strName = "SR";
                    break;
                case 3:
                    strName = "SD";
                    break;
                case 4:
                    strName = "TO";
                    break;
                case 5:
                    strName = "PS";
                    break;
            }
            return strName;
        }


        public static void update(ClsScanInfo Aobj)
        {
            // Overwrites fields of the given object in place. nSubType gets the bill code, so
            // origin type 0 becomes "II".
            Aobj.cOperator = "0000";
            Aobj.cRemark2 = "1";
            Aobj.nSubType = getBillName(Aobj.nOrginType);
        }

        public static int updateScanInfoEnd(ClsScanInfo Aobj)//更新状态标志
        {
            string cSQL = string.Empty;
                       
            try
            {
                // Matches rows on the bill, the origin type and the object's current bUseFlag, so
                // rows already carrying another flag value are not changed.
                cSQL = "update  ScanInfo set bUseFlag='N'  where 1=1 " +
                 " and cBill = " + ClsCommon.GetSqlString(Aobj.cBill)
                       + " and nOrginType =" + ClsCommon.GetSqlString(Aobj.nOrginType)
                       + " and bUseFlag = " + ClsCommon.GetSqlString(Aobj.bUseFlag);
                ClsGlobal.objTempDataConnect.DataExecute(cSQL); 
            }
            catch (Exception e)
            {
                // On failure the method logs both the exception and the SQL text, then returns 2;
                // success returns 0.
                ClsFormInfo.LogError(e);
                Boundary.BRATANIA.ClsFormInfo.LogInfo(cSQL);
                return 2;
            }
            return 0;
        }
    }
}
