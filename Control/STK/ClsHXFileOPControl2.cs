/*
 * Exports ScanInfo scan records that are still flagged N into comma-separated text files with
 * fixed names, one file per origin type, and then flags those records so they are not picked up
 * again. ExpoftTXT drives the cycle. For each type it calls GetQueryData for grouped rows, passes
 * the table to that type's writer and, only after a successful write, calls UpdateQueryData to set
 * the flag to Y. GetQueryData and UpdateQueryData build the same origin-type filter, and the
 * writers read the column aliases that GetQueryData assigns. Files go to ClsGlobal.ssFileSaveDir
 * and are overwritten on each run.
 */
using System.Data;
using System.IO;
using Boundary.BRATANIA;
using Boundary.SCM;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// Declares no fields of its own. Every method works through the ClsGlobal connection and save
    /// directory.
    /// </summary>
    public class ClsHXFileOPControl2 : ClsFileOPControl
    {
        /// <summary>
        /// Always returns true. A type whose export returns false is not marked, and an exception
        /// from opening a file or from the database leaves the method before that type's records
        /// are marked, so they are exported again next time.
        /// </summary>
        public bool ExpoftTXT()
        {
            // Types run in order 1 to 8. Passes 2 and 8 both take nOrginType 2 records, split on
            // cBill the same way in GetQueryData and UpdateQueryData.
            for (int i = 1; i <= 8; i++)
            {
                // Statistic type 2 selects the grouped form of the query, and flag N limits it to
                // records not yet exported. A null table is treated the same as an empty one.
                DataTable dataQueryTable = GetQueryData(2, i, "N");
                bool bExported = true;
                // Skipping here also skips UpdateQueryData, since there were no N records for this
                // filter. The writer is never opened, so the previous run's file for this type
                // stays untouched rather than being replaced by an empty one.
                if (dataQueryTable == null || dataQueryTable.Rows.Count == 0) continue;
                switch (i)
                {
                    case 1:
                        bExported = ExportTXTZpF("zpf.txt", dataQueryTable);
                        break;
                    case 2:
                        // Bill is max(cBill) over each group, so a group that holds rows with
                        // several bills shows only the largest one.
                        bExported = ExportTXTPDDATA("pddata.txt", dataQueryTable);
                        break;
                    case 3:
                        // Types 3, 4 and 7 share ExportTXTpf and differ only in file name, so
                        // their files have the same six-field layout.
                        bExported = ExportTXTpf("pfsalef.txt", dataQueryTable);
                        break;
                    case 4:
                        bExported = ExportTXTpf("pfreturn.txt", dataQueryTable);
                        break;
                    case 5:
                        bExported = ExportTXTASKF("askf.txt", dataQueryTable);
                        break;
                    case 6:
                        bExported = ExportTXTAcceptF("acceptf.txt", dataQueryTable);
                        break;
                    case 7:
                        bExported = ExportTXTpf("returnf.txt", dataQueryTable);
                        break;
                    case 8:
                        // The pandian file gets only SelfID and the summed Amount, without the
                        // whole-number formatting the other files use.
                        bExported = ExportTXTPD("pandian.txt", dataQueryTable);
                        break;
                    case 0:
                        break;
                }
                // False means the writer caught an exception after the file was opened. The partly
                // written file stays on disk and the records stay N, so the next run writes the
                // whole file again.
                if (!bExported) continue;
                // Marking happens after the file is closed. If the process stops between the two
                // steps, the records are exported but still N, and they appear again in the next
                // run's file.
                UpdateQueryData(i);
            }
            return true;
        }

        /// <summary>
        /// Builds a SELECT over ScanInfo from three filters and returns the result of DataQuery on
        /// ClsGlobal.objTempDataConnect. The origin filter has three branches. A non-negative type
        /// other than 2 and 8 matches nOrginType directly. Type 8 means outbound rows whose cBill
        /// is a single space. Type 2 or any negative value means outbound rows with any other
        /// cBill.
        /// </summary>
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag)
        {
            string strSQL = "select * from ScanInfo "+ " where 1=1 ";
            // NULL compares as unknown in SQL, so nOrginType 2 rows whose cBill is NULL match
            // neither the 8 branch nor the 2 branch and are returned for neither pass.
            if (orginType >= 0 && orginType != 2&&orginType!=8)
            {
                strSQL = strSQL + " and " + "nOrginType = " + DBAccess.EAI.ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                strSQL += " and nOrginType = 2";//仅出库
                strSQL += " and cBill = ' '";
            }
            else
            {
                strSQL += " and nOrginType = 2";//出库
                strSQL += " and cBill not in (' ') ";//本次出库
            }
            // A flag of * drops the bUseFlag condition and returns records in any state. Any other
            // value is trimmed and matched exactly. A null flag throws NullReferenceException at
            // the Equals call.
            if (!struseflag.Equals("*"))
            {
                strSQL = strSQL + " and " + "bUseFlag = " + DBAccess.EAI.ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (statisticType == 1)
            {                
                // Statistic type 1 returns one row per record, ordered by ID. The filtered query
                // is wrapped as a derived table so the outer select can rename columns to the
                // aliases the writers read, such as Barcode, batch, Amount and MachineNo.
                strSQL = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + strSQL + ") a  ";
                strSQL += "  order by ID ";
            }
            else
            {
                // Records that agree on type, origin, self ID, barcode, channel, port, batch,
                // scanner, machine and exact price collapse into one row. That row has the summed
                // Amount, the largest ID as FID, and max() of the other columns. For example, IDs
                // 10 and 12 with amounts 3 and 5 become one row with FID 12 and Amount 8. Grouping
                // uses the unrounded nPrice, so prices 1.234 and 1.231 stay as two rows that both
                // show Price 1.23.
                strSQL = " select max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,sum(nAmount) as Amount,round(nPrice,2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime,nChannel as Channel,nPort as Port, max(cBill) as  Bill,max(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate,cMachineNo as MachineNo,max(cComrade) as Comrade,max(cOperator) as Operator,max(cStock) as Stock,max(cRemark1) as Remark1,max(cRemark2) as Remark2,max(cRemark3) as Remark3,max(cQbarcode) as Qbarcode,max(cgoodsname) as goodsname,max(cspec) as spec ,max(cunits) as units,max(nSumAmount) as SumAmount   from ( " + strSQL + ") a group by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch,cScanner,cMachineNo,nPrice ";
                // Sorting on the leading group keys keeps rows with the same type and self ID next
                // to each other in the export file.
                strSQL += "  order by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch ";
            }
            return DBAccess.EAI.ClsGlobal.objTempDataConnect.DataQuery(strSQL);
        }

        //更新数据。
        public bool UpdateQueryData(int orginType)
        {
            // Sets bUseFlag from N to Y for every record that matches the same origin filter as
            // GetQueryData, including the negative-type and NULL cBill behaviour. Changing the
            // branches in only one of the two methods would flag records that were never exported,
            // or export the same records on every run.
            string strSQL = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                strSQL = strSQL + " and " + "nOrginType = " + DBAccess.EAI.ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                strSQL += " and nOrginType = 2";//仅出库
                strSQL += " and cBill = ' '";
            }
            else
            {
                strSQL += " and nOrginType = 2";//出库
                strSQL += " and cBill not in (' ') ";//本次出库
            }
            // Any exception from DataExecute propagates to ExpoftTXT. The true result does not
            // report how many rows changed.
            DBAccess.EAI.ClsGlobal.objTempDataConnect.DataExecute(strSQL);
            return true;
        }


        /// <summary>
        /// Writes one line per row: MachineNo, SelfID, BarCode and Amount joined by commas, with no
        /// header and no quoting. BarCode differs in case from the Barcode alias. DataTable lookup
        /// by column name falls back to a case-insensitive match, so it resolves to the same
        /// column.
        /// </summary>
        public bool ExportTXTASKF(string filename, DataTable dtData)
        {
            // The writer is created before the try, so a missing directory or locked file throws
            // out of the method instead of returning false. Append false overwrites any earlier
            // file of that name.
            StreamWriter swTEST = new StreamWriter(DBAccess.EAI.ClsGlobal.ssFileSaveDir + @"\" + filename, false);
            try
            {
                string str = string.Empty;
                string strRecord;
                int j = 0;
                foreach (DataRow drReceipt in dtData.Rows)
                {
                    strRecord = string.Empty;
                    j = 0;
                    str = drReceipt["MachineNo"].ToString();
                    strRecord = str + ",";
                    j++;
                    str = drReceipt["SelfID"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;                    
                    str = drReceipt["BarCode"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    // Amount is the summed value as text. An empty value such as DBNull, or
                    // anything double.Parse rejects in the current culture, becomes 0. Format f0
                    // then rounds to a whole number, so 7.6 is written as 8.
                    str = drReceipt["Amount"].ToString();
                    double dAmount;
                    try
                    {
                        dAmount = double.Parse(str);
                    }
                    catch
                    {
                        dAmount = 0;
                    }
                    str = dAmount.ToString("f0");
                    strRecord += str;
                    j++;
                    swTEST.WriteLine(strRecord);                    
                }
                
            }
            catch (System.Exception ex)
            {
                // The lines written before the failure stay in the file, because finally still
                // flushes and closes it before false is returned.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                swTEST.Flush();
                swTEST.Close();
            }
            return true;
        }

        /// <summary>
        /// Writes MachineNo, batch, SelfID, Barcode, whole-number Amount and Price on each line.
        /// Price comes from round(nPrice,2) and is written in its default ToString form.
        /// </summary>
        public bool ExportTXTZpF(string filename, DataTable dtData)
        {
            StreamWriter swTEST = new StreamWriter(DBAccess.EAI.ClsGlobal.ssFileSaveDir + @"\" + filename, false);
            try
            {
                string str = string.Empty;
                string strRecord;
                int j = 0;
                foreach (DataRow drReceipt in dtData.Rows)
                {
                    strRecord = string.Empty;
                    j = 0;
                    str = drReceipt["MachineNo"].ToString();
                    strRecord = str + ",";
                    j++;
                    str = drReceipt["batch"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["SelfID"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Barcode"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    // Same amount rule as the other formatted writers: an unparseable value
                    // becomes 0, and the result has no decimals.
                    str = drReceipt["Amount"].ToString();
                    double dAmount;
                    try
                    {
                        dAmount = double.Parse(str);
                    }
                    catch
                    {
                        dAmount = 0;
                    }
                    str = dAmount.ToString("f0");
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Price"].ToString();
                    strRecord += str;
                    j++;
                    swTEST.WriteLine(strRecord);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                swTEST.Flush();
                swTEST.Close();
            }
            return true;
        }

        /// <summary>
        /// Serves three origin types, so any change to this layout changes pfsalef, pfreturn and
        /// returnf together.
        /// </summary>
        public bool ExportTXTpf(string filename, DataTable dtData)
        {
            StreamWriter swTEST = new StreamWriter(DBAccess.EAI.ClsGlobal.ssFileSaveDir + @"\" + filename, false);
            try
            {
                string str = string.Empty;
                string strRecord;
                int j = 0;
                foreach (DataRow drReceipt in dtData.Rows)
                {
                    strRecord = string.Empty;
                    j = 0;
                    str = drReceipt["MachineNo"].ToString();
                    strRecord = str + ",";
                    j++;
                    str = drReceipt["batch"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["SelfID"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Barcode"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Amount"].ToString();
                    double dAmount;
                    try
                    {
                        dAmount = double.Parse(str);
                    }
                    catch
                    {
                        dAmount = 0;
                    }
                    str = dAmount.ToString("f0");
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Price"].ToString();
                    strRecord += str;
                    j++;
                    swTEST.WriteLine(strRecord);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                swTEST.Flush();
                swTEST.Close();
            }
            return true;
        }

        /// <summary>
        /// The widest layout, with eight fields: MachineNo, Bill, batch, SelfID, Barcode,
        /// whole-number Amount, Price and ProductDate. Bill and ProductDate are separate max()
        /// values over the group, so within one line they need not come from the same record.
        /// </summary>
        public bool ExportTXTAcceptF(string filename, DataTable dtData)
        {
            StreamWriter swTEST = new StreamWriter(DBAccess.EAI.ClsGlobal.ssFileSaveDir + @"\" + filename, false);
            try
            {
                string str = string.Empty;
                string strRecord;
                int j = 0;
                foreach (DataRow drReceipt in dtData.Rows)
                {
                    strRecord = string.Empty;
                    j = 0;
                    str = drReceipt["MachineNo"].ToString();
                    strRecord = str + ",";
                    j++;
                    str = drReceipt["Bill"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["batch"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["SelfID"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Barcode"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Amount"].ToString();
                    double dAmount;
                    try
                    {
                        dAmount = double.Parse(str);
                    }
                    catch
                    {
                        dAmount = 0;
                    }
                    str = dAmount.ToString("f0");
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Price"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["ProductDate"].ToString();
                    strRecord += str;
                    j++;
                    swTEST.WriteLine(strRecord);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                swTEST.Flush();
                swTEST.Close();
            }
            return true;
        }

        /// <summary>
        /// Writes Bill, MachineNo, SelfID, Barcode and whole-number Amount, with Bill first unlike
        /// the other writers. Batch is a group key but is not written, so records that differ only
        /// in batch produce lines that look alike.
        /// </summary>
        public bool ExportTXTPDDATA(string filename, DataTable dtData)
        {
            StreamWriter swTEST = new StreamWriter(DBAccess.EAI.ClsGlobal.ssFileSaveDir + @"\" + filename, false);
            try
            {

                string str = string.Empty;
                string strRecord;
                int j = 0;
                foreach (DataRow drReceipt in dtData.Rows)
                {
                    strRecord = string.Empty;
                    j = 0;
                    str = drReceipt["Bill"].ToString();
                    strRecord = str + ",";
                    j++;
                    str = drReceipt["MachineNo"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["SelfID"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Barcode"].ToString();
                    strRecord = strRecord + str + ",";
                    j++;
                    str = drReceipt["Amount"].ToString();
                    double dAmount;
                    try
                    {
                        dAmount = double.Parse(str);
                    }
                    catch
                    {
                        dAmount = 0;
                    }
                    str = dAmount.ToString("f0");
                    strRecord += str;
                    j++;
                    swTEST.WriteLine(strRecord);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                swTEST.Flush();
                swTEST.Close();
            }
            return true;
        }

        /// <summary>
        /// Writes SelfID and Amount only. Amount is copied as text without the parse and f0 step,
        /// so a summed 7.5 stays 7.5 and a DBNull amount leaves an empty field after the comma.
        /// Rows are grouped on more keys than are written, so one SelfID can appear on several
        /// lines.
        /// </summary>
        public bool ExportTXTPD(string filename, DataTable dtData)
        {
            StreamWriter swTEST = new StreamWriter(DBAccess.EAI.ClsGlobal.ssFileSaveDir + @"\" + filename, false);
            try
            {
                string str = string.Empty;
                string strRecord;
                int j = 0;
                foreach (DataRow drReceipt in dtData.Rows)
                {
                    strRecord = string.Empty;
                    j = 0;
                    str = drReceipt["SelfID"].ToString();
                    strRecord = str + ",";
                    j++;
                    str = drReceipt["Amount"].ToString();
                    strRecord += str;
                    j++;
                    swTEST.WriteLine(strRecord);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                swTEST.Flush();
                swTEST.Close();
            }
            return true;
        }
    }
}
