using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// ZMSOFT 文件操作
    /// </summary>
    public class ClsZMFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 商品文本每行至少应有的字段数（条码、编码、品名）
        /// </summary>
        private const int MINFIELDS = 3;

        /// <summary>
        /// 导入商品资料（文本）
        /// One goods per line in the system code page, fields separated by the GOODSIN separator
        /// (comma when it is fixed-width or line-based): 0 barcode, 1 goods ID, 2 name, 3 spec,
        /// 4 unit, 5 quantity, 6 sale price. A goods ID left empty takes the barcode. Empty lines
        /// are skipped. A line with fewer than three fields means the file is not in this format:
        /// the import stops there and returns false (the caller then reports the format error);
        /// the lines before it stay in GOODS. False also when the file cannot be read or a line
        /// is not saved.
        /// </summary>
        /// <param name="filename">文件</param>
        /// <param name="hastitle">第一行是否为标题行（GOODSIN HASTITLE）</param>
        public bool ImportText(string filename, bool hastitle)
        {
            char separator = objFileFormatControl.getSeparator(objFileFormatControl.getFileFormatValue("GOODSIN", ClsFileFormatControl.SEPARATER));
            if (separator == ClsFileFormatControl.SEPARATERFASTENChar || separator == '\r')
            {
                separator = ',';
            }

            StreamReader sr = null;
            string strSql = "Insert into Goods (cID,cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,finprice,foutprice_1,foutprice_2,cremark) "
                + "values ('',?,?,?,?,?,?,0,?,0,'')";
            int nError = 0;
            int nLine = 0;
            try
            {
                sr = new StreamReader(filename, Encoding.Default);
                string strLine = sr.ReadLine();
                if (hastitle && strLine != null)
                {
                    strLine = sr.ReadLine();
                }
                while (strLine != null)
                {
                    if (nLine % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    nLine++;
                    if (strLine.Trim().Length > 0)
                    {
                        string[] values = strLine.Split(separator);
                        if (values.Length < MINFIELDS || getValue(values, 0).Length == 0)
                        {
                            ClsFormInfo.LogInfo(filename + " " + nLine + ": " + strLine);
                            return false;
                        }
                        string strBarcode = getValue(values, 0);
                        string strID = getValue(values, 1);
                        if (strID.Length == 0)
                        {
                            strID = strBarcode;
                        }
                        if (ClsGlobal.objTempDataConnect.DataExecute(strSql, strID, strBarcode,
                            getValue(values, 2), getValue(values, 3), getValue(values, 4),
                            ClsNPOIControl.GetNumber(getValue(values, 5)), ClsNPOIControl.GetNumber(getValue(values, 6))) < 0)
                        {
                            nError++;
                        }
                    }
                    strLine = sr.ReadLine();
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(filename);
                return false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return nError == 0;
        }

        /// <summary>
        /// 取字段；不存在时为空
        /// </summary>
        private static string getValue(string[] values, int index)
        {
            return index < values.Length ? values[index].Trim() : string.Empty;
        }
    }
}
