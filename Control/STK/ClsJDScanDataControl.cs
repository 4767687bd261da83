/*
 * Maps an integer origin type from 0 to 9 to a Chinese document name and to a two-letter bill
 * code, and writes the name into a ClsScanInfo. Both lookups are static and return an empty string
 * for any other number, so update stores an empty nType for an unknown origin type. The class adds
 * no state of its own to ClsScanDataControl.
 */
using DBAccess.EAI;
using DBAccess.PDA;
using Entity.STK;
namespace Control.STK
{
    public class ClsJDScanDataControl : ClsScanDataControl
    {
        #region 构造函数
        public ClsJDScanDataControl()
        {

        }
        /// <summary>
        /// 根据OrginType
        /// </summary>
        /// <param name="nOrginType"></param>
        /// <returns></returns>
        public static string getTypeName(int nOrginType)
        {
            // For example, 5 gives "批发出库" and 7 gives "盘点单", while negative values and values
            // above 9 give an empty string.
            string mstrName = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    mstrName = "标签打印";
                    break;
                case 1:
                    mstrName = "采购订单";
                    break;
                case 2:
                    mstrName = "采购入库";

                    break;
                case 3:
                    mstrName = "采购退货";

                    break;
                case 4:
                    mstrName = "批发订单";
                    break;
                case 5:
                    mstrName = "批发出库";

                    break;
                case 6:
                    mstrName = "批发退货";
                    break;
                case 7:
                    mstrName = "盘点单";

                    break;
                case 8:
                    mstrName = "调拨单";
                    break;
                case 9:
                    mstrName = "补货单";
                    break;
            }
            return mstrName;
        }

        public static string getBillName(int nOrginType)
        {
            // Uses the same keys 0 to 9 as getTypeName: 5 gives "SS" and 7 gives "PD", and any
            // other value gives an empty string.
            string mstrName = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    mstrName = "SC";
                    break;
                case 1:
                    mstrName = "PO";
                    break;
                case 2:
                    mstrName = "PI";

                    break;
                case 3:
                    mstrName = "PT";

                    break;
                case 4:
                    mstrName = "SO";
                    break;
                case 5:
                    mstrName = "SS";

                    break;
                case 6:
                    mstrName = "ST";
                    break;
                case 7:
                    mstrName = "PD";

                    break;
                case 8:
                    mstrName = "DB";
                    break;
                case 9:
                    mstrName = "TS";
                    break;
            }
            return mstrName;
        }
        #endregion
        public static void update(ClsScanInfo Aobj)
        {
            // Overwrites cRemark3 with cBill and nType with the name for nOrginType, so nOrginType
            // 2 sets nType to "采购入库". cBill and nOrginType themselves are left unchanged, and
            // getBillName is not used here.
            Aobj.cRemark3 = Aobj.cBill;
            Aobj.nType = getTypeName(Aobj.nOrginType);
        }
    }
}
