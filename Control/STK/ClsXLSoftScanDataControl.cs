/*
 * Derives values from a scan's barcode and machine number. getMachinNo prefixes the machine number
 * with one check digit, computed from the last two characters of both strings. update stores a
 * hash of the machine number plus the barcode in cRemark3.
 */
using DBAccess.EAI;
using System.Data.SqlClient;
using Entity.EAI;
using Entity.STK;


namespace Control.STK
{
    public class ClsXLSoftScanDataControl
    {
        public static string getMachinNo(ClsScanInfo Aobj)
        {
            int tempvalue = 0;
            int lenght = 0;
            tempvalue = 0;
            // A null cBarcode or cMachineNo throws when its Length is read.
            string strcode = Aobj.cBarcode;


            lenght = strcode.Length;
            if (lenght >= 2)
            {
                int acode = strcode[lenght - 2];
                // Only the characters '0' to '9' count, and their character codes are added, not
                // their digit values.
                if (acode >= 0x30 && acode <= 0x39)
                {
                    tempvalue = tempvalue + acode;
                }
                acode = strcode[lenght - 1];
                if (acode >= 0x30 && acode <= 0x39)
                {
                    tempvalue = tempvalue + acode;
                }

            }
            else if (1 == lenght)
            {
                int acode = strcode[lenght - 1];
                if (acode >= 0x30 && acode <= 0x39)
                {
                    tempvalue = tempvalue + acode;
                }
            }

            string machineno = Aobj.cMachineNo;


            lenght = machineno.Length;
            if (lenght >= 2)
            {
                int acode = machineno[lenght - 2];
                if (acode >= 0x30 && acode <= 0x39)
                {
                    tempvalue = tempvalue + acode;
                }
                acode = machineno[lenght - 1];
                if (acode >= 0x30 && acode <= 0x39)
                {
                    tempvalue = tempvalue + acode;
                }

            }
            else if (1 == lenght)
            {
                int acode = machineno[lenght - 1];
                if (acode >= 0x30 && acode <= 0x39)
                {
                    tempvalue = tempvalue + acode;
                }
            }
            // For example, a barcode ending "12" and machine number "M07" give 49 + 50 + 48 + 55 =
            // 202, so the digit is 2 and the result is "2M07".
            tempvalue = tempvalue % 10;
            return tempvalue.ToString()  +""+Aobj.cMachineNo;
        }

        public static void update(ClsScanInfo Aobj)
        {
            // The machine number comes first in the hashed text, so the same pair in the other
            // order gives a different value.
            Aobj.cRemark3 = ClsCommon.EncryptMD5Hash16(Aobj.cMachineNo + Aobj.cBarcode);

        }

    }
}
