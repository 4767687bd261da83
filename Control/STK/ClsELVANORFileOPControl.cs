using System;
using System.Data;
using System.IO;
using System.Text;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// ELVANOR 文件操作（LYBYGFZ 上传后导出）
    /// </summary>
    public class ClsELVANORFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导出文件名（在 ssFileSaveDir 中）
        /// </summary>
        public static string FILEDATA = "data.txt";

        /// <summary>
        /// 导出本次上传的数据
        /// The caller empties ScanInfo before the upload, so ScanInfo holds exactly this upload.
        /// It is written to ssFileSaveDir\data.txt, one line per barcode with the summed
        /// quantity ("barcode,quantity") in the system code page, replacing the earlier file.
        /// An empty upload leaves the earlier file. Returns false when the data cannot be read or
        /// the file cannot be written.
        /// </summary>
        public bool ExportFile()
        {
            string strSql = "select cBarcode as Barcode, sum(nAmount) as Amount from ScanInfo group by cBarcode order by cBarcode";
            DataTable dtData = ClsGlobal.objTempDataConnect.DataQuery(strSql);
            if (dtData == null)
            {
                return false;
            }
            if (dtData.Rows.Count == 0)
            {
                return true;
            }

            StreamWriter sw = null;
            try
            {
                if (!Directory.Exists(ClsGlobal.ssFileSaveDir))
                {
                    Directory.CreateDirectory(ClsGlobal.ssFileSaveDir);
                }
                sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + FILEDATA, false, Encoding.Default);
                foreach (DataRow dr in dtData.Rows)
                {
                    sw.WriteLine(dr["Barcode"].ToString() + "," + Convert.ToString(dr["Amount"], System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(ClsGlobal.ssFileSaveDir + "\\" + FILEDATA);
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
