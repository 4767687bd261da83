using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// ELVANOR001 文件操作（服装商品资料）
    /// </summary>
    public class ClsELVANOR001FileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导入商品资料（文本）
        /// One goods per line, fields separated by commas (or tabs), in the system code page:
        /// 0 barcode, 1 style number (款号, cgoodsID), 2 name, 3 colour (cspec), 4 size (cunits),
        /// 5 quantity, 6 sale price. The apparel goods file (ClsFZFileOPControl) reads colour and
        /// size from cspec and cunits. Empty lines and lines without a barcode are skipped.
        /// Returns false when the file cannot be read or a line is not saved; the lines before
        /// it stay in GOODS.
        /// </summary>
        /// <param name="filename">文件</param>
        /// <param name="hastitle">第一行是否为标题行</param>
        public bool ImportText(string filename, bool hastitle)
        {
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
                    string[] values = strLine.Split(new char[] { ',', '\t' });
                    string strBarcode = getValue(values, 0);
                    if (strBarcode.Length > 0)
                    {
                        if (ClsGlobal.objTempDataConnect.DataExecute(strSql, getValue(values, 1), strBarcode,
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
