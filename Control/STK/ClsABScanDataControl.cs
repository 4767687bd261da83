/*
 * Turns a scan record's numeric origin type (0–3) into two labels on a ClsScanInfo. update reads
 * nOrginType, takes a display name from getJBLLTypeName and a bill type from getBillName, and
 * writes them to nType and nSubType.
 */
using System;
using DBAccess.EAI;
using Entity.STK;
using Boundary.BRATANIA;
using System.Data.SqlClient;
using BRATENO.Properties;

namespace Control.STK
{
    public class ClsABScanDataControl
    {
        public static string getJBLLTypeName(int nOrginType)
        {
            string ret = string.Empty;
            // This is a substring search on the lowercased culture name, so any culture name
            // containing "en" gets the English labels and every other culture gets the Chinese
            // ones. A type outside 0–3 leaves the result empty.
            if (ClsGlobal.AppCultureInfo.Name.ToLower().IndexOf("en").Equals(-1))
            {
                switch (nOrginType)
                {
                    case 0: ret = "无线枪";
                        break;
                    case 1: ret = "入库";
                        break;
                    case 2: ret = "盘点";
                        break;
                    case 3: ret = "出库";
                        break;
                }
            }
            else
            {
                switch (nOrginType)
                {
                    case 0: ret = "wireless scanner"; break;
                    case 1: ret = "Receiving"; break;
                    case 2: ret = "cycle count"; break;
                    case 3: ret = "Shipping"; break;
                }
            }
            return ret;
        }
        public static string getBillName(int nOrginType)
        {
            string ret = string.Empty;
            switch (nOrginType)
            {
                case 0: ret = "SCAN";
                    break;
                // Types 1–3 read their bill type from application settings, so changing those
                // settings changes the stored label. Type 0 is fixed, and any other type yields an
                // empty string.
                case 1: ret = Settings.Default.ssINBillType;
                    break;
                case 2: ret = Settings.Default.ssTSBillType;
                    break;
                case 3: ret = Settings.Default.ssOUTBillType;
                    break;
            }
            return ret;
        }

        public static void update(ClsScanInfo Aobj)
        {
            int nOrginType = Aobj.nOrginType;
            Aobj.nType = getJBLLTypeName(nOrginType);
            Aobj.nSubType = getBillName(nOrginType);
        }
    }
}
