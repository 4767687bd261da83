/*
 * Exports unprocessed scan records from the ScanInfo table to files in ClsGlobal.ssFileSaveDir,
 * then marks those records as processed. ExpoftBBF drives the run: for each origin type from 1 to
 * 8 it fetches grouped rows through GetQueryData, passes them to the exporter for that type, and
 * calls UpdateQueryData only if the export reports success. Each DBF exporter deletes its target
 * file, recreates it as a dBase table through the Jet OLE DB provider, and inserts one record per
 * row; ExportTXTPD writes comma-separated lines instead. Origin type 2 is split in two by cBill:
 * rows with a bill go to pddata.dbf, and rows whose cBill is a single space go to pandian.txt
 * under the extra type 8. The methods share no fields, only the global connection and output
 * directory.
 */
using System;
using System.Data;
using DBAccess.EAI;


namespace Control.STK
{
    public class ClsHXFileOPControl:ClsFileOPControl
    {
        /// <summary>
        /// Always returns true, even when an export fails; a failure shows only in the error log
        /// and in the rows that are still flagged N.
        /// </summary>
        public bool ExpoftBBF()
        {
            // Each origin type is handled on its own, so a failed export for one type does not
            // stop the types after it.
            for (int i = 1; i <= 8; i++)
            {
                // Statistic type 2 selects the grouped form of the query, and "N" limits it to
                // rows that have not yet been exported.
                DataTable dt = GetQueryData(2,i, "N");
                // With no rows, no file is written, so whatever file an earlier run left for this
                // type stays on disk, and no update runs.
                if (dt == null || dt.Rows.Count == 0)
                {
                    continue;
                }
                bool bOK = true;
                switch (i)
                {
                    case 1:
                        bOK = ExportDBFZpF("zpf.dbf", dt);
                        break;
                    case 2:
                        bOK = ExportDBFPDDATA("pddata.dbf", dt);
                        break;
                    // Types 3, 4 and 7 share ExportDBFpf; only the file name "returnf.dbf" picks
                    // its second column layout.
                    case 3:
                        bOK = ExportDBFpf("pfsalef.dbf", dt);
                        break;
                    case 4:
                        bOK = ExportDBFpf("pfreturn.dbf", dt);
                        break;
                    case 5:
                        bOK = ExportDBFASKF("askf.dbf", dt);
                        break;
                    case 6:
                        bOK = ExportDBFAcceptF("acceptf.DBF", dt);
                        break;
                    case 7:
                        bOK = ExportDBFpf("returnf.dbf", dt);
                        break;
                    // Type 8 is not a stored origin type: GetQueryData turns it into origin type 2
                    // with a blank cBill.
                    case 8:
                        bOK = ExportTXTPD("pandian.txt", dt);
                        break;
                    case 0:
                        break;

                }
                // The update runs only when the export succeeded.
                if (bOK)
                {
                    UpdateQueryData(i);
                }
                
            }
            return true;
        }
        /// <summary>
        /// Builds and runs the ScanInfo query. statisticType 1 returns one row per scan ordered by
        /// ID; any other value groups the scans and sums their amounts. A struseflag of "*" skips
        /// the bUseFlag filter; any other value is trimmed and compared.
        /// </summary>
        public DataTable GetQueryData(int statisticType,int orginType,string struseflag)
        {
            // The "1=1" condition lets every filter below be appended with a leading " and".
            string strSql = "select * from ScanInfo  where 1=1 ";
          
            // The branches must stay the same as those in UpdateQueryData, or the rows that get
            // marked as processed would differ from the rows that were exported.
            if (orginType >= 0 && orginType != 2 && orginType !=8 )
            {
               strSql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                strSql += " and nOrginType = 2";
                // A cBill of one space marks the blank-bill half of origin type 2.
                strSql += " and cBill = ' '";
            }
            else
            {
                // Reached for 2 and also for any negative value, both of which select origin type
                // 2 rows with a non-blank cBill.
                strSql += " and nOrginType = 2";
                strSql += " and cBill not in (' ') ";
            }
            if (!struseflag.Equals("*"))
            {
                strSql += " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (statisticType == 1)
            {
                // The filter query is wrapped as a subquery, and the columns are renamed to the
                // short names (Barcode, Amount, MachineNo and so on) that the exporters read from
                // each DataRow.
                strSql = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + strSql + ") a  ";
                strSql += "  order by ID ";
            }
            else
            {
                // Rows that match on type, origin, SelfID, barcode, channel, port, batch, scanner,
                // machine and price are merged. For example, two such scans with IDs 10 and 12 and
                // amounts 3 and 5 become one row with FID 12 and Amount 8. Every other field takes
                // its largest value, so Bill is the greatest cBill in the group. Grouping is on
                // the raw nPrice while the output is rounded to 2 places, so prices that differ
                // only past the second decimal stay in separate rows that show the same Price.
                strSql = " select max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,sum(nAmount) as Amount,round(nPrice,2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime,nChannel as Channel,nPort as Port, max(cBill) as  Bill,max(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate,cMachineNo as MachineNo,max(cComrade) as Comrade,max(cOperator) as Operator,max(cStock) as Stock,max(cRemark1) as Remark1,max(cRemark2) as Remark2,max(cRemark3) as Remark3,max(cQbarcode) as Qbarcode,max(cgoodsname) as goodsname,max(cspec) as spec ,max(cunits) as units,max(nSumAmount) as SumAmount   from ( " + strSql + ") a group by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch,cScanner,cMachineNo,nPrice ";
                strSql += "  order by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch ";
            }
            // Runs on the shared ClsGlobal.objTempDataConnect. ExpoftBBF treats a null result the
            // same as an empty table.
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }
        /// <summary>
        /// Marks every unprocessed scan of the origin type as processed. Types 2 and 8 use the
        /// same cBill split as the query. It also covers any row added since the query ran.
        /// </summary>
        public bool UpdateQueryData(int orginType)
        {
            // Only rows still at 'N' are changed, so rows that are already 'Y' are never touched
            // again.
            string strSql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                strSql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                strSql += " and nOrginType = 2";
                strSql += " and cBill = ' '";
            }
            else
            {
                strSql += " and nOrginType = 2";
                strSql += " and cBill not in (' ') ";
            }
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }
        /// <summary>
        /// Writes askf.dbf with OrgCode from MachineNo, PluCode from SelfID, BarCode from Barcode
        /// and Counts from Amount. Returns false after logging any exception.
        /// </summary>
        public bool ExportDBFASKF(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConn = new System.Data.OleDb.OleDbConnection();
            string m_strtemp;
            int nSuccess = 0;
            int nError = 0;
            try
            {
              
                // Any file left by an earlier run is removed first so that the CREATE TABLE below
                // starts with no file. Each run therefore replaces the previous export rather than
                // adding to it.
                if (System.IO.File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    System.IO.File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                // With the dBase provider the Data Source is a directory, and each .dbf file in it
                // acts as one table.
                objConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";

                objConn.Open();
                string create_sql = string.Empty;

                // The file name, extension included, is used as the table name, which decides the
                // file that gets created.
                create_sql = "Create table " + filename;
                create_sql += "(OrgCode VarChar(6),";
                create_sql += "PluCode VarChar(20) ,";
                create_sql += "BarCode VarChar(20) ,";
                // Every column is text, so numbers such as Amount are stored as the string their
                // ToString produces.
                create_sql += "Counts VarChar(19) )";

                System.Data.OleDb.OleDbCommand Createcmd = new System.Data.OleDb.OleDbCommand(create_sql, objConn);
                Createcmd.ExecuteNonQuery();

                string sql = string.Empty;
                string column_sql = string.Empty;

                column_sql = "Insert into " + filename + " (OrgCode, PluCode, BarCode,Counts) ";
                // Each row is sent as a separate INSERT with no transaction, so an exception
                // partway through leaves a file that holds only the earlier rows.
                foreach (DataRow dr in dtData.Rows)
                {
                    m_strtemp = dr["MachineNo"].ToString();
                    sql = ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["SelfID"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Barcode"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Amount"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(column_sql + "values ( " + sql + ")", objConn);

                    if (cmd.ExecuteNonQuery() <= 0)
                    {
                        nError++;
                    }
                    else
                    {
                        nSuccess++;
                    }
                }

                
            }
        
            catch (Exception ex)
            {
                // A false result makes ExpoftBBF skip the update, so the rows stay at N and the
                // next run deletes and rewrites this file.
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Runs on both success and failure. The state check covers the case where the
                // exception came before or during Open.
                if (objConn.State == ConnectionState.Open)
                {
                    objConn.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes zpf.dbf: OrgCode from MachineNo, ShopCode from batch, PluCode from SelfID,
        /// BarCode, Counts from Amount and PsPrice from Price.
        /// </summary>
        public bool ExportDBFZpF(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConn = new System.Data.OleDb.OleDbConnection();
            string m_strtemp;
            int nSuccess = 0;
            int nError = 0;
            try
            {

                if (System.IO.File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    System.IO.File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";

                objConn.Open();
                string create_sql = string.Empty;

                create_sql = "Create table " + filename;
                create_sql += "(OrgCode VarChar(6),";
                create_sql += "ShopCode VarChar(6),";
                create_sql += "PluCode VarChar(20),";
                create_sql += "BarCode VarChar(20),";
                create_sql += "Counts VarChar(19),";
                create_sql += "PsPrice VarChar(19))";

                System.Data.OleDb.OleDbCommand Createcmd = new System.Data.OleDb.OleDbCommand(create_sql, objConn);
                Createcmd.ExecuteNonQuery();

                string sql = string.Empty;
                string column_sql = string.Empty;

                column_sql = "Insert into " + filename + " (OrgCode,ShopCode,PluCode, BarCode,Counts,PsPrice) ";
                foreach (DataRow dr in dtData.Rows)
                {
                    m_strtemp = dr["MachineNo"].ToString();
                    sql = ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["batch"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["SelfID"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Barcode"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Amount"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Price"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(column_sql + "values ( " + sql + ")", objConn);

                    if (cmd.ExecuteNonQuery() <= 0)
                    {
                        nError++;
                    }
                    else
                    {
                        nSuccess++;
                    }
                }


            }

            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objConn.State == ConnectionState.Open)
                {
                    objConn.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one of the three order files. returnf.dbf gets VCode and JPrice columns, and any
        /// other name gets CCode and PfPrice; in both layouts the second column holds Batch and the
        /// last holds Price.
        /// </summary>
        public bool ExportDBFpf(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConn = new System.Data.OleDb.OleDbConnection();
            string m_strtemp;
            int nSuccess = 0;
            int nError = 0;
            try
            {

                if (System.IO.File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    System.IO.File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";

                objConn.Open();
                string create_sql = string.Empty;
                string column_sql = string.Empty;
                string sql = string.Empty;
                // String.Equals here is ordinal and case-sensitive, so a name such as
                // "RETURNF.DBF" would get the CCode/PfPrice layout.
                if (filename.Equals("returnf.dbf"))
                {
                    create_sql = "Create table " + filename;
                    create_sql += "(OrgCode VarChar(6),";
                    create_sql += "VCode VarChar(15),";
                    create_sql += "PluCode VarChar(20) ,";
                    create_sql += "BarCode VarChar(20) ,";
                    create_sql += "Counts VarChar(19), ";
                    create_sql += "JPrice VarChar(19))";

                    System.Data.OleDb.OleDbCommand Createcmd = new System.Data.OleDb.OleDbCommand(create_sql, objConn);
                    Createcmd.ExecuteNonQuery();
                    column_sql = "Insert into " + filename + " (OrgCode,VCode,PluCode, BarCode,Counts,JPrice) ";
                }
                else
                {
                    create_sql = "Create table " + filename;
                    create_sql += "(OrgCode VarChar(6),";
                    create_sql += "CCode VarChar(15),";
                    create_sql += "PluCode VarChar(20) ,";
                    create_sql += "BarCode VarChar(20) ,";
                    create_sql += "Counts VarChar(19), ";
                    create_sql += "PfPrice VarChar(19))";

                    System.Data.OleDb.OleDbCommand Createcmd = new System.Data.OleDb.OleDbCommand(create_sql, objConn);
                    Createcmd.ExecuteNonQuery();
                    column_sql = "Insert into " + filename + " (OrgCode,CCode,PluCode, BarCode,Counts,PfPrice) ";

                }

                
                foreach (DataRow dr in dtData.Rows)
                {
                    m_strtemp = dr["MachineNo"].ToString();
                    sql = ClsCommon.GetSqlString(m_strtemp);

                    // The query names this column "batch". DataRow lookup by column name falls
                    // back to a case-insensitive match, which is how "Batch" finds it.
                    m_strtemp = dr["Batch"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["SelfID"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Barcode"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Amount"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Price"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    // create_sql is reused here to hold each INSERT statement, since the table has
                    // already been created.
                    create_sql = column_sql + "values ( " + sql + ")";
                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(create_sql, objConn);

                    if (cmd.ExecuteNonQuery() <= 0)
                    {
                        nError++;
                    }
                    else
                    {
                        nSuccess++;
                    }
                }


            }

            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objConn.State == ConnectionState.Open)
                {
                    objConn.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes acceptf.DBF: OrgCode from MachineNo, OrderNo from Bill, VCode from Batch, PluCode
        /// from SelfID, BarCode, Counts from Amount, JPrice from Price and ProductDate.
        /// </summary>
        public bool ExportDBFAcceptF(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConn = new System.Data.OleDb.OleDbConnection();
            string m_strtemp;
            int nSuccess = 0;
            int nError = 0;
            try
            {

                if (System.IO.File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    System.IO.File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";

                objConn.Open();
                string create_sql = string.Empty;

                create_sql = "Create table " + filename;
                create_sql += "(OrgCode VarChar(6),";
                create_sql += "OrderNo VarChar(20),";
                create_sql += "VCode VarChar(15),";
                create_sql += "PluCode VarChar(20) ,";
                create_sql += "BarCode VarChar(20) ,";
                create_sql += "Counts VarChar(19), ";
                create_sql += "JPrice VarChar(19),";
                create_sql += "ProductDate VarChar(20)";

                create_sql += ")";



                System.Data.OleDb.OleDbCommand Createcmd = new System.Data.OleDb.OleDbCommand(create_sql, objConn);
                Createcmd.ExecuteNonQuery();

                string sql = string.Empty;
                string column_sql = string.Empty;

                column_sql = "Insert into " + filename + " (OrgCode,OrderNo,VCode,PluCode, BarCode,Counts,JPrice,ProductDate) ";
                foreach (DataRow dr in dtData.Rows)
                {
                    m_strtemp = dr["MachineNo"].ToString();
                    sql = ClsCommon.GetSqlString(m_strtemp);

                    // In the grouped query Bill is the largest cBill in the group, so scans with
                    // different bills but the same grouping keys share one OrderNo.
                    m_strtemp = dr["Bill"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Batch"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["SelfID"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Barcode"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Amount"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Price"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);
                    // ProductDate is also a maximum over the group, written as text.
                    m_strtemp = dr["ProductDate"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);


                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(column_sql + "values ( " + sql + ")", objConn);

                    if (cmd.ExecuteNonQuery() <= 0)
                    {
                        nError++;
                    }
                    else
                    {
                        nSuccess++;
                    }
                }


            }

            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objConn.State == ConnectionState.Open)
                {
                    objConn.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes pddata.dbf for origin type 2 rows whose cBill is not blank, with the columns in
        /// the order PdNo, OrgCode, PluCode, BarCode and Counts.
        /// </summary>
        public bool ExportDBFPDDATA(string filename, DataTable dtData)
        {
            System.Data.OleDb.OleDbConnection objConn = new System.Data.OleDb.OleDbConnection();
            string m_strtemp;
            int nSuccess = 0;
            int nError = 0;
            try
            {
               
                if (System.IO.File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    System.IO.File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";

                objConn.Open();
                string create_sql = string.Empty;

                create_sql = "Create table " + filename;
                create_sql += "(PdNo VarChar(20) ,";
                create_sql += "OrgCode VarChar(6),";
                create_sql += "PluCode VarChar(20) ,";
                create_sql += "BarCode VarChar(20) ,";
                create_sql += "Counts VarChar(19) )";

                System.Data.OleDb.OleDbCommand Createcmd = new System.Data.OleDb.OleDbCommand(create_sql, objConn);
                Createcmd.ExecuteNonQuery();

                string sql = string.Empty;
                string column_sql = string.Empty;

                column_sql = "insert into " + filename + " (PdNo,OrgCode, PluCode, BarCode,Counts) ";
                foreach (DataRow dr in dtData.Rows)
                {
                    // PdNo comes from Bill, which the type 2 query requires to be non-blank, so
                    // the first column of each record holds a bill.
                    m_strtemp = dr["Bill"].ToString();
                    sql = ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["MachineNo"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["SelfID"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Barcode"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    m_strtemp = dr["Amount"].ToString();
                    sql += "," + ClsCommon.GetSqlString(m_strtemp);

                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(column_sql + "values ( " + sql + ")", objConn);

                    if (cmd.ExecuteNonQuery() <= 0)
                    {
                        nError++;
                    }
                    else
                    {
                        nSuccess++;
                    }
                }


            }

            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objConn.State == ConnectionState.Open)
                {
                    objConn.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one "SelfID,Amount" line per row, overwriting any earlier file. There is no
        /// header line, and no other field is written.
        /// </summary>
        public bool ExportTXTPD(string filename, DataTable dtData)
        {
            // The writer is opened before the try block, so an error while opening the file is not
            // logged or turned into false here; it propagates out of ExpoftBBF.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(ClsGlobal.ssFileSaveDir + "\\" + filename, false);

           

            try
            {
                string m_strtemp = string.Empty;

                string sql;
                int j = 0;
                // For example, a row with SelfID A01 whose Amount ToString gives 8 is written as
                // the line "A01,8".
                foreach (DataRow dr in dtData.Rows)
                {
                    sql = string.Empty;
                    j = 0;

                    m_strtemp = dr["SelfID"].ToString();
                    sql = m_strtemp + ",";
                    j++;
                    m_strtemp = dr["Amount"].ToString();
                    sql += m_strtemp;
                    j++;
             
                    sw.WriteLine(sql);




                }
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Flushing and closing in finally keeps the lines already written even when a
                // later row throws, but the method still returns false in that case.
                sw.Flush();
                sw.Close();
            }
            return true;
        }
    }
}
