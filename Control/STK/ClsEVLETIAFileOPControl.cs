/*
 * Exports pending scans from the ScanInfo table into per-bill text files, with one pass for each
 * origin type 0 to 4. ExportFile first deletes rows marked bUseFlag 'Y' by the previous run. For
 * each type it then loads the rows still 'N' through GetQueryData, writes them with ExportTextEX
 * and, if writing succeeded, marks that type's pending rows 'Y'. A row therefore moves from 'N' to
 * 'Y' in one run and is removed at the start of the next.
 */
using System;
using System.IO;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    public class ClsEVLETIAFileOPControl : ClsFileOPControl
    {
        public bool ExportFile()
        {
            // Because the delete runs first, rows exported in the previous call are dropped only
            // once a new export begins.
            deleteQueryData();
            for (int i = 0; i <= 4; i++)
            {
                string filename = string.Empty;
                // When ClsGlobal.defaultStatisticalType is 0 this asks for per-scan rows
                // (statistic type 1); other values give grouped totals. Both shapes carry the
                // Bill, Barcode and Amount columns that ExportTextEX reads.
                DataTable dtdata = GetQueryData(ClsGlobal.defaultStatisticalType + 1, i, "N", filename);
                if (dtdata != null && dtdata.Rows.Count > 0)
                {
                    bool exported = true;
                    switch (i)
                    {
                        case 0:
                           exported = ExportTextEX(i, dtdata);
                            break;
                        case 1:
                            exported = ExportTextEX(i, dtdata);
                            break;
                        case 2:
                            exported = ExportTextEX(i, dtdata);
                            break;
                        case 3:
                            exported = ExportTextEX(i, dtdata);
                            break;
                        case 4:
                            exported = ExportTextEX(i, dtdata);
                            break;
                    }

                    // A failed write leaves the type's rows at 'N', so the next run picks them up
                    // again. ExportFile returns true whether or not a write failed.
                    if (exported)
                        UpdateQueryData(i);

                }
            }
            return true;
        }

        /// <summary>
        /// Marks every 'N' row of the given type, not only the rows just read; a negative type
        /// marks all pending rows. Always returns true.
        /// </summary>
        public bool UpdateQueryData(int orginType)
        {
            string sqlCommand = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";

            if (orginType >= 0)
            {
                sqlCommand = sqlCommand + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }




            ClsGlobal.objTempDataConnect.DataExecute(sqlCommand);
            return true;
        }

        /// <summary>
        /// Removes every row already marked as exported, of every type.
        /// </summary>
        public bool deleteQueryData()
        {
            string sqlCommand = "delete from  ScanInfo where bUseFlag='Y' ";


            ClsGlobal.objTempDataConnect.DataExecute(sqlCommand);
            return true;
        }



        /// <summary>
        /// struseflag "*" turns off the flag filter, and a negative orginType turns off the type
        /// filter. The grouped form orders by cBill first, so each bill's rows are contiguous. The
        /// per-scan form is ordered by cBill, then ID.
        /// </summary>
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag, string filename)
        {
            // The filters are added to the base select first, and that select is then wrapped as
            // subquery a. The grouping and column aliases therefore apply only to the filtered
            // rows.
            string sqlCommand = "select * from ScanInfo  where 1=1 ";
            if (orginType >= 0)
            {
                sqlCommand = sqlCommand + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            if (!struseflag.Equals("*"))
            {
                sqlCommand = sqlCommand + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }

            if (statisticType == 1)
            {
                sqlCommand = @" select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + sqlCommand + ") a  ";
                sqlCommand = sqlCommand + "  order by cBill,ID ";
            }
            else
            {
                // The grouped form gives one row per bill, type, origin and barcode, with nAmount
                // summed and the highest ID as FID. For example, two scans of one barcode in one
                // bill with amounts 3 and 2 give a single row with Amount 5.
                sqlCommand = @" select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + sqlCommand + ") a group by nType,nOrginType,cBarcode,cBill ";
                sqlCommand = sqlCommand + "  order by cBill,nType,nOrginType,cBarcode ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(sqlCommand);
        }


        public bool ExportTextEX(int i, DataTable dtData)
        {

            string typename = string.Empty;

            int index = 0;
            // Prefixes for types 0 to 4; any other type leaves the prefix empty.
            switch (i)
            {
                case 0:
                    typename = "SH";
                    break;
                case 1:
                    typename = "TH";
                    break;
                case 2:
                    typename = "PS";
                    break;
                case 3:
                    typename = "PD";
                    break;
                case 4:
                    typename = "PF";
                    break;
            }



            string billcode = string.Empty;
            // The first row's bill names the first file. With no rows, the file name is just the
            // prefix plus ".txt" and an empty file is created.
            foreach (DataRow dr in dtData.Rows)
            {
                billcode = dr["Bill"].ToString();
                break;
            }
            index = 0;
            // The writer is opened before the try, so a failure to create the file, such as a
            // missing directory, reaches the caller as an exception rather than a false result.
            // Append false overwrites any earlier file of the same name.
            StreamWriter sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + typename + billcode + ".txt", false);
            {

                try
                {
                    
                    string strValue = string.Empty;
                    string filedValue = string.Empty;
                    index = 0;
                    
                    foreach (DataRow dr in dtData.Rows)
                    {
                        filedValue =string.Empty;
                        index = 0;
                        // Rows must arrive grouped by bill, because each change of bill closes the
                        // current file and opens a new one; a bill seen again later would reopen
                        // and overwrite its file. For example, rows B1, B1, B2 under type 0 give
                        // SHB1.txt with two lines and SHB2.txt with one.
                        if (billcode != dr["Bill"].ToString())
                        {
                            sw.Flush();
                            sw.Close();
                            billcode = dr["Bill"].ToString();
                            index = 0;
                            sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + typename + billcode + ".txt", false);
                        }

                        strValue = dr["Bill"].ToString();
                        index++;
                        strValue = dr["Barcode"].ToString();
                        // Each line has the form "barcode,amount".
                        filedValue = filedValue + strValue + ",";
                        index++;
                        strValue = dr["Amount"].ToString();
                        try
                        {
                            double.Parse(strValue);
                        }
                        catch
                        {
                            
                        }
                        filedValue = filedValue + strValue;
                        index++;

                        sw.WriteLine(filedValue);
                    }
                }
                catch (Exception objError)
                {
                    // Lines written before the error remain in the files, which are flushed and
                    // closed in finally.
                    ClsFormInfo.LogError(objError);
                    return false;
                }
                finally
                {
                    sw.Flush();
                    sw.Close();
                }
            }




            return true;

        }
    }
}
