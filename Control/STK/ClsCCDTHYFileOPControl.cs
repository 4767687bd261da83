/*
 * Writes scan totals as fixed-width text lines. Each line holds SelfID padded by FillString to 13
 * characters, a semicolon, Amount with three decimals in a width of 10, and a closing semicolon.
 * The file is overwritten in the default ANSI encoding. Errors are logged and reported as false,
 * and lines written before an error stay in the file.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;

using DBAccess.EAI;
using Utilities.EAI;
using Boundary.BRATANIA;

namespace Control.STK
{
    public class ClsCCDTHYFileOPControl : ClsFileOPControl
    {
        public bool ExportText(string filename, System.Data.DataTable dtData)
        {
            Encoding encoding = Encoding.Default;
            StreamWriter sw = new StreamWriter(filename, false, encoding);
            try
            {
                // Only the first four widths are used for each row. The fifth entry is never
                // reached because iloop stops at 4.
                int[] arrCow = new int[] { 13, 1, 10,1,1 };
                string strvalue = string.Empty;
                string strltmp;
                double dtemp;
                int iloop = 0;
                foreach (DataRow row in dtData.Rows)
                {
                    strltmp = string.Empty;
                    iloop = 0;

                    strvalue = row["SelfID"].ToString();
                    strltmp = ClsBitDataControl.FillString(strvalue, arrCow[iloop]);
                    iloop++;
                    strvalue = ";";
                    strltmp += ClsBitDataControl.FillString(strvalue, arrCow[iloop]);
                    iloop++;
     
                    strvalue = row["Amount"].ToString();
                    try
                    {
                        // A non-numeric Amount becomes 0 and is written as "0.000". For example,
                        // "2.5" is written as "2.500".
                        dtemp = double.Parse(strvalue);
                    }
                    catch
                    {
                        dtemp = 0;
                    }
                    strvalue = dtemp.ToString("f3");
                    strltmp += ClsBitDataControl.FillString(strvalue, arrCow[iloop]);
                    iloop++;

                    strvalue = ";";
                    strltmp += ClsBitDataControl.FillString(strvalue, arrCow[iloop]);
                    iloop++;

                    sw.WriteLine(strltmp);
                }
            }
            catch (Exception ex_6)
            {
                ClsFormInfo.LogError(ex_6);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }
            return true;
        }



    }
}
