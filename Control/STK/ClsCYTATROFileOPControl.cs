/*
 * Writes the rows of a DataTable to a comma-separated text file in one of three fixed column
 * layouts. Each layout starts with a fixed header line and then writes one line per row. Each
 * method opens the file for overwrite in the system default encoding and joins the chosen columns'
 * ToString values with commas. It returns true on success. An exception while writing is logged
 * and gives false, and the writer is flushed and closed either way.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Control.STK
{
    public class ClsCYTATROFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// Writes Bill, SelfID, Barcode and OPTime for each row, in that order. A row without one
        /// of these columns makes the DataRow indexer throw ArgumentException inside the try, so
        /// the method logs it and returns false. The lines written before that stay in the file.
        /// </summary>
        public bool ExportText(string filename, DataTable dtData)
        {
            Encoding temp = Encoding.Default;
            // The writer is created before the try, so an unusable path or a locked file throws to
            // the caller instead of returning false. The false argument truncates any existing
            // file.
            StreamWriter sw = new StreamWriter(filename, false, temp);
            try
            {
                string ss = string.Empty;
                string ls = "µ¥ºÅ,ÌõÂë,ID,µ¼ÈëÊ±¼ä";
                sw.WriteLine(ls);
                int cc = 0;
                foreach (DataRow dRow in dtData.Rows)
                {
                    ls = string.Empty;
                    cc = 0;
                    ss = dRow["Bill"].ToString();
                    ls = ss;
                    cc++;
                    ss = dRow["SelfID"].ToString();
                    ls += "," + ss;
                    cc++;
                    ss = dRow["Barcode"].ToString();
                    ls += "," + ss;
                    cc++;
                    ss = dRow["OPTime"].ToString();
                    ls += "," + ss;
                    cc++;
                    sw.WriteLine(ls);
                }
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Runs after the return in the catch as well, so a partly written file is still
                // flushed and closed.
                sw.Flush();
                sw.Close();
            }
            return true;
        }

        /// <summary>
        /// Same pattern as ExportText, with SelfID, goodsname and OPTime per row.
        /// </summary>
        public bool ExportText3(string filename, DataTable dtData)
        {
            Encoding temp = Encoding.Default;
            StreamWriter sw = new StreamWriter(filename, false, temp);
            try
            {
                string ss = string.Empty;
                string ls = "ID,Æ·Ãû,É¨ÃèÊ±¼ä";
                sw.WriteLine(ls);
                int cc = 0;
                foreach (DataRow dRow in dtData.Rows)
                {
                    ls = string.Empty;
                    cc = 0;
                    ss = dRow["SelfID"].ToString();
                    ls = ss;
                    cc++;
                    ss = dRow["goodsname"].ToString();
                    ls += "," + ss;
                    cc++;
                    ss = dRow["OPTime"].ToString();
                    ls += "," + ss;
                    cc++;
                    sw.WriteLine(ls);
                }
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }
            return true;
        }

        /// <summary>
        /// Same pattern as ExportText, with SelfID and qty per row.
        /// </summary>
        public bool ExportText2(string filename, DataTable dtData)
        {
            Encoding temp = Encoding.Default;
            StreamWriter sw = new StreamWriter(filename, false, temp);
            try
            {
                string ss = string.Empty;
                string ls = "ÌõÂë,ÊýÁ¿";
                sw.WriteLine(ls);
                int cc = 0;
                foreach (DataRow dRow in dtData.Rows)
                {
                    ls = string.Empty;
                    cc = 0;
                    ss = dRow["SelfID"].ToString();
                    ls = ss;
                    cc++;
                    ss = dRow["qty"].ToString();
                    ls += "," + ss;
                    cc++;
                    sw.WriteLine(ls);
                }
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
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
