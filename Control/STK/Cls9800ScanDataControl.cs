/*
 * Fills the display type, the subtype code and, for kinds 1 to 3, the bill, staff, stock and
 * remark defaults on a ClsScanInfo record, chosen by its nOrginType. getJBLLTypeName turns the
 * kind number into a display label. update calls it first, then for the three configured kinds
 * overwrites the fields from the inbound, take-stock or outbound groups of application settings.
 */
namespace Control.STK
{
    using DBAccess.EAI;
    using Entity.STK;
    using System;

    public class Cls9800ScanDataControl
    {
        /// <summary>
        /// Maps kind 0 to a scanner label chosen by the current UI culture and kinds 1 to 3 to
        /// resource strings. Any other number gives an empty string.
        /// </summary>
        public static string getJBLLTypeName(int nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    // Any culture name that contains "en" after lowercasing, such as en-US, gets
                    // the English label. Every other culture gets the fixed non-English literal.
                    if (ClsGlobal.AppCultureInfo.Name.ToLower().IndexOf("en") < 0)
                    {
                        return "无线枪";
                    }
                    return "wireless scanner";

                case 1:
                    return BRATENO.Properties.CommResource.rsInputName;

                case 2:
                    return BRATENO.Properties.CommResource.rsTakeStockName;

                case 3:
                    return BRATENO.Properties.CommResource.rsOutputName;
            }
            return str;
        }

        public static void update(ClsScanInfo Aobj)
        {
            // These two assignments are the whole result for kinds outside 1 to 3. For example,
            // nOrginType 5 leaves nType empty and nSubType "5", and no other field is touched.
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
            Aobj.nSubType = Aobj.nOrginType.ToString();
            switch (Aobj.nOrginType)
            {
                case 1:
                    Aobj.nType = BRATENO.Properties.CommResource.rsInputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssINBillType;
                    // The default bill number is used only when the record has none. The person,
                    // stock and remark fields below are overwritten whatever they held before.
                    if ((Aobj.cBill == null) || (Aobj.cBill.Length == 0))
                    {
                        Aobj.cBill = BRATENO.Properties.Settings.Default.ssINID;
                    }
                    Aobj.cComrade = BRATENO.Properties.Settings.Default.ssINColl;
                    Aobj.cOperator = BRATENO.Properties.Settings.Default.ssINOPer;
                    Aobj.cStock = BRATENO.Properties.Settings.Default.ssINStock;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssINRemark1;
                    Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssINRemark2;
                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssINRemark3;
                    break;

                case 2:
                    // Same pattern as kind 1, read from the take-stock group of settings. An
                    // existing bill number is kept.
                    Aobj.nType = BRATENO.Properties.CommResource.rsTakeStockName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssTSBillType;
                    if ((Aobj.cBill == null) || (Aobj.cBill.Length == 0))
                    {
                        Aobj.cBill = BRATENO.Properties.Settings.Default.ssTSID;
                    }
                    Aobj.cComrade = BRATENO.Properties.Settings.Default.ssTSColl;
                    Aobj.cOperator = BRATENO.Properties.Settings.Default.ssTSOPer;
                    Aobj.cStock = BRATENO.Properties.Settings.Default.ssTSStock;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssTSRemark1;
                    Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssTSRemark2;
                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssTSRemark3;
                    break;

                case 3:
                    // Same pattern again, read from the outbound group of settings.
                    Aobj.nType = BRATENO.Properties.CommResource.rsOutputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssOUTBillType;
                    if ((Aobj.cBill == null) || (Aobj.cBill.Length == 0))
                    {
                        Aobj.cBill = BRATENO.Properties.Settings.Default.ssOUTID;
                    }
                    Aobj.cComrade = BRATENO.Properties.Settings.Default.ssOUTColl;
                    Aobj.cOperator = BRATENO.Properties.Settings.Default.ssOUTOPer;
                    Aobj.cStock = BRATENO.Properties.Settings.Default.ssOUTStock;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssOUTRemark1;
                    Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssOUTRemark2;
                    Aobj.cRemark3 = BRATENO.Properties.Settings.Default.ssOUTRemark3;
                    break;
            }
        }
    }
}
