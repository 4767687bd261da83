/*
 * Labels scan records of origin types 0 to 5 with a name and a two-letter bill code, and controls
 * when the records become visible to the pending-row queries. update copies the bill into
 * cRemark3, sets the labels, and parks the record with bUseFlag 'X' unless its type is 5.
 * updateScanInfoEnd later switches a bill's parked rows to 'N'.
 */
using System;
using Entity.STK;
using DBAccess.EAI;

namespace Control.STK
{
    public class ClsEVMETORScanDataControl
    {
        /// <summary>
        /// 客户端需要使用的数据格式。
        /// </summary>
        public static string getEvmetorTypeName(int nOrginType)
        {


            // Codes 0 to 5 have names; any other code returns an empty string.
            string typename = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    typename = "采购收货";
                    break;
                case 1:
                    typename = "批发出库";
                    break;
                case 2:
                    typename = "商品盘点";
                    break;
                case 3:
                    typename = "采购退货";
                    break;
                case 4:
                    typename = "配送出库";
                    break;
                case 5:
                    typename = "价签收集";
                    break;

            }
            return typename;
        }

        /// <summary>
        /// The two-letter bill codes use the same type numbers, 0 to 5, as getEvmetorTypeName. Other
        /// numbers give an empty string.
        /// </summary>
        public static string getEvmetorBillName(int nOrginType)
        {


            string typename = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    typename = "PI";
                    break;
 
                case 1:
                    typename = "SO";
                    break;
                case 2:
                    typename = "CR";
                    break;
                case 3:
                    typename = "RO";
                    break;
                case 4:
                    typename = "MO";
                    break;
                case 5:
                    typename = "TP";
                    break;

            }
            return typename;
        }



        public static void update(ClsScanInfo Aobj)
        {
            Aobj.cRemark3 = Aobj.cBill;
            Aobj.nType = getEvmetorTypeName(Aobj.nOrginType);
            Aobj.nSubType = getEvmetorBillName(Aobj.nOrginType);
            // Type 5 scans go straight to 'N'. Other types wait at 'X', which queries filtering on
            // bUseFlag 'N' do not match until updateScanInfoEnd is called.
            if (Aobj.nOrginType == 5)
                Aobj.bUseFlag = "N";
            else
                Aobj.bUseFlag = "X";

        }

        /// <summary>
        /// Changes rows that match the bill, the origin type and the flag Aobj currently holds, so
        /// it must be given the flag that update set, such as 'X'. Returns 0 on success and 2 if
        /// the update throws; the number of changed rows is not checked.
        /// </summary>
        public static int updateScanInfoEnd(ClsScanInfo Aobj)
        {
            string sqlCommand = string.Empty;
            try
            {

                sqlCommand = "update  ScanInfo set bUseFlag='N'  where 1=1 " +
                    " and cBill = " + ClsCommon.GetSqlString(Aobj.cBill ) +
                    " and nOrginType =" + ClsCommon.GetSqlString(Aobj.nOrginType ) +
                    " and bUseFlag = " + ClsCommon.GetSqlString(Aobj.bUseFlag ) ;
                ClsGlobal.objTempDataConnect.DataExecute(sqlCommand);

            }
            catch (System.Exception objError)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(objError);
                Boundary.BRATANIA.ClsFormInfo.LogInfo(sqlCommand);
                return 2;

            }
            return 0;
        }

    }
}
