/*
 * Exports a DataTable to a text file as one tab-separated line per row, overwriting any existing
 * file and writing in the platform's default encoding. ExportText overrides the base
 * ClsFileOPControl export. It takes each of its nine fields' widths from a table and passes the
 * text fields through ClsBitDataControl.FillString before quoting them. It returns true when all
 * rows are written, and false after logging any exception raised while building or writing lines.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using Boundary.BRATANIA;
using System.Windows.Forms;

namespace Control.STK
{
    public class ClsHDFileOPControl : ClsFileOPControl
    {
        public override bool ExportText(string filename, DataTable dtData)
        {
            Encoding en = Encoding.Default;
            // The writer is created before the try, so a bad path throws to the caller instead of
            // returning false.
            StreamWriter sw = new StreamWriter(filename, false, en);
            try
            {
                // Field widths in output order: remark1, sequence number, remark2, bill, selfid,
                // optime, amount, price and total.
                int[] bit_count = new int[] { 14, 4, 14, 14, 17, 23, 9, 13, 13 };
                string cValue = string.Empty, cSelfID = string.Empty;
                double num, price, totalPrice;
                int bitNO = 0;
                int ID = 0;
                
                foreach (DataRow dr in dtData.Rows)
                {
                    cValue = string.Empty;
                    bitNO = 0;

                    // The sequence number counts rows from 1 in table order.
                    ID++;

                    cSelfID = dr["remark1"].ToString();
                    // Text fields are handed width minus 4 because two single-quote characters are
                    // added on each side afterwards.
                    cSelfID = ClsBitDataControl.FillString(cSelfID, bit_count[bitNO] - 4);
                    cSelfID = "''" + cSelfID + "''";
                    cValue += cSelfID;
                    bitNO++;
                    cValue += "\t";

                    string strNum = "    " + ID.ToString();
                    // Pads the number on the left with four spaces and keeps four characters
                    // counted from the end. For example, ID 7 gives "    7" (length 5), and
                    // Substring(1, 4) gives "   7". ID 12345 keeps only 2345.
                    strNum = strNum.Substring(strNum.Length - bit_count[bitNO], 4);
                    cValue += (strNum + " ");
                    bitNO++;
                    cValue += "\t";

                    cSelfID = dr["remark2"].ToString();
                    cSelfID = ClsBitDataControl.FillString(cSelfID, bit_count[bitNO] - 4);
                    cSelfID = "''" + cSelfID + "''";
                    cValue += cSelfID;
                    bitNO++;
                    cValue += "\t";

                    cSelfID = dr["bill"].ToString();
                    cSelfID = ClsBitDataControl.FillString(cSelfID, bit_count[bitNO] - 4);
                    cSelfID = "''" + cSelfID + "''";
                    cValue += cSelfID;
                    bitNO++;
                    cValue += "\t";

                    cSelfID = dr["selfid"].ToString();
                    cSelfID = ClsBitDataControl.FillString(cSelfID, bit_count[bitNO] - 4);
                    cSelfID = "''" + cSelfID + "''";
                    cValue += cSelfID;
                    bitNO++;
                    cValue += "\t";

                    // Dashes in the time text become dots before padding.
                    cSelfID = dr["optime"].ToString().Replace("-", ".");
                    cSelfID = ClsBitDataControl.FillString(cSelfID, bit_count[bitNO] - 4);
                    cSelfID = "''" + cSelfID + "''";
                    cValue += cSelfID;
                    bitNO++;
                    cValue += "\t";

                    cSelfID = dr["Amount"].ToString();
                    try
                    {
                        // An amount or price that fails to parse, or is empty, counts as 0 rather
                        // than stopping the export.
                        num = double.Parse(cSelfID);
                    }
                    catch
                    {
                        num = 0;
                    }

                    cSelfID = num.ToString("f2");
                    cValue += ClsBitDataControl.FillString(cSelfID, bit_count[bitNO]);
                    bitNO++;
                    cValue += "\t";

                    cSelfID = dr["price"].ToString();
                    try
                    {
                        price = double.Parse(cSelfID);
                    }
                    catch
                    {
                        price = 0;
                    }

                    cSelfID = price.ToString("f2");
                    cValue += ClsBitDataControl.FillString(cSelfID, bit_count[bitNO]);
                    bitNO++;
                    cValue += "\t";

                    // The total is computed from the parsed values, not read from the row. For
                    // example, amount 3 and price 2.50 give 7.50.
                    totalPrice = num * price;
                    cSelfID = totalPrice.ToString("f2");
                    cValue += ClsBitDataControl.FillString(cSelfID, bit_count[bitNO]);
                    bitNO++;
                    // Every line also ends with a tab after the total field.
                    cValue += "\t";

                    sw.WriteLine(cValue);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;

            }
            finally
            {
                // Flushing and closing run on both success and failure, so rows written before an
                // error remain in the file.
                sw.Flush();
                sw.Close();
            }
            return true;
        }
    }
}
