/*
 * Reads, filters, marks, deletes and enriches scan records in the ScanInfo table through
 * ClsGlobal.objTempDataConnect. insertDB2 instead writes through ClsGlobal.objDataConnect, using
 * SQL built by ClsFileFormatControl. The query, update and delete methods share one filter scheme
 * in which "*" means no filter on a text field. The enrichment methods work only on rows whose
 * UpdateFlag is 'N'. updateScanData and updateScanDataComrade copy names from lookup tables by
 * code, and updateScanDataInfo fills product details from Goods and then sets UpdateFlag to 'Y',
 * which removes those rows from every later 'N' selection.
 */
namespace WCEAPP
{
    using DBAccess.EAI;
    using System;
    using System.Data;

    public class ClsWCEScanDataControl
    {
        /// <summary>
        /// Builds the INSERT statement used by insertDB2.
        /// </summary>
        private Control.STK.ClsFileFormatControl objFileFormatControl = new Control.STK.ClsFileFormatControl();

        /// <summary>
        /// Returns 0 when the insert runs and 2 when it throws. The exception is logged and not
        /// rethrown, so callers learn of a failure only through the code.
        /// </summary>
        public int insertDB2(DataRow row)
        {
            string commandSql = this.objFileFormatControl.getINSERTSQLCommand2(row);
            try
            {
                ClsGlobal.objDataConnect.DataExecute(commandSql);
            }
            catch (Exception exception)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(exception);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// This method and the four below each return one distinct, ascending column of ScanInfo:
        /// machine number, operator, comrade, storage and bill. These columns match filter
        /// parameters of GetQueryData.
        /// </summary>
        public DataTable getMachineNo()
        {
            string SQL = "select distinct MachineNo from ScanInfo  order by MachineNo ";
            return ClsGlobal.objTempDataConnect.DataQuery(SQL);
        }

        public DataTable getOperator()
        {
            string SQL = "select distinct Operator from ScanInfo  order by Operator ";
            return ClsGlobal.objTempDataConnect.DataQuery(SQL);
        }

        public DataTable getComrade()
        {
            string SQL = "select distinct Comrade from ScanInfo  order by Comrade";
            return ClsGlobal.objTempDataConnect.DataQuery(SQL);
        }

        public DataTable getStock()
        {
            string SQL = "select distinct Storage from ScanInfo  order by Storage";
            return ClsGlobal.objTempDataConnect.DataQuery(SQL);
        }

        public DataTable getBill()
        {
            string SQL = "select distinct BillNo from ScanInfo  order by BillNo";
            return ClsGlobal.objTempDataConnect.DataQuery(SQL);
        }

        /// <summary>
        /// Passes "*" for every text filter and sets statisticType to 1. Only the type, subtype and
        /// order choices narrow or sort the detail listing.
        /// </summary>
        public DataTable GetAllData(int orgintype, int orsubtype, int ordertype)
        {
            return this.GetQueryData("*", "*", "*", "*", "*", 1, "*", "*", "*", orgintype, orsubtype, false, ordertype, "*", "*");
        }

        /// <summary>
        /// Builds a tail of " and ..." clauses first, then wraps it in one of three SELECT shapes
        /// chosen by statisticType. String arguments must not be null, since each is read with
        /// Length or Equals.
        /// </summary>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, int statisticType, string strBillno, string strColl, string strStock, int originType, int orsubtype, bool isAccurate, int ordertype, string struseflag, string strmachineno)
        {
            string sql = string.Empty;
            // A negative originType, such as -1, skips the DataType filter, while 0 is a real
            // filter here. orsubtype adds a filter only when above 0.
            if (originType >= 0)
            {
                sql = sql + " and DataType = " + ClsCommon.GetSqlString(originType.ToString());
            }
            if (orsubtype > 0)
            {
                sql = sql + " and SubType = " + ClsCommon.GetSqlString(orsubtype.ToString());
            }
            // Barcode, batch and machine number are skipped when empty or "*". The other text
            // filters are skipped only for "*", so an empty value there still adds a condition.
            // The barcode text is checked against both Barcode and PluCode, as an exact match or
            // as a substring.
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or PluCode=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    sql = sql + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or PluCode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            if ((strbatch.Length > 0) && !strbatch.Equals("*"))
            {
                sql = sql + " and LotNo like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            }
            if (!strOPer.Equals("*"))
            {
                sql = sql + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                sql = sql + " and BillNo = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                sql = sql + " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                sql = sql + " and Storage = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            // Day strings get a start and an end time appended, so the range runs from 00:00:00 of
            // strFrom to 23:59:59 of strTo and covers both whole days.
            if (!strFrom.Equals("*"))
            {
                sql = sql + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                sql = sql + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*"))
            {
                sql = sql + " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if ((strmachineno.Length > 0) && !strmachineno.Equals("*"))
            {
                sql = sql + " and MachineNo = " + ClsCommon.GetSqlString(strmachineno.Trim());
            }
            // statisticType 1 returns raw rows with the added aliases Bill, ProductDate and
            // ExpireDate. ordertype 1 sorts by ID; any other value sorts by type, code, barcode
            // and lot.
            if (statisticType == 1)
            {
                sql = "select a.*, Billno as Bill,ProductDt as ProductDate,  ExpireDt as ExpireDate  from ScanInfo  a    where 1=1 " + sql;
                if (ordertype == 1)
                {
                    sql = sql + "  order by ID ";
                }
                else
                {
                    sql = sql + " ORDER BY DataType, PluCode, Barcode, lotno ";
                }
            }
            else if (statisticType == 0)
            {
                // statisticType 0 sums Amount and sendAmount per type, codes, lot, bill, machine
                // and price, rounded to 2 places, and takes the max of every other column. The
                // outer select renames the aggregates back to the detail column names. ID becomes
                // the largest ID in each group.
                sql = "select * from ScanInfo  where 1=1 " + sql;
                sql = " SELECT max(ID) AS FID, DataType,DataTypeName, max(DataFlag) AS DataFlag1, max(SubTypeName) AS SubTypeName1, PluCode, Barcode, lotno, Billno, MachineNo, Price,    round(sum(Amount),2) AS Amount1,max(Receive) AS Receive1, max(OPTime) AS OPTime1, max(ProductDt) AS ProductDate1, max(ExpireDt) AS ExpireDate1, max(Comrade) AS Comrade1, max(Operator) AS Operator1, max(Storage) AS Storage1,   max(ComradeName) AS ComradeName1, max(OperatorName) AS OperatorName1,max(StorageName) AS StorageName1, max(Remark1) AS Remark11, max(Remark2) AS Remark21, max(Remark3) AS Remark31,max(Remark4) AS Remark41, max(Remark5) AS Remark51, max(Remark6) AS Remark61,max(pluname) AS pluname1, max(spec) AS spec1, max(unit) AS unit1, round(sum(sendAmount),2) AS sendAmount1, max(UseFlag) AS UseFlag1, max(UpdateFlag) AS UpdateFlag1  from ( " + sql + ") a GROUP BY DataType,DataTypeName, PluCode, Barcode, lotno, MachineNo, Price,pluname, Billno ORDER BY DataType,  Barcode, lotno";
                sql = " SELECT  FID as ID, DataType, DataTypeName,DataFlag1 as DataFlag, SubTypeName1 as SubTypeName, PluCode, Barcode, lotno, Billno,Billno as Bill, MachineNo, Price,   Amount1 as Amount , Receive1 as Receive, OPTime1 as OPTime, ProductDate1 as ProductDt,  ExpireDate1 as ExpireDt, Comrade1 as Comrade, Operator1 as Operator,Storage1 as Storage,ComradeName1 as ComradeName, OperatorName1 as OperatorName,StorageName1 as StorageName,Remark11 as Remark1, Remark21 as Remark2,Remark31 as Remark3,Remark41 as Remark4, Remark51 as Remark5,Remark61 as Remark6,pluname1 as pluname, spec1 as spec,unit1 as unit,sendAmount1 as sendAmount,UseFlag1 as UseFlag,UpdateFlag1 as UpdateFlag  from (" + sql + ") b ";
            }
            else
            {
                // Any other statisticType drops MachineNo and Price from the grouping, so rows
                // that differ only in those merge. Price becomes the amount-weighted average: 2 at
                // 10 and 3 at 20 give (20 + 60) / 5 = 16. MachineNo becomes the largest value in
                // the group.
                sql = "select * from ScanInfo  where 1=1 " + sql;
                sql = " SELECT max(ID) AS FID, DataType,DataTypeName, max(DataFlag) AS DataFlag1, max(SubTypeName) AS SubTypeName1, PluCode, Barcode, lotno, Billno, max(MachineNo) as MachineNo1, round(sum(Amount*Price)/sum(Amount),2) AS Price1,    round(sum(Amount),2) AS Amount1,max(Receive) AS Receive1, max(OPTime) AS OPTime1, max(ProductDt) AS ProductDate1, max(ExpireDt) AS ExpireDate1, max(Comrade) AS Comrade1, max(Operator) AS Operator1, max(Storage) AS Storage1,    max(ComradeName) AS ComradeName1, max(OperatorName) AS OperatorName1,max(StorageName) AS StorageName1, max(Remark1) AS Remark11, max(Remark2) AS Remark21, max(Remark3) AS Remark31,max(Remark4) AS Remark41, max(Remark5) AS Remark51, max(Remark6) AS Remark61,max(pluname) AS pluname1, max(spec) AS spec1, max(unit) AS unit1, round(sum(sendAmount),2) AS sendAmount1, max(UseFlag) AS UseFlag1, max(UpdateFlag) AS UpdateFlag1  from ( " + sql + ") a GROUP BY DataType,DataTypeName, PluCode, Barcode, lotno, Billno ORDER BY DataType, PluCode, Barcode, lotno";
                sql = " SELECT  FID as ID, DataType, DataTypeName,DataFlag1 as DataFlag, SubTypeName1 as SubTypeName, PluCode, Barcode, lotno, Billno,Billno as Bill,MachineNo1 as MachineNo,Price1 as  Price,   Amount1 as Amount , Receive1 as Receive, OPTime1 as OPTime, ProductDate1 as ProductDt,  ExpireDate1 as ExpireDt, Comrade1 as Comrade, Operator1 as Operator,Storage1 as Storage,ComradeName1 as ComradeName, OperatorName1 as OperatorName,StorageName1 as StorageName,Remark11 as Remark1, Remark21 as Remark2,Remark31 as Remark3,Remark41 as Remark4, Remark51 as Remark5,Remark61 as Remark6,pluname1 as pluname,spec1 as spec,unit1 as unit,sendAmount1 as sendAmount,UseFlag1 as UseFlag,UpdateFlag1 as UpdateFlag  from (" + sql + ") b ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        public bool DeleteFlaseData()
        {
            ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo  where 1>1 ");
            return true;
        }

        /// <summary>
        /// No condition, so every ScanInfo row is removed. The return value is always true.
        /// </summary>
        public bool DeleteAllData()
        {
            ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo   ");
            return true;
        }

        /// <summary>
        /// Sets UseFlag to 'Y' on rows that match the GetQueryData filters, minus subtype and
        /// machine number. Unlike GetQueryData, originType must be above 0 to filter, so 0 here
        /// means all types.
        /// </summary>
        public bool UpdateQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, bool isAccurate, string struseflag)
        {
            string sql = "update  ScanInfo set UseFlag='Y'  where 1=1 ";
            if (originType > 0)
            {
                sql = sql + " and DataType = " + ClsCommon.GetSqlString(originType);
            }
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or PluCode=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    sql = sql + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or PluCode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            if ((strbatch.Length > 0) && !strbatch.Equals("*"))
            {
                sql = sql + " and LotNo like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            }
            if (!strOPer.Equals("*"))
            {
                sql = sql + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                sql = sql + " and BillNo = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                sql = sql + " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                sql = sql + " and Storage = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                sql = sql + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                sql = sql + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*"))
            {
                sql = sql + " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            // The result is always true and says nothing about how many rows changed.
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }

        /// <summary>
        /// Deletes with exactly the filters of GetQueryData, so the same arguments remove the rows
        /// that the detail listing (statisticType 1) would return. All "*", orsubtype 0 and a
        /// negative originType add no condition and empty the table.
        /// </summary>
        public bool DeleteQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, int orsubtype, bool isAccurate, string struseflag, string strmachineno)
        {
            string sql = "delete from ScanInfo  where 1=1 ";
            if (originType >= 0)
            {
                sql = sql + " and DataType = " + ClsCommon.GetSqlString(originType.ToString());
            }
            if (orsubtype > 0)
            {
                sql = sql + " and SubType =  " + ClsCommon.GetSqlString(orsubtype.ToString());
            }
            if ((strBarcode.Length > 0) && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or PluCode=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    sql = sql + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or PluCode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            if ((strbatch.Length > 0) && !strbatch.Equals("*"))
            {
                sql = sql + " and LotNo like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            }
            if (!strOPer.Equals("*"))
            {
                sql = sql + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                sql = sql + " and BillNo = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                sql = sql + " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                sql = sql + " and Storage = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                sql = sql + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                sql = sql + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*"))
            {
                sql = sql + " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if ((strmachineno.Length > 0) && !strmachineno.Equals("*"))
            {
                sql = sql + " and MachineNo = " + ClsCommon.GetSqlString(strmachineno.Trim());
            }
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }

        /// <summary>
        /// TryParse turns the ID into a number before it goes into the SQL. Text such as "12a"
        /// returns false and deletes nothing.
        /// </summary>
        public bool DeleteDatabyID(string ID)
        {
            long id;
            if (!long.TryParse(ID, out id))
            {
                return false;
            }
            ClsGlobal.objTempDataConnect.DataExecute("delete from ScanInfo  where ID =" + id.ToString());
            return true;
        }

        /// <summary>
        /// Same ID check as DeleteDatabyID; a valid ID marks that one row's UseFlag as 'Y'.
        /// </summary>
        public bool UpdateUseFlagbyID(string ID)
        {
            long id;
            if (!long.TryParse(ID, out id))
            {
                return false;
            }
            ClsGlobal.objTempDataConnect.DataExecute("update  ScanInfo set UseFlag='Y'  where ID =" + id.ToString());
            return true;
        }

        public DataTable getqryTakeStock()
        {
            string SQL = "select * from qryTakeStock  order by OrginType,SelfID,Barcode,batch ";
            return ClsGlobal.objTempDataConnect.DataQuery(SQL);
        }

        /// <summary>
        /// Splits a fixed-width record into fields. Each entry of fieldlen is the width of the next
        /// field, read from where the previous field ended, then trimmed and stored in order. For
        /// fieldlen {3, 5}, the reads start at 0 for 3 characters and at 3 for 5. Returns the field
        /// count, or 0 with values left untouched when the data or the width list is empty.
        /// </summary>
        public int GetDataFormatDatas(int[] fieldlen, string strData, ref string[] values)
        {
            if ((strData == null) || (strData.Length == 0))
            {
                return 0;
            }
            if (fieldlen.Length == 0)
            {
                return 0;
            }
            values = new string[fieldlen.Length];
            int index = 0;
            int length = 0;
            int startIndex = 0;
            index = 0;
            startIndex = 0;
            foreach (int fieldLength in fieldlen)
            {
                length = fieldLength;
                string fieldValue = Control.STK.ClsBitDataControl.getSubString(strData, startIndex, length);
                fieldValue = fieldValue.Trim();
                values[index] = fieldValue;
                startIndex += length;
                index++;
            }
            return index;
        }

        public bool DeleteGoods()
        {
            ClsGlobal.objTempDataConnect.DataExecute("delete from Goods ");
            return true;
        }

        /// <summary>
        /// For each distinct code in rows not yet updated, looks up name by code in tablename and
        /// writes it into namefieldname on every 'N' row with that code. Codes with no match keep
        /// their current name. Table and field names go into the SQL as given.
        /// </summary>
        public bool updateScanData(string tablename, string codefieldname, string namefieldname)
        {
            string sQL = " select distinct " + codefieldname + "  from ScanInfo  where UpdateFlag='N' and " + codefieldname + " is not null ";
            DataTable table = ClsGlobal.objTempDataConnect.DataQuery(sQL);
            if (table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Rows)
                {
                    string code = row[codefieldname].ToString();
                    sQL = " select name  from " + tablename + "  where code= " + ClsCommon.GetSqlString(code);
                    DataTable nameTable = ClsGlobal.objTempDataConnect.DataQuery(sQL);
                    if (nameTable.Rows.Count > 0)
                    {
                        string name = nameTable.Rows[0]["name"].ToString();
                        sQL = " update ScanInfo set  " + namefieldname + "=" + ClsCommon.GetSqlString(name) + " where UpdateFlag='N' and " + codefieldname + "= " + ClsCommon.GetSqlString(code);
                        ClsGlobal.objTempDataConnect.DataExecute(sQL);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills a person name by code from Customer or Vendor. For one particular defaultCustomer
        /// value every code is looked up in Customer. Otherwise the table depends on the display
        /// format of each DataType and SubType pair.
        /// </summary>
        public bool updateScanDataComrade(string codefieldname, string namefieldname)
        {
            string tablename = string.Empty;
            string sql;
            string name;
            DataTable table = null;
            if (ClsGlobal.defaultCustomer.Equals("LORDEFEN"))
            {
                // In this branch the update matches on code alone, across all types and subtypes.
                sql = " select distinct  " + codefieldname + "  from ScanInfo  where UpdateFlag='N' and " + codefieldname + " is not null ";
                DataTable codeTable = ClsGlobal.objTempDataConnect.DataQuery(sql);
                if (codeTable.Rows.Count > 0)
                {
                    foreach (DataRow row in codeTable.Rows)
                    {
                        string code = row[codefieldname].ToString();
                        tablename = "Customer";
                        sql = " select name  from " + tablename + "  where code= " + ClsCommon.GetSqlString(code);
                        table = ClsGlobal.objTempDataConnect.DataQuery(sql);
                        if (table.Rows.Count > 0)
                        {
                            name = table.Rows[0]["name"].ToString();
                            sql = " update ScanInfo set  " + namefieldname + "=" + ClsCommon.GetSqlString(name) + " where UpdateFlag='N'   and " + codefieldname + "= " + ClsCommon.GetSqlString(code);
                            ClsGlobal.objTempDataConnect.DataExecute(sql);
                        }
                    }
                }
            }
            else
            {
                // Sorting by DataType and SubType keeps each pair's rows together, so the display
                // format is fetched once per pair instead of once per row, as long as the pair has
                // a format.
                sql = " select distinct DataType,SubType, " + codefieldname + "  from ScanInfo  where UpdateFlag='N' and " + codefieldname + " is not null order by DataType,SubType ";
                DataTable typeCodeTable = ClsGlobal.objTempDataConnect.DataQuery(sql);
                Control.STK.ClsFileFormatControl control = new Control.STK.ClsFileFormatControl();
                if (typeCodeTable.Rows.Count > 0)
                {
                    int lastDataType = -1;
                    int lastSubType = -1;
                    int dataType = 0;
                    int subType = 0;
                    foreach (DataRow typeCodeRow in typeCodeTable.Rows)
                    {
                        string code = typeCodeRow[codefieldname].ToString();
                        // int.Parse throws if DataType or SubType is not an integer, which ends
                        // the whole pass.
                        dataType = int.Parse(typeCodeRow["DataType"].ToString());
                        subType = int.Parse(typeCodeRow["SubType"].ToString());
                        if (!dataType.Equals(lastDataType) || !subType.Equals(lastSubType))
                        {
                            table = control.getFileFormatShowTitle("SHOWTITLE", dataType, subType);
                            // A type pair with no display format is skipped. lastDataType and
                            // lastSubType are left unchanged, so every row of that pair asks for
                            // the format again.
                            if ((table == null) || (table.Rows.Count == 0))
                            {
                                continue;
                            }
                            // A showcomrade value of "1" selects Vendor; any other value selects
                            // Customer.
                            if (table.Rows[0]["showcomrade"].ToString().Equals("1"))
                            {
                                tablename = "Vendor";
                            }
                            else
                            {
                                tablename = "Customer";
                            }
                            lastDataType = dataType;
                            lastSubType = subType;
                        }
                        sql = " select name  from " + tablename + "  where code= " + ClsCommon.GetSqlString(code);
                        table = ClsGlobal.objTempDataConnect.DataQuery(sql);
                        if (table.Rows.Count > 0)
                        {
                            name = table.Rows[0]["name"].ToString();
                            // The update is limited to the current type pair, so one code can take
                            // a Vendor name in one pair and a Customer name in another.
                            sql = " update ScanInfo set  " + namefieldname + "=" + ClsCommon.GetSqlString(name) + " where UpdateFlag='N' and DataType=" + ClsCommon.GetSqlString(dataType.ToString()) + "and SubType=" + ClsCommon.GetSqlString(subType.ToString()) + "  and " + codefieldname + "= " + ClsCommon.GetSqlString(code);
                            ClsGlobal.objTempDataConnect.DataExecute(sql);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// For each distinct PluCode and Barcode pair still marked 'N', fetches Goods by PluCode
        /// and writes name, spec and unit back. When Goods has no match, those text fields are set
        /// empty and the barcode stands in for the product code. Every pair ends with UpdateFlag
        /// 'Y', so a second run finds only rows added since.
        /// </summary>
        public bool updateScanDataInfo()
        {
            DataTable table = this.GetNullScanInfoData();
            if (table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Rows)
                {
                    string barcode = row["Barcode"].ToString();
                    string selfid = row["PluCode"].ToString();
                    DataTable goodsTable = this.getGoodsinfoData(selfid, barcode);
                    double stockQty = 0.0;
                    if (goodsTable.Rows.Count > 0)
                    {
                        // Only the first Goods row with that PluCode is used.
                        string newSelfid = goodsTable.Rows[0]["PluCode"].ToString();
                        string pluname = goodsTable.Rows[0]["PluName"].ToString();
                        string newBarcode = goodsTable.Rows[0]["barcode"].ToString();
                        string spec = goodsTable.Rows[0]["spec"].ToString();
                        string unit = goodsTable.Rows[0]["unit"].ToString();
                        string amountText = goodsTable.Rows[0]["amount"].ToString();
                        try
                        {
                            stockQty = double.Parse(amountText);
                        }
                        catch
                        {
                            stockQty = 0.0;
                        }
                        // An empty PluCode or barcode in Goods falls back to the scanned barcode.
                        if (newSelfid.Length == 0)
                        {
                            newSelfid = barcode;
                        }
                        if (newBarcode.Length == 0)
                        {
                            newBarcode = barcode;
                        }
                        this.UpdateNullScanInfo(barcode, selfid, newBarcode, newSelfid, pluname, spec, unit, stockQty);
                    }
                    else
                    {
                        string newSelfid = barcode;
                        string newBarcode = barcode;
                        string pluname = string.Empty;
                        string spec = string.Empty;
                        string unit = string.Empty;
                        this.UpdateNullScanInfo(barcode, selfid, newBarcode, newSelfid, pluname, spec, unit, stockQty);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Distinct pairs, so each PluCode and Barcode combination is looked up once.
        /// </summary>
        private DataTable GetNullScanInfoData()
        {
            string SQL = " select distinct PluCode,Barcode  from ScanInfo  where UpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(SQL);
        }

        private DataTable getGoodsinfoData(string selfid, string barcode)
        {
            string sQL = "select  * from Goods where 1=1 ";
            return ClsGlobal.objTempDataConnect.DataQuery(sQL + "and PluCode=" + ClsCommon.GetSqlString(selfid));
        }

        /// <summary>
        /// The IIf keeps an existing non-empty PluCode and writes sefid only where PluCode is null
        /// or empty. PluName, spec and unit are always replaced.
        /// </summary>
        private bool UpdateNullScanInfo(string querybarcode, string queryselfid, string Qbarcode, string sefid, string pluname, string spec, string unit, double stockqty)
        {
            string sql = " update  ScanInfo set UpdateFlag='Y', PluCode = IIf(PluCode is null or PluCode=''," + ClsCommon.GetSqlString(sefid) + ",PluCode) ,PluName=" + ClsCommon.GetSqlString(pluname) + ",spec=" + ClsCommon.GetSqlString(spec) + ",unit=" + ClsCommon.GetSqlString(unit);
            // An empty barcode drops the Barcode condition, so every 'N' row whose PluCode is null
            // or equals queryselfid is updated, whatever its barcode.
            if (querybarcode.Length > 0)
            {
                sql = sql + " where UpdateFlag='N' and Barcode= " + ClsCommon.GetSqlString(querybarcode) + "and (PluCode is null or PluCode= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            else
            {
                sql = sql + " where UpdateFlag='N' and (PluCode is null or PluCode= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }
    }
}
