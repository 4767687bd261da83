/*
 * Exports pending ScanInfo rows to per-bill text files for the receiving and shipping types.
 * ExportFile first deletes rows marked bUseFlag 'Y' by the previous run. It then reads each origin
 * type 0 to 4 as per-scan rows still 'N', sorts them by bill, writes types 1 and 2 with
 * ExportTextEX, and marks the type's pending rows 'Y'. Rows of types 0, 3 and 4 are marked 'Y'
 * without being written.
 */
using System;
using System.IO;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    public class ClsLANDANIXFileOPControl : ClsFileOPControl
    {
        public bool ExportFile()
        {
            deleteQueryData();
            for (int i = 0; i <= 4; i++)
            {
                DataTable dtdata = GetQueryData(1, i, "N", string.Empty);
                if (dtdata != null && dtdata.Rows.Count > 0)
                {
                    // GetQueryData orders per-scan rows by ID only, so the table is re-sorted by
                    // bill and then ID to keep each bill's rows together for ExportTextEX. For
                    // example, IDs 1 (B2), 2 (B1) and 3 (B2) become 2, 1, 3.
                    dtdata.DefaultView.Sort = "Bill ASC, FID ASC";
                    dtdata = dtdata.DefaultView.ToTable();
                    switch (i)
                    {
                        case 1:
                            // On a failed write, continue skips UpdateQueryData, which leaves the
                            // rows at 'N' for the next run.
                            if (!ExportTextEX(i, dtdata))
                                continue;
                            break;
                        case 2:
                            if (!ExportTextEX(i, dtdata))
                                continue;
                            break;
                    }

                    // Also reached for types 0, 3 and 4, since the switch has no case for them.
                    UpdateQueryData(i);

                }
            }
            return true;
        }

        /// <summary>
        /// Marks every 'N' row of the type, including any added after GetQueryData read; a negative
        /// type marks all pending rows.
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

        public bool deleteQueryData()
        {
            string sqlCommand = "delete from  ScanInfo where bUseFlag='Y' ";


            ClsGlobal.objTempDataConnect.DataExecute(sqlCommand);
            return true;
        }



        /// <summary>
        /// struseflag "*" drops the flag filter, and a negative orginType drops the type filter.
        /// Statistic type 1 gives per-scan rows ordered by ID; any other value gives per-bill
        /// barcode totals ordered by bill.
        /// </summary>
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag, string filename)
        {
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
                sqlCommand = sqlCommand + "  order by ID ";
            }
            else
            {
                sqlCommand = @" select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + sqlCommand + ") a group by nType,nOrginType,cBarcode,cBill ";
                sqlCommand = sqlCommand + "  order by cBill,nType,nOrginType,cBarcode ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(sqlCommand);
        }


        public bool ExportTextEX(int i, DataTable dtData)
        {

            string typename = string.Empty;

            int index = 0;
            // Type 1 files start with SH and type 2 files with FH; other types get no prefix.
            switch (i)
            {
                case 1:
                    typename = "SH";
                    break;
                case 2:
                    typename = "FH";
                    break;
            }



            string billcode = string.Empty;
            foreach (DataRow dr in dtData.Rows)
            {
                billcode = dr["Bill"].ToString();
                break;
            }
            index = 0;
            // The writer is created before the try, so a failure to open the file reaches the
            // caller as an exception. An existing file of the same name is overwritten.
            StreamWriter sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + typename + billcode + ".txt", false);
            {

                try
                {

                    string strValue = string.Empty;
                    string filedValue = string.Empty;
                    index = 0;

                    foreach (DataRow dr in dtData.Rows)
                    {
                        filedValue = string.Empty;
                        index = 0;
                        // Each change of bill closes the current file and starts a new one named
                        // typename plus bill plus ".txt", which is why rows must be grouped by
                        // bill.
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
                        // Each line holds only the barcode, so a barcode scanned three times
                        // appears on three lines.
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
            }




            return true;

        }
    }
}
