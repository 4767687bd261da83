/*
 * Writes the rows of a DataTable to a text file in one of four fixed column layouts. Each field is
 * passed to ClsBitDataControl.FillString with its column width, and fields are joined by the
 * caller's separator. Each method opens the file for overwrite, may write a header line, then
 * writes one line per row. Numeric fields that fail to parse are written as 0. The methods return
 * false after logging any exception inside the write loop. An exception while opening the file is
 * not caught here, so it reaches the caller.
 */
using System;
using System.Data;
using Boundary.BRATANIA;
namespace Control.STK
{
    public class ClsQUASARENFileOPControl
    {
        /// <summary>
        /// 导出正常商品文本(无颜色/尺寸)
        /// </summary>
        public static bool ExportText1(bool hasTitle, string filename, DataTable dtData, string speratestr)
        {
            // Passing false to the constructor makes it replace any existing file rather than
            // append to it.
            System.IO.StreamWriter records = new System.IO.StreamWriter(filename, false);
            try
            {
                // The 13 titles and 13 widths are index-aligned, and data rows advance i in the
                // same order, so each value lands in its title's column.
                string[] Titlestr =  { "Code","Barcode","Description","Description1","Brand","Grp","Category","Colour","Sizes","UnitOfMeasure","ISBN","Cost","Price1"  };   //标题

                int[] widthstr = { 20, 20, 100, 100, 10, 10, 10, 10, 10, 5, 30, 10, 10 };   //宽度

                string temp = string.Empty;
                string tempstr;
                // widthGap is added to every width except the last column's; at 0 it changes
                // nothing.
                int widthGap = 0;
                double dTemp;
                int i = 0;
                if (hasTitle)
                {
                    tempstr = string.Empty;
                    for (i = 0; i < Titlestr.Length; i++)
                    {
                        temp = Titlestr[i];
                        tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                        // The separator goes between header columns only, never after the last
                        // one.
                        if (i < Titlestr.Length - 1)
                        {
                            tempstr += speratestr;
                        }
                    }
                    records.WriteLine(tempstr);

                }
                foreach (DataRow row in dtData.Rows)
                { //循环数据
                    tempstr = string.Empty;

                    // Only Code (from SelfID), Barcode and Cost (from Price) carry data. Indexes 2
                    // to 10 and the final column are written empty at their widths, so the line
                    // keeps the same columns as the header.
                    i = 0;
                    temp = row["SelfID"].ToString();
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;
                    
                    temp = row["Barcode"].ToString();
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp =string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    // The Price column fills the Cost slot at index 11. Text that does not parse
                    // becomes 0, and "f2" gives two decimals, so "12.5" is written as "12.50".
                    temp = row["Price"].ToString();
                    try
                    {
                        dTemp = double.Parse(temp);
                    }
                    catch
                    {
                        dTemp = 0;
                    }
                    temp = dTemp.ToString("f2");
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i] + widthGap);
                    tempstr += speratestr;
                    i++;

                    temp = string.Empty;
                    // The final Price1 column gets no separator and no widthGap.
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    i++;


                    records.WriteLine(tempstr);
                }
            }
            catch (Exception e)
            {
                // After logging, the method returns false; the finally block still flushes and
                // closes the file, so the lines written so far stay in it.
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                records.Flush();
                records.Close();
            }
            return true;
        }


        public static bool ExportText2(bool hasTitle, string filename, DataTable dtData, string speratestr)
        {
            System.IO.StreamWriter records = new System.IO.StreamWriter(filename, false);
            try
            {
                // Five columns: Counter comes from Bill, Quantity from Amount, Date from OPtime
                // and Cost from Price.
                string[] Titlestr = { "Counter", "Barcode", "Quantity", "Date", "Cost" };   //标题

                int[] widthstr = { 10, 30, 13, 8, 20 };   //宽度

                string temp = string.Empty;
                string tempstr;
                double dTemp;

                int i = 0;
                if (hasTitle)
                {
                    tempstr = string.Empty;
                    for (i = 0; i < Titlestr.Length; i++)
                    {
                        temp = Titlestr[i];
                        tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                        if (i < Titlestr.Length - 1)
                        {
                            tempstr += speratestr;
                        }
                    }
                    records.WriteLine(tempstr);

                }
                foreach (DataRow row in dtData.Rows)
                { //循环数据
                    tempstr = string.Empty;

                    i = 0;
                    temp = row["Bill"].ToString();
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    temp = row["Barcode"].ToString();
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    // Quantity is written with no decimals, so an amount of 2.6 becomes "3".
                    temp = row["Amount"].ToString();
                    try
                    {
                        dTemp = double.Parse(temp);
                    }
                    catch
                    {
                        dTemp = 0;
                    }
                    temp = dTemp.ToString("f0");
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    // Keeps the first 10 characters and removes hyphens, so a value shaped like
                    // yyyy-MM-dd hh:mm:ss becomes yyyyMMdd, which fits the width of 8. Text in any
                    // other shape is cut and written as it is.
                    temp = row["OPtime"].ToString();
                    if (temp.Length > 10) temp = temp.Substring(0, 10);
                    temp = temp.Replace("-", "");
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    temp = row["Price"].ToString();
                    try
                    {
                        dTemp = double.Parse(temp);
                    }
                    catch
                    {
                        dTemp = 0;
                    }
                    temp = dTemp.ToString("f2");
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    // Cost is the last column, so no separator follows it.
                    i++;
                    


                    records.WriteLine(tempstr);
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                records.Flush();
                records.Close();
            }
            return true;
        }


        public static bool ExportText3(bool hasTitle, string filename, DataTable dtData, string speratestr)
        {
            System.IO.StreamWriter records = new System.IO.StreamWriter(filename, false);
            try
            {
                // The first header reads Code instead of CardID only when the separator is a
                // comma; the data in that column is Bill either way.
                string[] Titlestr = { "CardID", "Barcode", "Quantity", "Documentdate" };   //标题
                if (speratestr.Equals(","))
                {
                    Titlestr[0]="Code";
                }
                int[] widthstr = { 20, 20, 11, 12 };   //宽度

                string temp = string.Empty;
                string tempstr;
                double dTemp;

                int i = 0;
                if (hasTitle)
                {
                    tempstr = string.Empty;
                    for (i = 0; i < Titlestr.Length; i++)
                    {
                        temp = Titlestr[i];
                        tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                        if (i < Titlestr.Length - 1)
                        {
                            tempstr += speratestr;
                        }
                    }
                    records.WriteLine(tempstr);

                }
                foreach (DataRow row in dtData.Rows)
                { //循环数据
                    tempstr = string.Empty;

                    i = 0;
                    temp = row["Bill"].ToString();
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    temp = row["Barcode"].ToString();
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    temp = row["Amount"].ToString();
                    try
                    {
                        dTemp = double.Parse(temp);
                    }
                    catch
                    {
                        dTemp = 0;
                    }
                    // The amount is rounded to a whole number in the same way as in ExportText2.
                    temp = dTemp.ToString("f0");
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    temp = row["OPtime"].ToString();
                    if (temp.Length > 10) temp = temp.Substring(0, 10);
                    temp = temp.Replace("-", "");
                    // The date is the last column here, so no separator is added after it.
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    i++;



                    records.WriteLine(tempstr);
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                records.Flush();
                records.Close();
            }
            return true;
        }


        public static bool ExportText4(bool hasTitle, string filename, DataTable dtData, string speratestr)
        {
            System.IO.StreamWriter records = new System.IO.StreamWriter(filename, false);
            try
            {
                // Only three columns: Barcode, Price with two decimals, and Qty from Amount with
                // no decimals.
                string[] Titlestr = { "Barcode", "Price", "Qty" };   //标题

                int[] widthstr = { 20, 10, 10 };   //宽度
                // With a space separator the Qty column is widened from 10 to 11; the header uses
                // the widened width too.
                if (speratestr.Equals(" "))
                {
                    widthstr[2] = 11;
                }
                string temp = string.Empty;
                string tempstr;
                double dTemp;

                int i = 0;
                if (hasTitle)
                {
                    tempstr = string.Empty;
                    for (i = 0; i < Titlestr.Length; i++)
                    {
                        temp = Titlestr[i];
                        tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                        if (i < Titlestr.Length - 1)
                        {
                            tempstr += speratestr;
                        }
                    }
                    records.WriteLine(tempstr);

                }
                foreach (DataRow row in dtData.Rows)
                { //循环数据
                    tempstr = string.Empty;

                    i = 0;
                    temp = row["Barcode"].ToString();
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    temp = row["Price"].ToString();
                    try
                    {
                        dTemp = double.Parse(temp);
                    }
                    catch
                    {
                        dTemp = 0;
                    }
                    temp = dTemp.ToString("f2");
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    tempstr += speratestr;
                    i++;

                    temp = row["Amount"].ToString();
                    try
                    {
                        dTemp = double.Parse(temp);
                    }
                    catch
                    {
                        dTemp = 0;
                    }
                    // Qty is the last column, so the line ends without a separator.
                    temp = dTemp.ToString("f0");
                    tempstr += ClsBitDataControl.FillString(temp, widthstr[i]);
                    i++;
                    records.WriteLine(tempstr);
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                records.Flush();
                records.Close();
            }
            return true;
        }
    }
}
