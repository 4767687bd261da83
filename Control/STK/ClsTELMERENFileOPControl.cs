/*
 * Exports scan rows to a text file and uses the bUseFlag column to track what has been exported.
 * ExportFile first deletes rows flagged 'Y' from the previous export, then writes the remaining
 * rows in detail form through ExportText, and only after a successful write flags 'N' rows as 'Y'.
 * The next call then deletes those flagged rows. Because of this, each row is written in one
 * successful export and removed at the start of the next one.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;


namespace Control.STK
{
    public class ClsTELMERENFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导出文档.
        /// </summary>
        /// <returns>布尔.</returns>
        public bool ExportFile()
        {
            // Deleting first removes the rows marked by the previous successful export. If this
            // export fails, the 'N' flags stay in place, those rows are not deleted next time, and
            // they are written again.
            deleteQueryData();

            DataTable dtResult = GetQueryData(1, "*");

            if (ExportText("data.txt", dtResult))
            {
                UpdateQueryData();
            }

            // Returns true even when ExportText reported failure, so the return value does not
            // show whether the file was written.
            return true;
        }

        public bool UpdateQueryData()
        {

            // Only 'N' rows change; a row whose flag is some other value is exported on every call
            // and is never flagged or deleted.
            string strSql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";

            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        public bool deleteQueryData()
        {
            string strSql = "delete from  ScanInfo where bUseFlag='Y' ";

            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        public DataTable GetQueryData(int statisticType, string struseflag)
        {
            string strSql = "select * from ScanInfo  where 1=1 ";
   
            if (!struseflag.Equals("*"))
            {
                strSql = strSql + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }

            // statisticType 1 returns detail rows ordered by ID. Any other value returns one row
            // per barcode with the summed amount and the average price, both rounded to two
            // decimals.
            if (statisticType == 1)
            {
                strSql = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + strSql + ") a  ";
                strSql += "  order by ID ";
            }
            else
            {
                strSql = " select cBarcode as  Barcode,round(sum(nAmount),2) as Amount ,round(avg(nPrice),2) AS Price from ( " + strSql + ") a group by cBarcode ";
                strSql += "  order by cBarcode ";

            }

            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

      

        /// <summary>
        /// 导出文本.
        /// </summary>
        /// <param name="filename">导出文件存放名称.</param>
        /// <param name="dtData">数据集合.</param>
        /// <returns>布尔。</returns>
        public bool ExportText(string filename, DataTable dtData)
        {

            // The output file is written at the root of drive D.
            string strPath = "D:\\" + filename;
            if (File.Exists(filename))
            {
                try
                {
                    if (File.Exists(filename))
                        File.Delete(filename);
                }
                catch (System.Exception exc)
                {
                    ClsFormInfo.LogError(exc);
                    return false;
                }
            }

            // append is false, so an existing file at strPath is truncated and replaced.
            StreamWriter sw = new StreamWriter(strPath, false);


            try
            {

                string strValue = string.Empty;

                string strLine;
                int columNum = 0;

                // Each row becomes one line of bill, barcode and amount separated by single
                // spaces. The "bill" lookup finds the "Bill" alias because DataTable falls back to
                // a case-insensitive column match.
                foreach (DataRow curRow in dtData.Rows)
                {
                    strLine = string.Empty;
                    columNum = 0;

                    strValue = curRow["bill"].ToString();
                    strLine = strValue + " ";
                    columNum++;

                    strValue = curRow["Barcode"].ToString();
                    strLine = strLine + strValue + " ";
                    columNum++;

                    strValue = curRow["Amount"].ToString();
                    strLine = strLine + strValue;
                    columNum++;

                    sw.WriteLine(strLine);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // The writer is flushed and closed even when a row throws, so the lines written
                // before the failure stay in the file while the method returns false.
                sw.Flush();
                sw.Close();
            }

            

            return true;
        }
    }
}
