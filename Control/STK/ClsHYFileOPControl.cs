/*
 * Writes each row as one fixed-width text line. SelfID, goodsname, SumAmount and Amount are padded
 * by FillString to 13, 32, 14 and 8 characters, and a semicolon ends the line. The amounts are
 * rounded to whole numbers. The writer uses StreamWriter's default UTF-8 encoding, unlike the ANSI
 * output of the sibling exporters, and overwrites any existing file. Errors are logged and
 * reported as false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using DBAccess.EAI;
using Utilities.EAI;
using Boundary.BRATANIA;

namespace Control.STK
{
    public class ClsHYFileOPControl : ClsFileOPControl
    {



        public bool ExportText(string filename, System.Data.DataTable dtData)
        { 
            StreamWriter sw = new StreamWriter(filename, false);
            try
            {
                int[] arrCow = new int[] { 13, 32, 14, 8,1 };
                string strvalue = string.Empty;
                string strltmp;
                double dtemp;
                int iloop = 0;
                foreach (DataRow row in dtData.Rows)
                {
                    strltmp = string.Empty;
                    iloop = 0;
                    
                    strvalue = row["SelfID"].ToString();
                    strltmp = ClsBitDataControl.FillString(strvalue,arrCow[iloop]);
                    iloop++;
                    strvalue = row["goodsname"].ToString();
                    strltmp += ClsBitDataControl.FillString(strvalue,arrCow[iloop]);
                    iloop++;
      
                    strvalue = row["SumAmount"].ToString();
                    // A blank or non-numeric SumAmount becomes 0. The "f0" format then rounds to a
                    // whole number, so 3.6 is written as "4".
                    try
                    {
                        dtemp = double.Parse(strvalue);
                    }
                    catch
                    {
                        dtemp = 0;
                    }
                    strvalue = dtemp.ToString("f0");
                    strltmp += ClsBitDataControl.FillString(strvalue,arrCow[iloop]);
                    iloop++;

                    strvalue = row["Amount"].ToString();
                    try
                    {
                        dtemp = double.Parse(strvalue);
                    }
                    catch
                    {
                        dtemp = 0;
                    }
                    strvalue = dtemp.ToString("f0");
                    strltmp += ClsBitDataControl.FillString(strvalue, arrCow[iloop]);
                    iloop++;

                    // The closing semicolon is appended directly rather than padded, so the last
                    // entry of arrCow is not used.
                    strltmp += ";";
                    sw.WriteLine(strltmp);
                }
            }
            catch (Exception ex_2)
            {
                ClsFormInfo.LogError(ex_2);
                return false;
            }
            finally
            {
                // Flushing and closing in finally keeps the lines written before an exception,
                // such as a missing column name.
                sw.Flush();
                sw.Close(); 
            }
            return true;
        }



    }
}
