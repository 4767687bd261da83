/*
 * Writes the rows of a DataTable to a text file with no header line, one line per row: the bill
 * and batch values joined together, a tab, the barcode, a space, and the constant 9. If a row
 * fails, the error is logged and the method returns false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using BRATENO.Properties;
using Boundary.BRATANIA;

using Control.STK;

using NPOI.XSSF.UserModel;
using Boundary.BRATANIA.File;

using DBAccess.EAI;


namespace Control.STK
{
    /// <summary>
    /// FK文件操作
    /// </summary>
    public class ClsFKFileOPControl
    {
        //文本格式，无标题
        //S:BB012201506160001 10302541652 9
        public static bool ExportText(string filename, DataTable dtData)
        {            
            // The false argument overwrites any existing file. The writer is opened before the
            // try, so a failure to open the file reaches the caller instead of being logged.
            StreamWriter sw = new StreamWriter(filename, false); // 写文件 ，不追加写入
            try
            {
                string sValue = string.Empty; //取条码内容
                string sLine = string.Empty; //每行记录
                foreach (DataRow myRow in dtData.Rows)
                {
                    sLine = string.Empty;
                    int nFileColumnCount = 0;
                    // Bill and batch are joined with no separator, so bill "BB01" and batch "2201"
                    // give "BB012201".
                    sValue = myRow["bill"].ToString() + myRow["batch"].ToString();
                    sLine += sValue + "\t" ;
                    nFileColumnCount++;
                    sValue = myRow["barcode"].ToString();

                    sLine += sValue + " ";
                    nFileColumnCount++;
                    sValue = "9";
                    sLine += sValue;

                    sw.WriteLine(sLine);
                }

            }
            catch (Exception errmsg)
            {
                ClsFormInfo.LogError(errmsg);
                return false;

            }
            finally
            {
                // The finally block runs after the catch has already chosen false, so lines
                // written before a failing row stay in the file.
                sw.Flush();
                sw.Close();
            }

            return true;
        }
    }
}
