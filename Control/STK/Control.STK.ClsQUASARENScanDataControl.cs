/*
 * Converts the numeric origin type of a scan record into a text type name and writes it into that
 * record's nType.
 */
using Entity.STK;

namespace Control.STK
{
    public class ClsQUASARENScanDataControl
    {
        public static string getTypeName(int nOrginType)
        {
            string strName = string.Empty;
            // Origin types 0 to 4 have names; any other value yields an empty string.
            switch (nOrginType)
            {
                case 0:
                    strName = "PO";
                    break;
                case 1:
                    strName = "DO";
                    break;
                case 2:
                    strName = "STOCKTAKE";
                    break;
                case 3:
                    strName = "D DO";
                    break;
                case 4:
                    strName = "TRANSFER";
                    break;

            }
            return strName;
        }


        public static void update(ClsScanInfo Aobj)
        {
            // Overwrites nType on the passed object in place.
            Aobj.nType = getTypeName(Aobj.nOrginType);
        }
    }
}
