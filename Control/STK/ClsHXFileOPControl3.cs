/*
 * Exports unsent scan records from the ScanInfo table into dBase and comma-separated text files in
 * ClsGlobal.ssFileSaveDir, then flags them as sent. ExpoftTXT walks origin codes 1 to 8: for each
 * code it fetches grouped rows through GetQueryData, hands them to the writer chosen for that
 * code, and calls UpdateQueryData only when the writer reports success. The update repeats the
 * query's origin filter, and both split origin 2 by whether cBill is a single space (code 8) or
 * not (code 2). The dBase writers recreate each file through the Jet OLE DB provider with an
 * all-text column layout. The text writers overwrite their files one line per row.
 */
using System;
using System.Data;
using System.IO;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 主要功能为将数据导出到文件
    /// </summary>
    public class ClsHXFileOPControl3 : ClsFileOPControl
    {
        /// <summary>
        /// 导出数据到文件中
        /// </summary>
        /// <returns></returns>
        public Boolean ExpoftTXT()
        {
            // Each value of i is an origin code, passed to both GetQueryData and UpdateQueryData,
            // and each code has its own output file.
            for (int i = 1; i <= 8; i++)
            {
                // The statisticType 2 argument selects the grouped query, which sums amounts per
                // item. The "N" argument restricts it to rows not yet flagged as sent.
                DataTable dtData = GetQueryData(2, i, "N");
             
                // With no rows, no writer runs and no update happens, so a file left by an earlier
                // call stays in the folder unchanged.
                if (dtData == null || dtData.Rows.Count == 0)
                {
                    continue;
                }
                Boolean bExported = false;
                // Codes 3, 4 and 7 share ExportDBFpf, which picks its column layout from the file
                // name it is given.
                switch (i)
                {
                    case 1:
                        bExported = ExportDBFZpF("zpf.dbf", dtData);
                        break;
                    case 2:
                        bExported = ExportTXTPDDATA("pddata.txt", dtData);
                        break;
                    case 3:
                        bExported = ExportDBFpf("pfsalef.dbf", dtData);
                        break;
                    case 4:
                        bExported = ExportDBFpf("pfreturn.dbf", dtData);
                        break;
                    case 5:
                        bExported = ExportDBFASKF("askf.dbf", dtData);
                        break;
                    case 6:
                        bExported = ExportTXTAcceptF("acceptf.txt", dtData);
                        break;
                    case 7:
                        bExported = ExportDBFpf("returnf.dbf", dtData);
                        break;
                    case 8:
                        bExported = ExportTXTPD("pandian.txt", dtData);
                        break;
                    default:
                        break;
                }
                // Runs only when the export method succeeded. For 2 the mark covers the unsent
                // nOrginType 2 rows whose bill is not blank, leaving the blank ones for case 8.
                if (bExported)
                {
                    UpdateQueryData(i);
                }

            }

            // Returns true even when some writers failed. Their errors are only logged by the
            // writers, and their rows keep bUseFlag 'N', so the next call selects them again.
            return true;
         
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="statisticType"></param>
        /// <param name="orginType"></param>
        /// <param name="struseflag"></param>
        /// <returns></returns>
        public DataTable GetQueryData(int statisticType,int orginType,string struseflag)
        {
            //查询数据
            string sql = "select * from ScanInfo  where 1=1 ";
            // Negative codes skip both this branch and the code 8 branch, so they fall into the
            // final else and are treated like code 2.
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                sql = sql + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                //盘点盈亏
                sql += " and nOrginType = 2";
                // Code 8 takes origin 2 rows whose bill is exactly one space, and code 2 takes the
                // rest.
                sql += " and cBill = ' '";
            }
            else
            {
                sql += " and nOrginType = 2";
                // Under SQL comparison rules, a NULL cBill satisfies neither "= ' '" nor "not in
                // (' ')", so such origin 2 rows are selected by neither code.
                sql += " and cBill not in (' ') ";
            }

            // Passing "*" drops the flag filter entirely. Any other value is trimmed before it is
            // compared with bUseFlag.
            if (!struseflag.Equals("*"))
            {
                sql = sql + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            // Only 1 gives the ungrouped query; every other statisticType, including the 2 used by
            // ExpoftTXT, gives the grouped one.
            if (statisticType == 1)
            {
                // The aliases supply the column names the writers read, such as MachineNo, SelfID,
                // Barcode, batch, Amount, Price, Bill and ProductDate. Here each row keeps its own
                // values and they are ordered by ID.
                sql = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + sql + ") a  ";
                sql += "  order by ID ";
            }
            else
            {
                // Rows equal in every grouped column merge into one. For example, two rows with
                // amounts 3 and 5 and IDs 10 and 12 yield Amount 8 and FID 12. Because nPrice is a
                // grouping column, items at different prices stay separate, and the price is shown
                // rounded to 2 decimals.
                sql = " select max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,sum(nAmount) as Amount,round(nPrice,2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime,nChannel as Channel,nPort as Port, max(cBill) as  Bill,max(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate,cMachineNo as MachineNo,max(cComrade) as Comrade,max(cOperator) as Operator,max(cStock) as Stock,max(cRemark1) as Remark1,max(cRemark2) as Remark2,max(cRemark3) as Remark3,max(cQbarcode) as Qbarcode,max(cgoodsname) as goodsname,max(cspec) as spec ,max(cunits) as units,max(nSumAmount) as SumAmount   from ( " + sql + ") a group by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch,cScanner,cMachineNo,nPrice ";
                sql += "  order by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch ";
            }
            // Returns whatever DataQuery returns. ExpoftTXT treats a null result the same as an
            // empty table.
            return ClsGlobal.objTempDataConnect.DataQuery(sql);

        }
        /// <summary>
        /// 更新上传的数据
        /// </summary>
        /// <param name="orginType"></param>
        /// <returns></returns>
        public Boolean UpdateQueryData(int orginType)
        {
            //更新数据标志
            string sql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            // Only 'N' rows become 'Y'. The branches match GetQueryData.
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                sql = sql + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                //盘点盈亏
                sql += " and nOrginType = 2";
                sql += " and cBill = ' '";
            }
            else
            {
                sql += " and nOrginType = 2";
                sql += " and cBill not in (' ') ";
            }

            // Returns true whatever DataExecute reports. The update also covers any matching 'N'
            // rows that arrive after GetQueryData ran, since it is not limited to the exported
            // IDs.
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
            
        }
        /// <summary>
        /// Writes the askf table, one record per row: OrgCode from MachineNo, PluCode from SelfID,
        /// BarCode from Barcode and Counts from Amount. All columns are VarChar, so numbers are
        /// stored as their text.
        /// </summary>
        public Boolean ExportDBFASKF(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConnection = new System.Data.OleDb.OleDbConnection();
            string sValue;
            int icount=0;
            int inumber=0;
            try
            {
                //创建格式表
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                // The data source is the folder, not a file. With the dBase provider each file in
                // that folder acts as a table, so the file name doubles as the table name in
                // CREATE TABLE and INSERT.
                objConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + ClsGlobal.ssFileSaveDir + ";" + "Extended Properties=dBase 5.0;Persist Security Info=False;";

                objConnection.Open();
                //创建文件表格
                string sSql = string.Empty;
                // The file is deleted just above so that this CREATE TABLE builds a fresh table
                // instead of meeting an existing one.
                sSql = sSql + "Create table " + filename;
                sSql = sSql + "(OrgCode VarChar(6),";
                sSql = sSql + "PluCode VarChar(20) ,";
                sSql = sSql + "BarCode VarChar(20) ,";
                sSql = sSql + "Counts VarChar(19) )";
                System.Data.OleDb.OleDbCommand objCommand1 = new System.Data.OleDb.OleDbCommand(sSql, objConnection);
                objCommand1.ExecuteNonQuery();
                sSql = "Insert into " + filename + " (OrgCode, PluCode, BarCode,Counts) ";
                string sSql2 = string.Empty;

                foreach (DataRow dr in dtData.Rows)
                {
                    sValue = dr["MachineNo"].ToString();
                    sSql2 = ClsCommon.GetSqlString(sValue);
                    sValue = dr["SelfID"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Barcode"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Amount"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    // Builds and runs one INSERT per row, with each value passed through
                    // ClsCommon.GetSqlString.
                    string sSql3 = sSql + "values ( " + sSql2 + ")";
                    System.Data.OleDb.OleDbCommand objCommand = new System.Data.OleDb.OleDbCommand(sSql3, objConnection);
                    // A row reported as not inserted is only counted in inumber, and the method
                    // still returns true afterwards.
                    if (objCommand.ExecuteNonQuery() <= 0)
                    {
                        inumber++;
                        continue;
                    }
                    else
                    {
                        icount++;
                    }
                }
                // Any exception, whether from the delete, the open, CREATE TABLE or an INSERT,
                // goes to the catch. There it is logged and false is returned, so ExpoftTXT leaves
                // the rows unflagged.
                return true;
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                // The connection is closed on both the success path and the failure path.
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// Writes the zpf table with columns OrgCode from MachineNo, ShopCode from batch, PluCode
        /// from SelfID, BarCode from Barcode, Counts from Amount and PsPrice from Price. Deleting,
        /// creating, inserting and error handling follow ExportDBFASKF.
        /// </summary>
        public Boolean ExportDBFZpF(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConnection = new System.Data.OleDb.OleDbConnection();
            string sValue;
            int icount = 0;
            int inumber = 0;
            try
            {
                //创建格式表
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                objConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + ClsGlobal.ssFileSaveDir + ";" + "Extended Properties=dBase 5.0;Persist Security Info=False;";

                objConnection.Open();
                //创建文件表格
                string sSql = string.Empty;
                sSql = sSql + "Create table " + filename;
                sSql = sSql + "(OrgCode VarChar(6),";
                sSql = sSql + "ShopCode VarChar(6),";
                sSql = sSql + "PluCode VarChar(20),";
                sSql = sSql + "BarCode VarChar(20),";
                sSql = sSql + "Counts VarChar(19),";
                sSql = sSql + "PsPrice VarChar(19))";
                System.Data.OleDb.OleDbCommand objCommand1 = new System.Data.OleDb.OleDbCommand(sSql, objConnection);
                objCommand1.ExecuteNonQuery();
                sSql = "Insert into " + filename + " (OrgCode,ShopCode,PluCode, BarCode,Counts,PsPrice) ";
                string sSql2 = string.Empty;

                foreach (DataRow dr in dtData.Rows)
                {
                    sValue = dr["MachineNo"].ToString();
                    sSql2 = ClsCommon.GetSqlString(sValue);
                    sValue = dr["batch"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["SelfID"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Barcode"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Amount"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Price"].ToString();
                    sSql2 = sSql2 + "," + ClsCommon.GetSqlString(sValue);
                    string sSql3 = sSql + "values ( " + sSql2 + ")";
                    System.Data.OleDb.OleDbCommand objCommand = new System.Data.OleDb.OleDbCommand(sSql3, objConnection);
                    if (objCommand.ExecuteNonQuery() <= 0)
                    {
                        inumber++;
                        continue;
                    }
                    else
                    {
                        icount++;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// Writes six text columns per row, taken from MachineNo, Batch, SelfID, Barcode, Amount
        /// and Price in that order. The file name decides only the names of the second and last
        /// columns.
        /// </summary>
        public Boolean ExportDBFpf(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConnection = new System.Data.OleDb.OleDbConnection();
            string sValue;
            int icount = 0;
            int inumber = 0;
            try
            {
                //创建格式表
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                objConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + ClsGlobal.ssFileSaveDir + ";" + "Extended Properties=dBase 5.0;Persist Security Info=False;";
                objConnection.Open();
                //创建文件表格
                string sSql = string.Empty;
                string sSql2 = string.Empty;
                string sSql3 = string.Empty;
                // This is an exact, case-sensitive match. Only "returnf.dbf" gets VCode and
                // JPrice, while pfsalef.dbf and pfreturn.dbf get CCode and PfPrice.
                if (filename.Equals("returnf.dbf"))
                {

                    sSql = sSql + "Create table " + filename;
                    sSql = sSql + "(OrgCode VarChar(6),";
                    sSql = sSql + "VCode VarChar(15),";
                    sSql = sSql + "PluCode VarChar(20) ,";
                    sSql = sSql + "BarCode VarChar(20) ,";
                    sSql = sSql + "Counts VarChar(19), ";
                    sSql = sSql + "JPrice VarChar(19))";
                    System.Data.OleDb.OleDbCommand objCommand1 = new System.Data.OleDb.OleDbCommand(sSql, objConnection);
                    objCommand1.ExecuteNonQuery();
                    sSql2 = "Insert into " + filename + " (OrgCode,VCode,PluCode, BarCode,Counts,JPrice) ";
                }
                else
                {
                    sSql = sSql + "Create table " + filename;
                    sSql = sSql + "(OrgCode VarChar(6),";
                    sSql = sSql + "CCode VarChar(15),";
                    sSql = sSql + "PluCode VarChar(20) ,";
                    sSql = sSql + "BarCode VarChar(20) ,";
                    sSql = sSql + "Counts VarChar(19), ";
                    sSql = sSql + "PfPrice VarChar(19))";
                    System.Data.OleDb.OleDbCommand objCommand1 = new System.Data.OleDb.OleDbCommand(sSql, objConnection);
                    objCommand1.ExecuteNonQuery();
                    sSql2 = "Insert into " + filename + " (OrgCode,CCode,PluCode, BarCode,Counts,PfPrice) ";
                }

                string sSql4 = string.Empty;
                foreach (DataRow dr in dtData.Rows)
                {
                    sValue = dr["MachineNo"].ToString();
                    sSql4 = ClsCommon.GetSqlString(sValue);
                    // The query aliases this column as "batch". DataRow lookup falls back to a
                    // case-insensitive match when no exact-case column exists, so "Batch" still
                    // finds it.
                    sValue = dr["Batch"].ToString();
                    sSql4 = sSql4 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["SelfID"].ToString();
                    sSql4 = sSql4 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Barcode"].ToString();
                    sSql4 = sSql4 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Amount"].ToString();
                    sSql4 = sSql4 + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["Price"].ToString();
                    sSql4 = sSql4 + "," + ClsCommon.GetSqlString(sValue);
                    sSql3 = sSql2 + "values ( " + sSql4 + ")";
                    System.Data.OleDb.OleDbCommand objCommand = new System.Data.OleDb.OleDbCommand(sSql3, objConnection);
                    if (objCommand.ExecuteNonQuery() <= 0)
                    {
                        inumber++;
                        continue;
                    }
                    else
                    {
                        icount++;
                    }
                }
                // Like the other dBase writers, this returns true once every row has been
                // attempted, even if some INSERTs reported no rows.
                return true;
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }
            }
        }
        /// <summary>
        /// Writes one line per row in the form SelfID, rounded Amount, Price, ProductDate,
        /// separated by commas with no header and no quoting.
        /// </summary>
        public Boolean ExportTXTAcceptF(string filename, DataTable dtData)
        {
            // The writer is opened before the try with append set to false, so any existing file
            // is overwritten. If opening fails, the exception is not caught here and propagates to
            // ExpoftTXT.
            StreamWriter sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + filename, false);
            try
            {
                string sValue = string.Empty;
                string sRowData;
                double dvalue;
                int icount = 0;//记录行数
                
                foreach (DataRow dr in dtData.Rows)
                {
                    sRowData = string.Empty;
                    icount = 0;
                    sValue = dr["SelfID"].ToString();
                    sRowData = sRowData + sValue + ",";
                    icount++;
                    sValue = dr["Amount"].ToString();
                    try
                    {
                        // double.Parse follows the current culture. A value that does not parse is
                        // written as 0 instead of failing the export.
                        dvalue = double.Parse(sValue);
                    }
                    catch
                    {
                        dvalue = 0;
                    }
                    // The "f0" format drops decimals by rounding, so an amount of 12.6 is written
                    // as 13.
                    sValue = dvalue.ToString("f0");
                    sRowData = sRowData + sValue + ",";
                    icount++;
                    sValue = dr["Price"].ToString();
                    sRowData = sRowData + sValue + ",";
                    icount++;
                    sValue = dr["ProductDate"].ToString();
                    sRowData = sRowData + sValue;
                    icount++;   
                    sw.WriteLine(sRowData);
                }
                return true;
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                // A failure part-way still flushes the lines already written, leaving a partial
                // file while the method returns false.
                sw.Flush();
                sw.Close();
            }
        }
        /// <summary>
        /// Writes one line per row in the form Bill, MachineNo, SelfID, Barcode, rounded Amount,
        /// separated by commas. It is used for origin 2 rows that carry a real bill.
        /// </summary>
        public Boolean ExportTXTPDDATA(string filename, DataTable dtData)
        {
            StreamWriter sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + filename, false);
            try
            {
                string sValue = string.Empty;
                string sRowData;
                double dvalue;
                int icount = 0;//记录行数
               
                foreach (DataRow dr in dtData.Rows)
                {
                    sRowData = string.Empty;
                    icount = 0;
                    sValue = dr["Bill"].ToString();
                    sRowData = sValue + ",";
                    icount++;
                    sValue = dr["MachineNo"].ToString();
                    sRowData = sRowData + sValue + ",";
                    icount++;
                    sValue = dr["SelfID"].ToString();
                    sRowData = sRowData + sValue + ",";
                    icount++;
                    sValue = dr["Barcode"].ToString();
                    sRowData = sRowData + sValue + ",";
                    icount++;
                    // Amount gets the same parse-and-round treatment as in ExportTXTAcceptF, so
                    // text that does not parse becomes 0.
                    sValue = dr["Amount"].ToString();
                    try
                    {
                        dvalue = double.Parse(sValue);
                    }
                    catch
                    {
                        dvalue = 0;
                    }
                    sValue = dvalue.ToString("f0");
                    sRowData = sRowData + sValue;
                    icount++;
                  
                    // The file is opened, overwritten and closed the same way as in
                    // ExportTXTAcceptF, so a failure leaves the lines already written.
                    sw.WriteLine(sRowData);
                }
                return true;
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }
        }


        /// <summary>
        /// Writes one "SelfID,Amount" line per row for origin 2 rows with a blank bill.
        /// </summary>
        public Boolean ExportTXTPD(string filename, DataTable dtData)
        {
            StreamWriter sw = new StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + filename, false);
            try
            {
                string sValue = string.Empty;
                string sRowData;
                int icount = 0;//记录行数
               
                foreach (DataRow dr in dtData.Rows)
                {
                    sRowData = string.Empty;
                    icount = 0;
                    sValue = dr["SelfID"].ToString();//品号
                    sRowData = sValue + ",";
                    icount++;
                    // Unlike the other text writers, this one writes Amount as the column's own
                    // ToString text, with no parsing or rounding.
                    sValue = dr["Amount"].ToString();//数量
                    sRowData = sRowData + sValue;
                    icount++;
                    sw.WriteLine(sRowData);
                }
                return true;
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                // As in the other text writers, flushing and closing in finally keeps the lines
                // already written even when the method returns false.
                sw.Flush();
                sw.Close();
            }
        }
    }
}
