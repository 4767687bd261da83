using System;
using System.Data;
using System.IO;
using System.Text;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// WELROREL 文件操作（USB 上传后导出文本）
    /// </summary>
    public class ClsWELRORELFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导出文本
        /// The caller empties ScanInfo before the upload, so the file holds this upload: one line
        /// per bill and barcode with the summed quantity, "bill,barcode,quantity", in scan-type,
        /// bill and barcode order, in the system code page. An existing file is replaced.
        /// Returns false when the data cannot be read or the file cannot be written.
        /// </summary>
        /// <param name="filename">导出文件</param>
        public static bool ExportText(string filename)
        {
            string strSql = "select nOrginType as OrginType, cBill as Bill, cBarcode as Barcode, sum(nAmount) as Amount from ScanInfo "
                + " group by nOrginType, cBill, cBarcode order by nOrginType, cBill, cBarcode";
            DataTable dtData = ClsGlobal.objTempDataConnect.DataQuery(strSql);
            if (dtData == null)
            {
                return false;
            }

            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(filename, false, Encoding.Default);
                foreach (DataRow dr in dtData.Rows)
                {
                    sw.WriteLine(dr["Bill"].ToString().Trim() + "," + dr["Barcode"].ToString().Trim() + "," + Convert.ToString(dr["Amount"], System.Globalization.CultureInfo.InvariantCulture));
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
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }
            return true;
        }
    }
}
