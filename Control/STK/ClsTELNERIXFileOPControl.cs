/*
 * Exports pending ScanInfo rows as one comma-separated file of per-barcode totals. ExportFile
 * deletes rows marked bUseFlag 'Y' by the previous run and reads the 'N' rows grouped by barcode.
 * It writes them to data.txt in ClsGlobal.ssFileSaveDir and then marks all pending rows 'Y'. If
 * writing fails, it returns false and the rows stay 'N'.
 */
using System;
using System.IO;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;


namespace Control.STK
{
    public class ClsTELNERIXFileOPControl : ClsFileOPControl
    {
        public bool ExportFile()
        {
            deleteQueryData();
                // Statistic type 2 selects the grouped form, which is the shape that has the Price
                // column ExportText reads.
                DataTable dtdata = GetQueryData(2, "N");
                if (!ExportText("data.txt", dtdata))
                {
                    return false;
                }
                // Runs even when no rows were pending; in that case data.txt is written empty.
                UpdateQueryData();
            return true;
        }

        public bool UpdateQueryData()
        {
            // Marks every pending row of every type, including any added after GetQueryData read.
            string sqlCommand = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
 
            ClsGlobal.objTempDataConnect.DataExecute(sqlCommand);
            return true;
        }

        public bool deleteQueryData()
        {
            string sqlCommand = "delete from  ScanInfo where bUseFlag='Y' ";


            ClsGlobal.objTempDataConnect.DataExecute(sqlCommand);
            return true;
        }

        public DataTable GetQueryData(int statisticType,  string struseflag)
        {
            string sqlCommand = "select * from ScanInfo  where 1=1 ";
           
            if (!struseflag.Equals("*"))
            {
                sqlCommand = sqlCommand + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (statisticType == 1)
            {
                sqlCommand = @" select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + sqlCommand + ") a  ";
                sqlCommand = sqlCommand + "  order by ID ";
            }
            else
            {
                // The totals cover all origin types together: amount is summed and price averaged
                // per barcode, both rounded to two places. For example, two scans of one barcode
                // with amounts 1.5 and 2 at prices 2 and 3 give Amount 3.5 and Price 2.5.
                sqlCommand = @" select cBarcode as  Barcode,round(sum(nAmount),2) as Amount ,round(avg(nPrice),2) AS Price from ( " + sqlCommand + ") a group by cBarcode ";
                sqlCommand = sqlCommand + "  order by cBarcode ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(sqlCommand);
        }


        public bool ExportText(string filename, DataTable dtData)
        {
            
            // The writer is opened outside the try, so a failure to create the file throws to the
            // caller rather than returning false. Append false replaces the previous data.txt.
            StreamWriter sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + filename, false);
            
                
                try
                {
                                       
                    string strValue =string.Empty;
                    string filedValue = string.Empty;
                    int index = 0;
                    
                    foreach (DataRow dr in dtData.Rows)
                    {
                        filedValue =string.Empty;
                        index = 0;

                        strValue = dr["Barcode"].ToString();
                        // Each line has the form "barcode,amount,price".
                        filedValue = filedValue + strValue + ",";
                        index++;
                        strValue = dr["Amount"].ToString();
                        filedValue = filedValue + strValue + ",";
                        index++;
                        strValue = dr["Price"].ToString();
                        filedValue = filedValue + strValue;
                        index++;
                        sw.WriteLine(filedValue);
                    }
                }
                catch (Exception objError)
                {
                    ClsFormInfo.LogError(objError);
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
