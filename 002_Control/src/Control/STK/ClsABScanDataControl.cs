/*
 * Turns a numeric scan origin code into its display label and writes that label into a scan
 * record's nType, so callers only need to call update.
 */
using Entity.STK;
using Boundary.STK;
using DBAccess.EAI;
using System.Windows.Forms;

namespace Control.STK
{
    public class ClsABScanDataControl
    {
        public static string getJBLLTypeName(int nOrginType)
        {
            string strRetuen = string.Empty;
           
            switch (nOrginType)
            {
                case 0:
                    strRetuen = "无线枪";
                    break;
                case 1:
                    strRetuen = "入库";
                    break;
                case 2:
                    strRetuen = "盘点";
                    break;
                case 3:
                    strRetuen = "出库";
                    break;
            }

            // Codes other than 0 through 3 fall through the switch and return an empty string.
            return strRetuen;
        }

        public static void update(ClsScanInfo Aobj)
        {
            // Overwrites nType with the label derived from nOrginType, e.g. 2 becomes "盘点".
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
        }
    }
}
