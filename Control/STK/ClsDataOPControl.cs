/*
 * Builds and runs SQL that deletes, reads and inserts rows, either in a local store
 * (ClsGlobal.objTempDataConnect or a ClsSQLiteDataHepler passed in) or in a remote database
 * (ClsGlobal.objDataConnect). Most reads follow one pattern: start from "where 1=1", append a
 * filter only for each non-empty argument, append an order, then run it. Remote SQL usually comes
 * from ClsFileFormatControl and the first table of the returned DataSet is handed back; local
 * queries return a DataTable directly. Local goods results go through getOrderGoods, which
 * re-sorts rows when a barcode holds a hyphen. Errors are logged through ClsGlobal.objErrorControl
 * and show up as null, or as a status code for inserts.
 */
using System;

using System.Data;
using DBAccess.EAI;
namespace Control.STK
{
    /// <summary>
    /// Holds no instance state, only the public static table names further down, so any instance
    /// can serve any call; every method reads its connections and settings from ClsGlobal, and the
    /// local store is used with no null check, so it must be set up before any local call.
    /// </summary>
    public class ClsDataOPControl
    {
        /// <summary>
        /// 删除数据表数据
        /// </summary>
        /// <returns></returns>
        public bool DeleteData(String filetype)
        {
            // No filter is added, so every row of the table named by filetype is removed; the
            // result is true whatever DataExecute reports.
            String sql = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }

        /// <summary>
        /// 删除数据表数据
        /// </summary>
        /// <returns></returns>
        public bool DeleteData(String filetype, ClsSQLiteDataHepler objTempDataConnectpos)
        {
            String sql = "delete from " + filetype;
            // Same as the overload above, but runs on the connection given, so a store other than
            // ClsGlobal.objTempDataConnect can be cleared.
            objTempDataConnectpos.DataExecute(sql);
            return true;
        }
        /// <summary>
        /// 一、取得信息
        /// </summary>
        /// <param name="barcode">条码</param>
        /// <returns></returns>
        public DataTable getDatas(String filetype, Boolean isLocal, String barcode, string selectfield, string selectvalue, String stock)
        {
            // isLocal picks both the SQL text and the connection: local text uses the temp store's
            // c-prefixed columns, remote text uses the server's columns and a nolock hint;
            // getTABLE then runs the text on the matching connection.
            String sql = String.Empty;
            if (isLocal)
            {
                sql = getlocalSQL(filetype, barcode, selectfield, selectvalue, stock, isLocal);
            }
            else
            {
                sql = getDBSQL(filetype, barcode, selectfield, selectvalue, stock, isLocal);
            }
            return getTABLE(isLocal, sql);
        }
        public String getlocalSQL(String filetype, String barcode, string selectfield, string selectvalue, String stock, bool isLocal)
        {
            String sql = String.Empty;
            //获取商品
            if (filetype.Equals("GOODS"))
            {
                // A row whose cstock is '*' matches whatever stock is passed, so such rows come
                // back for every stock together with the rows of that stock.
                sql = "select * from " + filetype + " where 1=1 ";
                sql += " and (cstock='*' or  cstock=" + ClsCommon.GetSqlString(stock) + ")";
                //条码不为空
                if (barcode.Length > 0)
                {
                    // The one scanned value is compared with both the barcode and the goods ID, so
                    // an item is found by either code.
                    sql += "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
                }
            }
            //获取单据
            else if (filetype.Equals("BILLS"))
            {
                sql = "select * from " + filetype + " where 1=1 ";
                //条码不为空
                if (barcode.Length > 0)
                {
                    sql += "and cBillNo=" + ClsCommon.GetSqlString(barcode);
                }
            }
            else
            {
                sql = "select * from " + filetype + " where 1=1 ";
            }
            // The order is added after all filters, and only GOODS and BILLS get one; other file
            // types come back in store order.
            if (filetype.Equals("GOODS"))
            {
                sql += "  order by  cgoodsID,cbarcode ";
            }
            else if (filetype.Equals("BILLS"))
            {
                sql += " order by cBillNo,cgoodsID,cbarcode ";
            }

            return sql;
        }

