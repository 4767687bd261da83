/*
 * Gives each scan kind 0 to 6 a fixed text label and a short bill code; update writes both onto a
 * ClsScanInfo record.
 */
namespace Control.STK
{
    using DBAccess.EAI;
    using Entity.STK;

    public class Cls9800StockScanDataControl
    {
        /// <summary>
        /// Numbers outside 0 to 6 return an empty string here and in getBillName, so update then
        /// leaves both fields empty.
        /// </summary>
        public static string getTypeName(int nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    return "无线枪";

                case 1:
                    return "入库";

                case 2:
                    return "盘点";

                case 3:
                    return "出库";

                case 4:
                    return "借货";

                case 5:
                    return "还货";

                case 6:
                    return "价签收集";
            }
            return str;
        }

        public static void update(ClsScanInfo Aobj)
        {
            Aobj.nType = getTypeName(Aobj.nOrginType);
            Aobj.nSubType = getBillName(Aobj.nOrginType);
        }

        /// <summary>
        /// Each code lines up with the label of the same kind in getTypeName; kind 4, for example,
        /// yields "LD".
        /// </summary>
        public static string getBillName(int nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    return "SCAN";

                case 1:
                    return "RO";

                case 2:
                    return "BD";

                case 3:
                    return "SO";

                case 4:
                    return "LD";

                case 5:
                    return "RD";

                case 6:
                    return "TP";
            }
            return str;
        }
    }
}
