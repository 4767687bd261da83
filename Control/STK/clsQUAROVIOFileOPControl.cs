/*
 * Exports unexported scan records from ScanInfo to text files, one pass for each origin type from
 * 0 to 4. bUseFlag tracks progress: 'N' marks rows still to export and 'Y' rows already written.
 * ExportFile deletes the rows the previous run flagged 'Y' and gets each origin type's 'N' rows
 * through GetQueryData. It writes them with ExportTextEX and flags them 'Y' through
 * UpdateQueryData only when the write succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using DBAccess.EAI;
using Boundary.BRATANIA;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel; 

namespace Control.STK
{
    /// <summary>
    /// 扫描统计控制程序
    /// </summary>
    public class ClsQUAROVIOFileOPControl: ClsFileOPControl
    { 
        /// <summary>
        /// 导出数据
        /// </summary>
        /// <returns></returns>
        public bool ExportFile()
        {
            // Rows exported last time are removed only now, so they stay in ScanInfo until the
            // next export starts.
            deleteQueryData();
            for (int i = 0; i < 5; i++)
            {
                string filename = string.Empty;
                // The statistic type is defaultStatisticalType plus one. Only type 1 yields the
                // detail columns Batch, SelfID and MachineNo that ExportTextEX reads, so with any
                // other type every write fails and no row is flagged.
                DataTable dt = GetQueryData(ClsGlobal.defaultStatisticalType + 1,i, "N", filename);

                if (dt != null && dt.Rows.Count != 0)
                {
                    switch (i)
                    {
                        case 0:
                            { 
                                // A failed write skips the update, so those rows stay 'N' and are
                                // picked up again on the next run.
                                if (!ExportTextEX(i,dt)) continue;
                            }
                            break;
                        case 1:
                            {
                                if (!ExportTextEX(i, dt)) continue;
                            }
                            break;
                        case 2:
                            { 
                                if (!ExportTextEX(i,dt)) continue;
                            }
                            break;
                        case 3:
                            {
                                if (!ExportTextEX(i, dt)) continue;
                            }
                            break;
                        case 4:
                            {
                                if (!ExportTextEX(i, dt)) continue;
                            }
                            break;
                    }
                  
                    // Flags every row of this origin type that is still 'N' at this point.
                    UpdateQueryData(i);
                }
            }

            // Returns true even when some writes failed; those failures appear only in the log.
            return true;
        }
        
        /// <summary>
        /// 修改已经导出的数据的状态
        /// </summary>
        /// <returns></returns>
        public bool UpdateQueryData(int orginType)
        {
            string sqlQuery = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            // A negative origin type leaves all types in scope.
            if (orginType >= 0)
            {
                sqlQuery = sqlQuery + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
          
            ClsGlobal.objTempDataConnect.DataExecute(sqlQuery);
            return true;
        }


        /// <summary>
        /// 删除已经导出的数据
        /// </summary>
        /// <returns></returns>
        public bool deleteQueryData()
        {
            string sqlQuery = "delete from  ScanInfo where bUseFlag='Y' ";
            ClsGlobal.objTempDataConnect.DataExecute(sqlQuery);
            return true;
        }

        /// <summary>
        /// 查询扫描数据
        /// </summary>
        /// <returns></returns> 
        public  DataTable GetQueryData(int statisticType, int orginType, string struseflag, string filename)
        { 
            string sqlQuery = "select * from ScanInfo  where 1=1 ";
            if (orginType >= 0)
            {
                sqlQuery = sqlQuery + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }

            // "*" skips the flag filter.
            if (!struseflag.Equals("*"))
            {
                sqlQuery = sqlQuery + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }

            // Type 1 returns one output row per scan, under short aliases, in ID order.
            if (statisticType == 1)
            {
                sqlQuery = @" select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch
,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate
,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3
,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + sqlQuery + ") a  ";
                sqlQuery = sqlQuery + "  order by ID ";
            }
            else
            {
                 
                // Any other type collapses scans into one row per bill, type, origin type and
                // barcode, summing the amount and keeping the largest ID and sub-type.
                sqlQuery = @" select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType
,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + sqlQuery + ") a group by nType,nOrginType,cBarcode,cBill ";

              sqlQuery = sqlQuery + "  order by cBill,nType,nOrginType,cBarcode ";
            }
             
            return ClsGlobal.objTempDataConnect.DataQuery(sqlQuery);
        }
        
        /// <summary>
        /// 定制文件导出,文本文件
        /// </summary>
        /// <param name="i">导出文件的类型： 0 SH  1 TH  2 PS  3 PD  4 PF </param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public  bool ExportTextEX(int i,DataTable dtData)
        {
            string Direct = string.Empty;
            // Values of i outside 0 to 4 leave the prefix empty, so bill files are named by the
            // bill alone.
            switch (i)
            {
                case 0:
                    {
                        Direct = "SH";
                    }
                    break;
                case 1:
                    {
                        Direct = "TH";
                    }
                    break;
                case 2:
                    {
                        Direct = "PS";
                    }
                    break;
                case 3:
                    {
                        Direct = "PD";
                    }
                    break;
                case 4:
                    {
                        Direct = "PF";
                    }
                    break;
               
            }
            
            // YM starts as the first row's bill, so those rows go to pandian.txt. Each later bill
            // change closes the current file and opens prefix+bill.txt, overwriting it the first
            // time and appending on a return to that bill. For
            // example, type 1 with bill B7 gives THB7.txt.
            string YM = string.Empty;
            HashSet<string> openedBills = new HashSet<string>();
            foreach (DataRow dr in dtData.Rows)
            {
                YM = dr["Bill"].ToString();
                break;
            }

            // Opened with append set to false, so pandian.txt is rewritten on every call.
            StreamWriter swt = new StreamWriter(ClsGlobal.ssFileSaveDir+"\\pandian.txt", false);
            try
            {
                string str = string.Empty;
                string datatStr =string.Empty;
                double d;
                foreach (DataRow dr in dtData.Rows)
                {
                    datatStr = string.Empty;
                    if (YM != dr["Bill"].ToString())
                    {
                        swt.Flush();
                        swt.Close();

                        YM = dr["Bill"].ToString();
                        // HashSet.Add returns false for a bill already seen in this call, and that
                        // switches the writer to append mode.
                        swt = new StreamWriter(ClsGlobal.ssFileSaveDir+"\\" + Direct + YM + ".txt", !openedBills.Add(YM));
                    }

                    str = dr["Batch"].ToString();
                    // Each line holds Batch, then Bill plus two spaces, SelfID, Barcode plus five
                    // spaces, the amount and MachineNo, all separated by commas.
                    datatStr += str + ","; //订单行号
                    

                    str = dr["Bill"].ToString();
                    datatStr += str + "  ,"; //订单ID

                    str = dr["SelfID"].ToString();
                    datatStr += str + ",";

                    str = dr["Barcode"].ToString();
                    datatStr += str + "     ,";  //原始数据条码

                    str = dr["Amount"].ToString();
                    try
                    {
                        // An amount that cannot be parsed is written as 0.
                        d = double.Parse(str);
                    }
                    catch
                    {
                        d = 0;
                    }
                    // Two decimals, right-aligned in ten characters: an amount of 3 becomes six
                    // spaces followed by 3.00.
                    str = d.ToString("f2").PadLeft(10);
                    datatStr += str;  //实发数量

                    datatStr += ",  ";
                    str = dr["MachineNo"].ToString();
                    datatStr += str;
                    swt.WriteLine(datatStr);
                }
            }
            catch (Exception e)
            {
                // Failures are logged and reported as false, and the finally block still closes
                // whichever file is open.
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                swt.Flush();
                swt.Close();
            }
           

            return true;
        }
    }
}