        public String getDBSQL(String filetype, String barcode, string selectfield, string selectvalue, String stock, bool isLocal)
        {
            String sql = String.Empty;
            //获取商品
            if (filetype.Equals("GOODS"))
            {
                // The nolock table hint is added only when isLocal is false; getDatas always calls
                // this builder with false.
                sql = "select * from " + filetype + (isLocal ? "" : " with (nolock) ") + " where 1=1 ";
                sql += " and branch_no=" + ClsCommon.GetSqlString(stock);
                //条码不为空
                if (barcode.Length > 0)
                {
                    // item_no is cast to varchar so it can be compared with the scanned text.
                    sql += "and (Barcode=" + ClsCommon.GetSqlString(barcode) + " or cast (item_no as varchar)=" + ClsCommon.GetSqlString(barcode) + ") ";
                }
            }
            else
            {
                // Every type other than GOODS, BILLS included, gets no filter at all, so barcode
                // and stock have no effect for them.
                sql = "select * from " + filetype + (isLocal ? "" : " with (nolock) ") + " where 1=1 ";
            }
            if (filetype.Equals("GOODS"))
            {
                sql += " order by Barcode ,item_no  ";
            }
            else if (filetype.Equals("BILLS"))
            {
                sql += " order by BillNo,Barcode,item_no ";
            }
            else
            {
                // Any type that is not GOODS or BILLS is ordered by Code, so its remote table must
                // have a Code column or the query fails.
                sql += " order by Code ";
            }
            return sql;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="datatype">文件种类</param>
        /// <returns></returns>
        public bool DeleteData(int datatype,String filetype)
        {
            // The integer is turned into text before GetSqlString, so for example datatype 3 is
            // compared as "3" against DataType.
            String sql = "delete from  " + filetype + " where DataType=" + ClsCommon.GetSqlString(datatype.ToString());
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }
        /// <summary>
        /// 删除商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public int DeleteGoodsinfoData(String barcode, String selfID,String lotNo)
        {

            // With all three arguments empty the statement stays "where 1=1" and removes every
            // Goods row; the count from DataExecute is returned.
            String sql = "delete from Goods where 1=1 ";
            if (barcode.Length > 0)
            {
                sql += "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            // Filters join with AND, so a barcode and a selfID given together only match rows that
            // satisfy both.
            if (selfID.Length > 0)
            {
                sql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                sql += "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            return ClsGlobal.objTempDataConnect.DataExecute(sql);
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <returns></returns>
        public int DeleteDatasinfoData(String filetype,string selectfield, string selectvalue)
        {
            // Passing empty strings turns off every filter except the field/value pair.
            return DeleteDatasinfoData(filetype, String.Empty, String.Empty, String.Empty, String.Empty,selectfield,selectvalue);
        }
        /// <summary>
        /// 删除商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public int DeleteDatasinfoData(String filetype, String barcode, String selfID, String lotNo,String bill,string selectfield, string selectvalue)
        {
            // Same filter pattern as DeleteGoodsinfoData on any table, plus a bill-number filter
            // and one free field/value pair.
            String sql = "delete from " + filetype + " where 1=1 ";
            if (barcode.Length > 0)
            {
                sql += "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (selfID.Length > 0)
            {
                sql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                sql += "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            if (bill.Length > 0)
            {
                sql += "and cBillNo=" + ClsCommon.GetSqlString(bill);
            }
            // The pair is used only when both parts are non-empty; selectfield goes into the text
            // as a column name just as given.
            if (selectfield.Length > 0 && selectvalue.Length > 0)
            {
                sql += "and " + selectfield + "=" + ClsCommon.GetSqlString(selectvalue);
            }
            return ClsGlobal.objTempDataConnect.DataExecute(sql);

        }
        /// <summary>
        /// 取得商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getGoodsinfoData(String barcode, String selfID, String lotNo)
        {
            // The four extra columns are copies of the barcode and goods ID and their lengths;
            // getOrderGoods sorts on them later without touching cbarcode or cgoodsID.
            String sql = "select a.*,len(cbarcode) as barcodelen,cbarcode as barcodeflag,len(cgoodsID) as IDlen,cgoodsID as IDFlag from Goods a where 1=1 ";
            if (barcode.Length > 0)
            {
                sql += "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (selfID.Length > 0)
            {
                sql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                sql += "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            // The extra condition from the GOODS file format has to be added before the order
            // clause below, as it extends the where part.
            if (ClsGlobal.defaultSelectDataSetting)
            {
                ClsFileFormatControl control = new ClsFileFormatControl();
                DataTable dtFormat = control.getFileFormat("GOODS");
                sql += control.getSelectCon("GOODS", dtFormat, true);
            }
            // Sorting by length first puts shorter codes ahead, e.g. "9" (length 1) before "10"
            // (length 2), where a plain text sort would put "10" first.
            sql += " order by len(cbarcode),cbarcode,len(cgoodsID),cgoodsID ";

            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(sql);
            return getOrderGoods(dt);
        }
        /// <summary>
        /// Re-sorts goods rows using the helper columns from the goods queries; if no barcodeflag
        /// holds a hyphen the table is returned as it came from the query.
        /// </summary>
        private DataTable getOrderGoods(DataTable dt)
        {
            DataRow[] drs1 = dt.Select("barcodeflag like '%-%' ");
            if (drs1.Length == 0)
            {   //找不到
                return dt;
            }
            foreach (DataRow dr in dt.Rows)
            {
                // Only the barcodeflag copy is changed, hyphens becoming commas, e.g. "12-3" sorts
                // as "12,3"; the real cbarcode keeps its hyphen.
                if (dr["barcodeflag"].ToString().IndexOf("-") >= 0)
                {
                    dr["barcodeflag"] = dr["barcodeflag"].ToString().Replace("-", ",");
                }
            }
            //重新排列商品
            DataRow[] drs = dt.Select("", "barcodelen,barcodeflag,IDlen,IDFlag ");
            // Select only hands back an array of rows, so a new table is filled to return them in
            // that order; only column names, types and captions are copied, not keys or
            // constraints.
            DataTable dtOrder = new DataTable();
            //添加字段
            DataColumn colum = null;
            foreach (DataColumn col in dt.Columns)
            {
                colum = new DataColumn();
                colum.ColumnName = col.ColumnName;
                colum.DataType = col.DataType;
                colum.Caption = col.Caption;
                dtOrder.Columns.Add(colum);
            }
            //添加行
            DataRow nDr = null;
            foreach (DataRow dr in drs)
            {
                nDr = dtOrder.NewRow();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // Values are copied by position, which holds because the loop above added the
                    // columns in the same order as dt.
                    nDr[i] = dr[i];
                }
                dtOrder.Rows.Add(nDr);
            }
            return dtOrder;
        }

        /// <summary>
        /// Local-store query for any file type: GOODS gets the helper columns used by
        /// getOrderGoods, every type gets the same optional filters, and each known type gets its
        /// own order.
        /// </summary>
        public String getDatasinfoSQL(String filetype, String barcode, String selfID, String lotNo, String bill, string selectfield, string selectvalue)
        {
            String sql = string.Empty;
            if (filetype.Equals("GOODS"))
            {
                sql = "select a.*,len(cbarcode) as barcodelen,cbarcode as barcodeflag,len(cgoodsID) as IDlen,cgoodsID as IDFlag from " + filetype + " a where 1=1 ";
            }
            else
            {
                sql = "select * from " + filetype + " where 1=1 ";
            }
            if (barcode.Length > 0)
            {
                sql += "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (selfID.Length > 0)
            {
                sql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                sql += "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            if (bill.Length > 0)
            {
                sql += "and cBillNo=" + ClsCommon.GetSqlString(bill);
            }
            if (selectfield.Length > 0 && selectvalue.Length > 0)
            {
                sql += "and " + selectfield + "=" + ClsCommon.GetSqlString(selectvalue);
            }
            // The file-format condition goes in before any order clause so it stays inside the
            // where part.
            if (ClsGlobal.defaultSelectDataSetting)
            {
                ClsFileFormatControl control = new ClsFileFormatControl();
                DataTable dtFormat = control.getFileFormat(filetype);
                sql += control.getSelectCon(filetype, dtFormat, true);
            }
            // Types not listed here get no order clause.
            if (filetype.Equals("GOODS"))
            {
                sql += " order by len(cbarcode),cbarcode,len(cgoodsID),cgoodsID ";
            }
            if (filetype.Equals("BILLS"))
            {
                sql += " order by cBillNo,len(cbarcode),cbarcode,len(cgoodsID),cgoodsID ";
            }
            if (filetype.Equals("USERS"))
            {
                sql += " order by cuserID ";
            }
            if (filetype.Equals("VENDOR"))
            {
                sql += " order by cvendorID ";
            }
            if (filetype.Equals("CUSTOMER"))
            {
                sql += " order by ccustomerID ";
            }
            if (filetype.Equals("STOCK"))
            {
                sql += " order by cstorageID ";
            }
            return sql;
        }

        /// <summary>
        /// Lists every Goods row with its stock, the counted amount from qryScanInfoSumPDDiff and
        /// the difference; IIf(isnull(...),0,...) turns a missing value into 0, so famount 10 with
        /// a counted amount of 7 gives diffqty 3, and with no counted row gives 10. A count row
        /// matches on both codes, or on the ID when the goods barcode is null and the count barcode
        /// is empty, or on the barcode when the goods ID is null and the count ID is empty.
        /// </summary>
        public String getDatasinfoSQL(String filetype)
        {
            String sql = string.Empty;
            sql = "SELECT g.cgoodsID AS cgoodsID, g.cbarcode AS cbarcode, g.cgoodsname AS cgoodsname, g.cspec AS cspec, g.cunits AS cunits, g.foutprice_1 AS saleprice, "
                + " g.famount AS stockqty, IIf(isnull(s.Amount),0,s.Amount) AS pdqty, (IIf(isnull(g.famount),0,g.famount)-IIf(isnull(s.Amount),0,s.Amount)) AS diffqty "
                + "  FROM Goods g "
                + " LEFT JOIN qryScanInfoSumPDDiff s ON (g.cgoodsID=s.selfid And g.cbarcode=s.barcode)" +
                "  or (g.cgoodsID=s.selfid And (g.cbarcode is null  and s.barcode=''))" +
                " or (g.cbarcode=s.barcode And (g.cgoodsID is null and s.selfid =''))";


            return sql;
        }
        /// <summary>
        /// 取得商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getDatasinfoData(String filetype, String barcode, String selfID, String lotNo, String bill, string selectfield, string selectvalue)
        {
            // Runs the local query from the seven-argument builder and re-sorts it when the type
            // is GOODS.
            String sql = getDatasinfoSQL(filetype, barcode, selfID, lotNo, bill, selectfield, selectvalue);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(sql);
            if (filetype.Equals("GOODS"))
            {
                return getOrderGoods(dt);
            }
            return dt;
        }

        /// <summary>
        /// Same as the overload above with every filter empty, so the whole table is read; it uses
        /// the seven-argument builder, not the one-argument one.
        /// </summary>
        public DataTable getDatasinfoData(String filetype)
        {
            String sql = getDatasinfoSQL(filetype, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(sql);
            if (filetype.Equals("GOODS"))
            {
                return getOrderGoods(dt);
            }
            return dt;
        }

        /// <summary>
        /// 从数据库取得商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getDBGoodsinfoData(String barcode, String selfID, String lotNo)
        {
            // The remote goods SQL comes from ClsFileFormatControl; an empty text or a missing
            // DataSet or table is logged and gives null.
            ClsFileFormatControl fileFormat = new ClsFileFormatControl();
            String sql = fileFormat.getGOODSSQLCommand(barcode, selfID, lotNo);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
            //dt为null或dt中没有数据
            if (ds == null || ds.Tables.Count == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005002", "getDB发生错误", "dt is null", ClsGlobal.ConfigTypeName);
                return null;
            }
            // A result with zero rows is still handed back as an empty table; only a missing
            // DataSet or table gives null.
            return ds.Tables[0];
        }

        public DataTable getSoldaZoGoodsinfoData(String barcode, String selfID, String lotNo, String shopCode)
        {
            ClsFileFormatControl fileFormat = new ClsFileFormatControl();
            String sql = fileFormat.getGOODSSQLCommand(barcode, selfID, lotNo);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            //v_OBM_PDJ
            sql = sql.Replace("v_OBM_PDJ", "v_OBM_PDJ(" + ClsCommon.GetSqlString(shopCode) + ") ");
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
            //dt为null或dt中没有数据
            if (ds == null || ds.Tables.Count == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005002", "getDB发生错误", "dt is null", ClsGlobal.ConfigTypeName);
                return null;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// 从数据库取得商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getDBconLots(String barcode, String selfID)
        {
            ClsFileFormatControl fileFormat = new ClsFileFormatControl();
            // Same run-and-unwrap steps as getDBGoodsinfoData, with the lots SQL from
            // ClsFileFormatControl.
            String sql = fileFormat.getconLOTSSQLCommand(barcode, selfID);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
            //dt为null或dt中没有数据
            if (ds == null || ds.Tables.Count == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005002", "getDB发生错误", "dt is null", ClsGlobal.ConfigTypeName);
                return null;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// 一、取得信息
        /// </summary>
        /// <param name="barcode">条码</param>
        /// <returns></returns>
        public DataTable getDBDatasinfoData(String filetype,String barcode, String selfID, String lotNo, String bill,string selectfield, string selectvalue)
        {
            ClsFileFormatControl fileFormat = new ClsFileFormatControl();
            // The last argument, 0, is passed to getDATASSQLCommand as is; the rest of the flow
            // matches getDBGoodsinfoData.
            String sql = fileFormat.getDATASSQLCommand(filetype, barcode, selfID, lotNo,bill,selectfield,selectvalue, 0);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
            //dt为null或dt中没有数据
            if (ds == null || ds.Tables.Count == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005002", "getDB发生错误", "dt is null", ClsGlobal.ConfigTypeName);
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 从数据库取得商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getDBconGoods(String barcode, String selfID)
        {
            // Passes an empty shop code, which only matters when the customer-specific rewrite
            // below applies.
            return getDBconGoods(barcode, selfID, string.Empty);
        }
        public DataTable getDBconGoods(String barcode, String selfID,String shopCode)
        {
            ClsFileFormatControl fileFormat = new ClsFileFormatControl();
            String sql = fileFormat.getconGOODSSQLCommand(barcode, selfID);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }

            // The shop-code rewrite is done only for this configured customer; for any other
            // customer shopCode has no effect.
            if (ClsGlobal.defaultCustomer.Equals("SOLDAZO"))
            {
                sql = sql.Replace("v_OBM_PDJ", "v_OBM_PDJ(" + ClsCommon.GetSqlString(shopCode) + ") ");
            }

            // A missing remote connection gives null here without a log entry, while empty SQL and
            // empty results are logged.
            if (ClsGlobal.objDataConnect == null)
            {
                return null;
            }
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
            //dt为null或dt中没有数据
            if (ds == null || ds.Tables.Count == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005002", "getDB发生错误", "dt is null", ClsGlobal.ConfigTypeName);
                return null;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Runs finished SQL on the local or remote connection; empty text, a missing remote
        /// connection, a missing result set and any exception all give null, so callers must check
        /// for null.
        /// </summary>
        public DataTable getTABLE(Boolean isLocal,string strSQL)
        {
            if (strSQL.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            try
            {
                if (isLocal)
                {
                    // The local path returns the store's table directly, with no null check.
                    return ClsGlobal.objTempDataConnect.DataQuery(strSQL);
                }
                if (ClsGlobal.objDataConnect == null)
                {
                    return null;
                }
                DataSet ds = null;
                ds = ClsGlobal.objDataConnect.DataQuery(strSQL);
                //dt为null或dt中没有数据
                if (ds == null || ds.Tables.Count == 0)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0005002", "getDB发生错误", "dt is null", ClsGlobal.ConfigTypeName);
                    return null;
                }
                return ds.Tables[0];
            }
            catch (Exception exp)
            {
                // The exception and the SQL text are both logged, so the statement that failed can
                // be found from the log.
                Boundary.BRATANIA.ClsFormInfo.LogError(exp);
                Boundary.BRATANIA.ClsFormInfo.LogInfo(strSQL);
                return null;
            }
            finally
            {
            }
        }
        /// <summary>
        /// 一、取得分单信息
        /// </summary>
        /// <param name="barcode">条码</param>
        /// <returns></returns>
        public DataTable getDBconBills(String bill,String barcode, String selfID)
        {
            // Same steps as the other remote reads, except that an empty result gives null without
            // a log entry.
            ClsFileFormatControl fileFormat = new ClsFileFormatControl();
            String sql = fileFormat.getconBILLSSQLCommand(bill,barcode, selfID);
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "getDB发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            if (ClsGlobal.objDataConnect == null)
            {
                return null;
            }
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
            //dt为null或dt中没有数据
            if (ds == null || ds.Tables.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// 取得商品信息（自动选择数据源）
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getGoodsData(bool isLocal,String barcode, String selfID, String lotNo)
        {
            // Only chooses the source: the local store (re-sorted goods) when isLocal is true, the
            // remote database otherwise.
            DataTable dt = null;
            if (isLocal)
            {
                dt = getGoodsinfoData(barcode, selfID, lotNo);
            }
            else
            {
                dt = getDBGoodsinfoData(barcode, selfID, lotNo);
            }
            return dt;
        }
        /// <summary>
        /// Remote view names that insertDataInfo accepts in place of the plain type names; these
        /// are public, static and writable, so a new value here affects every caller.
        /// </summary>
        public static String FILEBILLS = "v_QR_Bills";
        public static String FILEGOODS = "v_QR_GOODS";
        public static String FILEUSERS = "v_QR_User";
        public static String FILESTOCK = "v_QR_Branch";
        public static String FILEVENDOR = "v_QR_Vendor";
        public static String FILECUSTOMER = "v_QR_Customer";
        /// <summary>
        /// 取得信息（自动选择数据源 + 选择字段格式化中条件)
        /// </summary>
        /// <returns></returns>
        public DataTable getDatas(String filetype, bool isLocal, string selectfield, string selectvalue)
        {
            // Forwards with every code, lot and bill filter empty, so only the field/value pair
            // filters the result.
            return getDatas(filetype, isLocal, String.Empty, String.Empty, String.Empty, String.Empty, selectfield, selectvalue);
        }
        public DataTable getDatas(String filetype, bool isLocal)
        {
            // Always reads the whole local table through getDatas(filetype), whatever isLocal
            // holds.
            return getDatas(filetype);
        }
        /// <summary>
        /// 取得信息（自动选择数据源）
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getDatas(String filetype, bool isLocal, String barcode, String selfID, String lotNo, String bill, string selectfield, string selectvalue)
        {
            // The customer check comes before isLocal: for GOODS under that customer the remote
            // shop query always runs, with selectvalue as the shop code and every other filter
            // dropped.
            DataTable dt = null;
            if (ClsGlobal.defaultCustomer.Equals("SOLDAZO")
                && filetype.Equals("GOODS"))
            {
                dt = getSoldaZoGoodsinfoData(String.Empty, String.Empty, String.Empty, selectvalue);
            }
            else if (isLocal)
            {
                dt = getDatasinfoData(filetype, barcode, selfID, lotNo, bill,selectfield,selectvalue);
            }
            else
            {
                dt = getDBDatasinfoData(filetype, barcode, selfID, lotNo, bill,selectfield,selectvalue);
            }
            return dt;
        }

        /// <summary>
        /// 取得信息
        /// </summary>
        /// <param name="filetype"></param>
        /// <returns></returns>
        public DataTable getDatas(String filetype)
        {
            return getDatasinfoData(filetype);
        }

        public DataTable GetDiffQueryData(String strFrom, String strTo, String strBarcode, String strbatch, String strOPer, String strBillno, String strStock, Boolean isAccurate)
        {
            // Compares Goods stock with quantities counted in ScanInfo rows of nOrginType 2; a
            // value of "*" for the barcode or either date means that filter is off.
            String condition = string.Empty;
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    // Exact mode matches the trimmed text against either the barcode or the goods
                    // ID.
                    condition += " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cgoodsID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    // Fuzzy mode wraps the trimmed text in wildcards, e.g. "123" becomes "%123%",
                    // matching any code that contains it.
                    condition += " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cgoodsID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            // The same barcode filter is reused for ScanInfo, whose goods ID column is cSelfID, so
            // the column name is swapped; the date filters are then added to this copy only.
            String condition2 = condition.Replace("cgoodsID", "cSelfID");

            if (!strFrom.Equals("*"))
            {
                // The dates become whole days at both ends, e.g. strFrom plus " 00:00:00" and
                // strTo plus " 23:59:59", so both end days are included.
                condition2 += " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
            }
            if (!strTo.Equals("*"))
            {
                condition2 += " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
            }
            // flag is 1 when a counted sum was joined and 0 otherwise; the order below uses it to
            // list counted items first.
            String sql = " select a.*,b.checkqty,iif(isnull(b.checkqty),0,1) as flag "
            + "\r\n            from (select  cgoodsID AS SelfID, cBarcode AS Barcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units,cbatch AS batch, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cremark,"
            + "\r\nfamount AS stockqty,finprice as inprice,foutprice_1 as outprice   from Goods where 1=1 ";
            sql += condition;
            sql += " ) a left join ";
            sql += "(select  cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, sum(namount) as checkqty      "
            + "\r\nfrom ScanInfo \r\nwhere nOrginType =2 ";
            sql += condition2;
            // AND binds tighter than OR, so a scan group joins when its SelfID equals the goods
            // SelfID, or when it has no real ID (null or equal to its barcode) and the goods row
            // has no ID; in both cases barcode and batch must also match.
            sql += @" group by  cSelfID , cBarcode , cbatch  ) b on (b.SelfID=a.SelfID or (b.SelfID is null or b.SelfID=b.Barcode) and a.SelfID is null) and b.Barcode=a.Barcode and b.batch=a.batch ";
            sql += @"order by iif(isnull(b.checkqty),0,1) desc,a.SelfID,a.Barcode,a.batch ";

            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        /// <summary>
        /// Same comparison as GetDiffQueryData but against Bills, with scans chosen by the given
        /// nOrginType and grouped per bill, goods ID and barcode.
        /// </summary>
        public DataTable GetAcceptDiffQueryData(int type, String strFrom, String strTo, String strBarcode, String strbatch, String strOPer, String strBillno, String strStock, Boolean isAccurate)
        {
            String condition = string.Empty;
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    condition += " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cgoodsID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    condition += " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cgoodsID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }
            String condition2 = condition.Replace("cgoodsID", "cSelfID");

            if (!strFrom.Equals("*"))
            {
                condition2 += " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
            }
            if (!strTo.Equals("*"))
            {
                condition2 += " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
            }
            String sql = " select a.*,b.checkqty,iif(isnull(b.checkqty),0,1) as flag "
            + "\r\n            from (select cBillNo as BillNo,  cgoodsID AS SelfID, cBarcode AS Barcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units,cbatch AS batch, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cremark,"
            + "\r\nfamount AS stockqty,finprice as inprice,foutprice_1 as outprice   from Bills where 1=1 ";
            sql += condition;
            sql += " ) a left join ";
            // Batch, production and expiry dates are taken as maxima, so scans of different
            // batches of one item are summed into a single checkqty.
            sql += "(select cBill as BillNo, cSelfID AS SelfID, cBarcode AS Barcode, max(cbatch) AS batch, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, sum(namount) as checkqty      "
            + "\r\nfrom ScanInfo \r\nwhere nOrginType = " + type.ToString() + "  ";
            sql += condition2;
            // The bill number is only compared in the first branch: a scan group with no real ID
            // can join a Bills row with no ID from another bill, as long as the barcodes match;
            // batch is not compared.
            sql += @" group by   cBill,cSelfID , cBarcode  ) b on (a.BillNo=b.BillNo and b.SelfID=a.SelfID or (b.SelfID is null or b.SelfID=b.Barcode) and a.SelfID is null) and b.Barcode=a.Barcode  ";
            sql += @"order by iif(isnull(b.checkqty),0,1) desc,a.SelfID,a.Barcode,a.batch ";

            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        /// <summary>
        /// Copies rows of dtData into the table named filetype on the given connection, reading
        /// source columns by their local c-prefixed names and writing the matching target columns;
        /// returns 0 when done, 1 when dtData has no rows, 2 on any failure.
        /// </summary>
        public int insertDataInfo(Boolean isLocal, String filetype, DataTable dtData, ClsSQLiteDataHepler objTempDataConnectpos)
        {
            // Select("1=1") returns every row, so an empty table gives 1 without running any
            // statement.
            if (dtData.Select("1=1").Length == 0)
            {
                return 1;
            }
            string tableName = string.Empty;
            string strField = String.Empty;
            string picFiled = String.Empty;
            string strvalues = string.Empty;
            if (filetype.Equals(FILEGOODS) || filetype.Equals("GOODS"))
            {
                strField = "item_no,barcode,goodsname,spec,unit,inprice,outprice,outprice2,lotno,productDate,expirDate,remark,stock_qty";
                picFiled = "cgoodsID,cbarcode,cgoodsname,cspec,cunits,finprice,foutprice_1,foutprice_2,cBatch,cProductDate,cExpireDate,cremark,famount";
            }
            else if (filetype.Equals(FILEBILLS) || filetype.Equals("BILLS"))
            {
                strField = "BillType,BillNo,item_no,barcode,goodsname,spec,unit,inprice,stock_qty,branch_no";
                // cBillNo is read twice, so each row's BillType gets the same value as BillNo.
                picFiled = "cBillNo,cBillNo,cgoodsID,cbarcode,cgoodsname,cspec,cunits,finprice,famount,cstock";
            }
            else if (filetype.Equals(FILEUSERS) || filetype.Equals("USERS"))
            {

                strField = "code,cname,password";
                picFiled = "cuserID,cusername,cuserpassword";
            }
            else
            {

                // Stock, vendor and customer share the target columns; a type matching none of the
                // names leaves picFiled empty, the row read below then throws and the method
                // returns 2.
                strField = "code,cname,zjf";
                if (filetype.Equals(FILESTOCK) || filetype.Equals("STOCK"))
                {
                    picFiled = "cstorageID,cstoragename,czjf";
                }
                else if (filetype.Equals(FILEVENDOR) || filetype.Equals("VENDOR"))
                {
                    picFiled = "cvendorID,cvendorname,czjf";
                }
                else if (filetype.Equals(FILECUSTOMER) || filetype.Equals("CUSTOMER"))
                {
                    picFiled = "ccustomerID,ccustomername,czjf";
                }
            }
            try
            {
                string[] columns = strField.Split(new char[] { ',' });
                // The loop reads by the source names; both lists pair position by position, e.g.
                // cgoodsID fills item_no and famount fills stock_qty.
                columns = picFiled.Split(new char[] { ',' });
                String chgvalues = string.Empty;
                foreach (DataRow dr in dtData.Rows)
                {
                    strvalues = "";
                    for (int i = 0; i < columns.Length; i++)
                    {
                        chgvalues = dr[columns[i]].ToString();
                        // Double quotes are removed and the value trimmed before GetSqlString,
                        // e.g. ` "A1" ` becomes A1.
                        chgvalues = chgvalues.Replace("\"", "");
                        chgvalues = chgvalues.Trim();
                        chgvalues = ClsCommon.GetSqlString(chgvalues);
                        if (strvalues.Length > 0)
                        {
                            strvalues += "," + chgvalues;
                        }
                        else
                        {
                            strvalues += chgvalues;
                        }
                    }
                    tableName = "Insert into " + filetype + " (" + strField + ") ";
                    tableName = tableName + "values ( " + strvalues + ")";
                    // Each row is its own INSERT; a negative result stops at once with 2, and rows
                    // written before it stay, as nothing here rolls them back.
                    if (objTempDataConnectpos.DataExecute(tableName) < 0)
                    {
                        return 2;
                    }
                }
            }
            catch (Exception exp)
            {
                // The log gets the exception and the type with the last statement built, which is
                // the failing one unless a row read threw first.
                Boundary.BRATANIA.ClsFormInfo2.LogError(exp);
                Boundary.BRATANIA.ClsFormInfo2.LogInfo(filetype + "/" + tableName);
                return 2;
            }
            return 0;
        }

        public DataTable getSaveData(String filetype, String stock, Boolean isLocal, ClsSQLiteDataHepler objTempDataConnectpos)
        {
            String sql = String.Empty;

            // Reads the whole table named by filetype from the connection given; no filter is
            // added.
            sql = "select * from " + filetype + " where 1=1 ";
            return objTempDataConnectpos.DataQuery(sql);
        }

        public DataTable getLocalSaveData(String nPackSerial)
        {
            String sql = String.Empty;


            // Gets every scanned row whose nPort equals the given serial, compared as text.
            sql = "select * from  Scaninfo where nPort=" + ClsCommon.GetSqlString(nPackSerial);//查询相同编码的包

            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }
    }
}
